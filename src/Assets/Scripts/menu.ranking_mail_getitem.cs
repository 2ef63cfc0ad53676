/*
 * Drives part of the menu screen as a state machine keyed on menu_switchcount, which every method
 * here reads or advances. Button handlers move the machine only out of specific states, so a tap
 * in any other state does nothing. chronicle_zone must be called repeatedly: each call runs one
 * step of the current case, and most cases count their steps in moveTime and hand off by setting
 * the next state. setup_ranking lays out an event ranking from the '@'/',' text in
 * event_rank_list, and the two mail handlers post the player's id and mail selections to the
 * server through HttpPost.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
using System.Security.Cryptography;

public partial class menu : MonoBehaviour {

	/// <summary>
	/// Only states 24 and 121 react, each moving to the state that follows it; every other state is
	/// left untouched.
	/// </summary>
	public void event_getout(){
		if (menu_switchcount == 24) {
			menu_switchcount = 25;
		}
		if (menu_switchcount == 121) {
			menu_switchcount = 122;
		}
	}

	/// <summary>
	/// While action_select is 1, the head turns 1 degree per call one way for 10 calls and back for
	/// 10, a net rotation of zero, then the action flags clear. action_time only counts up here, so
	/// it has to start below 10 for a new swing to move at all.
	/// </summary>
	private void chara_actihon(){
		if (action_select == 1) {
			if (action_time == 0) {
			}

			if (action_time < 10) {
				h_chara_roll_head.transform.Rotate (new Vector3 (0, 0, 1), -1f);
			} else if (action_time < 20) {
				h_chara_roll_head.transform.Rotate (new Vector3 (0, 0, 1), 1f);
			} else {
				action_flag = false;
				action_select = 0;
			}

			action_time++;
		}
	}

	/// <summary>
	/// event_rank_list holds '@'-separated records whose fields are split on ','. Record 0 is the
	/// player's own row and records 1 to 50 fill list slots 0 to 49. Slot 50 of every row array is
	/// the player's row. Fields are rank, name, score, character number, degree index and title
	/// index, with 0 meaning none for the last two.
	/// </summary>
	void setup_ranking(){

		event_end_ranking.SetActive (true);

		// A positive ranking_backnum builds the whole list. Otherwise the else branch only scrolls
		// to the player's rank.
		if (ranking_backnum > 0) {

			ranking_moves = 9;
			ranking_roolmove = 9;


			if (back_event_types == 3) {

				event_end_rankset.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "total_score_r_01","png");
			} else {
				event_end_rankset.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "total_item_r_01","png");
			}

			if (menu_switchcount != 1) {
				menu_switchcount = 22;
			}

			// Top row position, scaled by wpos/1080. At wpos 1080 it is 1201*0.9/2 - 111 = 429.45,
			// and each row sits 111*2.1 = 233.1 lower. A player at rank 3 is placed at 429.45 -
			// 3*233.1 = -269.85.
			float positions_y = ((wpos / 1080f) * 1201f * 0.9f) / 2f - (wpos / 1080f) * 111f;
			string[] rankDatas = event_rank_list.Split ('@');
			string[] zibun = rankDatas [0].Split (',');
			event_end_ranks[50].transform.localPosition = new Vector3(0f,positions_y - ((wpos/1080f) * 111F)*2.1F*int.Parse(zibun[0]),0F);
			event_end_ranks [50].GetComponent<Image>().sprite = GetSpriteFromAssetBundle (date_get.assetBundleMenuMain, "4th_waku_01","png");
			// mad_pos is later turned into the list's scroll offset, roughly four rows above the
			// player's own row.
			float mad_pos = float.Parse (zibun [0])-4f;

			ranking_backnum = int.Parse (zibun [0]) - 1;
			ranking_getnum = int.Parse (zibun [0]) - 9;

			_ranks_rank [50].GetComponent<Text>().text = string.Empty + zibun [0];


			// Players near or below the bottom of the 50 shown rows are pinned just under row 50
			// and labelled 51. Rank 57 gives ranking_getnum 48, so ranking_moves is 2 and the list
			// does not roll. Rank 52 gives ranking_getnum 43, ranking_moves 7 and ranking_roolmove
			// 11. Ranks up to 49 keep the computed position and the default of 9 moves.
			if (ranking_backnum < 58) {
				if (ranking_getnum > 46) {
					ranking_moves = 50 - ranking_getnum;
					ranking_backnum = 49;
					ranking_roolmove = 0;
					not_move = true;
					mad_pos = 48f;
					event_end_ranks[50].transform.localPosition = new Vector3(0f,positions_y - ((wpos/1080f) * 111F)*2.1F*50F,0F);
					_ranks_rank [50].GetComponent<Text>().text = string.Empty + (50 + 1);
				} else if (ranking_getnum > 40) {
					ranking_moves = 50 - ranking_getnum;	
					ranking_roolmove = 4 + ranking_moves;
					ranking_backnum = 49;
					mad_pos = 48f;
					event_end_ranks[50].transform.localPosition = new Vector3(0f,positions_y - ((wpos/1080f) * 111F)*2.1F*50F,0F);
					_ranks_rank [50].GetComponent<Text>().text = string.Empty + (50 + 1);
				}
			}else if (ranking_backnum >= 50) {
				ranking_backnum = 49;
				ranking_getnum = 49;
				ranking_moves = 0;
				ranking_roolmove = 0;
				mad_pos = 48f;
				not_move = true;
				event_end_ranks[50].transform.localPosition = new Vector3(0f,positions_y - ((wpos/1080f) * 111F)*2.1F*50F,0F);
				_ranks_rank [50].GetComponent<Text>().text = string.Empty + Math.Max(50 + 1, int.Parse (zibun [0]) - 9);
			}

			_ranks_score [50].GetComponent<Text>().text = string.Empty + zibun [2];
			_ranks_name [50].GetComponent<Text>().text = string.Empty + zibun [1];

			// A name that isOneByteChar rejects is cut to its first five characters. Names it
			// accepts are shown whole.
			if (zibun [1] != string.Empty) {
				if (!isOneByteChar (zibun [1])) {

					_ranks_name [50].GetComponent<Text> ().text = string.Empty;
					string unicode_nam = zibun [1];
					for (int k = 0; k < unicode_nam.Length; k++) {
						if (k < 5) {
							_ranks_name [50].GetComponent<Text> ().text = _ranks_name [50].GetComponent<Text> ().text + string.Empty + unicode_nam [k];
						}
					}
				}
			} 

			if (puzzle_main.event_types == 3) {
			}

			// Degree index is 1-based into degreeS_data entries split on "%&". In each entry's '@'
			// fields, field 1 is the caption, with full-width spaces turned into line breaks, and
			// field 4 completes the sprite name.
			if (zibun [4] == "0") {
				_ranks_degree_text [50].GetComponent<Text> ().text = string.Empty;
				_ranks_degree [50].SetActive (false);
			} else {


				string[] text_delimiter = { "%&" };
				string[] degree_words = degreeS_data.Split (text_delimiter, StringSplitOptions.None);
				string[] getwords = degree_words [int.Parse (zibun [4]) - 1].Split ('@');
				string words = getwords [1].Replace ('　', '\n');
				_ranks_degree_text [50].GetComponent<Text> ().text = string.Empty + words;
				_ranks_degree [50].GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (date_get.assetBundleDegrr, "syougou_b_0" + getwords [4] + string.Empty,"png");
			}

			// Title 0 shows the default label in English when start.la_chenge is 1. Other titles
			// take field 1 of the postion_data entry, then switch to field 4 when la_chenge is 1
			// or more.
			if (zibun [5] == "0") {
				if (start.la_chenge == 1) {	
					_ranks_title_text [50].GetComponent<Text> ().text = "Common man";
				} else {
					_ranks_title_text [50].GetComponent<Text> ().text = "一般人";
				}
			} else {


				string[] text_delimiter = { "%&" };
				string[] post_words = postion_data.Split (text_delimiter, StringSplitOptions.None);
				string[] getwords = post_words [int.Parse (zibun [5]) - 1].Split ('@');
				_ranks_title_text [50].GetComponent<Text> ().text = string.Empty + getwords [1];
			
				if (start.la_chenge >= 1) {	
					_ranks_title_text [50].GetComponent<Text> ().text = string.Empty + getwords [4];
				}
			}

			string players_number = string.Empty;
		
			// Character numbers are zero-padded to three digits: 7 gives "007", 42 gives "042" and
			// 123 stays "123". Zero or a negative number leaves the string empty, so the icon name
			// becomes "charaicon__01".
			if (int.Parse (zibun [3]) >= 100) {
			
				players_number = string.Empty + zibun [3];
			} else if (int.Parse (zibun [3]) >= 10) {
			
				players_number = "0" + zibun [3];
			
			} else if (int.Parse (zibun [3]) > 0) {
				
				players_number = "00" + zibun [3];
			}

			_ranks_icon [50].GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleChara, "charaicon_" + players_number + "_01" ,"jpg");

			event_end_ranks [50].SetActive (true);

			// Scroll offset is 111*2.05 rows per step times (mad_pos - 1). At wpos 1080 and rank
			// 20, mad_pos is 16 and the offset is 111*2.05*15 = 3413.25.
			event_end_scroll.transform.localPosition = new Vector3(0f,(wpos/1080f) * 111F*2.05f* (mad_pos-1F),0F);

			// Needs at least 51 records. Fewer makes rankDatas[i+1] throw an
			// IndexOutOfRangeException before the loop finishes.
			for (var i = 0; i < 50; i++) {

				string[] ranks = rankDatas [i+1].Split (',');
				event_end_ranks[i].transform.localPosition = new Vector3(0f,positions_y,0F);

				positions_y = positions_y - ((wpos/1080f) * 111F)*2.1F;

				_ranks_score [i].GetComponent<Text>().text = string.Empty + ranks [2];
				if (puzzle_main.event_types == 3) {
				}


				if (ranks [4] == "0") {
					_ranks_degree_text [i].GetComponent<Text> ().text = string.Empty;
					_ranks_degree [i].SetActive (false);
				} else {

					string[] text_delimiter = { "%&" };
					string[] degree_words = degreeS_data.Split (text_delimiter, StringSplitOptions.None);
					string[] getwords = degree_words [int.Parse (ranks [4]) - 1].Split ('@');
					string words = getwords [1].Replace ('　', '\n');
					_ranks_degree_text [i].GetComponent<Text> ().text = string.Empty + words;
					_ranks_degree [i].GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (date_get.assetBundleDegrr, "syougou_b_0" + getwords [4] + string.Empty,"png");
				}


				if (ranks [5] == "0") {
					if (start.la_chenge == 1) {	
						_ranks_title_text [i].GetComponent<Text> ().text = "Common man";
					} else {
						_ranks_title_text [i].GetComponent<Text> ().text = "一般人";
					}
				} else {

					string[] text_delimiter = { "%&" };
					string[] post_words = postion_data.Split (text_delimiter, StringSplitOptions.None);
					string[] getwords = post_words [int.Parse (ranks [5]) - 1].Split ('@');
					_ranks_title_text [i].GetComponent<Text> ().text = string.Empty + getwords [1];

					if (start.la_chenge >= 1) {	
					_ranks_title_text [i].GetComponent<Text> ().text = string.Empty + getwords [4];
					}
				}

				_ranks_name[i].GetComponent<Text>().text = string.Empty + ranks [1];

				if (ranks [1] != string.Empty) {
					if (!isOneByteChar (ranks [1])) {

						_ranks_name [i].GetComponent<Text> ().text = string.Empty;
						string unicode_nam = ranks [1];
						for (int k = 0; k < unicode_nam.Length; k++) {
							if (k < 5) {
								_ranks_name [i].GetComponent<Text> ().text = _ranks_name [i].GetComponent<Text> ().text + string.Empty + unicode_nam [k];
							}
						}
					}
				} 



				// Ranks 1 to 3 hide the number and show a medal image instead. The following
				// checks give those three rows their own frame and medal sprites.
				if (int.Parse(ranks[0]) <= 3 ) {

					_ranks_rank [i].GetComponent<Text>().text = string.Empty;
					_ranks_rank_img [i].SetActive (true);

				} else {
				
					_ranks_rank [i].GetComponent<Text>().text = string.Empty + ranks [0];
					_ranks_rank_img [i].SetActive (false);

				}
				if (int.Parse (ranks [0]) == 3) {
					event_end_ranks [i].GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "3rd_waku_01","png");
					_ranks_rank_img [i].GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu,  "3rd","png");

				}
				if (int.Parse (ranks [0]) == 2) {
					event_end_ranks [i].GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "2nd_waku_01","png");
					_ranks_rank_img [i].GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "2nd","png");

				}
				if (int.Parse (ranks [0]) == 1) {
					event_end_ranks [i].GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "1st_waku_01","png");
					_ranks_rank_img [i].GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "1st","png");

				}



				players_number = string.Empty;

				if (int.Parse (ranks [3]) >= 100) {
					players_number = string.Empty + ranks [3];

				} else if (int.Parse (ranks [3]) >= 10) {
					players_number = "0" + ranks [3];
				} else if (int.Parse (ranks [3]) > 0) {
					players_number = "00" + ranks [3];
				}

				_ranks_icon [i].GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleChara, "charaicon_" + players_number + "_01" ,"jpg");
			}

		} else {

			// Resets the scroll drag state and puts the list ten rows above the player. At wpos
			// 1080 and rank 25 that is 111*2.1*15 = 3496.5.
			tap_time = 0f;
			base_scroll_move = 0f;
			string[] rankDatas = event_rank_list.Split ('@');
			string[] zibun = rankDatas [0].Split (',');
			event_end_scroll.transform.localPosition = new Vector3(0f,(wpos/1080f) * 111F*2.1F* (int.Parse (zibun [0])-10),0F);

		}
	}


	/// <summary>
	/// Only state 31 reacts, moving to 32 and playing the back sound when sound effects are on.
	/// </summary>
	public void event_rank_back(){
		if (menu_switchcount == 31) {
			menu_switchcount = 32;

			if (player_se) {
				menu_back09.PlayOneShot (menu_back09.clip);
			}

		}
	}

	/// <summary>
	/// Acts only in state 2, only when event_outflag is not 2, and only for the stage equal to
	/// event_stage_num. That tap moves the machine to state 20.
	/// </summary>
	public void event_stage_select(int selects){
		if (event_outflag != 2 && menu_switchcount == 2) {
			if (selects == event_stage_num) {

				if (player_se) {
					menu_to_cz01.PlayOneShot (menu_to_cz01.clip);

				}

				menu_switchcount = 20;
			}
		}

	}


	/// <summary>
	/// One call runs one step of the current transition. Cases that reset moveTime to -1 rely on
	/// the moveTime++ at the end of the case, so the next state starts at 0.
	/// </summary>
	void chronicle_zone()
	{
		switch (menu_switchcount)
		{
		case 9:


			// Step 0 shows the white overlay, which then gains 0.05 alpha per step and reaches
			// full cover after 20 steps.
			if (moveTime == 0) {
				moveflag = true;
				oll_aPalne_W.SetActive (true);
				stage_back.SetActive (false);
	
				if (player_se) {
					czone_menu_01.PlayOneShot (czone_menu_01.clip);
				}
			}

			if (moveTime < 20) {
				oll_aPalne_W.GetComponent<CanvasGroup> ().alpha = oll_aPalne_W.GetComponent<CanvasGroup> ().alpha + 0.05f;
			} else if (moveTime == 22) {

				stage_roll_flag = false;
				gear.SetActive (true);
				stage_start.SetActive (false);
				chara_data.SetActive (true);
				chara_syado.SetActive (true);
				setmenu.SetActive (true);
				event_set.SetActive (true);
				menuImage1.SetActive (true);
				backImage1.SetActive (true);
				stage_back_img.SetActive (false);
				stage_select_num = 0;
				swipe_on = false;
				stage_select_menu.SetActive (false);
				stage_selet_aPalne.SetActive (false);
				tap_stage_num = 0;
				baner.SetActive (true);
				event_set.SetActive (true);
				chara_data.transform.localScale = new Vector3 (1.0f, 1.0f, 1f);

				float poszitions_distance = w * 0.3f;
				float[] positons_x = { -(w * 0.325f), 0f, w * 0.325f };
				float posotions_y = h / 2f - ((w / 1080f) * 223f)-poszitions_distance/2f;

				int a1 = 0;

				setenmpt_ragian [0] = 0f;
				setenmpt_ragian [1] = 3.9f;
				setenmpt_ragian [2] = 2.3832f;

				// When event_getcheck is positive, the event stage panel replaces the banner and
				// event button.
				if (event_getcheck > 0) {
					
					stage_selet_aPalne.SetActive (true);
					stage_setback.SetActive (true);
					baner.SetActive (false);
					event_set.SetActive (false);
					event_stage.SetActive (true);
					event_stage.transform.localPosition = new Vector3(0f,-((wpos/1080f)*1588F*0.05f),0F);



				}

			} else if (moveTime > 30 && moveTime < 50) {
				oll_aPalne_W.GetComponent<CanvasGroup> ().alpha = oll_aPalne_W.GetComponent<CanvasGroup> ().alpha - 0.05f;
			} else if (moveTime > 50) {
				if(event_getcheck > 0 ){
					menu_switchcount = 2;
					menu_switch_num = 18;
					moveTime = -1;
				}else {
					menu_switchcount = 1;
					menu_switch_num = 4;
					moveTime = -1;
				}
				moveflag = false;
				oll_aPalne_W.SetActive (false);

			}

			moveTime++;

			break;
		case 10:

			// The first call jumps moveTime to 20. The overlay is switched on during steps 36 to
			// 44, and its alpha is set to (moveTime - 45)/20 up to step 65, so step 55 gives 0.5.
			if (moveTime < 20) {
				moveTime = 20;
			} else if (moveTime > 35 && moveTime < 45) {
				oll_aPalne_W.SetActive (true);

				float oll_size = ((w/1080f) * 857f);
				float oll_mask_size = oll_size / 857f * 873f;

				 }
			else if (moveTime <= 65) {
				oll_aPalne_W.GetComponent<CanvasGroup> ().alpha = 1.0f * ((moveTime - 45f) / 20);
			} else if (moveTime > 85) {

				// Only step 86 runs this block. It hides the main menu and hands over to state 11.
				if (moveTime < 105 && moveTime == 86) {

					itemsetBox (1);

					stage_start.SetActive (true);
					gear.SetActive (false);
					setmenu.SetActive (false);
					event_set.SetActive (false);
					menuImage1.SetActive (false);
					backImage1.SetActive (false);
					chara_data.SetActive (false);
					stage_back_img.SetActive (true);
					menu_switchcount = 11;
					// Setting 61 here makes the increment below leave moveTime at 62, so state 11
					// starts at its setup step and skips its fade-in block.
					moveTime = 61;
					int scene_change = stage_clear_number + 1;

					if (world_select_num > 0) {

						scene_change = stage_clear_number + 1 - (world_select_num) * 40;
					}


					if (scene_change < 41) {
					}

					float[] pos = { 0, 0, 0, 0, 10f, 10f, 25, 25, 46, 46, 68, 68, 82, 90, 98, 104, 110, 120, 129, 135, 150, 162, 165, 179, 185, 197, 204, 212, 222, 229, 243, 243, 262, 262, 282, 279, 295, 300, 306, 306, 306, 306, 306, 306 };

				}
			}

			moveTime++;

			break;
		case 11:

			if (moveTime < 61) {

				float czonesset = (w - (w * 0.75f));
				float czonehezosset = czonesset/60F;
				if (moveTime > 30.0f) {
					oll_aPalne_W.GetComponent<CanvasGroup> ().alpha = (1.6f / 60f) + oll_aPalne_W.GetComponent<CanvasGroup> ().alpha;
				}

			} else if (moveTime == 62) {
				gear.SetActive (false);
			
				event_set.SetActive (false);
				menuImage1.SetActive (false);
				backImage1.SetActive (false);
				setmenu.SetActive (false);

				stage_select_num = stage_clear_number;
				stage_select_move = 0;

				stage_pos ();

				set_stage_data [0] = set_stage_data [stage_select_num > 0 ? stage_select_num : 1];	//選んでいるステージの行
				stage_setup ();

				stage_roll_flag = true;

			} else if (moveTime > 62 && moveTime < 103) {

				if (moveTime == 63) {
					if (player_se) {
						czone_open01.PlayOneShot (czone_open01.clip);
					}
				}


				oll_aPalne_W.GetComponent<CanvasGroup> ().alpha = oll_aPalne_W.GetComponent<CanvasGroup> ().alpha - 0.033333333f;
				if (stage_select_menu.transform.localScale.x < 1f) {
					stage_select_menu.transform.localScale = stage_select_menu.transform.localScale + new Vector3 (0.1f, 0.1f, 0.0F);

				}else{
					stage_back.SetActive (true);
				}

			} else if (moveTime == 104) {
				moveflag = false;
				oll_aPalne_W.SetActive (false);

				if (tutria_count == 0) {
					menu_switchcount = 12;
				} else if (tutria_count == 1) {
					menu_switchcount = 12;
				 music_setting ();

				} else {
					menu_switchcount = 12;
				}
				tap_time = 0;
				stage_back.SetActive (true);
	

				if (item_slot_open1 || item_slot_open2) {
	

				}
			}
			moveTime++;
			break;
		
			// Slot-opening animation. When both slot flags are set, the slot 3 checks come later
			// and win.
			case 120:

			if (moveTime == 0) {
			
				item_open.SetActive(true);
				GameObject itemGetMask = stage_select_menu.transform.Find("item_set").gameObject;
				GameObject itemGetSet = stage_select_menu.transform.Find("item_box").gameObject;
				GameObject item_set2 = itemGetMask.transform.Find("items_2").gameObject;
				GameObject item_set3 = itemGetMask.transform.Find("items_3").gameObject;
				float bun_xx = 0;
				float bun_yy =0;
				if(item_slot_open1){
					//球體移動第2欄
					bun_xx = itemGetMask.transform.localPosition.x - item_set2.transform.localPosition.x;
					bun_yy = itemGetMask.transform.localPosition.y + item_set2.transform.localPosition.y;
				}
				if(item_slot_open2){
					//球體移動第3欄
					bun_xx = itemGetMask.transform.localPosition.x + item_set3.transform.localPosition.x;
					bun_yy = itemGetMask.transform.localPosition.y + item_set3.transform.localPosition.y;
				}
				if (player_se) {
					slot_poen01.PlayOneShot (slot_poen01.clip);
				}
				shotEffect.gameObject.SetActive(true);
				shotEffect.transform.localPosition = new Vector3(bun_xx,bun_yy,0F);
				shotEffect.Play();
			}


			// Steps 10 to 39 take 1/30 alpha per step off the opened slot's image, fading it out
			// over 30 steps.
			if(moveTime >=10 && moveTime < 40){
				GameObject itemGetMask = stage_select_menu.transform.Find("item_set").gameObject;

				if(item_slot_open1){
					GameObject item_set2 = itemGetMask.transform.Find("items_2").gameObject;
					item_set2.GetComponent<Image>().color = item_set2.GetComponent<Image>().color - new Color(0,0,0,0.033333333f);
				}
				if(item_slot_open2){
					GameObject item_set3 = itemGetMask.transform.Find("items_3").gameObject;
					item_set3.GetComponent<Image>().color = item_set3.GetComponent<Image>().color - new Color(0,0,0,0.033333333f);
				}


			}


			// The popup grows by 1/30 per step over steps 60 to 89 and shrinks the same way over
			// steps 180 to 209. At 210 the machine returns to state 12 and both slot flags clear.
			if(moveTime >=60 && moveTime < 90 ){
				item_open.transform.localScale =  item_open.transform.localScale + new Vector3(0.033333333f,0.033333333f,0);
			}else if(moveTime >=180 && moveTime < 210 ){
				item_open.transform.localScale =  item_open.transform.localScale - new Vector3(0.033333333f,0.033333333f,0);
			}else if(moveTime == 210 ){
				menu_switchcount = 12;
				item_slot_open1 = false;
				item_slot_open2 = false;
			}

			// Step 60 also runs the growth branch above. It gives the opened slot the sprite of
			// item_set6 and shows its box.
			if(moveTime == 60 ){
				GameObject itemGetMask = stage_select_menu.transform.Find("item_set").gameObject;
				GameObject itemGetSet = stage_select_menu.transform.Find("item_box").gameObject;
				GameObject itemset6 = itemGetSet.transform.Find("item_set6").gameObject;

				if(item_slot_open1){
					GameObject item_set2 = itemGetMask.transform.Find("items_2").gameObject;
					item_set2.GetComponent<Image>().sprite = itemset6.GetComponent<Image>().sprite;
					item_set2.GetComponent<Image>().color = new Color(255,255,255,255);
					item2_box.SetActive(true);
				}
				if(item_slot_open2){
					GameObject item_set3 = itemGetMask.transform.Find("items_3").gameObject;
					item_set3.GetComponent<Image>().sprite = itemset6.GetComponent<Image>().sprite;
					item_set3.GetComponent<Image>().color = new Color(255,255,255,255);
					item3_box.SetActive(true);
				}


			}

			moveTime++;
			break;
		
			// Idle stage-select state. moveTime is not advanced. stage_select_move 1 grows the
			// menu back to scale 1, and 2 restarts state 9 from step 0 to close the stage select.
			case 12:

			touch_swipe_Event ();

				if (stage_select_num == 0) {
			

				} else {

					if (stage_select_move == 1) {
						if (stage_select_menu.transform.localScale.x < 1f) {
							stage_select_menu.transform.localScale = stage_select_menu.transform.localScale + new Vector3 (0.1f, 0.1f, 0.0F);
						} else {
							stage_select_move = 0;
						}
					}

					if (stage_select_move == 2) {
						menu_switchcount = 9;
						moveTime = 0;
					}


				}

			
			break;
				
		
		case 13:

			// While the door animation runs, each call lowers the music volume by 0.04 when music
			// is on.
			if (door_animation.door_anima) {
				
				if (player_bgm) {
					AudioSource.volume -= 0.04f;

				}



			} else if (load_end == 1 && game_play) {

				// Field 17 of stage_data picks the background. "a@7" gives 7, a value with no '@'
				// gives 1, and an empty field or nothing after '@' gives 0, which falls back to
				// "001".
				string[] stage_start_data = stage_data.Split (',');
				int bunsankai = 0;
				if (stage_start_data [17] != string.Empty) {
					
					if (0 <= stage_start_data [17].IndexOf ('@')) {
						
						string[] bunkatu2 = stage_start_data [17].Split ('@');
						if (bunkatu2 [1] != string.Empty) {
							bunsankai = (int.Parse (bunkatu2 [1]));
						}

					} else {
						bunsankai = 1;
					}

				}
				string background_setset = string.Empty;

				if (bunsankai >= 100) {
					background_setset = string.Empty + bunsankai;

				} else if (bunsankai >= 10) {

					background_setset = "0" + bunsankai;

				} else if (bunsankai > 0) {

					background_setset = "00" + bunsankai;
				}else{
					background_setset = "001";
				}

				// The bundle file name is "backs_" or "backs_s" followed by the three-digit
				// number, read from persistentDataPath and chosen by y_out.
				if (y_out) {
					assetBundleBack = AssetBundle.LoadFromFile (Application.persistentDataPath + "/backs_s" + background_setset);
				} else {
					assetBundleBack = AssetBundle.LoadFromFile (Application.persistentDataPath + "/backs_" + background_setset);

				}

					menu_switchcount = 14;
					start.selectdata = 2;

				// selectdata becomes 6 instead of 2 only when speech_check is 1, no event is on
				// and rankup_flag is false.
				if (speech_check == 1 && event_getcheck == 0 && !rankup_flag) {
					start.selectdata = 6;

				}

				// Unload(false) frees the three bundles but keeps assets already loaded from them.
				// The fields are nulled before the scene switch.
				assetBundleScout.Unload (false);
				assetBundleScout = null;
				assetBundleEvents.Unload (false);
				assetBundleEvents = null;
				assetBundleHakase.Unload (false);
				assetBundleHakase = null;


				SceneManager.LoadSceneAsync ("setup_manager");
			}

			break;
		case 16:
			if (moveTime == 0) {

			}
			moveTime++;
			break;

		// At step 0 a pending new clear is consumed and the progress bar animates. Otherwise
		// stage_clear_adjustment skips straight to state 12, or to state 16 when
		// start.item_get_check is set.
		case 15:
			if (moveTime == 0) {
				if (new_clear == 1) {
					new_clear = 0;
				} else {
						stage_clear_adjustment = true;
				}


			}

			if (stage_clear_adjustment) {
				menu_switchcount = 12;
				stage_select_num = 0;
				if (start.item_get_check) {
					menu_switchcount = 16;
				}

			} else {



				int eps_ap = 0;

					// Bar index within the current world of 40 stages: stage_clear_number 45 in
					// world 1 gives "bar_5". Transform.Find returns null when that child is
					// missing, so .gameObject then throws.
					eps_ap = stage_clear_number - world_select_num * 40;
				if (moveTime == 0) {

					GameObject itemGetImage = bar_set.transform.Find ("bar_" + eps_ap).gameObject;
					itemGetImage.SetActive (true);



				}

				// fillAmount goes from 0 to 1 over steps 0 to 20, reaching 0.5 at step 10. At step
				// 22 the machine hands over to state 12 or 16.
				if (moveTime < 21) {
					int bgb = eps_ap;
					GameObject itemGetImges = bar_set.transform.Find ("bar_" + bgb).gameObject;
					itemGetImges.GetComponent<Image> ().fillAmount = (1f * (float)moveTime / 20f);
				} else if (moveTime == 22) {
					int scene_chanship = stage_clear_number + 1;

					scene_chanship =  stage_clear_number + 1 - (world_select_num) * 40;

					if (stage_clear_number + 1 > 40) {

					}

						menu_switchcount = 12;
						stage_select_num = 0;
						if (start.item_get_check) {

							menu_switchcount = 16;
							moveTime = -1;
						}
				}
			}
			moveTime++;

			break;


		}
	}




	/// <summary>
	/// selects 1 opens the mail popup at scale 0 in state 6. selects 2 in state 7 shows a loading
	/// text, moves to state 8 and posts only the player's uuid to the claim-all script. selects 3
	/// in state 7 closes the popup and returns to state 2.
	/// </summary>
	public void oll_mail_getitem(int selects){
		if (selects == 1) {
			mail_item_time = 0;
			menu_switchcount = 6;
			mail_announce.transform.localScale = new Vector3 (0f, 0f, 1f);
			mail_announce.SetActive (true);
		}
		if (selects == 2) {

			if (menu_switchcount == 7) {
				
				mail_announce_mains.GetComponent<Text>().text = "読み込み中";
				menu_switchcount = 8;
				mail_item_time = 0;




				string url = "https://game-server.example/setup/egios_returns/egios_mail_ollgetitem.php";

				if (Application.platform == RuntimePlatform.Android) {
					if (start.amazon_check == 1) {

					} else {
						url = "https://game-server.example/setup/egios_returns/egios_mail_ollgetitem.php";

					}
				} else {
					url = "https://game-server.example/setup/egios_returns/egios_mail_ollgetitem.php";

				}




				Dictionary<string, string> form = new Dictionary<string, string>();

				form.Add("uuid",start.gameids);

				StartCoroutine(HttpPost(url,form));

			}
		}
		if (selects == 3) {
			if (menu_switchcount == 7) {
				mail_announce.transform.localScale = new Vector3 (0f, 0f, 1f);
				mail_announce.SetActive (false);

				menu_switchcount = 2;

			}
		}



	}



	/// <summary>
	/// Only state 4 reacts, moving to 5 so a second tap cannot send a second request.
	/// </summary>
	public void mail_getitem(){

		if (menu_switchcount == 4) {

			menu_switchcount = 5;
			string url = "https://game-server.example/setup/egios_returns/egios_mail_getitem.php";

			if (Application.platform == RuntimePlatform.Android) {
				if (start.amazon_check == 1) {

				} else {
					url = "https://game-server.example/setup/egios_returns/egios_mail_getitem.php";

				}
			} else {
				url = "https://game-server.example/setup/egios_returns/egios_mail_getitem.php";

			}
		
			string up_send = string.Empty;
			string up_send2 = string.Empty;

			// With more than one mail, player_mail_list is ','-separated and the entry at
			// mail_select_num is split on '@'. With one mail, the whole list is a single '@'
			// record. Either way, fields 0 and 1 are sent as check_list and open_mails.
			if (mail_max > 1) {
				
				string[] check_list_return = player_mail_list.Split(',');
				string[] listBabyList = check_list_return[mail_select_num].Split ('@');


				string[] text_delimiter = { "%&" };
				string[] messe_split = mail_listData.Split (text_delimiter, StringSplitOptions.None);


				up_send = string.Empty+listBabyList[0];
				up_send2 = string.Empty + listBabyList [1];

			
			} else {
				string[] check_list_return = player_mail_list.Split('@');
				string[] listDataBaby = mail_listData.Split ('@');

				up_send = string.Empty+check_list_return[0];
				up_send2 = string.Empty + check_list_return [1];

			}
				
			// The form sends the uuid and both mail fields through the HttpPost coroutine.
			Dictionary<string, string> form = new Dictionary<string, string>();

			form.Add("uuid",start.gameids);
			form.Add("check_list",up_send);
			form.Add("open_mails",up_send2);





			StartCoroutine(HttpPost(url,form));
		}
	}
}
