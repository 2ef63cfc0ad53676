using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#if UNITY_IOS
#endif

public partial class puzzle_main:MonoBehaviour
{

	/// <summary>
	/// 宝箱のセットアップです
	/// </summary>
	void takara_setup(){

		bool takara_anim_check = false;

		if(takara_drop_count > 0){
			serihu_time = 0;
			if (serihu_flag)
			{
				serihu.SetActive(false);
			}
			serihu_flag = false;
			for (int i = 0; i < takara_drop_count; i++){
				if(takara_anime_times[i] == -1){
					takara_anim_check = true;
				}else if(takara_anime_times[i] < 131){
					if(takara_anime_sesshin[i] == 1){
						//開始1
						if(takara_anime_times[i] == 0){
							takara_obj [i].GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
							takara_get [i].GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
							takara_img [i].GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
							takara_effect [i].GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
							string[] list = takara_getItems [i].Split (',');
							if (list [0] == "1") { takara_img [i].GetComponent<Image> ().sprite = b_image5; }
							if (list [0] == "2") { takara_img [i].GetComponent<Image> ().sprite = b_image3;}
							if (list [0] == "3") { takara_img [i].GetComponent<Image> ().sprite = b_image2; }
							if (list [0] == "4") { takara_img [i].GetComponent<Image> ().sprite = b_image1; }
							if (list [0] == "5") { takara_img [i].GetComponent<Image> ().sprite = b_image4; }
							if (list [0] == "6") { takara_img [i].GetComponent<Image> ().sprite = coins[0];takara_text[i].SetActive(true);takara_text[i].GetComponent<Text>().text = "×" + list[1];takara_gia_num += int.Parse(list[1]); }
							if (list [0] == "7") { takara_img [i].GetComponent<Image> ().sprite = tiketo;}
							if (list [0] == "0") { takara_img [i].GetComponent<Image> ().sprite = eg_suka;}
							takara_text [i].transform.localScale = new Vector3 (0, 0, 1f);
							takara_obj [i].transform.localScale = new Vector3 (1f, 1f, 1f);
							takara_get [i].transform.localScale = new Vector3 (0f, 0f, 1f);
							takara_img [i].transform.localScale = new Vector3 (0f, 0f, 1f);
							takara_effect [i].transform.localScale = new Vector3 (0f, 0f, 1f);
							takara_pos [i] = takara_obj [i].transform.localPosition;
							if(bpW * 3 > takara_pos [i].x){
								//位置の左
								takara_anime_acthion [i] = 1;
							}else if(bpW * 4 <= takara_pos [i].x){
								//位置の右
								takara_anime_acthion [i] = 2;
							}else{
								//位置の中
								takara_anime_acthion [i] = 0;
							}
						}
						//移動1
						if(takara_anime_times[i] < 10){
							float bpp = (bpW * 3 + takara_pos [i].y) / 10;
							if(takara_obj [i].transform.localPosition.y > setPanelPos[0] - bpW * 3){
								takara_obj[i].transform.localPosition -= new Vector3(0f,MAX_SPEED,0f);
								takara_anime_times[i] = 1;
							}else{
								takara_anime_times[i] = 10;
							}
							if(takara_obj [i].transform.localScale.x < 2f){
								takara_obj[i].transform.localScale += new Vector3(0.1f,0.1f,0f);
							}
						}
						//落下
						if(takara_anime_acthion[i] == 0){
							if(takara_anime_times[i] >= 10 && takara_anime_times[i] < 20){
								float bzm = -(bpW * 0.2f) / 10;
								float bzp = (bpW * 0.4f) / 10;
								takara_obj[i].transform.localPosition -= new Vector3(0f,bzp,0f);
								takara_obj[i].transform.localScale -= new Vector3(-0.04f,0.04f,0f);
							}
							if(takara_anime_times[i] >= 20 && takara_anime_times[i] < 30){
								float bzm = -(bpW * 0.2f) / 10;
								float bzp = (bpW * 0.4f) / 10;
								takara_obj[i].transform.localPosition += new Vector3(0f,bzp,0f);
								takara_obj[i].transform.localScale += new Vector3(-0.04f,0.04f,0f);
							}
							//ドロップ
							if(takara_anime_times[i] >= 31){
								if (!takara_drop_anime) {
									takara_anime_sesshin [i] = 2;
									takara_drop_anime = true;
									takara_obj[i].transform.localScale = new Vector3 (2f, 2f, 1f);
								}else{
									takara_anime_sesshin [i] = 3;
									takara_anime_times [i] = 0;
									takara_obj[i].transform.localScale = new Vector3 (0f, 0f, 1f);

								}
							}else{
								takara_anime_times[i] += 1;
							}
						}
						//フワフワ落下
						if(takara_anime_acthion[i] >= 1){
							float bzmx = (bpW * 3 - takara_pos [i].x) / 20;
							if (takara_anime_acthion [i] == 2) {
								bzmx = (bpW * 3 - takara_pos [i].x) / 20;
							}
							if (takara_anime_times [i] == 10 && menu.player_se && !jump03.isPlaying) {
								jump03.PlayOneShot (jump03.clip);
							}
							if(takara_anime_times[i] >= 10 && takara_anime_times[i] < 20){
								float bzp = (bpW * 0.4f) / 10;
								takara_obj[i].transform.localPosition -= new Vector3(0f,bzp,0f);
								takara_obj[i].transform.localScale -= new Vector3(-0.04f,0.04f,0f);
							}
							if(takara_anime_times[i] >= 20 && takara_anime_times[i] < 30){
								float bzm = -(bpW * 0.2f) / 10;
								float bzp = (bpW * 0.4f) / 10;
								takara_obj[i].transform.localPosition += new Vector3(0f,bzp,0f);
								takara_obj[i].transform.localScale += new Vector3(-0.04f,0.04f,0f);
							}
							//横移動～
							if(takara_anime_times[i] >= 20 && takara_anime_times[i] < 25){
								takara_obj[i].transform.localPosition += new Vector3(bzmx,(bpW * 2)/5,0f);
							}
							if(takara_anime_times[i] >= 25 && takara_anime_times[i] < 30){
								takara_obj[i].transform.localPosition += new Vector3(bzmx,-(bpW * 2)/5,0f);
							}
							if(takara_anime_times[i] >= 30 && takara_anime_times[i] < 40){
								float bzm = (bpW * 0.2f) / 10;
								takara_obj[i].transform.localPosition -= new Vector3(0f,bzm,0f);
								takara_obj[i].transform.localScale -= new Vector3(-0.02f,0.02f,0f);
							}
							if(takara_anime_times[i] >= 40 && takara_anime_times[i] < 50){
								float bzm = -(bpW * 0.2f) / 10;
								float bzp = (bpW * 0.2f) / 10;
								takara_obj[i].transform.localPosition += new Vector3(0f,bzp,0f);
								takara_obj[i].transform.localScale += new Vector3(-0.02f,0.02f,0f);
							}
							//横移動～
							if(takara_anime_times[i] >= 40 && takara_anime_times[i] < 45){
								takara_obj[i].transform.localPosition += new Vector3(bzmx,bpW/5,0f);
							}
							if(takara_anime_times[i] >= 45 && takara_anime_times[i] < 50){
								takara_obj[i].transform.localPosition += new Vector3(bzmx,-bpW/5,0f);
							}
							if(takara_anime_times[i] >= 50){
								takara_anime_acthion[i] = 0;
								takara_anime_times[i] = 29;
							}
							takara_anime_times[i] += 1;
						}
						takara_anim_check = true;
					}
					//拡大
					if(takara_anime_sesshin[i] == 3){
						if (takara_anime_times [i] == 0) {takara_anime_times [i] = 1;}
						if (takara_anime_times [i] >= 2) {
							takara_obj[i].transform.localScale += new Vector3(0.2f,0.2f,0f);
							takara_anime_times [i]++;
							if(takara_anime_times[i] > 12){
								takara_anime_times [i] = 30;
								takara_anime_sesshin [i] = 2;
								takara_obj[i].transform.localScale = new Vector3 (2f, 2f, 1f);
							}
						}
						if (!takara_drop_anime) {
							takara_drop_anime = true;
							takara_anime_times [i] = 2;
						}
						takara_anim_check = true;
					}
					//２
					if(takara_anime_sesshin[i] == 2){
						if(takara_anime_times[i] == 50){
							takara_img[i].SetActive (true);
							string[] list = takara_getItems [i].Split (',');
							if(list [0] == "7"){
								if(menu.player_se){
									treasure_get02m.PlayOneShot(treasure_get02m.clip);
								}
							}else if (list [0] != "0") {
								if(menu.player_se){
									treasure_get01m.PlayOneShot(treasure_get01m.clip);
								}
							}

						}
						//拡大
						if(takara_anime_times[i] > 50 && takara_anime_times[i] <= 70){
							takara_img[i].transform.localScale += new Vector3(0.05f,0.05f,0f);
							takara_text[i].transform.localScale += new Vector3(0.04f,0.04f,0f);
						}
						//宝物の表示
						if(takara_anime_times[i] == 40){
							string[] list = takara_getItems [i].Split (',');
							if (list [0] == "0") {
								if(menu.player_se){
									bomb09m.PlayOneShot(bomb09m.clip);
								}
							}
							takara_effect [i].SetActive (true);
							takara_effect [i].GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
						}
						if(takara_anime_times[i] > 40 && takara_anime_times[i] <= 50){
							takara_effect[i].transform.localScale += new Vector3(0.2f,0.2f,0f);
							takara_effect[i].GetComponent<Image>().color += new Color(0,0,0,0.1f);
							takara_obj[i].GetComponent<Image>().color -= new Color(0,0,0,0.1f);
						}
						if(takara_anime_times[i] > 90 && takara_anime_times[i] <=110){
							takara_effect[i].GetComponent<Image>().color -= new Color(0,0,0,0.05f);
						}
						//獲得を表示
						if(takara_anime_times[i] == 70){
							takara_get[i].SetActive (true);
						}
						if(takara_anime_times[i] > 70 && takara_anime_times[i] <= 100){
							takara_get[i].transform.localScale += new Vector3(0.033333335f,0.033333335f,0f);
						}
						//宝物消える～
						if(takara_anime_times[i] > 120){
							takara_get[i].GetComponent<Image>().color -= new Color(0,0,0,0.1f);
							takara_img[i].GetComponent<Image>().color -= new Color(0,0,0,0.1f);
						}

						if(takara_anime_times[i] == 130){
							takara_img[i].SetActive (false);
							takara_obj[i].SetActive (false);
							takara_get[i].SetActive (false);
							takara_text[i].SetActive (false);
							takara_drop_anime = false;
						}
						takara_anime_times[i]++;
						takara_anim_check = true;
					}
				}
			}
		}

		if(!takara_anim_check){
			takara_drop_anime = false;
			takara_drop_count = 0;
			for(int u = 0;u < 15;u ++){
				takara_anime_sesshin[u] = 0;
				takara_anime_times[u] = -2;
				takara_getItems[u] = "";
			}
		}
	}

