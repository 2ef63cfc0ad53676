/*
 * Scout taps, rank-up panel buttons and menu animations for the menu class all steer two shared
 * fields: menu_switchcount picks the current screen state and moveTime counts calls within it. The
 * public button handlers only change these fields. rankup_postion moves objects one step per call,
 * so every animation length is measured in calls. Rank-up states 4 and 6 scale the description
 * panel in and out, state 2 fades into stage select, and states 14 to 16 slide in a character,
 * type its lines and slide it back out.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using WWW = UnityEngine.WWW;
using System.Linq;
using UnityEngine.Advertisements;

public partial class menu : MonoBehaviour
{
/// <summary>
/// Turns the first two objects about the z axis by speeds and the third by the negated amount, so
/// the third spins the opposite way.
/// </summary>
private void gia_rotate(float speeds){
  center_gia1.transform.Rotate(new Vector3(0,0,1),speeds);
  center_gia2.transform.Rotate(new Vector3(0,0,1),speeds);
  center_gia3.transform.Rotate(new Vector3(0,0,1),speeds*-1);
}

//スカウト関連
public void scout_tap(){
	// The first tap in state 27 starts the timer from 0. The second check cannot pass in the same
	// call, because moveTime is then 1, not above 41.
	if(menu_switchcount == 27 && moveTime == 0){
			moveTime = 1;
	}

	// A later tap advances to state 28 only after more than 41 timer steps and only when
	// scout_effect_type is 2.
	if(menu_switchcount == 27 && moveTime > 41 && scout_effect_type == 2){
		menu_switchcount = 28;
		moveTime = 0;
	}
}
/// <summary>
/// With selects 1, the entry at scout_back_count becomes the selection and is parsed into Pchecks.
/// Int32.Parse throws if that entry is not an integer. Any other value only resets moveTime.
/// </summary>
public void next_charaData(int selects){
  moveTime = 0;
  if(selects == 1){
    //前に進む
    scout_select = scout_back_count;
    var ints = scout_get[scout_back_count];
		Pchecks = Int32.Parse(ints);
  }
  if(selects == 2){
    //後ろに戻る
  }
}
/// <summary>
/// Same lookup as the forward case, but at the index passed in, which must lie within scout_get.
/// </summary>
public void scout_charaData(int selects){
	moveTime = 0;
	scout_select = selects;
	var ints = scout_get[selects];
	Pchecks = Int32.Parse(ints);
}


//ワールド開始関連
private void world_setup(){
  switch(world_session){
    case 1:
    break;
    case 2:

    break;
    case 3:

    break;
    case 4:
    break;
  }
}




//ランクアップ演出関連
public void rankup_bnacks(){
	// Acts only while the rank-up screen (13) is idle (1). It returns to menu_switch_num 4 and
	// swaps the rank-up panels back to the banner and event set.
	if(menu_switch_num == 13 && menu_switchcount == 1){
				menu_switch_num = 4;
        if(player_se){
          popup_close01.PlayOneShot(popup_close01.clip);
        }
				stage_selet_aPalne.SetActive(false);
				baner.SetActive(true);
				event_set.SetActive(true);
				rankup_set.SetActive(false);
	}
}
      /// <summary>
      /// Tapping while idle (1) starts the open animation (4), and tapping while fully open (5)
      /// starts the close (6). Taps during either animation are ignored. Setting 4 cannot fall into
      /// the second check in the same call.
      /// </summary>
      public void rankup_de_open(){
        if(menu_switchcount == 1){
          GameObject back = rankup_set.transform.Find("backbutton").gameObject;
          back.SetActive(false);
          menu_switchcount = 4;
          if(player_se){
            select_01.PlayOneShot(select_01.clip);
          }
        }
				if(menu_switchcount == 5){
          GameObject back = rankup_set.transform.Find("backbutton").gameObject;
          back.SetActive(true);
					menu_switchcount = 6;
          if(player_se){
            menu_back09.PlayOneShot(menu_back09.clip);
          }
				}
}
      private void rankup_postion(){
        switch(menu_switchcount){
          case 1:
            //入力待ち

            //動かないメニュー
          break;
				  case 4:
					   // The panel starts at zero scale before it is shown, and each of the first
					   // 30 calls adds 1/30, so it reaches 1. Counting the call at moveTime 30,
					   // state 5 begins after 31 calls.
					   if(moveTime == 0){
						     rankup_description.transform.localScale = new Vector3(0,0,1);
						     rankup_description.SetActive(true);
					}
					if(moveTime < 30){
						rankup_description.transform.localScale += new Vector3(1/30f,1/30f,0);
					}
					moveTime++;
					if(moveTime > 30){
            if(player_se){
              item_setSE.PlayOneShot(item_setSE.clip);
            }
						menu_switchcount = 5;
						moveTime = 0;
					}
				break;
				  case 6:
					 // Shrinks by 1/30 for 30 calls, then forces zero scale and hides the panel
					 // before returning to idle.
					 if(moveTime < 30){
						rankup_description.transform.localScale -= new Vector3(1/30f,1/30f,0);
					}
					moveTime++;
					if(moveTime > 30){
						rankup_description.transform.localScale = new Vector3(0,0,1);
						rankup_description.SetActive(false);
						menu_switchcount = 1;
						moveTime = 0;
					}
				  break;
          case 2:
            // The first call jumps moveTime to 20. From then on, each value up to 65 that is
            // outside 36 to 44 sets the overlay alpha from (moveTime-45)/20.
            if(moveTime < 20){
              moveTime = 20;
              stage_setback.SetActive(false);
            }else if(moveTime > 35 && moveTime < 45){
            float nelx = (0.79351854f) *w;
            float nely = (nelx / 857)*873;
            oll_aPalne_W.SetActive(true);
            }else if(moveTime <= 65){
              oll_aPalne_W.GetComponent<CanvasGroup>().alpha = 1*((moveTime-45)/20);
            }
            // At step 86 the menu layout is swapped for the stage-start layout.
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
            if(moveTime < 147){
              float _width = w*1.10f;
              float _height = w*0.30f;
              float speed_pos = (_width-_height)/60/100;
              // From 117 to 146 the overlay gains 1/30 per call, 30 steps in all.
              if(moveTime >86+30){
                oll_aPalne_W.GetComponent<CanvasGroup>().alpha += (1/30f);
              }
            }else if(moveTime == 148){
              gear.SetActive(false);
              event_set.SetActive(false);
              menuImage1.SetActive(false);
              backImage1.SetActive(false);
              setmenu.SetActive(false);
              rankup_set.SetActive(false);
              stage_select_num = stage_clear_number;
              stage_select_move = 0;
              rankup_stage_setup();
              stage_roll_flag = true;
            }else if(moveTime > 148 && moveTime < 189){
              if(moveTime ==149 && player_se){
                czone_open01.PlayOneShot(czone_open01.clip);
              }
              oll_aPalne_W.GetComponent<CanvasGroup>().alpha -= (1/30f);
              if(stage_select_menu.transform.localScale.x < 1){
                stage_select_menu.transform.localScale +=new Vector3(0.1f,0.1f,0);
              }else{
                stage_back.SetActive(true);
              }
              //aPalne遷移
            }

            moveTime++;
            //aPalne後
            if(moveTime == 190){
              moveflag = false;
            	oll_aPalne_W.SetActive(false);
              menu_switchcount = 12;
              menu_switch_num = 5;
              tap_time = 0;
              stage_back.SetActive(true);
            }

          break;
          //ステージ選択画面
          case 3:

          break;

          //シナリオ会話関連
          case 14:
            // Starts the character just past the left edge, raised so that 40% of its image height
            // (685 tall per 1080 width) shows above the bottom.
            if(moveTime ==0){
              h_chara_set.SetActive(true);
              float image_h = w/1080f*685;
              h_chara_set.transform.localPosition = new Vector3(-(w/2+headW),-(h/2-(image_h*0.40f)),0);

              if(player_se){
                prof_back01.PlayOneShot(prof_back01.clip);
              }
            }
            if(moveTime < 20){
              // Slides right by a fixed twentieth of the distance while left of -w*0.25, for at
              // most 20 calls. Dialogue (15) then starts with the bubble shown.
              if(h_chara_set.transform.localPosition.x < (-w*0.25f)){
                h_chara_set.transform.localPosition +=new Vector3(((w/1080f*659)+(w*0.25f))/20,0,0);

              }
            }
            moveTime++;
            if(moveTime > 20){
              menu_switchcount = 15;
              moveTime = 0;
              speak_time = 0;
              action_select = 1;
              hukidasi.SetActive(true);
            }
          break;
          //会話
          case 16:
            // Hides the bubble and slides the character right for 20 more calls, then hides it and
            // returns to idle.
            if(moveTime ==0){
              hukidasi.SetActive(false);
              if(player_se){
                popup03.PlayOneShot(popup03.clip);
              }
            }
            if(moveTime < 20){
              h_chara_set.transform.localPosition +=new Vector3(((w/1080f*659)+(w*0.25f))/20,0,0);
            }
            moveTime++;
            if(moveTime > 20){
              h_chara_set.SetActive(false);
              menu_switchcount = 1;
              moveTime = 0;
              speak_time = 0;
            }
          break;
          case 15:
            //基本操作
            var fingerCount = UnityEngine.Input.touches.Count(t => t.phase != TouchPhase.Canceled		// 離された指をカウントしない
             && t.phase != TouchPhase.Ended);

            //タップした場所の座標
            if (Input.GetMouseButton(0)) { //マウスを押し続けた時
                // Only the first held call records the tap point and raycasts. setOb keeps the hit
                // object.
                if(tap_time == 0){
                  tapPoint = Input.mousePosition;

                  Ray ray = Main_Camera.ScreenPointToRay(Input.mousePosition);
                  RaycastHit hit = new RaycastHit();

                  //キャラ選択時
                  if (Physics.Raycast(ray, out hit, distance))
                  {
                      setOb = hit.collider.gameObject;
                      string gsd = hit.collider.gameObject.name;
                  }
                }
              tap_time++;
            }
            if (Input.GetMouseButtonUp(0)) {
              // On release, a tap while typing (1) shows the whole line at once and moves to 2. A
              // tap while waiting (2) moves to 3.
              if(tap_time > 0){
                if(h_speak_select == 1){
                  oll_hakase_text = string.Empty;
                  h_speak_select = 2;
                  //テキスト表示
                  hukidasi_text.text = hakase_text;
                }else if(h_speak_select == 2){
                    h_speak_select = 3;
                }
              }
              tap_time = 0;

            }
            if(h_speak_select == 1){
              // speak_time/2 is the character index and only even values append, so one character
              // is added every two calls. For "abc", calls 0, 2 and 4 append, and at 6 the index 3
              // ends typing.
              if(hakase_text.Length > speak_time /2){
                if(speak_time%2 == 0){
                hukidasi_text.text += hakase_text[speak_time/2];
                }
                speak_time ++;
              }else{
                speak_time = 0;
                h_speak_select = 2;
              }
            }else if(h_speak_select == 3){

              // Loads line speak_set before checking it against h_serihu_max. Even after switching
              // to 16, the code below still resets typing and advances speak_set.
              hukidasi_text.text = string.Empty;
              oll_hakase_text = string.Empty;
              next_setpos = 0;
              hakase_text = eventhakase_serihu[speak_set];
              if(h_serihu_max <= speak_set){
                //次ブロックへ
                menu_switchcount = 16;
                moveTime = 0;
                speak_time = 0;
                hakase_text = string.Empty;
              }
              h_chara_roll_head.transform.rotation = new Quaternion(0,0,0,0);//回り終わり正常に起動
              action_time = 0;
              action_flag = true;
              action_select = 1;
              speak_time = 0;
              h_speak_select = 1;
              speak_set++;
            }
            // The character action runs only while a fully shown line waits for a tap.
            if(h_speak_select == 2){
              chara_actihon();
            }

          break;
        }
      }
}
