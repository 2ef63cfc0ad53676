/*
 * Runs the frame-by-frame animations and tap handling for two login screens of the menu: an event
 * stamp card with a prize box, and a bonus where six cards are dealt, one is picked and flipped,
 * and a box reveal follows. The stage methods switch on menu_switchcount, the current stage, while
 * moveTime counts frames inside that stage and is reset to 0 at most hand-overs, so they must be
 * called once per frame. touch_Event reads the first frame of a press and moves the stage on
 * according to menu_switch_num and menu_switchcount. login_touch is the entry point for picking a
 * card. Prize data comes from the comma-separated event_items and from get_login_type and
 * get_login_num, and player_coin and player_gatya are raised during the reveal.
 */
using System;
using System.Linq;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class menu : MonoBehaviour
{
    /// <summary>
    /// Drives the event stamp card. Stage 1 opens it and stamps the newest day, 10 reopens it with
    /// no stamp, 2 waits for a tap, and 4 reveals the prize in a box. Stages 3 and 30 close it and
    /// set menu_switch_num to 4.
    /// </summary>
    private void event_login_bonus()
    {
        switch (menu_switchcount)
        {
            case 1:
                if (moveTime == 0)
                {
                    // Marks that a stamp was just given. touch_Event reads and clears this flag,
                    // and only while it is set can the tap in stage 2 lead to the prize stage 4
                    // rather than straight to closing.
                    event_login_check = true;
                    event_data.SetActive(true);
                    // Only days before today are shown at once; the box at index event_days - 1
                    // appears through the stamp animation from frame 60. With event_days of 5,
                    // indices 0 to 3 appear now and index 4 later.
                    for (int i = 0; i < event_days - 1; i++)
                    {
                        event_day_box[i].SetActive(true);
                    }
                    // Puts tap_time back to 0, so touch_Event takes the next held button as a new
                    // press.
                    touchout();
                    oll_aPalne.SetActive(true);
                }

                // Frames 0 to 19 add 0.05 to the card scale and 0.035 to the overlay alpha each
                // frame, 1.0 and 0.7 in total. Unlike stage 10, this stage does not set the start
                // values itself.
                if (moveTime < 20)
                {
                    event_data.transform.localScale += new Vector3(0.05f, 0.05f, 0);
                    oll_aPalne.GetComponent<CanvasGroup>().alpha += 0.035f;
                }

                if (moveTime >= 60 && moveTime < 110)
                {
                    if(moveTime==60)
                    {
                        // The stamp starts faint and oversized, at alpha 0.3 and scale 1.5.
                        event_day_box[event_days - 1].GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
                        event_day_box[event_days - 1].SetActive(true);
                        event_day_box[event_days - 1].transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
                    }

                    if (moveTime==60)
                    {
                        if (player_se) { stamp01.PlayOneShot(stamp01.clip); }
                    }
                    // Frames 80 to 109 shrink it by 1/60 and raise alpha by 42/1800 per frame.
                    // Over 30 frames that gives 1.5 - 0.5 = 1.0 scale and 0.3 + 0.7 = 1.0 alpha,
                    // so the stamp lands at full size and opacity.
                    if (moveTime >= 80)
                    {
                        event_day_box[event_days - 1].transform.localScale -= new Vector3(30/1800f, 30/1800f, 0);
                        event_day_box[event_days - 1].GetComponent<Image>().color += new Color(0, 0, 0, 42 / 1800f);
                    }
                }
                if (moveTime >= 130 && moveTime < 160)
                {
                    // Frame 130 prepares the box for stage 4. It hides the earlier result objects
                    // and sets login_nextItem to scale 0 so it can grow later. It parks login_hako
                    // at y = h / 2 plus half its own height, the exact distance stage 4 removes
                    // over 30 frames.
                    if (moveTime == 130)
                    {
                        if (player_se) { stamp_get01.PlayOneShot(stamp_get01.clip); }
                        login_get.SetActive(false);
                        login_getGia.SetActive(false);
                        login_hako.SetActive(false);
                        login_nextItem.transform.localScale = new Vector3(0, 0, 1.0f);
                        login_hako.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleEvents, "summer_day_b_001", "png");
                        login_hako.transform.localPosition = new Vector3(0, h / 2 + w / 1080f * 304 / 2, 0);
                        // Sizes scale with w / 1080, so at w = 1080 the box is 277 by 304 and the
                        // bar 765 by 859.
                        login_hako.GetComponent<RectTransform>().sizeDelta = new Vector2(w/1080f*277, w / 1080f * 304);
                        login_bar.GetComponent<RectTransform>().sizeDelta = new Vector2(w / 1080f *765, w/ 1080f * 859);
                        login_bar.GetComponent<Image>().sprite = stamp_card;
                        login_bar.SetActive(true);
                    }

                    // Adds 30/900 per frame over frames 130 to 159, a total of 1.0.
                    login_bar.transform.localScale += new Vector3(30/900f, 30 / 900f, 0);

                }

                // The stamp sequence takes 160 frames before handing over to stage 2 to wait for a
                // tap.
                moveTime++;
                if (moveTime >= 160)
                {
                    menu_switchcount = 2;
                    moveTime = 0;
                }

                break;

            // Stage 10 opens the card with every day up to today already shown and no stamp
            // animation. It sets scale and alpha to their start values itself, so it does not
            // depend on what earlier stages left.
            case 10:

                if (moveTime == 0)
                {
                    event_data.SetActive(true);
                    for (int i = 0; i < event_days; i++)
                    {
                        event_day_box[i].SetActive(true);
                    }
                    touchout();
                    oll_aPalne.SetActive(true);
                    oll_aPalne.GetComponent<CanvasGroup>().alpha = 0;
                    login_bar.SetActive(false);
                    event_data.transform.localScale = new Vector3(0, 0, 1.0f);
                }

                if (moveTime < 20)
                {
                    event_data.transform.localScale += new Vector3(0.05f, 0.05f, 0);
                    oll_aPalne.GetComponent<CanvasGroup>().alpha += 0.035f;
                }

                moveTime++;
                if (moveTime >= 20)
                {
                    menu_switchcount = 2;
                    moveTime = 0;
                }

                break;

            // Under menu_switch_num 20, touch_Event moves this to 4 when event_items has a prize
            // and a stamp was just given, and otherwise to 3.
            case 2:

                touch_Event();

                break;

            // Stage 3 closes over 20 frames by reversing the opening's 0.05 scale and 0.035 alpha
            // steps. It then hides the overlays, returns menu_switchcount to 1 so the next opening
            // starts clean, and sets menu_switch_num to 4.
            case 3:

                if (moveTime < 20)
                {
                    event_data.transform.localScale -= new Vector3(0.05f, 0.05f, 0);
                    login_bar.transform.localScale -= new Vector3(0.05f, 0.05f, 0);
                    oll_aPalne.GetComponent<CanvasGroup>().alpha -= 0.035f;
                }

                moveTime++;
                if (moveTime >= 20)
                {
                    login_bar.SetActive(false);
                    oll_aPalne.SetActive(false);
                    oll_aPalne_W.SetActive(false);
                    not_touch.SetActive(false);

                    moveTime = 0;
                    menu_switchcount = 1;
                    event_data.SetActive(false);

                    menu_switch_num = 4;

                    // A pending news panel opens only after the card is gone, and the flag is
                    // cleared so it opens once.
                    if (news_open) { news_openset(); news_open = false; }
                }

                break;

            // Stage 30 is the close after the prize reveal. It matches stage 3 except that
            // oll_aPalne_W and not_touch are left as they are.
            case 30:

                if (moveTime < 20)
                {
                    event_data.transform.localScale -= new Vector3(0.05f, 0.05f, 0);
                    login_bar.transform.localScale -= new Vector3(0.05f, 0.05f, 0);
                    oll_aPalne.GetComponent<CanvasGroup>().alpha -= 0.035f;
                }

                moveTime++;
                if (moveTime >= 20)
                {
                    moveTime = 0;
                    menu_switchcount = 1;
                    event_data.SetActive(false);
                    login_bar.SetActive(false);
                    oll_aPalne.SetActive(false);

                    menu_switch_num = 4;

                    if (news_open) { news_openset(); news_open = false; }
                }

                break;

            // Stage 4 reveals the event prize in a box that drops, bounces and opens. It relies on
            // login_hako, login_bar and login_nextItem as set at frame 130 of stage 1. touch_Event
            // ensures that setup by entering stage 4 only while the stage 1 flag is set.
            case 4:

                if (moveTime == 0)
                {
                    // event_items needs at least three comma-separated integers: field 0 above 0
                    // marks a prize, field 1 is the type and field 2 the amount or character
                    // number. A missing field or a non-number makes int.Parse or the index throw.
                    string[] set_login = event_items.Split(',');

                    get_login_type = int.Parse(set_login[1]);

                    if (get_login_type == 1)
                    {
                        get_login_num = int.Parse(set_login[2]);

                        login_mainItem_img.GetComponent<Image>().sprite = login_item_img[1];
                        login_mainItem_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos * 0.3f, wpos * 0.3f);
                        if (player_se) { daliy_bonus.PlayOneShot(daliy_bonus.clip); }

                    }

                    // Type 3 is credited here at frame 0, while type 1 coins are added only at
                    // frame 210.
                    if (get_login_type == 3)
                    {
                        player_gatya += 1;

                        login_mainItem_img.GetComponent<Image>().sprite = login_item_img[7];
                        login_mainItem_img.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos * 0.3f, wpos * 0.3f * 0.68f);
                        if (player_se) { daliy_bonus.PlayOneShot(daliy_bonus.clip); }

                    }


                    if (get_login_type == 5)
                    {
                        if (player_se) { event_bunus.PlayOneShot(daliy_bonus.clip); }

                        // For the sprite name the character number is padded to three digits: 7
                        // gives 007, 42 gives 042 and 123 stays 123. The same number indexes
                        // date_get.assetBundleCharaS.
                        string get_strs = string.Empty;
                        if (int.Parse(set_login[2]) >= 100)
                        {
                            get_strs = string.Empty + set_login[2];
                        }
                        else if (int.Parse(set_login[2]) >= 10)
                        {
                            get_strs = "0" + set_login[2];

                        }
                        else if (int.Parse(set_login[2]) > 0)
                        {
                            get_strs = "00" + set_login[2];

                        }
                        Sprite img = GetSpriteFromAssetBundle(date_get.assetBundleCharaS[int.Parse(set_login[2])], "chara_" + get_strs + "_01", "png");

                        login_mainItem_img.GetComponent<Image>().sprite = img;

                        // The image is 0.65 wpos wide with a 1000:778 aspect, so wpos 1000 gives
                        // 650 by 505.7.
                        float imgWidth = wpos * 0.65f;
                        float imgHeight = imgWidth / 1000f * 778f;

                        login_mainItem_img.GetComponent<RectTransform>().sizeDelta = new Vector2(imgWidth, imgHeight);
                    }

                    touchout();
                }

                if (moveTime > 0 && moveTime <= 30)
                {
                    if (moveTime == 1)
                    {
                    }
                }

                else if (moveTime > 40 && moveTime <= 70)
                {
                    // Frames 41 to 70 drop the box in 30 equal steps from its parked height. The
                    // snap to 0 at frame 70 removes float drift.
                    if (moveTime == 41) { login_hako.SetActive(true); }
                    login_hako.transform.localPosition -= new Vector3(0, (h / 2 + w / 1080f * 304 / 2) / 30, 0);

                    if (moveTime == 70)
                    {
                        login_hako.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }

                else if (moveTime > 70 && moveTime <= 75)
                {
                    // Frames 71 to 75 squash the box, taking 0.1 of y scale per frame (0.5 in
                    // total) while it sinks by a quarter of the scaled 240 height.
                    login_hako.transform.localScale -= new Vector3(0, 0.1f, 0);
                    login_hako.transform.localPosition -= new Vector3(0, w / 1080f * 240 * 0.25f / 5, 0);
                }

                else if (moveTime > 75 && moveTime <= 140)
                {
                    // Frames 76 to 85 restore that 0.5 of y scale in steps of 0.05.
                    if (moveTime <= 85)
                    {
                        login_hako.transform.localScale += new Vector3(0, 0.05f, 0);
                    }

                    // With u = w / 1080 * 240, the vertical speed is u / 10 - (moveTime - 81) * u
                    // / 100, which is u * (91 - moveTime) / 100. The box rises, stops at frame 91,
                    // then falls faster each frame. From frame 90 on it keeps moving only while
                    // above 0; on reaching 0 it snaps there and jumps ahead.
                    if (moveTime < 90)
                    {
                        login_hako.transform.localPosition += new Vector3(0, w / 1080f * 240 / 10 - (moveTime - 81) * (w / 1080f * 240 *0.01f), 0);
                    }
                    else if (login_hako.transform.localPosition.y > 0)
                    {
                        login_hako.transform.localPosition += new Vector3(0, w / 1080f * 240 / 10 - (moveTime - 81) * (w / 1080f * 240 *0.01f), 0);
					}
                    else if(login_hako.transform.localPosition.y <= 0)
					{
                        // After the increment below, the next frame is 151, the start of the
                        // landing squash.
                        moveTime = 150;
                        login_hako.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }

                else if (moveTime > 150 && moveTime <= 155)
                {
                    // Frames 151 to 155 squash again, and 156 to 160 undo it exactly, leaving
                    // scale and position as they were before the landing.
                    login_hako.transform.localScale -= new Vector3(0, 0.1f, 0);
                    login_hako.transform.localPosition -= new Vector3(0, w / 1080f*240*0.25f / 5, 0);
                }

                else if (moveTime > 155 && moveTime <= 160)
                {
                    login_hako.transform.localScale += new Vector3(0, 0.1f, 0);
                    login_hako.transform.localPosition += new Vector3(0, w / 1080f * 240 * 0.25f / 5, 0);

                }

                else if (moveTime > 180 && moveTime <= 210)
                {
                    // After a pause from 161 to 180, frame 181 swaps in the open box sprite with
                    // its own size and position and fires shotEffect at the box.
                    if (moveTime == 181)
                    {
                        login_hako.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleEvents, "summer_day_b_002", "png"); ;
                        login_hako.GetComponent<RectTransform>().sizeDelta = new Vector2(w / 1080f * 457, w / 1080f * 240);
                        login_hako.transform.localPosition = new Vector3(0, w/1080f*240 - w / 1080f * 304, 0);
                        shotEffect.gameObject.SetActive(true);
                        shotEffect.Play();
                        shotEffect.transform.localPosition = login_hako.transform.localPosition;
                    }

                    // login_nextItem grows from the 0 set in stage 1, by 30/900 per frame for 30
                    // frames, reaching 1.0.
                    login_nextItem.transform.localScale += new Vector3(30/900f, 30/900f, 0);

                    if (moveTime == 210)
                    {
                        login_get.SetActive(true);
                        if (get_login_type == 1)
                        {
                            player_coin += get_login_num;
                            setCoin_check();

                            // The amount label is shifted right by digit count: 0.0375 w below
                            // 100, 0.075 w below 1000, and 0.1125 w otherwise.
                            if (get_login_num < 100)
                            {
                                login_getGia.transform.localPosition = new Vector3((w * 0.075f) / 2, -(w * 0.3f * 0.4f), 0);
                            }
                            else if (get_login_num < 1000)
                            {
                                login_getGia.transform.localPosition = new Vector3(w * 0.075f, -(w * 0.3f * 0.4f), 0);
                            }
                            else
                            {
                                login_getGia.transform.localPosition = new Vector3(w * 0.075f + (w * 0.075f) / 2, -(w * 0.3f * 0.4f), 0);
                            }

                            setCoin_loginz(get_login_num, login_getGia);

                            GameObject text_nextItem = login_nextItem.transform.Find("Text").gameObject;

                            login_getGia.SetActive(true);
                        }
                    }
                }

                // moveTime stops at 260, so the reveal windows never run again while waiting.
                // touch_Event accepts a tap only once moveTime is above 220.
                if (moveTime < 220 + 40)
                {
                    moveTime++;
                }

                // Only the first frame of a press acts, so a press already held before frame 221
                // does not end the reveal.
                touch_Event();

                break;
        }
    }

    /// <summary>
    /// Accepted only while stage 11 waits, so taps during the deal or after a pick are ignored.
    /// selects is 1-based, since login_bonus indexes login_b_items with bonus_card - 1, so it must
    /// be 1 to 6.
    /// </summary>
    public void login_touch(int selects)
    {
        if (menu_switchcount == 11)
        {
            bonus_card = selects;
            menu_switchcount = 12;
        }
    }

    /// <summary>
    /// Drives the card bonus: 10 deals, 11 waits for a pick, 12 flips and 13 waits for a tap. It
    /// also runs the box reveal of stage 1, the animated close of stage 2, which then chooses the
    /// next screen, and the instant close of stage 3.
    /// </summary>
    private void login_bonus()
    {

        switch (menu_switchcount)
        {
            case 10:

                // Frames 1 to 30 raise overlay alpha by 0.035 * 2 / 3 per frame, 0.7 in total, and
                // grow login_bar by 1.0.
                if (moveTime > 0 && moveTime <= 30)
                {
                    oll_aPalne.GetComponent<CanvasGroup>().alpha += 0.035f*2 / 3;
                    login_bar.transform.localScale += new Vector3(30 / 900f, 30 / 900f, 0);
                    if (moveTime == 1)
                    {
                    }
                }

                if (moveTime == 0)
                {
                    if(player_se) { card_move01.PlayOneShot(card_move01.clip); }
                }

                if (moveTime == 40) { login_bar_getset.SetActive(true); }

                if (moveTime >= 40 && moveTime <= 95)
                {
                    // Six cards are dealt 5 frames apart. Card i animates for 30 frames from frame
                    // 40 + 5i, so the last card runs from 65 to 94, ending as the stage ends.
                    for (int i = 0; i < 6; i++)
                    {
                        if (moveTime == 40 + (i * 5))
                        {
                            // Each card starts at the centre, offset in z by minus a quarter of
                            // the scaled card width.
                            login_b_items[i].transform.localPosition = new Vector3(0, 0, -(wpos / 1080f * 239f  * 0.25f));
                            login_b_items[i].SetActive(true);
                        }

                        if (moveTime >= 40 + (i * 5) && moveTime < 70 + (i * 5))
                        {
                            // 12 degrees a frame for 30 frames makes one full turn while the scale
                            // gains 1.0.
                            login_b_items[i].transform.Rotate(new Vector3(0, 0, 1), 12f);
                            login_b_items[i].transform.localScale += new Vector3(30 / 900f, 30 / 900f, 0);
                            // Cards 0 to 2 rise by 0.75 of the scaled height 371, and cards 3 to 5
                            // drop by 0.85 of it. The outer cards also move sideways by 1.1 times
                            // the scaled width 239, giving two rows of three.
                            if (i == 0)
                            {
                                login_b_items[i].transform.localPosition += new Vector3(-((wpos / 1080f * 239f + (wpos / 1080f * 239f) * 0.1f) / 30), wpos / 1080f * 371f * 0.75f / 30,0);
                            }
                            if (i == 1)
                            {
                                login_b_items[i].transform.localPosition += new Vector3(0, wpos / 1080f * 371f * 0.75f / 30, 0);
                            }
                            if (i == 2)
                            {
                                login_b_items[i].transform.localPosition += new Vector3((wpos / 1080f * 239f + (wpos / 1080f * 239f) * 0.1f) / 30, wpos / 1080f * 371f * 0.75f / 30, 0);
                            }

                            if (i == 3)
                            {
                                login_b_items[i].transform.localPosition += new Vector3(-((wpos / 1080f * 239f + (wpos / 1080f * 239f) * 0.1f) / 30), -(wpos / 1080f * 371f * 0.85f) / 30, 0);
                            }
                            if (i == 4)
                            {
                                login_b_items[i].transform.localPosition += new Vector3(0, -(wpos / 1080f * 371f * 0.85f )/ 30, 0);
                            }
                            if (i == 5)
                            {
                                login_b_items[i].transform.localPosition += new Vector3((wpos / 1080f * 239f + (wpos / 1080f * 239f) * 0.1f) / 30, -(wpos / 1080f * 371f *0.85f) / 30, 0);
                            }
                        }
                    }
                }

                // Counting before the check makes frame 94 the last animated one.
                moveTime++;
                if (moveTime >= 95)
                {
                    menu_switchcount = 11;
                    moveTime = 0;
                }

                break;

            // Stage 11 waits; login_touch moves it to 12.
            case 11:
                break;

            case 12:

                if (moveTime==0)
                {
                    // bonus_card - 1 is the chosen card's index; its child named back holds the
                    // face sprite.
                    GameObject back = login_b_items[bonus_card-1].transform.Find("back").gameObject;

                    // The chosen card moves a further quarter width in z. login_getlog is placed
                    // at the card, lowered by 0.4 of the card height and offset another quarter
                    // width in z.
                    login_b_items[bonus_card - 1].transform.localPosition += new Vector3(0, 0, -(wpos / 1080f * 239f * 0.25f));

                    login_getlog.transform.localPosition = login_b_items[bonus_card-1].transform.localPosition;
                    login_getlog.transform.localPosition -= new Vector3(0, wpos / 1080f * 371f*0.4f, wpos / 1080f * 239f * 0.25f);
                    login_getlog.SetActive(true);

                    if(player_se) { daily_bonus04.PlayOneShot(daily_bonus04.clip); }

                    // setcolors is the face code of the won prize, 1 to 7, or 0 when no branch
                    // below matches. Its code-to-sprite mapping must match the one at frame 80: 1
                    // is login_card_07, 2 _05, 3 _04, 4 _06, 5 _03, 6 _09 and 7 _08.
                    int setcolors = 0;

                    if (get_login_type == 2)
                    {
                        if (get_login_num == 3)
                        {
                            setcolors = 2;
                            back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_05", "png");
                        }
                        if (get_login_num == 4)
                        {
                            setcolors = 3;
                            back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_04", "png");
                        }
                        if (get_login_num == 5)
                        {
                            setcolors = 4;
                            back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_06", "png");
                        }

                        if (get_login_num == 2)
                        {
                            setcolors = 5;
                            back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_03", "png");
                        }

                        if (get_login_num == 0)
                        {
                            setcolors = 1;
                            back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_07", "png");
                        }
                    }

                    if (get_login_type == 3)
                    {
                        setcolors = 6;
                        back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_09", "png");
                    }

                    if (get_login_type == 5)
                    {
                        setcolors = 7;
                        back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_08", "png");
                    }

                    // Builds six face codes for the other cards from 1 to 7, leaving out
                    // setcolors: values at or above it move up by one. setcolors 3 gives 1, 2, 4,
                    // 5, 6, 7, and setcolors 0 gives 2 to 7.
                    for (int i = 0; i < 6; i++)
                    {
                        int out_num = i + 1;
                        if (setcolors <= out_num)
                        {
                            out_num += 1;
                        }
                        login_outrandum[i] = out_num;
                    }

                    color_shuffle(login_outrandum, 6);

                    // The face is sized 239 by 371 times wpos / 1080.
                    back.transform.localScale = new Vector3(wpos/1080f*239, wpos / 1080f * 371, 1.0f);
                    back.SetActive(true);
                }

                // Frames 0 to 29 turn the card 6 degrees a frame about Y, 180 in total, so the
                // face shows. It then swells by 10 * 50/900, about 0.56, and settles by 20 *
                // 12.5/900, about 0.28, a net gain near 0.28.
                if(moveTime < 30)
                {
                    login_b_items[bonus_card - 1].transform.Rotate(new Vector3(0, 1, 0), 6);
                }
				else if (moveTime < 40)
                {
                    login_b_items[bonus_card - 1].transform.localScale += new Vector3(50/900f, 50 / 900f, 0);
                    login_getlog.transform.localScale += new Vector3(100 / 900f, 100 / 900f, 0);

				}
                else if (moveTime < 60)
                {
                    login_b_items[bonus_card - 1].transform.localScale -= new Vector3(12.5f / 900f, 12.5f / 900f, 0);
                }

                if (moveTime==30)
                {
                    if(player_se)
                    {
                        if (get_login_type==5)
                        { }
                        if (get_login_type == 4)
                        { }
                    }
                }

                // Frames 80 to 109 flip the other five cards 180 degrees in the same way.
                if (moveTime >= 80 && moveTime < 110)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        if (bonus_card-1 != i)
                        {
                            if (moveTime == 80)
                            {
                                // Maps the five other cards onto login_outrandum entries 0 to 4 by
                                // closing the gap left by the chosen card. With bonus_card 3,
                                // indices 0, 1, 3, 4 and 5 read entries 0, 1, 2, 3 and 4, so entry
                                // 5 is not shown.
                                int out_num = i;
                                if (bonus_card-1 <= i)
                                {
                                    out_num -= 1;
                                }

                                GameObject back = login_b_items[i].transform.Find("back").gameObject;
                                if (login_outrandum[out_num] == 1)
                                {
                                    back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_07", "png");
                                }

                                if (login_outrandum[out_num] == 2)
                                {
                                    back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_05", "png");
                                }
                                if (login_outrandum[out_num] == 3)
                                {
                                    back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_04", "png");
                                }
                                if (login_outrandum[out_num] == 4)
                                {
                                    back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_06", "png");
                                }

                                if (login_outrandum[out_num] == 5)
                                {
                                    back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_03", "png");
                                }

                                if (login_outrandum[out_num] == 6)
                                {
                                    back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_09", "png");
                                }

                                if (login_outrandum[out_num] == 7)
                                {
                                    back.GetComponent<SpriteRenderer>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuMain, "login_card_08", "png");
                                }

                                back.transform.localScale = new Vector3(wpos / 1080f * 239, wpos / 1080f * 371, 1.0f);
                                back.SetActive(true);
                            }

                            login_b_items[i].transform.Rotate(new Vector3(0, 1, 0), 6);


                        }
                    }
                }

                moveTime++;
                // The check is > 110, so frame 110 runs without rotation before stage 13.
                if (moveTime > 110)
                {
                    moveTime = 0;
                    menu_switchcount = 13;
                }

                break;

            case 13:

                // A tap here goes to stage 2 under menu_switch_num 2, or to 14 under 18.
                touch_Event();
                
                break;


            // Stage 1 is the box reveal for this bonus and follows stage 4 of event_login_bonus
            // frame for frame. It uses login_hakoOpen, takes the prize from get_login_type and
            // get_login_num as already set, and places the coin amount in two tiers. A tap after
            // frame 220 moves it to stage 2.
            case 1:

                if (moveTime == 0)
                {
                    if (player_se) { daliy_bonus.PlayOneShot(daliy_bonus.clip); }
                    touchout();
                }

                if (moveTime > 0 && moveTime <= 30)
                {
                    oll_aPalne.GetComponent<CanvasGroup>().alpha += 0.035f*2 / 3;
                    login_bar.transform.localScale += new Vector3(30 / 900f, 30 / 900f, 0);
                    if (moveTime == 1)
                    {
                    }
                }
                else if (moveTime > 40 && moveTime <= 70)
                {
                    if (moveTime == 41) { login_hako.SetActive(true); }
                    login_hako.transform.localPosition -= new Vector3(0, (h / 2 + w / 1080f * 304 / 2) / 30, 0);

                    if (moveTime == 70)
                    {
                        login_hako.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }

                else if (moveTime > 70 && moveTime <= 75)
                {
                    login_hako.transform.localScale -= new Vector3(0, 0.1f, 0);
                    login_hako.transform.localPosition -= new Vector3(0, w / 1080f * 240 * 0.25f / 5, 0);
                }

                else if (moveTime > 75 && moveTime <= 140)
                {
                    if (moveTime <= 85)
                    {
                        login_hako.transform.localScale += new Vector3(0, 0.05f, 0);
                    }

                    // The same rising then falling speed, zero at frame 91, with the jump to 150
                    // on landing.
                    if (moveTime < 90)
                    {
                        login_hako.transform.localPosition += new Vector3(0, w / 1080f * 240 / 10 - (moveTime - 81) * (w / 1080f * 240 * 0.01f), 0);
                    }
                    else if (login_hako.transform.localPosition.y > 0)
                    {
                        login_hako.transform.localPosition += new Vector3(0, w / 1080f * 240 / 10 - (moveTime - 81) * (w / 1080f * 240 * 0.01f), 0);
                    }
                    else if (login_hako.transform.localPosition.y <= 0)
                    {
                        moveTime = 150;
                        login_hako.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }

                else if (moveTime > 150 && moveTime <= 155)
                {
                    login_hako.transform.localScale -= new Vector3(0, 0.1f, 0);
                    login_hako.transform.localPosition -= new Vector3(0, w / 1080f * 240 * 0.25f / 5, 0);
                }

                else if (moveTime > 155 && moveTime <= 160)
                {
                    login_hako.transform.localScale += new Vector3(0, 0.1f, 0);
                    login_hako.transform.localPosition += new Vector3(0, w / 1080f * 240 * 0.25f / 5, 0);

                }

                else if (moveTime > 180 && moveTime <= 210)
                {
                    if (moveTime == 181)
                    {
                        login_hako.GetComponent<Image>().sprite = login_hakoOpen;
                        login_hako.GetComponent<RectTransform>().sizeDelta = new Vector2(w / 1080f * 457, w / 1080f * 240);
                        login_hako.transform.localPosition = new Vector3(0, w / 1080f * 240 - w / 1080f * 304, 0);
                        shotEffect.gameObject.SetActive(true);
                        shotEffect.Play();
                        shotEffect.transform.localPosition = login_hako.transform.localPosition;
                    }

                    login_nextItem.transform.localScale += new Vector3(30 / 900f, 30 / 900f, 0);

                    if (moveTime == 210)
                    {
                        login_get.SetActive(true);
                        if (get_login_type == 1)
                        {
                            player_coin += get_login_num;
                            setCoin_check();

                            // An amount under 100 is offset 0.0375 w; 100 and above get 0.075 w.
                            if (get_login_num < 100)
                            {
                                login_getGia.transform.localPosition = new Vector3((w * 0.075f) / 2, -(w * 0.3f * 0.4f), 0);
                            }
                            else
                            {
                                login_getGia.transform.localPosition = new Vector3(w * 0.075f, -(w * 0.3f * 0.4f), 0);
                            }

                            setCoin_loginz(get_login_num, login_getGia);

                            GameObject text_nextItem = login_nextItem.transform.Find("Text").gameObject;
                            login_getGia.SetActive(true);
                        }
                    }
                }

                // Caps moveTime at 260 to hold the finished reveal.
                if (moveTime < 220 + 40)
                {
                    moveTime++;
                }

                touch_Event();

                break;

            // Stage 2 closes over 30 frames, shrinking login_bar and login_bar_getset by 1.0 and
            // lowering alpha by 0.7.
            case 2:


                if(moveTime == 0){
					if(player_se) { menu_back09.PlayOneShot(menu_back09.clip); }
				}

                if (moveTime < 30)
                {
                    login_bar.transform.localScale -= new Vector3(30 / 900f, 30 / 900f, 0);
                    oll_aPalne.GetComponent<CanvasGroup>().alpha -= 0.035f*2 / 3;
                    login_bar_getset.transform.localScale -= new Vector3(30 / 900f, 30 / 900f, 0);
                }

                moveTime++;
                if (moveTime >= 30)
                {
                    moveTime = 0;
                    menu_switchcount = 1;
                    login_bar.SetActive(false);

                    oll_aPalne.SetActive(false);
                    stage_selet_aPalne.SetActive(false);
                    login_bar_getset.SetActive(false);

                    // Defaults to 4, then overrides in priority order. event_days from 1 to 30
                    // leads to 20. A non-empty event_getitems, or any of the event flags, leads to
                    // 18 with the banner and event_set hidden. The news panel sits under the final
                    // else, so it opens only when menu_switch_num stays 4.
                    menu_switch_num = 4;

                    if(event_days>0 && event_days<31) { menu_switch_num = 20; }

                    else if (event_getitems!=string.Empty) { menu_switch_num = 18; menu_switchcount = 1; baner.SetActive(false); event_set.SetActive(false); }

                    else if (hakase_life_end || puzzle_main.event_stages > 0 || start.gameout == 3) { menu_switch_num = 18; menu_switchcount = 1; baner.SetActive(false); event_set.SetActive(false); }
                    else
                        if (news_open) { news_openset(); news_open = false; }

                }

                break;

            // Stage 3 closes at once with no animation.
            case 3:
                    				
                    menu_switchcount = 1;
                    login_bar.SetActive(false);

                    menu_switch_num = 4;

                    if (news_open) { news_openset(); news_open = false; }

                break;
        }

    }

    /// <summary>
    /// Shuffles in place by swapping each element from index 1 up with a random index from Range(0,
    /// 6), whose int upper bound is exclusive. ary must therefore hold at least six elements, and
    /// index 0 moves only when chosen as a partner.
    /// </summary>
    void color_shuffle(int[] ary,int size)
    {
        for (int i = 1; i < ary.Length; i++)
        {
            int rnd = UnityEngine.Random.Range(0, 6);
            int tmp = ary[i];
            ary[i] = ary[rnd];
            ary[rnd] = tmp;
        }
    }

    /// <summary>
    /// Shows notice_bar when stage 1 starts. Raising moveTime to 1 stops the frame-0 branch from
    /// repeating, and nothing here raises it further.
    /// </summary>
    private void notice()
    {
        switch (menu_switchcount)
        {
            case 1:
                if (moveTime == 0)
                {
                    notice_bar.SetActive(true);
                    moveTime++;
                }
                break;
        }

    }

    /// <summary>
    /// With tap_time at 0, the next touch_Event that finds the button held treats it as a new
    /// press. base_scroll_move is zeroed too.
    /// </summary>
    private void touchout()
    {
        tap_time = 0;
        base_scroll_move = 0;
    }

    /// <summary>
    /// Acts only on the first frame of a press. While the left button is held, tap_time counts
    /// frames, and only at 0 do the raycast and stage changes run; releasing resets tap_time. The
    /// branches below are separate ifs, not else-ifs, so a value changed by one is seen by the
    /// later checks.
    /// </summary>
    void touch_Event()
    {
        int touchCount = Input.touches.Count(t => t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended);

        if (Input.GetMouseButton(0))
        {

            if (tap_time == 0)
            {
                tapPoint = Input.mousePosition;
                Ray ray = this.Main_Camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();

                // Stores the first collider hit within distance in setOb; on a miss setOb keeps
                // its old value.
                if (Physics.Raycast(ray, out hit, distance))
                {
                    setOb = hit.collider.gameObject;
                    string objectName = hit.collider.gameObject.name;
                }

                // Under 2, a tap ends the box reveal after frame 220, moves stage 2 on to 3 after
                // frame 75, and sends stage 13 to the close in stage 2.
                if (menu_switch_num == 2)
                {
                    if (menu_switchcount == 1)
                    {
                        if (moveTime > 220)
                        {
                            menu_switchcount = 2;
                            moveTime = 0;
                        }
                    }
                    else if (menu_switchcount == 2)
                    {
                        if (moveTime > 75)
                        {
                            menu_switchcount = 3;
                            moveTime = 0;
                        }
                    }
                    else if (menu_switchcount == 13)
                    {
                        menu_switchcount = 2;
                        moveTime = 0;
                    }
                }

                // Under 20, a tap in stage 2 goes to 4 only when field 0 of event_items is above 0
                // and stage 1 set event_login_check; otherwise it goes to 3. The flag is cleared
                // either way, so the prize shows once per stamp.
                if (menu_switch_num == 20)
                {
                    if (menu_switchcount == 2)
                    {
                        menu_switchcount = 3;

                        string[] set_login = event_items.Split(',');

                        if (int.Parse(set_login[0]) > 0)
                        {
                            menu_switchcount = 4;
                        }

                        if (!event_login_check)
                        {
                            menu_switchcount = 3;
                        }
                        event_login_check = false;
                    }

                    else if (menu_switchcount == 4)
                    {
                        // A tap after frame 220 of the prize reveal moves to the closing stage 30.
                        if (moveTime > 220)
                        {
                            menu_switchcount = 30;
                            moveTime = 0;
                        }
                    }
                }

                if (menu_switch_num == 18)
                {
                    if (menu_switchcount == 13)
                    {
                        menu_switchcount = 14;
                        moveTime = 0;
                    }
                }

                // 105 advances to 106, and 101 advances to 102 after frame 100 while setting the
                // door_animation flags. Under 100 a tap sets moveTime to 300.
                if (menu_switch_num == 105)
                {
                    menu_switch_num = 106;
                }

                if (menu_switch_num == 101 && moveTime > 100)
                {
                    menu_switch_num = 102;
                    door_animation.door_anima = true;
                    door_animation.Aselectnum = 2;
                }

                if (menu_switch_num == 100)
                {
                    moveTime = 300;
                }

            }

            tap_time += 1;
        }

        // Releasing the button rearms tap detection for the next press.
        if (Input.GetMouseButtonUp(0))
        {
            tap_time = 0;
        }

    }
}
