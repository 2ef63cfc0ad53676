/*
 * Traces arrow-panel routes across the board grid, spreads an erosion gimmick to neighbouring
 * cells, answers the YES/NO buttons of the game-over continue dialog, and lays out the digit
 * images of a coin counter. Enemy routes are built in two steps: panel_movement_search walks
 * upstream from a start cell, then panel_movement_save records downstream from the cell it
 * reached. Each route is written as an '@'-joined string into movepos_root, and its slot index is
 * stamped into movepos_box. Ally routes come from panel_movement_check, which fills move_setroad
 * and uses move_setroad_checks to avoid revisiting cells. The continue dialog is a state machine
 * on gameover_setnum and gameover_settime, and it acts only while continue_flag is true.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class puzzle_main : MonoBehaviour
{

	/**
	 * パネル移動(敵)
	 *
	 * @param x 起動パネルのx座標
	 * @param y 起動パネルのy座標
	 */

	void panel_movement_search(int x , int y)
	{
		// The cursor starts on the start cell and moves one cell per pass against the arrows, so
		// it settles on the furthest upstream cell of the chain.
		int _xcheck 	= x;
		int _ycheck 	= y;
		int _countWhile = 0;

		//移動確認用while
		bool _whileFlag = true;
		// The flag is never false at the end of a pass: the link branch clears it but leaves
		// _moveCheck true, so the check below sets it back. The loop therefore ends only through
		// the counter after 101 passes, and passes that find no step leave the cursor where it is.
		while(_whileFlag)		//trueである限り回す
		{
			bool _moveCheck	= true;

			//起動パネルの移動コード
			if(movepos_box[_xcheck , _ycheck] == 0 && obstacle_panel[_xcheck , _ycheck] != 1)
			{
				//リンク
				if( back_move_panel_link[_xcheck , _ycheck] != "" )
				{
					// Link text is read as "x,y". The cursor jumps to that cell, and the route
					// from the start cell is saved into the current slot right away.
					string[] _links_str = back_move_panel_link[_xcheck , _ycheck].Split(","[0]);								//リンク先座標取得
					_xcheck = int.Parse( _links_str[0]);
					_ycheck = int.Parse( _links_str[1]);

					panel_movement_save(x , y);
					_whileFlag = false;
				}
				else
				{
					//　右にある左向き矢印を探す
					if(_xcheck - 1 >= MAIN_MOVE_MIN_X && _moveCheck == true && move_panel[_xcheck -1 , _ycheck] == 2 && movepos_box[_xcheck -1 , _ycheck] == 0)
					{
						// A cell on the left holding 2 points right, into this cell, so it is
						// upstream. Clearing _moveCheck makes the later checks skip, so each pass
						// takes at most one step, tried in the order x-1, x+1, y+1, y-1.
						_moveCheck 		= false;
						_xcheck		   -= 1;
					}

					//　左にある右向き矢印を探す
					if(_xcheck + 1 <= MAIN_MOVE_MAX_X && _moveCheck == true && move_panel[_xcheck +1 , _ycheck] == 1 && movepos_box[_xcheck +1 , _ycheck] == 0)
					{
						_moveCheck 		= false;
						_xcheck		   += 1;
					}

					//　上にある下向き矢印を探す
					if(_ycheck + 1 <= MAIN_MOVE_MAX_Y && _moveCheck == true && move_panel[_xcheck , _ycheck +1] == 4 && movepos_box[_xcheck , _ycheck +1] == 0)
					{
						_moveCheck 		= false;
						_ycheck		   += 1;
					}

					//　下にある上向き矢印を探す
					if(_ycheck - 1 >= MAIN_MOVE_MIN_Y && _moveCheck == true && move_panel[_xcheck , _ycheck -1] == 3 && movepos_box[_xcheck , _ycheck -1] == 0)
					{
						_moveCheck 		= false;
						_ycheck		   -= 1;
					}
				}
			}

			if(_moveCheck == true)
			{
				_whileFlag = true;
			}

			_countWhile++;

			// The cap also bounds the walk when arrows form a loop, because this walk marks none
			// of the cells it visits.
			if(_countWhile > 100)
			{
				break;
			}
		}

		//ルートセーブ機能
		panel_movement_save(_xcheck , _ycheck);

		//移動距離セーブ
		string[] _count_str   = movepos_root[max_movepostion].Split("@"[0]);                     //@区切りで配列に格納

		// Each saved cell adds one '@'-separated entry, so the split length is the route's cell
		// count. For example, "3,3@2,3" gives 2, and mpb_max keeps the longest count seen.
		if(mpb_max < _count_str.Length)
		{
			mpb_max = _count_str.Length;
		}
		// Advancing the slot makes the next search write a new route and stamp its cells with a
		// different index.
		max_movepostion++;
	}


	/**
	 * パネル移動セーブ関数	起動パネルが重複していなかったら起動パネルのルート保存を行います。
	 * また、保存した起動パネルの進行上にある起動パネルをリセットし、保存した起動パネルをリンク先の
	 * 逆方向へ誘導する機能を設けます。
	 *
	 * @param x 起動パネルのx座標
	 * @param y 起動パネルのy座標
	 */
	void panel_movement_save(int x, int y)
	{
		// Cells flagged in add_pset_box end the route without being recorded. The exception is the
		// cell at box_xNum, box_yNum, which is saved and followed like a normal cell.
		bool _add_saveCheck = false;

		//起動盤面と重複していないか
		if(add_pset_box[x , y] ==1)
		{
			_add_saveCheck = true;

			if(box_xNum == x && box_yNum == y)
			{
				_add_saveCheck = false;
			}
		}

		//起動盤面でなかった場合保存する
		if(_add_saveCheck == false)
		{
			//進行ルートのセーブと移動ID軸
			if(movepos_root[max_movepostion] != "")
			{
				// New cells are prepended, so the string reads from the last cell reached back to
				// the first. Saving (2,3) and then (3,3) leaves "3,3@2,3".
				movepos_root[max_movepostion]	= x + "," + y + "@" + movepos_root[max_movepostion];
			}
			else
			{
				movepos_root[max_movepostion]	= x + "," + y;
			}

			// When the slot index is nonzero, the stamp makes the checks below and the upstream
			// walk treat this cell as taken.
			movepos_box[x , y] 				= max_movepostion;
		}

		//保存したルートのリセット部分
		if(stage_item_shoot[x , y] == 1 || _add_saveCheck == true)	//アイテム射出口には進行しない
		{
			//何かやる必要がなので何も記述しない
		}

		//リンク先もあわせて保存
		else if( move_panel_link[x , y] != "" )
		{
			// A linked cell continues the route at its link target instead of following its own
			// arrow.
			string[] _links_str = move_panel_link[x , y].Split(","[0]);								//リンク先座標取得
			x = int.Parse( _links_str[0] );
			y = int.Parse( _links_str[1] );
			panel_movement_save(x, y);
		}
		//盤面保存系
		else
		{
			//進行していっても何もない場合はリセットしない
			//左を保存する
			if(move_panel[x , y] == 1 && x - 1 >= MAIN_MOVE_MIN_X && movepos_box[x - 1 , y] == 0)
			{
				// Arrow values map to 1 for x-1, 2 for x+1, 3 for y+1 and 4 for y-1. Recursion
				// stops at the board edge or at a stamped cell, and a cell holds one value, so at
				// most one branch runs.
				panel_movement_save(x - 1, y);								//移動範囲外処理
			}

			//右を保存する
			if(move_panel[x , y]  == 2 && x + 1 <= MAIN_MOVE_MAX_X && movepos_box[x + 1 , y] == 0)
			{
				panel_movement_save(x + 1, y);								//移動範囲外処理
			}

			//上を保存する
			if(move_panel[x , y] == 3 && y + 1 <= MAIN_MOVE_MAX_Y && movepos_box[x , y + 1] == 0)
			{
				panel_movement_save(x , y + 1);								//移動範囲外処理
			}

			//下を保存する
			if(move_panel[x , y] == 4 && y - 1 >= MAIN_MOVE_MIN_Y && movepos_box[x , y - 1] == 0)
			{
				panel_movement_save(x , y - 1);								//移動範囲外処理
			}
		}
	}


	/**
	 * パネル移動(味方)
	 *
	 * @param x 起動パネルのx座標
	 * @param y 起動パネルのy座標
	 */
	void panel_movement_check(int x , int y)
	{
		//左をチェック
		if(move_panel[x , y] == 1 && x - 1 >= MAIN_MOVE_MIN_X && move_setroad_checks[x - 1 , y] == false)
		{
			// The target is marked before recursing, so a looping chain stops instead of recursing
			// forever. The entry recorded is the cell being left, not the one entered.
			move_setroad_checks[x - 1 , y] = true;
			move_setroad[moveMax] = x + "," + y;
			// With right arrows at (2,3) and (3,3) and an empty (4,3), a call at (2,3) records
			// "2,3" and then "3,3" and raises moveMax by 2.
			moveMax++;

			//進行先がなければ左を探さない
			if(move_panel[x - 1 , y] != 2)
			{
				//左をチェック
				panel_movement_check(x - 1 , y);
			}
		}

		//右をチェック
		if(move_panel[x , y]  == 2 && x + 1 <= MAIN_MOVE_MAX_X && move_setroad_checks[x + 1 , y] == false)
		{
			// A target whose arrow points straight back at this cell is marked and recorded but
			// not entered.
			move_setroad_checks[x + 1 , y] = true;
			move_setroad[moveMax] = x + "," + y;
			moveMax++;

			//進行先がなければ左を探さない
			if(move_panel[x + 1 , y] != 1)
			{
				//右をチェック
				panel_movement_check(x + 1 , y);
			}
		}

		//上をチェック
		if(move_panel[x , y] == 3 && y + 1 <= MAIN_MOVE_MAX_Y && move_setroad_checks[x , y + 1] == false)
		{
			move_setroad_checks[x , y + 1] = true;
			move_setroad[moveMax] = x + "," + y;
			moveMax++;

			//進行先がなければ左を探さない
			if(move_panel[x , y + 1] != 4)
			{
				//上をチェック
				panel_movement_check(x , y + 1);
			}
		}

		//下をチェック
		if(move_panel[x , y] == 4 &&  y - 1 >= MAIN_MOVE_MIN_Y && move_setroad_checks[x , y - 1] == false)
		{
			move_setroad_checks[x , y - 1] = true;
			move_setroad[moveMax] = x + "," + y;
			moveMax++;

			//進行先がなければ左を探さない
			if(move_panel[x , y - 1] != 3)
			{
				//下をチェック
				panel_movement_check(x , y - 1);
			}
		}
	}


	/**
	 * 侵食ギミック呼び出し関数
	 *
	 * @param x 起動パネルのx座標
	 * @param y 起動パネルのy座標
	 */
	void erosio_layout(int x , int y)
	{
		int _x = x;
		int _y = y;
		//左
		if(x > 0)
		{
			// Neighbours are tried in the order x-1, x+1, y-1, y+1. Low edges are tested against 0
			// and high edges against the MAX constants, so a corner cell gets two calls.
			_x = x - 1;
			_y = y;
			erosio_setup( _x, _y);
		}
		//右
		if(x < MAIN_MOVE_MAX_X)
		{
			_x = x + 1;
			_y = y;
			erosio_setup( _x , _y);
		}
		//上
		if(y > 0)
		{
			_x = x;
			_y = y - 1;
			erosio_setup( _x, _y);
		}
		//下
		if(y < MAIN_MOVE_MAX_Y)
		{
			_x = x;
			_y = y + 1;
			erosio_setup( _x, _y);
		}
	}


	/**
	 * 侵食ギミック
	 *
	 * @param x 起動パネルのx座標
	 * @param y 起動パネルのy座標
	 */
	void erosio_setup(int x, int y)
	{
		// Only a cell with no obstacle, no erosion mark yet and a colour value of 10 or less is
		// converted.
		if(obstacle_panel[x , y] == 0 && obstacle_erosion_c[x , y] == 0 && panelToColor[x , y] <= 10)		//０のぱねるに
		{
			if(panelToDrawable[x , y] == 0)
			{
				// A cell with no drawable borrows the most recently deleted panel, which needs
				// back_delcount to be at least 1.
				erosio_target_panel[erosio_count]  = back_delpanel[back_delcount - 1] ;			//表示変化用の移動パネル識別子の取得を行う（現在は変換に消したパネルを使用）
			}
			else
			{
				erosio_target_panel[erosio_count]  = panelToDrawable[x , y] ;			//表示変化用の移動パネル識別子の取得を行う
			}

			// The mark makes later calls skip this cell, as long as the stored identifier is not
			// 0.
			obstacle_erosion_c[ x , y ]  = erosio_target_panel[erosio_count];//変えた対象のパネル番号の識別子を取得する

			wait_time = 0;
			switchcount = 111;

			// erosio_count points at the next free slot, so each converted cell gets its own entry
			// in erosio_target_panel.
			erosio_count++;
		}
	}


	/**
	 *コンティニュー使用の選択肢関数
	 * @param selects 選択選択肢の指定番号（1 YES , 2 NO）
	 */
	public void continue_select(int selects)										//コンテ抜い
	{
		// Presses are ignored while continue_flag is false or the shop panel is open. Many
		// branches clear continue_flag, so one press acts once.
		if(continue_flag == true && shop_select.activeSelf == false)
		{
			if(selects == 1)
			{
				// In state 13, YES jumps a timer below 30 straight to 40 and leaves a higher one
				// alone.
				if(gameover_setnum == 13)										//一定時間（３秒）が経過していたらゲームリトライ選択肢
				{
					if(gameover_settime < 30)
					{
						gameover_settime = 40;
					}
				}
				else if(gameover_setnum == 15)										//Playerの生存保証付いてくるかどうかのアレ
				{
					// State 15, and state 8 with lives left, both move to state 12, save the
					// character record and start the door animation.
					gameover_setnum = 12;

					//キャラクターデータベースの更新
					string _saveData_q = "";
					for(int _i = 0; _i < menu.chara_data_count; _i++)
					{
						// Records are comma-separated with at least seven fields. The player's
						// record is rebuilt with field 2 replaced and a trailing comma added, so
						// "5,a,b,c,d,e,f" with chara_requirement R becomes "5,a,R,c,d,e,f,".
						string[] _data_q = menu.chara_database_status[_i].Split(',');

						if(menu.chara_database_status[_i] != "")
						{
							//キャラが存在しているか
							int _check_id = int.Parse(_data_q[0]);
							if(_check_id == menu.player_chara_id)
							{
								_saveData_q = _data_q[0] + "," + _data_q[1] + "," + chara_requirement + "," + _data_q[3] + "," + _data_q[4]+ "," +_data_q[5]+ "," +_data_q[6]+ ",";
								menu.chara_database_status[_i] = _saveData_q;
							}
						}
					}

					//	DataSave_chara
					string url = "";
					// The flag is raised before any request starts. With debug nonzero, no request
					// is made and the flag is lowered straight away.
					chara_save_flag = true;
					var form = new Dictionary<string, string>();
					form.Add("uuid", start.gameids);
					// If no record matches the player's id, charaD is sent empty.
					form.Add("charaD", _saveData_q);
					url = "https://game-server.example/setup/egios_returns/chara_datas_save.php";

					//デバックフラグによってurlが違う
					if(debug == 0)
					{
						//Android Amazon用
						if(Application.platform == RuntimePlatform.Android)
						{
							//amazon
							if(start.amazon_check == 1)
							{
							}
							//android
							else
							{
								url = "https://game-server.example/setup/egios_returns/chara_datas_save.php";
							}
						}
						else
						{
							url = "https://game-server.example/setup/egios_returns/chara_datas_save.php";
						}

						// Every platform branch leaves the same endpoint, so only debug decides
						// whether the request goes out.
						StartCoroutine(HttpPost(url, form));
					}
					else
					{
						chara_save_flag = false;
					}

					door_animation.door_anima = true;
					door_animation.Aselectnum = 2;
					continue_flag= false;
				}
				else if(gameover_setnum == 8)												//続けるー
				{
					if(life_point_num > 0)
					{
						gameover_setnum = 12;

						//キャラクターデータベースの更新
						string _saveData_q = "";
						for(int _i = 0; _i < menu.chara_data_count; _i++)
						{
							string[] _data_q = menu.chara_database_status[_i].Split(',');

							if(menu.chara_database_status[_i] != "")
							{
								//キャラが存在しているか
								int _check_id = int.Parse(_data_q[0]);
								if(_check_id == menu.player_chara_id)
								{
									_saveData_q = _data_q[0] + "," + _data_q[1] + "," + chara_requirement + "," + _data_q[3] + "," + _data_q[4]+ "," +_data_q[5]+ "," +_data_q[6]+ ",";
									menu.chara_database_status[_i] = _saveData_q;
								}
							}
						}

						//	DataSave_chara
						string url = "";
						chara_save_flag = true;
						var form = new Dictionary<string, string>();
						form.Add("uuid", start.gameids);
						form.Add("charaD", _saveData_q);
						url = "https://game-server.example/setup/egios_returns/chara_datas_save.php";

						//デバックフラグによってurlが違う
						if(debug == 0)
						{
							//Android Amazon用
							if(Application.platform == RuntimePlatform.Android)
							{
								//amazon
								if(start.amazon_check == 1)
								{
								}
								//android
								else
								{
									url = "https://game-server.example/setup/egios_returns/chara_datas_save.php";
								}
							}
							else
							{
								url = "https://game-server.example/setup/egios_returns/chara_datas_save.php";
							}

							StartCoroutine(HttpPost(url, form));
						}
						else
						{
							chara_save_flag = false;
						}

						//ハチマドア起動
						door_animation.door_anima = true;
						door_animation.Aselectnum = 2;
						continue_flag= false;
					}
					else
					{
						// With no lives left, YES in state 8 drops to state 13 with its timer
						// reset.
						gameover_setnum = 13;
						gameover_settime = 0;

						continue_flag= false;
					}
				}
				else if(gameover_setnum == 6)												//コンティニュー超選択可能
				{
					// State 6 works in two steps keyed on gameover_settime. At 0, YES opens the
					// shop if gear is under 800, or else plays a sound and sets the timer to 1. At
					// 2, YES with at least 800 sends the continue purchase.
					if(gameover_settime == 0)
					{
						if(player_g < 800)
						{
							shop_select.SetActive(true);
						}
						else
						{
							if(menu.player_se == true)
							{
								select01.PlayOneShot(select01.clip);
							}

							gameover_settime 	= 1;
						}
					}
					if(gameover_settime == 2)
					{
						if(player_g >= 800)
						{
							//チップオン
							if(menu.player_se == true)
							{
								cz_chara_decide01.PlayOneShot(cz_chara_decide01.clip);
							}


							string url = "https://game-server.example/setup/egios_returns/continue.php";
							var form = new Dictionary<string, string>();
							form.Add("uuid", start.gameids);
							form.Add("gia", "800");
							form.Add("get_gia_total", "" + get_gia_total);	//ステージで拾ったギア（サーバーはまだ知らない）

							//デバックフラグによってurlが違う
							if(debug == 0)
							{
								//Android Amazon用
								if(Application.platform == RuntimePlatform.Android)
								{
									//amazon
									if(start.amazon_check == 1)
									{
									}
									//android
									else
									{
										url = "https://game-server.example/setup/egios_returns/continue.php";
									}
								}
								else
								{
									url = "https://game-server.example/setup/egios_returns/continue.php";
								}

								StartCoroutine(HttpPost(url, form));
							}
							else
							{
								// When no request is sent, state 70 is set here directly.
								gameover_setnum = 70;
							}

							gameover_settime 	= 0;
							continue_flag = false;
						}
					}
				}
			}

			if(selects == 2)
			{
				if(gameover_setnum == 13)											//BattleRetry失敗
				{
					//Battle失敗の文章の表示
					GameObject _msg_obj 	= continue_bar.transform.Find("Text").gameObject;
					// The default text is Japanese; la_chenge 1 switches to English and 2 to
					// Chinese, and sabText below follows the same pattern.
					_msg_obj.GetComponent<Text>().text 		= "ミッション失敗";

					if(start.la_chenge == 1)
					{
						_msg_obj.GetComponent<Text>().text 	= "Mission failure";
					}
					if(start.la_chenge == 2)
					{
						_msg_obj.GetComponent<Text>().text 	= "任務失敗";
					}


					//リトライ確認画面を表示
					_msg_obj 	= continue_bar.transform.Find("sabText").gameObject;
					_msg_obj.GetComponent<Text>().text 		= "再挑戦しますか？";

					if(start.la_chenge == 1)
					{
						_msg_obj.GetComponent<Text>().text 	= "Do you want to try again?";
					}
					if(start.la_chenge == 2)
					{
						_msg_obj.GetComponent<Text>().text 	= "重新挑戰一次嗎？";
					}

					_msg_obj.SetActive(true);

					// NO in state 13 returns to state 8 with the timer at 100. In that state YES
					// continues and NO retreats.
					gameover_setnum = 8;
					gameover_settime = 100;
					continue_flag = false;
				}
				else if(gameover_setnum == 8)												//コンテ撤退決定
				{
					//チップオン
					if(menu.player_se == true)
					{
						power_off01m.PlayOneShot(power_off01m.clip);
					}
					continue_flag = false;

					oll_aPalne.SetActive(true);
					// NO in state 8 confirms the retreat: oll_aPalne is shown and the state moves
					// to 9.
					gameover_setnum = 9;
					gameover_settime 	= 0;
				}
				else if(gameover_setnum == 6)												//コンティニュー超選択不可能
				{
					if(gameover_settime == 0)
					{
						//チップオン
						if(menu.player_se == true)
						{
							select01.PlayOneShot(select01.clip);
						}

						//撤退か聞いてくる
						gameover_setnum  	= 8;
						// At timer 0, NO moves to the state-8 question and disables select_go_no.
						// At timer 2, NO backs out to state 6 at timer 0 and hides the bar and
						// both buttons.
						select_go_no.GetComponent<Button> ().interactable = false;
						continue_flag	  	= false;
					}
					if(gameover_settime == 2)
					{
						//チップオン
						if(menu.player_se == true)
						{
							menu_back05.PlayOneShot(menu_back05.clip);
						}
						gameover_setnum  	= 6;
						gameover_settime 	= 0;
						continue_bar.SetActive(false);
						select_yes.SetActive(false);
						select_no.SetActive(false);
					}
				}
			}
		}
	}

	void getCoin_setup(float setcoins)
	{
		int num_digit = start.Digit((int)setcoins);
		int _num = (int)setcoins;
		// Digits are stored least significant first, so 472 gives 2, 7, 4 followed by -1 in the
		// unused slots.
		int[] num_img = new int[12]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1};
		for (int m = 0; m < num_digit; m++)
		{
			num_img[m] = (int)(_num  % 10);
			_num /= 10;
		}

		GameObject settext = get_deedbox.transform.Find("set_score").gameObject;

		float[] setpos = new float[6];

		// Offsets are in units of _width, and slot 0 (the ones digit) gets the largest, so it sits
		// rightmost. For 472 the offsets 2, 0, -2 place 2, 7, 4 from right to left. Two to four
		// digits sit 2 units apart; five and six digits sit 1 unit apart.
		if(num_digit == 1)
		{
			setpos[0] = 0;
			setpos[1] = 0;
			setpos[2] = 0;
			setpos[3] = 0;
			setpos[4] = 0;
			setpos[5] = 0;
		}
		else if(num_digit == 2)
		{
			setpos[0] = 1;
			setpos[1] = -1;
			setpos[2] = 0;
			setpos[3] = 0;
			setpos[4] = 0;
			setpos[5] = 0;
		}
		else if(num_digit == 3)
		{
			setpos[0] = 2;
			setpos[1] = 0;
			setpos[2] = -2;
			setpos[3] = 0;
			setpos[4] = 0;
			setpos[5] = 0;
		}
		else if(num_digit == 4)
		{
			setpos[0] = 3;
			setpos[1] = 1;
			setpos[2] = -1;
			setpos[3] = -3;
			setpos[4] = 0;
			setpos[5] = 0;
		}
		else if(num_digit == 5)
		{
			setpos[0] = 2;
			setpos[1] = 1;
			setpos[2] = 0;
			setpos[3] = -1;
			setpos[4] = -2;
			setpos[5] = 0;
		}
		else if(num_digit == 6)
		{
			setpos[0] = 2.5f;
			setpos[1] = 1.5f;
			setpos[2] = 0.5f;
			setpos[3] = -0.5f;
			setpos[4] = -1.5f;
			setpos[5] = -2.5f;
		}
		else
		{
			// Any other count, such as 0 or more than six, gets alternating offsets of -1 and 1.
			setpos[0] = -1;
			setpos[1] = 1;
			setpos[2] = -1;
			setpos[3] = 1;
			setpos[4] = -1;
			setpos[5] = 1;
		}




		float img_x = w;
		// On wider screens the base width is scaled by the aspect ratio. For w 1080 and h 1920 the
		// ratio stays under 0.7, so img_x is 1080 and _width is 40.5.
		if((w / h) > 0.7f)
		{
			img_x = w * (w /h) ;	//高さの比がやばい場合縮小どっちも
		}
		float _width = img_x * 0.0375f;


		//横の位置を決定するでｓ
		for(int _i = 0; _i < 6; _i++)
		{
			GameObject _img = settext.transform.Find("num_" + (_i + 1)).gameObject;

			//位置
			_img.transform.localPosition = new Vector3(setpos[_i] * _width, 0, 0);	//xはnumber文の進数に紐づけて左右に移動する


			//文字のスプライト変更

			if(_i < num_digit)
			{
				// Shown slots take num_images indexed by digit value; unused slots are reset to
				// image 0 and hidden.
				_img.SetActive(true);
				_img.GetComponent<Image>().sprite = num_images [ num_img[_i] ];
			}
			else
			{
				_img.GetComponent<Image>().sprite = num_images [ 0 ];
				_img.SetActive(false);
			}
		}
	}

}
