/*
 * Rebuilds the whole puzzle board for the stage chosen by raund_clear_num. It first clears every
 * per-cell and per-panel table and resets the pooled panel objects. Then it reads the stage's text
 * tables from menu (layout, warps, invisible units, move directions, added-panel routes, treasure,
 * obstacles, covers and back paint); each table is split into newline rows and comma cells, and
 * the row order is flipped so y counts up from the bottom. Next it lays out the goal icons, draws
 * frame borders around holes in the board and places warp and pouch markers. Last it recolours
 * free panels so the board does not start with a ready match. Helper methods of the same class
 * read and write these shared arrays, so the order of the passes matters.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class puzzle_main : MonoBehaviour
{
    /// <summary>
    /// Hides the main canvas for the whole rebuild and shows it again at the end, after calling
    /// control_panel_reset and control_check on the finished board. Every table is read with
    /// raund_clear_num as the stage index, so that field must be set before the call, and each menu
    /// table must have an entry at that index.
    /// </summary>
    private void new_stage_set()
    {
        // Starts at 0 and gains one for each playable cell that gets no back paint in the
        // back-paint pass; goal kind 2 later uses this value as its count.
        panel_backcount = 0;
        // Cells are numbered from 1 in column-major order, with x in the outer loop and y in the
        // inner one, so cell (x, y) gets x * MAX_Y + y + 1. For example, with MAX_Y of 9, cell (1,
        // 2) is panel 12. Later loops rebuild the same numbering and rely on the same loop order.
        int panelNo = 1;
        item_shoot_flag = false;
        flick_check = true;
        erosio_check = false;
        // "\n"[0] is the newline char, so this is Split(char). panelRows holds the layout rows,
        // and later passes read them again to check for cell type 17.
        string[] panelRows = menu.stage_panel_setting[raund_clear_num].Split("\n"[0]);
        // Marks cells whose colour comes from stage data: colours 1 to 5, treasure and the item
        // panels 14, 24 and 25. The recolour passes at the end never change these cells, even when
        // they stand in a match.
        bool[,] fixedColor = new bool[MAX_X, MAX_Y];
        // The canvas stays hidden until every table and sprite below is set.
        MAINCanvas.SetActive(value: false);
        // Route slots in movepos_root are filled from index 1, so the counter of the next free
        // slot starts at 1; the added-panel pass advances it once per new route.
        max_movepostion = 1;
        setball = 0;
        back_delcount = 0;
        // Each of these three arrays holds one value per goal slot 0 to 2, matching the three goal
        // columns parsed from stage_data near the end.
        gameclear_count_e[0] = 0;
        gameclear_count_e[1] = 0;
        gameclear_count_e[2] = 0;
        gametarget_count[0] = 0;
        gametarget_count[1] = 0;
        gametarget_count[2] = 0;
        gameclear_count_s[0] = 0;
        gameclear_count_s[1] = 0;
        gameclear_count_s[2] = 0;
        // Clears the per-slot check flags for all three goal slots.
        for (int i = 0; i < 3; i++)
        {
            gameclear_check[i] = false;
        }

        // Restarts the numbering for the reset loop so that panelNo follows the column-major order
        // described above.
        panelNo = 1;
        for (int x = 0; x < MAX_X; x++)
        {
            // Each column's falling line starts at MAX_Y, one past the highest row index.
            falling_line[x] = MAX_Y;
            for (int y = 0; y < MAX_Y; y++)
            {
                add_pset_box[x, y] = 0;
                movepos_box[x, y] = 0;
                // Warp direction defaults to 4, which the marker pass treats the same as 0 (marker
                // on the top edge) unless a warp row gives its own direction.
                worp_move_panel[x, y] = 4;
                // Arrays indexed with [panelNo] are 1-based and those indexed with [panelNo - 1]
                // are 0-based. Each needs a slot for every cell in its own base, or the reset
                // fails with an index error.
                movepos_root[panelNo] = string.Empty;
                del_padlock_data[panelNo - 1] = 0;
                del_padlockout_data[panelNo] = 0;
                monstar_effect_time[panelNo] = 0;
                monstar_effect_date[panelNo] = 0;
                movetime_tractus[panelNo - 1] = 0;
                newpanel_Line[panelNo - 1] = 0f;
                move_priority[x, y] = 0;
                move_panel_link[x, y] = string.Empty;
                // Copies the link that was just cleared, so the back link also starts empty; the
                // warp pass later fills it at each warp destination.
                back_move_panel_link[x, y] = move_panel_link[x, y];
                warp_block[x, y] = 0;
                takara_panel_data[panelNo] = 0;
                takara_panel_in[panelNo] = 0;
                takara_panel_nums[panelNo] = 0;
                // Only the first 15 panels have a takara_obj entry. Each is reset to a bpW square
                // at unit scale, its timer is set to -2, and it is hidden.
                if (panelNo < 16)
                {
                    takara_anime_sesshin[panelNo - 1] = 0;
                    takara_anime_times[panelNo - 1] = -2;
                    takara_obj[panelNo - 1].GetComponent<RectTransform>().sizeDelta = new Vector2(bpW, bpW);
                    takara_obj[panelNo - 1].transform.localScale = new Vector3(1f, 1f, 1f);
                    takara_obj[panelNo - 1].SetActive(value: false);
                }

                // The int overload of Random.Range leaves out its upper bound, so the index runs
                // from 1 to COLOR_SET - 1 and slot 0 of panel_color_box is never drawn. This
                // starting colour stays only if stage data and the recolour passes leave the cell
                // alone.
                int color = panel_color_box[UnityEngine.Random.Range(1, COLOR_SET)];
                // The colour is stored by panel number in color_box and by cell in panelToColor.
                // panelToDrawable and bpanel_count both start as the cell's own panel number, and
                // later code reaches the pooled objects through them.
                color_box[panelNo] = color;
                panelToColor[x, y] = color;
                panelToDrawable[x, y] = panelNo;
                bpanel_count[x, y] = panelNo;
                delball[panelNo - 1] = 0;
                back_delpanel[panelNo - 1] = 0;
                obstacle_panel[x, y] = 0;
                obstacle_in_panel[x, y] = 0;
                obstacle_unique_panel[x, y] = 0;
                obstacle_setBox[x, y] = 0;
                obstacle_type[x, y] = 0;
                obstacle_color[x, y] = 0;
                obstacle_strength[x, y] = 0;
                obstacle_block[x, y] = 0;
                unit_set_type[panelNo] = 0;
                unit_set_panel[panelNo] = 0;
                unit_out_panel[panelNo] = 0;
                del_panel_ctype[panelNo] = 0;
                painting_panel[x, y] = 0;
                painting_panel_out[x, y] = 0;
                painting_mowing_time[x, y] = 0;
                painting_sets[x, y] = 0;
                painting_type[x, y] = 0;
                unit_move_vec[panelNo] = Vector3.zero;
                monstar_move_vec[panelNo] = Vector3.zero;
                // This clear sits inside the y loop, so each column's value is set to 0 once per
                // row; the result is the same as a single clear.
                unique_addmove_panel[x] = 0;
                unique_last_panel[panelNo] = 0;
                unique_panel[panelNo] = 0;
                // The pooled panel is renamed after its panel number, and its rotation is cleared
                // in case a previous stage left it turned.
                _instance[panelNo].name = "panel" + panelNo;
                _instance[panelNo].transform.eulerAngles = new Vector3(0f, 0f, 0f);
                GameObject targetObj = _instance[panelNo].transform.Find("tareget").gameObject;
                // The block overlay stays hidden unless the cover pass below shows it for covers
                // 12, 15 or 20.
                GameObject blockObj = _instance[panelNo].transform.Find("block").gameObject;
                blockObj.SetActive(value: false);
                // The same setPanelPos table gives both the x and the y offset, so column i and
                // row i sit at the same distance from the origin.
                _instance[panelNo].transform.localPosition = new Vector3(setPanelPos[x], setPanelPos[y], 0f);
                _instance[panelNo].transform.localScale = new Vector3(pW, pW, 1f);
                _instance[panelNo].SetActive(value: true);
                // The panel is reparented with worldPositionStays true, and its local position is
                // set right after, so the final place depends only on setPanelPos.
                _del_panel[panelNo].transform.SetParent(del_Panel_setting.transform, worldPositionStays: true);
                _del_panel[panelNo].SetActive(value: false);
                // The deletion sprite is put back on the Default layer and set to opaque white, so
                // a fade left over from the previous stage does not carry into this one.
                _del_panel[panelNo].gameObject.layer = LayerMask.NameToLayer("Default");
                GameObject delImage = _del_panel[panelNo].transform.Find("Image").gameObject;
                delImage.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                _del_panel[panelNo].transform.localPosition = new Vector3(setPanelPos[x], setPanelPos[y], 0f);
                // Back panels are reached through bpanel_count, which equals panelNo at this
                // point, and sit at z -1 while the panels sit at 0.
                _bpanel[bpanel_count[x, y]].transform.SetParent(back_panel.transform, worldPositionStays: true);
                _bpanel[bpanel_count[x, y]].gameObject.layer = LayerMask.NameToLayer("Default");
                _bpanel[bpanel_count[x, y]].transform.localPosition = new Vector3(setPanelPos[x], setPanelPos[y], -1f);
                // Paint, warp and pouch markers are all hidden here; the back-paint, warp and
                // pocket passes show them again cell by cell.
                GameObject painting = _bpanel[bpanel_count[x, y]].transform.Find("painting").gameObject;
                painting.SetActive(value: false);
                // The warp marker is found through panelToDrawable and the item pouch through
                // panelNo; during this loop both hold the same number.
                GameObject warp = _bpanel_obj[panelToDrawable[x, y]].transform.Find("warp").gameObject;
                warp.SetActive(value: false);
                GameObject itemPouch = _bpanel_obj[panelNo].transform.Find("item_pouch").gameObject;
                itemPouch.SetActive(value: false);
                _bpanel[bpanel_count[x, y]].SetActive(value: true);
                panelNo++;
            }
        }

        // Reads the panel layout. Grid row y reads text row MAIN_MOVE_MAX_Y - y, so the last text
        // row is the bottom row. For example, if MAIN_MOVE_MAX_Y were 8, y = 0 reads row 8 and y =
        // 8 reads row 0.
        for (int y = 0; y < MAX_Y; y++)
        {
            string[] cells = panelRows[MAIN_MOVE_MAX_Y - y].Split(","[0]);
            for (int x = 0; x < MAX_X; x++)
            {
                // An empty cell keeps its random colour. int.Parse throws on any text that is not
                // an integer, which stops the whole setup.
                if (cells[x] != string.Empty)
                {
                    int value = 0;
                    value = int.Parse(cells[x]);
                    // Values 1 to 5 set a fixed colour, which the recolour passes will not change.
                    if (value > 0 && value < 6)
                    {
                        fixedColor[x, y] = true;
                        panelToColor[x, y] = value;
                    }

                    // Values 6 to 10 set a unique_panel code: 6 becomes 4, 7 becomes 5, 8 becomes
                    // 3, 9 becomes 2 and 10 becomes 1. The cell's colour is set to 0 so it takes
                    // part in no colour match, and its sprite is chosen from unique_panel in the
                    // final passes.
                    if (value >= 6 && value < 11)
                    {
                        if (value == 6)
                        {
                            unique_panel[panelToDrawable[x, y]] = 4;
                        }

                        if (value == 7)
                        {
                            unique_panel[panelToDrawable[x, y]] = 5;
                        }

                        if (value == 8)
                        {
                            unique_panel[panelToDrawable[x, y]] = 3;
                        }

                        if (value == 9)
                        {
                            unique_panel[panelToDrawable[x, y]] = 2;
                        }

                        if (value == 10)
                        {
                            unique_panel[panelToDrawable[x, y]] = 1;
                        }

                        panelToColor[x, y] = 0;
                    }
                }
            }
        }

        // Each non-empty warp row gives the source cell in columns 1 and 2, the destination in
        // columns 4 and 5, and an optional direction in column 6. Columns 0 and 3 are not read.
        string[] warpRows = menu.stage_warp_set[raund_clear_num].Split("\n"[0]);
        for (int i = 0; i < warpRows.Length; i++)
        {
            if (warpRows[i] != string.Empty)
            {
                string[] warpCols = warpRows[i].Split(","[0]);
                int fromX = int.Parse(warpCols[1]);
                // Y values are flipped like grid rows, so a stored y of 0 becomes MAIN_MOVE_MAX_Y.
                int fromY = MAIN_MOVE_MAX_Y - int.Parse(warpCols[2]);
                int toX = int.Parse(warpCols[4]);
                int toY = MAIN_MOVE_MAX_Y - int.Parse(warpCols[5]);
                if (warpCols[6] != string.Empty)
                {
                    // The direction is stored at the destination cell; an empty column keeps the
                    // default 4.
                    worp_move_panel[toX, toY] = int.Parse(warpCols[6]);
                }

                // The source cell stores its destination as the text "toX,toY", which the cover
                // pass splits back into two ints. A later row with the same source replaces the
                // earlier link.
                move_panel_link[fromX, fromY] = toX + "," + toY;
            }
        }

        // The invisible-target table uses the same flipped row layout; a positive cell gives the
        // unit type for that cell's panel.
        string[] invisibleRows = menu.invisible_target[raund_clear_num].Split("\n"[0]);
        panelNo = 1;
        for (int y = 0; y < MAX_Y; y++)
        {
            string[] cells = invisibleRows[MAIN_MOVE_MAX_Y - y].Split(","[0]);
            for (int x = 0; x < MAX_X; x++)
            {
                // The unit and its image are moved to the UI layer and reparented with
                // worldPositionStays false. They sit at z -2, in front of the back panels at -1,
                // and stay hidden unless a unit is set.
                _bpanel_unit[panelNo].gameObject.layer = LayerMask.NameToLayer("UI");
                GameObject unitImage = _bpanel_unit[panelNo].transform.Find("Image").gameObject;
                unitImage.gameObject.layer = LayerMask.NameToLayer("UI");
                _bpanel_unit[panelNo].transform.SetParent(back_panel.transform, worldPositionStays: false);
                _bpanel_unit[panelNo].transform.localPosition = new Vector3(setPanelPos[x], setPanelPos[y], -2f);
                _bpanel_unit[panelNo].transform.localScale = new Vector3(1f, 1f, 1f);
                _bpanel_unit[panelNo].SetActive(value: false);
                // An empty cell means type 0. Any positive type is handed to inv_unit_setup and
                // then shown; zero or a negative type leaves the unit hidden.
                int unitType = 0;
                if (cells[x] != string.Empty)
                {
                    unitType = int.Parse(cells[x]);
                }

                if (unitType > 0)
                {
                    inv_unit_setup(panelNo, x, y, unitType);
                    _bpanel_unit[panelNo].SetActive(value: true);
                }

                panelNo++;
            }
        }

        // Substituting margin = w - 9 * bpW gives offsetX = -(w/2 - 1.5*bpW - w/2 + 4.5*bpW) = -3
        // * bpW, whatever w is. For example, bpW 100 gives offsetX -300, so the layer roots sit at
        // x = w - 300.
        float margin = w - bpW * 9f;
        float offsetX = 0f - (w / 2f - bpW - bpW / 2f - margin / 2f);
        // The same x and y (-0.07 * h) go to all five layer roots, so panels, back panels, frames
        // and markers stay aligned. Only Panel_setting differs in depth, at z -5 against 0.1 for
        // the others.
        back_panel.transform.localPosition = new Vector3(offsetX + w, (0f - h) * 0.07f, 0.1f);
        Panel_setting.transform.localPosition = new Vector3(offsetX + w, (0f - h) * 0.07f, -5f);
        back_settings.transform.localPosition = new Vector3(offsetX + w, (0f - h) * 0.07f, 0.1f);
        back_waku.transform.localPosition = new Vector3(offsetX + w, (0f - h) * 0.07f, 0.1f);
        back_set.transform.localPosition = new Vector3(offsetX + w, (0f - h) * 0.07f, 0.1f);
        // The added-panel rows are kept in the get_add_panel field and feed the three passes
        // below.
        get_add_panel = menu.stage_adddata[raund_clear_num].Split("\n"[0]);
        // Stores each cell's move code in move_panel, with empty cells as 0. The warp marker pass
        // later reads codes 1 to 4 to pick which edge gets the marker.
        string[] moveRows = menu.stage_movedata[raund_clear_num].Split("\n"[0]);
        for (int y = 0; y < MAX_Y; y++)
        {
            string[] cells = moveRows[MAIN_MOVE_MAX_Y - y].Split(","[0]);
            for (int x = 0; x < MAX_X; x++)
            {
                int moveType = 0;
                if (cells[x] != string.Empty)
                {
                    moveType = int.Parse(cells[x]);
                }

                move_panel[x, y] = moveType;
            }
        }

        // Set to true by the back-paint pass when any cell gets paint.
        panel_backflag = false;
        mpb_max = 0;
        add_setcount = 0;
        max_priority = 1;
        // Becomes 1 once an added route raises max_priority, so the priority can be bumped once
        // after all routes.
        int priorityRaised = 0;
        // Clears 30 slots of add_panel_set. Rows with a higher index are written by the passes
        // below but are not cleared here.
        for (int i = 0; i < 30; i++)
        {
            add_panel_set[i] = string.Empty;
        }

        // First added-panel pass. In these rows column 2 is x and column 1 is y, the reverse of
        // the warp rows, and y is flipped. Every entry cell is marked in add_pset_box before any
        // route is traced in the next pass.
        for (int i = 0; i < get_add_panel.Length; i++)
        {
            if (get_add_panel[i] != string.Empty)
            {
                add_panel_set[i] = get_add_panel[i];
                string[] parts = add_panel_set[i].Split(","[0]);
                int x1 = int.Parse(parts[2]);
                int y1 = MAIN_MOVE_MAX_Y - int.Parse(parts[1]);
                add_pset_box[x1, y1] = 1;
            }
        }

        // Second pass. box_xNum and box_yNum hold the start cell for panel_movement_save, and only
        // cells with movepos_box still 0 start a new route. mpb_max keeps the most '@'-separated
        // parts seen in a route, so a route with two '@' counts 3.
        for (int i = 0; i < get_add_panel.Length; i++)
        {
            if (get_add_panel[i] != string.Empty)
            {
                string[] parts = add_panel_set[i].Split(","[0]);
                int x1 = int.Parse(parts[2]);
                int y1 = MAIN_MOVE_MAX_Y - int.Parse(parts[1]);
                box_xNum = x1;
                box_yNum = y1;
                if (movepos_box[x1, y1] == 0)
                {
                    panel_movement_save(x1, y1);
                    string[] route = movepos_root[max_movepostion].Split("@"[0]);
                    if (mpb_max < route.Length)
                    {
                        mpb_max = route.Length;
                    }

                    // Advances only when a route is saved, so saved routes fill consecutive slots
                    // from 1.
                    max_movepostion++;
                }
            }
        }

        // Third pass. For each entry it clears the MAIN_PANEL road slots and the road-check grid,
        // sets the start cell and zeroes outp_nums[i], then calls panel_movement_check. That call
        // fills moveMax and move_setroad for this entry.
        for (int i = 0; i < get_add_panel.Length; i++)
        {
            if (get_add_panel[i] != string.Empty)
            {
                add_panel_set[i] = get_add_panel[i];
                string[] parts = add_panel_set[i].Split(","[0]);
                int x2 = int.Parse(parts[2]);
                int y2 = MAIN_MOVE_MAX_Y - int.Parse(parts[1]);
                moveMax = 0;
                for (int j = 0; j < MAIN_PANEL; j++)
                {
                    move_setroad[j] = string.Empty;
                }

                for (int mx = 0; mx < MAIN_MOVE_MAX_X; mx++)
                {
                    for (int my = 0; my < MAIN_MOVE_MAX_Y; my++)
                    {
                        move_setroad_checks[mx, my] = false;
                    }
                }

                box_xNum = x2;
                box_yNum = y2;
                outp_nums[i] = 0;
                panel_movement_check(x2, y2);
                string[] route = movepos_root[max_movepostion].Split("@"[0]);
                if (mpb_max < route.Length)
                {
                    mpb_max = route.Length;
                }

                // Gives falling priorities along the traced road: the first non-empty entry gets
                // moveMax, the next moveMax - 1, and so on. For example, moveMax 3 with three
                // entries gives 3, 2 and 1. An empty entry is skipped and does not use up a
                // number.
                if (moveMax > 0)
                {
                    int order = 0;
                    for (int j = 0; j < moveMax; j++)
                    {
                        if (move_setroad[j] != string.Empty)
                        {
                            string[] pos = move_setroad[j].Split(","[0]);
                            int rx = int.Parse(pos[0]);
                            int ry = int.Parse(pos[1]);
                            move_priority[rx, ry] = moveMax - order;
                            order++;
                        }
                    }

                    // max_priority keeps the largest moveMax of any route, and priorityRaised
                    // records that a route raised it.
                    if (max_priority < moveMax)
                    {
                        max_priority = moveMax;
                        priorityRaised = 1;
                    }
                }

                // Counts every non-empty added-panel row, whether or not its trace found a road.
                add_setcount++;
            }
        }

        // When any route raised max_priority, it goes up by one more, so the warp columns set in
        // the cover pass get values above the largest route priority.
        if (priorityRaised == 1)
        {
            max_priority++;
        }

        // Every cell not reached by a saved route (movepos_box still 0) is searched with
        // panel_movement_search. Cells with obstacle_panel 1 are skipped.
        for (int x = 0; x < MAX_X; x++)
        {
            for (int y = 0; y < MAX_Y; y++)
            {
                if (movepos_box[x, y] == 0)
                {
                    if (obstacle_panel[x, y] == 1)
                    {
                        continue;
                    }

                    panel_movement_search(x, y);
                }
            }
        }

        // Places every back panel and back object again at bpW scale, under back_panel and
        // back_set. It also resets their per-panel deletion state and builds the outer frame of
        // the board, using the same column-major numbering as before.
        panelNo = 1;
        for (int x = 0; x < MAX_X; x++)
        {
            for (int y = 0; y < MAX_Y; y++)
            {
                _bpanel[panelNo].transform.SetParent(back_panel.transform, worldPositionStays: true);
                _bpanel[panelNo].transform.localPosition = new Vector3(setPanelPos[x], setPanelPos[y], -1f);
                _bpanel[panelNo].transform.localScale = new Vector3(bpW, bpW, 1f);
                _bpanel[panelNo].SetActive(value: true);
                _bpanel_obj[panelNo].transform.SetParent(back_set.transform, worldPositionStays: true);
                _bpanel_obj[panelNo].transform.localPosition = new Vector3(setPanelPos[x], setPanelPos[y], -1f);
                _bpanel_obj[panelNo].transform.localScale = new Vector3(bpW, bpW, 1f);
                _bpanel_obj[panelNo].SetActive(value: true);
                // Clears the deletion flags, obstacle-deletion codes and timer for each panel
                // number.
                del_setcheck_data[panelNo] = false;
                del_effect_flag[panelNo] = false;
                del_obstaclecheck_data[panelNo] = 0;
                del_obstacletype_data[panelNo] = 0;
                del_obstacle_time[panelNo] = 0f;
                GameObject mainBack = _bpanel[panelNo].transform.Find("main_back2").gameObject;
                // The background sprite alternates by panel-number parity. Along a column the two
                // sprites always alternate. Next columns also alternate, giving a checkerboard,
                // only when MAX_Y is odd, because then each column's first number changes parity.
                if (panelNo % 2 == 0)
                {
                    mainBack.GetComponent<SpriteRenderer>().sprite = backp_1;
                }
                else
                {
                    mainBack.GetComponent<SpriteRenderer>().sprite = backp_2;
                }

                mainBack.SetActive(value: true);
                GameObject shadowB = _bpanel[panelNo].transform.Find("shadow_b").gameObject;
                GameObject shadowR = _bpanel[panelNo].transform.Find("shadow_r").gameObject;
                GameObject shadowRB = _bpanel[panelNo].transform.Find("shadow_rb").gameObject;
                GameObject top = _bpanel[panelNo].transform.Find("top").gameObject;
                GameObject left = _bpanel[panelNo].transform.Find("left").gameObject;
                GameObject right = _bpanel[panelNo].transform.Find("right").gameObject;
                GameObject bottom = _bpanel[panelNo].transform.Find("bottom").gameObject;
                // The four edges are reset to thin bars, 0.2 thick, at ±0.6, and all are shown.
                // The checks below then hide every edge that is not on the board's outside.
                top.transform.localPosition = new Vector3(0f, 0.6f, 0f);
                top.transform.localScale = new Vector3(1f, 0.2f, 0f);
                left.transform.localPosition = new Vector3(-0.6f, 0f, 0f);
                left.transform.localScale = new Vector3(1f, 0.2f, 0f);
                right.transform.localPosition = new Vector3(0.6f, 0f, 0f);
                right.transform.localScale = new Vector3(1f, 0.2f, 0f);
                bottom.transform.localPosition = new Vector3(0f, -0.6f, 0f);
                bottom.transform.localScale = new Vector3(1f, 0.2f, 0f);
                top.SetActive(value: true);
                left.SetActive(value: true);
                right.SetActive(value: true);
                bottom.SetActive(value: true);
                GameObject corner1 = _bpanel[panelNo].transform.Find("kado1").gameObject;
                GameObject corner2 = _bpanel[panelNo].transform.Find("kado2").gameObject;
                GameObject corner3 = _bpanel[panelNo].transform.Find("kado3").gameObject;
                GameObject corner4 = _bpanel[panelNo].transform.Find("kado4").gameObject;
                // Corner pieces go to ±0.55, each turned to its own quadrant: kado1 bottom-left,
                // kado2 top-left, kado3 top-right and kado4 bottom-right. They start hidden, and
                // only the four board corners show one.
                corner1.transform.localPosition = new Vector3(-0.55f, -0.55f, 0f);
                corner1.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
                corner1.SetActive(value: false);
                corner2.transform.localPosition = new Vector3(-0.55f, 0.55f, 0f);
                corner2.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                corner2.SetActive(value: false);
                corner3.transform.localPosition = new Vector3(0.55f, 0.55f, 0f);
                corner3.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
                corner3.SetActive(value: false);
                corner4.transform.localPosition = new Vector3(0.55f, -0.55f, 0f);
                corner4.transform.rotation = Quaternion.Euler(0f, 0f, -180f);
                corner4.SetActive(value: false);
                // The kabar bars are hidden on every cell here; the hole pass turns on the ones
                // that border holes.
                GameObject topBar = _bpanel[bpanel_count[x, y]].transform.Find("top_kabar").gameObject;
                topBar.SetActive(value: false);
                GameObject bottomBar = _bpanel[bpanel_count[x, y]].transform.Find("bottom_kabar").gameObject;
                bottomBar.SetActive(value: false);
                GameObject leftBar = _bpanel[bpanel_count[x, y]].transform.Find("left_kabar").gameObject;
                leftBar.SetActive(value: false);
                GameObject rightBar = _bpanel[bpanel_count[x, y]].transform.Find("right_kabar").gameObject;
                rightBar.SetActive(value: false);
                // Shows the matching corner piece on the four board corners, taking
                // MAIN_MOVE_MAX_X and MAIN_MOVE_MAX_Y as the right and top indexes.
                if (y == 0 && x == 0)
                {
                    corner1.SetActive(value: true);
                }

                if (y == MAIN_MOVE_MAX_Y && x == 0)
                {
                    corner2.SetActive(value: true);
                }

                if (y == 0 && x == MAIN_MOVE_MAX_X)
                {
                    corner4.SetActive(value: true);
                }

                if (y == MAIN_MOVE_MAX_Y && x == MAIN_MOVE_MAX_X)
                {
                    corner3.SetActive(value: true);
                }

                // An edge stays only on the board's outside: bottom at y 0, top at
                // MAIN_MOVE_MAX_Y, left at x 0 and right at MAIN_MOVE_MAX_X. Interior cells end
                // with no edges.
                if (y != 0)
                {
                    bottom.SetActive(value: false);
                }

                if (y != MAIN_MOVE_MAX_Y)
                {
                    top.SetActive(value: false);
                }

                if (x != MAIN_MOVE_MAX_X)
                {
                    right.SetActive(value: false);
                }

                if (x != 0)
                {
                    left.SetActive(value: false);
                }

                panelNo++;
            }
        }

        // Treasure rows are read only when the stage has any. Columns 1 and 2 are 1-based x and y,
        // changed to 0-based with y flipped: x 3 and y 1 with MAIN_MOVE_MAX_Y 8 give cell (2, 8).
        // Column 3 is the kind, defaulting to 1; columns 4 and 5 default to 0.
        if (menu.stage_takara_set[raund_clear_num] != string.Empty)
        {
            string[] takaraRows = menu.stage_takara_set[raund_clear_num].Split("\n"[0]);
            for (int i = 0; i < takaraRows.Length; i++)
            {
                if (takaraRows[i] != string.Empty)
                {
                    string[] parts = takaraRows[i].Split(","[0]);
                    int tx = int.Parse(parts[1]) - 1;
                    int ty = MAIN_MOVE_MAX_Y - (int.Parse(parts[2]) - 1);
                    if (parts[3] == string.Empty)
                    {
                        parts[3] = "1";
                    }

                    if (parts[4] == string.Empty)
                    {
                        parts[4] = "0";
                    }

                    if (parts[5] == string.Empty)
                    {
                        parts[5] = "0";
                    }

                    // The colour becomes 60 plus the kind, so kind 2 gives 62, which the sprite
                    // passes draw with takara_image2. The cell is fixed so no recolour pass
                    // changes it.
                    panelToColor[tx, ty] = 60 + int.Parse(parts[3]);
                    // By panel number, this stores the 1-based row index i + 1, which is also the
                    // index into takara_panel_in and takara_panel_nums. Empty rows still count,
                    // since i runs over the full split.
                    takara_panel_data[panelToDrawable[tx, ty]] = i + 1;
                    takara_panel_in[i + 1] = int.Parse(parts[4]);
                    takara_panel_nums[i + 1] = int.Parse(parts[5]);
                    fixedColor[tx, ty] = true;
                    // Counts each treasure cell; item panels from the cover pass add to the same
                    // count, and the pocket fallback checks it.
                    stage_ipanel_count++;
                }
            }
        }

        // Four tables with the same flipped layout are read side by side for each cell: set data,
        // panel types, covers and back paint.
        string[] setdataRows = menu.stage_setdata[raund_clear_num].Split("\n"[0]);
        string[] coverRows = menu.stage_panel_cover[raund_clear_num].Split("\n"[0]);
        string[] backRows = menu.stage_backP_data[raund_clear_num].Split("\n"[0]);
        for (int y = 0; y < MAX_Y; y++)
        {
            string[] setCells = setdataRows[MAIN_MOVE_MAX_Y - y].Split(","[0]);
            string[] panelCells = panelRows[MAIN_MOVE_MAX_Y - y].Split(","[0]);
            string[] coverCells = coverRows[MAIN_MOVE_MAX_Y - y].Split(","[0]);
            string[] backCells = backRows[MAIN_MOVE_MAX_Y - y].Split(","[0]);
            for (int x = 0; x < MAX_X; x++)
            {
                // A warp marks its source with warp_block 1 and its destination with 2, and the
                // destination stores the back link "x,y". The source column, from y to the top,
                // gets the current max_priority, which then goes up by one. For example, with
                // max_priority 4, a warp at (2, 3) gives cells (2, 3) and up 4, and the next warp
                // gets 5.
                if (move_panel_link[x, y] != string.Empty)
                {
                    string[] link = move_panel_link[x, y].Split(","[0]);
                    int linkX = int.Parse(link[0]);
                    int linkY = int.Parse(link[1]);
                    warp_block[x, y] = 1;
                    warp_block[linkX, linkY] = 2;
                    back_move_panel_link[linkX, linkY] = x + "," + y;
                    for (int yy = y; yy < MAX_Y; yy++)
                    {
                        move_priority[x, yy] = max_priority;
                    }

                    max_priority++;
                }

                // A pocket value of 1 marks the cell for item shoot and sets item_shoot_flag.
                stage_item_shoot[x, y] = 0;
                string[] pocketRows = menu.stage_item_pocket[raund_clear_num].Split("\n"[0]);
                string[] pocketCells = pocketRows[MAIN_MOVE_MAX_Y - y].Split(","[0]);
                int pocket = 0;
                if (pocketCells[x] != string.Empty)
                {
                    pocket = int.Parse(pocketCells[x]);
                }

                int panelType = 0;
                if (panelCells[x] != string.Empty)
                {
                    panelType = int.Parse(panelCells[x]);
                }

                int coverType = 0;
                if (coverCells[x] != string.Empty)
                {
                    coverType = int.Parse(coverCells[x]);
                }

                if (pocket == 1)
                {
                    stage_item_shoot[x, y] = 1;
                    item_shoot_flag = true;
                }

                // Set value -1 removes the cell. It becomes a blocking obstacle of type 2 with
                // strength 100 and no colour, and its panel, back panel and back object are
                // hidden. The hidden back panel is what marks the cell as a hole in the border
                // pass, and such a cell also skips back paint.
                if (int.Parse(setCells[x]) == -1)
                {
                    obstacle_panel[x, y] = 1;
                    obstacle_type[x, y] = 2;
                    obstacle_strength[x, y] = 100;
                    obstacle_block[x, y] = 1;
                    panelToColor[x, y] = 0;
                    _instance[panelToDrawable[x, y]].SetActive(value: false);
                    _bpanel[panelToDrawable[x, y]].SetActive(value: false);
                    _bpanel_obj[panelToDrawable[x, y]].SetActive(value: false);
                }
                else
                {
                    // Panel types 14, 24 and 25 keep the type number as their colour and are
                    // fixed. stage_ipanel_data lists their panel numbers in scan order, starting
                    // after any slots already counted by treasure.
                    if (panelType == 14 || panelType == 24 || panelType == 25)
                    {
                        panelToColor[x, y] = panelType;
                        fixedColor[x, y] = true;
                        stage_ipanel_data[stage_ipanel_count] = panelToDrawable[x, y];
                        stage_ipanel_count++;
                    }
                    else if (panelType == 11)
                    {
                        obstacle_panel[x, y] = 3;
                        obstacle_type[x, y] = 1;
                        obstacle_strength[x, y] = 1;
                        obstacle_block[x, y] = 1;
                        panelToColor[x, y] = 0;
                        erosio_emaining = true;
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = obs_image1;
                    }
                    else if (panelType == 16)
                    {
                        obstacle_panel[x, y] = 7;
                        obstacle_type[x, y] = 1;
                        obstacle_strength[x, y] = 1;
                        obstacle_block[x, y] = 1;
                        panelToColor[x, y] = 0;
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = block_image6;
                    }
                    else if (panelType == 22 || panelType == 23)
                    {
                        obstacle_panel[x, y] = 10;
                        obstacle_type[x, y] = 1;
                        if (panelType == 23)
                        {
                            obstacle_strength[x, y] = 2;
                        }
                        else
                        {
                            obstacle_strength[x, y] = 1;
                        }

                        obstacle_block[x, y] = 1;
                        obstacle_color[x, y] = 0;
                        panelToColor[x, y] = 0;
                        erosio_emaining = true;
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.SetActive(value: true);
                        if (obstacle_in_panel[x, y] == 23)
                        {
                            image.GetComponent<SpriteRenderer>().sprite = block_image1;
                        }
                        else
                        {
                            image.GetComponent<SpriteRenderer>().sprite = block_image1_3;
                        }
                    }
                    else if (panelType == 19)
                    {
                        obstacle_panel[x, y] = 9;
                        obstacle_strength[x, y] = 1;
                        obstacle_type[x, y] = 1;
                        obstacle_block[x, y] = 1;
                        obstacle_color[x, y] = 12;
                        panelToColor[x, y] = 0;
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.SetActive(value: true);
                        image.GetComponent<SpriteRenderer>().sprite = sp_image12;
                    }
                    else if (panelType >= 30 && panelType <= 38)
                    {
                        obstacle_panel[x, y] = 30;
                        obstacle_setBox[x, y] = panelType;
                        panelToColor[x, y] = 0;
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        if (panelType == 30 || panelType == 33 || panelType == 36)
                        {
                            obstacle_strength[x, y] = 1;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image13;
                        }

                        if (panelType == 31 || panelType == 34 || panelType == 37)
                        {
                            obstacle_strength[x, y] = 2;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image14;
                        }

                        if (panelType == 32 || panelType == 35 || panelType == 38)
                        {
                            obstacle_strength[x, y] = 3;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image15;
                        }

                        obstacle_type[x, y] = 1;
                        image.SetActive(value: true);
                    }
                    else if (panelType >= 139 && panelType <= 147)
                    {
                        obstacle_panel[x, y] = 30;
                        obstacle_setBox[x, y] = panelType;
                        panelToColor[x, y] = 0;
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        if (panelType == 139 || panelType == 142 || panelType == 145)
                        {
                            obstacle_strength[x, y] = 1;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image13;
                        }

                        if (panelType == 140 || panelType == 143 || panelType == 146)
                        {
                            obstacle_strength[x, y] = 2;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image14;
                        }

                        if (panelType == 141 || panelType == 144 || panelType == 147)
                        {
                            obstacle_strength[x, y] = 3;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image15;
                        }

                        obstacle_type[x, y] = 1;
                        image.SetActive(value: true);
                    }
                    else if (panelType >= 148 && panelType <= 150)
                    {
                        obstacle_panel[x, y] = 30;
                        obstacle_setBox[x, y] = panelType;
                        panelToColor[x, y] = 0;
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        if (panelType == 148 || panelType == 42 || panelType == 45)
                        {
                            obstacle_strength[x, y] = 1;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image13;
                        }

                        if (panelType == 149 || panelType == 43 || panelType == 46)
                        {
                            obstacle_strength[x, y] = 2;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image14;
                        }

                        if (panelType == 150 || panelType == 44 || panelType == 47)
                        {
                            obstacle_strength[x, y] = 3;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image15;
                        }

                        obstacle_type[x, y] = 1;
                        image.SetActive(value: true);
                    }
                    else if (panelType >= 70 && panelType <= 75)
                    {
                        obstacle_panel[x, y] = 70;
                        obstacle_setBox[x, y] = panelType;
                        panelToColor[x, y] = 0;
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        if (panelType == 70)
                        {
                            obstacle_strength[x, y] = 1;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image_egg[0];
                        }

                        if (panelType == 71)
                        {
                            obstacle_strength[x, y] = 2;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image_egg[1];
                        }

                        if (panelType == 72)
                        {
                            obstacle_strength[x, y] = 3;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image_egg[3];
                        }

                        if (panelType == 73)
                        {
                            obstacle_strength[x, y] = 1;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image_egg[6];
                        }

                        if (panelType == 74)
                        {
                            obstacle_strength[x, y] = 2;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image_egg[7];
                        }

                        if (panelType == 75)
                        {
                            obstacle_strength[x, y] = 3;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image_egg[9];
                        }

                        obstacle_type[x, y] = 1;
                    }

                    // Covers 12 and 20 lie over the content and record what is beneath: a unique
                    // code if the cell has one, otherwise a panel type above 5 in
                    // obstacle_in_panel, otherwise the colour. Type 17 under a cover becomes a
                    // blank panel, and type 19 is stored as 8.
                    if (coverType == 12 || coverType == 20)
                    {
                        if (unique_panel[panelToDrawable[x, y]] > 0)
                        {
                            obstacle_unique_panel[x, y] = unique_panel[panelToDrawable[x, y]];
                        }
                        else if (panelType > 5)
                        {
                            if (panelType == 17)
                            {
                                obstacle_in_panel[x, y] = 0;
                                panelToColor[x, y] = 0;
                                GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                                image.GetComponent<SpriteRenderer>().sprite = not_image;
                            }
                            else
                            {
                                obstacle_in_panel[x, y] = panelType;
                            }

                            if (panelType == 19)
                            {
                                obstacle_in_panel[x, y] = 8;
                            }
                        }
                        else
                        {
                            obstacle_color[x, y] = panelToColor[x, y];
                        }

                        // Cover 20 has strength 1 and cover 12 has strength 2. Both block the cell
                        // and set erosio_emaining.
                        obstacle_panel[x, y] = 4;
                        obstacle_type[x, y] = 1;
                        if (coverType == 20)
                        {
                            obstacle_strength[x, y] = 1;
                        }
                        else
                        {
                            obstacle_strength[x, y] = 2;
                        }

                        obstacle_block[x, y] = 1;
                        // obstacle_color is then set to panelToColor whatever the branch above
                        // chose. A covered plain colour therefore keeps its colour, and the
                        // recolour passes treat it through their obstacle branch.
                        obstacle_color[x, y] = panelToColor[x, y];
                        erosio_emaining = true;
                        // Shows the block overlay at full opacity, with block_image4 for cover 20
                        // and block_image3 for cover 12.
                        GameObject block = _instance[panelToDrawable[x, y]].transform.Find("block").gameObject;
                        block.SetActive(value: true);
                        if (panelType == 22 || panelType == 23)
                        {
                            if (coverType == 20)
                            {
                                block.GetComponent<SpriteRenderer>().sprite = block_image4;
                            }
                            else
                            {
                                block.GetComponent<SpriteRenderer>().sprite = block_image3;
                            }
                        }
                        else if (coverType == 20)
                        {
                            block.GetComponent<SpriteRenderer>().sprite = block_image4;
                        }
                        else
                        {
                            block.GetComponent<SpriteRenderer>().sprite = block_image3;
                        }

                        block.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                    }
                    else if (coverType == 15)
                    {
                        if (unique_panel[panelToDrawable[x, y]] > 0)
                        {
                            obstacle_unique_panel[x, y] = unique_panel[panelToDrawable[x, y]];
                        }
                        else if (panelType > 5)
                        {
                            obstacle_in_panel[x, y] = panelType;
                        }
                        else
                        {
                            obstacle_color[x, y] = panelToColor[x, y];
                        }

                        obstacle_panel[x, y] = 6;
                        obstacle_type[x, y] = 2;
                        obstacle_strength[x, y] = 100;
                        obstacle_block[x, y] = 1;
                        panelToColor[x, y] = 0;
                        GameObject block = _instance[panelToDrawable[x, y]].transform.Find("block").gameObject;
                        block.SetActive(value: true);
                        block.GetComponent<SpriteRenderer>().sprite = block_image5;
                        block.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }

                // Back paint only applies to cells that were not removed with -1.
                if (int.Parse(setCells[x]) != -1)
                {
                    // An empty cell or a value of 0 adds one to panel_backcount. A positive value
                    // not listed below gets no paint and is not counted either.
                    int backType = 0;
                    if (backCells[x] != string.Empty)
                    {
                        backType = int.Parse(backCells[x]);
                    }

                    if (backType > 0)
                    {
                        // Codes 40 to 45 come in pairs: the even code sets painting_sets 2 and the
                        // odd code sets 1 with a different sprite. 40 and 41 leave painting_type
                        // at 0, 42 and 43 set it to 2, and 44 and 45 set it to 3. For example, 43
                        // gives type 2, sets 1 and backPanelImg5.
                        if (backType == 40 || backType == 41)
                        {
                            painting_panel_out[x, y] = 1;
                            painting_sets[x, y] = 2;
                            GameObject painting = _bpanel[bpanel_count[x, y]].transform.Find("painting").gameObject;
                            painting.GetComponent<SpriteRenderer>().sprite = backPanelImg3;
                            if (backType == 41)
                            {
                                painting_sets[x, y] = 1;
                                painting.GetComponent<SpriteRenderer>().sprite = backPanelImg4;
                            }

                            painting.SetActive(value: true);
                            painting.transform.localScale = new Vector3(1f, 1f, 1f);
                            panel_backflag = true;
                        }

                        if (backType == 42 || backType == 43)
                        {
                            painting_type[x, y] = 2;
                            painting_panel_out[x, y] = 1;
                            painting_sets[x, y] = 2;
                            GameObject painting = _bpanel[bpanel_count[x, y]].transform.Find("painting").gameObject;
                            painting.GetComponent<SpriteRenderer>().sprite = backPanelImg6;
                            if (backType == 43)
                            {
                                painting_sets[x, y] = 1;
                                painting.GetComponent<SpriteRenderer>().sprite = backPanelImg5;
                            }

                            painting.SetActive(value: true);
                            painting.transform.localScale = new Vector3(1f, 1f, 1f);
                            panel_backflag = true;
                        }

                        if (backType == 44 || backType == 45)
                        {
                            painting_type[x, y] = 3;
                            painting_panel_out[x, y] = 1;
                            painting_sets[x, y] = 2;
                            GameObject painting = _bpanel[bpanel_count[x, y]].transform.Find("painting").gameObject;
                            painting.GetComponent<SpriteRenderer>().sprite = backPanelImg8;
                            if (backType == 45)
                            {
                                painting_sets[x, y] = 1;
                                painting.GetComponent<SpriteRenderer>().sprite = backPanelImg7;
                            }

                            painting.SetActive(value: true);
                            painting.transform.localScale = new Vector3(1f, 1f, 1f);
                            panel_backflag = true;
                        }

                        // Code 18 sets painting_panel to 2 and shows the paint with whatever
                        // sprite it already has.
                        if (backType == 18)
                        {
                            painting_panel[x, y] = 2;
                            GameObject painting = _bpanel[bpanel_count[x, y]].transform.Find("painting").gameObject;
                            painting.SetActive(value: true);
                            painting.transform.localScale = new Vector3(1f, 1f, 1f);
                            panel_backflag = true;
                        }
                    }
                    else
                    {
                        panel_backcount++;
                    }
                }
            }
        }

        // When the stage has no pocket cell but has item or treasure panels, cells are marked for
        // item shoot. The break only leaves the y loop, so in each column the lowest cell without
        // obstacle_panel 1 is marked.
        if (!item_shoot_flag && stage_ipanel_count > 0)
        {
            for (int x = 0; x < MAX_X; x++)
            {
                for (int y = 0; y < MAX_Y; y++)
                {
                    if (obstacle_panel[x, y] != 1)
                    {
                        stage_item_shoot[x, y] = 1;
                        item_shoot_flag = true;
                        break;
                    }
                }
            }
        }

        // In stage_data, fields 4, 6 and 8 give the goal kind for slots 0 to 2. Fields 5, 7 and 9
        // give that slot's "target@count", and field 13 gives the per-round data.
        string[] stageData = menu.stage_data.Split(","[0]);
        // The menu sizes scale with the screen. For example, w 1000 gives menuW 900, iconSize 100
        // and textSize 45, so a text box is 225 wide.
        float menuW = w * 0.9f;
        float menuH = h * 0.4f;
        float iconSize = w * 0.1f;
        int textSize = (int)(menuW * 0.05f);
        float iconX = 0f - menuW / 2f + iconSize / 2f;
        // Counts the slots that have a goal, to centre the row of menu icons.
        int targetKinds = 0;
        if (int.Parse(stageData[4]) > 0)
        {
            targetKinds++;
        }

        if (int.Parse(stageData[6]) > 0)
        {
            targetKinds++;
        }

        if (int.Parse(stageData[8]) > 0)
        {
            targetKinds++;
        }

        // With one goal the icon sits at x 0.
        if (targetKinds == 1)
        {
            iconX = 0f;
        }

        // With two goals and w 1000, iconX is -(50 + 45 + 225) * 0.8 = -256, and the second icon
        // then sits at 64.
        if (targetKinds == 2)
        {
            iconX = 0f - (iconSize / 2f + menuW * 0.05f + (float)(textSize * 5)) * 0.8f;
        }

        // With three goals and w 1000, iconX is -450 + 45 + 45 = -360, and the next icons sit at
        // -40 and 280.
        if (targetKinds == 3)
        {
            iconX = 0f - menuW / 2f + menuW * 0.05f + (float)textSize;
        }

        string[] roundData = new string[5];
        string[] roundTargets = new string[5];
        // For a stage with more than one round, field 13 is split on '@' into rounds, and the
        // entry for raund_clear_num is split on '&' into per-slot parts. With no '&', only slot 0
        // gets round data. Each part is read later by splitting on '=' and using its second piece.
        if (raund_set > 1)
        {
            roundData = stageData[13].Split("@"[0]);
            if (0 <= roundData[raund_clear_num].IndexOf('&'))
            {
                roundTargets = roundData[raund_clear_num].Split('&');
            }
            else
            {
                roundTargets[0] = roundData[raund_clear_num];
            }
        }

        // gameclear ends as the number of slots with a goal kind above 0.
        gameclear = 0;
        // HUD icons are placed right to left at x = 0.41 * w - shownCount * pW. For example, w
        // 1000 and pW 100 give 410, 310 and 210. Icons sit at y -0.44h and their counts at y
        // -0.48h.
        int shownCount = 0;
        for (int t = 0; t < 3; t++)
        {
            int slot = t + 1;
            // Slot t reads its kind from field 4 + 2t (4, 6 or 8) and its detail from the field
            // right after it.
            int column = 4 + t * 2;
            gametarget[t] = 0;
            if (int.Parse(stageData[column]) > 0)
            {
                gameclear++;
                gameclear_target[t] = int.Parse(stageData[column]);
                // Both HUD pieces are hidden first; each goal kind shows them again only when its
                // count is above 0.
                target_icon[t].gameObject.SetActive(value: false);
                target_text[t].gameObject.SetActive(value: false);
                // Goal kind 4 takes its count from the round part after '=', or 0 if that piece is
                // empty. A single-round stage reads the count from the second '@' piece of the
                // detail field. A count of 0 leaves the slot hidden.
                if (gameclear_target[t] == 4)
                {
                    string[] targetParts = stageData[column + 1].Split("@"[0]);
                    if (raund_set > 1)
                    {
                        string[] roundParts = roundTargets[t].Split('=');
                        if (roundParts[1] != string.Empty)
                        {
                            gametarget_count[t] = int.Parse(roundParts[1]);
                        }
                        else
                        {
                            gametarget_count[t] = 0;
                        }
                    }
                    else
                    {
                        gametarget_count[t] = int.Parse(targetParts[1]);
                    }

                    if (gametarget_count[t] > 0)
                    {
                        // The first '@' piece picks the target sprite. This kind also copies the
                        // count into gameclear_count_e, which no other goal kind sets.
                        gametarget[t] = int.Parse(targetParts[0]);
                        target_text[t].GetComponent<RectTransform>().sizeDelta = new Vector2(pW, pW);
                        target_text[t].transform.localPosition = new Vector3(w * 0.41f - (float)shownCount * pW, (0f - h) * 0.48f, -1f);
                        target_text[t].text = string.Empty + gametarget_count[t];
                        gameclear_count_e[t] = gametarget_count[t];
                        target_text[t].gameObject.SetActive(value: true);
                        target_text[t].color = new Color(1f, 1f, 1f, 1f);
                        target_text[t].fontSize = (int)(pW * 0.5f);
                        target_icon[t].GetComponent<RectTransform>().sizeDelta = new Vector2(pW, pW);
                        target_icon[t].transform.localPosition = new Vector3(w * 0.41f - (float)shownCount * pW, (0f - h) * 0.44f, -1f);
                        target_icon[t].gameObject.SetActive(value: true);
                        // Menu children are found by name with slot 1 to 3. If a child is missing,
                        // Find returns null and .gameObject throws.
                        GameObject menuIcon = stage_target_menu.transform.Find("target_" + slot).gameObject;
                        menuIcon.SetActive(value: true);
                        menuIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(iconSize, iconSize);
                        menuIcon.transform.localPosition = new Vector3(iconX, (0f - menuH) * 0.2f, 0f);
                        GameObject menuText = stage_target_menu.transform.Find("taget_text" + slot).gameObject;
                        menuText.SetActive(value: true);
                        menuText.GetComponent<RectTransform>().sizeDelta = new Vector2(textSize * 5, iconSize);
                        // The text box centre is icon x + 0.01 * menuW + iconSize / 2 + (textSize
                        // * 5) / 2 in integer division. For example, with w 1000 and iconX 0 this
                        // is 0 + 9 + 50 + 112 = 171.
                        menuText.transform.localPosition = new Vector3(menuIcon.transform.localPosition.x + menuW * 0.01f + iconSize / 2f + (float)(textSize * 5 / 2), (0f - menuH) * 0.2f, 0f);
                        menuText.GetComponent<Text>().fontSize = textSize;
                        // Each listed target code sets both sprites. Only code 1 sets
                        // target_corrosion to 1; the other listed codes set 0. An unlisted code
                        // keeps the old sprites and the old target_corrosion.
                        if (gametarget[t] == 1)
                        {
                            target_corrosion[t] = 1;
                            target_icon[t].GetComponent<Image>().sprite = obs_image1;
                            menuIcon.GetComponent<Image>().sprite = obs_image1;
                        }

                        if (gametarget[t] == 2)
                        {
                            target_corrosion[t] = 0;
                            target_icon[t].GetComponent<Image>().sprite = block_image3;
                            menuIcon.GetComponent<Image>().sprite = block_image3;
                        }

                        if (gametarget[t] == 3)
                        {
                            target_corrosion[t] = 0;
                            target_icon[t].GetComponent<Image>().sprite = block_image5;
                            menuIcon.GetComponent<Image>().sprite = block_image5;
                        }

                        if (gametarget[t] == 4)
                        {
                            target_corrosion[t] = 0;
                            target_icon[t].GetComponent<Image>().sprite = sp_image12;
                            menuIcon.GetComponent<Image>().sprite = sp_image12;
                        }

                        if (gametarget[t] == 10)
                        {
                            target_corrosion[t] = 0;
                            target_icon[t].GetComponent<Image>().sprite = block_image1;
                            menuIcon.GetComponent<Image>().sprite = block_image1;
                        }

                        if (gametarget[t] == 20)
                        {
                            target_corrosion[t] = 0;
                            target_icon[t].GetComponent<Image>().sprite = target_icons1;
                            menuIcon.GetComponent<Image>().sprite = target_icons1;
                        }

                        if (gametarget[t] == 22)
                        {
                            target_corrosion[t] = 0;
                            target_icon[t].GetComponent<Image>().sprite = target_icons4;
                            menuIcon.GetComponent<Image>().sprite = target_image4[6];
                        }

                        if (gametarget[t] == 23)
                        {
                            target_corrosion[t] = 0;
                            target_icon[t].GetComponent<Image>().sprite = target_icons5;
                            menuIcon.GetComponent<Image>().sprite = target_image4[7];
                        }

                        if (gametarget[t] == 30)
                        {
                            target_corrosion[t] = 0;
                            target_icon[t].GetComponent<Image>().sprite = target_icons2;
                            menuIcon.GetComponent<Image>().sprite = target_icons2;
                        }

                        if (gametarget[t] == 32)
                        {
                            target_corrosion[t] = 0;
                            target_icon[t].GetComponent<Image>().sprite = sp_image18;
                            menuIcon.GetComponent<Image>().sprite = target_image4[8];
                        }

                        if (gametarget[t] == 33)
                        {
                            target_corrosion[t] = 0;
                            target_icon[t].GetComponent<Image>().sprite = target_icons8;
                            menuIcon.GetComponent<Image>().sprite = target_image4[10];
                        }

                        if (gametarget[t] == 21)
                        {
                            target_corrosion[t] = 0;
                            target_icon[t].GetComponent<Image>().sprite = target_icons3;
                            menuIcon.GetComponent<Image>().sprite = target_image4[4];
                        }

                        if (gametarget[t] == 24)
                        {
                            target_corrosion[t] = 0;
                            target_icon[t].GetComponent<Image>().sprite = target_icons7;
                            menuIcon.GetComponent<Image>().sprite = target_image4[9];
                        }

                        if (gametarget[t] == 25)
                        {
                            target_corrosion[t] = 0;
                            target_icon[t].GetComponent<Image>().sprite = target_icons8;
                            menuIcon.GetComponent<Image>().sprite = target_image4[10];
                        }

                        // The menu always shows the base count from the detail field, while the
                        // HUD shows gametarget_count, which may come from the round override.
                        int targetNum = int.Parse(targetParts[1]);
                        menuText.GetComponent<Text>().text = string.Empty + targetNum;
                        shownCount++;
                    }
                    else
                    {
                        target_icon[t].gameObject.SetActive(value: false);
                        target_text[t].gameObject.SetActive(value: false);
                    }
                }

                // Goal kind 1 reads its count the same way and uses sprites for colours 1 to 5 and
                // 12. It leaves target_corrosion unchanged.
                if (gameclear_target[t] == 1)
                {
                    string[] targetParts = stageData[column + 1].Split("@"[0]);
                    if (raund_set > 1)
                    {
                        string[] roundParts = roundTargets[t].Split('=');
                        if (roundParts[1] != string.Empty)
                        {
                            gametarget_count[t] = int.Parse(roundParts[1]);
                        }
                        else
                        {
                            gametarget_count[t] = 0;
                        }
                    }
                    else
                    {
                        gametarget_count[t] = int.Parse(targetParts[1]);
                    }

                    if (gametarget_count[t] > 0)
                    {
                        gametarget[t] = int.Parse(targetParts[0]);
                        target_text[t].GetComponent<RectTransform>().sizeDelta = new Vector2(pW, pW);
                        target_text[t].transform.localPosition = new Vector3(w * 0.41f - (float)shownCount * pW, (0f - h) * 0.48f, -1f);
                        target_text[t].text = string.Empty + gametarget_count[t];
                        target_text[t].gameObject.SetActive(value: true);
                        target_text[t].color = new Color(1f, 1f, 1f, 1f);
                        target_text[t].fontSize = (int)(pW * 0.5f);
                        target_icon[t].GetComponent<RectTransform>().sizeDelta = new Vector2(pW, pW);
                        target_icon[t].transform.localPosition = new Vector3(w * 0.41f - (float)shownCount * pW, (0f - h) * 0.44f, -1f);
                        target_icon[t].gameObject.SetActive(value: true);
                        GameObject menuIcon = stage_target_menu.transform.Find("target_" + slot).gameObject;
                        menuIcon.SetActive(value: true);
                        menuIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(iconSize, iconSize);
                        if (gametarget[t] == 1)
                        {
                            target_icon[t].GetComponent<Image>().sprite = sp_image1;
                            menuIcon.GetComponent<Image>().sprite = sp_image1;
                        }

                        if (gametarget[t] == 2)
                        {
                            target_icon[t].GetComponent<Image>().sprite = sp_image2;
                            menuIcon.GetComponent<Image>().sprite = sp_image2;
                        }

                        if (gametarget[t] == 3)
                        {
                            target_icon[t].GetComponent<Image>().sprite = sp_image3;
                            menuIcon.GetComponent<Image>().sprite = sp_image3;
                        }

                        if (gametarget[t] == 4)
                        {
                            target_icon[t].GetComponent<Image>().sprite = sp_image4;
                            menuIcon.GetComponent<Image>().sprite = sp_image4;
                        }

                        if (gametarget[t] == 5)
                        {
                            target_icon[t].GetComponent<Image>().sprite = sp_image5;
                            menuIcon.GetComponent<Image>().sprite = sp_image5;
                        }

                        if (gametarget[t] == 12)
                        {
                            target_icon[t].GetComponent<Image>().sprite = sp_image12;
                            menuIcon.GetComponent<Image>().sprite = sp_image12;
                        }

                        menuIcon.transform.localPosition = new Vector3(iconX, (0f - menuH) * 0.2f, 0f);
                        GameObject menuText = stage_target_menu.transform.Find("taget_text" + slot).gameObject;
                        menuText.SetActive(value: true);
                        menuText.GetComponent<RectTransform>().sizeDelta = new Vector2(textSize * 5, iconSize);
                        menuText.transform.localPosition = new Vector3(menuIcon.transform.localPosition.x + menuW * 0.01f + iconSize / 2f + (float)(textSize * 5 / 2), (0f - menuH) * 0.2f, 0f);
                        menuText.GetComponent<Text>().fontSize = textSize;
                        int targetNum = int.Parse(targetParts[1]);
                        menuText.GetComponent<Text>().text = string.Empty + targetNum;
                        shownCount++;
                    }
                    else
                    {
                        target_icon[t].gameObject.SetActive(value: false);
                        target_text[t].gameObject.SetActive(value: false);
                    }
                }

                // Goal kind 2 uses panel_backcount as its count. A round value of "0" sets
                // panel_backcount itself to 0, which hides the goal. An empty round piece gives 0,
                // and any other round value keeps the counted cells. With a count of 0 the pieces
                // stay hidden from the reset above.
                if (gameclear_target[t] == 2)
                {
                    string[] targetParts = stageData[column + 1].Split("@"[0]);
                    if (raund_set > 1)
                    {
                        string[] roundParts = roundTargets[t].Split('=');
                        if (roundParts[1] != string.Empty)
                        {
                            if (roundParts[1] == "0")
                            {
                                panel_backcount = 0;
                            }

                            gametarget_count[t] = panel_backcount;
                        }
                        else
                        {
                            gametarget_count[t] = 0;
                        }
                    }
                    else
                    {
                        gametarget_count[t] = panel_backcount;
                    }

                    if (gametarget_count[t] > 0)
                    {
                        gametarget[t] = int.Parse(targetParts[0]);
                        // The HUD shows panel_backcount, and the menu shows a fixed text label
                        // instead of a number.
                        target_text[t].text = string.Empty + panel_backcount;
                        target_text[t].GetComponent<RectTransform>().sizeDelta = new Vector2(pW, pW);
                        target_text[t].transform.localPosition = new Vector3(w * 0.41f - (float)shownCount * pW, (0f - h) * 0.48f, -1f);
                        target_text[t].gameObject.SetActive(value: true);
                        target_text[t].fontSize = (int)(pW * 0.5f);
                        target_text[t].color = new Color(1f, 1f, 1f, 1f);
                        target_icon[t].GetComponent<RectTransform>().sizeDelta = new Vector2(pW, pW);
                        target_icon[t].transform.localPosition = new Vector3(w * 0.41f - (float)shownCount * pW, (0f - h) * 0.44f, -1f);
                        target_icon[t].gameObject.SetActive(value: true);
                        target_icon[t].GetComponent<RectTransform>().sizeDelta = new Vector2(pW, pW);
                        target_icon[t].transform.localPosition = new Vector3(w * 0.41f - (float)shownCount * pW, (0f - h) * 0.44f, -1f);
                        target_icon[t].gameObject.SetActive(value: true);
                        target_icon[t].GetComponent<Image>().sprite = backPanelImg1;
                        GameObject menuIcon = stage_target_menu.transform.Find("target_" + slot).gameObject;
                        menuIcon.SetActive(value: true);
                        menuIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(iconSize, iconSize);
                        menuIcon.GetComponent<Image>().sprite = backPanelImg1;
                        menuIcon.transform.localPosition = new Vector3(iconX, (0f - menuH) * 0.2f, 0f);
                        GameObject menuText = stage_target_menu.transform.Find("taget_text" + slot).gameObject;
                        menuText.SetActive(value: true);
                        menuText.GetComponent<RectTransform>().sizeDelta = new Vector2(textSize * 5, iconSize);
                        menuText.transform.localPosition = new Vector3(menuIcon.transform.localPosition.x + menuW * 0.01f + iconSize / 2f + (float)(textSize * 5 / 2), (0f - menuH) * 0.2f, 0f);
                        menuText.GetComponent<Text>().fontSize = textSize;
                        menuText.GetComponent<Text>().text = "全て塗る";
                        shownCount++;
                    }
                }

                // Goal kind 3 reads its count like kinds 1 and 4 and also stores it in
                // stage_ipanel_max. Only target code 1 gets a sprite (sp_image11).
                if (gameclear_target[t] == 3)
                {
                    string[] targetParts = stageData[column + 1].Split("@"[0]);
                    if (raund_set > 1)
                    {
                        string[] roundParts = roundTargets[t].Split('=');
                        if (roundParts[1] != string.Empty)
                        {
                            gametarget_count[t] = int.Parse(roundParts[1]);
                        }
                        else
                        {
                            gametarget_count[t] = 0;
                        }
                    }
                    else
                    {
                        gametarget_count[t] = int.Parse(targetParts[1]);
                    }

                    if (gametarget_count[t] > 0)
                    {
                        gametarget[t] = int.Parse(targetParts[0]);
                        target_text[t].GetComponent<RectTransform>().sizeDelta = new Vector2(pW, pW);
                        target_text[t].transform.localPosition = new Vector3(w * 0.41f - (float)shownCount * pW, (0f - h) * 0.48f, -1f);
                        target_text[t].text = string.Empty + gametarget_count[t];
                        target_text[t].gameObject.SetActive(value: true);
                        target_text[t].fontSize = (int)(pW * 0.5f);
                        target_text[t].color = new Color(1f, 1f, 1f, 1f);
                        target_icon[t].GetComponent<RectTransform>().sizeDelta = new Vector2(pW, pW);
                        target_icon[t].transform.localPosition = new Vector3(w * 0.41f - (float)shownCount * pW, (0f - h) * 0.44f, -1f);
                        target_icon[t].gameObject.SetActive(value: true);
                        stage_ipanel_max = gametarget_count[t];
                        GameObject menuIcon = stage_target_menu.transform.Find("target_" + slot).gameObject;
                        menuIcon.SetActive(value: true);
                        menuIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(iconSize, iconSize);
                        menuIcon.transform.localPosition = new Vector3(iconX, (0f - menuH) * 0.2f, 0f);
                        GameObject menuText = stage_target_menu.transform.Find("taget_text" + slot).gameObject;
                        menuText.SetActive(value: true);
                        menuText.GetComponent<RectTransform>().sizeDelta = new Vector2(textSize * 5, iconSize);
                        menuText.transform.localPosition = new Vector3(menuIcon.transform.localPosition.x + menuW * 0.01f + iconSize / 2f + (float)(textSize * 5 / 2), (0f - menuH) * 0.2f, 0f);
                        menuText.GetComponent<Text>().fontSize = textSize;
                        int targetNum = int.Parse(targetParts[1]);
                        menuText.GetComponent<Text>().text = string.Empty + targetNum;
                        if (gametarget[t] == 1)
                        {
                            target_icon[t].GetComponent<Image>().sprite = sp_image11;
                            menuIcon.GetComponent<Image>().sprite = sp_image11;
                        }

                        shownCount++;
                    }
                    else
                    {
                        target_icon[t].gameObject.SetActive(value: false);
                        target_text[t].gameObject.SetActive(value: false);
                    }
                }

                // Each slot with a goal moves iconX right by iconSize / 2 + 0.05 * menuW +
                // textSize * 5; for w 1000 that step is 320.
                if (gameclear_target[t] > 0)
                {
                    iconX += iconSize / 2f + menuW * 0.05f + (float)(textSize * 5);
                }
            }
        }

        // emptyCell is 10 by 10, so indexing it holds only while MAX_X and MAX_Y are at most 10.
        // It marks every cell whose back panel was hidden, which at this point means only cells
        // removed with -1.
        int[,] emptyCell = new int[10, 10];
        for (int x = 0; x < MAX_X; x++)
        {
            for (int y = 0; y < MAX_Y; y++)
            {
                if (!_bpanel[bpanel_count[x, y]].activeSelf)
                {
                    emptyCell[x, y] = 1;
                }
            }
        }

        // Each hole gets its back panel back under back_waku and active. Its edges move to ±0.4,
        // its corners go to ±0.35 hidden, its shadows and background are hidden, and its kabar
        // bars are hidden but given the parity sprite. The checks below then draw frame pieces
        // only toward playable neighbours.
        for (int x = 0; x < MAX_X; x++)
        {
            for (int y = 0; y < MAX_Y; y++)
            {
                if (!_bpanel[bpanel_count[x, y]].activeSelf)
                {
                    _bpanel[bpanel_count[x, y]].transform.SetParent(back_waku.transform, worldPositionStays: true);
                    _bpanel[bpanel_count[x, y]].SetActive(value: true);
                    GameObject top = _bpanel[bpanel_count[x, y]].transform.Find("top").gameObject;
                    top.SetActive(value: true);
                    top.transform.localPosition = new Vector3(0f, 0.4f, 0f);
                    GameObject left = _bpanel[bpanel_count[x, y]].transform.Find("left").gameObject;
                    left.SetActive(value: true);
                    left.transform.localPosition = new Vector3(-0.4f, 0f, 0f);
                    GameObject right = _bpanel[bpanel_count[x, y]].transform.Find("right").gameObject;
                    right.SetActive(value: true);
                    right.transform.localPosition = new Vector3(0.4f, 0f, 0f);
                    GameObject bottom = _bpanel[bpanel_count[x, y]].transform.Find("bottom").gameObject;
                    bottom.SetActive(value: true);
                    bottom.transform.localPosition = new Vector3(0f, -0.4f, 0f);
                    GameObject corner1 = _bpanel[bpanel_count[x, y]].transform.Find("kado1").gameObject;
                    corner1.SetActive(value: false);
                    corner1.transform.localPosition = new Vector3(-0.35f, -0.35f, 0f);
                    GameObject corner2 = _bpanel[bpanel_count[x, y]].transform.Find("kado2").gameObject;
                    corner2.SetActive(value: false);
                    corner2.transform.localPosition = new Vector3(-0.35f, 0.35f, 0f);
                    GameObject corner3 = _bpanel[bpanel_count[x, y]].transform.Find("kado3").gameObject;
                    corner3.SetActive(value: false);
                    corner3.transform.localPosition = new Vector3(0.35f, 0.35f, 0f);
                    GameObject corner4 = _bpanel[bpanel_count[x, y]].transform.Find("kado4").gameObject;
                    corner4.SetActive(value: false);
                    corner4.transform.localPosition = new Vector3(0.35f, -0.35f, 0f);
                    GameObject shadowB = _bpanel[bpanel_count[x, y]].transform.Find("shadow_b").gameObject;
                    shadowB.SetActive(value: false);
                    GameObject shadowR = _bpanel[bpanel_count[x, y]].transform.Find("shadow_r").gameObject;
                    shadowR.SetActive(value: false);
                    GameObject shadowRB = _bpanel[bpanel_count[x, y]].transform.Find("shadow_rb").gameObject;
                    shadowRB.SetActive(value: false);
                    GameObject mainBack = _bpanel[bpanel_count[x, y]].transform.Find("main_back2").gameObject;
                    mainBack.SetActive(value: false);
                    GameObject topBar = _bpanel[bpanel_count[x, y]].transform.Find("top_kabar").gameObject;
                    topBar.SetActive(value: false);
                    GameObject bottomBar = _bpanel[bpanel_count[x, y]].transform.Find("bottom_kabar").gameObject;
                    bottomBar.SetActive(value: false);
                    GameObject leftBar = _bpanel[bpanel_count[x, y]].transform.Find("left_kabar").gameObject;
                    leftBar.SetActive(value: false);
                    GameObject rightBar = _bpanel[bpanel_count[x, y]].transform.Find("right_kabar").gameObject;
                    rightBar.SetActive(value: false);
                    if (bpanel_count[x, y] % 2 == 0)
                    {
                        topBar.GetComponent<SpriteRenderer>().sprite = backp_1;
                        bottomBar.GetComponent<SpriteRenderer>().sprite = backp_1;
                        leftBar.GetComponent<SpriteRenderer>().sprite = backp_1;
                        rightBar.GetComponent<SpriteRenderer>().sprite = backp_1;
                    }
                    else
                    {
                        topBar.GetComponent<SpriteRenderer>().sprite = backp_2;
                        bottomBar.GetComponent<SpriteRenderer>().sprite = backp_2;
                        leftBar.GetComponent<SpriteRenderer>().sprite = backp_2;
                        rightBar.GetComponent<SpriteRenderer>().sprite = backp_2;
                    }

                    // The bottom edge stays only if the cell below exists and is playable, and
                    // then the bottom bar is shown too. At the board edge it is hidden. The top
                    // edge follows the same rule upward.
                    if (y - 1 >= 0)
                    {
                        if (emptyCell[x, y - 1] == 1)
                        {
                            bottom.SetActive(value: false);
                        }
                        else
                        {
                            bottomBar.SetActive(value: true);
                        }
                    }
                    else
                    {
                        bottom.SetActive(value: false);
                    }

                    if (y + 1 <= MAIN_MOVE_MAX_Y)
                    {
                        if (emptyCell[x, y + 1] == 1)
                        {
                            top.SetActive(value: false);
                        }
                        else
                        {
                            topBar.SetActive(value: true);
                        }
                    }
                    else
                    {
                        top.SetActive(value: false);
                    }

                    // When the left neighbour is playable, corners are placed at the left end. At
                    // the top row, kado2 moves to (-0.45, 0.55) and turns -90. If the cell above
                    // is also a hole, kado2 is placed the same way only when the upper-left cell
                    // is a hole too. If the cell above is playable, kado2 is shown at its default
                    // (-0.35, 0.35).
                    if (x - 1 >= 0)
                    {
                        if (emptyCell[x - 1, y] == 1)
                        {
                            left.SetActive(value: false);
                        }
                        else
                        {
                            if (y == MAIN_MOVE_MAX_Y)
                            {
                                corner2.SetActive(value: true);
                                corner2.transform.localPosition = new Vector3(-0.45f, 0.55f, 0f);
                                corner2.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
                            }
                            else if (y < MAIN_MOVE_MAX_Y)
                            {
                                if (emptyCell[x, y + 1] == 1)
                                {
                                    if (emptyCell[x - 1, y + 1] == 1)
                                    {
                                        corner2.SetActive(value: true);
                                        corner2.transform.localPosition = new Vector3(-0.45f, 0.55f, 0f);
                                        corner2.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
                                    }
                                }
                                else
                                {
                                    corner2.SetActive(value: true);
                                }
                            }

                            // kado1 mirrors this at the bottom: at y 0, or when the cells below
                            // and below-left are both holes, it goes to (-0.45, -0.55) turned 180.
                            // When the cell below is playable, it shows at its default spot.
                            if (y == 0)
                            {
                                corner1.SetActive(value: true);
                                corner1.transform.localPosition = new Vector3(-0.45f, -0.55f, 0f);
                                corner1.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
                            }
                            else if (0 < y && emptyCell[x, y - 1] == 1)
                            {
                                if (emptyCell[x - 1, y - 1] == 1)
                                {
                                    corner1.SetActive(value: true);
                                    corner1.transform.localPosition = new Vector3(-0.45f, -0.55f, 0f);
                                    corner1.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
                                }
                            }
                            else
                            {
                                corner1.SetActive(value: true);
                            }
                        }
                    }
                    else
                    {
                        left.SetActive(value: false);
                        if (y < MAIN_MOVE_MAX_Y)
                        {
                            if (emptyCell[x, y + 1] != 1)
                            {
                                corner2.SetActive(value: true);
                                corner2.transform.localPosition = new Vector3(-0.55f, 0.45f, 0f);
                                corner2.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
                            }
                        }

                        if (0 < y)
                        {
                            if (emptyCell[x, y - 1] != 1)
                            {
                                corner1.SetActive(value: true);
                                corner1.transform.localPosition = new Vector3(-0.55f, -0.45f, 0f);
                                corner1.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                            }
                        }
                    }

                    // The right side mirrors the left, using kado3 and kado4 and the right-hand
                    // diagonal cells.
                    if (x + 1 <= MAIN_MOVE_MAX_X)
                    {
                        if (emptyCell[x + 1, y] == 1)
                        {
                            right.SetActive(value: false);
                        }
                        else
                        {
                            if (y == MAIN_MOVE_MAX_Y)
                            {
                                corner3.SetActive(value: true);
                                corner3.transform.localPosition = new Vector3(0.45f, 0.55f, 0f);
                                corner3.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                            }
                            else if (y < MAIN_MOVE_MAX_Y)
                            {
                                if (emptyCell[x, y + 1] == 1)
                                {
                                    if (emptyCell[x + 1, y + 1] == 1)
                                    {
                                        corner3.SetActive(value: true);
                                        corner3.transform.localPosition = new Vector3(0.45f, 0.55f, 0f);
                                        corner3.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                                    }
                                }
                                else
                                {
                                    corner3.transform.localPosition = new Vector3(0.35f, 0.35f, 0f);
                                    corner3.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
                                    corner3.SetActive(value: true);
                                }
                            }

                            if (y == 0)
                            {
                                corner4.SetActive(value: true);
                                corner4.transform.localPosition = new Vector3(0.45f, -0.55f, 0f);
                                corner4.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
                            }
                            else if (0 < y && emptyCell[x, y - 1] == 1)
                            {
                                if (emptyCell[x + 1, y - 1] == 1)
                                {
                                    corner4.SetActive(value: true);
                                    corner4.transform.localPosition = new Vector3(0.45f, -0.55f, 0f);
                                    corner4.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
                                }
                            }
                            else
                            {
                                corner4.SetActive(value: true);
                            }
                        }
                    }
                    else
                    {
                        right.SetActive(value: false);
                        if (y < MAIN_MOVE_MAX_Y)
                        {
                            if (emptyCell[x, y + 1] != 1)
                            {
                                corner3.SetActive(value: true);
                                corner3.transform.localPosition = new Vector3(0.55f, 0.45f, 0f);
                                corner3.transform.rotation = Quaternion.Euler(0f, 0f, -180f);
                            }
                        }

                        if (0 < y)
                        {
                            if (emptyCell[x, y - 1] != 1)
                            {
                                corner4.SetActive(value: true);
                                corner4.transform.localPosition = new Vector3(0.55f, -0.45f, 0f);
                                corner4.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
                            }
                        }
                    }

                    // Fits the left edge between its corners. Each active corner adds its |y|
                    // minus 0.15 to the length. For example, corners at ±0.55 give 0.4 + 0.4 = 0.8
                    // centred at 0, and default corners at ±0.35 give 0.4 centred at 0.
                    if (left.activeSelf)
                    {
                        leftBar.SetActive(value: true);
                        float length = 0f;
                        float lowY = 0f;
                        float highY = 0f;
                        if (corner2.activeSelf)
                        {
                            length += corner2.transform.localPosition.y - 0.15f;
                            highY = corner2.transform.localPosition.y;
                        }

                        if (corner1.activeSelf)
                        {
                            length += corner1.transform.localPosition.y * -1f - 0.15f;
                            lowY = corner1.transform.localPosition.y * -1f;
                        }

                        if (corner1.activeSelf && corner2.activeSelf)
                        {
                            left.transform.localScale = new Vector3(length, 0.2f, 1f);
                            left.transform.localPosition = new Vector3(-0.4f, (highY - lowY) / 2f, 0f);
                        }
                        else if (corner1.activeSelf)
                        {
                            if (0.5f < lowY)
                            {
                                left.transform.localScale = new Vector3(1f - (lowY - 0.5f) * 2f, 0.2f, 1f);
                                left.transform.localPosition = new Vector3(-0.4f, lowY - 0.5f, 0f);
                            }
                            else
                            {
                                left.transform.localScale = new Vector3(1f - (0.5f - lowY) * 2f, 0.2f, 1f);
                                left.transform.localPosition = new Vector3(-0.4f, 0.5f - lowY, 0f);
                            }
                        }
                        else if (corner2.activeSelf)
                        {
                            if (0.5f < highY)
                            {
                                left.transform.localScale = new Vector3(1f - (highY - 0.5f) * 2f, 0.2f, 1f);
                                left.transform.localPosition = new Vector3(-0.4f, 0.5f - highY, 0f);
                            }
                            else
                            {
                                left.transform.localScale = new Vector3(1f - (0.5f - highY) * 2f, 0.2f, 1f);
                                left.transform.localPosition = new Vector3(-0.4f, highY - 0.5f, 0f);
                            }
                        }
                        else if (!corner1.activeSelf && !corner2.activeSelf)
                        {
                            left.transform.localScale = new Vector3(1f, 0.2f, 1f);
                            left.transform.localPosition = new Vector3(-0.4f, 0f, 0f);
                        }
                    }

                    // The right edge is fitted the same way between kado4 below and kado3 above.
                    if (right.activeSelf)
                    {
                        rightBar.SetActive(value: true);
                        float length = 0f;
                        float lowY = 0f;
                        float highY = 0f;
                        if (corner3.activeSelf)
                        {
                            length += corner3.transform.localPosition.y - 0.15f;
                            highY = corner3.transform.localPosition.y;
                        }

                        if (corner4.activeSelf)
                        {
                            length += corner4.transform.localPosition.y * -1f - 0.15f;
                            lowY = corner4.transform.localPosition.y * -1f;
                        }

                        if (corner4.activeSelf && corner3.activeSelf)
                        {
                            right.transform.localScale = new Vector3(length, 0.2f, 1f);
                            right.transform.localPosition = new Vector3(0.4f, (highY - lowY) / 2f, 0f);
                        }
                        else if (corner4.activeSelf)
                        {
                            if (0.5f < lowY)
                            {
                                right.transform.localScale = new Vector3(1f - (lowY - 0.5f) * 2f, 0.2f, 1f);
                                right.transform.localPosition = new Vector3(0.4f, lowY - 0.5f, 0f);
                            }
                            else
                            {
                                right.transform.localScale = new Vector3(1f - (0.5f - lowY) * 2f, 0.2f, 1f);
                                right.transform.localPosition = new Vector3(0.4f, 0.5f - lowY, 0f);
                            }
                        }
                        else if (corner3.activeSelf)
                        {
                            if (0.5f < highY)
                            {
                                right.transform.localScale = new Vector3(1f - (highY - 0.5f) * 2f, 0.2f, 1f);
                                right.transform.localPosition = new Vector3(0.4f, 0.5f - highY, 0f);
                            }
                            else
                            {
                                right.transform.localScale = new Vector3(1f - (0.5f - highY) * 2f, 0.2f, 1f);
                                right.transform.localPosition = new Vector3(0.4f, highY - 0.5f, 0f);
                            }
                        }
                        else if (!corner4.activeSelf && !corner3.activeSelf)
                        {
                            right.transform.localScale = new Vector3(1f, 0.2f, 1f);
                            right.transform.localPosition = new Vector3(0.4f, 0f, 0f);
                        }
                    }

                    // The top edge is fitted the same way along x between kado2 on the left and
                    // kado3 on the right, using each corner's |x|.
                    if (top.activeSelf)
                    {
                        float length = 0f;
                        float leftX = 0f;
                        float rightX = 0f;
                        if (corner3.activeSelf)
                        {
                            length += corner3.transform.localPosition.x - 0.15f;
                            rightX = corner3.transform.localPosition.x;
                        }

                        if (corner2.activeSelf)
                        {
                            length += corner2.transform.localPosition.x * -1f - 0.15f;
                            leftX = corner2.transform.localPosition.x * -1f;
                        }

                        if (corner2.activeSelf && corner3.activeSelf)
                        {
                            top.transform.localScale = new Vector3(length, 0.2f, 1f);
                            top.transform.localPosition = new Vector3((rightX - leftX) / 2f, 0.4f, 0f);
                        }
                        else if (corner2.activeSelf)
                        {
                            if (0.5f < leftX)
                            {
                                top.transform.localScale = new Vector3(1f - (leftX - 0.5f) * 2f, 0.2f, 1f);
                                top.transform.localPosition = new Vector3(leftX - 0.5f, 0.4f, 0f);
                            }
                            else
                            {
                                top.transform.localScale = new Vector3(1f - (0.5f - leftX) * 2f, 0.2f, 1f);
                                top.transform.localPosition = new Vector3(0.5f - leftX, 0.4f, 0f);
                            }
                        }
                        else if (corner3.activeSelf)
                        {
                            if (0.5f < rightX)
                            {
                                top.transform.localScale = new Vector3(1f - (rightX - 0.5f) * 2f, 0.2f, 1f);
                                top.transform.localPosition = new Vector3(0.5f - rightX, 0.4f, 0f);
                            }
                            else
                            {
                                top.transform.localScale = new Vector3(1f - (0.5f - rightX) * 2f, 0.2f, 1f);
                                top.transform.localPosition = new Vector3(rightX - 0.5f, 0.4f, 0f);
                            }
                        }
                        else if (!corner2.activeSelf && !corner3.activeSelf)
                        {
                            top.transform.localScale = new Vector3(1f, 0.2f, 1f);
                            top.transform.localPosition = new Vector3(0f, 0.4f, 0f);
                        }
                    }

                    // The bottom edge is fitted along x between kado1 and kado4 with the same
                    // formula.
                    if (bottom.activeSelf)
                    {
                        float length = 0f;
                        float leftX = 0f;
                        float rightX = 0f;
                        if (corner4.activeSelf)
                        {
                            length += corner4.transform.localPosition.x - 0.15f;
                            rightX = corner4.transform.localPosition.x;
                        }

                        if (corner1.activeSelf)
                        {
                            length += corner1.transform.localPosition.x * -1f - 0.15f;
                            leftX = corner1.transform.localPosition.x * -1f;
                        }

                        if (corner1.activeSelf && corner4.activeSelf)
                        {
                            bottom.transform.localScale = new Vector3(length, 0.2f, 1f);
                            bottom.transform.localPosition = new Vector3((rightX - leftX) / 2f, -0.4f, 0f);
                        }
                        else if (corner1.activeSelf)
                        {
                            if (0.5f < leftX)
                            {
                                bottom.transform.localScale = new Vector3(1f - (leftX - 0.5f) * 2f, 0.2f, 1f);
                                bottom.transform.localPosition = new Vector3(leftX - 0.5f, -0.4f, 0f);
                            }
                            else
                            {
                                bottom.transform.localScale = new Vector3(1f - (0.5f - leftX) * 2f, 0.2f, 1f);
                                bottom.transform.localPosition = new Vector3(0.5f - leftX, -0.4f, 0f);
                            }
                        }
                        else if (corner4.activeSelf)
                        {
                            if (0.5f < rightX)
                            {
                                bottom.transform.localScale = new Vector3(1f - (rightX - 0.5f) * 2f, 0.2f, 1f);
                                bottom.transform.localPosition = new Vector3(0.5f - rightX, -0.4f, 0f);
                            }
                            else
                            {
                                bottom.transform.localScale = new Vector3(1f - (0.5f - rightX) * 2f, 0.2f, 1f);
                                bottom.transform.localPosition = new Vector3(rightX - 0.5f, -0.4f, 0f);
                            }
                        }
                        else if (!corner1.activeSelf && !corner4.activeSelf)
                        {
                            bottom.transform.localScale = new Vector3(1f, 0.2f, 1f);
                            bottom.transform.localPosition = new Vector3(0f, -0.4f, 0f);
                        }
                    }
                }
            }
        }

        // Final layout pass: it places warp markers, shows pouches and trims frame edges where
        // they meet corner pieces of nearby holes.
        for (int x = 0; x < MAX_X; x++)
        {
            for (int y = 0; y < MAX_Y; y++)
            {
                GameObject warp = _bpanel_obj[panelToDrawable[x, y]].transform.Find("warp").gameObject;
                // At a warp source the marker goes on the edge given by move_panel: 1 on the left
                // and 2 on the right (turned 90), 3 on the top and 4 on the bottom (turned 0). Any
                // other code leaves the marker where the prefab put it.
                if (warp_block[x, y] == 1)
                {
                    warp.SetActive(value: true);
                    if (move_panel[x, y] == 1)
                    {
                        warp.transform.localPosition = new Vector3(-0.5f, 0f, 0f);
                        warp.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
                    }

                    if (move_panel[x, y] == 2)
                    {
                        warp.transform.localPosition = new Vector3(0.5f, 0f, 0f);
                        warp.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
                    }

                    if (move_panel[x, y] == 3)
                    {
                        warp.transform.localPosition = new Vector3(0f, 0.5f, 0f);
                        warp.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }

                    if (move_panel[x, y] == 4)
                    {
                        warp.transform.localPosition = new Vector3(0f, -0.5f, 0f);
                        warp.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                }

                // At a warp destination, direction 4 or 0 puts the marker on the top edge and 3 on
                // the bottom. move_panel 2 and 1 are checked after those and move it to the left
                // or right edge instead.
                if (warp_block[x, y] == 2)
                {
                    warp.SetActive(value: true);
                    if (worp_move_panel[x, y] == 4 || worp_move_panel[x, y] == 0)
                    {
                        warp.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                        warp.transform.localPosition = new Vector3(0f, 0.5f, 0f);
                    }

                    if (worp_move_panel[x, y] == 3)
                    {
                        warp.transform.localPosition = new Vector3(0f, -0.5f, 0f);
                        warp.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }

                    if (move_panel[x, y] == 2)
                    {
                        warp.transform.localPosition = new Vector3(-0.5f, 0f, 0f);
                        warp.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
                    }

                    if (move_panel[x, y] == 1)
                    {
                        warp.transform.localPosition = new Vector3(0.5f, 0f, 0f);
                        warp.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
                    }
                }

                // The pouch is shown for every cell marked for item shoot, including cells marked
                // by the fallback.
                GameObject itemPouch = _bpanel_obj[bpanel_count[x, y]].transform.Find("item_pouch").gameObject;
                if (stage_item_shoot[x, y] == 1)
                {
                    itemPouch.SetActive(value: true);
                }

                GameObject top = _bpanel[bpanel_count[x, y]].transform.Find("top").gameObject;
                GameObject bottom = _bpanel[bpanel_count[x, y]].transform.Find("bottom").gameObject;
                GameObject right = _bpanel[bpanel_count[x, y]].transform.Find("right").gameObject;
                GameObject left = _bpanel[bpanel_count[x, y]].transform.Find("left").gameObject;
                GameObject corner1 = _bpanel[bpanel_count[x, y]].transform.Find("kado1").gameObject;
                GameObject corner2 = _bpanel[bpanel_count[x, y]].transform.Find("kado2").gameObject;
                GameObject corner3 = _bpanel[bpanel_count[x, y]].transform.Find("kado3").gameObject;
                GameObject corner4 = _bpanel[bpanel_count[x, y]].transform.Find("kado4").gameObject;
                // On a playable cell the only active edges are outer-board ones from the frame
                // pass. An edge is shortened when a corner sits at either end, whether its own or
                // a neighbouring hole's. With corners at both ends it becomes 0.8 long at ±0.6;
                // with one, it becomes 0.9 long and shifted 0.05 away from that end.
                if (emptyCell[x, y] != 1)
                {
                    if (left.activeSelf)
                    {
                        bool lowCorner = corner1.activeSelf;
                        bool highCorner = corner2.activeSelf;
                        if (x - 1 >= 0)
                        {
                            GameObject neighborCorner4 = _bpanel[bpanel_count[x - 1, y]].transform.Find("kado4").gameObject;
                            GameObject neighborCorner3 = _bpanel[bpanel_count[x - 1, y]].transform.Find("kado3").gameObject;
                            if (neighborCorner4.activeSelf)
                            {
                                lowCorner = true;
                            }

                            if (neighborCorner3.activeSelf)
                            {
                                highCorner = true;
                            }
                        }

                        if (0 <= y - 1 && emptyCell[x, y - 1] == 1)
                        {
                            GameObject belowCorner = _bpanel[bpanel_count[x, y - 1]].transform.Find("kado2").gameObject;
                            if (belowCorner.activeSelf)
                            {
                                lowCorner = true;
                            }
                        }

                        if (y + 1 <= MAIN_MOVE_MAX_Y && emptyCell[x, y + 1] == 1)
                        {
                            GameObject aboveCorner = _bpanel[bpanel_count[x, y + 1]].transform.Find("kado1").gameObject;
                            if (aboveCorner.activeSelf)
                            {
                                highCorner = true;
                            }
                        }

                        if (lowCorner && highCorner)
                        {
                            left.transform.localPosition = new Vector3(-0.6f, 0f, 0f);
                            left.transform.localScale = new Vector3(0.8f, 0.2f, 1f);
                        }
                        else if (lowCorner)
                        {
                            left.transform.localPosition = new Vector3(-0.6f, 0.05f, 0f);
                            left.transform.localScale = new Vector3(0.9f, 0.2f, 1f);
                        }
                        else if (highCorner)
                        {
                            left.transform.localPosition = new Vector3(-0.6f, -0.05f, 0f);
                            left.transform.localScale = new Vector3(0.9f, 0.2f, 1f);
                        }
                    }

                    if (bottom.activeSelf)
                    {
                        bool leftCorner = corner1.activeSelf;
                        bool rightCorner = corner4.activeSelf;
                        if (x - 1 >= 0 && emptyCell[x - 1, y] == 1)
                        {
                            GameObject neighborCorner = _bpanel[bpanel_count[x - 1, y]].transform.Find("kado4").gameObject;
                            if (neighborCorner.activeSelf)
                            {
                                leftCorner = true;
                            }
                        }

                        if (x + 1 <= MAIN_MOVE_MAX_X && emptyCell[x + 1, y] == 1)
                        {
                            GameObject neighborCorner = _bpanel[bpanel_count[x + 1, y]].transform.Find("kado1").gameObject;
                            if (neighborCorner.activeSelf)
                            {
                                rightCorner = true;
                            }
                        }

                        if (leftCorner && rightCorner)
                        {
                            bottom.transform.localPosition = new Vector3(0f, -0.6f, 0f);
                            bottom.transform.localScale = new Vector3(0.8f, 0.2f, 1f);
                        }
                        else if (leftCorner)
                        {
                            bottom.transform.localPosition = new Vector3(0.05f, -0.6f, 0f);
                            bottom.transform.localScale = new Vector3(0.9f, 0.2f, 1f);
                        }
                        else if (rightCorner)
                        {
                            bottom.transform.localPosition = new Vector3(-0.05f, -0.6f, 0f);
                            bottom.transform.localScale = new Vector3(0.9f, 0.2f, 1f);
                        }
                    }

                    if (right.activeSelf)
                    {
                        bool highCorner = corner3.activeSelf;
                        bool lowCorner = corner4.activeSelf;
                        if (0 <= y - 1 && emptyCell[x, y - 1] == 1)
                        {
                            GameObject belowCorner = _bpanel[bpanel_count[x, y - 1]].transform.Find("kado3").gameObject;
                            if (belowCorner.activeSelf)
                            {
                                lowCorner = true;
                            }
                        }

                        if (y + 1 <= MAIN_MOVE_MAX_Y && emptyCell[x, y + 1] == 1)
                        {
                            GameObject aboveCorner = _bpanel[bpanel_count[x, y + 1]].transform.Find("kado4").gameObject;
                            if (aboveCorner.activeSelf)
                            {
                                highCorner = true;
                            }
                        }

                        if (highCorner && lowCorner)
                        {
                            right.transform.localPosition = new Vector3(0.6f, 0f, 0f);
                            right.transform.localScale = new Vector3(0.8f, 0.2f, 1f);
                        }
                        else if (highCorner)
                        {
                            right.transform.localPosition = new Vector3(0.6f, -0.05f, 0f);
                            right.transform.localScale = new Vector3(0.9f, 0.2f, 1f);
                        }
                        else if (lowCorner)
                        {
                            right.transform.localPosition = new Vector3(0.6f, 0.05f, 0f);
                            right.transform.localScale = new Vector3(0.9f, 0.2f, 1f);
                        }
                    }

                    if (top.activeSelf)
                    {
                        bool leftCorner = corner2.activeSelf;
                        bool rightCorner = corner3.activeSelf;
                        if (x - 1 >= 0 && emptyCell[x - 1, y] == 1)
                        {
                            GameObject neighborCorner = _bpanel[bpanel_count[x - 1, y]].transform.Find("kado3").gameObject;
                            if (neighborCorner.activeSelf)
                            {
                                leftCorner = true;
                            }
                        }

                        if (x + 1 <= MAIN_MOVE_MAX_X && emptyCell[x + 1, y] == 1)
                        {
                            GameObject neighborCorner = _bpanel[bpanel_count[x + 1, y]].transform.Find("kado2").gameObject;
                            if (neighborCorner.activeSelf)
                            {
                                rightCorner = true;
                            }
                        }

                        if (leftCorner && rightCorner)
                        {
                            top.transform.localPosition = new Vector3(0f, 0.6f, 0f);
                            top.transform.localScale = new Vector3(0.8f, 0.2f, 1f);
                        }
                        else if (rightCorner)
                        {
                            top.transform.localPosition = new Vector3(-0.05f, 0.6f, 0f);
                            top.transform.localScale = new Vector3(0.9f, 0.2f, 1f);
                        }
                        else if (leftCorner)
                        {
                            top.transform.localPosition = new Vector3(0.05f, 0.6f, 0f);
                            top.transform.localScale = new Vector3(0.9f, 0.2f, 1f);
                        }
                    }
                }
                else
                {
                    GameObject topBar = _bpanel[bpanel_count[x, y]].transform.Find("top_kabar").gameObject;
                    GameObject bottomBar = _bpanel[bpanel_count[x, y]].transform.Find("bottom_kabar").gameObject;
                    if (top.activeSelf && 0 <= x - 1 && x + 1 <= MAIN_MOVE_MAX_X && 0 <= y - 1 && y + 1 <= MAIN_MOVE_MAX_Y)
                    {
                        GameObject upperLeft = _bpanel[bpanel_count[x - 1, y + 1]].transform.Find("kado4").gameObject;
                        if (emptyCell[x - 1, y] == 1 && upperLeft.activeSelf)
                        {
                            // The top bar is hidden in that case unless kado2 is active; the
                            // bottom bar below uses kado1 the same way.
                            if (!corner2.activeSelf)
                            {
                                topBar.SetActive(value: false);
                            }

                            if (0.6f < top.transform.localScale.x)
                            {
                                top.transform.localScale -= new Vector3(0.1f, 0f, 0f);
                                if (top.transform.localScale.x % 2f == 0f)
                                {
                                    top.transform.localPosition = new Vector3(0f, 0.4f, 0f);
                                }
                                else
                                {
                                    top.transform.localPosition += new Vector3(0.05f, 0f, 0f);
                                }
                            }
                        }

                        GameObject upperRight = _bpanel[bpanel_count[x + 1, y + 1]].transform.Find("kado1").gameObject;
                        if (emptyCell[x + 1, y] == 1 && upperRight.activeSelf)
                        {
                            if (!corner2.activeSelf)
                            {
                                topBar.SetActive(value: false);
                            }

                            if (0.6f < top.transform.localScale.x)
                            {
                                top.transform.localScale -= new Vector3(0.1f, 0f, 0f);
                                if (top.transform.localScale.x % 2f == 0f)
                                {
                                    top.transform.localPosition = new Vector3(0f, 0.4f, 0f);
                                }
                                else
                                {
                                    top.transform.localPosition -= new Vector3(0.05f, 0f, 0f);
                                }
                            }
                        }
                    }

                    // Holes on the board's border, or with no active bottom edge, skip the bottom
                    // trim.
                    if (!bottom.activeSelf || x - 1 < 0 || MAIN_MOVE_MAX_X < x + 1 || y - 1 < 0 || MAIN_MOVE_MAX_Y < y + 1)
                    {
                        continue;
                    }

                    GameObject lowerLeft = _bpanel[bpanel_count[x - 1, y - 1]].transform.Find("kado3").gameObject;
                    if (emptyCell[x - 1, y] == 1 && lowerLeft.activeSelf)
                    {
                        if (!corner1.activeSelf)
                        {
                            bottomBar.SetActive(value: false);
                        }

                        if (0.6f < bottom.transform.localScale.x)
                        {
                            bottom.transform.localScale -= new Vector3(0.1f, 0f, 0f);
                            if (bottom.transform.localScale.x % 2f != 0f)
                            {
                                bottom.transform.localPosition += new Vector3(0.05f, 0f, 0f);
                            }
                        }
                    }

                    GameObject lowerRight = _bpanel[bpanel_count[x + 1, y - 1]].transform.Find("kado2").gameObject;
                    if (emptyCell[x + 1, y] == 1 && lowerRight.activeSelf)
                    {
                        if (!corner1.activeSelf)
                        {
                            bottomBar.SetActive(value: false);
                        }

                        if (0.6f < bottom.transform.localScale.x)
                        {
                            bottom.transform.localScale -= new Vector3(0.1f, 0f, 0f);
                            if (bottom.transform.localScale.x % 2f != 0f)
                            {
                                bottom.transform.localPosition -= new Vector3(0.05f, 0f, 0f);
                            }
                        }
                    }
                }
            }
        }

        // First recolour pass over every cell. The layout row is split again so that type 17 cells
        // can be found.
        int matchCount = 0;
        for (int y = 0; y < MAX_Y; y++)
        {
            string[] cells = panelRows[MAIN_MOVE_MAX_Y - y].Split(","[0]);
            for (int x = 0; x < MAX_X; x++)
            {
                // Covered or coloured obstacle cells (obstacle_color above 0) are recoloured only
                // when their colour is not fixed and count_check finds 3 or more, or
                // square_count_check finds a square. Colours are tried in panel_color_box order
                // from index 1, and the first with count_color_check below 3 is kept; setting c to
                // COLOR_SET ends the loop. If none qualifies, the colour stays. Both colour tables
                // get the new value.
                if (obstacle_color[x, y] > 0)
                {
                    if (panelToColor[x, y] > 0)
                    {
                        matchCount = count_check(x, y);
                        int squareCount = square_count_check(x, y, 0);
                        if (!fixedColor[x, y] && (matchCount >= 3 || squareCount > 0))
                        {
                            for (int c = 1; c < COLOR_SET; c++)
                            {
                                int newColor = panel_color_box[c];
                                int colorCount = count_color_check(x, y, newColor);
                                int squareCheck = square_count_check(x, y, 0);
                                if (colorCount < 3)
                                {
                                    panelToColor[x, y] = newColor;
                                    obstacle_color[x, y] = newColor;
                                    c = COLOR_SET;
                                }
                            }
                        }
                    }

                    // The obstacle's own sprite follows obstacle_color: 1 to 5 for plain colours,
                    // 12 for sp_image12 and 61 to 63 for treasure.
                    if (obstacle_color[x, y] == 1)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image1;
                    }

                    if (obstacle_color[x, y] == 2)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image2;
                    }

                    if (obstacle_color[x, y] == 3)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image3;
                    }

                    if (obstacle_color[x, y] == 4)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image4;
                    }

                    if (obstacle_color[x, y] == 5)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image5;
                    }

                    if (obstacle_color[x, y] == 12)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image12;
                    }

                    if (obstacle_color[x, y] == 61)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = takara_image1;
                    }

                    if (obstacle_color[x, y] == 62)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = takara_image2;
                    }

                    if (obstacle_color[x, y] == 63)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = takara_image3;
                    }
                }
                else if (panelToColor[x, y] > 0)
                {
                    int cellType = 0;
                    if (cells[x] != string.Empty)
                    {
                        cellType = int.Parse(cells[x]);
                    }

                    // A type 17 cell without a cover loses its panel: the panel is hidden, its
                    // number goes into back_delpanel and panelToDrawable becomes 0. Later lookups
                    // through panelToDrawable for this cell then read slot 0 of the panel arrays.
                    if (cellType == 17)
                    {
                        panelToColor[x, y] = 0;
                        _instance[panelToDrawable[x, y]].SetActive(value: false);
                        back_delpanel[back_delcount] = panelToDrawable[x, y];
                        back_delcount++;
                        panelToDrawable[x, y] = 0;
                    }
                    else
                    {
                        // Other uncovered colours are recoloured with the same rule as covered
                        // ones, but only panelToColor changes.
                        matchCount = count_check(x, y);
                        int squareCount = square_count_check(x, y, 0);
                        if (!fixedColor[x, y] && (matchCount >= 3 || squareCount > 0))
                        {
                            for (int c = 1; c < COLOR_SET; c++)
                            {
                                int newColor = panel_color_box[c];
                                int colorCount = count_color_check(x, y, newColor);
                                int squareCheck = square_count_check(x, y, 0);
                                if (colorCount < 3)
                                {
                                    panelToColor[x, y] = newColor;
                                    c = COLOR_SET;
                                }
                            }
                        }
                    }
                }

                // Sprites follow the final colour: 1 to 5 for plain colours, 0 with no obstacle
                // for a blank, 14, 24 and 25 for item sprites and 61 to 63 for treasure. The
                // unique-code checks come after these, so codes 1, 2, 3, 5, 4 and 7 replace the
                // sprite with b_image4, 1, 2, 3, 7 and 6.
                if (panelToColor[x, y] == 1)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = sp_image1;
                }

                if (panelToColor[x, y] == 2)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = sp_image2;
                }

                if (panelToColor[x, y] == 3)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = sp_image3;
                }

                if (panelToColor[x, y] == 4)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = sp_image4;
                }

                if (panelToColor[x, y] == 5)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = sp_image5;
                }

                if (panelToColor[x, y] == 0 && obstacle_panel[x, y] == 0 && obstacle_panel[x, y] != 10)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = not_image;
                }

                if (panelToColor[x, y] == 14)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = sp_image11;
                }

                if (panelToColor[x, y] == 24)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = sp_image11_1;
                }

                if (panelToColor[x, y] == 25)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = sp_image11_2;
                }

                if (panelToColor[x, y] == 61)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = takara_image1;
                }

                if (panelToColor[x, y] == 62)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = takara_image2;
                }

                if (panelToColor[x, y] == 63)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = takara_image3;
                }

                if (unique_panel[panelToDrawable[x, y]] == 1)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = b_image4;
                }

                if (unique_panel[panelToDrawable[x, y]] == 2)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = b_image1;
                }

                if (unique_panel[panelToDrawable[x, y]] == 3)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = b_image2;
                }

                if (unique_panel[panelToDrawable[x, y]] == 5)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = b_image3;
                }

                if (unique_panel[panelToDrawable[x, y]] == 4)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = b_image7;
                }

                if (unique_panel[panelToDrawable[x, y]] == 7)
                {
                    GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                    image.GetComponent<SpriteRenderer>().sprite = b_image6;
                }
            }
        }

        // Marks cells painted by the forced colour below, so the second recolour pass leaves them
        // alone.
        int[,] shuffleFixed = new int[MAX_X, MAX_Y];
        shafl_check_nums = string.Empty;
        shafl_panel_count = 0;
        // Runs panel_shafl_check on cells with a plain colour (1 to 9) and a panel, in grid order,
        // until shafl_check_nums is non-empty. Setting x to MAX_X after the break also ends the
        // outer loop.
        for (int x = 0; x < MAX_X; x++)
        {
            for (int y = 0; y < MAX_Y; y++)
            {
                if (panelToColor[x, y] > 0 && panelToColor[x, y] < 10 && panelToDrawable[x, y] > 0)
                {
                    panel_shafl_check(x, y);
                }

                if (shafl_check_nums != string.Empty)
                {
                    x = MAX_X;
                    break;
                }
            }
        }

        // The control state is computed on the recoloured board. shuffleColor is drawn even when
        // it ends up unused.
        control_panel_reset(2);
        control_check();
        int shuffleColor = panel_color_box[UnityEngine.Random.Range(1, COLOR_SET)];
        // When control_check leaves control_number at 0, the cells listed in shafl_check_nums are
        // painted one shared colour. The list uses '@' between cells and "x,y" within each, and
        // only the first three entries are used. For example, "2,3@3,3@4,3" paints all three cells
        // the same colour and marks them in shuffleFixed.
        if (control_number == 0)
        {
            if (shafl_check_nums != string.Empty)
            {
                string[] shuffleCells = shafl_check_nums.Split('@');
                for (int i = 0; i < shuffleCells.Length; i++)
                {
                    if (!(shuffleCells[i] != string.Empty) || i >= 3)
                    {
                        continue;
                    }

                    string[] pos = shuffleCells[i].Split(',');
                    int sx = int.Parse(pos[0]);
                    int sy = int.Parse(pos[1]);
                    panelToColor[sx, sy] = shuffleColor;
                    shuffleFixed[sx, sy] = 1;
                    if (panelToColor[sx, sy] == 1)
                    {
                        GameObject image = _instance[panelToDrawable[sx, sy]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image1;
                    }

                    if (panelToColor[sx, sy] == 2)
                    {
                        GameObject image = _instance[panelToDrawable[sx, sy]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image2;
                    }

                    if (panelToColor[sx, sy] == 3)
                    {
                        GameObject image = _instance[panelToDrawable[sx, sy]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image3;
                    }

                    if (panelToColor[sx, sy] == 4)
                    {
                        GameObject image = _instance[panelToDrawable[sx, sy]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image4;
                    }

                    if (panelToColor[sx, sy] == 5)
                    {
                        GameObject image = _instance[panelToDrawable[sx, sy]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image5;
                    }
                }
            }

            // Second recolour pass, run only in this case. It repeats the first pass but skips
            // cells painted just above, needs a panel on uncovered cells, clears the combo-check
            // and combo-chain cells, and also draws colour 6 with sp_image6.
            for (int y = 0; y < MAX_Y; y++)
            {
                string[] cells = panelRows[MAIN_MOVE_MAX_Y - y].Split(","[0]);
                for (int x = 0; x < MAX_X; x++)
                {
                    if (obstacle_color[x, y] > 0)
                    {
                        if (panelToColor[x, y] > 0)
                        {
                            matchCount = count_check(x, y);
                            int squareCount = square_count_check(x, y, 0);
                            if (!fixedColor[x, y] && (matchCount >= 3 || squareCount > 0))
                            {
                                for (int c = 1; c < COLOR_SET; c++)
                                {
                                    int newColor = panel_color_box[c];
                                    int colorCount = count_color_check(x, y, newColor);
                                    int squareCheck = square_count_check(x, y, 0);
                                    if (colorCount < 3)
                                    {
                                        panelToColor[x, y] = newColor;
                                        obstacle_color[x, y] = newColor;
                                        c = COLOR_SET;
                                    }
                                }
                            }
                        }

                        if (obstacle_color[x, y] == 1)
                        {
                            GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image1;
                        }

                        if (obstacle_color[x, y] == 2)
                        {
                            GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image2;
                        }

                        if (obstacle_color[x, y] == 3)
                        {
                            GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image3;
                        }

                        if (obstacle_color[x, y] == 4)
                        {
                            GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image4;
                        }

                        if (obstacle_color[x, y] == 5)
                        {
                            GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image5;
                        }

                        if (obstacle_color[x, y] == 12)
                        {
                            GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                            image.GetComponent<SpriteRenderer>().sprite = sp_image12;
                        }

                        if (obstacle_color[x, y] == 61)
                        {
                            GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                            image.GetComponent<SpriteRenderer>().sprite = takara_image1;
                        }

                        if (obstacle_color[x, y] == 62)
                        {
                            GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                            image.GetComponent<SpriteRenderer>().sprite = takara_image2;
                        }

                        if (obstacle_color[x, y] == 63)
                        {
                            GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                            image.GetComponent<SpriteRenderer>().sprite = takara_image3;
                        }
                    }
                    else if (panelToColor[x, y] > 0 && panelToDrawable[x, y] > 0)
                    {
                        int cellType = 0;
                        if (cells[x] != string.Empty)
                        {
                            cellType = int.Parse(cells[x]);
                        }

                        if (cellType == 17)
                        {
                            panelToColor[x, y] = 0;
                            _instance[panelToDrawable[x, y]].SetActive(value: false);
                            back_delpanel[back_delcount] = panelToDrawable[x, y];
                            back_delcount++;
                            panelToDrawable[x, y] = 0;
                        }
                        else if (shuffleFixed[x, y] != 1)
                        {
                            matchCount = count_check(x, y);
                            int squareCount = square_count_check(x, y, 0);
                            if (!fixedColor[x, y] && (matchCount >= 3 || squareCount > 0))
                            {
                                for (int c = 1; c < COLOR_SET; c++)
                                {
                                    int newColor = panel_color_box[c];
                                    int colorCount = count_color_check(x, y, newColor);
                                    int squareCheck = square_count_check(x, y, 0);
                                    if (colorCount < 3)
                                    {
                                        panelToColor[x, y] = newColor;
                                        c = COLOR_SET;
                                    }
                                }
                            }
                        }
                    }

                    combocheck_data[x, y] = 0;
                    combochain_data[x, y] = 0;
                    if (panelToColor[x, y] == 1)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image1;
                    }

                    if (panelToColor[x, y] == 2)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image2;
                    }

                    if (panelToColor[x, y] == 3)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image3;
                    }

                    if (panelToColor[x, y] == 4)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image4;
                    }

                    if (panelToColor[x, y] == 5)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image5;
                    }

                    if (panelToColor[x, y] == 6)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image6;
                    }

                    if (panelToColor[x, y] == 0 && obstacle_panel[x, y] == 0 && obstacle_panel[x, y] != 10)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = not_image;
                    }

                    if (panelToColor[x, y] == 14)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image11;
                    }

                    if (panelToColor[x, y] == 24)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image11_1;
                    }

                    if (panelToColor[x, y] == 25)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = sp_image11_2;
                    }

                    if (panelToColor[x, y] == 61)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = takara_image1;
                    }

                    if (panelToColor[x, y] == 62)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = takara_image2;
                    }

                    if (panelToColor[x, y] == 63)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = takara_image3;
                    }

                    if (unique_panel[panelToDrawable[x, y]] == 1)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = b_image4;
                    }

                    if (unique_panel[panelToDrawable[x, y]] == 2)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = b_image1;
                    }

                    if (unique_panel[panelToDrawable[x, y]] == 3)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = b_image2;
                    }

                    if (unique_panel[panelToDrawable[x, y]] == 5)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = b_image3;
                    }

                    if (unique_panel[panelToDrawable[x, y]] == 4)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = b_image7;
                    }

                    if (unique_panel[panelToDrawable[x, y]] == 7)
                    {
                        GameObject image = _instance[panelToDrawable[x, y]].transform.Find("Image").gameObject;
                        image.GetComponent<SpriteRenderer>().sprite = b_image6;
                    }
                }
            }
        }

        // The board is shown again, and the control state is computed once more on the final
        // colours.
        MAINCanvas.SetActive(value: true);
        control_panel_reset(2);
        control_check();
    }
}
