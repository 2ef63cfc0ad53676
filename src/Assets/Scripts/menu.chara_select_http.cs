/*
 * Drives part of a Unity menu: the paged character picker, the picture-book page switch, the news
 * and mail popups, the return from an event, number-sprite counters, and loading of CSV and server
 * data. chara_load parses owned characters into player_charaList and the packed, 1-based
 * charaList_box. stage_charaChenge and menbaer_select_button read that box twelve entries at a
 * time to fill the chara_IconObj slots. Menu state is shared through the menu_switchcount code:
 * most handlers act only when it holds a set value, then write a new one (41 to 45, 59 to 591, 2
 * or 4 to 1). Server calls build a field dictionary and run HttpPost, which waits through
 * CheckTimeOut, passes errors to timeout_check and passes reply text to menu_reply.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;



public partial class menu : MonoBehaviour
{

		/// <summary>
		/// Opens the character picker from any state except 13. It stores the current state in
		/// backup_menus, moves to state 40, and fills one of the two twelve-slot icon sets with the
		/// page given by chara_select_count.
		/// </summary>
		public void stage_charaChenge ()
		{
				if (menu_switchcount != 13) {
						backup_menus = menu_switchcount;
						menu_switchcount = 40;
						menu_switch_num = 8;
						Pchecks = 0;
						moveTime = 0;
						stage_back.SetActive (false);
						menber_select.SetActive (true);
						menber_back.SetActive (true);
						chara_elaborated.SetActive (false);
						limit_over.SetActive (false);
						// Height scaled from screen width, used to park listC_data that far above
						// the top of the screen.
						float posY = 0.50555557f * w / 546f * 572f;
						listC_data.SetActive (false);
						listC_data.transform.localPosition = new Vector3 (0.0f, (h + posY), 0.0f);
						// charaList_box is 1-based, so page p starts at index p*12+1; for example,
						// page 2 starts at 25.
						chara_numbar_count = chara_select_count * 12 + 1;
						int charaview = 1;
						int charas = 0;
						if (chara_select_type == 1) {
								charas = 1;
						} else {
								charas = 2;
						}
						// Type 1 fills slots 1–12 and any other type fills slots 13–24; the two
						// sets take turns being the visible one.
						charaview = (charas - 1) * 12 + 1;
						int is_check = 1;
						// Only non-zero box entries use a slot. The scan stops once twelve slots
						// are filled or once the box index passes chara_count_max.
						while (is_check < 13) {
								if (charaList_box [chara_numbar_count] > 0) {
										chara_IconObj [charaview].GetComponent<UnityEngine.UI.Image> ().color = new Color (1f, 1f, 1f);
										chara_IconObj [charaview].SetActive (true);
										GameObject charaNo = chara_IconObj [charaview].transform.Find ("charaNo").gameObject;
										chara_no_setup (charaNo, charaList_box [chara_numbar_count], 1);
										GameObject charabacks = chara_IconObj [charaview].transform.Find ("Image").gameObject;
										charabacks.SetActive (false);
					
										// The "Image" child is the marker for the character
										// currently chosen as the player's.
										if (player_chara_id == charaList_box [chara_numbar_count]) {
												charabacks.SetActive (true);
										}
										// Records which character id sits in this slot;
										// chara_select_button reads it back when the slot is
										// tapped.
										chara_numbar_list [charaview] = charaList_box [chara_numbar_count];
					
										// Ids up to chara_count_max load their own icon with the
										// number zero-padded to three digits: 7 becomes "007", 42
										// becomes "042", 123 stays "123". Other ids get the fixed
										// default icon.
										if (charaList_box [chara_numbar_count] <= chara_count_max) {
												string charaname = string.Empty;
												if (charaList_box [chara_numbar_count] >= 100) {
														charaname = string.Empty + charaList_box [chara_numbar_count];
												} else if (charaList_box [chara_numbar_count] >= 10) {
														charaname = "0" + charaList_box [chara_numbar_count];
												} else if (charaList_box [chara_numbar_count] > 0) {
														charaname = "00" + charaList_box [chara_numbar_count];
												}
												Sprite sprite2 = GetSpriteFromAssetBundle (assetBundleChara, "charaicon_" + charaname + "_01", "jpg");
												chara_IconObj [charaview].GetComponent<UnityEngine.UI.Image> ().sprite = sprite2;
										} else {
												Sprite sprite2 = GetSpriteFromAssetBundle (assetBundleChara, "charaicon_001_02", "jpg");
												chara_IconObj [charaview].GetComponent<UnityEngine.UI.Image> ().sprite = sprite2;
									
										}
										charaview++;
										is_check++;
								}
								chara_numbar_count++;
								if (chara_count_max < chara_numbar_count)
										break;
						}
			
						// Slots not filled on a short last page are hidden, so icons from an
						// earlier page cannot stay visible.
						if (is_check < 13) {
								for (int i = is_check; i < 13; i++) {
										chara_IconObj [charaview].SetActive (false);
										charaview++;
			
								}
						}
			
						// The number of indicator dots is ceil(chara_data_count/12). posX starts
						// at -0.08w times (pages/2) using integer division. With 30 characters
						// there are 3 pages, placed at -0.08w, 0 and 0.08w.
						int pages = (int)System.Math.Ceiling (chara_data_count / 12f);
						int look_count = chara_count_max / 12;
						float posX = -(w * 0.08f) * (pages / 2);
						for (int i = 0; i < pages; i++) {
								// Dots past look_count (chara_count_max/12) are hidden even if
								// pages counts them.
								if (look_count >= i) {
					
										list_data [i].transform.localPosition = new Vector3 (posX, 0f, 0f);
					
										// The current page's dot gets select_b2 and every other
										// dot gets select_b1.
										if (i == chara_select_count) {
												list_data [i].GetComponent<UnityEngine.UI.Image> ().sprite = select_b2;
										} else {
												list_data [i].GetComponent<UnityEngine.UI.Image> ().sprite = select_b1;
										}
										list_data [i].SetActive (true);
										posX += w * 0.08f;
								} else {
										list_data [i].SetActive (false);
								}
						}
			
						// Places the member-select panel one full screen height below centre.
						menber_select.transform.localPosition = new Vector3 (0f, -(h * 1f), 0f);
				}
		
				
		}
		

		/// <summary>
		/// Acts only in state 41. It clears the tap and swipe tracking, turns the tapped slot into
		/// a character id through chara_numbar_list, and opens that character's picture-book entry
		/// if the player owns it. For a slot the player does not own, Pchecks goes back to 0.
		/// </summary>
		public void chara_select_button (int selectnum)
		{

				if (menu_switchcount == 41) {
						tap_time = 0;
			
						swipe_tapmove = 0;
						this.swipe_TapPoint = Vector3.zero;
						this.delay_swipe_TapPoint = Vector3.zero;
						this.tapPoint = Vector3.zero;
						this.Pchecks = selectnum;
						chara_numbar_count = chara_select_count * 12 + 1;
						Pchecks = chara_numbar_list [selectnum];
						if (player_charaList [Pchecks]) {
								charaselect_flag = true;
								picbook_visible (Pchecks);
				
								moveTime = 0;
						} else {
								Pchecks = 0;
						}
				}
		
		}
		
		/// <summary>
		/// Handles taps on page dots in two states: 59 (picture book) and 41 (character picker).
		/// Tapping a page left of the current one sets set_movement 1, and tapping a page to its
		/// right sets 2. Tapping the current page changes nothing.
		/// </summary>
		public void menbaer_select_button (int  selectnum)
		{
				if (menu_switchcount == 59) {
						this.set_movement = 0;
						int movePoint = 0;//move point
			
						pb_back_list2.SetActive (true);
						pb_back_list1.SetActive (true);
			
						// Upper page limit for the picture book; for example, chara_count_max 40
						// gives 40/17+1 = 3.
						int lookMenber = chara_count_max / 17 + 1;
			
						if (chara_count_max > 16) {
								// selectnum is a 1-based page number and chara_pics_count is the
								// 0-based current page, so this branch covers pages before the
								// current one.
								if (selectnum < chara_pics_count + 1 && selectnum > 0) {
										picbook_load (selectnum - 1);
					
										pb_list_data [chara_pics_count].GetComponent<UnityEngine.UI.Image> ().sprite = select_b1;
					
					
										this.chara_pics_count = selectnum - 1;
										pb_list_data [chara_pics_count].GetComponent<UnityEngine.UI.Image> ().sprite = select_b2;
					
										this.set_movement = 1;
										if (chara_pics_type == 1) {
												movePoint = 2;
												// The list that comes in is staged fully off-screen
												// on the left, at -(0.45w+0.5w) = -0.95w. Type 1
												// stages pb_back_list2 and any other type stages
												// pb_back_list1.
												pb_back_list2.transform.localPosition = new Vector3 (-(((w * 0.9f) / 2f) + (w * 0.5f)), 0f, 0f);
										} else {
												movePoint = 1;
												pb_back_list1.transform.localPosition = new Vector3 (-(((w * 0.9f) / 2f) + (w * 0.5f)), 0f, 0f);
									
										}
										// chara_flic_count goes down by one for a move left and up
										// by one for a move right.
										this.chara_flic_count--;
					
					
								} else if (selectnum > chara_pics_count + 1 && selectnum <= lookMenber) {
										picbook_load (selectnum - 1);
					
										pb_list_data [chara_pics_count].GetComponent<UnityEngine.UI.Image> ().sprite = select_b1;
					
										this.chara_pics_count = selectnum - 1;
										pb_list_data [chara_pics_count].GetComponent<UnityEngine.UI.Image> ().sprite = select_b2;
					
										this.set_movement = 2;
					
										if (chara_pics_type == 1) {
												movePoint = 2;
												pb_back_list2.transform.localPosition = new Vector3 (((w * 0.9f) / 2f) + (w * 0.5f), 0f, 0f);
										} else {
												movePoint = 1;
												pb_back_list1.transform.localPosition = new Vector3 (((w * 0.9f) / 2f) + (w * 0.5f), 0f, 0f);
									
										}
										this.chara_flic_count++;
								}
				
								if (this.set_movement > 0) {
										this.setting_move_time = 0;
										// State 591, with setting_move_time reset, starts the
										// slide to the page just picked.
										this.menu_switchcount = 591;
								}
						}
				}
		
				// Runs after the picture-book block, which only ever sets 591, so a single tap
				// cannot go through both blocks.
				if (menu_switchcount == 41) {
						this.set_movement = 0;
						int movePoint = 0;
						if (selectnum < chara_select_count + 1) {
								list_data [chara_select_count].GetComponent<UnityEngine.UI.Image> ().sprite = select_b1;
								this.chara_select_count = selectnum - 1;
								list_data [chara_select_count].GetComponent<UnityEngine.UI.Image> ().sprite = select_b2;
								this.set_movement = 1;
								if (chara_select_type == 1) {
										movePoint = 2;
										// While set 1 (ml_select1) is showing, the new page goes
										// into ml_select2 and slots 13–24 (movePoint 2), and the
										// reverse when set 2 is showing.
										ml_select2.transform.localPosition = new Vector3 (-(((w * 0.9f) / 2f) + (w * 0.5f)), 0f, 0f);
										
								} else {
										movePoint = 1;
										ml_select1.transform.localPosition = new Vector3 (-(((w * 0.9f) / 2f) + (w * 0.5f)), 0f, 0f);
										
								}
						} else if (selectnum > chara_select_count + 1) {
								list_data [chara_select_count].GetComponent<UnityEngine.UI.Image> ().sprite = select_b1;
								this.chara_select_count = selectnum - 1;
								list_data [chara_select_count].GetComponent<UnityEngine.UI.Image> ().sprite = select_b2;
								this.set_movement = 2;
								if (chara_select_type == 1) {
										movePoint = 2;
										ml_select2.transform.localPosition = new Vector3 (((w * 0.9f) / 2f) + (w * 0.5f), 0f, 0f);
									
								} else {
										movePoint = 1;
										ml_select1.transform.localPosition = new Vector3 (((w * 0.9f) / 2f) + (w * 0.5f), 0f, 0f);
									
								}
						}
				
						if (this.set_movement > 0) {
								this.moveTime = 0f;
								// State 45, with moveTime reset, starts the slide between the two
								// icon sets.
								this.menu_switchcount = 45;
					
					
								int charaview = 1;
								chara_numbar_count = chara_select_count * 12 + 1;
								// movePoint 1 fills slots 1–12 and movePoint 2 fills slots 13–24.
								charaview = (movePoint - 1) * 12 + 1;
								int is_check = 1;
								while (is_check < 13) {
										// Unlike stage_charaChenge, an entry must also be marked
										// owned in player_charaList, and every filled slot uses
										// the numbered icon with no default-icon branch.
										if (charaList_box [chara_numbar_count] > 0 && player_charaList [charaList_box [chara_numbar_count]]) {
												chara_IconObj [charaview].GetComponent<UnityEngine.UI.Image> ().color = new Color (1f, 1f, 1f);
					
												chara_IconObj [charaview].SetActive (true);
												GameObject charaNo = chara_IconObj [charaview].transform.Find ("charaNo").gameObject;
												chara_no_setup (charaNo, charaList_box [chara_numbar_count], 1);
												chara_numbar_list [charaview] = charaList_box [chara_numbar_count];
												
												GameObject charabacks = chara_IconObj [charaview].transform.Find ("Image").gameObject;
												charabacks.SetActive (false);
												if (player_chara_id == charaList_box [chara_numbar_count]) {
														charabacks.SetActive (true);
												}
												string charaname = string.Empty;
												if (charaList_box [chara_numbar_count] >= 100) {
														charaname = string.Empty + charaList_box [chara_numbar_count];
												} else if (charaList_box [chara_numbar_count] >= 10) {
														charaname = "0" + charaList_box [chara_numbar_count];
												} else if (charaList_box [chara_numbar_count] > 0) {
														charaname = "00" + charaList_box [chara_numbar_count];
												}
						
												Sprite sprite = GetSpriteFromAssetBundle (assetBundleChara, "charaicon_" + charaname + "_01", "jpg");
												chara_IconObj [charaview].GetComponent<UnityEngine.UI.Image> ().sprite = sprite;
												charaview++;
						
						
												is_check++;
										}
										chara_numbar_count++;
						
										if (chara_count_max < chara_numbar_count)
												break;
								}
				
								
								if (is_check < 13) {
										for (int i = is_check; i < 13; i++) {
												chara_IconObj [charaview].SetActive (false);
												charaview++;
								
										}
								}
						}
				}
		}
		

		/// <summary>
		/// Reads the words CSV from Resources. Only the first line, if it is not empty, is parsed
		/// as an integer into speech_check; int.Parse throws if that line is not a number. Every
		/// later line is read and skipped.
		/// </summary>
		public void load_csv_data ()
		{
				string unitRootDir = "CSV/words";
				TextAsset csv = Resources.Load (unitRootDir) as TextAsset;
				StringReader reader = new StringReader (csv.text);
				int count = 0;
				while (reader.Peek() > -1) {
						string line = reader.ReadLine ();
						if (count == 0 && line != string.Empty) {
								speech_check = int.Parse (line);
						}
						count++;
				}
		}
		/// <summary>
		/// Two independent exits. The event_end_check flag restores the top menu in state 1 /
		/// switch 4. It picks button sprites by back_event_types (3 or other), and when
		/// event_outflag is 3 it swaps in the alternate second button, hides the event timer and
		/// sets event_timeout. The event_out_items flag moves to state 120 / switch 18.
		/// </summary>
		public void getback_menu ()
		{
				if (event_end_check) {
						event_end_check = false;
						menu_switch_num = 4;
						menu_switchcount = 1;
			
			
						this.event_aplane.SetActive (false);
						this.event_message_apalne.SetActive (false);
						new_datacheck.SetActive(false);
						this.baner.SetActive (true);
						this.event_set.SetActive (true);
						GameObject life = backImageTop.transform.Find ("life").gameObject;
						GameObject life_num = life.transform.Find ("life_num").gameObject;
						life.SetActive (true);
						life_num.SetActive (true);

						event_menutime_1.SetActive (true);
						event_end_out.SetActive (false);
						event_ends = 1;
						event_end_ranking.SetActive (false);
						moveTime = 0;
						ranking_set_time = 0;
			
						if (back_event_types == 3) {
								stage_set.GetComponent<UnityEngine.UI.Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "new_event_18", "png");
				
								event_help.GetComponent<UnityEngine.UI.Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "new_top_bt_11", "png");
				
								event_menu2.GetComponent<UnityEngine.UI.Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "new_top_bt_12", "png");
				
								if (event_outflag == 3) {
					
										event_menu2.GetComponent<UnityEngine.UI.Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "new_top_bt_12_1", "png");
										event_menutime_1.SetActive (false);
										event_timeout = true;
								}
						} else {
								stage_set.GetComponent<UnityEngine.UI.Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "new_event_02", "png");
				
								event_help.GetComponent<UnityEngine.UI.Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "new_top_bt_01", "png");
				
								event_menu2.GetComponent<UnityEngine.UI.Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "new_top_bt_13", "png");
				
								if (event_outflag == 3) {
					
										event_menu2.GetComponent<UnityEngine.UI.Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "new_top_bt_13_1", "png");
										event_menutime_1.SetActive (false);
					
										event_timeout = true;
								}
						}
						event_menut_ends.SetActive (false);
						// Parks event_stage below the screen by h plus 5% of a height of 1588
						// scaled to screen width.
						this.event_stage.transform.localPosition = new Vector3 (0.0f, -(h + ((wpos / 1080f) * 1588f * 0.05f)), 0.0f);
						event_stage.SetActive (false);
						stage_selet_aPalne.SetActive (false);
						// Sets top_waku so its top edge meets the screen top: h/2 minus half of
						// its scaled height, w/1080*291.
						top_waku.transform.localPosition = new Vector3 (0.0f, h / 2.0f - (w / 1080f * 291f / 2f), 0.0f);
						top_waku.GetComponent<UnityEngine.UI.Image> ().sprite = GetSpriteFromAssetBundle (date_get.assetBundleMenuMain, "top_waku_01", "png");
				}
		
				if (event_out_items) {
						menu_switch_num = 18;
						menu_switchcount = 120;
						tap_time = 0;
						moveTime = 0;
						event_out_items = false;
				}
		}


		/// <summary>
		/// Encrypts the entered number and password with EncryptRJ256, using the key and IV
		/// strings. It sends them with the device uuid from start.gameids, and HttpPost passes the
		/// reply on to menu_reply.
		/// </summary>
		public void player_number_setup ()
		{
		
				string keys = "YOUR_32_CHARACTER_ENCRYPTION_KEY";
		
				string ivs = "YOUR_32_CHARACTER_ENCRYPTION_IV_";
		
				string nums = set_useradd.text;
		
				string encrypted = EncryptRJ256 (keys, ivs, nums);
		
				string pass = InputField_pass.GetComponent<UnityEngine.UI.InputField> ().text;
				string encrypted_pass = EncryptRJ256 (keys, ivs, pass);
		
		
				string url = "https://game-server.example/setup/egios_returns/add_setup.php";
		
				if (Application.platform == RuntimePlatform.Android) {
						if (start.amazon_check == 1) {
						} else {
								url = "https://game-server.example/setup/egios_returns/add_setup.php";
						}
				} else {
						url = "https://game-server.example/setup/egios_returns/add_setup.php";
				}
		
				
				Dictionary<string, string> post = new Dictionary<string, string>();
		
				post.Add("uuid", start.gameids);
				post.Add("check_add", encrypted);
				post.Add("check_pass", encrypted_pass);
		
				// 非同期HTTP通信を開始.
		
				StartCoroutine (HttpPost (url, post));
		}
		
		public void world_button(int selectnum){
			if (menu_switchcount == 6 && menu_switchcount == 12) {
				world_select_flag = true;
			}else if(world_select_flag){
			}
		}

		/// <summary>
		/// num picks the resource, and any number without a case loads "CSV/sample". Each line is
		/// then handled by num, and nums 3, 4 and 5 read the file but store nothing. load_dataflag
		/// is cleared at the end. A missing resource makes csv null.
		/// </summary>
		public void load_csv (int num)
		{
				csvName = "CSV/sample";
				if (num == 1) {
						csvName = "CSV/stage_data";
				}
				if (num == 2) {
						csvName = "CSV/chara_data";
				}
		if(num == 20){
			csvName = "CSV/chara_status";
		}
				if (num == 3) {
						csvName = "CSV/chara_stetas";
				}
				if (num == 4) {
						csvName = "CSV/skill_data";
				}
				if (num == 5) {
						csvName = "CSV/Lskill_data";
				}
				if (num == 6) {
						csvName = "CSV/chara_data_text";
				}
		if(num == 22){
			csvName = "CSV/select_chara";
		}
				TextAsset csv = Resources.Load (csvName) as TextAsset;
				StringReader reader = new StringReader (csv.text); 
				int count = 0; 
		
				while (reader.Peek() > -1) {
						string line = reader.ReadLine (); 
						if (num == 1) {
								int target = (int)Math.Floor ((double) (stage_clear_situation / 40f));
				
								if (target * 40 < (count + 1) && target * 40 + 40 >= (count + 1)) {
										set_stage_data [(count + 1) - target * 40] = line;
								}
				
						} else if (num == 2) {
								// Line n (0-based) goes to chara_database[n].
								chara_database [count] = line;
						}else if (num == 20) {
							chara_database_status [count] = line;
					} else if (num == 3) {
						
						} else if (num == 4) {
					
						} else if (num == 5) {
					
						} else if (num == 6) {
								chara_Text [count] = line;
								// chara_list_max is not reset here, so loading this file more than
								// once adds to it again.
								chara_list_max++;
						} else if (num == 22) {
				
								string[] words_data = line.Split (',');
								// The first comma field of each line is parsed as the player's
								// character id, so the last line wins.
								player_chara_id = int.Parse (words_data [0]);

						}else if (line != null && count == 0) {
				
						}
			
						count++;
				}
		
				load_dataflag = false;
		
		}

		/// <summary>
		/// Breaks coins into decimal digits, lowest first. It shows them on up to six children
		/// num_1..num_6, where num_1 is the ones digit. For example, 305 gives num_1 '5', num_2
		/// '0', num_3 '3', and the rest hidden. An int has at most ten digits, so the 12-entry
		/// array holds them, but only six are shown.
		/// </summary>
		void setCoin_loginz (int coins, GameObject _getGia)
		{
				int digitas = start.Digit (coins);
				int coinasyo = coins;
				int[] coinary = new int[12];
				for (int i = 0; i < digitas; i++) {
						coinary [i] = coinasyo % 10;
						coinasyo = coinasyo / 10;
				}
				for (int i = 0; i < 6; i++) {
						GameObject view = _getGia.transform.Find ("num_" + (i + 1)).gameObject;
						if (i < digitas) {
								view.SetActive (true);
								view.GetComponent<UnityEngine.UI.Image> ().sprite = num_images [coinary [i]];
						} else {
								view.SetActive (false);
						}
				}
		}


		/// <summary>
		/// Opens one of two external pages, chosen by whether start.la_chenge is at least 1.
		/// </summary>
		public void twitter_check ()
		{
				if (start.la_chenge >= 1) {
						Application.OpenURL ("https://twitter.com/samplegame");
				} else {
						Application.OpenURL ("https://twitter.com/sample_game");
				}
		}
		/// <summary>
		/// Waits for the download, then puts the non-readable texture on the object's RawImage and
		/// shows it.
		/// </summary>
		IEnumerator dl_image (string url_set, GameObject setwi)
		{
				WWW www2 = new WWW (url_set);
				yield return www2;//ダウンロード開始
		
				RawImage rawImage = setwi.GetComponent<RawImage> ();
		
				rawImage.texture = www2.textureNonReadable;
				setwi.SetActive (true);
		
		
		}
		
		/// <summary>
		/// Same digit split as setCoin_loginz, applied to player_coin on the set_coin counter.
		/// </summary>
		void setCoin_check ()
		{
				int digitas = start.Digit (player_coin);
				int coinasyo = player_coin;
				int[] coinary = new int[12];
				for (int i = 0; i < digitas; i++) {
						coinary [i] = coinasyo % 10;
						coinasyo = coinasyo / 10;
				}
				for (int i = 0; i < 6; i++) {
						GameObject view = set_coin.transform.Find ("num_" + (i + 1)).gameObject;
						if (i < digitas) {
								view.SetActive (true);
								view.GetComponent<UnityEngine.UI.Image> ().sprite = num_images [coinary [i]];
						} else {
								view.SetActive (false);
						}
				}
		}

		/// <summary>
		/// Shows up to three digits. Each digit is half the container's width, with height at a
		/// 227:312 ratio. The ones digit (num_1) sits rightmost and each next digit moves 0.95
		/// widths left. With digit width W, two digits land at +0.475W and -0.475W, and three at
		/// +0.95W, 0 and -0.95W, so the number stays centred.
		/// </summary>
		void setScout_cc (GameObject setcheck, int scout_num)
		{
				int digitas = start.Digit (scout_num);
				int scouts = scout_num;
				int[] scoutas = new int[12];
				for (int i = 0; i < digitas; i++) {
						scoutas [i] = scouts % 10;
						scouts = scouts / 10;
				}
				float width_set = (setcheck.GetComponent<RectTransform> ().sizeDelta.x * 0.5f);
				float height_set = width_set / 227f * 312f;
				float camera_position = 0;
				if (digitas == 1) {
						camera_position = 0;
				}
				if (digitas == 2) {
						camera_position += (width_set * 0.95f) / 2f;
				}
				if (digitas == 3) {
						camera_position += width_set * 0.95f;
				}
		
				for (int i = 0; i < 3; i++) {
						GameObject view = setcheck.transform.Find ("num_" + (i + 1)).gameObject;
						view.GetComponent<RectTransform> ().sizeDelta = new Vector2 (width_set, height_set);
						view.transform.localPosition = new Vector3 (camera_position, 0f, 0f);
						camera_position -= width_set * 0.95f;
						if (i < digitas) {
								view.SetActive (true);
								view.GetComponent<UnityEngine.UI.Image> ().sprite = num_images [scoutas [i]];
						} else {
								view.SetActive (false);
						}
				}
		}

		
		/// <summary>
		/// Strips the "chara:" prefix from start.chara_datas and splits the records on '@'.
		/// setdata_intChenge cleans each record; field 0 is the character id and field 6 its limit
		/// value. Records with an empty id are skipped. Owned ids are then packed in ascending
		/// order into 1-based charaList_box; for example, owning 3 and 7 gives box[1]=3 and
		/// box[2]=7.
		/// </summary>
		private void chara_load ()
		{
				chara_data_count = 0;
				string replase1 = start.chara_datas.Replace ("chara:", string.Empty);
		
				string[] data1 = replase1.Split ('@');
				for (int i = 0; i < data1.Length; i++) {
						chara_database_status [i] = setdata_intChenge (data1 [i]);
						string[] serch_data = chara_database_status [i].Split (',');
						if (serch_data [0] == null||serch_data [0]==string.Empty) {
								continue;
						}
						int eps = int.Parse (serch_data [0]);
						player_charaList [eps] = true;
						chara_limit_data [eps] = int.Parse (serch_data [6]);
						chara_data_count++;
				}
		
				int chara_max = 1;
				for (int i = 1; i < chara_count_max + 1; i++) {
						if (player_charaList [i]) {
								charaList_box [chara_max] = i;
								chara_max++;
						}
				}
		
		}

		/// <summary>
		/// Keeps only the digit characters of each comma field and adds a comma after every field.
		/// For example, "12a,3 4" becomes "12,34,", so splitting the result gives an extra empty
		/// last element.
		/// </summary>
		private string setdata_intChenge (string datas)
		{
				string chara_set = string.Empty;
		
				string[] data1 = datas.Split (',');
				for (int i = 0; i < data1.Length; i++) {
						string replace_chr = string.Empty;
			
			
						string chara_set_40 = data1 [i];
						for (int j = 0; j < chara_set_40.Length; j++) {
								if (chara_set_40.Substring (j, 1) == "0") {
										replace_chr += "0";
								}
								if (chara_set_40.Substring (j, 1) == "1") {
										replace_chr += "1";
								}
								if (chara_set_40.Substring (j, 1) == "2") {
										replace_chr += "2";
								}
								if (chara_set_40.Substring (j, 1) == "3") {
										replace_chr += "3";
								}
								if (chara_set_40.Substring (j, 1) == "4") {
										replace_chr += "4";
								}
								if (chara_set_40.Substring (j, 1) == "5") {
										replace_chr += "5";
								}
								if (chara_set_40.Substring (j, 1) == "6") {
										replace_chr += "6";
								}
								if (chara_set_40.Substring (j, 1) == "7") {
										replace_chr += "7";
								}
								if (chara_set_40.Substring (j, 1) == "8") {
										replace_chr += "8";
								}
								if (chara_set_40.Substring (j, 1) == "9") {
										replace_chr += "9";
								}
						}
				
						chara_set = chara_set + string.Empty + replace_chr + ",";
				}
		
				return chara_set;
		}
		
		/// <summary>
		/// Rebuilds a field dictionary from the string form made by timeout_check.Serialize and
		/// sends it again through HttpPost.
		/// </summary>
		public void returnPost (string urls, string postdata)
		{
				Dictionary<string, string> post = timeout_check.Deserialize<Dictionary<string, string>> (postdata);
		

				StartCoroutine (HttpPost (urls, post));
		}

		/// <summary>
		/// In state 2 it closes the mail list back to the top menu. If event_opens is set, it then
		/// shows the event banner for type 3 or 1 and moves to switch 30, hiding baner and
		/// event_set again. In state 4 it closes an open mail, asks the server for the list again
		/// using the uuid, and shows the list.
		/// </summary>
		public void mail_setback ()
		{

				if (menu_switchcount == 2) {

						menu_switchcount = 1;
						menu_switch_num = 4;
						stage_selet_aPalne.SetActive (false);
						baner.SetActive (true);
						event_set.SetActive (true);
						mail_setlist.SetActive (false);
						mail_mains.SetActive (false);
						if (player_se)
								popup_close01.PlayOneShot (popup_close01.clip);
						if (event_opens) {
								setting_alpha_sab.SetActive (true);
								event_baners.SetActive (true);
					
								GameObject banners = event_baners.transform.Find ("Image").gameObject;
								if (back_event_types == 3) {
										banners.GetComponent<UnityEngine.UI.Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "event_b_01", "png");
								}
					
								if (back_event_types == 1) {
										banners.GetComponent<UnityEngine.UI.Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "event_b_02", "png");
								}
					
								event_opens = false;
								menu_switch_num = 30;
								baner.SetActive (false);
								event_set.SetActive (false);
						}
				}
		
				if (menu_switchcount == 4) {
						menu_switchcount = 1;
						mail_list_flag = false;
						mail_main_flag = false;
						mail_item_flag = false;
						mail_mains.SetActive (false);
						mail_main_text.SetActive (false);
						mail_title.SetActive (false);
						string url = "https://game-server.example/setup/returns/egios_mail_sets2.php";
						if (player_se)
								popup_close01.PlayOneShot (popup_close01.clip);
						
						if (Application.platform == RuntimePlatform.Android) {
								if (start.amazon_check == 1) {
								} else {
										url = "https://game-server.example/setup/egios_returns/egios_mail_sets2.php";
								}
						} else {
								url = "https://game-server.example/setup/egios_returns/egios_mail_sets2.php";
						}
						
						Dictionary<string, string> post = new Dictionary<string, string> ();
				
						post.Add ("uuid", start.gameids);
				
						StartCoroutine (HttpPost (url, post));
						mail_setlist.SetActive (true);
						mail_list.SetActive (true);
				}
		}

		/// <summary>
		/// news_check 1 closes the news overlay (state 3). news_check 2 goes from an article back
		/// to the news list and sets it back to 1.
		/// </summary>
		public void new_setback ()
		{
				if (news_check == 1) {
					setting_alpha_sab.SetActive (false);
				
					news_check = 3;
				
					if (player_se) {
							popup_close01.PlayOneShot (popup_close01.clip);
					}
				} else if (news_check == 2) {

						GameObject born = new_checks.transform.Find ("new_list").gameObject;
						born.SetActive (true);
						GameObject baner = new_checks.transform.Find ("baner").gameObject;
						baner.SetActive (false);
						if (player_se) {
								popup_close01.PlayOneShot (popup_close01.clip);
						}
						new_texts.SetActive (false);
						GameObject texts = new_checks.transform.Find ("TitleText").gameObject;
						texts.SetActive (false);
						GameObject twitter = new_checks.transform.Find ("twitter").gameObject;
						twitter.SetActive (false);
						GameObject news_baners = new_checks.transform.Find ("news_baner").gameObject;
						news_baners.SetActive (false);
						news_check = 1;
				}
		}
		
		/// <summary>
		/// Ignored while news_move is set. It shows the article title with a "○" prefix, posts the
		/// article id (the address depends on la_chenge), and shows a banner for types 4 and 5.
		/// baner_set 1 shows the twitter button, 2 downloads a header image and shrinks the text
		/// area, and any other value shows neither.
		/// </summary>
		public void new_setup (int new_ids, string title_text, int types, int baner_set)
		{
				if (!news_move) {
						GameObject born = new_checks.transform.Find ("new_list").gameObject;
						born.SetActive (false);
						GameObject texts = new_checks.transform.Find ("TitleText").gameObject;
						texts.SetActive (true);
						texts.GetComponent<Text> ().text = "○" + title_text;
						string url = "https://game-server.example/setup/returns/new_data_check.php";
			
						if (start.la_chenge >= 1) {
								url = "https://game-server.example/setup/egios_returns/new_data_check.php";
						}
			
						Dictionary<string, string> post = new Dictionary<string, string> ();
						post.Add ("news", string.Empty + new_ids);
						StartCoroutine (HttpPost (url, post));
						GameObject baner = new_checks.transform.Find ("baner").gameObject;
						baner.SetActive (false);
						if (types == 4) {
								
								baner.GetComponent<UnityEngine.UI.Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "event_b_02", "png");
								baner.GetComponent<RectTransform> ().sizeDelta = new Vector2 (wpos / 1080f * 740f, wpos / 1080f * 740f);
								baner.SetActive (true);
						}
			
						if (types == 5) {
								
								baner.GetComponent<UnityEngine.UI.Image> ().sprite = GetSpriteFromAssetBundle (assetBundleNewMenu, "event_b_01", "png");
								baner.GetComponent<RectTransform> ().sizeDelta = new Vector2 (wpos / 1080f * 740f, wpos / 1080f * 740f);
								baner.SetActive (true);
						}
			
						GameObject twitter = new_checks.transform.Find ("twitter").gameObject;
						GameObject news_baners = new_checks.transform.Find ("news_baner").gameObject;
			
						float w_sets = wpos;
						new_text_scroll.transform.localPosition = new Vector3 (0.0f, -((wpos / 1080f) * 1722f * 0.08f), 0.0f);
			
						// new_text_sc_mins is the y position where the article text starts, taken
						// from a height of 2550 scaled by wpos/1080.
						new_text_sc_mins = -((wpos / 1080f) * 2550f / 2f * 0.6019f);
						new_text_scroll.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w_sets * 0.9f, ((float)w_sets / 1080f) * 1722f * 0.8f * 0.805f);
			
						new_baners_check = false;
			
						if (baner_set == 1) {
				
								twitter.SetActive (true);
								news_baners.SetActive (false);
				
						} else if (baner_set == 2) {
								twitter.SetActive (false);
								news_baners.SetActive (true);
			
								string urls = "https://game-server.example/setup/returns/news/" + new_ids + "/image.png";
								GameObject setwi = news_baners;
			
								new_baners_check = true;
								StartCoroutine (dl_image (urls, setwi));
								// With an image header the text starts lower and its scroll area
								// is cut from 0.805 to 0.6 of the scaled height.
								new_text_sc_mins = -((wpos / 1080f) * 2550f / 2f * 0.72f);
								new_text_scroll.transform.localPosition = new Vector3 (0.0f, -((wpos / 1080f) * 1722f * 0.175f), 0.0f);
								new_text_scroll.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w_sets * 0.9f, ((float)w_sets / 1080f) * 1722f * 0.8f * 0.6f);
						} else {
								news_baners.SetActive (false);
								twitter.SetActive (false);
						}
			
			
			
						new_texts.transform.localPosition = new Vector3 (0f, new_text_sc_mins, 0f);
						if (player_se) {
								select_01.PlayOneShot (select_01.clip);
						}
				}
		}
		
		/// <summary>
		/// Ignored during a swipe. It sets state 588, copies the label of the tapped "bar_" entry
		/// into the title, and loads that entry's text.
		/// </summary>
		public void base_dataset (int nums)
		{
				if (!swipe_move) {
						if (player_se) {
								select_01.PlayOneShot (select_01.clip);
						}
						menu_switchcount = 588;
			
						GameObject born = base_scroll.transform.Find ("bar_" + nums).gameObject;
						GameObject textsz = born.transform.Find ("Text").gameObject;
			
						GameObject titletext = base_title.transform.Find ("Text").gameObject;
			
						titletext.GetComponent<Text> ().text = textsz.GetComponent<Text> ().text;
						load_csv_text (nums);
				}
		}

		/// <summary>
		/// Polls the download every frame and prints the percent done. On success it writes the
		/// bytes into Assets/Resources/CSV/ under the file name from the URL, and on error it only
		/// prints the error.
		/// </summary>
		IEnumerator dl_on (string url_set)
		{
		
				WWW www = new WWW (url_set);
				while (!www.isDone) {
						print (Mathf.CeilToInt (www.progress * 100));
						yield return null;
				}
		
				if (!string.IsNullOrEmpty (www.error)) {
						print (www.error);
				} else {
						File.WriteAllBytes ("Assets/Resources/CSV/" + Path.GetFileName (www.url), www.bytes);
				}
		}
		
		/// <summary>
		/// Sends the fields as a form with an "Accept-Encoding: gzip" header, then waits for
		/// CheckTimeOut. After the wait, an error is printed and given to
		/// timeout_check.time_outdata, while a finished reply goes to menu_reply. A request still
		/// running when the wait ends leads to neither call here.
		/// </summary>
		private IEnumerator HttpPost (string url, Dictionary<string, string> post)
		{
				WWWForm form = new WWWForm ();
				
				foreach (KeyValuePair<string, string> post_arg in post) {
						form.AddField (post_arg.Key, post_arg.Value);
				}
				
				// Accept-Encodingをgzipに設定
				Hashtable headers = form.headers;
				headers ["Accept-Encoding"] = "gzip";
				byte[] rawData = form.data;
				
				WWW www1 = new WWW (url, rawData, headers);
				
				// 開始・チェックが終わるまで待機.
				yield return StartCoroutine (CheckTimeOut (www1, url, timeout_check.Serialize (post), timeoutsec));

				if (www1.error != null) {
						print (www1.error);
						timeout_check.time_outdata (url, timeout_check.Serialize (post));
				} else if (www1.isDone) {
						menu_reply (www1.text);
				}

		}


		/// <summary>
		/// Yields once per frame until the request finishes. If timeout seconds of Time.time pass
		/// first, it reports the request to timeout_check.time_outdata and stops waiting without
		/// cancelling the request. Time.time follows Time.timeScale.
		/// </summary>
		private IEnumerator CheckTimeOut (WWW www, string urls, string datas, float timeout)
		{
				// タイムアウトするかresponseが返されるまでループ
				float requestTime = Time.time;
				
				while (!www.isDone) {
						if (Time.time - requestTime < timeout) {
								yield return null;
						} else {
								timeout_check.time_outdata (urls, datas);
				
								break;
						}
				}
				yield return null;
		}


		/// <summary>
		/// Whole seconds since UnixEpoch; the cast to long truncates fractions toward zero.
		/// </summary>
		static public long GetUnixTime (DateTime dateTime)
		{
				return (long)(dateTime - UnixEpoch).TotalSeconds;
		}
		
		/// <summary>
		/// Inverse of GetUnixTime: adds unixTime seconds to UnixEpoch.
		/// </summary>
		static public DateTime GetDateTime (long unixTime)
		{
				return UnixEpoch.AddSeconds (unixTime);
		}
}
