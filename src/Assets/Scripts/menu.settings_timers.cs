/*
 * Drives the menu's settings and timer screens: it opens the life-recovery panel, switches between
 * the mail and news panels, writes digit sprites into timer displays, steps the settings-bar and
 * picture-book animations, and builds each settings sub-dialog. The methods share two state
 * numbers. menu_switch_num selects the menu screen, and menu_switchcount selects the sub-state.
 * setting_select acts only while menu_switchcount is 50, then moves it to a dialog state. Each
 * call of setting advances the current animation by one step. The digit helpers split a number
 * into decimal digits, lowest first, and pick matching sprites from num_images for child objects
 * named num_N.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class menu : MonoBehaviour
{
    /// <summary>
    /// Acts only from menu screen 18 and only once event_ends is 1; otherwise the call does
    /// nothing. It then moves to screen 33 and shows the recovery panel together with its button.
    /// </summary>
    public void open_recovery()
    {
        if (menu_switch_num == 18 && event_ends == 1)
        {
            menu_switch_num = 33;
            life_recovery.SetActive(true);
            GameObject life_button = life_recovery.transform.Find("life_oll_button").gameObject;
            life_button.SetActive(true);

        }
    }
    /// <summary>
    /// Switches to the mail list. It hides the news overlay and both of its new-item children, then
    /// shows the mail list and the stage plane. It sets screen 11 and resets the sub-state counter
    /// to 1.
    /// </summary>
    public void mails_openset()
    {

        new_checks.SetActive(false);
        setting_alpha_sab.SetActive(false);

        GameObject new_twitter = new_checks.transform.Find("twitter").gameObject;
        GameObject new_news = new_checks.transform.Find("news_baner").gameObject;

        new_twitter.SetActive(false);
        new_news.SetActive(false);

        mail_setlist.SetActive(true);
        stage_selet_aPalne.SetActive(true);

        if (player_se) select_01.PlayOneShot(select_01.clip);

        menu_switch_num = 11;   //切り替えナンバー
        menu_switchcount = 1;

    }
    /// <summary>
    /// Opens the news panel along one of three paths chosen by news_check. Value 0 is a first
    /// opening, value 4 leaves the panel where it is, and any other value resets it to the list
    /// view. All three paths end by showing the panel and hiding the mail views.
    /// </summary>
    public void news_openset()
    {
        menu_switch_num = 3;
        news_load();
        baner.SetActive(false);

        event_set.SetActive(false);

        // On a first opening, news_check becomes 4 and the panel is parked one screen width to the
        // left (x = -w). moveTime is reset so the slide-in counts from zero.
        if (news_check == 0)
        {
            if (player_se) select_01.PlayOneShot(select_01.clip);

            news_check = 4;
            new_checks.transform.localPosition = new Vector3(-w, 0, 0);

            // Centres the shorter 1466-unit content inside the 1600-unit design height. For wpos
            // 1080, ys is 1600 and yp is 1466, so ysa = -(134 / 2) = -67.
            float ys = wpos / 1080f * 1600f;
            float yp = wpos / 1080f * 1466f;
            float ysa = -((ys - yp) / 2f);

            new_checks.transform.localPosition = new Vector3(-w, ysa, 0);

            moveTime = 0;


        }
        else if (news_check != 4)
        {
            // Restores the list view: the list is shown, and the article text and title are
            // hidden.
            GameObject back_1 = new_checks.transform.Find("new_list").gameObject;
            back_1.SetActive(true);
            if (player_se) select_01.PlayOneShot(select_01.clip);

            new_texts.SetActive(false);

            GameObject back_t = new_checks.transform.Find("TitleText").gameObject;
            back_t.SetActive(false);

            news_check = 1;

            float ys = wpos / 1080f * 1600f;
            float yp = wpos / 1080f * 1466f;
            float ysa = -((ys - yp) / 2f);

            // Same vertical offset as the first-opening branch, but x is 0, so the panel sits on
            // screen at once.
            new_checks.transform.localPosition = new Vector3(0, ysa, 0);

        }

        new_checks.SetActive(true);
        setting_alpha_sab.SetActive(true);

        mail_setlist.SetActive(false);
        stage_selet_aPalne.SetActive(false);

        mail_mains.SetActive(false);
        mail_title.SetActive(false);

    }

    /// <summary>
    /// Writes one sprite into the num_3 slot of the recovery timer. amount is used directly as the
    /// index into num_images, and zero or negative values show sprite 0.
    /// </summary>
    void sethour_check(int amount)
    {
        int a = start.Digit(amount);
        int t = amount;

        GameObject time_swtch = life_recovery.transform.Find("set_timer").gameObject;

        GameObject time_scing03 = time_swtch.transform.Find("num_3").gameObject;
        // The slot is activated only if it is not marked static; a static slot keeps its current
        // active state.
        if (!time_scing03.isStatic)
        {
            time_scing03.SetActive(true);
        }

        if (amount > 0)
        {
            time_scing03.GetComponent<Image>().sprite = num_images[amount];
        }
        else
        {
            time_scing03.GetComponent<Image>().sprite = num_images[0];
        }


    }



    /// <summary>
    /// Shows a two-digit number in slots num_1 and num_2 of the recovery timer. num_1 gets the ones
    /// digit and num_2 the tens digit, so 47 puts sprite 7 in num_1 and sprite 4 in num_2.
    /// </summary>
    void setamount_check(int amount)
    {
        int a = start.Digit(amount);
        int t = amount;

        // This local array w hides the class's width field w inside this method. The count a from
        // start.Digit decides how many low-order digits are pulled into it.
        int[] w = new int[12];
        for (int i = 0; i < a; i++)
        {
            // Peels off the lowest digit each pass. For 47 the first pass stores 7 and leaves t at
            // 4, and the second pass stores 4.
            w[i] = t % 10;
            t /= 10;
        }

        GameObject time_swtch = life_recovery.transform.Find("set_timer").gameObject;

        for (int r = 0; r < 2; r++)
        {

            GameObject time_scing03 = time_swtch.transform.Find("num_" + (r + 1)).gameObject;
            if (!time_scing03.isStatic)
            {
                time_scing03.SetActive(true);
            }


            // A slot beyond the counted digits shows sprite 0. If a is 1 for the value 5, num_1
            // shows 5 and num_2 shows 0.
            if (r < a)
            {
                time_scing03.GetComponent<Image>().sprite = num_images[w[r]];
            }
            else
            {
                time_scing03.GetComponent<Image>().sprite = num_images[0];
            }
        }

    }

    /// <summary>
    /// Same two-digit split as setamount_check, but it targets un_life_time. sets is the first slot
    /// number, so sets 3 writes the ones digit to num_3 and the tens digit to num_4.
    /// </summary>
    void set_un_second_check(int second, int sets)
    {
        int a = start.Digit(second);
        int t = second;

        int[] w = new int[12];
        for (int i = 0; i < a; i++)
        {
            w[i] = t % 10;
            t /= 10;
        }

        GameObject time_swtch = un_life_time;

        for (int r = 0; r < 2; r++)
        {

            // Slot names are built from the offset, so the children num_sets and num_(sets+1) must
            // exist under un_life_time.
            GameObject time_scing03 = time_swtch.transform.Find("num_" + (r + sets)).gameObject;
            if (!time_scing03.isStatic)
            {
                time_scing03.SetActive(true);
            }


            if (r < a)
            {
                time_scing03.GetComponent<Image>().sprite = num_images[w[r]];
            }
            else
            {
                time_scing03.GetComponent<Image>().sprite = num_images[0];
            }
        }

    }

    /// <summary>
    /// Same two-digit split, written into event_life starting at slot num_sets. The ones digit goes
    /// to the lower-numbered slot.
    /// </summary>
    void set_evli_second_check(int second, int sets)
    {
        int a = start.Digit(second);
        int t = second;

        int[] w = new int[12];
        for (int i = 0; i < a; i++)
        {
            w[i] = t % 10;
            t /= 10;
        }

        GameObject time_swtch = event_life;

        int sets_count = 2;
        for (int r = 0; r < sets_count; r++)
        {

            GameObject time_scing03 = time_swtch.transform.Find("num_" + (r + sets)).gameObject;
            if (!time_scing03.isStatic)
            {
                time_scing03.SetActive(true);
            }


            if (r < a)
            {
                time_scing03.GetComponent<Image>().sprite = num_images[w[r]];
            }
            else
            {
                time_scing03.GetComponent<Image>().sprite = num_images[0];
            }
        }

    }

    /// <summary>
    /// Fills slots num_4 and num_5 of the recovery timer with the ones and tens digits. Together
    /// with setamount_check (num_1, num_2) and sethour_check (num_3), this covers slots num_1 to
    /// num_5 of set_timer.
    /// </summary>
    void setsecond_check(int second)
    {
        int a = start.Digit(second);
        int t = second;

        int[] w = new int[12];
        for (int i = 0; i < a; i++)
        {
            w[i] = t % 10;
            t /= 10;
        }

        GameObject time_swtch = life_recovery.transform.Find("set_timer").gameObject;

        for (int r = 0; r < 2; r++)
        {

            GameObject time_scing03 = time_swtch.transform.Find("num_" + (r + 4)).gameObject;
            if (!time_scing03.isStatic)
            {
                time_scing03.SetActive(true);
            }


            if (r < a)
            {
                time_scing03.GetComponent<Image>().sprite = num_images[w[r]];
            }
            else
            {
                time_scing03.GetComponent<Image>().sprite = num_images[0];
            }
        }

    }
    /// <summary>
    /// Advances the settings animations by one step per call, chosen by menu_switchcount. 50 is
    /// idle, 58 and 59 hand the frame to the touch handlers, 592 spins the picture-book gear, 591
    /// flips picture-book pages, and 501 and 502 slide the settings bar in and out.
    /// </summary>
    void setting()
    {

        switch (menu_switchcount)
        {
            case 50:                   //通常
                break;
            case 58:
                touch_base_Event();
                break;
            case 59:
                touch_on_Event();
                break;
            case 592:
                // Turns the gear by 0.6 degrees about z on each call for as long as the state
                // stays 592.
                picbook_gia.transform.Rotate(new Vector3(0, 0, 1), 0.6f);
                break;
            case 591:
                // On the first step of a page flip, the page type toggles between 1 and 2 and the
                // incoming list is activated. This works only if setting_move_time is 0 when state
                // 591 is entered.
                if (setting_move_time == 0)
                {
                    if (chara_pics_type == 1)
                    {
                        chara_pics_type = 2;
                        pb_back_list2.SetActive(true);
                    }
                    else
                    {
                        chara_pics_type = 1;
                        pb_back_list1.SetActive(true);
                    }
                }


                if (setting_move_time < 30)
                {
                    if (set_movement == 1)
                    {
                        // Both lists move together so the incoming page follows the outgoing one.
                        // Each step is (0.45w + 0.5w) / 30, and 30 steps total 0.95w. For w = 1080
                        // that is 34.2 per step and 1026 in all.
                        pb_back_list1.transform.localPosition += new Vector3((((w * 0.9f) / 2f) + (w * 0.5f)) / 30f, 0, 0);
                        pb_back_list2.transform.localPosition += new Vector3((((w * 0.9f) / 2f) + (w * 0.5f)) / 30f, 0, 0);
                    }
                    if (set_movement == 2)
                    {
                        pb_back_list1.transform.localPosition -= new Vector3((((w * 0.9f) / 2f) + (w * 0.5f)) / 30f, 0, 0);
                        pb_back_list2.transform.localPosition -= new Vector3((((w * 0.9f) / 2f) + (w * 0.5f)) / 30f, 0, 0);
                    }

                }
                else
                {
                    menu_switchcount = 59;
                    if (chara_pics_type == 1)
                    {
                        pb_back_list2.SetActive(false);
                    }
                    else
                    {
                        pb_back_list1.SetActive(false);
                    }
                }
                // The counter rises after the check, so the move steps run on calls 0 to 29 and
                // the finish runs on the 31st call.
                setting_move_time++;
                break;
            case 501:                   //左から描写
                // Slides the bar left toward x = 0 in steps of one tenth of 0.95w. Starting from
                // the off-screen position 0.95w, this takes about ten calls.
                if (setting_bar.transform.localPosition.x > 0)
                {
                    setting_bar.transform.localPosition -= new Vector3(((w / 2f) + (w * 0.9f) / 2f) / 10, 0, 0);
                }
                else
                {
                    // Snaps to exactly 0 to remove any overshoot from the last step, returns to
                    // idle, and clears the swipe and tap state so a leftover touch does not carry
                    // over.
                    setting_bar.transform.localPosition = new Vector3(0, 0, 0);
                    menu_switchcount = 50;
                    swipe_on = false;
                    tapPoint = Vector3.zero;
                    tap_time = 0;
                }
                break;
            case 502:
                // Slides the bar right until it reaches 0.95w, the same off-screen position that
                // state 501 starts from.
                if (setting_bar.transform.localPosition.x < w / 2f + (w * 0.9f) / 2f)
                {
                    setting_bar.transform.localPosition += new Vector3(((w / 2f) + (w * 0.9f) / 2f) / 10, 0, 0);
                }
                else
                {
                    // Clamps the bar to the off-screen position, returns to idle, hides the dim
                    // overlay and calls close_notice.
                    setting_bar.transform.localPosition = new Vector3((w / 2f) + (w * 0.9f) / 2f, 0, 0);
                    menu_switchcount = 50;
                    setting_alpha_sab.SetActive(false);
                    close_notice();
                }
                break;
        }
    }

    /// <summary>
    /// Builds the settings sub-dialog for the chosen entry. It acts only while menu_switchcount is
    /// 50, and each dialog moves the state away from 50, so a second selection is ignored until the
    /// state goes back to 50.
    /// </summary>
    public void setting_select(int number)
    {
        if (menu_switchcount == 50)
        {
            GameObject obj, OK_b, close_b, cancel_b;
            OK_b = setting_setup.transform.Find("setting_ok").gameObject;
            close_b = setting_setup.transform.Find("setting_close").gameObject;
            cancel_b = setting_setup.transform.Find("setting_cancel").gameObject;
            float ys = (w / 1080f * 177f);
            float yp = (w / 1080f * 177f);

            // Entries 2 to 9 open a dialog over the bar. The bar's close button is hidden and the
            // lighter overlay is swapped for setting_alpha.
            if (number > 1 && number < 10)
            {
                GameObject close_b2 = setting_bar.transform.Find("close_b").gameObject;
                close_b2.SetActive(false);
                setting_alpha_sab.SetActive(false);
                setting_alpha.SetActive(true);
            }

            switch (number)
            {
                case 1:                          //設定閉じる
                    break;
                case 2:                          //名前決め
                    if (player_se) select_01.PlayOneShot(select_01.clip);
                    obj = setting_setup.transform.Find("Text").gameObject;
                    obj.GetComponent<Text>().text = "名前の変更";
                    // la_chenge picks the language: 1 gives English text, 2 gives Chinese text,
                    // and any other value keeps the Japanese default.
                    if (start.la_chenge == 1) obj.GetComponent<Text>().text = "change name";
                    if (start.la_chenge == 2) obj.GetComponent<Text>().text = "變更姓名";

                    setting_setup.SetActive(true);

                    menu_switchcount = 52;


                    obj = InputField.transform.Find("Text").gameObject;
                    // Pre-fills the input with the current player_name so the player edits it
                    // rather than retyping it.
                    InputField.GetComponent<InputField>().text = player_name;

                    InputField.SetActive(true);

                    // Centres the OK button near the bottom: y = -0.3w + 0.12w = -0.18w, which is
                    // -194.4 for w = 1080.
                    OK_b.transform.localPosition = new Vector3(0, -((w * 0.6f) / 2) + (w * 0.6f) * 0.2f, 0);

                    itemlist_set.SetActive(false);
                    OK_b.SetActive(true);
                    close_b.SetActive(false);
                    cancel_b.SetActive(true);
                    break;

                case 3:                     //通知
                    if (player_se) select_01.PlayOneShot(select_01.clip);

                    setting_setup.SetActive(true);
                    obj = setting_setup.transform.Find("Text").gameObject;
                    obj.GetComponent<Text>().text = "通知";
                    if (start.la_chenge == 1) obj.GetComponent<Text>().text = "notification";
                    if (start.la_chenge == 2) obj.GetComponent<Text>().text = "新消息";

                    menu_switchcount = 53;

                    GameObject push_on1 = info_set.transform.Find("on").gameObject;
                    push_on1.SetActive(true);
                    GameObject push_off = info_set.transform.Find("off").gameObject;
                    push_off.SetActive(true);

                    obj = setting_setup.transform.Find("setup_text").gameObject;
                    if (start.la_chenge == 1)
                    {
                        obj.GetComponent<Text>().text = "When “notification” is on, you’\nll be notified whenever your life is fully restored";
                    }
                    else if (start.la_chenge == 2)
                    {
                        obj.GetComponent<Text>().text = "當您打開通知時\n將在生命完全恢復時傳遞通知";
                    }
                    else
                    {
                        obj.GetComponent<Text>().text = "通知をONにするとライフが\n全回復した時に通知が届くようになります";
                    }
                    obj.SetActive(true);

                    // Highlights the current push setting. With push_check 1 the "on" button is
                    // drawn white and "off" grey, and any other value reverses them.
                    if (push_check == 1)
                    {
                        ColorBlock colorBlock = push_on1.GetComponent<Button>().colors;
                        colorBlock.normalColor = new Color(1f, 1f, 1f);
                        push_on1.GetComponent<Button>().colors = colorBlock;

                        colorBlock = push_off.GetComponent<Button>().colors;
                        colorBlock.normalColor = new Color(0.3372549f, 0.3372549f, 0.3372549f);
                        push_off.GetComponent<Button>().colors = colorBlock;
                    }
                    else
                    {
                        ColorBlock colorBlock = push_on1.GetComponent<Button>().colors;
                        colorBlock.normalColor = new Color(0.3372549f, 0.3372549f, 0.3372549f);
                        push_on1.GetComponent<Button>().colors = colorBlock;

                        colorBlock = push_off.GetComponent<Button>().colors;
                        colorBlock.normalColor = new Color(1f, 1f, 1f);
                        push_off.GetComponent<Button>().colors = colorBlock;
                    }

                    // Sets the OK position here, but in this dialog only the cancel button stays
                    // visible after the activation calls below.
                    OK_b.transform.localPosition = new Vector3(-(w * 0.8f) * 0.25f, -((w * 0.6f) / 2) + (w * 0.6f) * 0.2f, 0);

                    info_set.SetActive(true);
                    itemlist_set.SetActive(false);
                    InputField.SetActive(false);
                    OK_b.SetActive(false);
                    cancel_b.SetActive(false);
                    close_b.SetActive(false);
                    cancel_b.SetActive(true);
                    break;
                case 4:                     //言語
                    if (player_se) select_01.PlayOneShot(select_01.clip);

                    setting_setup.SetActive(true);
                    obj = setting_setup.transform.Find("Text").gameObject;
                    obj.GetComponent<Text>().text = "言語選択";

                    menu_switchcount = 54;



                    InputField.SetActive(false);

                    OK_b.transform.localPosition = new Vector3(-(w * 0.8f) * 0.25f, -((w * 0.6f) / 2) + (w * 0.6f) * 0.2f, 0);

                    itemlist_set.SetActive(false);
                    OK_b.SetActive(false);
                    cancel_b.SetActive(true);
                    break;
                case 5:                     //サウンド
                    if (player_se) select_01.PlayOneShot(select_01.clip);

                    setting_setup.SetActive(true);
                    obj = setting_setup.transform.Find("Text").gameObject;
                    obj.GetComponent<Text>().text = "効果音＆ＢＧＭ";
                    // Any non-default language (1 or 2) gets the same English title.
                    if (start.la_chenge >= 1) obj.GetComponent<Text>().text = "BGM & SE";

                    menu_switchcount = 55;

                    GameObject bgms = setting_setup.transform.Find("setting_bgm").gameObject;
                    bgms.SetActive(true);
                    GameObject sems = setting_setup.transform.Find("setting_se").gameObject;
                    sems.SetActive(true);

                    obj = setting_setup.transform.Find("titletext4").gameObject;
                    obj.SetActive(true);

                    obj = setting_setup.transform.Find("titletext5").gameObject;
                    obj.SetActive(true);


                    itemlist_set.SetActive(false);
                    InputField.SetActive(false);
                    OK_b.SetActive(false);
                    close_b.SetActive(false);
                    cancel_b.SetActive(true);
                    break;
                case 6:                     //アイテム
                    if (player_se) select_01.PlayOneShot(select_01.clip);

                    obj = setting_setup.transform.Find("Text").gameObject;
                    obj.GetComponent<Text>().text = "アイテム一覧";
                    if (start.la_chenge == 1) obj.GetComponent<Text>().text = "Item list";

                    setting_setup.SetActive(true);


                    OK_b.transform.localPosition = new Vector3(-(w * 0.8f) * 0.25f, -((w * 0.6f) / 2) + (w * 0.6f) * 0.2f, 0);
                    close_b.SetActive(false);

                    itemlist_set.SetActive(true);
                    menu_switchcount = 566;

                    Sprite[] itemLsits = new Sprite[8] { itemlist_set1, itemlist_set2, itemlist_set3, itemlist_set4,itemlist_set5,itemlist_set6, itemlist_set6, itemlist_set7};

                    // Slots 0 to 4 show player_itemList entries 1 to 5, one index higher than the
                    // slot. Slot 5 shows player_gatya and slot 6 shows player_item with the sprite
                    // at index 7. Every slot from 7 to 14 is hidden.
                    for (int i = 0; i < 15; i++)
                    {
                        if (i >= 0 && i <= 4)
                        {
                            item_setIcon[i].GetComponent<Image>().sprite = itemLsits[i];
                            chara_no_setup(item_setIcon[i], player_itemList[i+1], 2);
                        }
                        else if (i == 5)
                        {
                            item_setIcon[i].GetComponent<Image>().sprite = itemLsits[i];
                            chara_no_setup(item_setIcon[i], player_gatya, 2);
                        }
                        else if (i == 6)
                        {
                            item_setIcon[i].GetComponent<Image>().sprite = itemLsits[i + 1];
                            chara_no_setup(item_setIcon[i], player_item, 2);
                        }
                        else
                        {
                            item_setIcon[i].SetActive(false);
                        }

                    }



                    OK_b.SetActive(false);
                    close_b.SetActive(false);
                    cancel_b.SetActive(true);
                    InputField.SetActive(false);
                    break;
                case 8:
                    // The base settings panel uses state 58, so setting then passes each frame to
                    // touch_base_Event.
                    base_setting.SetActive(true);
                    menu_switchcount = 58;

                    if (player_se) select_01.PlayOneShot(select_01.clip);

                    break;
                case 9:
                    // Opens the picture book at list 0 in state 59, where setting passes frames to
                    // touch_on_Event. picbook_load is called with -1.
                    picbook_setting.SetActive(true);
                    menu_switchcount = 59;

                    if (player_se) select_01.PlayOneShot(select_01.clip);

                    picbook_select_list = 0;
                    picbook_load(-1);
                    break;
                case 7:                     //引き継ぎ

                    // The takeover dialog is designed at 1080 by 1722. When the screen height h is
                    // shorter than the scaled design height, both sizes shrink to fit 0.9h. For w
                    // = 1080 and h = 1600, h_moves becomes 1440 and w_moves about 903.1.
                    float w_moves = w;
                     float h_moves = w / 1080f * 1722f;

                    float h_move = 0;

                    if (h < w / 1080f * 1722f)
                    {
                        h_move = 1;
                        h_moves = h * 0.9f;
                        w_moves = (h * 0.9f / 1722f) * 1080f;
                    }

                    if (player_se) select_01.PlayOneShot(select_01.clip);

                    float counts = 0;

                    InputField.SetActive(false);


                    // Layout starts just below the top of the dialog at 0.3 h_moves - 0.045
                    // h_moves = 0.255 h_moves, and each element below steps counts further down.
                    // For h_moves 1722 this starts at about 439.1.
                    counts = (h_moves * 0.6f) / 2 - (h_moves * 0.075f * 0.6f);
                    obj = setting_setup.transform.Find("Text").gameObject;
                    if (start.la_chenge == 1)
                    {
                        obj.GetComponent<Text>().text = "Takeover setting";
                    }
                    else if (start.la_chenge == 2)
                    {
                        obj.GetComponent<Text>().text = "轉移遊戲資料設定";
                    }
                    else
                    {
                        obj.GetComponent<Text>().text = "引継ぎ設定";
                    }

                    setting_setup.SetActive(true);

                    obj = setting_setup.transform.Find("setup_text").gameObject;
                    if (start.la_chenge == 1)
                    {
                        obj.GetComponent<Text>().text = "Create your password with 8 characters or less\n";
                        obj.GetComponent<Text>().text += "Your ID will be displayed after registration\nKeep your ID and password created";
                    }
                    else if (start.la_chenge == 2)
                    {
                        obj.GetComponent<Text>().text = "請設定8個字元以內的密碼\n";
                        obj.GetComponent<Text>().text += "請妥善保管您設定的密碼";
                    }
                    else
                    {
                        obj.GetComponent<Text>().text = "8文字以内のパスワードを設定してください\n";
                        obj.GetComponent<Text>().text += "登録後にIDが表示されます\n設定したIDとパスワードは保管してください";
                    }
                    // Moves down 0.075 × 2.25 = 0.16875 w_moves, which is 182.25 for w_moves 1080,
                    // to place the explanation text.
                    counts -= ((w_moves * 0.075f)) * 1.5f* 1.5f;
                    obj.transform.localPosition = new Vector3(0, counts, 0);
                    obj.SetActive(true);

                    menu_switchcount = 57;

                    // A non-empty main_id means takeover registration is already done. That branch
                    // shows the ID produced by DecryptRJ256 from main_id and offers only closing.
                    // The other branch asks for a new password.
                    if (main_id != string.Empty)
                    {
                        string iv = "REPLACE_WITH_32_CHAR_IV_________";
                        string key = "REPLACE_WITH_32_CHAR_KEY________";

                        string strDec1 = main_id;
                        string strDec2 = DecryptRJ256(iv, key, strDec1);


                        obj = setting_setup.transform.Find("setup_text").gameObject;
                        if (start.la_chenge == 1)
                        {

                            obj.GetComponent<Text>().text = "Takeover registration is completed\n";
                            obj.GetComponent<Text>().text += "You can reset the password\nfrom the 'Change Password'\n button below";
                        }
                        else if (start.la_chenge == 2)
                        {
                            obj.GetComponent<Text>().text = "轉移遊戲資料已完成\n";
                            obj.GetComponent<Text>().text += "密码重置如下\n「變更密碼」它可以通过按钮完成";
                        }
                        else
                        {
                            obj.GetComponent<Text>().text = "引継ぎ登録は完了済みです\n";
                            obj.GetComponent<Text>().text += "パスワードの再設定は下記の\n「パスワードを変更」ボタンから行えます";

                        }

                      
                        // Steps down 0.075 + 0.0375 + 0.0375 = 0.15 w_moves below the explanation
                        // for the ID heading.
                        counts -= ((w_moves * 0.075f) + (w_moves * 0.075f) / 2 + (w_moves * 0.075f) / 2) ;

                        //User ID
                        obj = setting_setup.transform.Find("titletext1").gameObject;
                        obj.GetComponent<Text>().text = "～ I D～";
                        obj.transform.localPosition = new Vector3(0, counts, 0);
                        obj.SetActive(true);
                        counts -= ((w_moves * 0.075f) + (w_moves * 0.075f) / 2);


                        obj = setting_setup.transform.Find("titletext3").gameObject;
                        // The decrypted ID is written into titletext3, one heading-height (0.1125
                        // w_moves) below the ID heading.
                        obj.GetComponent<Text>().text = (strDec2);
                        obj.transform.localPosition = new Vector3(0, counts, 0);
                       
                        obj.SetActive(true);
                        

                        // Hides the password heading and the password control, which the other
                        // branch shows, so no element from an earlier opening of the dialog stays
                        // visible.
                        obj = setting_setup.transform.Find("titletext2").gameObject;
                        obj.SetActive(false);
                        set_userpass.gameObject.SetActive(false);

                        OK_b.SetActive(false);
                        close_b.SetActive(true);
                    }
                    else
                    {
                        
                        // Steps down 0.075 + 0.025 + 0.0375 = 0.1375 w_moves for the password
                        // heading.
                        counts -= ((w_moves * 0.075f) + (w_moves * 0.05f) / 2 + (w_moves * 0.075f) / 2);
                        obj = setting_setup.transform.Find("titletext2").gameObject;
                        if (start.la_chenge == 1)
                        {
                            obj.GetComponent<Text>().text = "～ password ～";
                        }
                        else if (start.la_chenge == 2)
                        {
                            obj.GetComponent<Text>().text = "～ 密碼 ～";
                        }
                        else
                        {
                            obj.GetComponent<Text>().text = "～パスワード～";
                        }

                        obj.transform.localPosition = new Vector3(0, counts, 0);
                        obj.SetActive(true);

                        // Steps down a further 0.05 + 0.0375 = 0.0875 w_moves to place the
                        // password input under its heading.
                        counts -= ((w_moves * 0.1f) / 2 + (w_moves * 0.075f) / 2);
                        InputField_pass.SetActive(true);
                        InputField_pass.transform.localPosition = new Vector3(0, counts, 0);


                        set_userpass.gameObject.SetActive(true);
                        OK_b.SetActive(true);
                        close_b.SetActive(false);
                    }

                    // The add-user control is shown in both branches.
                    set_useradd.gameObject.SetActive(true);
                    

                    // OK and close share the bottom edge at -0.3 h_moves. Only one of them is
                    // active, depending on whether registration already exists.
                    OK_b.transform.localPosition = new Vector3(0, -(h_moves * 0.6f) / 2, 0);
                    close_b.transform.localPosition = new Vector3(0, -(h_moves * 0.6f) / 2, 0);

                    itemlist_set.SetActive(false);
                    cancel_b.SetActive(true);
                    break;
                case 10:
                    // Opens the page in the system browser without opening a dialog, so
                    // menu_switchcount stays at 50.
                    Application.OpenURL("https://www.gamestudio.example/use/riyou.html");            //利用規約
                    break;
            }
        }
    }

    /// <summary>
    /// Closes the picture-book detail view and returns to the book in state 59. If the book was
    /// entered from state 41, it returns to 41 and clears Pchecks instead. Otherwise it re-shows
    /// the main menu parts.
    /// </summary>
    public void picbook_visible_of()
    {
        picbook_elaborated.SetActive(false);
        menu_switchcount = 59;
        if (menu_backcount == 41)
        {
            menu_switchcount = 41;
            Pchecks = 0;
        }
        else
        {
            gear.SetActive(true);
            setmenu.SetActive(true);
            menuImage1.SetActive(true);
            backImage1.SetActive(true);
            chara_data.SetActive(true);
            chara_syado.SetActive(true);
        }

        if (player_se) menu_back05.PlayOneShot(menu_back05.clip);
    }
}
