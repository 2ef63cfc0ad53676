/*
 * Drives part of the main menu: the rank-up prompt, choosing and saving a displayed degree,
 * closing and opening event screens, the shop's slide animations and purchase-result screen, and a
 * talking character's typed dialogue. Nearly every method keys off the shared menu_switchcount
 * state. Animations advance one step per call of shopset or narutomi_speak, counted in moveTime,
 * movetime or speak_time. Degree data arrives as delimited strings: degreeS_data holds entries
 * split by "%&" whose fields are split by "@", and the second "@" field of player_degree_data
 * holds per-degree counts split by "&". Server updates go out as HttpPost coroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

public partial class menu : MonoBehaviour
{
	public void rankup_setup()
	{
		// Runs only from menu state 1 with a pending rank-up; a rankup_count of zero or less does
		// nothing at all.
		if (menu_switchcount == 1 && rankup_flag)
		{
			if (rankup_count > 0)
			{

				rankup_menu_open = true;
				

				// With no lives left and no unlimited flag, the life-recovery panel opens and the
				// server's life timer is queried; otherwise the menu moves to state 2 with switch
				// number 13.
				if (player_life == 0 && !unlimi_flag)
				{

					life_recovery.SetActive(true);
					GameObject button = life_recovery.transform.Find("life_oll_button").gameObject;
					button.SetActive(true);
					{
						// The first endpoint is kept only on Android when amazon_check is 1; every
						// other platform, and Android without that flag, uses the alternate
						// endpoint. set_degree below picks its endpoint the same way.
						String URL = "https://api.example/setup/returns/life_timer.php";
						if (Application.platform == RuntimePlatform.Android)
						{
							if (start.amazon_check == 1)
							{
							}
							else
							{
								URL = "https://api.example/setup/egios_returns/life_timer.php";
							}
						}
						else
						{
							URL = "https://api.example/setup/egios_returns/life_timer.php";
						}

						Dictionary<string, string> post = new Dictionary<string, string>();
						post.Add("uuid", start.gameids);
						// The timestamp is GetUnixTime applied to local DateTime.Now, sent as a
						// decimal string.
						post.Add("time_stamp", GetUnixTime(System.DateTime.Now).ToString());
						StartCoroutine(HttpPost(URL, post));
					}


					menu_switch_num = 55;


				}
				else
				{

					menu_switchcount = 2;
					menu_switch_num = 13;
					if (player_se)
					{
						menu_to_cz01.PlayOneShot(menu_to_cz01.clip);
					}
				}


			}
		}
	}

	//尺取度システム
	public void degree_setcheck(int selects)
	{

		//文字列の切り分け
		string[] delimiter2 = { "%&" };
		string[] degree_data = degreeS_data.Split(delimiter2, System.StringSplitOptions.None);

		//cleardataの切り分け
		string[] degree_split = player_degree_data.Split('@');

		// Index 1 must exist, so player_degree_data needs at least one '@'; the '&' fields are
		// per-degree counts in the same order as degreeS_data entries.
		string[] cleardatas = degree_split[1].Split('&');

		// selects is 1-based: selects 3 reads cleardatas[2] and degree_data[2]. A non-numeric
		// field makes int.Parse throw.
		int serect_count = int.Parse(cleardatas[selects - 1]);

		// A count of zero or less means the degree is locked, so nothing changes and the selection
		// list stays open.
		if (serect_count > 0)
		{
			GameObject back = my_page.transform.Find("backs").gameObject;
			back.SetActive(true);

			degree_set.SetActive(false);


			//イースの尺取り度保存

			{
				String URL = "https://api.example/setup/returns/set_degree.php";
				if (Application.platform == RuntimePlatform.Android)
				{
					if (start.amazon_check == 1)
					{
					}
					else
					{
						URL = "https://api.example/setup/egios_returns/set_degree.php";
					}
				}
				else
				{
					URL = "https://api.example/setup/egios_returns/set_degree.php";
				}

				Dictionary<string, string> post = new Dictionary<string, string>();
				post.Add("uuid", start.gameids);
				post.Add("degree", selects.ToString());
				StartCoroutine(HttpPost(URL, post));
			}

			//尺取り度わけわけ
			string[] delimiter = { "@" };
			// Field 1 is the display text and field 4 the sprite suffix, appended after
			// "syougou_b_0"; a field 4 of "3" loads "syougou_b_03".
			string[] datestext = degree_data[selects - 1].Split(delimiter, System.StringSplitOptions.None);
			//textの変更
			GameObject dtext = my_degrees_bars.transform.Find("Text").gameObject;
			dtext.GetComponent<UnityEngine.UI.Text>().text = datestext[1];
			//画像差す替え
			my_degrees_bars.GetComponent<UnityEngine.UI.Image>().
				sprite = GetSpriteFromAssetBundle(date_get.assetBundleDegrr, "syougou_b_0" + datestext[4] + "", "png");

			my_degrees_bars.SetActive(true);
			degree_alpha.SetActive(false);
			// Returns to menu state 1, the same state degree_setup(2) restores when the list is
			// closed without choosing.
			menu_switchcount = 1;
		}
	}

	public void degree_setup(int selects)
	{
		// selects 1 opens and fills the degree list, selects 2 closes it; any other value does
		// nothing.
		if (selects == 1)
		{
			if (player_se)
			{
				select_01.PlayOneShot(select_01.clip);
			}
			menu_switchcount = 2;
			//セレクト 
			degree_alpha.SetActive(true);

			GameObject back = my_page.transform.Find("backs").gameObject;
			back.SetActive(false);

			//文字列の切り分け
			string[] delimiter2 = { "%&" };
			string[] degree_data = degreeS_data.Split(delimiter2, System.StringSplitOptions.None);

			//cleardataの切り分け
			string[] degree_split = player_degree_data.Split('@');

			string[] cleardatas = degree_split[1].Split('&');


			// degreeS_count is parsed on every pass; degree_data, cleardatas, degree_settext and
			// degree_setbar each need at least that many entries.
			for (int i = 0; i < int.Parse(degreeS_count); i++)
			{
				string[] delimiter = { "@" };
				string[] datestext = degree_data[i].Split(delimiter, System.StringSplitOptions.None);

				//textの変更
				datestext[1] = Regex.Replace(datestext[1], "\\n", string.Empty);
				degree_settext[i].GetComponent<UnityEngine.UI.Text>().text = datestext[1];
				//画像差す替え
				GameObject dbar = degree_setbar[i].transform.Find("bars").gameObject;
				dbar.GetComponent<UnityEngine.UI.Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleDegrr, "syougou_b_0" + datestext[4] + "", "png");

				//クリア判別
				if (cleardatas[i] != "0")
				{
					dbar.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f);
				}
			}

			degree_flags = false;
			degree_set.SetActive(true);
		}

		if (selects == 2)
		{

			if (player_se)
			{
				popup_close01.PlayOneShot(popup_close01.clip);
			}
			menu_switchcount = 1;
			GameObject back = my_page.transform.Find("backs").gameObject;
			back.SetActive(true);
			degree_alpha.SetActive(false);
			degree_set.SetActive(false);
		}
	}


	//イベントシステム

	public void event_back(int checks)
	{

		//ステージセレクト画面の閉じる画面
		if (menu_switchcount == 2 || menu_switchcount == 80)
		{
			// The blocks below are separate ifs rather than else-ifs, so order matters; the states
			// they set (3, 32, 2, 6) match no later block, so one call handles one state.
			if (checks == 1)
			{
				if (player_se)
				{
					popup_close01.PlayOneShot(popup_close01.clip);
				}
				stage_selet_aPalne.SetActive(false);
				stage_setback.SetActive(false);
				oll_aPalne_W.SetActive(false);
				menu_switchcount = 3;
				moveTime = 0;
			}

		}

		//ネコミちゃんのお店

		if (menu_switchcount == 31)
		{
			menu_switchcount = 32;

			if (player_se)
			{
				menu_back09.PlayOneShot(menu_back09.clip);
			}
		}
		//Event確認の画面の閉じる
		if (menu_switchcount == 8)
		{
			if (checks == 1)
			{
				if (player_se)
				{
					popup_close01.PlayOneShot(popup_close01.clip);
				}
				// event_ends 0 closes everything back to state 3; otherwise the stage backdrop
				// stays visible and the menu returns to state 2.
				if (event_ends == 0)
				{
					stage_selet_aPalne.SetActive(false);
					stage_setback.SetActive(false);
					event_aplane.SetActive(false);

					menu_switchcount = 3;
					moveTime = 0;
				}
				else
				{
					stage_setback.SetActive(true);
					event_aplane.SetActive(false);
					oll_aPalne_W.SetActive(false);
					event_end_ranking.SetActive(false);

					menu_switchcount = 2;
					moveTime = 0;
				}

			}

		}

		//MENUに戻る
		if (menu_switchcount == 5)
		{
			// Any positive checks value closes here, unlike the other blocks that need exactly 1.
			if (checks >= 1)
			{
				if (player_se)
				{
					menu_back09.PlayOneShot(menu_back09.clip);
				}
				oll_aPalne_W.SetActive(false);
				event_aplane.SetActive(false);

				menu_switchcount = 6;
				moveTime = 0;
			}
		}

	}

	//どうやってやるの

	public void event_howtoplay()
	{
		// event_outflag 2 blocks this screen, and it opens only from state 2 when event_ends is 1.
		if (event_outflag != 2)
		{
			if (menu_switchcount == 2)
			{
				if (event_ends == 1)
				{
					if (player_se)
					{
						select_01.PlayOneShot(select_01.clip);
					}
					event_aplane.SetActive(true);


					menu_switchcount = 4;
					moveTime = 0;

				}
			}

		}
	}
	//ランキングSET

	public void event_rankingset()
	{
		if (event_outflag != 2)
		{
			// Clears the swipe and scroll counters so the ranking list starts from rest.
			swipe_move = false;

			//時間
			tap_time = 0;

			//スクロール移動残り
			base_scroll_move = 0;

			//移動量
			end_now_move = 0;
			in_now_move = 0;

			// back_event_types 3 shows the total-score header; every other value shows the
			// total-item header.
			if (back_event_types == 3)
			{
				event_end_rankset.GetComponent<UnityEngine.UI.Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu, "total_score_r_01", "png");
			}
			else
			{
				event_end_rankset.GetComponent<UnityEngine.UI.Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu, "total_item_r_01", "png");
			}
			if (menu_switchcount == 8)
			{
				menu_switchcount = 30;
				moveTime = 0;
				event_aplane.SetActive(false);
				if (player_se)
				{
					select_01.PlayOneShot(select_01.clip);
				}
			}
			else if (menu_switchcount == 2 && event_start_check)
			{
				if (player_se)
				{
					select_01.PlayOneShot(select_01.clip);
				}
				stage_setback.SetActive(true);
				event_aplane.SetActive(true);
				if (event_ends == 1)
				{

					setup_ranking();
					// setup_ranking may move the menu to state 22, and that state is kept instead
					// of being overwritten with 8.
					if (menu_switchcount != 22)
					{
						menu_switchcount = 8;
					}
				}
				else
				{
					menu_switchcount = 30;
					moveTime = 0;
				}

			}
		}
	}

	
	//ネコミちゃんの台詞システム

	private void narutomi_speak()
	{
		// speak_select is a small state machine: 4 slides the window up, 5 grows the bubble, 1
		// loads a line, 2 types it, 3 holds it and picks the next.
		switch (speak_select)
		{
			//台詞をcsvで読み込みさせる
			case 1:
				// speak_type selects which line is loaded; state 2 then reads narutomi_text.
				load_csv_narutomi(speak_type);
				speak_select = 2;
				break;

			//文字を打ち込む
			case 2:

				// With empty text, state 2 neither types nor advances, so speech stays here until
				// the text changes.
				if (narutomi_text != string.Empty)
				{
					// One character is appended on every even tick: a 3-character line appends at
					// ticks 0, 2 and 4, and at tick 6 3 > 3 fails, so it switches to state 3.
					if (narutomi_text.Length > speak_time / 2)
					{
						if (speak_time % 2 == 0)
						{

							serihu_text.text += narutomi_text[speak_time / 2];
						}
					}
					else
					{
						speak_select = 3;
						speak_time = 0;
					}

					speak_time++;
				}

				break;

			//文字を消す
			case 3:
				speak_time++;
				// The finished line stays up until speak_time passes 182, then clears.
				if (speak_time > 182)
				{
					serihu_text.text = string.Empty;
					speak_select = 1;
					// Integer Random.Range excludes its upper bound, so the next line type is 2, 3
					// or 4.
					speak_type = UnityEngine.Random.Range(2, 5);
					speak_time = 0;
				}
				break;

			//台詞ウインドウが上がる時間
			case 4:
				if (movetime == 3 && player_se)
				{
					chara_move01.PlayOneShot(chara_move01.clip);
				}
				movetime++;


				//台詞ウィンドウの px　倍率拡大
				float serifu_height = w / 1080f * 619f * 0.8f;
				float serifu_width = w;

				//最終座標
				float serifu_end_zahyo = -(h / 2f - serifu_height / 2f);

				//アスペクト高さ基準の場合
				if (h < w / 1080f * 1722f)
				{
					float serifu_aspect = h * 0.9f;
					serifu_width = (h * 0.9f) / 1722f * 1080f;
					serifu_height = serifu_width / 1080f * 619f;
					serifu_end_zahyo = -(h / 2f - serifu_height / 2f + ((serifu_aspect / 2f) * 0.075f));
				}

				if (narutomi_obj.transform.localPosition.y < serifu_end_zahyo)
				{

					// Rises a tenth of the window height per tick, so it can overshoot the end
					// value; the else branch then snaps it exactly into place.
					narutomi_obj.transform.localPosition += new Vector3(0f, serifu_height / 10f, 0f);
				}
				else
				{
					// The final x puts the window at 0.556 of its half-width right of center.
					narutomi_obj.transform.localPosition = new Vector3(serifu_width / 2f * 0.556f, serifu_end_zahyo, 0f);

					speak_select = 5;
					movetime = 0;
				}
				break;

			//ネコミちゃんの台詞出現
			case 5:
				// Grows the bubble's y scale by 0.1 per tick, about ten ticks from zero, then
				// snaps to 1 to remove float drift.
				if (serihu.transform.localScale.y < 1)
				{
					serihu.transform.localScale += new Vector3(0f, 0.1f, 0f);
				}
				else
				{
					serihu.transform.localScale = new Vector3(1f, 1f, 1f);
					speak_select = 1;
				}

				break;
		}
	}

	//ネコミちゃんをタッチしたとき
	public void narutomi_touch(){

		if (menu_switchcount == 31) {
			// Setting 183 makes the next state-3 tick reach 184 > 182, so touching skips the
			// current line at once.
			speak_select=3;
			speak_time=183;
		}
			
	
	}
	private void shopset()
	{
		//ネコミちゃん会話
		if (menu_switchcount == 31)
		{
			narutomi_speak();
		}

		//お店　SHOP
		switch (menu_switchcount)
		{

			case 29:
				if (moveTime == 0)
				{
					not_touch.SetActive(true);

					if (player_se)
					{
						window_close.PlayOneShot(window_close.clip);
					}

				}

				// Twenty steps of h/20 move the shop a full screen height down; ticks 20 and 21
				// idle, and tick 22 restores the banner and returns to menu state 1.
				if (moveTime < 20)
				{
					// Over 20 ticks these offsets change by 2.3832 and 1.5168, the same totals
					// states 300 and 30 apply in the other direction.
					setenmpt_ragian[0] += 0.11916f;
					setenmpt_ragian[2] += 0.11916f;
					setenmpt_ragian[1] += 0.07584001f;

					shop_select.transform.localPosition += new Vector3(0f, -(h / 20), 0f);
					shop_back.SetActive(false);

				}
				else if (moveTime == 22)
				{
					baner.SetActive(true);
					event_set.SetActive(true);
					shop_select.SetActive(false);
					moveflag = false;

					menu_switch_num = 4;
					menu_switchcount = 1;
					moveTime = 0;
				}

				moveTime++;
				break;
			case 33:
				// The branches are tried in order: any gear refund first, then item packs numbered
				// 10 or above, then a zero-gear purchase with no pack, reported as interrupted.
				if (moveTime == 0 && shop_return_gia > 0)
				{

					menu_switchcount = 33;
					GameObject shopps = shop_select.transform.Find("shop_end").gameObject;
					shopps.SetActive(true);
					//入金量の表示
					UnityEngine.UI.Text shoptx = shopps.transform.Find("complete")
						.gameObject.GetComponent<UnityEngine.UI.Text>();
					shoptx.text = "購入が完了しました";
					if (start.la_chenge == 1)
					{
						shoptx.text = "Purchase is complete";
					}
					else if (start.la_chenge == 2)
					{
						shoptx.text = "購入完畢";
					}

					UnityEngine.UI.Text shoptx2 = shopps.transform.Find("elaborated")
						.gameObject.GetComponent<UnityEngine.UI.Text>();
					// The before and after text is built before player_coin is updated, so it
					// shows the old and new totals.
					shoptx2.text = "ギア：" + player_coin + "　→　" + (player_coin + shop_return_gia) + "";
					if (start.la_chenge == 1)
					{
						shoptx2.text = "gear：" + player_coin + "　→　" + (player_coin + shop_return_gia) + "";
					}

					if (start.la_chenge == 2)
					{
						shoptx2.text = "齒輪：" + player_coin + "　→　" + (player_coin + shop_return_gia) + "";
					}


					//金銭保存
					player_coin += shop_return_gia;

					GameObject backItem = shopps.transform.Find("backI").gameObject;
					backItem.SetActive(true);
					// Zeroing the refund stops the gears from being credited twice.
					shop_return_gia = 0;

					// Restarts the dialogue at line type 5 with an empty bubble.
					speak_type = 5;
					speak_select = 1;
					speak_time = 0;
					serihu_text.text = string.Empty;
					//アイテム設定がされていた場合



					if (get_shopnum == 4)
					{
						player_item += 1;
						if (start.la_chenge == 1)
						{
							shoptx2.text += "\nChronicle breaker：+1";
						}
						else if (start.la_chenge == 2)
						{
							shoptx2.text += "\n編年史破壞者：+1";
						}
						else
						{
							shoptx2.text += "\nクロニクルブレイカー：+1";
						}
					}

					if (get_shopnum == 5)
					{
						player_item += 1;
						player_gatya++;
						if (start.la_chenge == 1)
						{
							shoptx2.text += "\nChronicle breaker：+1\nScout ticket：+1";
						}
						else if (start.la_chenge == 2)
						{
							shoptx2.text += "\n編年史破壞者：+1\n招募券:+1";
						}
						else
						{
							shoptx2.text += "\nクロニクルブレイカー：+1\nスカウトチケット：+1";
						}
					}

					if (get_shopnum == 6)
					{
						player_item += 3;
						player_gatya++;
						if (start.la_chenge == 1)
						{
							shoptx2.text += "\nChronicle breaker：+3\nScout ticket：+1";
						}
						else if (start.la_chenge == 2)
						{
							shoptx2.text += "\n編年史破壞者：+3\n招募券:+1";
						}
						else
						{
							shoptx2.text += "\nクロニクルブレイカー：+3\nスカウトチケット：+1";
						}
					}

					setCoin_check();
					// moveTime becomes 1, so no branch runs again until it is reset to 0.
					moveTime++;
				}
				else if (moveTime == 0 && get_shopnum >= 10)
				{

					menu_switchcount = 33;
					GameObject shopps = shop_select.transform.Find("shop_end").gameObject;
					shopps.SetActive(true);
					//入金量の表示
					UnityEngine.UI.Text shoptx = shopps.transform.Find("complete")
						.gameObject.GetComponent<UnityEngine.UI.Text>();
					shoptx.text = "購入が完了しました";
					if (start.la_chenge == 1)
					{
						shoptx.text = "Purchase is complete";
					}
					else if (start.la_chenge == 2)
					{
						shoptx.text = "購入完畢";
					}

					UnityEngine.UI.Text shoptx2 = shopps.transform.Find("elaborated")
						.gameObject.GetComponent<UnityEngine.UI.Text>();


					// Packs add the same count to player_itemList slots 1 through 5; slot 0 is not
					// touched.
					if (get_shopnum == 10)
					{

						player_itemList[5] += 1;
						player_itemList[1] += 1;
						player_itemList[2] += 1;
						player_itemList[3] += 1;
						player_itemList[4] += 1;
						if (start.la_chenge == 1)
						{
							shoptx2.text = "ALL items" + " ×1" + "set";
						}
						else if (start.la_chenge == 2)
						{
							shoptx2.text = "全部的道具" + "1" + "組";
						}
						else
						{
							shoptx2.text = "全アイテム" + " １セット";
						}
					}

					if (get_shopnum == 11)
					{
						player_itemList[5] += 2;
						player_itemList[1] += 2;
						player_itemList[2] += 2;
						player_itemList[3] += 2;
						player_itemList[4] += 2;
						if (start.la_chenge == 1)
						{
							shoptx2.text = "ALL items" + " ×2" + "set";
						}
						else if (start.la_chenge == 2)
						{
							shoptx2.text = "全部的道具" + "2" + "組";
						}
						else
						{
							shoptx2.text = "全アイテム" + " ２セット";
						}
					}

					if (get_shopnum == 12)
					{
						player_itemList[5] += 5;
						player_itemList[1] += 5;
						player_itemList[2] += 5;
						player_itemList[3] += 5;
						player_itemList[4] += 5;
						if (start.la_chenge == 1)
						{
							shoptx2.text = "ALL items" + " ×5" + "set";
						}
						else if (start.la_chenge == 2)
						{
							shoptx2.text = "全部的道具" + "5" + "組";
						}
						else
						{
							shoptx2.text = "全アイテム" + " ５セット";
						}
					}

					if (get_shopnum == 13)
					{
						player_item += 10;
						player_itemList[5] += 10;
						player_itemList[1] += 10;
						player_itemList[2] += 10;
						player_itemList[3] += 10;
						player_itemList[4] += 10;
						if (start.la_chenge == 1)
						{
							shoptx2.text = "ALL items" + " ×10" + "set";
							shoptx2.text += "\nChronicle breaker：+10";
						}
						else if (start.la_chenge == 2)
						{
							shoptx2.text = "全部的道具" + "10" + "組";
							shoptx2.text += "\n編年史破壞者：+10";
						}
						else
						{
							shoptx2.text = "全アイテム" + " １０セット";
							shoptx2.text += "\nクロニクルブレイカー：+10";
						}
					}

					if (get_shopnum == 14)
					{
						player_item += 20;
						player_gatya += 2;
						player_itemList[5] += 20;
						player_itemList[1] += 20;
						player_itemList[2] += 20;
						player_itemList[3] += 20;
						player_itemList[4] += 20;
						if (start.la_chenge == 1)
						{
							shoptx2.text = "ALL items" + " ×20" + "set";
							shoptx2.text += "\nChronicle breaker：+20";
							shoptx2.text += "\nScout ticket：+2";
						}
						else if (start.la_chenge == 2)
						{
							shoptx2.text = "全部的道具" + "20" + "組";
							shoptx2.text += "\n編年史破壞者：+20\n招募券:+2";
						}
						else
						{
							shoptx2.text = "全アイテム" + " ２０セット";
							shoptx2.text += "\nクロニクルブレイカー：+20";
							shoptx2.text += "\nスカウトチケット：+2";
						}
					}


					//金銭保存
					player_coin += shop_return_gia;

					GameObject backItem2 = shopps.transform.Find("backI").gameObject;
					backItem2.SetActive(true);
					shop_return_gia = 0;


					speak_type = 5;
					speak_select = 1;
					speak_time = 0;
					serihu_text.text = string.Empty;

					moveTime++;
				}

				else if (moveTime == 0 && shop_return_gia == 0)
				{
					menu_switchcount = 33;
					GameObject shopps = shop_select.transform.Find("shop_end").gameObject;
					shopps.SetActive(true);
					//入金量の表示
					UnityEngine.UI.Text shoptx = shopps.transform.Find("complete")
						.gameObject.GetComponent<UnityEngine.UI.Text>();
					shoptx.text = "課金処理を中断しました";
					if (start.la_chenge == 1)
					{
						shoptx.text = "Charging process was interrupted";
					}
					else if (start.la_chenge == 2)
					{
						shoptx.text = "購入手續已被中斷";
					}

					UnityEngine.UI.Text shoptx2 = shopps.transform.Find("elaborated")
						.gameObject.GetComponent<UnityEngine.UI.Text>();
					shoptx2.text = string.Empty;


					// Jumps dialogue to the hold-and-clear state, keeping the current speak_time.
					speak_select = 3;


					GameObject backItem2 = shopps.transform.Find("backI").gameObject;
					backItem2.SetActive(true);


					moveTime++;
				}

				break;
			case 34:
				break;
			case 36:
				break;

			//シュップ入場1
			case 300:
				//移動時間

				if (moveTime == 0)
				{

					not_touch.SetActive(true);

					speak_select = 4;
					speak_type = 1;
					speak_time = 0;
					serihu_text.text = string.Empty;


					moveflag = true;

					//表示
					shop_select.SetActive(true);

					//初期位置

					shop_select.transform.localPosition = new Vector3(0f, -(h * 1f), 0f);




					//屁子が長すぎるから冗長気味に

					GameObject opview01 = shop_select.transform.Find("Scroll View").gameObject;
					GameObject opview02 = opview01.transform.Find("Viewport").gameObject;
					GameObject opview03 = opview02.transform.Find("Content").gameObject;

				}

				// Twenty steps move the shop from -h up to 0 while the scout object slides up and
				// is hidden once past h.
				if (moveTime < 20)
				{
					setenmpt_ragian[1] += 0.11916f;
					setenmpt_ragian[2] += 0.11916f;
					setenmpt_ragian[0] += 0.07584001f;

					//キャラを囲んでるメッセージ群の上に持ってくる　
					if (scout_obj.transform.localPosition.y > h)
					{
						scout_obj.SetActive(false);//移動させるんじゃなくて消しちゃおう
					}
					else
					{
						scout_obj.transform.localPosition += new Vector3(0f, h / 20, 0f);
					}


					shop_select.transform.localPosition -= new Vector3(0f, -(h / 20), 0f);
				}

				else if (moveTime == 22)
				{
					// Tick 22 hands over to state 31, unblocks touch and shows the shop's back
					// button.
					menu_switchcount = 31;
					not_touch.SetActive(false);

					scout_obj.SetActive(false);
					shop_back.SetActive(true);
				}

				moveTime++;

				break;

			//シュップ表示
			case 31:

				// While the shop is shown, touches are handled here and dialogue runs at the top
				// of shopset.
				touch_shop_Event();

				break;

			//シュップ退場2
			case 30:


				//移動時間

				if (moveTime == 0)
				{

					not_touch.SetActive(true);

					speak_select = 4;
					speak_type = 1;
					speak_time = 0;
					serihu_text.text = string.Empty;


					moveflag = true;

					//表示
					shop_select.SetActive(true);

					//初期位置

					shop_select.transform.localPosition = new Vector3(0f, -(h * 1f), 0f);




					//屁子が長すぎるから冗長気味に

					GameObject opview01 = shop_select.transform.Find("Scroll View").gameObject;
					GameObject opview02 = opview01.transform.Find("Viewport").gameObject;
					GameObject opview03 = opview02.transform.Find("Content").gameObject;

				}

				if (moveTime < 20)
				{
					// Moves the offsets back by the same totals state 300 adds, while sliding the
					// shop in exactly as state 300 does.
					setenmpt_ragian[0] -= 0.11916f;
					setenmpt_ragian[2] -= 0.11916f;
					setenmpt_ragian[1] -= 0.07584001f;

					shop_select.transform.localPosition -= new Vector3(0f, -(h / 20), 0f);
				}

				else if (moveTime == 22)
				{
					// This path also ends in shop state 31, not the top menu.
					menu_switchcount = 31;
					not_touch.SetActive(false);

					shop_back.SetActive(true);
				}

				moveTime++;

				break;


		}
	}



	private void addLocalPush(int settimes)
	{
	}

	private void addLocalPushiOS(int get_times)
	{
	}

	void OnApplicationPause(bool pauseStatus)
	{
	}
}
