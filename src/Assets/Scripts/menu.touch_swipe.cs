/*
 * Handles pointer input on the stage-select menu and fills the stage detail panel. On the first
 * frame of a press it casts a ray from Main_Camera to find a stage-number or back-button collider.
 * While the button is held in menu state 12, movement of more than 10 pixels turns the press into
 * a swipe. On release, a press that did not become a swipe either builds and opens the detail
 * panel for an unlocked stage or starts the back transition. The panel is filled from delimited
 * strings held in shared fields, and helper methods lay out digit sprites and item icons.
 * mag_setup converts a swipe into a scroll value, swipe_difference, clamped to 0..303, and lets it
 * coast for up to 20 calls after the drag ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class menu : MonoBehaviour
{
    /// <summary>
    /// tap_time acts as a clock for each press. It grows by Time.deltaTime while the button is held
    /// and is reset to 0 at release, so it is zero only on the first frame of a press. That is why
    /// the raycast and the stage lookup run once per press and not on every held frame.
    /// </summary>
    private void touch_swipe_Event()
    {
        var moveAfterCount = Input.touches.Count(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);

        if (Input.GetMouseButton(0))
        {
            // Refreshed on every held frame. mag_setup compares it with tapPoint to decide the
            // scroll direction, and it keeps its last value after release.
            currentTapPoint = Input.mousePosition;

            if (tap_time == 0)
            {
                tap_X = 0;
                tap_Y = 0;

                // tapPoint anchors the drag. The movement test below measures from it, and
                // mag_setup later moves it toward currentTapPoint, so it does not stay at the
                // press position.
                tapPoint = Input.mousePosition;

                var ray = Main_Camera.ScreenPointToRay(Input.mousePosition);
                var hit = new RaycastHit();

                // A miss leaves tap_stage_num at 0, so the release handler neither opens a stage
                // nor goes back.
                if (Physics.Raycast(ray, out hit, distance))
                {
                    setOb = hit.collider.gameObject;
                    var tap_object = hit.collider.gameObject.name;

                    // Colliders are identified only by name prefix. The back button is marked with
                    // -1, and stage buttons carry their number after the prefix.
                    if (tap_object.StartsWith("stage_backbutton"))
                        tap_stage_num = -1;
                    if (tap_object.StartsWith("stage_num_"))
                    {
                        // The suffix is parsed as the stage's number within the current world; for
                        // example "stage_num_5" gives 5. int.Parse throws on a suffix that is not
                        // a plain integer.
                        tap_stage_num = int.Parse(tap_object.Replace("stage_num_", string.Empty));
                        // The tapped stage's row is copied into slot 0, and the release handler
                        // reads set_stage_data[0]. The copy happens on press, so it is done even
                        // if the press later becomes a swipe.
                        set_stage_data[0] = set_stage_data[tap_stage_num];
                    }
                }
            }

            // Swipe detection runs only while menu_switchcount is 12. In any other state
            // swipe_move is not set here, so a release is always treated as a tap.
            if (menu_switchcount == 12)
            {
                now_mag = currentTapPoint - tapPoint;

                var setup_差X = 0f;
                var setup_差Y = 0f;

                // These two branches compute the absolute horizontal and vertical distance from
                // the press point, so both values are never negative.
                if (tapPoint.x > currentTapPoint.x) setup_差X = tapPoint.x - currentTapPoint.x;
                else if (tapPoint.x <= currentTapPoint.x) setup_差X = currentTapPoint.x - tapPoint.x;

                if (tapPoint.y > currentTapPoint.y) setup_差Y = tapPoint.y - currentTapPoint.y;
                else if (tapPoint.y <= currentTapPoint.y) setup_差Y = currentTapPoint.y - tapPoint.y;

                // The check is skipped on the first frame, when tapPoint was just set to the
                // current position.
                if (tap_time > 0f)
                {
                    // A move of more than 10 pixels on either axis marks a swipe. swipe_on lets
                    // mag_setup start scrolling, and swipe_move stops the coming release from
                    // opening a stage or going back.
                    if (setup_差X > 10f || setup_差Y > 10f || setup_差X < -10f || setup_差Y < -10f)
                    {
                        swipe_on = true;
                        swipe_move = true;
                    }
                }
            }

            // Time.deltaTime is added after the checks above, so those checks still see 0 on the
            // first frame.
            tap_time += Time.deltaTime;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Only the press position decides which stage is meant. Where the button is released
            // is not checked, as long as no swipe was detected.
            if (tap_stage_num > 0)
            {
                if (swipe_move == false)
                {
                    int stage_Clear_count = 0;
                    int taginum = 0;

                    // Each world holds 40 stages. stage_Clear_count converts the global clear
                    // progress into the highest stage number that can be opened in this world. For
                    // example, world_setcount 2 and stage_clear_situation 45 give 45 + 1 - 40 = 6,
                    // and tapping stage 5 there gives taginum 45.
                    stage_Clear_count = stage_clear_situation + 1 - (world_setcount - 1) * 40;
                    taginum = tap_stage_num + (world_setcount - 1) * 40;

                    // The stage opens only when tap_stage_num is at most stage_Clear_count. With a
                    // count of 6, stages 1 through 6 open, and a tap on 7 falls through with no
                    // effect.
                    if (stage_Clear_count > tap_stage_num - 1)
                    {
                        if (stage_Clear_count < tap_stage_num)
                        {
                            stage_selet_aPalne.SetActive(true);
                            stage_select_num = taginum;
                        }
                        else
                        {
                            // The panel is switched on at zero scale, with stage_select_move set
                            // to 1.
                            stage_select_move = 1;
                            stage_select_menu.SetActive(true);
                            stage_select_menu.transform.localScale = new Vector3(0, 0, 0);

                            var num_data_center = stage_clear.transform.Find("stage_name").gameObject;

                            // start.Digit's result is used as the number of digits to extract and
                            // show. The stage name shows the global number taginum, not the number
                            // within the world.
                            var curNums = start.Digit(tap_stage_num + (world_setcount - 1) * 40);
                            var num_data = tap_stage_num + (world_setcount - 1) * 40;
                            var digits1 = new int[12];

                            // Digits are stored least significant first. For example, 45 gives
                            // digits1[0] = 5 and digits1[1] = 4.
                            for (var i = 0; i < curNums; i++)
                            {
                                digits1[i] = num_data % 10;
                                num_data /= 10;
                            }

                            // All sizes scale with the screen width w. With w = 1000, setHpoint =
                            // 280 / 334 * 82 ≈ 68.7, and half a digit width is 68.7 / 94 * 65 / 2
                            // ≈ 23.8.
                            var c_wSet = w * 0.28f;
                            var hSet = c_wSet / 316f * 102f;
                            var setWpoint = 0f;
                            var setHpoint = c_wSet / 334f * 82f;

                            // The loop runs from slot 4 down to slot 1, so the most significant
                            // digit is placed first, at the smallest x. setWpoint advances half a
                            // digit width before and after each digit, which centres each digit in
                            // its own slot. With w = 1000, the number 45 puts "4" at x ≈ 23.8 and
                            // "5" at x ≈ 71.3. Unused slots are hidden.
                            for (int i = 3; i > -1; i--)
                            {
                                var setnums = i + 1;

                                var numss = num_data_center.transform.Find("num_" + setnums).gameObject;

                                if (curNums > i)
                                {
                                    setWpoint = setWpoint + (setHpoint / 94f * 65f / 2f);
                                    numss.transform.localPosition = new Vector3(setWpoint, -(setHpoint * 0.15f), 0);
                                    numss.GetComponent<Image>().sprite = num_images_s[digits1[i]];
                                    numss.SetActive(true);

                                    setWpoint = setWpoint + (setHpoint / 94f * 65f / 2f);
                                }
                                else
                                {
                                    numss.SetActive(false);
                                }
                            }

                            // The character record is '&'-separated. Field 1 is shown as the name,
                            // and field 2 (1..5) later selects the attribute icon and the meter
                            // sprite.
                            var char_database = oll_chara_database[player_chara_id].Split('&');
                            var chara_gegi = stage_select_menu.transform.Find("chara_gegi").gameObject;
                            var charaName = chara_gegi.transform.Find("chara_name").gameObject;

                            charaName.GetComponent<Text>().text = char_database[1];

                            // The selected stage row is comma-separated. Fields 4, 6 and 8 hold
                            // target types, fields 5, 7 and 9 hold '@'-separated records for those
                            // targets, and field 10 indexes round_image.
                            var database_data = set_stage_data[0].Split(',');

                            setup_data = string.Empty;

                            // This scans every status row whose first field equals
                            // player_chara_id, and the last match wins. If nothing matches,
                            // setup_data stays empty, its split has one element, and reading
                            // database_data1[3] below throws.
                            for (int i = 0; i < chara_data_count; i++)
                            {
                                if (chara_database_status[i] != string.Empty)
                                {
                                    var chara_statasplit = chara_database_status[i].Split(',');
                                    var chara_stastu_oya = int.Parse(chara_statasplit[0]);

                                    if (chara_stastu_oya == player_chara_id)
                                    {
                                        setup_data = chara_database_status[i];
                                    }
                                }
                            }

                            var database_data1 = setup_data.Split(',');

                            // Status fields used here: 3 is a number shown on emprical_num and
                            // compared with 30, 50 and 100; 4 is the experience total; 1 and 2
                            // drive the skill meter.
                            var chara_wardNum = int.Parse(database_data1[3]);
                            var chara_empirical = float.Parse(database_data1[4]);
                            var chara_requirement1 = int.Parse(database_data1[6]);

                            var numsData22 = stage_select_menu.transform.Find("emprical_num").gameObject;

                            float emprical_gagi = 0;

                            // For the matching emprical_value row "n,a,b", the fill is (a - (b -
                            // experience)) / a. For example, a = 100, b = 300 and experience 250
                            // give (100 - 50) / 100 = 0.5. If no row matches, the fill stays 0.
                            for (int i = 0; i < emprical_value_count; i++)
                            {
                                var emprical_split = emprical_value[i].Split(',');
                                var emprical_num = int.Parse(emprical_split[0]);

                                if (emprical_num == chara_wardNum)
                                {
                                    var realnow_emprical = float.Parse(emprical_split[1]) - (float.Parse(emprical_split[2]) - chara_empirical);

                                    emprical_gagi = realnow_emprical / float.Parse(emprical_split[1]);
                                }
                            }

                            var empirical_gagi = chara_gegi.transform.Find("gage_main").gameObject;

                            // A value of exactly 100 always shows a full bar with the max sprite,
                            // whatever the experience fill computed above.
                            if (chara_wardNum == 100)
                            {
                                empirical_gagi.GetComponent<Image>().fillAmount = 1f;
                                empirical_gagi.GetComponent<Image>().sprite = empirical_gagi_max_img;

                            }
                            else
                            {
                                empirical_gagi.GetComponent<Image>().fillAmount = emprical_gagi;
                                empirical_gagi.GetComponent<Image>().sprite = empirical_gagi_img;
                            }


                            curNums = start.Digit(chara_wardNum);
                            num_data = chara_wardNum;
                            digits1 = new int[12];

                            for (var i = 0; i < curNums; i++)
                            {
                                digits1[i] = num_data % 10;
                                num_data /= 10;
                            }

                            // The start x centres the digits, which are spaced setHpoint / 94 * 78
                            // * 0.7 apart. Three digits sit at -W, 0 and W, two digits at -W/2 and
                            // W/2, and one digit at 0.
                            if (curNums == 3)
                            {
                                setWpoint = -(setHpoint / 94f * 78f * 0.7f);
                            }                           
                            else if (curNums == 2)
                            {
                                setWpoint = -(setHpoint / 94f * 78f * 0.7f / 2);
                            }
                            else
                            {
                                setWpoint = 0;
                            }

                            // The loop runs from the highest slot down, so the most significant
                            // digit is placed leftmost. It has three slots, so only the lowest
                            // three digits can be shown.
                            for (int i = 2; i > -1; i--)
                            {
                                var setnums = i + 1;

                                var numss = numsData22.transform.Find("num_" + setnums).gameObject;

                                if (curNums > i)
                                {
                                    numss.transform.localPosition = new Vector3(setWpoint, -(setHpoint * 0.15f), 0);
                                    numss.GetComponent<Image>().sprite = num_images_s[digits1[i]];
                                    numss.SetActive(true);

                                    setWpoint = setWpoint + (setHpoint / 94f * 78f * 0.7f);
                                }
                                else
                                {
                                    numss.SetActive(false);
                                }
                            }

                            database_charaRN = int.Parse(database_data1[1]);
                            chara_requirement = int.Parse(database_data1[2]);

                            var gia_data = stage_select_menu.transform.Find("gia_data").gameObject;
                            GameObject gia_metar = gia_data.transform.Find("meter").gameObject;
                            GameObject gia_icon = gia_data.transform.Find("icon").gameObject;

                            // The 0.477 factors in the numerator and denominator cancel, leaving
                            // requirement / RN * 0.477. The meter then fills from 0.187 up to
                            // 0.664. For example, requirement 50 and RN 100 give 0.2385, so the
                            // fill is 0.4255.
                            skill_gage_num = (((float)chara_requirement * 0.477f) / ((float)database_charaRN * 0.477f)) * 0.477f;

                            gia_metar.GetComponent<Image>().fillAmount = 0.187f + skill_gage_num;

                            // Attributes 1 to 5 each set a matching icon and meter sprite. Any
                            // other value leaves whatever sprites the panel already had.
                            if (int.Parse(char_database[2]) == 1)
                            {
                                gia_icon.GetComponent<Image>().sprite = attribute_image1;
                                gia_metar.GetComponent<Image>().sprite = skill_gagi_img_1;
                            }
                            if (int.Parse(char_database[2]) == 2)
                            {
                                gia_icon.GetComponent<Image>().sprite = attribute_image2;
                                gia_metar.GetComponent<Image>().sprite = skill_gagi_img_2;
                            }
                            if (int.Parse(char_database[2]) == 3)
                            {
                                gia_icon.GetComponent<Image>().sprite = attribute_image3;
                                gia_metar.GetComponent<Image>().sprite = skill_gagi_img_3;
                            }
                            if (int.Parse(char_database[2]) == 4)
                            {
                                gia_icon.GetComponent<Image>().sprite = attribute_image4;
                                gia_metar.GetComponent<Image>().sprite = skill_gagi_img_4;
                            }
                            if (int.Parse(char_database[2]) == 5)
                            {
                                gia_icon.GetComponent<Image>().sprite = attribute_image5;
                                gia_metar.GetComponent<Image>().sprite = skill_gagi_img_5;
                            }

                            var item_set_data = stage_select_menu.transform.Find("item_set").gameObject;
                            var item_setBox_data = stage_select_menu.transform.Find("item_box").gameObject;
                            var item_gageB = item_setBox_data.transform.Find("item_set6").gameObject;

                            // The first item slot always copies the sprite of item_box/item_set6.
                            // The second and third slots copy it only when the status value is at
                            // least 30 or at least 50. Otherwise they show item_slot_not and their
                            // item boxes are hidden.
                            var item_nums1 = item_set_data.transform.Find("items_1").gameObject;
                            item_nums1.GetComponent<Image>().sprite = item_gageB.GetComponent<Image>().sprite;

                            var item_nums2 = item_set_data.transform.Find("items_2").gameObject;

                            if (chara_wardNum >= 30)
                            {
                                item2_box.SetActive(true);
                                item_nums2.GetComponent<Image>().sprite = item_gageB.GetComponent<Image>().sprite;
                            }
                            else
                            {
                                item2_box.SetActive(false);
                                item_nums2.GetComponent<Image>().sprite = item_slot_not;
                            }

                            var item_nums3 = item_set_data.transform.Find("items_3").gameObject;

                            if (chara_wardNum >= 50)
                            {
                                item3_box.SetActive(true);
                                item_nums3.GetComponent<Image>().sprite = item_gageB.GetComponent<Image>().sprite;
                            }
                            else
                            {
                                item3_box.SetActive(false);
                                item_nums3.GetComponent<Image>().sprite = item_slot_not;
                            }

                            // This counts the targets present in fields 4, 6 and 8. A type of 1
                            // counts as "normal", and any other positive type counts as "round".
                            // normal_num records, for each counted slot, the running normal count,
                            // and it stays 0 for round targets.
                            var normal_ima = 0;
                            var normal_num = new int[3];

                            var round_ima = 0;
                            var round_num = new int[3];

                            int set_round_roopcount = 0;

                            if (int.Parse(database_data[4]) > 0)
                            {
                                if (int.Parse(database_data[4]) == 1)
                                {
                                    normal_ima = normal_ima + 1;
                                    normal_num[set_round_roopcount] = normal_ima;

                                }
                                else
                                {
                                    round_ima = round_ima + 1;
                                    round_num[set_round_roopcount] = round_ima;
                                }
                                set_round_roopcount++;
                            }

                            if (int.Parse(database_data[6]) > 0)
                            {
                                if (int.Parse(database_data[6]) == 1)
                                {
                                    normal_ima = normal_ima + 1;
                                    normal_num[set_round_roopcount] = normal_ima;

                                }
                                else
                                {
                                    round_ima = round_ima + 1;
                                    round_num[set_round_roopcount] = round_ima;
                                }
                                set_round_roopcount++;
                            }

                            if (int.Parse(database_data[8]) > 0)
                            {
                                if (int.Parse(database_data[8]) == 1)
                                {
                                    normal_ima = normal_ima + 1;
                                    normal_num[set_round_roopcount] = normal_ima;

                                }
                                else
                                {
                                    round_ima = round_ima + 1;
                                    round_num[set_round_roopcount] = round_ima;
                                }
                                set_round_roopcount++;
                            }

                            // Target layout uses screen width w and height h. A normal target is w
                            // * 0.25 wide with height in the ratio 554 / 871, and set_g is 8% of w
                            // * 0.8.
                            var nomalSX = w * 0.8f;
                            var nomalSY = h * 0.4f;
                            var set_w = w * 0.25f;
                            var set_h = set_w / 871f * 554f;
                            var set_g = (int)(nomalSX * 0.08f);
                            var set_SX = -(nomalSX / 2) + set_w / 2;
                            var set_SXY = 0f;

                            // The starting x centres the row: 0 for one target, -0.75 × set_w for
                            // two, and -1.125 × set_w for three. With w = 1000 and two targets,
                            // the first target sits at x = -187.5.
                            if (set_round_roopcount == 1)
                            {
                                set_SX = 0;
                            }
                            if (set_round_roopcount == 2)
                            {
                                set_SX = -(set_w * 0.75f);
                            }
                            if (set_round_roopcount == 3)
                            {
                                set_SX = -(set_w * 0.75f * 1.5f);
                            }

                            if (round_ima == 1)
                            {
                                set_SXY = 0;
                            }
                            if (round_ima == 2)
                            {
                                set_SXY = -(set_w * 0.75f);
                            }
                            if (round_ima == 3)
                            {
                                set_SXY = -(set_w * 0.75f * 1.5f);
                            }

                            // Every target shares the same height, half of h * 0.4.
                            var set_startSY = nomalSY * 0.5f;

                            // Slot i reads its type from field 4 + 2i and its record from the
                            // field after that, so slots follow field order. The counting above
                            // only decides how many slots are drawn.
                            for (int i = 0; i < set_round_roopcount; i++)
                            {
                                var ima_nums = i + 1;

                                // Round targets are drawn larger, w * 0.3 wide with height in the
                                // ratio 593 / 1151. Later branches may reset the size to the
                                // normal one.
                                if (normal_num[i] > 0)
                                {
                                    set_w = w * 0.25f;
                                    set_h = set_w / 871f * 554f;
                                }
                                else
                                {
                                    set_w = w * 0.3f;
                                    set_h = set_w / 1151f * 593f;
                                }

                                var nums_数1 = 4 + (i * 2);

                                var target_data = stage_clear.transform.Find("target_" + ima_nums).gameObject;
                                target_data.SetActive(true);
                                target_data.GetComponent<RectTransform>().sizeDelta = new Vector2(set_w, set_h);

                                // Type "1" takes its sprite from tareget1_images, indexed by the
                                // first '@' segment of the record.
                                if (database_data[nums_数1] == "1")
                                {
                                    var record_seg = database_data[nums_数1 + 1].Split('@');

                                    var record_num = int.Parse(record_seg[0]);

                                    target_data.GetComponent<Image>().sprite = tareget1_images[record_num];
                                }

                                // For type "4", the if/else chain below always ends by setting a
                                // tareget4_images sprite. The first record segment only decides
                                // whether the target is resized to normal size first, which
                                // happens when that segment is above 1.
                                if (database_data[nums_数1] == "4")
                                {
                                    var record_seg1 = database_data[nums_数1 + 1].Split('@');
                                    var record_num1 = int.Parse(record_seg1[0]);

                                    if (record_num1 > 1)
                                    {
                                        set_w = w * 0.25f;
                                        set_h = set_w / 871f * 554f;
                                        target_data.GetComponent<RectTransform>().sizeDelta = new Vector2(set_w, set_h);
                                        target_data.GetComponent<Image>().sprite = tareget3_images[record_num1];
                                    }

                                    if(record_num1 == 20)
                                    {
                                        target_data.GetComponent<Image>().sprite = tareget4_images[3];
                                    }
                                    else if (record_num1 == 21)
                                    {
                                        target_data.GetComponent<Image>().sprite = tareget4_images[4];
                                    }
                                    else if (record_num1 == 22)
                                    {
                                        target_data.GetComponent<Image>().sprite = tareget4_images[6];
                                    }
                                    else if (record_num1 == 23)
                                    {
                                        target_data.GetComponent<Image>().sprite = tareget4_images[7];
                                    }
                                    else if (record_num1 == 31)
                                    {
                                        target_data.GetComponent<Image>().sprite = tareget4_images[5];
                                    }
                                    else if (record_num1 == 30)
                                    {
                                        target_data.GetComponent<Image>().sprite = tareget4_images[2];
                                    }
                                    else if (record_num1 == 32)
                                    {
                                        target_data.GetComponent<Image>().sprite = tareget4_images[8];
                                    }
                                    else if (record_num1 == 33)
                                    {
                                        target_data.GetComponent<Image>().sprite = tareget4_images[10];
                                    }
                                    else if (record_num1 == 24)
                                    {
                                        target_data.GetComponent<Image>().sprite = tareget4_images[9];
                                    }
                                    else
                                    {
                                        target_data.GetComponent<Image>().sprite = tareget4_images[1];
                                    }

                                }

                                // Type "3" always uses normal size and takes its sprite from
                                // tareget3_images at the record's first segment.
                                if (database_data[nums_数1] == "3")
                                {
                                    var record_seg = database_data[nums_数1 + 1].Split('@');

                                    var record_num = int.Parse(record_seg[0]);

                                    set_w = w * 0.25f;
                                    set_h = set_w / 871f * 554f;

                                    target_data.GetComponent<RectTransform>().sizeDelta = new Vector2(set_w, set_h);
                                    target_data.GetComponent<Image>().sprite = tareget3_images[record_num];
                                }

                                if (database_data[nums_数1] == "2")
                                {
                                    target_data.GetComponent<Image>().sprite = tareget2_images[0];
                                }

                                // The target is placed at the current set_SX. set_SX is advanced
                                // only after normal targets, so a round target does not move the
                                // next one along.
                                target_data.transform.localPosition = new Vector3(set_SX, set_startSY, 0);

                                // The label is sized from set_g and the current set_w. It is
                                // placed to the right of its target and lower for round targets
                                // (0.2 of the height) than for normal ones (0.1).
                                var targetData = stage_clear.transform.Find("taget_text" + ima_nums).gameObject;
                                targetData.SetActive(true);
                                targetData.GetComponent<RectTransform>().sizeDelta = new Vector2(set_g * 5, set_w);

                                // After a normal target, x moves on by 1.1 × width when three
                                // targets are shown and by 1.25 × width otherwise.
                                if (normal_num[i] > 0)
                                {
                                    if (set_round_roopcount >= 3)
                                    {
                                        set_SX = set_SX + set_w + (set_w * 0.1f);
                                    }
                                    else
                                    {
                                        set_SX = set_SX + set_w + (set_w * 0.25f);
                                    }
                                    targetData.transform.localPosition = new Vector3(target_data.transform.localPosition.x + set_w * 0.3f, target_data.transform.localPosition.y - set_h * 0.1f, 0);
                                }
                                else
                                {
                                    targetData.transform.localPosition = new Vector3(target_data.transform.localPosition.x + set_w * 0.3f, target_data.transform.localPosition.y - set_h * 0.2f, 0);
                                }

                                // The second '@' segment of the record is the number drawn in the
                                // label. int.Parse throws if the record has no second segment.
                                var record_seg11 = database_data[nums_数1 + 1].Split('@');

                                var record_num11 = int.Parse(record_seg11[1]);

                                setStageNum_check(targetData, record_num11);
                            }

                            // Slots after the last used one are hidden, up to slot 3. With three
                            // targets, nothing is hidden.
                            for (int i = set_round_roopcount + 1; i < 4; i++)
                            {
                                var ima_nums = i;

                                var target_data = stage_clear.transform.Find("target_" + ima_nums).gameObject;
                                target_data.SetActive(false);

                                var targetData = stage_clear.transform.Find("taget_text" + ima_nums).gameObject;
                                targetData.SetActive(false);
                            }

                            GameObject round_gegi = stage_select_menu.transform.Find("round").gameObject;
                            var roundimg = round_gegi.transform.Find("round_img").gameObject;

                            roundimg.GetComponent<Image>().sprite = round_image[int.Parse(database_data[10])];

                            // getItem1 is the item block on the panel. t_comp is its completion
                            // mark, target_item is its icon, and setnum holds its count digits.
                            var disableT = getItem1.transform.Find("t_comp").gameObject;
                            var getItem_gaige = getItem1.transform.Find("target_item").gameObject;
                            var getItems_num = getItem1.transform.Find("setnum").gameObject;
                            var getItem = false;
                            var getdisable = false;

                            // Each stage_item_box row holds, in comma field 4, a ';'-list of '&'
                            // entries. stage_player_box at the same index holds a ';'-list of the
                            // same length, and entries are paired by position. Empty rows are
                            // skipped.
                            for (int ij = 0; ij < stage_item_box_count; ij++)
                            {
                                if (stage_item_box[ij].Equals(string.Empty)) continue;

                                var stageTargetDatas = stage_item_box[ij].Split(',');

                                var stageTargetDatasgetItem = stageTargetDatas[4].Split(';');

                                var playerBoxTagets = stage_player_box[ij].Split(';');

                                for (int array_count = 0; array_count < stageTargetDatasgetItem.Length; array_count++)
                                {
                                    var stageTargets = stageTargetDatasgetItem[array_count].Split('&');

                                    var playerBoxTaget = playerBoxTagets[array_count].Split('&');

                                    // Entries are matched against the global stage number taginum.
                                    // When several entries match, the last one sets the icon and
                                    // count, while the completion mark shows if any of them is
                                    // complete.
                                    if (int.Parse(stageTargets[0]) == taginum)
                                    {
                                        getItem = true;

                                        set_stageitemcheck(getItems_num, int.Parse(stageTargets[3]));

                                        // Entry field 1 is the kind and field 2 the sub-kind. Kind
                                        // 1 with sub-kinds 1 to 5 maps to stage_item_img 0 to 4,
                                        // and kinds 2, 3 and 4 map to images 5, 6 and 7.
                                        if (int.Parse(stageTargets[1]) == 1)
                                        {
                                            if (int.Parse(stageTargets[2]) == 1)
                                            {
                                                getItem_gaige.GetComponent<Image>().sprite = stage_item_img[0];
                                            }
                                            if (int.Parse(stageTargets[2]) == 2)
                                            {
                                                getItem_gaige.GetComponent<Image>().sprite = stage_item_img[1];
                                            }
                                            if (int.Parse(stageTargets[2]) == 3)
                                            {
                                                getItem_gaige.GetComponent<Image>().sprite = stage_item_img[2];
                                            }
                                            if (int.Parse(stageTargets[2]) == 4)
                                            {
                                                getItem_gaige.GetComponent<Image>().sprite = stage_item_img[3];
                                            }
                                            if (int.Parse(stageTargets[2]) == 5)
                                            {
                                                getItem_gaige.GetComponent<Image>().sprite = stage_item_img[4];
                                            }
                                        }
                                        if (int.Parse(stageTargets[1]) == 2)
                                        {
                                            getItem_gaige.GetComponent<Image>().sprite = stage_item_img[5];
                                        }
                                        if (int.Parse(stageTargets[1]) == 3)
                                        {
                                            getItem_gaige.GetComponent<Image>().sprite = stage_item_img[6];
                                        }
                                        if (int.Parse(stageTargets[1]) == 4)
                                        {
                                            getItem_gaige.GetComponent<Image>().sprite = stage_item_img[7];
                                        }

                                        // A player entry whose field 1 is 1 turns on the
                                        // completion mark.
                                        if (int.Parse(playerBoxTaget[1]) == 1)
                                        {
                                            getdisable = true;
                                        }
                                    }
                                }
                            }

                            if (getItem)
                            {
                                getItem1.SetActive(true);
                            }
                            else
                            {
                                getItem1.SetActive(false);
                            }

                            if (getdisable)
                            {
                                disableT.SetActive(true);
                            }
                            else
                            {
                                disableT.SetActive(false);
                            }

                            // stage_select_num now holds the opened stage's global number. The
                            // back-button branch below requires it to be 0.
                            stage_selet_aPalne.SetActive(true);
                            stage_select_num = taginum;
                        }
                    }
                }
            }
            else if (tap_stage_num == -1)
            {
                // The back button acts only on a tap, not a swipe, and only when no stage panel is
                // recorded as open. It moves the menu to state 9 with moveTime -1.
                if (!swipe_move && stage_select_num == 0)
                {
                    menu_switchcount = 9;
                    moveTime = -1f;
                }
            }

            // Per-press state is cleared on every release, so the next press starts with tap_time
            // 0 and runs the raycast again.
            tap_stage_num = 0;
            swipe_move = false;            

            tap_time = 0;
        }
    }

    /// <summary>
    /// Toggles a sound setting and its button sprite. 1 toggles background music and 2 toggles
    /// sound effects; any other value does nothing. Turning music on also sets the AudioSource
    /// volume to 1, and both music branches set volume_mute to 30.
    /// </summary>
    public void environmental_change(int select_num)
    {
        if (select_num == 1)
        {
            var button_on_sprite = setting_setup.transform.Find("setting_bgm").gameObject;

            if (player_bgm)
            {
                player_bgm = false;
                volume_mute = 30;
                button_on_sprite.GetComponent<Image>().sprite = menu_off;
            }
            else
            {
                volume_mute = 30;
                AudioSource.volume = 1f;

                player_bgm = true;
                button_on_sprite.GetComponent<Image>().sprite = menu_on;
            }
        }

        if (select_num == 2)
        {
            var button_on_sprite = setting_setup.transform.Find("setting_se").gameObject;

            if (player_se)
            {
                player_se = false;
                button_on_sprite.GetComponent<Image>().sprite = menu_off;
            }
            else
            {
                player_se = true;
                button_on_sprite.GetComponent<Image>().sprite = menu_on;
            }
        }
    }

    /// <summary>
    /// Fills an item display from one '&amp;' entry. Field 1 is the kind, field 2 the sub-kind and
    /// field 3 the count, using the same sprite mapping as the stage item block above.
    /// </summary>
    private void items_setup(GameObject itemSet, string item_data)
    {
        var datasplit = item_data.Split('&');

        var targetData = itemSet.transform.Find("target_item").gameObject;
        var targetNum = itemSet.transform.Find("setnum").gameObject;
        // The count sits right of centre and slightly below. With w = 1000 that is x = 87.5 and y
        // ≈ -(350 / 431 * 254 / 2) * 0.25 ≈ -25.8.
        targetNum.transform.localPosition = new Vector3(w * 0.35f / 2 / 2, -(w * 0.35f / 431f * 254f / 2f) * 0.25f, 0);

        set_stageitemcheck(targetNum, int.Parse(datasplit[3]));

        if (int.Parse(datasplit[1]) == 1)
        {
            if (int.Parse(datasplit[2]) == 1)
            {
                targetData.GetComponent<Image>().sprite = stage_item_img[0];
            }
            if (int.Parse(datasplit[2]) == 2)
            {
                targetData.GetComponent<Image>().sprite = stage_item_img[1];
            }
            if (int.Parse(datasplit[2]) == 3)
            {
                targetData.GetComponent<Image>().sprite = stage_item_img[2];
            }
            if (int.Parse(datasplit[2]) == 4)
            {
                targetData.GetComponent<Image>().sprite = stage_item_img[3];
            }
            if (int.Parse(datasplit[2]) == 5)
            {
                targetData.GetComponent<Image>().sprite = stage_item_img[4];
            }
        }
        if (int.Parse(datasplit[1]) == 2)
        {
            targetData.GetComponent<Image>().sprite = stage_item_img[5];
        }
        if (int.Parse(datasplit[1]) == 3)
        {
            targetData.GetComponent<Image>().sprite = stage_item_img[6];
        }
        if (int.Parse(datasplit[1]) == 4)
        {
            targetData.GetComponent<Image>().sprite = stage_item_img[7];
        }
    }

    /// <summary>
    /// Draws a number with up to five digit sprites, centred on the parent, in slots num_1 to num_5
    /// of setnumI. Slot 1 holds the least significant digit and later slots move left.
    /// </summary>
    private void set_stageitemcheck(GameObject setnumI, int nums)
    {
        var curNums = start.Digit(nums);
        var num_data = nums;
        var digits1 = new int[12];

        for (var i = 0; i < curNums; i++)
        {
            digits1[i] = num_data % 10;
            num_data /= 10;
        }

        // Digits are spaced by their own width: w * 0.35 * 0.2 below 100, and a narrower w * 0.35
        // * 0.09 from 100 upward.
        var setWnums = w * 0.35f * 0.2f;

        if(nums >= 100)
        {
            setWnums = w * 0.35f * 0.09f;
        }

        var numsWint = 0f;

        // The first slot starts at (digit count - 1) / 2 widths to the right, so the group is
        // centred. With w = 1000, 42 has width 70, so num_1 shows "2" at 35 and num_2 shows "4" at
        // -35.
        if (curNums == 1)
        {
            numsWint = 0;
        }
        if (curNums == 2)
        {
            numsWint = setWnums / 2;
        }
        if (curNums == 3)
        {
            numsWint = setWnums;
        }
        if (curNums == 4)
        {
            numsWint = setWnums + (setWnums / 2);
        }
        if (curNums == 5)
        {
            numsWint = setWnums + setWnums;
        }

        // All five slots are resized and repositioned even when hidden, and each one steps one
        // width to the left.
        for (int st = 0; st < 5; st ++)
        {
            var numsWint_setup = setnumI.transform.Find("num_" + (st + 1)).gameObject;

            if (nums < 100)
            {
                numsWint_setup.GetComponent<RectTransform>().sizeDelta = new Vector2(w * 0.35f * 0.2f, (w * 0.35f * 0.2f) / 227f * 312f);
            }
            else
            {
                numsWint_setup.GetComponent<RectTransform>().sizeDelta = new Vector2(w * 0.35f * 0.09f, (w * 0.35f * 0.09f) / 227f * 312f);
            }
            numsWint_setup.transform.localPosition = new Vector3(numsWint, 0, 0);

            if (st < curNums)
            {
                numsWint_setup.SetActive(true);
                numsWint_setup.GetComponent<Image>().sprite = num_images[digits1[st]];
            }
            else
            {
                numsWint_setup.SetActive(false);
            }

            numsWint = numsWint - setWnums;
        }
    }

    /// <summary>
    /// Shows a number with two digit sprites, num_1 for the ones and num_2 for the tens, each w *
    /// 0.065 wide. Only the lowest two digits are extracted into the slots.
    /// </summary>
    private void setStageNum_check(GameObject set_Nums, int nums)
    {
        var curNums = start.Digit(nums);
        var num_data = nums;
        var digits1 = new int[12];

        for (var i = 0; i < curNums; i++)
        {
            digits1[i] = num_data % 10;
            num_data /= 10;
        }

        var set_width_size = w * 0.065f;
        var set_hidth_size = set_width_size / 227f * 312f;

        for (int st = 0; st < 2; st++)
        {
            var numsWint_setup = set_Nums.transform.Find("num_" + (st + 1)).gameObject;
            numsWint_setup.GetComponent<RectTransform>().sizeDelta = new Vector2(set_width_size, set_hidth_size);

            // With two digits, the ones sit half a width to the right and the tens half a width to
            // the left. Otherwise both slots are centred at 0. For example, 7 shows only num_1, at
            // 0.
            if(curNums == 2)
            {
                if (st % 2 == 0)
                {
                    numsWint_setup.transform.localPosition = new Vector3(set_width_size *0.5f, 0, 0);
                }
                else
                {
                    numsWint_setup.transform.localPosition = new Vector3(-(set_width_size * 0.5f), 0, 0);

                }
            }
            else
            {
                numsWint_setup.transform.localPosition = new Vector3(0, 0, 0);
            }

            if (st < curNums)
            {
                numsWint_setup.SetActive(true);
                numsWint_setup.GetComponent<Image>().sprite = num_images[digits1[st]];
            }
            else
            {
                // A hidden slot is also reset to the zero sprite.
                numsWint_setup.SetActive(false);
                numsWint_setup.GetComponent<Image>().sprite = num_images[0];
            }
        }
    }

    /// <summary>
    /// Turns the swipe into movement of swipe_difference, clamped to 0..303. While swipe_on is set,
    /// the drag feeds it directly. After that, it coasts with decaying speed for up to 20 calls,
    /// counted down by moderation.
    /// </summary>
    private void mag_setup()
    {
        if (swipe_on)
        {
            // mag follows now_mag only after the vertical offset has changed by at least 2 pixels,
            // so small jitter does not change the speed.
            var space = now_mag - mag;

            if (space.y >= 2)
            {
                mag = now_mag;
            }

            if (space.y <= -2)
            {
                mag = now_mag;
            }

            // The sign of the vertical gap between the current point and tapPoint picks the
            // direction. A gap within ±1 pixel ends the swipe.
            var space1 = currentTapPoint - tapPoint;

            if (space1.y > 1)
            {
                if (swipe_difference < 303)
                {
                    // Each call moves tapPoint a tenth of mag.y toward the finger, which shrinks
                    // the gap until the swipe ends by itself.
                    tapPoint = tapPoint + new Vector3(0, (mag.y) / 10, 0);

                    rotation_speed = mag.y / 10 * 0.1f;

                    if (rotation_speed > 2f)
                    {
                        rotation_set = 0.75f;
                    }
                    else
                    {
                        rotation_set = 0.25f;
                    }

                    // tap_time is 0 after release, so later calls no longer set swipe_move once
                    // the button is up.
                    if (tap_time > 0f) swipe_move = true;

                    moderation = 20f;

                    // The step is mag.y / 100. For example, mag.y = 50 moves tapPoint by 5 and
                    // adds 0.5 to swipe_difference.
                    swipe_difference = swipe_difference + (mag.y / 10 * 0.1f);
                }

                // Reaching 303 pins the value at 303 and ends the swipe.
                if (swipe_difference >= 303 || swipe_difference <= 0)
                {
                    swipe_difference = 303;

                    swipe_on = false;
                }
            }
            else if (space1.y < -1)
            {
                // Downward drags have a negative mag.y and so reduce swipe_difference. They are
                // applied only while it is above 0.
                if (swipe_difference > 0)
                {
                    tapPoint = tapPoint + new Vector3(0, (mag.y) / 10, 0);

                    rotation_speed = mag.y / 10 * 0.1f;

                    if (rotation_speed > -2f)
                    {
                        rotation_set = 0.75f;
                    }
                    else
                    {
                        rotation_set = 0.25f;
                    }

                    if (tap_time > 0f) swipe_move = true;

                    moderation = 20f;

                    swipe_difference = swipe_difference + (mag.y / 10 * 0.1f);
                }

                // Reaching 0 pins the value at 0 and ends the swipe.
                if (swipe_difference <= 0 || swipe_difference >= 303)
                {
                    swipe_difference = 0;

                    swipe_on = false;
                }
            }
            else
            {
                swipe_on = false;
            }
        }
        else if (moderation > 0)
        {
            // Each coasting call multiplies the speed by rotation_set (0.75 or 0.25), so the added
            // amounts form a shrinking series. For example, 0.5 with a factor of 0.25 adds 0.125,
            // then about 0.031, and so on. The speed is applied only strictly inside (0, 303), and
            // the result is clamped to that range.
            rotation_speed = rotation_speed * rotation_set;

            if (swipe_difference > 0 && swipe_difference < 303)
            {
                swipe_difference = swipe_difference + rotation_speed;
            }

            if (swipe_difference <= 0) swipe_difference = 0;

            if (swipe_difference >= 303) swipe_difference = 303;

            moderation--;
        }
    }

    /// <summary>
    /// Runs only when menu_switch_num is 4. It moves the menu to state 10 with moveTime 0, and
    /// setting menu_switch_num to 20 keeps it from running again until something sets 4 again.
    /// </summary>
    public void event_check()
    {
        if (menu_switch_num == 4)
        {
            menu_switchcount = 10;
            moveTime = 0;
            menu_switch_num = 20;
        }
    }
}
