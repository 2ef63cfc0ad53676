/*
 * Finds runs of three or more same-coloured panels, groups connected panels into combos, and
 * updates the combo text, the one-more gauge and the panel textures. check_color_set drives the
 * work: for each coloured cell it measures the vertical and horizontal straight runs with
 * count_checkY and count_checkX, then flood-fills the connected area with t_count_checkX to give
 * each panel a group id in combocheck_data. The recursive helpers blank the current cell in
 * panelToColor while exploring and restore it on return, so they cannot step back onto it.
 * panel_back_num is shared state that the fills set and the caller reads afterward.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class GameMain : MonoBehaviour {

    //定数
    static int MAIN_PANEL = 73;
    /// <summary>
    /// Every loop and neighbour test uses MIN inclusive and MAX exclusive, so the playable cells
    /// are x 1..7 and y 1..6.
    /// </summary>
    static int MAIN_MOVE_MIN_X = 1;
    static int MAIN_MOVE_MIN_Y = 1;
    static int MAIN_MOVE_MAX_X = 8;
    static int MAIN_MOVE_MAX_Y = 7;
    static int MAIN_COLOR_MAX = 5;
    static int MAX_STOCK = 5;
    static int MAX_ONE_MORE_TIME = 1000;
    static int MAX_X = 9;
    static int MAX_Y = 8;
    static int COLOR_SET = 5;
    static int COLOR_SET_R = 4;
    static int WAIT_MAX_TIME = 5;

    /// <summary>
    /// Works in three passes over the playable area: detect and group matches, clear the colour of
    /// cells whose drawable is 0, then re-skin and relink each cell with a positive
    /// panelTotalDCount.
    /// </summary>
    void check_color_set(){
        int conbotemp = 0;
        int conbotemp2 = 0;
        for (int i = MAIN_MOVE_MIN_X; i < MAIN_MOVE_MAX_X; i++)
        {
            // j runs from 6 down to 1 here, while the last pass runs upward.
            for (int j = MAIN_MOVE_MAX_Y - 1; j > 0; j--)
            {
                delcheck_data[i, j] = 0;

                // 0 means empty, so empty cells skip matching.
                if (panelToColor[i, j] > 0)
                {
                    int cnt1 = count_checkY(i, j);
                    int cnt2 = count_checkX(i, j, delcheck_ball);
                    conbotemp = 0;
                    conbotemp2 = 0;
                    // It is reset before each fill, so afterward it holds only a group id met
                    // during this fill, or 0 if none was met.
                    panel_back_num = 0;
                    // A cell matches if its vertical or horizontal straight run has three or more
                    // cells; colour 2 at x = 3, 4 and 5 on one row gives cnt2 = 3 for each of
                    // them.
                    if (cnt1 >= 3 || cnt2 >= 3)
                    {
                        // The cell was already grouped by an earlier fill, so this fill reuses its
                        // own id and only labels neighbours that are still unlabelled.
                        if(combocheck_data[i, j] > 0)
                        {
                            conbotemp = t_count_checkX(i, j, panelToColor[i, j], combocheck_data[i, j], 1);
                        }
                        else{
                            // For an ungrouped cell, its panelToDrawable value is the candidate
                            // id; the fill sets panel_back_num if it meets a neighbour that is
                            // already grouped.
                            conbotemp = t_count_checkX(i, j, panelToColor[i, j], panelToDrawable[i, j], 0);
                        
                            // When no grouped neighbour was met, or the one met carries this
                            // cell's own id, a new combo starts here.
                            if(panel_back_num == 0 || (panel_back_num == panelToDrawable[i,j]))
                            {
                                panelSetDel[i,j] = panelToDrawable[i,j];
                                conbo_num++;
                                int temp = 0;
                                // Looks for the first slot with count 0 and gives up past index
                                // 38; text appears only when the slot found is below 38, but the
                                // combo is counted either way.
                                while (conb_panel_Tcount[temp] > 0)
                                {
                                    temp++;
                                    if(temp > (MAIN_MOVE_MAX_X*5) - 2)
                                    {
                                        break;
                                    }
                                }
                                if (temp < (MAIN_MOVE_MAX_X*5) - 2)
                                {
                                    // W is a seventh of w and H is a quarter of h below centre;
                                    // setPos_x is indexed by the column i (1..7) and setPos_y by
                                    // the row j (1..6).
                                    float W = this.w / 7;
                                    float H = -(this.h / 2 / 2);
                                    float[] setPos_x = new float[] { 0, -(W*3), -(W*2), -(W * 1), 0, W * 1, W * 1, W * 1 }; 
                                    float[] setPos_y = new float[] { 0, H-(W/2)-(W*1), H-(W/2)-W, H-(W/2), H+(W/2), H+(W/2)+W, H+(W/2)+(W*1)};
                                    
                                    conb_panel_Tcount[temp] = 1;
                                    conb_panel_Tflag[temp] = true;
                                    conb_panel_text[temp].text = "conbo\n" + conbo_num;
                                    // worldPositionStays is false, so the localPosition set next
                                    // is in the space of Gmenu.
                                    conb_panel_text[temp].transform.SetParent(Gmenu.transform, false);
                                    conb_panel_text[temp].transform.localPosition = new Vector3(setPos_x[i], setPos_y[j], 0);
                                    conb_panel_text[temp].gameObject.SetActive(true);
                                }

                                // Every fifth combo extends one_more_backtime; conbo_num / 5 is an
                                // integer division done before the float conversion.
                                if(conbo_num%5 == 0)
                                {
                                    float conbo_temp = conbo_num / 5;
                                    float one_more_pos = (float)(conbo_temp / 1000);
                                    // It grows only while below 3000; once at or above 3000 it is
                                    // set to exactly 3000.
                                    if(one_more_backtime < 3000)
                                    {
                                        // Combos 5, 10 and 15 add 900, 800 and 700; from combo 20
                                        // the step uses conbo_temp - 2, so combo 20 adds 800 and
                                        // combo 25 adds 700.
                                        if(conbo_temp <= 3)
                                        {
                                            one_more_backtime = one_more_backtime + (1000 - ((int)(conbo_temp * 0.1f * 1000)));
                                        }
                                        else
                                        {
                                            one_more_backtime = one_more_backtime + (1000 - ((int)((float)(conbo_temp - 2) * 0.1f * 1000)));
                                        }
                                    }
                                    else
                                    {
                                        one_more_backtime = 3000;
                                    }
                                    float temp1 = (float)w;
                                    float temp2 = one_more_gauge.rectTransform.sizeDelta.y;

                                    // The gauge width is w scaled by one_more_backtime /
                                    // one_more_max_time, and the height is kept, so a ratio of 0.5
                                    // gives half of w.
                                    float temp3 = (float)one_more_backtime/(float)one_more_max_time;

                                    one_more_gauge.rectTransform.sizeDelta = new Vector2(temp1*temp3, temp2);
                                }
                                else if(conbo_num == 1)
                                {
                                    // The first combo of a chain starts the gauge at 1000 and
                                    // shows mozi, the gauge and its line.
                                    one_more_time_num = 1000;
                                    one_more_backtime = 1000;
                                    float temp1 = (float)w;
                                    float temp2 = one_more_gauge.rectTransform.sizeDelta.y;
                                    float temp3 = (float)one_more_backtime/(float)one_more_max_time;

                                    one_more_gauge.rectTransform.sizeDelta = new Vector2(temp1*temp3, temp2);
                                    mozi.SetActive(true);
                                    one_more_gauge.gameObject.SetActive(true);
                                    one_more_gauge_line.gameObject.SetActive(true);
                                }
                            }
                            else{
                                // The matched area touches another group, so this fill uses that
                                // group's id and the connected cells join it instead of starting a
                                // new combo.
                                conbotemp = t_count_checkX(i, j, panelToColor[i, j], panel_back_num, 0);
                            }
                        }
                        // Cells whose panelTotalDCount is 0 or less go to new_panel_del; the
                        // delete tally for the cell's combo rises only while
                        // gravity_stock[gravity] is at most MAX_STOCK (5).
                        if (panelTotalDCount[i, j] <= 0)
                        {
                            if (gravity_stock[gravity] < MAX_STOCK + 1)
                            {
                                del_comboNum[conbo_data[combocheck_data[i, j]]]++;
                            }
                            new_panel_del(i, j);
                        }
                    }
                }
            }
        }

        for (int i = MAIN_MOVE_MIN_X; i < MAIN_MOVE_MAX_X; i++)
        {
            for (int j = MAIN_MOVE_MAX_Y - 1; j > 0; j--)
            {
                // Cells left with drawable 0 lose their colour, so later scans treat them as
                // empty.
                if (panelToDrawable[i, j] == 0)
                {
                    panelToColor[i, j] = 0;
                }
            }
        }

        for (int i = 1; i < MAIN_MOVE_MAX_X; ++i)
        {
            for (int j = MAIN_MOVE_MIN_Y; j < MAIN_MOVE_MAX_Y; ++j)
            {
                // panelTotalDCount is used as an index into _instance; that instance gets its
                // emission cleared and a texture chosen by colour 1..5 (any other colour keeps the
                // current texture), then it becomes the cell's drawable.
                if (panelTotalDCount[i, j] > 0)
                {
                    int temp1 = panelTotalDCount[i,j];
                    _instance[temp1].GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0.0f, 0.0f, 0.0f));
                    if (panelToColor[i, j] == 1)
                    {
                        _instance[temp1].GetComponent<Renderer>().material.mainTexture = image1;
                    }
                    if (panelToColor[i, j] == 2)
                    {
                        _instance[temp1].GetComponent<Renderer>().material.mainTexture = image2;
                    }
                    if (panelToColor[i, j] == 3)
                    {
                        _instance[temp1].GetComponent<Renderer>().material.mainTexture = image3;
                    }
                    if (panelToColor[i, j] == 4)
                    {
                        _instance[temp1].GetComponent<Renderer>().material.mainTexture = image4;
                    }
                    if (panelToColor[i, j] == 5)
                    {
                        _instance[temp1].GetComponent<Renderer>().material.mainTexture = image5;
                    }
                    
                    panelToDrawable[i, j] = temp1;
                    // Gravity 1 or 2 sets the item to 1 and gravity 3 or 4 sets it to 2; any other
                    // value leaves panelToItem as it was.
                    if (gravity == 1 || gravity == 2)
                    {
                        panelToItem[i, j] = 1;
                    }
                    if (gravity == 3 || gravity == 4)
                    {
                        panelToItem[i, j] = 2;
                    }
                    // Incremented once for each cell relinked in this pass.
                    delcheck_ball++;
                }
            }
        }
    }

    /// <summary>
    /// Depth-first fill that writes a group id into combocheck_data for each unlabelled cell in the
    /// area whose colour equals delocount. On the way, panel_back_num takes the id of any grouped
    /// neighbour that differs from its current value, so the last one met wins. The return value
    /// always equals ptd, since temp only ever receives results of calls made with temp.
    /// </summary>
    public int t_count_checkX(int x, int y, int delocount, int ptd, int d)
    {
        int save = panelToColor[x, y];
        int cnt = 1;
        int temp = ptd;

        // The cell is blanked while its neighbours are explored so they cannot recurse back into
        // it, and it is restored before returning.
        panelToColor[x, y] = 0;
        if (((x + 1) < MAIN_MOVE_MAX_X) && (panelToColor[x + 1, y] == save))
        {
            if(combocheck_data[x + 1, y] > 0 && panel_back_num != combocheck_data[x + 1, y])
            {
                panel_back_num = combocheck_data[x + 1, y];
            }
            temp = t_count_checkX(x + 1, y, delocount, temp,d);
        }
        if (((x - 1) >= MAIN_MOVE_MIN_X) && panelToColor[x - 1, y] == delocount)
        {
            if(combocheck_data[x - 1, y] > 0 && panel_back_num != combocheck_data[x - 1, y])
            {
                panel_back_num = combocheck_data[x - 1, y];
            }
            temp = t_count_checkX(x - 1, y, delocount, temp,d);
        }
        if (((y + 1) < MAIN_MOVE_MAX_Y) && panelToColor[x, y + 1] == save)
        {
            if(combocheck_data[x, y + 1] > 0 && panel_back_num != combocheck_data[x, y + 1])
            {
                panel_back_num = combocheck_data[x, y + 1];
            }
            temp = t_count_checkX(x, y + 1, delocount, temp,d);
        }
        if (((y - 1) >= MAIN_MOVE_MIN_Y) && panelToColor[x, y - 1] == save)
        {
            if(combocheck_data[x, y - 1] > 0 && panel_back_num != combocheck_data[x, y - 1])
            {
                panel_back_num = combocheck_data[x, y - 1];
            }
            temp = t_count_checkX(x, y - 1, delocount, temp,d);
        }
        
        // Labelling runs after the neighbours are explored, so a cell takes panel_back_num as it
        // stands when the cell finishes, or ptd if that is still 0.
        if(delocount == save && combocheck_data[x,y] == 0)
        {
            if (panel_back_num > 0)
            {
                combocheck_data[x, y] = panel_back_num;
            }
            else
            {
                combocheck_data[x, y] = ptd;
            }
        }
        panelToColor[x, y] = save;
        return temp;
    }

    /// <summary>
    /// Same fill as t_count_checkX, but vertical neighbours are tried first and horizontal ones are
    /// passed to t_count_checkX; here any grouped neighbour overwrites panel_back_num, even one
    /// with the same id.
    /// </summary>
    public int t_count_checkY(int x, int y, int delocount, int ptd, int d)
    {
        int save = panelToColor[x, y];
        int cnt = 1;
        int temp = ptd;

        panelToColor[x, y] = 0;
        if (((y + 1) < MAIN_MOVE_MAX_Y) && panelToColor[x, y + 1] == save)
        {
            if(combocheck_data[x, y + 1] > 0)
            {
                panel_back_num = combocheck_data[x, y + 1];
            }
            temp = t_count_checkY(x, y + 1, delocount, temp,d);
        }
        if (((y - 1) >= MAIN_MOVE_MIN_Y) && panelToColor[x, y - 1] == save)
        {
            if(combocheck_data[x, y - 1] > 0)
            {
                panel_back_num = combocheck_data[x, y - 1];
            }
            temp = t_count_checkY(x, y - 1, delocount, temp,d);
        }
        if (((x + 1) < MAIN_MOVE_MAX_X) && panelToColor[x + 1, y] == save)
        {
            if(combocheck_data[x + 1, y] > 0)
            {
                panel_back_num = combocheck_data[x + 1, y];
            }
            temp = t_count_checkX(x + 1, y, delocount, temp, d);
        }
        if (((x - 1) >= MAIN_MOVE_MIN_X) && panelToColor[x - 1, y] == delocount)
        {
            if(combocheck_data[x - 1, y] > 0)
            {
                panel_back_num = combocheck_data[x - 1, y];
            }
            temp = t_count_checkX(x - 1, y, delocount, temp, d);
        }
        
        if(delocount == save && combocheck_data[x,y] == 0)
        {
            if (panel_back_num > 0)
            {
                combocheck_data[x, y] = panel_back_num;
            }
            else
            {
                combocheck_data[x, y] = ptd;
            }
        }

        panelToColor[x, y] = save;
        return temp;
    }
    /// <summary>
    /// Returns the length of the horizontal same-colour run through (x, y): colour 2 at x = 3, 4
    /// and 5, started at 4, gives 1 + 1 (x = 5) + 1 (x = 3) = 3, and the blanked cell stops the
    /// right branch from turning back left.
    /// </summary>
    public int count_checkX(int x, int y, int delocount)
    {
        int save = panelToColor[x, y];
        int cnt = 1;

        panelToColor[x, y] = 0;
        if (((x + 1) < MAIN_MOVE_MAX_X) && panelToColor[x + 1, y] == save)
        {
            cnt += count_checkX(x + 1, y, delocount);
        }
        if (((x - 1) >= MAIN_MOVE_MIN_X) && panelToColor[x - 1, y] == save)
        {
            cnt += count_checkX(x - 1, y, delocount);
        }

        panelToColor[x, y] = save;
        return cnt;
    }

    /// <summary>
    /// Vertical counterpart of count_checkX, limited to y 1..6.
    /// </summary>
    public int count_checkY(int x, int y)
    {
        int save = panelToColor[x, y];
        int cnt = 1;

        panelToColor[x, y] = 0;
        if (((y + 1) < MAIN_MOVE_MAX_Y) && panelToColor[x, y + 1] == save)
        {
            cnt += count_checkY(x, y + 1);
        }
        if (((y - 1) >= MAIN_MOVE_MIN_Y) && panelToColor[x, y - 1] == save)
        {
            cnt += count_checkY(x, y - 1);
        }

        panelToColor[x, y] = save;
        return cnt;
    }

    /// <summary>
    /// Counts in all four directions, following each neighbour that has the start cell's colour.
    /// </summary>
    int count_check(int x, int y)
    {
        int save = panelToColor[x, y];
        int cnt = 1;

        panelToColor[x, y] = 0;
        if (((x + 1) < MAIN_MOVE_MAX_X) && panelToColor[x + 1, y] == save)
        {
            cnt += count_check(x + 1, y);
        }
        if (((x - 1) >= MAIN_MOVE_MIN_X) && panelToColor[x - 1, y] == save)
        {
            cnt += count_check(x - 1, y);
        }
        if (((y + 1) < MAIN_MOVE_MAX_Y) && panelToColor[x, y + 1] == save)
        {
            cnt += count_check(x, y + 1);
        }
        if (((y - 1) >= MAIN_MOVE_MIN_Y) && panelToColor[x, y - 1] == save)
        {
            cnt += count_check(x, y - 1);
        }

        panelToColor[x, y] = save;
        return cnt;
    }

    /// <summary>
    /// Like count_check, but neighbours are followed when they equal colors, not the start cell's
    /// own colour, so the start cell counts as 1 whatever its colour.
    /// </summary>
    int count_color_check(int x, int y, int colors)
    {
        int save = panelToColor[x, y];
        int cnt = 1;

        panelToColor[x, y] = 0;
        if (((x + 1) < MAIN_MOVE_MAX_X) && panelToColor[x + 1, y] == colors)
        {
            cnt += count_color_check(x + 1, y, colors);
        }
        if (((x - 1) >= MAIN_MOVE_MIN_X) && panelToColor[x - 1, y] == colors)
        {
            cnt += count_color_check(x - 1, y, colors);
        }
        if (((y + 1) < MAIN_MOVE_MAX_Y) && panelToColor[x, y + 1] == colors)
        {
            cnt += count_color_check(x, y + 1, colors);
        }
        if (((y - 1) >= MAIN_MOVE_MIN_Y) && panelToColor[x, y - 1] == colors)
        {
            cnt += count_color_check(x, y - 1, colors);
        }
        panelToColor[x, y] = save;
        return cnt;
    }

}
