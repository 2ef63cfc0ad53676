/*
 * Applies one bomb-style skill to the panel grid, with setType choosing the effect. 6 plays the
 * hunmerE effect on the call cell and removes it. 2 and 3 sweep a row or a column, or three of
 * them when power is 3. 1 picks a target cell from priority lists and marks it in shot_data. 5
 * clears a square around each queued cell and pushes the ring just outside it. All branches work
 * on the class's shared grid arrays: a cell is removed by new_panel_del plus panelToColor = 0,
 * obstacle_damege_panel's bool result decides whether an obstructed cell is removed, and
 * unique_disposal handles special panels. skill_arrow_target carries "x,y,id" strings between
 * steps; setType 1 writes each shot target in the form setType 5 parses and clears.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public partial class puzzle_main : MonoBehaviour
{
	/// <summary>
	/// setType picks the effect. power is the line count for 2 and 3 (3 means three lines), the
	/// obstacle damage for 6 and the blast size for 5. bome_count is the number of shots or blasts
	/// for 1 and 5; 2 and 3 overwrite it. The line, shot and blast branches reassign x and y.
	/// </summary>
	private void bome_moveSetup (int setType, int power, int x, int y, int bome_count)
	{
		// Runs before every branch. At their end, setType 2 and 3 overwrite this entry with the id
		// parsed from skill_arrow_target.
		unique_data [x, y] = skill_target_pNum [0];
		if (setType == 6) {
			// The hammer goes to the position of the drawable that panelToDrawable maps to this
			// cell.
			hunmerE [0].transform.localPosition = _instance [panelToDrawable [x, y]].transform.localPosition;
			hunmerE [0].gameObject.SetActive (true);
			hunmerE [0].Play ();
			bool Fflag = true;
			// obstacle_damege_panel returns whether the cell should still be removed; an
			// unobstructed cell keeps Fflag true and goes at once. set_timelag is zeroed so later
			// damage calls start with no delay.
			if (obstacle_panel [x, y] > 0) {
				Fflag = obstacle_damege_panel (x, y, 2, power);
				set_timelag = 0;
			}
			if (Fflag) {
				new_panel_del (x, y);
				panelToColor [x, y] = 0;
				// unique_disposal runs only after removal, and only when the id in unique_data
				// maps to a positive unique_panel entry.
				if (unique_panel [unique_data [x, y]] > 0) {
					unique_disposal (x, y, 0);
				}
			}
		}
		// Horizontal sweep along row y. Basex/Basey keep the call cell, because x and y are
		// overwritten from the parsed targets below and the painting rule must keep checking the
		// original cell.
		if (setType == 2) {
			int Basex = x;
			int Basey = y;
			// The call cell is handled before the sweep. A unique panel is removed outright;
			// otherwise the sweep's own test applies: colour below 10, a drawable present,
			// obstacle_type not 2, no unique_effect, unique_panel not 6.
			if (unique_panel [unique_data [x, y]] > 0) {
				new_panel_del (x, y);
				panelToColor [x, y] = 0;
				unique_disposal (x, y, 0);
			}else if (panelToColor [x, y] < 10 && panelToDrawable [x, y] > 0 && obstacle_type [x, y] != 2 && unique_effect [x, y] == 0 && unique_panel [panelToDrawable [x, y]] != 6) {
				bool Fflag = true;
				if (obstacle_panel [x, y] > 0) {
					Fflag = obstacle_damege_panel (x, y, 2, obstacle_damage);
					set_timelag = 0;
				}
				if (Fflag) {
					new_panel_del (x, y);
					panelToColor [x, y] = 0;
				}
			}
			// power 3 queues rows y, y+1 and y-1 as "x,y,bpanel_count" strings; any other power
			// queues row y alone and sets bome_count to 1. Rows off the board are not written, so
			// their slot keeps what it held; the loops below skip a slot only when it equals
			// string.Empty.
			if (power == 3) {
				if (menu.player_se) {
					vhbomb_3lines.PlayOneShot (vhbomb_3lines.clip);
				}
				bome_count = power;
				skill_arrow_target [0] = x + "," + y + "," + bpanel_count [x, y];
				if (y + 1 <= MAIN_MOVE_MAX_Y) {
					skill_arrow_target [1] = x + "," + (y + 1) + "," + bpanel_count [x, y + 1];
				}
				if (y - 1 >= 0) {
					skill_arrow_target [2] = x + "," + (y - 1) + "," + bpanel_count [x, y - 1];
				}
			} else {
				if (menu.player_se) {
					vh_bomb05.PlayOneShot (vh_bomb05.clip);
				}
				bome_count = 1;
				skill_arrow_target [0] = x + "," + y + "," + bpanel_count [x, y];
			}
			// One pass per queued row: the fire effect is shown at that row's cell, then every
			// cell of the row is visited once.
			for (int bome_counter = 0; bome_counter < bome_count; bome_counter++) {
				if (skill_arrow_target [bome_counter] != string.Empty) {
					// Splitting at ',' gives x, y and the effect index; setFire is indexed by the
					// third field.
					string[] targetPanel = skill_arrow_target [bome_counter].Split (","[0]);
					x = int.Parse (targetPanel [0]);
					y = int.Parse (targetPanel [1]);
					setFire [int.Parse (targetPanel [2])].gameObject.SetActive (true);
					setFire [int.Parse (targetPanel [2])].transform.localPosition = new Vector3 (setPanelPos [x], setPanelPos [y], 0);
					setFire [int.Parse (targetPanel [2])].transform.localEulerAngles = new Vector3 (0, -90, 0);
					setFire [int.Parse (targetPanel [2])].Play ();
					bool mr = false;
					bool ml = false;
					bool mFlag = false;
					// Walk order: mx moves left from x to column 0, jumps back to x and moves
					// right to MAX_X - 1, then falls back to x on the last iteration. With x = 2
					// and MAX_X = 5 the visits are 1, 0, 3, 4, 2, so MAX_X iterations reach each
					// column once and the centre comes last.
					int mx = x;
					for (int i = 0; i < MAX_X; i++) {
						if (!mFlag) {
							//プラス方向
							if ((mx - 1) < 0) {
								mFlag = true;
								mx = x;
								ml = false;
							} else {
								mx -= 1;
							}
						}
						if (mFlag) {
							//マイナス方向
							if ((mx + 1) >= MAX_X) {
								mx = x;
								mr = false;
							} else {
								mx += 1;
							}
						}
						// Paint spreads to an unpainted cell when the call cell is painted, or
						// when ml/mr show that a painted cell was already met on this side. ml is
						// reset when the walk turns right, so paint met on the left does not carry
						// over.
						if (painting_panel [Basex, Basey] == 2 || painting_panel [Basex, Basey] == 1 || mr || ml) {
							if (painting_panel [mx, y] == 0 && obstacle_type [mx, y] != 2) {
								//塗り状態にする
								painting_panel [mx, y] = 1;
								painting_flag = true;
							}
						}
						// Marking happens after the paint check, so a painted cell only affects
						// cells farther out on its side.
						if (painting_panel [mx, y] == 1 || painting_panel [mx, y] == 2) {
							if (!mFlag) {
								//プラス方向
								ml = true;
							} else {
								//マイナス方向
								mr = true;
							}
						}
						// The centre cell of the first row was already handled before the sweep
						// and is skipped here. In the extra rows (bome_counter > 0), the centre is
						// processed like any other cell.
						if (x != mx || bome_counter > 0) {
							if (painting_panel [Basex, Basey] == 2 || painting_panel [Basex, Basey] == 1) {
								if (painting_panel [mx, y] == 0 && obstacle_type [mx, y] != 2) {
									//塗り状態にする
									painting_panel [mx, y] = 1;
									painting_flag = true;
								}
							}
							// The delay grows by 4 per column from the centre; a cell 3 columns
							// away gets TIME 12.
							int TIME = 0;
							if (x > mx) {
								TIME = (x - mx) * 4;
							} else {
								TIME = (mx - x) * 4;
							}

							if (panelToColor [mx, y] < 10 && panelToDrawable [mx, y] > 0 && obstacle_type [mx, y] != 2 && unique_effect [mx, y] == 0 && unique_panel [panelToDrawable [mx, y]] != 6) {
								bool Fflag = true;
								if (obstacle_panel [mx, y] > 0) {
									// set_timelag holds the distance delay only for the damage
									// call, so the obstacle reacts with the same lag as a removal
									// here, and is then reset.
									set_timelag = TIME;
									Fflag = obstacle_damege_panel (mx, y, 2, obstacle_damage);
									set_timelag = 0;
								}
								// A cell whose combocheck_data id has a positive unique_add_panel
								// entry is not removed, even when obstacle damage returned true.
								if (unique_add_panel [combocheck_data [mx, y]] > 0) {
									Fflag = false;
								}
								if (Fflag) {
									score_count += 20;
									unique_add_panel [panelToDrawable [mx, y]] = 0;
									new_panel_del (mx, y);
									panelToColor [mx, y] = 0;
									// TIME is stored under the cell's del_time_number, and the
									// grass branch adds that stored lag for cells sharing the
									// number.
									del_time_setlag [del_time_number [mx, y]] = TIME;
									if (unique_panel [unique_data [mx, y]] > 0) {
										unique_disposal (mx, y, 0);
									}
								}
							} else if (painting_panel_out [mx, y] == 1) {
								// A cell that cannot be removed but has painting_panel_out 1 still
								// loses its grass. The delay is the lag stored for its
								// del_time_number plus the distance TIME.
								del_time_backimg [mx, y] = del_time_setlag [del_time_number [mx, y]] + TIME;
								Del_grass (mx, y, 1);
							}
						}
					}
				}
			}
			// Second pass, after all removals. Each queued row's id is written back into
			// unique_data at its cell, then every unique panel left in that row is disposed of.
			// The inner loop also runs for an empty slot, reusing y as last set.
			for (int bome_counter = 0; bome_counter < bome_count; bome_counter++) {
				if (skill_arrow_target [bome_counter] != string.Empty) {
					string[] targetPanel = skill_arrow_target [bome_counter].Split (","[0]);
					x = int.Parse (targetPanel [0]);
					y = int.Parse (targetPanel [1]);
					unique_data [x, y] = int.Parse (targetPanel [2]);
				}
				for (int i = 0; i < MAX_X; i++) {
					if (unique_panel [unique_data [i, y]] > 0) {
						unique_disposal (i, y, 0);
					}
				}
			}
		}
		// Vertical counterpart of setType 2: the same steps with x and y swapped, sweeping column
		// x.
		if (setType == 3) {
			int Basex = x;
			int Basey = y;
			if (unique_panel [unique_data [x, y]] > 0) {
				new_panel_del (x, y);
				panelToColor [x, y] = 0;
				unique_disposal (x, y, 0);
			}else if (panelToColor [x, y] < 10 && panelToDrawable [x, y] > 0 && obstacle_type [x, y] != 2 && unique_effect [x, y] == 0 && unique_panel [panelToDrawable [x, y]] != 6) {
				bool Fflag = true;
				if (obstacle_panel [x, y] > 0) {
					// Unlike the row sweep, this branch passes a one-step lag to the damage call
					// for the call cell.
					set_timelag = 1;
					Fflag = obstacle_damege_panel (x, y, 2, obstacle_damage);
					set_timelag = 0;
				}
				if (Fflag) {
					new_panel_del (x, y);
					panelToColor [x, y] = 0;
				}
			}
			// power 3 queues columns x, x+1 and x-1, with x+1 bounded by MAIN_MOVE_MAX_X;
			// otherwise only column x is queued.
			if (power == 3) {
				if (menu.player_se) {
					vhbomb_3lines.PlayOneShot (vhbomb_3lines.clip);
				}
				bome_count = power;
				skill_arrow_target [0] = x + "," + y + "," + bpanel_count [x, y];
				if (x + 1 <= MAIN_MOVE_MAX_X) {
					skill_arrow_target [1] = (x + 1) + "," + y + "," + bpanel_count [x + 1, y];
				}
				if (x - 1 >= 0) {
					skill_arrow_target [2] = (x - 1) + "," + y + "," + bpanel_count [x - 1, y];
				}
			} else {
				if (menu.player_se) {
					vh_bomb05.PlayOneShot (vh_bomb05.clip);
				}
				bome_count = 1;
				skill_arrow_target [0] = x + "," + y + "," + bpanel_count [x, y];
			}
			for (int bome_counter = 0; bome_counter < bome_count; bome_counter++) {
				if (skill_arrow_target [bome_counter] != string.Empty) {
					string[] targetPanel = skill_arrow_target [bome_counter].Split (","[0]);
					x = int.Parse (targetPanel [0]);
					y = int.Parse (targetPanel [1]);
					setFire [int.Parse (targetPanel [2])].gameObject.SetActive (true);
					setFire [int.Parse (targetPanel [2])].transform.localPosition = new Vector3 (setPanelPos [x], setPanelPos [y], 0);
					// The fire is rotated 90 degrees on X compared with the row sweep.
					setFire [int.Parse (targetPanel [2])].transform.localEulerAngles = new Vector3 (90, -90, 0);
					setFire [int.Parse (targetPanel [2])].Play ();
					bool mr = false;
					bool ml = false;
					bool mFlag = false;
					// Same walk on the y axis: my moves down to 0, then up to MAX_Y - 1, and ends
					// on y itself.
					int my = y;
					for (int i = 0; i < MAX_Y; i++) {
						if (!mFlag) {
							//プラス方向
							if ((my - 1) < 0) {
								mFlag = true;
								my = y;
								ml = false;
							} else {
								my -= 1;
							}
						}
						if (mFlag) {
							//マイナス方向
							if ((my + 1) >= MAX_Y) {
								my = y;
								mr = false;
							} else {
								my += 1;
							}
						}
						if (painting_panel [Basex, Basey] == 2 || painting_panel [Basex, Basey] == 1 || mr || ml) {
							if (painting_panel [x, my] == 0 && obstacle_type [x, my] != 2) {
								//塗り状態にする
								painting_panel [x, my] = 1;
								painting_flag = true;
							}
						}
						if (painting_panel [x, my] == 1 || painting_panel [x, my] == 2) {
							if (!mFlag) {
								//プラス方向
								ml = true;
							} else {
								//マイナス方向
								mr = true;
							}
						}
						if (y == my) {
							Debug.Log ("test");
						}
						// The call cell was handled before the sweep, so it is skipped in the
						// first column only.
						if (y != my || bome_counter > 0) {
							if (painting_panel [Basex, Basey] == 2 || painting_panel [Basex, Basey] == 1) {
								if (painting_panel [x, my] == 0 && obstacle_type [x, my] != 2) {
									//塗り状態にする
									painting_panel [x, my] = 1;
									painting_flag = true;
								}
							}
							// The delay is 4 per row of distance; 2 rows away gives TIME 8.
							int TIME = 0;
							if (y > my) {
								TIME = (y - my) * 4;
							} else {
								TIME = (my - y) * 4;
							}

							if (panelToColor [x, my] < 10 && panelToDrawable [x, my] > 0 && obstacle_type [x, my] != 2 && unique_effect [x, my] == 0 && unique_panel [panelToDrawable [x, my]] != 6) {
								bool Fflag = true;
								if (obstacle_panel [x, my] > 0) {
									set_timelag = TIME;
									Fflag = obstacle_damege_panel (x, my, 2, obstacle_damage);
									set_timelag = 0;
								}
								if (unique_add_panel [combocheck_data [x, my]] > 0) {
									Fflag = false;
								}
								if (Fflag) {
									score_count += 20;
									unique_add_panel [panelToDrawable [x, my]] = 0;
									new_panel_del (x, my);
									panelToColor [x, my] = 0;
									del_time_setlag [del_time_number [x, my]] = TIME;
									if (unique_panel [unique_data [x, my]] > 0) {
										unique_disposal (x, my, 0);
									}
								}
							} else if (painting_panel_out [x, my] == 1) {
								del_time_backimg [x, my] = del_time_setlag [del_time_number [x, my]] + TIME;
								Del_grass (x, my, 1);
							}
						}
					}
				}
			}
			// Second pass for columns: each queued column's id is written back into unique_data,
			// then unique panels are disposed of along column x for row indexes below MAX_X.
			for (int bome_counter = 0; bome_counter < bome_count; bome_counter++) {
				if (skill_arrow_target [bome_counter] != string.Empty) {
					string[] targetPanel = skill_arrow_target [bome_counter].Split (","[0]);
					x = int.Parse (targetPanel [0]);
					y = int.Parse (targetPanel [1]);
					unique_data [x, y] = int.Parse (targetPanel [2]);
				}
				for (int i = 0; i < MAX_X; i++) {
					if (unique_panel [unique_data [x, i]] > 0) {
						unique_disposal (x, i, 0);
					}
				}
			}
		}
		// Each of the bome_count shots picks one target cell. All lists are declared inside the
		// loop, so each shot scans the board as the previous shots left it.
		if (setType == 1) {
			for (int bome_counter = 0; bome_counter < bome_count; bome_counter++) {
				int selected_count = 0;
				// This is the main candidate list: coordinates and drawable of every removable
				// cell. The bomb, setX, imos, Shot and Shot_off arrays hold indexes into it.
				// getColor and Shot_impos keep their own coordinates.
				int[] selected_panel_x = new int[MAIN_PANEL];
				int[] selected_panel_y = new int[MAIN_PANEL];
				int[] selected_panel_number = new int[MAIN_PANEL];
				int[] selected_imos_panel_number = new int[MAIN_PANEL];
				int imos_panel_count = 0;
				int[] selected_bomb_panel_number = new int[MAIN_PANEL];
				int bomb_panel_count = 0;
				int[] selected_setX_panel_number = new int[MAIN_PANEL];
				int setX_panel_count = 0;
				int[] selected_getColor = new int[MAIN_PANEL];
				int[] selected_getColor_x = new int[MAIN_PANEL];
				int[] selected_getColor_y = new int[MAIN_PANEL];
				int getColor_count = 0;
				int[] selected_Shot_impos_number = new int[MAIN_PANEL];
				int[] selected_Shot_impos_y = new int[MAIN_PANEL];
				int Shot_impos_count = 0;
				int[] selected_Shot_off_number = new int[MAIN_PANEL];
				int Shot_off_count = 0;
				int[] selected_Shot_number = new int[MAIN_PANEL];
				int Shot_count = 0;
				int gameclear_target_check = 0;
				// shotCount collects the clear-goal slots (0..2) that are still open. Goal type 1
				// compares gameclear_count_s with gametarget_count; types 2 to 4 compare
				// gameclear_count_e. Type 2 counts only when the call cell is painted, and type 4
				// only once its counter is above 0.
				int[] shotCount = new int[3];
				int target_count = 0;
				int target_number = -1;
				for (int i = 0; i < 3; i++) {
					if (gameclear_target [i] == 1 && gameclear_count_s [i] < gametarget_count [i]) {
						shotCount [target_count] = i;
						target_count++;
						if (gametarget [i] == 12) {
							target_number = i;
						}
					}
					if (gameclear_target [i] == 2 && gameclear_count_e [i] < gametarget_count [i] && painting_panel [x, y] > 0) {
						shotCount [target_count] = i;
						target_count++;
					}
					if (gameclear_target [i] == 3 && gameclear_count_e [i] < gametarget_count [i]) {
						shotCount [target_count] = i;
						target_count++;
					}
					if (gameclear_target [i] == 4 && gameclear_count_e [i] < gametarget_count [i] && gameclear_count_e [i] > 0) {
						shotCount [target_count] = i;
						target_count++;
					}
				}
				// The integer Random.Range excludes its upper bound and returns 0 when
				// target_count is 0, so slot 0 is used when no goal is open. A type 1 goal with
				// gametarget 12 overrides the random pick; if there are several, the last one
				// wins.
				int targetNum = UnityEngine.Random.Range (0, target_count);
				gameclear_target_check = shotCount [targetNum];
				if (target_number >= 0) {
					gameclear_target_check = target_number;
				}
				// Cells with colour above 10 are collected only when the chosen goal type is 3.
				// They are the starting points of the path search below.
				for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++) {
					for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++) {
						if (panelToColor [i, j] > 10 && gameclear_target [gameclear_target_check] == 3) {
							selected_Shot_impos_number [Shot_impos_count] = i;
							selected_Shot_impos_y [Shot_impos_count] = j;
							Shot_impos_count++;
						}
					}
				}
				for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++) {
					for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++) {
						// Records painted-set cells with colour below 10 by drawable id and
						// position.
						if (painting_sets [i, j] > 0) {
							if (panelToColor [i, j] < 10) {
								selected_getColor [getColor_count] = panelToDrawable [i, j];
								selected_getColor_x [getColor_count] = i;
								selected_getColor_y [getColor_count] = j;
								getColor_count++;
							}
						}
						// A cell is a candidate when its colour is below 10, it has a drawable,
						// its unique_panel is not 6 and its obstacle_type is not 2.
						if (panelToColor [i, j] < 10 && panelToDrawable [i, j] > 0 && unique_panel [panelToDrawable [i, j]] != 6 && obstacle_type [i, j] != 2) {
							selected_panel_number [selected_count] = panelToDrawable [i, j];
							selected_panel_x [selected_count] = i;
							selected_panel_y [selected_count] = j;
							// For goal type 1 the bomb list takes cells with obstacle 8 or 9 when
							// gametarget is 12, and otherwise cells whose colour equals
							// gametarget.
							if (gameclear_target [gameclear_target_check] == 1) {
								if (gametarget [gameclear_target_check] == 12) {
									if (obstacle_panel [i, j] == 8 || obstacle_panel [i, j] == 9) {
										selected_bomb_panel_number [bomb_panel_count] = selected_count;
										bomb_panel_count++;
									}
								} else if (panelToColor [i, j] == gametarget [gameclear_target_check]) {
									selected_bomb_panel_number [bomb_panel_count] = selected_count;
									bomb_panel_count++;
								}
							}
							// targetX/targetY is a fixed cell, not the scanned one. When it is
							// painted, every unpainted candidate whose obstacle_type is not 2
							// qualifies.
							if (painting_panel [targetX, targetY] > 0 && obstacle_type [i, j] != 2 && painting_panel [i, j] == 0) {
								selected_setX_panel_number [setX_panel_count] = selected_count;
								setX_panel_count++;
							}
							// Obstacle 7 goes to the Shot_off list. For the gametarget values
							// listed, only the matching obstacle kinds enter the imos list; for
							// any other value fome_check stays false and every obstacle enters.
							// Obstacle 7 cells also reach the imos list, since their branch leaves
							// fome_check false.
							if (obstacle_panel [i, j] > 0) {

								bool fome_check = false;
								bool get_imos_flag = false;
								if (obstacle_panel [i, j] == 7) {
									get_imos_flag = false;
									selected_Shot_off_number [Shot_off_count] = selected_count;
									Shot_off_count++;
								} else {
									if (gametarget [gameclear_target_check] == 1) {
										if (obstacle_panel [i, j] == 3) {
											get_imos_flag = true;
										}
										if (obstacle_panel [i, j] == 4 && obstacle_in_panel [i, j] == 11) {
											get_imos_flag = true;
										}
										fome_check = true;
									}
									if (gametarget [gameclear_target_check] == 2) {
										if (obstacle_panel [i, j] == 4) {
											get_imos_flag = true;
										}
										fome_check = true;
									}
									if (gametarget [gameclear_target_check] == 3) {
										if (obstacle_panel [i, j] == 7) {
											get_imos_flag = true;
										}
										fome_check = true;
									}
									if (gametarget [gameclear_target_check] == 4) {
										if (obstacle_panel [i, j] == 9) {
											get_imos_flag = true;
										}
										if (obstacle_panel [i, j] == 4 && obstacle_in_panel [i, j] == 8) {
											get_imos_flag = true;
										}
										fome_check = true;
									}
									if (gametarget [gameclear_target_check] == 10) {
										if (obstacle_panel [i, j] == 10) {
											get_imos_flag = true;
										}
										fome_check = true;
									}
									//火炎爆撃の場合
									if (gametarget [gameclear_target_check] == 20 ||
										gametarget [gameclear_target_check] == 22 ||
										gametarget [gameclear_target_check] == 23 ||
										gametarget [gameclear_target_check] == 24) {
										if (obstacle_panel [i, j] == 30) {
											get_imos_flag = true;
										}
										fome_check = true;
									}
									if (gametarget [gameclear_target_check] == 33) {
										if (obstacle_panel [i, j] == 70) {
											get_imos_flag = true;
										}
										if (obstacle_panel [i, j] == 30) {
											get_imos_flag = true;
										}
										fome_check = true;
									}
									if (gametarget [gameclear_target_check] == 21) {
										if (obstacle_panel [i, j] == 70) {
											get_imos_flag = true;
										}
										fome_check = true;
									}
								}
								//イモビやロックパネルを取るか
								if (!fome_check) {
									get_imos_flag = true;
								}
								if (get_imos_flag) {
									selected_imos_panel_number [imos_panel_count] = selected_count;
									imos_panel_count++;
									// Wanted obstacle cells in row MAIN_MOVE_MAX_Y form a
									// preferred sub-list.
									if (MAIN_MOVE_MAX_Y == j) {
										selected_Shot_number [Shot_count] = selected_count;
										Shot_count++;
									}
								}
							}

							selected_count++;
						}
					}
				}
				// Index 0 is rerolled up to 11 times. With selected_count 0 or 1 the result is
				// always 0, so the shot below is skipped entirely.
				int shot_random = UnityEngine.Random.Range (0, selected_count);
				int while_count = 0;
				while (shot_random == 0) {
					shot_random = UnityEngine.Random.Range (0, selected_count);
					while_count++;
					if (while_count > 10) {
						break;
					}
				}

				// Target priority runs in this order: obstacle 7 cells, then wanted obstacles
				// (last-row ones first), then a cell found by path search, then the bomb list, the
				// setX list and the getColor list. If none applies, the random pick stays.
				if (shot_random > 0) {
					bool random_flag = false;
					if (Shot_off_count > 0) {
						int select_random = UnityEngine.Random.Range (0, Shot_off_count);
						shot_random = selected_Shot_off_number [select_random];
						random_flag = true;
					} else if (!random_flag && imos_panel_count > 0) {
						if (Shot_count > 0) {
							int select_random = UnityEngine.Random.Range (0, Shot_count);
							shot_random = selected_Shot_number [select_random];
							random_flag = true;
						} else {
							int select_random = UnityEngine.Random.Range (0, imos_panel_count);
							shot_random = selected_imos_panel_number [select_random];
							random_flag = true;
						}
					}

					// The path search starts at a random colour-above-10 cell. It follows
					// move_panel_link jumps ("x,y" strings) or move_panel directions (1 is x-1, 2
					// is x+1, 3 is y+1, 4 is y-1) until it reaches a removable cell. Example: a
					// cell with move_panel 2 at column 3 checks column 4. If that cell is not
					// removable and has no link, Start_x becomes 4 and the walk continues from
					// there.
					if (!random_flag && Shot_impos_count > 0) {
						int select_random = UnityEngine.Random.Range (0, Shot_impos_count);
						int Start_x = selected_Shot_impos_number [select_random];
						int Start_y = selected_Shot_impos_y [select_random];
						int change_x = 0;
						int change_y = 0;
						bool SrightFlag = true;
						while (SrightFlag) {
							int loop_prev_x = Start_x;
							int loop_prev_y = Start_y;
							// A link whose target is not removable still moves the search there,
							// and the next pass continues from the new cell.
							if (move_panel_link [Start_x, Start_y] != string.Empty) {
								if (0 <= move_panel_link [Start_x, Start_y].IndexOf (',')) {
									string[] checkArray = move_panel_link [Start_x, Start_y].Split (","[0]);
									Start_x = int.Parse (checkArray [0]);
									Start_y = int.Parse (checkArray [1]);
									if (panelToDrawable [Start_x, Start_y] > 0 &&
										unique_panel [panelToDrawable [Start_x, Start_y]] != 6 &&
										obstacle_type [Start_x, Start_y] != 2 && panelToColor [Start_x, Start_y] < 10) {
										random_flag = true;
										change_x = Start_x;
										change_y = Start_y;
										SrightFlag = false;
									}
								}
							} else if (move_panel [Start_x, Start_y] == 1) {
								//1マス前
								if ((Start_x - 1) >= 0) {
									if (panelToDrawable [Start_x - 1, Start_y] > 0 &&
										unique_panel [panelToDrawable [Start_x - 1, Start_y]] != 6 &&
										obstacle_type [Start_x - 1, Start_y] != 2 && panelToColor [Start_x - 1, Start_y] < 10) {
										random_flag = true;
										change_x = Start_x - 1;
										change_y = Start_y;
										SrightFlag = false;
									} else if (move_panel_link [Start_x - 1, Start_y] != string.Empty) {
										if (0 <= move_panel_link [Start_x - 1, Start_y].IndexOf (',')) {
											string[] checkArray = move_panel_link [Start_x - 1, Start_y].Split (","[0]);
											Start_x = int.Parse (checkArray [0]);
											Start_y = int.Parse (checkArray [1]);
											if (panelToDrawable [Start_x, Start_y] > 0 &&
												unique_panel [panelToDrawable [Start_x, Start_y]] != 6 &&
												obstacle_type [Start_x, Start_y] != 2 && panelToColor [Start_x, Start_y] < 10) {
												random_flag = true;
												change_x = Start_x;
												change_y = Start_y;
												SrightFlag = false;
											}
										}
									} else {
										Start_x--;
									}
								} else {
									// Stepping off the board ends the search without a result.
									SrightFlag = false;
								}
							} else if (move_panel [Start_x, Start_y] == 2) {
								//1マス前
								if ((Start_x + 1) <= MAIN_MOVE_MAX_X) {
									if (panelToDrawable [Start_x + 1, Start_y] > 0 &&
										unique_panel [panelToDrawable [Start_x + 1, Start_y]] != 6 &&
										obstacle_type [Start_x + 1, Start_y] != 2 && panelToColor [Start_x + 1, Start_y] < 10) {
										random_flag = true;
										change_x = Start_x + 1;
										change_y = Start_y;
										SrightFlag = false;
									} else if (move_panel_link [Start_x + 1, Start_y] != string.Empty) {
										if (0 <= move_panel_link [Start_x + 1, Start_y].IndexOf (',')) {
											string[] checkArray = move_panel_link [Start_x + 1, Start_y].Split (","[0]);
											Start_x = int.Parse (checkArray [0]);
											Start_y = int.Parse (checkArray [1]);
											if (panelToDrawable [Start_x, Start_y] > 0 &&
												unique_panel [panelToDrawable [Start_x, Start_y]] != 6
											    && obstacle_type [Start_x, Start_y] != 2 && panelToColor [Start_x, Start_y] < 10) {
												random_flag = true;
												change_x = Start_x;
												change_y = Start_y;
												SrightFlag = false;
											}
										}
									} else {
										Start_x++;
									}
								} else {
									SrightFlag = false;
								}
							} else if (move_panel [Start_x, Start_y] == 3) {
								//1マス前
								if ((Start_y + 1) <= MAIN_MOVE_MAX_Y) {
									if (panelToDrawable [Start_x, Start_y + 1] > 0 &&
										unique_panel [panelToDrawable [Start_x, Start_y + 1]] != 6 &&
										obstacle_type [Start_x, Start_y + 1] != 2 && panelToColor [Start_x, Start_y + 1] < 10) {
										random_flag = true;
										change_x = Start_x;
										change_y = Start_y + 1;
										SrightFlag = false;
									} else if (move_panel_link [Start_x, Start_y + 1] != string.Empty) {
										if (0 <= move_panel_link [Start_x, Start_y + 1].IndexOf (',')) {
											string[] checkArray = move_panel_link [Start_x, Start_y + 1].Split (","[0]);
											Start_x = int.Parse (checkArray [0]);
											Start_y = int.Parse (checkArray [1]);
											if (panelToDrawable [Start_x, Start_y] > 0 &&
												unique_panel [panelToDrawable [Start_x, Start_y]] != 6 &&
												obstacle_type [Start_x, Start_y] != 2 && panelToColor [Start_x, Start_y] < 10) {
												random_flag = true;
												change_x = Start_x;
												change_y = Start_y;
												SrightFlag = false;
											}
										}
									} else {
										Start_y++;
									}
								} else {
									SrightFlag = false;
								}
							} else if (move_panel [Start_x, Start_y] == 4) {
								//1マス前
								if ((Start_y - 1) >= 0) {
									if (panelToDrawable [Start_x, Start_y - 1] > 0 &&
										unique_panel [panelToDrawable [Start_x, Start_y - 1]] != 6 &&
										obstacle_type [Start_x, Start_y - 1] != 2 && panelToColor [Start_x, Start_y - 1] < 10) {
										random_flag = true;
										change_x = Start_x;
										change_y = Start_y - 1;
										SrightFlag = false;
									} else if (move_panel_link [Start_x, Start_y - 1] != string.Empty) {
										if (0 <= move_panel_link [Start_x, Start_y - 1].IndexOf (',')) {
											string[] checkArray = move_panel_link [Start_x, Start_y - 1].Split (","[0]);
											Start_x = int.Parse (checkArray [0]);
											Start_y = int.Parse (checkArray [1]);
											if (panelToDrawable [Start_x, Start_y] > 0 &&
												unique_panel [panelToDrawable [Start_x, Start_y]] != 6 &&
												obstacle_type [Start_x, Start_y] != 2 && panelToColor [Start_x, Start_y] < 10) {
												random_flag = true;
												change_x = Start_x;
												change_y = Start_y;
												SrightFlag = false;
											}
										}
									} else {
										Start_y--;
									}
								} else {
									SrightFlag = false;
								}
							}
							// A pass that did not move (no link, no direction, or a link without a
							// comma) ends the search, so the loop cannot spin on one cell.
							if (SrightFlag && loop_prev_x == Start_x && loop_prev_y == Start_y) {
								SrightFlag = false;
							}
						}



						// The found cell is written into slot 0 of the main list and picked by
						// index 0, replacing that slot's coordinates.
						if (random_flag) {
							shot_random = 0;
							selected_panel_x [0] = change_x;
							selected_panel_y [0] = change_y;
						}
					}
					if (!random_flag && bomb_panel_count > 0) {
						int select_random = UnityEngine.Random.Range (0, bomb_panel_count);
						shot_random = selected_bomb_panel_number [select_random];
						random_flag = true;
					}
					if (!random_flag && setX_panel_count > 0) {
						int select_random = UnityEngine.Random.Range (0, setX_panel_count);
						shot_random = selected_setX_panel_number [select_random];
						random_flag = true;
					}
					if (!random_flag && getColor_count > 0) {
						int select_random = UnityEngine.Random.Range (0, getColor_count);
						// Here the drawable id itself serves as the slot index, and that slot's
						// coordinates are replaced with the getColor cell's position.
						shot_random = selected_getColor [select_random];
						selected_panel_x [shot_random] = selected_getColor_x [select_random];
						selected_panel_y [shot_random] = selected_getColor_y [select_random];
						random_flag = true;
					}

					int shotX = selected_panel_x [shot_random];
					int shotY = selected_panel_y [shot_random];

					unique_add_panel [panelToDrawable [shotX, shotY]] = 0;

					// Paint reaches the target as value 4 only when the shooting cell is painted
					// and the target is not.
					if (painting_panel [x, y] > 0 && painting_panel [shotX, shotY] == 0) {
						painting_panel [shotX, shotY] = 4;
					}
					// The target cell records that it was shot and stores the coordinates of the
					// cell the shot came from.
					shot_data [shotX, shotY] = 1;
					shot_setX [shotX, shotY] = x;
					shot_setY [shotX, shotY] = y;
					shot_flag = true;
					bool bom_check_flag = true;
					// The target goes back into skill_arrow_target in the "x,y,id" form that
					// setType 5 parses.
					skill_arrow_target [bome_counter] = shotX + "," + shotY + "," + panelToDrawable [shotX, shotY];
					// Any obstacle whose obstacle_type is not 2 stops direct removal. Only
					// obstacle values 3 and up take damage, delayed by the shooting cell's
					// del_time_setlag entry; values 1 and 2 leave the cell as it is.
					if (obstacle_panel [shotX, shotY] > 0 && obstacle_type [shotX, shotY] != 2) {
						bom_check_flag = false;
						if (obstacle_panel [shotX, shotY] >= 3) {
							del_time_count [shotX, shotY] += del_time_setlag [del_time_number [x, y]];
							shot_lag [shotX, shotY] = del_time_number [x, y];
							del_time_lag [shotX, shotY] = 2;
							obstacle_damege_panel (shotX, shotY, 2, obstacle_damage);

						}
					}
					// A colour above 10 also blocks removal.
					if (panelToColor [shotX, shotY] > 10) {
						bom_check_flag = false;
					}

                    // An empty target cell (drawable 0) loses only its grass, and only when
                    // painting_panel_out is 1.
                    if (panelToDrawable[shotX,shotY] == 0)
                    {
                        if (painting_panel_out[shotX, shotY] == 1)
                        {
                            del_time_backimg[shotX, shotY] = del_time_setlag[del_time_number[x, y]] + 35;
                            Del_grass(shotX, shotY, 1);
                        }
                    }
                    else if (bom_check_flag) {
						// The removal delay comes from the shooting cell's del_time_setlag entry.
						// Grass follows 35 later and is removed for any positive
						// painting_panel_out.
						score_count += 20;

						del_time_lag [shotX, shotY] = 2;
						del_time_count [shotX, shotY] += del_time_setlag [del_time_number [x, y]];
						shot_lag [shotX, shotY] = del_time_number [x, y];
						new_panel_del (shotX, shotY);
						panelToColor [shotX, shotY] = 0;
						if (painting_panel_out [shotX, shotY] >= 1) {
							del_time_backimg [shotX, shotY] = del_time_setlag [del_time_number [x, y]] + 35;
							Del_grass (shotX, shotY, 1);
						}
                        

                        if (unique_panel[unique_data[shotX, shotY]] > 0)
                        {
                            unique_disposal(shotX, shotY, 0);
                        }
                    }
				}
			}

		}
		// Square blast. TargetX/TargetY keep the call cell, where the effects are placed. The
		// blast area is centred on the cell parsed from each queued skill_arrow_target entry, and
		// that slot is then cleared.
		if (setType == 5) {
			int TargetX = x;
			int TargetY = y;
			if (power == 3) {
				if (menu.player_se) {
					bomb03.PlayOneShot (bomb03.clip);
				}
			}
			if (power == 5) {
				if (menu.player_se) {
					bomb_bomb01.PlayOneShot (bomb_bomb01.clip);
				}
			}
			for (int bome_counter = 0; bome_counter < bome_count; bome_counter++) {
				if (skill_arrow_target [bome_counter] != string.Empty) {
					string[] posion = skill_arrow_target [bome_counter].Split (","[0]);
					x = int.Parse (posion [0]);
					y = int.Parse (posion [1]);
					skill_arrow_target [bome_counter] = string.Empty;
					setBom [bpanel_count [x, y]].transform.localPosition = new Vector3 (setPanelPos [TargetX], setPanelPos [TargetY], 0);
					setWave [bpanel_count [x, y]].transform.localPosition = new Vector3 (setPanelPos [TargetX], setPanelPos [TargetY], 0);
				} else {
					// With an empty slot, x and y stay as they are: the call cell for the first
					// blast, or the last parsed cell after that.
					setBom [bpanel_count [x, y]].transform.localPosition = new Vector3 (setPanelPos [TargetX], setPanelPos [TargetY], 0);
					setWave [bpanel_count [x, y]].transform.localPosition = new Vector3 (setPanelPos [TargetX], setPanelPos [TargetY], 0);
				}
				setWaveCount [x, y] = 1;
				setWaveNum [x, y] = bpanel_count [x, y];
				setBom [bpanel_count [x, y]].gameObject.SetActive (true);
				setBom [bpanel_count [x, y]].Play ();

				// The effect scale grows linearly with power.
				setBom [bpanel_count [x, y]].transform.localScale = new Vector3 (pW * power / w, pW * power / w, pW * power / w);
				setWave [bpanel_count [x, y]].gameObject.SetActive (true);
				setWave [bpanel_count [x, y]].transform.localPosition -= new Vector3 (0, 0, 25);
				// The area runs from x_min to x_max - 1 on each axis. power 3 gives -2..2, a 5x5
				// square: its inner 3x3 is cleared and its one-cell outer ring is pushed. power 5
				// gives 7x7 with a 5x5 core, and power 1 gives 3x3 around a single cell.
				int x_min = -2;
				x_min = (power - 1) / -2 - 1;
				int x_max = 3;
				x_max = (power - 1) / 2 + 2;
				int y_min = -2;
				y_min = (power - 1) / -2 - 1;
				int y_max = 3;
				y_max = (power - 1) / 2 + 2;
				for (int i = x_min; i < x_max; i++) {
					for (int j = y_min; j < y_max; j++) {
						// Cells outside the board or with obstacle_type 2 are skipped in both the
						// ring and the core.
						if ((i + x >= 0 && i + x < MAX_X) && (j + y >= 0 && j + y < MAX_Y) && obstacle_type [x + i, y + j] != 2) {
							// Ring cells are not removed; they get a push instead.
							// impulse_number_box takes the drawable, and impulse_times drops by 16
							// plus the centre's del_time_count.
							if (x_min == i || x_max - 1 == i || y_min == j || y_max - 1 == j) {
								if (panelToDrawable [x + i, y + j] > 0) {
									if (impulse_check_box [x + i, y + j] == 0) {
										impulse_number_box [x + i, y + j] = panelToDrawable [x + i, y + j];
										impulse_times [x + i, y + j] -= (16 + del_time_count [x, y]);
										// The direction code depends on position. Corners: 6 (min
										// x, min y), 7 (min x, max y), 8 (max x, max y), 5 (max x,
										// min y). Edges: 2 (min x), 1 (max x), 3 (max y), 4 (min
										// y).
										if (x_min == i && y_min == j) {
											impulse_check_box [x + i, y + j] = 6;
										} else if (x_min == i && y_max - 1 == j) {
											impulse_check_box [x + i, y + j] = 7;
										} else if (x_max - 1 == i && y_max - 1 == j) {
											impulse_check_box [x + i, y + j] = 8;
										} else if (x_max - 1 == i && y_min == j) {
											impulse_check_box [x + i, y + j] = 5;
										} else if (x_min == i) {
											impulse_check_box [x + i, y + j] = 2;
										} else if (x_max - 1 == i) {
											impulse_check_box [x + i, y + j] = 1;
										} else if (y_max - 1 == j) {
											impulse_check_box [x + i, y + j] = 3;
										} else if (y_min == j) {
											impulse_check_box [x + i, y + j] = 4;
										}
										impulse_check_flag = true;
									} else if (impulse_check_box [x + i, y + j] < 9) {
										// A cell already coded by an earlier ring gets 9; values
										// of 9 and above are left unchanged.
										impulse_check_box [x + i, y + j] = 9;
										impulse_check_flag = true;
									}
								}
							} else {

								// Core cells are painted when the blast centre is painted, and
								// painting_flag is raised even if nothing new was painted.
								if (painting_panel [x, y] > 0) {
									if (painting_panel [x + i, y + j] == 0) {
										painting_panel [x + i, y + j] = 1;
									}
									painting_flag = true;
								}
								// Same test as the line sweeps, except that unique_effect is not
								// checked.
								if (panelToColor [x + i, y + j] < 10 &&
									unique_panel [panelToDrawable [x + i, y + j]] != 6
								    && panelToDrawable [x + i, y + j] > 0
								    && obstacle_type [x + i, y + j] != 2) {
									bool Fflag = true;
									// Before the damage call, the cell's own del_time_setlag entry
									// plus 20 is added to del_time_count. If the cell is then
									// removed, the same amount is added again below.
									if (obstacle_panel [x + i, y + j] > 0) {
										del_time_lag [x + i, y + j] = 3;
										del_movees_spFlag [panelToDrawable [x + i, y + j]] = true;
										del_time_lag [x + i, y + j] = 4;
										del_time_count [x + i, y + j] += (del_time_setlag [del_time_number [x + i, y + j]] + 20);
										Fflag = obstacle_damege_panel (x + i, y + j, 2, obstacle_damage);
									}

									// A positive unique_add_panel entry for the cell's
									// combocheck_data id prevents removal.
									if (unique_add_panel [combocheck_data [x + i, y + j]] > 0) {
										Fflag = false;
									}

									if (Fflag) {
										score_count += 20;
										unique_add_panel [panelToDrawable [x + i, y + j]] = 0;
										del_movees_spFlag [panelToDrawable [x + i, y + j]] = true;
										// setWaveStandby marks the removed cell, and its removal
										// waits the cell's own lag plus 20.
										setWaveStandby [x + i, y + j] = 1;
										del_time_lag [x + i, y + j] = 4;
										del_time_count [x + i, y + j] += (del_time_setlag [del_time_number [x + i, y + j]] + 20);
										new_panel_del (x + i, y + j);
										panelToColor [x + i, y + j] = 0;



										if (unique_panel [unique_data [x + i, y + j]] > 0) {
											unique_disposal (x + i, y + j, 0);
										}
									}

								} else if (painting_panel_out [x + i, y + j] == 1) {
									// Cells that cannot be removed but have painting_panel_out 1
									// lose their grass after the cell's own lag plus 20.
									del_time_backimg [x + i, y + j] = del_time_setlag [del_time_number [x + i, y + j]] + 20;
									Del_grass (x + i, y + j, 1);
								}
							}
						}
					}
				}
			}
		}
	}
}
