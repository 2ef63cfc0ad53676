public partial class puzzle_main : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Runs once per fixed physics step and drives the whole scene, so every counter here
    /// (wait_time, skill_wait_time, setWaveTime and the rest) counts fixed steps, not seconds. It
    /// first scrolls the background layers and flushes queued posts. Then, unless timeout_set holds
    /// play, it advances the wave rings, calls each effect handler whose flag or counter is set,
    /// and runs one tick of the state machine selected by switchcount. States hand over by
    /// assigning switchcount, so the new state's code first runs on the next step.
    /// </summary>
    private void FixedUpdate() {
        // Scrolls four background layers leftward every step. speedStep pairs layers 0 and 2 (step
        // 0) and layers 1 and 3 (step 1), so speed is 0.02 for the first of each pair and 0.10 for
        // the second; with w = 1080 a layer moves 0.0072 or 0.036 per step.
        for (int layerIndex = 0; layerIndex < 4; layerIndex++) {
            int speedStep = layerIndex;
            if (speedStep >= 2) {
                speedStep = layerIndex - 2;
            }
            float speed = 0.02f + 0.08f * speedStep;
            backImage_set3_pac[layerIndex].Translate(-(w / 3000f * speed), 0f, 0f);
            // Wraps a layer back to the right once it passes -1 while keeping the distance it went
            // past the edge: overshoot is negative, so the new x is 2 + x, e.g. x = -1.01 becomes
            // 0.99, and the scroll does not lose that fraction of a step at the seam.
            if (backImage_set3_pac[layerIndex].localPosition.x < -1f) {
                float overshoot = 1f + backImage_set3_pac[layerIndex].localPosition.x;
                backImage_set3_pac[layerIndex].localPosition = new UnityEngine.Vector3(1f + overshoot, backImage_set3_pac[layerIndex].localPosition.y, backImage_set3_pac[layerIndex].localPosition.z);
            }
        }
        // Retries posts queued in timeout_check. The first step that sees a non-empty queue only
        // arms time_out_move. On a later step, once time_checkon is true, every queued name and
        // JSON body is passed to returnPost in order and each slot is emptied. The count, the arm
        // flag and time_checkon are then all reset so the queue starts fresh.
        if (timeout_check._url_count > 0) {
            if (timeout_check.time_out_move == 0) {
                timeout_check.time_out_move = 1;
            } else if (timeout_check.time_checkon) {
                for (int urlIndex = 0; urlIndex < timeout_check._url_count; urlIndex++) {
                    returnPost(timeout_check._url_name[urlIndex], timeout_check._url_postDictJson[urlIndex]);
                    timeout_check._url_name[urlIndex] = string.Empty;
                    timeout_check._url_postDictJson[urlIndex] = string.Empty;
                }
                timeout_check._url_count = 0;
                timeout_check.time_out_move = 0;
                timeout_check.time_checkon = false;
            }
        }
        // Arms time_out_move on any step where entries remain but the flag is still clear, so a
        // queue that was filled after the block above ran is picked up on the next step.
        if (timeout_check._url_count > 0 && timeout_check.time_out_move == 0) {
            timeout_check.time_out_move = 1;
        }
        // While timeout_set is true, none of the gameplay below runs (waves, effect handlers and
        // the state machine), which freezes every counter they use. With retry_check also set, the
        // hold lifts only on a step where none of the ten url_start slots is true, and both flags
        // are then cleared together.
        if (timeout_set) {
            if (retry_check) {
                bool allFinished = true;
                for (int urlSlot = 0; urlSlot < 10; urlSlot++) {
                    if (url_start[urlSlot]) {
                        allFinished = false;
                    }
                }
                if (allFinished) {
                    retry_check = false;
                    timeout_set = false;
                }
            }
        } else {
            // Animates the wave rings. setWaveNum[x, y] holds the index of the setWave object used
            // by that cell, with 0 meaning idle, and setWaveTime[x, y] holds its age in steps.
            // While any cell is active, wait_time is pinned to 0 each step, so states that count
            // wait_time do not advance until the waves finish.
            if (setWaveFlag) {
                bool wavesDone = true;
                for (int waveX = 0; waveX < MAX_X; waveX++) {
                    for (int waveY = 0; waveY < MAX_Y; waveY++) {
                        if (setWaveNum[waveX, waveY] > 0) {
                            wait_time = 0;
                            // Starts the screen shake at a wave's fifth step. shake_time is reset
                            // only when no shake is already running, so overlapping waves do not
                            // restart a shake in progress.
                            if (setWaveTime[waveX, waveY] == 5f) {
                                if (!shake_flag) {
                                    shake_flag = true;
                                    shake_time = 0;
                                }
                            }
                            wavesDone = false;
                            bool waveEnded = true;
                            // Each wave object carries three child rings that follow the same
                            // grow-then-fade curve, started 0, 3 and 6 steps apart. A ring grows
                            // for 10 steps to bpW * 3 across, e.g. at age 5 it is bpW * 1.5. It
                            // then fades with alpha (5 - (age - 10)) / 5, going 1.0, 0.8 and so on
                            // down to 0 at age 15.
                            UnityEngine.GameObject waveRing1 = setWave[setWaveNum[waveX, waveY]].transform.Find("set1").gameObject;
                            UnityEngine.GameObject waveRing2 = setWave[setWaveNum[waveX, waveY]].transform.Find("set2").gameObject;
                            UnityEngine.GameObject waveRing3 = setWave[setWaveNum[waveX, waveY]].transform.Find("set3").gameObject;
                            if (setWaveTime[waveX, waveY] < 10f) {
                                float ringSize = bpW * 3f * (setWaveTime[waveX, waveY] / 10f);
                                waveRing1.GetComponent<UnityEngine.RectTransform>().sizeDelta = new UnityEngine.Vector2(ringSize, ringSize);
                                waveRing1.GetComponent<UnityEngine.CanvasGroup>().alpha = 1f;
                                waveRing1.SetActive(true);
                                waveEnded = false;
                            } else if (setWaveTime[waveX, waveY] < 16f) {
                                waveRing1.GetComponent<UnityEngine.CanvasGroup>().alpha = (5f - (setWaveTime[waveX, waveY] - 10f)) / 5f;
                                waveEnded = false;
                            }
                            if (setWaveTime[waveX, waveY] - 3f > 0f) {
                                if (setWaveTime[waveX, waveY] - 3f < 10f) {
                                    float ringSize = bpW * 3f * ((setWaveTime[waveX, waveY] - 3f) / 10f);
                                    waveRing2.GetComponent<UnityEngine.RectTransform>().sizeDelta = new UnityEngine.Vector2(ringSize, ringSize);
                                    waveRing2.GetComponent<UnityEngine.CanvasGroup>().alpha = 1f;
                                    waveRing2.SetActive(true);
                                    waveEnded = false;
                                } else if (setWaveTime[waveX, waveY] - 3f < 16f) {
                                    waveRing2.GetComponent<UnityEngine.CanvasGroup>().alpha = (5f - (setWaveTime[waveX, waveY] - 10f - 3f)) / 5f;
                                    waveEnded = false;
                                }
                            }
                            if (setWaveTime[waveX, waveY] - 6f > 0f) {
                                if (setWaveTime[waveX, waveY] - 6f < 10f) {
                                    float ringSize = bpW * 3f * ((setWaveTime[waveX, waveY] - 6f) / 10f);
                                    waveRing3.GetComponent<UnityEngine.RectTransform>().sizeDelta = new UnityEngine.Vector2(ringSize, ringSize);
                                    waveRing3.GetComponent<UnityEngine.CanvasGroup>().alpha = 1f;
                                    waveRing3.SetActive(true);
                                    waveEnded = false;
                                } else if (setWaveTime[waveX, waveY] - 6f < 16f) {
                                    waveRing3.GetComponent<UnityEngine.CanvasGroup>().alpha = (5f - (setWaveTime[waveX, waveY] - 10f - 6f)) / 5f;
                                    waveEnded = false;
                                }
                            }
                            // waveEnded stays true only on a step where none of the three rings
                            // was growing or fading. The last ring, offset by 6, is done at age
                            // 22, so waveEnded clears the cell at that step. The age limit of 30
                            // is a second bound that resets the cell the same way.
                            setWaveTime[waveX, waveY] += 1f;
                            if (setWaveTime[waveX, waveY] > 30f) {
                                setWaveTime[waveX, waveY] = 0f;
                                setWaveNum[waveX, waveY] = 0;
                            }
                            if (waveEnded) {
                                setWaveTime[waveX, waveY] = 0f;
                                setWaveNum[waveX, waveY] = 0;
                            }
                        }
                    }
                }
                // When a full pass found no active cell, every wave object is hidden and both
                // grids are cleared. waveIndex starts at 1 and walks the grid x-major, so setWave
                // is read at indexes 1 to MAX_X * MAX_Y and index 0 is never touched; on a 9 by 9
                // grid that is 1 to 81.
                if (wavesDone) {
                    int waveIndex = 1;
                    for (int resetX = 0; resetX < MAX_X; resetX++) {
                        for (int resetY = 0; resetY < MAX_Y; resetY++) {
                            setWave[waveIndex].gameObject.SetActive(false);
                            setWaveTime[resetX, resetY] = 0f;
                            setWaveNum[resetX, resetY] = 0;
                            waveIndex++;
                        }
                    }
                    setWaveFlag = false;
                }
            }
            // Each handler below runs once per step while its flag or counter is set. They run in
            // this fixed order and before the switch, so a state sees the effects' changes from
            // the same step. Clearing a flag stops its handler from the next step on.
            if (score_move_flag) {
                score_movement();
            }
            if (gia_getcount > 0) {
                gia_getset();
            }
            if (serihu_flag) {
                serihu_setup();
            }
            if (get_gia_flag) {
                get_gia_move();
            }
            if (painting_flag) {
                painting_setup();
            }
            if (shot_flag) {
                set_shot_effect();
            }
            if (color_bom_flag) {
                // A colour bomb in progress pins wait_time at 0 each step, the same way active
                // waves do.
                wait_time = 0;
                set_color_effect();
            }
            if (combo_onflag) {
                combo_onset();
            }
            if (powrE_flag) {
                set_powr_effect();
            }
            if (player_chara_anime) {
                player_chara_anime_set();
            }
            if (obstacle_deleffect_flag) {
                obstacle_deleffect();
            }
            if (Monstar_effect_flag) {
                Monstar_effect();
            }
            if (panel_deleffect_flag) {
                panel_deleffect();
            }
            if (mowing_flag) {
                Mowing_effect();
            }
            if (unit_flag) {
                Unit_effect();
            }
            if (shake_flag) {
                shake_screen();
            }
            if (item_shoot_flag) {
                item_shoot_check();
            }
            if (enemy_action) {
                enemy_animation();
            }
            if (impulse_check_flag) {
                impulse_setup();
            }
            if (sma_flag) {
                skill_max_setup();
            }
            if (warp_flag) {
                warp_motion();
            }
            if (conbo_flag) {
                conbo_seup();
            }
            if (takara_drop_count > 0) {
                takara_setup();
            }
            if (uniE_anime_flag) {
                uni_animation();
            }
            // Fades the music out over volume_mute steps while background music is turned off in
            // the menu. The volume is volume_mute / 30 taken before the decrement, so a start
            // value of 30 plays at 1.0, then 29/30 and so on. It is forced to exactly 0 when the
            // counter reaches 0.
            if (!menu.player_bgm && volume_mute > 0f) {
                AudioSource.volume = volume_mute / 30f;
                volume_mute--;
                if (volume_mute == 0f) {
                    AudioSource.volume = 0f;
                }
            }
            // Fills the skill gauge over several steps instead of in one jump. The step simplifies
            // to 0.098 / database_charaRN, so five steps add 0.49 / database_charaRN. That is one
            // unit's share of the 0.49 span used in case 124 (fillAmount = 0.2 + chara_requirement
            // * 0.49 / database_charaRN). With database_charaRN = 10, each step adds 0.0098.
            if (skill_up_time > 0f) {
                UnityEngine.GameObject gaugeMeter = skill_gage.transform.Find("meta").gameObject;
                gaugeMeter.GetComponent<UnityEngine.UI.Image>().fillAmount += 0.49f / (database_charaRN * 0.49f) * 0.49f / 5f;
                skill_up_time--;
            }
            if (eb_giapower_count > 0) {
                eb_giapower_setup();
            }
            // State machine driven by switchcount. wait_time and skill_wait_time are step counters
            // that each state resets when it hands over. Where a state sets one to -1 just before
            // the increment below it, the next state starts counting from 0.
            switch (switchcount) {
            case 0:
                // Lays out the board once, on the step where wait_time is exactly 31; the
                // increment afterwards stops it from repeating. Every board layer gets the same x
                // so that backgrounds, panels and effects line up. boardMargin is the width left
                // after nine panel columns. With w = 1080 and bpW = 110, boardMargin is 90 and x
                // is -(540 - 165 - 45) = -330.
                if (wait_time == 31) {
                    skill_ok.transform.localPosition = new UnityEngine.Vector3(0f, -(h * 0.25f), 0f);
                    float boardMargin = w - bpW * 9f;
                    // The background layers sit at z 0.1 and the panel, deletion, target, effect
                    // and copulation layers at z -5. All of them are placed 7% of the screen
                    // height below centre.
                    back_set.transform.localPosition = new UnityEngine.Vector3(-(w / 2f - bpW - bpW / 2f - boardMargin / 2f), -(h * 0.07f), 0.1f);
                    back_waku.transform.localPosition = new UnityEngine.Vector3(-(w / 2f - bpW - bpW / 2f - boardMargin / 2f), -(h * 0.07f), 0.1f);
                    back_panel.transform.localPosition = new UnityEngine.Vector3(-(w / 2f - bpW - bpW / 2f - boardMargin / 2f), -(h * 0.07f), 0.1f);
                    Panel_setting.transform.localPosition = new UnityEngine.Vector3(-(w / 2f - bpW - bpW / 2f - boardMargin / 2f), -(h * 0.07f), -5f);
                    del_Panel_setting.transform.localPosition = new UnityEngine.Vector3(-(w / 2f - bpW - bpW / 2f - boardMargin / 2f), -(h * 0.07f), -5f);
                    del_target_panel.transform.localPosition = new UnityEngine.Vector3(-(w / 2f - bpW - bpW / 2f - boardMargin / 2f), -(h * 0.07f), -5f);
                    effect_setting.transform.localPosition = new UnityEngine.Vector3(-(w / 2f - bpW - bpW / 2f - boardMargin / 2f), -(h * 0.07f), -5f);
                    copulation_panel.transform.localPosition = new UnityEngine.Vector3(-(w / 2f - bpW - bpW / 2f - boardMargin / 2f), -(h * 0.07f), -5f);
                    // Starts the door animation with selection 1 and hides every uniE_set effect,
                    // index 1 through MAX_X * MAX_Y, so that no uni effect is left active.
                    door_animation.door_anima = true;
                    door_animation.Aselectnum = 1;
                    wait_time++;
                    int effectIndex = 1;
                    for (int x = 0; x < MAX_X; x++) {
                        for (int y = 0; y < MAX_Y; y++) {
                            uniE_set[effectIndex].gameObject.SetActive(false);
                            effectIndex++;
                        }
                    }
                } else {
                    // On other steps the music starts when bgm_wait_time is exactly 40. The state
                    // moves to 1 as soon as door_animation reports door_anima false, and wait_time
                    // is reset for the intro.
                    if (bgm_wait_time == 40) {
                        AudioSource.Play();
                    }
                    bgm_wait_time++;
                    if (!door_animation.door_anima) {
                        switchcount = 1;
                        wait_time = 0;
                    }
                }
                break;
            case 1:
                // Stage intro, run as sub-steps in start_sesson. Sub-step 1 goes straight to 2, 2
                // drops the target menu in and bounces it, 3 waits for input, 4 lifts the menu out
                // and brings the HUD in, and 30 picks the next state.
                float menuHeight = h * 0.4f;
                if (start_sesson == 1) {
                    start_sesson = 2;
                }
                if (start_sesson == 2) {
                    if (wait_time == 0 && menu.player_se) {
                        target_window01.PlayOneShot(target_window01.clip);
                    }
                    // The menu drops on steps 0 to 30 by (h/2 + menuHeight/2) / 30 each. Steps 31
                    // to 50 then add menuHeight * 0.1 * (1 - 0.1 * (wait_time - 31)). That is +0.1
                    // * menuHeight at step 31 and zero at 41, then negative, so the menu rises and
                    // falls back. The 20 terms sum to +0.1 * menuHeight.
                    if (wait_time < 51) {
                        if (wait_time < 31) {
                            stage_target_menu.transform.localPosition -= new UnityEngine.Vector3(0f, (h / 2f + menuHeight / 2f) / 30f, 0f);
                        } else if (wait_time < 52) {
                            stage_target_menu.transform.localPosition += new UnityEngine.Vector3(0f, menuHeight * 0.1f - menuHeight * 0.1f * (wait_time - 31) * 0.1f, 0f);
                        }
                    } else {
                        // From step 51 the intro moves to start_sesson 3 and starts enemy
                        // animation 5. If the enemy is in animation 9, the value that idle state 2
                        // starts, the new value goes to enemy_back_a_num instead so the running
                        // one is not cut. Character animations below use the same back-slot check
                        // with 13.
                        start_sesson = 3;
                        if (wait_time == 53) {
                            stage_target_menu.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
                        }
                        enemy_action = true;
                        if (enemy_a_num == 9) {
                            enemy_back_a_num = 5;
                        } else {
                            enemy_a_num = 5;
                        }
                        enemy_session = 1;
                    }
                    wait_time++;
                }
                // In sub-step 3, wait_time is held at 0. touch_on_Event is polled only once both
                // the enemy and the character animations have finished, so input is not taken
                // while either plays.
                if (start_sesson == 3) {
                    wait_time = 0;
                    if (!enemy_action && !player_chara_anime) {
                        touch_on_Event();
                    }
                }
                // Sub-step 4 plays the start sound on its first step and calls round_setting every
                // step. After step 140 the menu is hidden, the intro ends and tap_time is reset.
                if (start_sesson == 4) {
                    if (wait_time == 0) {
                        round_wait_time = 0;
                        if (menu.player_se) {
                            ready_go_01.PlayOneShot(ready_go_01.clip);
                        }
                    }
                    round_setting();
                    if (wait_time > 140) {
                        stage_target_menu.SetActive(false);
                        start_sesson = 30;
                        tap_time = 0f;
                    }
                    // For 30 steps the menu goes back up by the same per-step amount it came down.
                    // At the same time the skill gauge, ItemShot and the three target icons and
                    // texts slide up into place.
                    if (wait_time < 30) {
                        stage_target_menu.transform.localPosition += new UnityEngine.Vector3(0f, (h / 2f + menuHeight / 2f) / 30f, 0f);
                        // The default gauge step reduces to 0.225 * w / 30. When chara_requirement
                        // already reaches database_charaRN, the gauge uses the larger icon size
                        // (0.35w instead of 0.25w), offsetDiffY is 0.05w and the step becomes 0.3
                        // * w / 30. With w = 1080 that is 10.8 per step instead of 8.1.
                        float gaugeStep = (h * 0.5f + w * 0.25f * 0.5f - (h * 0.5f - w * 0.25f * 0.4f)) / 30f;
                        if (chara_requirement >= database_charaRN) {
                            float largeIcon = w * 0.35f;
                            float smallIcon = w * 0.25f;
                            float largeOffsetY = -(h * 0.5f - largeIcon * 0.5f);
                            float smallOffsetY = -(h * 0.5f - smallIcon * 0.5f);
                            float offsetDiffY = largeOffsetY - smallOffsetY;
                            gaugeStep = (h * 0.5f + w * 0.25f * 0.5f - (h * 0.5f - (w * 0.25f * 0.5f + offsetDiffY))) / 30f;
                            skill_gage.transform.localPosition += new UnityEngine.Vector3(0f, gaugeStep, 0f);
                        } else {
                            skill_gage.transform.localPosition += new UnityEngine.Vector3(0f, gaugeStep, 0f);
                        }
                        // ItemShot rises (0.1w + 0.177w) / 30 per step, because w * 0.25 / 250 *
                        // 177 equals 0.177w.
                        ItemShot.transform.localPosition += new UnityEngine.Vector3(0f, (w * 0.1f + w * 0.25f / 250f * 177f) / 30f, 0f);
                        for (int targetIndex = 0; targetIndex < 3; targetIndex++) {
                            target_icon[targetIndex].transform.localPosition += new UnityEngine.Vector3(0f, (h * 0.06f + pW / 2f) / 30f, 0f);
                            target_text[targetIndex].transform.localPosition += new UnityEngine.Vector3(0f, (h * 0.06f + pW / 2f) / 30f, 0f);
                        }
                    }
                    wait_time++;
                }
                // Items set before play go to state 313; otherwise play starts in idle state 2.
                // The tutorial overlay is shown here only when skill_type is not 1; the item path
                // shows it at the end of state 313.
                if (start_sesson == 30) {
                    if (setPlayerItem > 0) {
                        switchcount = 313;
                        wait_time = 0;
                    } else if (skill_type == 1) {
                        switchcount = 2;
                    } else {
                        switchcount = 2;
                        if (tutorial_mod == 1) {
                            tutorial_sets.SetActive(true);
                        }
                    }
                }
                break;
            case 313:
                // Drops each pre-selected item onto a board panel. On step 0 each item picks a
                // random panel inside the main move area that has a plain colour (1 to 9), a
                // drawable index, no special type and no obstacle. The pick's unique_panel is
                // marked at once, which removes it from the next item's candidates in the same
                // loop, so two items never land on one panel.
                for (int itemIndex = 0; itemIndex < setPlayerItem; itemIndex++) {
                    if (wait_time == 0) {
                        if (menu.player_se && !panel_change01m.isPlaying) {
                            panel_change01m.PlayOneShot(panel_change01m.clip);
                        }
                        // candidates collects drawable indexes, not cell positions, and only the
                        // first candidateCount entries are used for the random pick.
                        int[] candidates = new int[MAIN_PANEL];
                        int candidateCount = 0;
                        for (int x = MAIN_MOVE_MIN_X; x < MAX_X; x++) {
                            for (int y = MAIN_MOVE_MIN_Y; y < MAX_Y; y++) {
                                if (panelToColor[x, y] > 10) {
                                    continue;
                                }
                                if (panelToColor[x, y] > 0 && panelToColor[x, y] < 10 && panelToDrawable[x, y] > 0 && unique_panel[panelToDrawable[x, y]] == 0 && obstacle_panel[x, y] == 0) {
                                    candidates[candidateCount] = panelToDrawable[x, y];
                                    candidateCount++;
                                }
                            }
                        }
                        if (candidateCount > 0) {
                            int pick = UnityEngine.Random.Range(0, candidateCount);
                            int targetPanel = candidates[pick];
                            int panelNumber = targetPanel;
                            item_setup_taget[itemIndex] = targetPanel;
                            // The beam starts at the top of the screen plus the 7% board offset,
                            // zero high and pW * 0.1 wide. item_e_move is the drop down to the
                            // panel split into 20 parts.
                            item_e_move[itemIndex] = (h / 2f - _instance[panelNumber].transform.localPosition.y + h * 0.07f) / 20f;
                            item_effect[itemIndex].transform.localPosition = new UnityEngine.Vector3(_instance[panelNumber].transform.localPosition.x, h / 2f + h * 0.07f, 0f);
                            item_effect[itemIndex].SetActive(true);
                            hunmerE[itemIndex].transform.localPosition = _instance[panelNumber].transform.localPosition;
                            bom_white[itemIndex].transform.localPosition = _instance[panelNumber].transform.localPosition;
                            bom_white[itemIndex].transform.localScale = new UnityEngine.Vector3(0f, 0f, 1f);
                            bom_white[itemIndex].gameObject.SetActive(false);
                            item_effect[itemIndex].transform.localScale = new UnityEngine.Vector3(pW * 0.1f, 0f, 1f);
                            item_effect[itemIndex].GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1f, 1f, 1f, 0.74509805f);
                            // item_setcheck values 1 to 5 map to special types in reverse order: 1
                            // gives 4, 2 gives 5, 3 gives 3, 4 gives 2 and 5 gives 1. The same
                            // mapping is applied again, together with the sprite, at impact.
                            if (item_setcheck[itemIndex] == 1) {
                                unique_panel[targetPanel] = 4;
                            }
                            if (item_setcheck[itemIndex] == 2) {
                                unique_panel[targetPanel] = 5;
                            }
                            if (item_setcheck[itemIndex] == 3) {
                                unique_panel[targetPanel] = 3;
                            }
                            if (item_setcheck[itemIndex] == 4) {
                                unique_panel[targetPanel] = 2;
                            }
                            if (item_setcheck[itemIndex] == 5) {
                                unique_panel[targetPanel] = 1;
                            }
                        } else {
                            // An item with no free panel counts toward outPlayerItem. Once every
                            // item has failed this way, wait_time jumps to 125 so the state ends
                            // at the bottom of this step.
                            outPlayerItem++;
                        }
                        if (outPlayerItem >= setPlayerItem) {
                            wait_time = 125;
                        }
                    }
                    if (item_setup_taget[itemIndex] > 0) {
                        // Item i lands on step 15 + 5i. The panel whose drawable matches the
                        // stored target gets the special type and its sprite, and its colour is
                        // set to 0. Before that, steps 5i + 1 to 5i + 19 stretch the beam
                        // downward, growing it by item_e_move and shifting it down by half of
                        // that.
                        if (wait_time == 15 + itemIndex * 5) {
                            for (int x = MAIN_MOVE_MIN_X; x < MAX_X; x++) {
                                for (int y = MAIN_MOVE_MIN_Y; y < MAX_Y; y++) {
                                    if (panelToDrawable[x, y] == item_setup_taget[itemIndex]) {
                                        if (item_setcheck[itemIndex] == 1) {
                                            unique_panel[panelToDrawable[x, y]] = 4;
                                            UnityEngine.GameObject panelImage = _instance[item_setup_taget[itemIndex]].transform.Find("Image").gameObject;
                                            panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image7;
                                        }
                                        if (item_setcheck[itemIndex] == 2) {
                                            unique_panel[panelToDrawable[x, y]] = 5;
                                            UnityEngine.GameObject panelImage = _instance[item_setup_taget[itemIndex]].transform.Find("Image").gameObject;
                                            panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image3;
                                        }
                                        if (item_setcheck[itemIndex] == 3) {
                                            unique_panel[panelToDrawable[x, y]] = 3;
                                            UnityEngine.GameObject panelImage = _instance[item_setup_taget[itemIndex]].transform.Find("Image").gameObject;
                                            panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image2;
                                        }
                                        if (item_setcheck[itemIndex] == 4) {
                                            unique_panel[panelToDrawable[x, y]] = 2;
                                            UnityEngine.GameObject panelImage = _instance[item_setup_taget[itemIndex]].transform.Find("Image").gameObject;
                                            panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image1;
                                        }
                                        if (item_setcheck[itemIndex] == 5) {
                                            unique_panel[panelToDrawable[x, y]] = 1;
                                            UnityEngine.GameObject panelImage = _instance[item_setup_taget[itemIndex]].transform.Find("Image").gameObject;
                                            panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image4;
                                        }
                                        panelToColor[x, y] = 0;
                                    }
                                }
                            }
                            hunmerE[itemIndex].gameObject.SetActive(true);
                            bom_white[itemIndex].gameObject.SetActive(true);
                            hunmerE[itemIndex].Play();
                        }
                        if (wait_time < 20 + itemIndex * 5 && wait_time > itemIndex * 5) {
                            item_effect[itemIndex].transform.localScale += new UnityEngine.Vector3(0f, item_e_move[itemIndex], 0f);
                            item_effect[itemIndex].transform.localPosition -= new UnityEngine.Vector3(0f, item_e_move[itemIndex] / 2f, 0f);
                        } else if (wait_time >= 20 + itemIndex * 5 && wait_time < 35 + itemIndex * 5) {
                            // The white flash grows by bpW * 2 / 15 on each of 15 steps and ends
                            // at bpW * 2. From step 75 + 5i both images lose 0.037254903 alpha per
                            // step. Twenty steps remove 0.745098, the beam's starting alpha, so
                            // the beam ends fully transparent.
                            bom_white[itemIndex].transform.localScale += new UnityEngine.Vector3(bpW * 2f / 15f, bpW * 2f / 15f, 0f);
                        } else if (wait_time >= 75 + itemIndex * 5 && wait_time < 95 + itemIndex * 5) {
                            UnityEngine.UI.Image effectImage = item_effect[itemIndex].GetComponent<UnityEngine.UI.Image>();
                            effectImage.color = effectImage.color - new UnityEngine.Color(0f, 0f, 0f, 0.037254903f);
                            UnityEngine.UI.Image flashImage = bom_white[itemIndex].GetComponent<UnityEngine.UI.Image>();
                            flashImage.color = flashImage.color - new UnityEngine.Color(0f, 0f, 0f, 0.037254903f);
                        }
                    }
                }
                wait_time++;
                // After step 125 the item drop ends and play starts in state 2, with the tutorial
                // shown if tutorial_mod is 1.
                if (wait_time > 125) {
                    switchcount = 2;
                    wait_time = 0;
                    if (tutorial_mod == 1) {
                        tutorial_sets.SetActive(true);
                    }
                }
                break;
            // States 222, 424 and 21 to 25 do no per-step work here.
            case 222:
                break;
            case 223:
                skill_touch_select();
                break;
            case 424:
                break;
            case 224:
                // Skill attack timed by skill_wait_time. Step 0 sets up, steps 0 to 39 lower
                // hammer_canon with a sway and 80 fires. Steps 81 to 94 stretch the beam, 90
                // applies the hit, 95 to 109 grow the flash and shake, and 120 to 139 fade the
                // beam. Steps 165 to 204 raise the cannon and 210 hands over to state 4.
                if (skill_wait_time == 0) {
                    if (menu.player_se) {
                        cb01m.PlayOneShot(cb01m.clip);
                    }
                    int targetPanel = skill_target_pNum[panel_tap_count];
                    back_black.SetActive(true);
                    hammer_canon.SetActive(true);
                    // The cannon's x adds back_set's x because the cannon is not placed inside the
                    // board layers. It starts half its height (w / 1080 * 331) above the top edge.
                    // item_e_move[0] splits the beam's drop to the panel into 15 parts.
                    hammer_canon.transform.localPosition = new UnityEngine.Vector3(_instance[targetPanel].transform.localPosition.x + back_set.transform.localPosition.x + w / 1080f * 440f * 0.01f, h / 2f + w / 1080f * 331f / 2f, 0f);
                    item_e_move[0] = (h / 2f - w / 1080f * 331f * 0.25f - _instance[targetPanel].transform.localPosition.y + h * 0.07f) / 15f;
                    item_effect[0].transform.localPosition = new UnityEngine.Vector3(_instance[targetPanel].transform.localPosition.x, h / 2f + h * 0.07f - w / 1080f * 331f / 2f, 0f);
                    item_effect[0].SetActive(true);
                    bom_white[0].transform.localPosition = _instance[targetPanel].transform.localPosition;
                    bom_white[0].transform.localScale = new UnityEngine.Vector3(0f, 0f, 1f);
                    bom_white[0].gameObject.SetActive(false);
                    item_effect[0].transform.localScale = new UnityEngine.Vector3(pW * 1f, 0f, 1f);
                    item_effect[0].GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1f, 1f, 1f, 0.74509805f);
                } else {
                    if (skill_wait_time == 90) {
                        int hitPanel = skill_target_pNum[panel_tap_count];
                        // The hit uses the first stored target cell. An obstacle there takes
                        // damage through obstacle_damege_panel. Otherwise the panel is deleted
                        // and, if the cell still maps to a special type, unique_disposal runs for
                        // that cell. Both paths call Del_grass first and set panelMovecheck.
                        if (obstacle_panel[skill_targetX_box[0], skill_targetY_box[0]] > 0) {
                            Del_grass(skill_targetX_box[0], skill_targetY_box[0], 3);
                            obstacle_damege_panel(skill_targetX_box[0], skill_targetY_box[0], 2, 10);
                            panelMovecheck = true;
                        } else {
                            Del_grass(skill_targetX_box[0], skill_targetY_box[0], 3);
                            int targetX = skill_targetX_box[0];
                            int targetY = skill_targetY_box[0];
                            new_panel_del(skill_targetX_box[0], skill_targetY_box[0]);
                            if (unique_panel[unique_data[targetX, targetY]] > 0) {
                                unique_disposal(targetX, targetY, 0);
                            }
                            panelMovecheck = true;
                        }
                        hunmerE[0].transform.localPosition = _instance[hitPanel].transform.localPosition;
                        hunmerE[0].gameObject.SetActive(true);
                        bom_white[0].gameObject.SetActive(true);
                        hunmerE[0].Play();
                        setBom[0].transform.localPosition = _instance[hitPanel].transform.localPosition;
                        setBom[0].transform.localScale = new UnityEngine.Vector3(pW * 3.5f / w, pW * 3.5f / w, pW * 3.5f / w);
                        setBom[0].gameObject.SetActive(true);
                        setBom[0].Play();
                    } else if (skill_wait_time == 120) {
                        bom_white[0].SetActive(false);
                    } else if (skill_wait_time == 210) {
                        // Step 210 sets every fall flag, runs panel_movement once and hands over
                        // to fall state 4 with the skill graphics hidden.
                        panel_tap_count = 0;
                        panelMovecheck = true;
                        falling_flag = true;
                        panel_movement();
                        FallCheck = true;
                        ef_FallCheck = true;
                        operation_flaf = true;
                        switchcount = 4;
                        checks = 0;
                        tap_time = 0f;
                        hammer_canon.SetActive(false);
                        item_effect[0].SetActive(false);
                        back_black.SetActive(false);
                    }
                }
                // swayX changes sign every step, so over 40 steps the sideways moves cancel while
                // the cannon descends w / 1080 * 331 * 0.75 in total. Steps 165 to 204 raise it by
                // the same amount with the same sway.
                if (skill_wait_time < 40) {
                    float swayX = w * 0.01f;
                    if (skill_wait_time % 2 == 0) {
                        swayX = -(w * 0.01f);
                    }
                    hammer_canon.transform.localPosition -= new UnityEngine.Vector3(swayX, w / 1080f * 331f * 0.75f / 40f, 0f);
                }
                // At step 80 the warp effect is placed a quarter of the cannon's height below it,
                // and warp_flag is set so that warp_motion runs from the handler list above.
                if (skill_wait_time == 80) {
                    if (menu.player_se) {
                        cb_lazer01m.PlayOneShot(cb_lazer01m.clip);
                    }
                    warpunit_e.gameObject.SetActive(true);
                    warpunit_e.Play();
                    warp_flag = true;
                    warpunit_e.transform.rotation = UnityEngine.Quaternion.Euler(90f, 0f, 0f);
                    warpunit_e.transform.localPosition = new UnityEngine.Vector3(hammer_canon.transform.localPosition.x, hammer_canon.transform.localPosition.y - w / 1080f * 331f * 0.25f, 0f);
                }
                if (skill_wait_time > 80 && skill_wait_time < 95) {
                    item_effect[0].transform.localScale += new UnityEngine.Vector3(0f, item_e_move[0], 0f);
                    item_effect[0].transform.localPosition -= new UnityEngine.Vector3(0f, item_e_move[0] / 2f, 0f);
                } else if (skill_wait_time >= 95 && skill_wait_time < 110) {
                    shake_flag = true;
                    bom_white[0].transform.localScale += new UnityEngine.Vector3(bpW * 2f / 15f, bpW * 2f / 15f, 0f);
                } else if (skill_wait_time >= 120 && skill_wait_time < 140) {
                    // Fading by 0.037254903 on each of steps 120 to 139 takes the beam from its
                    // starting alpha of 0.745098 down to 0.
                    UnityEngine.UI.Image effectImage = item_effect[0].GetComponent<UnityEngine.UI.Image>();
                    effectImage.color = effectImage.color - new UnityEngine.Color(0f, 0f, 0f, 0.037254903f);
                }
                if (skill_wait_time >= 165 && skill_wait_time < 205) {
                    if (skill_wait_time == 165 && menu.player_se) {
                        cb02m.PlayOneShot(cb02m.clip);
                    }
                    float swayX = w * 0.01f;
                    if (skill_wait_time % 2 == 0) {
                        swayX = -(w * 0.01f);
                    }
                    hammer_canon.transform.localPosition += new UnityEngine.Vector3(swayX, w / 1080f * 331f * 0.75f / 40f, 0f);
                }
                skill_wait_time++;
                break;
            case 225:
                // Applies the skill hit at once, without animation. The skill count is reset to 0,
                // then the target cell's obstacle is damaged or its panel deleted, and both paths
                // go to state 4.
                checks = 0;
                chara_requirement = 0;
                tap_time = 0f;
                switchcount = 226;
                if (obstacle_panel[skill_targetX_box[0], skill_targetY_box[0]] > 0) {
                    obstacle_damege_panel(skill_targetX_box[0], skill_targetY_box[0], 2, 10);
                    panelMovecheck = true;
                    switchcount = 4;
                } else {
                    new_panel_del(skill_targetX_box[0], skill_targetY_box[0]);
                    panelMovecheck = true;
                    switchcount = 4;
                }
                break;
            case 226:
                // State 226 goes straight to idle state 2.
                switchcount = 2;
                break;
            case 120:
                // States 120, 121, 122 and 223 only hand each step to a skill touch handler.
                skill_touchEvent();
                break;
            case 121:
                skill_touchStart();
                break;
            case 122:
                skill_touch_select();
                break;
            case 126:
                // Skill cut-in lasting 72 steps. The character image slides in from -w to 0 while
                // fading in, 20 steps of +0.05 alpha. Two star effects sweep across in opposite
                // directions for 50 steps. The image and the dimmer then fade out over steps 51 to
                // 70.
                if (skill_wait_time == 0) {
                    message.SetActive(false);
                    if (menu.player_se) {
                        shakiin01.PlayOneShot(shakiin01.clip);
                    }
                    cut_in_img.SetActive(true);
                    cut_in_alpha.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(0f, 0f, 0f, 0.5f);
                    cut_in_alpha.SetActive(true);
                    skill_ok.SetActive(false);
                    cut_in_img.transform.localPosition = new UnityEngine.Vector3(-w, 0f, 0f);
                    cut_in_img.GetComponent<UnityEngine.UI.Image>().sprite = chara_catin;
                    cut_in_img.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1f, 1f, 1f, 0f);
                    // The star offset depends on the aspect ratio: on screens wider than 0.7 of
                    // their height, starWidth becomes w * (w / h). With w = 1080 and h = 1440 the
                    // ratio is 0.75, starWidth is 810, and each star sits 810 / 1080 * 500 / 2 =
                    // 187.5 above or below centre.
                    float starWidth = w;
                    if (w / h > 0.7f) {
                        starWidth = w * (w / h);
                    }
                    cut_in_star1.transform.localPosition = new UnityEngine.Vector3(w, starWidth / 1080f * 500f / 2f, 0f);
                    cut_in_star2.transform.localPosition = new UnityEngine.Vector3(-w, -(starWidth / 1080f * 500f / 2f), 0f);
                    cut_in_star1.Play();
                    cut_in_star2.Play();
                    cut_in_star1.gameObject.SetActive(true);
                    cut_in_star2.gameObject.SetActive(true);
                }
                if (skill_wait_time < 20) {
                    UnityEngine.UI.Image cutInImage = cut_in_img.GetComponent<UnityEngine.UI.Image>();
                    cutInImage.color = cutInImage.color + new UnityEngine.Color(0f, 0f, 0f, 0.05f);
                    cut_in_img.transform.localPosition += new UnityEngine.Vector3(w / 20f, 0f, 0f);
                }
                if (skill_wait_time < 50) {
                    // Each star moves 3w over 50 steps, so the one starting at x = w ends at -2w
                    // and the other ends at 2w.
                    cut_in_star1.transform.localPosition -= new UnityEngine.Vector3(w * 3f / 50f, 0f, 0f);
                    cut_in_star2.transform.localPosition += new UnityEngine.Vector3(w * 3f / 50f, 0f, 0f);
                }
                if (skill_wait_time == 50) {
                    cut_in_star1.Stop();
                    cut_in_star2.Stop();
                    cut_in_star1.gameObject.SetActive(false);
                    cut_in_star2.gameObject.SetActive(false);
                }
                // Steps 51 to 70 take 0.05 alpha from the image and 0.025 from the dimmer. Over 20
                // steps they go from 1.0 and 0.5 down to 0 together.
                if (skill_wait_time > 50 && skill_wait_time < 71) {
                    UnityEngine.UI.Image cutInImage = cut_in_img.GetComponent<UnityEngine.UI.Image>();
                    cutInImage.color = cutInImage.color - new UnityEngine.Color(0f, 0f, 0f, 0.05f);
                    UnityEngine.UI.Image alphaImage = cut_in_alpha.GetComponent<UnityEngine.UI.Image>();
                    alphaImage.color = alphaImage.color - new UnityEngine.Color(0f, 0f, 0f, 0.025f);
                }
                skill_wait_time++;
                // At step 72 the cut-in ends, get_gia_system runs with get_gia_blurring = 1, and
                // the skill effect state 123 starts. chara_type 1, 2 or 3 selects character
                // animation 20, 21 or 22. If the idle animation 13 is playing, the value goes to
                // the back slot instead.
                if (skill_wait_time == 72) {
                    cut_in_alpha.SetActive(false);
                    cut_in_img.SetActive(false);
                    switchcount = 123;
                    skill_wait_time = 0;
                    get_gia_blurring = 1;
                    get_gia_system();
                    operation_flaf = true;
                    chara_anime_movetime = 0;
                    if (chara_type == 1) {
                        if (chara_anime_sesshon == 13) {
                            chara_back_anime_sesshon = 20;
                        } else {
                            chara_anime_sesshon = 20;
                        }
                    }
                    if (chara_type == 2) {
                        if (chara_anime_sesshon == 13) {
                            chara_back_anime_sesshon = 21;
                        } else {
                            chara_anime_sesshon = 21;
                        }
                    }
                    if (chara_type == 3) {
                        if (chara_anime_sesshon == 13) {
                            chara_back_anime_sesshon = 22;
                        } else {
                            chara_anime_sesshon = 22;
                        }
                    }
                    player_chara_anime = true;
                }
                break;
            // Runs the effect for the current skill_type. Types 1, 2, 3 and 5 each end by going to
            // wrap-up state 124.
            case 123:
                // Type 5 calls bome_dataSetUP every step and finishes at step 80.
                if (skill_type == 5) {
                    bome_dataSetUP();
                    if (skill_wait_time == 80) {
                        panel_tap_count = 0;
                        switchcount = 124;
                    }
                }
                if (skill_type == 1) {
                    // On step 0, type 1 claims the first free uniE_anime slot (value 0) for the
                    // target panel's drawable index and turns on uniE_anime_flag so uni_animation
                    // runs. The search stops after MAIN_PANEL slots; if none is free, no slot is
                    // claimed but the effect still plays at the panel. The panel's sprite changes
                    // at once for panel_chenge_num 2, 3 or 4.
                    if (skill_wait_time == 0) {
                        bool searching = true;
                        int slot = 0;
                        while (searching) {
                            if (uniE_anime[slot] == 0) {
                                if (menu.player_se && !special_panel_05.isPlaying) {
                                    special_panel_05.PlayOneShot(special_panel_05.clip);
                                }
                                searching = false;
                                uniE_anime_flag = true;
                                uniE_anime[slot] = panelToDrawable[skill_targetX, skill_targetY];
                                uniE_anime_time[slot] = 0;
                                uniE_count++;
                            }
                            slot++;
                            if (slot >= MAIN_PANEL) {
                                break;
                            }
                        }
                        uniE_set[panelToDrawable[skill_targetX, skill_targetY]].transform.localPosition = _instance[panelToDrawable[skill_targetX, skill_targetY]].transform.localPosition;
                        uniE_set[panelToDrawable[skill_targetX, skill_targetY]].gameObject.SetActive(true);
                        uniE_set[panelToDrawable[skill_targetX, skill_targetY]].Play();
                        UnityEngine.GameObject panelImage = _instance[checks].transform.Find("Image").gameObject;
                        if (panel_chenge_num == 2) {
                            panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image1;
                        }
                        if (panel_chenge_num == 3) {
                            panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image2;
                        }
                        if (panel_chenge_num == 4) {
                            panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image7;
                        }
                    }
                    // At step 51, type 1 writes the new special type into unique_panel, clears the
                    // cell's colour and restores the panel's scale. It then switches skill_type to
                    // 5 so that state 124 takes the falling path for this skill.
                    if (skill_wait_time == 51) {
                        unique_panel[checks] = panel_chenge_num;
                        panelToColor[skill_targetX, skill_targetY] = 0;
                        skill_type = 5;
                        panel_tap_count = 0;
                        switchcount = 124;
                        _instance[checks].transform.localScale = new UnityEngine.Vector3(pW, pW, 1f);
                    }
                }
                if (skill_type == 2) {
                    if (skill_wait_time == 0) {
                        // Type 2 exchanges two panels. After the first tap it marks the panel,
                        // sets the prompt text and goes back to selection state 122. After the
                        // second tap it marks that panel too, and the animation below runs.
                        if (panel_tap_count == 1) {
                            int firstPanel = skill_target_pNum[panel_tap_count - 1];
                            UnityEngine.GameObject selectMark = _instance[firstPanel].transform.Find("backImage").gameObject;
                            selectMark.SetActive(true);
                            UnityEngine.GameObject tapText = skill_p_tap.transform.Find("Text").gameObject;
                            tapText.GetComponent<UnityEngine.UI.Text>().text = "２つ目のパネルを選択してください";
                            skill_p_tap.SetActive(true);
                            message.SetActive(true);
                            switchcount = 122;
                        }
                        if (panel_tap_count == 2) {
                            int secondPanel = skill_target_pNum[panel_tap_count - 1];
                            UnityEngine.GameObject selectMark = _instance[secondPanel].transform.Find("backImage").gameObject;
                            selectMark.SetActive(true);
                        }
                    }
                    // Both panels shrink by pW / 16 on steps 2 to 15, 14 steps down to pW / 8.
                    // They swap images at step 16, grow by pW / 16 on steps 16 to 30, and are
                    // reset to exactly pW at step 32.
                    if (skill_wait_time > 1 && skill_wait_time < 16) {
                        int panel = skill_target_pNum[0];
                        _instance[panel].transform.localScale -= new UnityEngine.Vector3(pW / 16f, pW / 16f, 0f);
                        panel = skill_target_pNum[1];
                        _instance[panel].transform.localScale -= new UnityEngine.Vector3(pW / 16f, pW / 16f, 0f);
                    } else if (skill_wait_time >= 16 && skill_wait_time < 31) {
                        if (skill_wait_time == 16) {
                            UnityEngine.GameObject panelImage = _instance[skill_target_pNum[1]].transform.Find("Image").gameObject;
                            // Each panel takes the other's look. A cell with colour 0 and a
                            // special type shows that type's sprite: 1 is b_image4, 2 b_image1, 3
                            // b_image2, 4 b_image7, 5 b_image3 and 7 b_image6. Colours 1 to 5 show
                            // sp_image1 to sp_image5. Only the sprites change here; the board data
                            // is swapped in state 124.
                            if (panelToColor[skill_targetX_box[0], skill_targetY_box[0]] == 0 && unique_panel[skill_target_pNum[0]] > 0) {
                                int uniqueType = unique_panel[skill_target_pNum[0]];
                                if (uniqueType == 1) {
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image4;
                                }
                                if (uniqueType == 2) {
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image1;
                                }
                                if (uniqueType == 3) {
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image2;
                                }
                                if (uniqueType == 5) {
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image3;
                                }
                                if (uniqueType == 4) {
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image7;
                                }
                                if (uniqueType == 7) {
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image6;
                                }
                            }
                            if (panelToColor[skill_targetX_box[0], skill_targetY_box[0]] == 1) {
                                panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image1;
                            }
                            if (panelToColor[skill_targetX_box[0], skill_targetY_box[0]] == 2) {
                                panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image2;
                            }
                            if (panelToColor[skill_targetX_box[0], skill_targetY_box[0]] == 3) {
                                panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image3;
                            }
                            if (panelToColor[skill_targetX_box[0], skill_targetY_box[0]] == 4) {
                                panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image4;
                            }
                            if (panelToColor[skill_targetX_box[0], skill_targetY_box[0]] == 5) {
                                panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image5;
                            }
                            panelImage = _instance[skill_target_pNum[0]].transform.Find("Image").gameObject;
                            if (panelToColor[skill_targetX_box[1], skill_targetY_box[1]] == 0 && unique_panel[skill_target_pNum[1]] > 0) {
                                int uniqueType = unique_panel[skill_target_pNum[1]];
                                if (uniqueType == 1) {
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image4;
                                }
                                if (uniqueType == 2) {
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image1;
                                }
                                if (uniqueType == 3) {
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image2;
                                }
                                if (uniqueType == 5) {
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image3;
                                }
                                if (uniqueType == 4) {
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image7;
                                }
                                if (uniqueType == 7) {
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = b_image6;
                                }
                            }
                            if (panelToColor[skill_targetX_box[1], skill_targetY_box[1]] == 1) {
                                panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image1;
                            }
                            if (panelToColor[skill_targetX_box[1], skill_targetY_box[1]] == 2) {
                                panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image2;
                            }
                            if (panelToColor[skill_targetX_box[1], skill_targetY_box[1]] == 3) {
                                panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image3;
                            }
                            if (panelToColor[skill_targetX_box[1], skill_targetY_box[1]] == 4) {
                                panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image4;
                            }
                            if (panelToColor[skill_targetX_box[1], skill_targetY_box[1]] == 5) {
                                panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image5;
                            }
                        }
                        int panel = skill_target_pNum[0];
                        _instance[panel].transform.localScale += new UnityEngine.Vector3(pW / 16f, pW / 16f, 0f);
                        panel = skill_target_pNum[1];
                        _instance[panel].transform.localScale += new UnityEngine.Vector3(pW / 16f, pW / 16f, 0f);
                    }
                    if (skill_wait_time == 32) {
                        panel_tap_count = 0;
                        switchcount = 124;
                        _instance[skill_target_pNum[0]].transform.localScale = new UnityEngine.Vector3(pW, pW, 1f);
                        UnityEngine.GameObject selectMark = _instance[skill_target_pNum[0]].transform.Find("backImage").gameObject;
                        selectMark.SetActive(false);
                        _instance[skill_target_pNum[1]].transform.localScale = new UnityEngine.Vector3(pW, pW, 1f);
                        selectMark = _instance[skill_target_pNum[1]].transform.Find("backImage").gameObject;
                        selectMark.SetActive(false);
                    }
                }
                // Type 3 plays the hit effect on the last tapped panel at step 0 and finishes at
                // step 30. The damage itself is applied in state 124.
                if (skill_type == 3) {
                    if (skill_wait_time == 0) {
                        int hitPanel = skill_target_pNum[panel_tap_count - 1];
                        hunmerE[0].transform.localPosition = _instance[hitPanel].transform.localPosition;
                        hunmerE[0].gameObject.SetActive(true);
                        hunmerE[0].Play();
                    } else if (skill_wait_time == 30) {
                        panel_tap_count = 0;
                        switchcount = 124;
                    }
                }
                skill_wait_time++;
                break;
            // Wraps up any skill. It resets the counters, sets skill_tapOn and the fall checks,
            // empties the skill count and returns the gauge to its base look. Types 2, 3 and 5
            // then apply their board change and send play to state 4, or to 7 for type 5 when
            // copulation_moveFlag is set, replacing the default hand-over to 125.
            case 124:
                skill_wait_time = 0;
                panel_tap_count = 0;
                wait_time = 0;
                skill_tapOn = true;
                FallCheck = true;
                ef_FallCheck = true;
                UnityEngine.GameObject metaLite = skill_gage.transform.Find("meta_lite").gameObject;
                metaLite.SetActive(false);
                UnityEngine.GameObject iconBack = skill_gage.transform.Find("skill_icon_back").gameObject;
                iconBack.SetActive(false);
                UnityEngine.GameObject skillMax = skill_gage.transform.Find("skill_max").gameObject;
                skillMax.SetActive(false);
                UnityEngine.GameObject skillIcon = skill_gage.transform.Find("skill_icon").gameObject;
                skillIcon.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 1f);
                switchcount = 125;
                chara_requirement = 0;
                string skillText = database_E_text;
                // A pending skill_max_action of 1 moves to 2 and starts skill_max_setup through
                // sma_flag.
                if (skill_max_action == 1) {
                    skill_max_action = 2;
                    sma_flag = true;
                }
                // chara_requirement was just set to 0, so skill_gage_num is 0 and the gauge fill
                // returns to its 0.2 base.
                skill_gage_num = chara_requirement * 0.49f / (database_charaRN * 0.49f) * 0.49f;
                UnityEngine.GameObject gaugeFill = skill_gage.transform.Find("meta").gameObject;
                gaugeFill.GetComponent<UnityEngine.UI.Image>().fillAmount = 0.2f + skill_gage_num;
                // The text states how many units are still missing, database_charaRN -
                // chara_requirement. When that count is already met, chara_requirement is clamped
                // to database_charaRN and the ready markers on the gauge are shown.
                if (chara_requirement < database_charaRN) {
                    string baseText = skillText;
                    skillText = string.Concat(new object[]{baseText, "\nあと", database_charaRN - chara_requirement, "個で使用可能"});
                } else {
                    chara_requirement = database_charaRN;
                    skillText += "\n使用可能";
                    UnityEngine.GameObject liteObject = skill_gage.transform.Find("meta_lite").gameObject;
                    liteObject.SetActive(true);
                    UnityEngine.GameObject backObject = skill_gage.transform.Find("skill_icon_back").gameObject;
                    backObject.SetActive(true);
                    UnityEngine.GameObject maxObject = skill_gage.transform.Find("skill_max").gameObject;
                    maxObject.SetActive(true);
                }
                if (skill_type == 1) {
                    unique_panel[checks] = panel_chenge_num;
                    panelToColor[skill_targetX, skill_targetY] = 0;
                    checks = 0;
                    tap_time = 0f;
                }
                if (skill_type == 2) {
                    checks = 0;
                    tap_time = 0f;
                    // Swaps colour and special type between the two chosen cells, while each cell
                    // keeps its own drawable index. This matches the sprite swap done at step 16
                    // of state 123, so picture and data agree before the fall check.
                    int secondColor = panelToColor[skill_targetX_box[1], skill_targetY_box[1]];
                    int firstUnique = unique_panel[skill_target_pNum[0]];
                    panelToDrawable[skill_targetX_box[1], skill_targetY_box[1]] = skill_target_pNum[1];
                    unique_panel[skill_target_pNum[0]] = unique_panel[skill_target_pNum[1]];
                    panelToColor[skill_targetX_box[1], skill_targetY_box[1]] = panelToColor[skill_targetX_box[0], skill_targetY_box[0]];
                    panelToDrawable[skill_targetX_box[0], skill_targetY_box[0]] = skill_target_pNum[0];
                    unique_panel[skill_target_pNum[1]] = firstUnique;
                    panelToColor[skill_targetX_box[0], skill_targetY_box[0]] = secondColor;
                    panelMovecheck = true;
                    switchcount = 4;
                }
                // Type 3 damages the obstacle at the target by obstacle_damage, or deletes the
                // panel when there is no obstacle.
                if (skill_type == 3) {
                    checks = 0;
                    tap_time = 0f;
                    if (obstacle_panel[skill_targetX_box[0], skill_targetY_box[0]] > 0) {
                        obstacle_damege_panel(skill_targetX_box[0], skill_targetY_box[0], 2, obstacle_damage);
                        panelMovecheck = true;
                        switchcount = 4;
                    } else {
                        new_panel_del(skill_targetX_box[0], skill_targetY_box[0]);
                        panelMovecheck = true;
                        switchcount = 4;
                    }
                }
                // Type 5 sets wait_time to WAIT_MAX_TIME and starts the fall at once.
                if (skill_type == 5) {
                    wait_time = WAIT_MAX_TIME;
                    panelMovecheck = true;
                    falling_flag = true;
                    panel_movement();
                    switchcount = 4;
                    checks = 0;
                    tap_time = 0f;
                    if (copulation_moveFlag) {
                        switchcount = 7;
                    }
                }
                break;
            case 125:
                // One-step state that clears skill_tapOn, so skill_tapOn stays true for exactly
                // one step after state 124, then play returns to idle.
                skill_tapOn = false;
                switchcount = 2;
                break;
            // Idle state that waits for the player's move. If nothing is playing, it starts enemy
            // animation 9 and character animation 13; these are the values other states check
            // before writing to the back slots.
            case 2:
                if (!enemy_action) {
                    enemy_a_num = 9;
                    enemy_action = true;
                }
                if (!player_chara_anime) {
                    chara_anime_sesshon = 13;
                    player_chara_anime = true;
                }
                // tap_checks is cleared once tap_checkout passes 30, that is after 31 steps.
                if (tap_checks > 0) {
                    tap_checkout++;
                    if (tap_checkout > 30) {
                        tap_checkout = 0;
                        tap_checks = 0;
                    }
                }
                // Hint after a long idle. With control_number set, the control panel appears over
                // that panel at idle step 180. Its next_panel is offset one unit in control_way's
                // direction: 1 is +x, 2 is -x, 3 is +y, 4 is -y and 0 is none.
                if (control_number > 0) {
                    if (control_time < 180) {
                        control_time++;
                    } else if (control_time == 180) {
                        control_panel.SetActive(true);
                        control_panel.transform.localPosition = _instance[control_number].transform.localPosition;
                        UnityEngine.GameObject nextPanel = control_panel.transform.Find("next_panel").gameObject;
                        if (control_way == 1) {
                            nextPanel.transform.localPosition = new UnityEngine.Vector3(1f, 0f, 0f);
                        }
                        if (control_way == 2) {
                            nextPanel.transform.localPosition = new UnityEngine.Vector3(-1f, 0f, 0f);
                        }
                        if (control_way == 3) {
                            nextPanel.transform.localPosition = new UnityEngine.Vector3(0f, 1f, 0f);
                        }
                        if (control_way == 4) {
                            nextPanel.transform.localPosition = new UnityEngine.Vector3(0f, -1f, 0f);
                        }
                        if (control_way == 0) {
                            nextPanel.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
                        }
                        // The hint starts at alpha 0.64705884 and then pulses. Steps 181 to 239
                        // subtract 0.010784314 each (59 steps, leaving about 0.011) and steps 240
                        // to 298 add it back. control_time then jumps back to 181 to repeat.
                        control_panel.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(0.3529412f, 1f, 0.6f, 0.64705884f);
                        nextPanel.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(0.3529412f, 1f, 0.6f, 0.64705884f);
                        control_time++;
                    } else if (control_time < 240) {
                        UnityEngine.GameObject nextPanel = control_panel.transform.Find("next_panel").gameObject;
                        UnityEngine.UI.Image panelImage = control_panel.GetComponent<UnityEngine.UI.Image>();
                        panelImage.color = panelImage.color - new UnityEngine.Color(0f, 0f, 0f, 0.010784314f);
                        UnityEngine.UI.Image nextImage = nextPanel.GetComponent<UnityEngine.UI.Image>();
                        nextImage.color = nextImage.color - new UnityEngine.Color(0f, 0f, 0f, 0.010784314f);
                        control_time++;
                    } else if (control_time < 299) {
                        UnityEngine.GameObject nextPanel = control_panel.transform.Find("next_panel").gameObject;
                        UnityEngine.UI.Image panelImage = control_panel.GetComponent<UnityEngine.UI.Image>();
                        panelImage.color = panelImage.color + new UnityEngine.Color(0f, 0f, 0f, 0.010784314f);
                        UnityEngine.UI.Image nextImage = nextPanel.GetComponent<UnityEngine.UI.Image>();
                        nextImage.color = nextImage.color + new UnityEngine.Color(0f, 0f, 0f, 0.010784314f);
                        control_time++;
                    } else {
                        control_time = 181;
                    }
                    // While the hint shows, the hinted panel nudges along control_way in four legs
                    // of 10 steps. Each leg moves bpW * 0.02 per step, so 0.2 * bpW per leg, and
                    // the legs alternate direction, so the panel returns to its place. It then
                    // rests until control_pm_time passes 70, which makes the cycle 71 steps long.
                    if (control_time > 180) {
                        if (control_way == 1) {
                            if (control_pm_time < 10f) {
                                _instance[control_number].transform.localPosition += new UnityEngine.Vector3(bpW * 0.2f / 10f, 0f, 0f);
                            } else if (control_pm_time < 20f) {
                                _instance[control_number].transform.localPosition -= new UnityEngine.Vector3(bpW * 0.2f / 10f, 0f, 0f);
                            } else if (control_pm_time < 30f) {
                                _instance[control_number].transform.localPosition += new UnityEngine.Vector3(bpW * 0.2f / 10f, 0f, 0f);
                            } else if (control_pm_time < 40f) {
                                _instance[control_number].transform.localPosition -= new UnityEngine.Vector3(bpW * 0.2f / 10f, 0f, 0f);
                            }
                        }
                        if (control_way == 2) {
                            if (control_pm_time < 10f) {
                                _instance[control_number].transform.localPosition -= new UnityEngine.Vector3(bpW * 0.2f / 10f, 0f, 0f);
                            } else if (control_pm_time < 20f) {
                                _instance[control_number].transform.localPosition += new UnityEngine.Vector3(bpW * 0.2f / 10f, 0f, 0f);
                            } else if (control_pm_time < 30f) {
                                _instance[control_number].transform.localPosition -= new UnityEngine.Vector3(bpW * 0.2f / 10f, 0f, 0f);
                            } else if (control_pm_time < 40f) {
                                _instance[control_number].transform.localPosition += new UnityEngine.Vector3(bpW * 0.2f / 10f, 0f, 0f);
                            }
                        }
                        if (control_way == 3) {
                            if (control_pm_time < 10f) {
                                _instance[control_number].transform.localPosition += new UnityEngine.Vector3(0f, bpW * 0.2f / 10f, 0f);
                            } else if (control_pm_time < 20f) {
                                _instance[control_number].transform.localPosition -= new UnityEngine.Vector3(0f, bpW * 0.2f / 10f, 0f);
                            } else if (control_pm_time < 30f) {
                                _instance[control_number].transform.localPosition += new UnityEngine.Vector3(0f, bpW * 0.2f / 10f, 0f);
                            } else if (control_pm_time < 40f) {
                                _instance[control_number].transform.localPosition -= new UnityEngine.Vector3(0f, bpW * 0.2f / 10f, 0f);
                            }
                        }
                        if (control_way == 4) {
                            if (control_pm_time < 10f) {
                                _instance[control_number].transform.localPosition -= new UnityEngine.Vector3(0f, bpW * 0.2f / 10f, 0f);
                            } else if (control_pm_time < 20f) {
                                _instance[control_number].transform.localPosition += new UnityEngine.Vector3(0f, bpW * 0.2f / 10f, 0f);
                            } else if (control_pm_time < 30f) {
                                _instance[control_number].transform.localPosition -= new UnityEngine.Vector3(0f, bpW * 0.2f / 10f, 0f);
                            } else if (control_pm_time < 40f) {
                                _instance[control_number].transform.localPosition += new UnityEngine.Vector3(0f, bpW * 0.2f / 10f, 0f);
                            }
                        }
                        control_pm_time++;
                        if (control_pm_time > 70f) {
                            control_pm_time = 0f;
                        }
                    }
                }
                break;
            case 3:
                // States 3 and 33 call their movement handlers only while panelMovecheck is set.
                if (panelMovecheck) {
                    Movement_ChengSet();
                }
                break;
            case 33:
                if (panelMovecheck) {
                    UnionMovement_ChengSet();
                }
                break;
            case 30:
                // Waits until colour bombs and delete checks are done, then starts the fall.
                // farst_flag and del_fallcheck are cleared so that state 4 waits out its delay
                // before calling MovementSet.
                if (!color_bom_flag && !color_bom_oll_flag && !delkey_check) {
                    ef_FallCheck = true;
                    panel_movement();
                    switchcount = 4;
                    farst_flag = false;
                    del_fallcheck = false;
                    FallCheck = true;
                }
                break;
            case 4:
                // While panels move, MovementSet runs only when FallCheck, farst_flag and
                // ef_FallCheck are all set. farst_flag comes back only after del_count passes 30 +
                // panel_move_timelag, e.g. after 41 steps with a lag of 10, and the lag is then
                // reset. When panelMovecheck clears, play goes to turn-end state 11.
                if (panelMovecheck) {
                    if (FallCheck && farst_flag && ef_FallCheck) {
                        MovementSet();
                    }
                    if (!del_fallcheck) {
                        del_count++;
                        if (del_count > 30 + panel_move_timelag) {
                            rainbow_check = false;
                            panel_move_timelag = 0;
                            del_count = 0;
                            if (uptest == 55 && farst_flag) {
                                uptest = 0;
                            }
                            farst_flag = true;
                            del_fallcheck = true;
                        }
                    }
                    bound();
                } else {
                    test_count = 1;
                    switchcount = 11;
                }
                wait_time++;
                break;
            case 5:
                // Resolves the board after movement. If copulation_moveFlag is set, play goes to
                // state 7 first. Otherwise special panels are handled, movementdata_f is cleared
                // for every panel, and the colour check follows: state 6 if check_color_set_unique
                // leaves unique_add_flag set, otherwise 30.
                tap_time = 0f;
                if (copulation_moveFlag) {
                    switchcount = 7;
                } else if (!color_bom_flag) {
                    unique_flag = false;
                    unique_operation(0);
                    for (int panelIndex = 0; panelIndex < MAIN_PANEL; panelIndex++) {
                        movementdata_f[panelIndex] = 0f;
                    }
                    falling_flag = true;
                    if (unique_add_flag) {
                        check_color_set_unique();
                        if (unique_add_flag) {
                            switchcount = 6;
                        } else {
                            switchcount = 30;
                        }
                    } else if (!color_bom_flag) {
                        check_color_set();
                        switchcount = 30;
                    }
                }
                break;
            case 6:
                // Plays the special-panel animation: unique_panel_setup on the first step and
                // unique_panel_reset on the sixth, then fall state 30. Traced by step,
                // unique_panel_animeTime reads 0, 2, 3, 4, 5 and 6, and the reset runs when it
                // reads 6.
                if (unique_panel_animeTime == 0) {
                    unique_panel_setup();
                    unique_panel_animeTime++;
                }
                if (unique_panel_animeTime > 5) {
                    unique_panel_reset();
                    switchcount = 30;
                } else {
                    unique_panel_animeTime++;
                }
                break;
            case 7:
                // Runs copulation_move each step until copulation_moveFlag clears, then returns to
                // 5.
                if (copulation_moveFlag) {
                    copulation_move();
                } else {
                    switchcount = 5;
                }
                break;
            case 111:
                // Erosion spread. On step 0, one of erosio_count candidate panels is picked at
                // random, shrunk to 0 and given the obstacle sprite. The grid scan places it at
                // the first cell whose obstacle_erosion_c holds that panel. The scan clears
                // obstacle_erosion_c on every cell as it goes, so no mark carries over to the next
                // spread.
                if (wait_time == 0) {
                    if (menu.player_se) {
                        lava_panel01.PlayOneShot(lava_panel01.clip);
                    }
                    erosio_num = UnityEngine.Random.Range(0, erosio_count);
                    _instance[erosio_target_panel[erosio_num]].transform.localScale = new UnityEngine.Vector3(0f, 0f, 1f);
                    UnityEngine.GameObject panelImage = _instance[erosio_target_panel[erosio_num]].transform.Find("Image").gameObject;
                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = obs_image1;
                    bool placed = false;
                    for (int x = 0; x < MAX_X; x++) {
                        for (int y = 0; y < MAX_Y; y++) {
                            if (!placed && obstacle_erosion_c[x, y] == erosio_target_panel[erosio_num]) {
                                // A panel that was removed earlier is brought back. It is
                                // reactivated at the cell's position and linked in
                                // panelToDrawable. back_delcount is decremented first, and the
                                // back_delpanel entry at the new count is then set to 0.
                                if (!_instance[erosio_target_panel[erosio_num]].gameObject.activeSelf) {
                                    _instance[erosio_target_panel[erosio_num]].gameObject.SetActive(true);
                                    _instance[erosio_target_panel[erosio_num]].transform.localPosition = new UnityEngine.Vector3(setPanelPos[x], setPanelPos[y], 0f);
                                    back_delcount--;
                                    panelToDrawable[x, y] = erosio_target_panel[erosio_num];
                                    back_delpanel[back_delcount] = 0;
                                    _instance[erosio_target_panel[erosio_num]].transform.localScale = new UnityEngine.Vector3(0f, 0f, 1f);
                                    panelImage = _instance[erosio_target_panel[erosio_num]].transform.Find("Image").gameObject;
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = obs_image1;
                                }
                                // The cell becomes obstacle 3 with type, strength and block all 1,
                                // and loses its colour and its special type.
                                obstacle_panel[x, y] = 3;
                                obstacle_type[x, y] = 1;
                                obstacle_strength[x, y] = 1;
                                obstacle_block[x, y] = 1;
                                panelToColor[x, y] = 0;
                                unique_panel[panelToDrawable[x, y]] = 0;
                                placed = true;
                            }
                            obstacle_erosion_c[x, y] = 0;
                        }
                    }
                }
                // The panel grows by pW / 30 on steps 0 to 30 and is set to exactly pW at step 31.
                if (wait_time < 31) {
                    _instance[erosio_target_panel[erosio_num]].transform.localScale += new UnityEngine.Vector3(pW / 30f, pW / 30f, 0f);
                }
                wait_time++;
                if (wait_time == 31) {
                    // At step 31, every clear target of kind 4 with target_corrosion 1 counts one
                    // more and its text is updated. The candidate list is then cleared, the hint
                    // is recomputed and play returns to idle.
                    for (int clearIndex = 0; clearIndex < gameclear; clearIndex++) {
                        if (gameclear_target[clearIndex] == 4 && target_corrosion[clearIndex] == 1) {
                            gameclear_count_e[clearIndex]++;
                            target_text[clearIndex].text = string.Concat(string.Empty, gameclear_count_e[clearIndex]);
                        }
                    }
                    _instance[erosio_target_panel[erosio_num]].transform.localScale = new UnityEngine.Vector3(pW, pW, 1f);
                    for (int slot = 0; slot < erosio_count; slot++) {
                        erosio_target_panel[slot] = 0;
                    }
                    control_panel_reset(2);
                    control_check();
                    erosio_count = 0;
                    wait_time = 0;
                    switchcount = 2;
                    // When control_check leaves control_number at 0, panel_shafl_check tests the
                    // board cell by cell. The scan stops at the first cell that sets
                    // shafl_check_nums; setting x = MAX_X ends the outer loop after the break. A
                    // hit leads to shuffle state 50. With no hit and the game not cleared, play
                    // goes to game over with gameover_setnum 20 and a failure is counted.
                    if (control_number == 0) {
                        wait_time = 0;
                        switchcount = 50;
                        shafl_check_nums = string.Empty;
                        shafl_panel_count = 0;
                        for (int x = 0; x < MAX_X; x++) {
                            for (int y = 0; y < MAX_Y; y++) {
                                if (panelToColor[x, y] > 0 && obstacle_panel[x, y] == 0 && panelToDrawable[x, y] > 0) {
                                    panel_shafl_check(x, y);
                                }
                                if (shafl_check_nums != string.Empty) {
                                    x = MAX_X;
                                    break;
                                }
                            }
                        }
                        if (shafl_check_nums != string.Empty) {
                            switchcount = 50;
                        } else if (!gameclear_flag) {
                            serihu_flag = false;
                            shafl_out = true;
                            switchcount = 20;
                            gameover_settime = 0;
                            gameover_setnum = 20;
                            total_failure++;
                        }
                    }
                }
                break;
            case 11:
                // Turn end. It waits until deletion effects, shake, painting and shot are all
                // done, then starts the score movement, re-enables flicks and clears the bound
                // flags.
                conbo_finish = false;
                if (!panel_deleffect_flag && !shake_flag && !painting_flag && !shot_flag) {
                    score_move_time = 0f;
                    score_move_flag = true;
                    FallCheck = false;
                    flick_flag = true;
                    for (int panelIndex = 0; panelIndex < MAIN_PANEL; panelIndex++) {
                        bound_flag[panelIndex] = false;
                    }
                    // On the first turn end that finds operation_flaf set, with debug 0, it posts
                    // the life use and, if items were set, the item choices. life_out stops this
                    // from repeating.
                    if (!life_out && operation_flaf) {
                        System.Collections.Generic.Dictionary<string, string> lifeForm = new System.Collections.Generic.Dictionary<string, string>();
                        lifeForm.Add("uuid", start.gameids);
                        lifeForm.Add("event_stages", string.Concat(string.Empty, event_stages));
                        lifeForm.Add("rankup_stages", string.Concat(string.Empty, rankup_stages));
                        string lifeUrl = "https://api.example/setup/egios_returns/game_start_life.php";
                        if (debug == 0) {
                            base.StartCoroutine(HttpPost(lifeUrl, lifeForm));
                            if (setPlayerItem > 0) {
                                string itemUrl = "https://api.example/setup/egios_returns/item.php";
                                System.Collections.Generic.Dictionary<string, string> itemForm = new System.Collections.Generic.Dictionary<string, string>();
                                itemForm.Add("uuid", start.gameids);
                                itemForm.Add("setPlayerItem", string.Concat(string.Empty, setPlayerItem));
                                itemForm.Add("item_setcheck1", string.Concat(string.Empty, menu.item_setcheck[1]));
                                itemForm.Add("item_setcheck2", string.Concat(string.Empty, menu.item_setcheck[2]));
                                itemForm.Add("item_setcheck3", string.Concat(string.Empty, menu.item_setcheck[3]));
                                itemForm.Add("item_setcheck4", string.Concat(string.Empty, menu.item_setcheck[4]));
                                itemForm.Add("item_setcheck5", string.Concat(string.Empty, menu.item_setcheck[5]));
                                base.StartCoroutine(HttpPost(itemUrl, itemForm));
                            }
                        }
                        life_out = true;
                    }
                    unique_panel_animeTime = 0;
                    panel_count = 0;
                    wait_time = 0;
                    movecheck = false;
                    switchcount = 2;
                    gravity = 0;
                    item_flag = false;
                    skill_tapOn = false;
                    // Counts met targets. Kind 4 is met when its count is at or below 0. Kind 1 is
                    // met when count_s reaches the target; the count is then clamped and flagged.
                    // Kind 2 is met when count_e reaches the target or the target is 0, and kind 3
                    // when count_e reaches the target. The round is cleared only when every target
                    // is met; otherwise a combo of 7 or more with no takara drops starts serihu.
                    bool cleared = false;
                    int achieved = 0;
                    control_panel_reset(2);
                    control_check();
                    for (int clearIndex = 0; clearIndex < gameclear; clearIndex++) {
                        if (gameclear_target[clearIndex] == 4 && gameclear_count_e[clearIndex] <= 0) {
                            achieved++;
                        }
                        if (gameclear_target[clearIndex] == 1 && gameclear_count_s[clearIndex] >= gametarget_count[clearIndex]) {
                            gameclear_count_s[clearIndex] = gametarget_count[clearIndex];
                            gameclear_check[clearIndex] = true;
                            achieved++;
                        }
                        if (gameclear_target[clearIndex] == 2) {
                            if (gameclear_count_e[clearIndex] >= gametarget_count[clearIndex] || gametarget_count[clearIndex] == 0) {
                                achieved++;
                            }
                        }
                        if (gameclear_target[clearIndex] == 3 && gameclear_count_e[clearIndex] >= gametarget_count[clearIndex]) {
                            achieved++;
                        }
                    }
                    if (achieved >= gameclear) {
                        cleared = true;
                    } else if (conbo_num >= 7 && takara_drop_count == 0) {
                        serihu_time = 0;
                        serihu_flag = true;
                    }
                    conbo_num = 0;
                    back_conbo_num = 0;
                    // On clear, the round counter rises, capped at raund_set, and the enemy gets
                    // animation 200. With clear_setnum above 1, clear state 13 takes over.
                    if (cleared) {
                        if (raund_clear_num < raund_set) {
                            raund_clear_num++;
                        }
                        if (!gameclear_flag) {
                            enemy_action = true;
                            if (enemy_a_num == 9) {
                                enemy_back_a_num = 200;
                            } else {
                                enemy_a_num = 200;
                            }
                        }
                        gameclear_flag = true;
                        if (clear_setnum > 1) {
                            switchcount = 13;
                        } else {
                            player_finish = true;
                            // In a non-final round with no flicks left, the clear is withdrawn:
                            // the round counter is undone and play goes to game over 100.
                            // Otherwise state 12 drops in the bar for the next round, using image
                            // start_round_img[raund_clear_num - 1], so index 0 after the first
                            // clear. flick_check is cleared, so the next turn end skips erosion.
                            if (raund_clear_num < raund_set) {
                                if (flick_count <= 0) {
                                    switchcount = 20;
                                    enemy_action = true;
                                    enemy_a_num = 100;
                                    enemy_back_a_num = 0;
                                    gameover_settime = 0;
                                    gameover_setnum = 100;
                                    player_finish = false;
                                    serihu_flag = false;
                                    gameclear_flag = false;
                                    serihu_time = 0;
                                    serihu.SetActive(false);
                                    total_failure++;
                                    raund_clear_num--;
                                } else {
                                    enemy_action = true;
                                    if (enemy_a_num == 9) {
                                        enemy_back_a_num = 200;
                                    } else {
                                        enemy_a_num = 200;
                                    }
                                    switchcount = 12;
                                    wait_time = 0;
                                    gameclear_flag = false;
                                    clear_bar.SetActive(true);
                                    clear_bar_img.GetComponent<UnityEngine.UI.Image>().sprite = start_round_img[raund_clear_num - 1];
                                    flick_check = false;
                                }
                            } else {
                                // After the final round the bar shows stage_clear at w / 1080 *
                                // 1078 by w / 1080 * 312, which is 1078 by 312 at w = 1080, and
                                // last_count_flag is set.
                                clear_bar_img.GetComponent<UnityEngine.UI.Image>().sprite = stage_clear;
                                clear_bar_img.GetComponent<UnityEngine.RectTransform>().sizeDelta = new UnityEngine.Vector2(w / 1080f * 1078f, w / 1080f * 312f);
                                clear_bar_img.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
                                clear_bar.SetActive(true);
                                UnityEngine.GameObject barText = clear_bar.transform.Find("Text").gameObject;
                                barText.SetActive(false);
                                flick_check = false;
                                switchcount = 12;
                                last_count_flag = true;
                            }
                            // The victory animation 20, 21 or 22 goes to the back slot when the
                            // idle 13 or the same value is already playing, so a running victory
                            // animation is not restarted. Otherwise it starts from time 0.
                            if (player_finish) {
                                if (chara_type == 1) {
                                    if (chara_anime_sesshon == 13 || chara_anime_sesshon == 20) {
                                        chara_back_anime_sesshon = 20;
                                    } else {
                                        chara_anime_sesshon = 20;
                                        chara_anime_movetime = 0;
                                    }
                                }
                                if (chara_type == 2) {
                                    if (chara_anime_sesshon == 13 || chara_anime_sesshon == 21) {
                                        chara_back_anime_sesshon = 21;
                                    } else {
                                        chara_anime_sesshon = 21;
                                        chara_anime_movetime = 0;
                                    }
                                }
                                if (chara_type == 3) {
                                    if (chara_anime_sesshon == 13 || chara_anime_sesshon == 22) {
                                        chara_back_anime_sesshon = 22;
                                    } else {
                                        chara_anime_sesshon = 22;
                                        chara_anime_movetime = 0;
                                    }
                                }
                                player_chara_anime = true;
                            }
                        }
                    } else if (flick_count <= 0 && !gameclear_flag) {
                        // Not cleared and out of flicks: play goes to game over with
                        // gameover_setnum 100.
                        switchcount = 20;
                        gameover_settime = 0;
                        gameover_setnum = 100;
                        serihu_flag = false;
                        total_failure++;
                    } else if (control_number == 0) {
                        // With no hint and no special panel left, the board is checked for a
                        // possible shuffle in the same way as in state 111.
                        bool noSpecialPanel = true;
                        for (int x = 0; x < MAX_X; x++) {
                            for (int y = 0; y < MAX_Y; y++) {
                                if (panelToDrawable[x, y] > 0 && unique_panel[panelToDrawable[x, y]] > 0 && obstacle_panel[x, y] == 0) {
                                    noSpecialPanel = false;
                                }
                            }
                        }
                        if (noSpecialPanel && !gameclear_flag) {
                            wait_time = 0;
                            switchcount = 50;
                            shafl_check_nums = string.Empty;
                            shafl_panel_count = 0;
                            for (int x = 0; x < MAX_X; x++) {
                                for (int y = 0; y < MAX_Y; y++) {
                                    if (panelToColor[x, y] > 0 && obstacle_panel[x, y] == 0 && panelToDrawable[x, y] > 0) {
                                        panel_shafl_check(x, y);
                                    }
                                    if (shafl_check_nums != string.Empty) {
                                        x = MAX_X;
                                        break;
                                    }
                                }
                            }
                            if (shafl_check_nums != string.Empty) {
                                switchcount = 50;
                            } else if (!gameclear_flag) {
                                serihu_flag = false;
                                shafl_out = true;
                                switchcount = 20;
                                gameover_settime = 0;
                                gameover_setnum = 20;
                                total_failure++;
                            }
                        } else {
                            // Otherwise erosion can spread. erosio_layout runs for every obstacle
                            // 3 cell, but only when erosion remains, erosio_check is clear and
                            // flick_check was already true on entry. Both flags are then reset, so
                            // a turn end that found flick_check false skips erosion once.
                            for (int x = 0; x < MAX_X; x++) {
                                for (int y = 0; y < MAX_Y; y++) {
                                    if (obstacle_panel[x, y] == 3) {
                                        erosio_emaining = true;
                                        x = MAX_X;
                                        y = MAX_Y;
                                        break;
                                    }
                                }
                            }
                            if (erosio_emaining && !erosio_check && flick_check) {
                                bool erosionFound = false;
                                for (int x = 0; x < MAX_X; x++) {
                                    for (int y = 0; y < MAX_Y; y++) {
                                        if (obstacle_panel[x, y] == 3) {
                                            erosionFound = true;
                                            erosio_layout(x, y);
                                        }
                                    }
                                }
                                if (!erosionFound) {
                                    erosio_emaining = false;
                                }
                            }
                            erosio_check = false;
                            flick_check = true;
                        }
                    } else {
                        for (int x = 0; x < MAX_X; x++) {
                            for (int y = 0; y < MAX_Y; y++) {
                                if (obstacle_panel[x, y] == 3) {
                                    erosio_emaining = true;
                                    x = MAX_X;
                                    y = MAX_Y;
                                    break;
                                }
                            }
                        }
                        if (erosio_emaining && !erosio_check && flick_check) {
                            bool erosionFound = false;
                            for (int x = 0; x < MAX_X; x++) {
                                for (int y = 0; y < MAX_Y; y++) {
                                    if (obstacle_panel[x, y] == 3) {
                                        erosionFound = true;
                                        erosio_layout(x, y);
                                    }
                                }
                            }
                            if (!erosionFound) {
                                erosio_emaining = false;
                            }
                        }
                        erosio_check = false;
                        flick_check = true;
                    }
                }
                break;
            case 12:
                // On the final round, with music on, the main music fades by 0.05 per step for 20
                // steps, and the completion music starts at step 20.
                if (raund_clear_num >= raund_set && menu.player_bgm && BGM_chenge < 20) {
                    AudioSource.volume -= 0.05f;
                    BGM_chenge++;
                    if (BGM_chenge == 20) {
                        CompBGM.Play();
                        AudioSource.volume = 0f;
                    }
                }
                // The clear bar drops by (h/2 + 0.15h) * 0.04 per step, so it covers that distance
                // in 25 steps. Once it reaches y 0, touch_on_Event is polled while the enemy is
                // idle.
                if (clear_bar.transform.localPosition.y > 0f) {
                    clear_bar.transform.localPosition -= new UnityEngine.Vector3(0f, (h / 2f + h * 0.3f / 2f) * 0.04f, 0f);
                } else if (!enemy_action) {
                    touch_on_Event();
                }
                break;
            case 14:
                // Slides the board out to the left. The speed rises as w / 30 * 0.1 * t on steps 0
                // to 5, which moves 0.05w in total. It then holds rand_max_moveSpeed on steps 6 to
                // 30. That speed is (w - 0.075w) / 25 = 0.037w, covering 0.925w over those 25
                // steps; with w = 1080 it is about 40 per step.
                if (wait_time == 0) {
                    rand_moveSpeed = 0f;
                    rand_max_moveSpeed = 0f;
                    float distance = w;
                    float step = w / 30f;
                    for (int i = 1; i < 6; i++) {
                        step = w / 20f * (0.1f * i);
                        distance -= step;
                    }
                    rand_max_moveSpeed = distance / 25f;
                    if (menu.player_se) {
                        next_stage01.PlayOneShot(next_stage01.clip);
                    }
                }
                if (wait_time < 31) {
                    if (wait_time < 6) {
                        rand_moveSpeed = w / 30f * (0.1f * wait_time);
                    } else if (wait_time == 6) {
                        rand_moveSpeed = rand_max_moveSpeed;
                    }
                    back_set.transform.localPosition -= new UnityEngine.Vector3(rand_moveSpeed, 0f, 0f);
                    back_settings.transform.localPosition -= new UnityEngine.Vector3(rand_moveSpeed, 0f, 0f);
                    back_waku.transform.localPosition -= new UnityEngine.Vector3(rand_moveSpeed, 0f, 0f);
                    back_panel.transform.localPosition -= new UnityEngine.Vector3(rand_moveSpeed, 0f, 0f);
                    Panel_setting.transform.localPosition -= new UnityEngine.Vector3(rand_moveSpeed, 0f, 0f);
                }
                wait_time++;
                // Step 32 ends the slide and hands over to state 15.
                if (wait_time == 32) {
                    wait_time = 0;
                    switchcount = 15;
                }
                break;
            case 16:
                // New round. For 30 steps the board layers move left by w / 30 each, w in total.
                // At step 30 character animation 12 starts. From step 40 the start sound plays and
                // round_setting runs each step. At step 190 the clear bar is hidden and play
                // returns to idle.
                if (wait_time == 30) {
                    if (chara_anime_sesshon == 13) {
                        chara_back_anime_sesshon = 12;
                    } else {
                        chara_anime_sesshon = 12;
                    }
                    player_chara_anime = true;
                }
                if (wait_time < 30) {
                    back_set.transform.localPosition -= new UnityEngine.Vector3(w / 30f, 0f, 0f);
                    back_settings.transform.localPosition -= new UnityEngine.Vector3(w / 30f, 0f, 0f);
                    back_waku.transform.localPosition -= new UnityEngine.Vector3(w / 30f, 0f, 0f);
                    back_panel.transform.localPosition -= new UnityEngine.Vector3(w / 30f, 0f, 0f);
                    Panel_setting.transform.localPosition -= new UnityEngine.Vector3(w / 30f, 0f, 0f);
                } else if (wait_time == 190) {
                    clear_bar.SetActive(false);
                    switchcount = 2;
                    tap_time = 0f;
                    wait_time = -1;
                }
                if (wait_time == 40) {
                    round_wait_time = 0;
                    if (menu.player_se) {
                        ready_go_01.PlayOneShot(ready_go_01.clip);
                    }
                }
                if (wait_time >= 40) {
                    round_setting();
                }
                wait_time++;
                break;
            case 15:
                // Builds the new stage once wait_time passes 10, that is on the 12th step, and
                // goes to 16. wait_time = -1 plus the increment below makes state 16 start at 0.
                // An enemy count above 1 is reduced by one here, with enemy animation 202.
                if (wait_time > 10) {
                    new_stage_set();
                    switchcount = 16;
                    wait_time = -1;
                    if (enemy_count > 1) {
                        enemy_count--;
                        enemy_a_num = 202;
                        enemy_action = true;
                        enemy_time = 0;
                    }
                }
                wait_time++;
                break;
            case 50:
                // Shuffle. On step 0 every movable panel, meaning colour under 10, a drawable set
                // and no obstacle, gets a random colour.
                if (wait_time == 0) {
                    if (menu.player_se) {
                        shuffle01.PlayOneShot(shuffle01.clip);
                    }
                    shuffleI.SetActive(true);
                    shuffleI.transform.localScale = new UnityEngine.Vector3(0f, 0f, 1f);
                    shuffleI.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1f, 1f, 1f, 1f);
                    for (int x = 0; x < MAX_X; x++) {
                        for (int y = 0; y < MAX_Y; y++) {
                            if (panelToColor[x, y] < 10 && panelToDrawable[x, y] > 0 && obstacle_panel[x, y] == 0) {
                                int newColor = 0;
                                int[] colors = new int[COLOR_SET];
                                // The allowed colours come from field 16 of menu.stage_data, split
                                // on '@'. Each non-empty positive entry at position i adds colour
                                // i + 1, filling colors from index 1, so "1@0@1" gives 1 and 3.
                                // With COLOR_SET 7, colour 6 is also added. color_shuffle then
                                // mixes the list and colors[1] is used. A non-numeric entry makes
                                // int.Parse throw.
                                string[] stageFields = menu.stage_data.Split(new char[]{","[0]});
                                string[] colorFlags = stageFields[16].Split(new char[]{"@"[0]});
                                int colorCount = 1;
                                for (int i = 0; i < colorFlags.Length; i++) {
                                    if (colorFlags[i] != string.Empty && int.Parse(colorFlags[i]) > 0) {
                                        colors[colorCount] = i + 1;
                                        colorCount++;
                                    }
                                }
                                if (COLOR_SET == 7) {
                                    colors[colorCount] = 6;
                                }
                                color_shuffle(colors, COLOR_SET);
                                newColor = colors[1];
                                panelToColor[x, y] = newColor;
                            }
                        }
                    }
                }
                // The shuffle image grows by 0.05 per step for 20 steps to full size, fades on
                // steps 80 to 99 and is hidden at step 101.
                if (wait_time < 20) {
                    shuffleI.transform.localScale += new UnityEngine.Vector3(0.05f, 0.05f, 0f);
                }
                if (wait_time >= 80 && wait_time < 100) {
                    UnityEngine.UI.Image shuffleImage = shuffleI.GetComponent<UnityEngine.UI.Image>();
                    shuffleImage.color = shuffleImage.color - new UnityEngine.Color(0f, 0f, 0f, 0.05f);
                }
                if (wait_time == 101) {
                    shuffleI.SetActive(false);
                }
                // At step 31, while all panels sit at the centre, any panel in a run of 3 or more
                // is recoloured. It takes the first colour from panel_color_box[1] to
                // panel_color_box[COLOR_SET - 1] that count_color_check puts below 3. Sprites for
                // colours 1 to 5 are then applied.
                if (wait_time == 31) {
                    int sameCount = 0;
                    UnityEngine.GameObject panelImage;
                    int[,] checkedPanels = new int[MAX_X, MAX_Y];
                    for (int x = 0; x < MAX_X; x++) {
                        for (int y = 0; y < MAX_Y; y++) {
                            if (panelToColor[x, y] > 0 && panelToColor[x, y] < 10 && obstacle_panel[x, y] == 0 && panelToDrawable[x, y] > 0) {
                                sameCount = count_check(x, y);
                                if (sameCount >= 3 && checkedPanels[x, y] != 1) {
                                    for (int colorIndex = 1; colorIndex < COLOR_SET; colorIndex++) {
                                        int candidateColor = panel_color_box[colorIndex];
                                        int candidateCount = count_color_check(x, y, candidateColor);
                                        if (candidateCount < 3) {
                                            panelToColor[x, y] = candidateColor;
                                            colorIndex = COLOR_SET;
                                        }
                                    }
                                }
                                if (panelToColor[x, y] == 1) {
                                    panelImage = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image1;
                                }
                                if (panelToColor[x, y] == 2) {
                                    panelImage = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image2;
                                }
                                if (panelToColor[x, y] == 3) {
                                    panelImage = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image3;
                                }
                                if (panelToColor[x, y] == 4) {
                                    panelImage = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image4;
                                }
                                if (panelToColor[x, y] == 5) {
                                    panelImage = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                                    panelImage.GetComponent<UnityEngine.SpriteRenderer>().sprite = sp_image5;
                                }
                            }
                        }
                    }
                }
                // Panels gather to the centre cell, setPanelPos[4] on both axes, over steps 0 to
                // 29, each moving 1/30 of its distance per step. On steps 60 to 89 they move back
                // out the same way.
                if (wait_time < 30) {
                    for (int x = 0; x < MAX_X; x++) {
                        for (int y = 0; y < MAX_Y; y++) {
                            if (panelToColor[x, y] < 10 && panelToDrawable[x, y] > 0 && obstacle_panel[x, y] == 0) {
                                float fromX = setPanelPos[x];
                                float fromY = setPanelPos[y];
                                float centerX = setPanelPos[4];
                                float centerY = setPanelPos[4];
                                float stepX = (centerX - fromX) / 30f;
                                float stepY = (centerY - fromY) / 30f;
                                _instance[panelToDrawable[x, y]].transform.localPosition += new UnityEngine.Vector3(stepX, stepY, 0f);
                            }
                        }
                    }
                } else if (wait_time >= 60 && wait_time < 90) {
                    if (wait_time == 61 && menu.player_se) {
                        shuffle02.PlayOneShot(shuffle02.clip);
                    }
                    for (int x = 0; x < MAX_X; x++) {
                        for (int y = 0; y < MAX_Y; y++) {
                            if (panelToColor[x, y] < 10 && panelToDrawable[x, y] > 0 && obstacle_panel[x, y] == 0) {
                                float fromX = setPanelPos[x];
                                float fromY = setPanelPos[y];
                                float centerX = setPanelPos[4];
                                float centerY = setPanelPos[4];
                                float stepX = (centerX - fromX) / 30f;
                                float stepY = (centerY - fromY) / 30f;
                                _instance[panelToDrawable[x, y]].transform.localPosition -= new UnityEngine.Vector3(stepX, stepY, 0f);
                            }
                        }
                    }
                }
                wait_time++;
                // At step 150 the shuffle ends, play returns to idle and the hint is recomputed.
                if (wait_time == 150) {
                    wait_time = 0;
                    switchcount = 2;
                    control_panel_reset(2);
                    control_check();
                }
                break;
            case 13:
                // States 13 and 20 hand each step to clear_setup and gameover_setup.
                clear_setup();
                break;
            case 20:
                gameover_setup();
                break;
            case 21:
                break;
            case 22:
                break;
            case 23:
                break;
            case 25:
                break;
            case 26:
                // Failure banner. Step 0 sets the text by start.la_chenge (1 is English; 2 and any
                // other value use the other texts) and shows the bar at the centre. From step 120
                // it rises 0.0125h per step until it reaches 0.25h, which takes 20 steps. Game
                // over state 20 then runs with gameover_setnum 8.
                if (wait_time == 0) {
                    setting_menu.SetActive(false);
                    UnityEngine.GameObject barText = gameover_bar.transform.Find("Text").gameObject;
                    if (start.la_chenge == 1) {
                        barText.GetComponent<UnityEngine.UI.Text>().text = "Mission failure";
                    } else if (start.la_chenge == 2) {
                        barText.GetComponent<UnityEngine.UI.Text>().text = "任務失敗";
                    } else {
                        barText.GetComponent<UnityEngine.UI.Text>().text = "ミッション失敗";
                    }
                    gameover_bar.SetActive(true);
                    gameover_bar.transform.localPosition = new UnityEngine.Vector3(0f, 0f, -1f);
                }
                if (wait_time >= 120) {
                    if (gameover_bar.transform.localPosition.y < h * 0.25f) {
                        gameover_bar.transform.localPosition += new UnityEngine.Vector3(0f, h * 0.25f * 0.05f, 0f);
                    } else {
                        switchcount = 20;
                        gameover_setnum = 8;
                        gameover_settime = 0;
                    }
                }
                wait_time++;
                break;
            case 27:
                // Leaving the stage. The music fades each step. Once the door animation has ended,
                // timestamp_check is set and chara_save_flag is clear, the start and menu state is
                // set up and setup_manager is loaded.
                if (menu.player_bgm) {
                    InCompBGM.volume -= 0.05f;
                }
                if (!door_animation.door_anima && timestamp_check && !chara_save_flag) {
                    start.selectdata = 1;
                    start.gameout = 1;
                    if (event_end) {
                        event_stages = 0;
                        event_stageid = 0;
                        event_types = 0;
                    }
                    // A rank-up stage with rankup_count at or below 0 sends the menu to selection
                    // 60. It gets three dialogue lines in the chosen language and matching event,
                    // move and animation settings.
                    if (rankup_stages > 0 && menu.rankup_count <= 0) {
                        start.selectdata = 60;
                        menu.obj_box[0] = 0;
                        menu.obj_box[1] = 0;
                        menu.obj_box[2] = 0;
                        menu.obj_box[3] = 0;
                        if (start.la_chenge == 1) {
                            menu.hakase_serihu[0] = "We are sorry, you have failed.";
                            menu.hakase_serihu[1] = "However, you can challenge yourself again as many times as you want from the main menu";
                            menu.hakase_serihu[2] = "Try hard! You can do it!";
                        } else if (start.la_chenge == 2) {
                            menu.hakase_serihu[0] = "很可惜不合格";
                            menu.hakase_serihu[1] = "你可以從主選單重複進行挑戰";
                            menu.hakase_serihu[2] = "加油，如果是你的話一定做得到";
                        } else {
                            menu.hakase_serihu[0] = "残念不合格だ";
                            menu.hakase_serihu[1] = "しかし次の日から\nまた挑戦できるぞ";
                            menu.hakase_serihu[2] = "頑張れ\u3000君ならできる";
                        }
                        menu.event_box[0] = 1;
                        menu.event_box[1] = 1;
                        menu.event_box[2] = 1;
                        menu.event_box[3] = 1;
                        menu.moves_box[0] = 0;
                        menu.moves_box[1] = 0;
                        menu.moves_box[2] = 0;
                        menu.moves_box[3] = 0;
                        menu.anime_box[0] = 1;
                        menu.anime_box[1] = 1;
                        menu.anime_box[2] = 1;
                        menu.anime_box[3] = 1;
                        menu.serihu_max = 3;
                    }
                    // Unload(false) frees the two bundles while keeping objects already loaded
                    // from them. Switching to 28 makes this block run only once while the scene
                    // loads asynchronously.
                    menu.assetBundleBack.Unload(false);
                    assetBundlePanels.Unload(false);
                    switchcount = 28;
                    UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("setup_manager");
                }
                break;
            }
        }
    }
}
