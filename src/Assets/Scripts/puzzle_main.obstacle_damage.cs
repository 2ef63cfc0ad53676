/*
 * Applies damage to obstacle cells on the puzzle grid and works out what each broken obstacle
 * leaves behind. A per-cell marker, obstacle_damege_torn, tracks each cell through a pass: 0 is
 * untouched, 1 is flagged, and 2 means already damaged. obstacle_damege_reset returns every marker
 * to 0, so each obstacle loses strength only once between resets. obstacle_panel_damege passes
 * each adjacent obstacle to obstacle_damege_panel. That method lowers the obstacle's strength,
 * updates the clear-goal counters and their text, and queues break effects in numbered slot
 * arrays. It then either reveals the cell's hidden content or deletes the cell.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public partial class puzzle_main : MonoBehaviour
{
	//かぶり出現防止判定処理------SSSSSSSSSSSSSSS
	void del_time_reset(){
		//かぶり出現防止判定用
		int i=0;
		// The counter i numbers the cells in x-major order, so the flat arrays del_time_setlag and
		// del_unique_set get one entry per cell; rows and columns below the MAIN_MOVE minimums are
		// not cleared.
		for( int x=MAIN_MOVE_MIN_X;x<MAX_X;x++){
			for( int y=MAIN_MOVE_MIN_Y;y<MAX_Y;y++){
				del_time_count[x,y]=0;
				del_time_setlag[i]=0;
				del_time_lag[x,y]=0;
				del_time_number[x,y]=0;
				del_unique_set[i]=0;
				i++;
			}
		}
	}
	//かぶり出現防止判定処理----------EEEEEEEEEEEEEEE

	bool   obstacle_damege_panel(    int i, int j, int setcheck,int damage_num) {
		//obstacle_strength 壁の耐久度
		bool damage_value=false;//ダメージを受けたかのチェック
		// A marker of 2 means this cell was already damaged in the current pass, so later calls
		// skip the strength loss and go to the else branch at the end, which only queues another
		// break effect.
		if (obstacle_damege_torn[i,j] != 2) {//まだ攻撃を受けていないか
			// Strength only falls here; for example, strength 3 with damage_num 1 leaves 2, and
			// the cell is marked without breaking.
			obstacle_strength[i,j]-= damage_num;

			obstacle_damege_torn[i,j]=2;
			if(obstacle_strength[i,j]<=0){
				score_count=score_count+20;

				// Both setcheck values 1 and 2 clear the type and hide the "block" child; any
				// other setcheck keeps type 3, while panel and block are still zeroed. Because the
				// type is no longer 1 afterwards, the type-1 handling below is skipped.
				if(obstacle_type[i,j]==3){//毎ターンダメージを受ける障害物の場合
					if (setcheck == 1) {
						obstacle_type[i,j]=0;
						GameObject bbs = _instance[panelToDrawable[i,j]].transform.Find ("block").gameObject;
						bbs.SetActive (false);
					}
					if (setcheck == 2) {
						obstacle_type[i,j]=0;
						GameObject bbs = _instance[panelToDrawable[i,j]].transform.Find ("block").gameObject;
						bbs.SetActive (false);
					}

					obstacle_panel[i,j]=0;
					obstacle_block[i,j]=0;
				}
		
				if(obstacle_type[i,j]==1){
					
					// Lava does its own goal update and deletes the cell, and its else branch
					// holds the hidden-content check, so a broken lava panel never reveals
					// anything.
					if (obstacle_panel[i, j] == 3) {//溶岩パネルの場合
						if(menu.player_se){lava_panel_break01.PlayOneShot(lava_panel_break01.clip);}
						erosio_check = true;
						erosio_emaining=false;
						damage_value = true;
						obstacle_panel[i, j] = 0;
						obstacle_type [i, j] = 0;
						obstacle_block[i,j]=0;
						obstacle_in_panel[i,j]=0;
						new_panel_del(i,j);
						// Goal entries with gameclear_target 4 and gametarget 1 count broken lava;
						// once a counter reaches 0 or less, its text shows "OK" in green instead
						// of the number left.
						for (int m = 0; m < gameclear; m++) {
							if (gameclear_target [m] == 4 && gametarget [m] == 1) {
								gameclear_count_e [m] --;
								if (gameclear_count_e [m] <= 0) {
									target_text[m].text = "OK";
									target_text[m].color = new Color32 (18, 240, 0, 255);
								} else {
									target_text[m].text = "" + gameclear_count_e[m];
								}
							}
						}

					} else {
						// Spikes queue no effect and leave damage_value false, but still go on to
						// the hidden-content check below.
						if (obstacle_panel[i, j] == 7) {//トゲの場合
						} else if (obstacle_panel[i, j] == 4 || obstacle_panel[i, j] == 8 || obstacle_panel[i, j] == 10 || obstacle_panel[i, j] == 30 || obstacle_panel[i, j] == 70) {//障害物
							// Searches from slot 1 for the first slot where both
							// del_obstaclecheck_data and del_panel_item are 0; slot 0 is never
							// used, and the loop only ends once such a slot is found.
							int checkValue = 1;
							bool checkflag = true;
							while (checkflag) {

								if (del_obstaclecheck_data [checkValue] == 0 && del_panel_item[checkValue] == 0) {
									checkflag = false;
									if (obstacle_panel [i, j] == 30) {
										del_obstaclecheck_data [checkValue] = 3;
									} else if (obstacle_panel [i, j] == 70) {
										// The exact code in obstacle_setBox picks the effect code
										// for panel 70: 70–72 gives 6 and 73–75 gives 7.
										if (obstacle_setBox [i, j] >= 70 && obstacle_setBox [i, j] <= 72) {
											del_obstaclecheck_data [checkValue] = 6;
										}
										if (obstacle_setBox [i, j] >= 73 && obstacle_setBox [i, j] <= 75) {
											del_obstaclecheck_data [checkValue] = 7;
										}
										del_obstacletype_data [checkValue] = 5;
									} else {
										del_obstaclecheck_data [checkValue] = 2;
									}

									// Each goal entry is matched by the setBox range of the broken
									// panel 30; for example, setBox 34 falls in 33–35 and counts
									// toward gametarget 22.
									if (obstacle_panel [i, j] == 30) {
										for (int m = 0; m < gameclear; m++) {
											bool checkvalue = false;
											if (gameclear_target [m] == 4) {
												if (gametarget [m] == 20 && obstacle_setBox [i, j] >= 30 && obstacle_setBox [i, j] <= 32) {
													checkvalue = true;
												}
												if (gametarget [m] == 22 && obstacle_setBox [i, j] >= 33 && obstacle_setBox [i, j] <= 35) {
													checkvalue = true;
												}
												if (gametarget [m] == 23 && obstacle_setBox [i, j] >= 36 && obstacle_setBox [i, j] <= 38) {
													checkvalue = true;
												}
												if (gametarget [m] == 24 && obstacle_setBox [i, j] >= 139 && obstacle_setBox [i, j] <= 147) {
													checkvalue = true;
												}
												if (gametarget [m] == 33 && obstacle_setBox [i, j] >= 148 && obstacle_setBox [i, j] <= 150) {
													checkvalue = true;
												}
											}
											if (checkvalue) {
												//ゲームヤトゲット変更
												gameclear_count_e [m] --;
												if (gameclear_count_e [m] <= 0) {
													target_text [m].text = "OK";
													target_text [m].color = new Color32 (18, 240, 0, 255);
												} else {
													target_text [m].text = "" + gameclear_count_e [m];
												}
											}
										}
									}
									if (obstacle_panel [i, j] == 70) {
										for (int m = 0; m < gameclear; m++) {
											if (gameclear_target [m] == 4 && gametarget [m] == 21) {
												gameclear_count_e [m] --;
												if (gameclear_count_e [m] <= 0) {
													target_text [m].text = "OK";
													target_text [m].color = new Color32 (18, 240, 0, 255);
												} else {
													target_text [m].text = "" + gameclear_count_e [m];
												}
											}
										}
									}


									//鍵壊壊しエフェクト判定
									if (obstacle_in_panel [i, j] == 22 || obstacle_in_panel [i, j] == 23) {
										// This assignment runs after the panel-70 case above, so
										// the value kept is the one chosen here.
										del_obstacletype_data [checkValue] = 2;
									} else if (obstacle_panel [i, j] == 10) {
										del_obstacletype_data [checkValue] = 3;
									} else {
										del_obstacletype_data [checkValue] = 1;
									}
									del_obstacle_data [checkValue] = panelToDrawable[i,j];
									// A lag of 2 moves the slot's timer back by a fixed 40; a lag
									// of 3 and every other value both subtract set_timelag.
									if (del_time_lag [i, j] == 3) {
										del_obstacle_time [checkValue] = del_obstacle_time [checkValue] - (set_timelag);
									} else if (del_time_lag [i, j] == 2) {
										del_obstacle_time [checkValue] = del_obstacle_time [checkValue] - 40;
									} else {
										del_obstacle_time [checkValue] = del_obstacle_time [checkValue] - (set_timelag);
									}

									// The break effect for this slot is placed at the cell's
									// drawable position, and the flag tells later code that
									// effects are pending.
									setBrak [checkValue].transform.localPosition = _instance [panelToDrawable[i,j]].transform.localPosition;
									obstacle_deleffect_flag = true;
									break;
								}
								checkValue++;
							}

							// Every break of panels 4, 8, 10, 30 or 70 also counts toward the
							// goals with gametarget 2, on top of any counts made above.
							for (int m = 0; m < gameclear; m++) {//障害物を壊した数の変更のため
								if (gameclear_target [m] == 4 && gametarget [m] == 2) {
									gameclear_count_e [m] --;
									if (gameclear_count_e [m] <= 0) {
										target_text[m].text = "OK";
										target_text[m].color = new Color32 (18, 240, 0, 255);
									} else {
										target_text[m].text = "" + gameclear_count_e[m];
									}
								}
							}

							// These obstacles report no damage, so the caller treats the cell as
							// still occupied until its hidden content or deletion is settled
							// below.
							damage_value = false;
						} else if (obstacle_panel[i, j] == 9) {//buruk
							// Panel 9 becomes panel 12 and hands its stored color to the cell.
							// obstacle_color is zeroed, so only hidden items or unique panels can
							// take the next branch.
							GameObject bbs = _instance[panelToDrawable[i,j]].transform.Find ("block").gameObject;
							bbs.SetActive (false);
							obstacle_panel [i, j] = 12;
							panelToColor [i, j] = obstacle_color [i, j];

							panelToColor [i, j] = obstacle_color [i, j];
							obstacle_color [i, j] = 0;

							damage_value = true;
						} else {
							damage_value = true;
						}

						// A broken obstacle with a hidden item, a stored color or a unique panel
						// turns into that content rather than being deleted.
						if (obstacle_in_panel [i, j] > 0 || obstacle_color [i, j] > 0 || obstacle_unique_panel [i, j] > 0) {
							// Hidden item 8 turns the cell into panel 9 with strength 1 and stored
							// color 12.
							if (obstacle_in_panel [i, j] == 8) {
								obstacle_in_panel [i, j] = 0;
								obstacle_panel [i, j] = 9;
								obstacle_strength [i, j] = 1;
								obstacle_type [i, j] = 1;
								obstacle_block [i, j] = 1;
								obstacle_color [i, j] = 12;
								panelToColor [i, j] = 0;

							} else if (obstacle_in_panel [i, j] > 0) {//タマゴ
								// Any hidden item makes the call report no damage, whichever item
								// it turns out to be.
								damage_value = false;
								if (obstacle_in_panel [i, j] == 14) {//吸血タマゴ
									panelToColor [i, j] = 11;
								} else if (obstacle_in_panel [i, j] == 11) {
									// Hidden item 11 becomes a new lava panel; the erosion flags
									// are set only when erosio_emaining is not already true.
									obstacle_panel [i, j] = 3;//溶岩パネルの場合
									obstacle_type [i, j] = 1;
									obstacle_strength [i, j] = 1;
									obstacle_block [i, j] = 1;
									panelToColor [i, j] = 0;
									if (!erosio_emaining) {
										erosio_check = true;
										erosio_emaining = true;
									}
								} else if (obstacle_in_panel [i, j] == 16) {
									obstacle_panel [i, j] = 7;
									obstacle_type [i, j] = 1;
									obstacle_strength [i, j] = 1;
									obstacle_block [i, j] = 1;
									panelToColor [i, j] = 0;
									GameObject bbs = _instance[panelToDrawable[i,j]].transform.Find ("Image").gameObject;
									bbs.GetComponent<SpriteRenderer>().sprite =block_image6;
								} else if (obstacle_in_panel [i, j] == 22 || obstacle_in_panel [i, j] == 23) {
								
									obstacle_panel [i, j] = 10;
									obstacle_type [i, j] = 1;
									// Item 23 gives a panel 10 with strength 2 and sprite
									// block_image1; item 22 gives strength 1 and block_image1_3.
									if (obstacle_in_panel [i, j] == 23) {
										obstacle_strength [i, j] = 2;
									} else {
										obstacle_strength [i, j] = 1;
									}
									obstacle_block [i, j] = 1;
									obstacle_color [i, j] = 0;
									panelToColor [i, j] = 0;
									GameObject bbs = _instance[panelToDrawable[i,j]].transform.Find ("Image").gameObject;
									bbs.SetActive (true);
									if (obstacle_in_panel [i, j] == 23) {
										bbs.GetComponent<SpriteRenderer>().sprite =block_image1;
									} else {
										bbs.GetComponent<SpriteRenderer>().sprite =block_image1_3;
									}


								} else if (obstacle_in_panel [i, j] >= 70 && obstacle_in_panel [i, j] <= 75) {
									obstacle_panel [i, j] = 70;
									obstacle_type [i, j] = 1;
									obstacle_block [i, j] = 0;
									obstacle_color [i, j] = 0;
									panelToColor [i, j] = 0;

									obstacle_panel [i, j] = 70;
									// obstacle_setBox keeps the exact item code so that later
									// breaks can pick their effect and goal codes from it; for
									// example, 74 gives strength 2 and sprite sp_image_egg[7].
									obstacle_setBox [i, j] = obstacle_in_panel [i, j];
									panelToColor [i, j] = 0;
									GameObject bbs = _instance[panelToDrawable[i,j]].transform.Find ("Image").gameObject;
									if (obstacle_in_panel [i, j] == 70) {
										obstacle_strength [i, j] = 1;
										bbs.GetComponent<SpriteRenderer>().sprite = sp_image_egg [0];
									}
									if (obstacle_in_panel [i, j] == 71) {
										obstacle_strength [i, j] = 2;
										bbs.GetComponent<SpriteRenderer>().sprite = sp_image_egg [1];
									}
									if (obstacle_in_panel [i, j] == 72) {
										obstacle_strength [i, j] = 3;
										bbs.GetComponent<SpriteRenderer>().sprite = sp_image_egg [3];
									}
									if (obstacle_in_panel [i, j] == 73) {
										obstacle_strength [i, j] = 1;
										bbs.GetComponent<SpriteRenderer>().sprite = sp_image_egg [6];
									}
									if (obstacle_in_panel [i, j] == 74) {
										obstacle_strength [i, j] = 2;
										bbs.GetComponent<SpriteRenderer>().sprite = sp_image_egg [7];
									}
									if (obstacle_in_panel [i, j] == 75) {
										obstacle_strength [i, j] = 3;
										bbs.GetComponent<SpriteRenderer>().sprite = sp_image_egg [9];
									}

									obstacle_type [i, j] = 1;
								
								} else if (obstacle_in_panel [i, j] >= 30 && obstacle_in_panel [i, j] <= 40) {
									obstacle_panel [i, j] = 30;
									obstacle_type [i, j] = 1;
									obstacle_block [i, j] = 0;
									obstacle_color [i, j] = 0;
									panelToColor [i, j] = 0;
									GameObject bbs = _instance[panelToDrawable[i,j]].transform.Find ("Image").gameObject;
									bbs.SetActive (true);
									obstacle_setBox [i, j] = obstacle_in_panel [i, j];
									// Codes 30–38 come in groups of three, and the place within a
									// group sets the strength; for example, 34 is second in 33–35,
									// so it gets strength 2 and sp_image14.
									if (obstacle_in_panel [i, j] == 30 || obstacle_in_panel [i, j] == 33 || obstacle_in_panel [i, j] == 36) {
										obstacle_strength [i, j] = 1;
										bbs.GetComponent<SpriteRenderer>().sprite = sp_image13;
									}
									if (obstacle_in_panel [i, j] == 31 || obstacle_in_panel [i, j] == 34 || obstacle_in_panel [i, j] == 37) {
										obstacle_strength [i, j] = 2;
										bbs.GetComponent<SpriteRenderer>().sprite = sp_image14;
									}
									if (obstacle_in_panel [i, j] == 32 || obstacle_in_panel [i, j] == 35 || obstacle_in_panel [i, j] == 38) {
										obstacle_strength [i, j] = 3;
										bbs.GetComponent<SpriteRenderer>().sprite = sp_image15;
									}
								} else if (obstacle_in_panel [i, j] >= 139 && obstacle_in_panel [i, j] <= 150) {
									obstacle_panel [i, j] = 30;
									obstacle_type [i, j] = 1;
									obstacle_block [i, j] = 0;
									obstacle_color [i, j] = 0;
									panelToColor [i, j] = 0;
									GameObject bbs = _instance[panelToDrawable[i,j]].transform.Find ("Image").gameObject;
									bbs.SetActive (true);
									obstacle_setBox [i, j] = obstacle_in_panel [i, j];
									// Codes 139–150 come in four groups of three, read the same
									// way; for example, 146 is second in 145–147 and gets strength
									// 2.
									if (obstacle_setBox [i, j] == 139 || obstacle_setBox [i, j] == 142 || obstacle_setBox [i, j] == 145 || obstacle_setBox [i, j] == 148) {
										obstacle_strength [i, j] = 1;
										bbs.GetComponent<SpriteRenderer>().sprite = sp_image13;
									}
									if (obstacle_setBox [i, j] == 140 || obstacle_setBox [i, j] == 143 || obstacle_setBox [i, j] == 146 || obstacle_setBox [i, j] == 149) {
										obstacle_strength [i, j] = 2;
										bbs.GetComponent<SpriteRenderer>().sprite = sp_image14;
									}
									if (obstacle_setBox [i, j] == 141 || obstacle_setBox [i, j] == 144 || obstacle_setBox [i, j] == 147 || obstacle_setBox [i, j] == 150) {
										obstacle_strength [i, j] = 3;
										bbs.GetComponent<SpriteRenderer>().sprite = sp_image15;
									}



								} else if (obstacle_in_panel [i, j] == 19) {//吸血たまご
									obstacle_panel [i, j] = 9; //吸血タマゴ
									obstacle_strength [i, j] = 1;
									obstacle_type [i, j] = 1;
									obstacle_block [i, j] = 1;
									obstacle_color [i, j] = 12;
									panelToColor [i, j] = 0;
								}
								// The hidden item is used up once any item branch above has run.
								obstacle_in_panel [i, j] = 0;

							} else if (obstacle_unique_panel [i, j] > 0) {
								// The unique panel moves to the drawable-indexed unique_panel
								// array, and the cell's obstacle data is cleared.
								unique_panel [panelToDrawable[i,j]] = obstacle_unique_panel [i, j];
								obstacle_unique_panel [i, j] = 0;
								obstacle_panel [i, j] = 0;
								obstacle_type [i, j] = 0;
								obstacle_block [i, j] = 0;
								obstacle_strength [i, j] = 0;
							} else {
								// Only a stored color remains, so the cell becomes a plain panel
								// of that color.
								panelToColor [i, j] = obstacle_color [i, j];
								obstacle_panel [i, j] = 0;
								obstacle_strength [i, j] = 0;
								obstacle_type [i, j] = 0;
								obstacle_block [i, j] = 0;
								obstacle_color [i, j] = 0;
							}
						} else {
							// Nothing is hidden, so the cell is deleted; the cell's time group
							// gets set_timelag only if its entry is still 0, so the first value
							// set is kept.
							new_panel_del (i, j);
							if (del_time_setlag [del_time_number [i, j]] == 0) {
								del_time_setlag [del_time_number [i, j]] = set_timelag;
							}
							obstacle_panel [i, j] = 0;
							obstacle_type [i, j] = 0;
							obstacle_block [i, j] = 0;
						}
					}
				}
			}else{//判定時点すでにパネルが破壊されていた時（same time series combo判定のため）
				// The cell was already hit in this pass, so its strength stays as it is. A second
				// break effect is still queued so that simultaneous combos show one effect per
				// hit.
				if (obstacle_panel [i, j] == 4 || obstacle_panel [i, j] == 30 || obstacle_panel [i, j] == 8 || obstacle_panel [i, j] == 10 ||obstacle_panel [i, j] == 70) {

					int checkValue =1;
					bool checkflag=true;
					while(checkflag){
					
						if (del_obstaclecheck_data [checkValue] == 0 && del_panel_item[checkValue] == 0 ) {
							checkflag = false;
							if (obstacle_in_panel [i, j] == 22 || obstacle_in_panel [i, j] == 23) {
								
								del_obstacletype_data [checkValue] = 2;
							} else if (obstacle_panel [i, j] == 10) {
								del_obstacletype_data [checkValue] = 3;
							} else {
								del_obstacletype_data [checkValue] = 1;
							}
							// For eggs, the effect codes come from setBox and the current
							// strength; for example, setBox 75 at strength 1 gives check 7 and
							// type 10.
							if (obstacle_panel [i, j] == 70) {//タマゴ卵の場合
								if (obstacle_setBox [i, j] == 71) {
									del_obstaclecheck_data [checkValue] = 6;
									del_obstacletype_data [checkValue] = 5;
								}
								if (obstacle_setBox [i, j] == 72) {
									del_obstaclecheck_data [checkValue] = 6;
									del_obstacletype_data [checkValue] =  6;
									if (obstacle_strength [i, j] == 1) {
										del_obstacletype_data [checkValue] = 7;
									}
								}
								if (obstacle_setBox [i, j] == 74) {
									del_obstaclecheck_data [checkValue] = 7;
									del_obstacletype_data [checkValue] =  8;
								}
								if (obstacle_setBox [i, j] == 75) {
									del_obstaclecheck_data [checkValue] =7;
									del_obstacletype_data [checkValue] = 9;
									if (obstacle_strength [i, j] == 1) {
										del_obstacletype_data [checkValue] =10;
									}
								}
							} else if (obstacle_panel [i, j] == 30) {
 								// For panel 30, strength 2 gives check code 5 and strength 1 gives
 								// 4.
 								if (obstacle_strength [i, j] == 2) {
									del_obstaclecheck_data [checkValue] =5;
								}
								if (obstacle_strength [i, j] == 1) {
									del_obstaclecheck_data [checkValue] =4;
								}
							} else {
								del_obstaclecheck_data [checkValue] = 1;
							}
							del_obstacle_data [checkValue] = panelToDrawable[i,j];
							if (del_time_lag [i, j] == 3) {
								del_obstacle_time [checkValue] = del_obstacle_time [checkValue] - (set_timelag);
							}else if (del_time_lag [i, j] == 2) {
								del_obstacle_time [checkValue] = del_obstacle_time [checkValue] - 40;
							} else {
								del_obstacle_time [checkValue] = del_obstacle_time [checkValue] - (set_timelag);
							}
							obstacle_deleffect_flag = true;
							setBrak [checkValue].transform.localPosition = _instance [panelToDrawable[i,j]].transform.localPosition;
							break;
						}
						checkValue++;
					}

				}
			}
		}
		// The lag is cleared on every call, whether or not damage was applied.
		del_time_lag [i,j]=0;

		// The result is true only for broken lava, broken panel 9 and other obstacle kinds with no
		// hidden item; it is false otherwise.
		return damage_value;
	}

	/// <summary>
	/// Assigns a random padlock that has not yet been assigned to key item slot counts and removes
	/// the key cell's obstacle; with no padlock left, it marks the slot as done.
	/// </summary>
	void obstacle_delkey(int i,int j , int counts){
		del_key_data [counts] = counts;
		int[] key_panel_search= new int[MAIN_PANEL];
		// Matches are stored from index 1, so chain_befor ends one above the number found.
		int chain_befor=1;
		// Unlike the other loops here, this one scans the whole grid from index 0.
		for (int k = 0; k < MAX_X; k++) {
			for (int l = 0; l < MAX_Y; l++) {
				if (obstacle_panel [k, l] == 6 && del_padlockout_data [panelToDrawable[k,l]] == 0) {
					key_panel_search [chain_befor] = panelToDrawable[k,l];

					chain_befor++;
				}
			}
		}
		if (chain_befor > 1) {
			// The integer Random.Range excludes its upper bound; for example, two padlocks found
			// make chain_befor 3, so the pick is 1 or 2.
			int set_value_key = UnityEngine.Random.Range (1, chain_befor);
			del_padlock_data [counts] = key_panel_search [set_value_key];
			del_padlockout_data [key_panel_search [set_value_key]] = 1;
			obstacle_panel [i, j] = 0;
		} else {
			// Zeroing del_panel_item frees this slot for the effect search in
			// obstacle_damege_panel.
			del_panel_item [counts] =0;//判定済
			obstacle_panel [i, j] = 0;
		}
	}

	/// <summary>
	/// Call this before a pass so that every obstacle in the play area can take one strength loss
	/// again.
	/// </summary>
	void obstacle_damege_reset(){
		for (int i = MAIN_MOVE_MIN_X; i<MAX_X;i++){
			for (int j = MAIN_MOVE_MIN_Y; j <MAX_Y;j++){
				obstacle_damege_torn[i,j]=0;

			}
		}
	}
	/// <summary>
	/// Hits the four orthogonal neighbours of (x, y) with setcheck 1 and obstacle_damage; only
	/// type-1 cells that are not yet marked 2 in this pass are passed on.
	/// </summary>
	void obstacle_panel_damege(int x,int y) {
		//障害物の耐久度
		if(y<MAIN_MOVE_MAX_Y&&obstacle_damege_torn[x,(y+1)]!=2){if(obstacle_type[x,(y+1)]==1){obstacle_damege_panel(x,(y+1),1,obstacle_damage);}}
		// The lower bound checks are against 0 rather than the MAIN_MOVE minimums, and the upper
		// checks use the MAIN_MOVE maximums, so (x, y) plus or minus 1 stays inside the array.
		if(y>0&&obstacle_damege_torn[x,(y-1)]!=2){if(obstacle_type[x,(y-1)]==1){obstacle_damege_panel(x,(y-1), 1 ,obstacle_damage);}}
		if(x<MAIN_MOVE_MAX_X&&obstacle_damege_torn[(x+1),y]!=2){if(obstacle_type[(x+1),y]==1){obstacle_damege_panel((x+1),y, 1 ,obstacle_damage);}}
		if(x>0&&obstacle_damege_torn[(x-1),y]!=2){if(obstacle_type[(x-1),y]==1){obstacle_damege_panel((x-1),y, 1 ,obstacle_damage);}}
	}


	//--------------------------------------------------------------------------------------

	void obstacle_panel_check(int x, int y) {
		// Marks the cell with 1 if it holds an obstacle; marker 2 is not affected here, so later
		// damage is still possible.
		if (obstacle_panel [x, y] > 0) {
			obstacle_damege_torn [x, y] = 1;
		}
		// Neighbours are flagged only when the centre cell is empty and the neighbour is still at
		// 0, so a marker of 2 is never lowered back to 1.
		if (y < MAIN_MOVE_MAX_Y && obstacle_panel [x, (y + 1)] > 0 && obstacle_panel [x, y] == 0 && obstacle_damege_torn [x, (y + 1)] == 0) {
			obstacle_damege_torn [x, (y + 1)] = 1;
		}
		if (y > 0 && obstacle_panel [x, (y - 1)] > 0 && obstacle_panel [x, y] == 0 && obstacle_damege_torn [x, (y - 1)] == 0) {
			obstacle_damege_torn [x, (y - 1)] = 1;
		}
		if (x < MAIN_MOVE_MAX_X && obstacle_panel [(x + 1), y] > 0 && obstacle_panel [x, y] == 0 && obstacle_damege_torn [(x + 1), y] == 0) {
			obstacle_damege_torn [(x + 1), y] = 1;
		}
		if (x > 0 && obstacle_panel [(x - 1), y] > 0 && obstacle_panel [x, y] == 0 && obstacle_damege_torn [(x - 1), y] == 0) {
			obstacle_damege_torn [(x - 1), y] = 1;
		}		
	}
}
