/*
 * Turns mouse or touch input on the puzzle screen into game actions, frame by frame. On the first
 * frame of a press (while tap_time is 0), a ray from Main_Camera picks an object, and the start of
 * its name decides the action. touchEvent selects a panel by the number in its name and records
 * which of four swipe directions its cell allows. A later drag past 30 pixels then moves the panel
 * through new_panel_chenge, while a second tap on the same panel removes it through new_panel_del.
 * Both paths set the shared movement flags, choose the next switchcount state and call
 * control_panel_reset(1). tap_time, checks and tap_checks carry state across frames and are handed
 * over or cleared when the button is released.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class puzzle_main : MonoBehaviour
{
	/// <summary>
	/// Lighter input handler for the skill screen: it only reacts to the back button and the skill
	/// gauge, with no panel logic. tap_time goes above 0 after the first held frame, so the ray is
	/// cast once per press and is cast again only after release resets it.
	/// </summary>
	void skill_touchEvent()
	{
		// マウスをクリックしたら
		if (Input.GetMouseButton(0))
		{
			// 経過時間が0だったら
			if (tap_time == 0)
			{
				// 初めにタッチした座標を記録
				tapPoint = Input.mousePosition;
				// マウスポジションでレイを作る
				Ray ray = Main_Camera.ScreenPointToRay(Input.mousePosition);

				RaycastHit hit = new RaycastHit();
				//Rayを飛ばしCubeにあたっているならば
				if (Physics.Raycast(ray, out hit, distance))
				{
					setOb = hit.collider.gameObject;
					obj_tap = true;
					string name = hit.collider.gameObject.name;
					// These are two separate if checks, not an else-if chain, but a name cannot
					// start with both prefixes, so at most one branch runs.
					if (name.StartsWith("skill_back"))
					{
						switchcount = 2;
					}
					if (name.StartsWith("skill_gage"))
					{
						// The confirmation dialog opens only once the gauge value has reached the
						// threshold; below it, the tap does nothing.
						if (chara_requirement >= database_charaRN)
						{
							switchcount = 121;
							skill_p_tap.SetActive(false);
							alpha.SetActive(true);
							// The overlay is set to half-transparent black behind the confirmation
							// dialog.
							alpha.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
							skill_check.SetActive(true);
							message.SetActive(true);
						}
					}
				}
			}
			// 経過時間を足します
			tap_time += Time.deltaTime;
		}
		// マウスを離したら
		if (Input.GetMouseButtonUp(0))
		{
			// 経過時間を0にします
			tap_time = 0;
		}
	}

	//タッチ（クリック）したときの処理
	void touchEvent()
	{
		// While a move or removal is still animating, all input is ignored. Both action branches
		// below set movecheck to true.
		if (movecheck == false)
		{
            //パネルが縦にくっ付いた状態に
            bool panelVDouble = false;
			// マウスをクリックしたら
			if (Input.GetMouseButton(0))
			{
				// The position is read before the first-frame check, so every held frame measures
				// its drag from the stored tapPoint.
				Vector3 screenPos = Input.mousePosition;
				// 経過時間が0だったら
				if (tap_time == 0)
				{
					// 初めにタッチした座標を記録
					tapPoint = Input.mousePosition;
					// マウスポジションでレイを作る
					Ray ray = Main_Camera.ScreenPointToRay(Input.mousePosition);

					RaycastHit hit = new RaycastHit();
					//Rayを飛ばしCubeにあたっているならば
					if (Physics.Raycast(ray, out hit, distance))
					{
						// 衝突したオブジェクトを取得
						setOb = hit.collider.gameObject;
						obj_tap = true;
						// 名前を取得
						string name = hit.collider.gameObject.name;
						// Panel objects are named "panel" plus their id, so a name like "panel12"
						// gives checks = 12. A name with anything else after the prefix would make
						// int.Parse throw.
						if (name.StartsWith("panel"))
						{
							if (menu.player_se == true)
							{
								tap_01.PlayOneShot(tap_01.clip);
							}

							checks = int.Parse(name.Replace("panel", string.Empty));
							//panel数字 の 数字で判定してます。
							// タップが二回目
							if (tap_checks == checks && tap_checks > 0)
							{

								// Only panels with a positive unique_panel entry can be removed by
								// a double tap. For any other panel, the second tap does nothing.
								if (unique_panel[checks] > 0)
								{
									// The id is copied because checks is set to 0 inside the loop,
									// and the remaining cells of the same panel must still match.
									int del_checks = checks;
									for (int i = 0; i < MAX_Y; i++)
									{
										for (int j = 0; j < MAX_X; j++)
										{
											if (panelToDrawable[j, i] == del_checks)
											{
												// Cells under an obstacle_panel are skipped, so only
												// the free cells of the panel are removed.
												if (obstacle_panel[j, i] >= 1) { continue; }
                                                color_bom_acthion = true;
												// flick_flag lets the counter drop by at most one
												// per removal, even when the panel covers several
												// cells, and the counter never goes below 0.
												if (flick_flag == true)
												{
													flick_count -= 1;
													if (flick_count < 0)
													{
														flick_count = 0;
													}
													flick_text.text = "" + flick_count;

													setFlick_check();

													flick_flag = false;
												}

												new_panel_del(j, i);
                                                panelVDouble = true;
                                                falling_flag = true;
												movecheck = true;
												panelMovecheck = true;
                                                operation_flaf = true;
												// Puts the main loop into state 5 and restarts the
												// movement counters, so the removal animation starts
												// from the beginning.
												switchcount = 5;
												run_states = 0;
												movecount = 0;
												moveSpeed = 0f;
                                                wait_time = 1;
												checks = 0;
												tap_checks = 0;
												//他のボタンが押せないように
												control_panel_reset(1);

											}
										}
									}
								}
							}
							// タップが初めて
							else
							{
								// First tap: for every cell of this panel, work out which swipes
								// are allowed. Index 0 is right (j+1), 1 is left (j-1), 2 is up
								// (i+1) and 3 is down (i-1). A direction is blocked at the grid
								// edge, on a blocked cell, or when the neighbour cell has an
								// obstacle_block. With a multi-cell panel, the last matching cell
								// in scan order sets the final values.
								for (int i = 0; i < MAX_Y; i++)
								{
									for (int j = 0; j < MAX_X; j++)
									{
										if (panelToDrawable[j, i] == checks)
										{
											// Clearing tap_checks means a double tap needs two
											// full presses. The release after this press stores
											// the id again.
											tap_checks = 0;
											if (j == MAIN_MOVE_MAX_X)
											{
												swipe_check[0] = false;
											}
											else if (obstacle_block[j, i] > 0)
											{
												swipe_check[0] = false;
											}
                                            else
											{
												swipe_check[0] = true;

												if (j < MAIN_MOVE_MAX_X)
												{
													if (obstacle_block[j + 1, i] > 0)
													{
														swipe_check[0] = false;
													}
												}
											}
											if (j == 0)
											{
												swipe_check[1] = false;
											}
											else if (obstacle_block[j, i] > 0)
											{
												swipe_check[1] = false;
											}
                                            else
											{
												swipe_check[1] = true;

												if (j > 0)
												{
													if (obstacle_block[j - 1, i] > 0)
													{
														swipe_check[1] = false;
													}
												}
											}
											if (i == MAIN_MOVE_MAX_Y)
											{
												swipe_check[2] = false;
											}
											else if (obstacle_block[j, i] > 0)
											{
												swipe_check[2] = false;
											}
                                            else
											{
												swipe_check[2] = true;

												if (i < MAIN_MOVE_MAX_Y)
												{
													if (obstacle_block[j, i + 1] > 0)
													{
														swipe_check[2] = false;
													}
												}
											}
											if (i == 0)
											{
												swipe_check[3] = false;
											}
											else if (obstacle_block[j, i] > 0)
											{
												swipe_check[3] = false;
											}
											else
											{
												swipe_check[3] = true;

												if (i > 0)
												{
													if (obstacle_block[j, i - 1] > 0)
													{
														swipe_check[3] = false;
													}
												}
											}
										}
									}
								}
							}
						}
						else if (name.StartsWith("p_chara"))
						{
							//キャラアイコンを見えるように
							if (chara_anime_sesshon == 13)
							{
								chara_back_anime_sesshon = 10;
							}
							else if (chara_anime_sesshon <= 0)
							{
								chara_anime_sesshon = 10;
								player_chara_anime = true;
							}


						}
						else if (name.StartsWith("skill_gage"))
						{
							if (chara_requirement >= database_charaRN)
							{
								switchcount = 121;
								GameObject child = skill_check.transform.Find("Text").gameObject;
								// Chooses the dialog language: 1 is English, 2 is Chinese, and any
								// other value is Japanese.
								if (start.la_chenge == 1)
								{
									child.GetComponent<Text>().text = "Skill activation confirmation";
								}
								else if (start.la_chenge == 2)
								{
									child.GetComponent<Text>().text = "確認發動技能";
								}
								else
								{
									child.GetComponent<Text>().text = "スキル発動確認";
								}
								child = skill_check.transform.Find("sabText").gameObject;
								if (start.la_chenge == 1)
								{
									child.GetComponent<Text>().text = "Consume all skill gauges\nand activate skills.";
								}
								else if (start.la_chenge == 2)
								{
									child.GetComponent<Text>().text = "將消耗全部的技能槽，發動技能";
								}
								else
								{
									child.GetComponent<Text>().text = "スキルゲージを全て消費して、\nスキルを発動します。";
								}
								skill_p_tap.SetActive(false);
								alpha.SetActive(true);
								alpha.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
								skill_check.SetActive(true);
								message.SetActive(true);

								if (menu.player_se == true)
								{
									menu_select05m.PlayOneShot(menu_select05m.clip);
								}

								//他のボタンが押せないように
								control_panel_reset(1);
							}
						}
						else
						{
							// A tap on anything else drops both the current selection and the
							// pending double tap.
							checks = 0;
							tap_checks = 0;
						}
					}

				}
				// 経過時間を足します
				tap_time += Time.deltaTime;

				// マウスをクリックした座標からドロッグした座標を引きます
				mag = screenPos - tapPoint;

				upPoint = Input.mousePosition;
				// A swipe is evaluated only while a panel is selected, and only after the pointer
				// has moved at least 2 pixels from the press point.
				if (tap_time > 0 && mag.magnitude >= 2 && checks > 0)
				{
					gravity = 0;
					float fmove = upPoint.x - tapPoint.x;
					float smove = upPoint.y - tapPoint.y;
					// The dominant axis decides the direction, and it must exceed 30 pixels. For
					// example, a drag of (+45, +10) is horizontal and gives right (if
					// swipe_check[0] allows it), while (+20, +5) stays at gravity 0 until the drag
					// goes further. Equal axes give "touch" with no move.
					if (Mathf.Abs(smove) < Mathf.Abs(fmove))
					{
						if (fmove > 30)
						{
							if (swipe_check[0])
							{
								//横右移動(y軸の絶対値 < x軸の絶対値 && 30 < fmoveのとき)
								gravity = 1;
								Direction = "right";

							}
						}
						else if (fmove < -30)
						{
							if (swipe_check[1])
							{
								//横左移動(y軸の絶対値 < x軸の絶対値 && fmove < -30のとき)
								gravity = 2;
								Direction = "left";

							}
						}
					}
					else if (Mathf.Abs(fmove) < Mathf.Abs(smove))
					{
						if (smove > 30)
						{
							if (swipe_check[2])
							{
								//上移動(x軸の絶対値 < y軸の絶対値 && 30 < smoveのとき)
								gravity = 3;
								Direction = "up";

							}
						}
						else if (smove < -30)
						{
							if (swipe_check[3])
							{
								//下移動(x軸の絶対値 < y軸の絶対値 && smove < -30のとき)
								gravity = 4;
								Direction = "down";

							}
						}
					}
					else
					{
						Direction = "touch";
					}
					if (obj_tap == true && checks > 0 && gravity > 0)
					{
						// A pending state 4 is turned back to 2 before the move starts.
						if (switchcount == 4)
						{
							switchcount = 2;
						}
						panelCheck = true;
						for (int i = 0; i < MAX_Y; i++)
						{
							for (int j = 0; j < MAX_X; j++)
							{
								if (panelToDrawable[j, i] == checks)
								{
									if (panelToDrawable[j, i] > 0)
									{
										// Moving the panel to another parent and back makes it the
										// last child of Panel_setting. Together with the z offset,
										// this draws it in front of the other panels while it
										// moves.
										_instance[panelToDrawable[j, i]].transform.SetParent(del_Panel_setting.transform, true);
										_instance[panelToDrawable[j, i]].transform.SetParent(Panel_setting.transform, true);
										_instance[panelToDrawable[j, i]].transform.localPosition -= new Vector3(0, 0, 1);
									}
									// For every cell of the panel, the neighbour in the swipe
									// direction is handed to new_panel_chenge. A cell on the grid
									// edge clears panelCheck, which cancels the follow-up below,
									// although cells handled earlier may already have been passed
									// on.
									if (gravity == 1)
									{
										if (j == MAIN_MOVE_MAX_X)
										{
											panelCheck = false;
										}
										else
										{

											//新しくパネルを設定します
											new_panel_chenge(j + 1, i);
										}
									}
                                    if (gravity == 2)
                                    {
                                        if (j == 0)
                                        {
                                            panelCheck = false;
                                        }
                                        else
                                        {

                                            //新しくパネルを設定します
                                            new_panel_chenge(j - 1, i);
                                        }
                                    }
                                    if (gravity == 3)
                                    {
                                        if (i == MAIN_MOVE_MAX_Y)
                                        {
                                            panelCheck = false;
                                        }
                                        else
                                        {

                                            //新しくパネルを設定します
                                            new_panel_chenge(j, i + 1);
                                        }
                                    }
                                    if (gravity == 4)
                                    {
                                        if (i == 0)
                                        {
                                            panelCheck = false;
                                        }
                                        else
                                        {

                                            //新しくパネルを設定します
                                            new_panel_chenge(j, i - 1);
                                        }
                                    }
                                }
							}
						}
						if (panelCheck)
						{
							if (menu.player_se == true)
							{
								panel_move02.PlayOneShot(panel_move02.clip);
							}
							panelVDouble = true;

							falling_flag = true;
							movecheck = true;
							panelMovecheck = true;
							operation_flaf = true;
							//他のボタンが押せないように
							control_panel_reset(1);
							// Clearing checks stops the checks > 0 test above from firing again
							// for the same drag.
							checks = 0;
							if (tutorial_mod == 1)
							{
								tutorial_mod = 0;
								tutorial_sets.SetActive(false);
							}
							// union_check picks state 33 instead of 3 and is used up by this move.
							if (union_check == true)
							{
								switchcount = 33;
							}
							else
							{
								switchcount = 3;
							}
							union_check = false;
							run_states = 0;
							movecount = 0;
							moveSpeed = 0f;
							wait_time = 1;
							// panelVDouble is always true at this point, so each successful move
							// flips sterts_check between 0 and 1.
							if (panelVDouble == true)
							{
								if (sterts_check == 1)
								{
									sterts_check = 0;
								}
								else
								{
									sterts_check = 1;
								}
							}
							// Resetting tap_time means that, if the button is still held, the next
							// frame casts a new ray as if a new press had started.
							tap_time = 0;
						}
					}
				}
			}
			// マウスを離したら
			if (Input.GetMouseButtonUp(0))
			{
				obj_tap = false;
				// The selected panel id is kept as the pending double-tap target. A press that
				// moved a panel has already cleared checks, so it leaves nothing pending.
				if (checks > 0)
				{
					tap_checks = checks;
				}

				checks = 0;
				// 経過時間を0にします
				tap_time = 0;

			}
		}
	}

	//敵タッチ（クリック）したときの処理
	public void enemy_touch()
	{
		// The first tap starts the enemy reaction at 60. While it is running, a tap only has an
		// effect when the counter is exactly 9, and then it starts the return counter.
		if (enemy_action == false)
		{
			enemy_a_num = 60;
			enemy_action = true;
		}
		else if (enemy_a_num == 9)
		{
			enemy_back_a_num = 60;
		}
	}

	/// <summary>
	/// Clears the per-cell bookkeeping before panels are placed again, then raises the falling and
	/// movement flags so the main loop processes the board.
	/// </summary>
	void unique_panel_reset()
	{
		// num counts cells from 1 in column-major order, so unique_add_panel needs one slot per
		// cell plus the unused index 0.
		int num = 1;
        for (int x = MAIN_MOVE_MIN_X; x < MAX_X; x++)
        {
			for (int y = MAIN_MOVE_MIN_Y; y < MAX_Y; y++)
			{
				unique_add_panel[num] = 0;

				combocheck_data[x, y] = 0;
				num++;
                panelTotalDCount[x, y] = 0;
			}
		}
		unique_panel_animeTime = 0;
		falling_flag = true;
		panelMovecheck = true;
		unique_add_flag = false;
	}
	
}
