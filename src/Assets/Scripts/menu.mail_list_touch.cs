/*
 * Handles the menu's mail list, character confirmation and per-frame mouse input, all driven by
 * the shared state number menu_switchcount: each public action runs only in one state and moves
 * the menu to the next. Mail data lives in two strings, player_mail_list and mail_listData, whose
 * entries are split on ',' or "%&" and whose fields are split on '@'; main_setcount picks a page
 * of five entries. Server calls go through the HttpPost coroutine with the player's uuid. The two
 * touch handlers are polled each frame and use tap_time, cleared on button release, so that a
 * press acts only on its first frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using System.Security.Cryptography;

public partial class menu : MonoBehaviour
{
    /// <summary>
    /// Opens one mail from the visible page; loadnum is the 1-based slot on that page, and two
    /// posts are started, one with the text request and one with the item request.
    /// </summary>
    public void mail_getdata(int loadnum)
    {
        // Only state 2 accepts the open; switching to 3 at the end makes further taps do nothing
        // until another part of the menu resets the state.
        if (menu_switchcount == 2)
        {
            mail_list.SetActive(false);
            mail_main_flag = false;
            mail_item_flag = false;
            string url = "https://game-server.example/setup/returns_eg/egios_mail_mains_text.php";
            if (start.la_chenge >= 1)
            {
                url = "https://game-server.example/setup/egios_returns/egios_mail_mains_text.php";
            }
            // Turns the page slot into an index in the whole list, e.g. loadnum 3 on page
            // main_setcount 2 gives 3 - 1 + 10 = 12.
            int new_num = loadnum - 1 + main_setcount * 5;
            string check_list = string.Empty;
            string send_mails = string.Empty;
            mail_select_num = new_num;
            // With more than one mail, player_mail_list is indexed by the absolute index new_num,
            // while mail_listData is indexed by the page slot loadnum - 1, so mail_listData holds
            // only the current page.
            if (mail_max > 1)
            {
                string[] util = player_mail_list.Split(','); //カンマで分けて配列utilに代入
                string[] utils = util[new_num].Split('@'); //選択して取得メールリスト
                string[] split_chara = new string[] { "%&" };
                string[] charaks = mail_listData.Split(split_chara, System.StringSplitOptions.None);
                string[] kon = charaks[loadnum - 1].Split('@');

                // Field 0 of the page entry is sent as check_list and field 1 becomes the title;
                // field 1 of the player entry is sent as open_mails.
                check_list += "" + kon[0];
                send_mails += "" + utils[1];
                mail_title.GetComponent<Text>().text = "○" + kon[1];
                mail_title.SetActive(true);
            }
            else
            {
                // With a single mail there are no separators between entries, so each whole string
                // is one entry and is split on '@' directly.
                string[] util = player_mail_list.Split('@');
                string[] charaks = mail_listData.Split('@');
                check_list += "" + charaks[0];
                send_mails += "" + util[1];
                mail_title.GetComponent<Text>().text = "○" + charaks[1];
                mail_title.SetActive(true);
            }
            Dictionary<string, string> respon = new Dictionary<string, string>();
            respon.Add("uuid", start.gameids);
            respon.Add("check_list", check_list);
            respon.Add("open_mails", send_mails);
            Debug.Log("mailIDs=" + send_mails);
            // Both coroutines start in the same frame and neither waits for the other.
            StartCoroutine(HttpPost(url, respon));
            url = "https://game-server.example/setup/egios_returns/egios_mail_mains_item.php";

            if (Application.platform == RuntimePlatform.Android)
            {
                if (start.amazon_check == 1)
                {
                }
                else
                {
                    url = "https://game-server.example/setup/egios_returns/egios_mail_mains_item.php";
                }
            }
            else
            {
                url = "https://game-server.example/setup/egios_returns/egios_mail_mains_item.php";
            }
            Dictionary<string, string> respons = new Dictionary<string, string>();
            respons.Add("uuid", start.gameids);
            respons.Add("check_list", check_list);
            respons.Add("open_mails", send_mails);
            StartCoroutine(HttpPost(url, respons));
            menu_switchcount = 3;
        }
    }

    /// <summary>
    /// Moves the mail page forward (selects 1) or back (selects 2) and posts the ids shown on the
    /// resulting page; any other value keeps the page but still posts.
    /// </summary>
    public void mail_list_roll(int selects)
    {
        if (menu_switchcount == 2)
        {
            if (selects == 1)
            {
                // Integer division gives the last page index, e.g. mail_max 12 gives 2, so pages
                // cover indices 0-4, 5-9 and 10-11.
                int scroll_max = mail_max / 5;
                if (main_setcount < scroll_max)
                {
                    main_setcount += 1;
                    // The state drops to 1 only when the page actually changed.
                    menu_switchcount = 1;
                }
            }
            if (selects == 2)
            {
                if (main_setcount > 0)
                {
                    main_setcount -= 1;
                    menu_switchcount = 1;
                }
            }
            mail_list_flag = false;
            string check_list = string.Empty;
            string[] util = player_mail_list.Split(','); //カンマで分けて配列utilに代入
            // Collects field 0 of up to five entries; the bound check stops at mail_max so the
            // last page can be shorter.
            for (int i = 0; i < 5; i++)
            {
                int new_number = i + main_setcount * 5;
                if (i + main_setcount * 5 < mail_max)
                {
                    string[] utils = util[new_number].Split('@'); //選択して取得メールリスト                                                             
                    // Separators go before every slot but the first, giving e.g. "a,b,c".
                    if (i > 0)
                    {
                        check_list += ",";
                    }
                    check_list += "" + utils[0];
                }
            }
            Debug.Log("roll=" + check_list);
            string url = "https://game-server.example/setup/egios_returns/egios_mail_setup.php";
            if (Application.platform == RuntimePlatform.Android)
            {
                if (start.amazon_check == 1)
                {
                }
                else
                {
                    url = "https://game-server.example/setup/egios_returns/egios_mail_setup.php";
                }
            }
            else
            {
                url = "https://game-server.example/setup/egios_returns/egios_mail_setup.php";
            }
            Dictionary<string, string> respon = new Dictionary<string, string>();
            respon.Add("uuid", start.gameids);
            respon.Add("check_list", check_list);
            StartCoroutine(HttpPost(url, respon));
        }
    }

    /// <summary>
    /// True when the UTF-8 byte count equals the char count, which holds only if every character is
    /// in the one-byte range U+0000 to U+007F; any other character adds bytes, and an empty string
    /// returns true.
    /// </summary>
    private bool isOneByteChar(string str)
    {
        byte[] b = Encoding.UTF8.GetBytes(str);

        if (b.Length == str.Length)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Goes back from state 16 to state 12 and does nothing in any other state.
    /// </summary>
    public void item_get_back()
    {
        if (menu_switchcount == 16)
        {
            menu_switchcount = 12;
        }
    }

    void touch_on_Event()
    {
        int touchCount = Input.touches.Count(t =>
              t.phase != TouchPhase.Ended &&
              t.phase != TouchPhase.Canceled);
        if (Input.GetMouseButton(0))
        {
            // tap_time is 0 only on the first held frame after a release or a finished swipe, so
            // the raycast and the button actions run once per press.
            if (tap_time == 0)
            {
                tapPoint = Input.mousePosition;
                Ray ray = Main_Camera.ScreenPointToRay(Input.mousePosition);//Rayにマウス位置射出の設定
                RaycastHit hit_ob = new RaycastHit();
                // distance caps the ray length, so colliders beyond it are not hit.
                if (Physics.Raycast(ray, out hit_ob, distance))//マウス位置射出から飛んでいるものの得る設定
                {
                    //Object Search
                    setOb = hit_ob.collider.gameObject;

                    string namick = hit_ob.collider.gameObject.name;
                    if (namick.StartsWith("stage_map"))
                    {
                    }
                    if (namick.StartsWith("Cpanel"))
                    {
                    }
                    if (namick.StartsWith("select_"))
                    {
                        // The name suffix is parsed as the button number, e.g. "select_1" gives 1;
                        // a suffix that is not an integer makes int.Parse throw.
                        int ha = int.Parse(namick.Replace("select_", string.Empty));
                        // Button 1 confirms the character in Pchecks: it saves it to the server,
                        // shows its sprite in the stage menu and enters state 43, doing the same
                        // work as charaset_stage without its sound, list sprite or picture-book
                        // change.
                        if (ha == 1)
                        {
                            if (Pchecks > 0)
                            {
                                player_chara_id = Pchecks;
                                serihu_dataload(1);
                            }
                            string url = "https://game-server.example/setup/returns/chara_datas_select.php";
                            if (Application.platform == RuntimePlatform.Android)
                            {
                                if (start.amazon_check == 1)
                                {
                                }
                                else
                                {
                                    url = "https://game-server.example/setup/egios_returns/chara_datas_select.php";
                                }
                            }
                            else
                            {
                                url = "https://game-server.example/setup/egios_returns/chara_datas_select.php";
                            }
                            Dictionary<string, string> respon = new Dictionary<string, string>();
                            respon.Add("uuid", start.gameids);
                            respon.Add("player_chara", "" + player_chara_id);
                            StartCoroutine(HttpPost(url, respon));
                            GameObject set = stage_select_menu.transform.Find("chara_set").gameObject;
                            GameObject set1 = set.transform.Find("Image").gameObject;
                            string my_chara_no = string.Empty;
                            // Pads the id to three digits, e.g. 7 gives "007" and 42 gives "042";
                            // when Pchecks is 0 the string stays empty.
                            if (Pchecks >= 100)
                            {
                                my_chara_no = "" + Pchecks;
                            }
                            else if (Pchecks >= 10)
                            {
                                my_chara_no = "0" + Pchecks;
                            }
                            else if (Pchecks > 0)
                            {
                                my_chara_no = "00" + Pchecks;
                            }
                            Sprite sprite_new = GetSpriteFromAssetBundle(date_get.assetBundleCharaS[Pchecks], "chara_" + my_chara_no + "_01", "png");
                            set1.GetComponent<Image>().sprite = sprite_new;
                            menu_switchcount = 43;
                            moveTime = -1;
                        }

                        // Button 2 opens the member selection panel and enters state 42.
                        if (ha == 2)
                        {
                            menu_switchcount = 42;
                            menber_select.SetActive(true);
                            moveTime = -1;
                        }
                    }
                }
            }//tap
            // Swipes are read only while no character is chosen (Pchecks 0).
            if (Pchecks == 0)
            {
                swipe_TapPoint = Input.mousePosition;
                // tap_time grows by the frame time here, which keeps the raycast above from
                // repeating while the button stays down.
                tap_time = tap_time + Time.deltaTime;
                // The swipe threshold is 30% of w, e.g. w 1000 needs a horizontal drag of more
                // than 300.
                float swipe_point = (w * 0.3f);
                if (swipe_TapPoint.x > tapPoint.x)
                {
                    // On the first frame of a rightward drag, the start point is stored and
                    // swipe_backpoint is set from it.
                    if (swipe_tapmove == 0)
                    {
                        delay_swipe_TapPoint = tapPoint;
                        if (delay_swipe_TapPoint.x < 0)
                        {
                            swipe_backpoint = delay_swipe_TapPoint.x * (-1);
                        }
                        else
                        {
                            swipe_backpoint = 0;
                        }
                    }
                    swipe_tapmove++;
                    // swipe_backpoint is added to both terms, so the test reduces to the current x
                    // minus the press x.
                    if ((swipe_TapPoint.x + swipe_backpoint) - (tapPoint.x + swipe_backpoint) > swipe_point)
                    {
                        // Clearing tap_time and the points makes one drag fire only once; if the
                        // button is still held, the next frame treats the current position as a
                        // new press.
                        swipe_tapmove = 0;
                        tap_time = 0;
                        swipe_backpoint = 0;
                        swipe_TapPoint = Vector3.zero;
                        delay_swipe_TapPoint = Vector3.zero;
                        tapPoint = Vector3.zero;
                        // In state 59 the right swipe passes chara_flic_count - 1; otherwise it
                        // passes chara_select_count, and only when that is above 0.
                        if (menu_switchcount == 59)
                        {
                            menbaer_select_button(chara_flic_count - 1);
                        }
                        else
                        {
                            if (chara_select_count > 0)
                            {
                                menbaer_select_button(chara_select_count);
                            }
                        }
                    }
                }
                if (swipe_TapPoint.x < tapPoint.x)
                {
                    if (swipe_tapmove == 0)
                    {
                        delay_swipe_TapPoint = tapPoint;
                        if (delay_swipe_TapPoint.x > 0)
                        {
                            swipe_backpoint = delay_swipe_TapPoint.x * (-1);
                        }
                        else
                        {
                            swipe_backpoint = 0;
                        }
                    }
                    swipe_tapmove++;
                    if ((swipe_TapPoint.x + swipe_backpoint) - (tapPoint.x + swipe_backpoint) < (swipe_point * (-1)))
                    {
                        swipe_backpoint = 0;
                        swipe_tapmove = 0;
                        tap_time = 0;
                        swipe_TapPoint = Vector3.zero;
                        delay_swipe_TapPoint = Vector3.zero;
                        tapPoint = Vector3.zero;
                        // chara_data_count / 12 is already integer division before the cast, so
                        // Truncate leaves it unchanged, e.g. 30 gives 2.
                        decimal MU_count = Math.Truncate((decimal)(chara_data_count / 12));
                        int max = (int)MU_count;

                        if (menu_switchcount == 59)
                        {
                            menbaer_select_button(chara_flic_count + 1);
                        }
                        else
                        {
                            // A left swipe outside state 59 passes chara_select_count + 2 while
                            // chara_select_count is below max.
                            if (chara_select_count < max)
                            {
                                menbaer_select_button(chara_select_count + 2);
                            }
                        }
                    }
                }

            }
        }
        // Releasing clears the tap and swipe data so the next press starts with a fresh raycast.
        if (Input.GetMouseButtonUp(0))
        {
            tap_time = 0;
            swipe_tapmove = 0;
            swipe_TapPoint = Vector3.zero;
            delay_swipe_TapPoint = Vector3.zero;
            tapPoint = Vector3.zero;
        }
    }


    /// <summary>
    /// Confirms the character in Pchecks from the button path: it stores it as player_chara_id,
    /// posts it, and puts its sprite both in the stage menu image and in listC_data.
    /// </summary>
    public void charaset_stage()
    {
        if (Pchecks > 0)
        {
            player_chara_id = Pchecks;
            serihu_dataload(1);
        }
        string url = "https://game-server.example/setup/returns/chara_datas_select.php";
        if (Application.platform == RuntimePlatform.Android)
        {
            if (start.amazon_check == 1)
            {
            }
            else
            {
                url = "https://game-server.example/setup/egios_returns/chara_datas_select.php";
            }
        }
        else
        {
            url = "https://game-server.example/setup/egios_returns/chara_datas_select.php";
        }
        Dictionary<string, string> respon = new Dictionary<string, string>();
        respon.Add("uuid", start.gameids);
        respon.Add("player_chara", "" + player_chara_id);
        StartCoroutine(HttpPost(url, respon));
        GameObject set = stage_select_menu.transform.Find("chara_set").gameObject;
        GameObject set1 = set.transform.Find("Image").gameObject;
        string my_chara_no = string.Empty;
        if (Pchecks >= 100)
        {
            my_chara_no = "" + Pchecks;
        }
        else if (Pchecks >= 10)
        {
            my_chara_no = "0" + Pchecks;
        }
        else if (Pchecks > 0)
        {
            my_chara_no = "00" + Pchecks;
        }
        // The decide sound plays only when player_se is set.
        if (player_se == true)
        {
            cz_chara_decide01.volume = 0.6f;
            cz_chara_decide01.PlayOneShot(cz_chara_decide01.clip);
        }
        Sprite sprite_new = GetSpriteFromAssetBundle(date_get.assetBundleCharaS[Pchecks], "chara_" + my_chara_no + "_01", "png");
        set1.GetComponent<Image>().sprite = sprite_new;
        listC_data.GetComponent<Image>().sprite = sprite_new;

        // Enters state 43 and closes the picture-book detail panel; moveTime is left unchanged,
        // unlike the tap path in touch_on_Event.
        menu_switchcount = 43;
        picbook_elaborated.SetActive(false);
    }

    /// <summary>
    /// Advances skip screens by one state step per press; here tap_time counts frames rather than
    /// seconds and shares its field with touch_on_Event.
    /// </summary>
    void touch_skip_Event()
    {
        int touchCount = Input.touches.Count(t =>
              t.phase != TouchPhase.Ended &&
              t.phase != TouchPhase.Canceled);
        if (Input.GetMouseButton(0))
        {
            if (tap_time == 0)
            {
                if (menu_switchcount == 110)
                {
                    // In state 110 a tap is ignored until moveTime passes 150, so the screen
                    // cannot be skipped right away.
                    if (moveTime > 150)
                    {
                        moveTime = 0;
                        menu_switchcount = 111;
                    }
                }
                else if (menu_switchcount == 111)
                {
                    moveTime = 0;
                    menu_switchcount = 112;
                }
                else if (menu_switchcount == 120)
                {
                    // State 120 hides the login bar and returns the menu to state 2, where the
                    // mail actions accept input.
                    login_bar.SetActive(false);
                    menu_switchcount = 2;
                }
            }//tap
            tap_time = tap_time + 1;
        }
        if (Input.GetMouseButtonUp(0))
        {
            tap_time = 0;
        }
    }
}
