/*
 * Drives the event screen of the menu one step per call of chronicle_event. Each call first
 * advances the event-life recovery countdown and the wobble of the next-stage marker, then runs
 * one step of the state held in menu_switchcount. Most states are frame-counted animations driven
 * by moveTime or ranking_set_time. Such a state ends by resetting its counter to 0 and writing the
 * next state number, so every state can start again from step 0. Ranking and reward data arrive as
 * '@'-separated strings whose parts are split again on ',' or '&'. The states also pass flags to
 * one another, such as event_getitems, event_rankItem_flag, event_end_flag, event_outflag and
 * event_fast.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public partial class menu : MonoBehaviour
{
	//------------- EventLife -------------
	void chronicle_event(){
		// The countdown runs only while eventlife_flag is set; it compares wall-clock Unix seconds
		// with protection_time_access, the moment the lives ran out.
		if(eventlife_flag){
			//今の時間
			DateTime currentDate = DateTime.Now;
			// Storing the current Unix time in lapsed_time keeps the countdown right even when
			// calls stop for a while, because the remaining time comes from the clock and not from
			// a per-call decrement.
			lapsed_time = (int)GetUnixTime(currentDate);
			//今の時間とライフが無くなった時間との引き算
			int econd_count = lapsed_time - protection_time_access;
			//eventlife_timesの値が大きければまだ回復時間ではない
			if(eventlife_times > econd_count){
				//秒数で引く
				int left_econd = eventlife_times - econd_count;
				if(left_econd <= 0){
					//ライフの保護をせずにライフと残り時間をリセット
					eventlife_flag = false;
				}

				//left_econd(秒数)を分と秒に分ける
				double minite = Math.Truncate((float)(left_econd/60));
				// Worked example: eventlife_times 7200 and 100 seconds elapsed give left_econd
				// 7100; 7100/60 is 118 minutes, so second is 7100-7080 = 20; the block below then
				// makes hour 1 and minite 58, shown as 1:58:20.
				int second = left_econd - (int)(minite*60);
				int hour = 0;
				// Minutes are split into hours only from 60 minutes up, so hour stays 0 for
				// shorter waits.
				if(minite >= 60){
					hour = (int)minite/60;
					minite -= hour*60;
				}
				//残り時間を(60x60x24)計算
				set_evli_second_check(hour,1);
				set_evli_second_check((int)minite,3);
				set_evli_second_check(second,5);
			}
			else{
				//回復時間を過ぎたらライフを上限まで回復する
				eventlife_flag = false;
				// Once the elapsed seconds reach eventlife_times, lives refill to 3, the countdown
				// object is hidden and all three life icons are shown again.
				event_player_life = 3;
				event_life.SetActive(false);
				event_life_1.SetActive(true);
				event_life_2.SetActive(true);
				event_life_3.SetActive(true);
			}
		}
		//***************************
		//event_stageがアクティブの時
		if(event_stage_flag&&event_outflag != 2){
			// One wobble cycle of the marker: steps 0-59 grow it by 0.2 in x and y, 60-99 rotate
			// it -18, +36 and -18 degrees about z (net zero), and 100-159 shrink it by 0.2, so it
			// ends each cycle at its starting scale and angle. The cycle is skipped entirely while
			// event_outflag is 2.
			if(event_stage_time < 60){
				event_next_stage.transform.localScale += new Vector3(0.2f/60,0.2f/60,0);
			}
			else if(event_stage_time < 70){
				event_next_stage.transform.Rotate (new Vector3 (0, 0, 4), -1.8f);
			}
			else if(event_stage_time < 90){
				event_next_stage.transform.Rotate (new Vector3 (0, 0, 4), 1.8f);
			}
			else if(event_stage_time < 100){
				event_next_stage.transform.Rotate (new Vector3 (0, 0, 4), -1.8f);
			}
			else if(event_stage_time < 160){
				event_next_stage.transform.localScale -= new Vector3(0.2f/60,0.2f/60,0);
			}
			event_stage_time++;
			// Step 160 matches no branch and only increments to 161, which resets the counter, so
			// one cycle spans 161 calls.
			if(event_stage_time > 160){
				event_stage_time = 0;
			}
		}
		//***************************
		switch(menu_switchcount){
		case 1:
			// On the first step of state 1 the event stage panel is set up and the menu banner,
			// event_set and unlimited-life timer are hidden. The child named
			// "stage_"+event_stage_num becomes the marker that the wobble above animates.
			if( moveTime == 0){
				if(player_se){
					window_move01.PlayOneShot(window_move01.clip);
				}
				event_stage_flag = true;
				event_next_stage = stage_set.transform.Find("stage_"+event_stage_num).gameObject;
				baner.SetActive(false);
				event_set.SetActive(false);
				un_life_time.SetActive(false);
				stage_selet_aPalne.SetActive(true);


				event_stage.SetActive(true);
				// The panel starts one screen height plus a small scaled offset below centre; the
				// h/30 moves over steps 0-29 below lift it by exactly h in total, leaving it at
				// -(wpos/1080*1588*0.05).
				event_stage.transform.localPosition = new Vector3(0, -(h+wpos/1080f*1588f*0.05f),0);
				// An end-out state stops the marker wobble and shows the end panel; when the event
				// has not ended (event_ends 0), the ranking list is prepared instead for the climb
				// in state 22.
				if(event_end_out_flag){
					event_stage_flag = false;
					event_end_out.SetActive(true);
				}
				else if(event_ends == 0){
					setup_ranking();
				}
				// With event_outflag 2 the aggregating panel is shown. If dialogue is still
				// pending (event_fast 1 and lines queued), it is swapped for the end panel and
				// event_end_out_flag is set, so state 80 is chosen at the end of this state.
				if(event_outflag == 2){
					event_Aggregating.SetActive(true);
					//イベント終了した時のフラグ
					if(event_fast == 1 && h_serihu_max > 0){
						event_Aggregating.SetActive(false);
						event_stage_flag = false;
						event_end_out.SetActive(true);
						event_end_out_flag = true;
					}
				}
				else{
					if(!event_end_out_flag){
						event_end_out.SetActive(false);
						event_Aggregating.SetActive(false);
					}
				}
				// back_event_types 3 selects the score-type total ranking frame; any other value
				// selects the item-type frame. Case 30 makes the same split.
				if(back_event_types == 3){
					event_end_rankset.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"total_score_r_01","png");
				}else{
					event_end_rankset.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"total_item_r_01","png");
				}
				// The "life" child of backImageTop is hidden while the event panel is up; state 3
				// shows it again on the way out.
				GameObject flog = backImageTop.transform.Find("life").gameObject;
				flog.SetActive(false);
			}
			// top_waku rises over steps 0-14 and falls back over 15-29 by the same total,
			// w/1080*291; for example, w = 1080 gives 19.4 units per step.
			if( moveTime < 15){
				top_waku.transform.localPosition += new Vector3(0,w/1080*291/15,0);
			}
			else if( moveTime < 30){
				top_waku.transform.localPosition -= new Vector3(0,w/1080*291/15,0);
			}

			// The sprite is swapped at step 15, the peak of the bounce; state 3 swaps it back at
			// the same point.
			if( moveTime == 15){
				top_waku.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"new_event_14","png");
			}
			if( moveTime < 30){
				event_stage.transform.localPosition += new Vector3(0,h/30,0);
			}
			moveTime++;
			// After 31 steps the next state is picked in priority order: a pending item reward
			// (12), end-out (80), a rank climb when the event is running and ranking_backnum is
			// positive (22), out-of-lives dialogue (7), other queued dialogue (7), and otherwise
			// the idle touch state 2 set above.
			if( moveTime > 30){
				stage_setback.SetActive(true);
				menu_switchcount = 2;
				moveTime = 0;
				//ランキング時
				if(event_getitems != string.Empty){
					menu_switchcount = 12;
				}

				else if(event_end_out_flag){
					menu_switchcount = 80;
				}
				else if( event_ends == 0){
					if(ranking_backnum > 0){
						menu_switchcount = 22;
					}
				}
				//ライフが無くてステージ1から
				else if(hakase_life_end){
					//もしライフが無くなったら
					eventhakase_serihu[0] = "んー　惜しかったの";
					eventhakase_serihu[1] = "前のステージまでのアイテム数が記録されたぞ";
					eventhakase_serihu[2] = "ライフを回復して、再度チャレンジしてくれ";
					eventhakase_serihu[3] = "2時間待つか、８００Gで全回復じゃ";
					if(start.la_chenge == 1){
						eventhakase_serihu[0] = "Ouch, you were so close!";
						eventhakase_serihu[1] = "The number of items up to the previous stage has been recorded";
						eventhakase_serihu[2] = "Please restore your lives and challenge yourself again.";
						eventhakase_serihu[3] = "You can wait for two hours or get the full recovery for 800G";
					}
					if(start.la_chenge == 2){
						eventhakase_serihu[0] = "嗯──真可惜";
						eventhakase_serihu[1] = "已記錄到前一個關卡時所獲得的道具總數";
						eventhakase_serihu[2] = "等生命回復後，重新挑戰一次吧";
						eventhakase_serihu[3] = "等待2個小時，或者是花費800齒輪便可回復全部的生命";
					}

					// State 7 slides the character in, and event_fast 1 lets the state 70 dialogue
					// run; state 71 clears event_fast afterwards.
					h_serihu_max = 4;
					menu_switchcount = 7;
					event_fast = 1;

					// Icons are only switched on here, per life count: more than 2 lives shows
					// icon 1, more than 1 shows icon 2, more than 0 shows icon 3, so 2 lives show
					// icons 2 and 3.
					if(event_player_life > 2){
						event_life_1.SetActive(true);
					}
					if(event_player_life > 1){
						event_life_2.SetActive(true);
					}
					if(event_player_life > 0){
						event_life_3.SetActive(true);
					}
					if(eventlife_flag){
						event_life.SetActive(true);
					}
					hakase_life_end = false;
					baner.SetActive(false);
					event_set.SetActive(false);
				}
				else if(event_fast == 1 && h_serihu_max > 0){
					menu_switchcount = 7;
				}
				
				// After the event has closed (event_outflag above 1 or event_end_check) every life
				// icon is hidden; otherwise the same count rules as above switch icons on.
				if(event_outflag > 1 || event_end_check){
					//ライフ非表示
					event_life.SetActive(false);
					event_life_1.SetActive(false);
					event_life_2.SetActive(false);
					event_life_3.SetActive(false);
				}
				else{
					if(event_player_life > 2){
						event_life_1.SetActive(true);
					}
					if(event_player_life > 1){
						event_life_2.SetActive(true);
					}
					if(event_player_life > 0){
						event_life_3.SetActive(true);
					}
					if(eventlife_flag){
						event_life.SetActive(true);
					}
				}
			}
			break;
		case 22://順位表示
			//リスト外（51位以下）は上がらない
			if(int.Parse(event_rank_list.Split('@')[0].Split(',')[0])-9 > 50){
				_ranks_rank_img[50].SetActive(false);
				menu_switchcount = 8;
				break;
			}
			// Steps 0-19 are a pause that happens only once, because each swap resets
			// ranking_set_time to 20. During 20-39 the player's row (index 50) moves up while row
			// ranking_backnum moves down by the same y_move, so they trade places in 20 steps.
			if(ranking_set_time >= 20 && ranking_set_time < 40){
				float y_move = wpos/1080*111f*2.1f/20;
				// The whole list scrolls with them only while ranking_roolmove is below 5 and
				// not_move is false, so early swaps happen in place.
				if(ranking_roolmove < 5 && !not_move){
					event_end_scroll.transform.localPosition -= new Vector3(0,y_move,0);
				}
				event_end_ranks[50].transform.localPosition += new Vector3(0,y_move,0);
				event_end_ranks[ranking_backnum].transform.localPosition -= new Vector3(0,y_move,0);
			}
			ranking_set_time++;
			// At step 40 one swap is finished: labels are updated and the counters step back by
			// one row before the next 20-step swap.
			if(ranking_set_time == 40){
				if(player_se){
					rank_move01.PlayOneShot(rank_move01.clip);
				}
				ranking_set_time = 20;
				// Data part ranking_backnum+1 describes the row being passed; its field 0 is the
				// rank now shown for the player's row and field 6 the rank for the passed row.
				string[] data = event_rank_list.Split('@');
				string[] rank_name = data[ranking_backnum+1].Split(',');
				string[] my_name = data[0].Split(',');
				// Ranks 1-3 show a medal image in place of a number; larger ranks show the number
				// and hide the image.
				if(int.Parse(rank_name[0]) <= 3){
					_ranks_rank[50].GetComponent<Text>().text = string.Empty;
					_ranks_rank_img[50].SetActive(true);
				}
				else{
					_ranks_rank[50].GetComponent<Text>().text = string.Empty+rank_name[0];
					_ranks_rank_img[50].SetActive(false);
				}
				if(int.Parse(rank_name[6]) <= 3){
					_ranks_rank[ranking_backnum].GetComponent<Text>().text = string.Empty;
					_ranks_rank_img[ranking_backnum].SetActive(true);
				}
				else{
					_ranks_rank[ranking_backnum].GetComponent<Text>().text = string.Empty+rank_name[6];
					_ranks_rank_img[ranking_backnum].SetActive(false);
				}
				// When the player reaches 3rd, 2nd or 1st, its row gets that place's frame and
				// medal, and the displaced row is dropped one place. The field-6 check against the
				// player's own entry skips the displaced row when it matches the player's own
				// field 6.
				if(int.Parse(rank_name[0]) == 3){
					event_end_ranks[50].GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"3rd_waku_01","png");
					_ranks_rank_img[50].GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"3rd","png");
					if(my_name[6] != rank_name[6]){
						event_end_ranks[ranking_backnum].GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"4th_waku_01","png");
					}
				}
				if(int.Parse(rank_name[0]) == 2){
					event_end_ranks[50].GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"2nd_waku_01","png");
					_ranks_rank_img[50].GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"2nd","png");
					if(my_name[6] != rank_name[6]){
						event_end_ranks[ranking_backnum].GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"3rd_waku_01","png");
						_ranks_rank_img[ranking_backnum].GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"3rd","png");
					}
				}
				if(int.Parse(rank_name[0]) == 1){
					event_end_ranks[50].GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"1st_waku_01","png");
					_ranks_rank_img[50].GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"1st","png");
					if(my_name[6] != rank_name[6]){
						_ranks_rank_img[ranking_backnum].GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"2nd","png");
						event_end_ranks[ranking_backnum].GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"2nd_waku_01","png");
					}
				}


				// ranking_moves counts the remaining swaps; ranking_backnum moves to the next row
				// up, so it can be used as the row index next swap.
				ranking_moves--;
				ranking_roolmove--;
				ranking_backnum--;
				if(ranking_moves < 0){
					// The rank finally reached is kept in getrank_nums; state 23 reads it at step
					// 30 to pick the reward sound.
					getrank_nums = int.Parse(rank_name[0]);
					ranking_backnum = 0;
				//順位報酬
						menu_switchcount = 8;
						ranking_set_time = 0;
						moveTime = 0;
						moveTime = 0;
						tap_time = 0;
						base_scroll_move = 0;
						end_now_move = 0;
					//順位アイテム報酬

					if(event_rankItem_flag){
						// With a pending rank reward, the reward popup is built here at zero scale
						// and state 23 grows it; event_rankItem_flag is cleared so the reward is
						// shown only once.
						menu_switchcount = 23;
						event_rankItem_flag = false;

						event_message.transform.localScale = new Vector3(0,0,1);
						event_message.SetActive(true);

						event_message_effect.transform.localScale = new Vector3(0,0,1);
						event_message_effect.SetActive(true);
						event_message_apalne.SetActive(true);

						GameObject log = event_message.transform.Find("up_date_text").gameObject;
						log.GetComponent<Text>().text = "ランキング報酬";
						GameObject login = event_message_effect.transform.Find("up_date_main").gameObject;
						login.GetComponent<Text>().text = "お疲れ様でした、イベント報酬を受け取り下さい";
						// Three layouts follow: ranks 1-3 get a medal and certificate art, ranks
						// 4-10 get number sprites with three certificate images, and larger ranks
						// get a two-digit number with one certificate image. event_lite_e_check is
						// set only for the first two, and it later decides whether the particle
						// effect plays.
						if(int.Parse(rank_name[0]) <= 3){
							event_message_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*740,wpos/1080*740);
							//効果音
							if(int.Parse(rank_name[0]) == 3){
								if(player_se){
									rank_2nd3rd.PlayOneShot(rank_2nd3rd.clip);
								}
								// With music on, the fade-in fields are set and the volume starts
								// from 0; 1st place uses a max of 110, 2nd and 3rd use 100.
								if(player_bgm){
									player_bgm_f_in = 1;
									AudioSource.volume = 0f;
									player_bgm_max = 100;
								}
								event_message_img.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_3rd_01","png");
								event_mr_rankin_img1.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_3rd_02","png");
							}
							if(int.Parse(rank_name[0]) == 2){
								if(player_se){
									rank_2nd3rd.PlayOneShot(rank_2nd3rd.clip);
								}
								if(player_bgm){
									player_bgm_f_in = 1;
									AudioSource.volume = 0f;
									player_bgm_max = 100;
								}
								event_message_img.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_2nd_01","png");
								event_mr_rankin_img1.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_2nd_02","png");
							}
							if(int.Parse(rank_name[0]) == 1){
								if(player_se){
									rank_1st.PlayOneShot(rank_1st.clip);
								}
								if(player_bgm){
									player_bgm_f_in = 1;
									AudioSource.volume = 0f;
									player_bgm_max = 110;
								}
								event_message_img.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_1st_01","png");
								event_mr_rankin_img1.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_1st_02","png");
							}
							event_mr_rankin_img1.SetActive(true);
							event_mr_rankin.SetActive(true);
							event_lite_e_check = true;
						}
						else if(int.Parse(rank_name[0]) <= 10){
							event_ranks.SetActive(true);
							// Ranks 1-9 use one centred digit sprite indexed by the rank; rank 10
							// is drawn as sprites 1 and 0 placed left and right of centre.
							if(int.Parse(rank_name[0]) <= 9){
								event_ranks_num1.transform.localPosition = new Vector3(0,0,0);
								event_ranks_num1.GetComponent<Image>().sprite = num_images[int.Parse(rank_name[0])];
								event_ranks_num1.SetActive(true);
								event_ranks_num2.SetActive(false);
							}
							else{
								event_ranks_num1.transform.localPosition = new Vector3(-(wpos/1080*227*0.5f)*0.45f,0,0);
								event_ranks_num1.GetComponent<Image>().sprite = num_images[1];
								event_ranks_num2.transform.localPosition = new Vector3(wpos/1080*227*0.5f*0.45f,0,0);
								event_ranks_num2.GetComponent<Image>().sprite = num_images[0];
								event_ranks_num1.SetActive(true);
								event_ranks_num2.SetActive(true);
							}
							event_message_img.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_4th_01","png");
							event_message_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*740,wpos/1080*649);
							//証明書の描画
							event_mr_rankin.transform.localPosition = new Vector3(0,-(wpos/1080*763/2*0.2477f),0);
							event_mr_rankin_img1.GetComponent<Image>().sprite = event_mr_rankin_sprite1;
							event_mr_rankin_img2.GetComponent<Image>().sprite = event_mr_rankin_sprite2;
							event_mr_rankin_img3.GetComponent<Image>().sprite = event_mr_rankin_sprite3;
							event_mr_rankin.SetActive(true);
							event_mr_rankin_img1.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*186,wpos/1080*186);
							event_mr_rankin_img1.SetActive(true);
							event_mr_rankin_img2.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*186,wpos/1080*186);
							event_mr_rankin_img2.SetActive(true);
							event_mr_rankin_img3.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*186,wpos/1080*186);
							event_mr_rankin_img3.SetActive(true);
							event_lite_e_check = true;
						}
						else{
							event_lite_e_check = false;
							// The rank's digits are stored lowest first, so for rank 37
							// num_data[0] is 7 and num_data[1] is 3; the two sprites below draw
							// num_data[1] on the left and num_data[0] on the right.
							int digit = start.Digit(int.Parse(rank_name[0]));
							int num = int.Parse(rank_name[0]);
							int[] num_data = new int[12];
							for(int i = 0;i < digit;i++){
								num_data[i] = num%10;
								num/=10;
							}
							event_ranks_num1.transform.localPosition = new Vector3(-(wpos/1080*227*0.5f)*0.45f,0,0);
							event_ranks_num1.GetComponent<Image>().sprite = num_images[num_data[1]];
							event_ranks_num2.transform.localPosition = new Vector3(wpos/1080*227*0.5f*0.45f,0,0);
							event_ranks_num2.GetComponent<Image>().sprite = num_images[num_data[0]];
							event_ranks.SetActive(true);
							event_ranks_num1.SetActive(true);
							event_ranks_num2.SetActive(true);
							//イベントメダル
							event_message_img.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_all_01","png");
							event_message_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*740,wpos/1080*649);
							//証明書の描画
							event_mr_rankin.transform.localPosition = new Vector3(0,-(wpos/1080*763/2*0.2477f),0);
							event_mr_rankin_img1.GetComponent<Image>().sprite = event_mr_rankin_sprite1;
							event_mr_rankin.SetActive(true);
							event_mr_rankin_img1.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*186,wpos/1080*186);
							event_mr_rankin_img1.SetActive(true);
						}
					}
				}
			}
			break;
		case 120://順位報酬
			// State 120 shows the rank reward on entry, using the rank stored in player_event_data
			// instead of the climb. On its first step it builds the same three layouts as the
			// reward code in state 22.
			if(ranking_set_time == 0){
				if(unlimi_flag){
					un_life_time.SetActive(true);
				}
				stage_selet_aPalne.SetActive(true);
				baner.SetActive(false);
				event_set.SetActive(false);
				stage_set.SetActive(false);
				event_stage.SetActive(true);
				// The panel is moved up by a full screen height in one step, as there is no
				// slide-in in this state.
				event_stage.transform.localPosition += new Vector3(0,h,0);
				event_message.SetActive(true);
				event_message.transform.localScale = new Vector3(0,0,1);
				event_message_effect.SetActive(true);
				event_message_effect.transform.localScale = new Vector3(0,0,1);
				// The rank is field 2 of the '&' list in the third '@' part of player_event_data;
				// it is also kept in getrank_nums for the sound choice at step 30.
				string[] datase = player_event_data.Split('@');
				string[] names = datase[2].Split('&');
				getrank_nums = int.Parse(names[2]);
				//イベントメダル
				if(int.Parse(names[2]) <= 3){
					event_message_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*740,wpos/1080*740);
					//効果音
					if(int.Parse(names[2]) == 3){
						if(player_se){
							rank_2nd3rd.PlayOneShot(rank_2nd3rd.clip);
						}
						if(player_bgm){
							player_bgm_f_in = 1;
							AudioSource.volume = 0f;
							player_bgm_max = 100;
						}
						event_message_img.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_3rd_01","png");
						event_mr_rankin_img1.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_3rd_02","png");
					}
					if(int.Parse(names[2]) == 2){
						if(player_se){
							rank_2nd3rd.PlayOneShot(rank_2nd3rd.clip);
						}
						if(player_bgm){
							player_bgm_f_in = 1;
							AudioSource.volume = 0f;
							player_bgm_max = 100;
						}
						event_message_img.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_2nd_01","png");
						event_mr_rankin_img1.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_2nd_02","png");
					}
					if(int.Parse(names[2]) == 1){
						if(player_se){
							rank_1st.PlayOneShot(rank_1st.clip);
						}
						if(player_bgm){
							player_bgm_f_in = 1;
							AudioSource.volume = 0f;
							player_bgm_max = 110;
						}
						event_message_img.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_1st_01","png");
						event_mr_rankin_img1.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_1st_02","png");
					}
					event_mr_rankin_img1.SetActive(true);
					event_mr_rankin.SetActive(true);
					event_lite_e_check = true;
				}
				else if(int.Parse(names[2]) <= 10){
					event_ranks.SetActive(true);
					if(int.Parse(names[2]) <= 9){
						event_ranks_num1.transform.localPosition = new Vector3(0,0,0);
						event_ranks_num1.GetComponent<Image>().sprite = num_images[int.Parse(names[2])];
						event_ranks_num1.SetActive(true);
						event_ranks_num2.SetActive(false);
					}
					else{
						event_ranks_num1.transform.localPosition = new Vector3(-(wpos/1080*227*0.5f)*0.45f,0,0);
						event_ranks_num1.GetComponent<Image>().sprite = num_images[1];
						event_ranks_num2.transform.localPosition = new Vector3(wpos/1080*227*0.5f*0.45f,0,0);
						event_ranks_num2.GetComponent<Image>().sprite = num_images[0];
						event_ranks_num1.SetActive(true);
						event_ranks_num2.SetActive(true);
					}
					//イベントメダル
					event_message_img.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_4th_01","png");
					event_message_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*740,wpos/1080*649);
					//証明書の描画
					event_mr_rankin.transform.localPosition = new Vector3(0,-(wpos/1080*763/2*0.2477f),0);
					event_mr_rankin_img1.GetComponent<Image>().sprite = event_mr_rankin_sprite1;
					event_mr_rankin_img2.GetComponent<Image>().sprite = event_mr_rankin_sprite2;
					event_mr_rankin_img3.GetComponent<Image>().sprite = event_mr_rankin_sprite3;
					event_mr_rankin.SetActive(true);
					event_mr_rankin_img1.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*186,wpos/1080*186);
					event_mr_rankin_img1.SetActive(true);
					event_mr_rankin_img2.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*186,wpos/1080*186);
					event_mr_rankin_img2.SetActive(true);
					event_mr_rankin_img3.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*186,wpos/1080*186);
					event_mr_rankin_img3.SetActive(true);
					event_lite_e_check = true;
				}
				else{
					event_lite_e_check = false;
					int digit = start.Digit(int.Parse(names[2]));
					int num = int.Parse(names[2]);
					int[] num_data = new int[12];
					for(int i = 0;i < digit;i++){
						num_data[i] = num%10;
						num/=10;
					}
					event_ranks_num1.transform.localPosition = new Vector3(-(wpos/1080*227*0.5f)*0.45f,0,0);
					event_ranks_num1.GetComponent<Image>().sprite = num_images[num_data[1]];
					event_ranks_num2.transform.localPosition = new Vector3(wpos/1080*227*0.5f*0.45f,0,0);
					event_ranks_num2.GetComponent<Image>().sprite = num_images[num_data[0]];
					event_ranks.SetActive(true);
					event_ranks_num1.SetActive(true);
					event_ranks_num2.SetActive(true);
					//イベントメダル
					event_message_img.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"event_b_all_01","png");
					event_message_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*740,wpos/1080*649);
					//証明書の描画
					event_mr_rankin.transform.localPosition = new Vector3(0,-(wpos/1080*763/2*0.2477f),0);
					event_mr_rankin_img1.GetComponent<Image>().sprite = event_mr_rankin_sprite1;
					event_mr_rankin.SetActive(true);
					event_mr_rankin_img1.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*186,wpos/1080*186);
					event_mr_rankin_img1.SetActive(true);
				}
			}
			// Popup timeline: steps 0-29 grow the message from 0 to full scale; 30-44 grow the
			// medal by 0.5 and 45-59 shrink it by 0.5, a pulse back to its starting size.
			if( ranking_set_time < 30){
				event_message.transform.localScale += new Vector3(1f/30,1f/30,0);
				event_message_effect.transform.localScale += new Vector3(1f/30,1f/30,0);
			}
			else if( ranking_set_time < 45){
				event_mr_rankin.transform.localScale += new Vector3(1f/30,1f/30,0);
				itemget_effect.transform.localScale += new Vector3(2f/30,2f/30,2f/30);
				itemget_effect02.transform.localScale += new Vector3(2f/30,2f/30,2f/30);
			}
			else if( ranking_set_time < 60){
				// The effects are forced to scale 1 at step 59 because their growth, restarted
				// from 0 at step 30, only adds 14 steps of 2/30, about 0.93.
				if(ranking_set_time == 59){
					itemget_effect.transform.localScale = new Vector3(1f,1f,1f);
					itemget_effect02.transform.localScale = new Vector3(1f,1f,1f);
				}
				event_mr_rankin.transform.localScale -= new Vector3(1f/30,1f/30,0);
			}
			// The step-30 check runs after the growth branch, so the effects restart from zero
			// scale here. The particle plays only for layouts that set event_lite_e_check; ranks
			// 4-10 and 11 or worse get different sounds at 0.3 volume.
			if(ranking_set_time == 30){
				itemget_effect.transform.localScale = new Vector3(0,0,0);
				itemget_effect02.transform.localScale = new Vector3(0,0,0);
				if(event_lite_e_check){
					itemget_effect.gameObject.SetActive(true);
					itemget_effect.Play();
				}
				if(getrank_nums >= 4 && getrank_nums <= 10){
					if(player_se){
						treasure_get02.volume = 0.3f;
						treasure_get02.PlayOneShot(treasure_get02.clip);
					}
				}
				else if(getrank_nums >= 11){
					if(player_se){
						ads03.volume = 0.3f;
						ads03.PlayOneShot(ads03.clip);
					}
				}
			}
			ranking_set_time++;
			// The popup then waits in state 121 until that state is changed elsewhere.
			if(ranking_set_time > 60){
				menu_switchcount = 121;
				ranking_set_time = 0;
			}
			break;
		case 122:
			// Closing the popup shrinks the message and effects over 30 steps, undoing the 0-29
			// growth, then hides them.
			if(ranking_set_time == 0 && player_se){
				menu_back09.PlayOneShot(menu_back09.clip);
			}
			if( ranking_set_time < 30){
				event_message.transform.localScale -= new Vector3(1f/30,1f/30,0);
				event_message_effect.transform.localScale -= new Vector3(1f/30,1f/30,0);
				itemget_effect.transform.localScale -= new Vector3(1f/30,1f/30,1f/30);
				itemget_effect02.transform.localScale -= new Vector3(1f/30,1f/30,1f/30);
			}
			ranking_set_time++;
			if(ranking_set_time > 30){
				event_message.SetActive(false);
				event_message_apalne.SetActive(false);
				event_message_effect.SetActive(false);
				oll_aPalne_W.SetActive(false);
				itemget_effect.gameObject.SetActive(false);
				itemget_effect.Stop();
				stage_setback.SetActive(false);
				stage_selet_aPalne.SetActive(false);
				baner.SetActive(true);
				event_set.SetActive(true);
				//ゲームスタート
				event_stage.SetActive(false);
				stage_set.SetActive(true);


				moveTime = 0;
				ranking_set_time = 0;
				// Returning here restores the main menu widgets and restarts state 1 with
				// menu_switch_num 1.
				menu_switch_num = 1;
				menu_switchcount = 1;
			}
			break;
		case 23:
			// Same 60-step popup timeline as state 120, reached from the rank climb or the
			// end-of-event message; it hands off to state 24.
			if( ranking_set_time < 30){
				event_message.transform.localScale += new Vector3(1f/30,1f/30,0);
				event_message_effect.transform.localScale += new Vector3(1f/30,1f/30,0);
			}
			else if( ranking_set_time < 45){
				event_mr_rankin.transform.localScale += new Vector3(1f/30,1f/30,0);
				itemget_effect.transform.localScale += new Vector3(2f/30,2f/30,2f/30);
				itemget_effect02.transform.localScale += new Vector3(2f/30,2f/30,2f/30);
			}
			else if( ranking_set_time < 60){
				event_mr_rankin.transform.localScale -= new Vector3(1f/30,1f/30,0);
				if(ranking_set_time == 59){
					itemget_effect.transform.localScale = new Vector3(1f,1f,1f);
					itemget_effect02.transform.localScale = new Vector3(1f,1f,1f);
				}
			}
			// As in state 120, the effects restart from zero here and are pinned to scale 1 at
			// step 59.
			if(ranking_set_time == 30){
				itemget_effect.transform.localScale = new Vector3(0,0,0);
				itemget_effect02.transform.localScale = new Vector3(0,0,0);
				if(event_lite_e_check){
					itemget_effect.gameObject.SetActive(true);
					itemget_effect.Play();
				}
				if(getrank_nums >= 4 && getrank_nums <= 10){
					if(player_se){
						treasure_get02.volume = 0.3f;
						treasure_get02.PlayOneShot(treasure_get02.clip);
					}
				}
				else if(getrank_nums >= 11){
					if(player_se){
						ads03.volume = 0.3f;
						ads03.PlayOneShot(ads03.clip);
					}
				}
			}
			ranking_set_time++;
			if(ranking_set_time > 60){
				menu_switchcount = 24;

				ranking_set_time = 0;
			}
			break;
		case 25:
			if(ranking_set_time == 0 && player_se){
				menu_back09.PlayOneShot(menu_back09.clip);
			}
			// Same 30-step close as state 122; afterwards an ended event leaves through state 3
			// and otherwise the ranking list waits in state 8.
			if( ranking_set_time < 30){
				event_message.transform.localScale -= new Vector3(1f/30,1f/30,0);
				event_message_effect.transform.localScale -= new Vector3(1f/30,1f/30,0);
				itemget_effect.transform.localScale -= new Vector3(1f/30,1f/30,1f/30);
				itemget_effect02.transform.localScale -= new Vector3(1f/30,1f/30,1f/30);
			}
			ranking_set_time++;
			if(ranking_set_time > 30){
				event_message.SetActive(false);
				event_message_apalne.SetActive(false);
				event_message_effect.SetActive(false);
				oll_aPalne_W.SetActive(false);
				itemget_effect.gameObject.SetActive(false);
				itemget_effect.Stop();
				stage_setback.SetActive(true);
				moveTime = 0;
				ranking_set_time = 0;
				if(event_end_flag){
					menu_switchcount = 3;
				}
				else{
					menu_switchcount = 8;
				}
			}
			break;
		case 2:
			// Touch input for the ranking screen runs in state 2 only while the event is still
			// running; state 8 runs it unconditionally.
			if( event_ends == 0){
				touch_evrank_Event();
			}
			break;
		case 8:
			touch_evrank_Event();
			break;
		// States 80, 5, 989, 988 and 999 do nothing here; they hold until menu_switchcount is
		// changed elsewhere.
		case 80:
			break;	
		case 12:
			if(moveTime == 0){
				// event_getitems holds stage, reward type code and amount as '@' fields; field 0
				// names the stage whose "getitem" box is animated below.
				string[] names = event_getitems.Split('@');
				GameObject ob = stage_set.transform.Find("stage_" + names[0]).gameObject;
				getItem_obj = ob.transform.Find("getitem").gameObject;
				string[] getitem = event_getitems.Split('@');
				// Stage 10 plays the clear-bonus sound; every other stage plays the bonus sound.
				if(int.Parse(getitem[0]) == 10){
					//効果音
					if(player_se){
						event_clear_bonus03.PlayOneShot(event_clear_bonus03.clip);
					}
				}
				else{
					//ボーナス音
					if(player_se){
						event_bonus02.PlayOneShot(event_bonus02.clip);
					}
				}
				login_bar.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"event_b_001","png");
				login_bar.GetComponent<RectTransform>().sizeDelta = new Vector2(w/1080*740,w/1080*480);
				//ゲットするアイテム
				//ステージクリアの表示
				if(names[1] == "1"){
					//ジーオの金額が１００未満
					if(int.Parse(names[2])< 100){
						// For type "1" the amount label is shifted right as the amount grows: half
						// a step below 100, one step below 1000, and one and a half steps from
						// 1000 up.
						login_getGia.transform.localPosition = new Vector3(w*0.075f/2,-(w*0.3f*0.4f),0);
					}
					//ジーオの金額が１０００未満
					else if(int.Parse(names[2])< 1000){
						login_getGia.transform.localPosition = new Vector3(w*0.075f,-(w*0.3f*0.4f),0);
					}
					//ジーオの金額が１０００以上
					else{
						login_getGia.transform.localPosition = new Vector3(w*0.075f+(w*0.075f/2),-(w*0.3f*0.4f),0);
					}
					setCoin_loginz(int.Parse(names[2]),login_getGia);
					login_mainItem_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.3f,wpos*0.3f);
					login_getGia.SetActive(true);
				}
				if(names[1] == "3"){
					login_mainItem_img.GetComponent<Image>().sprite = login_item_img[7];
					login_mainItem_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.3f,wpos*0.3f*0.68f);
				}
				//エナジーカプセル
				if(names[1] == "5"){
					// Types 5 and 19 also show the amount as a minutes caption under the item
					// image.
					login_mainItem_img.GetComponent<Image>().sprite = login_item_img[9];
					login_mainItem_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.3f,wpos*0.3f);
					GameObject mainItem = login_nextItem.transform.Find("Text").gameObject;
					mainItem.SetActive(true);
					mainItem.transform.localPosition = new Vector3(0,-(wpos*0.3f/2*0.75f),0);
					mainItem.GetComponent<Text>().text = names[2] + " minutes";
					mainItem.GetComponent<Text>().fontSize = (int)(wpos*0.043f);
				}
				//氷炎カプセル
				if(names[1] == "6"){
					login_mainItem_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.3f,wpos*0.3f);
					login_mainItem_img.GetComponent<Image>().sprite = stage_item_img[2];
				}
				//凍結カプセル
				if(names[1] == "7"){
					login_mainItem_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.3f,wpos*0.3f);
					login_mainItem_img.GetComponent<Image>().sprite = stage_item_img[3];
				}
				//毒カプセル
				if(names[1] == "8"){
					login_mainItem_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.3f,wpos*0.3f);
					login_mainItem_img.GetComponent<Image>().sprite = stage_item_img[4];
				}
				//時鈍カプセル
				if(names[1] == "9"){
					login_mainItem_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.3f,wpos*0.3f);
					login_mainItem_img.GetComponent<Image>().sprite = stage_item_img[1];
				}
				//鉄壁カプセル
				if(names[1] == "10"){
					login_mainItem_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.3f,wpos*0.3f);
					login_mainItem_img.GetComponent<Image>().sprite = stage_item_img[0];
				}
				// Type 12 shows two items side by side, centred as a pair around zero.
				if(names[1] == "12"){
					login_mainItem_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.3f,wpos*0.3f);
					login_mainItem_img.GetComponent<Image>().sprite = stage_item_img[4];
					login_mainItem_img.transform.localPosition = new Vector3(-(wpos*0.3f/2),0,0);
					GameObject sabItem = login_mainItem_bar.transform.Find("getitem_sab1").gameObject;
					sabItem.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.3f,wpos*0.3f);
					sabItem.SetActive(true);
					sabItem.transform.localPosition = new Vector3(wpos*0.3f/2,0,0);
					sabItem.GetComponent<Image>().sprite = stage_item_img[1];
				}
				// Type 19 shows three items: the main image in the middle and two sub items at
				// plus and minus 0.3 wpos.
				if(names[1] == "19"){
					login_mainItem_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.3f,wpos*0.3f);
					login_mainItem_img.GetComponent<Image>().sprite = login_item_img[9];
					GameObject mainItem = login_nextItem.transform.Find("Text").gameObject;
					mainItem.SetActive(true);
					mainItem.transform.localPosition = new Vector3(0,-(wpos*0.3f/2*0.75f),0);
					mainItem.GetComponent<Text>().text = names[2] + " minutes";
					mainItem.GetComponent<Text>().fontSize = (int)(wpos*0.043f);
					mainItem.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
					for(int i = 1;i < 3;i++){
						GameObject sabItem = login_mainItem_bar.transform.Find("getitem_sab"+i).gameObject;
						sabItem.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.3f,wpos*0.3f);
						sabItem.SetActive(true);
						if(i == 1){
							sabItem.transform.localPosition = new Vector3(wpos*0.3f,0,0);
							sabItem.GetComponent<Image>().sprite = stage_item_img[0];
						}
						if(i == 2){
							sabItem.transform.localPosition = new Vector3(-(wpos*0.3f),0,0);
							sabItem.GetComponent<Image>().sprite = stage_item_img[1];
						}
					}
				}
			}
			// During steps 0-30 the box moves by fall_y; the factor (15-moveTime)/15 is never
			// negative before step 15 and never positive after it, so any upward movement comes
			// first and any downward movement later.
			if(moveTime <= 30){
				fall_y = wpos/1080*197f*0.1f*((15-moveTime)/15);
				getItem_obj.transform.localPosition += new Vector3(0,fall_y,0);
			}

			// At step 35 the box switches to its open sprite and the reward bar appears; steps
			// 37-67 grow the bar by 1/30 each, and step 68 hands over to touch handling in state
			// 13.
			if(moveTime == 35){
				getItem_obj.GetComponent<Image>().sprite = login_hakoOpen;
				getItem_obj.GetComponent<RectTransform>().sizeDelta = new Vector2(w/1080*457,w/1080*240);
				login_get.SetActive(true);
				login_bar.SetActive(true);
				login_nextItem.SetActive(true);
				login_nextItem.transform.localScale = new Vector3(1f,1f,1f);
			}
			if(moveTime >= 37 && moveTime <= 67){
				login_bar.transform.localScale += new Vector3(1f/30,1f/30,0);
			}
			moveTime++;
			if(moveTime > 67f){
				moveTime = 0;
				menu_switchcount = 13;
			}
			break;
		case 13:
			touch_Event();
			break;
		case 14:
			if(moveTime == 0 && player_se){
				menu_back09.PlayOneShot(menu_back09.clip);
			}
			if(moveTime < 30){
				login_bar.transform.localScale -= new Vector3(1f/30,1f/30,0);
			}
			moveTime++;
			if(moveTime > 30f){
				// After the bar has shrunk over 30 steps, a stage-10 reward hides stage objects 2
				// to 10.
				string[] getitem = event_getitems.Split('@');
				//ステージが１０だった場合
				if(int.Parse(getitem[0]) == 10){
					//ステージを非表示
					for(int i = 2;i < 11;i++){
						GameObject ob = stage_set.transform.Find("stage_" + i).gameObject;
						ob.SetActive(false);
					}
				}
				stage_setback.SetActive(true);
				if(event_ends == 0){
					stage_setback.SetActive(false);
				}
				login_bar.SetActive(false);
				// State 2 is the default next state; the branches below can replace it.
				menu_switchcount = 2;
				moveTime = 0;
				// Clearing event_getitems keeps state 1 from routing to this reward again.
				event_getitems = string.Empty;
				//順位報酬
				if(event_rankItem_flag){
					// Priority after a reward: a pending rank climb (22), then an ended event (the
					// aggregating popup in state 23), then the stage-10 dialogue (7).
					menu_switchcount = 22;
					stage_setback.SetActive(false);
					setup_ranking();
				}
				//イベントが終了した時
				else if(event_end_flag){
					// The ended-event popup starts at zero scale for state 23, and event_outflag 2
					// later stops the marker wobble and selects the aggregating panel in state 1.
					ranking_set_time = 0;

					menu_switchcount = 23;

					event_message.transform.localScale = new Vector3(0,0,1);
					event_message.SetActive(true);

					event_message_effect.transform.localScale = new Vector3(0,0,1);
					event_message_effect.SetActive(true);
					event_message_apalne.SetActive(false);

					GameObject log = event_message.transform.Find("up_date_text").gameObject;
					log.GetComponent<Text>().text = "Aggregating";
					GameObject login = event_message_effect.transform.Find("up_date_main").gameObject;
					login.GetComponent<Text>().text = "The event has ended.\nPlease wait till a result announcement";
					event_end_flag = true;
					event_outflag = 2;
				}
				//ステージが１０だった場合
				//会話を止めて終了
				else if(int.Parse(getitem[0]) == 10){
					//１０回目の会話
					eventhakase_serihu[0] = "素晴らしい　おめでとう";
					eventhakase_serihu[1] = "全ステージクリアーじゃ";
					eventhakase_serihu[2] = "さらにクリアーを続けて記録を伸ばすのじゃ";
					eventhakase_serihu[3] = "ランキング上位者には素敵なプレゼントが待ってるぞ";
					eventhakase_serihu[4] = "制限時間内であれば何度もチャレンジできるぞ";
					if(start.la_chenge == 1){
						eventhakase_serihu[0] = "Well done! Congratulations!";
						eventhakase_serihu[1] = "All stages are clear.";
						eventhakase_serihu[2] = "Continue clearing stages and extend your record";
						eventhakase_serihu[3] = "Wonderful presents are waiting for top ranking people";
						eventhakase_serihu[4] = "You can challenge yourself as many times as you want within the time limit";
					}
					if(start.la_chenge == 2){
						eventhakase_serihu[0] = "太棒了，恭喜你！";
						eventhakase_serihu[1] = "你已經完成全部的關卡";
						eventhakase_serihu[2] = "只要持續突破關卡的話，紀錄將會一直上升";
						eventhakase_serihu[3] = "只要成為排行榜的上位者將會有很棒的獎勵等著你唷";
						eventhakase_serihu[4] = "只要在限制時間內不論要挑戰幾次都可以";
					}
					// Five lines were written above, so the dialogue in state 70 stops once
					// speak_set reaches 5.
					h_serihu_max = 5;
					menu_switchcount = 7;
					event_fast = 1;

				}
			}
			break;
		case 20://前のシーンから進入する
			// State 20 skips steps 0-19 on its first call by jumping moveTime to 20. The overlay
			// becomes active during 36-44, and from step 45 to 65 its alpha follows
			// (moveTime-45)/20, rising from 0 to 1.
			if(moveTime < 20){
				moveTime = 20;
				stage_setback.SetActive(false);
			}
			else if(moveTime > 35 && moveTime < 45){
				oll_aPalne_W.SetActive(true);
			}
			else if(moveTime <= 65){
				oll_aPalne_W.GetComponent<CanvasGroup>().alpha = 1*((moveTime-45)/20);
			}
			// At step 86, with the overlay over the screen, the menu panels are swapped for the
			// stage start view.
			if(moveTime == 86){
				itemsetBox(1);
				gear.SetActive(false);
				setmenu.SetActive(false);
				event_set.SetActive(false);
				menuImage1.SetActive(false);
				backImage1.SetActive(false);
				chara_data.SetActive(false);
				stage_back_img.SetActive(true);
				event_stage.SetActive(false);
				stage_start.SetActive(true);
				stage_selet_aPalne.SetActive(false);
			}
			// Steps 117-146 add 1/30 alpha per step to the overlay; the stage list is built only
			// once, at step 148.
			if(moveTime < 147){
				if(moveTime > 116){
					oll_aPalne_W.GetComponent<CanvasGroup>().alpha += 1f/30;
				}
			}
			else if(moveTime == 148){
				gear.SetActive(false);
				event_set.SetActive(false);

				menuImage1.SetActive(false);
				backImage1.SetActive(false);
				setmenu.SetActive(false);
				// stage_select_num holds stage_clear_number while event_stage_setup runs and is
				// switched to the event's stage id only after it, so this order must stay.
				stage_select_num = stage_clear_number;
				//この回転数はステージスクロールで使う
				stage_select_move = 0;
				event_stage_setup();
				stage_select_num = puzzle_main.event_stageid;	//読み込むのはイベントのステージ
				stage_roll_flag = true;
				//=====
			}
			else if(moveTime > 148 && moveTime < 189){
				if(moveTime == 149){
					if(player_se){
						czone_open01.PlayOneShot(czone_open01.clip);
					}
				}
				oll_aPalne_W.GetComponent<CanvasGroup>().alpha -= 1f/30;
				// While the overlay fades out over steps 149-188, the stage menu grows by 0.1 per
				// step until its scale reaches 1, and only then is stage_back shown.
				if(stage_select_menu.transform.localScale.x < 1f){
					stage_select_menu.transform.localScale += new Vector3(0.1f,0.1f,0f);
				}
				else{
					stage_back.SetActive(true);
				}

			}
			moveTime++;
			// At step 190 the reward box state 12 starts with menu_switch_num 5.
			if(moveTime == 190){
				moveflag = false;
				oll_aPalne_W.SetActive(false);
				menu_switchcount = 12;
					menu_switch_num = 5;
					tap_time = 0;
				stage_back.SetActive(true);
			}
			break;	
		case 3:
			// State 3 reverses state 1: life icons are hidden, top_waku bounces again and the
			// event panel slides down by h over 30 steps.
			if(moveTime == 0){
				
				event_life_1.SetActive(false);
				event_life_2.SetActive(false);
				event_life_3.SetActive(false);
				event_life.SetActive(false);
				if(player_se){
					window_move01.PlayOneShot(window_move01.clip);
				}
			}
			if( moveTime < 15){
				top_waku.transform.localPosition += new Vector3(0,w/1080*291/15,0);
			}
			else if( moveTime < 30){
				top_waku.transform.localPosition -= new Vector3(0,w/1080*291/15,0);
			}
			if( moveTime == 15){
				top_waku.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain,"top_waku_01","png");


				//ライフを非表示
				event_life.SetActive(false);
			}
			if( moveTime < 30){
				event_stage.transform.localPosition -= new Vector3(0,h/30,0);
			}
			moveTime++;
			// On exit the life display, unlimited-life timer (if unlimi_flag), banner and
			// event_set come back, and state 1 restarts with menu_switch_num 4.
			if( moveTime > 30){
				GameObject flog = backImageTop.transform.Find("life").gameObject;
				flog.SetActive(true);
				if(unlimi_flag){
					un_life_time.SetActive(true);
				}

				baner.SetActive(true);
				event_set.SetActive(true);
				event_stage.SetActive(false);
				menu_switch_num = 4;
				menu_switchcount = 1;
				moveTime = 0;
			}
			break;	
		case 4:
			// The help panel grows from zero to full scale over 30 steps, then waits in state 5
			// until state 6 shrinks it.
			if(moveTime == 0){
				stage_setback.SetActive(false);
				event_help.SetActive(true);
				event_help.transform.localScale = new Vector3(0,0,1);
			}
			if( moveTime < 30){
				event_help.transform.localScale += new Vector3(1f/30,1f/30,0);
			}
			moveTime++;
			if( moveTime > 30){
				//効果音
				if(player_se){
					item_select.PlayOneShot(item_select.clip);
				}
				stage_setback.SetActive(true);
				menu_switchcount = 5;
				moveTime = 0;
			}
			break;
		case 5://ヘルプ中
			break;
		case 6://ヘルプを閉じる
			if(moveTime == 0){
				event_help.transform.localScale = new Vector3(1,1,1);
			}
			if( moveTime < 30){
				event_help.transform.localScale -= new Vector3(1f/30,1f/30,0);
			}
			moveTime++;
			if( moveTime > 30){
				stage_setback.SetActive(true);
				// With the event running, stage_setback is switched off again right after being
				// switched on, matching the same rule in state 14.
				if(event_ends == 0){
					stage_setback.SetActive(false);
				}
				event_help.SetActive(false);
				menu_switchcount = 2;
				moveTime = 0;
			}
			break;

		//----------
		case 7://博士登場
			if(moveTime == 0){
				speak_set = 0;
				float hakase_h = w/1080*685;
				// The character starts off screen left of centre by w/2+headW, vertically placed
				// from a 685-unit scaled height.
				h_chara_set.transform.localPosition = new Vector3(-(w/2+headW),-(h/2-hakase_h*0.4f),0);
				h_chara_set.SetActive(true);
				if(player_se){
					prof_back01.PlayOneShot(prof_back01.clip);
				}
			}
			if( moveTime < 20){
				// Each of the 20 steps moves it right by (w/1080*659 + w*0.25)/20 until x passes
				// -w/4; state 70 then shows the speech bubble.
				if(h_chara_set.transform.localPosition.x < -(w*0.25)){
					h_chara_set.transform.localPosition += new Vector3((w/1080*659+w*0.25f)/20,0,0);
				}
			}
			moveTime++;
			if( moveTime > 20){
				menu_switchcount = 70;
				moveTime = 0;
				speak_time = 0;
				action_select = 1;
				hukidasi.SetActive(true);
			}
			break;

		case 71:
			if(moveTime == 0){
				hukidasi.SetActive(false);
				if(player_se){
					popup03.PlayOneShot(popup03.clip);
				}
			}
			if( moveTime < 20){
				h_chara_set.transform.localPosition += new Vector3((w/1080*659+w*0.25f)/20,0,0);
			}
			moveTime++;
			if( moveTime > 20){
				h_chara_set.SetActive(false);
				menu_switchcount = 2;
				moveTime = 0;
				speak_time = 0;
				// Clearing event_fast here stops the state 70 dialogue from running, and keeps
				// state 1 from starting it again, until event_fast is set once more.
				event_fast = 0;
				stage_setback.SetActive(true);
			}
			break;
		case 70:
			// The dialogue only advances while event_fast is positive. h_speak_select runs a small
			// cycle: 1 types the text, 2 waits (running chara_actihon), 3 loads the next line.
			if(event_fast > 0){
				if (Input.GetMouseButton(0)){
					// The raycast runs only on the first held frame (tap_time 0), so setOb records
					// what was under the pointer when the press began.
					if(tap_time == 0){
						tapPoint = Input.mousePosition;
						Ray ray = Main_Camera.ScreenPointToRay(Input.mousePosition);
						RaycastHit hit;
						hit = new RaycastHit ();
						if (Physics.Raycast (ray, out hit, distance)){
							setOb = hit.collider.gameObject;
						}
					}
					tap_time++;
				}
				if(Input.GetMouseButtonUp(0)){
					if(tap_time > 0){
						// A release while typing shows the whole line at once; a release while
						// waiting moves on to loading the next line.
						if(h_speak_select == 1){
							oll_hakase_text = string.Empty;
							h_speak_select = 2;
							hukidasi_text.GetComponent<Text>().text = hakase_text;
						}
						else if(h_speak_select == 2){
							h_speak_select = 3;
						}
					}
					tap_time = 0;
				}
				if(h_speak_select == 1){
					//全部の文が出力されていない
					//半角文字分追加でfと同じ処理
					if(hakase_text.Length > speak_time/2){
						// One character is added every second step: for "abc" the characters
						// appear at speak_time 0, 2 and 4, and at 6 the length check fails and
						// typing ends.
						if(speak_time%2 == 0){
							hukidasi_text.GetComponent<Text>().text += hakase_text[speak_time/2];
						}
						speak_time++;
					}
					else{
						speak_time = 0;
						h_speak_select = 2;
					}
				}
				else if(h_speak_select == 2){
				}
				else if(h_speak_select == 3){
					hukidasi_text.GetComponent<Text>().text = string.Empty;
					oll_hakase_text = string.Empty;
					next_setpos = 0;
					// Each pass through state 3 loads eventhakase_serihu[speak_set] and increments
					// speak_set. Once speak_set has reached h_serihu_max, the character leaves
					// through state 71 instead of showing more.
					hakase_text = eventhakase_serihu[speak_set];
					//次行くべきかどうか
					if(h_serihu_max > speak_set){
					}
					else{
						menu_switchcount = 71;
						moveTime = 0;
						speak_time = 0;
						hakase_text = string.Empty;
					}
					h_chara_roll_head.transform.rotation = new Quaternion(0,0,0,0);
					action_time = 0;
					action_flag = true;
					action_select = 1;
					speak_time = 0;
					h_speak_select = 1;
					speak_set++;
				}
				if(h_speak_select == 2){
					//何か選択ステータスで入ると何もしない
					chara_actihon();
				}
			}
			break;
		case 30://ランキング
			if(moveTime == 0){
				// event_player_data carries the score in '@' part 0 and an '&' list of reward
				// counts in part 1; the rank again comes from the first ranking entry minus 9.
				string[] ranks = event_player_data.Split('@');
				event_types.transform.localScale = new Vector3(0,0,1);
				event_types.SetActive(true);
				event_ranking.SetActive(true);
				event_message_apalne.SetActive(true);
				//イベントの報酬表示〇位表示
				string[] rank_name = event_rank_list.Split('@');
				string[] my_name = rank_name[0].Split(',');
				event_score.GetComponent<Text>().text = string.Empty + ranks[0];
				event_rank.GetComponent<Text>().text = string.Empty + (int.Parse(my_name[0])-9);
				//順位アイテム報酬===
				string[] usename = ranks[1].Split('&');
				// The five reward panels do not show the list in order: panel i shows entry
				// usename2[i], so panel 0 shows entry 2, panel 1 entry 1, panel 2 entry 4, and so
				// on.
				int[] usename2 = {2,1,4,0,3};
				// Score-type events (back_event_types 3) use the taller score layout and hide the
				// reward panels; other types use the item layout and fill them.
				if(back_event_types == 3){
					event_score.GetComponent<Text>().fontSize = (int)((float)0.08f*wpos);
					event_score.transform.localPosition = new Vector3(0,-(wpos/1080*1023/2*0.43f),0);
					event_rank.transform.localPosition = new Vector3(0,(wpos/1080*1023/2*0.207f),0);
					event_types.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"score_r_01","png");
					event_types.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*1025,wpos/1080*1023);
					event_end_rankset.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"total_score_r_01","png");
					GameObject block = event_types.transform.Find("back").gameObject;
					block.transform.localPosition = new Vector3((wpos/1080*960/2)-(wpos/1080*177/2),(wpos/1080*1023/2),0);

					// Ranks 1-3 replace the rank number with a sprite named from the rank and
					// suffix, e.g. rank 2 gives "2nd".
					if(int.Parse(my_name[0])-9 <= 3){
						event_rank.SetActive(false);
						if(int.Parse(my_name[0])-9 == 3){
							event_rank_in.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,(int.Parse(my_name[0])-9 + "rd"),"png");
						}
						if(int.Parse(my_name[0])-9 == 2){
							event_rank_in.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,(int.Parse(my_name[0])-9 + "nd"),"png");
						}
						if(int.Parse(my_name[0])-9 == 1){
							event_rank_in.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,(int.Parse(my_name[0])-9 + "st"),"png");
						}
						event_rank_in.SetActive(true);
					}
					else{
						event_rank.SetActive(true);
						event_rank_in.SetActive(false);
					}
					for(int i = 0;i < 5;i++){
						//ポイント獲得時
						sp_panel_text[i].SetActive(false);
					}
					//順位アイテム報酬===
				}
				else{
					event_score.transform.localPosition = new Vector3(0,-(wpos/1080*1586/2*0.686f),0);
					event_rank.transform.localPosition = new Vector3(0,(wpos/1080*1023/2*0.707f),0);
					if(int.Parse(my_name[0])-9 <= 3){
						event_rank.SetActive(false);
						if(int.Parse(my_name[0])-9 == 3){
							event_rank_in.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,(int.Parse(my_name[0])-9 + "rd"),"png");
						}
						if(int.Parse(my_name[0])-9 == 2){
							event_rank_in.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,(int.Parse(my_name[0])-9 + "nd"),"png");
						}
						if(int.Parse(my_name[0])-9 == 1){
							event_rank_in.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,(int.Parse(my_name[0])-9 + "st"),"png");
						}
						event_rank_in.transform.localPosition = new Vector3(0,(wpos/1080*1586/2*0.56f),0);
						event_rank_in.SetActive(true);
					}
					else{
						event_rank.SetActive(true);
						event_rank_in.SetActive(false);
					}
					event_end_rankset.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"total_item_r_01","png");
					event_types.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"item_r_01","png");
					event_types.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*1025,wpos/1080*1586);
					for(int i = 0;i < 5;i++){
						sp_panel_text[i].GetComponent<Text>().text = string.Empty + usename[usename2[i]];
						sp_panel_text[i].SetActive(true);
					}
					//順位アイテム報酬===
				}
			}
			// The ranking panel grows over 30 steps, then state 31 takes over with tap and scroll
			// counters reset.
			if( moveTime < 30){
				event_types.transform.localScale += new Vector3(1f/30,1f/30,0);
			}
			moveTime++;
			if( moveTime > 30){
				//効果音
				if(player_se){
					item_select.PlayOneShot(item_select.clip);
				}
				menu_switchcount = 31;
				moveTime = 0;
				tap_time = 0;
				base_scroll_move = 0;
				end_now_move = 0;
			}
			break;
		case 32://ランキング消す
			if( moveTime < 30){
				event_types.transform.localScale -= new Vector3(1f/30,1f/30,0);
			}
			moveTime++;
			if( moveTime > 30){
				// After shrinking out, the ranking panel and overlays are hidden and touch
				// handling resumes in state 8.
				menu_switchcount = 8;
				moveTime = 0;
				event_types.SetActive(false);
				oll_aPalne_W.SetActive(false);
				event_ranking.SetActive(false);
				event_message_apalne.SetActive(false);
				event_aplane.SetActive(true);
			}
			break;
		case 989:
			break;
		case 988:
			break;
		case 999:
			break;
		case 998:
			// State 998 hides the new-data check and restarts the event screen in state 1 with
			// event_rankItem_flag set, so the rank reward appears at the end of the next climb. It
			// also clears event_end_flag and sets event_ends to 0.
			new_datacheck.SetActive(false);
			menu_switchcount = 1;
			moveTime = 0;
			event_rankItem_flag = true;

			// event_timeout is cleared only when event_outflag is 1.
			if(event_outflag == 1){
				//timeoutにfalse
				event_timeout = false;
			}
			event_end_flag = false;
			event_ends = 0;

			break;
		}
	}
}
