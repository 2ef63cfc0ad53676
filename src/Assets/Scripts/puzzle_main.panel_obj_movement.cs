/*
 * Moves panels one step along the level's movement paths and refills empty spawn cells, keeping a
 * per-panel move log in the movese_section, movese_amount and movese_moveline strings. Each path
 * is an '@'-separated list of "x,y" cells in movepos_root, used from index 1. panelToDrawable
 * gives the panel number in a cell (0 when empty), and cells with obstacle_block 1 are skipped.
 * panel_obj_movement first rescans the paths when obj_select is 0, then walks every path, calling
 * panelobj_move_check to decide each move, and fills spawn cells from the delball and
 * back_delpanel stacks. panel_search drains outpanel_box into back_delpanel and counts free cells
 * per path.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;


public partial class puzzle_main : MonoBehaviour
{
    /// <summary>
    /// Direction codes stored per cell in move_panel. The number is also the second digit of spawn
    /// log entries, so a downward spawn is logged as "44" and "54".
    /// </summary>
    private enum panel_move_dir
    {
        left = 1,
        right = 2,
        up = 3,
        down = 4
    }

    //panelobj
    void panel_obj_movement()
    {
        //値の仕込み初期化
        int[] MAIN_MOVE_NUMS = new int[MAIN_PANEL];
        // MAIN_MOVE_NUMS is a per-panel state for this call, where 2 means cleared to move and 1
        // means the move was committed. this_panelBox_num marks panels already moved or placed, so
        // later passes of the while loop below skip them.
        int[] this_panelBox_num = new int[MAIN_PANEL];
        for (int p = 0; p < MAIN_PANEL; p++)
        {
            MAIN_MOVE_NUMS[p] = 0;
            this_panelBox_num[p] = 0;
        }

        // Clears combocheck_data from MAIN_MOVE_MIN_X/MAIN_MOVE_MIN_Y up to, but not including,
        // MAX_X/MAX_Y.
        for (int c = MAIN_MOVE_MIN_X; c < MAX_X; c++)
        {
            for (int c2 = MAIN_MOVE_MIN_Y; c2 < MAX_Y; c2++)
            {
                combocheck_data[c, c2] = 0;
            }
        }

        //Get the information of the movpos_root
        int dell_count = 0;
        // obj_select 0 is the setup pass: it rescans the paths, resets the per-panel counters and
        // then sets obj_select to 2, so the movement block below also runs in this same call.
        if (obj_select == 0)
        {
            bool search_out = false;
            paneltST_flag = true;
            if (search_out == false)
            {
                //move_paneltowr Data_reset
                panelobj_search();
                // panelobj_search has just refilled paneltowrD, the free-cell count per path,
                // which later seeds panelmove_second for spawned panels. The loops here zero each
                // panel's start, second and stop counters and each path's resume index.
                for (int i = 0; i < MAIN_PANEL; i++)
                {
                    panelmove_start[i] = 0;
                    panelmove_second[i] = 0;
                    move_stop_count[i] = 0;
                }
                for (int j = 0; j < max_movepostion; j++)
                {
                    back_outp_nums[j] = 0;
                }

                // For each path, panelmove_start of each panel becomes the number of empty
                // non-obstacle cells before it on the path. For example, cells empty, panel 7,
                // empty, panel 9 record 1 for panel 7 and 2 for panel 9, while obstacle cells are
                // neither counted nor recorded.
                for (int l = 1; l < max_movepostion; l++)
                {
                    int acountmove = 0;
                    for (int k = 0; k < mpb_max; k++)
                    {
                        // Only the first mpb_max entries are examined, and indexes past the split
                        // length or empty entries, such as the one after a trailing '@', are
                        // skipped.
                        string[] move_check = movepos_root[l].Split('@');
                        if (move_check.Length > k && move_check[k] != string.Empty)
                        {
                            string[] xy_number = move_check[k].Split(',');
                            int box_x = int.Parse(xy_number[0]);
                            int box_y = int.Parse(xy_number[1]);
                            int step_num = panelToDrawable[box_x, box_y];
                            // The cell is copied into the box_xNum/box_yNum fields, which the
                            // direction checks of the movement pass read, so they keep the last
                            // scanned cell after the method returns.
                            box_xNum = box_x;
                            box_yNum = box_y;

                            if (obstacle_block[box_x, box_y] != 1)
                            {
                                if (step_num > 0)
                                {
                                    panelmove_start[step_num] = acountmove;
                                }
                                else
                                {
                                    acountmove++;
                                }
                            }
                        }
                    }
                }
                obj_select = 2;
            }
        }

        // move_end starts true and is cleared whenever a panel is moved or placed, so it stays
        // true only if nothing changed in this call.
        move_end = true;
        // movepos_Bm marks, by path number, the paths whose scan has reached their last entry.
        int[] movepos_Bm = new int[max_movepostion];

        if (obj_select == 2)
        {
            for (int j = 0; j < max_movepostion; j++)
            {
                back_outp_nums[j] = 0;
            }

            // Each pass of the while loop lets each path move at most one panel through the move
            // branch: after a move the index is stored in back_outp_nums and the scan jumps to the
            // end, and the next pass resumes there. The loop repeats until every path from 1
            // upward is marked in movepos_Bm, which happens only when a scan reaches a path's last
            // entry and that entry is non-empty.
            bool corapusumove = true;
            while (corapusumove)
            {
                corapusumove = false;
                for (int l = 1; l < max_movepostion; l++)
                {
                    string[] move_check = movepos_root[l].Split('@');

                    // The flag is set before this path is scanned, so after the last open path is
                    // marked during a pass, one further full pass still runs before the loop ends.
                    if (movepos_Bm[l] != 1)
                    {
                        corapusumove = true;
                    }

                    // The scan resumes at the index where this path last moved a panel. The index
                    // is 0 on the first pass because back_outp_nums was just cleared.
                    for (int m = back_outp_nums[l]; m < move_check.Length; m++)
                    {
                        if (move_check[m] != string.Empty)
                        {
                            string[] xy_number = move_check[m].Split(',');
                            int box_x = int.Parse(xy_number[0]);
                            int box_y = int.Parse(xy_number[1]);
                            int step_num = panelToDrawable[box_x, box_y];
                            box_xNum = box_x;
                            box_yNum = box_y;
                            bool move_start = false;
                            // obstacle_setcheck is cleared here and read after
                            // panelobj_move_check, and a move goes ahead only when it is true
                            // after that call.
                            obstacle_setcheck = false;

                            // Move branch: the cell holds a panel, is not an obstacle, and that
                            // panel has not moved or been placed yet in this call.
                            if (step_num > 0 && obstacle_block[box_x, box_y] != 1 && this_panelBox_num[step_num] == 0)
                            {
                                bool move_over = true;

                                move_over = false;
                                // Down moves toward y - 1. The check runs when the next row is
                                // still at or above MAIN_MOVE_MIN_Y, or when the cell's
                                // move_panel_link string contains ',' (line_link_check), which
                                // allows it even at the lower edge.
                                if (move_panel[box_x, box_y] == (int)panel_move_dir.down)
                                {
                                    bool line_link_check = false;
                                    if (move_panel_link[box_x, box_y] != string.Empty && 0 <= move_panel_link[box_x, box_y].IndexOf(','))
                                    {
                                        line_link_check = true;
                                    }

                                    if (box_yNum - 1 >= MAIN_MOVE_MIN_Y || line_link_check)
                                    {
                                        move_start = true;
                                        move_over = true;

                                        // A panel already in motion (movementdata_f above 0) is
                                        // marked 2, cleared to continue, before the check.
                                        if (movementdata_f[step_num] > 0 && MAIN_MOVE_NUMS[step_num] == 0)
                                        {
                                            MAIN_MOVE_NUMS[step_num] = 2;
                                        }

                                        // When the neighbor is inside the grid, is an obstacle and
                                        // the cell has no link, the panel's panelmove_second is
                                        // reset to 0.
                                        if (box_yNum - 1 >= MAIN_MOVE_MIN_Y)
                                        {
                                            if (obstacle_block[box_x, box_y - 1] == 1 && !line_link_check)
                                            {
                                                panelmove_second[step_num] = 0;
                                            }
                                        }

                                        if (panelmove_second[step_num] > 0)
                                        {
                                            panelobj_move_check(box_xNum, box_yNum, 0, -1, 2);
                                        }
                                        else
                                        {
                                            panelobj_move_check(box_xNum, box_yNum, 0, -1, 2);
                                        }

                                        // If panelobj_move_check left obstacle_setcheck false, the
                                        // move is cancelled for this pass. Otherwise a panel not
                                        // yet marked is marked 2.
                                        if (!obstacle_setcheck)
                                        {
                                            move_over = false;
                                            move_start = false;
                                        }

                                        if (MAIN_MOVE_NUMS[step_num] == 0 && obstacle_setcheck)
                                        {
                                            MAIN_MOVE_NUMS[step_num] = 2;
                                        }
                                    }
                                    else
                                    {
                                        move_over = false;
                                    }
                                }
                                else if (move_panel[box_x, box_y] == (int)panel_move_dir.up)
                                {
                                    // Up mirrors down toward y + 1, where MAIN_MOVE_MAX_Y is an
                                    // inclusive limit: a panel on that row passes only through a
                                    // link.
                                    bool line_link_check = false;
                                    if (move_panel_link[box_x, box_y] != string.Empty && 0 <= move_panel_link[box_x, box_y].IndexOf(','))
                                    {
                                        line_link_check = true;
                                    }
                                    if (box_yNum >= 0)
                                    {
                                        if (box_yNum + 1 <= MAIN_MOVE_MAX_Y || line_link_check)
                                        {
                                            move_start = true;
                                            move_over = true;

                                            if (movementdata_f[step_num] > 0 && MAIN_MOVE_NUMS[step_num] == 0)
                                            {
                                                MAIN_MOVE_NUMS[step_num] = 2;
                                            }

                                            if (box_yNum + 1 <= MAIN_MOVE_MAX_Y)
                                            {
                                                if (obstacle_block[box_x, box_y + 1] == 1 && !line_link_check)
                                                {
                                                    panelmove_second[step_num] = 0;
                                                }
                                            }

                                            if (panelmove_second[step_num] > 0)
                                            {
                                                panelobj_move_check(box_xNum, box_yNum, 0, +1, 2);
                                            }
                                            else
                                            {
                                                panelobj_move_check(box_xNum, box_yNum, 0, +1, 2);
                                            }

                                            if (!obstacle_setcheck)
                                            {
                                                move_over = false;
                                                move_start = false;
                                            }

                                            if (MAIN_MOVE_NUMS[step_num] == 0 && obstacle_setcheck)
                                            {
                                                MAIN_MOVE_NUMS[step_num] = 2;
                                            }
                                        }
                                        else
                                        {
                                            move_over = false;
                                        }
                                    }
                                }
                                else if (move_panel[box_x, box_y] == (int)panel_move_dir.left)
                                {
                                    // Left mirrors down toward x - 1, bounded below by
                                    // MAIN_MOVE_MIN_X unless the cell is linked.
                                    bool line_link_check = false;
                                    if (move_panel_link[box_x, box_y] != string.Empty && 0 <= move_panel_link[box_x, box_y].IndexOf(','))
                                    {
                                        line_link_check = true;
                                    }

                                    if (box_xNum - 1 >= MAIN_MOVE_MIN_X || line_link_check)
                                    {
                                        move_start = true;
                                        move_over = true;

                                        if (movementdata_f[step_num] > 0 && MAIN_MOVE_NUMS[step_num] == 0)
                                        {
                                            MAIN_MOVE_NUMS[step_num] = 2;
                                        }

                                        if (box_xNum - 1 >= MAIN_MOVE_MIN_X)
                                        {
                                            if (obstacle_block[box_x - 1, box_y] == 1 && !line_link_check)
                                            {
                                                panelmove_second[step_num] = 0;
                                            }
                                        }

                                        if (panelmove_second[step_num] > 0)
                                        {
                                            panelobj_move_check(box_xNum, box_yNum, -1, 0, 2);
                                        }
                                        else
                                        {
                                            panelobj_move_check(box_xNum, box_yNum, -1, 0, 2);
                                        }

                                        if (!obstacle_setcheck)
                                        {
                                            move_over = false;
                                            move_start = false;
                                        }

                                        if (MAIN_MOVE_NUMS[step_num] == 0 && obstacle_setcheck)
                                        {
                                            MAIN_MOVE_NUMS[step_num] = 2;
                                        }
                                    }
                                    else
                                    {
                                        move_over = false;
                                    }
                                }
                                else if (move_panel[box_x, box_y] == (int)panel_move_dir.right)
                                {
                                    // Right mirrors down toward x + 1, where MAIN_MOVE_MAX_X is an
                                    // inclusive limit unless the cell is linked.
                                    bool line_link_check = false;
                                    if (move_panel_link[box_x, box_y] != string.Empty && 0 <= move_panel_link[box_x, box_y].IndexOf(','))
                                    {
                                        line_link_check = true;
                                    }

                                    if (box_xNum + 1 <= MAIN_MOVE_MAX_X || line_link_check)
                                    {
                                        move_start = true;
                                        move_over = true;

                                        if (movementdata_f[step_num] > 0 && MAIN_MOVE_NUMS[step_num] == 0)
                                        {
                                            MAIN_MOVE_NUMS[step_num] = 2;
                                        }

                                        if (box_xNum + 1 <= MAIN_MOVE_MAX_X)
                                        {
                                            if (obstacle_block[box_x + 1, box_y] == 1 && !line_link_check)
                                            {
                                                panelmove_second[step_num] = 0;
                                            }
                                        }

                                        if (panelmove_second[step_num] > 0)
                                        {
                                            panelobj_move_check(box_xNum, box_yNum, 1, 0, 2);
                                        }
                                        else
                                        {
                                            panelobj_move_check(box_xNum, box_yNum, 1, 0, 2);
                                        }

                                        if (!obstacle_setcheck)
                                        {
                                            move_over = false;
                                            move_start = false;
                                        }

                                        if (MAIN_MOVE_NUMS[step_num] == 0 && obstacle_setcheck)
                                        {
                                            MAIN_MOVE_NUMS[step_num] = 2;
                                        }
                                    }
                                    else
                                    {
                                        move_over = false;
                                    }
                                }

                                // A panel with color code 11 to 29, or 60 and above, is removed
                                // instead of moved when it sits on a cell flagged in
                                // stage_item_shoot. Its pending log entries are committed together
                                // with a terminator entry ("0", "0" and "100"), which are the
                                // markers move_return cuts at.
                                bool delitem_check = false;
                                if ((panelToColor[box_xNum, box_yNum] > 10 && panelToColor[box_xNum, box_yNum] < 30))
                                {
                                    delitem_check = true;
                                }
                                else if (panelToColor[box_xNum, box_yNum] >= 60)
                                {
                                    delitem_check = true;
                                }
                                if (delitem_check && stage_item_shoot[box_xNum, box_yNum] == 1)
                                {
                                    itemPanelDels = true;
                                    // For example, a section log "44," with pending "43," becomes
                                    // "44,43,0,", and the pending strings are cleared so the
                                    // end-of-call flush does not add them again.
                                    movese_section[step_num] += update_movese_section[step_num] + "0" + ",";
                                    movese_amount[step_num] += update_movese_amount[step_num] + "0" + ",";
                                    movese_moveline[step_num] += update_movese_moveline[step_num] + "100" + ",";
                                    update_movese_section[step_num] = string.Empty;
                                    update_movese_amount[step_num] = string.Empty;
                                    update_movese_moveline[step_num] = string.Empty;

                                    del_item_check[box_xNum, box_yNum] = 1;
                                    new_panel_del(box_xNum, box_yNum);
                                    dell_count = 1;
                                    move_start = false;
                                }

                                // Commit the move. The first time a panel moves,
                                // panel_post_checkbox stores test_count, which rises by one per
                                // call.
                                if (move_start && obstacle_setcheck)
                                {
                                    dell_count = 1;
                                    if (panel_post_checkbox[step_num] == 0)
                                    {
                                        panel_post_checkbox[step_num] = test_count;
                                    }
                                    // A panel marked 2 that was at rest starts moving:
                                    // movementdata_f becomes 1 and the movetime_tractus slot
                                    // chosen by movepos_box for this cell is incremented. A panel
                                    // already moving is only marked 1.
                                    if (MAIN_MOVE_NUMS[step_num] == 2 &&
                                            movementdata_f[step_num] == 0.0f)
                                    {
                                        MAIN_MOVE_NUMS[step_num] = 1;

                                        movementdata_f[step_num] = 1.0f;
                                        movetime_tractus[movepos_box[box_x, box_y]]++;
                                    }
                                    else if (MAIN_MOVE_NUMS[step_num] == 2)
                                    {
                                        MAIN_MOVE_NUMS[step_num] = 1;
                                    }
                                    move_end = false;
                                    // Store where this path stopped and end its scan for this
                                    // pass. Marking the panel in this_panelBox_num stops it from
                                    // being moved again when the next pass resumes at this same
                                    // index.
                                    back_outp_nums[l] = m;
                                    m = move_check.Length;
                                    this_panelBox_num[step_num] = 1;
                                }
                            }
                            else if (add_pset_box[box_x, box_y] == 1 && step_num == 0 && obstacle_block[box_x, box_y] != 1)
                            {
                                // Spawn branch, reached for an empty non-obstacle cell flagged in
                                // add_pset_box. When no panel waits in panel_add_box[1], one is
                                // popped from the top of the delball stack (setball entries), or
                                // else from the back_delpanel stack that panel_search fills; each
                                // pop zeroes the slot and lowers the count.
                                if (panel_add_box[1] == 0)
                                {
                                    if (setball > 0 && delball[setball - 1] > 0)
                                    {
                                        step_num = delball[setball - 1];
                                        delball[setball - 1] = 0;
                                        setball--;
                                    }
                                    if (back_delcount > 0 && step_num == 0 && back_delpanel[back_delcount - 1] > 0)
                                    {
                                        step_num = back_delpanel[back_delcount - 1];
                                        back_delpanel[back_delcount - 1] = 0;
                                        back_delcount--;
                                    }

                                    if (step_num > 0)
                                    {
                                        // The reused panel is parked in panel_add_box[1], hidden,
                                        // given zero rotation and uniform Scale, and its "block"
                                        // child is hidden.
                                        panel_add_box[1] = step_num;

                                        _instance[step_num].SetActive(false);
                                        _instance[step_num].transform.eulerAngles = new Vector3(0, 0, 0);
                                        _instance[step_num].transform.localScale = new Vector3(Scale, Scale, Scale);

                                        GameObject obj_line = _instance[step_num].transform.Find("block").gameObject;
                                        obj_line.SetActive(false);

                                        int newBrock_num = 0;
                                        int[] rn_color = new int[COLOR_SET];
                                        // Color choice: element 16 of the comma-separated
                                        // menu.stage_data is split on '@'. Each non-empty positive
                                        // entry fills the next rn_color slot from index 1 with the
                                        // matching panel_color_box slot, so "3@0@5" fills
                                        // rn_color[1] and [2] from panel_color_box[1] and [2].
                                        string[] stageKazu = menu.stage_data.Split(',');
                                        string[] stageKazu2 = stageKazu[16].Split('@');
                                        int color_move = 1;
                                        for (int sK = 0; sK < stageKazu2.Length; sK++)
                                        {
                                            if (stageKazu2[sK] != string.Empty && int.Parse(stageKazu2[sK]) > 0)
                                            {
                                                rn_color[color_move] = panel_color_box[color_move];
                                                color_move++;
                                            }
                                        }
                                        // With plus_color set and farst_plus_color clear, color 6
                                        // is added in the next free slot. After color_shuffle the
                                        // value at index 1 is taken, and 0 falls back to 1.
                                        if (plus_color && !farst_plus_color)
                                        {
                                            rn_color[color_move] = 6;
                                        }
                                        color_shuffle(rn_color, COLOR_SET);
                                        newBrock_num = rn_color[1];
                                        if (newBrock_num == 0)
                                        {
                                            newBrock_num = 1;
                                        }
                                        new_panelToColor[step_num] = newBrock_num;
                                        GameObject obj_line2 = _instance[step_num].transform.Find("Image").gameObject;
                                        // Only color codes 1 to 6 and 11 change the sprite; any
                                        // other code leaves the Image sprite it already had.
                                        if (new_panelToColor[step_num] == 1)
                                        {
                                            obj_line2 = _instance[step_num].transform.Find("Image").gameObject;
                                            obj_line2.GetComponent<SpriteRenderer>().sprite = sp_image1;
                                        }
                                        if (new_panelToColor[step_num] == 2)
                                        {
                                            obj_line2 = _instance[step_num].transform.Find("Image").gameObject;
                                            obj_line2.GetComponent<SpriteRenderer>().sprite = sp_image2;
                                        }
                                        if (new_panelToColor[step_num] == 3)
                                        {
                                            obj_line2 = _instance[step_num].transform.Find("Image").gameObject;
                                            obj_line2.GetComponent<SpriteRenderer>().sprite = sp_image3;
                                        }
                                        if (new_panelToColor[step_num] == 4)
                                        {
                                            obj_line2 = _instance[step_num].transform.Find("Image").gameObject;
                                            obj_line2.GetComponent<SpriteRenderer>().sprite = sp_image4;
                                        }
                                        if (new_panelToColor[step_num] == 5)
                                        {
                                            obj_line2 = _instance[step_num].transform.Find("Image").gameObject;
                                            obj_line2.GetComponent<SpriteRenderer>().sprite = sp_image5;
                                        }
                                        if (new_panelToColor[step_num] == 6)
                                        {
                                            obj_line2 = _instance[step_num].transform.Find("Image").gameObject;
                                            obj_line2.GetComponent<SpriteRenderer>().sprite = sp_image6;
                                        }
                                        if (new_panelToColor[step_num] == 11)
                                        {
                                            obj_line2 = _instance[step_num].transform.Find("Image").gameObject;
                                            obj_line2.GetComponent<SpriteRenderer>().sprite = sp_image11;
                                        }
                                        // The Image child is offset one unit inside the panel (a
                                        // down cell puts it at (0, +1)), and the panel is placed
                                        // on the spawn cell through setPanelPos for both axes.
                                        if (move_panel[box_x, box_y] == (int)panel_move_dir.down)
                                        {
                                            obj_line2.transform.localPosition = new Vector3(0, +1, 0);
                                        }
                                        if (move_panel[box_x, box_y] == (int)panel_move_dir.up)
                                        {
                                            obj_line2.transform.localPosition = new Vector3(0, -1, 0);
                                        }
                                        if (move_panel[box_x, box_y] == (int)panel_move_dir.right)
                                        {
                                            obj_line2.transform.localPosition = new Vector3(-1, 0, 0);
                                        }
                                        if (move_panel[box_x, box_y] == (int)panel_move_dir.left)
                                        {
                                            obj_line2.transform.localPosition = new Vector3(-1, 0, 0);
                                        }
                                        _instance[step_num].transform.localPosition = new Vector3(setPanelPos[box_x], setPanelPos[box_y], 0.0f);
                                    }
                                }

                                // Placement: the waiting panel becomes the cell's occupant with
                                // the color chosen for it, and panel_add_box[1] is freed.
                                if (panel_add_box[1] > 0)
                                {
                                    step_num = panel_add_box[1];
                                    if (step_num > 0)
                                    {
                                        panelToDrawable[box_x, box_y] = step_num;
                                        panelToColor[box_x, box_y] = new_panelToColor[step_num];
                                        panel_add_box[1] = 0;

                                        // The rest of the panel_add_box queue shifts down one slot
                                        // from index 2 until the first 0 or past index 82. For
                                        // example, [1]=0, [2]=7, [3]=9, [4]=0 becomes [1]=7,
                                        // [2]=9, [3]=0.
                                        bool panel_addmove = true;
                                        int panel_addkay = 2;
                                        while (panel_addmove)
                                        {
                                            if (panel_add_box[panel_addkay] > 0)
                                            {
                                                panel_add_box[panel_addkay - 1] = panel_add_box[panel_addkay];
                                                panel_add_box[panel_addkay] = 0;
                                                panel_addkay++;
                                                if (panel_addkay > 82)
                                                {
                                                    panel_addmove = false;
                                                }
                                            }
                                            else
                                            {
                                                panel_addmove = false;
                                            }
                                        }

                                        move_end = false;
                                        GameObject obj_line2;
                                        // The freshly placed panel gets the same kind of one-unit
                                        // Image offset for its cell's direction and is set on the
                                        // cell position again.
                                        obj_line2 = _instance[step_num].transform.Find("Image").gameObject;
                                        if (move_panel[box_x, box_y] == (int)panel_move_dir.up)
                                        {
                                            obj_line2.transform.localPosition = new Vector3(0, -1, 0);
                                            _instance[step_num].transform.localPosition = new Vector3(setPanelPos[box_x], setPanelPos[box_y], 0.0f);
                                        }
                                        if (move_panel[box_x, box_y] == (int)panel_move_dir.down)
                                        {
                                            obj_line2.transform.localPosition = new Vector3(0, +1, 0);
                                            _instance[step_num].transform.localPosition = new Vector3(setPanelPos[box_x], setPanelPos[box_y], 0.0f);
                                        }
                                        if (move_panel[box_x, box_y] == (int)panel_move_dir.right)
                                        {
                                            obj_line2.transform.localPosition = new Vector3(-1, 0, 0);
                                            _instance[step_num].transform.localPosition = new Vector3(setPanelPos[box_x], setPanelPos[box_y], 0.0f);
                                        }
                                        if (move_panel[box_x, box_y] == (int)panel_move_dir.left)
                                        {
                                            obj_line2.transform.localPosition = new Vector3(+1, 0, 0);
                                            _instance[step_num].transform.localPosition = new Vector3(setPanelPos[box_x], setPanelPos[box_y], 0.0f);
                                        }
                                        obj_line2 = null;

                                        // When the cell's back_newpanel_setup is non-negative, a
                                        // "4"+direction entry is logged first with amount bpW +
                                        // bpW * count * 0.1, so bpW 1 and count 2 give 1.2.
                                        // InvariantCulture keeps the decimal point from becoming a
                                        // comma that would split the log.
                                        if (back_newpanel_setup[box_x, box_y] >= 0)
                                        {
                                            //movese add
                                            update_movese_section[step_num] += "4" + (int)move_panel[box_x, box_y] + ",";
                                            update_movese_amount[step_num] += string.Empty + (bpW + (bpW * (back_newpanel_setup[box_x, box_y] * 0.1f))).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
                                            update_movese_moveline[step_num] += box_x + ":" + box_y + ",";
                                        }
                                        // The new panel takes the path's remaining free-cell count
                                        // from paneltowrD as panelmove_second, and the count then
                                        // drops by one, so a path starting at 3 gives successive
                                        // spawns 3, 2 and 1.
                                        panelmove_second[step_num] = paneltowrD[l];
                                        if (paneltowrD[l] > 0)
                                        {
                                            paneltowrD[l]--;
                                        }
                                        // The panel starts moving and logs a "5"+direction entry
                                        // with amount bpW. back_newpanel_setup counts spawns on
                                        // this cell and scales the "4" entry's amount next time.
                                        movementdata_f[step_num] = 1.0f;
                                        //movese add
                                        update_movese_section[step_num] += "5" + (int)move_panel[box_x, box_y] + ",";
                                        update_movese_amount[step_num] += string.Empty + (bpW).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
                                        update_movese_moveline[step_num] += box_x + ":" + box_y + ",";
                                        back_newpanel_setup[box_x, box_y]++;
                                        this_panelBox_num[step_num] = 1;
                                    }
                                }
                            }
                            // Reaching the last entry marks the path finished. A scan that stopped
                            // early after a move sets m past the end and is not marked here.
                            if (m == move_check.Length - 1)
                            {
                                movepos_Bm[l] = 1;
                            }
                        }
                    }
                }
            }
        }
        else {
            // Any obj_select other than 0 or 2 skips all movement for this call.
            dell_count = 2;
        }

        //保存用、移動チェック
        bool _move_end = true;
        for (int l = 1; l < max_movepostion; l++)
        {
            for (int k = 0; k < mpb_max; k++)
            {
                string[] move_check = movepos_root[l].Split('@');
                if (move_check.Length > k && move_check[k] != string.Empty)
                {
                    string[] xy_number = move_check[k].Split(',');
                    int box_x = int.Parse(xy_number[0]);
                    int box_y = int.Parse(xy_number[1]);
                    int step_num = panelToDrawable[box_x, box_y];
                    box_xNum = box_x;
                    box_yNum = box_y;
                    if (step_num > 0 && movementdata_f[step_num] > 0.0f)
                    {
                        _move_end = false;
                    }
                }
            }
        }
        // test_count advances once per call and is the stamp written into panel_post_checkbox.
        test_count++;
        // Pending log entries are appended to a panel's movese logs only when all three pending
        // strings are non-empty. Then the pending strings and the per-panel newpanel_Line,
        // dellpanel_counts, enmpt_panel and movetime_lagcheck are reset for the next call.
        for (int p = 0; p < MAIN_PANEL; p++)
        {
            if ((update_movese_section[p] != string.Empty) &&
            (update_movese_amount[p] != string.Empty) &&
            (update_movese_moveline[p] != string.Empty))
            {
                movese_section[p] = movese_section[p] + update_movese_section[p];
                movese_amount[p] = movese_amount[p] + update_movese_amount[p];
                movese_moveline[p] = movese_moveline[p] + update_movese_moveline[p];
            }

            update_movese_section[p] = string.Empty;
            update_movese_amount[p] = string.Empty;
            update_movese_moveline[p] = string.Empty;
            newpanel_Line[p] = 0;
            dellpanel_counts[p] = 0;
            enmpt_panel[p] = 0;
            movetime_lagcheck[p] = 0;
        }
    }




    /// <summary>
    /// Recounts the empty non-obstacle cells of each path into paneltowrD. It also adds one to
    /// Delay_check[path] for each moving panel whose current log entry is "44" or "54". Obstacles
    /// are skipped but do not stop the count, and Delay_check is not cleared here, so it adds to
    /// earlier totals until panel_search resets it.
    /// </summary>
    private void panelobj_search()
    {
        for (int l = 1; l < max_movepostion; l++)
        {
            paneltowrD[l] = 0;
        }

        // Entries are visited from index mpb_max down to 0 for every path, and an index past a
        // path's split length is skipped.
        for (int k = mpb_max; k > -1; k--) {
            for (int l = 1; l < max_movepostion; l++) {
                string[] move_check = movepos_root[l].Split('@');
                if (move_check.Length > k && move_check[k] != string.Empty) {
                    string[] xy_number = move_check[k].Split(',');
                    int box_x = int.Parse(xy_number[0]);
                    int box_y = int.Parse(xy_number[1]);
                    int step_num = panelToDrawable[box_x, box_y];

                    if (step_num > 0 && movementdata_f[step_num] > 0.0f) {
                        string[] check_act_mov = movese_section[step_num].Split(',');
                        // moveset_acction_box[step_num] indexes the panel's split section log, and
                        // the bound test keeps the lookup inside the array. "44" and "54" are the
                        // down-direction spawn entries that panel_obj_movement writes.
                        if (moveset_acction_box[step_num] < check_act_mov.Length) {
                            if (check_act_mov[moveset_acction_box[step_num]] == "44" ||
                                check_act_mov[moveset_acction_box[step_num]] == "54") {
                                Delay_check[l]++;
                            }
                        }
                    }
                    if (obstacle_block[box_x, box_y] == 1) {
                        continue;
                    }
                    if (panelToDrawable[box_x, box_y] == 0) {
                        paneltowrD[l]++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns panels held in outpanel_box to the back_delpanel stack and recomputes paneltowr, the
    /// count of empty cells per path, up to the first obstacle seen from the path's end.
    /// Delay_check, paneltowr_second and new_panelToDrawable are zeroed first for indexes below
    /// MAIN_PANEL.
    /// </summary>
    private void panel_search()
    {
        for (int l = 0; l < MAIN_PANEL; l++)
        {
            paneltowr_second[l] = 0;
            new_panelToDrawable[l] = 0;
            Delay_check[l] = 0;
        }

        for (int l = 1; l < max_movepostion; l++)
        {
            if (paneltowr[l] > 0)
            {
                // Slots 0 to paneltowr[l]-1 of outpanel_box are drained: each non-zero panel
                // number is pushed onto back_delpanel at back_delcount and its slot cleared.
                // panel_obj_movement later pops these for spawn cells.
                for (int box = 0; box < paneltowr[l]; box++)
                {
                    if (outpanel_box[l, box] > 0)
                    {
                        back_delpanel[back_delcount] = outpanel_box[l, box];
                        outpanel_box[l, box] = 0;
                        back_delcount++;
                    }
                }
            }
            paneltowr[l] = 0;
        }

        // bcheck marks paths where the backward scan has met an obstacle, after which empty cells
        // are no longer counted. For example, a path that is empty, obstacle, empty, empty counts
        // 2.
        int[] bcheck = new int[max_movepostion];
        for (int k = mpb_max; k > -1; k--)
        {
            for (int l = 1; l < max_movepostion; l++)
            {
                string[] move_check = movepos_root[l].Split('@');
                if (move_check.Length > k && move_check[k] != string.Empty)
                {
                    string[] xy_number = move_check[k].Split(',');
                    int box_x = int.Parse(xy_number[0]);
                    int box_y = int.Parse(xy_number[1]);
                    int step_num = panelToDrawable[box_x, box_y];

                    if (step_num > 0 && movementdata_f[step_num] > 0.0f)
                    {
                        string[] check_act_mov = movese_section[step_num].Split(',');
                        if (moveset_acction_box[step_num] < check_act_mov.Length)
                        {
                            if (check_act_mov[moveset_acction_box[step_num]] == "44" ||
                                check_act_mov[moveset_acction_box[step_num]] == "54")
                            {
                                Delay_check[l]++;
                            }
                        }
                    }
                    if (obstacle_block[box_x, box_y] == 1)
                    {
                        bcheck[l] = 1;
                    }
                    else if (panelToDrawable[box_x, box_y] == 0 && bcheck[l] != 1)
                    {
                        paneltowr[l]++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cuts a panel's three move logs back to what came before the first terminator entry written
    /// when an item panel is removed. ",0" in the section and amount logs and ",100" in the line
    /// log become '@', and the part before the first '@' is kept with a trailing comma. Nothing
    /// changes unless the line log contains ",100".
    /// </summary>
    private void move_return(int p_num, int x, int y)
    {
        string rmovese_section = movese_section[p_num].Replace(",0", "@");
        string rmovese_amount = movese_amount[p_num].Replace(",0", "@");
        string rmovese_moveline = movese_moveline[p_num].Replace(",100", "@");
        if (0 <= rmovese_moveline.IndexOf('@'))
        {
            // Example: section "44,54,0,43," becomes "44,54,", and line log "3:0,3:1,100,3:2,"
            // becomes "3:0,3:1,".
            string[] rmovese_sections = rmovese_section.Split('@');
            string[] rmovese_amounts = rmovese_amount.Split('@');
            string[] rmovese_movelines = rmovese_moveline.Split('@');

            movese_section[p_num] = rmovese_sections[0] + ",";
            movese_amount[p_num] = rmovese_amounts[0] + ",";
            movese_moveline[p_num] = rmovese_movelines[0] + ",";
        }
    }

    /// <summary>
    /// Finds the first path, from path 1 and each path from its start, that holds cell (x, y). It
    /// adds to that path's movetime_tractus the number of entries from the cell to the end, itself
    /// included, so the third entry of a five-entry path adds 3. A trailing empty entry counts
    /// toward that length, and if no path holds the cell nothing changes.
    /// </summary>
    private void moveitem_setlag(int x, int y)
    {
        bool lag_check = false;
        for (int i = 1; i < max_movepostion; i++)
        {
            string[] move_check = movepos_root[i].Split('@');
            for (int k = 0; k < move_check.Length; k++)
            {
                if (move_check[k] != string.Empty)
                {
                    string[] xy_number = move_check[k].Split(',');
                    if (x == int.Parse(xy_number[0]) && y == int.Parse(xy_number[1]))
                    {
                        movetime_tractus[i] += (move_check.Length - k);
                        lag_check = true;
                        break;
                    }
                }
            }
            if (lag_check)
            {
                break;
            }
        }
    }
}
