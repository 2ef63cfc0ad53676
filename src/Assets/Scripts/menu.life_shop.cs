/*
 * Drives three parts of the menu component: drag-scrolling a panel, the life-recovery dialog, and
 * the shop's purchase-result flow. The two touch handlers read the mouse-button state frame by
 * frame and share tap_time, tapPoint, currentTapPoint, now_mag and swipe_move, with release
 * resetting them. life_oll and shop_setup are button dispatchers keyed first by a state number
 * (menu_switch_num or menu_switchcount) and then by a selection code; they toggle child objects,
 * set text by start.la_chenge and may post form data through the HttpPost coroutine.
 * OnPurchaseCompleted turns a completed product into a shop number and a receipt, posts them, and
 * sets menu_switchcount to 32 so that shop_setup(-6) can resend.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using MiniJSON;
using System;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Linq;

using System.Security.Cryptography;


using System.IO;



public partial class menu : MonoBehaviour
{

    /// <summary>
    /// Scrolls base_scroll vertically while the button or finger is held. Each frame adds the
    /// pointer's movement since the previous frame and then moves tapPoint to the current point, so
    /// the panel follows the finger step by step instead of being placed from the press origin.
    /// Movement is kept between an upper limit of base_scroll_max and a lower limit of (h / 2) *
    /// 0.15. swipe_move turns true once the total movement of the press passes 5% of a width-scaled
    /// length.
    /// </summary>
    void touch_base_Event()
    {

        // 指が触れている場合フェーズで判定している
        var touchCount = Input.touches.Count(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
        // With Unity's default mouse simulation, the first touch also reports as mouse button 0,
        // so this branch covers both a click and a tap.
        if (Input.GetMouseButton(0))
        {//クリック(タップ)している間
            currentTapPoint = Input.mousePosition;
            // tap_time is 0 only on the first held frame, because release resets it below. Seeding
            // tapPoint here makes the first frame's movement zero.
            if (tap_time == 0)
            {//タップした最初の瞬間
                tapPoint = Input.mousePosition;//タップした位置を記録(uGUI座標)
            }
            tap_time += Time.deltaTime;//タップしている時間をカウント
            
            // Because tapPoint is moved to the current point after every move, this is the
            // movement over a single frame, not over the whole drag.
            now_mag = currentTapPoint - tapPoint;
            // Frames with no vertical movement skip the scrolling and threshold logic entirely.
            if (now_mag.y > 0 || now_mag.y < 0)
            {

                float base_num = now_mag.y;

                if (base_num > 0)
                {
                    // The limit is checked before the step is added, so a single large step can
                    // carry the panel past base_scroll_max. The clamp takes effect on a later
                    // upward frame. For example, with the panel at 490, a limit of 500 and a step
                    // of 30, the panel moves to 520; the next upward frame snaps it to 500.
                    if (base_scroll.transform.localPosition.y < base_scroll_max)
                    {
                        base_scroll_move += base_num;
                        base_scroll.transform.localPosition += new Vector3(0, base_num, 0);
                    }
                    else
                    {
                        base_scroll.transform.localPosition = new Vector3(0, base_scroll_max, 0);
                    }
                }
                else if (base_num < 0)
                {
                    // Lower limit example: with h = 1920 the floor is 960 * 0.15 = 144. As with
                    // the upper limit, the check comes before the step.
                    if (base_scroll.transform.localPosition.y > (h / 2)*0.15f)
                    {
                        base_scroll_move += base_num;
                        base_scroll.transform.localPosition += new Vector3(0, base_num, 0);
                    }
                    else
                    {
                        base_scroll.transform.localPosition = new Vector3(0, (h / 2)*0.15f, 0);
                    }
                }


                // Resets the reference point so the next frame measures only its own movement.
                tapPoint = currentTapPoint;
                if (base_scroll_move != 0)
                {
                    float base_scroll_mag = base_scroll_max;
                    // The threshold length scales with wpos against a 1080 reference. With wpos =
                    // 1080 it is 1722, so a total drag of more than 86.1 units in either direction
                    // sets swipe_move.
                    base_scroll_mag = ((wpos)/ 1080f)*1722;
                    // base_scroll_move sums signed steps. Dragging up and then back down can bring
                    // it under the threshold again, but swipe_move stays true until release.
                    if (base_scroll_move > (base_scroll_mag*0.05f))
                    {
                        swipe_move = true;
                    }
                    if (base_scroll_move < -(base_scroll_mag*0.05f))
                    {
                        swipe_move = true;
                    }
                }
            }

        }
        // Release ends the gesture. Clearing all three values makes the next press start fresh at
        // the tap_time == 0 branch.
        if (Input.GetMouseButtonUp(0))
        {
            swipe_move = false;
            tap_time = 0;//タップしていた時間を初期化
            base_scroll_move = 0;
        }
    }


    /// <summary>
    /// Handles presses on the scout screen. On the first held frame it casts a ray from Main_Camera
    /// through the press point, limited to distance. Every held frame it computes the pointer's
    /// signed offset from the screen centre. swipe_on turns true once the press has lasted past its
    /// first frame.
    /// </summary>
    void touch_scout_Event()
    {

        // 指が触れている場合フェーズで判定している
        var touchCount = Input.touches.Count(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
        if (Input.GetMouseButton(0))
        {//クリック(タップ)している間
            currentTapPoint = Input.mousePosition;
            if (tap_time == 0)
            {//タップした最初の瞬間
                tapPoint = Input.mousePosition;//タップした位置を記録(uGUI座標)


                // The ray starts at the camera and passes through the screen position of the
                // initial press only; later frames of the same press cast no ray.
                Ray ray = Main_Camera.ScreenPointToRay(Input.mousePosition);
               RaycastHit hit;
               hit = new RaycastHit();
               
               if (Physics.Raycast(ray, out hit, distance))
               {
               }
            }
            now_mag = currentTapPoint - tapPoint;

            float base_magX = 0;
            float base_magY = 0;
            // Both branches give currentTapPoint.x - w / 2, a signed offset from the centre. For
            // example, w = 1080 and x = 300 gives -240, and x = 800 gives 260.
            if ((w/2) > currentTapPoint.x)
            {
                base_magX = (w / -2) + currentTapPoint.x;
            }
            else if ((w / 2) <= currentTapPoint.x)
            {
                base_magX = currentTapPoint.x - (w / 2);
            }

            // Same centre offset on the vertical axis: with h = 1920 and y = 1000 the offset is
            // 40.
            if ((h / 2) > currentTapPoint.y)
            {
                base_magY = currentTapPoint.y - (h / 2);

            }
            else if ((h / 2) <= currentTapPoint.y)
            {
                base_magY = (h / -2) + currentTapPoint.y;
            }



            // tap_time is still 0 on the first held frame, so swipe_on is first set on the second
            // frame of a press. Release does not clear it here.
            if (tap_time > 0)
            {
                swipe_on = true;
            }
            tap_time += Time.deltaTime;
        }
        // Release clears swipe_move and tap_time so the next press re-runs the first-frame ray
        // cast.
        if (Input.GetMouseButtonUp(0))
        {
            swipe_move = false;
            tap_time = 0;//タップしていた時間を初期化
        }

    }


    /// <summary>
    /// Button handler for the life-recovery dialog. menu_switch_num picks the dialog state (33 or
    /// 55 for the two dialog variants, 34 for a close-only state, 56 while a request is pending),
    /// and selectnum picks the action: 1 opens the confirmation, 2 confirms and posts, 3 returns to
    /// the entry button, 4 closes the dialog, and 5 closes it after life_saves is set. The state
    /// checks are separate ifs evaluated in order, so a branch that changes menu_switch_num can
    /// make a later block run in the same call. Every such later block needs a selectnum the
    /// earlier branch did not handle, so none fire.
    /// </summary>
    public void life_oll(int selectnum)
    {


        if (menu_switch_num == 33)
        {
            // Opens the confirmation. It shows the backdrop and message, hides the entry button,
            // and shows yes/no only if player_coin covers the 800 cost.
            if (selectnum == 1)
            {
                if (player_se)
                {
                    menu_select01.PlayOneShot(menu_select01.clip);
                }


                GameObject lifeback = life_recovery.transform.Find("life_back").gameObject;
                lifeback.SetActive(true);

                GameObject life_button = life_recovery.transform.Find("life_oll_button").gameObject;
                life_button.SetActive(false);

                GameObject lifetext = life_recovery.transform.Find("life_message").gameObject;
                lifetext.SetActive(true);
                GameObject touchtext = lifetext.transform.Find("sabText").gameObject;

                // Language rule used throughout: the Japanese text is the default, overridden when
                // start.la_chenge is 1 (English) or 2 (Chinese). Any other value keeps the
                // Japanese text.
                touchtext.GetComponent<Text>().text = "ライフ確認";

                if (start.la_chenge == 1)
                {
                    touchtext.GetComponent<Text>().text = "Life confirmation";//englishに変更
                }

                if (start.la_chenge == 2)
                {
                    touchtext.GetComponent<Text>().text = "確認生命";
                }


                touchtext = lifetext.transform.Find("sabText").gameObject;
                touchtext.GetComponent<Text>().text = "ライフ回復";


                if (start.la_chenge == 1)
                {
                    touchtext.GetComponent<Text>().text = "Life recovery";//englishに変更
                }

                if (start.la_chenge == 2)
                {
                    touchtext.GetComponent<Text>().text = "回復生命";
                }


                touchtext = lifetext.transform.Find("sabText").gameObject;

                GameObject yes_button = life_recovery.transform.Find("life_yes").gameObject;
                GameObject no_button = life_recovery.transform.Find("life_no").gameObject;
                // The message and buttons depend on the coin check. At exactly 800 the player can
                // confirm; at 799 the shortage text is shown and yes/no are hidden, so no
                // confirmation can be sent from this dialog.
                if (player_coin >= 800)
                {
                    touchtext.GetComponent<Text>().text = "ギアを 800G消費します\nよろしいですか？";

                    if (start.la_chenge == 1)
                    {
                        touchtext.GetComponent<Text>().text = "I will consume 800 G of gear.\n Is it OK?";//englishに変更
                    }

                    if (start.la_chenge == 2)
                    {
                        touchtext.GetComponent<Text>().text = "將會消耗800個齒論，請問是否同意？";
                    }



                    yes_button.SetActive(true);
                    no_button.SetActive(true);
                }
                else
                {
                    touchtext.GetComponent<Text>().text = "ギアが不足しております";

                    if (start.la_chenge == 1)
                    {
                        touchtext.GetComponent<Text>().text = "Tha gear is running short.";//englishに変更
                    }

                    if (start.la_chenge == 2)
                    {
                        touchtext.GetComponent<Text>().text = "您所持有的齒輪不足";
                    }


                    yes_button.SetActive(false);
                    no_button.SetActive(false);
                }

            }
            // Confirm. It switches to state 56 before posting, and state 56 has no branch for
            // selectnum 2, so repeated taps cannot start a second request while this one is
            // pending.
            if (selectnum == 2)
            {

                if (player_se)
                {
                    select_01.PlayOneShot(select_01.clip);
                }

                menu_switch_num = 56;
                GameObject lifetext = life_recovery.transform.Find("life_message").gameObject;
                GameObject touchtext = lifetext.transform.Find("sabText").gameObject;
                touchtext.GetComponent<Text>().text = "通信中";


                if (start.la_chenge == 1)
                {
                    touchtext.GetComponent<Text>().text = "connecting";//englishに変更
                }

                if (start.la_chenge == 2)
                {
                    touchtext.GetComponent<Text>().text = "連線中";
                }

                


                // Endpoint choice: the first address is kept only on Android when
                // start.amazon_check is 1. Other Android builds and every other platform use the
                // second address.
                string connect_string = "https://game-server.example/setup/returns/event_life_protection.php";

                if (Application.platform == RuntimePlatform.Android)
                {
                    if (start.amazon_check == 1)
                    {
                      
                    }
                    else
                    {
                        connect_string = "https://game-server.example/setup/alradex_returns/event_life_protection.php";

                    }
                }

                else
                {
                    connect_string = "https://game-server.example/setup/alradex_returns/event_life_protection.php";
                }

                // The form sends the player id from start.gameids and protection_gia as a string
                // under "gia". HttpPost runs as a coroutine, so this method returns before any
                // reply arrives.
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("uuid", start.gameids);
                dict.Add("gia", "" + protection_gia); ;


                StartCoroutine(HttpPost(connect_string, dict));




                // Hiding yes/no right after starting the request leaves only the close actions
                // (selectnum 4, or 5 once life_saves is set) reachable in state 56.
                GameObject yes_button = life_recovery.transform.Find("life_yes").gameObject;
                yes_button.SetActive(false);
                GameObject no_button = life_recovery.transform.Find("life_no").gameObject;
                no_button.SetActive(false);


            }
            // Cancel. It restores the entry button and hides the dialog parts, leaving
            // menu_switch_num at 33 so selectnum 1 can reopen the confirmation.
            if (selectnum == 3)
            {

                if (player_se)
                {
                    menu_back05.PlayOneShot(menu_back05.clip);
                }

                GameObject lifeback = life_recovery.transform.Find("life_back").gameObject;
                lifeback.SetActive(false);

                GameObject life_button = life_recovery.transform.Find("life_oll_button").gameObject;
                life_button.SetActive(true);

                GameObject lifetext = life_recovery.transform.Find("life_message").gameObject;
                lifetext.SetActive(false);

                GameObject yes_button = life_recovery.transform.Find("life_yes").gameObject;
                yes_button.SetActive(false);
                GameObject no_button = life_recovery.transform.Find("life_no").gameObject;
                no_button.SetActive(false);


            }

            // Close. It hides life_recovery and its parts, then picks the menu state to return to.
            // If stage_menu_open is set, it goes to 5 and clears the flag. Otherwise, if
            // rankup_menu_open is set, it goes to 13 with menu_switchcount 1 and moveTime reset.
            // Otherwise it goes to 18 with menu_switchcount 2. The 55 and 56 paths use 4 with
            // menu_switchcount 1 for this last case instead.
            if (selectnum == 4)
            {

                if (player_se)
                {
                    menu_back05.PlayOneShot(menu_back05.clip);
                }
                life_recovery.SetActive(false);
                GameObject lifeback = life_recovery.transform.Find("life_back").gameObject;
                lifeback.SetActive(false);

                GameObject life_button = life_recovery.transform.Find("life_oll_button").gameObject;
                life_button.SetActive(false);

                GameObject lifetext = life_recovery.transform.Find("life_message").gameObject;
                lifetext.SetActive(false);

                GameObject yes_button = life_recovery.transform.Find("life_yes").gameObject;
                yes_button.SetActive(false);
                GameObject no_button = life_recovery.transform.Find("life_no").gameObject;
                no_button.SetActive(false);

                if(stage_menu_open)
                {
                    stage_menu_open = false;
                    menu_switch_num = 5;
                }
                else if(rankup_menu_open)
                {
                    menu_switch_num = 13;
                    menu_switchcount = 1;
                    moveTime = 0;
                }

                else
                {
                    menu_switch_num = 18;
                    menu_switchcount = 2;
                }

            }



        }
        // State 34 only supports closing; every other selectnum is ignored.
        if (menu_switch_num == 34)
        {
            if (selectnum == 4)
            {

                if (player_se)
                {
                    menu_back05.PlayOneShot(menu_back05.clip);
                }
                life_recovery.SetActive(false);
                GameObject lifeback = life_recovery.transform.Find("life_back").gameObject;
                lifeback.SetActive(false);

                GameObject life_button = life_recovery.transform.Find("life_oll_button").gameObject;
                life_button.SetActive(false);

                GameObject lifetext = life_recovery.transform.Find("life_message").gameObject;
                lifetext.SetActive(false);

                GameObject yes_button = life_recovery.transform.Find("life_yes").gameObject;
                yes_button.SetActive(false);
                GameObject no_button = life_recovery.transform.Find("life_no").gameObject;
                no_button.SetActive(false);




                if (stage_menu_open)
                {
                    stage_menu_open = false;
                    menu_switch_num = 5;
                }
                else if (rankup_menu_open)
                {
                    menu_switch_num = 13;
                    menu_switchcount = 1;
                    moveTime = 0;
                }

                else
                {
                    menu_switch_num = 18;
                    menu_switchcount = 2;
                }

            }
        }


        // Waiting state after a confirm. The dialog can be closed manually with 4, or with 5 once
        // life_saves has been set.
        if (menu_switch_num == 56)
        {
            if (selectnum == 4)
            {
                if (player_se)
                {
                    menu_back05.PlayOneShot(menu_back05.clip);
                }
                life_recovery.SetActive(false);
                GameObject lifeback = life_recovery.transform.Find("life_back").gameObject;
                lifeback.SetActive(false);

                GameObject life_button = life_recovery.transform.Find("life_oll_button").gameObject;
                life_button.SetActive(false);

                GameObject lifetext = life_recovery.transform.Find("life_message").gameObject;
                lifetext.SetActive(false);

                GameObject yes_button = life_recovery.transform.Find("life_yes").gameObject;
                yes_button.SetActive(false);
                GameObject no_button = life_recovery.transform.Find("life_no").gameObject;
                no_button.SetActive(false);

                if (stage_menu_open)
                {
                    stage_menu_open = false;
                    menu_switch_num = 5;
                }
                else if (rankup_menu_open)
                {
                    menu_switch_num = 13;
                    menu_switchcount = 1;
                    moveTime = 0;
                }

                else
                {
                    menu_switch_num = 4;
                    menu_switchcount = 1;
                }


            }

            // life_saves is consumed here, so each time it is set, selectnum 5 closes the dialog
            // at most once; while it is false, 5 does nothing.
            if (selectnum == 5)
            {
                if (life_saves)
                {
                    life_saves = false;

                    life_recovery.SetActive(false);
                    GameObject lifeback = life_recovery.transform.Find("life_back").gameObject;
                    lifeback.SetActive(false);

                    GameObject life_button = life_recovery.transform.Find("life_oll_button").gameObject;
                    life_button.SetActive(false);

                    GameObject lifetext = life_recovery.transform.Find("life_message").gameObject;
                    lifetext.SetActive(false);

                    GameObject yes_button = life_recovery.transform.Find("life_yes").gameObject;
                    yes_button.SetActive(false);
                    GameObject no_button = life_recovery.transform.Find("life_no").gameObject;
                    no_button.SetActive(false);

                    if (stage_menu_open)
                    {
                        stage_menu_open = false;
                        menu_switch_num = 5;
                    }
                    else if (rankup_menu_open)
                    {
                        menu_switch_num = 13;
                        menu_switchcount = 1;
                        moveTime = 0;
                    }

                    else
                    {
                        menu_switch_num = 4;
                        menu_switchcount = 1;
                    }
                }
            }
        }

        // Second dialog variant. Its flow matches state 33, but it posts to the life_protection
        // endpoints instead of event_life_protection, and its close falls back to state 4 instead
        // of 18.
        if (menu_switch_num == 55)
        {
            if (selectnum == 1)
            {
                if (player_se)
                {
                    menu_select01.PlayOneShot(menu_select01.clip);
                }


                GameObject lifeback = life_recovery.transform.Find("life_back").gameObject;
                lifeback.SetActive(true);

                GameObject life_button = life_recovery.transform.Find("life_oll_button").gameObject;
                life_button.SetActive(false);

                GameObject lifetext = life_recovery.transform.Find("life_message").gameObject;
                lifetext.SetActive(true);
                GameObject touchtext = lifetext.transform.Find("sabText").gameObject;

                touchtext.GetComponent<Text>().text = "ライフ確認";

                if (start.la_chenge == 1)
                {
                    touchtext.GetComponent<Text>().text = "Life confirmation";//englishに変更
                }

                if (start.la_chenge == 2)
                {
                    touchtext.GetComponent<Text>().text = "確認生命";
                }


                touchtext = lifetext.transform.Find("sabText").gameObject;
            
                touchtext.GetComponent<Text>().text = "ライフ回復";


                if (start.la_chenge == 1)
                {
                    touchtext.GetComponent<Text>().text = "Life recovery";//englishに変更
                }

                if (start.la_chenge == 2)
                {
                    touchtext.GetComponent<Text>().text = "回復生命";
                }


                touchtext = lifetext.transform.Find("sabText").gameObject;

                GameObject yes_button = life_recovery.transform.Find("life_yes").gameObject;
                GameObject no_button = life_recovery.transform.Find("life_no").gameObject;
                if (player_coin >= 800)
                {
                    touchtext.GetComponent<Text>().text = "ギアを 800G消費します\nよろしいですか？";

                    if (start.la_chenge == 1)
                    {
                        touchtext.GetComponent<Text>().text = "I will consume 800 G of gear.\n Is it OK?";//englishに変更
                    }

                    if (start.la_chenge == 2)
                    {
                        touchtext.GetComponent<Text>().text = "將會消耗800個齒論，請問是否同意？";
                    }



                    yes_button.SetActive(true);
                    no_button.SetActive(true);
                }
                else
                {
                    touchtext.GetComponent<Text>().text = "ギアが不足しております";

                    if (start.la_chenge == 1)
                    {
                        touchtext.GetComponent<Text>().text = "Tha gear is running short";//englishに変更
                    }

                    if (start.la_chenge == 2)
                    {
                        touchtext.GetComponent<Text>().text = "您所持有的齒輪不足";
                    }


                    yes_button.SetActive(false);
                    no_button.SetActive(false);
                }

            }
            if (selectnum == 2)
            {

                if (player_se)
                {
                    select_01.PlayOneShot(select_01.clip);
                }

                menu_switch_num = 56;
                GameObject lifetext = life_recovery.transform.Find("life_message").gameObject;
                GameObject touchtext = lifetext.transform.Find("sabText").gameObject;
                touchtext.GetComponent<Text>().text = "通信中";


                if (start.la_chenge == 1)
                {
                    touchtext.GetComponent<Text>().text = "connecting";//englishに変更
                }

                if (start.la_chenge == 2)
                {
                    touchtext.GetComponent<Text>().text = "連線中";
                }

                


                // Same endpoint rule as the state-33 confirm: the first address is kept only for
                // Android with amazon_check equal to 1.
                string connect_string = "https://game-server.example/setup/returns/life_protection.php";

                if (Application.platform == RuntimePlatform.Android)
                {
                    if (start.amazon_check == 1)
                    {
                      
                    }
                    else
                    {
                        connect_string = "https://game-server.example/setup/alradex_returns/life_protection.php";

                    }
                }

                else
                {
                    connect_string = "https://game-server.example/setup/alradex_returns/life_protection.php";
                }

                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("uuid", start.gameids);
                dict.Add("gia", "" + protection_gia); ;


                StartCoroutine(HttpPost(connect_string, dict));




                GameObject yes_button = life_recovery.transform.Find("life_yes").gameObject;
                yes_button.SetActive(false);
                GameObject no_button = life_recovery.transform.Find("life_no").gameObject;
                no_button.SetActive(false);


            }
            if (selectnum == 3)
            {

                if (player_se)
                {
                    menu_back05.PlayOneShot(menu_back05.clip);
                }

                GameObject lifeback = life_recovery.transform.Find("life_back").gameObject;
                lifeback.SetActive(false);

                GameObject life_button = life_recovery.transform.Find("life_oll_button").gameObject;
                life_button.SetActive(true);

                GameObject lifetext = life_recovery.transform.Find("life_message").gameObject;
                lifetext.SetActive(false);

                GameObject yes_button = life_recovery.transform.Find("life_yes").gameObject;
                yes_button.SetActive(false);
                GameObject no_button = life_recovery.transform.Find("life_no").gameObject;
                no_button.SetActive(false);


            }

            if (selectnum == 4)
            {

                if (player_se)
                {
                    menu_back05.PlayOneShot(menu_back05.clip);
                }
                life_recovery.SetActive(false);
                GameObject lifeback = life_recovery.transform.Find("life_back").gameObject;
                lifeback.SetActive(false);

                GameObject life_button = life_recovery.transform.Find("life_oll_button").gameObject;
                life_button.SetActive(false);

                GameObject lifetext = life_recovery.transform.Find("life_message").gameObject;
                lifetext.SetActive(false);

                GameObject yes_button = life_recovery.transform.Find("life_yes").gameObject;
                yes_button.SetActive(false);
                GameObject no_button = life_recovery.transform.Find("life_no").gameObject;
                no_button.SetActive(false);

                if (stage_menu_open)
                {
                    stage_menu_open = false;
                    menu_switch_num = 5;
                }
                else if (rankup_menu_open)
                {
                    menu_switch_num = 13;
                    menu_switchcount = 1;
                    moveTime = 0;
                }

                else
                {
                    menu_switch_num = 4;
                    menu_switchcount = 1;
                }

            }

        }

    }

    /// <summary>
    /// Purchase-completion callback for a Unity IAP product. The product id is mapped to
    /// get_shopnum (1–6 for the cguitem ids, 10–14 for the itempac ids); an id outside these lists
    /// leaves get_shopnum at whatever value it last held. The receipt's Payload is extracted and
    /// posted, together with that number, to an endpoint chosen by platform. Setting
    /// menu_switchcount to 32 then lets shop_setup(-6) resend.
    /// </summary>
    public void OnPurchaseCompleted(Product product)
    {

        string[] idParts = product.definition.id.Split('.');



        // The unified receipt is parsed as a JSON object. If it does not parse into a dictionary,
        // dic is null and the Payload lookup below throws; a missing Payload key throws
        // KeyNotFoundException.
        var dic = Json.Deserialize(product.receipt) as Dictionary<string, object>;

        if (product.definition.id == "cguitem100")
        {
            get_shopnum = 1;
        }

        if (product.definition.id == "cguitem600")
        {
            get_shopnum = 2;
        }
        if (product.definition.id == "cguitem960")
        {
            get_shopnum = 3;
        }
        if (product.definition.id == "cguitem1400")
        {
            get_shopnum = 4;
        }
        if (product.definition.id == "cguitem2000")
        {
            get_shopnum = 5;
        }
        if (product.definition.id == "cguitem4000")
        {
            get_shopnum = 6;
        }



        if (product.definition.id == "itempac1")
        {
            get_shopnum = 10;
        }

        if (product.definition.id == "itempac2")
        {
            get_shopnum = 11;
        }
        if (product.definition.id == "itempac3")
        {
            get_shopnum = 12;
        }
        if (product.definition.id == "itempac4")
        {
            get_shopnum = 13;
        }
        if (product.definition.id == "itempac5")
        {
            get_shopnum = 14;
        }








        // On Android the code treats Payload as a further JSON object and reads its "json" and
        // "signature" fields. Other platforms send it through the RJ256 step instead.
        string code = (string)dic["Payload"];

        string keys = "REPLACE_WITH_32_BYTE_AES_KEY_000";
        string keyv = "REPLACE_WITH_32_BYTE_AES_IV_0000";
        // bcode is the result of passing the payload through EncryptRJ256 and then DecryptRJ256
        // with the same key and IV. It is sent as the receipt on non-Android platforms. Because
        // DecryptRJ256 keeps the zero padding, bcode can end with NUL characters.
        string bcode = EncryptRJ256(keys, keyv, code);

        bcode = DecryptRJ256(keys, keyv, bcode);

        var byteString = System.Text.Encoding.UTF8.GetBytes(code);
        var encodedString = System.Convert.ToBase64String(byteString);

        var decodedBytes = System.Convert.FromBase64String(encodedString);
        var decodedString = System.Text.Encoding.UTF8.GetString(decodedBytes);

        string connect_string = "https://game-server.example/setup/returns/shop_return.php";

        // The value assigned here replaces the one above and remains the address used unless the
        // platform check below changes it.
        connect_string = "https://game-server.example/setup/alradex_returns/shop_return2.php";


        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("uuid", start.gameids);

        // The Android receipt is split into its json and signature strings, sent as two separate
        // fields. This parse uses Unity IAP's bundled MiniJSON, not the one imported at the top.
        if (Application.platform == RuntimePlatform.Android)
        {
            var dic2 = UnityEngine.Purchasing.MiniJSON.Json.Deserialize(code) as Dictionary<string, object>;
            var json = (string)dic2["json"];
            var signature = (string)dic2["signature"];

            dict.Add("receipt", "" + json);
            dict.Add("signature", "" + signature);

        }
        else
        {
            dict.Add("receipt", bcode);
        }


        // Endpoint rule for purchases: Android with amazon_check equal to 1 keeps the address set
        // above, other Android builds switch to the a2 address, and all other platforms use
        // shop_return2.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (start.amazon_check == 1)
            {

            }

            else
            {
                connect_string = "https://game-server.example/setup/alradex_returns/shop_return_a2.php";
            }


        }
        else
        {
            connect_string = "https://game-server.example/setup/alradex_returns/shop_return2.php";
        }



        // item_record tells the server which shop entry was bought, as the number mapped from the
        // product id above.
        dict.Add("item_record", "" + get_shopnum); ;

        StartCoroutine(HttpPost(connect_string, dict));

        // State 32 is the only state in which shop_setup handles -6, the receipt-resend action.
        menu_switchcount = 32;
    }


    /// <summary>
    /// Shop overlay state machine, driven by menu_switchcount and an action code. From 31, code 0
    /// shows the processing overlay, blocks input with not_touch, and moves to 36. From 36, -3 and
    /// -1 return to 31, and -2 moves to 33. From 32, -6 resends the receipt. From 33, -3 returns to
    /// 31, -1 moves to 29, and -2 shows the interrupted message with its back button. The state
    /// checks are sequential ifs, so a transition can be handled again by a later block in the same
    /// call.
    /// </summary>
    public void shop_setup(int shopnum)
    {
        if (menu_switchcount == 36)
        {
            if (shopnum == 0)
            {
              
            }

            // Close from the waiting state. It unblocks input, hides the overlay, returns to 31
            // and sets moveTime to 23.
            if (shopnum == -3)
            {
                if (player_se)
                {
                    menu_back05.PlayOneShot(menu_back05.clip);

                }
                not_touch.SetActive(false);
                menu_switchcount = 31;
                GameObject shop_end = shop_select.transform.Find("shop_end").gameObject;
               shop_end.SetActive(false);


                moveTime = 23;
            }

            if (shopnum == -1)
            {
                menu_switchcount = 31;
            }
                else if (shopnum > 0)
            {
            }
            // Switching to 33 here makes the state-33 block below run in the same call with -2.
            // That block re-sets the text by language, sets moveTime to 23 and shows backI. As a
            // result, the English text and moveTime 0 set here are replaced before the call
            // returns.
            if (shopnum == -2)
            {
                GameObject shop_end = shop_select.transform.Find("shop_end").gameObject;
                shop_end.SetActive(true);
                Text shop_text = shop_end.transform.Find("complete").gameObject.GetComponent<Text>();
                shop_text.text = "課金処理を中断しました";

                shop_text.text = "Charging process was interrupted";



                moveTime = 0;
                menu_switchcount = 33;
            }
        }
        if (menu_switchcount == 32)
        {
            // Resend. The receipt is rebuilt from on-screen text fields rather than from the
            // product: outText's text, Base64-encoded, for non-Android platforms, and jsonText and
            // signatureText, each Base64-encoded, on Android. Unlike OnPurchaseCompleted, no
            // item_record is sent.
            if (shopnum == -6)
            {
                string atobe = outText.GetComponent<Text>().text;

                var byteString = System.Text.Encoding.UTF8.GetBytes(atobe);
                var encodedString = System.Convert.ToBase64String(byteString);

                var decodedBytes = System.Convert.FromBase64String(encodedString);
                var decodedString = System.Text.Encoding.UTF8.GetString(decodedBytes);

                // atobe now holds the Base64 form of outText's UTF-8 bytes. For example, the text
                // "ab" becomes "YWI=".
                atobe = encodedString;

                string connect_string = "https://game-server.example/setup/returns/shop_return.php";


                 connect_string = "https://game-server.example/setup/alradex_returns/shop_return2.php";


                if (Application.platform == RuntimePlatform.Android)
                {

                }

                // Same endpoint rule as OnPurchaseCompleted: the a2 address is used only for
                // Android with amazon_check not equal to 1.
                if (Application.platform == RuntimePlatform.Android)
                {
                    if (start.amazon_check == 1)
                    {

                    }

                    else
                    {
                        connect_string = "https://game-server.example/setup/alradex_returns/shop_return_a2.php";
                    }


                }

                else
                {
                    connect_string = "https://game-server.example/setup/alradex_returns/shop_return2.php";
                }

                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("uuid", start.gameids); 

                // The Android fields are encoded from the text of jsonText and signatureText as
                // they are when the call is made.
                if (Application.platform == RuntimePlatform.Android)
                {
    


                    byte[] jstring = System.Text.Encoding.UTF8.GetBytes(jsonText.text);
              
                    byte[] sigstring = System.Text.Encoding.UTF8.GetBytes(signatureText.text);

                 var  json = System.Convert.ToBase64String(jstring);
                   var signature = System.Convert.ToBase64String(sigstring);

                    dict.Add("receipt", "" + json);
                    dict.Add("signature", "" + signature);

                }
                else
                {
                    dict.Add("receipt", atobe); ;
                }



                // The request runs as a coroutine; menu_switchcount stays 32, so -6 can be sent
                // again.
                StartCoroutine(HttpPost(connect_string, dict));
            }

        }

        // Idle state. Only code 0 is handled: it shows the processing overlay with an empty detail
        // line and a hidden back button, and blocks other input with not_touch until a later state
        // clears it.
        if (menu_switchcount == 31)
        {
            if (shopnum == 0)
            {
                not_touch.SetActive(true);
                GameObject shop_end = shop_select.transform.Find("shop_end").gameObject;
                shop_end.SetActive(true);
                Text shop_text = shop_end.transform.Find("complete").gameObject.GetComponent<Text>();
                shop_text.text = "処理中...";


                if (start.la_chenge == 1)
                {
                    shop_text.text = "processing";//englishに変更
                }

                if (start.la_chenge == 2)
                {
                    shop_text.text = "正在處理中";
                }

                Text shop_text2 = shop_end.transform.Find("elaborated").gameObject.GetComponent<Text>();
                shop_text2.text = "";
                GameObject shop_back = shop_end.transform.Find("backI").gameObject;
                shop_back.SetActive(false);
                menu_switchcount = 36;
            }
        }
        // Result/interrupted state. -3 and -1 both hide the overlay but lead to different states
        // (31 or 29) and moveTime values (23 or 0). -2 shows the localized interrupted message and
        // the back button.
        if (menu_switchcount == 33)
        {
            if (shopnum == -3)
            {
                if (player_se)
                {
                    menu_back05.PlayOneShot(menu_back05.clip);

                }

                not_touch.SetActive(false);
                moveTime = 23;
                menu_switchcount = 31;
                GameObject shop_end = shop_select.transform.Find("shop_end").gameObject;
                shop_end.SetActive(false);
            }
            if (shopnum == -1)
            {
                moveTime = 0;
                if (player_se)
                {
                    menu_back05.PlayOneShot(menu_back05.clip);

                }
                menu_switchcount = 29;
                GameObject shop_end = shop_select.transform.Find("shop_end").gameObject;
                shop_end.SetActive(false);
            }
            if (shopnum == -2)
            {
                GameObject shop_end = shop_select.transform.Find("shop_end").gameObject;
                shop_end.SetActive(true);


                Text shop_text = shop_end.transform.Find("complete").gameObject.GetComponent<Text>();
                shop_text.text = "課金処理を中断しました";


                // Here the Chinese text applies only when la_chenge is 2 and the English text only
                // when it is 1; any other value keeps the Japanese message.
                if (start.la_chenge == 1)
                {
                    shop_text.text = "Charging process was interrupted";//englishに変更
                }

                else if(start.la_chenge == 2)
                {
                    shop_text.text = "購入手續已被中斷";
                }


                moveTime = 23;
                GameObject shop_back = shop_end.transform.Find("backI").gameObject;
                shop_back.SetActive(true);
            }
        }
    }

   /// <summary>
   /// Decrypts Base64 text with Rijndael using 256-bit key and 256-bit block size in CBC mode with
   /// zero padding. The key and IV are the UTF-8 bytes of the given strings, so each must encode to
   /// exactly 32 bytes, or creating the decryptor throws. Text that is not valid Base64 throws
   /// FormatException.
   /// </summary>
   public string DecryptRJ256(string prm_key, string prm_iv, string prm_text_to_decrypt)
    {

        string sEncryptedString = prm_text_to_decrypt;

        RijndaelManaged myRijndael = new RijndaelManaged();
        // Zero padding means the decryptor strips nothing from the last block, so any padding
        // zeros stay in the output.
        myRijndael.Padding = PaddingMode.Zeros;
        myRijndael.Mode = CipherMode.CBC;
        myRijndael.KeySize = 256;
        myRijndael.BlockSize = 256;

        byte[] key = new byte[0];
        byte[] IV = new byte[0];

        key = System.Text.Encoding.UTF8.GetBytes(prm_key);
        IV = System.Text.Encoding.UTF8.GetBytes(prm_iv);

        ICryptoTransform decryptor = myRijndael.CreateDecryptor(key, IV);

        byte[] sEncrypted = System.Convert.FromBase64String(sEncryptedString);

        // The output buffer is the ciphertext's length, which is never shorter than the plaintext
        // under zero padding. For example, a 40-byte plaintext is padded to 64 bytes (two 32-byte
        // blocks), so the returned string ends with 24 NUL characters.
        byte[] fromEncrypt = new byte[sEncrypted.Length];

        MemoryStream msDecrypt = new MemoryStream(sEncrypted);
        CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);

        csDecrypt.Read(fromEncrypt, 0, fromEncrypt.Length);

        // The whole buffer is decoded, including the zero bytes left by the padding.
        return (System.Text.Encoding.UTF8.GetString(fromEncrypt));
    }
}
