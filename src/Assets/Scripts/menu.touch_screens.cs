/*
 * Part of the menu class that turns mouse or touch drags into vertical scrolling for several
 * panels (scout list, degree list, news text, news list, shop, mail, event ranking), plus the
 * item-set picker and a gear that turns as the player swipes. Each touch_* method reads the button
 * state once per call and shares tapPoint, currentTapPoint, tap_time, now_mag, in_now_move and
 * end_now_move with the others. On press, the first frame anchors tapPoint. Each later frame moves
 * the content by the vertical change since the previous frame, clamps it, and re-anchors. On
 * release, several methods copy the last movement into end_now_move and let it decay over about 15
 * calls as an inertia glide. itemsetBox draws the owned item counts, and itemsetCheckBox then
 * toggles slot selections in item_setcheck.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public partial class menu : MonoBehaviour
{
    /// <summary>
    /// Refreshes the stage-select item box; only selectNum 1 draws anything. It first finds the
    /// player's status row in chara_database_status, where each non-empty row is comma-separated
    /// and starts with a numeric id.
    /// </summary>
    public void itemsetBox(int selectNum)
    {
        GameObject item_box_obj = stage_select_menu.transform.Find("item_box").gameObject;
        GameObject item_num = item_box_obj.transform.Find("botom").gameObject;
        // Cleared first so a stale row is never reused. If no row matches player_chara_id, this
        // stays empty, Split returns one element, and reading field 3 throws
        // IndexOutOfRangeException.
        setup_data = string.Empty;
        for(int i = 0; i < chara_data_count; i++)
        {
            // Empty rows are skipped. The loop never breaks, so if several rows carry the player's
            // id, the last one is kept. A non-numeric first field makes int.Parse throw
            // FormatException.
            if(chara_database_status[i] != string.Empty)
            {
                string[] status_set = chara_database_status[i].Split(',');
                int id = int.Parse(status_set[0]);
                if (id == player_chara_id)
                {
                    setup_data = chara_database_status[i];
                }
            }
        }
        string[] chara_status = setup_data.Split(',');
        // Takes the fourth comma field of the matched row, parsed as an integer.
        int max_item = int.Parse(chara_status[3]);


        bool open = false;

        // Only slot set 1 opens the box; any other selectNum returns after the status lookup.
        if(selectNum == 1)
        {
            open = true;
        }

        if (open)
        {
            if(selectNum == 1)
            {
                GameObject item_set_name = stage_select_menu.transform.Find("item_set").gameObject;
                item_box_obj.GetComponent<Image>().sprite = itemsets1;

                float allocated = w / h;

                GameObject itemsets = item_set_name.transform.Find("items_1").gameObject;
                // Marks that the box has been opened with set 1; itemsetCheckBox ignores taps
                // until this is above zero and uses it as the index that slot 6 clears.
                item_select_check = 1;
                GameObject width_bg = item_box_obj.transform.Find("select_c").gameObject;
                float[] width_p = new float[] { -0.377f, -0.227f, -0.076f, 0.077f, 0.227f, 0.377f, 0.477f };


                // i runs 0..5, giving slot numbers 1..6, but slot 6 is skipped, so only children
                // item_set1 to item_set5 are updated.
                for (int i = 0; i < 6; i++)
                {
                    int itemset_count = i + 1;

                    if (itemset_count == 6)
                    {
                        continue;
                    }
                    GameObject oneset = item_box_obj.transform.Find("item_set" + itemset_count).gameObject;
                    // A slot whose owned count in player_itemList is zero is made fully
                    // transparent; its digit children are left as they were.
                    if (player_itemList[itemset_count] == 0)
                    {
                        oneset.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                    }
                    else
                    {
                        // A slot listed in item_setcheck[1..5] and one that is not both get opaque
                        // white here; the selection itself is shown by the select_c cursor that
                        // itemsetCheckBox toggles.
                        if (item_setcheck[1] == itemset_count || item_setcheck[2] == itemset_count || item_setcheck[3] == itemset_count || item_setcheck[4] == itemset_count || item_setcheck[5] == itemset_count)
                        {
                            oneset.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                        }
                        else
                        {
                            oneset.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                        }
                            
                        // Draws the owned count as digit sprites inside the slot.
                        itemlist_count(oneset, player_itemList[itemset_count]);
                    }
             
                }
            }
        }
    }

    /// <summary>
    /// Shows a count of up to three digits using the children num_1 to num_3 of itemList, with the
    /// ones digit in num_1. Counts above 999 are shown as 999.
    /// </summary>
    void itemlist_count(GameObject itemList, int nums)
    {
        if(nums > 999)
        {
            nums = 999;
        }
        // The result of start.Digit is used as the number of digits to fill and to show; values
        // has room for 12, but only three slots are drawn.
        int value = start.Digit(nums);
        int num = nums;
        int[] values = new int[12];
        // Peels digits from the lowest up; for nums 305 with value 3 this gives values {5, 0, 3}.
        for (int i = 0; i < value; i++)
        {
            values[i] = num % 10;
            num = num / 10;
        }
        float set_posX = 0;
        // Each digit is 0.04 * wpos wide and slots step leftwards by that width. With wpos 1000
        // (width 40), two digits sit at X 20 and -20, centred on 0. One digit sits at 0, and three
        // sit at 0, -40 and -80.
        if (value == 2)
        {
            set_posX += ((wpos * 0.04f) / 2);
        }
        for (int i = 0; i < 3; i++)
        {
            GameObject save_data = itemList.transform.Find("num_" + (i + 1)).gameObject;
            // Slots past the digit count are hidden. The step on the next line still runs for
            // them, though it no longer matters.
            if (i < value)
            {
                save_data.SetActive(true);
                save_data.GetComponent<Image>().sprite = num_images[values[i]];
                save_data.transform.localPosition = new Vector3(set_posX, save_data.transform.localPosition.y, 0);
            }
            else
            {
                save_data.SetActive(false);
            }
            set_posX -= (wpos * 0.04f);
        }
    }

    /// <summary>
    /// Handles a tap on item slot selectNum (1 to 5) or on slot 6. A slot already marked is
    /// unmarked, an owned unmarked slot is marked, and an unowned slot is rejected. Slot 6 clears
    /// the mark at index item_select_check. Nothing happens until itemsetBox has set
    /// item_select_check.
    /// </summary>
    public void itemsetCheckBox(int selectNum)
    {
        if(item_select_check > 0)
        {
            bool error = false;
            if (selectNum != 6)
            {
                // The slot is already marked: this plays the set sound, clears the mark and hides
                // its cursor. It also sets error, so the check at the end plays item_select_err
                // after the set sound.
                if (item_setcheck[selectNum] > 0)
                {
                    error = true;

                    if (player_se == true)
                    {
                        //se
                        item_setSE.PlayOneShot(item_setSE.clip);
                    }
                    item_setcheck[selectNum] = 0;
                    GameObject item_box_obj = stage_select_menu.transform.Find("item_box").gameObject;
                    GameObject item_set_num = item_box_obj.transform.Find("item_set" + selectNum).gameObject;
                    GameObject select_cursor = item_set_num.transform.Find("select_c").gameObject;
                    select_cursor.SetActive(false);
                    
                }
                else if (player_itemList[selectNum] > 0)
                {
                    // The slot is owned but not marked: this plays the set sound, shows the cursor
                    // and stores the slot's own number as its mark in item_setcheck.
                    if (player_se == true)
                    {
                        //se
                        item_setSE.PlayOneShot(item_setSE.clip);
                    }
                    GameObject item_box_obj = stage_select_menu.transform.Find("item_box").gameObject;
                    GameObject item_set_num = item_box_obj.transform.Find("item_set" + selectNum).gameObject;
                    GameObject select_cursor = item_set_num.transform.Find("select_c").gameObject;
                    select_cursor.SetActive(true);
                    item_setcheck[selectNum] = selectNum;
                }
                else
                {
                    // Nothing owned in this slot: item_select_err plays here, and error makes the
                    // final check play it once more.
                    if (player_se == true)
                    {
                        //se
                        item_select_err.PlayOneShot(item_select_err.clip);
                    }
                    error = true;
                }
                
            }
            else
            {
                // Slot 6 plays trigger_04 and zeroes item_setcheck at index item_select_check,
                // which itemsetBox sets to 1. No cursor is hidden on this path.
                if (player_se == true)
                {
                    //se
                    trigger_04.PlayOneShot(trigger_04.clip);
                }
                item_setcheck[item_select_check] = 0;
            }
            if (error)
            {
                // Only slots 1 to 5 ever set error, and the sound depends on player_se as the
                // other effects do.
                if (selectNum != 6 && player_se == true)
                {
                    item_select_err.PlayOneShot(item_select_err.clip);
                }
            }
        }
    }

    /// <summary>
    /// While swipe_on is set, this turns scout_gear clockwise in proportion to the drag until 180
    /// degrees in total have been reached. It then shows scout_oll_chara and turns itself off. It
    /// relies on a touch handler to keep currentTapPoint and now_mag current.
    /// </summary>
    private void scout_setup()
    {
        if (swipe_on == true)
        {
            // scout_pos follows now_mag each call, so swip_m is the change in drag offset since
            // the last call.
            Vector3 swip_m = now_mag - scout_pos;
            scout_pos = now_mag;

            Vector3 pos = currentTapPoint - tapPoint;
            // degree is the straight-line drag length in screen pixels from tapPoint, the same
            // value as pos.magnitude.
            float degree = Mathf.Sqrt((currentTapPoint.x - tapPoint.x) * (currentTapPoint.x - tapPoint.x) + (currentTapPoint.y - tapPoint.y) * (currentTapPoint.y - tapPoint.y));

            if (swipe_scoutD < 180)
            {
                // Re-anchoring makes each call measure only the new movement since the previous
                // call.
                tapPoint = currentTapPoint;

                // Each dragged pixel turns the gear 0.4 degrees; a 50-pixel drag turns it 20
                // degrees, so nine such steps add up to 180.
                rotation_speed = degree * 0.4f;

                // swipe_move is raised only once the press has lasted past its first frame.
                if (tap_time > 0)
                {
                    swipe_move = true;
                }
                swipe_scoutD += degree * 0.4f;

                scout_gear.transform.Rotate(new Vector3(0, 0, 1), -degree * 0.4f);


            }

            // One step can overshoot, for example 170 + 20 = 190. The total is therefore clamped
            // to 180, and the gear is snapped to exactly 180 degrees about z. swipe_on is then
            // cleared so later calls do nothing. moveTime is set to 3.
            if (swipe_scoutD >= 180)
            {
                scout_oll_chara.SetActive(true);
                moveTime = 3;
                swipe_scoutD = 180;
                scout_gear.transform.rotation = Quaternion.Euler(0, 0, 180);
                swipe_on = false;

            }

        }
    }

    /// <summary>
    /// Drag-scrolls scout_anauns_Olist vertically between 0 and scout_scroll_max, with no glide
    /// after release. Unity reports the first touch as mouse button 0 by default, so one code path
    /// serves mouse and touch.
    /// </summary>
    private void touch_scout_scroll()
    { 
        int TouchCount =Input.touches.Count(t => t.phase!=TouchPhase.Canceled && t.phase!=TouchPhase.Ended);
        if (Input.GetMouseButton(0))
        {
            currentTapPoint = Input.mousePosition;

            // tap_time is 0 only on the first frame of a press, so the anchor is taken there and
            // the first delta is zero.
            if (tap_time == 0)
            {
                tapPoint = Input.mousePosition;
            }

            tap_time += Time.deltaTime;

            // Because tapPoint is re-anchored every moving frame, now_mag is the movement since
            // the previous frame, not since the press began.
            now_mag = currentTapPoint - tapPoint;


            // Only frames with vertical movement act; horizontal movement is ignored.
            if(now_mag.y > 0 || now_mag.y < 0)
            {
                float move_y = now_mag.y;

                if (move_y > 0)
                {
                    // The bound is checked before moving, so one frame can pass it. For example, y
                    // 95, max 100 and a move of 20 gives 115. The next upward frame then snaps
                    // back to the max.
                    if (scout_anauns_Olist.transform.localPosition.y < scout_scroll_max)
                    {
                        scout_anauns_Olist.transform.localPosition += new Vector3(0, move_y, 0);
                    }
                    else
                    {
                        scout_anauns_Olist.transform.localPosition = new Vector3(0, scout_scroll_max, 0);
                    }
                }
                else if (move_y < 0)
                {
                    // The lower bound is 0, checked before moving in the same way as the upper
                    // bound, so one frame can end below 0 until the next downward frame snaps to
                    // 0.
                    if (scout_anauns_Olist.transform.localPosition.y > 0)
                    {
                        scout_anauns_Olist.transform.localPosition += new Vector3(0, move_y, 0);
                    }
                    else
                    {
                        scout_anauns_Olist.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }

                tapPoint = currentTapPoint;

                
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            

            // Resetting tap_time makes the next press take a fresh anchor.
            tap_time = 0;
            
        }
    }

    /// <summary>
    /// Drag-scrolls degree_backimg between a lower bound L = ((wpos / 1080) * 965 * 0.95 / 1080) *
    /// 195.8 and degree_scroll_max, with a glide after release. At wpos 1080, L is about 166.2. It
    /// hides degree_setbutton entries once the drag is long enough, so a scroll does not press
    /// them.
    /// </summary>
    private void touch_degree_Event()
    {
        int TouchCount = Input.touches.Count(t => t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended);
        if (Input.GetMouseButton(0))
        {
            currentTapPoint = Input.mousePosition;

            if (tap_time == 0)
            {
                tapPoint = Input.mousePosition;
            }

            tap_time += Time.deltaTime;

            now_mag = currentTapPoint - tapPoint;


            if (now_mag.y > 0 || now_mag.y < 0)
            {
                float move_y = now_mag.y;

                // in_now_move is only written on frames that move, so it keeps the last non-zero
                // delta, and that value seeds the glide on release.
                in_now_move = move_y;

                if (move_y > 0)
                {
                    if (degree_backimg.transform.localPosition.y < degree_scroll_max)
                    {
                        // degree_move adds positive moves and subtracts negative ones, so it sums
                        // the absolute distance dragged in this press.
                        degree_move += move_y;

                        degree_backimg.transform.localPosition += new Vector3(0, move_y, 0);





                        // The upward path clamps after moving, so it never rests above
                        // degree_scroll_max.
                        if (degree_backimg.transform.localPosition.y >= degree_scroll_max)
                        {
                            degree_backimg.transform.localPosition = new Vector3(0, degree_scroll_max, 0);
                        }
                    }
                    else
                    {
                        degree_backimg.transform.localPosition = new Vector3(0, degree_scroll_max, 0);
                    }
                }
                else if (move_y < 0)
                {
                    
                    if (degree_backimg.transform.localPosition.y > (((wpos / 1080f) * 965f * 0.95f) / 1080) * 195.8f)
                    {
                        degree_move -= move_y;

                        degree_backimg.transform.localPosition += new Vector3(0, move_y, 0);




                        // The clamp compares against 3 * L (about 498.6 at wpos 1080) rather than
                        // L. Any downward move that ends at or below 3 * L snaps to L; for
                        // example, 400 moved by -10 gives 390 and snaps to 166.2.
                        if (degree_backimg.transform.localPosition.y <= (((wpos / 1080f) * 965f * 0.95f) / 1080) * 195.8f * 3)
                        {
                            degree_backimg.transform.localPosition = new Vector3(0, (((wpos / 1080f) * 965f * 0.95f) / 1080) * 195.8f, 0);
                        }
                    }
                    else
                    {
                        degree_backimg.transform.localPosition = new Vector3(0, (((wpos / 1080f) * 965f * 0.95f) / 1080) * 195.8f, 0);
                    }
                }

                if(degree_scroll_check == false)
                {
                    // The threshold is (wpos / 1080) * 371 * 0.05, which is 18.55 pixels at wpos
                    // 1080. The check runs once per press until passed. degreeS_count is parsed on
                    // every iteration and must be a numeric string, or int.Parse throws.
                    if (degree_move > (wpos / 1080f) * 371 * 0.05f)
                    {
                        degree_scroll_check = true;
                        for(int i = 0;  i < int.Parse(degreeS_count);  i++)
                        {
                            degree_setbutton[i].SetActive(false);
                        }
                        
                    }

                }
                tapPoint = currentTapPoint;

                

            }
        }

        if (Input.GetMouseButtonUp(0))
        {

            // Release resets the press accumulators, restores the buttons if they were hidden, and
            // starts the glide with the last non-zero delta.
            tap_time = 0;
            shop_scroll_move = 0;
            degree_move = 0;

            if (degree_scroll_check == true)
            {
                for (int i = 0; i < int.Parse(degreeS_count); i++)
                {
                    degree_setbutton[i].SetActive(true);
                }
            }

            end_now_move = in_now_move;
            degree_scroll_check = false;



        }

        // Glide: each call moves by end_now_move, then reduces it by in_now_move / 15. With
        // in_now_move 30, steps of 30, 28, ... 2 are taken over 15 calls, for 240 in total. It
        // then stops at zero.
        if (end_now_move > 0)
        {
           

            // The upward glide checks the bound before moving and does not clamp after. The last
            // step can end past the max unless a further call reaches the snap below.
            if (degree_backimg.transform.localPosition.y < degree_scroll_max)
            {
                degree_backimg.transform.localPosition += new Vector3(0, end_now_move, 0);

                end_now_move -= in_now_move / 15;

                if (end_now_move <= 0)
                {
                    end_now_move = 0;
                    in_now_move = 0;


                }
            }
            else
            {
                degree_backimg.transform.localPosition = new Vector3(0, degree_scroll_max, 0);
                end_now_move = 0;
                in_now_move = 0;
            }


        }
        if (end_now_move < 0)
        {
            // The downward glide uses L itself as its bound and clamps to L after every step.
            if (degree_backimg.transform.localPosition.y > (((wpos / 1080f) * 965f * 0.95f) / 1080) * 195.8f *1)
            {
                degree_backimg.transform.localPosition += new Vector3(0, end_now_move, 0);

                end_now_move -= in_now_move / 15;

                

                if (degree_backimg.transform.localPosition.y <= (((wpos / 1080f) * 965f * 0.95f) / 1080) * 195.8f *1)
               {
                    degree_backimg.transform.localPosition = new Vector3(0, (((wpos / 1080f) * 965f * 0.95f) / 1080) * 195.8f * 1, 0);
                }

                if (end_now_move >= 0)
                {
                    end_now_move = 0;
                    in_now_move = 0;
                }
            }
            else
            {
                degree_backimg.transform.localPosition = new Vector3(0, (((wpos / 1080f) * 965f * 0.95f) / 1080) * 195.8f * 1, 0);
                end_now_move = 0;
                in_now_move = 0;
            }


        }
    }

    /// <summary>
    /// Drag-scrolls new_texts between new_text_sc_mins and new_text_sc_mins + news_max_sc, clamping
    /// after each drag step, with the same 15-step glide after release. news_scroll_move
    /// accumulates the absolute distance but is neither reset nor read here.
    /// </summary>
    private void touch_newstext_Event()
    {
        int TouchCount = Input.touches.Count(t => t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended);
        if (Input.GetMouseButton(0))
        {
            currentTapPoint = Input.mousePosition;

            if (tap_time == 0)
            {
                tapPoint = Input.mousePosition;
            }

            tap_time += Time.deltaTime;

            now_mag = currentTapPoint - tapPoint;


            if (now_mag.y > 0 || now_mag.y < 0)
            {
                float move_y = now_mag.y;
                in_now_move = move_y;

               

                if (move_y > 0)
                {
                    // The upper bound is offset by new_text_sc_mins, so news_max_sc is the scroll
                    // length and not an absolute position.
                    if (new_texts.transform.localPosition.y < new_text_sc_mins + news_max_sc)
                    {
                        news_scroll_move += move_y;

                        new_texts.transform.localPosition += new Vector3(0, move_y, 0);


                        if (new_texts.transform.localPosition.y >= new_text_sc_mins + news_max_sc)
                        {
                            new_texts.transform.localPosition = new Vector3(0, new_text_sc_mins + news_max_sc, 0);
                        }
                    }
                    else
                    {
                        new_texts.transform.localPosition = new Vector3(0, new_text_sc_mins + news_max_sc, 0);
                    }


                }
                else if (move_y < 0)
                {


                    if (new_texts.transform.localPosition.y > new_text_sc_mins)
                    {
                        news_scroll_move -= move_y;

                        new_texts.transform.localPosition += new Vector3(0, move_y, 0);


                        if (new_texts.transform.localPosition.y <= new_text_sc_mins)
                        {
                            new_texts.transform.localPosition = new Vector3(0, new_text_sc_mins, 0);
                        }
                    }
                    else
                    {
                        new_texts.transform.localPosition = new Vector3(0, new_text_sc_mins, 0);
                    }
                }

                tapPoint = currentTapPoint;

                
            }
        }

        if (Input.GetMouseButtonUp(0))
        {

            tap_time = 0;

            // The glide starts from the last non-zero frame delta kept in in_now_move.
            end_now_move = in_now_move;
        }

        if (end_now_move > 0)
        {
            if (new_texts.transform.localPosition.y < new_text_sc_mins + news_max_sc)
            {
                

                new_texts.transform.localPosition += new Vector3(0, end_now_move, 0);

                // Each glide call removes one fifteenth of the starting speed, so a flick stops
                // after about 15 calls.
                end_now_move -= in_now_move / 15;

                if (end_now_move <= 0)
                {
                    end_now_move = 0;
                    in_now_move = 0;

                    // During the upward glide the clamp is only applied on the call where the
                    // speed runs out; earlier steps that cross the top are caught by the else
                    // branch next call.
                    if (new_texts.transform.localPosition.y >= new_text_sc_mins + news_max_sc)
                    {
                        
                        new_texts.transform.localPosition = new Vector3(0, new_text_sc_mins + news_max_sc, 0);
                    }

                }
            }
            else
            {
                
                new_texts.transform.localPosition = new Vector3(0, new_text_sc_mins + news_max_sc, 0);
                end_now_move = 0;
                in_now_move = 0;
            }


        }
        if (end_now_move < 0)
        {
            if (new_texts.transform.localPosition.y > new_text_sc_mins)
            {
               
                new_texts.transform.localPosition += new Vector3(0, end_now_move, 0);

                end_now_move -= in_now_move / 15;

                if (end_now_move >= 0)
                {
                    end_now_move = 0;
                    in_now_move = 0;

                    // As on the way up, the floor clamp is applied when the speed reaches zero; a
                    // crossing before then is snapped by the else branch.
                    if (new_texts.transform.localPosition.y <= new_text_sc_mins)
                    {
                        
                        new_texts.transform.localPosition = new Vector3(0, new_text_sc_mins, 0);
                    }
                }
            }
            else
            {
                new_texts.transform.localPosition = new Vector3(0, new_text_sc_mins, 0);
               
                end_now_move = 0;
                in_now_move = 0;
            }


        }


    }

    /// <summary>
    /// Drag-scrolls new_scroll between 0 and scroll_y with no glide. It raises news_move once the
    /// net signed drag passes 5% of (wpos / 1080) * 1722, which is 86.1 pixels at wpos 1080.
    /// </summary>
    private void touch_news_Event()
    {
        int TouchCount = Input.touches.Count(t => t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended);
        if (Input.GetMouseButton(0))
        {
            currentTapPoint = Input.mousePosition;

            if (tap_time == 0)
            {
                tapPoint = Input.mousePosition;
            }

            tap_time += Time.deltaTime;

            now_mag = currentTapPoint - tapPoint;


            if (now_mag.y > 0 || now_mag.y < 0)
            {
                float move_y = now_mag.y;

                if (move_y > 0)
                {
                    if (new_scroll.transform.localPosition.y < scroll_y)
                    {
                        // base_scroll_move is signed, so dragging up and back down cancels out and
                        // may never reach the threshold.
                        base_scroll_move += move_y;

                        new_scroll.transform.localPosition += new Vector3(0, move_y, 0);


                    }
                    else
                    {
                        new_scroll.transform.localPosition = new Vector3(0, scroll_y, 0);
                    }


                }
                else if (move_y < 0)
                {


                    if (new_scroll.transform.localPosition.y > 0)
                    {
                        base_scroll_move += move_y;

                        new_scroll.transform.localPosition += new Vector3(0, move_y, 0);

                    }
                    else
                    {
                        new_scroll.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }

                tapPoint = currentTapPoint;

                // Both signs are tested so a long drag in either direction counts; news_move stays
                // raised until release.
                if (base_scroll_move != 0)
                {
                   float sc =  ((wpos / 1080f) * 1722);
                    if(base_scroll_move > sc*0.05f)
                    {
                        news_move = true;
                    }
                    if(base_scroll_move < -(sc * 0.05f))
                    {
                        news_move = true;
                    }
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Release clears news_move and the signed total, so each press is judged on its own.
            news_move = false;
            tap_time = 0;
            base_scroll_move = 0;
        }
    }


    /// <summary>
    /// Drag-scrolls shop_scroll between 0 and shop_scroll_max with a glide. Once the absolute drag
    /// passes (wpos / 1080) * 343 * 0.01, or 3.43 pixels at wpos 1080, it hides the 5 shop_itemBar2
    /// and 6 shop_itemBar entries. They come back only when the glide ends or hits a bound.
    /// </summary>
    private void touch_shop_Event()
    {
        int TouchCount = Input.touches.Count(t => t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended);
        if (Input.GetMouseButton(0))
        {
            currentTapPoint = Input.mousePosition;

            if (tap_time == 0)
            {
                tapPoint = Input.mousePosition;
            }

            tap_time += Time.deltaTime;

            now_mag = currentTapPoint - tapPoint;


            if (now_mag.y > 0 || now_mag.y < 0)
            {
                float move_y = now_mag.y;

                in_now_move = move_y;

                if (move_y > 0)
                {
                    if(shop_scroll.transform.localPosition.y < shop_scroll_max)
                    {
                        // shop_scroll_move adds positive moves and subtracts negative ones, giving
                        // the absolute distance dragged.
                        shop_scroll_move += move_y;

                        shop_scroll.transform.localPosition += new Vector3(0, move_y, 0);




                    }
                    else
                    {
                        shop_scroll.transform.localPosition = new Vector3(0, shop_scroll_max, 0);
                    }
                }
                else if (move_y < 0)
                {
                    
                    if (shop_scroll.transform.localPosition.y > 0)
                    {
                        shop_scroll_move -= move_y;

                        shop_scroll.transform.localPosition += new Vector3(0, move_y, 0);




                    }
                    else
                    {
                        shop_scroll.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }


                // Hiding happens at most once per press because shop_scroll_check is then true; it
                // is cleared only where the bars are shown again.
                if(shop_scroll_check == false)
                {
                    if (shop_scroll_move > ((wpos / 1080f) * 343 * 0.01f))
                    {
                        shop_scroll_check = true;
                        for (int i = 0; i < 5; i++)
                        {
                            shop_itemBar2[i].SetActive(false);
                        }
                        for (int i = 0; i < 6; i++)
                        {
                            shop_itemBar[i].SetActive(false);
                        }
                    }


                }

                tapPoint = currentTapPoint;

            }
        }

        if (Input.GetMouseButtonUp(0))
        {

            tap_time = 0;
            // Release resets the distance but leaves the bars hidden; the glide code below
            // restores them when it stops.
            shop_scroll_move = 0;
            end_now_move = in_now_move;



        }


        if (end_now_move > 0)
        {
            if (shop_scroll.transform.localPosition.y < shop_scroll_max)
            {
                shop_scroll.transform.localPosition += new Vector3(0, end_now_move, 0);

                // Same decay as the other panels: one fifteenth of the starting speed per call.
                end_now_move -= in_now_move / 15;

                if (end_now_move <= 0)
                {
                    end_now_move = 0;
                    in_now_move = 0;
                    // Bars are restored when the upward glide runs out of speed.
                    if (shop_scroll_check == true)
                    {
                        shop_scroll_check = false;
                        for (int i = 0; i < 5; i++)
                        {
                            shop_itemBar2[i].SetActive(true);
                        }
                        for (int i = 0; i < 6; i++)
                        {
                            shop_itemBar[i].SetActive(true);
                        }
                    }

                }
            }
            else
            {
                // Reaching the top bound ends the glide at once and restores the bars.
                shop_scroll.transform.localPosition = new Vector3(0, shop_scroll_max, 0);
                end_now_move = 0;
                in_now_move = 0;
                if (shop_scroll_check == true)
                {
                    shop_scroll_check = false;
                    for (int i = 0; i < 5; i++)
                    {
                        shop_itemBar2[i].SetActive(true);
                    }
                    for (int i = 0; i < 6; i++)
                    {
                        shop_itemBar[i].SetActive(true);
                    }
                }
            }


        }
        if (end_now_move < 0)
        {
            if (shop_scroll.transform.localPosition.y > 0)
            {
                shop_scroll.transform.localPosition += new Vector3(0, end_now_move, 0);

                end_now_move -= in_now_move / 15;

                if (end_now_move >= 0)
                {
                    // The same restore runs when the downward glide runs out of speed.
                    end_now_move = 0;
                    in_now_move = 0;
                    if (shop_scroll_check == true)
                    {
                        shop_scroll_check = false;
                        for (int i = 0; i < 5; i++)
                        {
                            shop_itemBar2[i].SetActive(true);
                        }
                        for (int i = 0; i < 6; i++)
                        {
                            shop_itemBar[i].SetActive(true);
                        }
                    }
                }
            }
            else
            {
                // Reaching 0 ends the glide and restores the bars.
                shop_scroll.transform.localPosition = new Vector3(0, 0, 0);
                end_now_move = 0;
                in_now_move = 0;
                if (shop_scroll_check == true)
                {
                    shop_scroll_check = false;
                    for (int i = 0; i < 5; i++)
                    {
                        shop_itemBar2[i].SetActive(true);
                    }
                    for (int i = 0; i < 6; i++)
                    {
                        shop_itemBar[i].SetActive(true);
                    }
                }
            }


        }
    }

    /// <summary>
    /// Drag-scrolls mail_setscroll between 0 and mail_scroll_max, clamping after every drag step,
    /// with a glide. Once the net signed drag passes 1% of (wpos / 1080) * 1722, or 17.22 pixels at
    /// wpos 1080, it raises swipe_move and hides the mail buttons.
    /// </summary>
    private void touch_mail_Event()
    {
        int TouchCount = Input.touches.Count(t => t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended);
        if (Input.GetMouseButton(0))
        {
            currentTapPoint = Input.mousePosition;

            if (tap_time == 0)
            {
                tapPoint = Input.mousePosition;
            }

            tap_time += Time.deltaTime;

            now_mag = currentTapPoint - tapPoint;


            if (now_mag.y > 0 || now_mag.y < 0)
            {
                // Here the frame delta is kept directly in in_now_move, which seeds the glide on
                // release.
                in_now_move = now_mag.y;

                if (in_now_move > 0)
                {
                    if (mail_setscroll.transform.localPosition.y < mail_scroll_max)
                    {
                        base_scroll_move += in_now_move;

                        mail_setscroll.transform.localPosition += new Vector3(0, in_now_move, 0);



                        if (mail_setscroll.transform.localPosition.y >= mail_scroll_max)
                        {
                            mail_setscroll.transform.localPosition = new Vector3(0, mail_scroll_max, 0);
                        }
                    }
                    else
                    {
                        mail_setscroll.transform.localPosition = new Vector3(0, mail_scroll_max, 0);
                    }


                }
                else if (in_now_move < 0)
                {

                    if (mail_setscroll.transform.localPosition.y > 0)
                    {
                        base_scroll_move += in_now_move;

                        mail_setscroll.transform.localPosition += new Vector3(0, in_now_move, 0);



                        if (mail_setscroll.transform.localPosition.y <= 0)
                        {
                            mail_setscroll.transform.localPosition = new Vector3(0, 0, 0);
                        }
                    }
                    else
                    {
                        mail_setscroll.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }



                tapPoint = currentTapPoint;

                if (base_scroll_move != 0)
                {
                    float sc = ((wpos / 1080f) * 1722);
                    if (base_scroll_move > sc * 0.01f)
                    {
                        swipe_move = true;
                    }
                    if (base_scroll_move < -(sc * 0.01f))
                    {
                        swipe_move = true;
                    }

                    // While swipe_move is true this runs every moving frame. It hides the first
                    // mail_max buttons, capped at 50, so the index never passes 49.
                    if(swipe_move == true)
                    {
                        int cou = mail_max;
                        if (cou > 50) cou = 50;
                        for (int i = 0; i < cou; i++)
                        {
                            
                            mail_button[i].SetActive(false);

                        }
                    }
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Release clears the swipe and re-enables the same capped range of buttons, whether or
            // not they were hidden.
            swipe_move = false;
            tap_time = 0;
            base_scroll_move = 0;
            end_now_move = in_now_move;

            int cou = mail_max;
            if (cou > 50) cou = 50;
            for (int i = 0; i < cou; i++)
            {
               
                mail_button[i].SetActive(true);

            }
        }


        if (end_now_move > 0)
        {
            if (mail_setscroll.transform.localPosition.y < mail_scroll_max)
            {
               

                mail_setscroll.transform.localPosition += new Vector3(0, end_now_move, 0);

                // The glide decays by one fifteenth of the starting speed per call, as in the
                // other panels.
                end_now_move -= in_now_move / 15;

                if (end_now_move <= 0)
                {
                    end_now_move = 0;
                    in_now_move = 0;

                  
                }
            }
            else
            {
                // Reaching the top stops the glide immediately.
                mail_setscroll.transform.localPosition = new Vector3(0, mail_scroll_max, 0);
                end_now_move = 0;
                in_now_move = 0;
                   
                
            }


        }
        if (end_now_move < 0)
        {
            if (mail_setscroll.transform.localPosition.y > 0)
            {
                mail_setscroll.transform.localPosition += new Vector3(0, end_now_move, 0);

                end_now_move -= in_now_move / 15;

                if (end_now_move >= 0)
                {
                    end_now_move = 0;
                    in_now_move = 0;

                    
                }
            }
            else
            {
                // Reaching 0 stops the glide immediately.
                mail_setscroll.transform.localPosition = new Vector3(0, 0, 0);
                end_now_move = 0;
                in_now_move = 0;
                   
            }


        }
    }

    /// <summary>
    /// Drag-scrolls event_end_scroll between 0 and event_scroll_max with a glide. It raises
    /// swipe_move once the net signed drag passes 5% of (wpos / 1080) * 1722, or 86.1 pixels at
    /// wpos 1080. Bounds are checked before each drag step, so a frame can pass them until the next
    /// frame snaps back.
    /// </summary>
    private void touch_evrank_Event()
    {
        int TouchCount = Input.touches.Count(t => t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended);
        if (Input.GetMouseButton(0))
        {
            currentTapPoint = Input.mousePosition;

            if (tap_time == 0)
            {
                tapPoint = Input.mousePosition;
            }

            tap_time += Time.deltaTime;

            now_mag = currentTapPoint - tapPoint;


            if (now_mag.y > 0 || now_mag.y < 0)
            {
                in_now_move = now_mag.y;

                if (in_now_move > 0)
                {
                    if (event_end_scroll.transform.localPosition.y < event_scroll_max)
                    {
                        // Signed total: opposite moves cancel, unlike the absolute totals in the
                        // degree and shop panels.
                        base_scroll_move += in_now_move;

                        event_end_scroll.transform.localPosition += new Vector3(0, in_now_move, 0);


                    }
                    else
                    {
                        event_end_scroll.transform.localPosition = new Vector3(0, event_scroll_max, 0);
                    }


                }
                else if (in_now_move < 0)
                {

                    if (event_end_scroll.transform.localPosition.y > 0)
                    {
                        base_scroll_move += in_now_move;

                        event_end_scroll.transform.localPosition += new Vector3(0, in_now_move, 0);


                    }
                    else
                    {
                        event_end_scroll.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }



                tapPoint = currentTapPoint;

                if (base_scroll_move != 0)
                {
                    float sc = ((wpos / 1080f) * 1722);
                    if (base_scroll_move > sc * 0.05f)
                    {
                        swipe_move = true;
                    }
                    if (base_scroll_move < -(sc * 0.05f))
                    {
                        swipe_move = true;
                    }
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Release clears swipe_move and the total, and starts the glide from the last non-zero
            // delta.
            swipe_move = false;
            tap_time = 0;
            base_scroll_move = 0;
            end_now_move = in_now_move;
        }


        if (end_now_move > 0)
        {
            if (event_end_scroll.transform.localPosition.y < event_scroll_max)
            {
                event_end_scroll.transform.localPosition += new Vector3(0, end_now_move, 0);

                // Speed falls by one fifteenth of the starting value per call until it crosses
                // zero.
                end_now_move -= in_now_move / 15;

                if (end_now_move <= 0)
                {
                    end_now_move = 0;
                    in_now_move = 0;
                }
            }
            else
            {
                // The top bound ends the glide and snaps to event_scroll_max.
                event_end_scroll.transform.localPosition = new Vector3(0, event_scroll_max, 0);
                end_now_move = 0;
                in_now_move = 0;
            }


        }
        if (end_now_move < 0)
        {
            if (event_end_scroll.transform.localPosition.y > 0)
            {
                event_end_scroll.transform.localPosition += new Vector3(0, end_now_move, 0);

                end_now_move -= in_now_move / 15;

                if (end_now_move >= 0)
                {
                    end_now_move = 0;
                    in_now_move = 0;
                }
            }
            else
            {
                // The bottom bound ends the glide and snaps to 0.
                event_end_scroll.transform.localPosition = new Vector3(0, 0, 0);
                end_now_move = 0;
                in_now_move = 0;
            }


        }
    }
}
