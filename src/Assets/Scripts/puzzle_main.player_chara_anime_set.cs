/*
 * Advances the player character's scripted animations by one step per call, choosing the animation
 * from chara_anime_sesshon and counting its steps in chara_anime_movetime. Timed checkpoints
 * within each session move, scale and rotate player_chara and player_shadow, show effect objects,
 * and play sounds. At a set step, attack sessions hand a hit to the enemy by writing enemy_a_num
 * (or enemy_back_a_num when the enemy is at action 9) and enemy_action. A finished session zeroes
 * its counters, hides back_black and usually clears player_chara_anime. Sessions 20, 21 and 22
 * replay when chara_back_anime_sesshon names them, and 13 jumps to whatever session it holds.
 * chara_pos and c_shadow_pos, saved at step 0 or by an earlier session, anchor the moves that go
 * out to the enemy and back.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public partial class puzzle_main : MonoBehaviour
{
    private void player_chara_anime_set()
    {
		// Sessions 14 and 133 do nothing here. Every other listed session reads and bumps
		// chara_anime_movetime, so it must be zero when a session begins.
		switch (chara_anime_sesshon) {
		case 13:
			// A pending session in chara_back_anime_sesshon ends the idle loop at once: the
			// counter restarts and the character snaps to its home spot (-0.25w, -0.3h) before the
			// next session runs.
			if (chara_back_anime_sesshon > 0) {
				chara_anime_sesshon = chara_back_anime_sesshon;
				chara_back_anime_sesshon = 0;
				chara_anime_movetime = 0;
				player_chara.transform.localPosition = new Vector3 (-(w * 0.25f), -(h * 0.3f), -7.0f);
			} else {
				// Idle bob with a 240-step period: steps 0-119 raise the character by pc_h*0.08 in
				// all, steps 120-239 lower it by the same amount, and then the counter wraps to 0.
				if (chara_anime_movetime < 6 * 20) {
					player_chara.transform.localPosition += new Vector3 (0.0f, pc_h * 0.08f / (6 * 20), 0.0f);
				} else if (chara_anime_movetime < 12 * 20) {
					player_chara.transform.localPosition -= new Vector3 (0.0f, pc_h * 0.08f / (6 * 20), 0.0f);
				}
				chara_anime_movetime++;
				if (chara_anime_movetime >= 12 * 20) {
					chara_anime_movetime = 0;
				}
			}
			break;
		case 14:
			break;
		case 133:
			break;
		case 10:
			// Squash pulse: x shrinks and y grows by 0.1*pc_w and 0.1*pc_h over steps 0-4, this
			// reverses over 5-14, and 15-19 bring it back. Steps 20-49 only count.
			if (chara_anime_movetime < 5) {
				player_chara.transform.localScale -= new Vector3 (pc_w * 0.1f / (5), -(pc_h * 0.1f / (5)), 0.0f);
			} else if (chara_anime_movetime < 15) {
				player_chara.transform.localScale += new Vector3 (pc_w * 0.1f / (5), -(pc_h * 0.1f / (5)), 0.0f);
			} else if (chara_anime_movetime < 20) {
				player_chara.transform.localScale -= new Vector3 (pc_w * 0.1f / (5), -(pc_h * 0.1f / (5)), 0.0f);
			}
			chara_anime_movetime++;
			// At step 50 the scale is reset to exactly (pc_w, pc_h), which drops any float drift
			// from the incremental steps, and the session ends.
			if (chara_anime_movetime >= 5 * 10) {
				player_chara.transform.localScale = new Vector3 (pc_w, pc_h, 1.0f);
				chara_anime_movetime = 0;
				chara_anime_sesshon = 0;
				player_chara_anime = false;
			}
			break;
		case 11:
			// Entry slide: the sound plays only on step 0, when player sound effects are on.
			if (chara_anime_movetime == 0 && menu.player_se) {
				chara_select01b.PlayOneShot (chara_select01b.clip);
			}
			// Steps 0-20 are 21 moves, each 1/20 of (w/2 + 0.75*pc_w - 0.25w), to the right.
			if (chara_anime_movetime < 21) {
				player_chara.transform.localPosition += new Vector3 ((w / 2 + (pc_w * 1.5f) / 2 - w * 0.25f)/20, 0.0f, 0.0f);
			}
			// Step 22 is the one-time moment the speech bubble appears. The counter keeps rising
			// after this, but nothing else in this session acts on it.
			if (chara_anime_movetime == 1 * 22) {
				serihu.SetActive (true);
				// Any failure so far switches the speech source to chara_serihu2, with its own
				// cursor serihu_select2. Otherwise chara_serihu1 and serihu_select1 are used.
				if (total_failure >= 1) {
					int serihu_l = 0;
					// Counts non-empty entries. The count is used as the wrap limit for the
					// cursor, so it is the lines at the start of the array, up to that count, that
					// get shown in turn.
					for (int i = 0; i < menu.chara_serihu2.Length; i++) {
						if (menu.chara_serihu2 [i] != string.Empty) {
							serihu_l++;
						}
					}
					int serihu_r = UnityEngine.Random.Range (0, serihu_l);
					serihu_i.transform.localScale = new Vector3 (-1.5f, 1.5f, 1.0f);
					if (serihu_l <= menu.serihu_select2) {
						menu.serihu_select2 = 0;
					}
					serihu_t.text = menu.chara_serihu2 [menu.serihu_select2];
					// Bubble size base: w, scaled up by w/h when the aspect ratio passes 0.7. For
					// example, w=1080 and h=1200 give 0.9, so srh_h=972.
					float srh_h=(w);
					if(w/h>0.7f){
						srh_h=(w)*(w/h);
					}
					// The bubble box is 552x316 units at a base of 1080 and scales with srh_h.
					// With srh_h=972 that gives ws=496.8, and the text is 90% of that wide.
					float ws = srh_h / 1080.0f * 276.0f * 2;
					float hs = srh_h / 1080.0f * 158.0f * 2;
					serihu_t.GetComponent<RectTransform> ().sizeDelta = new Vector2 (ws * 0.9f, hs);
					// Font size is 1/32 of srh_h, raised to 0.065*srh_h when start.la_chenge is 1
					// or more.
					serihu_t.GetComponent<Text> ().fontSize = (int)(srh_h * 0.03125f);
					if(start.la_chenge>=1){
						serihu_t.fontSize = (int)(srh_h * 0.065f);
					}
					serihu_t.transform.localPosition = new Vector3 (0.0f, (srh_h / 1080.0f * 158.0f / 2) * 0.2739f, 0.0f);
					// The cursor moves on after each use, so the next entry shows next time.
					menu.serihu_select2 += 1;
				} else {
					int serihu_l = 0;
					for (int i = 0; i < menu.chara_serihu1.Length; i++) {
						if (menu.chara_serihu1 [i] != string.Empty) {
							serihu_l++;
						}
					}
					int serihu_r = UnityEngine.Random.Range (0, serihu_l);
					serihu_i.transform.localScale = new Vector3 (-1.5f, 1.5f, 1.0f);
					if (serihu_l <= menu.serihu_select1) {
						menu.serihu_select1 = 0;
					}
					serihu_t.text = menu.chara_serihu1 [menu.serihu_select1];

					float srh_h=(w);
					if(w/h>0.7f){
						srh_h=(w)*(w/h);
					}
					// In this branch the size set here is replaced a few lines below, before any
					// frame is drawn.
					serihu_t.fontSize = (int)(srh_h * 0.065f);
					float ws = srh_h / 1080.0f * 276.0f * 2;
					float hs = srh_h / 1080.0f * 158.0f * 2;
					serihu_t.GetComponent<RectTransform> ().sizeDelta = new Vector2 (ws * 0.9f, hs);
					serihu_t.GetComponent<Text> ().fontSize = (int)(srh_h * 0.03125f);
					if(start.la_chenge>=1){
						serihu_t.fontSize = (int)(srh_h * 0.065f);
					}
					serihu_t.transform.localPosition = new Vector3 (0.0f, (srh_h / 1080.0f * 158.0f / 2) * 0.2739f, 0.0f);
					menu.serihu_select1 += 1;
				}
				// Clears the running flag while leaving the session at 11, and stores the slid-in
				// position in chara_pos. Sessions 12 and 24 measure their return moves from
				// chara_pos.
				player_chara_anime = false;
                chara_pos = player_chara.transform.localPosition;
            }
            chara_anime_movetime++;
            break;
		case 12:
			// Return hop: step 0 hides the bubble and pulls the character forward to z=-6 while it
			// jumps.
			if (chara_anime_movetime == 0) {
				serihu.SetActive (false);
				player_chara.transform.localPosition = new Vector3 (player_chara.transform.localPosition.x, player_chara.transform.localPosition.y, -6.0f);
			}
			// Steps 0-9 squash y by 0.2*pc_h, and steps 10-14 restore it in 5 larger steps.
			if (chara_anime_movetime < 10) {
				player_chara.transform.localScale -= new Vector3 (0.0f, pc_h * 0.2f / 10, 0.0f);
			} else if (chara_anime_movetime < 15 + 16) {
				if (chara_anime_movetime < 15) {
					player_chara.transform.localScale += new Vector3 (0.0f, pc_h * 0.2f / 5, 0.0f);
				} else {
					// From step 15, a scale above pc_w is shrunk by 1/15 of the half-size extra
					// per step, then clamped to (pc_w, pc_h) once x drops below pc_w. A character
					// already at base size is left alone.
					if (player_chara.transform.localScale.x > pc_w) {
						player_chara.transform.localScale -= new Vector3 ((pc_w * 1.5f - pc_w) / 15, (pc_h * 1.5f - pc_h) / 15, 0.0f);
						if (player_chara.transform.localScale.x < pc_w) {
							player_chara.transform.localScale = new Vector3 (pc_w, pc_h, 1.0f);
						}
					}
				}
				// Checks isPlaying so that a landing sound already playing is not stacked.
				if (chara_anime_movetime == 11 && menu.player_se && !pitch_down_02.isPlaying) {
					pitch_down_02.PlayOneShot (pitch_down_02.clip);
				}
				// Only moves while still right of home (-0.25w). x steps by (-0.25w -
				// chara_pos.x)/20, so 20 steps cover the distance from chara_pos.
				if (player_chara.transform.localPosition.x > -(w * 0.25f)) {
					float ws_j = ((0 - (w * 0.25f) - chara_pos.x) / (20));
					float hs_j = 0.0f;
					if (chara_anime_movetime < 20) {
						hs_j = pc_h * 0.8f / 10;
					} else {
						// This simplifies to -pc_h*0.08, the same size as the rise in steps 0-19,
						// so the hop falls back as far as it climbed.
						hs_j = (0 - (h * 0.3f) - (0 - (h * 0.3f) + pc_h * 0.8f)) / (10);
					}
					player_chara.transform.localPosition += new Vector3 (ws_j, hs_j, 0.0f);
					// Clamps at the floor (-0.3h) and at home x, snapping z back to -7 so that
					// overshoot from float steps never passes home.
					if (player_chara.transform.localPosition.y < 0 - (h * 0.3f)) {
						player_chara.transform.localPosition = new Vector3 (player_chara.transform.localPosition.x, 0 - (h * 0.3f), -7.0f);
					}
					if (player_chara.transform.localPosition.x < 0 - (w * 0.25f)) {
						player_chara.transform.localPosition = new Vector3 (0 - (w * 0.25f), 0 - (h * 0.3f), -7.0f);
					}
				}
			} else if (chara_anime_movetime < 36) {
				player_chara.transform.localScale -= new Vector3 (0.0f, pc_h * 0.2f / 5, 0.0f);
			} else if (chara_anime_movetime < 41) {
				player_chara.transform.localScale += new Vector3 (0.0f, pc_h * 0.2f / 5, 0.0f);
			}
			chara_anime_movetime++;
			// After 42 calls (counter 42), the position snaps to home at z=-7 and the session
			// ends, whatever the hop reached.
			if (chara_anime_movetime > 41) {
				chara_anime_sesshon = 0;
				chara_anime_movetime = 0;
				player_chara.transform.localPosition = new Vector3 (-(w * 0.25f), -(h * 0.3f), -7.0f);
				player_chara_anime = false;
			}
			break;
		case 15:
			// Step 0 plays the footstep sound, and steps 0-20 then move left by w/20 each, 21
			// moves in all. This session does not end itself.
			if (chara_anime_movetime == 0 && menu.player_se) {
				footstep01.PlayOneShot (footstep01.clip);
			}
			if (chara_anime_movetime < 21) {
				player_chara.transform.localPosition -= new Vector3 (w / 20, 0.0f, 0.0f);
			}
			chara_anime_movetime++;
			break;
		case 24:
			// Steps 0-20 subtract chara_pos.x/20 per step, pulling x toward 0 by chara_pos.x over
			// 20 of the 21 steps. A chara_pos.x of exactly 0 leaves it still.
			if (chara_anime_movetime < (20 + 1)) {
				if (chara_pos.x > 0) {
					player_chara.transform.localPosition -= new Vector3 (chara_pos.x / 20, 0, 0.0f);
				}
				if (chara_pos.x < 0) {
					player_chara.transform.localPosition -= new Vector3 (chara_pos.x / 20, 0, 0.0f);
				}
			}
			chara_anime_movetime++;
			// Ends after 22 calls, clearing the shadow counter and hiding back_black and thrash.
			if (chara_anime_movetime > (20 + 1)) {
				chara_anime_sesshon = 0;
				chara_anime_movetime = 0;
				c_shadow_anime_movetime = 0;
				back_black.SetActive (false);
				player_chara_anime = false;
				thrash.SetActive (false);
			}
			break;
		case 25:
			if (chara_anime_movetime == 0) {
				string jm = string.Empty;
				if (menu.player_chara_id >= 100) {
					jm = string.Empty + menu.player_chara_id;
				} else if (menu.player_chara_id >= 10) {
					jm = "0" + menu.player_chara_id;
				} else if (menu.player_chara_id > 0) {
					jm = "00" + menu.player_chara_id;
				}
				// Step 0 swaps the material texture to chara_texture2, hides the shadow and saves
				// the current position.
				player_chara.GetComponent<Renderer> ().material.mainTexture = chara_texture2;
				player_shadow.SetActive (false);
				chara_pos = player_chara.transform.localPosition;
			}
			// Steps 0-20 move left by 0.7*(w/1080*1000)/20 and up by half of that per step, a
			// diagonal exit to the upper left.
			if (chara_anime_movetime < (20 + 1)) {
				player_chara.transform.localPosition -= new Vector3 ((0.7f) * (w / 1080 * 1000) / 20, -((0.7f) * (w / 1080 * 1000 * 0.5f) / 20), 0.0f);
			}
			chara_anime_movetime++;
			if (chara_anime_movetime > (20 + 1)) {
				chara_anime_sesshon = 0;
				chara_anime_movetime = 0;
				c_shadow_anime_movetime = 0;
				back_black.SetActive (false);
				player_chara_anime = false;
			}
			break;
		case 20:
			// Slash attack setup: dims the background, anchors chara_pos at home with z=-1, puts
			// the thrash effect on the enemy, and resets both ae_set images to empty fill and full
			// alpha.
			if (chara_anime_movetime == 0) {
				back_black.SetActive (true);
				chara_pos = new Vector3 (-(w * 0.25f), -(h * 0.3f), -1.0f);
				thrash.SetActive(true);
				thrash.transform.localPosition=new Vector3(enemy_img.transform.localPosition.x,enemy_img.transform.localPosition.y,0.0f);
				ae_set [0].GetComponent<Image> ().fillAmount = 0;
				ae_set [0].GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				ae_set [0].SetActive (true);
				ae_set [1].GetComponent<Image> ().fillAmount = 0;
				ae_set [1].GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				ae_set [1].SetActive (true);
			}
			// Steps 0-9 wind up by backing off 0.075w in total.
			if (chara_anime_movetime < 10) {
				float ws_j = w * 0.075f;
				player_chara.transform.localPosition -= new Vector3 (ws_j / 10, 0, 0.0f);
			}
			// Steps 10-19 narrow x by 0.02*pc_h per step and jitter ±0.01w. The ten alternating
			// shifts cancel out, so x ends where the wind-up left it.
			if (chara_anime_movetime >= 10 && chara_anime_movetime < 20) {
				player_chara.transform.localScale -= new Vector3 (pc_h * 0.2f / 10, 0, 0.0f);
				if (chara_anime_movetime % 2 == 0) {
					player_chara.transform.localPosition -= new Vector3 (w*0.01f, 0, 0.0f);
				} else {
					player_chara.transform.localPosition += new Vector3 (w*0.01f, 0, 0.0f);
				}
			}
			// Steps 20-24 dash. Each step moves by ws_j/5, where ws_j is the gap from the wound-up
			// spot (chara_pos.x-0.075w) to enemy x - 0.3w, so the character lands 0.3w left of the
			// enemy. Three widening steps of pc_h*0.2/3 undo the 0.2*pc_h narrowing.
			if (chara_anime_movetime >= 20 && chara_anime_movetime < 25) {
				if (chara_anime_movetime < 23) {
					player_chara.transform.localScale += new Vector3 (pc_h * 0.2f / 3, 0, 0.0f);
				}
				// Because the enemy's x is read again on each step, an enemy that moves during the
				// dash shifts the landing spot.
				float ws_j = chara_pos.x-w*0.075f - (enemy_img.transform.localPosition.x - w * 0.4f * 0.75f);
				player_chara.transform.localPosition -= new Vector3 (ws_j / 5, 0, 0.0f);
			}
			// The sword sound plays on step 26, one step after the dash ends.
			if (chara_anime_movetime == 20 + 6 && menu.player_se) {
				sord_atk.PlayOneShot (sord_atk.clip);
			}
			// Swing: steps 25-34 turn -2° each (-20°), steps 35-44 turn +4° each (+40°), and steps
			// 45-49 turn -4° each (-20°), so the rotation nets to zero.
			if (chara_anime_movetime >= 25 && chara_anime_movetime < 35) {
				player_chara.transform.localScale -= new Vector3 (pc_h * 0.2f / 10, 0, 0.0f);
				player_chara.transform.Rotate (new Vector3 (0f, 0f, 1f), -2.0f);
			}
			if (chara_anime_movetime >= 35 && chara_anime_movetime < 45) {
				if (chara_anime_movetime < 40) {
					player_chara.transform.localScale += new Vector3 (pc_h * 0.2f / 5, 0, 0.0f);
				}
				player_chara.transform.Rotate (new Vector3 (0f, 0f, 1f), 4.0f);
			}
			if (chara_anime_movetime >= 45 && chara_anime_movetime < 50) {
				player_chara.transform.Rotate (new Vector3 (0f, 0f, 1f), -4.0f);
			}
			// ae_set[0] fills 0.1 per step over steps 26-35 to a full 1.0, then fades alpha 0.05
			// per step over 36-55 to 0. ae_set[1] does the same ten steps later.
			if (chara_anime_movetime > 20 + 5) {
				if (chara_anime_movetime < 20 + 6 + 10) {
					ae_set [0].GetComponent<Image> ().fillAmount += 0.1f;
				} else if (chara_anime_movetime < 20 + 6 + 10 + 20) {
					ae_set [0].GetComponent<Image> ().color -= new Color (0f, 0f, 0f, 0.05f);
				}
				if (chara_anime_movetime >= 20 + 6 + 10 && chara_anime_movetime < 20 + 6 + 10 + 10) {
					ae_set [1].GetComponent<Image> ().fillAmount += 0.1f;
				} else if (chara_anime_movetime < 20 + 6 + 10 + 10 + 20) {
					ae_set [1].GetComponent<Image> ().color -= new Color (0f, 0f, 0f, 0.05f);
				}
			}
			// Hit on step 35. If the enemy is idle, it starts action 20. If it is busy with action
			// 9, 20 is stored in enemy_back_a_num. Any other busy state gets no action here.
			if (chara_anime_movetime == 20 + 15) {
				get_gia_flag = true;
				if (!enemy_action) {
					enemy_a_num = 20;
					enemy_action = true;
				} else if (enemy_a_num == 9) {
					enemy_back_a_num = 20;
				}
			}
            // Steps 80-84 squash y by 0.2*pc_h before the hop back.
            if (chara_anime_movetime >= 20 + 60 && chara_anime_movetime < 20 + 60 + 5)
            {
                player_chara.transform.localScale -= new Vector3(0, pc_h * 0.2f / 5, 0.0f);
            }
			// Steps 85-104 hop home. x moves by ws_j/20 per step, where ws_j is chara_pos.x minus
			// the landing spot, so 20 steps reach chara_pos.x. y rises 0.02*pc_h per step for 10
			// steps and falls the same for 10.
			if (chara_anime_movetime >= 20 + 65 && chara_anime_movetime < 20 + 65 + 20) {
                if (chara_anime_movetime == 20 + 65 && menu.player_se)
                {
					chara_unselect03.PlayOneShot (chara_unselect03.clip);
				}
				if (chara_anime_movetime < 20 + 70) {
					player_chara.transform.localScale += new Vector3 (0, pc_h * 0.2f / 5, 0.0f);
				}
				float ws_j = chara_pos.x - (enemy_img.transform.localPosition.x - w * 0.4f * 0.75f);
				float ws_jj = ws_j;
				float hs_j = pc_h * 0.2f;
				float hs_jj = 0.0f;
				if (chara_anime_movetime < 20 + 65 + 10) {
					hs_jj = hs_j / 10;
				} else {
					hs_jj = -(hs_j / 10);
				}
				player_chara.transform.localPosition += new Vector3 (ws_jj/20, hs_jj, 0.0f);
			}
			// Steps 105-109 squash and 110-114 restore, giving a landing bounce.
			if (chara_anime_movetime >= 20 + 65 + 20 && chara_anime_movetime < 20 + 65 + 20 + 10) {
				if (chara_anime_movetime < 20 + 65 + 20 + 5) {
					player_chara.transform.localScale -= new Vector3 (0, pc_h * 0.2f / 5, 0.0f);
				} else {
					player_chara.transform.localScale += new Vector3 (0, pc_h * 0.2f / 5, 0.0f);
				}
			}
			chara_anime_movetime++;
			// The session ends after 117 calls.
			if (chara_anime_movetime > (20 + 96)) {
				chara_anime_sesshon = 0;
				chara_anime_movetime = 0;
				c_shadow_anime_movetime = 0;
				player_chara_anime = false;
				// Replays the slash when chara_back_anime_sesshon asks for session 20, and clears
				// that request so it repeats only once per request.
				if (chara_back_anime_sesshon == 20) {
					chara_anime_sesshon = 20;
					chara_back_anime_sesshon = 0;
					player_chara_anime = true;
				}
				back_black.SetActive (false);
				thrash.SetActive (false);
			}
			break;
		case 21:
			// Punch attack setup, like 20, with the stroke effect. The three ae_set images start
			// transparent: [0] upper right and [2] lower right at offsets of (509, ±472)*0.25
			// scaled by w/1080, and [1] at the centre.
			if (chara_anime_movetime == 0) {
				back_black.SetActive (true);
				chara_pos = new Vector3 (-(w * 0.25f), -(h * 0.3f), -1.0f);
				stroke.SetActive(true);
				stroke.transform.localPosition=new Vector3(enemy_img.transform.localPosition.x,enemy_img.transform.localPosition.y,0.0f);
				ae_set [0].GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
				ae_set [0].SetActive (true);
				ae_set [0].transform.localPosition=new Vector3(w/1080*509*0.25f,(w/1080*472)*0.25f,0);
				ae_set [1].GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
				ae_set [1].SetActive (true);
				ae_set [1].transform.localPosition=new Vector3(0,0,0);
				ae_set [2].GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
				ae_set [2].SetActive (true);
				ae_set [2].transform.localPosition=new Vector3(w/1080*509*0.25f,-(w/1080*472)*0.25f,0);
			}
			if (chara_anime_movetime < 10) {
				float ws_j = w * 0.075f;
				player_chara.transform.localPosition -= new Vector3 (ws_j / 10, 0, 0.0f);
			}
			if (chara_anime_movetime >= 10 && chara_anime_movetime < 20) {
				player_chara.transform.localScale -= new Vector3 (pc_h * 0.2f / 10, 0, 0.0f);
				if (chara_anime_movetime % 2 == 0) {
					player_chara.transform.localPosition -= new Vector3 (w*0.01f, 0, 0.0f);
				} else {
					player_chara.transform.localPosition += new Vector3 (w*0.01f, 0, 0.0f);
				}
			}
			if (chara_anime_movetime >= 20 && chara_anime_movetime < 25) {
				if (chara_anime_movetime < 23) {
					player_chara.transform.localScale += new Vector3 (pc_h * 0.2f / 3, 0, 0.0f);
				}
				float ws_j = chara_pos.x-w*0.075f - (enemy_img.transform.localPosition.x - w * 0.4f * 0.75f);
				player_chara.transform.localPosition -= new Vector3 (ws_j / 5, 0, 0.0f);
			}
			// Three jabs at steps 25, 35 and 45. Each narrows x for 5 steps, then widens it while
			// stepping forward pc_w*0.02 per step, so the character creeps 0.3*pc_w in all.
			if (chara_anime_movetime >= 25 && chara_anime_movetime < 25 + 10) {
				if (chara_anime_movetime < 30) {
					player_chara.transform.localScale -= new Vector3 (pc_h * 0.2f / 5, 0, 0.0f);
				} else {
					player_chara.transform.localScale += new Vector3 (pc_h * 0.2f / 5, 0, 0.0f);
					player_chara.transform.localPosition += new Vector3(pc_w * 0.1f/ 5, 0, 0.0f);
				}
			}
			if (chara_anime_movetime >= 35 && chara_anime_movetime < 35 + 10) {
				if (chara_anime_movetime < 40) {
					player_chara.transform.localScale -= new Vector3 (pc_h * 0.2f / 5, 0, 0.0f);
				} else {
					player_chara.transform.localScale += new Vector3 (pc_h * 0.2f / 5, 0, 0.0f);
					player_chara.transform.localPosition += new Vector3(pc_w * 0.1f/ 5, 0, 0.0f);
				}
			}
			if (chara_anime_movetime >= 45 && chara_anime_movetime < 45 + 10) {
				if (chara_anime_movetime < 50) {
					player_chara.transform.localScale -= new Vector3 (pc_h * 0.2f / 5, 0, 0.0f);
				} else {
					player_chara.transform.localScale += new Vector3 (pc_h * 0.2f / 5, 0, 0.0f);
					player_chara.transform.localPosition += new Vector3(pc_w * 0.1f/ 5, 0, 0.0f);
				}
			}
			// The images flash in turn, each with alpha +0.2 per step over about 5-6 steps and
			// then -0.05 per step over 20: [0] at steps 31-35/41-60, [1] at 40-45/51-70, [2] at
			// 50-55/61-80.
			if (chara_anime_movetime > 20 + 10) {
				if (chara_anime_movetime < 30 + 6) {
					ae_set [0].GetComponent<Image> ().color += new Color (0f, 0f, 0f, 0.2f);
				} else if (chara_anime_movetime >= 30 + 11 && chara_anime_movetime < 30 + 11 + 20) {
					ae_set [0].GetComponent<Image> ().color -= new Color (0f, 0f, 0f, 0.05f);
				}
				if (chara_anime_movetime >= 40 && chara_anime_movetime < 40 + 6) {
					ae_set [1].GetComponent<Image> ().color += new Color (0f, 0f, 0f, 0.2f);
				} else if (chara_anime_movetime >= 40 + 11 && chara_anime_movetime < 40 + 11 + 20) {
					ae_set [1].GetComponent<Image> ().color -= new Color (0f, 0f, 0f, 0.05f);
				}
				if (chara_anime_movetime >= 50 && chara_anime_movetime < 50 + 6) {
					ae_set [2].GetComponent<Image> ().color += new Color (0f, 0f, 0f, 0.2f);
				} else if (chara_anime_movetime >= 50 + 11 && chara_anime_movetime < 50 + 11 + 20) {
					ae_set [2].GetComponent<Image> ().color -= new Color (0f, 0f, 0f, 0.05f);
				}
			}
			if (chara_anime_movetime == 20 + 6 && menu.player_se) {
				blow_atk.PlayOneShot (blow_atk.clip);
			}
			// Hit on step 30. The enemy position is saved into enemy_pos so the return path is
			// fixed even if the enemy moves. An idle enemy starts action 27 with its timer and
			// session reset, and action 9 queues 27 instead.
			if (chara_anime_movetime == 20 + 10) {
				enemy_pos = enemy_img.transform.localPosition;
				get_gia_flag = true;
				if (!enemy_action) {
					enemy_a_num = 27;
					enemy_time = 0;
					enemy_session = 0;
					enemy_action = true;
				} else if (enemy_a_num == 9) {
					enemy_back_a_num = 27;
				}
			}
			if (chara_anime_movetime >= 20 + 60 && chara_anime_movetime < 20 + 60 + 5)
			{
				player_chara.transform.localScale -= new Vector3(0, pc_h * 0.2f / 5, 0.0f);
			}
			if (chara_anime_movetime >= 20 + 65 && chara_anime_movetime < 20 + 65 + 20) {
				if (chara_anime_movetime < 20 + 65 + 5) {
					player_chara.transform.localScale += new Vector3 (0, pc_h * 0.2f / 5, 0.0f);
				}
				// The return gap adds the 0.3*pc_w gained in the jabs, so 20 steps of ws_j/20 land
				// exactly on chara_pos.x.
				float ws_j = chara_pos.x - (enemy_pos.x-w*0.4f*0.75f+pc_w*0.3f);
				float ws_jj = ws_j;
				float hs_j = pc_h * 0.2f;
				float hs_jj = 0.0f;
				if (chara_anime_movetime < 20 + 65 + 10) {
					hs_jj = hs_j / 10;
				} else {
					hs_jj = -(hs_j / 10);
				}
				player_chara.transform.localPosition += new Vector3 (ws_jj/20, hs_jj, 0.0f);
			}
			if (chara_anime_movetime >= 20 + 65 + 20 && chara_anime_movetime < 20 + 65 + 20 + 10) {
				if (chara_anime_movetime < 20 + 65 + 20 + 5) {
					player_chara.transform.localScale -= new Vector3 (0, pc_h * 0.2f / 5, 0.0f);
				} else {
					player_chara.transform.localScale += new Vector3 (0, pc_h * 0.2f / 5, 0.0f);
				}
			}
			chara_anime_movetime++;
			// The session ends after 117 calls, replays if 21 is requested, and hides stroke.
			if (chara_anime_movetime > (20 + 96)) {
				chara_anime_sesshon = 0;
				chara_anime_movetime = 0;
				c_shadow_anime_movetime = 0;
				player_chara_anime = false;
				if (chara_back_anime_sesshon == 21) {
					chara_anime_sesshon = 21;
					chara_back_anime_sesshon = 0;
					player_chara_anime = true;
				}
				back_black.SetActive (false);
				stroke.SetActive(false);
			}
			break;
		case 22:
			// Magic setup: saves the character and shadow positions, and places ae_set[0]
			// transparent at z=-2, to the right of the character by 0.7*(w/1080*1000)/4.
			if (chara_anime_movetime == 0) {
				back_black.SetActive (true);
				magic.SetActive(true);
				chara_pos = player_chara.transform.localPosition;
				c_shadow_pos = player_shadow.transform.localPosition;
				ae_set [0].GetComponent<Image> ().color=new Color(1.0f,1.0f,1.0f,0.0f);
				ae_set [0].SetActive (true);
				float ws_j=player_chara.transform.localPosition.x+(0.7f) * (w / 1080 * 1000)*0.25f;
				ae_set [0].transform.localPosition = new Vector3 (ws_j, player_chara.transform.localPosition.y,-2.0f);
			}
			// Steps 0-20 raise alpha by 0.05 each.
			if (chara_anime_movetime < 20 + 1) {
				ae_set [0].GetComponent<Image> ().color += new Color (0f, 0f, 0f, 0.05f);
			}
			// Step 22 bursts the star effect 0.2w right of the faded-in image, on the same step as
			// the magic sound below.
			if (chara_anime_movetime == 20 + 2) {
				float ws_j=ae_set[0].transform.localPosition.x;
				float hs_j=ae_set[0].transform.localPosition.y;
				starEffect.transform.localPosition=new Vector3(ws_j+w*0.4f/2,hs_j,0.0f);
				starEffect.gameObject.SetActive(true);
				starEffect.Play();
			}
			// Step 28 deals the hit unless player_finish is set. Action 9 gets 26 queued, and any
			// other state is replaced by 26.
			if (chara_anime_movetime == 20 + 8) {
				if (!player_finish) {
					get_gia_flag = true;
					if (enemy_a_num == 9) {
						enemy_back_a_num = 26;
					} else {
						enemy_a_num = 26;
					}
					enemy_action = true;
				}
			}
			if (chara_anime_movetime == 20 + 2 && menu.player_se) {
				magic_atk.PlayOneShot (magic_atk.clip);
			}
			// Steps 71-80 add 0.1 alpha per step to ae_set[0].
			if (chara_anime_movetime >= 20 + 51 && chara_anime_movetime < 20 + 51 + 10)
            {
                ae_set[0].GetComponent<Image>().color+=new Color(0f,0f,0f,0.1f);
            }
			chara_anime_movetime++;
			// Ends after 82 calls.
			if (chara_anime_movetime > (20 + 61)) {
				// A finishing cast with last_count_flag off clears player_finish but leaves
				// player_chara_anime true. Every other path clears it.
				if (!last_count_flag && player_finish) {
					chara_pos = player_chara.transform.localPosition;
					chara_anime_sesshon = 0;
					chara_anime_movetime = 0;
					c_shadow_anime_movetime = 0;
					back_black.SetActive (false);
					magic.SetActive(false);
					player_finish = false;
				} else {
					chara_anime_sesshon = 0;
					chara_anime_movetime = 0;
					c_shadow_anime_movetime = 0;
					back_black.SetActive (false);
					player_chara_anime = false;
					magic.SetActive(false);
				}
				// A pending request for 22 restarts the spell and sets the running flag again.
				if (chara_back_anime_sesshon == 22) {
					chara_anime_sesshon = 22;
					chara_back_anime_sesshon = 0;
					player_chara_anime = true;
				}
			}
			break;
		case 1:
			// Shadow lunge: step 0 shows the shadow and dims the background, and saves both start
			// points.
			if (chara_anime_movetime == 0) {
				player_shadow.SetActive (true);
				back_black.SetActive (true);
				chara_pos = player_chara.transform.localPosition;
				c_shadow_pos = player_shadow.transform.localPosition;
			}
			// Steps 50-59 lunge to 0.3w left of the enemy, ws_j/10 per step. Subtracting a
			// negative hs_j lifts y for 5 steps, and the sign flip at step 55 drops it by the same
			// amount, forming an arc.
			if (chara_anime_movetime >= 20 + 30 && chara_anime_movetime < 20 + 30 + 10) {
				float ws_j = chara_pos.x 
					- enemy_img.transform.localPosition.x 
					+ (w * 0.4f * 0.75f);
				float hs_j = 0.0f;
				// The arc height scales with the current x scale: 0.3*scale.x in total.
				hs_j = player_chara.transform.localScale.x * 0.3f / -5;
				if (chara_anime_movetime >= 20 + 35) {
					hs_j = player_chara.transform.localScale.x * 0.3f / 5;
				}
				player_chara.transform.localPosition -= new Vector3 (ws_j / 10, hs_j, 0.0f);
			}
			// Step 60 starts enemy action 25, but only when the enemy is idle.
			if (chara_anime_movetime == 20 + 40) {
				if (!enemy_action) {
					if (enemy_a_num == 9) {
						enemy_back_a_num = 25;
					} else {
						enemy_a_num = 25;
					}
					enemy_action = true;
				}
			}
			// Steps 80-99 walk the character back by the same gap in 20 steps.
			if (chara_anime_movetime >= 20 + 60 && chara_anime_movetime < 20 + 60 + 20) {
				float ws_j = chara_pos.x
					- enemy_img.transform.localPosition.x 
					+ (w * 0.4f * 0.75f);
				player_chara.transform.localPosition += new Vector3 (ws_j / 20, 0.0f, 0.0f);
			}
			// The shadow runs on its own counter, which starts once the main counter passes 52, so
			// it trails the character by three steps.
			if (chara_anime_movetime > 20 + 32) {
				// Shadow counter 0-9 repeats the character's arc lunge from c_shadow_pos, and
				// 41-60 walks it back.
				if (c_shadow_anime_movetime < 10) {
					float ws_j = c_shadow_pos.x 
						- enemy_img.transform.localPosition.x 
						+ (w * 0.4f * 0.75f);
					float hs_j = 0.0f;
					hs_j = player_shadow.transform.localScale.x * 0.3f / -5;
					if (c_shadow_anime_movetime >= 5) {
						hs_j = player_shadow.transform.localScale.x * 0.3f / 5;
					}
					player_shadow.transform.localPosition -= new Vector3 (ws_j / 10, hs_j, 0.0f);
				}
				if (c_shadow_anime_movetime > 40 && c_shadow_anime_movetime < 40 + 20 + 1) {
					float ws_j = c_shadow_pos.x 
						- enemy_img.transform.localPosition.x 
						+ (w * 0.4f * 0.75f);
					player_shadow.transform.localPosition += new Vector3 (ws_j / 20, 0.0f, 0.0f);
				}
				c_shadow_anime_movetime++;
			}
			chara_anime_movetime++;
			// The end is timed by the shadow: it comes when the shadow counter passes 71, about 72
			// steps after the shadow starts, at main step 124.
			if (c_shadow_anime_movetime > (20 + 51)) {
				chara_anime_sesshon = 0;
				chara_anime_movetime = 0;
				c_shadow_anime_movetime = 0;
				back_black.SetActive (false);
				player_chara_anime = false;
			}
			break;
		case 2:
			if (chara_anime_movetime == 0) {
				player_shadow.SetActive (true);
				back_black.SetActive (true);
				chara_pos = player_chara.transform.localPosition;
				c_shadow_pos = player_shadow.transform.localPosition;
			}
			// Like session 1 without the arc: steps 30-39 dash straight to 0.3w left of the enemy.
			if (chara_anime_movetime >= 20 + 10 && chara_anime_movetime < 20 + 10 + 10) {
				float ws_j = chara_pos.x  
					- enemy_img.transform.localPosition.x 
					+ (w * 0.4f * 0.75f);
				float hs_j = 0.0f;
				player_chara.transform.localPosition -= new Vector3 (ws_j / 10, hs_j, 0.0f);
			}
			// Step 40 starts enemy action 25 if the enemy is idle.
			if (chara_anime_movetime == 20 + 10 + 10) {
				if (!enemy_action) {
					if (enemy_a_num == 9) {
						enemy_back_a_num = 25;
					} else {
						enemy_a_num = 25;
					}
					enemy_action = true;
				}
			}
			// Steps 61-80 walk back over 20 steps.
			if (chara_anime_movetime > 20 + 10 + 10 + 20 && chara_anime_movetime < 20 + 10 + 10 + 20 + 20 + 1) {
				float ws_j = chara_pos.x
					- enemy_img.transform.localPosition.x 
					+ (w * 0.4f * 0.75f);
				player_chara.transform.localPosition += new Vector3 (ws_j / 20, 0.0f, 0.0f);
			}
			// The shadow starts after main step 32, dashes on shadow steps 0-9 and returns on
			// 41-60.
			if (chara_anime_movetime > 20 + 12) {
				if (c_shadow_anime_movetime < 10) {
					float ws_j = c_shadow_pos.x 
						- enemy_img.transform.localPosition.x 
						+ (w * 0.4f * 0.75f);
					float hs_j = 0.0f;
					player_shadow.transform.localPosition -= new Vector3 (ws_j / 10, hs_j, 0.0f);
				}
				if (c_shadow_anime_movetime > 40 && c_shadow_anime_movetime < 40 + 20 + 1) {
					float ws_j = c_shadow_pos.x 
						- enemy_img.transform.localPosition.x 
						+ (w * 0.4f * 0.75f);
					player_shadow.transform.localPosition += new Vector3 (ws_j / 20, 0.0f, 0.0f);
				}
				c_shadow_anime_movetime++;
			}
			chara_anime_movetime++;
			// Ends when the shadow counter passes 71.
			if (c_shadow_anime_movetime > (20 + 51)) {
				chara_anime_sesshon = 0;
				chara_anime_movetime = 0;
				c_shadow_anime_movetime = 0;
				back_black.SetActive (false);
				player_chara_anime = false;
			}
			break;
		case 4:
			if (chara_anime_movetime == 0) {
				player_shadow.SetActive (true);
				back_black.SetActive (true);
				chara_pos = player_chara.transform.localPosition;
				c_shadow_pos = player_shadow.transform.localPosition;
			}
			// While color_bom_acthion is set, nothing runs and the counter does not advance, so
			// the session waits in place.
			if (!color_bom_acthion) {
				// Step 1 places the star effect just below-left of the character and 0.2w to its
				// right.
				if (chara_anime_movetime == 0 * 20 + 1) {
					float ws_j = player_chara.transform.localPosition.x - w * 0.3f * 0.05f;
					float hs_j = player_chara.transform.localPosition.y - w * 0.3f * 0.05f;
					starEffect.transform.localPosition = new Vector3 (ws_j + w * 0.4f / 2, hs_j, 0.0f);
					starEffect.gameObject.SetActive (true);
					starEffect.Play ();
				}
				// Step 6 sets enemy action 26 and queues it when the enemy is at action 9.
				if (chara_anime_movetime == 0 * 20 + 6) {
					if (enemy_a_num == 9) {
						enemy_back_a_num = 26;
					} else {
						enemy_a_num = 26;
					}
					enemy_action = true;
				}
				chara_anime_movetime++;
				// Ends after 72 counted steps.
				if (chara_anime_movetime > 0 * 20 + 30 * 2 + 11) {
					chara_anime_sesshon = 0;
					chara_anime_movetime = 0;
					c_shadow_anime_movetime = 0;
					back_black.SetActive (false);
					player_chara_anime = false;
				}
			}
			break;
		}
    }
}
