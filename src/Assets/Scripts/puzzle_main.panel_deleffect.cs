/*
 * Animates panels being removed from the board, one step for every flagged slot per call, and
 * clears all removal state once no slot is still active. Each slot from 1 to MAIN_PANEL - 1 goes
 * to exactly one branch, and every branch sets the shared `flag`. The branches are: a start delay,
 * a scripted move read from comma-separated step strings, a short pause, the key and egg handlers,
 * a four-state flight toward a clear target, or an ordinary pop or explosion. Progress is kept in
 * parallel per-slot arrays, mainly `delcheck_time`, `paneldel_move` and `del_moveset_acction`, so
 * state carries from one call to the next. When no slot is flagged, the final block stops every
 * effect, resets the per-slot arrays, sets `FallCheck` and clears `panel_deleffect_flag`.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class puzzle_main : MonoBehaviour
{
	/// <summary>
	/// The slot loop starts at 1, so index 0 of the per-slot arrays is never read here.
	/// </summary>
	private void panel_deleffect()
	{
		// Every branch taken by a flagged slot sets this to true. It stays false only when no slot
		// in range has `del_setcheck_data` set, and only then does the reset at the end run.
		bool flag = false;
		// This is the distance a scripted panel moves in this call. It is reset to `moveSpeed` for
		// each slot so that one slot's acceleration never carries over to the next.
		float num = moveSpeed;
		for (int i = 1; i < MAIN_PANEL; i++)
		{
			num = moveSpeed;
			if (!del_setcheck_data[i])
			{
				continue;
			}
			// During the start delay, the slot counts down by one per call and does nothing else,
			// and `wait_time` is held at 0.
			if (del_time_setlag[i] > 0)
			{
				del_time_setlag[i]--;
				wait_time = 0;
				flag = true;
				continue;
			}
			// `flag2` marks a removed panel that counts toward a clear target, and `num2` holds
			// that target's index. When several targets match, the last j wins because each match
			// overwrites `num2`. Both values are recomputed on every call from `delcheck_color`.
			bool flag2 = false;
			int num2 = 0;
			for (int j = 0; j < gameclear; j++)
			{
				if (gameclear_target[j] == 1 && delcheck_color[i] == gametarget[j] && !gameclear_check[j] && gametarget[j] > 0)
				{
					flag2 = true;
					num2 = j;
				}
				if (gameclear_target[j] == 4 && gametarget[j] == 4 && delcheck_color[i] == 8)
				{
					flag2 = true;
					num2 = j;
				}
				// Type 3 targets match through fixed colour-to-target pairs rather than by
				// equality. For example, colour 24 counts only toward a type-3 target whose
				// `gametarget` is 2.
				if (gameclear_target[j] != 3)
				{
					continue;
				}
				if (delcheck_color[i] == 14 && gametarget[j] == 1)
				{
					flag2 = true;
					num2 = j;
				}
				if (delcheck_color[i] == 24 && gametarget[j] == 2)
				{
					flag2 = true;
					num2 = j;
				}
				if (delcheck_color[i] == 25 && gametarget[j] == 3)
				{
					flag2 = true;
					num2 = j;
				}
			}
			// Item 1 follows a script. `del_movese_section` holds comma-separated step codes and
			// `del_movese_amount` the matching amounts. `del_moveset_acction` is the current step
			// index and `del_moveset_count` the distance already covered in that step. `flag` is
			// set whatever happens here, so the slot blocks the final reset until a "0" step lands
			// and clears the item.
			if (del_panel_item[i] == 1)
			{
				flag = true;
				GameObject gameObject = _del_panel[i];
				if (del_movese_section[i] != string.Empty && del_movese_amount[i] != string.Empty)
				{
					string[] array = del_movese_section[i].Split(","[0]);
					string[] array2 = del_movese_amount[i].Split(","[0]);
					// Once the step index reaches the number of amounts, nothing moves, but the
					// slot still counts as active.
					if (array2.Length > del_moveset_acction[i])
					{
						// A `del_wait_box` of 1 or more replaces `moveSpeed`. It grows by
						// `SPEED_UP` while `del_wait_box - 1` is below `MAX_SPEED`, and is
						// otherwise set to `MAX_SPEED`. The distance used is `del_wait_box - 1`
						// after that update.
						if (del_wait_box[i] >= 1f)
						{
							if (del_wait_box[i] - 1f < MAX_SPEED)
							{
								del_wait_box[i] += SPEED_UP;
							}
							else
							{
								del_wait_box[i] = MAX_SPEED;
							}
							num = del_wait_box[i] - 1f;
						}
						// `del_movementdata_f` is a distance to use up before the script starts.
						// It drops by the current speed each call until it is no more than `bpW`.
						if (del_movementdata_f[i] > bpW)
						{
							del_movementdata_f[i] -= num;
							continue;
						}
						// Codes 61 to 64 jump the panel in a single call to the grid cell given by
						// an amount "a.b", where a and b index `setPanelPos` for x and y. Code 63
						// places it one `bpW` lower and 64 one `bpW` higher, and the step ends at
						// once with its count reset.
						bool flag3 = false;
						float num3 = 0f;
						float num4 = 0f;
						if (array[del_moveset_acction[i]] == "61")
						{
							flag3 = true;
						}
						if (array[del_moveset_acction[i]] == "62")
						{
							flag3 = true;
						}
						if (array[del_moveset_acction[i]] == "63")
						{
							flag3 = true;
							num4 -= bpW;
						}
						if (array[del_moveset_acction[i]] == "64")
						{
							flag3 = true;
							num4 = bpW;
						}
						if (flag3)
						{
							string text = array2[del_moveset_acction[i]];
							string[] array3 = text.Split("."[0]);
							int num5 = int.Parse(array3[0]);
							int num6 = int.Parse(array3[1]);
							gameObject.transform.localPosition = new Vector3(setPanelPos[num5] + num3, setPanelPos[num6] + num4, 0f);
							del_moveset_count[i] = 0f;
							del_moveset_acction[i]++;
							continue;
						}
						// All other amounts are distances, parsed with the invariant culture so
						// that "." reads as the decimal point under any locale.
						float num7 = float.Parse(array2[del_moveset_acction[i]], System.Globalization.CultureInfo.InvariantCulture);
						if (del_moveset_count[i] < num7)
						{
							// `num8` trims the last move of a step so it ends exactly on the
							// amount, but only when the next code is "50"; otherwise the overshoot
							// is kept and carried into the next step. Example: amount 100, covered
							// 95, speed 10 gives `num8` = -5, so the move is 5 before a "50" and
							// 10 otherwise.
							float num8 = num7 - (del_moveset_count[i] + num);
							if (num8 > 0f)
							{
								num8 = 0f;
							}
							else if (array[del_moveset_acction[i] + 1] != "50")
							{
								num8 = 0f;
							}
							del_moveset_count[i] += num;
							// Direction codes: 1 and 41 move left, 2 and 42 right, 3 and 43 up, 4
							// and 44 down, each by the trimmed speed in local units.
							if (array[del_moveset_acction[i]] == "1")
							{
								gameObject.transform.localPosition -= new Vector3(num + num8, 0f, 0f);
							}
							if (array[del_moveset_acction[i]] == "41")
							{
								gameObject.transform.localPosition -= new Vector3(num + num8, 0f, 0f);
							}
							// Codes 51 to 54 show the panel and slide its child "Image" back to
							// local zero from the side it starts on, snapping to zero rather than
							// passing it. The step is divided by `pW`, the scale these panels are
							// given on reset.
							if (array[del_moveset_acction[i]] == "51")
							{
								gameObject.SetActive(value: true);
								GameObject gameObject2 = gameObject.transform.Find("Image").gameObject;
								if (gameObject2.transform.localPosition.x > 0f)
								{
									gameObject2.transform.localPosition -= new Vector3((num + num8) / pW, 0f, 0f);
									if (gameObject2.transform.localPosition.x <= 0f)
									{
										gameObject2.transform.localPosition = Vector3.zero;
									}
								}
							}
							if (array[del_moveset_acction[i]] == "2")
							{
								gameObject.transform.localPosition += new Vector3(num + num8, 0f, 0f);
							}
							if (array[del_moveset_acction[i]] == "42")
							{
								gameObject.transform.localPosition += new Vector3(num + num8, 0f, 0f);
							}
							if (array[del_moveset_acction[i]] == "52")
							{
								gameObject.SetActive(value: true);
								GameObject gameObject3 = gameObject.transform.Find("Image").gameObject;
								if (gameObject3.transform.localPosition.x < 0f)
								{
									gameObject3.transform.localPosition += new Vector3((num + num8) / pW, 0f, 0f);
									if (gameObject3.transform.localPosition.x >= 0f)
									{
										gameObject3.transform.localPosition = Vector3.zero;
									}
								}
							}
							if (array[del_moveset_acction[i]] == "3")
							{
								gameObject.transform.localPosition += new Vector3(0f, num + num8, 0f);
							}
							if (array[del_moveset_acction[i]] == "43")
							{
								gameObject.transform.localPosition += new Vector3(0f, num + num8, 0f);
							}
							if (array[del_moveset_acction[i]] == "53")
							{
								gameObject.SetActive(value: true);
								GameObject gameObject4 = gameObject.transform.Find("Image").gameObject;
								if (gameObject4.transform.localPosition.y < 0f)
								{
									gameObject4.transform.localPosition += new Vector3(0f, (num + num8) / pW, 0f);
									if (gameObject4.transform.localPosition.y >= 0f)
									{
										gameObject4.transform.localPosition = Vector3.zero;
									}
								}
							}
							if (array[del_moveset_acction[i]] == "4")
							{
								gameObject.transform.localPosition -= new Vector3(0f, num + num8, 0f);
							}
							if (array[del_moveset_acction[i]] == "44")
							{
								gameObject.transform.localPosition -= new Vector3(0f, num + num8, 0f);
							}
							if (array[del_moveset_acction[i]] == "54")
							{
								gameObject.SetActive(value: true);
								GameObject gameObject5 = gameObject.transform.Find("Image").gameObject;
								if (gameObject5.transform.localPosition.y > 0f)
								{
									gameObject5.transform.localPosition -= new Vector3(0f, (num + num8) / pW, 0f);
									if (gameObject5.transform.localPosition.y <= 0f)
									{
										gameObject5.transform.localPosition = Vector3.zero;
									}
								}
							}
							// Code 23 moves down-left and code 22 down-right, by the same distance
							// on both axes.
							if (array[del_moveset_acction[i]] == "23")
							{
								gameObject.transform.localPosition -= new Vector3(num + num8, num + num8, 0f);
							}
							if (array[del_moveset_acction[i]] == "22")
							{
								gameObject.transform.localPosition -= new Vector3((num + num8) * -1f, num + num8, 0f);
							}
						}
						else if (array[del_moveset_acction[i]] == "0")
						{
							if (del_movese_backs[i] < gameObject.transform.localPosition.y)
							{
								gameObject.transform.localPosition -= new Vector3(0f, num, 0f);
								continue;
							}
							float x = gameObject.transform.localPosition.x;
							float z = gameObject.transform.localPosition.z;
							gameObject.transform.localPosition = new Vector3(x, del_movese_backs[i], z);
							del_panel_item[i] = 0;
							// Colours above 60 become a treasure drop. The panel hides, and the
							// first treasure slot whose timer is -1 starts at the landing point
							// with the panel image's sprite. If no treasure slot is free, no drop
							// appears.
							if (delcheck_color[i] > 60)
							{
								_del_panel[i].SetActive(value: false);
								for (int k = 0; k < takara_drop_count; k++)
								{
									if (takara_anime_times[k] == -1)
									{
										takara_anime_sesshin[k] = 1;
										takara_anime_times[k] = 0;
										takara_obj[k].transform.localPosition = new Vector3(x, del_movese_backs[i], 0f);
										GameObject gameObject6 = _del_panel[i].transform.Find("Image").gameObject;
										takara_obj[k].GetComponent<Image>().sprite = gameObject6.GetComponent<SpriteRenderer>().sprite;
										takara_obj[k].SetActive(value: true);
										// Setting k and breaking both end the search, so one
										// landing claims at most one treasure slot.
										k = takara_drop_count;
										break;
									}
								}
							}
						}
						else
						{
							// When a step is finished, the image is snapped in case the last move
							// fell short of zero. The count keeps its excess over the amount and
							// the index advances, so the next step starts that far along. Example:
							// 104 covered of 100 starts the next step at 4.
							if (array[del_moveset_acction[i]] == "51" || array[del_moveset_acction[i]] == "52" || array[del_moveset_acction[i]] == "53" || array[del_moveset_acction[i]] == "54")
							{
								GameObject gameObject7 = gameObject.transform.Find("Image").gameObject;
								gameObject7.transform.localPosition = Vector3.zero;
							}
							float num9 = del_moveset_count[i] - num7;
							del_moveset_count[i] = num9;
							del_moveset_acction[i]++;
							if (array[del_moveset_acction[i]] == "0")
							{
								continue;
							}
							// The panel is made visible again when the new step is one of the
							// moves 1 to 4.
							if (array[del_moveset_acction[i]] == "1")
							{
								gameObject.SetActive(value: true);
							}
							if (array[del_moveset_acction[i]] == "2")
							{
								gameObject.SetActive(value: true);
							}
							if (array[del_moveset_acction[i]] == "3")
							{
								gameObject.SetActive(value: true);
							}
							if (array[del_moveset_acction[i]] == "4")
							{
								gameObject.SetActive(value: true);
							}
						}
					}
				}
				continue;
			}
			// Item 6 is a pause. When the timer reaches 15, the item is cleared and the timer set
			// to -1, and the increment below brings it to 0. The slot then runs the ordinary
			// removal path from time 0 on the next call.
			if (del_panel_item[i] == 6)
			{
				wait_time = 0;
				if (delcheck_time[i] == 15f)
				{
					del_panel_item[i] = 0;
					delcheck_time[i] = -1f;
				}
				delcheck_time[i]++;
				flag = true;
				continue;
			}
			// Items 30 and 70 are advanced entirely by `del_key_effect` and `Egg_del_effect`, with
			// the slot still counted as active.
			if (del_panel_item[i] == 30)
			{
				flag = true;
				del_key_effect(i);
				continue;
			}
			if (del_panel_item[i] == 70)
			{
				flag = true;
				Egg_del_effect(i);
				continue;
			}
			// Target panels go through `paneldel_move` states 1 to 4: hold, orbit while growing,
			// fly to the target, then reset and count. State 0 does nothing but still sets `flag`.
			if (flag2)
			{
				float num10 = 0f;
				float num11 = 0f;
				float num12 = 0f;
				float num13 = 0f;
				float num14 = 0f;
				float num15 = 0f;
				float num16 = 0f;
				float num17 = 0f;
				float num18 = 0f;
				float num19 = 0f;
				float num20 = 0f;
				switch (paneldel_move[i])
				{
				case 0:
					break;
				// With a positive `pW`, the arithmetic below puts the orbit centre at (x - pW/2, y
				// + pW/2) with radius pW·√2/2. The first stored angle is then atan2(-pW/2, pW/2) =
				// -π/4, which lands the panel back on (x, y), so it holds still while
				// `del_timelag_box` counts down.
				case 1:
				{
					GameObject gameObject8 = _del_panel[i].transform.Find("block").gameObject;
					gameObject8.SetActive(value: false);
					num12 = _del_panel[i].transform.localPosition.x;
					num13 = _del_panel[i].transform.localPosition.y;
					num10 = num12 + pW;
					num11 = num13 - pW;
					num14 = num10;
					num15 = num11;
					if (num12 > num10)
					{
						num14 += pW * 2f;
					}
					else
					{
						num14 -= pW * 2f;
					}
					if (num11 > num13)
					{
						num15 += pW * 2f;
					}
					else
					{
						num15 += pW * 2f;
					}
					num16 = num14 - num12;
					num17 = num15 - num13;
					num18 = num12 + num16 / 2f;
					num19 = num13 + num17 / 2f;
					float num21 = Mathf.Atan2(num13 - num19, num12 - num18);
					num20 = Mathf.Sqrt((num14 - num12) * (num14 - num12) + (num15 - num13) * (num15 - num13));
					// An angle of zero means none is stored yet. The stored angle is kept from
					// here through state 2.
					if (setenmpt_del_ragian[i] == 0f)
					{
						setenmpt_del_ragian[i] = num21;
					}
					num18 += Mathf.Cos(setenmpt_del_ragian[i]) * (num20 / 2f);
					num19 += Mathf.Sin(setenmpt_del_ragian[i]) * (num20 / 2f);
					_del_panel[i].transform.localPosition = new Vector3(num18, num19, 0f);
					if (del_timelag_box[i] > 0)
					{
						del_timelag_box[i]--;
					}
					else
					{
						// When the hold ends, a pending skill sets its `powrE_setup` entry. Colour
						// 12 plays the lock-break sound and sets `target_reload`; other colours
						// play the reload and raise sounds unless `panel_raise01` is already
						// playing.
						paneldel_move[i] = 2;
						if (del_panel_skill[i] > 0)
						{
							powrE_setup[del_panel_skill[i]] = 2;
							del_panel_skill[i] = 0;
							powrE_flag = true;
						}
						if (delcheck_color[i] == 12)
						{
							if (menu.player_se && !key_lock_break02.isPlaying)
							{
								key_lock_break02.PlayOneShot(key_lock_break02.clip);
								target_reload = true;
							}
						}
						else if (menu.player_se && !panel_raise01.isPlaying)
						{
							reload01.PlayOneShot(reload01.clip);
							panel_raise01.PlayOneShot(panel_raise01.clip);
						}
					}
					// The panel is moved under `del_target_panel` keeping its world position, and
					// it and its Image switch to the "effect" layer. This runs on every call in
					// state 1, not only on the transition.
					_del_panel[i].transform.SetParent(del_target_panel.transform, worldPositionStays: true);
					_del_panel[i].gameObject.layer = LayerMask.NameToLayer("effect");
					gameObject8 = _del_panel[i].transform.Find("Image").gameObject;
					gameObject8.gameObject.layer = LayerMask.NameToLayer("effect");
					del_panel_posX[i] = num18;
					del_panel_posY[i] = num19;
					break;
				}
				// `del_panel_posX` and `del_panel_posY` are not updated during the orbit, so the
				// centre stays fixed. With a positive `pW`, `flag4` is false, so the angle
				// decreases by a constant step each call while the scale grows by pW/30. Once the
				// timer passes 30, the last point is saved as the start of the flight.
				case 2:
				{
					flag = true;
					bool flag4 = true;
					num12 = del_panel_posX[i];
					num13 = del_panel_posY[i];
					num10 = num12 + pW;
					num11 = num13 - pW;
					num14 = num10;
					num15 = num11;
					if (num12 > num10)
					{
						num14 += pW * 2f;
					}
					else
					{
						num14 -= pW * 2f;
						flag4 = false;
					}
					if (num11 > num13)
					{
						num15 += pW * 2f;
					}
					else
					{
						num15 += pW * 2f;
					}
					num20 = Mathf.Sqrt((num14 - num12) * (num14 - num12) + (num15 - num13) * (num15 - num13));
					num16 = num14 - num12;
					num17 = num15 - num13;
					num18 = num12 + num16 / 2f;
					num19 = num13 + num17 / 2f;
					num18 += Mathf.Cos(setenmpt_del_ragian[i]) * (num20 / 2f);
					num19 += Mathf.Sin(setenmpt_del_ragian[i]) * (num20 / 2f);
					if (flag4)
					{
						setenmpt_del_ragian[i] += 0.10466667f;
					}
					else
					{
						setenmpt_del_ragian[i] -= 0.10466667f;
					}
					_del_panel[i].transform.localPosition = new Vector3(num18, num19, 0f);
					_del_panel[i].transform.localScale += new Vector3(pW / 30f, pW / 30f, 0f);
					delcheck_time[i]++;
					if (delcheck_time[i] > 30f)
					{
						del_panel_posX[i] = num18;
						del_panel_posY[i] = num19;
						delcheck_time[i] = 0f;
						paneldel_move[i] = 3;
						if (menu.player_se)
						{
							arrow_b1.PlayOneShot(arrow_b1.clip);
						}
					}
					break;
				}
				// The flight target is the enemy image, or the icon of matched target `num2` when
				// `gameclear_flag` is set, both taken relative to `del_Panel_setting`'s local
				// position. The panel moves linearly from the saved point over 20 calls, being
				// halfway at time 10 and exactly on target from time 20. It shrinks by pW/10 per
				// call for the first 10 calls.
				case 3:
				{
					flag = true;
					num10 = enemy_img.transform.localPosition.x - del_Panel_setting.transform.localPosition.x;
					num11 = enemy_img.transform.localPosition.y - del_Panel_setting.transform.localPosition.y;
					if (gameclear_flag)
					{
						num10 = target_icon[num2].transform.localPosition.x - del_Panel_setting.transform.localPosition.x;
						num11 = target_icon[num2].transform.localPosition.y - del_Panel_setting.transform.localPosition.y;
					}
					if (delcheck_time[i] < 10f)
					{
						_del_panel[i].transform.localScale -= new Vector3(pW / 10f, pW / 10f, 0f);
					}
					num14 = del_panel_posX[i];
					num15 = del_panel_posY[i];
					num16 = num10 - num14;
					num17 = num11 - num15;
					if (delcheck_time[i] < 20f)
					{
						_del_panel[i].transform.localPosition = new Vector3(num14 + num16 * (delcheck_time[i] / 20f), num15 + num17 * (delcheck_time[i] / 20f), 0f);
					}
					else
					{
						_del_panel[i].transform.localPosition = new Vector3(num14 + num16, num15 + num17, 0f);
					}
					delcheck_time[i]++;
					if (delcheck_time[i] > 20f)
					{
						delcheck_time[i] = 0f;
						paneldel_move[i] = 4;
					}
					break;
				}
				// The last state returns the panel to its idle form: scale `pW`, parked at x = w,
				// under `del_Panel_setting`, on the Default layers and hidden. It then clears the
				// slot so later calls skip it, and counts the panel toward target `num2`.
				case 4:
				{
					_del_panel[i].transform.localScale = new Vector3(pW, pW, 1f);
					_del_panel[i].transform.localPosition = new Vector3(w, 0f, 1f);
					_del_panel[i].transform.SetParent(del_Panel_setting.transform, worldPositionStays: false);
					_del_panel[i].gameObject.layer = LayerMask.NameToLayer("Default");
					GameObject gameObject8 = _del_panel[i].transform.Find("Image").gameObject;
					gameObject8.gameObject.layer = LayerMask.NameToLayer("Default");
					_del_panel[i].SetActive(value: false);
					setenmpt_del_ragian[i] = 0f;
					delcheck_color[i] = 0;
					unique_addmove_panel[i] = 0;
					delcheck_time[i] = 0f;
					gameclear_count_e[num2]++;
					del_panel_posX[i] = 0f;
					del_panel_posY[i] = 0f;
					paneldel_move[i] = 0;
					del_setcheck_data[i] = false;
					// Outside a clear, a counted panel moves enemy action 21 or 100 to 20 and sets
					// `enemy_action`. An enemy at action 9 gets 20 queued in `enemy_back_a_num`
					// instead.
					if (!gameclear_flag)
					{
						if (enemy_a_num == 21 || enemy_a_num == 100)
						{
							enemy_action = true;
							enemy_a_num = 20;
						}
						else if (enemy_a_num == 9)
						{
							enemy_back_a_num = 20;
						}
					}
					// Once the target count is reached the text shows "OK" in green; otherwise it
					// shows the remaining count. Example: 10 needed and 7 counted shows "3".
					if (gameclear_count_e[num2] >= gametarget_count[num2])
					{
						target_text[num2].text = "OK";
						target_text[num2].color = new Color(0.07058824f, 0.9411765f, 0f);
					}
					else
					{
						target_text[num2].text = string.Empty + (gametarget_count[num2] - gameclear_count_e[num2]);
					}
					break;
				}
				}
				flag = true;
			}
			else
			{
				// Panels with `unique_addmove_panel` set fly to the `_instance` panel of that
				// index. At time 0 the start point is saved and the panel is reparented under
				// `copulation_panel`; after that its position is interpolated by time/10. Once the
				// time passes 10 it is set to 31, so the check below clears the slot in the same
				// call.
				if (unique_addmove_panel[i] > 0)
				{
					if (delcheck_time[i] == 0f)
					{
						del_panel_posX[i] = _del_panel[i].transform.localPosition.x;
						del_panel_posY[i] = _del_panel[i].transform.localPosition.y;
						_del_panel[i].transform.SetParent(copulation_panel.transform, worldPositionStays: false);
						if (del_panel_skill[i] > 0)
						{
							powrE_setup[del_panel_skill[i]] = 2;
							del_panel_skill[i] = 0;
							powrE_flag = true;
						}
					}
					float x2 = _instance[unique_addmove_panel[i]].transform.localPosition.x;
					float y = _instance[unique_addmove_panel[i]].transform.localPosition.y;
					float num24 = del_panel_posX[i];
					float num25 = del_panel_posY[i];
					float num26 = x2 - num24;
					float num27 = y - num25;
					_del_panel[i].transform.localPosition = new Vector3(num24 + num26 * (delcheck_time[i] / 10f), num25 + num27 * (delcheck_time[i] / 10f), 0f);
					if (delcheck_time[i] > 10f)
					{
						delcheck_time[i] = 31f;
					}
				}
				else if (del_panel_item[i] == 5)
				{
					if (delcheck_time[i] == 0f)
					{
						if (menu.player_se && !bomb03.isPlaying && !bomb06.isPlaying)
						{
							bomb03.PlayOneShot(bomb03.clip);
						}
						_del_panel[i].transform.SetParent(Panel_setting.transform, worldPositionStays: true);
						_del_panel[i].transform.SetParent(del_Panel_setting.transform, worldPositionStays: true);
					}
					if (delcheck_time[i] == 16f)
					{
						setBom[i].gameObject.SetActive(value: true);
						setBom[i].Play();
						setBom[i].transform.localPosition = _del_panel[i].transform.localPosition;
						setBom[i].transform.localScale = new Vector3(pW * 4.5f / w, pW * 4.5f / w, pW * 4.5f / w);
					}
					// The time-15 check runs before the "< 15" branch, so the colour reset to
					// white is not overwritten.
					if (delcheck_time[i] == 15f)
					{
						GameObject gameObject9 = _del_panel[i].transform.Find("Image").gameObject;
						gameObject9.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
						delE_set[i].gameObject.SetActive(value: true);
						delE_set[i].Play();
						shake_flag = true;
						delE_set[i].transform.localPosition = _del_panel[i].transform.localPosition;
					}
					if (delcheck_time[i] < 15f)
					{
						GameObject gameObject9 = _del_panel[i].transform.Find("Image").gameObject;
						gameObject9.GetComponent<SpriteRenderer>().color = new Color(1f, 1f - delcheck_time[i] / 15f, 1f - delcheck_time[i] / 15f);
						_del_panel[i].transform.localScale += new Vector3(pW * 1.3f / 15f, pW * 1.3f / 15f, 0f);
					}
					else if (delcheck_time[i] < 30f)
					{
						_del_panel[i].transform.localScale -= new Vector3(pW * 1.3f / 15f, pW * 1.3f / 15f, 0f);
					}
				}
				else if (del_panel_item[i] == 9)
				{
					if (delcheck_time[i] == 0f && menu.player_se)
					{
						bomb_bomb01.PlayOneShot(bomb_bomb01.clip);
					}
					if (delcheck_time[i] == 20f)
					{
						supar_bom.gameObject.SetActive(value: true);
						supar_bom.Play();
						supar_bom.transform.localPosition = _del_panel[i].transform.localPosition;
					}
					if (delcheck_time[i] == 40f)
					{
						copulation_phase = 2;
						setBom[i].gameObject.SetActive(value: true);
						setBom[i].Play();
						setBom[i].transform.localPosition = _del_panel[i].transform.localPosition;
						shake_flag = true;
						setBom[i].transform.localScale = new Vector3(pW * 6f / w, pW * 6f / w, pW * 6f / w);
					}
					if (delcheck_time[i] < 20f)
					{
						GameObject gameObject9 = _del_panel[i].transform.Find("Image").gameObject;
						gameObject9.GetComponent<SpriteRenderer>().color = new Color(1f, 1f - delcheck_time[i] / 20f, 1f - delcheck_time[i] / 20f);
						_del_panel[i].transform.localScale += new Vector3(pW * 3f / 20f, pW * 3f / 20f, 0f);
					}
					else if (delcheck_time[i] < 40f)
					{
						_del_panel[i].transform.localScale -= new Vector3(pW * 3f / 20f, pW * 3f / 20f, 0f);
					}
				}
				else
				{
					// For the remaining items, at time 0 (except item 8) `del_unique_set` 2 or 3
					// starts `setFire` with its own rotation and blue or orange colour. Both cases
					// reset `del_unique_set` to 0 before the next test, so the `delE_set` effect
					// and its sound also play.
					if (delcheck_time[i] == 0f && del_panel_item[i] != 8)
					{
						if (del_unique_set[i] == 2)
						{
							if (menu.player_se && !vhbomb_rainbow01.isPlaying)
							{
								vh_bomb05.PlayOneShot(vh_bomb05.clip);
							}
							setFire[i].gameObject.SetActive(value: true);
							setFire[i].transform.localPosition = _del_panel[i].transform.localPosition;
							setFire[i].transform.localEulerAngles = new Vector3(0f, -90f, 0f);
							setFire[i].Play();
							del_unique_set[i] = 0;
							setFire[i].startColor = new Color(0.31764707f, 0.5764706f, 1f);
						}
						if (del_unique_set[i] == 3)
						{
							if (menu.player_se && !vhbomb_rainbow01.isPlaying)
							{
								vh_bomb05.PlayOneShot(vh_bomb05.clip);
							}
							setFire[i].gameObject.SetActive(value: true);
							setFire[i].transform.localPosition = _del_panel[i].transform.localPosition;
							setFire[i].transform.localEulerAngles = new Vector3(90f, -90f, 0f);
							setFire[i].Play();
							setFire[i].startColor = new Color(0.85882354f, 0.26666668f, 0f);
							del_unique_set[i] = 0;
						}
						if (del_unique_set[i] == 0)
						{
							if (menu.player_se && !sci_fi_short02.isPlaying)
							{
								sci_fi_short02.PlayOneShot(sci_fi_short02.clip);
							}
							delE_set[i].gameObject.SetActive(value: true);
							delE_set[i].Play();
							delE_set[i].transform.localPosition = _del_panel[i].transform.localPosition;
						}
						if (del_panel_skill[i] > 0)
						{
							powrE_setup[del_panel_skill[i]] = 2;
							del_panel_skill[i] = 0;
							powrE_flag = true;
						}
					}
					// The scale pops from `pW` to 1.28·pW over the first 15 calls. It is 1.3·pW at
					// time 15 and shrinks linearly to about 0.09·pW at time 29.
					if (delcheck_time[i] < 15f)
					{
						_del_panel[i].transform.localScale = new Vector3(pW * (1f + delcheck_time[i] * 2f / 100f), pW * (1f + delcheck_time[i] * 2f / 100f), 1f);
					}
					else if (delcheck_time[i] < 30f)
					{
						_del_panel[i].transform.localScale = new Vector3(pW * 1.3f * ((30f - delcheck_time[i]) / 15f), pW * 1.3f * ((30f - delcheck_time[i]) / 15f), 1f);
					}
				}
				flag = true;
				// The timer is frozen while `del_unique_set` is 12, or 4 with `color_bom_flag`
				// set. Those slots stay active and keep setting `flag` until either value changes.
				if ((!color_bom_flag || del_unique_set[i] != 4) && del_unique_set[i] != 12)
				{
					delcheck_time[i]++;
				}
				// Item 9 is cleared only after its timer passes 60; every other item is cleared
				// after 30. Only items 5 and 8 have `del_panel_item` reset, and `delE_set` is
				// stopped only if it is active.
				if (delcheck_time[i] > 30f)
				{
					if (del_panel_item[i] == 9)
					{
						if (delcheck_time[i] > 60f)
						{
							del_panel_item[i] = 0;
							if (unique_addmove_panel[i] > 0)
							{
								_del_panel[i].transform.SetParent(del_Panel_setting.transform, worldPositionStays: false);
							}
							delE_set[i].Stop();
							delE_set[i].gameObject.SetActive(value: false);
							_del_panel[i].SetActive(value: false);
							_del_panel[i].transform.localScale = new Vector3(pW, pW, 1f);
							_del_panel[i].transform.localPosition = new Vector3(w, 0f, 1f);
							GameObject gameObject9 = _del_panel[i].transform.Find("Image").gameObject;
							gameObject9.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
							paneldel_move[i] = 0;
							del_setcheck_data[i] = false;
							delcheck_time[i] = 0f;
							delcheck_color[i] = 0;
							unique_addmove_panel[i] = 0;
						}
					}
					else
					{
						if (del_panel_item[i] == 5 || del_panel_item[i] == 8)
						{
							del_panel_item[i] = 0;
						}
						if (unique_addmove_panel[i] > 0)
						{
							_del_panel[i].transform.SetParent(del_Panel_setting.transform, worldPositionStays: false);
						}
						if (delE_set[i].gameObject.activeSelf)
						{
							delE_set[i].Stop();
							delE_set[i].gameObject.SetActive(value: false);
						}
						_del_panel[i].SetActive(value: false);
						_del_panel[i].transform.localScale = new Vector3(pW, pW, 1f);
						_del_panel[i].transform.localPosition = new Vector3(w, 0f, 1f);
						GameObject gameObject9 = _del_panel[i].transform.Find("Image").gameObject;
						gameObject9.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
						paneldel_move[i] = 0;
						del_setcheck_data[i] = false;
						delcheck_time[i] = 0f;
						delcheck_color[i] = 0;
						unique_addmove_panel[i] = 0;
					}
				}
			}
		}
		// No slot is flagged, so every slot is reset. Slots are numbered from 1 with y varying
		// fastest: for cell (l, m) the slot is 1 + (l - MAIN_MOVE_MIN_X)·(MAX_Y - MAIN_MOVE_MIN_Y)
		// + (m - MAIN_MOVE_MIN_Y).
		if (!flag)
		{
			target_reload = false;
			FallCheck = true;
			int num28 = 1;
			for (int l = MAIN_MOVE_MIN_X; l < MAX_X; l++)
			{
				for (int m = MAIN_MOVE_MIN_Y; m < MAX_Y; m++)
				{
					del_effect_flag[num28] = false;
					setFire[num28].gameObject.SetActive(value: false);
					setFire[num28].Stop();
					uniE_set[num28].Stop();
					uniE_set[num28].gameObject.SetActive(value: false);
					delE_set[num28].gameObject.SetActive(value: false);
					delE_set[num28].Stop();
					setBom[num28].gameObject.SetActive(value: false);
					setBom[num28].Stop();
					del_movese_section[num28] = string.Empty;
					del_movese_amount[num28] = string.Empty;
					del_panel_item[num28] = 0;
					del_time_setlag[num28] = 0;
					del_wait_box[num28] = 0f;
					del_conmb_time[num28] = 0;
					del_timelag_box[num28] = 0;
					del_moveset_acction[num28] = 0;
					del_time_lag[l, m] = 0;
					delcheck_time[num28] = 0f;
					num28++;
				}
			}
			// Clearing these flags ends the removal phase, and `FallCheck`, set above, lets the
			// next phase start.
			panel_deleffect_flag = false;
			del_time_lag_flag = false;
		}
	}
}
