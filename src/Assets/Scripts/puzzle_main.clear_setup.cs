/*
 * Runs the stage-clear sequence as a state machine that advances one step per call: clear_setnum
 * selects the phase and clear_settime counts calls within it. The phases run in this order: grow
 * the score box, count coins up to the stage bonus, detonate the remaining unique panels in
 * staggered order, wait and rescan, and turn leftover flicks into new unique panels that fly to
 * the board. The final phases play the result screen with its server submissions, level-up and
 * coin-collection animation, then run the door transition, settle the rewards and load the next
 * scene. The board grids unique_panel, unique_last_panel, unique_effect and unique_time, keyed
 * through panelToDrawable, are shared between phases 3, 4 and 5. Phases 9 and 10 only delegate to
 * ranking_setup and score_setup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;
using System;
using UnityEngine.Purchasing;

public partial class puzzle_main : MonoBehaviour {

    //Clear時の処理
    void clear_setup()
    {
        // Running 1-based counter that numbers qualifying cells in scan order; the number given to
        // each cell sets how long it waits before its effect fires.
        int unique_check = 1;
        // Most phase changes reset clear_settime to 0, so the first call of a phase can do its
        // one-time setup under clear_settime == 0.
        switch (clear_setnum)
        {
            case 1:
                // On the first call the score box is shown at zero scale and the current getcoin
                // is drawn, so the growth below starts from nothing.
                if (clear_settime == 0)
                {
                    GameObject ss_set = get_deedbox.transform.Find("set_score").gameObject;
                    ss_set.SetActive(true);
                    ss_set.transform.localScale = new Vector3(0.0f, 0.0f, 1f);
                    getCoin_setup(getcoin);
                }

                // The counter is raised before the test, so values 1 to 20 each add 0.05 and the
                // box reaches scale 1.0 (20 × 0.05); the call that reaches 21 hands over to phase
                // 2, for 21 calls in all.
                clear_settime++;

                if(clear_settime < 21)
                {
                    GameObject ss_set = get_deedbox.transform.Find("set_score").gameObject;
                    ss_set.transform.localScale += new Vector3(0.05f, 0.05f, 1f);
                }
                else
                {
                    
                    // The counter restarts at 0 so that phase 2's even-tick pacing and its sound
                    // cue at tick 2 count from the start of the coin count.
                    clear_settime = 0;
                    clear_setnum = 2;

                }

                break;
            case 2:
                // The count sound starts on the second call of the phase, and only if sound
                // effects are enabled.
                if (clear_settime == 2 && menu.player_se)
                {
                    score_count01.Play();
                }
                bool endck = false;

                // Coins advance only on even ticks, so the display goes up by one every two calls.
                // For example, counting from 0 to a stage_getbonus of 10 takes about 20 calls,
                // plus the even tick that finds nothing left to add.
                if (clear_settime % 2 == 0)
                {
                    GameObject ss_set = get_coin.transform.Find("Text").gameObject;

                    // endck becomes true only once getcoin has reached stage_getbonus; if getcoin
                    // already equals or exceeds it, the phase ends on its first call without
                    // changing the value.
                    if (stage_getbonus > getcoin)
                    {
                        getcoin ++;
                    }
                    else
                    {
                        endck = true;
                    }

                    // Turning looping off two coins before the end lets the sound finish its
                    // current playthrough instead of repeating past the end of the count.
                    if(stage_getbonus - 2 == getcoin)
                    {
                        score_count01.loop = false;
                    }

                    // The display is refreshed on every even tick, including the final one that
                    // only sets endck.
                    getCoin_setup(getcoin);
                }


                clear_settime++;

                if (endck)
                {
                    clear_settime = 0;
                    clear_setnum = 3;
                }
                
                break;
            case 3:
                // On the first call, every cell whose drawable has a unique_panel value gets an
                // order number 1, 2, 3… in column-major order (i outer, j inner). The scan here
                // does not skip obstacle cells, but the detonation loop below only visits cells
                // with obstacle_panel == 0.
                if (clear_settime == 0)
                {
                    unique_check = 1;
                    for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++)
                    {
                        for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++)
                        {
                            if (unique_panel[panelToDrawable[i, j]] > 0)
                            {
                                unique_effect[i, j] = unique_check;
                                unique_check++;
                            }
                        }
                    }
                }
                // Detonations start only after 20 calls of this phase. Phase 4 re-enters with
                // clear_settime already at 20, so after one more increment it detonates on the
                // next call.
                if (clear_settime > 20)
                {
                    // bom_end stays true only if no visited cell is still waiting. exit_effect
                    // records whether at least one unique panel was visited, which later chooses
                    // the phase-4 wait.
                    bool bom_end = true;
                    bool exit_effect = false;

                    for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++)
                    {
                        for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++)
                        {
                            // Only cells free of obstacles take part; a cell that carries an
                            // obstacle keeps its unique panel through this phase.
                            if (obstacle_panel[i, j] == 0)
                            {
                                if (unique_panel[panelToDrawable[i, j]] > 0)
                                {
                                    // When color_bom_flag is set, no cell is processed. bom_end
                                    // then stays true and exit_effect stays false, so the phase
                                    // ends at once with the longer wait.
                                    if (!color_bom_flag)
                                    {
                                        // Each cell fires when its own unique_time reaches twice
                                        // its order number. Cell 1 fires at 2, cell 2 at 4 and
                                        // cell 5 at 10, so panels go off two calls apart; while
                                        // any cell is short of its turn, the phase keeps running.
                                        if (unique_time[i, j] < (unique_effect[i, j]) * 2)
                                        {
                                            bom_end = false;

                                        }

                                        exit_effect = true;

                                        // At its exact turn the cell adds 20 to score_count and is
                                        // removed through new_panel_del. Its unique_effect is then
                                        // zeroed, so on later calls its larger unique_time neither
                                        // matches again nor holds bom_end false.
                                        if (unique_time[i, j] == (unique_effect[i, j]) * 2)
                                        {
                                            bool bomcheck = true;
                                            if (obstacle_panel[i, j] > 0)
                                            {
                                                bomcheck = obstacle_damege_panel(i, j, 2, obstacle_damage);
                                            }
                                            if (bomcheck)
                                            {

                                                score_count += 20;
                                                new_panel_del(i, j);
                                            }

                                            unique_effect[i, j] = 0;

                                        }

                                        // Every visited cell's timer advances once per call, and
                                        // unique_operation(0) runs once per visited cell per call.
                                        unique_time[i, j]++;
                                        unique_operation(0);
                                    }
                                }
                            }
                        }
                    }

                    // Once every cell has had its turn, the timers are cleared so that phase 5 and
                    // later rounds start from zero, and the fall flags are raised so the board can
                    // drop and refill before phase 4 rescans.
                    if (bom_end)
                    {
                        for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++)
                        {
                            for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++)
                            {
                                unique_time[i, j] = 0;

                            }

                        }

                        panelMovecheck = true;
                        falling_flag = true;
                        FallCheck = true;

                        // Phase 4 acts only when switchcount equals 13, and this method never
                        // changes switchcount. The start value set here (5 after a detonation, 30
                        // when nothing was visited) is therefore the only thing that differs
                        // between the two paths.
                        if (exit_effect)
                        {
                            switchcount = 5;
                            clear_setnum = 4;

                        }
                        else
                        {
                            switchcount = 30;
                            clear_setnum = 4;

                        }
                    }
                }
                clear_settime++;
                break;
            case 4:
               
                // At the check point the whole board is renumbered, this time skipping obstacle
                // cells. unique_effect is zeroed first so that stale order numbers from the
                // previous round cannot remain.
                if(switchcount == 13)
                {
                    unique_check = 1;
                    for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++)
                    {
                        for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++)
                        {
                            unique_effect[i, j] = 0;

                            if (obstacle_panel[i, j] == 0)
                            {
                                if (unique_panel[panelToDrawable[i, j]] > 0)
                                {
                                    unique_effect[i, j] = unique_check;
                                    unique_check++;
                                }
                            }
                        }
                    }

                    // unique_check starts at 1, so a value above 1 means at least one unique panel
                    // appeared after the refill. Setting clear_settime to 20 re-enters phase 3
                    // past its renumbering step, keeping the obstacle-free numbers assigned here,
                    // and detonation begins one call later.
                    if(unique_check > 1)
                    {
                        clear_settime = 20;
                        clear_setnum = 3;
                        FallCheck = true;
                    }
                    else if (flick_count > 0)
                    {
                        FallCheck = true;
                        clear_setnum = 5;
                        clear_settime = 0;
                    }
                    else
                    {
                        // With nothing left to convert, the result screen (phase 6) follows; when
                        // debug is 1 it goes straight to the exit transition (phase 7) instead.
                        FallCheck = true;
                        clear_setnum = 6;
                        clear_settime = 0;
                        if (debug == 1)
                        {
                            clear_setnum = 7;
                            clear_settime = 0;
                        }
                    }
                }

                break;
            case 5:

                // On the first call, each unused flick also counts as experience. Candidate cells
                // are collected: they must have a drawable, a colour from 1 to 10 and no obstacle.
                if (clear_settime == 0)
                {
                    exp_plus += flick_count;

                    int moveable_check = 0;
                    int[] moveable_set = new int[MAIN_PANEL];

                    for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++)
                    {
                        for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++)
                        {
                            if (panelToDrawable[i, j] > 0 && panelToColor[i, j] > 0 && panelToColor[i, j] < 11 && obstacle_panel[i, j] == 0)
                            {
                                moveable_set[moveable_check] = panelToDrawable[i, j];
                                moveable_check++;
                            }
                        }
                    }

                    // imageget comes from Random.Range(1, 4), which yields 1, 2 or 3 for integers,
                    // so each new panel gets type 2, 3 or 5 from this table.
                    int[] unique_image = new int[]{ 1, 2, 3, 5 };

                    for (int i = 0; i < flick_count; i++)
                    {
                        int move_check = 0;

                        if (moveable_check > 0)
                        {
                            // Cells are drawn without repetition: the chosen slot is overwritten
                            // by the last candidate and the count shrinks. For example, with
                            // [a,b,c,d], drawing index 1 leaves [a,d,c]. When there are fewer
                            // candidates than flicks, the extra flicks assign nothing.
                            int randget = UnityEngine.Random.Range(0, moveable_check);
                            move_check = moveable_set[randget];
                            int imageget = UnityEngine.Random.Range(1, 4);

                            // The type is only staged in unique_last_panel; it moves into
                            // unique_panel when the flying effect reaches the cell.
                            unique_last_panel[move_check] = unique_image[imageget];
                            moveable_set[randget] = moveable_set[moveable_check - 1];
                            moveable_set[moveable_check - 1] = 0;
                            moveable_check--;
                        }

                    }

                    // Staged cells are given launch times 10, 20, 30… in scan order, with their
                    // timers zeroed, so their effects leave the flick counter one after another at
                    // 10-call intervals.
                    unique_check = 1;
                    for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++)
                    {

                        for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++)
                        {
                            if (unique_last_panel[panelToDrawable[i, j]] > 0)
                            {
                                unique_time[i, j] = 0;
                                unique_effect[i, j] = (unique_check * 10);
                                unique_check++;
                            }
                        }
                    }

                    // From here on clear_settime stays at 1 for the whole phase; the animation is
                    // timed only by each cell's unique_time, which advances once per call.
                    clear_settime = 1;
                }

                if(clear_settime == 1)
                {
                    // return_check turns false while any staged cell is waiting to launch or still
                    // in flight; only a call in which every staged cell has finished returns to
                    // phase 3.
                    bool return_check = true;

                    for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++)
                    {
                        for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++)
                        {

                            if (unique_last_panel[panelToDrawable[i, j]] > 0)
                            {
                                if (unique_time[i, j] < unique_effect[i, j])
                                {
                                    return_check = false;
                                }

                                // On launch, the trail object selected by bpanel_count for this
                                // cell is placed at data_text's position, taken relative to
                                // del_Panel_setting. The flick counter then drops by one (never
                                // below 0) and its display and state are refreshed.
                                if (unique_time[i, j] == unique_effect[i, j])
                                {


                                    if (menu.player_se)
                                    {
                                        short79.PlayOneShot(short79.clip);
                                    }

                                    float pos_fx = data_text.transform.localPosition.x - del_Panel_setting.transform.localPosition.x;
                                    float pos_fy = data_text.transform.localPosition.y - del_Panel_setting.transform.localPosition.y;

                                    hitE_set[bpanel_count[i, j]].transform.localPosition = new Vector3(pos_fx, pos_fy, 0f);
                                    hitE_set[bpanel_count[i, j]].GetComponent<TrailRenderer>().endWidth = 1f;
                                    hitE_set[bpanel_count[i, j]].GetComponent<TrailRenderer>().startWidth = 1f;
                                    hitE_set[bpanel_count[i, j]].gameObject.SetActive(true);

                                    flick_count--;

                                    if (flick_count < 0)
                                    {
                                        flick_count = 0;
                                    }

                                    flick_text.text = "" + flick_count;
                                    setFlick_check();

                                    return_check = false;


                                }
                                else if (unique_time[i, j] > unique_effect[i, j])
                                {
                                    // One call after launch the trail length is set, so the streak
                                    // becomes visible only once the object starts moving.
                                    if (unique_time[i, j] == unique_effect[i, j] + 1)
                                    {
                                        hitE_set[bpanel_count[i, j]].GetComponent<TrailRenderer>().time = 0.75f;
                                    }

                                    // For the first 19 calls after launch the trail moves linearly
                                    // from the flick counter to the cell's board position. The
                                    // fraction is elapsed/20; for example, 10 calls after launch
                                    // it sits halfway between the two points.
                                    if (unique_time[i, j] - unique_effect[i, j] < 20)
                                    {

                                        float pos_tx = setPanelPos[i];
                                        float pos_ty = setPanelPos[j];

                                        float pos_fx = data_text.transform.localPosition.x - del_Panel_setting.transform.localPosition.x;
                                        float pos_fy = data_text.transform.localPosition.y - del_Panel_setting.transform.localPosition.y;


                                        float pos_mx = (pos_tx - pos_fx) * ((unique_time[i, j] - unique_effect[i, j]) / 20f);
                                        float pos_my = (pos_ty - pos_fy) * ((unique_time[i, j] - unique_effect[i, j]) / 20f);

                                        hitE_set[bpanel_count[i, j]].transform.localPosition = new Vector3(pos_fx + pos_mx, pos_fy + pos_my, 0f);

                                        return_check = false;

                                    }

                                    // Twenty calls after launch the trail arrives: a sound plays,
                                    // the trail is hidden and the staged type becomes the cell's
                                    // real unique panel.
                                    if (unique_time[i, j] - unique_effect[i, j] == 20)
                                    {

                                        if (menu.player_se)
                                        {
                                            short78.PlayOneShot(short78.clip);
                                        }

                                        // When the panel at targetX, targetY has painting state 2
                                        // and this cell does not, the cell is marked 1 and
                                        // painting_flag is raised.
                                        if (painting_panel[targetX, targetY] == 2 && painting_panel[i, j] != 2)
                                        {
                                            painting_panel[i, j] = 1;
                                            painting_flag = true;
                                        }

                                        hitE_set[bpanel_count[i, j]].GetComponent<TrailRenderer>().time = 0;
                                        hitE_set[bpanel_count[i, j]].gameObject.SetActive(false);

                                        unique_panel[panelToDrawable[i, j]] = unique_last_panel[panelToDrawable[i, j]];
                                        unique_last_panel[panelToDrawable[i, j]] = 0;

                                        eb_giapower_count++;

                                        // The first inactive particle among indices 1 to 32 is
                                        // placed on the panel and played. Setting k to 33 ends the
                                        // loop after one match, and if all 32 are busy no particle
                                        // is shown.
                                        for (int k = 1; k < 33; k++)
                                        {
                                            if (!ErekiBall_giapower[k].gameObject.activeSelf)
                                            {
                                                ErekiBall_giapower[k].transform.localPosition = _instance[(panelToDrawable[i + 0, j + 0])].transform.localPosition;
                                                ErekiBall_giapower[k].gameObject.SetActive(true);
                                                ErekiBall_giapower[k].Play();

                                                k = 33;
                                            }
                                        }

                                        // The burst effect is indexed by the new unique type, so
                                        // each type plays its own effect object at the panel.
                                        uniE_set[unique_panel[panelToDrawable[i, j]]].transform.localPosition = _instance[(panelToDrawable[i + 0, j + 0])].transform.localPosition;
                                        uniE_set[unique_panel[panelToDrawable[i, j]]].gameObject.SetActive(true);
                                        uniE_set[unique_panel[panelToDrawable[i, j]]].Play();

                                        // The panel's image sprite is swapped to match the new
                                        // type: type 1 uses b_image4, 2 uses b_image1, 3 uses
                                        // b_image2 and 5 uses b_image3.
                                        if (unique_panel[panelToDrawable[i, j]] == 1)
                                        {
                                            GameObject unique_work = _instance[(panelToDrawable[i + 0, j + 0])].transform.Find("Image").gameObject;
                                            unique_work.GetComponent<SpriteRenderer>().sprite = b_image4;
                                        }

                                        if (unique_panel[panelToDrawable[i, j]] == 2)
                                        {
                                            GameObject unique_work = _instance[(panelToDrawable[i + 0, j + 0])].transform.Find("Image").gameObject;
                                            unique_work.GetComponent<SpriteRenderer>().sprite = b_image1;
                                        }

                                        if (unique_panel[panelToDrawable[i, j]] == 3)
                                        {
                                            GameObject unique_work = _instance[(panelToDrawable[i + 0, j + 0])].transform.Find("Image").gameObject;
                                            unique_work.GetComponent<SpriteRenderer>().sprite = b_image2;
                                        }

                                        if (unique_panel[panelToDrawable[i, j]] == 5)
                                        {
                                            GameObject unique_work = _instance[(panelToDrawable[i + 0, j + 0])].transform.Find("Image").gameObject;
                                            unique_work.GetComponent<SpriteRenderer>().sprite = b_image3;
                                        }

                                        // After -1 and the increment below, the timer is back at
                                        // 0. Because unique_last_panel was cleared, this cell is
                                        // not visited again in this phase.
                                        unique_time[i, j] = -1;
                                    }
                                }

                                // Every staged cell's timer advances once per call, whether it is
                                // waiting, in flight or arriving.
                                unique_time[i, j]++;
                            }
                        }
                    }

                    // When no staged cell remains, phase 3 restarts at 0. It renumbers all unique
                    // panels, including the ones just created, and detonates them after its
                    // 20-call delay.
                    if (return_check)
                    {
                        clear_settime = 0;
                        clear_setnum = 3;
                    }
                }
                
                break;
            case 6:
                // First result-screen call: the coin and gear totals are copied into back_getcoin
                // and back_player_g, which the coin-fly animation later counts down and up.
                if (clear_settime == 0)
                {
                    if (menu.player_se)
                    {
                        result_window01.PlayOneShot(result_window01.clip);
                    }

                    back_getcoin = getcoin;
                    back_player_g = (int)player_g;

                   string charaD = string.Empty;

                    // The character record whose first field equals player_chara_id is rebuilt
                    // with seven fields and a trailing comma. Field 2 becomes chara_requirement
                    // and field 4 grows by exp_plus; for example, with exp_plus 30,
                    // "7,a,x,b,100,c,d" becomes "7,a,<chara_requirement>,b,130,c,d,". If no record
                    // matches, charaD stays empty and is sent empty.
                    for (int i = 0; i < menu.chara_data_count; i++)
                    {
                        if (menu.chara_database_status[i] != string.Empty)
                        {
                            string[] get_data_workbox = menu.chara_database_status[i].Split(',');

                            int work_id = int.Parse(get_data_workbox[0]);

                            if (work_id == menu.player_chara_id)
                            {
                                charaD = get_data_workbox[0] + "," + get_data_workbox[1] + "," + chara_requirement + "," + get_data_workbox[3] + "," + (int.Parse(get_data_workbox[4]) + (int)exp_plus) + "," + get_data_workbox[5] + "," + get_data_workbox[6] + ",";

                                menu.chara_database_status[i] = charaD;

                            }
                        }
                    }

                    string backup_url2 = string.Empty;
                    // getcoin_check makes the coin submission happen only once, because it is set
                    // to true at the end of this block.
                    if (getcoin_check == false)
                    {
                        //ここにコインを加算する処理  

                        //バックアップと共有　ここから
                        backup_url2 = "https://game-api.example/setup/egios_returns/gameend_gia2.php" + "?t=" + (int)GetUnixTime(System.DateTime.Now);

                        // The endpoint is chosen by priority: event stage, then rank-up stage,
                        // then the normal endpoint. On Android with start.amazon_check == 1, the
                        // normal endpoint set above stays in place. Each URL carries the current
                        // Unix time as its t parameter.
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            if (start.amazon_check == 1)
                            {
                                //AmazonStore
                            }
                            else
                            {
                                if (event_stages > 0)
                                {
                                    backup_url2 = "https://game-api.example/setup/egios_returns/gameend_event_gia.php" + "?t=" + (int)GetUnixTime(System.DateTime.Now);
                                }
                                else if (rankup_stages > 0)
                                {
                                    backup_url2 = "https://game-api.example/setup/egios_returns/gameend_rankup_gia.php" + "?t=" + (int)GetUnixTime(System.DateTime.Now);
                                }
                                else
                                {
                                    backup_url2 = "https://game-api.example/setup/egios_returns/gameend_gia2.php" + "?t=" + (int)GetUnixTime(System.DateTime.Now);
                                }

                            }

                        }
                        else
                        {
                            if (event_stages > 0)
                            {
                                backup_url2 = "https://game-api.example/setup/egios_returns/gameend_event_gia.php" + "?t=" + (int)GetUnixTime(System.DateTime.Now);
                            }
                            else if (rankup_stages > 0)
                            {
                                backup_url2 = "https://game-api.example/setup/egios_returns/gameend_rankup_gia.php" + "?t=" + (int)GetUnixTime(System.DateTime.Now);
                            }
                            else
                            {
                                backup_url2 = "https://game-api.example/setup/egios_returns/gameend_gia2.php" + "?t=" + (int)GetUnixTime(System.DateTime.Now);
                            }

                        }

                        // The coin total sent is getcoin plus get_gia_total, and the updated
                        // character record travels in the same form.
                        Dictionary<string, string> SerializedPropertyEventArgsForm = new Dictionary<string, string>();
                        SerializedPropertyEventArgsForm.Add("uuid", start.gameids);

                        SerializedPropertyEventArgsForm.Add("getcoin", "" + (getcoin + get_gia_total));
                        SerializedPropertyEventArgsForm.Add("charaD", charaD);
                        SerializedPropertyEventArgsForm.Add("getItem_set", "" + getItem_set);
                        SerializedPropertyEventArgsForm.Add("stage_id", "" + stage_id);

                        // Event stages also send the comma list add_type_count[1..5]. For event
                        // type 3 the first entry is replaced by score_count, and add_setup_count
                        // is overwritten with the score.
                        if (event_stages > 0)
                        {
                            string add_count_set = add_type_count[1] + "," + add_type_count[2] + "," + add_type_count[3] + "," + add_type_count[4] + "," + add_type_count[5];

                            if (event_types == 3)
                            {
                                add_count_set = score_count + "," + add_type_count[2] + "," + add_type_count[3] + "," + add_type_count[4] + "," + add_type_count[5];
                                add_setup_count = (int)score_count;
                            }

                            SerializedPropertyEventArgsForm.Add("event_check", "" + event_stages);
                            SerializedPropertyEventArgsForm.Add("event_stageid", "" + event_stageid);
                            SerializedPropertyEventArgsForm.Add("add_type_count", "" + add_count_set);
                            SerializedPropertyEventArgsForm.Add("add_setup_count", "" + add_setup_count);
                        }

                        if (rankup_stages > 0)
                        {
                            SerializedPropertyEventArgsForm.Add("rankup_check", "" + rankup_stages);
                        }

                        // The request is posted only when debug is 0, but the backup slots below
                        // are filled either way.
                        if (debug == 0)
                        {
                            StartCoroutine(HttpPost(backup_url2, SerializedPropertyEventArgsForm));
                        }

                        // Backup slot 3 keeps only the URL, uuid and coin total, not the character
                        // or event fields of the posted form.
                        backup_url[3] = backup_url2;
                        backup_name[3, 0] = "uuid";
                        backup_stetas[3, 0] = start.gameids;

                        backup_name[3, 1] = "getcoin";
                        backup_stetas[3, 1] = "" + (getcoin + get_gia_total);
                        url_start[3] = true;

                        getcoin_check = true;
                    }

                    // Backup slot 5 gets an empty URL together with the uuid and the updated
                    // character record, and is flagged through url_start[5] on every result
                    // screen.
                    backup_url[5] = string.Empty;
                    backup_name[5, 0] = "uuid";
                    backup_stetas[5, 0] = start.gameids;

                    backup_name[5, 1] = "charaD";
                    backup_stetas[5, 1] = charaD;

                    url_start[5] = true;

                    // The ranking fields (uuid, stage, score and character) are copied into backup
                    // slot 7. Its URL uses a fixed t value of 1 instead of a timestamp.
                    Dictionary<string, string> SerializedPropertyEventArgsForm2 = new Dictionary<string, string>();
                    SerializedPropertyEventArgsForm2.Add("uuid", start.gameids);
                    SerializedPropertyEventArgsForm2.Add("stage_id", menu.stage_select_num.ToString());
                    SerializedPropertyEventArgsForm2.Add("score", "" + score_count);
                    SerializedPropertyEventArgsForm2.Add("player_chara", "" + menu.player_chara_id);

                    backup_url2 = "https://game-api.example/setup/egios_returns/ranking.php" + "?t=" + "1";

                    backup_url[7] = backup_url2;
                    backup_name[7, 0] = "uuid";
                    backup_stetas[7, 0] = start.gameids;
                    backup_name[7, 1] = "stage_id";
                    backup_stetas[7, 1] = menu.stage_select_num.ToString();
                    backup_name[7, 2] = "score";
                    backup_stetas[7, 2] = "" + score_count;
                    backup_name[7, 3] = "player_chara";
                    backup_stetas[7, 3] = "" + menu.player_chara_id;
                    url_start[7] = true;



                    //バックアップと共有　ここまで

                    result.SetActive(true);
                    // The dimming background starts its fade from whatever colour it already has;
                    // each of the next 29 calls adds to its alpha.
                    result_back.SetActive(true);
                    serihu_t.text = string.Empty;
                }
                else if (clear_settime < 30)
                {
                    // For calls 1 to 29 the result window grows. The base width is w, but if w/h
                    // exceeds 0.7 it becomes w × w/h; for example, w 1080 and h 1200 give 1080 ×
                    // 0.9 = 972. Each call adds 1/30 of that width and 1/30 of the matching
                    // 960:767-proportioned height.
                    float set_window = w;
                    if (w / h > 0.7f)
                    {
                        set_window = w * (w / h);
                    }

                    result.GetComponent<RectTransform>().sizeDelta += new Vector2((set_window / 30f), ((set_window / 960f * 767f) / 30f));
                    // Each call adds 0.65/255 × 10 ≈ 0.0255 to the background alpha, about 0.74
                    // after 29 calls. Call 30 matches no branch and simply passes.
                    result_back.GetComponent<Image>().color += new Color(0f, 0f, 0f, (0.65f / 255) * 10);
                }
                else if (clear_settime == 31)
                {

                    // At call 31 the plate image is shown, and set_gia and get_deedbox are
                    // reparented into the result window with their world positions kept. The plate
                    // is sized at 40% of the window width with a 432:166 proportion and starts
                    // invisible at zero scale. The character animation also starts here.
                    GameObject back = result.transform.Find("Image").gameObject;
                    back.SetActive(true);
                    set_gia.transform.SetParent(result.transform, true);
                    get_deedbox.transform.SetParent(result.transform, true);

                    float back_window = w;
                    if (w / h > 0.7f)
                    {
                        back_window = w * (w / h);
                    }

                    float back_w = 0.400f * back_window;
                    float back_h = (back_w / 432f) * 166f;

                    back.transform.localScale = new Vector3(0f, 0f, 1f);
                    back.GetComponent<RectTransform>().sizeDelta = new Vector2(back_w, back_h);
                    back.transform.localPosition = new Vector3(0f, (back_window / 960f * 767f / 2), 0f);

                    back.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f);

                    chara_anime_movetime = 0;
                    chara_anime_sesshon = 15;
                    player_chara_anime = true;

                }
                else if (clear_settime > 31 && clear_settime < 62)
                {
                    // Calls 32 to 61 (30 calls) each add 1/30 to the plate's alpha and scale, so
                    // both reach 1.0. Call 62 passes with no branch.
                    GameObject back = result.transform.Find("Image").gameObject;

                    back.GetComponent<Image>().color += new Color(0f, 0f, 0f, (1f / (30f)));
                    back.transform.localScale += new Vector3(1f / 30, 1f / 30, 0f);
                }
                else if (clear_settime == 63)
                {

                    float text_w = w;
                    if (w / h > 0.7f)
                    {
                        text_w = w * (w / h);
                    }

                    // At call 63 the total-gear label is set up, its text chosen by
                    // start.la_chenge (1, 2 or any other value), and it starts at zero scale.
                    GameObject gira = result.transform.Find("gira").gameObject;
                    gira.SetActive(true);
                    if(start.la_chenge == 1)
                    {
                        gira.GetComponent<Text>().text = "Total gear";
                    }
                    else if (start.la_chenge == 2)
                    {
                        gira.GetComponent<Text>().text = "齒輪數量總計";
                    }
                    else
                    {
                        gira.GetComponent<Text>().text = "合計ギア数";
                    }
                      
                    float gira_w = (text_w / 1080f) * 365f;
                    float gira_h = (gira_w / 265) * 89f;

                    gira.transform.localPosition = new Vector3(0f, (text_w / 960f * 767f / 2) * 0.668f, 0f);
                    gira.GetComponent<RectTransform>().sizeDelta = new Vector2(text_w, gira_w);
                    gira.transform.localScale = new Vector3(0f, 0f, 1f);
                    gira.GetComponent<Text>().fontSize = (int)(text_w * 0.046f);



                    //score
                    GameObject set_score = result.transform.Find("set_score").gameObject;

                    float wp_num_h = ((text_w * 0.025f) / 227f) * 312f;

                    set_score.SetActive(true);

                    set_score.transform.localScale = new Vector3(0f, 0f, 1f);
                    set_score.transform.localPosition = new Vector3(0f, (text_w / 960f * 767f / 2) * 0.449f, 0f);

                    // The total shown is coins plus get_gia_total plus takara_gia_num; the digits
                    // are peeled off least significant first.
                    int setscore = (int)(getcoin + get_gia_total + takara_gia_num);
                    int digit = start.Digit(setscore);
                    int divNum = setscore;
                    int[] numArray = new int[12];

                    for (int i = 0; i < digit; i++)
                    {
                        numArray[i] = divNum % 10;
                        divNum = divNum / 10;
                    }

                    // The digit images are centred on set_score. num_1 holds the ones digit and
                    // sits rightmost, and each later image sits one digit width to the left. noz
                    // shifts the row by half a digit width when the digit count is odd.
                    int noz = 1;

                    if (digit % 2 == 0)
                    {
                        noz = 0;
                    }

                    digit -= 1;


                    // If start.Digit gives 4 for 1234, setposx is 1 and noz is 0, placing num_1 to
                    // num_4 at 1.5, 0.5, -0.5 and -1.5 digit widths. If it gives 3 for 123,
                    // setposx is 1 and noz is 1, giving 1, 0 and -1, so both rows are centred.
                    float setposx = Mathf.Floor(digit / 2);

                    GameObject num_1 = set_score.transform.Find("num_1").gameObject;
                    num_1.GetComponent<RectTransform>().sizeDelta = (new Vector3((text_w * 0.025f), wp_num_h, 0f));
                    num_1.transform.localPosition = new Vector3((((text_w * 0.025f) * setposx) + (text_w * 0.025f) / 2) - (noz * (text_w * 0.025f) / 2), 0f, 0f);
                    num_1.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f);
                    // Only num_1 stays active with a 0 sprite; num_2 to num_6 are hidden until the
                    // count-up needs them, and all six start fully transparent.
                    num_1.GetComponent<Image>().sprite = num_images[0];

                    setposx -= 1;

                    GameObject num_2 = set_score.transform.Find("num_2").gameObject;
                    num_2.GetComponent<RectTransform>().sizeDelta = (new Vector3((text_w * 0.025f), wp_num_h, 0f));
                    num_2.transform.localPosition = new Vector3((((text_w * 0.025f) * setposx) + (text_w * 0.025f) / 2) - (noz * (text_w * 0.025f) / 2), 0f, 0f);
                    num_2.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f);
                    num_2.SetActive(false);

                    setposx -= 1;

                    GameObject num_3 = set_score.transform.Find("num_3").gameObject;
                    num_3.GetComponent<RectTransform>().sizeDelta = (new Vector3((text_w * 0.025f), wp_num_h, 0f));
                    num_3.transform.localPosition = new Vector3((((text_w * 0.025f) * setposx) + (text_w * 0.025f) / 2) - (noz * (text_w * 0.025f) / 2), 0f, 0f);
                    num_3.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f);
                    num_3.SetActive(false);

                    setposx -= 1;

                    GameObject num_4 = set_score.transform.Find("num_4").gameObject;
                    num_4.GetComponent<RectTransform>().sizeDelta = (new Vector3((text_w * 0.025f), wp_num_h, 0f));
                    num_4.transform.localPosition = new Vector3((((text_w * 0.025f) * setposx) + (text_w * 0.025f) / 2) - (noz * (text_w * 0.025f) / 2), 0f, 0f);
                    num_4.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f);
                    num_4.SetActive(false);

                    setposx -= 1;

                    GameObject num_5 = set_score.transform.Find("num_5").gameObject;
                    num_5.GetComponent<RectTransform>().sizeDelta = (new Vector3((w * 0.025f), wp_num_h, 0f));
                    num_5.transform.localPosition = new Vector3((((text_w * 0.025f) * setposx) + (text_w * 0.025f) / 2) - (noz * (text_w * 0.025f) / 2), 0f, 0f);
                    num_5.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f);
                    num_5.SetActive(false);

                    setposx -= 1;

                    GameObject num_6 = set_score.transform.Find("num_6").gameObject;
                    num_6.GetComponent<RectTransform>().sizeDelta = (new Vector3((text_w * 0.025f), wp_num_h, 0f));
                    num_6.transform.localPosition = new Vector3((((text_w * 0.025f) * setposx) + (text_w * 0.025f) / 2) - (noz * (text_w * 0.025f) / 2), 0f, 0f);
                    num_6.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f);
                    num_6.SetActive(false);
                    num_6.GetComponent<Image>().sprite = num_images[0];

                    setposx -= 1;
                }
                else if (clear_settime > 63 && clear_settime < 94)
                {

                    // Calls 64 to 93 fade the label in and scale it by 1/30 per call, reaching 1.0
                    // after 30 calls.
                    GameObject gira = result.transform.Find("gira").gameObject;

                    gira.GetComponent<Text>().color += new Color(0f, 0f, 0f, (1f / (30f)));
                    gira.transform.localScale += new Vector3(1f / 30, 1f / 30, 0f);

                }
                else if (clear_settime > 94 && clear_settime < 124)
                {
                    // Calls 95 to 123 (29 calls) grow the score row by 0.08 per call, to 2.32, and
                    // raise every digit image's alpha by 1/30. Call 94 passes with no branch.
                    GameObject set_score = result.transform.Find("set_score").gameObject;
                    set_score.transform.localScale += new Vector3(0.08f, 0.08f, 0f);

                    for (int i = 0; i < 6; i++)
                    {
                        GameObject num_setback = set_score.transform.Find("num_" + (i + 1)).gameObject;
                        num_setback.GetComponent<Image>().color += new Color(0f, 0f, 0f, (1f / (30f)));
                    }

                }
                else if (clear_settime > 124 && clear_settime < 155)
                {
                    // The looping count sound starts at call 125 and its loop is switched off at
                    // 150, so it ends with the final calls of the count-up.
                    GameObject set_score = result.transform.Find("set_score").gameObject;

                    if (clear_settime == 125 && menu.player_se)
                    {
                        score_count01.loop = true;
                        score_count01.Play();
                    }

                    // The displayed value is the total divided by a divisor that falls from 29 at
                    // call 125 to 1 at call 153, so the count starts slowly and speeds up. For a
                    // total of 300, calls 125, 140 and 153 show 10, 21 and 300. Call 154 writes
                    // the exact total.
                    int setscore = (int)((getcoin + get_gia_total + takara_gia_num) / (30 - (clear_settime - 124)));

                    if(clear_settime == 154)
                    {
                        setscore = (int)(getcoin + get_gia_total + takara_gia_num);
                    }

                    if(clear_settime == 150 && menu.player_se)
                    {
                        score_count01.loop = false;
                    }

                    int digit = start.Digit(setscore);

                    int divNum = setscore;
                    int[] numArray = new int[12];

                    for (int i = 0; i < digit; i++)
                    {
                        numArray[i] = divNum % 10;
                        divNum = divNum / 10;
                    }

                    // Digit images beyond the current digit count show 0 but stay hidden unless
                    // already shown. Only six images exist, so only the lowest six digits of a
                    // larger total can appear.
                    for (int i = 0; i < 6; i++)
                    {
                        GameObject num = set_score.transform.Find("num_" + (i + 1)).gameObject;

                        if (i < digit)
                        {
                            if (!num.activeSelf)
                            {
                                num.SetActive(true);
                            }

                            num.GetComponent<Image>().sprite = num_images[numArray[i]];
                        }
                        else
                        {
                            num.GetComponent<Image>().sprite = num_images[0];
                        }


                    }

                }
                else if (clear_settime > 181 && clear_settime < 181 + (30 + 1))
                {
                    // After a pause from calls 155 to 181, calls 182 to 211 grow the level panel
                    // by 1/30 of level_w per call. At character level 200 or above, call 211 jumps
                    // ahead so that the gauge and level-up steps are skipped and the character
                    // slide begins.
                    GameObject level_img = result.transform.Find("aityaku_img").gameObject;

                    if (charaLevel >= 200)
                    {
                        if (clear_settime == 211)
                        {
                            clear_settime = 295;
                        }
                    }
                    else
                    {
                        if (clear_settime == 182 && menu.player_se)
                        {
                            level_window01.PlayOneShot(level_window01.clip);
                        }
                    }

                    float scale_window = w;
                    if (w / h > 0.7f)
                    {
                        scale_window = w * (w / h);
                    }

                    float level_w = 0.364f * scale_window;
                    float level_h = (level_w / 364f) * 364f;

                    level_img.transform.localScale += new Vector3(level_w / 30, level_h / 30, 0f);
                }
                else if (clear_settime > 212 && clear_settime < (212 + 31))
                {

                    // Calls 213 to 242 fill the experience gauge over 30 calls. The sound starts
                    // at 213 and stops at 237.
                    GameObject level_img = result.transform.Find("aityaku_img").gameObject;
                    GameObject level_gage = level_img.transform.Find("gagi").gameObject;

                    if (clear_settime == 213 && menu.player_se)
                    {
                        lazer_long_07.Play();
                    }

                    if(clear_settime == 237)
                    {
                        lazer_long_07.Stop();
                    }

                    string[] get_data_workbox = setup_data_box.Split(',');

                    float setget_metr = 0f;

                    // If the gain covers the level's span (emprical_value[1]), the gauge fills the
                    // rest of the way from its start: a start of 0.4 adds 0.02 per call to reach
                    // 1.0. Otherwise it adds exp_plus / span spread over 30 calls; for example, 30
                    // of 100 adds 0.01 per call, 0.3 in total.
                    if (emprical_value[1] <= (int)exp_plus)
                    {
                        setget_metr = 1f - backgagi_set_metr;

                        gagi_set_metr += setget_metr / 30;
                        level_gage.GetComponent<Image>().fillAmount = gagi_set_metr;
                    }
                    else
                    {
                        setget_metr = (exp_plus / emprical_value[1]);
                        gagi_set_metr += setget_metr / 30;
                        level_gage.GetComponent<Image>().fillAmount = gagi_set_metr;
                    }

                    // On the last gauge call (242), a level-up occurs if chara_exp plus the gain
                    // reaches emprical_value[2]. In that case the level-up banner is prepared
                    // invisible at zero scale; otherwise the sequence jumps to the character
                    // slide.
                    if (clear_settime >= (212 + 30))
                    {
                        if (emprical_value[2] <= chara_exp + (int)exp_plus)
                        {

                            GameObject level_up = result.transform.Find("friendly_levelup").gameObject;

                            float window_p = w;
                            if (w / h > 0.7f)
                            {
                                window_p = w * (w / h);
                            }

                            float up_p_w = 0.584f * window_p;
                            float up_p_h = up_p_w / 584f * 223f;

                            level_up.GetComponent<RectTransform>().sizeDelta = new Vector2(up_p_w, up_p_h);
                            level_up.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                            level_up.transform.localScale = new Vector3(0f, 0f, 1f);
                            level_up.SetActive(true);

                            // At levels 49 and 99 a skill-level banner appears above the level-up
                            // banner, and the skill icon changes to skill_icons[pb_num + 1].
                            if (charaLevel == 49 || charaLevel == 99)
                            {
                                GameObject skill_level_up = result.transform.Find("skill_levelup").gameObject;
                                skill_level_up.transform.localPosition = new Vector3(0, up_p_h, 0);

                                up_p_w = 0.586f * window_p;
                                up_p_h = up_p_w / 586f * 190f;

                                skill_level_up.GetComponent<RectTransform>().sizeDelta = new Vector2(up_p_w, up_p_h);
                                skill_level_up.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                                skill_level_up.transform.localScale = new Vector3(0f, 0f, 1f);
                                skill_level_up.SetActive(true);


                                GameObject skil_icon = skill_gage.transform.Find("skill_icon").gameObject;
                                skil_icon.GetComponent<Image>().sprite = skill_icons[pb_num + 1];

                            }

                            exp_flag = true;

                        }
                        else
                        {
                            clear_settime = 295;
                        }
                    }

                }
                else if (clear_settime > 243 && clear_settime < (243 + 51))
                {
                    // Calls 244 to 263 grow both banners by 0.075 per call and raise their alpha
                    // by 0.05, reaching scale 1.5 and full opacity after 20 calls. Calls 264 to
                    // 273 shrink them by 0.05 per call back to 1.0. The sound plays at 253.
                    GameObject level_up = result.transform.Find("friendly_levelup").gameObject;
                    GameObject skill_level_up = result.transform.Find("skill_levelup").gameObject;

                    if (clear_settime < (243 + 21))
                    {
                        level_up.transform.localScale += new Vector3(0.075f, 0.075f, 0f);
                        level_up.GetComponent<Image>().color += new Color(0, 0, 0, 0.05f);

                        skill_level_up.transform.localScale += new Vector3(0.075f, 0.075f, 0f);
                        skill_level_up.GetComponent<Image>().color += new Color(0, 0, 0, 0.05f);

                    }
                    else if (clear_settime < (243 + 31))
                    {

                        level_up.transform.localScale -= new Vector3(0.05f, 0.05f, 0f);

                        skill_level_up.transform.localScale -= new Vector3(0.05f, 0.05f, 0f);
                    }

                    if (clear_settime == (243 + 10) && menu.player_se)
                    {
                        high_score02.PlayOneShot(high_score02.clip);

                    }

                    // nakayosi grows by 1/30 per call up to call 272, then shrinks by 0.05 per
                    // call from 273 to 292.
                    if(clear_settime >= (243 + 30) && clear_settime < (243 + 50))
                    {
                        nakayosi.transform.localScale -= new Vector3(0.05f, 0.05f, 0f);
                    }
                    else if(clear_settime < (243 + 30))
                    {
                        nakayosi.transform.localScale += new Vector3(1f / 30, 1f / 30, 0f);
                    }


                    // At call 293, a character still below level 200 rewinds to 212, and the
                    // increment makes that 213, so the gauge runs again with the leftover
                    // experience and can trigger another level-up. At level 200 the sequence
                    // continues to the character slide.
                    if (clear_settime == (243 + 50))
                    {
                        if (charaLevel >= 200)
                        {

                        }
                        else
                        {
                            clear_settime = 181 + 30 + 1;
                        }

                       
                    }

                    // At call 273 the level is applied. The leftover experience is computed first:
                    // on a gauge that started empty it is the gain minus the span; otherwise it is
                    // chara_exp + gain − threshold. For example, 80 + 50 − 100 leaves 30 for the
                    // next gauge run.
                    if (clear_settime == (243 + 30))
                    {
                        string[] get_data_workbox = setup_data_box.Split(',');

                        int work_id = int.Parse(get_data_workbox[0]);

                        GameObject level_img = result.transform.Find("aityaku_img").gameObject;
                        
                        int charaN = (charaLevel + 1);

                        if (backgagi_set_metr == 0)
                        {
                            exp_plus = exp_plus - emprical_value[1];
                        }
                        else
                        {
                            exp_plus = chara_exp + exp_plus - emprical_value[2];
                        }

                        // chara_exp is set to the old threshold before the level rises, so the
                        // next level's threshold check starts from it.
                        chara_exp = emprical_value[2];

                        charaLevel++;



                        // Once level 200 is reached, the normal gauge is swapped for the max gauge
                        // image.
                        if (charaLevel >= 200)
                        {
                            GameObject setrequirement = level_img.transform.Find("gagi").gameObject;
                            setrequirement.SetActive(false);

                            setrequirement = level_img.transform.Find("gagi_max").gameObject;
                            setrequirement.SetActive(true);
                        }

                        // The next level's thresholds come from scanning all 200 entries of
                        // menu.emprical_value for one whose first field equals the new level. If
                        // none matches, the previous values remain.
                        for(int i = 0; i < 200; i++)
                        {
                            string[] get_data_level = menu.emprical_value[i].Split(',');

                            if(int.Parse(get_data_level[0]) == charaLevel)
                            {
                                emprical_value[0] = int.Parse(get_data_level[0]);
                                emprical_value[1] = int.Parse(get_data_level[1]);
                                emprical_value[2] = int.Parse(get_data_level[2]);
                            }
                           
                        }



                        // Both gauge fractions are zeroed so that a rerun of the gauge fills from
                        // empty, and the first branch of the carry-over rule applies next time.
                        backgagi_set_metr = 0;
                        gagi_set_metr = 0;

                        chara_leverSet(nakayosi, charaN);
                    }

                }

                else if (clear_settime > 294 && clear_settime < (294 + 21))
                {
                    // Calls 295 to 314 slide the character in from just beyond the left edge,
                    // -(w/2 + pc_w/2), toward -(window/2 − pc_w/2). Each call moves it one
                    // twentieth of that distance, and a sound plays at call 296.
                    if (clear_settime == 296 && menu.player_se)
                    {
                        chara_select01b.PlayOneShot(chara_select01b.clip);
                    }

                    GameObject chara = result.transform.Find("r_chara").gameObject;



                    float window_p = w;
                    if (w / h > 0.7f)
                    {
                        window_p = w * (w / h);
                    }

                    float move_p_x = -((window_p / 2) - (pc_w / 2));
                    float move_f_x = -((w / 2) + (pc_w / 2));

                    float moce_x = (move_p_x - move_f_x) / 20;

                    chara.transform.localPosition += new Vector3(moce_x, 0, 0);

                }
                else if (clear_settime == (212 - 31))
                {
                    // Call 181 sets up the level panel before the growth that starts at 182. It
                    // shows the panel at zero scale on the right side and places the character off
                    // screen.
                    string[] get_data_workbox = setup_data_box.Split(',');

                    int work_id = int.Parse(get_data_workbox[0]);

                    GameObject level_img = result.transform.Find("aityaku_img").gameObject;
                    level_img.SetActive(true);
                    level_img.transform.localScale = new Vector3(0f, 0f, 1f);


                    float level_window = w;
                    if (w / h > 0.7f)
                    {
                        level_window = w * (w / h);
                    }

                    
                    float level_w = 0.364f * level_window;
                    float level_h = (level_w / 364f) * 364f;

                    level_img.transform.localScale = new Vector3(0f, 0f, 1f);
                    level_img.transform.localPosition = new Vector3((level_window * 0.80f / 2) - (level_w / 2), -((level_window / 960f * 767f / 2) * 0.19f), 0f);

                    GameObject rchara = result.transform.Find("r_chara").gameObject;
                    rchara.SetActive(true);
                    int charaLevel_num = int.Parse(get_data_workbox[3]);

                    chara_leverSet(nakayosi, this.charaLevel);

                    GameObject gagi_set = level_img.transform.Find("gagi").gameObject;

                    // The starting gauge fraction is (span − (threshold − saved experience)) /
                    // span. For a span of 100, a threshold of 500 and saved experience of 460, it
                    // is (100 − 40) / 100 = 0.6. The value is also stored in backgagi_set_metr,
                    // which the fill and carry-over steps read later.
                    float backup_exp = float.Parse(get_data_workbox[4]);
                    float setgagigen = emprical_value[1] - (emprical_value[2] - backup_exp);

                    gagi_set_metr = (setgagigen / emprical_value[1]);

                    backgagi_set_metr = gagi_set_metr;

                    gagi_set.GetComponent<Image>().fillAmount = gagi_set_metr;

                    if (charaLevel >= 200)
                    {
                        gagi_set.SetActive(false);

                        GameObject setrequirement = level_img.transform.Find("gagi_max").gameObject;
                        setrequirement.SetActive(true);
                    }

                    // Builds the character id as a three-digit text, so 7 becomes "007" and 42
                    // becomes "042". An id of 0 or less leaves it empty.
                    string work_text = string.Empty;

                    if (menu.player_chara_id >= 100)
                    {
                        work_text = "" + menu.player_chara_id;
                    }
                    else if (menu.player_chara_id >= 10)
                    {
                        work_text = "0" + menu.player_chara_id;
                    }
                    else if (menu.player_chara_id > 0)
                    {
                        work_text = "00" + menu.player_chara_id;
                    }

                    rchara.GetComponent<Image>().sprite = chara_sprite3;
                    rchara.transform.localScale = new Vector3(pc_w, pc_h, 1f);
                    rchara.transform.localPosition = new Vector3(-((w / 2) + (pc_w / 2)), -(h * 0.5f * 0.283f), 0f);



                }
                else if(clear_settime > 316 && clear_settime < (316 + 11))
                {
                    // Calls 317 to 326 grow the speech window by 0.08 per call vertically and
                    // −0.08 horizontally, ending at (−0.8, 0.8), so it appears mirrored left to
                    // right.
                    GameObject words_win = result.transform.Find("words").gameObject;
                    words_win.transform.localScale += new Vector3(-0.08f, 0.08f, 0f);
                }
                else if (clear_settime > 327 && clear_settime < (327 + 31))
                {
                    // During calls 348 to 357 both level-up banners lose 0.1 alpha per call
                    // (25.5/255) and rise by one tenth of level_h, so they fade out upward over 10
                    // calls.
                    if (clear_settime < (327 + 31) && clear_settime >= (327 + 21))
                    {
                        float level_window = w;
                        if (w / h > 0.7f)
                        {
                            level_window = w * (w / h);
                        }

                        float level_w = 0.597f * level_window;
                        float level_h = (level_w / 597f) * 165;

                        GameObject dfr = result.transform.Find("friendly_levelup").gameObject;
                        dfr.GetComponent<Image>().color -= new Color(0f, 0f, 0f, 1f / 255f * 25.5f);
                        dfr.transform.localPosition += new Vector3(0f, (level_h / 10), 0f);

                        GameObject dfr2 = result.transform.Find("skill_levelup").gameObject;
                        dfr2.GetComponent<Image>().color -= new Color(0f, 0f, 0f, 1f / 255f * 25.5f);
                        dfr2.transform.localPosition += new Vector3(0f, (level_h / 10), 0f);
                    }

                    // Calls 328 to 347 grow the high-score image by 0.075 per call and raise its
                    // alpha by 0.05. Calls 348 to 357 shrink it by 0.05 per call, ending at scale
                    // 1.0.
                    GameObject hss = result.transform.Find("hi_scora_img").gameObject;

                    if (clear_settime < (327 + 21))
                    {
                        hss.transform.localScale += new Vector3(0.075f, 0.075f, 0f);
                        hss.GetComponent<Image>().color += new Color(0, 0, 0, 0.05f);

                    }
                    else if (clear_settime < (327 + 31))
                    {

                        hss.transform.localScale -= new Vector3(0.05f, 0.05f, 0f);
                    }

                }
                else if (clear_settime > (327 + 53) && clear_settime <= 550)
                {

                    // From call 381 the coin-fly sequence runs. While shot_gia is still 0, each
                    // call resets all ten coin slots and restarts the loop sound, which goes on
                    // until the first coin is launched.
                    if (shot_gia == 0)
                    {
                        shot_gia_c = 0;

                        for (int i = 0; i < 10; i++)
                        {
                            get_gia_imgC[i] = 0;
                            gia_ragian[i] = 0.0f;

                            get_gia[i].SetActive(false);
                        }

                        if (menu.player_se)
                        {
                            coin_loop01.Play();
                        }
                    }


                    // At most nine coins (slots 0 to 8) are launched, one on each call that is a
                    // multiple of 10. Each launch adds a tenth of getcoin to shot_gia, and each
                    // qualifying call lowers the displayed box count, never showing less than 0.
                    if (getcoin > shot_gia && shot_gia_c < 9)
                    {
                        if (shot_gia_c < 9)
                        {
                            back_getcoin -= Mathf.Ceil(getcoin / 100);

                            if (back_getcoin > 0)
                            {
                                getCoin_setup(back_getcoin);
                            }
                            else
                            {
                                getCoin_setup((int)0);
                            }

                        }

                        if (clear_settime % 10 == 0)
                        {
                            get_gia[shot_gia_c].SetActive(true);
                            get_gia[shot_gia_c].GetComponent<Image>().sprite = coins[get_gia_imgC[shot_gia_c]];
                            get_gia[shot_gia_c].transform.localPosition = get_deedbox.transform.localPosition;
                            get_gia[shot_gia_c].transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                            gia_moveTimes[shot_gia_c] = 0;

                            shot_gia += (int)(getcoin / 10f);

                            shot_gia_c++;
                        }
                    }

                    float set_x = 0f;
                    float set_y = 0f;

                    float set_rad = 0f;
                    float move_y = 0f;

                    bool get_end = false;

                    // Each active coin flies for 60 calls. Its y climbs by a sixtieth of the gap
                    // between get_deedbox and set_gia each call, and its x swings by bpW × cos of
                    // an angle that decreases every call.
                    for (int i = 0; i < 10; i++)
                    {

                        if (get_gia[i].activeSelf)
                        {

                            if (gia_moveTimes[i] < 60)
                            {

                                float move_pc_x = get_deedbox.transform.localPosition.x;
                                float move_pc_y = get_deedbox.transform.localPosition.y;

                                set_x = set_gia.transform.localPosition.x - (w * 0.5f * 0.88f);
                                set_y = set_gia.transform.localPosition.y;

                                float set_r = Mathf.Sqrt((set_x - move_pc_x) * (set_x - move_pc_x) + (set_y - move_pc_y) * (set_y - move_pc_y));

                                float set_distanceX = set_x - move_pc_x;
                                float set_distanceY = set_y - move_pc_y;

                                float set_px = (move_pc_x - (bpW/2));
                                float set_py = get_gia[i].transform.localPosition.y;

                                // On a coin's first flight call, the angle starts at the direction
                                // from the target point to get_deedbox; the later swing is
                                // measured from that angle.
                                if (gia_moveTimes[i] == 0)
                                {
                                    float rad = Mathf.Atan2((move_pc_y - set_y), (move_pc_x - set_x));
                                    gia_ragian[i] = rad;

                                    set_py = get_gia[i].transform.localPosition.y;

                                }
                            

                                set_px += Mathf.Cos(gia_ragian[i]) * bpW;
                                gia_ragian[i] -= 0.04757576f;

                                get_gia[i].transform.localPosition = new Vector3(set_px, set_py, 0f);


                                move_y = (set_gia.transform.localPosition.y - get_deedbox.transform.localPosition.y) / 60;

                                // The coin sprite steps through coins[0] to coins[4] every two
                                // calls and then wraps back to 0.
                                if (gia_moveTimes[i] % 2 == 0)
                                {
                                    get_gia[i].GetComponent<Image>().sprite = coins[get_gia_imgC[i]];
                                    get_gia_imgC[i]++;

                                    if (get_gia_imgC[i] > 4)
                                    {
                                        get_gia_imgC[i] = 0;
                                    }
                                }

                                // The coin's scale rises from 0.2 by 0.2 per call for its first
                                // four calls, reaching 1.0, and falls by 0.2 per call over calls
                                // 56 to 59, back to 0.2.
                                if (gia_moveTimes[i] < 4)
                                {
                                    get_gia[i].transform.localScale += new Vector3(0.2f, 0.2f, 0f);
                                }

                                if (gia_moveTimes[i] >= 56)
                                {
                                    get_gia[i].transform.localScale -= new Vector3(0.2f, 0.2f, 0f);
                                }

                                get_gia[i].transform.localPosition += new Vector3(0f, move_y, 0f);

                                get_end = true;
                            }
                            else
                            {
                                // A landed coin is hidden and adds a tenth of getcoin plus one to
                                // both shot_end and the gear display. Slot 9 sets shot_end to the
                                // full getcoin.
                                get_gia_imgC[i] = 0;

                                get_gia[i].SetActive(false);
                                gia_getcount++;

                                shot_end += (int)(getcoin / 10f) + 1;
                                back_player_g += (int)(getcoin / 10f) + 1;

                                if (i == 9)
                                {
                                    shot_end = (int)getcoin;
                                }

                                setGia_check((int)(back_player_g));

                            }
                            gia_moveTimes[i]++;
                        }
                    }

                    // Past call 540 the counter rewinds to 400 and clear_timeover counts the
                    // rewinds. The second rewind ends the sequence even if coins are still in
                    // flight.
                    if (clear_settime > 540)
                    {
                        clear_settime = 400;
                        clear_timeover++;

                    }

                    // Once nine coins have been launched and none is still flying, shot_end is set
                    // to the full getcoin so that the finish test below passes.
                    if (get_end == false && shot_gia_c > 8)
                    {
                        shot_end = (int)getcoin;
                    }
                    

                    // When finished, the final gear total is shown, the loop sound is allowed to
                    // end, and the counter jumps to 551. After the increment that is 552, so every
                    // later call runs touch_on_Event.
                    if (shot_end >= getcoin || clear_timeover == 2)
                    {
                        setGia_check((int)getcoin + player_g);
                        coin_loop01.loop = false;
                        clear_settime = 551;
                    }


                }
                else if (clear_settime > 550f)
                {
                    touch_on_Event();
                }


                // Call 316 sets up the speech bubble beside the character, sized from a 1080-wide
                // base. The font size is set twice, and the window-based value of 3.75% is the one
                // that stays.
                if (clear_settime == 316)
                {

                    float serihu_window = w;
                    if (w / h > 0.7f)
                    {
                        serihu_window = w * (w / h);
                    }

                    GameObject chara = result.transform.Find("r_chara").gameObject;
                    GameObject words_win = result.transform.Find("words").gameObject;

                    float words_win_w = (serihu_window / 1080) * 276f * 2;
                    float words_win_h = (serihu_window / 1080) * 158f * 2;

                    words_win.SetActive(true);

                    words_win.transform.localScale = new Vector3(0f, 0f, 1f);
                    words_win.GetComponent<RectTransform>().sizeDelta = new Vector2(words_win_w, words_win_h);
                    words_win.transform.localPosition = (new Vector3(-((serihu_window / 2) - (words_win_w / 2) * 0.75f), chara.transform.localPosition.y + (h / 2) * 0.325f, 0f));

                    GameObject txt = words_win.transform.Find("Text").gameObject;
                    txt.GetComponent<RectTransform>().sizeDelta = new Vector2(words_win_w * 0.8f, words_win_h);
                    txt.GetComponent<Text>().fontSize = (int)((words_win_w * 0.95f / 11) * 0.8f);
                    txt.transform.localPosition = new Vector3(0f, (words_win_h * 0.060f), 0);


                    txt.GetComponent<RectTransform>().sizeDelta = new Vector2(words_win_w * 0.9f, words_win_h);
                    txt.GetComponent<Text>().fontSize = (int)((serihu_window * 0.0375f));

                    // A level-up shows a line from chara_serihu6, otherwise from chara_serihu5.
                    // Non-empty entries are counted, and the rotating index wraps to 0 when it
                    // reaches that count: with three lines the order is 0, 1, 2, 0…
                    if (exp_flag)
                    {
                        int char_bomchack = 0;

                        for (int j = 0; j < menu.chara_serihu6.Length; j++)
                        {
                            if (menu.chara_serihu6[j] != string.Empty)
                            {
                                char_bomchack++;
                            }
                        }

                        if (char_bomchack <= menu.serihu_select6)
                        {
                            menu.serihu_select6 = 0;
                        }

                        int r = UnityEngine.Random.Range(0, char_bomchack);

                        txt.GetComponent<Text>().text = menu.chara_serihu6[menu.serihu_select6];

                        menu.serihu_select6++;

                    }
                    else
                    {
                        int char_bomchack = 0;

                        for (int j = 0; j < menu.chara_serihu5.Length; j++)
                        {
                            if (menu.chara_serihu5[j] != string.Empty)
                            {
                                char_bomchack++;
                            }
                        }

                        if (char_bomchack <= menu.serihu_select5)
                        {
                            menu.serihu_select5 = 0;
                        }

                        int r = UnityEngine.Random.Range(0, char_bomchack);

                        txt.GetComponent<Text>().text = menu.chara_serihu5[menu.serihu_select5];

                        menu.serihu_select5++;
                    }
                }

                // Call 380 shows six coins at the box position. They are hidden again on the next
                // call by the coin sequence's reset while shot_gia is still 0.
                if (clear_settime == 380)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        get_gia[i].SetActive(true);
                        get_gia[i].transform.localPosition = get_deedbox.transform.localPosition;
                    }
                }

                //伸びる処理
                if (clear_settime < 555)
                {
                    // The counter stops at 555, so after the coin sequence ends the result screen
                    // holds while touch_on_Event is called on every call.
                    clear_settime++;
                }
                
                break;
            case 7:
                // The exit phase starts the door animation and calls del_stage_file once.
                if (clear_settime == 0)
                {
                    door_animation.door_anima = true;
                    door_animation.Aselectnum = 2;

                    del_stage_file();
                }
                // After 30 calls the background music fades by 0.05 per call, if music is enabled.
                // Rewards and navigation are applied only once the door animation flag clears.
                if (clear_settime > 30)
                {
                    if (menu.player_bgm)
                    {
                        CompBGM.volume -= 0.05f;
                    }
                    
                    if (!door_animation.door_anima)
                    {
                        menu.player_coin += (int)getcoin;
                        start.selectdata = 1;
                        start.gameout = 1;

                        // Clearing the stage right after the highest cleared one raises
                        // stage_clear_number and marks a new clear.
                        if (menu.stage_select_num == menu.stage_clear_number + 1)
                        {
                            menu.new_clear = 1;
                            menu.stage_clear_number++;
                        }

                        // Stage numbers that are multiples of 100 set clear_check to the hundreds
                        // value, so stage 300 gives 3. Any rank-up stage then overrides it with 1.
                        if(select_stage_num % 100 == 0)
                        {
                            menu.clear_check = select_stage_num / 100;
                        }

                        if (rankup_stages > 0)
                        {
                            menu.clear_check = 1;
                        }

                        if (event_end)
                        {
                            event_stages = 0;
                            event_stageid = 0;
                            event_types = 0;
                        }

                        // A rank-up stage with no attempts left (rankup_count of 0 or less) sends
                        // the player to selection 60. It loads three dialogue lines in the chosen
                        // language and sets the four object, event and animation entries.
                        if (rankup_stages > 0 && menu.rankup_count <= 0)
                        {
                            start.selectdata = 60;

                            menu.obj_box[0] = 0;
                            menu.obj_box[1] = 0;
                            menu.obj_box[2] = 0;
                            menu.obj_box[3] = 0;

                            if(start.la_chenge == 1)
                            {
                                menu.hakase_serihu[0] = "We are sorry, you have failed.";
                                menu.hakase_serihu[1] = "However, you can challenge yourself again as many times as you want from the main menu";
                                menu.hakase_serihu[2] = "Try hard! You can do it!";
                            }
                            else if (start.la_chenge == 2)
                            {
                                menu.hakase_serihu[0] = "很可惜不合格";
                                menu.hakase_serihu[1] = "你可以從主選單重複進行挑戰";
                                menu.hakase_serihu[2] = "加油，如果是你的話一定做得到";
                            }
                            else
                            {
                                menu.hakase_serihu[0] = "残念不合格だ";
                                menu.hakase_serihu[1] = "しかし次の日から\nまた挑戦できるぞ";
                                menu.hakase_serihu[2] = "頑張れ　君ならできる";
                            }

                            menu.event_box[0] = 1;
                            menu.event_box[1] = 1;
                            menu.event_box[2] = 1;
                            menu.event_box[3] = 1;

                            menu.anime_box[0] = 1;
                            menu.anime_box[1] = 1;
                            menu.anime_box[2] = 1;
                            menu.anime_box[3] = 1;

                            menu.serihu_max = 3;
                        }


                        // Unload(false) releases both asset bundles but keeps the assets already
                        // loaded from them.
                        menu.assetBundleBack.Unload(false);

                        assetBundlePanels.Unload(false);


                        // No case handles phase 8, so calls made while the scene loads do nothing.
                        clear_setnum = 7 + 1;

                        SceneManager.LoadSceneAsync("setup_manager");
                    }
                }

                clear_settime++;
                break;
            case 9:

                // Phase 9 calls ranking_setup only while ranking_setcheck is true, and phase 10
                // calls score_setup on every call.
                if (ranking_setcheck)
                {
                    ranking_setup();
                    

                }

                break;

            case 10:

                score_setup();

                break;
        }
    }
} //★クラス終わり
