/*
 * Advances one of several board-clearing effects by one step per call, choosing the effect from
 * copulation and its stage from copulation_phase, and timing every stage against
 * copulation_moveTime, which the last line raises by one on each call. The effects are line sweeps
 * and three-wide sweeps from the cell in panelToXY[1], a shot at a chosen cell followed by a blast
 * or a sweep, staggered trails to every panel of the most common color, a whole-board clear, a 5x5
 * clear, and three shots at once. Cells are removed through new_panel_del, damaged through
 * obstacle_damege_panel, and painted by writing painting_panel. Each effect ends by setting
 * copulation_phase to 0 and copulation_moveFlag to false.
 */
using System; using UnityEngine;

public partial class puzzle_main : MonoBehaviour {
	/// <summary>
	/// Runs one step per call. Most cases begin at phase 1, but case 11 acts only when
	/// copulation_phase is already 2, and case 10 acts for any phase of 1 or more. The phase blocks
	/// are tested in ascending order, so a phase changed partway through a call is usually picked
	/// up by a later block in the same call. One call can therefore finish one stage and start the
	/// next.
	/// </summary>
	void copulation_move() {
		// Case 1 is a cross made of two line sweeps from the cell in panelToXY[1]. Phase 1 sweeps
		// vertically and phase 2 horizontally, one cell further every four calls.
		if (copulation == 1) {
			// targetX and targetY are shared fields, so they are rewritten from panelToXY[1] on
			// every call while this case runs.
			targetX = panelToXY[1, 0];
			targetY = panelToXY[1, 1];
			// Runs on every call of the case. When either of the two cells in panelToXY carries
			// painting 2, painting_flag is raised and whichever of the two is still at 0 is set to
			// 1.
			if (painting_panel[targetX, targetY] == 2 || painting_panel[panelToXY[0, 0], panelToXY[0, 1]] == 2) {
				painting_flag = true;
				if (painting_panel[targetX, targetY] == 0) painting_panel[targetX, targetY] = 1;
				if (painting_panel[panelToXY[0, 0], panelToXY[0, 1]] == 0) painting_panel[panelToXY[0, 0], panelToXY[0, 1]] = 1;
			}
			if (copulation_phase == 1) {
				int end = 0;
				// The sound, the fire effect and the lane-flag reset happen only on the call where
				// copulation_moveTime is 0. Phase 1 must therefore be entered with the counter at
				// 0, or this setup is skipped.
				if (copulation_moveTime == 0) {
					if (menu.player_se) {
						vh_bomb05.PlayOneShot (vh_bomb05.clip);
					}
					// The fire particle slot is chosen by del_time_number of the origin cell and
					// placed at the matching _del_panel position. The same slot is restarted for
					// the horizontal sweep at the end of phase 1.
					setFire[del_time_number[targetX, targetY]].gameObject.SetActive(true);
					setFire[del_time_number[targetX, targetY]].transform.localPosition = _del_panel[del_time_number[targetX, targetY]].transform.localPosition;
					setFire[del_time_number[targetX, targetY]].Play();
					setFire[del_time_number[targetX, targetY]].transform.localEulerAngles = new Vector3(90.0f, -90.0f, 0.0f);
					// The outer system and its fire_02 child get the same start color, which
					// differs from the one used for the horizontal sweep.
					setFire[del_time_number[targetX, targetY]].startColor = new Color(219.0f / 255.0f, 68.0f / 255.0f, 0.0f / 255.0f);
					shake_flag = true;
					ParticleSystem partic = setFire[del_time_number[targetX, targetY]].transform.Find("fire_02").GetComponent<ParticleSystem>();
					partic.startColor = new Color(219.0f / 255.0f, 68.0f / 255.0f, 0.0f / 255.0f);
					// The lane flags for all four directions are cleared here, right and left
					// included, because phase 2 does not reset them before its own sweep.
					up_painting_flag[0] = 0;
					do_painting_flag[0] = 0;
					le_painting_flag[0] = 0;
					ri_painting_flag[0] = 0;
				}
				// A step happens only when the counter is a multiple of 4. copulation_moveCount is
				// raised before it is used, so the first step reaches distance 1 and the sweep
				// never handles the origin cell itself.
				if (copulation_moveTime % 4 == 0) {
					copulation_moveCount++;
					//up
					if (targetY + copulation_moveCount < MAX_Y) {
						if (copulation_moveCount > 0) {
							// The up lane flag is sticky. Once the previous cell in this direction
							// (distance k-1) has any painting, every later unpainted cell in the
							// lane is painted 1 and given painting_lag 1. Example: with the origin
							// painted 1, the flag rises at k=1 and the cell at distance 1 is
							// painted if it was 0. At k=2 the flag is already set, so painting
							// continues.
							if (painting_panel[targetX, targetY + (copulation_moveCount - 1)] >= 1) up_painting_flag[0] = 1;
							if (painting_panel[targetX, targetY + (copulation_moveCount - 0)] == 0 && up_painting_flag[0] == 1) {
								painting_panel[targetX, targetY + (copulation_moveCount - 0)] = 1;
								painting_lag[targetX, targetY + (copulation_moveCount - 0)] = 1;
								painting_flag = true;
							}
						}
						// A cell is cleared only if its color is below 11, it has a drawable panel
						// (panelToDrawable above 0) and its obstacle_type is not 2. Any other cell
						// falls to the grass branch below.
						if (panelToColor[targetX, targetY + copulation_moveCount] < 11 && panelToDrawable[targetX, targetY + copulation_moveCount] > 0 && obstacle_type[targetX, targetY + copulation_moveCount] != 2) {
							bool check = true;
							// obstacle_damege_panel is called before the unique_add_panel test. A
							// covered cell therefore still takes the obstacle damage even when the
							// later test blocks its removal. The return value decides whether the
							// cell is removed.
							if (obstacle_panel[targetX, targetY + copulation_moveCount] > 0) {
								check = obstacle_damege_panel(targetX, targetY + copulation_moveCount, 2, obstacle_damage);
							}
							if (unique_add_panel[panelToDrawable[targetX, targetY + copulation_moveCount]] > 0) {
								check = false;
							}
							// Removal adds 20 to score_count, clears unique_add_panel and sets
							// del_movees_spFlag for the drawable index, and deletes the cell
							// through new_panel_del. panelToColor is zeroed only after
							// new_panel_del has run.
							if (check) {
								score_count += 20.0f;
								unique_add_panel[panelToDrawable[targetX, targetY + copulation_moveCount]] = 0;
								del_movees_spFlag[panelToDrawable[targetX, targetY + copulation_moveCount]] = true;
								new_panel_del(targetX, targetY + copulation_moveCount);
								panelToColor[targetX, targetY + copulation_moveCount] = 0;
							}
						} else {
							// A cell that is not cleared but has painting_panel_out 1 gets its
							// background delay from del_time_setlag at its own del_time_number.
							// Del_grass is then called with 1.
							if (painting_panel_out[targetX, targetY + copulation_moveCount] == 1) {
								del_time_backimg[targetX, targetY + copulation_moveCount] = del_time_setlag[del_time_number[targetX, targetY + copulation_moveCount]];
								Del_grass(targetX, targetY + copulation_moveCount, 1);
							}
						}
					}
					else { end++; }
					//down
					if (targetY - copulation_moveCount >= 0) {
						// Mirrors the up lane, moving toward y = 0 with its own sticky flag
						// do_painting_flag[0].
						if (copulation_moveCount > 0) {
							if (painting_panel[targetX, targetY - (copulation_moveCount - 1)] >= 1) do_painting_flag[0] = 1;
							if (painting_panel[targetX, targetY - (copulation_moveCount - 0)] == 0  && do_painting_flag[0] == 1) {
								painting_panel[targetX, targetY - (copulation_moveCount - 0)] = 1;
								painting_lag[targetX, targetY - (copulation_moveCount - 0)] = 1;
								painting_flag = true;
							}
						}
						if (panelToColor[targetX, targetY - copulation_moveCount] < 11 && panelToDrawable[targetX, targetY - copulation_moveCount] > 0 && obstacle_type[targetX, targetY - copulation_moveCount] != 2) {
							bool check = true;
							if (obstacle_panel[targetX, targetY - copulation_moveCount] > 0) {
								check = obstacle_damege_panel(targetX, targetY - copulation_moveCount, 2, obstacle_damage);
							}
							if (unique_add_panel[panelToDrawable[targetX, targetY - copulation_moveCount]] > 0) {
								check = false;
							}
							if (check) {
								score_count += 20.0f;
								unique_add_panel[panelToDrawable[targetX, targetY - copulation_moveCount]] = 0;
								del_movees_spFlag[panelToDrawable[targetX, targetY - copulation_moveCount]] = true;
								new_panel_del(targetX, targetY - copulation_moveCount);
								panelToColor[targetX, targetY - copulation_moveCount] = 0;
							}
						} else {
							if (painting_panel_out[targetX, targetY - copulation_moveCount] == 1) {
								del_time_backimg[targetX, targetY - copulation_moveCount] = del_time_setlag[del_time_number[targetX, targetY - copulation_moveCount]];
								Del_grass(targetX, targetY - copulation_moveCount, 1);
							}
						}
					}
					else { end++; }
					// end counts the directions that ran off the board on this step, and the phase
					// ends only when both are out in the same step. Example: with targetY 2 and
					// MAX_Y 7, up is valid for distances 1 to 4 and down for 1 to 2. end reaches 2
					// at distance 5, on the fifth step, at copulation_moveTime 16.
					if (end >= 2) {
						// Phase 2 is set inside this call, and the phase 2 block below runs right
						// after it. copulation_moveTime is unchanged and still a multiple of 4, so
						// the first horizontal step happens in this same call.
						copulation_phase = 2;
						copulation_moveCount = 0;
						//fire
						if (menu.player_se) {
							vh_bomb05.PlayOneShot (vh_bomb05.clip);
						}
						// The same fire slot is restarted with a blue start color. Its rotation
						// has 0 instead of 90 as the first angle, turning the effect for the
						// horizontal sweep.
						setFire[del_time_number[targetX, targetY]].gameObject.SetActive(true);
						setFire[del_time_number[targetX, targetY]].startColor = new Color(81.0f / 255.0f, 147.0f / 255.0f, 255.0f / 255.0f);
						setFire[del_time_number[targetX, targetY]].transform.localEulerAngles = new Vector3(0.0f, -90.0f, 0.0f);
						shake_flag = true;
						ParticleSystem partic = setFire[del_time_number[targetX, targetY]].transform.Find("fire_02").GetComponent<ParticleSystem>();
						partic.startColor = new Color(81.0f / 255.0f, 147.0f / 255.0f, 255.0f / 255.0f);
						setFire[del_time_number[targetX, targetY]].Play();
					}
				}
			}
			// Phase 2 sweeps right and left from the origin using the ri and le lane flags. The
			// clear and paint rules are the same as in the vertical sweep.
			if (copulation_phase == 2) {
				int end = 0;
				// moveCount was reset to 0 at the end of phase 1, so the first horizontal step
				// again reaches distance 1.
				if (copulation_moveTime % 4 == 0) {
					copulation_moveCount++;
					//right
					if (targetX + copulation_moveCount < MAX_X) {
						// The right lane uses the sticky flag ri_painting_flag[0] and reaches
						// cells up to MAX_X - 1.
						if (copulation_moveCount > 0) {
							if (painting_panel[targetX + (copulation_moveCount - 1), targetY] >= 1) ri_painting_flag[0] = 1;
							if (painting_panel[targetX + (copulation_moveCount - 0), targetY] == 0 && ri_painting_flag[0] == 1) {
								painting_panel[targetX + (copulation_moveCount - 0), targetY] = 1;
								painting_lag[targetX + (copulation_moveCount - 0), targetY] = 1;
								painting_flag = true;
							}
						}
						if (panelToColor[targetX + copulation_moveCount, targetY] < 11 && panelToDrawable[targetX + copulation_moveCount, targetY] > 0 && obstacle_type[targetX + copulation_moveCount, targetY] != 2) {
							bool check = true;
							if (obstacle_panel[targetX + copulation_moveCount, targetY] > 0) {
								check = obstacle_damege_panel(targetX + copulation_moveCount, targetY, 2, obstacle_damage);
							}
							if (unique_add_panel[panelToDrawable[targetX + copulation_moveCount, targetY]] > 0) {
								check = false;
							}
							if (check) {
								score_count += 20.0f;
								unique_add_panel[panelToDrawable[targetX + copulation_moveCount, targetY]] = 0;
								del_movees_spFlag[panelToDrawable[targetX + copulation_moveCount, targetY]] = true;
								new_panel_del(targetX + copulation_moveCount, targetY);
								panelToColor[targetX + copulation_moveCount, targetY] = 0;
							}
						} else {
							if (painting_panel_out[targetX + copulation_moveCount, targetY] == 1) {
								del_time_backimg[targetX + copulation_moveCount, targetY] = del_time_setlag[del_time_number[targetX + copulation_moveCount, targetY]];
								Del_grass(targetX + copulation_moveCount, targetY, 1);
							}
						}
					}
					else { end++; }
					//left
					if (targetX - copulation_moveCount >= 0) {
						// The left lane mirrors the right one, moving toward x = 0 with
						// le_painting_flag[0].
						if (copulation_moveCount > 0) {
							if (painting_panel[targetX - (copulation_moveCount - 1), targetY] >= 1) le_painting_flag[0] = 1;
							if (painting_panel[targetX - (copulation_moveCount - 0), targetY] == 0 && le_painting_flag[0] == 1) {
								painting_panel[targetX - (copulation_moveCount - 0), targetY] = 1;
								painting_lag[targetX - (copulation_moveCount - 0), targetY] = 1;
								painting_flag = true;
							}
						}
						if (panelToColor[targetX - copulation_moveCount, targetY] < 11 && panelToDrawable[targetX - copulation_moveCount, targetY] > 0 && obstacle_type[targetX - copulation_moveCount, targetY] != 2) {
							bool check = true;
							if (obstacle_panel[targetX - copulation_moveCount, targetY] > 0) {
								check = obstacle_damege_panel(targetX - copulation_moveCount, targetY, 2, obstacle_damage);
							}
							if (unique_add_panel[panelToDrawable[targetX - copulation_moveCount, targetY]] > 0) {
								check = false;
							}
							if (check) {
								score_count += 20.0f;
								unique_add_panel[panelToDrawable[targetX - copulation_moveCount, targetY]] = 0;
								del_movees_spFlag[panelToDrawable[targetX - copulation_moveCount, targetY]] = true;
								new_panel_del(targetX - copulation_moveCount, targetY);
								panelToColor[targetX - copulation_moveCount, targetY] = 0;
							}
						} else {
							if (painting_panel_out[targetX - copulation_moveCount, targetY] == 1) {
								del_time_backimg[targetX - copulation_moveCount, targetY] = del_time_setlag[del_time_number[targetX - copulation_moveCount, targetY]];
								Del_grass(targetX - copulation_moveCount, targetY, 1);
							}
						}
					}
					else { end++; }
				}
				// This test sits outside the step block, but end is only raised inside it, so end
				// can be 2 only on a stepping call.
				if (end == 2) {
					// This ending also resets copulation_moveTime to 0. The last line of the
					// method still raises it, so the counter leaves this call as 1.
					copulation_moveTime = 0;
					copulation_moveCount = 0;
					copulation_phase = 0;
					copulation_moveFlag = false;
				}
			}
		}
		// Case 2 builds three-wide bands. Phase 1 sweeps a vertical band of three columns, and
		// phase 3 sweeps a horizontal band of three rows, stepping every third call. Phase 2 is
		// not used.
		if (copulation == 2) {
			targetX = panelToXY[1, 0];
			targetY = panelToXY[1, 1];
			if (painting_panel[targetX, targetY] == 2 || painting_panel[panelToXY[0, 0], panelToXY[0, 1]] == 2) {
				painting_flag = true;
				if (painting_panel[targetX, targetY] == 0) painting_panel[targetX, targetY] = 1;
				if (painting_panel[panelToXY[0, 0], panelToXY[0, 1]] == 0) painting_panel[panelToXY[0, 0], panelToXY[0, 1]] = 1;
			}
			// Lane index 0 is the origin column, 1 is the column at targetX + 1 and 2 is the
			// column at targetX - 1. Each direction keeps its own flag for each lane.
			if (copulation_phase == 1) {
				if (copulation_moveTime == 0) {
					// All twelve lane flags are cleared at the start of the effect. The ri and le
					// flags are not reset again before phase 3, so the values set here carry into
					// the horizontal band.
					for (int i = 0; i < 3; i++) {
						up_painting_flag[i] = 0;
						do_painting_flag[i] = 0;
						le_painting_flag[i] = 0;
						ri_painting_flag[i] = 0;
					}
					// If either cell in panelToXY already holds painting 1, every lane in every
					// direction starts with its flag raised, so the bands paint from their first
					// cell. After the promotion step above, a 2 on one of the two cells has turned
					// a 0 on the other into 1, which also triggers this.
					if (painting_panel[targetX, targetY] == 1) {
						for (int i = 0; i < 3; i++) {
							up_painting_flag[i] = 1;
							do_painting_flag[i] = 1;
							le_painting_flag[i] = 1;
							ri_painting_flag[i] = 1;
						}
					}
					
					// Same test for the other cell; either cell is enough.
					if (painting_panel[panelToXY[0, 0], panelToXY[0, 1]] == 1) {
						for (int i = 0; i < 3; i++) {
							up_painting_flag[i] = 1;
							do_painting_flag[i] = 1;
							le_painting_flag[i] = 1;
							ri_painting_flag[i] = 1;
						}
					}
					

					if (menu.player_se) {
						bomb_vh_bomb.PlayOneShot (bomb_vh_bomb.clip);
					}
					// tri_fire1 holds three emitters, fire_01, fire_02 and fire_03, placed at
					// -bpW, 0 and bpW along the effect's local x so that they cover the three
					// columns. Each emitter and its _2 child get the same start color.
					tri_fire1.gameObject.SetActive(true);
					tri_fire1.Play();
					ParticleSystem partic = tri_fire1.transform.Find("fire_01").GetComponent<ParticleSystem>();
					partic.transform.localPosition = new Vector3(-bpW, 0.0f, 0.0f);
					partic.startColor = new Color(219.0f / 255.0f, 68.0f / 255.0f, 0.0f / 255.0f);
					ParticleSystem partic2 = partic.transform.Find("fire_01_2").GetComponent<ParticleSystem>();
					partic2.startColor = new Color(219.0f / 255.0f, 68.0f / 255.0f, 0.0f / 255.0f);
					
					partic = tri_fire1.transform.Find("fire_02").GetComponent<ParticleSystem>();
					partic.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					partic.startColor = new Color(219.0f / 255.0f, 68.0f / 255.0f, 0.0f / 255.0f);
					partic2 = partic.transform.Find("fire_02_2").GetComponent<ParticleSystem>();
					partic2.startColor = new Color(219.0f / 255.0f, 68.0f / 255.0f, 0.0f / 255.0f);
					
					partic = tri_fire1.transform.Find("fire_03").GetComponent<ParticleSystem>();
					partic.transform.localPosition = new Vector3(bpW, 0.0f, 0.0f);
					partic.startColor = new Color(219.0f / 255.0f, 68.0f / 255.0f, 0.0f / 255.0f);
					partic2 = partic.transform.Find("fire_03_2").GetComponent<ParticleSystem>();
					partic2.startColor = new Color(219.0f / 255.0f, 68.0f / 255.0f, 0.0f / 255.0f);
					
					// The whole group is then moved to the origin's _del_panel position with zero
					// rotation.
					tri_fire1.transform.localPosition = _del_panel[del_time_number[targetX, targetY]].transform.localPosition;
					tri_fire1.transform.localEulerAngles = new Vector3(0.0f,0.0f,0.0f);
					shake_flag = true;
				}
				// end is declared outside the step block. On calls without a step it stays 0, so
				// the phase cannot end on those calls.
				int end = 0;
				// Steps come every third call, one cell further each time, starting at distance 1
				// on the call where copulation_moveTime is 0.
				if (copulation_moveTime % 3 == 0) {
					copulation_moveCount++;
					//up
					if (targetY + copulation_moveCount < MAX_Y) {
						// Center column, up direction. Only the center column's bounds decide
						// whether this direction counts toward end. The side columns are handled
						// inside this block, so they stop together with it.
						if (copulation_moveCount > 0) {
							if (painting_panel[targetX, targetY + (copulation_moveCount - 1)] >= 1) up_painting_flag[0] = 1;
							if (painting_panel[targetX, targetY + (copulation_moveCount - 0)] == 0 && up_painting_flag[0] == 1) {
								painting_panel[targetX, targetY + (copulation_moveCount - 0)] = 1;
								painting_lag[targetX, targetY + (copulation_moveCount - 0)] = 1;
								painting_flag = true;
							}
						}
						if (panelToColor[targetX, targetY + copulation_moveCount] < 11 && panelToDrawable[targetX, targetY + copulation_moveCount] > 0 && obstacle_type[targetX, targetY + copulation_moveCount] != 2) {
							bool check = true;
							if (obstacle_panel[targetX, targetY + copulation_moveCount] > 0) {
								check = obstacle_damege_panel(targetX, targetY + copulation_moveCount, 2, obstacle_damage);
							}
							if (unique_add_panel[panelToDrawable[targetX, targetY + copulation_moveCount]] > 0) {
								check = false;
							}
							if (check) {
								score_count += 20.0f;
								unique_add_panel[panelToDrawable[targetX, targetY + copulation_moveCount]] = 0;
								del_movees_spFlag[panelToDrawable[targetX, targetY + copulation_moveCount]] = true;
								new_panel_del(targetX, targetY + copulation_moveCount);
								panelToColor[targetX, targetY + copulation_moveCount] = 0;
							}
						} else {
							if (painting_panel_out[targetX, targetY + copulation_moveCount] == 1) {
								del_time_backimg[targetX, targetY + copulation_moveCount] = del_time_setlag[del_time_number[targetX, targetY + copulation_moveCount]];
								Del_grass(targetX, targetY + copulation_moveCount, 1);
							}
						}
						//right
						if (targetX + 1 < MAX_X) {
							// The side column at targetX + 1 uses up_painting_flag[1]. It is
							// skipped when it lies beyond MAX_X - 1, and its y is already known to
							// be in range from the center check.
							if (copulation_moveCount > 0) {
								if (painting_panel[targetX + 1, targetY + (copulation_moveCount - 1)] >= 1) up_painting_flag[1] = 1;
								if (painting_panel[targetX + 1, targetY + (copulation_moveCount - 0)] == 0 && up_painting_flag[1] == 1) {
									painting_panel[targetX + 1, targetY + (copulation_moveCount - 0)] = 1;
									painting_lag[targetX + 1, targetY + (copulation_moveCount - 0)] = 1;
									painting_flag = true;
								}
							}
							if (panelToColor[targetX + 1, targetY + copulation_moveCount] < 11 && panelToDrawable[targetX + 1, targetY + copulation_moveCount] > 0 && obstacle_type[targetX + 1, targetY + copulation_moveCount] != 2) {
								bool check = true;
								if (obstacle_panel[targetX + 1, targetY + copulation_moveCount] > 0) {
									check = obstacle_damege_panel(targetX + 1, targetY + copulation_moveCount, 2, obstacle_damage);
								}
								if (unique_add_panel[panelToDrawable[targetX + 1, targetY + copulation_moveCount]] > 0) {
									check = false;
								}
								if (check) {
									score_count += 20.0f;
									unique_add_panel[panelToDrawable[targetX + 1, targetY + copulation_moveCount]] = 0;
									del_movees_spFlag[panelToDrawable[targetX + 1, targetY + copulation_moveCount]] = true;
									new_panel_del(targetX + 1, targetY + copulation_moveCount);
									panelToColor[targetX + 1, targetY + copulation_moveCount] = 0;
								}
							} else {
								if (painting_panel_out[targetX + 1, targetY + copulation_moveCount] == 1) {
									del_time_backimg[targetX + 1, targetY + copulation_moveCount] = del_time_setlag[del_time_number[targetX + 1, targetY + copulation_moveCount]];
									Del_grass(targetX + 1, targetY + copulation_moveCount, 1);
								}
							}
						}
						//left
						if (targetX - 1 >= 0) {
							// The side column at targetX - 1 uses lane 2 and is skipped when
							// targetX is 0.
							if (copulation_moveCount > 0) {
								if (painting_panel[targetX - 1, targetY + (copulation_moveCount - 1)] >= 1) up_painting_flag[2] = 1;
								if (painting_panel[targetX - 1, targetY + (copulation_moveCount - 0)] == 0 && up_painting_flag[2] == 1) {
									painting_panel[targetX - 1, targetY + (copulation_moveCount - 0)] = 1;
									painting_lag[targetX - 1, targetY + (copulation_moveCount - 0)] = 1;
									painting_flag = true;
								}
							}
							if (panelToColor[targetX - 1, targetY + copulation_moveCount] < 11 && panelToDrawable[targetX - 1, targetY + copulation_moveCount] > 0 && obstacle_type[targetX - 1, targetY + copulation_moveCount] != 2) {
								bool check = true;
								if (obstacle_panel[targetX - 1, targetY + copulation_moveCount] > 0) {
									check = obstacle_damege_panel(targetX - 1, targetY + copulation_moveCount, 2, obstacle_damage);
								}
								if (unique_add_panel[panelToDrawable[targetX - 1, targetY + copulation_moveCount]] > 0) {
									check = false;
								}
								if (check) {
									score_count += 20.0f;
									unique_add_panel[panelToDrawable[targetX - 1, targetY + copulation_moveCount]] = 0;
									del_movees_spFlag[panelToDrawable[targetX - 1, targetY + copulation_moveCount]] = true;
									new_panel_del(targetX - 1, targetY + copulation_moveCount);
									panelToColor[targetX - 1, targetY + copulation_moveCount] = 0;
								}
							} else {
								if (painting_panel_out[targetX - 1, targetY + copulation_moveCount] == 1) {
									del_time_backimg[targetX - 1, targetY + copulation_moveCount] = del_time_setlag[del_time_number[targetX - 1, targetY + copulation_moveCount]];
									Del_grass(targetX - 1, targetY + copulation_moveCount, 1);
								}
							}
						}
					}
					else { end++; }
					//down
					if (targetY - copulation_moveCount >= 0) {
						// The down direction mirrors the up block, using do_painting_flag lanes 0,
						// 1 and 2. Again only the center column counts toward end.
						if (copulation_moveCount > 0) {
							if (painting_panel[targetX, targetY - (copulation_moveCount - 1)] >= 1) do_painting_flag[0] = 1;
							if (painting_panel[targetX, targetY - (copulation_moveCount - 0)] == 0  && do_painting_flag[0] == 1) {
								painting_panel[targetX, targetY - (copulation_moveCount - 0)] = 1;
								painting_lag[targetX, targetY - (copulation_moveCount - 0)] = 1;
								painting_flag = true;
							}
						}
						if (panelToColor[targetX, targetY - copulation_moveCount] < 11 && panelToDrawable[targetX, targetY - copulation_moveCount] > 0 && obstacle_type[targetX, targetY - copulation_moveCount] != 2) {
							bool check = true;
							if (obstacle_panel[targetX, targetY - copulation_moveCount] > 0) {
								check = obstacle_damege_panel(targetX, targetY - copulation_moveCount, 2, obstacle_damage);
							}
							if (unique_add_panel[panelToDrawable[targetX, targetY - copulation_moveCount]] > 0) {
								check = false;
							}
							if (check) {
								score_count += 20.0f;
								unique_add_panel[panelToDrawable[targetX, targetY - copulation_moveCount]] = 0;
								del_movees_spFlag[panelToDrawable[targetX, targetY - copulation_moveCount]] = true;
								new_panel_del(targetX, targetY - copulation_moveCount);
								panelToColor[targetX, targetY - copulation_moveCount] = 0;
							}
						} else {
							if (painting_panel_out[targetX, targetY - copulation_moveCount] == 1) {
								del_time_backimg[targetX, targetY - copulation_moveCount] = del_time_setlag[del_time_number[targetX, targetY - copulation_moveCount]];
								Del_grass(targetX, targetY - copulation_moveCount, 1);
							}
						}
						//right
						if (targetX + 1 < MAX_X) {
							if (copulation_moveCount > 0) {
								if (painting_panel[targetX + 1, targetY - (copulation_moveCount - 1)] >= 1) do_painting_flag[1] = 1;
								if (painting_panel[targetX + 1, targetY - (copulation_moveCount - 0)] == 0  && do_painting_flag[1] == 1) {
									painting_panel[targetX + 1, targetY - (copulation_moveCount - 0)] = 1;
									painting_lag[targetX + 1, targetY - (copulation_moveCount - 0)] = 1;
									painting_flag = true;
								}
							}
							if (panelToColor[targetX + 1, targetY - copulation_moveCount] < 11 && panelToDrawable[targetX + 1, targetY - copulation_moveCount] > 0 && obstacle_type[targetX + 1, targetY - copulation_moveCount] != 2) {
								bool check = true;
								if (obstacle_panel[targetX + 1, targetY - copulation_moveCount] > 0) {
									check = obstacle_damege_panel(targetX + 1, targetY - copulation_moveCount, 2, obstacle_damage);
								}
								if (unique_add_panel[panelToDrawable[targetX + 1, targetY - copulation_moveCount]] > 0) {
									check = false;
								}
								if (check) {
									score_count += 20.0f;
									unique_add_panel[panelToDrawable[targetX + 1, targetY - copulation_moveCount]] = 0;
									del_movees_spFlag[panelToDrawable[targetX + 1, targetY - copulation_moveCount]] = true;
									new_panel_del(targetX + 1, targetY - copulation_moveCount);
									panelToColor[targetX + 1, targetY - copulation_moveCount] = 0;
								}
							} else {
								if (painting_panel_out[targetX + 1, targetY - copulation_moveCount] == 1) {
									del_time_backimg[targetX + 1, targetY - copulation_moveCount] = del_time_setlag[del_time_number[targetX + 1, targetY - copulation_moveCount]];
									Del_grass(targetX + 1, targetY - copulation_moveCount, 1);
								}
							}
						}
						//left
						if (targetX - 1 >= 0) {
							if (copulation_moveCount > 0) {
								if (painting_panel[targetX - 1, targetY - (copulation_moveCount - 1)] >= 1) do_painting_flag[2] = 1;
								if (painting_panel[targetX - 1, targetY - (copulation_moveCount - 0)] == 0  && do_painting_flag[2] == 1) {
									painting_panel[targetX - 1, targetY - (copulation_moveCount - 0)] = 1;
									painting_lag[targetX - 1, targetY - (copulation_moveCount - 0)] = 1;
									painting_flag = true;
								}
							}
							if (panelToColor[targetX - 1, targetY - copulation_moveCount] < 11 && panelToDrawable[targetX - 1, targetY - copulation_moveCount] > 0 && obstacle_type[targetX - 1, targetY - copulation_moveCount] != 2) {
								bool check = true;
								if (obstacle_panel[targetX - 1, targetY - copulation_moveCount] > 0) {
									check = obstacle_damege_panel(targetX - 1, targetY - copulation_moveCount, 2, obstacle_damage);
								}
								if (unique_add_panel[panelToDrawable[targetX - 1, targetY - copulation_moveCount]] > 0) {
									check = false;
								}
								if (check) {
									score_count += 20.0f;
									unique_add_panel[panelToDrawable[targetX - 1, targetY - copulation_moveCount]] = 0;
									del_movees_spFlag[panelToDrawable[targetX - 1, targetY - copulation_moveCount]] = true;
									new_panel_del(targetX - 1, targetY - copulation_moveCount);
									panelToColor[targetX - 1, targetY - copulation_moveCount] = 0;
								}
							} else {
								if (painting_panel_out[targetX - 1, targetY - copulation_moveCount] == 1) {
									del_time_backimg[targetX - 1, targetY - copulation_moveCount] = del_time_setlag[del_time_number[targetX - 1, targetY - copulation_moveCount]];
									Del_grass(targetX - 1, targetY - copulation_moveCount, 1);
								}
							}
						}
					}
					else { end++; }
					// When both directions are out, phase 3 begins and both moveCount and
					// copulation_moveTime are reset to 0. The phase 3 block follows in this same
					// call, so it runs its setup and its first step immediately.
					if (end == 2) {
						copulation_phase = 3;
						copulation_moveCount = 0;
						copulation_moveTime = 0;
					}
				}
			}
			if (copulation_phase == 3) {
				// The setup for the horizontal band runs once, on the call where the counter has
				// just been reset to 0.
				if (copulation_moveTime == 0) {
					tri_fire2.gameObject.SetActive(true);
					tri_fire2.Play();
					tri_fire2.transform.localPosition = _del_panel[del_time_number[targetX, targetY]].transform.localPosition;
					// tri_fire2 is rotated 90 degrees about z, so its three emitters at -bpW, 0
					// and bpW line up with the three rows instead of the three columns.
					tri_fire2.transform.localEulerAngles = new Vector3(0.0f,0.0f,90.0f);
					
					ParticleSystem partic = tri_fire2.transform.Find("fire_01").GetComponent<ParticleSystem>();
					partic.transform.localPosition = new Vector3(-bpW, 0.0f, 0.0f);
					partic.startColor = new Color(81.0f / 255.0f, 147.0f / 255.0f, 255.0f / 255.0f);
					ParticleSystem partic2 = partic.transform.Find("fire_01_2").GetComponent<ParticleSystem>();
					partic2.startColor = new Color(81.0f / 255.0f, 147.0f / 255.0f, 255.0f / 255.0f);
					
					partic = tri_fire2.transform.Find("fire_02").GetComponent<ParticleSystem>();
					partic.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					partic.startColor = new Color(81.0f / 255.0f, 147.0f / 255.0f, 255.0f / 255.0f);
					partic2 = partic.transform.Find("fire_02_2").GetComponent<ParticleSystem>();
					partic2.startColor = new Color(81.0f / 255.0f, 147.0f / 255.0f, 255.0f / 255.0f);
					
					partic = tri_fire2.transform.Find("fire_03").GetComponent<ParticleSystem>();
					partic.transform.localPosition = new Vector3(bpW, 0.0f, 0.0f);
					partic.startColor = new Color(81.0f / 255.0f, 147.0f / 255.0f, 255.0f / 255.0f);
					partic2 = partic.transform.Find("fire_03_2").GetComponent<ParticleSystem>();
					partic2.startColor = new Color(81.0f / 255.0f, 147.0f / 255.0f, 255.0f / 255.0f);
					shake_flag = true;
				}
				int end = 0;
				// Steps come every third call. The first step happens in the same call as the
				// setup.
				if (copulation_moveTime % 3 == 0) {
					copulation_moveCount++;
					//right
					if (targetX + copulation_moveCount < MAX_X) {
						// The row at targetY is lane 0 of the right direction. The rows at targetY
						// + 1 and targetY - 1 are lanes 1 and 2, each with its own
						// ri_painting_flag entry.
						if (copulation_moveCount > 0) {
							if (painting_panel[targetX + (copulation_moveCount - 1), targetY] >= 1) ri_painting_flag[0] = 1;
							if (painting_panel[targetX + (copulation_moveCount - 0), targetY] == 0 && ri_painting_flag[0] == 1) {
								painting_panel[targetX + (copulation_moveCount - 0), targetY] = 1;
								painting_lag[targetX + (copulation_moveCount - 0), targetY] = 1;
								painting_flag = true;
							}
						}
						if (panelToColor[targetX + copulation_moveCount, targetY] < 11 && panelToDrawable[targetX + copulation_moveCount, targetY] > 0 && obstacle_type[targetX + copulation_moveCount, targetY] != 2) {
							bool check = true;
							if (obstacle_panel[targetX + copulation_moveCount, targetY] > 0) {
								check = obstacle_damege_panel(targetX + copulation_moveCount, targetY, 2, obstacle_damage);
							}
							if (unique_add_panel[panelToDrawable[targetX + copulation_moveCount, targetY]] > 0) {
								check = false;
							}
							if (check) {
								score_count += 20.0f;
								unique_add_panel[panelToDrawable[targetX + copulation_moveCount, targetY]] = 0;
								del_movees_spFlag[panelToDrawable[targetX + copulation_moveCount, targetY]] = true;
								new_panel_del(targetX + copulation_moveCount, targetY);
								panelToColor[targetX + copulation_moveCount, targetY] = 0;
							}
						} else {
							if (painting_panel_out[targetX + copulation_moveCount, targetY] == 1) {
								del_time_backimg[targetX + copulation_moveCount, targetY] = del_time_setlag[del_time_number[targetX + copulation_moveCount, targetY]];
								Del_grass(targetX + copulation_moveCount, targetY, 1);
							}
						}
						//up
						if (targetY + 1 < MAX_Y) {
							if (copulation_moveCount > 0) {
								// The row above the origin row uses ri_painting_flag[1] and is
								// skipped when targetY + 1 is off the board.
								if (painting_panel[targetX + (copulation_moveCount - 1), targetY + 1] >= 1) ri_painting_flag[1] = 1;
								if (painting_panel[targetX + (copulation_moveCount - 0), targetY + 1] == 0 && ri_painting_flag[1] == 1) {
									painting_panel[targetX + (copulation_moveCount - 0), targetY + 1] = 1;
									painting_lag[targetX + (copulation_moveCount - 0), targetY + 1] = 1;
									painting_flag = true;
								}
							}
							if (panelToColor[targetX + copulation_moveCount, targetY + 1] < 11 && panelToDrawable[targetX + copulation_moveCount, targetY + 1] > 0 && obstacle_type[targetX + copulation_moveCount, targetY + 1] != 2) {
								bool check = true;
								if (obstacle_panel[targetX + copulation_moveCount, targetY + 1] > 0) {
									check = obstacle_damege_panel(targetX + copulation_moveCount, targetY + 1, 2, obstacle_damage);
								}
								if (unique_add_panel[panelToDrawable[targetX + copulation_moveCount, targetY + 1]] > 0) {
									check = false;
								}
								if (check) {
									score_count += 20.0f;
									unique_add_panel[panelToDrawable[targetX + copulation_moveCount, targetY + 1]] = 0;
									del_movees_spFlag[panelToDrawable[targetX + copulation_moveCount, targetY + 1]] = true;
									new_panel_del(targetX + copulation_moveCount, targetY + 1);
									panelToColor[targetX + copulation_moveCount, targetY + 1] = 0;
								}
							} else {
								if (painting_panel_out[targetX + copulation_moveCount, targetY + 1] == 1) {
									del_time_backimg[targetX + copulation_moveCount, targetY + 1] = del_time_setlag[del_time_number[targetX + copulation_moveCount, targetY + 1]];
									Del_grass(targetX + copulation_moveCount, targetY + 1, 1);
								}
							}
						}
						//down
						if (targetY - 1 >= 0) {
							// The row below uses ri_painting_flag[2] and is skipped when targetY
							// is 0.
							if (copulation_moveCount > 0) {
								if (painting_panel[targetX + (copulation_moveCount - 1), targetY - 1] >= 1) ri_painting_flag[2] = 1;
								if (painting_panel[targetX + (copulation_moveCount - 0), targetY - 1] == 0 && ri_painting_flag[2] == 1) {
									painting_panel[targetX + (copulation_moveCount - 0), targetY - 1] = 1;
									painting_lag[targetX + (copulation_moveCount - 0), targetY - 1] = 1;
									painting_flag = true;
								}
							}
							if (panelToColor[targetX + copulation_moveCount, targetY - 1] < 11 && panelToDrawable[targetX + copulation_moveCount, targetY - 1] > 0 && obstacle_type[targetX + copulation_moveCount, targetY - 1] != 2) {
								bool check = true;
								if (obstacle_panel[targetX + copulation_moveCount, targetY - 1] > 0) {
									check = obstacle_damege_panel(targetX + copulation_moveCount, targetY - 1, 2, obstacle_damage);
								}
								if (unique_add_panel[panelToDrawable[targetX + copulation_moveCount, targetY - 1]] > 0) {
									check = false;
								}
								if (check) {
									unique_add_panel[panelToDrawable[targetX + copulation_moveCount, targetY - 1]] = 0;
									del_movees_spFlag[panelToDrawable[targetX + copulation_moveCount, targetY - 1]] = true;
									new_panel_del(targetX + copulation_moveCount, targetY - 1);
									panelToColor[targetX + copulation_moveCount, targetY - 1] = 0;
								}
							} else {
								if (painting_panel_out[targetX + copulation_moveCount, targetY - 1] == 1) {
									del_time_backimg[targetX + copulation_moveCount, targetY - 1] = del_time_setlag[del_time_number[targetX + copulation_moveCount, targetY - 1]];
									Del_grass(targetX + copulation_moveCount, targetY - 1, 1);
								}
							}
						}
					}
					else { end++; }
					//left
					if (targetX - copulation_moveCount >= 0) {
						// The left direction repeats the three rows with the le_painting_flag
						// lanes. Only the origin row's bounds count toward end.
						if (copulation_moveCount > 0) {
							if (painting_panel[targetX - (copulation_moveCount - 1), targetY] >= 1) le_painting_flag[0] = 1;
							if (painting_panel[targetX - (copulation_moveCount - 0), targetY] == 0 && le_painting_flag[0] == 1) {
								painting_panel[targetX - (copulation_moveCount - 0), targetY] = 1;
								painting_lag[targetX - (copulation_moveCount - 0), targetY] = 1;
								painting_flag = true;
							}
						}
						if (panelToColor[targetX - copulation_moveCount, targetY] < 11 && panelToDrawable[targetX - copulation_moveCount, targetY] > 0 && obstacle_type[targetX - copulation_moveCount, targetY] != 2) {
							bool check = true;
							if (obstacle_panel[targetX - copulation_moveCount, targetY] > 0) {
								check = obstacle_damege_panel(targetX - copulation_moveCount, targetY, 2, obstacle_damage);
							}
							if (unique_add_panel[panelToDrawable[targetX - copulation_moveCount, targetY]] > 0) {
								check = false;
							}
							if (check) {
								score_count += 20.0f;
								unique_add_panel[panelToDrawable[targetX - copulation_moveCount, targetY]] = 0;
								del_movees_spFlag[panelToDrawable[targetX - copulation_moveCount, targetY]] = true;
								new_panel_del(targetX - copulation_moveCount, targetY);
								panelToColor[targetX - copulation_moveCount, targetY] = 0;
							}
						} else {
							if (painting_panel_out[targetX - copulation_moveCount, targetY] == 1) {
								del_time_backimg[targetX - copulation_moveCount, targetY] = del_time_setlag[del_time_number[targetX - copulation_moveCount, targetY]];
								Del_grass(targetX - copulation_moveCount, targetY, 1);
							}
						}
						//up
						if (targetY + 1 < MAX_Y) {
							if (copulation_moveCount > 0) {
								if (painting_panel[targetX - (copulation_moveCount - 1), targetY + 1] >= 1) le_painting_flag[1] = 1;
								if (painting_panel[targetX - (copulation_moveCount - 0), targetY + 1] == 0 && le_painting_flag[1] == 1) {
									painting_panel[targetX - (copulation_moveCount - 0), targetY + 1] = 1;
									painting_lag[targetX - (copulation_moveCount - 0), targetY + 1] = 1;
									painting_flag = true;
								}
							}
							if (panelToColor[targetX - copulation_moveCount, targetY + 1] < 11 && panelToDrawable[targetX - copulation_moveCount, targetY + 1] > 0 && obstacle_type[targetX - copulation_moveCount, targetY + 1] != 2) {
								if (painting_flag && painting_panel[targetX - copulation_moveCount, targetY + 1] == 0) {
									painting_panel[targetX - copulation_moveCount, targetY + 1] = 1;
								}
								bool check = true;
								if (obstacle_panel[targetX - copulation_moveCount, targetY + 1] > 0) {
									check = obstacle_damege_panel(targetX - copulation_moveCount, targetY + 1, 2, obstacle_damage);
								}
								if (unique_add_panel[panelToDrawable[targetX - copulation_moveCount, targetY + 1]] > 0) {
									check = false;
								}
								if (check) {
									score_count += 20.0f;
									unique_add_panel[panelToDrawable[targetX - copulation_moveCount, targetY + 1]] = 0;
									del_movees_spFlag[panelToDrawable[targetX - copulation_moveCount, targetY + 1]] = true;
									new_panel_del(targetX - copulation_moveCount, targetY + 1);
									panelToColor[targetX - copulation_moveCount, targetY + 1] = 0;
								}
							} else {
								if (painting_panel_out[targetX - copulation_moveCount, targetY + 1] == 1) {
									del_time_backimg[targetX - copulation_moveCount, targetY + 1] = del_time_setlag[del_time_number[targetX - copulation_moveCount, targetY + 1]];
									Del_grass(targetX - copulation_moveCount, targetY + 1, 1);
								}
							}
						}
						//down
						if (targetY - 1 >= 0) {
							if (copulation_moveCount > 0) {
								if (painting_panel[targetX - (copulation_moveCount - 1), targetY - 1] >= 1) le_painting_flag[2] = 1;
								if (painting_panel[targetX - (copulation_moveCount - 0), targetY - 1] == 0 && le_painting_flag[2] == 1) {
									painting_panel[targetX - (copulation_moveCount - 0), targetY - 1] = 1;
									painting_lag[targetX - (copulation_moveCount - 0), targetY - 1] = 1;
									painting_flag = true;
								}
							}
							if (panelToColor[targetX - copulation_moveCount, targetY - 1] < 11 && panelToDrawable[targetX - copulation_moveCount, targetY - 1] > 0 && obstacle_type[targetX - copulation_moveCount, targetY - 1] != 2) {
								bool check = true;
								if (obstacle_panel[targetX - copulation_moveCount, targetY - 1] > 0) {
									check = obstacle_damege_panel(targetX - copulation_moveCount, targetY - 1, 2, obstacle_damage);
								}
								if (unique_add_panel[panelToDrawable[targetX - copulation_moveCount, targetY - 1]] > 0) {
									check = false;
								}
								if (check) {
									score_count += 20.0f;
									unique_add_panel[panelToDrawable[targetX - copulation_moveCount, targetY - 1]] = 0;
									del_movees_spFlag[panelToDrawable[targetX - copulation_moveCount, targetY - 1]] = true;
									new_panel_del(targetX - copulation_moveCount, targetY - 1);
									panelToColor[targetX - copulation_moveCount, targetY - 1] = 0;
								}
							} else {
								if (painting_panel_out[targetX - copulation_moveCount, targetY - 1] == 1) {
									del_time_backimg[targetX - copulation_moveCount, targetY - 1] = del_time_setlag[del_time_number[targetX - copulation_moveCount, targetY - 1]];
									Del_grass(targetX - copulation_moveCount, targetY - 1, 1);
								}
							}
						}
					}
					else { end++; }
				}
				// This ending does not reset copulation_moveTime, which was last set to 0 when
				// phase 3 began.
				if (end == 2) {
					copulation_moveCount = 0;
					copulation_phase = 0;
					copulation_moveFlag = false;
				}
			}
		}
		// Case 3 picks one target cell by priority and fires a shot at it. It then waits until the
		// shot is reported as arrived and blasts a 3x3 area around the target.
		if (copulation == 3) {
			if (copulation_phase == 1) {
				targetX = panelToXY[1, 0];
				targetY = panelToXY[1, 1];
				// These are scratch lists for this selection, each sized MAIN_PANEL. tarX and tarY
				// hold candidate cells in scan order; the other lists hold either indices into
				// them or coordinates.
				int tarcount = 0;
				int[] tarX = new int[MAIN_PANEL];
				int[] tarY = new int[MAIN_PANEL];
				int[] ritarget = new int[MAIN_PANEL];
				int riconnect = 0;
				int[] del_save = new int[MAIN_PANEL];
				int del_count = 0;
				int[] banlist = new int[MAIN_PANEL];
				int banlist_count = 0;
				int[] colortarget = new int[MAIN_PANEL];
				int color_connect = 0;
				int[] stopX = new int[MAIN_PANEL];
				int[] stopY = new int[MAIN_PANEL];
				int stop_count = 0;
				int[] paindame = new int[MAIN_PANEL];
				int[] paintX = new int[MAIN_PANEL];
				int[] paintY = new int[MAIN_PANEL];
				int painco = 0;
				int[] li2 = new int[MAIN_PANEL];
				int l2con = 0;
				int tartarget = 0;
				int[] targetList = new int[3];
				int target_count = 0;
				int targetNumber = -1;
				// Builds targetList from the three game-clear goals that are still open. A goal
				// with gameclear_target 1 counts while gameclear_count_s is below its target;
				// types 2, 3 and 4 use gameclear_count_e instead. Type 2 also needs the origin
				// cell painted, and type 4 needs at least one hit already.
				for (int i = 0; i < 3; i++) {
					if (gameclear_target[i] == 1 && gameclear_count_s[i] < gametarget_count[i]) {
						targetList[target_count] = i;
						target_count++;
						// A type-1 goal whose gametarget is 12 is remembered and later overrides
						// the random pick. If several goals qualify, the last one wins.
						if (gametarget[i] == 12) {
							targetNumber = i;
						}
					}
					if (gameclear_target[i] == 2 && gameclear_count_e[i] < gametarget_count[i] && painting_panel[targetX, targetY] > 0) {
						targetList[target_count] = i;
						target_count++;
					}
					if (gameclear_target[i] == 3 && gameclear_count_e[i] < gametarget_count[i]) {
						targetList[target_count] = i;
						target_count++;
					}
					if (gameclear_target[i] == 4 && gameclear_count_e[i] < gametarget_count[i] && gameclear_count_e[i] > 0) {
						targetList[target_count] = i;
						target_count++;
					}
				}
				// Random.Range with int arguments excludes the maximum, so this picks among the
				// target_count entries. With no open goal the call is Range(0, 0), which returns
				// 0; targetList[0] is still 0, so goal 0 is used.
				int target_no = UnityEngine.Random.Range(0, target_count);
				tartarget = targetList[target_no];
				if (targetNumber >= 0) {
					tartarget = targetNumber;
				}
				// A single scan over the movable area, starting at MAIN_MOVE_MIN_X and
				// MAIN_MOVE_MIN_Y, fills all the lists at once.
				for (int x = MAIN_MOVE_MIN_X; x < MAX_X; x++) {
					for (int y = MAIN_MOVE_MIN_Y; y < MAX_Y; y++) {
						// For a type-3 goal, every cell with a color above 10 becomes a possible
						// starting point for the walk used further down.
						if (panelToColor[x,y] > 10 && gameclear_target[tartarget] == 3) {
							stopX[stop_count] = x;
							stopY[stop_count] = y;
							stop_count++;
						}
						// Cells with painting_sets above 0 and a color below 10 are stored as a
						// fallback. paindame keeps the drawable number, not a candidate index.
						if (painting_sets[x,y] > 0 && panelToColor[x, y] < 10) {
							paindame[painco] = panelToDrawable[x, y];
							paintX[painco] = x;
							paintY[painco] = y;
							painco++;
						}
						// A candidate must have a color below 10, a drawable panel, unique_panel
						// other than 6 and obstacle_type other than 2. Its index is tarcount,
						// which is raised only at the end of this block, so every list below
						// refers to the candidate by that index.
						if (panelToColor[x,y] < 10 && panelToDrawable[x,y] > 0 && unique_panel[panelToDrawable[x,y]] != 6 && obstacle_type[x, y] != 2) {
							tarX[tarcount] = x;
							tarY[tarcount] = y;
							// For a type-1 goal, candidates of the goal's color go into
							// colortarget. When gametarget is 12, the match is obstacle_panel 8 or
							// 9 instead.
							if (gameclear_target[tartarget] == 1) {
								if (gametarget[tartarget] == 12) {
									if (obstacle_panel[x, y] == 8 || obstacle_panel[x, y] == 9) {
										colortarget[color_connect] = tarcount;
										color_connect++;
									}
								} else if (panelToColor[x, y] == gametarget[tartarget]) {
									colortarget[color_connect] = tarcount;
									color_connect++;
								}
							}
							// banlist gathers unpainted candidates, but only when the origin cell
							// is painted.
							if (painting_panel[targetX, targetY] > 0 && obstacle_type[x, y] != 2 && painting_panel[x, y] == 0) {
								banlist[banlist_count] = tarcount;
								banlist_count++;
							}
							// Obstacle cells are filtered by what the chosen goal's gametarget
							// accepts. A cell with obstacle_panel 7 always goes to li2 instead.
							if (obstacle_panel[x,y] > 0) {
								bool keyC = false;
								bool keyOK = false;
								if (obstacle_panel[x, y] == 7) {
									keyOK = false;
									li2[l2con] = tarcount;
									l2con++;
								} else {
									// Each gametarget value lists the obstacle kinds that fit it
									// and sets keyC, so that obstacles that do not match are
									// rejected. Example: gametarget 2 accepts obstacle_panel 4
									// only, while gametarget 4 accepts 9, or 4 when
									// obstacle_in_panel is 8.
									if (gametarget[tartarget] == 1) {
										if (obstacle_panel[x, y] == 3) {
											keyOK = true;
										}
										if (obstacle_panel[x, y] == 4 && obstacle_in_panel[x, y] == 11) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 2) {
										if (obstacle_panel[x, y] == 4) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 3) {
										if (obstacle_panel[x, y] == 7) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 4) {
										if (obstacle_panel[x, y] == 9) {
											keyOK = true;
										}
										if (obstacle_panel[x, y] == 4 && obstacle_in_panel[x, y] == 8) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 10) {
										if (obstacle_panel[x, y] == 10) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 20 || gametarget[tartarget] == 22 || gametarget[tartarget] == 23 || gametarget[tartarget] == 24) {
										if (obstacle_panel[x, y] == 30) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 33) {
										if (obstacle_panel[x, y] == 70) {
											keyOK = true;
										}
										if (obstacle_panel[x, y] == 30) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 21) {
										if (obstacle_panel[x, y] == 70) {
											keyOK = true;
										}
										keyC = true;
									}
								}
								
								// For any gametarget value not listed above, keyC stays false and
								// every obstacle cell is accepted.
								if (!keyC) keyOK = true;
								
								if (keyOK) {
									ritarget[riconnect] = tarcount;
									riconnect++;
									// Accepted obstacles on the top movable row, where y equals
									// MAIN_MOVE_MAX_Y, are also kept in del_save. del_save is
									// preferred over the rest of ritarget.
									if (MAIN_MOVE_MAX_Y == y) {
										del_save[del_count] = tarcount;
										del_count++;
									}
								}
							}
							tarcount++;
						}
					}
				}
				// Draws a random candidate and redraws while the result is 0, at most eleven more
				// times. With tarcount 0 or 1 every draw is 0, so lid stays 0 and the priority
				// chain below is skipped.
				int lid = UnityEngine.Random.Range(0, tarcount);
				int err = 0;
				while (lid == 0) {
					lid = UnityEngine.Random.Range(0, tarcount);
					err++;
					if (err > 10) break;
				}
				// When lid is above 0, the order of preference is: obstacle_panel 7 cells, then
				// accepted obstacles (top row first), then the walk from a type-3 stop cell, then
				// goal-color cells, then unpainted cells, then painting_sets cells. If none of
				// these lists applies, the random lid is kept.
				if (lid > 0) {
					bool keyL = false;
					if (l2con > 0) {
						int li2_no = UnityEngine.Random.Range(0, l2con);
						lid = li2[li2_no];
						keyL = true;
					} else if (!keyL && riconnect > 0) {
						if (del_count > 0) {//MAIN_MOVE_MAX_Y
							int ricout_no = UnityEngine.Random.Range(0, del_count);
							lid = del_save[ricout_no];
							keyL = true;
						} else {
							int ricout_no = UnityEngine.Random.Range(0, riconnect);
							lid = ritarget[ricout_no];
							keyL = true;
						}
					}
					// Walks from a random stop cell along the board's movement data until a
					// qualifying cell is found. Each pass either follows a move_panel_link or
					// looks one cell ahead in the move_panel direction.
					if (!keyL && stop_count > 0) {
						int noentry_no = UnityEngine.Random.Range(0, stop_count);
						int noentryX = stopX[noentry_no];
						int noentryY = stopY[noentry_no];
						int loopX = 0;
						int loopY = 0;
						bool roop = true;
						while (roop) {
							int prevX = noentryX;
							int prevY = noentryY;
							// A non-empty move_panel_link is read as an "x,y" pair. The walk jumps
							// to that cell and stops there if it qualifies. If the link has no
							// comma, the position does not change and the check at the end of the
							// loop stops the walk.
							if (move_panel_link[noentryX, noentryY] != string.Empty) {
								if (-1 < move_panel_link[noentryX, noentryY].IndexOf(',')) {
									string[] strAry = move_panel_link[noentryX, noentryY].Split(",".ToCharArray());
									noentryX = int.Parse(strAry[0]);
									noentryY = int.Parse(strAry[1]);
									if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
										keyL = true;
										loopX = noentryX;
										loopY = noentryY;
										roop = false;
									}
								}
							} else {
								// move_panel values 1 to 4 step left, right, up and down. A
								// neighbor that qualifies ends the walk; a neighbor with its own
								// link is jumped through; otherwise the walk moves onto the
								// neighbor and repeats. Right and up are bounded by
								// MAIN_MOVE_MAX_X and MAIN_MOVE_MAX_Y, left and down by 0.
								switch (move_panel[noentryX, noentryY]) {
								case 1://left
									if (noentryX - 1 >= 0) {
										if (panelToDrawable[noentryX - 1, noentryY] > 0 && unique_panel[panelToDrawable[noentryX - 1, noentryY]] != 6 && obstacle_type[noentryX - 1, noentryY] != 2 && panelToColor[noentryX - 1, noentryY] < 10) {
											keyL = true;
											loopX = noentryX - 1;
											loopY = noentryY;
											roop = false;
										} else {
											if (move_panel_link[noentryX - 1, noentryY] != string.Empty) {
												if (-1 < move_panel_link[noentryX - 1, noentryY].IndexOf(',')) {
													string[] strAry = move_panel_link[noentryX - 1, noentryY].Split(",".ToCharArray());
													noentryX = int.Parse(strAry[0]);
													noentryY = int.Parse(strAry[1]);
													if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
														keyL = true;
														loopX = noentryX;
														loopY = noentryY;
														roop = false;
													}
												}
											} else {
												noentryX--;
											}
										}
									} else { roop = false; }
									break;
								case 2://right
									if (noentryX + 1 <= MAIN_MOVE_MAX_X) {
										if (panelToDrawable[noentryX + 1, noentryY] > 0 && unique_panel[panelToDrawable[noentryX + 1, noentryY]] != 6 && obstacle_type[noentryX + 1, noentryY] != 2 && panelToColor[noentryX + 1, noentryY] < 10) {
											keyL = true;
											loopX = noentryX + 1;
											loopY = noentryY;
											roop = false;
										} else {
											if (move_panel_link[noentryX + 1, noentryY] != string.Empty) {
												if (-1 < move_panel_link[noentryX + 1, noentryY].IndexOf(',')) {
													string[] strAry = move_panel_link[noentryX + 1, noentryY].Split(",".ToCharArray());
													noentryX = int.Parse(strAry[0]);
													noentryY = int.Parse(strAry[1]);
													if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
														keyL = true;
														loopX = noentryX;
														loopY = noentryY;
														roop = false;
													}
												}
											} else {
												noentryX++;
											}
										}
									} else { roop = false; }
									break;
								case 3://up
									if (noentryY + 1 <= MAIN_MOVE_MAX_Y) {
										if (panelToDrawable[noentryX, noentryY + 1] > 0 && unique_panel[panelToDrawable[noentryX, noentryY + 1]] != 6 && obstacle_type[noentryX, noentryY + 1] != 2 && panelToColor[noentryX, noentryY + 1] < 10) {
											keyL = true;
											loopX = noentryX;
											loopY = noentryY + 1;
											roop = false;
										} else {
											if (move_panel_link[noentryX, noentryY + 1] != string.Empty) {
												if (-1 < move_panel_link[noentryX, noentryY + 1].IndexOf(',')) {
													string[] strAry = move_panel_link[noentryX, noentryY + 1].Split(",".ToCharArray());
													noentryX = int.Parse(strAry[0]);
													noentryY = int.Parse(strAry[1]);
													if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
														keyL = true;
														loopX = noentryX;
														loopY = noentryY;
														roop = false;
													}
												}
											} else {
												noentryY++;
											}
										}
									} else { roop = false; }
									break;
								case 4://down
									if (noentryY - 1 >= 0) {
										if (panelToDrawable[noentryX, noentryY - 1] > 0 && unique_panel[panelToDrawable[noentryX, noentryY - 1]] != 6 && obstacle_type[noentryX, noentryY - 1] != 2 && panelToColor[noentryX, noentryY - 1] < 10) {
											keyL = true;
											loopX = noentryX;
											loopY = noentryY - 1;
											roop = false;
										} else {
											if (move_panel_link[noentryX, noentryY - 1] != string.Empty) {
												if (-1 < move_panel_link[noentryX, noentryY - 1].IndexOf(',')) {
													string[] strAry = move_panel_link[noentryX, noentryY - 1].Split(",".ToCharArray());
													noentryX = int.Parse(strAry[0]);
													noentryY = int.Parse(strAry[1]);
													if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
														keyL = true;
														loopX = noentryX;
														loopY = noentryY;
														roop = false;
													}
												}
											} else {
												noentryY--;
											}
										}
									} else { roop = false; }
									break;
								}
							}
							// If a pass leaves the position unchanged, for example when move_panel
							// holds a value other than 1 to 4, the walk stops without a result.
							if (roop && prevX == noentryX && prevY == noentryY) {
								roop = false;
							}
						}
						// A walk result is stored in slot 0 of tarX and tarY, and lid is set to 0,
						// overwriting candidate 0.
						if (keyL) {
							lid = 0;
							tarX[0] = loopX;
							tarY[0] = loopY;
						}
					}
					if (!keyL && color_connect > 0) {
						int color_no = UnityEngine.Random.Range(0, color_connect);
						lid = colortarget[color_no];
						keyL = true;
					}
					if (!keyL && banlist_count > 0) {
						int ban_no = UnityEngine.Random.Range(0, banlist_count);
						lid = banlist[ban_no];
						keyL = true;
					}
					// In this fallback, lid becomes the drawable number saved in paindame. That
					// slot of tarX and tarY is overwritten with the painting_sets cell, so the
					// read below returns those coordinates.
					if (!keyL && painco > 0) {
						int paint_no = UnityEngine.Random.Range(0, painco);
						lid = paindame[paint_no];
						tarX[lid] = paintX[paint_no];
						tarY[lid] = paintY[paint_no];
						keyL = true;
					}
				}
				// With no candidates at all, tarX[0] and tarY[0] keep their initial 0, and the
				// shot goes to cell (0, 0).
				int X = tarX[lid];
				int Y = tarY[lid];
				// copulation_Target is 0 when the chosen cell has no drawable panel. The marker is
				// then skipped, and the later explosion uses board coordinates instead.
				copulation_Target = panelToDrawable[X, Y];
				targetX = X;
				targetY = Y;
				if (copulation_Target > 0) {
					// The child object named tareget on the target's instance stays shown until
					// the blast.
					UnityEngine.GameObject set_tareget = _instance[copulation_Target].transform.Find("tareget").gameObject;
					set_tareget.SetActive(true);
				}
				copulation_phase = 2;
				// Registers a shot from the origin cell to the target: shot_type and shot_data are
				// set to 1, the source goes into shot_setX and shot_setY, and shot_flag is raised.
				// Phase 2 then waits for shot_data at the target to become 4.
				shot_type[X, Y] = 1;
				shot_data[X, Y] = 1;
				shot_setX[X, Y] = panelToXY[1, 0];
				shot_setY[X, Y] = panelToXY[1, 1];
				shot_flag = true;
				// When one of the two panelToXY cells has painting 2, an unpainted target is
				// marked 3. Phase 3 turns that mark into 1 at the blast.
				if (painting_panel[panelToXY[1, 0], panelToXY[1, 1]] == 2 || painting_panel[panelToXY[0, 0], panelToXY[0, 1]] == 2) {
					painting_flag = true;
					if (painting_panel[targetX, targetY] == 0) painting_panel[targetX, targetY] = 3;
				}
			}
			//hit check
			if (copulation_phase == 2) {
				// Arrival is signalled only by shot_data reaching 4; nothing in this method sets
				// that value.
				if (shot_data[targetX, targetY] == 4) {
					copulation_phase = 3;
				}
			}
			if (copulation_phase == 3) {
				// copulation_moveTime is not reset on entering this phase, so the blast fires on
				// the first call where the counter exceeds 60. If the shot took longer than that,
				// the blast happens in the same call the shot arrived.
				if (copulation_moveTime > 60) {
					copulation_phase = 4;
					// A target that was marked 3 at the shot becomes 1 now.
					if (painting_panel[targetX, targetY] == 3) {
						painting_flag = true;
						painting_panel[targetX, targetY] = 1;
					}
					if (copulation_Target > 0)  {
						UnityEngine.GameObject set_tareget = _instance[copulation_Target].transform.Find("tareget").gameObject;
						set_tareget.SetActive(false);
					
						setBom[copulation_Target].gameObject.SetActive(true);
						setBom[copulation_Target].Play();
						setBom[copulation_Target].transform.localPosition = _instance[copulation_Target].transform.localPosition;
						// The explosion scale is pW * 3 / w on all axes, the same value in both
						// branches.
						setBom[copulation_Target].transform.localScale = new Vector3(pW * 3.0f / w, pW * 3.0f / w, pW * 3.0f / w);
					} else {
						// Without a drawable panel, the explosion slot comes from bpanel_count and
						// is placed at the board position taken from setPanelPos.
						setBom[bpanel_count[targetX, targetY]].transform.localPosition = new Vector3(setPanelPos[targetX], setPanelPos[targetY], 0.0f);
						setBom[bpanel_count[targetX, targetY]].gameObject.SetActive(true);
						setBom[bpanel_count[targetX, targetY]].Play();
						setBom[bpanel_count[targetX, targetY]].transform.localScale = new Vector3(pW * 3.0f / w, pW * 3.0f / w, pW * 3.0f / w);
					}
					if (menu.player_se) {
						bomb05.PlayOneShot (bomb05.clip);
					}
					shake_flag = true;
					// The blast covers the 3x3 block around the target, with offsets -1 to 1.
					// Cells off the board and cells with obstacle_type 2 are skipped.
					for (int x = -1; x < 2; x++) {
						for (int y = -1; y < 2; y++) {
							if (x + targetX >= 0 && x + targetX < MAX_X && y + targetY >= 0 && y + targetY < MAX_Y && obstacle_type[targetX + x, targetY + y] != 2) {
								// Clears cells with a color below 11 and unique_panel other than
								// 6. Any other cell with painting_panel_out 1 gets the grass
								// treatment instead.
								if (panelToColor[targetX + x, targetY + y] < 11 && unique_panel[panelToDrawable[targetX + x, targetY + y]] != 6 && panelToDrawable[targetX + x, targetY + y] > 0) {
									// While painting_flag is set, every unpainted cell in the
									// blast is painted 1.
									if (painting_flag && painting_panel[targetX + x, targetY + y] == 0) {
										painting_panel[targetX + x, targetY + y] = 1;
									}
									bool check = true;
									if (obstacle_panel[targetX + x, targetY + y] > 0) {
										// check is forced to false right after the damage call.
										// Obstacle cells in this blast are therefore only damaged,
										// never removed here.
										check = obstacle_damege_panel(targetX + x, targetY + y, 2, obstacle_damage); check = false;
									}
									if (unique_add_panel[panelToDrawable[targetX + x, targetY + y]] > 0) {
										check = false;
									}
									if (check) {
										score_count += 20.0f;
										unique_add_panel[panelToDrawable[targetX + x, targetY + y]] = 0;
										new_panel_del(targetX + x, targetY + y);
										panelToColor[targetX + x, targetY + y] = 0;
										// unique_disposal runs after the deletion for cells whose
										// unique_panel entry is above 0.
										if (unique_panel[panelToDrawable[targetX + x, targetY + y]] > 0) unique_disposal(targetX + x, targetY + y, 0);
									}
								} else {
									if (painting_panel_out[targetX + x, targetY + y] == 1) {
										del_time_backimg[targetX + x, targetY + y] = del_time_setlag[del_time_number[targetX + x, targetY + y]];
										Del_grass(targetX + x, targetY + y, 1);
									}
								}
							}
						}
					}
				}
			}
			// Phase 4 is set in the phase 3 block above, so this reset happens in the same call as
			// the blast.
			if (copulation_phase == 4) {
				copulation_moveCount = 0;
				copulation_phase = 0;
				copulation_moveFlag = false;
			}
		}
		// Cases 4 and 5 send a trail from the origin to every panel of the most common color,
		// staggered five calls apart. On arrival each panel is marked and given a new sprite.
		// After the counter passes 60, all of them are deleted at once.
		if (copulation == 4 || copulation == 5) {
			targetX = panelToXY[1, 0];
			targetY = panelToXY[1, 1];
			// Phase 1 runs once and moves straight to phase 2.
			if (copulation_phase == 1) {
				rainbow_check = true;
				copulation_phase = 2;
				if (menu.player_se) {
					rainbow_loop01.loop = true;
					rainbow_loop01.Play();
				}
				// The light effect is shown only when copulation_Target_color is above 0, at that
				// index's _del_panel position.
				if (copulation_Target_color > 0) {
					del_unique_set[copulation_Target_color] = 12;
					lightHE_set[copulation_Target_color].transform.localPosition = _del_panel[copulation_Target_color].transform.localPosition;
					lightHE_set[copulation_Target_color].gameObject.SetActive(true);
					lightHE_set[copulation_Target_color].Play();
				}
				// Counts panels per color, for colors 1 to 9, over the movable area.
				int[] color_count = new int[COLOR_MAX];
				for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
					for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
						if (panelToColor[p_x, p_y] > 0 && panelToColor[p_x, p_y] < 10) {
							color_count[panelToColor[p_x, p_y]]++;
						}
					}
				}
				int tartarget = 0;
				int tartarget_count = 0;
				// Picks the color with the highest count among indices 1 to COLOR_SET - 1; the
				// strict greater-than keeps the lower index on a tie. If no panel holds such a
				// color, tartarget stays 0 and the loop below selects drawable panels whose color
				// is 0.
				for (int i = 1; i < COLOR_SET; i++) {
					if (color_count[i] > tartarget_count) {
						tartarget_count = color_count[i];
						tartarget = i;
					}
				}
				
				// loop_count starts at 1, so the first panel's delay is 5 rather than 0; a
				// unique_effect of 0 means the panel has no effect.
				int loop_count = 1;
				for (int loop_x = MAIN_MOVE_MIN_X; loop_x < MAX_X; loop_x++) {
					for (int loop_y = MAIN_MOVE_MIN_Y; loop_y < MAX_Y; loop_y++) {
						if (panelToColor[loop_x, loop_y] == tartarget && panelToDrawable[loop_x, loop_y] > 0) {
							// Delays grow by 5 in scan order: 5, 10, 15 and so on.
							unique_effect[loop_x, loop_y] = loop_count * 5;
							loop_count++;
							// Only panels without an obstacle get unique_panel 5 and have their
							// color zeroed. Obstacle panels are handled by damage when their trail
							// arrives.
							if (obstacle_panel[loop_x, loop_y] == 0) {
								unique_panel[panelToDrawable[loop_x, loop_y]] = 5;
							}
							//目標の場所だったら処理
							bool gameCheck = false;
							int gameClearNumber = 0;
							// Looks for a type-1 goal of this panel's color. When several goals
							// match, the last one is used.
							for (int gc = 0; gc < gameclear; gc++) {
								if (gameclear_target[gc] == 1 && panelToColor[loop_x, loop_y] == gametarget[gc]) {
									gameCheck = true;
									gameClearNumber = gc;
								}
							}
							// For panels without an obstacle, both goal counts rise and the label
							// shows either OK or the remaining count; for example, a target of 30
							// after 27 hits shows 3. The color is zeroed only after this test, so
							// the test sees the original color.
							if (obstacle_panel[loop_x, loop_y] == 0) {
								if (gameCheck) {
									gameclear_count_e[gameClearNumber]++;
									gameclear_count_s[gameClearNumber]++;
									if (gameclear_count_e[gameClearNumber] >= gametarget_count[gameClearNumber]) {
										target_text[gameClearNumber].text = "OK";
										target_text[gameClearNumber].color = new Color(18.0f / 255.0f, 240.0f / 255.0f, 0.0f / 255.0f, 1.0f);//#12F000
									} else {
										target_text[gameClearNumber].text = string.Empty + (gametarget_count[gameClearNumber] - gameclear_count_e[gameClearNumber]);
									}
								}
								panelToColor[loop_x, loop_y] = 0;
							}
						}
					}
				}
			}
			// On each call, every affected panel's trail advances by one tick of that panel's own
			// unique_time, which starts at 0.
			if (copulation_phase == 2) {
				// end stays true only if no panel is still waiting, starting or in flight.
				bool end = true;
				for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
					for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
						if (unique_effect[p_x, p_y] > 0) {
							if (unique_time[p_x, p_y] < unique_effect[p_x, p_y]) end = false;
							// When unique_time reaches the panel's delay, the panel's trail in
							// hitE_set is placed at the origin with widths of 1 and shown.
							if (unique_time[p_x, p_y] == unique_effect[p_x, p_y]) {
								hitE_set[bpanel_count[p_x, p_y]].transform.localPosition = new Vector3(setPanelPos[targetX], setPanelPos[targetY], 0.0f);
								hitE_set[bpanel_count[p_x, p_y]].GetComponent<TrailRenderer>().endWidth = 1.0f;
								hitE_set[bpanel_count[p_x, p_y]].GetComponent<TrailRenderer>().startWidth = 1.0f;
								hitE_set[bpanel_count[p_x, p_y]].gameObject.SetActive(true);
								end = false;
							} else if (unique_time[p_x, p_y] > unique_effect[p_x, p_y]) {
								// One tick later, the trail time is set to 0.75.
								if (unique_time[p_x, p_y] == unique_effect[p_x, p_y] + 1)
									hitE_set[bpanel_count[p_x, p_y]].GetComponent<TrailRenderer>().time = 0.75f;
								// For the next 19 ticks, the trail is placed on the line from the
								// origin toward the panel, at origin + (panel - origin) * t / 20,
								// where t counts ticks since the start. Example: with the origin
								// at 0, the panel at 100 and t = 5, the trail is at 25.
								if (unique_time[p_x, p_y] - unique_effect[p_x, p_y] < 20) {
									float xPos = setPanelPos[p_x]; float yPos = setPanelPos[p_y];
									float tarXPos = setPanelPos[targetX]; float tarYPos = setPanelPos[targetY];
									float xPosSa = (xPos - tarXPos) * ((unique_time[p_x, p_y] - unique_effect[p_x, p_y]) / 20.0f);
									float yPosSa = (yPos - tarYPos) * ((unique_time[p_x, p_y] - unique_effect[p_x, p_y]) / 20.0f);
									hitE_set[bpanel_count[p_x, p_y]].transform.localPosition = new Vector3(tarXPos + xPosSa, tarYPos + yPosSa, 0.0f);
									end = false;
								}
								// At t = 20 the trail has arrived. The panel is painted 1 if the
								// origin has painting 2, the trail is hidden, a sound plays and
								// the uniE_set effect is shown at the panel.
								if (unique_time[p_x, p_y] - unique_effect[p_x, p_y] == 20) {
									if (painting_panel[targetX, targetY] == 2 && painting_panel[p_x, p_y] != 2) {
										painting_panel[p_x, p_y] = 1;
										painting_flag = true;
									}
									hitE_set[bpanel_count[p_x, p_y]].gameObject.SetActive(false);
									if (menu.player_se) {
										short78.PlayOneShot (short78.clip);
									}
									//巻き込まれアニメ
									uniE_set[bpanel_count[p_x, p_y]].transform.localPosition = new Vector3(setPanelPos[p_x], setPanelPos[p_y], 0.0f);
									uniE_set[bpanel_count[p_x, p_y]].gameObject.SetActive(true);
									// Panels without an obstacle get the b_image3 sprite. Obstacle
									// panels are damaged with obstacle_damege_torn cleared before
									// and after the call, and their unique_effect is reset to 0 so
									// that later phases skip them.
									if (obstacle_panel[p_x, p_y] == 0) {
										UnityEngine.GameObject page_img = _instance[panelToDrawable[p_x, p_y]].transform.Find("Image").gameObject;
										page_img.GetComponent<SpriteRenderer>().sprite = b_image3;
									} else {
										obstacle_damege_torn[p_x, p_y] = 0;
										obstacle_damege_panel(p_x, p_y, 1, obstacle_damage);
										obstacle_damege_torn[p_x, p_y] = 0;
										unique_effect[p_x, p_y] = 0;
									}
								}
							}
							// unique_time advances once per call for every panel that has a delay,
							// so these phases run on a per-call clock.
							unique_time[p_x, p_y]++;
						}
					}
				}
				// Example: with three panels at delays 5, 10 and 15, the last trail arrives when
				// its unique_time is 35, and that call ends the phase. unique_time is then reset
				// across the whole area.
				if (end) {
					copulation_phase = 3;
					rainbow_loop01.loop = false;
					if (copulation_Target_color > 0) {
						del_unique_set[copulation_Target_color] = 0;
						lightHE_set[copulation_Target_color].gameObject.SetActive(false);
					}
					for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
						for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
							unique_time[p_x, p_y] = 0;
						}
					}
				}
			}
			// The deletion waits for the shared counter to exceed 60. The counter is not reset at
			// phase 1, so if the trails took longer than that, the deletion happens in the same
			// call that ended phase 2.
			if (copulation_phase == 3) {
				bool end = true;
				if (copulation_moveTime > 60) {
					if (menu.player_se) {
						bomb06.PlayOneShot (bomb06.clip);
					}
					for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
						for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
							if (unique_effect[p_x, p_y] > 0) {
								new_panel_del(p_x, p_y);
							}
						}
					}
					// end is never set to false here, so phase 4 follows on the call that deletes.
					if (end) {
						copulation_phase = 4;
					}
				}
			}
			// Clears the delays and clocks of every affected panel, then ends the effect.
			if (copulation_phase == 4) {
				for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
					for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
						if (unique_effect[p_x, p_y] > 0) {
							unique_effect[p_x, p_y] = 0;
							unique_time[p_x, p_y] = 0;
						}
					}
				}
				copulation_moveCount = 0;
				copulation_phase = 0;
				copulation_moveFlag = false;
			}
		}
		// Case 6 picks a target as case 3 does and fires a shot. After the counter passes 60 it
		// sweeps a line through the hit cell: horizontal when copulation_Target_color is 2,
		// vertical when it is 3.
		if (copulation == 6) {
			if (copulation_phase == 1) {
				targetX = panelToXY[1, 0];
				targetY = panelToXY[1, 1];
				int tarcount = 0;
				int[] tarX = new int[MAIN_PANEL];
				int[] tarY = new int[MAIN_PANEL];
				int[] ritarget = new int[MAIN_PANEL];
				int riconnect = 0;
				int[] del_save = new int[MAIN_PANEL];
				int del_count = 0;
				int[] banlist = new int[MAIN_PANEL];
				int banlist_count = 0;
				int[] colortarget = new int[MAIN_PANEL];
				int color_connect = 0;
				int[] stopX = new int[MAIN_PANEL];
				int[] stopY = new int[MAIN_PANEL];
				int stop_count = 0;
				int[] paindame = new int[MAIN_PANEL];
				int[] paintX = new int[MAIN_PANEL];
				int[] paintY = new int[MAIN_PANEL];
				int painco = 0;
				int[] li2 = new int[MAIN_PANEL];
				int l2con = 0;
				// Only the lane 0 flags are cleared; the sweeps in phase 3 use no other lanes.
				up_painting_flag[0] = 0;
				do_painting_flag[0] = 0;
				ri_painting_flag[0] = 0;
				le_painting_flag[0] = 0;
				
				int tartarget = 0;
				int[] targetList = new int[3];
				int target_count = 0;
				int targetNumber = -1;
				for (int i = 0; i < 3; i++) {
					if (gameclear_target[i] == 1 && gameclear_count_s[i] < gametarget_count[i]) {
						targetList[target_count] = i;
						target_count++;
						if (gametarget[i] == 12) {
							targetNumber = i;
						}
					}
					if (gameclear_target[i] == 2 && gameclear_count_e[i] < gametarget_count[i] && painting_panel[targetX, targetY] > 0) {
						targetList[target_count] = i;
						target_count++;
					}
					if (gameclear_target[i] == 3 && gameclear_count_e[i] < gametarget_count[i]) {
						targetList[target_count] = i;
						target_count++;
					}
					if (gameclear_target[i] == 4 && gameclear_count_e[i] < gametarget_count[i] && gameclear_count_e[i] > 0) {
						targetList[target_count] = i;
						target_count++;
					}
				}
				int target_no = UnityEngine.Random.Range(0, target_count);
				tartarget = targetList[target_no];
				if (targetNumber >= 0) {
					tartarget = targetNumber;
				}
				for (int x = MAIN_MOVE_MIN_X; x < MAX_X; x++) {
					for (int y = MAIN_MOVE_MIN_Y; y < MAX_Y; y++) {
						if (panelToColor[x,y] > 10 && gameclear_target[tartarget] == 3) {
							stopX[stop_count] = x;
							stopY[stop_count] = y;
							stop_count++;
						}
						if (painting_sets[x,y] > 0 && panelToColor[x, y] < 10) {
							paindame[painco] = panelToDrawable[x, y];
							paintX[painco] = x;
							paintY[painco] = y;
							painco++;
						}
						if (panelToColor[x,y] < 10 && panelToDrawable[x,y] > 0 && unique_panel[panelToDrawable[x,y]] != 6 && obstacle_type[x, y] != 2) {
							tarX[tarcount] = x;
							tarY[tarcount] = y;
							if (gameclear_target[tartarget] == 1) {
								if (gametarget[tartarget] == 12) {
									if (obstacle_panel[x, y] == 8 || obstacle_panel[x, y] == 9) {
										colortarget[color_connect] = tarcount;
										color_connect++;
									}
								} else if (panelToColor[x, y] == gametarget[tartarget]) {
									colortarget[color_connect] = tarcount;
									color_connect++;
								}
							}
							// Same test as in case 3, but it reads the origin from panelToXY[1]
							// directly. targetX and targetY hold the same values at this point.
							if (painting_panel[panelToXY[1, 0], panelToXY[1, 1]] > 0 && obstacle_type[x, y] != 2 && painting_panel[x, y] == 0) {
								banlist[banlist_count] = tarcount;
								banlist_count++;
							}
							if (obstacle_panel[x,y] > 0) {
								bool keyC = false;
								bool keyOK = false;
								if (obstacle_panel[x, y] == 7) {
									keyOK = false;
									li2[l2con] = tarcount;
									l2con++;
								} else {
									if (gametarget[tartarget] == 1) {
										if (obstacle_panel[x, y] == 3) {
											keyOK = true;
										}
										if (obstacle_panel[x, y] == 4 && obstacle_in_panel[x, y] == 11) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 2) {
										if (obstacle_panel[x, y] == 4) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 3) {
										if (obstacle_panel[x, y] == 7) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 4) {
										if (obstacle_panel[x, y] == 9) {
											keyOK = true;
										}
										if (obstacle_panel[x, y] == 4 && obstacle_in_panel[x, y] == 8) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 10) {
										if (obstacle_panel[x, y] == 10) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 20 || gametarget[tartarget] == 22 || gametarget[tartarget] == 23 || gametarget[tartarget] == 24) {
										if (obstacle_panel[x, y] == 30) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 33) {
										if (obstacle_panel[x, y] == 70) {
											keyOK = true;
										}
										if (obstacle_panel[x, y] == 30) {
											keyOK = true;
										}
										keyC = true;
									}
									if (gametarget[tartarget] == 21) {
										if (obstacle_panel[x, y] == 70) {
											keyOK = true;
										}
										keyC = true;
									}
								}
								if (!keyC) keyOK = true;
								if (keyOK) {
									ritarget[riconnect] = tarcount;
									riconnect++;
									if (MAIN_MOVE_MAX_Y == y) {
										del_save[del_count] = tarcount;
										del_count++;
									}
								}
							}
							tarcount++;
						}
					}
				}
				// From here to the shot setup, the selection follows the same order as in case 3.
				int lid = UnityEngine.Random.Range(0, tarcount);
				int err = 0;
				while (lid == 0) {
					lid = UnityEngine.Random.Range(0, tarcount);
					err++;
					if (err > 10) break;
				}
				if (lid > 0) {
					bool keyL = false;
					if (l2con > 0) {
						int li2_no = UnityEngine.Random.Range(0, l2con);
						lid = li2[li2_no];
						keyL = true;
					} else if (!keyL && riconnect > 0) {
						if (del_count > 0) {
							int ricout_no = UnityEngine.Random.Range(0, del_count);
							lid = del_save[ricout_no];
							keyL = true;
						} else {
							int ricout_no = UnityEngine.Random.Range(0, riconnect);
							lid = ritarget[ricout_no];
							keyL = true;
						}
					}
					if (!keyL && stop_count > 0) {
						int noentry_no = UnityEngine.Random.Range(0, stop_count);
						int noentryX = stopX[noentry_no];
						int noentryY = stopY[noentry_no];
						int loopX = 0;
						int loopY = 0;
						bool roop = true;
						while (roop) {
							int prevX = noentryX;
							int prevY = noentryY;
							if (move_panel_link[noentryX, noentryY] != string.Empty) {
								if (-1 < move_panel_link[noentryX, noentryY].IndexOf(',')) {
									string[] strAry = move_panel_link[noentryX, noentryY].Split(",".ToCharArray());
									noentryX = int.Parse(strAry[0]);
									noentryY = int.Parse(strAry[1]);
									if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
										keyL = true;
										loopX = noentryX;
										loopY = noentryY;
										roop = false;
									}
								}
							} else {
								switch (move_panel[noentryX, noentryY]) {
								case 1://left
									if (noentryX - 1 >= 0) {
										if (panelToDrawable[noentryX - 1, noentryY] > 0 && unique_panel[panelToDrawable[noentryX - 1, noentryY]] != 6 && obstacle_type[noentryX - 1, noentryY] != 2 && panelToColor[noentryX - 1, noentryY] < 10) {
											keyL = true;
											loopX = noentryX - 1;
											loopY = noentryY;
											roop = false;
										} else {
											if (move_panel_link[noentryX - 1, noentryY] != string.Empty) {
												if (-1 < move_panel_link[noentryX - 1, noentryY].IndexOf(',')) {
													string[] strAry = move_panel_link[noentryX - 1, noentryY].Split(",".ToCharArray());
													noentryX = int.Parse(strAry[0]);
													noentryY = int.Parse(strAry[1]);
													if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
														keyL = true;
														loopX = noentryX;
														loopY = noentryY;
														roop = false;
													}
												}
											} else {
												noentryX--;
											}
										}
									} else { roop = false; }
									break;
								case 2://right
									if (noentryX + 1 <= MAIN_MOVE_MAX_X) {
										if (panelToDrawable[noentryX + 1, noentryY] > 0 && unique_panel[panelToDrawable[noentryX + 1, noentryY]] != 6 && obstacle_type[noentryX + 1, noentryY] != 2 && panelToColor[noentryX + 1, noentryY] < 10) {
											keyL = true;
											loopX = noentryX + 1;
											loopY = noentryY;
											roop = false;
										} else {
											if (move_panel_link[noentryX + 1, noentryY] != string.Empty) {
												if (-1 < move_panel_link[noentryX + 1, noentryY].IndexOf(',')) {
													string[] strAry = move_panel_link[noentryX + 1, noentryY].Split(",".ToCharArray());
													noentryX = int.Parse(strAry[0]);
													noentryY = int.Parse(strAry[1]);
													if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
														keyL = true;
														loopX = noentryX;
														loopY = noentryY;
														roop = false;
													}
												}
											} else {
												noentryX++;
											}
										}
									} else { roop = false; }
									break;
								case 3://up
									if (noentryY + 1 <= MAIN_MOVE_MAX_Y) {
										if (panelToDrawable[noentryX, noentryY + 1] > 0 && unique_panel[panelToDrawable[noentryX, noentryY + 1]] != 6 && obstacle_type[noentryX, noentryY + 1] != 2 && panelToColor[noentryX, noentryY + 1] < 10) {
											keyL = true;
											loopX = noentryX;
											loopY = noentryY + 1;
											roop = false;
										} else {
											if (move_panel_link[noentryX, noentryY + 1] != string.Empty) {
												if (-1 < move_panel_link[noentryX, noentryY + 1].IndexOf(',')) {
													string[] strAry = move_panel_link[noentryX, noentryY + 1].Split(",".ToCharArray());
													noentryX = int.Parse(strAry[0]);
													noentryY = int.Parse(strAry[1]);
													if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
														keyL = true;
														loopX = noentryX;
														loopY = noentryY;
														roop = false;
													}
												}
											} else {
												noentryY++;
											}
										}
									} else { roop = false; }
									break;
								case 4://down
									if (noentryY - 1 >= 0) {
										if (panelToDrawable[noentryX, noentryY - 1] > 0 && unique_panel[panelToDrawable[noentryX, noentryY - 1]] != 6 && obstacle_type[noentryX, noentryY - 1] != 2 && panelToColor[noentryX, noentryY - 1] < 10) {
											keyL = true;
											loopX = noentryX;
											loopY = noentryY - 1;
											roop = false;
										} else {
											if (move_panel_link[noentryX, noentryY - 1] != string.Empty) {
												if (-1 < move_panel_link[noentryX, noentryY - 1].IndexOf(',')) {
													string[] strAry = move_panel_link[noentryX, noentryY - 1].Split(",".ToCharArray());
													noentryX = int.Parse(strAry[0]);
													noentryY = int.Parse(strAry[1]);
													if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
														keyL = true;
														loopX = noentryX;
														loopY = noentryY;
														roop = false;
													}
												}
											} else {
												noentryY--;
											}
										}
									} else { roop = false; }
									break;
								}
							}
							if (roop && prevX == noentryX && prevY == noentryY) {
								roop = false;
							}
						}
						if (keyL) {
							lid = 0;
							tarX[0] = loopX;
							tarY[0] = loopY;
						}
					}
					if (!keyL && color_connect > 0) {
						int color_no = UnityEngine.Random.Range(0, color_connect);
						lid = colortarget[color_no];
						keyL = true;
					}
					if (!keyL && banlist_count > 0) {
						int banlist_no = UnityEngine.Random.Range(0, banlist_count);
						lid = banlist[banlist_no];
						keyL = true;
					}
					if (!keyL && painco > 0) {
						int paint_no = UnityEngine.Random.Range(0, painco);
						lid = paindame[paint_no];
						tarX[lid] = paintX[paint_no];
						tarY[lid] = paintY[paint_no];
						keyL = true;
					}
				}
				
				int X = tarX[lid];
				int Y = tarY[lid];
				copulation_Target = panelToDrawable[X, Y];
				targetX = X;
				targetY = Y;
				if (copulation_Target > 0) {
					UnityEngine.GameObject set_tareget = _instance[copulation_Target].transform.Find("tareget").gameObject;
					set_tareget.SetActive(true);
				}
				copulation_phase = 2;
				shot_type[X, Y] = 1;
				shot_data[X, Y] = 1;
				shot_setX[X, Y] = panelToXY[1, 0];
				shot_setY[X, Y] = panelToXY[1, 1];
				shot_flag = true;
				// Here painting_flag is raised only when the target is actually marked 3.
				if (painting_panel[panelToXY[1, 0], panelToXY[1, 1]] == 2 || painting_panel[panelToXY[0, 0], panelToXY[0, 1]] == 2) {
					if (painting_panel[targetX, targetY] == 0) {
						painting_panel[targetX, targetY] = 3;
						painting_flag = true;
					}
				}
			}
			//hit check
			if (copulation_phase == 2) {
				// On arrival the sweep counter is reset and the marker on the hit cell is hidden.
				if (shot_data[targetX, targetY] == 4) {
					copulation_phase = 3;
					copulation_moveCount = 0;
					if (panelToDrawable[targetX, targetY] > 0) {
						UnityEngine.GameObject set_tareget = _instance[panelToDrawable[targetX, targetY]].transform.Find("tareget").gameObject;
						set_tareget.SetActive(false);
					}
				}
			}
			if (copulation_phase == 3) {
				// As in case 3, the counter runs from the start of the effect, and everything
				// below waits until it exceeds 60.
				if (copulation_moveTime > 60) {
					// A target marked 3 at the shot is turned into 1 on any call of this phase,
					// which changes it only once.
					if (painting_panel[targetX, targetY] == 3) {
						painting_panel[targetX, targetY] = 1;
						painting_flag = true;
					}
					// Only copulation_Target_color values 2 and 3 have a sweep. With any other
					// value, this phase does not advance.
					if (copulation_Target_color == 2) {
						// The fire effect starts only if this phase is current when the counter
						// equals 61. Its slot comes from bpanel_count, and it is placed at the
						// board position of the hit cell.
						if (copulation_moveTime == 61) {
							if (menu.player_se) {
								vh_bomb05.PlayOneShot (vh_bomb05.clip);
							}
							setFire[bpanel_count[targetX, targetY]].gameObject.SetActive(true);
							setFire[bpanel_count[targetX, targetY]].transform.localPosition = new Vector3(setPanelPos[targetX], setPanelPos[targetY], 0.0f);
							setFire[bpanel_count[targetX, targetY]].Play();
							setFire[bpanel_count[targetX, targetY]].transform.localEulerAngles = new Vector3(0.0f, -90.0f, 0.0f);
							setFire[bpanel_count[targetX, targetY]].startColor = new Color(81.0f / 255.0f, 147.0f / 255.0f, 255.0f / 255.0f);
							shake_flag = true;
							ParticleSystem partic2 = setFire[bpanel_count[targetX, targetY]].transform.Find("fire_02").GetComponent<ParticleSystem>();
							partic2.startColor = new Color(81.0f / 255.0f, 147.0f / 255.0f, 255.0f / 255.0f);
						}
						int end = 0;
						// Steps come on multiples of 3 above 60, so the first step is at 63.
						if (copulation_moveTime % 3 == 0) {
							// The first step handles only the hit cell, at distance 0, and then
							// raises moveCount to 1. Later steps handle both directions at the
							// same distance.
							if (copulation_moveCount == 0) {
								// This sweep clears only colors below 10.
								if (panelToColor[targetX + copulation_moveCount, targetY] < 10 && panelToDrawable[targetX + copulation_moveCount, targetY] > 0 && obstacle_type[targetX + copulation_moveCount, targetY] != 2) {
									bool check = true;
									if (obstacle_panel[targetX + copulation_moveCount, targetY] > 0) {
										// Obstacles are damaged unless obstacle_damege_torn is 2,
										// and check is forced to false, so this sweep never
										// removes them.
										if (obstacle_damege_torn[targetX + copulation_moveCount, targetY] != 2) obstacle_damege_panel(targetX + copulation_moveCount, targetY, 2, obstacle_damage);
										check = false;
									}
									if (unique_add_panel[panelToDrawable[targetX + copulation_moveCount, targetY]] > 0) {
										check = false;
									}
									if (check) {
										// On the hit cell, if one of the panelToXY cells has
										// painting 2, the hit cell is painted and painting_flag is
										// raised.
										if (painting_panel[panelToXY[1, 0], panelToXY[1, 1]] == 2 || painting_panel[panelToXY[0, 0], panelToXY[0, 1]] == 2) {
											if (painting_panel[targetX + copulation_moveCount, targetY] == 0) {
												painting_panel[targetX + copulation_moveCount, targetY] = 1;
											}
											painting_flag = true;
										}
										// The marker on a removed cell is hidden before the cell
										// is deleted.
										UnityEngine.GameObject set_tareget = _instance[panelToDrawable[targetX + copulation_moveCount, targetY]].transform.Find("tareget").gameObject;
										set_tareget.SetActive(false);
										score_count += 20.0f;
										unique_add_panel[panelToDrawable[targetX + copulation_moveCount, targetY]] = 0;
										new_panel_del(targetX + copulation_moveCount, targetY);
										panelToColor[targetX + copulation_moveCount, targetY] = 0;
									}
								} else {
									if (painting_panel_out[targetX + copulation_moveCount, targetY] == 1) {
										del_time_backimg[targetX + copulation_moveCount, targetY] = del_time_setlag[del_time_number[targetX + copulation_moveCount, targetY]];
										Del_grass(targetX + copulation_moveCount, targetY, 1);
									}
								}
								++copulation_moveCount;
							} else {
								if (targetX + copulation_moveCount < MAX_X) {
									if (copulation_moveCount > 0) {
										if (painting_panel[targetX + (copulation_moveCount - 1), targetY] >= 1) ri_painting_flag[0] = 1;
										if (painting_panel[targetX + (copulation_moveCount - 0), targetY] == 0 && ri_painting_flag[0] == 1) {
											painting_panel[targetX + (copulation_moveCount - 0), targetY] = 1;
											painting_lag[targetX + (copulation_moveCount - 0), targetY] = 1;
											painting_flag = true;
										}
									}
									if (panelToColor[targetX + copulation_moveCount, targetY] < 10 && panelToDrawable[targetX + copulation_moveCount, targetY] > 0 && obstacle_type[targetX + copulation_moveCount, targetY] != 2) {
										bool check = true;
										if (obstacle_panel[targetX + copulation_moveCount, targetY] > 0) {
											if (obstacle_damege_torn[targetX + copulation_moveCount, targetY] != 2) obstacle_damege_panel(targetX + copulation_moveCount, targetY, 2, obstacle_damage);
											check = false;
										}
										if (unique_add_panel[panelToDrawable[targetX + copulation_moveCount, targetY]] > 0) {
											check = false;
										}
										if (check) {
											UnityEngine.GameObject set_tareget = _instance[panelToDrawable[targetX + copulation_moveCount, targetY]].transform.Find("tareget").gameObject;
											set_tareget.SetActive(false);
											score_count += 20.0f;
											unique_add_panel[panelToDrawable[targetX + copulation_moveCount, targetY]] = 0;
											new_panel_del(targetX + copulation_moveCount, targetY);
											panelToColor[targetX + copulation_moveCount, targetY] = 0;
										}
									} else {
										if (painting_panel_out[targetX + copulation_moveCount, targetY] == 1) {
											del_time_backimg[targetX + copulation_moveCount, targetY] = del_time_setlag[del_time_number[targetX + copulation_moveCount, targetY]];
											Del_grass(targetX + copulation_moveCount, targetY, 1);
										}
									}
								}
								else { end++; }
								//left
								if (targetX - copulation_moveCount >= 0) {
									if (copulation_moveCount > 0) {
										if (painting_panel[targetX - (copulation_moveCount - 1), targetY] >= 1) le_painting_flag[0] = 1;
										if (painting_panel[targetX - (copulation_moveCount - 0), targetY] == 0 && le_painting_flag[0] == 1) {
											painting_panel[targetX - (copulation_moveCount - 0), targetY] = 1;
											painting_lag[targetX - (copulation_moveCount - 0), targetY] = 1;
											painting_flag = true;
										}
									}
									if (panelToColor[targetX - copulation_moveCount, targetY] < 10 && panelToDrawable[targetX - copulation_moveCount, targetY] > 0 && obstacle_type[targetX - copulation_moveCount, targetY] != 2) {
										bool check = true;
										if (obstacle_panel[targetX - copulation_moveCount, targetY] > 0) {
											if (obstacle_damege_torn[targetX - copulation_moveCount, targetY] != 2) obstacle_damege_panel(targetX - copulation_moveCount, targetY, 2, obstacle_damage);
											check = false;
										}
										if (unique_add_panel[panelToDrawable[targetX - copulation_moveCount, targetY]] > 0) {
											check = false;
										}
										if (check) {
											score_count += 20.0f;
											unique_add_panel[panelToDrawable[targetX - copulation_moveCount, targetY]] = 0;
											new_panel_del(targetX - copulation_moveCount, targetY);
											panelToColor[targetX - copulation_moveCount, targetY] = 0;
										}
									} else {
										if (painting_panel_out[targetX - copulation_moveCount, targetY] == 1) {
											del_time_backimg[targetX - copulation_moveCount, targetY] = del_time_setlag[del_time_number[targetX - copulation_moveCount, targetY]];
											Del_grass(targetX - copulation_moveCount, targetY, 1);
										}
									}
								}
								else { end++; }
								// The phase ends after the step in which both sides are off the
								// board. Example: with targetX 1 and MAX_X 6, left fails from
								// distance 2 and right from distance 5, so phase 4 is set at
								// distance 5.
								if (end == 2) {
									copulation_phase = 4;
								}
								// moveCount is raised after the step rather than before it, unlike
								// in cases 1 and 2.
								++copulation_moveCount;
							}
						}
					}
					// The vertical sweep has no separate distance-0 step. At moveCount 0, both the
					// up block and the down block address the hit cell itself.
					if (copulation_Target_color == 3) {
						// Same start rule as the horizontal variant, with a rotation of 90 about x
						// and the other start color.
						if (copulation_moveTime == 61) {
							if (menu.player_se) {
								vh_bomb05.PlayOneShot (vh_bomb05.clip);
							}
							setFire[bpanel_count[targetX, targetY]].gameObject.SetActive(true);
							setFire[bpanel_count[targetX, targetY]].transform.localPosition = new Vector3(setPanelPos[targetX], setPanelPos[targetY], 0.0f);
							setFire[bpanel_count[targetX, targetY]].Play();
							setFire[bpanel_count[targetX, targetY]].transform.localEulerAngles = new Vector3(90.0f, -90.0f, 0.0f);
							setFire[bpanel_count[targetX, targetY]].startColor = new Color(219.0f / 255.0f, 68.0f / 255.0f, 0.0f / 255.0f);
							shake_flag = true;
							ParticleSystem partic = setFire[bpanel_count[targetX, targetY]].transform.Find("fire_02").GetComponent<ParticleSystem>();
							partic.startColor = new Color(219.0f / 255.0f, 68.0f / 255.0f, 0.0f / 255.0f);
						}	
						int end = 0;
						if (copulation_moveTime % 3 == 0) {
							//up
							if (targetY + copulation_moveCount < MAX_Y) {
								if (copulation_moveCount > 0) {
									if (painting_panel[targetX, targetY + (copulation_moveCount - 1)] >= 1) up_painting_flag[0] = 1;
									if (painting_panel[targetX, targetY + (copulation_moveCount - 0)] == 0 && up_painting_flag[0] == 1) {
										painting_panel[targetX, targetY + (copulation_moveCount - 0)] = 1;
										painting_lag[targetX, targetY + (copulation_moveCount - 0)] = 1;
										painting_flag = true;
									}
								}
								if (panelToColor[targetX, targetY + copulation_moveCount] < 10 && panelToDrawable[targetX, targetY + copulation_moveCount] > 0 && obstacle_type[targetX, targetY + copulation_moveCount] != 2) {
									bool check = true;
									if (obstacle_panel[targetX, targetY + copulation_moveCount] > 0) {
										if (obstacle_damege_torn[targetX, targetY + copulation_moveCount] != 2) obstacle_damege_panel(targetX, targetY + copulation_moveCount, 2, obstacle_damage);
										check = false;
									}
									if (unique_add_panel[panelToDrawable[targetX, targetY + copulation_moveCount]] > 0) {
										check = false;
									}
									if (check) {
										if (painting_panel[panelToXY[1, 0], panelToXY[1, 1]] == 2 || painting_panel[panelToXY[0, 0], panelToXY[0, 1]] == 2) {
											if (painting_panel[targetX, targetY + copulation_moveCount] == 0) {
												painting_panel[targetX, targetY + copulation_moveCount] = 1;
											}
											painting_flag = true;
										}
										UnityEngine.GameObject set_tareget = _instance[panelToDrawable[targetX, targetY + copulation_moveCount]].transform.Find("tareget").gameObject;
										set_tareget.SetActive(false);
										score_count += 20.0f;
										unique_add_panel[panelToDrawable[targetX, targetY + copulation_moveCount]] = 0;
										new_panel_del(targetX, targetY + copulation_moveCount);
										panelToColor[targetX, targetY + copulation_moveCount] = 0;
									}
								} else {
									if (painting_panel_out[targetX, targetY + copulation_moveCount] == 1) {
										del_time_backimg[targetX, targetY + copulation_moveCount] = del_time_setlag[del_time_number[targetX, targetY + copulation_moveCount]];
										Del_grass(targetX, targetY + copulation_moveCount, 1);
									}
								}
							}
							else { end++; }
							//down
							if (targetY - copulation_moveCount >= 0) {
								if (copulation_moveCount > 0) {
									if (painting_panel[targetX, targetY - (copulation_moveCount - 1)] >= 1) do_painting_flag[0] = 1;
									if (painting_panel[targetX, targetY - (copulation_moveCount - 0)] == 0 && do_painting_flag[0] == 1) {
										painting_panel[targetX, targetY - (copulation_moveCount - 0)] = 1;
										painting_lag[targetX, targetY - (copulation_moveCount - 0)] = 1;
										painting_flag = true;
									}
								}
								if (panelToColor[targetX, targetY - copulation_moveCount] < 10 && panelToDrawable[targetX, targetY - copulation_moveCount] > 0 && obstacle_type[targetX, targetY - copulation_moveCount] != 2) {
									bool check = true;
									if (obstacle_panel[targetX, targetY - copulation_moveCount] > 0) {
										if (obstacle_damege_torn[targetX, targetY - copulation_moveCount] != 2) obstacle_damege_panel(targetX, targetY - copulation_moveCount, 2, obstacle_damage);
										check = false;
									}
									if (unique_add_panel[panelToDrawable[targetX, targetY - copulation_moveCount]] > 0) {
										check = false;
									}
									if (check) {
										score_count += 20.0f;
										unique_add_panel[panelToDrawable[targetX, targetY - copulation_moveCount]] = 0;
										new_panel_del(targetX, targetY - copulation_moveCount);
										panelToColor[targetX, targetY - copulation_moveCount] = 0;
									}
								} else {
									if (painting_panel_out[targetX, targetY - copulation_moveCount] == 1) {
										del_time_backimg[targetX, targetY - copulation_moveCount] = del_time_setlag[del_time_number[targetX, targetY - copulation_moveCount]];
										Del_grass(targetX, targetY - copulation_moveCount, 1);
									}
								}
							}
							else { end++; }
							if (end == 2) {
								copulation_phase = 4;
							}
							// Raised after the step, so the next step handles a distance one
							// greater.
							++copulation_moveCount;
						}
					}
				}
			}
			// Reached from phase 3 in the same call; resets and ends the effect.
			if (copulation_phase == 4) {
				copulation_moveCount = 0;
				copulation_phase = 0;
				copulation_moveFlag = false;
			}
		}
		// Cases 7 and 8 use the same trail sequence as cases 4 and 5. The differences are that
		// panels get unique_panel 1 and the b_image4 sprite, and phase 3 deletes them one by one
		// at the same five-call spacing.
		if (copulation == 7 || copulation == 8) {
			targetX = panelToXY[1, 0];
			targetY = panelToXY[1, 1];
			if (copulation_phase == 1) {
				if (menu.player_se) {
					rainbow_loop01.loop = true;
					rainbow_loop01.Play();
				}
				copulation_phase = 2;
				if (copulation_Target_color > 0) {
					del_unique_set[copulation_Target_color] = 12;
					lightHE_set[copulation_Target_color].transform.localPosition = _del_panel[copulation_Target_color].transform.localPosition;
					lightHE_set[copulation_Target_color].gameObject.SetActive(true);
					lightHE_set[copulation_Target_color].Play();
				}
				int[] color_count = new int[COLOR_MAX];
				for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
					for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
						if (panelToColor[p_x, p_y] > 0 && panelToColor[p_x, p_y] < 10) {
							color_count[panelToColor[p_x, p_y]]++;
						}
					}
				}
				int tartarget = 0;
				int tartarget_count = 0;
				for (int i = 1; i < COLOR_SET; i++) {
					if (color_count[i] > tartarget_count) {
						tartarget_count = color_count[i];
						tartarget = i;
					}
				}
				
				int loop_count = 1;
				for (int loop_x = MAIN_MOVE_MIN_X; loop_x < MAX_X; loop_x++) {
					for (int loop_y = MAIN_MOVE_MIN_Y; loop_y < MAX_Y; loop_y++) {
						if (panelToColor[loop_x, loop_y] == tartarget && panelToDrawable[loop_x, loop_y] > 0) {
							unique_effect[loop_x, loop_y] = loop_count * 5;
							loop_count++;
							if (obstacle_panel[loop_x, loop_y] == 0) {
								// Panels of the chosen color that have no obstacle are set to
								// unique_panel 1 here, before any trail arrives.
								unique_panel[panelToDrawable[loop_x, loop_y]] = 1;
							}
							//目標の場所だったら処理
							bool gameCheck = false;
							int gameClearNumber = 0;
							for (int gc = 0; gc < gameclear; gc++) {
								if (gameclear_target[gc] == 1 && panelToColor[loop_x, loop_y] == gametarget[gc]) {
									gameCheck = true;
									gameClearNumber = gc;
								}
							}
							// Goal counting uses the color before it is zeroed a few lines below.
							if (gameCheck && obstacle_panel[loop_x, loop_y] == 0) {
								gameclear_count_e[gameClearNumber]++;
								gameclear_count_s[gameClearNumber]++;
								if (gameclear_count_e[gameClearNumber] >= gametarget_count[gameClearNumber]) {
									target_text[gameClearNumber].text = "OK";
									target_text[gameClearNumber].color = new Color(18.0f / 255.0f, 240.0f / 255.0f, 0.0f / 255.0f, 1.0f);//#12F000
								} else {
									target_text[gameClearNumber].text = string.Empty + (gametarget_count[gameClearNumber] - gameclear_count_e[gameClearNumber]);
								}
							}
							if (obstacle_panel[loop_x, loop_y] == 0) {
								panelToColor[loop_x, loop_y] = 0;
							}
						}
					}
				}
			}
			if (copulation_phase == 2) {
				bool end = true;
				for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
					for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
						if (unique_effect[p_x, p_y] > 0) {
							if (unique_time[p_x, p_y] < unique_effect[p_x, p_y]) end = false;
							if (unique_time[p_x, p_y] == unique_effect[p_x, p_y]) {
								hitE_set[bpanel_count[p_x, p_y]].transform.localPosition = new Vector3(setPanelPos[targetX], setPanelPos[targetY], 0.0f);
								hitE_set[bpanel_count[p_x, p_y]].GetComponent<TrailRenderer>().endWidth = 1.0f;
								hitE_set[bpanel_count[p_x, p_y]].GetComponent<TrailRenderer>().startWidth = 1.0f;
								hitE_set[bpanel_count[p_x, p_y]].gameObject.SetActive(true);
								end = false;
							} else if (unique_time[p_x, p_y] > unique_effect[p_x, p_y]) {
								if (unique_time[p_x, p_y] == unique_effect[p_x, p_y] + 1)
									hitE_set[bpanel_count[p_x, p_y]].GetComponent<TrailRenderer>().time = 0.75f;
								if (unique_time[p_x, p_y] - unique_effect[p_x, p_y] < 20) {
									float xPos = setPanelPos[p_x]; float yPos = setPanelPos[p_y];
									float tarXPos = setPanelPos[targetX]; float tarYPos = setPanelPos[targetY];
									float xPosSa = (xPos - tarXPos) * ((unique_time[p_x, p_y] - unique_effect[p_x, p_y]) / 20.0f);
									float yPosSa = (yPos - tarYPos) * ((unique_time[p_x, p_y] - unique_effect[p_x, p_y]) / 20.0f);
									hitE_set[bpanel_count[p_x, p_y]].transform.localPosition = new Vector3(tarXPos + xPosSa, tarYPos + yPosSa, 0.0f);
									end = false;
								}
								if (unique_time[p_x, p_y] - unique_effect[p_x, p_y] == 20) {
									if (painting_panel[targetX, targetY] == 2 && painting_panel[p_x, p_y] != 2) {
										painting_panel[p_x, p_y] = 1;
										painting_flag = true;
									}
									if (menu.player_se) {
										short78.PlayOneShot (short78.clip);
									}
									hitE_set[bpanel_count[p_x, p_y]].gameObject.SetActive(false);
									//巻き込まれアニメ
									uniE_set[bpanel_count[p_x, p_y]].transform.localPosition = new Vector3(setPanelPos[p_x], setPanelPos[p_y], 0.0f);
									uniE_set[bpanel_count[p_x, p_y]].gameObject.SetActive(true);
									// This variant also restarts the uniE_set particle system.
									uniE_set[bpanel_count[p_x, p_y]].Play();
									if (obstacle_panel[p_x, p_y] == 0) {
										UnityEngine.GameObject page_img = _instance[panelToDrawable[p_x, p_y]].transform.Find("Image").gameObject;
										page_img.GetComponent<SpriteRenderer>().sprite = b_image4;
									} else {
										obstacle_damege_torn[p_x, p_y] = 0;
										obstacle_damege_panel(p_x, p_y, 1, obstacle_damage);
										obstacle_damege_torn[p_x, p_y] = 0;
										unique_effect[p_x, p_y] = 0;
									}
								}
							}
							unique_time[p_x, p_y]++;
						}
					}
				}
				if (end) {
					rainbow_loop01.loop = false;
					copulation_phase = 3;
					for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
						for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
							unique_time[p_x, p_y] = 0;
						}
					}
					if (copulation_Target_color > 0) {
						lightHE_set[copulation_Target_color].gameObject.SetActive(false);
						del_unique_set[copulation_Target_color] = 0;
					}
				}
			}
			// After the counter passes 60, deletions are staggered again. unique_time was reset to
			// 0 at the end of phase 2, so each panel is handled when its clock reaches its own
			// delay.
			if (copulation_phase == 3) {
				bool end = true;
				if (copulation_moveTime > 60) {
					for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
						for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
							if (unique_effect[p_x, p_y] > 0) {
									if (unique_time[p_x, p_y] < unique_effect[p_x, p_y]) end = false;
									// A panel with an obstacle is removed only when
									// obstacle_damege_panel returns true. Each removal adds 20 to
									// score.
									if (unique_time[p_x, p_y] == unique_effect[p_x, p_y]) {
										bool check = true;
										if (obstacle_panel[p_x, p_y] > 0) {
											check = obstacle_damege_panel(p_x, p_y, 2, obstacle_damage);
										}
										if (check) {
											score_count += 20.0f;
											new_panel_del(p_x, p_y);
										}
									}
									unique_time[p_x, p_y]++;
									// unique_operation(0) is called inside the loop, so it runs
									// once for each affected panel on every call of this phase.
									unique_operation(0);
							}
						}
					}
					// The phase ends once every panel's clock has reached its delay. Example: with
					// delays 5, 10 and 15, the last deletion is at unique_time 15, and that call
					// ends the phase.
					if (end) {
						copulation_phase = 4;
					}
				}
			}
			if (copulation_phase == 4) {
				for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
					for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
						if (unique_effect[p_x, p_y] > 0) {
							unique_effect[p_x, p_y] = 0;
							unique_time[p_x, p_y] = 0;
						}
					}
				}
				copulation_moveCount = 0;
				copulation_phase = 0;
				copulation_moveFlag = false;
			}
		}
		// Case 9 uses the same trail sequence as cases 4 and 5. Each arriving panel without an
		// obstacle gets a random unique_panel of 2 or 3 and a matching sprite, and then all
		// affected panels are deleted together.
		if (copulation == 9) {
			targetX = panelToXY[1, 0];
			targetY = panelToXY[1, 1];
			if (copulation_phase == 1) {
				copulation_phase = 2;
				rainbow_check = true;
				// del_unique_set is written before the copulation_Target_color test, so index 0 is
				// written when that value is 0.
				del_unique_set[copulation_Target_color] = 12;
				if (copulation_Target_color > 0) {
					lightHE_set[copulation_Target_color].transform.localPosition = _del_panel[copulation_Target_color].transform.localPosition;
					lightHE_set[copulation_Target_color].gameObject.SetActive(true);
					lightHE_set[copulation_Target_color].Play();
				}
				int[] color_count = new int[COLOR_MAX];
				for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
					for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
						if (panelToColor[p_x, p_y] > 0 && panelToColor[p_x, p_y] < 10) {
							color_count[panelToColor[p_x, p_y]]++;
						}
					}
				}
				int tartarget = 0;
				int tartarget_count = 0;
				for (int i = 1; i < COLOR_SET; i++) {
					if (color_count[i] > tartarget_count) {
						tartarget_count = color_count[i];
						tartarget = i;
					}
				}
				int loop_count = 1;
				for (int loop_x = MAIN_MOVE_MIN_X; loop_x < MAX_X; loop_x++) {
					for (int loop_y = MAIN_MOVE_MIN_Y; loop_y < MAX_Y; loop_y++) {
						if (panelToColor[loop_x, loop_y] == tartarget && panelToDrawable[loop_x, loop_y] > 0) {
							unique_effect[loop_x, loop_y] = loop_count * 5;
							loop_count++;
							if (obstacle_panel[loop_x, loop_y] == 0) {
								// Panels first get unique_panel 1 here and are reassigned 2 or 3
								// when their trail arrives.
								unique_panel[panelToDrawable[loop_x, loop_y]] = 1;
							}
							//目標の場所だったら処理
							bool gameCheck = false;
							int gameClearNumber = 0;
							for (int gc = 0; gc < gameclear; gc++) {
								if (gameclear_target[gc] == 1 && panelToColor[loop_x, loop_y] == gametarget[gc]) {
									gameCheck = true;
									gameClearNumber = gc;
								}
							}
							if (obstacle_panel[loop_x, loop_y] == 0) {
								if (gameCheck) {
									gameclear_count_e[gameClearNumber]++;
									gameclear_count_s[gameClearNumber]++;
									if (gameclear_count_e[gameClearNumber] >= gametarget_count[gameClearNumber]) {
										target_text[gameClearNumber].text = "OK";
										target_text[gameClearNumber].color = new Color(18.0f / 255.0f, 240.0f / 255.0f, 0.0f / 255.0f, 1.0f);
									} else {
										target_text[gameClearNumber].text = string.Empty + (gametarget_count[gameClearNumber] - gameclear_count_e[gameClearNumber]);
									}
								}
								panelToColor[loop_x, loop_y] = 0;
							}
						}
					}
				}
			}
			if (copulation_phase == 2) {
				bool end = true;
				for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
					for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
						if (unique_effect[p_x, p_y] > 0) {
							if (unique_time[p_x, p_y] < unique_effect[p_x, p_y]) end = false;
							if (unique_time[p_x, p_y] == unique_effect[p_x, p_y]) {
								hitE_set[bpanel_count[p_x, p_y]].transform.localPosition = new Vector3(setPanelPos[targetX], setPanelPos[targetY], 0.0f);
								hitE_set[bpanel_count[p_x, p_y]].GetComponent<TrailRenderer>().endWidth = 1.0f;
								hitE_set[bpanel_count[p_x, p_y]].GetComponent<TrailRenderer>().startWidth = 1.0f;
								hitE_set[bpanel_count[p_x, p_y]].gameObject.SetActive(true);
								end = false;
							} else if (unique_time[p_x, p_y] > unique_effect[p_x, p_y]) {
								if (unique_time[p_x, p_y] == unique_effect[p_x, p_y] + 1)
									hitE_set[bpanel_count[p_x, p_y]].GetComponent<TrailRenderer>().time = 0.75f;
								if (unique_time[p_x, p_y] - unique_effect[p_x, p_y] < 20) {
									float xPos = setPanelPos[p_x]; float yPos = setPanelPos[p_y];
									float tarXPos = setPanelPos[targetX]; float tarYPos = setPanelPos[targetY];
									float xPosSa = (xPos - tarXPos) * ((unique_time[p_x, p_y] - unique_effect[p_x, p_y]) / 20.0f);
									float yPosSa = (yPos - tarYPos) * ((unique_time[p_x, p_y] - unique_effect[p_x, p_y]) / 20.0f);
									hitE_set[bpanel_count[p_x, p_y]].transform.localPosition = new Vector3(tarXPos + xPosSa, tarYPos + yPosSa, 0.0f);
									end = false;
								}
								if (unique_time[p_x, p_y] - unique_effect[p_x, p_y] == 20) {
									// Random.Range(2, 4) excludes 4, so unique_no is 2 or 3. It is
									// drawn for every arriving panel but applied only to panels
									// without an obstacle.
									int unique_no = UnityEngine.Random.Range(2,4);
									if (obstacle_panel[p_x, p_y] == 0) {
										unique_panel[panelToDrawable[p_x, p_y]] = unique_no;
									}
									if (painting_panel[targetX, targetY] == 2 && painting_panel[p_x, p_y] != 2) {
										painting_panel[p_x, p_y] = 1;
										painting_flag = true;
									}
									hitE_set[bpanel_count[p_x, p_y]].gameObject.SetActive(false);
									uniE_set[bpanel_count[p_x, p_y]].transform.localPosition = new Vector3(setPanelPos[p_x], setPanelPos[p_y], 0.0f);
									uniE_set[bpanel_count[p_x, p_y]].gameObject.SetActive(true);
									uniE_set[bpanel_count[p_x, p_y]].Play();
									if (menu.player_se) {
										short78.PlayOneShot (short78.clip);
									}
									// The sprite follows the value just drawn: 2 gives b_image1
									// and 3 gives b_image2.
									if (obstacle_panel[p_x, p_y] == 0) {
										if (unique_panel[panelToDrawable[p_x, p_y]] == 2) {
											UnityEngine.GameObject page_img = _instance[panelToDrawable[p_x, p_y]].transform.Find("Image").gameObject;
											page_img.GetComponent<SpriteRenderer>().sprite = b_image1;
										}
										if (unique_panel[panelToDrawable[p_x, p_y]] == 3) {
											UnityEngine.GameObject page_img = _instance[panelToDrawable[p_x, p_y]].transform.Find("Image").gameObject;
											page_img.GetComponent<SpriteRenderer>().sprite = b_image2;
										}
									} else {
										obstacle_damege_torn[p_x, p_y] = 0;
										obstacle_damege_panel(p_x, p_y, 1, obstacle_damage);
										obstacle_damege_torn[p_x, p_y] = 0;
										unique_effect[p_x, p_y] = 0;
									}
								}
							}
							unique_time[p_x, p_y]++;
						}
					}
				}
				if (end) {
					copulation_phase = 3;
					for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
						for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
							unique_time[p_x, p_y] = 0;
						}
					}
					if (copulation_Target_color > 0) {
						del_unique_set[copulation_Target_color] = 0;
						lightHE_set[copulation_Target_color].gameObject.SetActive(false);
					}
				}
			}
			if (copulation_phase == 3) {
				bool end = true;
				// All affected panels are deleted in one call once the counter exceeds 60. That
				// can be the same call that ended phase 2.
				if (copulation_moveTime > 60) {
					if (menu.player_se) {
						vhbomb_rainbow01.PlayOneShot (vhbomb_rainbow01.clip);
					}
					for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
						for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
							if (unique_effect[p_x, p_y] > 0) {
								new_panel_del(p_x, p_y);
							}
						}
					}
					if (end) {
						copulation_phase = 4;
					}
				}
			}
			if (copulation_phase == 4) {
				for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
					for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
						if (unique_effect[p_x, p_y] > 0) {
							unique_effect[p_x, p_y] = 0;
							unique_time[p_x, p_y] = 0;
							// Besides clearing the delays, this case zeroes the trail widths and
							// the trail time of each affected panel's hitE_set entry.
							hitE_set[bpanel_count[p_x, p_y]].GetComponent<TrailRenderer>().endWidth = 0.0f;
							hitE_set[bpanel_count[p_x, p_y]].GetComponent<TrailRenderer>().startWidth = 0.0f;
							hitE_set[bpanel_count[p_x, p_y]].GetComponent<TrailRenderer>().time = 0.0f;
						}
					}
				}
				copulation_moveCount = 0;
				copulation_phase = 0;
				copulation_moveFlag = false;
			}
		}
		// Case 10 is a timed whole-board clear from the origin, driven by the counter. Setup
		// happens at 0, shaking runs from 80 to 149, the clear happens at 110, and the effect ends
		// after copulation_moveEndTime.
		if (copulation == 10) {
			targetX = panelToXY[1, 0];
			targetY = panelToXY[1, 1];
			// This block runs for every phase from 1 upward, so it keeps timing the effect through
			// phases 2 and 3.
			if (copulation_phase >= 1) {
				// The setup needs the counter at 0 on the first call. copulation_moveEndTime
				// starts at 150, and phase 2 adjusts it.
				if (copulation_moveTime == 0) {
					rainbow_check = true;
					if (menu.player_se) {
						rr_01.PlayOneShot(rr_01.clip);
					}
					color_bom_oll_flag = true;
					light_effect.transform.localPosition = new Vector3(setPanelPos[targetX], setPanelPos[targetY], 0.0f);
					light_effect.gameObject.SetActive(true);
					light_effect.Play();
					copulation_moveEndTime = 150;
				}
				// shake_flag is raised on each call from 80 to 149.
				if (copulation_moveTime >= 80 && copulation_moveTime < 150) {
					shake_flag = true;
				}
				// At counter 110, phase 2 is set, and the phase 2 block below runs in this same
				// call.
				if (copulation_moveTime == 10 * 11) {
					copulation_phase = 2;
				}
				// A bomb sound plays every 15 calls from 100 (100, 115, 130 and so on) until the
				// effect ends.
				if (copulation_moveTime >= 10 * 10 && (copulation_moveTime - 10 * 10) % 15 == 0) {
					if (menu.player_se) {
						rr_bomb01.PlayOneShot (rr_bomb01.clip);
					}
				}
				// The effect ends when the counter passes copulation_moveEndTime; the phase 4
				// block below then resets it in the same call.
				if (copulation_moveTime > copulation_moveEndTime) {
					copulation_moveCount = 0;
					copulation_phase = 4;
				}
			}
			if (copulation_phase == 2) {
				// start_x will hold the largest column distance times 15 among the cells that are
				// cleared or damaged.
				int start_x = 0;
				// Same promotion of the two panelToXY cells as in cases 1 and 2, done once here.
				if (painting_panel[panelToXY[1, 0], panelToXY[1, 1]] == 2 || painting_panel[panelToXY[0, 0], panelToXY[0, 1]] == 2) {
					painting_flag = true;
					if (painting_panel[panelToXY[1, 0], panelToXY[1, 1]] == 0) painting_panel[panelToXY[1, 0], panelToXY[1, 1]] = 1;
					if (painting_panel[panelToXY[0, 0], panelToXY[0, 1]] == 0) painting_panel[panelToXY[0, 0], panelToXY[0, 1]] = 1;
				}
				for (int p_x = MAIN_MOVE_MIN_X; p_x < MAX_X; p_x++) {
					for (int p_y = MAIN_MOVE_MIN_Y; p_y < MAX_Y; p_y++) {
						// morc is the larger of the absolute x and y distances to the origin, that
						// is, the ring number around it. Example: for origin (3, 3) and cell (6,
						// 1), X is 3, Y is 2 and morc is 3.
						int X = targetX - p_x;
						int Y = targetY - p_y;
						int morc = 0;
						
						if (X < 0) X *= -1;
						if (Y < 0) Y *= -1;
						if (X > Y) {
							morc = X;
						} else if (X < Y) {
							morc = Y;
						} else {
							morc = X;
						}
						// Clears colors below 10 on drawable cells whose obstacle_type is not 2.
						// Each removal or damage is delayed by morc * 15, so the clear spreads
						// outward ring by ring.
						if (panelToColor[p_x, p_y] < 10 && panelToDrawable[p_x, p_y] > 0 && obstacle_type[p_x, p_y] != 2) {
							bool check = true;
							if (obstacle_panel[p_x, p_y] > 0) {
								if (start_x < X * 15) start_x = X * 15;
								// set_timelag is set only around the obstacle_damege_panel call
								// and reset to 0 right after it. It carries the cell's delay: the
								// del_time_setlag slot plus morc * 15.
								set_timelag = del_time_setlag[del_time_number[p_x, p_y]] + morc * 15;
								check = obstacle_damege_panel(p_x, p_y, 2, obstacle_damage);
								set_timelag = 0;
							}
							if (unique_add_panel[panelToDrawable[p_x, p_y]] > 0) {
								check = false;
							}
							if (check) {
								unique_add_panel[panelToDrawable[p_x, p_y]] = 0;
								score_count += 20.0f;
								new_panel_del(p_x, p_y);
								if (start_x < X * 15) start_x = X * 15;
								// The cell's del_time_setlag slot has its own value plus morc * 15
								// added to it. Example: a slot at 10 with morc 2 becomes 10 + 10 +
								// 30 = 50.
								del_time_setlag[del_time_number[p_x, p_y]] += del_time_setlag[del_time_number[p_x, p_y]] + morc * 15;
								// A panel on a painting_panel_out cell takes that delay for its
								// background only if no delay was set yet.
								if (painting_panel_out[p_x, p_y] >= 1 && del_time_backimg[p_x, p_y] == 0)
									del_time_backimg[p_x, p_y] = del_time_setlag[del_time_number[p_x, p_y]];
								panelToColor[p_x, p_y] = 0;
							}
						} else {
							if (painting_panel_out[p_x, p_y] == 1) {
								// For a cell that is not cleared, the background delay is the slot
								// value plus morc * 15, and it is set only once.
								if (del_time_backimg[p_x, p_y] == 0) { del_time_backimg[p_x, p_y] = del_time_setlag[del_time_number[p_x, p_y]] + morc * 15; }
								Del_grass(p_x, p_y, 1);
							}
						}
						// With painting_flag raised, every unpainted cell whose obstacle_type is
						// not 2 is painted 1, and its painting_lag grows by morc * 15, so the
						// paint also spreads outward.
						if (obstacle_type[p_x, p_y] != 2 && painting_flag && painting_panel[p_x, p_y] == 0) {
							painting_panel[p_x, p_y] = 1;
							painting_lag[p_x, p_y] += morc * 15;
							painting_flag = true;
						}
					}
				}
				// The end time moves by start_x - 40. Example: if the farthest affected column is
				// 5 away, start_x is 75 and the end time is 185, so phase 4 is set at counter 186.
				// With nothing affected, the end time becomes 110 and the effect ends at counter
				// 111.
				copulation_moveEndTime += start_x - 40;
				// Phase 3 has no block of its own in this case; the timing block above ends it.
				copulation_phase = 3;
			}
			// Also clears color_bom_oll_flag, which was set at the start.
			if (copulation_phase == 4) {
				copulation_moveCount = 0;
				copulation_phase = 0;
				copulation_moveFlag = false;
				color_bom_oll_flag = false;
			}
			
		}
		// Case 11 is a 5x5 clear around the origin that runs in a single call. Only phase 2 is
		// handled here, so it runs only when the phase is already 2.
		if (copulation == 11) {
			targetX = panelToXY[1, 0];
			targetY = panelToXY[1, 1];
			if (copulation_phase == 2) {
				if (painting_panel[panelToXY[1, 0], panelToXY[1, 1]] == 2 || painting_panel[panelToXY[0, 0], panelToXY[0, 1]] == 2) {
					painting_flag = true;
					if (painting_panel[panelToXY[1, 0], panelToXY[1, 1]] == 0) painting_panel[panelToXY[1, 0], panelToXY[1, 1]] = 1;
					if (painting_panel[panelToXY[0, 0], panelToXY[0, 1]] == 0) painting_panel[panelToXY[0, 0], panelToXY[0, 1]] = 1;
				}
				// Offsets run from -2 to 2 on both axes and are clipped to the board.
				for (int x = -2; x < 2 + 1; x++) {
					for (int y = -2; y < 2 + 1; y++) {
						if (x + targetX >= 0 && x + targetX < MAX_X && y + targetY >= 0 && y + targetY < MAX_Y) {
							
							// With painting_flag set, unpainted cells whose obstacle_type is not 2
							// are painted 1, whether or not they are cleared.
							if (obstacle_type[targetX + x, targetY + y] != 2 && painting_flag && painting_panel[targetX + x, targetY + y] == 0) {
								painting_panel[targetX + x, targetY + y] = 1;
								painting_flag = true;
							}
							// Clears colors below 10 with unique_panel other than 6. Obstacle
							// cells are removed only if obstacle_damege_panel returns true.
							if (panelToColor[targetX + x, targetY + y] < 10 && unique_panel[panelToDrawable[targetX + x, targetY + y]] != 6 && panelToDrawable[targetX + x, targetY + y] > 0 && obstacle_type[targetX + x, targetY + y] != 2) {
								bool check = true;
								if (obstacle_panel[targetX + x, targetY + y] > 0) {
									check = obstacle_damege_panel(targetX + x, targetY + y, 2, obstacle_damage);
								}
								if (unique_add_panel[panelToDrawable[targetX + x, targetY + y]] > 0) {
									check = false;
								}
								if (check) {
									unique_add_panel[panelToDrawable[targetX + x, targetY + y]] = 0;
									score_count += 20.0f;
									new_panel_del(targetX + x, targetY + y);
									panelToColor[targetX + x, targetY + y] = 0;
									// unique_disposal follows the deletion for panels whose
									// unique_panel entry is above 0.
									if (unique_panel[panelToDrawable[targetX + x, targetY + y]] > 0) unique_disposal(targetX + x, targetY + y, 0);
								}
							}
						}
					}
				}
				// Phase 4 is handled by the next block in this same call.
				copulation_phase = 4;
			}
			
			if (copulation_phase == 4) {
				copulation_moveCount = 0;
				copulation_phase = 0;
				copulation_moveFlag = false;
			}
			
		}
		// Case 12 fires three shots at once. Each shot picks a target as case 3 does, and the hit
		// is resolved immediately, with delays taken from the origin. The effect ends 31 calls
		// later.
		if (copulation == 12) {
			if (copulation_phase == 1) {
				// The counter is reset here, so phase 2's wait of more than 30 calls counts from
				// this call.
				copulation_moveTime = 0;
				targetX = panelToXY[1, 0];
				targetY = panelToXY[1, 1];
				// The board is rescanned for each shot, so later shots see the changes made by
				// earlier ones, such as zeroed colors.
				for (int shot_no = 0; shot_no < 3; shot_no++) {
					int tarcount = 0;
					int[] tarX = new int[MAIN_PANEL];
					int[] tarY = new int[MAIN_PANEL];
					int[] ritarget = new int[MAIN_PANEL];
					int riconnect = 0;
					int[] del_save = new int[MAIN_PANEL];
					int del_count = 0;
					int[] banlist = new int[MAIN_PANEL];
					int banlist_count = 0;
					int[] colortarget = new int[MAIN_PANEL];
					int color_connect = 0;
					int[] stopX = new int[MAIN_PANEL];
					int[] stopY = new int[MAIN_PANEL];
					int stop_count = 0;
					int[] paindame = new int[MAIN_PANEL];
					int[] paintX = new int[MAIN_PANEL];
					int[] paintY = new int[MAIN_PANEL];
					int painco = 0;
					int[] li2 = new int[MAIN_PANEL];
					int l2con = 0;
					int tartarget = 0;
					int[] targetList = new int[3];
					int target_count = 0;
					int targetNumber = -1;
					for (int i = 0; i < 3; i++) {
						if (gameclear_target[i] == 1 && gameclear_count_s[i] < gametarget_count[i]) {
							targetList[target_count] = i;
							target_count++;
							if (gametarget[i] == 12) {
								targetNumber = i;
							}
						}
						if (gameclear_target[i] == 2 && gameclear_count_e[i] < gametarget_count[i] && painting_panel[targetX, targetY] > 0) {
							targetList[target_count] = i;
							target_count++;
						}
						if (gameclear_target[i] == 3 && gameclear_count_e[i] < gametarget_count[i]) {
							targetList[target_count] = i;
							target_count++;
						}
						if (gameclear_target[i] == 4 && gameclear_count_e[i] < gametarget_count[i] && gameclear_count_e[i] > 0) {
							targetList[target_count] = i;
							target_count++;
						}
					}
					int target_no = UnityEngine.Random.Range(0, target_count);
					tartarget = targetList[target_no];
					if (targetNumber >= 0) {
						tartarget = targetNumber;
					}
					for (int x = MAIN_MOVE_MIN_X; x < MAX_X; x++) {
						for (int y = MAIN_MOVE_MIN_Y; y < MAX_Y; y++) {
							if (panelToColor[x,y] > 10 && gameclear_target[tartarget] == 3) {
								stopX[stop_count] = x;
								stopY[stop_count] = y;
								stop_count++;
							}
							if (painting_sets[x,y] > 0 && panelToColor[x, y] < 10) {
								paindame[painco] = panelToDrawable[x, y];
								paintX[painco] = x;
								paintY[painco] = y;
								painco++;
							}
							if (panelToColor[x,y] < 10 && panelToDrawable[x,y] > 0 && unique_panel[panelToDrawable[x,y]] != 6 && obstacle_type[x, y] != 2) {
								tarX[tarcount] = x;
								tarY[tarcount] = y;
								if (gameclear_target[tartarget] == 1) {
									if (gametarget[tartarget] == 12) {
										if (obstacle_panel[x, y] == 8 || obstacle_panel[x, y] == 9) {
											colortarget[color_connect] = tarcount;
											color_connect++;
										}
									} else if (panelToColor[x, y] == gametarget[tartarget]) {
										colortarget[color_connect] = tarcount;
										color_connect++;
									}
								}
								if (painting_panel[targetX, targetY] > 0 && obstacle_type[x, y] != 2 && painting_panel[x, y] == 0) {
									banlist[banlist_count] = tarcount;
									banlist_count++;
								}
								// When a type-1 goal with gametarget 12 exists, cells without
								// obstacles also enter this block. Their obstacle_panel is 0, so
								// they can only be accepted through the branch that tests for 9,
								// or for 4 with obstacle_in_panel 8, and they fail it.
								if (obstacle_panel[x,y] > 0 || targetNumber >= 0) {
									bool keyC = false;
									bool keyOK = false;
									if (obstacle_panel[x, y] == 7) {
										keyOK = false;
										li2[l2con] = tarcount;
										l2con++;
									} else {
										if (gametarget[tartarget] == 1) {
											if (obstacle_panel[x, y] == 3) {
												keyOK = true;
											}
											if (obstacle_panel[x, y] == 4 && obstacle_in_panel[x, y] == 11) {
												keyOK = true;
											}
											keyC = true;
										}
										if (gametarget[tartarget] == 2) {
											if (obstacle_panel[x, y] == 4) {
												keyOK = true;
											}
											keyC = true;
										}
										if (gametarget[tartarget] == 3) {
											if (obstacle_panel[x, y] == 7) {
												keyOK = true;
											}
											keyC = true;
										}
										// This branch also runs whenever a gametarget 12 goal
										// exists, accepting obstacle_panel 9, or 4 with
										// obstacle_in_panel 8.
										if (gametarget[tartarget] == 4 || targetNumber >= 0) {
											if (obstacle_panel[x, y] == 9) {
												keyOK = true;
											}
											if (obstacle_panel[x, y] == 4 && obstacle_in_panel[x, y] == 8) {
												keyOK = true;
											}
											keyC = true;
										}
										if (gametarget[tartarget] == 10) {
											if (obstacle_panel[x, y] == 10) {
												keyOK = true;
											}
											keyC = true;
										}
										if (gametarget[tartarget] == 20 || gametarget[tartarget] == 22 || gametarget[tartarget] == 23 || gametarget[tartarget] == 24) {
											if (obstacle_panel[x, y] == 30) {
												keyOK = true;
											}
											keyC = true;
										}
										if (gametarget[tartarget] == 33) {
											if (obstacle_panel[x, y] == 70) {
												keyOK = true;
											}
											if (obstacle_panel[x, y] == 30) {
												keyOK = true;
											}
											keyC = true;
										}
										if (gametarget[tartarget] == 21) {
											if (obstacle_panel[x, y] == 70) {
												keyOK = true;
											}
											keyC = true;
										}
									}
									
									if (!keyC) keyOK = true;
									
									if (keyOK) {
										// Accepted obstacles are listed only for a type-4 goal or
										// when a gametarget 12 goal exists. Otherwise ritarget
										// stays empty, and selection falls through to the walk and
										// the later lists.
										if (gameclear_target[tartarget] == 4 || targetNumber >= 0) {
											ritarget[riconnect] = tarcount;
											riconnect++;
											if (MAIN_MOVE_MAX_Y == y) {
												del_save[del_count] = tarcount;
												del_count++;
											}
										}
									}
								}
								tarcount++;
							}
						}
					}
					int lid = UnityEngine.Random.Range(0, tarcount);
					int err = 0;
					while (lid == 0) {
						lid = UnityEngine.Random.Range(0, tarcount);
						err++;
						if (err > 10) break;
					}
					// Here the whole shot, including the read of X and Y, sits inside this test.
					// When the random draw leaves lid at 0, for example with one candidate or
					// none, this shot is skipped.
					if (lid > 0) {
						bool keyL = false;
						if (l2con > 0) {
							int li2_no = UnityEngine.Random.Range(0, l2con);
							lid = li2[li2_no];
							keyL = true;
						} else if (!keyL && riconnect > 0) {
							if (del_count > 0) {
								int ricout_no = UnityEngine.Random.Range(0, del_count);
								lid = del_save[ricout_no];
								keyL = true;
							} else {
								int ricout_no = UnityEngine.Random.Range(0, riconnect);
								lid = ritarget[ricout_no];
								keyL = true;
							}
						}
						if (!keyL && stop_count > 0) {
							int noentry_no = UnityEngine.Random.Range(0, stop_count);
							int noentryX = stopX[noentry_no];
							int noentryY = stopY[noentry_no];
							int loopX = 0;
							int loopY = 0;
							bool roop = true;
							while (roop) {
								int prevX = noentryX;
								int prevY = noentryY;
								if (move_panel_link[noentryX, noentryY] != string.Empty) {
									if (-1 < move_panel_link[noentryX, noentryY].IndexOf(',')) {
										string[] strAry = move_panel_link[noentryX, noentryY].Split(",".ToCharArray());
										noentryX = int.Parse(strAry[0]);
										noentryY = int.Parse(strAry[1]);
										if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
											keyL = true;
											loopX = noentryX;
											loopY = noentryY;
											roop = false;
										}
									}
								} else {
									switch (move_panel[noentryX, noentryY]) {
									case 1://left
										if (noentryX - 1 >= 0) {
											if (panelToDrawable[noentryX - 1, noentryY] > 0 && unique_panel[panelToDrawable[noentryX - 1, noentryY]] != 6 && obstacle_type[noentryX - 1, noentryY] != 2 && panelToColor[noentryX - 1, noentryY] < 10) {
												keyL = true;
												loopX = noentryX - 1;
												loopY = noentryY;
												roop = false;
											} else {
												if (move_panel_link[noentryX - 1, noentryY] != string.Empty) {
													if (-1 < move_panel_link[noentryX - 1, noentryY].IndexOf(',')) {
														string[] strAry = move_panel_link[noentryX - 1, noentryY].Split(",".ToCharArray());
														noentryX = int.Parse(strAry[0]);
														noentryY = int.Parse(strAry[1]);
														if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
															keyL = true;
															loopX = noentryX;
															loopY = noentryY;
															roop = false;
														}
													}
												} else {
													noentryX--;
												}
											}
										} else { roop = false; }
										break;
									case 2://right
										if (noentryX + 1 <= MAIN_MOVE_MAX_X) {
											if (panelToDrawable[noentryX + 1, noentryY] > 0 && unique_panel[panelToDrawable[noentryX + 1, noentryY]] != 6 && obstacle_type[noentryX + 1, noentryY] != 2 && panelToColor[noentryX + 1, noentryY] < 10) {
												keyL = true;
												loopX = noentryX + 1;
												loopY = noentryY;
												roop = false;
											} else {
												if (move_panel_link[noentryX + 1, noentryY] != string.Empty) {
													if (-1 < move_panel_link[noentryX + 1, noentryY].IndexOf(',')) {
														string[] strAry = move_panel_link[noentryX + 1, noentryY].Split(",".ToCharArray());
														noentryX = int.Parse(strAry[0]);
														noentryY = int.Parse(strAry[1]);
														if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
															keyL = true;
															loopX = noentryX;
															loopY = noentryY;
															roop = false;
														}
													}
												} else {
													noentryX++;
												}
											}
										} else { roop = false; }
										break;
									case 3://up
										if (noentryY + 1 <= MAIN_MOVE_MAX_Y) {
											if (panelToDrawable[noentryX, noentryY + 1] > 0 && unique_panel[panelToDrawable[noentryX, noentryY + 1]] != 6 && obstacle_type[noentryX, noentryY + 1] != 2 && panelToColor[noentryX, noentryY + 1] < 10) {
												keyL = true;
												loopX = noentryX;
												loopY = noentryY + 1;
												roop = false;
											} else {
												if (move_panel_link[noentryX, noentryY + 1] != string.Empty) {
													if (-1 < move_panel_link[noentryX, noentryY + 1].IndexOf(',')) {
														string[] strAry = move_panel_link[noentryX, noentryY + 1].Split(",".ToCharArray());
														noentryX = int.Parse(strAry[0]);
														noentryY = int.Parse(strAry[1]);
														if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
															keyL = true;
															loopX = noentryX;
															loopY = noentryY;
															roop = false;
														}
													}
												} else {
													noentryY++;
												}
											}
										} else { roop = false; }
										break;
									case 4://down
										if (noentryY - 1 >= 0) {
											if (panelToDrawable[noentryX, noentryY - 1] > 0 && unique_panel[panelToDrawable[noentryX, noentryY - 1]] != 6 && obstacle_type[noentryX, noentryY - 1] != 2 && panelToColor[noentryX, noentryY - 1] < 10) {
												keyL = true;
												loopX = noentryX;
												loopY = noentryY - 1;
												roop = false;
											} else {
												if (move_panel_link[noentryX, noentryY - 1] != string.Empty) {
													if (-1 < move_panel_link[noentryX, noentryY - 1].IndexOf(',')) {
														string[] strAry = move_panel_link[noentryX, noentryY - 1].Split(",".ToCharArray());
														noentryX = int.Parse(strAry[0]);
														noentryY = int.Parse(strAry[1]);
														if (panelToDrawable[noentryX, noentryY] > 0 && unique_panel[panelToDrawable[noentryX, noentryY]] != 6 && obstacle_type[noentryX, noentryY] != 2 && panelToColor[noentryX, noentryY] < 10) {
															keyL = true;
															loopX = noentryX;
															loopY = noentryY;
															roop = false;
														}
													}
												} else {
													noentryY--;
												}
											}
										} else { roop = false; }
										break;
									}
								}
								if (roop && prevX == noentryX && prevY == noentryY) {
									roop = false;
								}
							}
							if (keyL) {
								lid = 0;
								tarX[0] = loopX;
								tarY[0] = loopY;
							}
						}
						if (!keyL && color_connect > 0) {
							int color_no = UnityEngine.Random.Range(0, color_connect);
							lid = colortarget[color_no];
							keyL = true;
						}
						if (!keyL && banlist_count > 0) {
							int ban_no = UnityEngine.Random.Range(0, banlist_count);
							lid = banlist[ban_no];
							keyL = true;
						}
						if (!keyL && painco > 0) {
							int paint_no = UnityEngine.Random.Range(0, painco);
							lid = paindame[paint_no];
							tarX[lid] = paintX[paint_no];
							tarY[lid] = paintY[paint_no];
							keyL = true;
						}
						int X = tarX[lid];
						int Y = tarY[lid];
						// The drawable's unique_add_panel entry is cleared first, even for a cell
						// without a drawable panel, where the index is 0.
						unique_add_panel[panelToDrawable[X, Y]] = 0;
						// A painted origin marks an unpainted target with 4.
						if (painting_panel[targetX, targetY] > 0 && painting_panel[X, Y] == 0) {
							painting_panel[X, Y] = 4;
						}
						// Registers the shot from the origin and stores its target in
						// tri_cp_targetX and tri_cp_targetY at this shot's index.
						shot_data[X, Y] = 1;
						shot_setX[X, Y] = targetX;
						shot_setY[X, Y] = targetY;
						tri_cp_targetX[shot_no] = X;
						tri_cp_targetY[shot_no] = Y;
						shot_flag = true;
						bool connect_check = true;
						// Obstacle cells whose obstacle_type is not 2 are not removed. Those with
						// obstacle_panel 3 or more take damage delayed by the origin's
						// del_time_setlag slot, with shot_lag pointing at the origin's
						// del_time_number.
						if (obstacle_panel[X, Y] > 0 && obstacle_type[X, Y] != 2) {
							connect_check = false;
							if (obstacle_panel[X, Y] >= 3) {
								del_time_count[X, Y] += del_time_setlag[del_time_number[targetX, targetY]];
								shot_lag[X, Y] = del_time_number[targetX, targetY];
								del_time_lag[X, Y] = 2;
								obstacle_damege_torn[X, Y] = 1;
								obstacle_damege_panel(X, Y, 2, obstacle_damage);
							}
						}

						// A cell without a drawable panel only has its background cleared, with
						// the origin's delay plus 35.
						if (panelToDrawable[X, Y] == 0) {
							if (painting_panel_out[X, Y] >= 1) {
								del_time_backimg[X, Y] = del_time_setlag[del_time_number[targetX, targetY]] + 35;
								Del_grass(X, Y, 1);
							}
						} else if (connect_check) {
							score_count += 20.0f;
							del_time_lag[X, Y] = 2;
							del_time_count[X, Y] += del_time_setlag[del_time_number[targetX, targetY]];
							shot_lag[X, Y] = del_time_number[targetX, targetY];
							new_panel_del(X, Y);
							panelToColor[X, Y] = 0;
							
							// The unique_disposal test reads unique_panel through the cell's
							// unique_data rather than through panelToDrawable.
							if (unique_panel[unique_data[X, Y]] > 0) {
								unique_disposal(X, Y, 0);
							}
						}
					}
				}
				// Phase 2 is set after all three shots.
				copulation_phase = 2;
			}
			if (copulation_phase == 2) {
				// Waits until the counter exceeds 30, that is, 31 calls after phase 1, then ends
				// the effect.
				if (copulation_moveTime > 10 * 3) {
					copulation_phase = 4;
				}
			}
			if (copulation_phase == 4) {
				copulation_moveCount = 0;
				copulation_phase = 0;
				copulation_moveFlag = false;
			}
		}
		// Raised once at the end of every call, whatever the case and phase. All the moveTime
		// tests above (== 0, % 3, % 4, > 60) read the counter before this increment.
		copulation_moveTime++;
	}
}
