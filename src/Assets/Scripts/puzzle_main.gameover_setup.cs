/*
 * Runs the game-over sequence as a state machine that moves one step per call. gameover_setnum
 * picks the stage and gameover_settime counts calls within it, and several stages reset that
 * counter to 0 when they hand over. The main path is 100 (wait for the enemy animation and fade
 * the main BGM), then 1 (drop the game-over bar, darken the backdrop, start InCompBGM), then 2,
 * then 5 (slide in the character and choice buttons), then 6 (continue prompt); stage 20 drops the
 * bar first and then runs 100. Stage 70 leads to 7, which pays for a continue: 800 gear are taken,
 * the flick count is refilled and the BGM is swapped back. Stage 8 plays a life-point loss and
 * then shows a retry prompt or moves to 15 or 10. Stages 9, 10 and 12 close out by waiting on
 * door_animation, timestamp_check and chara_save_flag, then load setup_manager once and park in
 * 11.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class puzzle_main : MonoBehaviour
{
    /// <summary>
    /// No stage loops inside itself and no time delta is used, so every duration here is a count of
    /// calls; animation speed follows how often this method is called.
    /// </summary>
    private void gameover_setup()
    {
        switch (gameover_setnum)
        {
            // Stage 100: the first block runs only while the counter is 0. It advances only when
            // chara_anime_sesshon is outside 20–22 and enemy_a_num holds 9, so a player animation
            // in those states holds the sequence here.
            case 100:
                if (gameover_settime == 0)
                {
                    // Enemy action 9 is started only when the enemy is idle; if enemy_action is
                    // already true, enemy_a_num keeps whatever value it has.
                    if (enemy_action == false)
                    {
                        enemy_a_num = 9;
                        enemy_action = true;
                    }
                    // When this passes, enemy_back_a_num becomes 30 and the counter becomes 1, so
                    // this block runs once and the fade-out below takes over from the next call.
                    if (chara_anime_sesshon != 20 && chara_anime_sesshon != 21 && chara_anime_sesshon != 22 && enemy_a_num == 9)
                    {
                        if (enemy_a_num == 9)
                        {
                            enemy_back_a_num = 30;
                        }
                        else
                        {
                            enemy_a_num = 30;
                        }
                        enemy_action = true;
                        gameover_settime++;
                    }
                }
                if (gameover_settime > 0)
                {
                    // Main BGM fade: 0.05 per call for 20 calls takes volume 1 down by 1.0, then
                    // the source is stopped and pinned at 0. BGM_chenge is the shared step
                    // counter; stage 1 resets it to 0 so stage 7 can reuse it.
                    if (menu.player_bgm && BGM_chenge < 20)
                    {
                        AudioSource.volume -= 0.05f;
                        BGM_chenge++;
                        if (BGM_chenge == 20)
                        {
                            AudioSource.Stop();
                            AudioSource.volume = 0;
                        }
                    }
                    // Moves to stage 1 once both the enemy and the player character animations
                    // have finished, however far the fade has got.
                    if (enemy_action == false && player_chara_anime == false)
                    {
                        gameover_settime = 0;
                        gameover_setnum = 1;
                    }
                }
                break;
            // Stage 20: drops the game-over bar into place first and then runs stage 100. It sets
            // gameover_moveout so that stage 1 knows the bar is already down and does not lift it
            // back above the screen.
            case 20:
                if (gameover_settime == 0)
                {
                    gameover_bar.SetActive(true);
                    gameover_moveout = true;
                    // The start height is h/2 plus a width-scaled offset, which puts the bar above
                    // the top edge; for example, w=1080 and h=1920 give 960 + 1080/1003*905 ≈
                    // 1934.5.
                    gameover_bar.transform.localPosition = new Vector3(0, (h / 2) + ((w / 1003f) * 905f), -1);
                    gameover_settime++;
                }
                if (gameover_bar.transform.localPosition.y > 0)
                {
                    // Each step is 0.65h*0.04 = 0.026h per call, which is 49.92 for h=1920. From
                    // 1934.5 the bar reaches y ≤ 0 after 39 calls; the last step overshoots, so
                    // the else branch snaps y to exactly 0.
                    gameover_bar.transform.localPosition -= new Vector3(0, ((h / 2) + ((h * 0.30f) / 2)) * 0.04f, 0);
                }
                else
                {
                    gameover_bar.transform.localPosition = new Vector3(0, 0, -1);
                    gameover_setnum = 100;
                    gameover_settime = 0;
                }
                break;
            // Stage 1: on its first call it shows the game-over bar and the backdrop, starts
            // InCompBGM when BGM is enabled and plays the result sound when SE is enabled.
            case 1:
                if (gameover_settime == 0)
                {
                    gameover_bar.SetActive(true);
                    setting_back.SetActive(true);
                    // The backdrop starts fully transparent; the loop below adds 0.04 alpha for 20
                    // calls, so it ends at 0.8.
                    setting_back.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                    // Coming from stage 20 the bar already sits at y=0, so only the flag is
                    // cleared. Otherwise the bar is placed at the same above-screen height that
                    // stage 20 uses.
                    if (gameover_moveout)
                    {
                        gameover_moveout = false;
                    }
                    else
                    {
                        gameover_bar.transform.localPosition = new Vector3(0, (h / 2) + ((w / 1003f) * 905f), -1);
                    }
                    if (menu.player_bgm)
                    {
                        InCompBGM.volume = 1;
                        InCompBGM.Play();
                    }
                    if (menu.player_se)
                    {
                        result_window02.PlayOneShot(result_window02.clip);
                    }
                }
                // The stage lasts until the bar has landed and all 20 fade steps are done, so
                // whichever takes longer sets its length. The counter stops at 20 while the bar
                // may still be moving.
                if (gameover_bar.transform.localPosition.y > 0 || gameover_settime < 20)
                {
                    if (gameover_bar.transform.localPosition.y > 0)
                    {
                        gameover_bar.transform.localPosition -= new Vector3(0, ((h / 2) + ((h * 0.30f) / 2)) * 0.04f, 0);
                    }
                    if (gameover_settime < 20)
                    {
                        setting_back.GetComponent<Image>().color += new Color(0, 0, 0, 0.04f);
                        gameover_settime++;
                    }
                }
                else
                {
                    // Snapping y to 0 absorbs the overshoot of the last step. BGM_chenge goes back
                    // to 0 so that the next BGM fade, in stage 7, counts its 20 steps from the
                    // start.
                    gameover_bar.transform.localPosition = new Vector3(0, 0, -1);
                    gameover_setnum = 2;
                    gameover_settime = 0;
                    BGM_chenge = 0;
                }
                break;
            // Stage 2 is a short pause. The counter reaches 6, the first value above 5, on the
            // sixth call; stage 5 then starts with the counter at 0.
            case 2:
                gameover_settime++;
                if (gameover_settime > 5)
                {
                    gameover_settime = 0;
                    gameover_setnum = 5;
                }
                break;
            // Stage 3 holds for 41 calls: the switch to stage 4 is made when the counter reads 40,
            // and the increment still happens after it.
            case 3:
                if (gameover_settime == 40)
                {
                    gameover_setnum = 4;
                }
                gameover_settime++;
                break;
            // Stage 4 keeps the counter at 0 and calls touch_on_Event on every call. This stage
            // never changes gameover_setnum itself.
            case 4:
                gameover_settime = 0;
                touch_on_Event();
                break;
            // Stage 5: the first call lays out the choice buttons and the character. The character
            // then slides right for 60 calls, after which the dialogue bubble opens and stage 6
            // begins.
            case 5:
                if (gameover_settime == 0)
                {
                    // sh is the layout width. It stays w on narrow screens and is scaled by w/h
                    // once the aspect ratio exceeds 0.7: 1080x1920 (0.5625) keeps 1080, while
                    // 1536x2048 (0.75) gives 1536*0.75 = 1152. The same rule recurs below as wds
                    // and life_w.
                    float sh = w;
                    if (w / h > 0.7f)
                    {
                        sh = w * (w / h);
                    }
                    float move_tmp = select_go_yes.GetComponent<RectTransform>().sizeDelta.y;
                    // When shafl_out is true, these two objects are neither activated nor
                    // repositioned here.
                    if (shafl_out == false)
                    {
                        select_go_yes.SetActive(true);
                        select_go_yes.transform.localPosition = new Vector3((sh / 2) * 0.400f, 0, -1);
                        out_fo_moves.SetActive(true);
                        out_fo_moves.transform.localPosition = new Vector3((sh / 2) * 0.300f, (sh * 0.5f) / 613f * 218f * 0.85f, -1);
                    }
                    bat_chara.SetActive(true);
                    // The character starts left of the screen. With w=1080, b_save_launch is
                    // 0.7*1000 = 700 and x is -540 - 350 = -890. The vertical position also
                    // subtracts half of its localScale.y.
                    float b_save_launch = 0.7f * (w / 1080f * 1000f);
                    float mr = (h / 2) * 0.169f - (w * 0.25f) / 2 - bat_chara.transform.localScale.y / 2;
                    bat_chara.transform.localPosition = new Vector3((-(w / 2) - b_save_launch / 2), mr, -1);

                    bat_chara.GetComponent<Image>().sprite = chara_sprite2;
                    move_tmp = select_go_no.GetComponent<RectTransform>().sizeDelta.y;
                    select_go_no.SetActive(true);
                    select_go_no.transform.localPosition = new Vector3(sh * 0.200f, -move_tmp - h * 0.025f, -1);
                    // Event stages replace the default layout: out_fo_moves is hidden, the
                    // no-button gets the back_02 sprite from the menu asset bundle and moves to
                    // the top right, and event_bars is shown.
                    if (event_stages > 0)
                    {
                        out_fo_moves.SetActive(false);
                        select_go_no.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuButton, "back_02", "png");
                        select_go_no.transform.localPosition = new Vector3((sh / 2) * 0.843f, (sh / 1003f * 905f) * 0.525f, 0);
                        select_go_no.GetComponent<RectTransform>().sizeDelta = new Vector2(sh / 1080f * 177f, sh / 1080f * 177f);
                        select_go_no.transform.localScale = new Vector3(0.85f, 0.85f, 1);
                        select_go_yes.transform.localPosition = new Vector2(sh * 0.200f, -(sh / 1003f * 905f) / 2 * 0.500f);
                        event_bars.SetActive(true);
                        GameObject obj;
                        // Event type 3 shows score_count alone and hides ga_ov_setpanel_check.
                        // Other types fill five counters and show their sum after "= ".
                        if (event_types == 3)
                        {
                            ga_ov_setpanel_check.SetActive(false);
                            obj = event_bars.transform.Find("score").gameObject;
                            obj.GetComponent<Text>().text = "" + score_count;
                        }
                        else
                        {
                            ga_ov_setpanel_check.SetActive(true);
                            // event_sp_overs[ss] shows add_type_count[btype_num[ss]], so
                            // event_sp_overs needs five entries and add_type_count needs index 5.
                            // For example, counts 2, 0, 1, 4 and 3 at indices 3, 2, 5, 1 and 4
                            // show a total of 10.
                            int[] btype_num = { 3, 2, 5, 1, 4 };
                            int sunwa = 0;
                            for (int ss = 0; ss < 5; ss++)
                            {
                                obj = event_sp_overs[ss].transform.Find("Text").gameObject;
                                obj.GetComponent<Text>().text = "" + add_type_count[btype_num[ss]];
                                sunwa += add_type_count[btype_num[ss]];
                            }
                            obj = event_bars.transform.Find("score").gameObject;
                            obj.GetComponent<Text>().text = "= " + sunwa;
                        }
                    }
                    // The rank-up block runs after the event block, so when both counters are
                    // positive its button positions, sizes and scale win. It also hides the score
                    // label inside event_bars.
                    if (rankup_stages > 0)
                    {
                        GameObject obj2 = event_bars.transform.Find("score").gameObject;
                        obj2.SetActive(false);
                        out_fo_moves.SetActive(false);
                        select_go_no.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuButton, "back_02", "png");
                        select_go_no.transform.localPosition = new Vector3((sh / 2) * 0.843f, (sh / 1003f * 905f) / 2 * 0.711f, 0);
                        select_go_no.GetComponent<RectTransform>().sizeDelta = new Vector2(sh / 1080f * 177f, sh / 1080f * 177f);
                        select_go_no.transform.localScale = new Vector3(0.75f, 0.75f, 1);
                        select_go_yes.transform.localPosition = new Vector2(sh * 0.200f, -(sh / 1003f * 905f) / 2 * 0.500f);
                        event_bars.SetActive(true);
                    }
                    // Setting the counter to 1, instead of incrementing it, hands every later call
                    // to the else branch.
                    gameover_settime = 1;
                }
                else
                {
                    // The character moves on counter values 1 through 60: 60 steps of 0.65w/60, or
                    // 0.65w in total. For w=1080 that is 702, taking x from -890 to -188. At 61 it
                    // stops, and the stage ends when the counter becomes 62.
                    if (gameover_settime < 61)
                    {
                        bat_chara.transform.localPosition += new Vector3((w * 0.65f) / 60, 0, 0);
                    }
                    gameover_settime++;
                    if (gameover_settime > 61)
                    {
                        gameover_setnum = 6;
                        gameover_settime = 0;
                        // sunwa counts the non-empty lines in menu.chara_serihu4. The line shown
                        // is chosen in order by menu.serihu_select4, which wraps to 0 once it
                        // reaches that count and then advances by one for the next game over.
                        int sunwa = 0;
                        for (int i = 0; i < menu.chara_serihu4.Length; i++)
                        {
                            if (menu.chara_serihu4[i] != "")
                            {
                                sunwa++;
                            }
                        }
                        int SRB_num = UnityEngine.Random.Range(0, sunwa);
                        if (sunwa <= menu.serihu_select4)
                        {
                            menu.serihu_select4 = 0;
                        }
                        // wds follows the same aspect-ratio rule as sh.
                        float wds = w;
                        if (w / h > 0.7f)
                        {
                            wds = w * (w / h);
                        }
                        serihu_t.text = menu.chara_serihu4[menu.serihu_select4];
                        // The font size is assigned twice and, when la_chenge is 1 or more, a
                        // third time. When serihu_t is the same Text its GetComponent returns, the
                        // later value wins: at wds=1080 that is 42, then 33, then 70.
                        serihu_t.fontSize = (int)(wds * 0.039f);
                        // The bubble box is twice a 276x158 reference scaled by wds/1080, and the
                        // text uses 80% of its width. At wds=1080 the box is 552x316 and the text
                        // area 441.6x316.
                        float box_xx = (wds / 1080f * 276f) * 2;
                        float box_yy = (wds / 1080f * 158f) * 2;
                        serihu_t.GetComponent<RectTransform>().sizeDelta = new Vector2(box_xx * 0.8f, box_yy);
                        serihu_t.GetComponent<Text>().fontSize = (int)(wds * 0.03125f);
                        if (start.la_chenge >= 1)
                        {
                            serihu_t.fontSize = (int)(wds * 0.065f);
                        }
                        serihu_t.transform.localPosition = new Vector3(0, -(wds / 1080f * 158f * 0.1f), 0);
                        serihu_i.transform.localScale = new Vector3(-1.5f, -1.5f, 1);
                        serihu.SetActive(true);
                        menu.serihu_select4++;
                    }
                }
                break;
            // Stage 6 builds the continue prompt once, when the counter reads 1, and then sets it
            // to 2 so the block does not repeat; this stage never advances the counter itself.
            // start.la_chenge picks the text: 1 gives English, 2 gives Chinese, anything else
            // Japanese.
            case 6:
                if (gameover_settime == 1)
                {
                    continue_bar.SetActive(true);
                    continue_bar.transform.localPosition = new Vector3(0, 0, -1);
                    GameObject obj;
                    obj = continue_bar.transform.Find("Text").gameObject;
                    if (start.la_chenge == 1)
                    {
                        obj.GetComponent<Text>().text = "Continue";
                    }
                    else if (start.la_chenge == 2)
                    {
                        obj.GetComponent<Text>().text = "繼續";
                    }
                    else
                    {
                        obj.GetComponent<Text>().text = "コンティニュー";
                    }
                    obj = continue_bar.transform.Find("sabText").gameObject;
                    if (start.la_chenge == 1)
                    {
                        obj.GetComponent<Text>().text = "I will consume 800 G of gear.\n Is it OK?";
                    }
                    else if (start.la_chenge == 2)
                    {
                        obj.GetComponent<Text>().text = "將會消耗800個齒論\n問是否同意？";
                    }
                    else
                    {
                        obj.GetComponent<Text>().text = "ギアを 800G消費します。\nよろしいですか？";
                    }
                    obj.SetActive(true);
                    float wds = w;
                    if (w / h > 0.7f)
                    {
                        wds = w * (w / h);
                    }
                    // Yes and no sit symmetrically at ±0.55 of a 431-wide reference and 0.3 of a
                    // 763-high reference below centre, both scaled by wds/1080. At wds=1080 that
                    // is x = ±237.05, y = -228.9.
                    select_yes.SetActive(true);
                    select_yes.transform.localPosition = new Vector3(-((wds / 1080f * 431f) * 0.55f), -((wds / 1080f * 763f) * 0.3f), 0);
                    select_no.SetActive(true);
                    select_no.transform.localPosition = new Vector3((wds / 1080f * 431f) * 0.55f, -((wds / 1080f * 763f) * 0.3f), 0);
                    gameover_settime = 2;
                }
                // check_shops is a one-shot request: the gear display is refreshed from player_g
                // and the flag is cleared, so it runs once per request while this stage is active.
                if (check_shops == true)
                {
                    setGia_check(player_g);
                    check_shops = false;
                }
                break;
            // Stage 70 hides the prompts and lifts the game-over bar back up. It then walks the
            // character to the player's spot and hands over to stage 7 when the counter reaches
            // 42.
            case 70:
                if (gameover_settime == 0)
                {
                    serihu.SetActive(false);
                    continue_bar.SetActive(false);
                    select_no.SetActive(false);
                    select_yes.SetActive(false);
                    select_go_yes.SetActive(false);
                    select_go_no.SetActive(false);
                    out_fo_moves.SetActive(false);
                    setting_back.SetActive(false);

                    bat_chara.GetComponent<Image>().sprite = chara_sprite3;
                    // The start position is saved once so that each move step below is a fixed
                    // 1/20 of the original distance rather than shrinking as the object moves.
                    c_shadow_pos = bat_chara.transform.localPosition;
                }
                if (gameover_settime < 20)
                {
                    // 20 calls of 1/20 of (h/2 + w/1003*905) lift the bar from y=0 by exactly the
                    // offset stages 20 and 1 started it from.
                    gameover_bar.transform.localPosition += new Vector3(0, ((h / 2) + ((w / 1003f) * 905f)) / 20, 0);
                }
                if (gameover_settime >= 20 && gameover_settime < 41)
                {
                    // Runs for counters 20 through 40 toward (-0.25w, -0.30h), the point where
                    // player_chara is placed at the handover.
                    float uen = (-(w * 0.25f) - c_shadow_pos.x);
                    float vetax = (-(h * 0.30f) - c_shadow_pos.y);
                    bat_chara.transform.localPosition += new Vector3(uen / 20, vetax / 20, 0);
                }
                gameover_settime++;
                // At 42 the bat_chara image is hidden, and player_chara, textured with
                // chara_texture1, takes its place at the same x and y with z -7.
                if (gameover_settime == 42)
                {
                    gameover_setnum = 7;
                    gameover_settime = 0;
                    bat_chara.SetActive(false);

                    player_chara.GetComponent<Renderer>().material.mainTexture = chara_texture1;
                    player_chara.transform.localPosition = new Vector3(-(w * 0.25f), -(h * 0.30f), -7f);
                }
                break;
            // Stage 7 uses counter windows. Counters 21–40 show the gear counting down, 41 takes
            // the payment, 82–101 refill the flick counter, 100–119 swap the BGM, and 120 resets
            // for play.
            case 7:
                if (gameover_settime == 0)
                {
                    gameover_bar.SetActive(false);
                    select_no.SetActive(false);
                    select_yes.SetActive(false);
                    credit_coin.SetActive(true);
                    continue_bar.SetActive(false);
                    select_go_yes.SetActive(false);
                    select_go_no.SetActive(false);
                    out_fo_moves.SetActive(false);
                    bat_chara.SetActive(false);
                }
                if (gameover_settime < 10)
                {
                }
                else if (gameover_settime < 41 && gameover_settime > 20)
                {
                    // This is display only: it shows player_g minus the elapsed share of 800. That
                    // is 40 less at counter 21, 400 less at 30 and 760 less at 40; player_g itself
                    // changes at 41, where the display reaches the full 800 less.
                    setGia_check(player_g - (int)((800) * ((float)(gameover_settime - 20) / 20)));
                }
                else if (gameover_settime < 81 && gameover_settime > 71 || (gameover_settime < 102 && gameover_settime > 81))
                {
                    // The outer condition also admits counters 72–80, which do nothing; only
                    // 82–101 refill the flick counter.
                    if (gameover_settime < 102 && gameover_settime > 81)
                    {
                        // Integer truncation of 6*(t-81)/20 gives 0 at 82 (0.3), 1 at 85 (1.2), 3
                        // at 91 and 6 at 101.
                        flick_count = (int)(6 * (float)(gameover_settime - 81) / 20);
                        flick_text.text = "" + flick_count;
                        setFlick_check();
                    }
                }
                // BGM_chenge is 0 from the end of stage 1, so the 20 fade steps fall on counters
                // 100 to 119. They finish, restarting the main AudioSource at volume 1, on the
                // last call before the reset at 120.
                if (gameover_settime >= 100 && menu.player_bgm && BGM_chenge < 20)
                {
                    InCompBGM.volume -= 0.05f;
                    BGM_chenge++;
                    if (BGM_chenge == 20)
                    {
                        AudioSource.volume = 1;
                        AudioSource.Play();
                        InCompBGM.Stop();
                        InCompBGM.volume = 0;
                    }
                }
                if (gameover_settime == 41)
                {
                    // This is the only place the 800 gear are deducted; menu.player_coin is kept
                    // in step with player_g.
                    player_g -= 800;
                    setGia_check(player_g);
                    menu.player_coin = player_g;
                }
                gameover_settime++;
                // BGM_chenge is cleared so that any later fade counts from 0 again; the remaining
                // assignments restore the play controls and flags as the sequence leaves this
                // stage.
                if (gameover_settime == 120)
                {
                    BGM_chenge = 0;
                    control_panel_reset(2);
                    control_check();
                    switchcount = 11;
                    tap_time = 0;
                    gameover_settime = 0;
                    gameover_setnum = 1;
                    erosio_check = false;
                    continue_flag = true;
                }
                break;
            // Stage 8, a life point is lost: the life display pops in and an effect flares. One
            // life goes at counter 80, the display shrinks away by 151, and at 153 the new count
            // is saved and the next stage chosen.
            case 8:
                if (gameover_settime == 0)
                {
                    serihu.SetActive(false);
                    select_no.SetActive(false);
                    select_yes.SetActive(false);
                    if (rankup_stages > 0)
                    {
                        GameObject obj = event_bars.transform.Find("not_move").gameObject;
                        obj.GetComponent<Text>().text = "現在の挑戦権：" + menu.rankup_count;
                        if (start.la_chenge == 1)
                        {
                            obj.GetComponent<Text>().text = "Today's challenge right：" + menu.rankup_count;
                        }
                        if (start.la_chenge == 2)
                        {
                            obj.GetComponent<Text>().text = "現在的挑戰權：" + menu.rankup_count;
                        }
                    }
                    // life_w uses the same aspect-ratio rule as sh in stage 5.
                    float life_w = w;
                    if (w / h > 0.7f)
                    {
                        life_w = w * (w / h);
                    }
                    if (event_stages > 0)
                    {
                        // The life display is placed and set to scale 0 only when it is inactive,
                        // so one that is already visible keeps its position and scale.
                        if (event_life_point.activeSelf == false)
                        {
                            event_life_point.SetActive(true);
                            event_life_point.transform.localPosition = new Vector3(life_w * 0.200f, -((life_w / 1003f * 905f) / 2) * 0.125f, 0);
                            event_life_point.transform.localScale = new Vector3(0, 0, 1);
                        }
                        if (life_point_num == 3)
                        {
                            event_life_1.SetActive(true);
                            event_life_2.SetActive(true);
                            event_life_3.SetActive(true);
                            // In C#, 086 is an ordinary decimal 86. With three lives and
                            // life_w=1080 the icons sit at -129, 0 and 129, and the effect goes
                            // over the right-most icon, the one hidden at counter 80.
                            event_life_1.transform.localPosition = new Vector3(-((life_w / 1080) * 086 * 1.5f), 0, 0);
                            event_life_2.transform.localPosition = new Vector3(0, 0, 0);
                            event_life_3.transform.localPosition = new Vector3((life_w / 1080) * 086 * 1.5f, 0, 0);
                            event_life_effect.transform.localPosition = new Vector3((life_w / 1080) * 086 * 1.5f, 0, 0);
                        }
                        // With two lives the icons sit at ±86 for life_w=1080 and the effect goes
                        // over the right one; with one life both are centred.
                        if (life_point_num == 2)
                        {
                            event_life_1.SetActive(true);
                            event_life_2.SetActive(true);
                            event_life_1.transform.localPosition = new Vector3(-((life_w / 1080) * 086 * 1f), 0, 0);
                            event_life_2.transform.localPosition = new Vector3((life_w / 1080) * 086 * 1f, 0, 0);
                            event_life_effect.transform.localPosition = new Vector3((life_w / 1080) * 086 * 1f, 0, 0);
                        }
                        if (life_point_num == 1)
                        {
                            event_life_1.SetActive(true);
                            event_life_1.transform.localPosition = new Vector3(0, 0, 0);
                            event_life_effect.transform.localPosition = new Vector3(0, 0, 0);
                        }
                        // The effect starts at scale 0 and alpha 0 so that the flare below grows
                        // it from nothing.
                        event_life_effect.GetComponent<Image>().sprite = life_effectImage1;
                        event_life_effect.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                        event_life_effect.transform.localScale = new Vector3(0, 0, 1);
                        event_life_effect.SetActive(true);
                    }
                    else
                    {
                        if (life_point.activeSelf == false)
                        {
                            life_point.SetActive(true);
                            life_point.transform.localPosition = new Vector3(-((life_w / 2) * 0.6f), (h / 2) * 0.169f, 0);
                            life_point.transform.localScale = new Vector3(0, 0, 1);
                        }
                        GameObject warenum = life_point.transform.Find("num_1").gameObject;
                        // Limited lives show the digit sprite num_images[life_point_num].
                        // Unlimited play shows st_num_images[10], sized from a 0.28w box: at
                        // w=1080, box_size is 302.4/334*82 ≈ 74.2, giving about 80.9x59.4, a
                        // 128:94 shape.
                        if (menu.unlimi_flag == false)
                        {
                            life_point.GetComponent<Image>().sprite = life_pointImage1;
                            warenum.GetComponent<Image>().sprite = num_images[life_point_num];
                            warenum.GetComponent<RectTransform>().sizeDelta = new Vector2(0.050f * life_w, 0.080f * life_w);
                        }
                        if (menu.unlimi_flag == true)
                        {
                            warenum.GetComponent<Image>().sprite = st_num_images[10];
                            float box_xx = w * 0.280f;
                            float box_size = (box_xx / 334) * 82;
                            warenum.GetComponent<RectTransform>().sizeDelta = new Vector2(box_size * 0.800f / 94 * 128, box_size * 0.800f);
                        }
                        life_effect.GetComponent<Image>().sprite = life_effectImage1;
                        life_effect.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                        life_effect.transform.localScale = new Vector3(0, 0, 1);
                        life_effect.SetActive(true);
                    }
                }
                // The break sound at counter 7 is skipped in unlimited play, as is the digit
                // change at counter 80.
                if (gameover_settime == 7 && menu.unlimi_flag == false && menu.player_se)
                {
                    life_break02m.PlayOneShot(life_break02m.clip);
                }
                if (event_stages > 0)
                {
                    // Pop-in adds 0.1 per call while scale.x is below 1, at most 10 steps within
                    // counters 0–9.
                    if (gameover_settime < 10)
                    {
                        if (event_life_point.transform.localScale.x < 1)
                        {
                            event_life_point.transform.localScale += new Vector3(0.1f, 0.1f, 0);
                        }
                    }
                    else if (gameover_settime < 142 && gameover_settime > 20)
                    {
                        // Counters 21–49 add 1/30 to scale and alpha, 29 steps reaching about
                        // 0.97. Counters 80–140 add 1/60 to scale and remove 1/60 of alpha, 61
                        // steps, so the effect grows to about 1.98 while fading to roughly zero
                        // alpha.
                        if (gameover_settime < 50)
                        {
                            event_life_effect.transform.localScale += new Vector3(0.033333335f, 0.033333335f, 0);
                            event_life_effect.GetComponent<Image>().color += new Color(0, 0, 0, 0.033333335f);
                        }
                        if (gameover_settime < 141 && gameover_settime >= 80)
                        {
                            event_life_effect.transform.localScale += new Vector3(0.016666668f, 0.016666668f, 0);
                            event_life_effect.GetComponent<Image>().color -= new Color(0, 0, 0, 0.016666668f);
                        }
                        // At 80 the effect switches to its second sprite, and the icon matching
                        // the current life count, the last one, is hidden.
                        if (gameover_settime == 80)
                        {
                            event_life_effect.GetComponent<Image>().sprite = life_effectImage2;
                            if (life_point_num == 1)
                            {
                                event_life_1.SetActive(false);
                            }
                            if (life_point_num == 2)
                            {
                                event_life_2.SetActive(false);
                            }
                            if (life_point_num == 3)
                            {
                                event_life_3.SetActive(false);
                            }
                        }
                    }
                    else if (gameover_settime < 152 && gameover_settime > 141)
                    {
                        // Counters 142–151 apply 10 shrink steps of 0.1, taking the display from 1
                        // to 0; the closing sound plays on the first of them.
                        if (gameover_settime == 142 && menu.player_se)
                        {
                            menu_back02.PlayOneShot(menu_back02.clip);
                        }
                        event_life_point.transform.localScale -= new Vector3(0.1f, 0.1f, 0);
                    }
                }
                else
                {
                    if (gameover_settime < 10)
                    {
                        if (life_point.transform.localScale.x < 1)
                        {
                            life_point.transform.localScale += new Vector3(0.1f, 0.1f, 0);
                        }
                    }
                    else if (gameover_settime < 142 && gameover_settime > 20)
                    {
                        if (gameover_settime < 50)
                        {
                            life_effect.transform.localScale += new Vector3(0.033333335f, 0.033333335f, 0);
                            life_effect.GetComponent<Image>().color += new Color(0, 0, 0, 0.033333335f);
                        }
                        if (gameover_settime < 141 && gameover_settime >= 80)
                        {
                            life_effect.transform.localScale += new Vector3(0.016666668f, 0.016666668f, 0);
                            life_effect.GetComponent<Image>().color -= new Color(0, 0, 0, 0.016666668f);
                        }
                        GameObject warenum = life_point.transform.Find("num_1").gameObject;
                        if (gameover_settime == 80 && menu.unlimi_flag == false)
                        {
                            life_effect.GetComponent<Image>().sprite = life_effectImage2;
                            // The digit drops to life_point_num - 1 here for display only;
                            // life_point_num itself changes at 153.
                            warenum.GetComponent<Image>().sprite = num_images[life_point_num - 1];
                        }
                    }
                    else if (gameover_settime < 152 && gameover_settime > 141)
                    {
                        if (gameover_settime == 142 && menu.player_se)
                        {
                            menu_back02.PlayOneShot(menu_back02.clip);
                        }
                        life_point.transform.localScale -= new Vector3(0.1f, 0.1f, 0);
                    }
                }
                // Counter 153 settles the loss. Event stages always decrement. Other stages
                // decrement menu.event_player_life only when unlimi_flag is false, and in both
                // cases life_point_num is read back from it. Nothing is sent when a non-event
                // stage has no lives left.
                if (gameover_settime == 153)
                {
                    setting_menu.SetActive(false);
                    life_point.SetActive(false);
                    event_life_point.SetActive(false);
                    bool life_set = false;
                    if (event_stages >= 1)
                    {
                        menu.event_player_life = life_point_num - 1;
                        life_point_num = menu.event_player_life;
                        life_set = true;
                    }
                    else if (life_point_num > 0)
                    {
                        if (menu.unlimi_flag == false)
                        {
                            menu.event_player_life = life_point_num - 1;
                        }
                        life_point_num = menu.event_player_life;
                        life_set = true;
                    }
                    // timestamp_check is cleared first, so stage 10 will not load the next scene
                    // until it is true again. The POST goes out only when debug is 0, but backup
                    // slot 2 and url_start[2] are always set.
                    if (life_set == true)
                    {
                        timestamp_check = false;
                        string sconnect_pass = "https://game-server.example/setup/egios_returns/time_stamp.php";
                        Dictionary<string, string> form = new Dictionary<string, string>();
                        form.Add("uuid", start.gameids);
                        // unlimi is sent as "1" for unlimited play and "2" otherwise; event_stages
                        // and rankup_stages are added only when they are at least 1.
                        if (menu.unlimi_flag)
                        {
                            form.Add("unlimi", "1");
                        }
                        else
                        {
                            form.Add("unlimi", "2");
                        }
                        form.Add("time_stamp", GetUnixTime(System.DateTime.Now).ToString());
                        if (event_stages >= 1)
                        {
                            form.Add("event_stages", "" + event_stages);
                        }
                        if (rankup_stages >= 1)
                        {
                            form.Add("rankup_stages", "" + rankup_stages);
                        }
                        if (debug == 0)
                        {
                            StartCoroutine(HttpPost(sconnect_pass, form));
                        }
                        backup_url[2] = sconnect_pass;
                        backup_name[2, 0] = "uuid";
                        backup_stetas[2, 0] = start.gameids;
                        backup_name[2, 1] = "time_stamp";
                        backup_stetas[2, 1] = GetUnixTime(System.DateTime.Now).ToString();
                        url_start[2] = true;
                    }
                    // With lives left, rank-up stages go to stage 15. Other stages show the retry
                    // prompt and stay in stage 8, where the counter keeps rising past 153 without
                    // reaching any further step.
                    if (life_point_num > 0)
                    {
                        if (rankup_stages > 0)
                        {
                            gameover_setnum = 15;
                            // The counter is set to -1 because the increment at the end of this
                            // case brings it to 0 for stage 15's first call.
                            gameover_settime = -1;
                            // The challenge count goes to the give_up_checkt label in setting_menu
                            // when flick_count is positive, otherwise to the not_move label in
                            // event_bars; stage 15 picks its label by the same test.
                            if (flick_count > 0)
                            {
                                GameObject obj = setting_menu.transform.Find("give_up_checkt").gameObject;
                                obj.GetComponent<Text>().text = "現在の挑戦権：" + menu.rankup_count;
                                if (start.la_chenge == 1)
                                {
                                    obj.GetComponent<Text>().text = "Today's challenge right：" + menu.rankup_count;
                                }
                                if (start.la_chenge == 2)
                                {
                                    obj.GetComponent<Text>().text = "現在的挑戰權：" + menu.rankup_count;
                                }
                                obj.SetActive(true);
                                setting_menu.SetActive(true);
                            }
                            else
                            {
                                GameObject obj = event_bars.transform.Find("not_move").gameObject;
                                obj.GetComponent<Text>().text = "現在の挑戦権：" + menu.rankup_count;
                                if (start.la_chenge == 1)
                                {
                                    obj.GetComponent<Text>().text = "Today's challenge right：" + menu.rankup_count;
                                }
                                if (start.la_chenge == 2)
                                {
                                    obj.GetComponent<Text>().text = "現在的挑戰權：" + menu.rankup_count;
                                }
                            }
                        }
                        else
                        {
                            continue_bar.SetActive(true);
                            continue_bar.transform.localPosition = new Vector3(0, 0, -1);
                            GameObject obj;
                            obj = continue_bar.transform.Find("Text").gameObject;
                            obj.GetComponent<Text>().text = "ミッション失敗";
                            if (start.la_chenge == 1)
                            {
                                obj.GetComponent<Text>().text = "Mission failure";
                            }
                            if (start.la_chenge == 2)
                            {
                                obj.GetComponent<Text>().text = "任務失敗";
                            }
                            obj = continue_bar.transform.Find("sabText").gameObject;
                            obj.GetComponent<Text>().text = "再挑戦しますか？";
                            if (start.la_chenge == 1)
                            {
                                obj.GetComponent<Text>().text = "Do you want to try again?";
                            }
                            if (start.la_chenge == 2)
                            {
                                obj.GetComponent<Text>().text = "重新挑戰一次嗎？";
                            }
                            obj.SetActive(true);
                            continue_flag = true;
                            float wds = w;
                            if (w / h > 0.7f)
                            {
                                wds = w * (w / h);
                            }
                            select_yes.SetActive(true);
                            select_yes.transform.localPosition = new Vector3(-((wds / 1080f * 431f) * 0.55f), -((wds / 1080f * 763f) * 0.3f), 0);
                            select_no.SetActive(true);
                            select_no.transform.localPosition = new Vector3((wds / 1080f * 431f) * 0.55f, -((wds / 1080f * 763f) * 0.3f), 0);
                        }
                    }
                    else
                    {
                        // With no lives left the sequence goes to stage 10. The player's record in
                        // menu.chara_database_status is rewritten and sent to be saved.
                        gameover_setnum = 10;
                        string chara_d = "";
                        for (int i = 0; i < menu.chara_data_count; i++)
                        {
                            if (menu.chara_database_status[i] != "")
                            {
                                // Records are comma-separated, with an integer id in field 0. A
                                // match is rebuilt with chara_requirement in field 2, keeps fields
                                // 0, 1 and 3–6, and ends with a comma, so a record needs seven
                                // fields and int.Parse throws if field 0 is not an integer. If no
                                // record matches, chara_d is posted empty.
                                string[] btd = menu.chara_database_status[i].Split(',');
                                int sunwa = int.Parse(btd[0]);
                                if (sunwa == menu.player_chara_id)
                                {
                                    chara_d = btd[0] + "," + btd[1] + "," + chara_requirement + "," + btd[3] + "," + btd[4] + "," + btd[5] + "," + btd[6] + ",";
                                    menu.chara_database_status[i] = chara_d;
                                }
                            }
                        }
                        string sconnect_pass = "";
                        // chara_save_flag is raised before the request; stages 10 and 12 wait for
                        // it to be false.
                        chara_save_flag = true;
                        Dictionary<string, string> form = new Dictionary<string, string>();
                        form.Add("uuid", start.gameids);
                        form.Add("charaD", chara_d);
                        sconnect_pass = "https://game-server.example/setup/egios_returns/chara_datas_save.php";
                        if (debug == 0)
                        {
                            StartCoroutine(HttpPost(sconnect_pass, form));
                        }
                        // Starts the door animation with selection 2; stage 10 waits for
                        // door_anima to turn false.
                        door_animation.door_anima = true;
                        door_animation.Aselectnum = 2;
                    }
                }
                gameover_settime++;
                break;
            // Stage 13 does nothing and holds the sequence in place.
            case 13:
                break;
            // Stage 15, a rank-up attempt is spent. At 30 the challenge count drops and is shown;
            // from 60 to 89 the label shrinks by 1/30 per call, 30 steps from 1 to 0; from 91 the
            // outcome is chosen.
            case 15:
                if (gameover_settime == 30)
                {
                    if (flick_count > 0)
                    {
                        GameObject obj = setting_menu.transform.Find("give_up_checkt").gameObject;
                        // The text shows rankup_count - 1 before the decrement, so it already
                        // displays the new value.
                        obj.GetComponent<Text>().text = "現在の挑戦権：" + (menu.rankup_count - 1);
                        if (start.la_chenge == 1)
                        {
                            obj.GetComponent<Text>().text = "Today's challenge right：" + (menu.rankup_count - 1);
                        }
                        if (start.la_chenge == 2)
                        {
                            obj.GetComponent<Text>().text = "現在的挑戰權：" + (menu.rankup_count - 1);
                        }
                        menu.rankup_count--;
                    }
                    else
                    {
                        GameObject obj = event_bars.transform.Find("not_move").gameObject;
                        obj.GetComponent<Text>().text = "現在の挑戦権：" + (menu.rankup_count - 1);
                        if (start.la_chenge == 1)
                        {
                            obj.GetComponent<Text>().text = "Today's challenge right：" + (menu.rankup_count - 1);
                        }
                        if (start.la_chenge == 2)
                        {
                            obj.GetComponent<Text>().text = "現在的挑戰權：" + (menu.rankup_count - 1);
                        }
                        menu.rankup_count--;
                    }
                }
                if (gameover_settime >= 60 && gameover_settime < 90)
                {
                    if (flick_count > 0)
                    {
                        GameObject obj = setting_menu.transform.Find("give_up_checkt").gameObject;
                        obj.transform.localScale -= new Vector3(0.033333335f, 0.033333335f, 0);
                    }
                    else
                    {
                        GameObject obj = event_bars.transform.Find("not_move").gameObject;
                        obj.transform.localScale -= new Vector3(0.033333335f, 0.033333335f, 0);
                    }
                }
                // Past 90 the counter is no longer incremented, so this block runs on every later
                // call. The retry branch re-shows the prompt while the stage stays 15, and the
                // other branch leaves for stage 10.
                if (gameover_settime > 90)
                {
                    setting_menu.SetActive(false);
                    if (menu.rankup_count > 0)
                    {
                        continue_bar.SetActive(true);
                        continue_bar.transform.localPosition = new Vector3(0, 0, -1);
                        GameObject obj;
                        obj = continue_bar.transform.Find("Text").gameObject;
                        obj.GetComponent<Text>().text = "ミッション失敗";
                        if (start.la_chenge == 1)
                        {
                            obj.GetComponent<Text>().text = "Mission failure";
                        }
                        if (start.la_chenge == 2)
                        {
                            obj.GetComponent<Text>().text = "任務失敗";
                        }
                        obj = continue_bar.transform.Find("sabText").gameObject;
                        obj.GetComponent<Text>().text = "再挑戦しますか？";
                        if (start.la_chenge == 1)
                        {
                            obj.GetComponent<Text>().text = "Do you want to try again?";
                        }
                        if (start.la_chenge == 2)
                        {
                            obj.GetComponent<Text>().text = "重新挑戰一次嗎？";
                        }
                        obj.SetActive(true);
                        continue_flag = true;
                        float wds = w;
                        if (w / h > 0.7f)
                        {
                            wds = w * (w / h);
                        }
                        select_yes.SetActive(true);
                        select_yes.transform.localPosition = new Vector3(-((wds / 1080f * 431f) * 0.55f), -((wds / 1080f * 763f) * 0.3f), 0);
                        select_no.SetActive(true);
                        select_no.transform.localPosition = new Vector3((wds / 1080f * 431f) * 0.55f, -((wds / 1080f * 763f) * 0.3f), 0);
                    }
                    else
                    {
                        gameover_setnum = 10;
                        string chara_d = "";
                        for (int i = 0; i < menu.chara_data_count; i++)
                        {
                            if (menu.chara_database_status[i] != "")
                            {
                                string[] btd = menu.chara_database_status[i].Split(',');
                                int sunwa = int.Parse(btd[0]);
                                if (sunwa == menu.player_chara_id)
                                {
                                    // This is the same record rewrite and save as the no-lives
                                    // branch of stage 8, with the same field layout and parsing
                                    // rule.
                                    chara_d = btd[0] + "," + btd[1] + "," + chara_requirement + "," + btd[3] + "," + btd[4] + "," + btd[5] + "," + btd[6] + ",";
                                    menu.chara_database_status[i] = chara_d;
                                }
                            }
                        }
                        string sconnect_pass = "";
                        chara_save_flag = true;
                        Dictionary<string, string> form = new Dictionary<string, string>();
                        form.Add("uuid", start.gameids);
                        form.Add("charaD", chara_d);
                        sconnect_pass = "https://game-server.example/setup/egios_returns/chara_datas_save.php";
                        if (debug == 0)
                        {
                            StartCoroutine(HttpPost(sconnect_pass, form));
                        }
                        door_animation.door_anima = true;
                        door_animation.Aselectnum = 2;
                    }
                }
                else
                {
                    gameover_settime++;
                }
                break;
            // Stage 9 fades oll_aPalne in at alpha t/60: 0.5 at 30, at most 59/60. On counter 61
            // it starts the door animation and moves to stage 10.
            case 9:
                if (gameover_settime < 60)
                {
                    oll_aPalne.GetComponent<CanvasGroup>().alpha = (float)gameover_settime / 60;
                }
                if (gameover_settime > 60)
                {
                    gameover_setnum = 10;
                    door_animation.door_anima = true;
                    door_animation.Aselectnum = 2;
                }
                gameover_settime++;
                break;
            // Stage 10 lowers InCompBGM by 0.05 per call when BGM is enabled. It waits until the
            // door animation has stopped, timestamp_check is true and chara_save_flag is false.
            case 10:
                if (menu.player_bgm)
                {
                    InCompBGM.volume -= 0.05f;
                }
                if (door_animation.door_anima == false && timestamp_check == true && chara_save_flag == false)
                {
                    start.selectdata = 1;
                    start.gameout = 1;
                    if (event_end == true)
                    {
                        event_stages = 0;
                        event_stageid = 0;
                        event_types = 0;
                    }
                    // A rank-up failure with no challenges left switches selectdata to 60 and
                    // fills three localized dialogue lines. It also sets the four obj, event and
                    // anime box slots, and serihu_max to 3.
                    if (rankup_stages > 0 && menu.rankup_count <= 0)
                    {
                        start.selectdata = 60;
                        menu.obj_box[0] = 0;
                        menu.obj_box[1] = 0;
                        menu.obj_box[2] = 0;
                        menu.obj_box[3] = 0;
                        if (start.la_chenge == 1)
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
                    // Unload(false) releases the bundles but leaves objects already loaded from
                    // them alive. Moving to stage 11, which does nothing, makes the scene load
                    // happen only once.
                    menu.assetBundleBack.Unload(false);
                    assetBundlePanels.Unload(false);
                    gameover_setnum = 11;
                    UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("setup_manager");
                }
                break;
            case 11:
                break;
            // Stage 12 is like stage 10 with a slower fade of 0.015 per call and gameout 2. It
            // does not wait on timestamp_check and does not set the rank-up dialogue.
            case 12:
                if (menu.player_bgm)
                {
                    InCompBGM.volume -= 0.015000001f;
                }
                if (door_animation.door_anima == false && chara_save_flag == false)
                {
                    start.selectdata = 1;
                    start.gameout = 2;
                    if (event_end == true)
                    {
                        event_stages = 0;
                        event_stageid = 0;
                        event_types = 0;
                    }
                    menu.assetBundleBack.Unload(false);
                    assetBundlePanels.Unload(false);
                    gameover_setnum = 11;
                    UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("setup_manager");
                }
                break;
        }
    }
}
