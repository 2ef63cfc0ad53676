/*
 * Per-call effect animations for the puzzle board, each driven by counters kept in shared arrays
 * and fields, so every call advances an effect by one step. Each routine clears its own flag once
 * nothing is left to animate: combo_onflag, powrE_flag, shake_flag, color_bom_flag with
 * color_bom_acthion, painting_flag, or shot_flag. The routines hand work to one another through
 * painting_panel. set_color_effect and set_shot_effect mark cells 1 and raise painting_flag, and
 * painting_setup then grows the paint on those cells and counts them toward clear targets.
 * set_color_effect also breaks cells through obstacle_damege_panel, new_panel_del and
 * unique_disposal. shake_screen offsets six board layers for eight calls and then snaps them back
 * to a computed rest position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

//一つの処理に複数２重の処理をしないように、消した物に対するアクションはしてはいけない。

//描画物を元にして判定しているため、プレーヤーの対象配置が崩れないように気を付けること。

public partial class puzzle_main : MonoBehaviour {

    /// <summary>
    /// Animates combo popups in slots 1 to MAIN_PANEL-1; slot 0 is never read. A slot is running
    /// while its counter is above zero, so whatever starts a popup must set the counter to at least
    /// 1.
    /// </summary>
    void combo_onset(){
        bool onset_flag = false;
        for(int i = 1; i<MAIN_PANEL;i++){
            if(combo_ontime[i] > 0){
                if (combo_ontime[i] < 21){
                    // Counters 1 to 20 grow the scale by 0.075 per call, which adds 1.5 in total.
                    // Counters 21 to 30 shrink it by 0.05 per call, which takes off 0.5. Scale is
                    // changed relative to its current value, so the end size depends on the size
                    // at the start.
                    combo_setdata[i].transform.localScale += new Vector3(0.075f,0.075f,0);
                } else if (combo_ontime[i] < 31) {
                    combo_setdata[i].transform.localScale -= new Vector3(0.05f,0.05f,0);
                }
                // Any running slot keeps combo_onflag alive for this call, even during the frames
                // where scale no longer changes.
                onset_flag = true;
                combo_ontime[i]++;
                // The popup stays visible until the counter passes 62 (counters 31 to 62 hold
                // still). It is then hidden and its slot is freed by setting the counter to 0.
                if(combo_ontime[i] > 62) {
                    combo_setdata[i].SetActive(false);
                    combo_ontime[i] = 0;
                }
            }
        }
        // combo_onflag is cleared only on a call where no slot was running.
        if(onset_flag == false){
            combo_onflag = false;
        }
    }

    /// <summary>
    /// Advances the power effects in slots 1 to powrE_count-1 that are in state 2. Each slot counts
    /// calls in powrE_times. At count 30 it adds one unit to the skill gauge, and at count 50 it
    /// leaves state 2.
    /// </summary>
    void set_powr_effect(){
		bool setup = false;
        for(int i =1; i< powrE_count; i++){
            if(powrE_setup[i] == 2){
                if (powrE_times[i] < 30){
					float posX = (skill_gage.transform.localPosition.x - w * 0.30f * 0.05f) - setting.transform.localPosition.x;
					float posY = (skill_gage.transform.localPosition.y - w * 0.30f * 0.05f) - setting.transform.localPosition.y;
				}
                // The gauge is credited only in normal stages; with event_stages or rankup_stages
                // nonzero, the effect still plays but adds nothing.
                if (powrE_times[i] == 30){
					if(event_stages == 0 && rankup_stages == 0){
                    chara_requirement++;
                    string message = database_E_text;
                    if(chara_requirement <= database_charaRN){
                        // The expression reduces to chara_requirement / database_charaRN * 0.49,
                        // so the gauge runs from 0 to 0.49. Example: 3 of 10 gives 0.147. Each
                        // credit also adds 0.49 / database_charaRN to skill_up_num and 5 to
                        // skill_up_time.
                        skill_gage_num = (((float)chara_requirement) * 0.49f)/((float)(database_charaRN)*0.49f) * 0.49f;
						skill_up_num += (0.49f)/((float)(database_charaRN)*0.49f) * 0.49f;
						skill_up_time += 5;
                        message += "\n" + "あと" + (database_charaRN - chara_requirement) + "個で使用可能";
                    }
                    // When the count reaches database_charaRN exactly, both this block and the one
                    // above run in the same call.
                    if(chara_requirement >= database_charaRN){
						// skill_max_action latches at 1, so the full-meter sound and sma_flag fire
						// once, not on every later credit.
						if(skill_max_action == 0) {
							if(menu.player_se){
								skill_meter_full01.PlayOneShot(skill_meter_full01.clip);
							}
							skill_max_action = 1;
							sma_flag = true;
						}
						// Clamping keeps the gauge at 0.49 even if more power effects arrive after
						// the meter is full.
						chara_requirement = database_charaRN;
                        skill_gage_num = (((float)chara_requirement) * 0.49f)/((float)(database_charaRN)*0.49f) * 0.49f;
						// These child objects are looked up by name under skill_gage. If a name is
						// missing, Find returns null and reading .gameObject throws.
						GameObject metaS = skill_gage.transform.Find("meta").gameObject;
						GameObject metaLS = skill_gage.transform.Find("meta_lite").gameObject;
						metaLS.SetActive(true);
						GameObject iCPS = skill_gage.transform.Find("skill_icon_back").gameObject;
						iCPS.SetActive(true);
						GameObject MAX = skill_gage.transform.Find("skill_max").gameObject;
						MAX.SetActive(true);
                        message += "\n" + "使用可能";
                    }}
                }
                // Leaving state 2 at count 50 stops this slot from being processed on the next
                // call. Its counter stays at 51 until the reset below.
                if(powrE_times[i] == 50){
                    powrE_setup[i] = 0;
                }
                powrE_times[i]++;
                setup = true;
            }
        }
        // The reset happens only when no slot was in state 2 during this call. All counters are
        // then zeroed, and numbering restarts at slot 1.
        if(!setup){
            for(int i = 1; i<powrE_count;i++){
                powrE_times[i] = 0;
            }
            powrE_count = 1;
            powrE_flag = false;
        }
    }

    void item_shoot_check(){
    }

	/// <summary>
	/// Shakes the board over eight calls, acting only when shake_time is 0, 2, 4 or 6. The moves
	/// are right, left, diagonal up-right, then down. Normal amplitudes are 0.01w, 0.02w, 0.01w and
	/// 0.02w; with shake_up they are 0.03w, 0.04w, 0.03w and 0.04w. The moves do not sum to zero,
	/// so the layers are snapped back to a fixed rest position at the end.
	/// </summary>
	void shake_screen(){
		// poss is the width left over after nine cells of width bpW. The rest x position is -(w/2
		// - 1.5*bpW - poss/2). Example: with w=900 and bpW=90, poss is 90 and x is -270. The rest
		// y position is -0.07h.
		float poss = w - bpW * 9;
		if(shake_time == 0){
			float m = w * 0.01f;
			if(shake_up){
				m = w * 0.03f;
			}
			// The shake offsets all have z = 0, so the layers keep their depth order while they
			// move.
			back_settings.transform.localPosition += new Vector3(m, 0, 0);
			back_waku.transform.localPosition += new Vector3(m, 0, 0);
			back_panel.transform.localPosition += new Vector3(m, 0, 0);
			Panel_setting.transform.localPosition += new Vector3(m, 0, 0);
			del_Panel_setting.transform.localPosition += new Vector3(m, 0, 0);
			del_target_panel.transform.localPosition += new Vector3(m, 0, 0);
		}
		if(shake_time == 2){
			float m = w * 0.02f;
			if(shake_up){
				m = w * 0.04f;
			}
			back_settings.transform.localPosition -= new Vector3(m, 0, 0);
			back_waku.transform.localPosition -= new Vector3(m, 0, 0);
			back_panel.transform.localPosition -= new Vector3(m, 0, 0);
			Panel_setting.transform.localPosition -= new Vector3(m, 0, 0);
			del_Panel_setting.transform.localPosition -= new Vector3(m, 0, 0);
			del_target_panel.transform.localPosition -= new Vector3(m, 0, 0);
		}
		if(shake_time == 4){
			float m = w * 0.01f;
			if(shake_up){
				m = w * 0.03f;
			}
			back_settings.transform.localPosition += new Vector3(m, m, 0);
			back_waku.transform.localPosition += new Vector3(m, m, 0);
			back_panel.transform.localPosition += new Vector3(m, m, 0);
			Panel_setting.transform.localPosition += new Vector3(m, m, 0);
			del_Panel_setting.transform.localPosition += new Vector3(m, m, 0);
			del_target_panel.transform.localPosition += new Vector3(m, m, 0);
		}
		if(shake_time == 6){
			float m = w * 0.02f;
			if(shake_up){
				m = w * 0.04f;
			}
			back_settings.transform.localPosition -= new Vector3(0, m, 0);
			back_waku.transform.localPosition -= new Vector3(0, m, 0);
			back_panel.transform.localPosition -= new Vector3(0, m, 0);
			Panel_setting.transform.localPosition -= new Vector3(0, m, 0);
			del_Panel_setting.transform.localPosition -= new Vector3(0, m, 0);
			del_target_panel.transform.localPosition -= new Vector3(0, m, 0);
		}
		shake_time++;
		// The sequence ends on the eighth call. Assigning absolute positions here removes any
		// drift, including the odd-sized shake_up offsets.
		if(shake_time == 8){
			shake_flag = false;
			shake_time = 0;
			back_settings.transform.localPosition = new Vector3(-(w/2 - bpW - bpW/2 - poss/2),-(h*0.07f), 0);
			back_waku.transform.localPosition = new Vector3(-(w/2 - bpW - bpW/2 - poss/2),-(h*0.07f), 0);
			// Each layer has its own z depth: back_panel 0.1, Panel_setting -5, and both del
			// layers -5.2. Changing these changes which layer draws in front.
			back_panel.transform.localPosition = new Vector3(-(w/2 - bpW - bpW/2 - poss/2),-(h*0.07f), 0.1f);
        	Panel_setting.transform.localPosition = new Vector3(-(w/2 - bpW - bpW/2 - poss/2),-(h*0.07f),-5);
			del_Panel_setting.transform.localPosition = new Vector3(-(w/2 - bpW - bpW/2 - poss/2),-(h*0.07f),-5.20f);
       		del_target_panel.transform.localPosition = new Vector3(-(w/2 - bpW - bpW/2 - poss/2),-(h*0.07f),-5.20f);
		}
	}

    /// <summary>
    /// Runs the color-bomb sweep. Every cell with colorE_data &gt; 0 waits that many calls, counted
    /// in unique_time. A trail then appears at the bomb's target cell and flies to the cell over 20
    /// calls, and on the twentieth call the cell breaks. Example: with delay 5, the trail appears
    /// at count 5, is halfway at count 15 ((15-5)/20 = 0.5), and the cell breaks at count 25.
    /// </summary>
    void set_color_effect(){
        //色を貯めながら消す
        //1マスずつ消すように
        bool action_end = true;
        // When color_bom_oll_flag is set, no cell is visited, action_end stays true, and the sweep
        // is torn down on this call.
        if(color_bom_oll_flag == false){
        for (int x = MAIN_MOVE_MIN_X; x < MAX_X; x++){
            for (int y = MAIN_MOVE_MIN_Y; y < MAX_Y; y++){
                if(colorE_data[x, y] > 0){
                    if(panelToDrawable[x,y] > 0){
                        // These write the shared targetX and targetY fields, not locals. After the
                        // loop they hold the target of the last cell visited.
                        targetX = colorE_setX[x,y];
                        targetY = colorE_setY[x,y];
                        // A cell still waiting for its delay keeps the sweep alive, even when it
                        // is paused by the check below.
                        if(unique_time[x,y] < colorE_data[x,y]){
                            action_end = false;
                        }
                        // A nonzero del_time_setlag for the target's entry pauses this cell. The
                        // continue also skips the unique_time increment, so its timeline freezes.
                        if(del_time_setlag[del_time_number[targetX, targetY]] > 0){
                            continue;
                        }
                        if (unique_time[x,y] == colorE_data[x,y]){
                            // There is one trail per board cell, indexed through bpanel_count. It
                            // is placed at the target cell and widened to 1 so it becomes visible.
                            hitE_set[bpanel_count[x, y]].transform.localPosition = new Vector3(setPanelPos[targetX], setPanelPos[targetY], 0);
                            hitE_set[bpanel_count[x, y]].GetComponent<TrailRenderer>().endWidth = 1.0f;
                            hitE_set[bpanel_count[x, y]].GetComponent<TrailRenderer>().startWidth = 1.0f;
                            hitE_set[bpanel_count[x, y]].gameObject.SetActive(true);
                            action_end = false;
                        }else if (unique_time[x,y] > colorE_data[x,y]){
                            if(unique_time[x, y] == colorE_data[x, y] + 1){
                                // From the first flight call onward, the trail keeps 0.75 seconds
                                // of history behind the moving head.
                                hitE_set[bpanel_count[x, y]].GetComponent<TrailRenderer>().time = 0.75f;
                            }
                            // The head moves linearly from the target toward cell (x,y) for
                            // offsets 1 to 19. It reaches the cell exactly at offset 20.
                            if((unique_time[x,y] - colorE_data[x,y]) < 20){
                                float distance = setPanelPos[x];
                                float distance2 = setPanelPos[y];
                                float distance3 = setPanelPos[targetX];
                                float distance4 = setPanelPos[targetY];
                                float time = ((float)(unique_time[x,y] - colorE_data[x,y]) / 20);
                                
                                float posX = (distance - distance3) * time;
                                float posY = (distance2 - distance4) * time;
                                hitE_set[bpanel_count[x, y]].transform.localPosition = new Vector3(distance3 + posX, distance4 + posY, 0);
                                action_end = false;
                            }
                            // The break happens on exactly one call per cell, because unique_time
                            // keeps rising afterward and never matches again.
                            if((unique_time[x,y] - colorE_data[x,y]) == 20){
                                unique_add_panel[panelToDrawable[x,y]] = 0;
								score_count += 20;
                                //設置パネルが壊れた時行きすぎないように
								if(obstacle_panel[x, y] == 0) {
									if(x - 1 >= MAIN_MOVE_MIN_X){
										obstacle_damege_panel(x - 1, y, 2, obstacle_damage);
									}
									if(y - 1 >= MAIN_MOVE_MIN_Y){
										obstacle_damege_panel(x, y - 1, 2, obstacle_damage);
									}
									if(x + 1 <= MAIN_MOVE_MAX_X){
										obstacle_damege_panel(x + 1, y, 2, obstacle_damage);
									}
									if(y + 1 <= MAIN_MOVE_MAX_Y){
										obstacle_damege_panel(x, y + 1, 2, obstacle_damage);
									}
								}
                                // Checking isPlaying keeps many cells breaking on the same call
                                // from stacking the same sound.
                                if(menu.player_se && !panel_single_break01.isPlaying){
                                    panel_single_break01.PlayOneShot(panel_single_break01.clip);
                                }
                                // The break particle uses the drawable index, not bpanel_count,
                                // and is placed where that panel is drawn.
                                uniE_set[panelToDrawable[x,y]].transform.localPosition = _instance[panelToDrawable[x,y]].transform.localPosition;
                                uniE_set[panelToDrawable[x,y]].gameObject.SetActive(true);
                                uniE_set[panelToDrawable[x,y]].Play();
                                del_movees_spFlag[panelToDrawable[x,y]] = true;
                                //生表示パネルのデータ処理
								//障害物の場合はしない
								if(obstacle_panel[x, y] == 0) {
									new_panel_del(x,y);
									panelToColor[x,y] = 0;
								}
								// Paint spreads from a painted target (2) to this cell by marking
								// it pending (1). Raising painting_flag lets painting_setup
								// animate it.
								if(painting_panel[targetX,targetY] == 2 && painting_panel[x,y] != 2){
									painting_panel[x,y] = 1;
									painting_flag = true;
								}
                                if(unique_panel[unique_data[x,y]] > 0){
                                    unique_disposal(x,y,0);
                                }
								// An obstacle cell is hit with mode 1, in place of the neighbour
								// damage above.
								if(obstacle_panel[x, y] > 0) {
									obstacle_damege_panel(x, y, 1, obstacle_damage);
								}
                            }
                        }
                        unique_time[x,y]++;
                    }
                }
            }
        }}
        // Teardown clears every cell in range, not only the cells that took part. It resets their
        // timers and data and hides each cell's trail and light effect. Trail widths and time are
        // zeroed so a reused trail shows no leftover streak.
        if(action_end){
            rainbow_loop01.loop = false;
            for (int x = MAIN_MOVE_MIN_X; x < MAX_X; x++){
                for (int y = MAIN_MOVE_MIN_Y; y < MAX_Y; y++){
                    colorE_setX[x, y] = 0;
                    colorE_setY[x, y] = 0;
                    colorE_data[x, y] = 0;
                    unique_effect[x, y] = 0;
                    unique_time[x, y] = 0;
                    hitE_set[bpanel_count[x, y]].GetComponent<TrailRenderer>().endWidth = 0.0f;
                    hitE_set[bpanel_count[x, y]].GetComponent<TrailRenderer>().startWidth = 0.0f;
                    hitE_set[bpanel_count[x, y]].GetComponent<TrailRenderer>().time = 0.0f;
                    hitE_set[bpanel_count[x, y]].gameObject.SetActive(false);
                    lightHE_set[bpanel_count[x, y]].gameObject.SetActive(false);
                    lightHE_set[bpanel_count[x, y]].Stop();
                }
            }
            color_bom_acthion = false;
            color_bom_flag = false;
        }
    }

    /// <summary>
    /// Grows paint on cells marked 1 that are not obstacle type 1. Once a cell's painting_lag has
    /// counted down to 0, its "painting" child scales from 0 to 1 over counts 0 to 10 (for example,
    /// count 5 gives 0.5). The cell then becomes 2. Despite its name, action_end here means work is
    /// still pending.
    /// </summary>
    void painting_setup(){
        //処理が終了したか
        bool action_end = false;
        for (int x = MAIN_MOVE_MIN_X; x < MAX_X; x++){
            for (int y = MAIN_MOVE_MIN_Y; y < MAX_Y; y++){
                if(painting_panel[x, y] == 1 && obstacle_panel[x, y] != 1){

                    action_end = true;
                    if(painting_lag[x, y] == 0){
                        GameObject paintS = _bpanel[bpanel_count[x, y]].transform.Find("painting").gameObject;
                        if(painting_time[x, y] == 0){
                            paintS.SetActive(true);
                        }
                        if(painting_time[x, y] <= 10){
                            paintS.transform.localScale = new Vector3(painting_time[x, y] / 10.0f, painting_time[x, y] / 10.0f, 1);
                        }
                        painting_time[x, y]++;
                        if(painting_time[x, y] > 10){
                            painting_panel[x, y] = 2;
                            painting_time[x, y] = 0;
                            //カウント減らす
							for(int j = 0; j < gameclear; j++) {
								if(gameclear_target[j] == 2) {
									gameclear_count_e[j]++;
									target_text[j].text = "" + (gametarget_count[j] - gameclear_count_e[j]);
									if(gametarget_count[j] - gameclear_count_e[j] <= 0) {
										target_text[j].text = "OK";
										target_text[j].color = new Color(18.0f / 255.0f, 240.0f / 255.0f, 0);
									}
								}
							}

                        }
                    //貯め時間があればそれを引いて行く
                    }else if(painting_lag[x, y] > 0){
                        // A lagged cell only counts down on this call. Growth starts on the first
                        // call where the lag reads 0.
                        painting_lag[x, y]--;
                    }
                }
                //処理場襲撃物が入っていたら強制的に塗り終える
                if(painting_panel[x, y] == 1 && obstacle_panel[x, y] == 1){
                    painting_panel[x, y] = 0;
                    painting_lag[x, y] = 0;
                }
            }
        }
        if(action_end == false){
            painting_flag = false;
        }
    }

    /// <summary>
    /// Animates a projectile for each cell through shot_data. One path runs 1→2→3→4→0 and the other
    /// runs 5→6→7→4→0, while state 9 only holds. The state blocks are tested in the order 5, 6, 7,
    /// 1, 9, 2, 3, 4, so a transition falls through into the next state's block on the same call.
    /// shot_time is shared by all stages: the arc runs until it passes 30, the flight until it
    /// passes 40, and the hold until it passes 70.
    /// </summary>
    void set_shot_effect(){
        bool action_end = false;
        for (int x = MAIN_MOVE_MIN_X; x < MAX_X; x++){
            for (int y = MAIN_MOVE_MIN_Y; y < MAX_Y; y++){
                if(shot_data[x, y] > 0){
                    
                    action_end = true;
                    // While any cell has a shot, ef_FallCheck stays false. It is set back to true
                    // only once none remain.
                    ef_FallCheck = false;

                    //マグネットで止まってたら処理をしない。
                    if(del_time_setlag[shot_lag[x, y]] > 0){
                        wait_time = 0;
                        continue;
                    }
                    // This is the setup call for the 5-path. The offset point is the target moved
                    // by 2*pW: type 1 moves it up, type 2 down-left, and type 3 down-right. The
                    // effect circles around the midpoint of the target and the offset point.
                    if (shot_data[x,y] == 5){
                        wait_time = 0;
                        if(menu.player_se && !arrow_a1.isPlaying){
                            arrow_a1.PlayOneShot(arrow_a1.clip);
                        }
                        int targetX = shot_setX[x,y];
                        int targetY = shot_setY[x,y];

                        float distance = setPanelPos[x];
                        float distance2 = setPanelPos[y];
                        float distance3 = setPanelPos[targetX];
                        float distance4 = setPanelPos[targetY];
                        float distance5 = setPanelPos[targetX];
                        float distance6 = setPanelPos[targetY];
                        
                        if (shot_type[x, y] == 1){distance6 += pW * 2;}    //360度から左に回転
                        if (shot_type[x, y] == 2){distance5 -= pW * 2;distance6 -= pW * 2;} //135度から左に回転
                        if (shot_type[x, y] == 3){distance5 += pW * 2;distance6 -= pW * 2;} //45度から右に回転

                        //中心を計算して回転で出す位置を正す
                        float _X = distance5 - distance3;
                        float _Y = distance6 - distance4;
                        float _cx = distance3 + _X / 2;
                        float _cy = distance4 + _Y / 2;
                        // The start angle points from the midpoint back to the target, so the
                        // first position equals the target. Example for type 1: the midpoint is
                        // target + (0, pW), the angle is -π/2, and the radius is pW.
                        float _rad = Mathf.Atan2(distance4 - _cy, distance3 - _cx);
                        float _zantenZ = Mathf.Sqrt((distance5 - distance3)*(distance5 - distance3) + (distance6 - distance4)*(distance6 - distance4));
                        setenmpt_ragian[x,y] = _rad;
                        _cx += Mathf.Cos(setenmpt_ragian[x,y]) * (_zantenZ / 2);
                        _cy += Mathf.Sin(setenmpt_ragian[x,y]) * (_zantenZ / 2);

                        warpE_set[bpanel_count[x, y]].transform.localPosition = new Vector3(_cx, _cy, 0);
                        warpE_set[bpanel_count[x, y]].gameObject.SetActive(true);
                        warpE_set[bpanel_count[x, y]].Play();
                        shot_data[x, y] = 6;

                    } 
                    //大筒が360度ぐるっと回る様にする
                    if (shot_data[x,y] == 6){
                        wait_time = 0;
                        int targetX = shot_setX[x,y];
                        int targetY = shot_setY[x,y];

                        //マスのいまある位置
                        float distance = setPanelPos[x];
                        float distance2 = setPanelPos[y];
                        //目指す位置
                        float distance3 = setPanelPos[targetX];
                        float distance4 = setPanelPos[targetY];
                        float distance5 = setPanelPos[targetX];
                        float distance6 = setPanelPos[targetY];
                        
                        if (shot_type[x, y] == 1){distance6 += pW * 2;}    //360度から左に回転
                        if (shot_type[x, y] == 2){distance5 -= pW * 2;distance6 -= pW * 2;} //135度から左に回転
                        if (shot_type[x, y] == 3){distance5 += pW * 2;distance6 -= pW * 2;} //45度から右に回転

                        //それぞれの座標から、中央部を割り出しその中央から回転を始める
                        distance3 = setPanelPos[targetX];
                        distance4 = setPanelPos[targetY];

                        float _zantenZ = Mathf.Sqrt((distance5 - distance3)*(distance5 - distance3) + (distance6 - distance4)*(distance6 - distance4));
                        float _x = distance5 - distance3;
                        float _y = distance6 - distance4;
                        float _cx = distance3 + _x / 2;
                        float _cy = distance4 + _y / 2;

                        _cx += Mathf.Cos(setenmpt_ragian[x,y]) * (_zantenZ / 2);
                        _cy += Mathf.Sin(setenmpt_ragian[x,y]) * (_zantenZ / 2);

                        const int reach = 30;
                        const float reach_flot = 3.14f; //Piを分割したもの

                        // The angle advances by 3.14/30, about 0.105 radians, after each position
                        // is drawn. Drawing counts 0 to 30 sweeps about half a turn, from the
                        // target to near the offset point.
                        setenmpt_ragian[x,y] += reach_flot / reach;

                        warpE_set[bpanel_count[x, y]].transform.localPosition = new Vector3(_cx, _cy, 0);
                        shot_time[x, y]++;

                        // When shot_time passes 30, the state moves to 7, which runs on this same
                        // call at shot_time 31.
                        if(shot_time[x, y] > (float)reach){
                            shot_data[x, y] = 7;

                            if(menu.player_se){
                                arrow_b1.PlayOneShot(arrow_b1.clip);
                            }
                        }
                    }
                    //大筒が消える動作
                    if (shot_data[x,y] == 7){
                        wait_time = 0;
                        int targetX = shot_setX[x,y];
                        int targetY = shot_setY[x,y];

                        //基準点
                        float distance = setPanelPos[x];
                        float distance2 = setPanelPos[y];
                        //向かう地点
                        float distance3 = setPanelPos[targetX];
                        float distance4 = setPanelPos[targetY];
                        float distance5 = setPanelPos[targetX];
                        float distance6 = setPanelPos[targetY];
                        float distance7 = 0;
                        float distance8 = 0;
                        float distance9 = 0;

                        if (shot_type[x, y] == 1){distance6 += pW * 2;}    //360度から左に回転
                        if (shot_type[x, y] == 2){distance5 -= pW * 2;distance6 -= pW * 2;} //135度から左に回転
                        if (shot_type[x, y] == 3){distance5 += pW * 2;distance6 -= pW * 2;} //45度から右に回転
                        
                        //向かうべき位置を決めている。
                        float mvX = distance - distance5;
                        float mvY = distance2 - distance6;

                        if(mvX > 0){distance7 = mvX * -1;}else{ distance7 = mvX;}
                        if(mvY > 0){distance8 = mvY * -1;}else{ distance8 = mvY;}

                        distance9 = distance7 + distance8;
                        distance7 = distance9/2;

                        if(shot_time[x, y] < 40.0f){
                        warpE_set[bpanel_count[x, y]].transform.localPosition = new Vector3(distance5 + (mvX * ((shot_time[x, y] - 30.0f) / 10)), distance6 + (mvY * ((shot_time[x, y] - 30.0f) / 10)), 0);
                        }else{
                        warpE_set[bpanel_count[x, y]].transform.localPosition = new Vector3(distance5 + mvX, distance6 + mvY, 0);    
                        }
                        shot_time[x, y]++;
                        // The flight ends at shot_time 41. A cell marked 4 in painting_panel
                        // becomes pending paint here, so paint starts when the shot lands.
                        if(shot_time[x, y] > 40.0f){
                            if(painting_panel[x, y] == 4){
								painting_panel[x, y] = 1;
								painting_flag = true;
							}
                            if(menu.player_se){
                                panel_single_break02.PlayOneShot(panel_single_break02.clip);
                            }
                            shot_data[x, y] = 4;
                            shot_type[x, y] = 0;
                            setenmpt_ragian[x,y] = 0;
                        }
                    }

                    if(shot_data[x, y] == 1){
                        if(menu.player_se && !arrow_a1.isPlaying){
                            arrow_a1.PlayOneShot(arrow_a1.clip);
                        }
                        wait_time = 0;
						int targetX = shot_setX[x,y];
						int targetY = shot_setY[x,y];
                        // The "tareget" marker child of the cell's del panel is shown while the
                        // shot is in flight. It is skipped when the cell has no del panel index.
                        if(del_time_number[x, y] > 0) {
						GameObject target = _del_panel[del_time_number[x, y]].transform.Find("tareget").gameObject;
                        target.SetActive(true);
                        }
						warpE_set[bpanel_count[x, y]].transform.localPosition = new Vector3(setPanelPos[targetX], setPanelPos[targetY], 0);
                        warpE_set[bpanel_count[x, y]].transform.localEulerAngles = new Vector3(90, 90, 0);
                        
                        float distance = setPanelPos[x];
						float distance2 = setPanelPos[y];
						float distance3 = setPanelPos[targetX];
						float distance4 = setPanelPos[targetY];
						float distance5 = setPanelPos[targetX];
						float distance6 = setPanelPos[targetY];
					
						// For the 1-path, the offset point goes 2*pW to the right of the target
						// when the target is right of the cell, and 2*pW to the left otherwise. It
						// always goes 2*pW up.
						if(distance3 > distance){distance5 += pW * 2;}
                        else{distance5 -= pW * 2;}
						if(distance2 > distance4){distance6 += pW * 2;}
						else{distance6 += pW * 2;}

                        float distanceX = distance5 - distance3;
						float distanceY = distance6 - distance4;
						float distanceCX = distance3 + distanceX / 2;
						float distanceCY = distance4 + distanceY / 2;

						warpE_set[bpanel_count[x, y]].transform.localPosition = new Vector3(distance5, distance6, 0);
        				warpE_set[bpanel_count[x, y]].transform.gameObject.SetActive(true);
						warpE_set[bpanel_count[x, y]].Play();
						// As in state 5, the start angle puts the effect on the target. The
						// circle's radius is half the target-to-offset distance.
						float radianWarp = Mathf.Atan2(distance4 - distanceCY, distance3 - distanceCX);
						float distanceZantenZ = Mathf.Sqrt((distance5 - distance3)*(distance5 - distance3) + (distance6 - distance4)*(distance6 - distance4));
						setenmpt_ragian[x,y] = radianWarp;
						distanceCX += Mathf.Cos(setenmpt_ragian[x,y]) * (distanceZantenZ / 2);
						distanceCY += Mathf.Sin(setenmpt_ragian[x,y]) * (distanceZantenZ / 2);

						warpE_set[bpanel_count[x, y]].transform.localPosition = new Vector3(distanceCX, distanceCY, 0);
						shot_data[x, y] = 2;
                    }
					// State 9 keeps the cell pending and wait_time at 0 without animating or
					// advancing.
					if(shot_data[x, y] == 9) {
						wait_time = 0;
					}
					if(shot_data[x, y] == 2){
                        wait_time = 0;
						bool dotp = true;
						int targetX = shot_setX[x,y];
						int targetY = shot_setY[x,y];
                        
                        float distance = setPanelPos[x];
						float distance2 = setPanelPos[y];
						float distance3 = setPanelPos[targetX];
						float distance4 = setPanelPos[targetY];
						float distance5 = setPanelPos[targetX];
						float distance6 = setPanelPos[targetY];
					
						if(distance3 > distance){distance5 += pW * 2;}
                        else{distance5 -= pW * 2;dotp=false;}
						if(distance2 > distance4){distance6 += pW * 2;}
						else{distance6 += pW * 2;}

						//基準点（消えていくパネル）原点からの位置を追加されているパネルの位置で更新
						distance3 = setPanelPos[targetX];
						distance4 = setPanelPos[targetY];

                        float distanceZantenZ = Mathf.Sqrt((distance5 - distance3)*(distance5 - distance3) + (distance6 - distance4)*(distance6 - distance4));
						float distanceX = distance5 - distance3;
						float distanceY = distance6 - distance4;
						float distanceCX = distance3 + distanceX / 2;
						float distanceCY = distance4 + distanceY / 2;

                        distanceCX += Mathf.Cos(setenmpt_ragian[x,y]) * (distanceZantenZ / 2);
						distanceCY += Mathf.Sin(setenmpt_ragian[x,y]) * (distanceZantenZ / 2);

						float reach_flot = 3.14f; //Piを分割したもの
						const int reach = 30;
						// dotp picks the turn direction. The angle increases when the offset point
						// is to the right of the target and decreases when it is to the left, so
						// the arc bends toward the side where the offset point lies.
						if(dotp){
							setenmpt_ragian[x,y] += reach_flot / reach;
						}else{
							setenmpt_ragian[x,y] -= reach_flot / reach;
						}

						warpE_set[bpanel_count[x, y]].transform.localPosition = new Vector3(distanceCX, distanceCY, 0);

                        shot_time[x, y]++;
						if(shot_time[x, y] > (float)reach){
							shot_data[x, y] = 3;

                            if(menu.player_se){
                                arrow_b1.PlayOneShot(arrow_b1.clip);
                            }
						}
                    } 
                    if (shot_data[x, y] == 3){
                        wait_time = 0;
						bool dotp = true;
						int targetX = shot_setX[x,y];
						int targetY = shot_setY[x,y];

                        float distance = setPanelPos[x];
						float distance2 = setPanelPos[y];
						float distance3 = setPanelPos[targetX];
						float distance4 = setPanelPos[targetY];
						float distance5 = setPanelPos[targetX];
						float distance6 = setPanelPos[targetY];
					
						if(distance3 > distance){distance5 += pW * 2;}
                        else{distance5 -= pW * 2;dotp=false;}
						if(distance2 > distance4){distance6 += pW * 2;}
						else{distance6 += pW * 2;}

						float distance7 = 0;
						float distance8 = 0;
						float distance9 = 0;

						float mvX = distance - distance5;
						float mvY = distance2 - distance6;

						if(mvX > 0){distance7 = mvX * -1;}else{ distance7 = mvX;}
						if(mvY > 0){distance8 = mvY * -1;}else{ distance8 = mvY;}

						distance9 = distance7 + distance8;
						distance7 = distance9/2;

						// This flight matches state 7: a linear move from the offset point to the
						// cell between shot_time 31 and 40, then the effect stays on the cell.
						if(shot_time[x, y] < 40.0f){
						warpE_set[bpanel_count[x, y]].transform.localPosition = new Vector3(distance5 + (mvX * ((shot_time[x, y] - 30.0f) / 10)), distance6 + (mvY * ((shot_time[x, y] - 30.0f) / 10)), 0);
						}else{
						warpE_set[bpanel_count[x, y]].transform.localPosition = new Vector3(distance5 + mvX, distance6 + mvY, 0);    
						}

                        shot_time[x, y]++;
						if(shot_time[x, y] > 40.0f){
                        shot_data[x, y] = 4;
						setenmpt_ragian[x,y] = 0;
					 if(menu.player_se){
						 panel_single_break02.PlayOneShot(panel_single_break02.clip);
					 }
					 if(painting_panel[x, y] == 4){
					    painting_panel[x, y] = 1;
					    painting_flag = true;
					 }
                        }
                    }
                    if (shot_data[x, y] == 4){
						// shot_time is exactly 41 on the first call in state 4, because it falls
						// through from state 3 or 7. So the marker is hidden once, as the shot
						// lands.
						if(shot_time[x, y] == 41.0f && del_time_number[x, y] > 0){
							GameObject target = _del_panel[del_time_number[x, y]].transform.Find("tareget").gameObject;
                            target.SetActive(false);
						}
						shot_time[x, y]++;
						// The effect lingers until shot_time passes 70. The particle is then
						// stopped and hidden, and the cell's state, time and lag return to 0.
						if(shot_time[x, y] > 70.0f){
							warpE_set[bpanel_count[x, y]].Stop();
							warpE_set[bpanel_count[x, y]].gameObject.SetActive(false);
							shot_time[x, y] = 0;
							shot_data[x, y] = 0;
							shot_lag[x, y] = 0;
						}
                    }
                }
            }
        }
        // shot_flag is cleared only on a call where no cell had a shot in any state, whether
        // paused or holding.
        if (action_end == false){
            ef_FallCheck = true;
            shot_flag = false;
        }
    }

}
