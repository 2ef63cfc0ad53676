/*
 * Runs the battle as a per-frame state machine keyed on switchcount, and every phase shares the
 * partial class's fields. Case 1 reads enemy stats from the enemy_data string and grows the
 * enemies in over 140 frames. Case 2 hands control to touch and skill handling; cases 3 and 4
 * settle the board, offer one timed 'one more' window and then start damage; case 5 flies missiles
 * through shot_move; case 6 charges and fires enemy attacks. From there the flow goes to 11
 * (per-turn reset, back to 2), 7 (next stage), 8 and 15 (clear and results) or 10 (defeat), while
 * cases 12 and 14 play skills and the bomb heal before returning to 2. Most phases count frames in
 * a field and act when it is zero or one, so that counter must be reset before the phase is
 * entered.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class GameMain : MonoBehaviour
{
    //Update is called once per frame
    void Update()
    {
        // Turns the background one degree about Y per frame, with no deltaTime scaling, so a full
        // turn takes 360 frames.
        backImage.transform.Rotate(new Vector3(0, 1, 0));

        // While any deletions are counted, stock_switch_nunber is forced to 11 every frame; case 4
        // waits for this value before it leaves the chain and opens the one-more window or the
        // damage step.
        if(del_counts > 0){
            stock_switch_nunber = 11;
        }
        // Each enemy's enemy_damage counter is set to 20 on a hit and drains by one per frame, and
        // enemy_damage_Action runs for that slot on each of those frames, so one hit plays 20
        // frames of reaction with counter values 19 down to 0.
        for (int j = 0; j < 3; j++)
        {
            if (enemy_damage[j] > 0) { 
                enemy_damage[j]--;
                enemy_damage_Action(j);
            }
        }
        // Both viewers run on every frame whatever the current state is, so damage and kill
        // displays keep animating across state changes.
        enemy_damage_viewer();
        enemy_kill_viewer();
        // players_skill_gage is a per-character frame countdown started at 50 (skill ready) or 10
        // (turn gained) in cases 11 and 12. The fill is refreshed only while it runs, as accrued
        // turns over the selected skill's required turns, so it holds its last value once the
        // countdown hits zero.
        for (int k = 0; k < 4;k++){
            if(players_skill_gage[k] > 0){
                // The decrement happens before the checks, so a countdown started at 10 becomes 9
                // and fails the next test: it refreshes the fill without any glow.
                players_skill_gage[k] -= 1f;
                cluster_gage[k].GetComponent<Image>().fillAmount = (float)players_skill_turn[k] / (float)skill_turn[players_select_skill[k]];
                if(players_skill_gage[k] > 10f) {
                    if(players_skill_gage[k] > 30f) {
                        // Above 30 the glow fades in: at 49 the alpha is (50-49)/20 = 0.05, and at
                        // 31 it is 0.95.
                        cluster_gage_liteUp[k].GetComponent<CanvasGroup>().alpha = ((players_skill_gage[k] - 50f)*-1f) / 20f;
                    }else{
                        // From 30 down to 11 the glow fades back out: at 30 the alpha is 1, at 20
                        // it is 0.5, at 11 it is 0.05. A countdown from 50 therefore gives a
                        // 40-frame pulse.
                        cluster_gage_liteUp[k].GetComponent<CanvasGroup>().alpha = (players_skill_gage[k] - 10f) / 20f;
                    }
                }
            }
        }
        // This renderer is used as a screen dimmer. Its material alpha is 0.5 during spawn, damage
        // and enemy attacks, 0.1 during the one-more window, and 0 (hidden) during play.
        MeshRenderer panelInSquaresRenderer = panel_outimg.GetComponent<MeshRenderer>();
        // switchcount selects the battle phase. Each case moves to the next phase only by
        // assigning switchcount, and that change takes effect on the following frame.
        switch (switchcount)
        {
            //敵を出してる
            case 1:
            // Frame zero of the spawn phase loads the stage. The grow-in branches below are
            // skipped for this frame because enemy_outbreak is 0.
            if (enemy_outbreak == 0)
                {

                    //スキルリセット
                    one_more_time_num = 0;//時間計算修正
                    one_more_backtime = one_more_time_num;//時間計算修正

                    // -1 means no target. The loop further down picks the first living slot.
                    target_enemy = -1;
                    wave.text = stage_nunber;
                    panelInSquaresRenderer.material.color = new Color(
                                  0f, 0f, 0f, 0.5f);
                    panelInSquaresRenderer.gameObject.SetActive(true);

                    // Three column x positions: left -w/3, centre 0 (w/-3 + w/3) and right w/3.
                    // For example, w = 900 gives -300, 0 and 300.
                    float[] e_x = new float[] { w / -3, w / -3 + w / 3, w / 3 };

                    getEnemyflag = true;
                    //敵データ抽出
                    if (getEnemyflag)
                    {
                        // With an '@' present, enemy_data is a list of comma records, one per
                        // enemy. Split must yield at least stage_enemy_num pieces, and each record
                        // needs ten fields, because fields 1 to 4 and 6 to 9 are parsed.
                        // float.Parse and int.Parse follow the current culture and throw on
                        // malformed text.
                        if (enemy_data.Contains("@"))
                        {
                            Debug.Log("enemy_data"+enemy_data);
                            string[] point = enemy_data.Split('@');
                            // Example record "x,100,20,5,3,y,1,0,0,2": max and current hp 100,
                            // attack 20, defence 5, attack charge 3, weapon types 1,0,0,2 in
                            // columns 1 to 4.
                            for (int la = 0; la < stage_enemy_num; la++)
                            {
                                string[] wordA = point[la].Split(',');

                                enemy_max_hp[la] = float.Parse(wordA[1]);
                                enemy_hp[la] = float.Parse(wordA[1]);
                                enemy_atk[la] = float.Parse(wordA[2]);
                                enemy_def[la] = float.Parse(wordA[3]);

                                enemy_atk_MAXcharg[la] = int.Parse(wordA[4]);
                                // The charge starts at zero, so the remaining count equals the
                                // maximum. enemy_setturn_image therefore needs an entry for every
                                // maximum charge used in the data.
                                enemy_atk_charg[la] = 0;
                                int count_charg = enemy_atk_MAXcharg[la] - enemy_atk_charg[la];
                                enemy_setturn[la].GetComponent<Image>().sprite = enemy_setturn_image[count_charg];

                                enemy_w_type[la, 1] = int.Parse(wordA[6]);
                                enemy_w_type[la, 2] = int.Parse(wordA[7]);
                                enemy_w_type[la, 3] = int.Parse(wordA[8]);
                                enemy_w_type[la, 4] = int.Parse(wordA[9]);

                                // The slot is flagged as present for this stage and scaled to
                                // zero, so that the grow-in below starts from nothing.
                                enemy_pop[now_stage, la] = 1;
                                enemy_panel[la].transform.localScale = new Vector3(0, 0, 0);

                            }
                        }
                        else {
                            // Without '@' the whole string is one record that always goes into
                            // slot 0. Slots 1 and 2 are flagged absent for this stage, so only one
                            // enemy is shown; their old hp values are left untouched.
                            string endress_enemy = enemy_data;

                            int endress_endress_enamy_cont = 0;

                            enemy_panel[endress_endress_enamy_cont].transform.localScale = new Vector3(0f, 0f, 0f);

                            string[] endress_point = endress_enemy.Split(',');

                            enemy_max_hp[endress_endress_enamy_cont] = float.Parse(endress_point[1]);
                            enemy_hp[endress_endress_enamy_cont] = float.Parse(endress_point[1]);
                            enemy_atk[endress_endress_enamy_cont] = float.Parse(endress_point[2]);
                            enemy_def[endress_endress_enamy_cont] = float.Parse(endress_point[3]);
                            enemy_atk_MAXcharg[endress_endress_enamy_cont] = int.Parse(endress_point[4]);
                            enemy_atk_charg[endress_endress_enamy_cont] = 0;
                            int endress_count_charg = enemy_atk_MAXcharg[endress_endress_enamy_cont] - enemy_atk_charg[endress_endress_enamy_cont];
                            enemy_setturn[endress_endress_enamy_cont].GetComponent<Image>().sprite = enemy_setturn_image[endress_count_charg];

                            enemy_w_type[endress_endress_enamy_cont, 1] = int.Parse(endress_point[6]);
                            enemy_w_type[endress_endress_enamy_cont, 2] = int.Parse(endress_point[7]);
                            enemy_w_type[endress_endress_enamy_cont, 3] = int.Parse(endress_point[8]);
                            enemy_w_type[endress_endress_enamy_cont, 4] = int.Parse(endress_point[9]);

                            enemy_pop[now_stage, 0] = 1;
                            enemy_pop[now_stage, 1] = 0;
                            enemy_pop[now_stage, 2] = 0;
                        }
                    }



                    // Each present slot is activated, put in its column at height 0.17h (0.2h
                    // minus 0.03h), and added to enemy_count. Case 5 moves on to the next stage
                    // once enemy_count is zero or less.
                    for (int k = 0; k < 3; k++)
                    {
                        if (enemy_pop[now_stage, k] > 0)
                        {
                            enemy_panel[k].SetActive(true);
                            enemy_panel[k].transform.localPosition = new Vector3(e_x[k], h*0.2f-h*0.03f, -0.13f);


                            enemy_count++;
                        }
                    }
                    // Slots are checked in order 0, 1, 2, and the -1 test keeps the first living
                    // one, so the leftmost enemy with hp above zero becomes the target.
                    for (int k = 0; k < 3; k++)
                    {
                        if (enemy_hp[k] > 0 && target_enemy == -1)
                        {
                            target_enemy = k;
                        }
                    }
                }

                //敵出現が終了
                if (enemy_outbreak == 140)
                {
                    // At frame 140 the grow-in is finished: the dimmer is removed and every
                    // present enemy is snapped to its final pose.
                    wave.text = string.Empty;

                    panelInSquaresRenderer.material.color = new Color(
                                  0f, 0f, 0f, 0f);
                    panelInSquaresRenderer.gameObject.SetActive(false);

                    float[] e_x = new float[] { w / -3, w / 3, w / -3 + w / 3 };

                    int h = Screen.height;

                    for (int k = 0; k < 3; k++)
                    {
                        if (enemy_pop[now_stage, k] > 0)
                        {
                            // The spin from the grow-in is cancelled by resetting rotation to
                            // zero. The scale becomes exactly EnemyPoint, and the collider is set
                            // to a square of w*0.2 for touch hits.
                            enemy_panel[k].transform.eulerAngles = new Vector3(0f, 0f, 0f);
                            enemy_panel[k].transform.localScale = EnemyPoint;
                            enemy_panel[k].GetComponent<BoxCollider>().size = new Vector3(w * 0.2f, w * 0.2f);
                            EnemyLifeGage[k].fillAmount = 1f;
                            enemy_setturn[k].SetActive(true);
                            EnemyLifeGageW[k].gameObject.SetActive(true);
                            Debug.Log("enemy" + k);

                            // The life gauge sits below the panel by half the panel's drawn height
                            // plus 0.03h. With w = 620 and h = 1000: width 124, height 124/310*455
                            // = 182, half 91, so the gauge is 121 below the centre and the turn
                            // icon (next line) is 91 below.
                            EnemyLifeGageW[k].transform.localPosition = new Vector2(enemy_panel[k].transform.localPosition.x, enemy_panel[k].transform.localPosition.y - (((w * 0.2f) / 310 * 455) / 2 + (h * 0.03f)));

                            enemy_setturn[k].transform.localPosition = new Vector2(enemy_panel[k].transform.localPosition.x, enemy_panel[k].transform.localPosition.y - ((w * 0.2f) / 310*455)/2);
                        }
                    }


                    // Spawn is complete, so the player gets control.
                    switchcount = 2;
                }
                else if (enemy_outbreak > 0)
                {
                    // On frames 1 to 139 each present enemy spins 5.1 degrees and scales linearly
                    // toward EnemyPoint; at frame 70 it is at half size. z is computed but the
                    // scale's z stays at 1.
                    for (int k = 0; k < 3; k++)
                    {
                        if (enemy_pop[now_stage, k] > 0)
                        {
                            enemy_panel[k].transform.Rotate(new Vector3(0f, 0f, 5.1f));

                            float x = EnemyPoint.x / 140f * enemy_outbreak;
                            float y = EnemyPoint.y / 140f * enemy_outbreak;
                            float z = EnemyPoint.z / 140f * enemy_outbreak;

                            enemy_panel[k].transform.localScale = new Vector3(x, y, 1f);
                        }
                    }
                }
                // This advances on every spawn frame, including the final one. Case 7 sets it back
                // to 0 before the next stage.
                enemy_outbreak += 1;
                break;

            //盤面を押さえる
            case 2:
                // skill_on and skill_off are flags consumed here to open or close the skill window
                // while the board waits for input.
                if (skill_on)
                {
                    skill_open();
                }
                if (skill_off)
                {
                    skill_close();
                }
                    touchEvent();
                break;

            //盤面が移動を始めて終わったとき、消えるブロックがないときの処理
            case 3:
                // While the board moves after a swipe, the clustering, combo and deletion checks
                // run every frame. Movement_ChengSet runs only while panelMovecheck is true, and
                // wait_time counts the frames spent here.
                power_cluster();
                panel_conbo_count();
                del_panel_check();
                if (panelMovecheck)
                {
                    Movement_ChengSet();
                }
                wait_time++;
                break;
            // Same per-frame checks as case 3, plus the combo label. Then exactly one of three
            // branches runs: panels still moving, the one-more window open, or the chain finished
            // (stock_switch_nunber 11).
            case 4:
                power_cluster();
                panel_conbo_count();
                conbo.text = conbo_num + "コンボ";
                del_panel_check();
                if (panelMovecheck)
                {
                    // Movement is re-applied only after WAIT_MAX_TIME frames in this phase, so
                    // freshly moved panels get time to settle first.
                    if (wait_time > WAIT_MAX_TIME)
                    {
                        MovementSet();
                        bound();
                    }
                }
                else if (one_more_chance)
                {
                    //ワンモア

                    if (one_more_settime == 0)
                    {
                        // On frame 0 of the window only the label is shown, placed a quarter of
                        // the screen height below centre.
                        one_more.text = "ワンモア！";
                        one_more.transform.localPosition = new Vector3(
                            0f, -h * 0.25f, 0f);

                        float anotherSideLength = w;
                        float dockiSideLength = one_more_gauge.rectTransform.sizeDelta.y;
                    }
                    else if (one_more_settime < 30)
                    {
                        //時間修正
                        one_more_start = System.DateTime.Now.Hour * 60 * 60 * 1000
+ System.DateTime.Now.Minute * 60 * 1000
+ System.DateTime.Now.Second * 1000
+ System.DateTime.Now.Millisecond;

                        // This runs on each of frames 1 to 29, so the time taken on frame 29 is
                        // the one the countdown measures from. Times are milliseconds since
                        // midnight built from the clock fields.
                        one_more_time = one_more_start;
                        //時間修正
                        one_more_gauge.gameObject.SetActive(true);
                        one_more_gauge_line.gameObject.SetActive(true);
                        one_more_gauge.transform.localPosition = new Vector3(0f, one_more_gauge_line.transform.localScale.y / 2, -1.5f);
                        one_more_gauge_line.transform.localPosition = new Vector3(0f, one_more_gauge_line.transform.localScale.y / 2, -1.5f);
                    }
                    else
                    {
                        // Frames 30 to 59 also clear the dimmer and show the go label. From frame
                        // 30 on, the countdown runs and touch input is accepted.
                        if(one_more_settime < 60)
                        {
                            panelInSquaresRenderer.material.color = new Color(
                                0f, 0f, 0f, 0f);

                            panelInSquaresRenderer.gameObject.SetActive(false);

                            one_more.text = "ＧＯ！";
                        }

                            one_more_time = System.DateTime.Now.Hour * 60 * 60 * 1000
                            + System.DateTime.Now.Minute * 60 * 1000
                            + System.DateTime.Now.Second * 1000
                            + System.DateTime.Now.Millisecond;
                            // Remaining time is the budget minus elapsed milliseconds. With a
                            // budget of 1000 and 400 ms elapsed, 600 remain.
                            one_more_check = one_more_time - one_more_start;      //時間修正
                            one_more_time_num = one_more_backtime - one_more_check;//時間修正

                            one_more_gauge.gameObject.SetActive(true);
                            one_more_gauge_line.gameObject.SetActive(true);

                            float anotherSideLength = w;
                            float dockiSideLength = one_more_gauge.rectTransform.sizeDelta.y;
                            // Gauge width is the screen width times remaining over
                            // one_more_max_time. For example, 600 out of 3000 fills a fifth of w,
                            // while the height is kept.
                            float one_more_rational_time = (float)one_more_time_num / (float)one_more_max_time;

                            one_more_gauge.rectTransform.sizeDelta = new Vector2(
                                anotherSideLength * one_more_rational_time,
                                dockiSideLength);
                       
                        touchEvent();
                        // When the budget is used up, the window is closed. one_more_out is set so
                        // that the next pass through the chain-end branch goes to damage instead
                        // of reopening the window.
                        if (0 >= one_more_time_num)
                        {
                            one_more.text = string.Empty;

                            tap_time = 0f;

                            one_more_max_time = 3000;

                            dorp_panel.SetActive(false);
                            mozi.SetActive(false);

                            one_more_gauge.gameObject.SetActive(false);

                            one_more_time_num = 0;//時間計算修正

                            one_more_out = true;
                            one_more_chance = false;

                        }
                    }
                    // Frame counter for the window, reset to 0 each time the window opens.
                    one_more_settime++;
                }
                else if (stock_switch_nunber == 11)
                {

                    //終了のエフェクトが残ってたので消した
                    swipe_m_effect.Stop();
                    swipe_m_effect.Clear();
                    for(int k = 0; k < 60; k++){
                        efect_powar[k].Stop();
                    }

                    swipe_chain();

                    // Summary strings for panels used, combos and damage.
                    target_data = "panel：" + panel_count + "\nConbo：" + conbo_num;
                    damage_data = "Damage：" + damage;

                    conbo.text = conbo_num + "コンボ";

                    // Average damage per combo, e.g. 300 damage over 3 combos gives 100.
                    enemy_set_hp = damage / conbo_num;

                    // tag is false and is never changed, so the else-if below runs whenever the
                    // one-more window is not opened.
                    bool tag = false;

                    // The first time the chain ends in a turn, the one-more window opens with a
                    // faint 0.1 dimmer. The second time, once the window has run out, damage_phase
                    // runs if there were combos and the state moves to missile flight. Case 11
                    // clears both flags for the next turn.
                    if (!one_more_chance && !one_more_out)
                    {
                        one_more_settime = 0;
                        one_more_count++;
                        one_more_chance = true;
                        movecheck = false;
                        panelInSquaresRenderer.material.color = new Color(
                                0f, 0f, 0f, 0.1f);
                        panelInSquaresRenderer.gameObject.SetActive(true);
                    }
                    else if (!tag)
                    {
                        if (conbo_num > 0)
                        {
                            damage_phase();
                        }
                        switchcount = 5;
                        panelInSquaresRenderer.material.color = new Color(
                                    0f, 0f, 0f, 0.5f);
                        panelInSquaresRenderer.gameObject.SetActive(true);
                    }
                    // Board pieces, looked up through panelToDrawable by grid x and y, lose any
                    // spin each frame in this branch, so they stay still while the walls are
                    // raised.
                    for (int i = 0; i < MAX_X; i++)
                    {
                        for (int j = 0; j < MAX_Y; j++)
                        {
                            _instance[panelToDrawable[i, j]].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                        }
                    }


                    kabe_UP.gameObject.SetActive(true);
                    kabe_end.gameObject.SetActive(true);
                }
                wait_time++;
                break;

            // With no combos the missile step is skipped and the state goes straight to enemy
            // attacks. Otherwise shot_move is called every frame until it reports impact.
            case 5:
                power_cluster();
                wait_time = 0;
                if (conbo_num == 0)
                {
                    switchcount = 6;
                }
                else
                {
                    bool iso_channk = false;
                    iso_channk = shot_move();
                    //全滅フラグがたつとエフェクトを取り除く処置
                    for (int j = 0; j < 30; j++)
                    {
                        if (movecheck_effectB[j])
                        {
                            if (!enemy_hit[j].isStopped)
                            {
                            }
                            else
                            {
                                Destroy(enemy_hit[j]);
                                movecheck_effectB[j] = false;
                            }

                        }
                    }
                    if (iso_channk)
                    {
                        // The bomb pool gains one point per panel used and is capped at 1000. The
                        // shown percent is the pool divided by 10 and floored: 457 gives 45, so
                        // the label reads 45% and the fill is 0.45.
                        player_bomb += panel_count;
                        if (player_bomb > 1000f)
                        {
                            player_bomb = 1000f;
                        }

                        bomb_gage = Mathf.Floor(player_bomb / 10f);

                        player_data_text[0].text = (bomb_gage * 1f) + "%";
                        bomb.fillAmount = bomb_gage / 100f;



                        // All colour-change entries are cleared and only entry 10 is set to 1.
                        for (int i = 0; i < 11; i++)
                        {
                            color_chenge[i] = 0;
                        }
                        color_flag = false;
                        color_chenge[10] = 1;

                        for (int i = 0; i < 60; i++)
                        {
                            _pressing_panel[i].SetActive(false);
                        }
                        stock_switch_nunber = 11;

                        damage_effect[0].Clear();


                        int resolution_w = Screen.currentResolution.width;

                        int h = Screen.height;



                        conbo.text = string.Empty;
                        int h_p = Screen.height;

                        float[] kabe_up_y = new float[] { w * 0.2f, w * 0.8f, w * 0.5f };

                        // The chain bookkeeping is reset for the next turn. shot_time must be 0
                        // here because case 6 starts its setup at shot_time 1.
                        shot_time = 0;
                        conbo_num = 0;
                        del_move_count = 1;
                        stock_panel_num = 0;
                        del_counts = 0;
                        del_moveCN = 0;
                        stock_line = 0;
                        // Each deleted-panel object is returned to its local origin, its physics
                        // is stopped with gravity off, and it is hidden, so it can be reused.
                        for (int i = 0; i < MAX_Y; i++)
                        {
                            for (int j = 0; j < MAX_X; j++)
                            {
                                _del_panel[panelToDrawable[j, i]].transform.localPosition = Vector3.zero;
                                _del_panel[panelToDrawable[j, i]].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                                _del_panel[panelToDrawable[j, i]].GetComponent<Rigidbody>().useGravity = false;
                                _del_panel[panelToDrawable[j, i]].GetComponent<Rigidbody>().velocity = Vector3.zero;

                                _del_panel[panelToDrawable[j, i]].SetActive(false);

                            }
                        }

                        one_more_gauge.gameObject.SetActive(false);
                        mozi.SetActive(false);
                        // No enemies left means the stage is cleared: case 7 runs from next_time
                        // 0. Otherwise the enemies take their attack turn.
                        if (enemy_count <= 0)
                        {
                            switchcount = 7;
                            next_time = 0;
                        }
                        else
                        {
                            switchcount = 6;
                        }
                    }
                }
                break;

            //盤面の廃棄演出
            case 6:

                ItemDorp[0].gameObject.SetActive(false);
                ItemDorp[1].gameObject.SetActive(false);
                ItemDorp[2].gameObject.SetActive(false);

                //プレイヤーの攻撃待機時間
                if (shot_time == 1)
                {
                    panelInSquaresRenderer.material.color = new Color(
                                0f, 0f, 0f, 0.5f);
                    panelInSquaresRenderer.gameObject.SetActive(true);

                    enemy_atack_target = 0;
                    shot_max_time = 30;
                    int[] cCheck = new int[5];

                    int useCharaNum_x = 0;
                    for (int j = 0; j < stage_enemy_num; j++)
                    {
                        enemy_atk_charg[j]++;
                        int count_charg = enemy_atk_MAXcharg[j] - enemy_atk_charg[j];
                    Debug.Log("ch"+count_charg);
                        enemy_setturn[j].GetComponent<Image>().sprite = enemy_setturn_image[count_charg];

                    }
                    // The indexes of living players (hp above 0, five slots) are packed at the
                    // front of cCheck, and useCharaNum_x holds how many there are.
                    for (int k = 0; k < 5; k++)
                    {
                        if (players_hp[k] > 0)
                        {
                            cCheck[useCharaNum_x] = k;
                            useCharaNum_x++;
                        }
                    }

                    if (enemy_atk_type == 1)
                    {
                        // Random.Range with int arguments excludes the maximum, so this picks
                        // uniformly among the useCharaNum_x living entries.
                        enemy_atack_target = cCheck[Random.Range(0, useCharaNum_x)];
                    }
                    if (enemy_atk_type == 2)
                    {
                        // Each outer pass finds the lowest max hp among players not yet marked,
                        // stores it in cCheck[j] and marks it. A roll from 0 to 9 that is even
                        // (five of ten values) takes that player as the target while the target is
                        // still 0. num_low_con_check counts improvements over all passes, and the
                        // loop stops once it exceeds 2.
                        float num_low = 9999;
                        int num_low_con = 0;
                        int num_low_con_check = 0;
                        int[] num_low_num_con = new int[5];
                        for (int j = 0; j < 5; j++)
                        {
                            for (int h = 0; h < 5; h++)
                            {
                                if (players_max_hp[h] < num_low && num_low_num_con[h] != 1)
                                {
                                    num_low = players_max_hp[h];
                                    num_low_con = h;
                                    num_low_con_check++;
                                }
                            }
                            cCheck[j] = num_low_con;
                            num_low_num_con[num_low_con] = 1;
                            int use_atk = Random.Range(0, 10);
                            if (use_atk % 2 == 0 && enemy_atack_target == 0)
                            {
                                enemy_atack_target = num_low_con;
                            }
                            if (num_low_con_check > 2)
                            {
                                break;
                            }
                            num_low = 9999;
                        }
                    }
                    // Any enemy whose charge has reached its maximum doubles the phase length to
                    // leave room for its attack animation.
                    for (int j = 0; j < stage_enemy_num; j++)
                    {

                        if (enemy_atk_charg[j] == enemy_atk_MAXcharg[j])
                        {
                            shot_max_time = 60;
                        }
                    }
                }

                // On frames 2 to 49 each fully charged enemy pulses in size. The scale grows from
                // EnemyPoint by frame/20*1.1 up to frame 19 (frame 10 adds 0.55), then shrinks by
                // (40-frame)/20*1.1 until frame 39. The two-argument Vector3 leaves the z scale at
                // 0.
                if (shot_time > 1 && shot_time < 50)
                {
                    bool enemy_panic_attack = false;
                    for (int j = 0; j < stage_enemy_num; j++)
                    {
                        if (enemy_atk_charg[j] == enemy_atk_MAXcharg[j])
                        {
                            enemy_panic_attack = true;

                            if (shot_time < 20)
                            {
                                float x = EnemyPoint.x + (shot_time / 20f) * 1.1f;
                                float y = EnemyPoint.y + (shot_time / 20f) * 1.1f;

                                enemy_panel[j].transform.localScale = new Vector3(x, y);
                            }

                            else if (shot_time < 40)
                            {
                                float x = EnemyPoint.x + ((40 - shot_time) / 20f) * 1.1f;
                                float y = EnemyPoint.y + ((40 - shot_time) / 20f) * 1.1f;

                                enemy_panel[j].transform.localScale = new Vector3(x, y);
                            }

                            // On frames 11 to 24 the attack effect wipes in: fill is (frame-10)/10
                            // capped at 1, so frame 15 shows half. It is first shown at frame 11
                            // with its top edge at the top of the screen (h/2 minus half its
                            // height). Frame 30 hides it and parks it at (w, h).
                            if (shot_time > 10 && shot_time < 25)
                            {
                                float fillA = 0f;

                                fillA = ((float)shot_time - 10f) / 10f;
                                if (fillA > 1f)
                                {
                                    fillA = 1f;
                                }
                                if (shot_time == 11)
                                {
                                    float x = 0f;
                                    x = enemy_attackEffect[0].GetComponent<RectTransform>().sizeDelta.y / 2; 
                                    x = h / 2 - x;

                                    enemy_attackEffect[0].SetActive(true);
                                    enemy_attackEffect[0].transform.localPosition = new Vector3(
                                        0f, x);
                                }

                                enemy_attackEffect[0].GetComponent<Image>().fillAmount = fillA;
                            }
                            if (shot_time == 30)
                            {

                                enemy_attackEffect[0].SetActive(false);

                                enemy_attackEffect[0].transform.localPosition = new Vector3(w, h);
                            }


                        }
                    }
                }

                    // On frames 21 to 49, if any enemy is charged, the board and player area
                    // shake. Every fourth frame the shared shake field steps through offsets 0 to
                    // 4 and wraps. The board moves 0.1 units and the player area 2 units, and both
                    // are re-centred at frame 49.
                    if (shot_time > 20 && shot_time < 50)
                    {
                        bool enemy_panic_attack_po = false;
                        for (int j = 0; j < stage_enemy_num; j++)
                        {
                            if (enemy_atk_charg[j] == enemy_atk_MAXcharg[j])
                            {
                                enemy_panic_attack_po = true;
                            }
                        }
                        if (enemy_panic_attack_po)
                        {

                            int amu_shake = shot_time - 20;
                            if (amu_shake % 4 == 0)
                            {
                                shake++;
                                if (shake > 4)
                                {
                                    shake = 0;
                                }


                            }
                            if (shake == 0)
                            {
                                test_setPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
                                player_dates.transform.localPosition = new Vector3(0f, 0f, 0f);
                            }
                            if (shake == 1)
                            {
                                test_setPanel.transform.localPosition = new Vector3(0.1f, 0f, 0f);
                                player_dates.transform.localPosition = new Vector3(+2f, 0f, 0f);
                            }
                            if (shake == 2)
                            {
                                test_setPanel.transform.localPosition = new Vector3(0.1f, 0.1f, 0f);
                                player_dates.transform.localPosition = new Vector3(+2f, +2f, 0f);
                            }
                            if (shake == 3)
                            {
                                test_setPanel.transform.localPosition = new Vector3(0.1f, -0.1f, 0f);
                                player_dates.transform.localPosition = new Vector3(+2f, -2f, 0f);
                            }
                            if (shake == 4)
                            {
                                test_setPanel.transform.localPosition = new Vector3(-0.1f, -0.1f, 0f);
                                player_dates.transform.localPosition = new Vector3(-2f, -2f, 0f);
                            }
                        }
                        if (shot_time == 49)
                        {
                            test_setPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
                            player_dates.transform.localPosition = new Vector3(0f, 0f, 0f);
                        }
                    }

                    //ここ重要
                    if (shot_time > shot_max_time)
                    {
                    Vector3 pos = efect_powar[0].transform.localPosition;
                    pos.x += Mathf.Cos(efect_t_ragian[0]) * 0.3f;
                    pos.y += Mathf.Sin(efect_t_ragian[0]) * 0.3f;
                    efect_powar[0].transform.localPosition = pos;


                        //　HPの減る演出をここで作る
                        for (int j = 0; j < stage_enemy_num; j++)
                        {

                            // Each fully charged enemy deals its attack minus the summed defence
                            // of four players. Any negative result becomes 1: attack 50 against
                            // defences 10, 10, 5, 5 deals 20, and attack 20 against a total of 30
                            // deals 1.
                            if (enemy_atk_charg[j] == enemy_atk_MAXcharg[j])
                            {
                                float damage_num = 0;
                                float player_def_total = 0;
                                for (int h = 0; h < 4; h++)
                                {
                                    player_def_total += player_def[h];

                                }
                                damage_num = enemy_atk[j] - player_def_total;

                                if (damage_num < 0)
                                {
                                    damage_num = 1;
                                }
                                player_hp -= damage_num;
                                float conversion_HP = player_hp / player_max_hp;
                                player_data_text[1].text = player_hp + "/" + player_max_hp;
                                PlayerLifeGage.fillAmount = conversion_HP;
                                // Hp below zero is clamped to exactly zero, so the equality check
                                // below catches every lethal hit.
                                if (player_hp < 0)
                                {
                                    player_hp = 0;
                                    PlayerLifeGage.fillAmount = 0;
                                }

                                // An enemy that attacked restarts its charge, and its icon shows
                                // the full count again.
                                enemy_atk_charg[j] = 0;
                                int count_charg = enemy_atk_MAXcharg[j] - enemy_atk_charg[j];
                                enemy_setturn[j].GetComponent<Image>().sprite = enemy_setturn_image[count_charg];

                            }
                        }

                        // Zero hp goes to the defeat screen. Any other result goes to the per-turn
                        // reset, which returns to input.
                        if (player_hp == 0)
                        {
                            switchcount = 10;
                        }
                        else
                        {
                            switchcount = 11;
                        }
                    }


                    shot_time++;
                    wait_time++;
                break;

            //次ステージへ
            case 7:

                    // next_time 0 is set by case 5. Stage counters and flags are reset here, and
                    // now_stage advances before the next spawn.
                    if (next_time == 0)
                    {

                    int h = Screen.height;
                    enemy_outbreak = 0;
                    now_stage++;
                    kabe_UP.gameObject.SetActive(false);
                    kabe_end.gameObject.SetActive(false);

                    stock_panel_select = 0;

                    movecheck = false;

                    damage = 0;

                    gravity = 0;

                    shot_time = 0;
                }

                    // After 60 frames the next stage spawns, unless now_stage has reached
                    // stage_count; with stage_count 3 the third clear leads to the clear screen.
                    if (next_time >= 60)
                    {
                        switchcount = 1;
                        if (now_stage == stage_count)//総ステージに達するときに改変しました
                        {
                            switchcount = 8;
                            wait_time = 0;
                        }
                    }
                    next_time++;

                break;

             //ゲームクリア
            case 8:
                // Entry frame of the clear screen (case 7 sets wait_time 0). Gold, mana and
                // experience from this run are added to the totals, and the stock arrays (5 by 10)
                // are emptied.
                if (wait_time == 0)
                {
                    checks = 0;
                    conbo.text = string.Empty;

                    //アイテムドロップ
                    ItemDorp[0].gameObject.SetActive(false);
                    ItemDorp[1].gameObject.SetActive(false);
                    ItemDorp[2].gameObject.SetActive(false);

                    one_more.text = string.Empty;
                    testEnemy[0].anchoredPosition = new Vector2(w/2, -(h*0.25f));

                    wave.transform.SetParent(canvasObject.transform, false);
                    wave.text = "エリアクリア";

                    // SetParent with false keeps each local transform, so these objects take the
                    // same local layout under canvasObject.
                    panels[0].transform.SetParent(canvasObject.transform, false);
                    panels[1].transform.SetParent(canvasObject.transform, false);
                    panels[2].transform.SetParent(canvasObject.transform, false);
                    panels[3].transform.SetParent(canvasObject.transform, false);



                    totalGolde += getGold;
                    totalMana += getMana;
                    totalEXP += empirical_value;

                    for (int aa = 0; aa < 5; aa++)
                    {
                        gravity_stock[aa] = 0;
                        for (int bb = 0; bb < 10; bb++)
                        {
                            stock_plus_check[aa, bb] = false;
                            stockpanel_data[aa, bb] = 0;
                        }
                    }
                }



                wait_time++;

                // Holding the mouse button or touch sets the counter past 180, so the results
                // start on this same frame instead of after 180 frames.
                if (Input.GetMouseButton(0))
                {
                    wait_time = 301;
                }

                if (wait_time >= 180)
                {
                    switchcount = 15;
                    wait_time = 0;
                }
                break;
            case 9:

                menu_Camera.gameObject.SetActive(true);

                break;
            case 15:
                // result_set runs on every frame while the state is 15.
                result_set();
                    

                break;
            //負け演出
            case 10:
                // The defeat screen sets its texts every frame. No transition leaves this state
                // within Update.
                conbo.text = string.Empty;

                testEnemy[0].anchoredPosition = new Vector2(w / 2, -(h * 0.25f));

                wave.text = "ゲームオーバー";
                break;

            //敵死亡演出
            case 11:
                // Per-turn reset after the enemy attack. Buffs tick down, skill turns advance, and
                // all chain and timing state is cleared before control returns to input.
                checks = 0;
                one_more_max_time = 3000;
                wave.text = string.Empty;

                kabe_UP.gameObject.SetActive(false);
                kabe_end.gameObject.SetActive(false);

                stock_panel_select = 0;

                //カウントが１でもあったらスキルを初期化する処置
                for (int i = 0; i < 4; i++)
                {
                    if (player_skill_counter[i] > 0)
                    {
                        for (int y = 0; y < 5; y++)
                        {
                            // Active buffs are stored as "type,value,numtype,turns,consultation,"
                            // (see case 12). Field 3 loses one turn: "2,30,1,3,2," becomes
                            // "2,30,1,2,2,". At zero the slot becomes "＠", which has no ASCII
                            // comma, so free_skill_slot treats it as empty again.
                            if (player_skill_up[i, y].Contains(","))
                            {
                                string[] use_window = player_skill_up[i, y].Split(',');

                                int chenge_int = int.Parse(use_window[3]);
                                chenge_int--;




                                if (chenge_int <= 0)
                                {
                                    player_skill_up[i, y] = "＠";
                                    player_skill_counter[i]--;
                                }
                                else
                                {
                                    player_skill_up[i, y] = use_window[0] + "," +
                                                            use_window[1] + "," +
                                                            use_window[2] + "," +
                                                            chenge_int + "," +
                                                            use_window[4] + ",";
                                }
                                Debug.Log("スキル：" + player_skill_up[i, y]);
                            }
                        }
                    }
                    // Skill turns go up by one until they reach the selected skill's requirement.
                    // Reaching it starts the 50-frame glow countdown; any other gain starts a
                    // 10-frame fill refresh. With a requirement of 3 and 1 turn stored, the next
                    // turn gives 2 (10 frames), and the one after gives 3 (50 frames).
                    if (skill_turn[players_select_skill[i]] > players_skill_turn[i])
                    {
                        players_skill_turn[i]++;
                        if (skill_turn[players_select_skill[i]] == players_skill_turn[i])
                        {
                            players_skill_gage[i] = 50f;
                        }
                        else
                        {
                            players_skill_gage[i] = 10f;
                        }
                    }
                }
                panelInSquaresRenderer.material.color = new Color(
                            0f, 0f, 0f, 0f);
                panelInSquaresRenderer.gameObject.SetActive(false);

                one_more_out = false;
                one_more_chance = false;
                one_more_count = 0;

                //数字確認
                one_more_time_num = 1000;
                one_more_backtime = 1000;

                for (int dammy_i = 0; dammy_i < MAIN_PANEL; dammy_i++)
                {
                    del_comboNum[dammy_i] = 0;
                    del_comboCheck[dammy_i] = 0;
                    del_moveCount[dammy_i] = 0;
                    del_gravity[dammy_i] = 0;
                }
                for (int dammy_l = 0; dammy_l < 5; dammy_l++)
                {
                    gravity_stock[dammy_l] = 0;
                    for (int dammy_k = 0; dammy_k < 10; dammy_k++)
                    {
                        stock_plus_check[dammy_l, dammy_k] = false;
                        stockpanel_data[dammy_l, dammy_k] = 0;
                    }
                }
                panel_count = 0;
                stock_check = 0;
                movecheck = false;
                switchcount = 2;
                setball = 0;


                next_time = 0;

                damage = 0;

                gravity = 0;

                shot_time = 0;

                skill_e_time = 0;
                del_counts = 0;
                skill_e_count = 0;

                one_more.text = string.Empty;

                break;
            //スキル発動
            case 12:
                if (skill_off)
                {
                    skill_close();
                }
                // skill_select is 1-based, so one is subtracted to get the character index. That
                // character's selected skill id picks entries from the skill tables.
                int player_skill_count = skill_select - 1;
                int player_skill_SE = players_select_skill[player_skill_count];

                del_panel_check();

                // Frame 0 applies the skill: the character's turns reset and a 10-frame gauge
                // refresh starts. Type 5 skills get a practically endless duration and run
                // skill_setup every frame.
                if (skill_e_time == 0)
                {
                    skill_e_max_time = 20;
                    players_skill_turn[player_skill_count] = 0;
                    players_skill_gage[player_skill_count] = 10f;
                    skill_e_data = 0;
                    if (skill_type[player_skill_SE] == 5)
                    {
                        skill_e_max_time = 1000000;
                    }

                    if (Effect_time[player_skill_SE] > 0)
                    {
                        // Skills with a duration are stored as a buff string in a free slot and
                        // counted. Case 11 counts their turns down.
                        int use_slot = free_skill_slot(player_skill_count);
                        player_skill_up[player_skill_count, use_slot] = skill_type[player_skill_SE]
                            + "," + up_stets[player_skill_SE]
                            + "," + Number_type[player_skill_SE]
                            + "," + Effect_time[player_skill_SE]
                            + "," + consultation[player_skill_SE] + ",";
                        Debug.Log("スキル発動：" + player_skill_up[player_skill_count, use_slot]);

                        player_skill_counter[player_skill_count]++;
                    }
                    else
                    {
                        // Type 2 sets damage directly from the skill value. Consultation 2 hits
                        // the current target; consultation 3 hits every living slot by pointing
                        // target_enemy at each slot before enemy_damage_check, then puts the
                        // original target back.
                        if (skill_type[player_skill_SE] == 2)
                        {
                            damage = up_stets[player_skill_SE];
                            if (consultation[player_skill_SE] == 2)
                            {
                                enemy_damage[target_enemy] = 20;
                                enemy_damage_check();
                            }
                            if (consultation[player_skill_SE] == 3)
                            {
                                int useTarget = target_enemy;
                                for (int k = 0; k < 3; k++)
                                {
                                    target_enemy = k;
                                    if (enemy_hp[k] > 0)
                                    {
                                        enemy_damage[k] = 20;
                                        enemy_damage_check();
                                    }
                                }
                                    target_enemy = useTarget;
                            }
                        }
                        // Type 4 heals over 30 frames: the displayed hp starts from the current
                        // hp, and the phase ends after frame 31.
                        if (skill_type[player_skill_SE] == 4)
                        {
                            player_back_hp = player_hp;

                            skill_e_max_time = 31;
                        }
                    }
                }
                else if (skill_e_time > skill_e_max_time)
                {
                    // Once the duration has passed, control returns to input with a fresh tap
                    // time.
                    switchcount = 2;
                    tap_time = 0f;
                    movecheck = false;
                }
                else if (skill_type[player_skill_SE] == 5)
                {
                    skill_setup(falling_set[player_skill_SE]);
                }
                else if (skill_type[player_skill_SE] == 4)
                {
                    // On frames 1 to 29 the displayed hp rises by one thirtieth of the heal per
                    // frame. Number_type 1 means a percentage of max hp: max 500 and value 20 heal
                    // 100, or about 3.33 per frame. Frame 30 then adds the whole heal to the real
                    // hp, capped at max.
                    if (skill_e_time < 30)
                    {
                        float use_size = 0f;
                        if (Number_type[player_skill_SE] == 1)
                        {
                            use_size = player_max_hp * (up_stets[player_skill_SE] / 100f);
                        }
                        else
                        {
                            use_size = up_stets[player_skill_SE];
                        }


                        player_back_hp += use_size / 30f;

                        if(player_max_hp < player_back_hp)
                        {
                            player_back_hp = player_max_hp;
                        }
                        float use_back_health = (float)player_back_hp / (float)player_max_hp;
                        PlayerLifeGage.fillAmount = use_back_health;
                        player_data_text[1].text = player_back_hp + "/" + player_max_hp;

                    }
                    else if(skill_e_time == 30)
                    {
                        float use_size = 0f;
                        if (Number_type[player_skill_SE] == 1)
                        {
                            use_size = player_max_hp * (up_stets[player_skill_SE] / 100f);
                        }
                        else
                        {
                            use_size = up_stets[player_skill_SE];
                        }

                        player_hp += (int)use_size;
                        if (player_hp > player_max_hp)
                        {
                            player_hp = player_max_hp;
                        }

                        //ゲージから

                        float use_health = (float)player_hp / (float)player_max_hp;
                        PlayerLifeGage.fillAmount = use_health;
                        player_data_text[1].text = player_hp + "/" + player_max_hp;


                    }
                }



                skill_e_time++;
                break;

            case 13:

                // The scene named "GameManager" is loaded asynchronously, and the state is set to
                // 11 so this object keeps running its reset until the load completes.
                SceneManager.LoadSceneAsync("GameManager");
                switchcount = 11;
                break;

            //ボム発動
            case 14:


                //ボムエフェクト
                if (wait_time == 0)
                {
                    // Frame 0 snapshots hp and the bomb percent; wait_time must be 0 on entry. The
                    // heal is max hp times percent/50: 50% heals full max hp and 25% heals half.
                    player_back_hp = player_hp;
                    player_back_bomb = bomb_gage;
                }
                else if (wait_time < 30)
                {

                    // On frames 1 to 29 the shown hp rises and the shown bomb gauge drains by a
                    // thirtieth each frame, with the bomb fill drawn against 50 here.
                    float use_hp = player_max_hp * (bomb_gage / 50);
                    player_back_hp += use_hp / 30f;
                    if (player_max_hp < player_back_hp)
                    {
                        player_back_hp = player_max_hp;
                    }
                    float use_back_health = (float)player_back_hp / (float)player_max_hp;
                    PlayerLifeGage.fillAmount = use_back_health;
                    player_data_text[1].text = player_back_hp + "/" + player_max_hp;

                    player_back_bomb -= bomb_gage / 30f;
                    bomb.fillAmount = player_back_bomb / 50f;
                }
                else
                {
                    // The final frame applies the real heal, caps it at max, empties both the
                    // gauge and the pool, and returns to input.
                    float use_hp = player_max_hp * (bomb_gage / 50);
                    player_hp += use_hp;
                    if (player_hp > player_max_hp)
                    {
                        player_hp = player_max_hp;
                    }

                    float use_health = (float)player_hp / (float)player_max_hp;
                    PlayerLifeGage.fillAmount = use_health;
                    player_data_text[1].text = player_hp + "/" + player_max_hp;

                    bomb.fillAmount = 0;
                    bomb_gage = 0;

                    player_bomb = 0;
                    switchcount = 2;
                }
                wait_time++;
                break;
        }
    }

    //ミサイルをターゲットの敵まで飛ばし、damage_phaseで出したダメージを与える（終わったらtrue）
    bool shot_move()
    {
        // Each of the four missiles travels in a straight line over 30 frames from its character
        // panel to the target enemy in world space: t = shot_time/30, so frame 15 is halfway.
        // target_enemy must be a valid slot.
        int shot_end = 30;
        if (shot_time < shot_end)
        {
            float t = shot_time / (float)shot_end;
            for (int i = 0; i < 4; i++)
            {
                setShotMissile[i].SetActive(true);
                Vector3 from = panels[i].transform.position;
                setShotMissile[i].transform.position = from + (enemy_panel[target_enemy].transform.position - from) * t;
            }
            shot_time++;
            return false;
        }
        // On impact the missiles are hidden and parked at (w, h), and the target's 20-frame damage
        // counter starts. shot_time is not advanced on this frame, and case 5 resets it.
        for (int i = 0; i < 4; i++)
        {
            setShotMissile[i].SetActive(false);
            setShotMissile[i].transform.localPosition = new Vector3(w, h, 0f);
        }
        enemy_damage[target_enemy] = 20;
        enemy_damage_check();
        return true;
    }

    //空いているスキル枠を返す
    private int free_skill_slot(int chara)
    {
        // Returns the first of five slots whose string has no comma, that is, one not holding a
        // buff.
        for (int y = 0; y < 5; y++)
        {
            if (!player_skill_up[chara, y].Contains(","))
            {
                return y;
            }
        }
        // If all five hold buffs, player_skill_counter for that character is returned instead.
        return player_skill_counter[chara];
    }
}
