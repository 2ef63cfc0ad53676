/*
 * Resolves a special ("unique") panel when it is cleared from the puzzle grid. It edits the shared
 * grid arrays in place: colours, drawable numbers, paint state, obstacle state and the delay
 * tables reached through del_time_number. It also calls new_panel_del, obstacle_damege_panel and
 * Del_grass to remove panels. With select_unique 1 it detonates a type-6 panel across its 3x3
 * block. Any other value dispatches on the unique_panel code found through unique_data[x,y]: 1
 * fires at one chosen target, 2 and 3 sweep the row or column, 4 schedules every panel of one
 * colour, 5 clears a 5x5 wave and 7 recolours panels. When a sweep reaches another unique panel,
 * it calls this method again with select_unique 0, depth first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public partial class puzzle_main : MonoBehaviour {
        // ユニークパネルの消滅UPDATE
    private void unique_disposal( int x, int y , int select_unique ){
        // On this path the entry is read through panelToDrawable, not unique_data, and only code 6
        // acts. A select_unique of 1 on any other panel does nothing, because the else branch is
        // not taken.
        if (select_unique == 1) {                                   //ユニーク起爆
            if(unique_panel[panelToDrawable[x,y]] == 6){
                // The wave marker is stored on the cell together with its drawable number. The
                // wave object is placed at the panel instance's local position and then moved 25
                // units toward negative z.
                setWaveCount[x,y] = 1;
                setWaveNum[x,y] = panelToDrawable[x,y];
                setWave[panelToDrawable[x,y]].transform.localPosition = _instance[panelToDrawable[x, y]].transform.localPosition;
                setWave[panelToDrawable[x,y]].transform.localPosition -= new Vector3(0,0,25);
                setWave[panelToDrawable[x,y]].gameObject.SetActive(true);
                // The panel is cleared and deleted before the 3x3 sweep. The sweep's offsets also
                // include the centre (0,0).
                unique_panel[panelToDrawable[x, y]] = 0;
                new_panel_del(x,y);
                panelToColor[x,y] = 0;  
                // Offsets -1..1 on both axes give nine cells. Each is bounds-checked against
                // MAX_X/MAX_Y, and cells whose obstacle_type is 2 are skipped entirely.
                for(int p=-1;p<2;p++){
                   for(int q=-1;q<2;q++){
                        if(p+x>=0 && p+x<MAX_X && q+y>=0 && q+y<MAX_Y){
                            if (obstacle_type [x + p, y + q] != 2) {
                                //画鋲を広げる
                                if (painting_panel[x, y] == 2 && painting_panel[x + p, y + q] == 0) {
                                    painting_panel[x + p, y +q] = 1;
                                    painting_flag = true;
                                }

                                //消滅
                                if (panelToColor[x + p, y + q] < 10 && unique_panel[panelToDrawable[x + p, y + q]] != 6 && panelToDrawable[x + p, y + q] > 0) {
                                    bool check_flag = true;
                                    // For a panel under an obstacle, the bool returned by
                                    // obstacle_damege_panel decides whether the panel itself is
                                    // removed now. When it returns false, the cell is kept.
                                    if (obstacle_panel[x + p, y + q] > 0) {
                                        check_flag = obstacle_damege_panel(x + p, y + q, 2, obstacle_damage);
                                    }
                                    if (check_flag) {
                                        unique_add_panel[panelToDrawable[x + p, y + q]] = 0;
                                        new_panel_del(x + p, y + q);
                                        panelToColor[x + p, y + q] = 0;
                                        // A removed neighbour that carries its own unique code is
                                        // resolved at once through a recursive call with
                                        // select_unique 0, before the 3x3 sweep moves on.
                                        if (unique_panel[unique_data[x + p, y + q]] > 0) {
                                            unique_disposal(x + p, y + q, 0);
                                        }
                                    }
                                }
                            }
                        }

                   }
                }

            }

        }
        else{ 
            // Random-shot panel. Its entry and its unique_data link are zeroed first, so a chain
            // that comes back to this cell finds it spent.
            if (unique_panel [unique_data [x, y]] == 1) {            // ランダムSHOT
                unique_panel [unique_data [x, y]] = 0;
				unique_data [x, y] = 0;

				//ターゲットとランダム値
                int d = 0;
                // Every candidate array holds up to MAIN_PANEL entries. panel_num/X/Y is the main
                // list indexed by d. The _s, _b and numbotton lists store indexes d into it,
                // panel_numend stores coordinates, and the del_movees_spFlag arrays store drawable
                // numbers with their coordinates.
                int[] panel_num = new int[MAIN_PANEL];
				int[] panel_numX = new int[MAIN_PANEL];
				int[] panel_numY = new int[MAIN_PANEL];
                int[] panel_numbotton = new int[MAIN_PANEL];
                int panel_numbotton_c = 0;
                int[] panel_numbotton_g = new int[MAIN_PANEL];
                int panel_numbotton_g_c = 0;
                int[] panel_num_b = new int[MAIN_PANEL];
                int panel_num_b_c = 0;
                int[] panel_num_s = new int[MAIN_PANEL];
                int panel_num_s_c = 0;
                int[] panel_numend = new int[MAIN_PANEL];
                int[] panel_numend_g = new int[MAIN_PANEL];
                int panel_numend_c = 0;
                int[] del_movees_spFlag_panelNum = new int[MAIN_PANEL];
                int[] del_movees_spFlag_x = new int[MAIN_PANEL];
                int[] del_movees_spFlag_y = new int[MAIN_PANEL];
                int del_movees_spFlag_num = 0;
                int[] del_movees_spFlag_obstaclenum = new int[MAIN_PANEL];
                int del_movees_spFlag_obstaclenum_c = 0;
                int panel_nummove_s = 0;

                // Goal selection runs over the three goal slots. The basket collects the indexes
                // of slots whose goal is still open, and one of them steers where the shot lands.
                int basket_gameclear_target_nom_c = 0;
                int[] basket_gameclear_target_nom = new int[3];
                int check_shot_staar = -1;
				for (int a = 0; a < 3; a++) {
                    // 黄色
                    if (gameclear_target[a] == 1 && gameclear_count_s[a] < gametarget_count[a]) {
                        basket_gameclear_target_nom[basket_gameclear_target_nom_c] = a;
                        basket_gameclear_target_nom_c++;
                        if (gametarget[a] == 12) {
                            check_shot_staar = a;
                        }
                    }
                    // 画鋲の数
                    if (gameclear_target[a] == 2 && gameclear_count_e[a] < gametarget_count[a] && painting_panel[x,y] > 0) {
                        basket_gameclear_target_nom[basket_gameclear_target_nom_c] = a;
                        basket_gameclear_target_nom_c++;
                    }
                    // エリアに色を塗る
                    if (gameclear_target[a] == 3 && gameclear_count_e[a] < gametarget_count[a]) {
                        basket_gameclear_target_nom[basket_gameclear_target_nom_c] = a;
                        basket_gameclear_target_nom_c++;
                    }
                    // 左下の2x2
                    if (gameclear_target[a] == 4 && gameclear_count_e[a] > 0){
                        basket_gameclear_target_nom[basket_gameclear_target_nom_c] = a;
                        basket_gameclear_target_nom_c++;
                    }
                }
                // The int form of Random.Range excludes the maximum. Example: basket {0,2} with a
                // count of 2 gives index 0 or 1, so slot 0 or slot 2. With no eligible slot,
                // Range(0,0) returns 0 and the unused basket entry 0 selects slot 0.
                int rand_p_target = UnityEngine.Random.Range(0,basket_gameclear_target_nom_c);
                panel_nummove_s = basket_gameclear_target_nom[rand_p_target];
                // A forced type-1/12 slot replaces the random pick.
                if (check_shot_staar >= 0) {
                    panel_nummove_s = check_shot_staar;
                }

				// One scan over the movable area, starting at MAIN_MOVE_MIN_X/Y, fills every
				// candidate list at once.
				for (int a=MAIN_MOVE_MIN_X;a<MAX_X;a++) {
					for (int b=MAIN_MOVE_MIN_Y;b<MAX_Y;b++) {
						// Coordinates of cells whose colour is above 10 are collected only when
						// the chosen slot is a type-3 goal. They seed the path walk further down.
						if (panelToColor [a, b] > 10 && gameclear_target [panel_nummove_s] == 3) {
							panel_numend [panel_numend_c] = a;
							panel_numend_g [panel_numend_c] = b;
							panel_numend_c++;
						}
						// Cells with painting_sets above 0 are stored as drawable numbers plus
						// coordinates. They are the last fallback before the plain random pick.
						if (painting_sets [a, b] > 0 && panelToColor [a, b] < 10) {
							del_movees_spFlag_panelNum [del_movees_spFlag_num] = panelToDrawable [a, b];
							del_movees_spFlag_x [del_movees_spFlag_num] = a;
							del_movees_spFlag_y [del_movees_spFlag_num] = b;
							del_movees_spFlag_num++;
						}
						// This is the main candidate list. Each panel removable here gets slot d,
						// and every sub-list below records that same d.
						if (panelToColor [a, b] < 10 && panelToDrawable [a, b] > 0 && unique_panel [panelToDrawable [a, b]] != 6 && obstacle_type[a,b] != 2) {
							panel_num [d] = panelToDrawable [a, b];
							panel_numX [d] = a;
							panel_numY [d] = b;

                            // 色消し
							if (gameclear_target [panel_nummove_s] == 1) {
                                if (gametarget[panel_nummove_s] == 12) {
                                    if (obstacle_panel[a,b] == 8 || obstacle_panel[a,b] == 9) {
                                        panel_num_s[panel_num_s_c] = d;
                                        panel_num_s_c++;
                                    }
                                } else {
									if (panelToColor [a, b] == gametarget [panel_nummove_s]) {
										panel_num_s [panel_num_s_c] = d;
										panel_num_s_c++;
									}
                                }
							}
							// 画鋲を広げる
							if (painting_panel [x, y] > 0 && obstacle_type [a, b] != 2 && painting_panel [a, b] == 0) {
								panel_num_b [panel_num_b_c] = d;
								panel_num_b_c++;
							}
							// 障害物
							if (obstacle_panel [a, b] > 0 || check_shot_staar >= 0) {
								bool check_gametarget = false; 	// 流れチェック
								bool check_shot = false;	// ターン通過
								// Obstacle code 7 is collected into its own list, which takes top
								// priority when the target is chosen.
								if (obstacle_panel [a, b] == 7) {
									check_shot = false;
									del_movees_spFlag_obstaclenum [del_movees_spFlag_obstaclenum_c] = d;
									del_movees_spFlag_obstaclenum_c++;
								} else {
									// Each gametarget has its own set of obstacle codes that count
									// as a useful hit. check_gametarget records that the
									// gametarget had such a rule.
									if (gametarget [panel_nummove_s] == 1) {
										if (obstacle_panel [a, b] == 3) {
											check_shot = true;
										}
										if (obstacle_panel [a, b] == 4 && obstacle_in_panel [a, b] == 11) {
											check_shot = true;
										}
										check_gametarget = true;
									}
									if (gametarget [panel_nummove_s] == 2) {
										if (obstacle_panel [a, b] == 4) {
											check_shot = true;
										}
										check_gametarget = true;
									}
									if (gametarget [panel_nummove_s] == 3) {
										if (obstacle_panel [a, b] == 7) {
											check_shot = true;
										}
										check_gametarget = true;
									}
									// Forced mode uses the gametarget-4 rule as well: obstacle 9,
									// or obstacle 4 with inner code 8.
									if (gametarget [panel_nummove_s] == 4 || check_shot_staar >= 0) {
										if (obstacle_panel [a, b] == 9) {
											check_shot = true;
										}
										if (obstacle_panel [a, b] == 4 && obstacle_in_panel [a, b] == 8) {
											check_shot = true;
										}
										check_gametarget = true;
									}
									if (gametarget [panel_nummove_s] == 10) {
										if (obstacle_panel [a, b] == 10) {
											check_shot = true;
										}
										check_gametarget = true;
									}
									if (gametarget [panel_nummove_s] == 20 || gametarget [panel_nummove_s] == 22 || gametarget [panel_nummove_s] == 23 || gametarget [panel_nummove_s] == 24) {
										if (obstacle_panel [a, b] == 30) {
											check_shot = true;
										}
										check_gametarget = true;
									}
									if (gametarget [panel_nummove_s] == 33) {
										if (obstacle_panel [a, b] == 70) {
											check_shot = true;
										}
										if (obstacle_panel [a, b] == 30) {
											check_shot = true;
										}
										check_gametarget = true;
									}
									if (gametarget [panel_nummove_s] == 21) {
										if (obstacle_panel [a, b] == 70) {
											check_shot = true;
										}
										check_gametarget = true;
									}
								}
								// For a gametarget with no rule, any obstacle (or, in forced mode,
								// any cell) counts as a hit.
								if (!check_gametarget) {
									check_shot = true;
								}
								if (check_shot) {
                                    // ブロック
                                    if(gameclear_target [panel_nummove_s] == 4 || check_shot_staar >= 0){
                                        panel_numbotton [panel_numbotton_c] = d;
                                        panel_numbotton_c++;

                                        //botton
                                        if (MAIN_MOVE_MAX_Y == b) {
                                            panel_numbotton_g [panel_numbotton_g_c] = d;
                                            panel_numbotton_g_c++;
                                        }
                                    }
                                }
                            }
							d++;
						} // panel_num
					}
				}


                // A random main-list index is drawn, with up to eleven redraws while it is 0. With
                // d of 0 or 1, Range always returns 0, so Rnd stays 0.
                int Rnd = UnityEngine.Random.Range(0,d);
				// 値がない場合はもう一度やり直し（やり直せるのは10回）
				int rndCount = 0;
				while(Rnd == 0) {
					Rnd = UnityEngine.Random.Range(0,d);
					rndCount++;
					if(rndCount > 10) {
						break;
					}
				}

				// 値がない場合は他のパネルを指定
				if (Rnd > 0) {
					bool check_rnd_flag = false;

                    // Target priority: obstacle-7 cells, then the bottom list (row MAIN_MOVE_MAX_Y
                    // first), then the path walk, then colour matches, then the paint list, then
                    // painting_sets cells. If none apply, the random main-list index stands.
                    if (del_movees_spFlag_obstaclenum_c > 0) {
						int Rnd_color = UnityEngine.Random.Range(0,del_movees_spFlag_obstaclenum_c);
						Rnd = del_movees_spFlag_obstaclenum[Rnd_color];
						check_rnd_flag = true;
					} else if(check_rnd_flag == false && panel_numbotton_c >0 ) {
							if (panel_numbotton_g_c > 0) {
								int Rnd_match = UnityEngine.Random.Range(0,panel_numbotton_g_c);
								Rnd = panel_numbotton_g[Rnd_match];
								check_rnd_flag = true;
							} else {
								int Rnd_match = UnityEngine.Random.Range(0,panel_numbotton_c);
								Rnd = panel_numbotton[Rnd_match];
								check_rnd_flag = true;
							}
					}
					// The path walk picks a random cell coloured above 10 and follows its movement
					// route until it reaches the first removable panel.
					if (check_rnd_flag == false && panel_numend_c > 0) {
						int Rnd_end = UnityEngine.Random.Range(0,panel_numend_c);
						int Rnd_end_x = panel_numend[Rnd_end];
						int Rnd_end_y = panel_numend_g[Rnd_end];

							int drawable_end_x = 0;
							int drawable_end_y = 0;
							bool check_end_flag = true;
							// Each pass either jumps along a link or looks one cell ahead in the
							// move_panel direction. Direction 1 is x-1, 2 is x+1, 3 is y+1 and 4
							// is y-1.
							while (check_end_flag) {
								int prev_end_x = Rnd_end_x;
								int prev_end_y = Rnd_end_y;
								// A link is parsed as "x,y" with int.Parse. A link without a comma
								// leaves the position unchanged, so the stall check below ends the
								// loop.
								if (move_panel_link [Rnd_end_x, Rnd_end_y] != string.Empty) {
									if (0 <= move_panel_link [Rnd_end_x, Rnd_end_y].IndexOf (',')) {
										string[] link_num = move_panel_link [Rnd_end_x, Rnd_end_y].Split (","[0]);
										Rnd_end_x = int.Parse (link_num [0]);
										Rnd_end_y = int.Parse (link_num [1]);
										if (panelToDrawable [Rnd_end_x, Rnd_end_y] > 0 && unique_panel [panelToDrawable [Rnd_end_x, Rnd_end_y]] != 6 && obstacle_type [Rnd_end_x, Rnd_end_y] != 2 && panelToColor [Rnd_end_x, Rnd_end_y] < 10) {
											check_rnd_flag = true;
											drawable_end_x = Rnd_end_x; 
											drawable_end_y = Rnd_end_y;
											check_end_flag = false;
										}
									}
								} else {
									// For direction 1, the cell at x-1 is taken if removable.
									// Otherwise the walk follows that cell's link, or steps onto
									// it and continues. At x = 0 the walk stops with nothing
									// found.
									if (move_panel [Rnd_end_x, Rnd_end_y] == 1) {
										if (Rnd_end_x - 1 >= 0) {
											if (panelToDrawable [Rnd_end_x - 1, Rnd_end_y] > 0 && unique_panel [panelToDrawable [Rnd_end_x - 1, Rnd_end_y]] != 6 && obstacle_type [Rnd_end_x - 1, Rnd_end_y] != 2 && panelToColor [Rnd_end_x - 1, Rnd_end_y] < 10) {
												check_rnd_flag = true;
												drawable_end_x = Rnd_end_x - 1;
												drawable_end_y = Rnd_end_y;
												check_end_flag = false;
											} else if (move_panel_link [Rnd_end_x - 1, Rnd_end_y] != string.Empty) {
												if (0 <= move_panel_link [Rnd_end_x - 1, Rnd_end_y].IndexOf (',')) {
													string[] link_num = move_panel_link [Rnd_end_x - 1, Rnd_end_y].Split (","[0]);
													Rnd_end_x = int.Parse (link_num [0]);
													Rnd_end_y = int.Parse (link_num [1]);
													if (panelToDrawable [Rnd_end_x, Rnd_end_y] > 0 && unique_panel [panelToDrawable [Rnd_end_x, Rnd_end_y]] != 6 && obstacle_type [Rnd_end_x, Rnd_end_y] != 2 && panelToColor [Rnd_end_x, Rnd_end_y] < 10) {
														check_rnd_flag = true;
														drawable_end_x = Rnd_end_x; 
														drawable_end_y = Rnd_end_y;
														check_end_flag = false;
													}
												}
											} else {
												Rnd_end_x--;
											}
										} else {
											check_end_flag = false;
										}
									} else if (move_panel [Rnd_end_x, Rnd_end_y] == 2) {
										// For direction 2, the bound is MAIN_MOVE_MAX_X inclusive,
										// not MAX_X.
										if (Rnd_end_x + 1 <= MAIN_MOVE_MAX_X) {
											if (panelToDrawable [Rnd_end_x + 1, Rnd_end_y] > 0 && unique_panel [panelToDrawable [Rnd_end_x + 1, Rnd_end_y]] != 6 && obstacle_type [Rnd_end_x + 1, Rnd_end_y] != 2 && panelToColor [Rnd_end_x + 1, Rnd_end_y] < 10) {
												check_rnd_flag = true;
												drawable_end_x = Rnd_end_x + 1; 
												drawable_end_y = Rnd_end_y;
												check_end_flag = false;
											} else if (move_panel_link [Rnd_end_x + 1, Rnd_end_y] != string.Empty) {
												if (0 <= move_panel_link [Rnd_end_x + 1, Rnd_end_y].IndexOf (',')) {
													string[] link_num = move_panel_link [Rnd_end_x + 1, Rnd_end_y].Split (","[0]);
													Rnd_end_x = int.Parse (link_num [0]);
													Rnd_end_y = int.Parse (link_num [1]);
													if (panelToDrawable [Rnd_end_x, Rnd_end_y] > 0 && unique_panel [panelToDrawable [Rnd_end_x, Rnd_end_y]] != 6 && obstacle_type [Rnd_end_x, Rnd_end_y] != 2 && panelToColor [Rnd_end_x, Rnd_end_y] < 10) {
														check_rnd_flag = true;
														drawable_end_x = Rnd_end_x; 
														drawable_end_y = Rnd_end_y;
														check_end_flag = false;
													}
												}
											} else {
												Rnd_end_x++;
											}
										} else {
											check_end_flag = false;
										}
									} else if (move_panel [Rnd_end_x, Rnd_end_y] == 3) {
										// For direction 3, the walk moves toward larger y, up to
										// MAIN_MOVE_MAX_Y inclusive.
										if (Rnd_end_y + 1 <= MAIN_MOVE_MAX_Y) {
											if (panelToDrawable [Rnd_end_x, Rnd_end_y + 1] > 0 && unique_panel [panelToDrawable [Rnd_end_x, Rnd_end_y + 1]] != 6 && obstacle_type [Rnd_end_x, Rnd_end_y + 1] != 2 && panelToColor [Rnd_end_x, Rnd_end_y + 1] < 10) {
												check_rnd_flag = true;
												drawable_end_x = Rnd_end_x; 
												drawable_end_y = Rnd_end_y + 1;
												check_end_flag = false;
											} else if (move_panel_link [Rnd_end_x, Rnd_end_y + 1] != string.Empty) {
												if (0 <= move_panel_link [Rnd_end_x, Rnd_end_y + 1].IndexOf (',')) {
													string[] link_num = move_panel_link [Rnd_end_x, Rnd_end_y + 1].Split (","[0]);
													Rnd_end_x = int.Parse (link_num [0]);
													Rnd_end_y = int.Parse (link_num [1]);
													if (panelToDrawable [Rnd_end_x, Rnd_end_y] > 0 && unique_panel [panelToDrawable [Rnd_end_x, Rnd_end_y]] != 6 && obstacle_type [Rnd_end_x, Rnd_end_y] != 2 && panelToColor [Rnd_end_x, Rnd_end_y] < 10) {
														check_rnd_flag = true;
														drawable_end_x = Rnd_end_x; 
														drawable_end_y = Rnd_end_y;
														check_end_flag = false;
													}
												}
											} else {
												Rnd_end_y++;
											}
										} else {
											check_end_flag = false;
										}
									} else if (move_panel [Rnd_end_x, Rnd_end_y] == 4) {
										// For direction 4, the walk moves toward smaller y and
										// stops at row 0.
										if (Rnd_end_y - 1 >= 0) {
											if (panelToDrawable [Rnd_end_x, Rnd_end_y - 1] > 0 && unique_panel [panelToDrawable [Rnd_end_x, Rnd_end_y - 1]] != 6 && obstacle_type [Rnd_end_x, Rnd_end_y - 1] != 2 && panelToColor [Rnd_end_x, Rnd_end_y - 1] < 10) {
												check_rnd_flag = true;
												drawable_end_x = Rnd_end_x; 
												drawable_end_y = Rnd_end_y - 1;
												check_end_flag = false;
											} else if (move_panel_link [Rnd_end_x, Rnd_end_y - 1] != string.Empty) {
												if (0 <= move_panel_link [Rnd_end_x, Rnd_end_y - 1].IndexOf (',')) {
													string[] link_num = move_panel_link [Rnd_end_x, Rnd_end_y - 1].Split (","[0]);
													Rnd_end_x = int.Parse (link_num [0]);
													Rnd_end_y = int.Parse (link_num [1]);
													if (panelToDrawable [Rnd_end_x, Rnd_end_y] > 0 && unique_panel [panelToDrawable [Rnd_end_x, Rnd_end_y]] != 6 && obstacle_type [Rnd_end_x, Rnd_end_y] != 2 && panelToColor [Rnd_end_x, Rnd_end_y] < 10) {
														check_rnd_flag = true;
														drawable_end_x = Rnd_end_x; 
														drawable_end_y = Rnd_end_y;
														check_end_flag = false;
													}
												}
											} else {
												Rnd_end_y--;
											}
										} else {
											check_end_flag = false;
										}
									}
								}
								// A pass that neither found a panel nor moved ends the walk. For
								// example, a move_panel value outside 1–4 stops it on the first
								// pass.
								if (check_end_flag && prev_end_x == Rnd_end_x && prev_end_y == Rnd_end_y) {
									check_end_flag = false;
								}
							}
						
						// The found cell is written into slot 0 and Rnd is set to 0, so the shared
						// coordinate lookup below resolves to it. The original slot-0 candidate is
						// overwritten.
						if(check_rnd_flag == true){
							Rnd = 0;
							panel_numX[0] = drawable_end_x;
						    panel_numY [0] = drawable_end_y;
						}
					}
					if (check_rnd_flag == false && panel_num_s_c > 0) {
                        // The pick is a random index into the colour-match list. The value stored
                        // there is a main-list slot d.
                        int Rnd_match = UnityEngine.Random.Range(0,panel_num_s_c);
                        Rnd = panel_num_s[Rnd_match];
						check_rnd_flag = true;
					}
					if (check_rnd_flag == false && panel_num_b_c > 0) {
						int Rnd_match = UnityEngine.Random.Range(0,panel_num_b_c);
						Rnd = panel_num_b[Rnd_match];
						check_rnd_flag = true;
					}
                    // Here the drawable number itself is used as the slot. That slot's coordinates
                    // are overwritten with the flagged cell's, so the lookup below lands on that
                    // cell.
                    if (check_rnd_flag == false && del_movees_spFlag_num > 0) {
						int Rnd_match = UnityEngine.Random.Range(0,del_movees_spFlag_num);
						Rnd = del_movees_spFlag_panelNum [Rnd_match];
						panel_numX [Rnd] = del_movees_spFlag_x [Rnd_match];
						panel_numY [Rnd] = del_movees_spFlag_y [Rnd_match];
						check_rnd_flag = true;
					}

					// 生成もとのx,yに変更
					int actual_x = panel_numX[Rnd];
					int actual_y = panel_numY[Rnd];
					unique_add_panel [panelToDrawable[actual_x,actual_y]] = 0;
					// 被り判定
					if (painting_panel[x,y] > 0 && painting_panel[actual_x,actual_y] == 0) {
                        painting_panel[actual_x, actual_y] = 4;
                    }

					// 解除判定
					shot_data[actual_x,actual_y] = 1;
					shot_setX[actual_x,actual_y] = x;
					shot_setY[actual_x,actual_y] = y;
					shot_flag = true;

					// 障害物
					bool check_shot = true;
					// An obstacle (other than obstacle_type 2) on the target blocks normal
					// removal. Only codes of 3 and above take damage, delayed by the shooter's
					// del_time_setlag value.
					if (obstacle_panel[actual_x,actual_y] > 0 && obstacle_type[actual_x,actual_y] != 2) {
						check_shot = false;
						if (obstacle_panel[actual_x,actual_y] >= 3) { // 障害物のしたに層がいる場合
							del_time_count[actual_x,actual_y] += del_time_setlag[del_time_number[x,y]];
							shot_lag[actual_x,actual_y] = del_time_number[x,y];
							del_time_lag[actual_x,actual_y] = 2;
							obstacle_damege_torn[actual_x,actual_y] = 1;
							obstacle_damege_panel(actual_x, actual_y, 2, obstacle_damage);
						}
					}

					// 削除
					if (panelToDrawable[actual_x,actual_y] == 0) {
                        if (painting_panel_out[actual_x,actual_y] == 1) {
                            del_time_backimg[actual_x,actual_y] = del_time_setlag[del_time_number[x,y]]+35;
                            Del_grass(actual_x,actual_y, 1);
                        }
                    } 
                    else if(check_shot == true) {
                        score_count       += 20f;
						del_time_lag[actual_x,actual_y] = 2;
                        del_time_count[actual_x,actual_y] += del_time_setlag[del_time_number[x,y]];
                        shot_lag[actual_x,actual_y] = del_time_number[x,y];
                        new_panel_del(actual_x,actual_y);
                        panelToColor[actual_x,actual_y] = 0;
                        if (painting_panel_out[actual_x,actual_y] >= 1) {
                            del_time_backimg[actual_x,actual_y] = del_time_setlag[del_time_number[x,y]]+35;
                            Del_grass(actual_x,actual_y, 1);
                        }
                        if(unique_panel [unique_data [actual_x, actual_y]] > 0 ){
                            unique_disposal(actual_x, actual_y ,0);
                        }
                    }
				}
            }

			if (unique_panel [unique_data [x, y]] == 2) {
                // ヨコ
                if (del_time_setlag[del_time_number[x, y]] == 0) {
                    setFire[unique_data[x, y]].gameObject.SetActive(true);
                    setFire[unique_data[x, y]].transform.localPosition = _instance[unique_data[x, y]].transform.localPosition;
                    setFire[unique_data[x, y]].transform.localEulerAngles = new Vector3(0, 0, 0);
                    setFire[unique_data[x, y]].Play();
                }
				unique_panel [unique_data [x, y]] = 0;
				unique_data [x, y] = 0;
				bool panelto_check = false;
				bool panelto_check_a = false;
				bool panelto_check_b = false;
				int sideways_extermination = x;

                // Outside game clear and rainbow mode, the first trigger adds 1 and each later one
                // adds 30. Example: three line or wave triggers from zero give 1, 31, 61.
                if (gameclear_flag == false && rainbow_check == false) {
                    if (panel_move_timelag == 0) {
                        panel_move_timelag += 1;
                    } else {
                        panel_move_timelag += 30;
                    }
                }
				// The sweep walks left from x-1 down to 0, then restarts at x and walks right from
				// x+1, for MAX_X steps in total. With x = 2 the columns go 1, 0, 3, 4, … and
				// column x itself is never visited.
				for (int p=0;p<MAX_X;p++) {
					if (panelto_check_b == false) {
						if ( sideways_extermination - 1 < 0 ) {
							panelto_check_b = true;
							sideways_extermination = x;
							panelto_check_a = false;
						} else {
							sideways_extermination -= 1; 
						}
					}
					if (panelto_check_b == true) {
						if ( sideways_extermination + 1 > MAX_X ) {
							sideways_extermination = x;
							panelto_check = false;
						} else {
							sideways_extermination += 1; 
						}
					}
					// Cells are painted if the source is painted or a painted cell was already
					// passed on this side. Once the sweep crosses a painted cell, the rest of that
					// side is painted too. The left-side flag resets when the sweep turns right.
					if ( painting_panel[x,y] == 2 || painting_panel[x,y] == 1 || panelto_check || panelto_check_a) {
                        if (painting_panel [sideways_extermination, y] == 0 && obstacle_type[sideways_extermination, y] != 2) {
                            painting_panel [sideways_extermination, y] = 1;
                            painting_flag = true;
                        }
					}
					if (painting_panel [sideways_extermination, y] == 1 || painting_panel [sideways_extermination, y] == 2) {
						if (panelto_check_b == false) {
							panelto_check_a = true;
						} else {
							panelto_check = true;
						}
					}
					// The delay offset is four steps per column of distance. Example: a cell 3
					// columns away gets the source delay plus 12. The initial value p is always
					// replaced.
					int arearange = p;
					if (x > sideways_extermination) {
						arearange = (x - sideways_extermination) * 4;
					} else {
						arearange = (sideways_extermination - x) * 4;
					}

					// Removal needs a colour below 10, a drawable panel, obstacle_type other than
					// 2, unique_effect 0 and a code other than 6.
					if (panelToColor[sideways_extermination, y] < 10 && panelToDrawable [sideways_extermination, y] > 0 && obstacle_type[sideways_extermination,y] != 2 && unique_effect [sideways_extermination, y] == 0 && unique_panel [panelToDrawable [sideways_extermination, y]] != 6) {
						bool check_flag = true;
						if (obstacle_panel [sideways_extermination, y] > 0) {
							// set_timelag holds the staggered delay only while
							// obstacle_damege_panel runs, and is reset to 0 afterwards.
							set_timelag = del_time_setlag [del_time_number [x, y]] + arearange;
							check_flag = obstacle_damege_panel(sideways_extermination, y, 2, obstacle_damage);
							set_timelag = 0;
						}
                        // A cell whose unique_add_panel entry (through combocheck_data) is
                        // positive is kept, even if its obstacle gave way.
                        if (unique_add_panel[combocheck_data[sideways_extermination,y]] > 0) {
                            check_flag = false;
                        }
						// painting_lag is only set while it is 0, so the first sweep to reach a
						// painted cell fixes its delay.
						if (painting_panel [sideways_extermination, y] == 1 && painting_lag [sideways_extermination, y] == 0) {
							painting_lag [sideways_extermination, y] += del_time_setlag [del_time_number [x, y]] + arearange;
						}
						if (check_flag) {
                        score_count += 20f;
							unique_add_panel [panelToDrawable [sideways_extermination, y]] = 0;
							new_panel_del (sideways_extermination, y);
							panelToColor [sideways_extermination, y] = 0;
							// The staggered delay is copied into the removed cell's own entry. A
							// unique panel there then starts from it in the second loop. Example:
							// source delay 0, two columns away gives 8.
							del_time_setlag [del_time_number [sideways_extermination, y]] = del_time_setlag [del_time_number [x, y]] + arearange;
							if (painting_panel_out [sideways_extermination, y] == 2) {
								del_time_backimg [sideways_extermination, y] = del_time_setlag [del_time_number [x, y]] + arearange;
							}
						}
					} else if (painting_panel_out [sideways_extermination, y] == 1) {
						del_time_backimg [sideways_extermination, y] = del_time_setlag [del_time_number [x, y]] + arearange;
						Del_grass (sideways_extermination, y, 1);
					}
				}
				// Chaining runs only after the whole row has been processed, so every reached
				// unique panel already holds its staggered delay. The loop covers every column of
				// row y.
				for (int p=0;p<MAX_X;p++) {
					if (unique_panel [unique_data [p, y]] > 0) {
						unique_disposal (p, y ,0);
					}
				}
			}
			if (unique_panel [unique_data [x, y]] == 3) {
                // TATE
                if (del_time_setlag[del_time_number[x, y]] == 0) {
                    // Same fire effect as the row case, rotated (90,-90,0) for a column.
                    setFire[unique_data[x, y]].gameObject.SetActive(true);
                    setFire[unique_data[x, y]].transform.localPosition = _instance[unique_data[x, y]].transform.localPosition;
                    setFire[unique_data[x, y]].transform.localEulerAngles = new Vector3(90, -90, 0);
                    setFire[unique_data[x, y]].Play();
                }
				unique_panel [unique_data [x, y]] = 0;
				unique_data [x, y] = 0;
				bool panelto_check = false;
				bool panelto_check_a = false;
				bool panelto_check_b = false;
				int sideways_extermination = y;

                // Same time-lag accumulation as the row case.
                if ( gameclear_flag == false && rainbow_check == false  ) {
                    if (panel_move_timelag == 0) {
                        panel_move_timelag += 1; 
                    } else {
                        panel_move_timelag += 30;
                    }
                }
				// Column version of the sweep: y-1 down to 0, then from y+1 upward, for MAX_Y
				// steps. Row y itself is skipped.
				for (int p=0;p<MAX_Y;p++) {
					if (panelto_check_b == false) {
						if ( sideways_extermination - 1 < 0 ) {
							panelto_check_b = true;
							sideways_extermination = y;
							panelto_check_a = false;
						} else {
							sideways_extermination -= 1; 
						}
					}
					if (panelto_check_b == true) {
						if ( sideways_extermination + 1 > MAX_Y ) {
							sideways_extermination = y;
						} else {
							sideways_extermination += 1; 
						}
					}
					// Paint propagates along the column just as it does along the row.
					if ( painting_panel[x,y] == 2 || painting_panel[x,y] == 1 || panelto_check || panelto_check_a) {
                        if (painting_panel [x, sideways_extermination] == 0 && obstacle_type[x, sideways_extermination] != 2) {
                            painting_panel [x, sideways_extermination] = 1;
                            painting_flag = true;
                        }
					}
					if (painting_panel [x, sideways_extermination] == 1 || painting_panel [x, sideways_extermination] == 2) {
						if (panelto_check_b == false) {
							panelto_check_a = true;
						} else {
							panelto_check = true;
						}
					}
					// Four delay steps per row of distance from y.
					int arearange = p;
					if (y > sideways_extermination) {
						arearange = (y - sideways_extermination) * 4;
					} else {
						arearange = (sideways_extermination - y) * 4;
					}
					// Same removal rules as the row sweep, applied to column x.
					if (panelToColor[x, sideways_extermination] < 10 && panelToDrawable [x, sideways_extermination] > 0 && obstacle_type[x,sideways_extermination] != 2 && unique_effect [x, sideways_extermination] == 0 && unique_panel [panelToDrawable [x, sideways_extermination]] != 6) {
						bool check_flag = true;
						if (obstacle_panel [x, sideways_extermination] > 0) {
							set_timelag = del_time_setlag [del_time_number [x, y]] + arearange;
							check_flag = obstacle_damege_panel(x, sideways_extermination, 2, obstacle_damage);
							set_timelag = 0;
						}
                        if (unique_add_panel[combocheck_data[x,sideways_extermination]] > 0) {
                            check_flag = false;
                        }
						if (painting_panel [x, sideways_extermination] == 1 && painting_lag [x, sideways_extermination] == 0) {
							painting_lag [x, sideways_extermination] += del_time_setlag [del_time_number [x, y]] + arearange;
						}
						if (check_flag) {
							unique_add_panel [panelToDrawable [x, sideways_extermination]] = 0;
                        score_count += 20f;
							new_panel_del (x, sideways_extermination);
							panelToColor [x, sideways_extermination] = 0;
							// The removed cell inherits the staggered delay so that chained panels
							// fire later.
							del_time_setlag [del_time_number [x, sideways_extermination]] = del_time_setlag [del_time_number [x, y]] + arearange;
							if (painting_panel_out [x, sideways_extermination] == 2) {
								del_time_backimg [x, sideways_extermination] = del_time_setlag [del_time_number [x, y]] + arearange;
							}
						}
					} else if (painting_panel_out [x, sideways_extermination] == 1) {
						// On this path the delay base comes from the swept cell's own
						// del_time_number entry, whereas removal above uses the source cell's
						// entry.
						del_time_backimg [x, sideways_extermination] = del_time_setlag [del_time_number [x, sideways_extermination]] + arearange;
						Del_grass (x, sideways_extermination, 1);
					}
				}
				// Unique panels in column x are chained after the full sweep.
				for (int p=0;p<MAX_Y;p++) {
					if (unique_panel [unique_data [x, p]] > 0) {
						unique_disposal (x, p ,0);
					}
				}
			}
			if (unique_panel [unique_data [x, y]] == 4) {
				// Colour-bomb panel. Its entry is cleared even when color_bom_oll_flag is set and
				// nothing else happens.
				unique_panel [unique_data [x, y]] = 0;
				if (color_bom_oll_flag == false) {
					// A colour is chosen here only when none is stored (0) or the stored value is
					// above 10.
					if (unique_color[x,y] == 0 || unique_color[x,y] > 10) {
						int[] color_checknum = new int[COLOR_MAX];
						//	ボワッ

						for (int a = MAIN_MOVE_MIN_X; a < MAX_X; a++) {
							for (int b = MAIN_MOVE_MIN_Y; b < MAX_Y; b++) {
								// Panels with colours 1–9 in the movable area are counted, using
								// the colour value as the array index.
								if (panelToColor[a,b] > 0 && panelToColor[a,b] < 10) {
									color_checknum[panelToColor[a,b]] ++;
								} 
							}
						}

						int color_countmax = 0;
						int color_typesnum = 0;
						// The strict > keeps the lowest colour on a tie. Example: counts 4, 6, 6
						// for colours 1, 2, 3 pick colour 2. An empty count leaves colour 0.
						for (int a = 1; a < COLOR_SET; a++) {
							if (color_checknum[a] > color_countmax) {
								color_countmax = color_checknum[a];
								color_typesnum = a;
							}
						}
						unique_color[x,y] = color_typesnum;
					}
                    // The loop sound starts only when the menu's sound setting is on.
                    if (menu.player_se == true) {
                        rainbow_loop01.loop = true;
                        rainbow_loop01.Play();
                    }
					// With colour 0, no effect is played and no panel is scheduled.
					if (unique_color[x,y] > 0) {
						lightHE_set[unique_data[x, y]].transform.localPosition = _instance [unique_data [x, y]].transform.localPosition;
						lightHE_set[unique_data[x, y]].gameObject.SetActive(true);
						lightHE_set[unique_data[x, y]].Play();

						// 出現と同時に解除
						int color_time_num = 1;
						// Matches are numbered in scan order, with x as the outer loop, so
						// colorE_data rises 5, 10, 15… column by column. Each match also records
						// the bomb's coordinates.
						for (int a = MAIN_MOVE_MIN_X; a < MAX_X; a++) {
							for (int b = MAIN_MOVE_MIN_Y; b < MAX_Y; b++) {
								if (panelToDrawable[a,b] > 0 && unique_color[x,y] == panelToColor[a,b] && obstacle_type[a,b] != 2) {
									bool check_flag = true;
									if(check_flag){
										colorE_data[a,b] = color_time_num * 5;
										colorE_setX[a,b] = x;
										colorE_setY[a,b] = y;
										color_bom_flag = true;
										color_time_num ++;
									}
								} 
							}
						}
					}
				}
			}
			// パネル波紋
			if (unique_panel[unique_data[x, y]] == 5) {
                //  黄色パネルの時間を短くする
                if (gameclear_flag == false && rainbow_check == false) {
                    if (panel_move_timelag == 0) {
                        panel_move_timelag += 1;
                    } else {
                        panel_move_timelag += 30;
                    }
                }

				// The wave marker stores unique_data. Only the unique_panel entry is cleared here;
				// unique_data stays until the cleanup at the end, and the wave effect is indexed
				// by it.
				setWaveCount[x,y] = 1;
				setWaveNum[x,y] = unique_data[x,y];
				unique_panel[unique_data[x, y]] = 0;
				setWave[unique_data[x,y]].transform.localPosition = _instance[unique_data[x, y]].transform.localPosition;
				setWave[unique_data[x,y]].gameObject.SetActive(true);
				setWave[unique_data[x,y]].transform.localPosition -= new Vector3(0,0,25);
			    // コンボチェック
                int areaMinX2 = -2;
                int areaMaxX2 = 3;
                int areaMinY2 = -2;
                int areaMaxY2 = 3;

                for (int a = areaMinX2; a < areaMaxX2; a++) {
                    for (int b = areaMinY2; b < areaMaxY2; b++) {
                        if (a + x >= 0 && a + x < MAX_X && b + y >= 0 && b + y < MAX_Y  && obstacle_type [x + a, y + b] != 2) {
                            if (areaMinX2 == a || areaMaxX2 - 1 == a || areaMinY2 == b || areaMaxY2 - 1 == b) {
                                if (panelToDrawable [x + a, y + b] > 0) {
                                    // The first wave to reach a ring cell sets its direction code.
                                    // A later wave reaching an already-marked cell below 9 turns
                                    // it into 9.
                                    if (impulse_check_box[x + a, y + b] == 0) {
                                        impulse_lag_box[x + a, y + b] = del_time_setlag[del_time_number[x, y]];
                                        impulse_number_box[x + a,y + b] = panelToDrawable[x + a, y + b];
                                            // impulse_times is lowered by 16 plus the source's
                                            // del_time_count.
                                            impulse_times[x + a, y + b] -= (16 + del_time_count[x, y]);
                                        // Corner codes: (-2,-2)=6, (-2,+2)=7, (+2,+2)=8,
                                        // (+2,-2)=5. Edge codes: x-2 is 2, x+2 is 1, y+2 is 3, y-2
                                        // is 4.
                                        if (areaMinX2 == a && areaMinY2 == b) {
                                            impulse_check_box[x + a, y + b] = 6;
                                        } else if (areaMinX2 == a && areaMaxY2 - 1 == b) {
                                            impulse_check_box[x + a, y + b] = 7;
                                        } else if (areaMaxX2 - 1 == a && areaMaxY2 - 1 == b) {
                                            impulse_check_box[x + a, y + b] = 8;
                                        } else if (areaMaxX2 - 1 == a && areaMinY2 == b) {
                                            impulse_check_box[x + a,y + b] = 5;
                                        } else if (areaMinX2 == a) {
                                            impulse_check_box[x + a, y + b] = 2;
                                        } else if (areaMaxX2 - 1 == a) {
                                            impulse_check_box[x + a,y + b] = 1;
                                        } else if (areaMaxY2 - 1 == b) {
                                            impulse_check_box[x + a, y + b] = 3;
                                        } else if (areaMinY2 == b) {
                                            impulse_check_box[x + a, y + b] = 4;
                                        }
                                        impulse_check_flag = true;
                                    } else if (impulse_check_box [x + a, y + b] < 9) {
                                        impulse_check_box [x + a, y + b] = 9;
                                        impulse_check_flag = true;
                                    }
                                }
                            } else {
                                // The wave panel's own cell is not processed again.
                                if (a == 0 && b == 0) {
                                    continue;
                                }
                                // painting_flag is raised whenever the source is painted, even if
                                // the neighbour was already painted.
                                if (painting_panel [x, y] > 0) {
                                    if (painting_panel [x + a, y + b] == 0) {
                                        painting_panel [x + a, y + b] = 1;
                                    }
                                    painting_flag = true;
                                }
                                //消滅
                                if (panelToColor [x + a, y + b] < 10 && unique_panel [panelToDrawable [x + a, y + b]] != 6 && panelToDrawable [x + a, y + b] > 0 && obstacle_type [x + a, y + b] != 2) {
                                        bool check_flag = true;
                                    if (obstacle_panel [x + a, y + b] > 0) {
                                            // Obstacle cells end with del_time_lag 4; the 3 is
                                            // overwritten. Their drawable is flagged in
                                            // del_movees_spFlag.
                                            del_time_lag[x + a, y + b] = 3;
                                            del_movees_spFlag[panelToDrawable [x + a, y + b]] = true;
                                            del_time_lag[x + a, y + b] = 4;
									set_timelag = del_time_setlag [del_time_number [x, y]] + 20;
                                        check_flag = obstacle_damege_panel (x + a, y + b, 2, obstacle_damage);
									set_timelag = 0;
                                    }
                                    // painting_lag is added to on every wave, unlike the row
                                    // sweeps, which only set it while it is 0.
                                    if (painting_panel [x + a, y + b] == 1) {
									painting_lag [x + a, y + b] += del_time_setlag [del_time_number [x, y]] + 20;
                                    }
                                    if (unique_add_panel [combocheck_data [x + a, y + b]] > 0){
                                        check_flag = false;
                                    }
                                    // Removal uses a fixed offset of 20 on the source delay, marks
                                    // the cell for a wave follow-up and chains into any unique
                                    // panel found there.
                                    if (check_flag) {
                                        score_count += 20f;
                                        unique_add_panel [panelToDrawable [x + a, y + b]] = 0;
                                        del_movees_spFlag[panelToDrawable[x + a, y + b]] = true;
                                        setWaveStandby[x + a,y + b] = 1;
                                        del_time_lag[x + a, y + b] = 4;
                                        del_time_count [x + a, y + b] += del_time_setlag [del_time_number [x, y]] + 20;
                                            new_panel_del(x + a, y + b);
                                        panelToColor [x + a, y + b] = 0;
                                        if (painting_panel_out [x + a, y + b] >= 1) {
										del_time_backimg [x + a, y + b] = del_time_setlag [del_time_number [x, y]] + 20;
                                        }

                                        if (unique_panel [unique_data [x + a, y + b]] > 0) {
                                                unique_disposal(x + a, y + b, 0);
                                        }
                                    }
                                } else if (painting_panel_out [x + a, y + b] == 1) {
							del_time_backimg [x + a, y + b] = del_time_setlag [del_time_number [x, y]] + 20;
                                    Del_grass (x + a, y + b, 1);
                                }
                            }
                        }
                    }
                }
            }
				// パネル色分け
				if (unique_panel [unique_data [x, y]] == 7) {
					// Recolour panel. Every drawable panel whose colour equals unique_color is
					// switched to unique_back_color, provided both are positive.
					unique_panel [unique_data [x, y]] = 0;
					GameObject image_system;

                    //	ボワッ
					if (unique_color[x,y] > 0) {
						for (int a = MAIN_MOVE_MIN_X; a < MAX_X; a++) {
							for (int b = MAIN_MOVE_MIN_Y; b < MAX_Y; b++) {
								if (unique_color[x,y] == panelToColor[a,b] && panelToDrawable[a,b] > 0 && unique_back_color[x,y] > 0) {
									panelToColor[a,b] = unique_back_color[x,y];
									// The sprite on the child object named "Image" is swapped to
									// match the new colour. Colours outside 1–6 keep their old
									// sprite.
									if (panelToColor[a,b] == 1) {
										image_system = _instance[panelToDrawable [a, b]].transform.Find("Image").gameObject;
										image_system.GetComponent<SpriteRenderer> ().sprite = sp_image1;
									}
									if (panelToColor[a,b] == 2) {
										image_system = _instance[panelToDrawable [a, b]].transform.Find("Image").gameObject;
										image_system.GetComponent<SpriteRenderer> ().sprite = sp_image2;
									}
									if (panelToColor[a,b] == 3) {
										image_system = _instance[panelToDrawable [a, b]].transform.Find("Image").gameObject;
										image_system.GetComponent<SpriteRenderer> ().sprite = sp_image3;
									}
									if (panelToColor[a,b] == 4) {
										image_system = _instance[panelToDrawable [a, b]].transform.Find("Image").gameObject;
										image_system.GetComponent<SpriteRenderer> ().sprite = sp_image4;
									}
									if (panelToColor[a,b] == 5) {
										image_system = _instance[panelToDrawable [a, b]].transform.Find("Image").gameObject;
										image_system.GetComponent<SpriteRenderer> ().sprite = sp_image5;
									}
									if (panelToColor[a,b] == 6) {
										image_system = _instance[panelToDrawable [a, b]].transform.Find("Image").gameObject;
										image_system.GetComponent<SpriteRenderer> ().sprite = sp_image6;
									}				
								}				
							} 
						}
					}
				}

			// unique_data and unique_color are reset unless the entry still reads 6. Type-6 panels
			// keep theirs for the select_unique 1 detonation path.
			if (unique_panel [unique_data [x, y]] != 6) {
				unique_data [x, y] = 0;
                unique_color[x, y] = 0;
            }
        }
    }// unique_disposalの終わり
}
