/*
 * Runs the deletion and clear-effect steps of the puzzle board. When a cell is cleared,
 * new_panel_del or target_panel_deleffect claims a free slot in the _del_panel effect pool, copies
 * the panel's sprite, position and scale into it, and records timing, item and movement data for
 * that slot. new_panel_del also updates target counts and resets the cell. Clearing a grass cell
 * calls Del_grass, which starts Mowing_effect. When a unit's last covered cell loses its grass,
 * Open_unit releases the unit and lowers the target count, and Unit_effect then animates the unit
 * toward its target icon and refreshes the target text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;


public partial class puzzle_main : MonoBehaviour {

	/// <summary>
	/// Records a cell and its neighbour in the gravity direction as a pair. panelToMove[0] and
	/// panelToXY[1,*] hold the given cell, and panelToMove[1] and panelToXY[0,*] hold the
	/// neighbour. Example with gravity 3 and cell (2,5): the neighbour is (2,4).
	/// </summary>
	void new_panel_chenge(int i, int j)
	{
		int mvp = 0;
		int mvsp = 0;
		panelToXY [1, 0] = i;
		panelToXY [1, 1] = j;

		// Gravity 1 and 2 move the first index by -1 and +1, and gravity 3 and 4 move the second
		// index by -1 and +1. Any other value changes only panelToXY[1,*]. Neighbour indices are
		// read without a range check, so the caller must keep them on the grid.
		switch (gravity)
		{
		case 1: mvp = panelToDrawable [i, j];
			mvsp = panelToDrawable [i - 1, j];
			panelToMove [0] = mvp;
			panelToMove [1] = mvsp;
			panelToXY [0, 0] = i-1;
			panelToXY [0, 1] = j;
			// union_check is only ever set true here, so it stays true until some other code
			// clears it.
			if (unique_panel [mvp] > 0 && unique_panel [mvsp] > 0) {
				union_check = true;
			}
			break;
			
		case 2:
			mvp = panelToDrawable [i, j];
			mvsp = panelToDrawable [i + 1, j];
			panelToMove [0] = mvp;
			panelToMove [1] = mvsp;
			panelToXY [0, 0] = i+1;
			panelToXY [0, 1] = j;
			if (unique_panel [mvp] > 0 && unique_panel [mvsp] > 0) {
				union_check = true;
			}
			break;
			
		case 3: 
			mvp = panelToDrawable[i,j];
			mvsp = panelToDrawable[i,j-1];
			panelToMove[0] = mvp;
			panelToMove[1] = mvsp;
			panelToXY[0,0] = i;
			panelToXY[0,1] = j -1;
			if (unique_panel[mvp] > 0 && unique_panel[mvsp] > 0) {
				union_check = true;
			}
			break;
			
		case 4: 
			mvp = panelToDrawable[i,j];
			mvsp = panelToDrawable[i,j + 1];
			panelToMove[0] = mvp;
			panelToMove[1] = mvsp;
			panelToXY[0,0] = i;
			panelToXY[0,1] = j + 1;
			if (unique_panel [mvp] > 0 && unique_panel [mvsp] > 0) {
				union_check = true;
			}
			break;
		}

	}


	/// <summary>
	/// Starts a deletion effect for a cell without removing the panel itself. It leaves the
	/// instance visible and panelToDrawable, counts and movement data untouched, unlike
	/// new_panel_del. Cells with drawable id 0 are ignored.
	/// </summary>
	void target_panel_deleffect(int x, int y)
	{
		if (panelToDrawable [x, y] > 0) {
			bool targetCheck = false;
			int hairetu = 0;
			// targetCheck becomes true if any uncleared target of type 1 matches this cell's
			// colour. When several targets match, hairetu keeps the last index.
			for (int a = 0; a < gameclear; a++) {
				if (gameclear_target [a] == 1 && panelToColor [x, y] == gametarget [a] && gameclear_check [a] == false) {
					targetCheck = true;
					hairetu = a;
				}
			}
			bool true_hantei = true;
			int setplace = 0;
			setplace = 1;

			// Searches upward from slot 1 for the first slot not marked in del_setcheck_data. This
			// loop has no upper limit and stops only when it finds a free slot.
			while (true_hantei) {

				if (del_setcheck_data [setplace] == false) {
					true_hantei = false;
					del_setcheck_data [setplace] = true;
					paneldel_move [setplace] = 1;
					delcheck_color [setplace] = panelToColor [x, y];
					_del_panel [setplace].SetActive (true);

					// For a combo group registered in unique_add_panel, the slot records that
					// group and its effect object is hidden again right after being shown.
					if (unique_add_panel [combocheck_data [x, y]] > 0) {
						unique_addmove_panel [setplace] = combocheck_data [x, y];
						_del_panel [setplace].SetActive (false);
					}

					// Lag type 2 delays this slot by 40. Otherwise, a target-coloured panel adds 5
					// to del_timelag_box, indexed by the combo group id rather than by the slot.
					if (del_time_lag [x, y] == 2) {
						del_time_setlag [setplace] += 40;
					} else {
						if (targetCheck) {
							del_timelag_box [combocheck_data [x, y]] += 5;
						}
					}
				} else {
					setplace++;
				}
			}

			// Copies the live panel's image sprite, position and scale onto the claimed effect
			// object, so the effect appears exactly where the panel was.
			if (_del_panel [setplace] != null) {
				GameObject dame = _instance [panelToDrawable [x, y]].transform.Find ("Image").gameObject;
				GameObject dame2 = _del_panel [setplace].transform.Find ("Image").gameObject;
				dame2.GetComponent<SpriteRenderer> ().sprite = dame.GetComponent<SpriteRenderer> ().sprite;
				_del_panel [setplace].transform.localPosition = _instance [panelToDrawable [x, y]].transform.localPosition;
				_del_panel [setplace].transform.localScale = _instance [panelToDrawable [x, y]].transform.localScale;
			}
		}
	}

	/// <summary>
	/// Fully removes the panel at (x, y). It counts the panel toward targets and attribute power,
	/// and hides the instance. It claims an effect slot and fills in that slot's timing, item and
	/// movement data. It then copies the visuals, applies grass damage, and resets all per-panel
	/// movement data before emptying the cell. Cells with drawable id 0 are ignored.
	/// </summary>
	void new_panel_del(int x, int y)
	{
		if(panelToDrawable[x,y] > 0){
			panel_count ++;
			// Only colours 10 and below clear del_fallcheck. Item colours above 10 leave it
			// unchanged.
			if (panelToColor [x, y] > 10) {

			} else {
				del_fallcheck = false;
			}

			bool true_hantei = true;
			int setplace = 0;


			//ターゲットチェック
			for (int a = 0; a < gameclear; a++) {
				// Every type-1 target that matches is counted, so a colour listed twice is counted
				// twice. Obstacle 12 counts only toward target 12. Plain colours count only when
				// the cell has no obstacle.
				if (gameclear_target [a] == 1) {					
					if (obstacle_panel [x, y] == 12 && gametarget [a] == 12) {
						gameclear_count_s [a] += 1;
					} else if (obstacle_panel [x, y] == 0 && panelToColor [x, y] > 0 && panelToColor [x, y] == gametarget [a]) {
						gameclear_count_s [a] += 1;
					}
				}

			}

			bool targetCheck = false;
			int hairetu = 0;
			// Computed after the counts above, so a target finished by this panel can still mark
			// it as a target panel only if gameclear_check has not yet been updated elsewhere.
			for (int a = 0; a < gameclear; a++) {
				if (gameclear_target [a] == 1 && panelToColor [x, y] == gametarget [a] && gameclear_check [a] == false) {
					targetCheck = true;
					hairetu = a;
				}
			}




            //属性チェック
            bool powr = false;
			// A panel matching the character attribute adds one power-effect entry. The slot's
			// del_panel_skill later stores that entry's index, powrE_count - 1.
			if (chara_attribute == panelToColor [x, y] && panelToColor [x, y] > 0) {
                powrE_setup [powrE_count] = 1;
				powr = true;
				powrE_count++;
			} 
            





            //パネル消え＆整理準備
            bool flag_unique = false;
			// The drawable id is logged in delball at position setball, and setball is advanced
			// once at the end of the method.
			delball [setball] = panelToDrawable [x, y];
			_instance [panelToDrawable [x, y]].SetActive (false);

			// Unique kinds 1 to 9 are recorded per cell, and their colour is kept except for kind
			// 4. Kinds above 10 set flag_unique. Kind 10 exactly matches neither branch.
			if (unique_panel [panelToDrawable [x, y]] > 0&& unique_panel [panelToDrawable [x, y]] < 10) {//繭とか

				unique_flag = true;
				unique_data [x, y] = panelToDrawable [x, y];
				if (unique_panel[panelToDrawable[x,y]] != 4) {
					unique_color [x, y] = panelToColor [x, y];
				}
			}else if(unique_panel [panelToDrawable [x, y]] > 10){//繭成長中

				flag_unique = true;

			}

			//障害物判別処理
			if (obstacle_type[x,y] == 3 || obstacle_type[x,y] == 4) {//岩と溶岩
				// Obstacle types 3 and 4 take a damage call with mode 2 and the current
				// obstacle_damage value.
				obstacle_damege_panel (x, y, 2, obstacle_damage);				
			}

			true_hantei = true;
			setplace = 1;

			// A slot is free only when it is neither marked in del_setcheck_data nor still holding
			// an item. The search gives up once setplace exceeds MAX_X*MAX_Y, and setplace keeps
			// that value afterwards.
			while (true_hantei) {

				if (del_setcheck_data [setplace] == false && del_panel_item [setplace] == 0) {
					true_hantei = false;

					if(powr){
						del_panel_skill[setplace] = powrE_count -1;
					}

					del_setcheck_data[setplace] = true;

					delcheck_color [setplace] = panelToColor [x, y];
					// Obstacle 12 overrides the recorded colour so later checks see 12 regardless
					// of the panel's own colour.
					if (obstacle_panel [x, y] == 12) {
						delcheck_color [setplace] = 12;
					}


					paneldel_move[setplace] = 1;


					if (unique_add_panel [combocheck_data [x, y]] > 0) {
						unique_addmove_panel [setplace] = combocheck_data [x, y];
					}
					// Maps the cell to its effect slot so other code can find the slot from grid
					// coordinates.
					del_time_number [x, y] = setplace;

					// del_panel_item is written by several branches below. The last assignment
					// that applies wins, for example a later unique kind 5 replaces 30 or 70.
					if(obstacle_panel [x, y] == 7){//鍵
						del_panel_item [setplace] = 30;
						obstacle_delkey (x, y, setplace);
					}

					if (obstacle_panel [x, y] == 70) {//ストンパネル
						del_panel_item [setplace] = 70;
						del_panel_ctype [setplace] = obstacle_setBox [x, y];
						obstacle_setBox [x, y] = 0;
					} 

					// Obstacle 30 becomes item 70 only when its stored box value is above 32. The
					// box value is copied to the slot and then cleared from the cell.
					if (obstacle_panel [x, y] == 30) {
						if (obstacle_setBox [x, y] > 32) {
							del_panel_item [setplace] = 70;
							del_panel_ctype [setplace] = obstacle_setBox [x, y];
							obstacle_setBox [x, y] = 0;
						}
					}


					// Colours above 60 yield a drop. getItem_set grows by "in,num@" per drop, and
					// takara_getItems stores "in,num" at index takara_drop_count before that count
					// advances.
					if (panelToColor [x, y] > 60) {//宝箱
						del_movese_backs [setplace] = _bpanel [bpanel_count [x, y]].transform.localPosition.y - pW;
						getItem_set = getItem_set + takara_panel_in [takara_panel_data [panelToDrawable [x, y]]] + "," + takara_panel_nums [takara_panel_data [panelToDrawable [x, y]]] + "@";

						takara_getItems[takara_drop_count] = takara_panel_in[takara_panel_data[panelToDrawable[x, y]]] +","+takara_panel_nums[takara_panel_data[panelToDrawable[x, y]]];
						takara_anime_times[takara_drop_count] = -1;
						takara_drop_count++;


						del_panel_item [setplace] = 1;
						if (del_item_check [x, y] == 1) {
							del_wait_box [setplace] = 1.0f;
						}
						del_movementdata_f [setplace] = movementdata_f [panelToDrawable [x, y]];
						// Copies the remaining movement steps from the current action index onward
						// and skips empty pairs. Example: amount "3,5,", section "1,2,", index 1
						// gives "5,0," and "2,0,". The closing "0," marks the end.
						string[] smo_am = movese_amount [panelToDrawable [x, y]].Split (new Char[]{ ',' });
						string[] smo_se = movese_section [panelToDrawable [x, y]].Split (new Char[]{ ',' });
						del_movese_amount [setplace] = string.Empty;
						del_movese_section [setplace] = string.Empty;
						// The loop is bounded by the section list but also indexes the amount
						// list, so both strings must hold at least as many entries.
						for (int iii = moveset_acction_box [panelToDrawable [x, y]]; iii < smo_se.Length; iii++) {
							if (smo_am [iii] != string.Empty && smo_se [iii] != string.Empty) {
								del_movese_amount [setplace] += smo_am [iii] + ",";
								del_movese_section [setplace] += smo_se [iii] + ",";
							}
						}
						del_movese_amount [setplace] += "0,";
						del_movese_section [setplace] += "0,";
					}



					// Growing unique panels (kind above 10) become item 8, or item 9 for kind 12.
					// Their kind is then reset to 0 so they are not processed again.
					if (flag_unique) {

						del_panel_item [setplace] = 8;
						if (unique_panel [panelToDrawable [x, y]] == 12) {
							del_panel_item [setplace] = 9;//ペイント
						}
						unique_panel [panelToDrawable [x, y]] = 0;

					}else if(unique_panel [panelToDrawable [x,y]] == 5){

						del_panel_item [setplace] = 5;

					} else if (unique_panel [panelToDrawable [x, y]] > 0) {

						del_unique_set [setplace] = unique_panel [panelToDrawable [x, y]];

					} else if (setWaveStandby[x,y] == 1) {
						setWaveStandby [x, y] = 0;
					}

					// Colours 11 to 30 other than 12 take the same drop, wait and movement copy as
					// drops. Colours above 60 were handled earlier, and 31 to 60 get no item setup
					// here.
					if (panelToColor [x, y] >= 11) {
						if (panelToColor [x, y] != 12 && panelToColor [x, y] <= 30) {//ごはん
							del_movese_backs [setplace] = _bpanel [bpanel_count [x, y]].transform.localPosition.y - pW;
							del_panel_item [setplace] = 1;
							if (del_item_check [x, y] == 1) {
								del_wait_box [setplace] = 1.0f;
							}
							del_movementdata_f [setplace] = movementdata_f [panelToDrawable [x, y]];
							string[] smo_am = movese_amount [panelToDrawable [x, y]].Split (new Char[]{ ',' });
							string[] smo_se = movese_section [panelToDrawable [x, y]].Split (new Char[]{ ',' });
							del_movese_amount [setplace] = string.Empty;
							del_movese_section [setplace] = string.Empty;
							for (int iii = moveset_acction_box [panelToDrawable [x, y]]; iii < smo_se.Length; iii++) {
								if (smo_am [iii] != string.Empty && smo_se [iii] != string.Empty) {
									del_movese_amount [setplace] += smo_am [iii] + ",";
									del_movese_section [setplace] += smo_se [iii] + ",";
								}
							}
							del_movese_amount [setplace] += "0,";
							del_movese_section [setplace] += "0,";
						}
					} else if (del_time_lag [x, y] == 2) {
						del_time_count [x, y] += 40;
						del_time_setlag [setplace] += del_time_count [x, y];

						if (obstacle_panel [x, y] == 4 || obstacle_panel [x, y] == 8) {
							GameObject bais = _instance [panelToDrawable [x, y]].transform.Find ("block").gameObject;
							GameObject saki = _del_panel [setplace].transform.Find ("block").gameObject;
							saki.SetActive (true);
							saki.GetComponent<SpriteRenderer> ().sprite = bais.GetComponent<SpriteRenderer> ().sprite;
							// Blocked panels (obstacle 4 or 8) show their block sprite in the
							// effect, tinted red with green and blue at 0.3.
							saki.GetComponent<SpriteRenderer> ().color = new Color (1.0f, 0.3f, 0.3f, 1f);
						}

					} else if (del_time_lag [x, y] == 3) {
						
						// Lag type 3 adds a fixed 20 without touching the cell's count.
						del_time_setlag [setplace] += 20;

						if (obstacle_panel [x, y] == 4 || obstacle_panel [x, y] == 8) {
							GameObject bais = _instance [panelToDrawable [x, y]].transform.Find ("block").gameObject;
							GameObject saki = _del_panel [setplace].transform.Find ("block").gameObject;
							saki.SetActive (true);
							saki.GetComponent<SpriteRenderer> ().sprite = bais.GetComponent<SpriteRenderer> ().sprite;
							saki.GetComponent<SpriteRenderer> ().color = new Color (1.0f, 0.3f, 0.3f, 1f);
						}

					} else if (del_time_lag [x, y] == 4) {
						// Lag type 4 adds the cell's current count without increasing it.
						del_time_setlag [setplace] += del_time_count [x, y];
					}




					// Staggers target panels within one combo group. Each one raises
					// del_conmb_time by 5 and takes the new total as its lag. Example: three
					// target panels in group 3 get lags 5, 10 and 15. Group 0 and lag type 2 are
					// excluded.
					if (targetCheck) {
						if (del_movees_spFlag [combocheck_data [x, y]] == false) {
							if (combocheck_data [x, y] > 0) {
								if (del_time_lag [x, y] != 2) {
									del_conmb_time [combocheck_data [x, y]] += 5;
									del_timelag_box [setplace] += del_conmb_time [combocheck_data [x, y]];
								}
							}
						}
					}
					// The combo group's flag is cleared on every deletion, so any flag set
					// elsewhere suppresses the stagger only once.
					del_movees_spFlag [combocheck_data [x, y]] = false;
					_del_panel [setplace].SetActive (true);
				} else {
					setplace++;
					if(setplace > MAX_X*MAX_Y){
						break;
					}
				}
			}


			// Each movement group keeps the largest deletion count seen among its cells.
			if (movetime_lagcheck [movepos_box [x, y]] < del_time_count [x, y]) {
				movetime_lagcheck [movepos_box [x, y]] = del_time_count [x, y];
			}


			if (_del_panel [setplace] != null) {
				GameObject dame = _instance [panelToDrawable [x, y]].transform.Find ("Image").gameObject;
				GameObject dame2 = _del_panel [setplace].transform.Find ("Image").gameObject;
				GameObject blo = _instance [panelToDrawable [x, y]].transform.Find ("block").gameObject;
				GameObject blo2 = _del_panel [setplace].transform.Find ("block").gameObject;


				dame2.GetComponent<SpriteRenderer> ().sprite = dame.GetComponent<SpriteRenderer> ().sprite;
				_del_panel [setplace].transform.localPosition = _instance [panelToDrawable [x, y]].transform.localPosition;
				_del_panel [setplace].transform.localScale = _instance [panelToDrawable [x, y]].transform.localScale;

				// Obstacle 4 or 8 is removed from the cell here and its block sprite is kept on
				// the effect. A panel with inner obstacle 8 keeps its block shown without clearing
				// it. All others hide the effect's block.
				if (obstacle_panel [x, y] == 4 || obstacle_panel [x, y] == 8) {
					obstacle_panel [x, y] = 0;
					blo2.GetComponent<SpriteRenderer> ().sprite = blo.GetComponent<SpriteRenderer> ().sprite;
					blo2.SetActive (true);
				} else if (obstacle_in_panel [x, y] == 8) {
					blo2.GetComponent<SpriteRenderer> ().sprite = blo.GetComponent<SpriteRenderer> ().sprite;
					blo2.SetActive (true);
				} else {
					blo2.SetActive (false);
				}





				// Panels of the first target colour, 1 to 6, show the matching special sprite in
				// their effect instead of the copied image.
				if (delcheck_color [setplace] == gametarget1) {
					if (gametarget1 == 1) {
						dame2.GetComponent<SpriteRenderer> ().sprite = sp_image1;
					}
					if (gametarget1 == 2) {
						dame2.GetComponent<SpriteRenderer> ().sprite = sp_image2;
					}
					if (gametarget1 == 3) {
						dame2.GetComponent<SpriteRenderer> ().sprite = sp_image3;
					}
					if (gametarget1 == 4) {
						dame2.GetComponent<SpriteRenderer> ().sprite = sp_image4;
					}
					if (gametarget1 == 5) {
						dame2.GetComponent<SpriteRenderer> ().sprite = sp_image5;
					}
					if (gametarget1 == 6) {
						dame2.GetComponent<SpriteRenderer> ().sprite = sp_image6;
					}
				}
			}

			// A cell whose grass is in state 1 takes one point of grass damage.
			if (painting_panel_out [x, y] == 1) {
				Del_grass (x, y, 1);
			}
			panel_deleffect_flag = true;


			//落下チェックを途中段階で変えるやつ
			moveset_acction_box[panelToDrawable [x, y]] = 0; 
			moveset_count_box[panelToDrawable [x, y]] = 0; 
			movementdata_f[panelToDrawable [x, y]]  = 0; 
			movese_section[panelToDrawable [x, y]]  = string.Empty; 
			movese_amount[panelToDrawable [x, y]]  = string.Empty; 
			movese_moveline[panelToDrawable [x, y]]  = string.Empty; 
			update_movese_section[panelToDrawable [x, y]]  = string.Empty; 
			update_movese_amount[panelToDrawable [x, y]]  = string.Empty; 
			update_movese_moveline[panelToDrawable [x, y]]  = string.Empty; 
			stop_movese_section[panelToDrawable [x, y]]  = string.Empty; 
			stop_movese_amount[panelToDrawable [x, y]]  = string.Empty; 
			stop_movese_moveline [panelToDrawable [x, y]]  = string.Empty; 
			stopdata_f[panelToDrawable [x, y]]  = 0.0f; 
			moveSpeed_box [panelToDrawable [x, y]] = 0; 
			// The cell is emptied last, because every step above reads the drawable id through
			// panelToDrawable[x, y].
			panelToDrawable [x, y] = 0;              
			// setball moves to the next delball position, matching the write made earlier in this
			// call.
			setball++;
		}
	}

	/// <summary>
	/// Advances the grass-cutting animation by one step for each cell in state 2. It waits out
	/// del_time_backimg, sets the painting sprite, and runs 30 animation steps. It then returns the
	/// cell to state 1, or to 0 with a unit check if no grass is left. mowing_flag is cleared once
	/// no cell is in state 2.
	/// </summary>
	void Mowing_effect(){
		bool ss_check = false;
		for (int xy = 0; xy < MAX_X; xy++) {
			for (int yx = 0; yx < MAX_Y; yx++) {

				if (painting_panel_out [xy, yx] == 2) {

					ss_check = true;

					// A positive del_time_backimg delays the animation by one call per unit before
					// it starts.
					if (del_time_backimg [xy, yx] <= 0) {
						// On the first step the background sprite shows the remaining grass level.
						// Level 1 uses type-specific art, and 0 or less uses not_image. Higher
						// levels leave the sprite unchanged. Only type 1 starts the mowing overlay
						// at scale zero and full alpha.
						if (painting_mowing_time [xy, yx] == 0) {
							if (painting_type [xy, yx] == 1) {

								if (painting_sets [xy, yx] == 1) {
									GameObject zzz = _bpanel [bpanel_count [xy, yx]].transform.Find ("painting").gameObject;
									zzz.GetComponent<SpriteRenderer> ().sprite = backPanelImg4;
								}
								if (painting_sets [xy, yx] <= 0) {
									GameObject zzz = _bpanel [bpanel_count [xy, yx]].transform.Find ("painting").gameObject;
									zzz.GetComponent<SpriteRenderer> ().sprite = not_image;
								}
								setMowing [bpanel_count [xy, yx]].SetActive (true);
								setMowing [bpanel_count [xy, yx]].transform.localPosition = _bpanel [bpanel_count [xy, yx]].transform.localPosition;
								setMowing [bpanel_count [xy, yx]].transform.localScale = new Vector3 (0f, 0f, 1f);
								setMowing [bpanel_count [xy, yx]].GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
								setMowing_sab [bpanel_count [xy, yx]].GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);

							}
							if (painting_type [xy, yx] == 2) {

								if (painting_sets [xy, yx] == 1) {
									GameObject zzz = _bpanel [bpanel_count [xy, yx]].transform.Find ("painting").gameObject;
									zzz.GetComponent<SpriteRenderer> ().sprite = backPanelImg5;
								}
								if (painting_sets [xy, yx] <= 0) {
									GameObject zzz = _bpanel [bpanel_count [xy, yx]].transform.Find ("painting").gameObject;
									zzz.GetComponent<SpriteRenderer> ().sprite = not_image;
								}
							}
							if (painting_type [xy, yx] == 3) {
								if (painting_sets [xy, yx] == 1) {
									GameObject zzz = _bpanel [bpanel_count [xy, yx]].transform.Find ("painting").gameObject;
									zzz.GetComponent<SpriteRenderer> ().sprite = backPanelImg7;
								}
								if (painting_sets [xy, yx] <= 0) {
									GameObject zzz = _bpanel [bpanel_count [xy, yx]].transform.Find ("painting").gameObject;
									zzz.GetComponent<SpriteRenderer> ().sprite = not_image;
								}
							}
						}

						// Steps 0 to 9 grow the overlay by pW/10 each. Steps 10 to 29 grow it by
						// pW/20 and fade alpha by 0.045 each, which totals 0.9 before it is hidden
						// at step 30.
						if (painting_mowing_time [xy, yx] < 10) {
							if (painting_type [xy, yx] == 1) {
								setMowing [bpanel_count [xy, yx]].transform.localScale += new Vector3 (pW / 10, pW / 10, 0f);
							}
						}else if (painting_mowing_time [xy, yx] < 30) {
							//芝生消去
							if (painting_type [xy, yx] == 1) {
								setMowing [bpanel_count [xy, yx]].transform.localScale += new Vector3 (pW / 20, pW / 20, 0f);
								setMowing [bpanel_count [xy, yx]].GetComponent<SpriteRenderer> ().color -= new Color (0f, 0f, 0f, 0.045f);
								setMowing_sab [bpanel_count [xy, yx]].GetComponent<SpriteRenderer> ().color -= new Color (0f, 0f, 0f, 0.045f);
							}
						}												
						painting_mowing_time [xy, yx]++;
						if (painting_mowing_time [xy, yx] == 30) {
							if (painting_type [xy, yx] == 1) {
								setMowing [bpanel_count [xy, yx]].SetActive (false);
							}
							
							// Grass that is used up ends in state 0 and triggers Open_unit.
							// Remaining grass returns to state 1 so it can be cut again.
							if (painting_sets [xy, yx] <= 0) {
								painting_panel_out [xy, yx] = 0;
								Open_unit ();
							} else {
								painting_panel_out [xy, yx] = 1;
							}
							painting_mowing_time [xy, yx] = 0;
						}
					} else {
						del_time_backimg [xy, yx] -= 1;
					}
				}
			}
		}

		
		if (ss_check == false) {
			mowing_flag = false;
		}
	}

	/// <summary>
	/// Advances the release animation by one step for each unit with unit_out_panel set. Steps 0 to
	/// 19 raise and enlarge the unit, 20 to 34 shake it, and 60 to 89 fly it to the target icon. At
	/// 90 it updates the target text and resets the unit. unit_flag is cleared once no unit is
	/// active.
	/// </summary>
	void Unit_effect(){

		bool ss_check = false;

		for (int xy = 1; xy < MAIN_PANEL; xy++) {

			if (unit_out_panel [xy] > 0) {
				ss_check = true;
				// Step 0 moves the unit and its image to the "effect" layer and swaps the image
				// for types 10 to 13. It also plays the raise sound when sound effects are on.
				if (unit_out_time [xy] == 0) {

					//レイヤー入れ替え
					_bpanel_unit [xy].gameObject.layer = LayerMask.NameToLayer ("effect");
					GameObject ba2 = _bpanel_unit [xy].transform.Find ("Image").gameObject;
					if (unit_set_type [xy] == 10 || unit_set_type [xy] == 11) {
						ba2.GetComponent<SpriteRenderer> ().sprite = sp_image16_sl;
					}
					if(unit_set_type [xy] == 12 || unit_set_type [xy] == 13){
						ba2.GetComponent<SpriteRenderer> ().sprite = sp_image17_sl;
					}

					ba2.gameObject.layer = LayerMask.NameToLayer ("effect");

					if (menu.player_se == true) {
						panel_raise01.PlayOneShot(panel_raise01.clip);
					}
				}
				// Over 20 steps the scale grows by 0.5 in total and z moves by -9 in total.
				if (unit_out_time[xy] < 20) {
					_bpanel_unit [xy].transform.localScale += new Vector3 (0.025f, 0.025f, 0f);
					_bpanel_unit [xy].transform.localPosition += new Vector3 (0f, 0f, -0.45f);

				}


				// ff restarts at step 28, so moves at ff 0, 2, 4 and 6 happen at steps 20, 22, 24,
				// 26 and again at 28, 30, 32, 34. Each move is bpW*0.1 and the moves cancel out,
				// so the unit returns to its start.
				if (unit_out_time [xy] >= 20 && unit_out_time [xy] < 45) {
					int ff = unit_out_time [xy] - 20;

					if (unit_out_time [xy] >= 28) {
						ff = unit_out_time [xy] - 28;
					}

					if (ff == 0) {
						_bpanel_unit [xy].transform.localPosition += new Vector3 (bpW * 0.1f, 0, 0);
					}
					if (ff == 2) {
						_bpanel_unit [xy].transform.localPosition -= new Vector3 (bpW * 0.1f, 0, 0);
					}
					if (ff == 4) {
						_bpanel_unit [xy].transform.localPosition -= new Vector3 (0, bpW * 0.1f, 0);
					}
					if (ff == 6) {					
						_bpanel_unit [xy].transform.localPosition += new Vector3 (0, bpW * 0.1f, 0);
					}
				}
				if (unit_out_time [xy] == 70) {
					if (menu.player_se == true) {
						arrow_b1.PlayOneShot (arrow_b1.clip);
					}

				}
				// Unit type picks the target kind: below 10 gives 30, 10 to 13 gives 31, 14 to 19
				// gives 32, and 20 or more gives 33. The last matching type-4 target wins, and
				// index 0 is used if none matches.
				if (unit_out_time [xy] == 60) {
					int gettarget = 0;
					for (int a = 0; a < gameclear; a++) {
						if (gameclear_target [a] == 4) {
							if (unit_set_type [xy] < 10) {
								if (gametarget [a] == 30) {
									gettarget = a;
								}
							}else if(unit_set_type [xy] >= 20){
								if (gametarget [a] == 33) {
									gettarget = a;
								}
							}else if(unit_set_type [xy] >= 14){
								if (gametarget [a] == 32) {
									gettarget = a;
								}
							}else if (unit_set_type [xy] >= 10) {
								if (gametarget [a] == 31) {
									gettarget = a;
								}
							}
						}
					}
					// The offset to the icon, adjusted for back_set, is split into 30 equal steps
					// so the unit reaches the icon at step 90.
					float dame_x = (target_icon [gettarget].transform.localPosition.x - back_set.transform.localPosition.x- _bpanel_unit [xy].transform.localPosition.x) / 30;
					float dame_y = (target_icon [gettarget].transform.localPosition.y - back_set.transform.localPosition.y - _bpanel_unit [xy].transform.localPosition.y) / 30;
					unit_move_vec[xy] = new Vector3 (dame_x, dame_y, 0f);
				}




				// Scale falls by 0.05 per step, 1.5 in total over 30 steps.
				if (unit_out_time [xy] >= 60 && unit_out_time [xy] < 90) {
					//持ってく
					_bpanel_unit [xy].transform.localPosition += unit_move_vec [xy];
					_bpanel_unit [xy].transform.localScale -= new Vector3 (0.05f, 0.05f, 0f);
				}
				unit_out_time [xy]++;
				// The count itself was already lowered in Open_unit. Here only the text changes,
				// showing green "OK" at zero or below and otherwise the number left.
				if (unit_out_time [xy] == 90) {
					int gettarget = 0;
					bool aaa = false;
					for (int a = 0; a < gameclear; a++) {
						if (gameclear_target [a] == 4) {
							if (unit_set_type [xy] < 10) {
								if (gametarget [a] == 30) {
									gettarget = a;
									aaa = true;
								}
							}else if(unit_set_type [xy] >= 20){
								if (gametarget [a] == 33) {
									gettarget = a;
									aaa = true;
								}
							}else if(unit_set_type [xy] >= 14){
								if (gametarget [a] == 32) {
									gettarget = a;
									aaa = true;
								}
							}else if (unit_set_type [xy] >= 10) {
								if (gametarget [a] == 31) {
									gettarget = a;
									aaa = true;
								}
							}
						}
					}
					if (aaa) {
						if (gameclear_count_e [gettarget] <= 0) {
							target_text[gettarget].text = "OK";
							target_text[gettarget].color = new Color(18f/255f,240f/255f,0f/255f,1.0f);
						} else {
							target_text[gettarget].text = string.Empty + gameclear_count_e [gettarget];
						}
					}
					unit_set_type [xy] = 0;
					unit_out_time [xy] = 0;
					unit_out_panel [xy] = 0;
					_bpanel_unit [xy].SetActive (false);
				}
			}
		}

		if (ss_check == false) {
			unit_flag = false;
		}
	}

	/// <summary>
	/// Grass damage entry point. It always raises mowing_flag, but only cells with grass level 1 or
	/// more enter state 2 and lose dame levels, with the result clamped at 0.
	/// </summary>
	void Del_grass(int x, int y, int dame)
	{
		mowing_flag = true;
		if (painting_sets [x, y] >= 1) {
			painting_panel_out [x, y] = 2;

			painting_sets [x, y] -= dame;
			if (painting_sets [x, y] <= 0) {
				painting_sets [x, y] = 0;
			}
		}
	}

	/// <summary>
	/// Releases every unit whose covered cells have all lost their grass. unit_set_panel holds the
	/// number of cells a unit needs, and set_check counts the cells with no grass left for each
	/// unit id.
	/// </summary>
	void Open_unit()
	{
		int[] set_check = new int[MAIN_PANEL];
		for (int hr = 0; hr < MAX_X; hr++) {
			for (int gr = 0; gr < MAX_Y; gr++) {

				if (unit_set_panel [unit_open_panel [hr, gr]] > 0 && painting_sets[hr, gr] <= 0) {
					set_check [unit_open_panel [hr, gr]]++;
				}
			}
		}

		for (int sr = 1; sr < MAIN_PANEL; sr++) {
			// Example: unit 3 with unit_set_panel[3] = 4 is released when all four cells have no
			// grass left. Setting unit_set_panel to 0 keeps it from being released again.
			if (unit_set_panel [sr] > 0 && unit_set_panel [sr] == set_check [sr]) {

				unit_out_panel [sr] = sr;
				unit_set_panel [sr] = 0;
				unit_flag = true;

				bool aaa = false;
				//目的のカウントダウン
				int gettarget = 0;
				for (int a = 0; a < gameclear; a++) {
					if (gameclear_target [a] == 4) {
						if (unit_set_type [sr] < 10) {
							if (gametarget [a] == 30) {
								gettarget = a;
								aaa = true;
							}
						}else if(unit_set_type [sr] >= 20){
							if (gametarget [a] == 33) {
								gettarget = a;
								aaa = true;
							}
						}else if(unit_set_type [sr] >= 14){
							if (gametarget [a] == 32) {
								gettarget = a;
								aaa = true;
							}
						}else if (unit_set_type [sr] >= 10) {
							if (gametarget [a] == 31) {
								gettarget = a;
								aaa = true;
							}
						}
					}
				}

				if (aaa) {
					// Lowers the remaining count of the matching type-4 target once per released
					// unit. The text is refreshed later in Unit_effect.
					gameclear_count_e [gettarget]--;
				}
			}
		}
	}

}