	void unique_operation(int select_unique){
		for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++)
		{
			for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++)
			{
				if (select_unique == 1)
				{
					if (unique_panel[panelToDrawable[i, j]] == 6){
						unique_disposal(i,j,select_unique);
					}
				}else if (unique_panel[unique_data[i, j]] > 0 && panelToDrawable[i, j] == 0)
				{
					unique_disposal(i,j,select_unique);
				}
			}

		}
	}


	void touch_on_Event(){
		if (Input.GetMouseButton (0)) {
			if (tap_time == 0) {
				if (switchcount == 1) {
					start_sesson = 4;
					if (chara_anime_sesshon == 11) {
						chara_anime_movetime = 0;
						chara_anime_sesshon = 12;
						player_chara_anime = true;
					}else if (chara_anime_sesshon == 13) {
						chara_back_anime_sesshon = 12;
					}
					if(!gameclear_flag){
						if(!enemy_action){
								enemy_action = true;
								enemy_a_num = 10;
								enemy_session = 0;
						}else if(enemy_a_num == 9){
							enemy_back_a_num = 10;
						}
					}
				}else if (clear_setnum == 6) {
					if (clear_settime < 265) {
						clear_settime = 264;
					} else if (clear_settime < 330) {
						clear_settime = 329;
					} else if(event_stages > 0){
						clear_setnum = 10;
						clear_settime = -1;
					}else if(ranking_setcheck){
						clear_setnum = 9;
						clear_settime = -1;
					}else {
						clear_setnum = 7;
						clear_settime = -1;
					}
				} else if (clear_setnum == 9) {
					clear_setnum = 7;
					clear_settime = 0;
				} else if (clear_setnum == 10) {
					if (gia_return) {
						if(ranking_setcheck){
							clear_setnum = 9;
							clear_settime = -1;
						}else {
							clear_setnum = 7;
							clear_settime = -1;
						}
					}
				} else if (gameover_setnum == 4) {
					gameover_setnum = 5;
				}else{
					if (raund_clear_num < raund_set) {
						switchcount = 14;
						clear_bar.SetActive(false);
					} else {
						switchcount = 13;
						clear_bar.SetActive(false);
					}
				}
			}
			tap_time += 1;
		}
		if (Input.GetMouseButtonUp (0)) {
			tap_time = 0;
		}
	}

	//switchcount == 2アイテム処理
	public void item_event(int selects){
		//アイテム発動開始！確認に移行
		if (selects == 1 && switchcount == 2) {
			//アイテム発動確認へ
			if(menu.player_se){
				menu_select05m.PlayOneShot(menu_select05m.clip);
			}
			control_panel_reset (1);
			switchcount = 222;
			Item_check.SetActive (true);
			GameObject set_yes = Item_check.transform.Find ("Item_on").gameObject;
			GameObject set_no = Item_check.transform.Find ("Item_off").gameObject;
			GameObject set_item_no = Item_check.transform.Find ("Item_cansel").gameObject;
			GameObject set_cons = Item_check.transform.Find ("Text_con").gameObject;
			GameObject set_count = Item_check.transform.Find ("item_countcheck").gameObject;
			if(menu.player_item <= 0){
				//アイテムを持ってませんメッセージへ
				set_count.GetComponent<Text>().text = ""+menu.player_item;
				if(start.la_chenge == 1){
					set_cons.GetComponent<Text>().text = "I do not have items";
				}else if(start.la_chenge == 2){
					set_cons.GetComponent<Text>().text = "您並未持有該道具，因此無法使用";
				}else{
					set_cons.GetComponent<Text>().text = "アイテムを所持していないため、使用できません";
				}
				set_item_no.SetActive (true);
				set_yes.SetActive (false);
				set_no.SetActive (false);
			}else{
				//アイテム発動メッセージへ
				set_count.GetComponent<Text>().text = ""+menu.player_item+"　→　"+(menu.player_item-1);
				if(start.la_chenge == 1){
					set_cons.GetComponent<Text>().text = "I will use the item. Is it OK?";
				}else if(start.la_chenge == 2){
					set_cons.GetComponent<Text>().text = "將使用道具，請問是否同意？";
				}else{
					set_cons.GetComponent<Text>().text = "アイテムを使用します。よろしいですか？";
				}
				set_item_no.SetActive (false);
				set_yes.SetActive (true);
				set_no.SetActive (true);
			}
		}
		//アイテム発動確認からアイテム発動へ
		if (selects == 2 && switchcount == 222) {
			//アイテムを使用します。よろしいですか？
			if(menu.player_se){
				pi_01.PlayOneShot(pi_01.clip);
			}
			switchcount = 223;
			Item_check.SetActive (false);
			item_flag = true;
			GameObject set_text = skill_p_tap.transform.Find ("Text").gameObject;
			set_text.GetComponent<Text> ().text = "パネルを選択してください" ;
			if(start.la_chenge == 1){
				set_text.GetComponent<Text> ().text = "Please select a panel";
			}
			if(start.la_chenge == 2){
				set_text.GetComponent<Text> ().text = "請選擇方塊";
			}
			skill_p_tap.SetActive (true);
			message.SetActive (true);
		}
		if (selects == 3 && switchcount == 222) {
			if(menu.player_se){
				menu_back08.PlayOneShot(menu_back08.clip);
			}
			switchcount = 2;
			Item_check.SetActive (false);
		}
	}

	void skill_touch_select(){

		if (Input.GetMouseButton (0)) {
			Vector3 mousePos = Input.mousePosition;
			if (tap_time == 0) {

				tapPoint = Input.mousePosition;

				Ray ray = Main_Camera.ScreenPointToRay (Input.mousePosition);
				RaycastHit hitInfo = new RaycastHit ();
				if (Physics.Raycast (ray, out hitInfo, distance)) {
					setOb = hitInfo.collider.gameObject;

					string str = hitInfo.collider.gameObject.name;
					if (str.StartsWith ("panel")) {

						//パネル選択により、スキル
						checks = int.Parse (str.Replace ("panel", ""));
						if(checks > 0){
							for (int j = 0; j < MAX_Y; j++) {
								for (int i = 0; i < MAX_X; i++) {
									if (panelToDrawable [i, j] == checks) {
										//アイテム発動
										if (item_flag) {
											//パネルを消せますか？
											if(obstacle_type[i,j] != 2 && panelToColor[i,j] < 10){
												//アイテム吸収
												if(menu.player_se){
													skill_panel_select01.PlayOneShot(skill_panel_select01.clip);
												}
												switchcount = 424;
												skill_wait_time = 0;
												skill_targetX = i;
												skill_targetY = j;
												message.SetActive(false);
												skill_target_pNum[panel_tap_count] = checks;
												skill_targetX_box[panel_tap_count] = i;
												skill_targetY_box[panel_tap_count] = j;
												//まずアイテム所持数減らします
												menu.player_item --;
												GameObject set_item = ItemShot.transform.Find ("Text").gameObject;
												set_item.GetComponent<Text> ().text = "×" + menu.player_item;
												Dictionary<string, string> forms = new Dictionary<string, string>();
												forms.Add("uuid", start.gameids);
												string skkiLe = "https://game-server.example/setup/egios_returns/item_play.php?t=1";
												if(debug == 0){
													if(UnityEngine.Application.platform == RuntimePlatform.Android){
														if(start.amazon_check == 1){

														}else{
															skkiLe = "https://game-server.example/setup/egios_returns/item_play.php";
														}
													}else{
														skkiLe = "https://game-server.example/setup/egios_returns/item_play.php";
													}
													StartCoroutine (HttpPost (skkiLe, forms));
												}else{
													switchcount = 224;
												}
											}
										} else if(skill_type == 3){
											//skill_type ==3は、決定ボタンが押された
											if(obstacle_type[i,j] != 2){
												skill_ok.SetActive (true);
												wait_time = 0;
												skill_targetX = i;
												skill_targetY = j;
												skill_target_pNum[panel_tap_count] = checks;
												skill_targetX_box[panel_tap_count] = i;
												skill_targetY_box[panel_tap_count] = j;
												skill_hani_set ();
											}
										} else {
											//通常スキル発動モード
											if (obstacle_panel [i, j] != 1) {
												//連続してスキル使用禁止（拡張）
												if (panel_tap_count > 0) {
													//選んだパネルが一緒でない場合
													if (skill_target_pNum [panel_tap_count - 1] != checks) {
														wait_time = 0;
														skill_ok.SetActive (true);
														skill_targetX = i;
														skill_targetY = j;
														skill_target_pNum [panel_tap_count] = checks;
														skill_targetX_box [panel_tap_count] = i;
														skill_targetY_box [panel_tap_count] = j;
														panel_tap_count++;
														skill_hani_set ();
														if(menu.player_se){
															skill_panel_select01.PlayOneShot(skill_panel_select01.clip);
														}
													}
												} else {
													wait_time = 0;
													skill_ok.SetActive (true);
													skill_targetX = i;
													skill_targetY = j;
													skill_target_pNum [panel_tap_count] = checks;
													skill_targetX_box [panel_tap_count] = i;
													skill_targetY_box [panel_tap_count] = j;
													panel_tap_count++;
													skill_hani_set ();
													if(menu.player_se){
														skill_panel_select01.PlayOneShot(skill_panel_select01.clip);
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			tap_time += Time.deltaTime;
		}
		if (Input.GetMouseButtonUp (0)) {
			tap_time = 0;
		}


	}

	void skill_hani_set(){
		//範囲の選択をします
		int set_loopx = skill_targetX_box[0];
		int set_loopy = skill_targetY_box[0];
		int set_num = 1;
		if (0 <= skill_detailed.IndexOf ("@")) {
			string[] sArray_h = skill_detailed.Split ('@');
			set_num = sArray_h.Length;
		}
		string set_detailed = skill_detailed;
		string[] sArray = new string[10];
		string[] tArray = new string[10];
		int set_num_check = 0;
		int set_hani = 0;
		int set_hani_size = 0;
		//ここから、各範囲処理
		int set_hani2 = 0;
		int set_hani_size2 = 0;
		for (int i = 0; i < set_num; i++) {
			if (0 <= set_detailed.IndexOf ("@")) {
				sArray = set_detailed.Split ('@');
				tArray = sArray [i].Split (',');
			}else{
				tArray = set_detailed.Split (',');
			}
			if (set_num_check == 0 && int.Parse(tArray[1]) == 1) {
				set_hani = 1;
				set_num_check ++;
			}
			if (int.Parse(tArray[1]) != 1) {
				if (set_num_check == 1) {
					set_hani_size2 = int.Parse (tArray [2]);
					set_hani2 = int.Parse (tArray [1]);
					set_num_check++;
				}
				if(set_num_check == 0){
					set_hani_size = int.Parse (tArray [2]);
					set_hani = int.Parse (tArray [1]);
					set_num_check++;
				}
			}
		}

		if (set_hani == 1) {
			//全マス
		} else if (set_num_check >= 1 && set_hani != 1) {
			skill_hani1.SetActive (true);
			if (set_hani == 2) {
				//横ひと列
				skill_hani1.GetComponent<RectTransform> ().sizeDelta = new Vector2 (bpW * 9, bpW * set_hani_size);
				skill_hani1.transform.localPosition = new Vector3 (back_set.transform.localPosition.x + setPanelPos [4], back_set.transform.localPosition.y + setPanelPos [set_loopy], -1);
			} else if (set_hani == 3) {
				//縦ひと列
				skill_hani1.GetComponent<RectTransform> ().sizeDelta = new Vector2 (bpW * set_hani_size, bpW * 9);
				skill_hani1.transform.localPosition = new Vector3 (back_set.transform.localPosition.x + setPanelPos [set_loopx], back_set.transform.localPosition.y + setPanelPos [4], -1);
			} else {
				//指定
				skill_hani1.GetComponent<RectTransform> ().sizeDelta = new Vector2 (bpW * set_hani_size, bpW * set_hani_size);
				skill_hani1.transform.localPosition = new Vector3 (back_set.transform.localPosition.x + setPanelPos [set_loopx], back_set.transform.localPosition.y + setPanelPos [set_loopy], -1);
			}
			if (set_num_check >= 2 && set_hani2 != 1) {
				skill_hani2.SetActive (true);
				if (set_hani2 == 2) {
					//横ひと列
					skill_hani2.GetComponent<RectTransform> ().sizeDelta = new Vector2 (bpW * 9, bpW * set_hani_size2);
					skill_hani2.transform.localPosition = new Vector3 (back_set.transform.localPosition.x + setPanelPos [4], back_set.transform.localPosition.y + setPanelPos [set_loopy], -1);
				} else if (set_hani2 == 3) {
					//縦ひと列
					skill_hani2.GetComponent<RectTransform> ().sizeDelta = new Vector2 (bpW * set_hani_size2, bpW * 9);
					skill_hani2.transform.localPosition = new Vector3 (back_set.transform.localPosition.x + setPanelPos [set_loopx], back_set.transform.localPosition.y + setPanelPos [4], -1);
				} else {
					//指定
					skill_hani2.GetComponent<RectTransform> ().sizeDelta = new Vector2 (bpW * set_hani_size2, bpW * set_hani_size2);
					skill_hani2.transform.localPosition = new Vector3 (back_set.transform.localPosition.x + setPanelPos [set_loopx], back_set.transform.localPosition.y + setPanelPos [set_loopy], -1);
				}
			}
		}

		if (tArray [2] == "100") {
			skill_hani1.GetComponent<RectTransform> ().sizeDelta = new Vector2 (bpW, bpW);
			skill_hani1.transform.localPosition = new Vector3 (back_set.transform.localPosition.x + setPanelPos [set_loopx], back_set.transform.localPosition.y + setPanelPos [set_loopy], -1);
		}

	}



	void skill_touchStart(){

		//通常スキル開始パネル
		if (Input.GetMouseButton (0)) {
			Vector3 mousePos = Input.mousePosition;
			if (tap_time == 0) {

				tapPoint = Input.mousePosition;

				Ray ray = sab_Camera.ScreenPointToRay (Input.mousePosition);
				RaycastHit hitInfo = new RaycastHit ();
				if (Physics.Raycast (ray, out hitInfo, distance)) {
					setOb = hitInfo.collider.gameObject;

					string str = hitInfo.collider.gameObject.name;
					if (str.StartsWith ("skill_Yes")) {
						GameObject set_yes = skill_check.transform.Find("skill_Yes").gameObject;
						GameObject set_no = skill_check.transform.Find("skill_No").gameObject;
						//スキル緊急スキップ（取得は可）
						if(skill_skip){
							switchcount = 126;
							skill_target_pNum[panel_tap_count] = checks;
							skill_targetX_box[panel_tap_count] = 4;
							skill_targetY_box[panel_tap_count] = 4;
							alpha.SetActive(false);
							skill_check.SetActive(false);
						}else{
							switchcount = 122;
							//スキル発動効果音
							if(menu.player_se){
								pi_01.PlayOneShot(pi_01.clip);
							}
							skill_target_pNum[panel_tap_count] = checks;
							skill_targetX_box[panel_tap_count] = 4;
							skill_targetY_box[panel_tap_count] = 4;
							skill_hani_set();
							skill_ok.SetActive(true);
							skill_p_tap.SetActive(true);
							alpha.SetActive(false);
							skill_check.SetActive(false);
							GameObject set_text = skill_p_tap.transform.Find("Text").gameObject;
							if (skill_type == 1) {
								set_text.GetComponent<Text> ().text = "パネルを選択してください" ;
								if(start.la_chenge == 1){
									set_text.GetComponent<Text> ().text = "Please select a panel";
								}
								if(start.la_chenge == 2){
									set_text.GetComponent<Text> ().text = "請選擇方塊";
								}
							}
							if (skill_type == 2) {	
								set_text.GetComponent<Text> ().text = "１つ目のパネルを選択してください";
							}
							if (skill_type == 3) {	
								set_text.GetComponent<Text> ().text = "パネルを選択してください" ;
								if(start.la_chenge == 1){
									set_text.GetComponent<Text> ().text = "Please select a panel";
								}
								if(start.la_chenge == 2){
									set_text.GetComponent<Text> ().text = "請選擇方塊";
								}
							}
						}
					}
					if (str.StartsWith ("setskill_ok")) {
					}
					if (str.StartsWith ("skill_No")) {
						if(menu.player_se){
							menu_back08.PlayOneShot(menu_back08.clip);
						}
						switchcount = 2;
						alpha.SetActive (false);
						skill_check.SetActive (false);
						message.SetActive (false);
					}
				}
			}
			tap_time += Time.deltaTime;
		}
		if (Input.GetMouseButtonUp (0)) {
			tap_time = 0;
		}

	}



}
