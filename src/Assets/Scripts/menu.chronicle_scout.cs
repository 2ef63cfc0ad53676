/*
 * Runs the scout (draw) screen as a per-frame state machine. chronicle_scout switches on
 * menu_switchcount and uses moveTime as the frame counter of the current state, so it must be
 * called once per frame. Each case either moves moveTime forward itself or waits until moveTime or
 * menu_switchcount is changed elsewhere in the class. Cases 20 and 19 slide the scout panel in and
 * out while a button orbits. Case 22 charges coins, requests the draw and animates the icons; 26
 * to 28 run door-animation handovers and the single-result reveal; 23 lays out the result grid and
 * the detail panel for the id in Pchecks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public partial class menu : MonoBehaviour
{
	//スカウト
	void chronicle_scout(){

		// Most cases reset moveTime to 0 when they hand over, so the next state runs its own
		// frame-0 setup; scratch_flag, door_animation.door_anima, scout_count and scout_back_count
		// carry state between cases.
		switch(menu_switchcount){
		case 18:
			// Case 18 only forwards to touch_scout_scroll each frame and never changes state here.
			touch_scout_scroll ();
			break;

		case 19:

			// Frame 0 of the closing sequence hides the scout controls and sets moveflag, which
			// stays true until frame 22 clears it.
			if (moveTime == 0) {
				moveflag = true;
				scout_back.SetActive (false);
				scout_check_bar.SetActive (false);
				scout_oll_chara.SetActive (false);
				chara_backimg.SetActive (false);
			}

			// For frames 0 to 19 the angles run backwards by the same steps case 20 added, so the
			// orbit unwinds while the panel slides out.
			if (moveTime < 20) {
				float reme = w * 0.9f;
				float gear_size = reme;
				float big_r = w * 0.75f;
				float between = w * 0.8f;

				// y_out scales the layout by 0.75, giving between 0.6w and big_r about 0.544w.
				if (y_out) {
					between = w * 0.75f * 0.8f;
					big_r = w * 0.75f * 0.725f;
				}

				float touka_r = between;

				setenmpt_ragian [0] -= (2 * Mathf.PI) / (960 / massbat_time);
				// Because of the float divisors, the step for [1] works out to
				// 2π·massbat_time/1440 radians per frame and the step for [2] to
				// 2π·massbat_time/2400.
				setenmpt_ragian [1] -= (2 * Mathf.PI) / (960 / (massbat_time / 3f * 2f));
				setenmpt_ragian [2] -= (2 * Mathf.PI) / (960 / (massbat_time / 2.5f * 1f));

				float xpos = Mathf.Sin (setenmpt_ragian [0]) * (big_r / 2);
				float ypos = Mathf.Cos (setenmpt_ragian [0]) * (big_r / 2);

				float b_y = w * 0.5f;

				if (y_out) {
					b_y = w * 0.75f * 0.5f;
				}

				float b_r = b_y;

				// t_r is the orbit diameter for scout_10_on: 0.8w − 0.5w = 0.3w normally, or 0.6w
				// − 0.375w = 0.225w with y_out.
				float t_r = between - b_y;
				float c_r = touka_r - b_r;

				xpos = Mathf.Sin (setenmpt_ragian [1]) * (big_r / 2);
				ypos = Mathf.Cos (setenmpt_ragian [1]) * (big_r / 2);
				xpos = Mathf.Sin (setenmpt_ragian [2]) * (big_r / 2);
				ypos = Mathf.Cos (setenmpt_ragian [2]) * (big_r / 2);

				xpos = Mathf.Sin (setenmpt_ragian [3]) * (t_r / 2);
				ypos = Mathf.Cos (setenmpt_ragian [3]) * (t_r / 2);
				xpos = Mathf.Sin (setenmpt_ragian [4]) * (t_r / 2);
				ypos = Mathf.Cos (setenmpt_ragian [4]) * (t_r / 2);

				// scout_10_on circles the point (0.25w, −h/2) at radius t_r/2 using angle [4]. At
				// angle π, its start in case 20, sin is 0 and cos is −1, so it sits at (0.25w,
				// −h/2 − 0.15w).
				scout_10_on.transform.localPosition = new Vector3 (w * 0.25f + xpos, -(h / 2) + ypos, 0);

				// [3] and [4] turn in opposite directions at 2π·massbat_time/2400 per frame,
				// undoing what case 20 did.
				setenmpt_ragian [3] -= (2 * Mathf.PI) / (960 / (massbat_time / 2.5f * 1f));
				setenmpt_ragian [4] += (2 * Mathf.PI) / (960 / (massbat_time / 2.5f * 1f));

				// The panel moves down h/20 per frame. From a resting y of 0, the 20 frames bring
				// it to −h, and the clamp at −1.3h only applies if it started lower.
				if (scout_obj.transform.localPosition.y < -h - (h * 0.6f / 2)) {
					scout_obj.transform.localPosition = new Vector3 (0, -h - (h * 0.6f / 2), 0);
				} else {
					scout_obj.transform.localPosition -= new Vector3 (0, h / 20, 0);
				}
			}else if(moveTime == 22){
				scout_img.SetActive(false);
				scout_on.SetActive (false);
				scout_10_on.SetActive (false);
				scout_obj.SetActive (false);

				baner.SetActive (true);
				event_set.SetActive (true);

				menu_switchcount = 1;
				menu_switch_num = 4;
				moveflag = false;
			}
			moveTime++;
			break;

//-----------------------------------------------------------------------
//スカウト画面出現演出
		case 20:
			// Frame 0 seeds angles [3] and [4] at −π and π and places scout_obj at y −0.9h (−h/2
			// minus 0.4h), below the screen.
			if (moveTime == 0) {
				moveflag = true;

				setenmpt_ragian [3] = (-Mathf.PI);
				setenmpt_ragian [4] = (Mathf.PI);

				scout_obj.SetActive (true);
				scout_img.SetActive (true);
				scout_obj.transform.localPosition = new Vector3 (0, -(h / 2) - (h * (0.8f) / 2), 0);
			}

			if (moveTime < 20) {

				float re = (0.79351854f * w);
				float gear_size = (re / 857) * 873f;

				// The angles advance forward here; case 19 subtracts the same amounts to reverse
				// them.
				setenmpt_ragian [0] += (2 * Mathf.PI) / (960 / massbat_time);
				setenmpt_ragian [1] += (2 * Mathf.PI) / (960 / (massbat_time / 3f * 2f));
				setenmpt_ragian [2] += (2 * Mathf.PI) / (960 / (massbat_time / 2.5f * 1f));

				float big_r = w * 0.75f;
				float between = w * 0.8f;

				float b_y = w * 0.5f;
				if (y_out) {
					between = w * 0.75f * 0.8f;
					b_y = w * 0.75f * 0.5f;
					big_r = w * 0.75f * 0.725f;
				}

				float touka_r = between;
				float b_r = b_y;
				float t_r = between - b_y;
				float c_r = touka_r - b_r;

				float xpos = Mathf.Sin (setenmpt_ragian [0]) * (big_r / 2);
				float ypos = Mathf.Cos (setenmpt_ragian [0]) * (big_r / 2);

				xpos = Mathf.Sin (setenmpt_ragian [1]) * (big_r / 2);
				ypos = Mathf.Cos (setenmpt_ragian [1]) * (big_r / 2);

				xpos = Mathf.Sin (setenmpt_ragian [2]) * (big_r / 2);
				ypos = Mathf.Cos (setenmpt_ragian [2]) * (big_r / 2);

				xpos = Mathf.Sin (setenmpt_ragian [3]) * (t_r / 2);
				ypos = Mathf.Cos (setenmpt_ragian [3]) * (t_r / 2);
				xpos = Mathf.Sin (setenmpt_ragian [4]) * (t_r / 2);
				ypos = Mathf.Cos (setenmpt_ragian [4]) * (t_r / 2);

				scout_10_on.transform.localPosition = new Vector3 (w * 0.25f + xpos, -(h / 2) + ypos, 0);

				setenmpt_ragian [3] += (2 * Mathf.PI) / (960 / (massbat_time / 2.5f * 1f));
				setenmpt_ragian [4] -= (2 * Mathf.PI) / (960 / (massbat_time / 2.5f * 1f));

				// MaxPos is the resting height of the panel: 0 normally, −0.038h with y_out.
				float MaxPos = 0;
				if (y_out) {
					MaxPos = -( h * 0.038f);
				}

				// The panel rises (h + MaxPos)/20 per frame and is clamped at MaxPos. Without
				// y_out it starts at −0.9h and climbs 0.05h per frame, reaching 0 after 18 frames;
				// both checks keep it from overshooting.
				if (scout_obj.transform.localPosition.y > MaxPos) {
					scout_obj.transform.localPosition = new Vector3 (0, MaxPos, 0);
				} else {
					scout_obj.transform.localPosition += new Vector3 (0, (h + MaxPos) / 20, 0);
					if (scout_obj.transform.localPosition.y > MaxPos) {
						scout_obj.transform.localPosition = new Vector3 (0, MaxPos, 0);
					}
				}
			}

			if (moveTime < 23) {
				moveTime++;
			}

			// At 22 the panel is in place. scout_back is shown, moveTime is reset and the machine
			// parks in case 200, which does nothing each frame until menu_switchcount is changed
			// elsewhere.
			if (moveTime == 22) {
				scout_back.SetActive (true);
				moveTime = 0;
				menu_switchcount = 200;

				int price = 1000 * scout_count;

				scout_check_yes_g.SetActive (true);
				scout_check_yes_t.SetActive (true);
			}

			break;

//-----------------------------------------------------------------------

		//スカウト待機
		case 200:
			// Idle state: nothing runs here.
			break;

//-----------------------------------------------------------------------
		//スカウト中止
		case 21:

			// scratch_flag is set and cleared again within frame 0, so it ends false. It only
			// turns true at frame 30, and case 26 will not advance until it does.
			if (moveTime == 0) {
				scratch_flag = true;
				scout_back.SetActive (false);
				scout_check_no.SetActive (true);
				scout_check_bar.SetActive (true);

				int price = 1000 * scout_count;

				if (player_gatya > 0) {
				}

				scratch_flag = false;

			}

			// moveTime stops counting at 30, so scratch_flag is set exactly once and the case then
			// idles.
			if (moveTime < 30) {
				moveTime++;

				if (moveTime == 30) {
					scratch_flag = true;
				}
			}

			break;
//-----------------------------------------------------------------------

		case 25:
			// Case 25 does nothing on any frame.
			if (moveTime == 0) {
			}
			break;

//-----------------------------------------------------------------------

		//ボタンデータ入れ替え

		case 26:

			// Frame 0 forces a single scout, starts the door animation with Aselectnum 2 and jumps
			// to 1, so this setup runs only once.
			if (moveTime == 0) {
				scout_count=1;
				door_animation.door_anima = true;
				door_animation.Aselectnum = 2;
				moveTime = 1;

			}

			// Frames 1 and 2 advance only while the door animation is idle and scratch_flag is
			// true. Frame 1 just steps to 2; frame 2 resets the result view and starts a second
			// door animation with Aselectnum 1.
			if (moveTime > 0 && moveTime < 3) {
				//0はボックスが閉じるの待ち空いた瞬間にするの！

				if (door_animation.door_anima) {
				} else {
					if (scratch_flag) {
						if (moveTime == 2) {
							scout_setting.SetActive (true);
							scout_charaimg.SetActive (false);
							get_scout_tab.SetActive (false);
							light_effect.SetActive (false);
							// bottom_waku's centre goes half of w·539/1080 below the bottom edge
							// (−h/2), out of view. Effect type 2 of case 27 later raises it by the
							// full w·539/1080.
							bottom_waku.transform.localPosition = new Vector3 (0, -(h / 2 + w / 1080f * 539f / 2), 0);
							door_animation.door_anima = true;
							door_animation.Aselectnum = 1;
						}
						moveTime++;
					}
				}
			}

			if (moveTime >= 3) {
				// From frame 3 the gear keeps turning while the second door animation runs. When
				// it ends, case 27 starts at frame 0 with effect type 1, replacing the type 2 set
				// while waiting.
				gia_rotate (0.6f);
				scout_effect_type = 2;
				if (door_animation.door_anima) {
				} else {
					menu_switchcount = 27;
					moveTime = 0;
					scout_effect_type = 1;
				}
			}

			break;

		//演出表示されるタイプのスカウト
		case 27:

			if (scout_effect_type == 1) {

				// Frame 0 shows scout_touch and resets the flash scale. This branch never advances
				// moveTime, so the reveal waits until moveTime is changed elsewhere.
				if (moveTime == 0) {
					scout_touch.SetActive (true);
					light_e_scale = 0f;
					gia_rotate (0.6f);
				} else {
					// Frames 1 to 4 hide the touch prompt, play the sound once on frame 1 if
					// player_se is on, and turn the gear slowly. Frame 5 matches neither this test
					// nor the next one.
					if (moveTime >= 1 && moveTime < 5) {
						scout_touch.SetActive (false);

						if (moveTime == 1) {
							if (player_se == true) {
								scout_01.PlayOneShot (scout_01.clip);
							}
						}
						gia_rotate (0.1f);
						gia_rotate_speed = 0.1f;
					}

					if (moveTime > 5) {
						// From frame 6 the speed grows 0.05 per frame up to 6. Starting from 0.1
						// that would take about 118 frames, so it is still accelerating when the
						// reveal begins.
						if (gia_rotate_speed < 6f) {
							gia_rotate_speed = gia_rotate_speed + 0.05f;
						}
						gia_rotate (gia_rotate_speed);
					}


					// From frame 61 light_effect grows 0.1 per frame. While the scale is below 1
					// its alpha follows the scale; it then keeps growing to 5, about 50 frames in
					// all, before the reveal.
					if (moveTime > 60) {

						if (moveTime == 61) {
							light_effect.SetActive (true);
							light_effect.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0.5f);
						}
						light_effect.transform.localScale = new Vector3 (light_e_scale, light_e_scale, 1);

						if (light_e_scale < 1) {
							light_e_scale = light_e_scale + 0.1f;
							light_effect.GetComponent<Image> ().color = new Color (1f, 1f, 1f, light_e_scale);
						} else if (light_e_scale < 5) {
							light_e_scale = light_e_scale + 0.1f;
						} else {
							// moveTime is set to 0 here, but the increment at the end of this
							// branch runs afterwards, so effect type 2 starts at moveTime 1.
							scout_effect_type = 2;
							moveTime = 0;
							gia_rotate_speed = 0.6f;



						// The id is padded to three digits for asset names: 7 → "007", 42 → "042",
						// 123 → "123". Zero or negative ids leave the string empty.
						string predigit__P_ket = string.Empty;
						int digit__P_ket = Pchecks;
						if (digit__P_ket >= 100) {
							predigit__P_ket = predigit__P_ket + digit__P_ket;
						} else if (digit__P_ket >= 10) {
							predigit__P_ket = "0" + digit__P_ket;
						} else if (digit__P_ket > 0) {
							predigit__P_ket = "00" + digit__P_ket;
						}
						Sprite Pchecksimg = GetSpriteFromAssetBundle (date_get.assetBundleCharaS [digit__P_ket], "chara_" + predigit__P_ket + "_01", "png");

						scout_charaimg.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 1f);
						// The size is the sprite's bounds ×100 scaled by w/1080, so it follows
						// screen width. The image starts at scale 0 in transparent black so that
						// effect type 2 can grow and brighten it.
						float scout_chara_img_wpos = w/1080f* (Pchecksimg.bounds.size.x*100);
						float scout_chara_img_hpos = w/1080f* (Pchecksimg.bounds.size.y*100);
						scout_charaimg.GetComponent<Image> ().sprite = Pchecksimg;
						scout_charaimg.GetComponent<RectTransform> ().sizeDelta = new Vector2 (scout_chara_img_wpos, scout_chara_img_hpos);
						scout_charaimg.transform.localScale = new Vector3 (0, 0, 1);
						scout_charaimg.SetActive (true);
						scout_charaimg.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
						get_scout_tab.transform.localScale = new Vector3 (0, 0, 1);
						get_scout_tab.SetActive (true);

						// Rows of oll_chara_database are '&'-separated. This code reads field 1 as
						// the name, 2 as the attribute, 4 as the requirement string and 8 as the
						// skill text.
						string[] oll_chara_database_set = oll_chara_database [Pchecks].Split ('&');



						setup_data = string.Empty;
						// Finds the status row whose first comma field equals Pchecks; if several
						// match, the last one wins. If none matches, setup_data stays empty and
						// indexing field 6 below throws.
						for (int i = 0; i < chara_data_count; i++) {
							if (chara_database_status [i] != string.Empty) {

								string[] database_set_s = chara_database_status [i].Split (',');
								int check_get_num_list = int.Parse (database_set_s [0]);
								if (check_get_num_list == Pchecks) {
									setup_data = chara_database_status [i];
								}
							}
						}

						GameObject chara_name = bottom_waku.transform.Find("chara_name").gameObject;
						chara_name.GetComponent<Text>().text = oll_chara_database_set[1];
						//取得済みキャラかどうか
						int get_num = 1;

						GameObject stetas = bottom_waku.transform.Find ("stetas").gameObject;
						GameObject over = stetas.transform.Find ("over").gameObject;
						over.SetActive(false);
						GameObject news = stetas.transform.Find ("new").gameObject;
						news.SetActive (false);

						string[] check_set_ss = setup_data.Split ("," [0]);
						// Field 6 above 0 selects the owned layout: tab image 2, the "over" block,
						// percentages digit−1 and digit, and the count from field 3. Otherwise the
						// "new" block with tab image 1 is used, and get_num stays 1.
						if (int.Parse (check_set_ss[6]) > 0) {
							get_scout_tab.GetComponent<Image>().sprite = get_scout_tab_img2;
							over.SetActive(true);
							int digit = int.Parse (check_set_ss[6]);

							get_num = int.Parse (check_set_ss[3]);
							GameObject limit_over = over.transform.Find ("limit_over").gameObject;
							GameObject over_setnum = limit_over.transform.Find ("over_setnum").gameObject;
							GameObject num60 = over_setnum.transform.Find("num_1").gameObject;
							GameObject s_skill_up_set = over.transform.Find ("skill_up_data1").gameObject;
							s_skill_up_set.GetComponent<Text> ().text = (digit-1) +"%";
							GameObject skill_up_set = over.transform.Find ("skill_up_data3").gameObject;
							skill_up_set.GetComponent<Text> ().text = digit +"%";
							num60.SetActive (false);
							GameObject num6 = over_setnum.transform.Find("num_2").gameObject;
							num6.SetActive (false);
							GameObject num0 = over_setnum.transform.Find("num_3").gameObject;
							num0.SetActive (false);
							// The value is split into decimal digits, least significant first,
							// using start.Digit's result as the count. The j loop then places the
							// most significant digit first, stepping right 0.039w from an offset
							// that centres the group. For 25: digits [5,2], start −0.0195w; j=1
							// shows 2 there, j=0 shows 5 at +0.0195w, and j=2 is hidden.
							if (digit > 0) {
								int bunkatsu_digit = start.Digit (digit);
								int sloader = digit;
								int[] number_split_time = new int[5];

								for (int d = 0; d < bunkatsu_digit; d++) {
									number_split_time [d] = sloader % 10;
									sloader = sloader / 10;
								}
								float sc_pos = 0;
								if (bunkatsu_digit == 3) {
									sc_pos = -w * 0.039f;
								} else if (bunkatsu_digit == 2) {
									sc_pos = -(w * 0.039f / 2f);
								} else {
									sc_pos = 0;
								}

								for (int j = 2; j > -1; j--) {
									int d_num = j + 1;

									GameObject myObj = num60;
									if (d_num == 3) {
										myObj = num0;
									}
									if(d_num ==2){
										myObj = num6;
									}
									if (d_num == 1) {
										myObj = num0;
									}
									if (bunkatsu_digit > j) {
										myObj.transform.localPosition = new Vector3 (sc_pos, 0f, 0f);
										myObj.GetComponent <Image> ().sprite = num_images_s [number_split_time [j]];
										myObj.SetActive (true);

										sc_pos += w*0.039f;
									} else {
										myObj.SetActive (false);
									}
								}
							}



						} else {
							news.SetActive (true);
							get_scout_tab.GetComponent<Image>().sprite = get_scout_tab_img1;
							//-----必要アイテム部分 skill_check

							string satisfied;
							string[] needs_chara = new string[10];

							int attribute_setting = int.Parse(oll_chara_database_set[2]);

							satisfied = oll_chara_database_set[4];


							// chara_confirm maps the requirement code to an icon group. With '@',
							// the first part's field 1 maps 1→4, 2→1, 3→2, 5→5 and 6→6. A 2 paired
							// with a second-part 3, or a 3 paired with a 2, gives 3; any other
							// code leaves 0, so no icon is set.
							int chara_confirm = 0;
							if (0 <= satisfied.IndexOf ("@")) {
								string[] needs_chara_divide = satisfied.Split ('@');

								string[] needs_chara_divide_limit = needs_chara_divide [0].Split (',');
								if (int.Parse (needs_chara_divide_limit [1]) == 1) {
									chara_confirm = 4;
								}
								if (int.Parse (needs_chara_divide_limit [1]) == 2) {
									chara_confirm = 1;

									string[] needs_chara_divide_ends = needs_chara_divide [1].Split (',');
									if (int.Parse (needs_chara_divide_ends [1]) == 3) {
										chara_confirm = 3;
									}

								}
								if (int.Parse (needs_chara_divide_limit [1]) == 3) {
									chara_confirm = 2;

									string[] needs_chara_divide_ends = needs_chara_divide [1].Split (',');
									if (int.Parse (needs_chara_divide_ends [1]) == 2) {
										chara_confirm = 3;
									}

								}
								if (int.Parse (needs_chara_divide_limit [1]) == 5) {
									chara_confirm = 5;
								}
								if (int.Parse (needs_chara_divide_limit [1]) == 6) {
									chara_confirm = 6;
								}



							} else {
								// Without '@' the code is first taken as it is and then remapped
								// the same way, so an unlisted code such as 4 keeps its own value.
								string[] needs_chara_divide = satisfied.Split (',');
								chara_confirm = int.Parse (needs_chara_divide [1]);



								if (int.Parse(needs_chara_divide[1]) == 1) {
									chara_confirm = 4;
								}
								if (int.Parse(needs_chara_divide[1]) == 2) {
									chara_confirm = 1;
								}
								if (int.Parse(needs_chara_divide[1]) == 3) {
									chara_confirm = 2;
								}
								if (int.Parse(needs_chara_divide[1]) == 5) {
									chara_confirm = 5;
								}
								if (int.Parse(needs_chara_divide[1]) == 6) {
									chara_confirm = 6;
								}



							}




							// skill_sc is 0.419 of half of w·539/1080 and only serves to place
							// skill_type vertically.
							float skill_sc = (w / 1080f* 539f / 2f)*0.419f;
							GameObject skill_get_img = news.transform.Find ("icon").gameObject;
							skill_get_img.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.2f, w*0.2f);

							if (chara_confirm > 0) {
								// Icons come in groups of three and the first of each group is
								// used: chara_confirm 3 → skill_icons[6].
								int item_img = (chara_confirm - 1) *3;
								skill_get_img.GetComponent<Image> ().sprite = skill_icons [item_img];
							}

							GameObject skill_quality = news.transform.Find ("skill_type").gameObject;
							skill_quality.transform.localPosition = new Vector3 (w/2f*0.14f, skill_sc*0.756f, 0);
							skill_quality.GetComponent<Text> ().fontSize = (int)(w*0.0375f);
							skill_quality.GetComponent<Text> ().text ="Skill Lv.1\n" + oll_chara_database_set [8];

							GameObject skill_set = news.transform.Find ("skill_set").gameObject;

							//キャラの属性
							if (attribute_setting == 1) {
								// Attribute values outside 1 to 5 leave whatever sprite skill_set
								// already had.
								skill_set.GetComponent <Image> ().sprite = attribute_image1;
							}
							if (attribute_setting == 2) {
								skill_set.GetComponent <Image> ().sprite = attribute_image2;
							}
							if (attribute_setting == 3) {
								skill_set.GetComponent <Image> ().sprite = attribute_image3;
							}
							if (attribute_setting == 4) {
								skill_set.GetComponent <Image> ().sprite = attribute_image4;
							}
							if (attribute_setting == 5) {
								skill_set.GetComponent <Image> ().sprite = attribute_image5;
							}

							GameObject skill_sampl = news.transform.Find ("skill_check").gameObject;
							// Field 1 of the matching status row is what is shown after "×".
							skill_sampl.GetComponent<Text> ().text = "×" + check_set_ss[1];
							if (start.la_chenge >= 1) {
								skill_sampl.GetComponent<Text> ().text = "×" + check_set_ss[1] +"";
							}
						}

						// Shows the count with the same digit layout as above, but centred with
						// 0.029w offsets. get_num is field 3 for owned characters and 1 otherwise.
						GameObject gets_num = bottom_waku.transform.Find ("lv_setnum").gameObject;
						GameObject num_00 = gets_num.transform.Find ("num_1").gameObject;
						num_00.SetActive (false);
						GameObject num_000 = gets_num.transform.Find ("num_2").gameObject;
						num_000.SetActive (false);
						GameObject num_0000 = gets_num.transform.Find ("num_3").gameObject;
						num_0000.SetActive (false);

						float hpos_sr = 0.28f * wpos;
						float swos = hpos_sr/316f*102f;


							if (get_num > 0) {
								int get_nums_digit = start.Digit (get_num);
								int zz = get_num;
								int[] get_num_list = new int[5];
								for (int d = 0; d < get_nums_digit; d++) {
									get_num_list [d] = zz % 10;
									zz = zz / 10;
								}

								float sc_pos = 0;
								if (get_nums_digit == 3) {
									sc_pos = -w*0.029f;
								} else if (get_nums_digit == 2) {
									sc_pos = - (w*0.029f / 2f);
								} else {
									sc_pos = 0;
								}

								for (int j = 2; j > -1; j--) {
									int d_num = j + 1;

									GameObject myObj = num_00;
									if (d_num == 3) {
										myObj = num_0000;
									}
									if(d_num ==2){
										myObj = num_000;
									}
									if (d_num == 1) {
										myObj = num_00;
									}
									if (get_nums_digit > j) {
										myObj.transform.localPosition = new Vector3 (sc_pos, 0, 0);
										myObj.GetComponent <Image> ().sprite = num_images_s [get_num_list [j]];
										myObj.SetActive (true);

										sc_pos += wpos*0.029f;
									} else {
										myObj.SetActive (false);
									}
								}
							}
						}
					}

					moveTime++;
				}
			}

			// The reveal of effect type 2 begins at moveTime 1, as noted where effect type 1 ends.
			if (scout_effect_type == 2) {

				// Frames 1 to 13 add 0.1 to the scale thirteen times, from 0 to 1.3. Alpha rises
				// 1/13 per frame from transparent to opaque while the black tint brightens.
				if (moveTime < 14) {
					scout_charaimg.transform.localScale = scout_charaimg.transform.localScale + new Vector3 (0.1f, 0.1f, 0);
					Image alps = scout_charaimg.GetComponent<Image> ();
					alps.color = alps.color  + new Color (0.083f, 0.083f, 0.083f, 1f/13f);
				}
				if (moveTime > 18f && moveTime < 21f) {
					// Frames 19 and 20 shrink x and y by 0.1 each, so the image settles at 1.1
					// after overshooting.
					scout_charaimg.transform.localScale = scout_charaimg.transform.localScale - new Vector3 (0.1f, 0.1f, 1);
				}

				// From frame 22 the flash shrinks 0.2 per frame down to about 1. Frames 22 to 30
				// grow the tab by 0.1 each (nine steps, to 0.9). Frames 31 to 40 raise bottom_waku
				// by a tenth of w·539/1080 each, the full distance case 26 dropped it.
				if (moveTime > 21) {
					if (light_e_scale > 1) {
						light_e_scale = light_e_scale - 0.2f;
						light_effect.transform.localScale = new Vector3 (light_e_scale, light_e_scale, 1);
					}
					if (moveTime < 31) {
						get_scout_tab.transform.localScale = get_scout_tab.transform.localScale + new Vector3 (0.1f, 0.1f, 0);
					} else if (moveTime < 41) {
						bottom_waku.transform.localPosition = bottom_waku.transform.localPosition + new Vector3 (0, (w / 1080f * 539f) / 10, 0);
					}
				}
				// The gear keeps turning at the 0.6 set when effect type 1 ended. This case never
				// leaves by itself; moveTime just keeps counting.
				gia_rotate (gia_rotate_speed);

				moveTime++;
			}

			break;
//-----------------------------------------------------------------------

		case 28:
			// The gear turns on every frame of this return sequence; frame 0 starts door animation
			// 2 and restores scout_back.
			gia_rotate (0.6f);
			if (moveTime == 0) {
				door_animation.door_anima = true;
				door_animation.Aselectnum = 2;
				moveTime = 1;

				if (player_gatya > 0) {
				}
				scout_back.SetActive (true);
					scout_alpha.SetActive (false);

				scout_check_bar.SetActive(false);
				scout_check_no.SetActive(false);


			}

			// This uses the same two-step door handshake as case 26 but without the scratch_flag
			// check. At frame 2 it switches to stage_selet_aPalne and starts door animation 1.
			if (moveTime > 0 && moveTime < 3) {
				//0はボックスが閉じるの待ち空いた瞬間にするの！

				if (door_animation.door_anima) {
				} else {
					if (moveTime == 2) {
						scout_check_bar.SetActive(false);
						stage_selet_aPalne.SetActive(true);
						scout_setting.SetActive (false);
						door_animation.door_anima = true;
						door_animation.Aselectnum = 1;
					}
					moveTime++;
				}
			}

			// When the second animation finishes, the machine parks in case 200 with moveTime 22
			// and effect type 0, and the visibility is re-applied so the final layout holds.
			if (moveTime >= 3) {

				if (door_animation.door_anima) {
				} else {
					menu_switchcount = 200;
					moveTime = 22;
					scout_effect_type = 0;
					stage_selet_aPalne.SetActive(true);
					scout_back.SetActive (true);
					scout_alpha.SetActive (false);
					scout_check_bar.SetActive(false);


				}
			}

			break;
//-----------------------------------------------------------------------

		//回る演出＋キャラ表示＋分解演出

		case 22:
			if (moveTime == 0) {
				// Frame 0 takes a fixed 5000 from player_coin and calls setCoin_check. It then
				// shows the gear, resets it and scout_back_count, and moves on to frame 1 within
				// the same frame.
				player_coin = player_coin - 5000;
				
				setCoin_check ();
				
				scout_go.SetActive (true);
				scout_back.SetActive (false);
				scout_on.SetActive (false);
				scout_10_on.SetActive (false);
				scout_check_bar.SetActive(false);
				scout_gear.SetActive (true);
				swipe_scoutD=0;
				scout_gear.transform.rotation = Quaternion.Euler(0,0,0);
				scout_back_count = 0;
				moveTime = 1;
			}

			if (moveTime == 1) {
				//抽選はサーバーで：返事（scout:）を待ってスワイプ待ち（2）へ
				scout_load ();
				// −1 matches none of the moveTime tests in this case, so nothing runs until
				// moveTime is set to 2.
				moveTime = -1;
			}
			// At 2, touch_scout_Event and scout_setup run every frame; this case does not advance
			// past 2 by itself.
			if (moveTime == 2) {
				touch_scout_Event ();
				scout_setup ();
			}

			if (moveTime > 2) {

				// Single scout: at frame 33 icon 0 appears 0.34·gear_size (0.306w) above centre.
				// Frames 34 to 63 raise its alpha by 130/1080 per frame and slide it down 1/120 of
				// that height. Its grey level, (moveTime−32)/120, rises from 2/120 to 31/120.
				if (scout_count == 1) {
					float reme = w * 0.9f;
					float gear_size = reme;

					if (moveTime == 2) {
					}

					//消えるときの動き
					if (moveTime == 33) {
						scout_icon[0].transform.localPosition = new Vector3 (0, gear_size * (0.34f), 0);
					}
					if (moveTime > 33 && moveTime<64) {
						scout_icon[0].GetComponent<CanvasGroup>().alpha += 130f/1080f;
					}

					if (moveTime > 33 && moveTime<64) {
						scout_icon[0].transform.localPosition -= new Vector3 (0, gear_size * (0.34f) / 120, 0);
						scout_icon[0].GetComponent<Image> ().color = new Color((moveTime-32) / 120f,(moveTime-32) / 120f,(moveTime-32) / 120f);
					}

					moveTime ++;

					// Once moveTime passes massbat_time/2 + 30, the machine goes to the result
					// screen.
					if (moveTime > (massbat_time/2) + 30 ) {
						menu_switchcount = 23;
						moveTime = 0;
					
					}
				} else {
					// Multi scout: ten icons (i from 0 to 9). At frame 3 each is centred and given
					// a random exit; Random.Range(1,3) on ints yields 1 or 2. Movetype 1 exits
					// past the right edge at a random height, movetype 2 past the top at a random
					// x, and direction 2 mirrors x to the left. The distance is split into 30
					// per-frame steps.
					for (int i = 0; i < 11-1; i++) {
						if (moveTime == 3) {

							scout_icon [i].transform.localPosition = new Vector3 (0, 0, 0);
							int movetype = UnityEngine.Random.Range (1, 3);
							int direction = UnityEngine.Random.Range (1, 3);

							float xpos = 0;
							float ypos = 0;
							if (movetype == 1) {
								ypos = UnityEngine.Random.Range (0f, h / 2 + w*0.1f);
								xpos = w / 2 + w*0.1f;
							} 
							if (movetype == 2) {
								ypos = h / 2 + w*0.1f;
								xpos = UnityEngine.Random.Range (0f, w / 2 + w*0.1f);
							}

							float headpich = 0;
							if (direction == 1) {
								headpich = 1;
							} else {
								headpich = -1;
							}

							scout_moveY [i] = (ypos) / 30;
							scout_moveX [i] = (xpos / 30) * headpich;
						} else {
							// Icon i launches at frame 3+10i and is stepped through frame 33+10i
							// inclusive. Icon 0's frame 3 is taken by the setup branch, so it
							// moves on frames 4 to 33, and icon 9 finishes at 123.
							if (moveTime >= (3 + (10 * i)) && moveTime <= ((3 + (10 * i)) + 30)) {
								if (moveTime == (3 + (10 * i))) {
									scout_icon [i].GetComponent<CanvasGroup>().alpha = 1;
								}
								scout_icon [i].transform.localPosition += new Vector3 (scout_moveX [i], scout_moveY [i], 0);
							}
						}
					}
					moveTime++;
					// After frame 173 the machine goes to case 23 and hides the first scout_count
					// icons.
					if (moveTime > 170+3) {
						menu_switchcount = 23;
						moveTime = 0;
						for (int i = 0; i < scout_count; i++) {
							scout_icon [i].SetActive (false);
						}
					}
				}
			}
			break;
		//キャラ情報表示画面
		case 23:
			

			// The body runs only at moveTime 0 and then sets it to 1. Each time moveTime is reset
			// to 0 elsewhere, one more result is shown, and scout_back_count counts these entries.
			if (moveTime == 0) {
				tap_time = 0;
				scout_gear.SetActive (false);
				scout_go.SetActive (false);
				// The first entry builds all scout_count icons under chara_backimg, each 0.1w
				// square, at the top-left grid slot (−0.15w, 0.1w). Only icon 0 is shown now.
				if (scout_back_count == 0) {

					if (scout_count > 1) {
						chara_backimg.SetActive (true);
						next_chara.SetActive (true);
					} else {
						chara_backimg.SetActive (false);
						next_chara.SetActive (false);
					}



					for (int i = 0; i < scout_count; i++) {
						scout_icon [i].SetActive (false);
						scout_icon [i].GetComponent<CanvasGroup> ().alpha = 1;


						scout_icon [i].transform.SetParent (chara_backimg.transform, false);
						scout_icon [i].GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * 0.1f, w * 0.1f);
						scout_icon [i].transform.localPosition = new Vector3 (-(w * 0.1f+w*0.1f *0.5f), w * 0.1f, 0);
						scout_icon [i].GetComponent<Image> ().color = new Color (1f, 1f, 1f);

						// scout_get holds the drawn ids as strings. Ids at or above
						// chara_count_max fall back to "charaicon_001_02" for both the icon and
						// listC_data.
						int Pchecks_kaiki = int.Parse (scout_get [i]);

						if (Pchecks_kaiki < chara_count_max) {

							string datails = string.Empty;
							if (Pchecks_kaiki >= 100) {
								datails = datails + Pchecks_kaiki;
							} else if (Pchecks_kaiki >= 10) {
								datails = "0" + Pchecks_kaiki;
							} else if (Pchecks_kaiki > 0) {
								datails = "00" + Pchecks_kaiki;
							}

							Sprite spr = GetSpriteFromAssetBundle (assetBundleChara, "charaicon_" + datails + "_01", "jpg");

							scout_icon [i].GetComponent<Image> ().sprite = spr;

							Sprite spr2 = GetSpriteFromAssetBundle (date_get.assetBundleCharaS[Pchecks_kaiki], "chara_" + datails + "_01", "png");

							listC_data.GetComponent<Image> ().sprite = spr2;

						} else {
							Sprite spr = GetSpriteFromAssetBundle (assetBundleChara, "charaicon_001_02", "jpg");
							scout_icon [i].GetComponent<Image> ().sprite = spr;
							listC_data.GetComponent<Image> ().sprite = spr;
						
						}



						GameObject MbackImg = scout_icon [i].transform.Find ("Image").gameObject;


						// A positive current_condition greys the icon to half brightness and shows
						// the overlay, 0.08w wide with height 0.08w·572/546·0.8, drawn through
						// setScout_cc.
						if (int.Parse (current_condition [i]) > 0) {
							float bock_size = w*0.1f*0.8f;
							float h_size = bock_size/546f*572f*0.8f;
							MbackImg.GetComponent<RectTransform> ().sizeDelta = new Vector2 (bock_size, h_size);
							scout_icon [i].GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f);
							MbackImg.SetActive (true);
							setScout_cc (MbackImg, int.Parse(current_condition [i]));
						}
					}



					scout_icon [0].SetActive (true);
					scout_icon [0].transform.localPosition = new Vector3 (-(w * 0.1f+w*0.1f *0.5f), w * 0.1f, 0);
				} else if(scout_back_count < 4) {
					scout_icon [scout_back_count].SetActive (true);
					scout_icon [scout_back_count].transform.localPosition += new Vector3 (w*0.1f * scout_back_count, 0, 0);
				} else if(scout_back_count < 8) {
					scout_icon [scout_back_count].SetActive (true);
					scout_icon [scout_back_count].transform.localPosition += new Vector3 (w*0.1f* (scout_back_count-4), -(w*0.1f), 0);

				}else if(scout_back_count < 11){
					scout_icon [scout_back_count].SetActive (true);
					scout_icon [scout_back_count].transform.localPosition += new Vector3 (w*0.1f * (scout_back_count-8), -(w*0.1f*2), 0);
				}


				// The detail panel describes Pchecks. Field 1 is the name, field 3 the requirement
				// text and field 2 the attribute; empty fields show placeholder text.
				string[] set_chsets = oll_chara_database [Pchecks].Split ('&');

				GameObject text_char_name = elaborated_charaName.transform.Find("Text").gameObject;
				if (set_chsets [1] == string.Empty) {
					text_char_name.GetComponent<Text> ().text = "NO NAME";
				} else {
					text_char_name.GetComponent<Text> ().text = set_chsets [1];
				}

				text_char_name = elaborated_data.transform.Find("Text").gameObject;
				if (database_charaE [Pchecks] == string.Empty) {
					text_char_name.GetComponent<Text> ().text = "NO DATA";
				} else {
					// '@' in the description text acts as a line break.
					string ss = database_charaE [Pchecks].Replace ("@", "\n");
					text_char_name.GetComponent<Text> ().text = ss;
				}

				text_char_name = elaborated_unique.transform.Find("Text").gameObject;

				if (database_charaU [Pchecks] == string.Empty) {
					text_char_name.GetComponent<Text> ().text = "NO DATA";
				} else {
					text_char_name.GetComponent<Text> ().text =  database_charaU [Pchecks];
				}

				text_char_name = elaborated_requirement.transform.Find("Text").gameObject;
				if (set_chsets [3] == string.Empty) {
					text_char_name.GetComponent<Text> ().text = "NO DATA";
				} else {
					text_char_name.GetComponent<Text> ().text = set_chsets [3];
				}

				attribute_title.SetActive (false);
				GameObject a_image = attribute_title.transform.Find ("Image").gameObject;
				// The image is cleared to null first, so attribute values outside 1 to 5 show no
				// sprite.
				a_image.GetComponent<Image> ().sprite = null;
				if (int.Parse (set_chsets [2]) > 0) {
					if (int.Parse (set_chsets [2]) == 1) {
						a_image.GetComponent<Image> ().sprite = attribute_image1;
					}
					if (int.Parse (set_chsets [2]) == 2) {
						a_image.GetComponent<Image> ().sprite = attribute_image2;
					}
					if (int.Parse (set_chsets [2]) == 3) {
						a_image.GetComponent<Image> ().sprite = attribute_image3;
					}
					if (int.Parse (set_chsets [2]) == 4) {
						a_image.GetComponent<Image> ().sprite = attribute_image4;
					}
					if (int.Parse (set_chsets [2]) == 5) {
						a_image.GetComponent<Image> ().sprite = attribute_image5;
					}
				}



				text_char_name = chara_elaborated.transform.Find ("select_1").gameObject;
				text_char_name.SetActive (false);
				GameObject out_image = text_char_name.transform.Find ("Image").gameObject;


				text_char_name = chara_elaborated.transform.Find ("select_2").gameObject;
				text_char_name.SetActive (false);
				out_image = text_char_name.transform.Find ("Image").gameObject;


				// over_h_size is 0.5056w scaled by 572/546; listC_data is placed half that height
				// plus 0.1h above centre.
				float over_size = 0.50555557f * w;
				float over_h_size = over_size/546f*572f;


				// On the first entry, this sprite for Pchecks replaces whatever the icon loop left
				// in listC_data.
				if (Pchecks < chara_count_max) {

					string datails = string.Empty;
					if (Pchecks >= 100) {
						datails = datails + Pchecks;
					} else if (Pchecks >= 10) {
						datails = "0" + Pchecks;
					} else if (Pchecks > 0) {
						datails = "00" + Pchecks;
					}

					Sprite spr = GetSpriteFromAssetBundle (date_get.assetBundleCharaS[Pchecks], "chara_" + datails + "_01", "png");


					listC_data.GetComponent<Image> ().sprite = spr;

				} else {
					Sprite spr = GetSpriteFromAssetBundle (assetBundleChara, "charaicon_001_02", "jpg");

					listC_data.GetComponent<Image> ().sprite = spr;
				}

				listC_data.SetActive (true);

				listC_data.transform.localPosition = new Vector3 (0, over_h_size/2+(h*0.1f), 0);


				// With a single scout the back button is available at once; with several it waits
				// until scout_back_count reaches 11.
				if (scout_count == 1) {
					scout_back.SetActive (true);
				}


				chara_elaborated.SetActive(true);

				// The limit badge follows current_condition of the result at scout_select.
				if (int.Parse (current_condition [scout_select]) > 0) {
					limit_over.SetActive (true);
					limit_over.GetComponent<RectTransform>().sizeDelta  = new Vector2(w*0.08f,w*0.08f);
					limit_over.transform.localPosition = new Vector3 (w*0.4f*0.6f, w/1080f*1024f/2-w/1080f*1024f*0.1625f, 0);
					setScout_cc (limit_over, int.Parse (current_condition [scout_select]));
				} else {
					limit_over.SetActive (false);
				}





				moveTime = 1;

				menber_select.transform.localPosition = new Vector3 (0, 0, 0);

				// chara_IconObj entries 1 to 20 (4 rows of 5) are hidden; index 0 is not touched.
				int chara_hour_count = 1;
				for (int va = 0; va < 4; va++) {
					for (int y = 0; y < 5; y++) {
						chara_IconObj [chara_hour_count].SetActive (false);
						chara_hour_count = chara_hour_count + 1;
					}
				}


				// The count is capped at 11. After the entry that reaches 11, the back button
				// returns, next_chara hides and every drawn icon becomes clickable.
				if(scout_back_count < 11){
					scout_back_count ++;
				}
				if (scout_back_count == 11) {
					scout_back.SetActive (true);
					next_chara.SetActive (false);
					for (int i = 0; i < scout_count; i++) {
						scout_icon [i].GetComponent<Button> ().interactable = true;
					}
				}
			}

//-----------------------------------------------------------------------

			
			break;
		}
	}
}
