/*
 * Swaps two neighbouring panels on the board grid, animates the swap, checks for colour matches,
 * and either removes the matched panels or swaps the pair back. new_panel_chenge picks the pair
 * from the current gravity direction and fills panelToMove and panelToXY, which Movement_ChengSet
 * then reads on each call while falling_flag is set, swapping the grid entries once both panels
 * arrive. new_panel_del removes one panel, fires a particle and launches a physics copy of it.
 * panel_move_check and the sw_count_check pair test a simulated shift on color_check_box, and
 * panel_setCheck slides a panel into empty cells; in panelToDrawable a cell value of 0 means
 * empty.
 */
using UnityEngine;

public partial class GameMain : MonoBehaviour
{
    //消えるパネルコピー用に作ったパネルだし用で
    private void new_panel_del(int i, int j)
    {
        // Removes the panel in cell (i, j), and panel_count and the per-colour gravity_stock tally
        // are raised before the switch, so they change even when gravity is outside 0 to 4 and
        // nothing else happens.
        panel_count++;
        gravity_stock[panelToColor[i, j]]++;
        switch (gravity)
        {
            case 0:
                // The drawable id is stored in delball at the setball slot before the cell is
                // cleared; setball is only raised at the end of each case, so the id and the slot
                // index stay paired.
                delball[setball] = panelToDrawable[i, j];
                _instance[panelToDrawable[i, j]].SetActive(false);
                Texture tex1 = _instance[panelToDrawable[i, j]].GetComponent<Renderer>().material.mainTexture;
                // The particle emitter with the same index as the panel is moved onto the panel
                // and pulled 0.1 back on z before it emits one particle.
                delE_set[panelToDrawable[i, j]].transform.localPosition = _instance[panelToDrawable[i, j]].transform.localPosition;
                delE_set[panelToDrawable[i, j]].transform.localPosition -= new Vector3(0, 0, 0.1f);
                delE_set[panelToDrawable[i, j]].gameObject.layer = LayerMask.NameToLayer("effect");
                delE_set[panelToDrawable[i, j]].Emit(1);
                //消えるパネル作り出し
                del_move_count = 0;
                // Finds the first idle flying-copy slot, one whose del_ForcePower is 0, searching
                // from 1 to 59; slot 0 is never used, so del_move_count stays 0 when every slot is
                // busy.
                for (int del_wk = 1; del_wk < 60; del_wk++)
                {
                    if (del_ForcePower[del_wk] == 0)
                    {
                        del_move_count = del_wk;
                        break;
                    }
                }
                // With no idle slot, no flying copy is made, but the panel is still hidden and
                // removed from the grid below.
                if (del_move_count > 0)
                {
                    delpanel_color[del_move_count] = panelToColor[i, j];
                    _del_panel[del_move_count].transform.localPosition = _instance[panelToDrawable[i, j]].transform.localPosition;
                    // The copy takes the removed panel's colour, position and texture, so it looks
                    // like the same panel as it leaves the board.
                    _del_panel[del_move_count].GetComponent<Renderer>().material.mainTexture = _instance[panelToDrawable[i, j]].GetComponent<Renderer>().material.mainTexture;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    _del_panel[del_move_count].SetActive(true);
                    // Setting del_ForcePower to 10 marks this slot as busy, so later removals in
                    // the same pass take other slots.
                    del_ForcePower[del_move_count] = 10;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().isKinematic = false;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    // The physics copy is made non-kinematic with zero velocity, then pushed along
                    // +z and spun about y; in gravity 0 and 1 the spin is negative.
                    _del_panel[del_move_count].GetComponent<Rigidbody>().AddForce(0, 0, 10, ForceMode.Force);
                    _del_panel[del_move_count].GetComponent<Rigidbody>().angularVelocity = new Vector3(0, -(MAX_SPEED * 80), 0);
                }
                // The cell is cleared only after every read of panelToDrawable[i, j] above, since
                // each of those reads uses the old id.
                panelToDrawable[i, j] = 0;
                setball++;
                break;
            case 1:
                delball[setball] = panelToDrawable[i, j];
                _instance[panelToDrawable[i, j]].SetActive(false);
                Texture tex4 = _instance[panelToDrawable[i, j]].GetComponent<Renderer>().material.mainTexture;
                delE_set[panelToDrawable[i, j]].transform.localPosition = _instance[panelToDrawable[i, j]].transform.localPosition;
                delE_set[panelToDrawable[i, j]].transform.localPosition -= new Vector3(0, 0, 0.1f);
                delE_set[panelToDrawable[i, j]].gameObject.layer = LayerMask.NameToLayer("effect");
                delE_set[panelToDrawable[i, j]].Emit(1);
                //消えるパネル作り出し
                del_move_count = 0;
                for (int del_wk = 1; del_wk < 60; del_wk++)
                {
                    if (del_ForcePower[del_wk] == 0)
                    {
                        del_move_count = del_wk;
                        break;
                    }
                }
                if (del_move_count > 0)
                {
                    delpanel_color[del_move_count] = panelToColor[i, j];
                    _del_panel[del_move_count].transform.localPosition = _instance[panelToDrawable[i, j]].transform.localPosition;
                    _del_panel[del_move_count].GetComponent<Renderer>().material.mainTexture = _instance[panelToDrawable[i, j]].GetComponent<Renderer>().material.mainTexture;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    _del_panel[del_move_count].SetActive(true);
                    del_ForcePower[del_move_count] = 10;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().isKinematic = false;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().AddForce(0, 0, 10, ForceMode.Force);
                    _del_panel[del_move_count].GetComponent<Rigidbody>().angularVelocity = new Vector3(0, -(MAX_SPEED * 80), 0);
                }

                panelToDrawable[i, j] = 0;
                setball++;
                break;
            case 2:
                delball[setball] = panelToDrawable[i, j];
                // Gravity 2 to 4 also record conbo_num in del_moveID under stock_panel_num;
                // gravity 0 and 1 skip this.
                del_moveID[stock_panel_num] = conbo_num;
                _instance[panelToDrawable[i, j]].SetActive(false);
                Texture tex5 = _instance[panelToDrawable[i, j]].GetComponent<Renderer>().material.mainTexture;
                delE_set[panelToDrawable[i, j]].transform.localPosition = _instance[panelToDrawable[i, j]].transform.localPosition;
                delE_set[panelToDrawable[i, j]].transform.localPosition -= new Vector3(0, 0, 0.1f);
                delE_set[panelToDrawable[i, j]].gameObject.layer = LayerMask.NameToLayer("effect");
                delE_set[panelToDrawable[i, j]].Emit(1);

                //消えるパネル作り出し
                del_move_count = 0;
                for (int del_wk = 1; del_wk < 60; del_wk++)
                {
                    if (del_ForcePower[del_wk] == 0)
                    {
                        del_move_count = del_wk;
                        break;
                    }
                }
                if (del_move_count > 0)
                {
                    delpanel_color[del_move_count] = panelToColor[i, j];
                    _del_panel[del_move_count].transform.localPosition = _instance[panelToDrawable[i, j]].transform.localPosition;
                    _del_panel[del_move_count].GetComponent<Renderer>().material.mainTexture = _instance[panelToDrawable[i, j]].GetComponent<Renderer>().material.mainTexture;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    _del_panel[del_move_count].SetActive(true);
                    del_ForcePower[del_move_count] = 10;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().isKinematic = false;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().AddForce(0, 0, 10, ForceMode.Force);
                    // The only difference from gravity 1 is the spin direction: here it is
                    // positive about y.
                    _del_panel[del_move_count].GetComponent<Rigidbody>().angularVelocity = new Vector3(0, MAX_SPEED * 80, 0);
                }

                panelToDrawable[i, j] = 0;
                setball++;
                break;
            case 3:
                delball[setball] = panelToDrawable[i, j];
                del_moveID[stock_panel_num] = conbo_num;
                _instance[panelToDrawable[i, j]].SetActive(false);
                Texture tex2 = _instance[panelToDrawable[i, j]].GetComponent<Renderer>().material.mainTexture;
                delE_set[panelToDrawable[i, j]].transform.localPosition = _instance[panelToDrawable[i, j]].transform.localPosition;
                // For gravity 3 and 4 the emitter is pulled 0.25 back on z, not 0.1.
                delE_set[panelToDrawable[i, j]].transform.localPosition -= new Vector3(0, 0, 0.25f);
                delE_set[panelToDrawable[i, j]].gameObject.layer = LayerMask.NameToLayer("effect");
                delE_set[panelToDrawable[i, j]].Emit(1);

                //消えるパネル作り出し
                del_move_count = 0;
                for (int del_wk = 1; del_wk < 60; del_wk++)
                {
                    if (del_ForcePower[del_wk] == 0)
                    {
                        del_move_count = del_wk;
                        break;
                    }
                }
                if (del_move_count > 0)
                {
                    delpanel_color[del_move_count] = panelToColor[i, j];
                    _del_panel[del_move_count].transform.localPosition = _instance[panelToDrawable[i, j]].transform.localPosition;
                    _del_panel[del_move_count].GetComponent<Renderer>().material.mainTexture = _instance[panelToDrawable[i, j]].GetComponent<Renderer>().material.mainTexture;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    _del_panel[del_move_count].SetActive(true);
                    del_ForcePower[del_move_count] = 10;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().isKinematic = false;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().AddForce(0, 0, 10, ForceMode.Force);
                    // For gravity 3 and 4 the copy spins negatively about the x axis, not the y
                    // axis.
                    _del_panel[del_move_count].GetComponent<Rigidbody>().angularVelocity = new Vector3(-(MAX_SPEED * 80), 0, 0);
                }

                panelToDrawable[i, j] = 0;
                setball++;

                break;
            case 4:
                delball[setball] = panelToDrawable[i, j];
                del_moveID[stock_panel_num] = conbo_num;
                _instance[panelToDrawable[i, j]].SetActive(false);
                Texture tex3 = _instance[panelToDrawable[i, j]].GetComponent<Renderer>().material.mainTexture;
                delE_set[panelToDrawable[i, j]].transform.localPosition = _instance[panelToDrawable[i, j]].transform.localPosition;
                delE_set[panelToDrawable[i, j]].transform.localPosition -= new Vector3(0, 0, 0.25f);
                delE_set[panelToDrawable[i, j]].gameObject.layer = LayerMask.NameToLayer("effect");
                delE_set[panelToDrawable[i, j]].Emit(1);

                //消えるパネル作り出し
                del_move_count = 0;
                for (int del_wk = 1; del_wk < 60; del_wk++)
                {
                    if (del_ForcePower[del_wk] == 0)
                    {
                        del_move_count = del_wk;
                        break;
                    }
                }
                if (del_move_count > 0)
                {
                    delpanel_color[del_move_count] = panelToColor[i, j];
                    _del_panel[del_move_count].transform.localPosition = _instance[panelToDrawable[i, j]].transform.localPosition;
                    _del_panel[del_move_count].GetComponent<Renderer>().material.mainTexture = _instance[panelToDrawable[i, j]].GetComponent<Renderer>().material.mainTexture;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    _del_panel[del_move_count].SetActive(true);
                    del_ForcePower[del_move_count] = 10;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().isKinematic = false;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    _del_panel[del_move_count].GetComponent<Rigidbody>().AddForce(0, 0, 10, ForceMode.Force);
                    _del_panel[del_move_count].GetComponent<Rigidbody>().angularVelocity = new Vector3(-(MAX_SPEED * 80), 0, 0);
                }

                panelToDrawable[i, j] = 0;
                setball++;
                break;
        }
    }

    //入れ替える2枚のパネルと移動先を格納する
    private void new_panel_chenge(int i, int j)
    {
        // Cell (i, j) is saved as the destination of the second moving panel. panelToMove[0] is
        // the panel now at (i, j) and heads to the neighbour cell in panelToXY[0], while
        // panelToMove[1] is that neighbour and heads back to (i, j).
        panelToXY[1, 0] = i;
        panelToXY[1, 1] = j;

        // The neighbour is i-1 for gravity 1, i+1 for 2, j-1 for 3 and j+1 for 4. For gravity 0 or
        // any other value, panelToMove and panelToXY[0] keep whatever the previous call left.
        switch (gravity)
        {
            case 1:
                panelToMove[0] = panelToDrawable[i, j];
                panelToMove[1] = panelToDrawable[i - 1, j];
                panelToXY[0, 0] = i - 1;
                panelToXY[0, 1] = j;
                break;
            case 2:
                panelToMove[0] = panelToDrawable[i, j];
                panelToMove[1] = panelToDrawable[i + 1, j];
                panelToXY[0, 0] = i + 1;
                panelToXY[0, 1] = j;
                break;
            case 3:
                panelToMove[0] = panelToDrawable[i, j];
                panelToMove[1] = panelToDrawable[i, j - 1];
                panelToXY[0, 0] = i;
                panelToXY[0, 1] = j - 1;
                break;
            case 4:
                panelToMove[0] = panelToDrawable[i, j];
                panelToMove[1] = panelToDrawable[i, j + 1];
                panelToXY[0, 0] = i;
                panelToXY[0, 1] = j + 1;
                break;
        }
    }

    //そろったときの後始末
    private void Movement_ChengSet()
    {
        // Speed builds up on each call: below 0.005 it rises by a flat 0.005, otherwise by
        // SPEED_UP, until it reaches MAX_SPEED. The last step can pass MAX_SPEED, because the
        // check comes before the addition.
        if (moveSpeed < MAX_SPEED)
        {
            if (moveSpeed < 0.005f)
            {
                moveSpeed += 0.005f;
            }
            else
            {
                moveSpeed += SPEED_UP;
            }
        }
        // While falling_flag is set, each call moves both panels of the pair one step; otherwise
        // the finished swap is judged.
        if (falling_flag)
        {
            // pc_i counts how many of the two panels have reached their cell on this call; the
            // grid swap needs both.
            int pc_i = 0;
            // Id 0 marks an empty cell, and such a panel is not animated; it never adds to pc_i,
            // so the swap only completes when both ids are above 0.
            if (panelToMove[0] > 0)
            {
                // moveCount_b holds each panel's progress by drawable id, and the move lasts until
                // it reaches 0.6.
                if (moveCount_b[panelToMove[0]] < 0.6f)
                {
                    if (gravity == 1)
                    {
                        _instance[panelToMove[0]].transform.localPosition -= new Vector3(moveSpeed, 0.0f, 0);
                        // Once the panel passes its target x, which is setPanelPos of the target
                        // column minus 3.45, it is snapped to the exact target position at z 0.6,
                        // so speed can't carry it past the cell.
                        if (setPanelPos[panelToXY[0, 0]] - 3.45f > _instance[panelToMove[0]].transform.localPosition.x)
                        {
                            _instance[panelToMove[0]].transform.localPosition
                                = new Vector3(setPanelPos[panelToXY[0, 0]] - 3.45f,
                                setPanelPos[panelToXY[0, 1]] - 3.6f,
                                0.6f);
                        }
                    }
                    if (gravity == 2)
                    {
                        _instance[panelToMove[0]].transform.localPosition += new Vector3(moveSpeed, 0.0f, 0);
                        if (setPanelPos[panelToXY[0, 0]] - 3.45f < _instance[panelToMove[0]].transform.localPosition.x)
                        {
                            _instance[panelToMove[0]].transform.localPosition
                                = new Vector3(setPanelPos[panelToXY[0, 0]] - 3.45f,
                                setPanelPos[panelToXY[0, 1]] - 3.6f,
                                0.6f);
                        }
                    }
                    if (gravity == 3)
                    {
                        _instance[panelToMove[0]].transform.localPosition -= new Vector3(0, moveSpeed, 0);
                        if (setPanelPos[panelToXY[0, 1]] - 3.6f > _instance[panelToMove[0]].transform.localPosition.y)
                        {
                            _instance[panelToMove[0]].transform.localPosition
                                                            = new Vector3(setPanelPos[panelToXY[0, 0]] - 3.45f,
                                setPanelPos[panelToXY[0, 1]] - 3.6f,
                                0.6f);
                        }
                    }
                    if (gravity == 4)
                    {
                        _instance[panelToMove[0]].transform.localPosition += new Vector3(0, moveSpeed, 0);
                        if (setPanelPos[panelToXY[0, 1]] - 3.6f < _instance[panelToMove[0]].transform.localPosition.y)
                        {
                            _instance[panelToMove[0]].transform.localPosition
                                                            = new Vector3(setPanelPos[panelToXY[0, 0]] - 3.45f,
                                setPanelPos[panelToXY[0, 1]] - 3.6f,
                                0.6f);
                        }
                    }
                    // For the first half the panel moves +z and shrinks: pr equals progress/3, so
                    // the scale is 0.82 at 0 and 0.72 at 0.3.
                    if (moveCount_b[panelToMove[0]] <= 0.3f)
                    {
                        float pr = (1.00f - ((0.3f - moveCount_b[panelToMove[0]]) / 0.3f)) / 10;
                        _instance[panelToMove[0]].transform.localPosition += new Vector3(0, 0, moveSpeed);
                        _instance[panelToMove[0]].transform.localScale = new Vector3(0.82f - pr, 0.82f - pr, 0.82f - pr);
                    }
                    else
                    {
                        // For the second half it moves back on z, and pr2 equals progress/6, so
                        // the scale is 0.77 at progress 0.3 and 0.82 at 0.6.
                        float pr2 = (1.00f - ((0.6f - moveCount_b[panelToMove[0]]) / 0.6f)) / 10;
                        _instance[panelToMove[0]].transform.localPosition -= new Vector3(0, 0, moveSpeed);
                        _instance[panelToMove[0]].transform.localScale = new Vector3(0.72f + pr2, 0.72f + pr2, 0.72f + pr2);
                    }

                    // Progress grows by the current speed, so the 0.6 distance takes fewer calls
                    // as moveSpeed rises.
                    moveCount_b[panelToMove[0]] += moveSpeed;

                }
                else
                {
                    // When done, the panel is placed exactly at its target at z 0.6 and back at
                    // the normal scale of 0.82.
                    _instance[panelToMove[0]].transform.localPosition
                        = new Vector3(setPanelPos[panelToXY[0, 0]] - 3.45f,
                        setPanelPos[panelToXY[0, 1]] - 3.6f,
                        0.6f);
                    pc_i++;
                    _instance[panelToMove[0]].transform.localScale = new Vector3(0.82f, 0.82f, 0.82f);
                }
            }
            // The second panel moves the opposite way along the same axis, toward the cell saved
            // in panelToXY[1].
            if (panelToMove[1] > 0)
            {
                if (moveCount_b[panelToMove[1]] < 0.6f)
                {
                    if (gravity == 1)
                    {
                        _instance[panelToMove[1]].transform.localPosition += new Vector3(moveSpeed, 0.0f, 0);
                        if (setPanelPos[panelToXY[1, 0]] - 3.45f < _instance[panelToMove[1]].transform.localPosition.x)
                        {
                            _instance[panelToMove[1]].transform.localPosition
                                = new Vector3(setPanelPos[panelToXY[1, 0]] - 3.45f,
                                setPanelPos[panelToXY[1, 1]] - 3.6f,
                                0.6f);
                        }
                    }
                    if (gravity == 2)
                    {
                        _instance[panelToMove[1]].transform.localPosition -= new Vector3(moveSpeed, 0.0f, 0);
                        if (setPanelPos[panelToXY[1, 0]] - 3.45f > _instance[panelToMove[1]].transform.localPosition.x)
                        {
                            _instance[panelToMove[1]].transform.localPosition
                                = new Vector3(setPanelPos[panelToXY[1, 0]] - 3.45f,
                                setPanelPos[panelToXY[1, 1]] - 3.6f,
                                0.6f);
                        }
                    }
                    if (gravity == 3)
                    {
                        _instance[panelToMove[1]].transform.localPosition += new Vector3(0, moveSpeed, 0);
                        if (setPanelPos[panelToXY[1, 1]] - 3.6f < _instance[panelToMove[1]].transform.localPosition.y)
                        {
                            _instance[panelToMove[1]].transform.localPosition
                                                            = new Vector3(setPanelPos[panelToXY[1, 0]] - 3.45f,
                                setPanelPos[panelToXY[1, 1]] - 3.6f,
                                0.6f);
                        }
                    }
                    if (gravity == 4)
                    {
                        _instance[panelToMove[1]].transform.localPosition -= new Vector3(0, moveSpeed, 0);
                        if (setPanelPos[panelToXY[1, 1]] - 3.6f > _instance[panelToMove[1]].transform.localPosition.y)
                        {
                            _instance[panelToMove[1]].transform.localPosition
                                                            = new Vector3(setPanelPos[panelToXY[1, 0]] - 3.45f,
                                setPanelPos[panelToXY[1, 1]] - 3.6f,
                                0.6f);
                        }
                    }

                    // This panel moves -z and grows: pr equals 0.2 + progress/3, so the scale goes
                    // from 1.02 at 0 to 1.12 at 0.3. The two panels pass at different depths and
                    // sizes.
                    if (moveCount_b[panelToMove[1]] <= 0.3f)
                    {
                        float pr = (3.00f - ((0.3f - moveCount_b[panelToMove[1]]) / 0.3f)) / 10;
                        _instance[panelToMove[1]].transform.localPosition -= new Vector3(0, 0, moveSpeed);
                        _instance[panelToMove[1]].transform.localScale = new Vector3(0.82f + pr, 0.82f + pr, 0.82f + pr);
                    }
                    else
                    {
                        // Here pr2 equals 0.2 + progress/6, so the scale is 0.87 at 0.3 and comes
                        // back to 0.82 at 0.6, while z moves back the other way.
                        float pr2 = (3.00f - ((0.6f - moveCount_b[panelToMove[1]]) / 0.6f)) / 10;
                        _instance[panelToMove[1]].transform.localPosition += new Vector3(0, 0, moveSpeed);
                        _instance[panelToMove[1]].transform.localScale = new Vector3(1.12f - pr2, 1.12f - pr2, 1.12f - pr2);
                    }

                    moveCount_b[panelToMove[1]] += moveSpeed;

                }
                else
                {
                    _instance[panelToMove[1]].transform.localPosition
                        = new Vector3(setPanelPos[panelToXY[1, 0]] - 3.45f,
                        setPanelPos[panelToXY[1, 1]] - 3.6f,
                        0.6f);
                    _instance[panelToMove[1]].transform.localScale = new Vector3(0.82f, 0.82f, 0.82f);
                    pc_i++;
                }
            }

            // Both panels arrived: their progress counters are reset for their next move, and only
            // now are the ids and colours of the two cells swapped in the grid, so the match check
            // sees the new layout.
            if (pc_i > 1)
            {
                falling_flag = false;
                moveCount_b[panelToMove[0]] = 0;
                moveCount_b[panelToMove[1]] = 0;

                // The two-step exchange through locals swaps panelToDrawable between the two
                // cells; panelToColor is swapped the same way below, so id and colour stay in
                // step.
                int pa = panelToDrawable[panelToXY[1, 0], panelToXY[1, 1]];
                int pb = panelToDrawable[panelToXY[0, 0], panelToXY[0, 1]];
                panelToDrawable[panelToXY[1, 0], panelToXY[1, 1]] = pb;
                panelToDrawable[panelToXY[0, 0], panelToXY[0, 1]] = pa;

                int ps = panelToColor[panelToXY[1, 0], panelToXY[1, 1]];
                int pc = panelToColor[panelToXY[0, 0], panelToXY[0, 1]];
                panelToColor[panelToXY[1, 0], panelToXY[1, 1]] = pc;
                panelToColor[panelToXY[0, 0], panelToXY[0, 1]] = ps;
            }
        }
        else
        {
            // The swap is finished: match state is reset, and setball goes back to 0 so that
            // check_color_set can count removals afresh.
            panelMovecheck = false;
            color_flag = false;
            outball = 0;
            setball = 0;
            wait_time = 0;
            check_color_set();

            // A positive setball after check_color_set means matches were found; speed restarts at
            // 0 and panel_movement runs with switchcount 4 and falling_flag set again.
            if (setball > 0)
            {

                moveSpeed = 0.0f;


                panelMovecheck = true;
                FallCheck = false;
                switchcount = 4;
                panel_movement();
                falling_flag = true;
            }
            else
            if (!panelBackFlag)
            {
                // No match on the first try: gravity is reversed (1 and 2 swap, 3 and 4 swap), and
                // the pair is swapped back with the same animation.
                falling_flag = true;
                panelMovecheck = true;
                if (gravity == 1) { gravity = 2; }
                else if (gravity == 2) { gravity = 1; }
                else if (gravity == 3) { gravity = 4; }
                else if (gravity == 4) { gravity = 3; }
                // Trace for gravity 1 from cell (5,3): the pair was (5,3) and (4,3). Gravity
                // becomes 2, and new_panel_chenge(4,3) picks (4,3) and (5,3), moving the panel now
                // at (4,3) back to (5,3).
                new_panel_chenge(panelToXY[0, 0], panelToXY[0, 1]);
                // panelBackFlag ensures the pair is swapped back only once; after the swap-back,
                // the next finished swap ends in the branch below.
                panelBackFlag = true;
            }
            else
            {
                // No match even after the swap-back: the swipe effect is cleared and stopped,
                // speed is reset, and switchcount 5 is set with panelBackFlag cleared. Gravity
                // stays at its reversed value.
                one_more_time_num = 0;
                swipe_m_effect.Clear();
                swipe_m_effect.Stop();
                moveSpeed = 0;
                switchcount = 5;
                panelBackFlag = false;
            }

        }

    }



    //三つおなじ色ならtrueを返す(テスト用に入れ替えた時に使用)
    private bool panel_move_check(int getX, int getY, int checkG)
    {
        // Tests a move without touching the board: the shifted colours go into color_check_box,
        // vertical and horizontal runs through (getX, getY) are counted there, and the box is
        // zeroed again before returning true if a run reaches 3.
        bool mc_b = false;
        // Only indices 1 to MAIN_MOVE_MAX_X-1 and 1 to MAIN_MOVE_MAX_Y-1 are copied; cells a
        // direction skips keep their old box value, which is 0 after any earlier call because of
        // the final clearing loop.
        for (int i = 1; i < MAIN_MOVE_MAX_X; i++)
        {
            for (int j = 1; j < MAIN_MOVE_MAX_Y; j++)
            {
                // Direction 1 skips column 1 so that i-1 stays in range. On row getY, every cell
                // from column 2 to getX takes the colour of its left neighbour; for example, with
                // getX 4 the box holds the colours of columns 1 to 3 in columns 2 to 4.
                if (checkG == 1 && i != 1)//左 null避け
                {
                    color_check_box[i, j] = panelToColor[i, j];
                    if (getY == j && getX >= i) color_check_box[i, j] = panelToColor[i - 1, j];//移動してきたとこだけほかだけ
                }
                // Direction 2 mirrors this: on row getY, each cell from getX up to the
                // second-to-last column takes its right neighbour's colour.
                if (checkG == 2 && i != MAIN_MOVE_MAX_X - 1)//右
                {
                    color_check_box[i, j] = panelToColor[i, j];
                    if (getY == j && getX <= i) color_check_box[i, j] = panelToColor[i + 1, j];
                }
                // Direction 3 shifts column getX: each row from 2 to getY takes the colour of the
                // row below it.
                if (checkG == 3 && j != 1)//下
                {
                    color_check_box[i, j] = panelToColor[i, j];
                    if (getX == i && getY >= j) color_check_box[i, j] = panelToColor[i, j - 1];
                }
                // Direction 4 shifts column getX the other way, from getY up to the second-to-last
                // row.
                if (checkG == 4 && j != MAIN_MOVE_MAX_Y - 1)//上
                {
                    color_check_box[i, j] = panelToColor[i, j];
                    if (getX == i && getY <= j) color_check_box[i, j] = panelToColor[i, j + 1];
                }
            }
        }
        //縦横同じ色のやつあるかだけ調べて
        int tständ = sw_count_checkY(getX, getY);
        int tständ2 = sw_count_checkX(getX, getY);
        // A run of 3 or more in either direction means the move would make a match.
        if (tständ >= 3 || tständ2 >= 3)
        {
            mc_b = true;
        }
        //チェック用の色情報を0に戻す
        for (int i = 1; i < MAIN_MOVE_MAX_X; i++)
        {
            for (int j = 1; j < MAIN_MOVE_MAX_Y; j++)
            {
                color_check_box[i, j] = 0;
            }
        }
        return mc_b;
    }
    public int sw_count_checkX(int x, int y)
    {
        // Counts the length of the same-colour run along x through (x, y) in color_check_box,
        // including the cell itself. For example, with colours 2,2,2 in columns 2 to 4, a call at
        // 3 counts 1 + 1 (column 4) + 1 (column 2) = 3.
        int wasa = color_check_box[x, y];
        int count = 1;

        color_check_box[x, y] = 0;//同じ場所ないチェックがかからないようにしている
        // An empty cell (0) counts as 1 and looks no further. Zeroing the cell before recursing
        // keeps each recursive call from stepping back into it.
        if (wasa > 0)
        {
            // Neighbours are checked only inside columns 1 to MAIN_MOVE_MAX_X-1, so recursion
            // stops at the edge of the play area.
            if (x + 1 < MAIN_MOVE_MAX_X)
                if (color_check_box[x + 1, y] == wasa)
                {
                    count += sw_count_checkX(x + 1, y);
                }

            if (x - 1 >= 1)
                if (color_check_box[x - 1, y] == wasa)
                {
                    count += sw_count_checkX(x - 1, y);
                }

        }
        // The cell's colour is put back, so on return the box is as it was and the next count
        // starts from the same data.
        color_check_box[x, y] = wasa;
        return count;
    }

    public int sw_count_checkY(int x, int y)
    {
        // Same run count as sw_count_checkX, but along y, bounded by rows 1 to MAIN_MOVE_MAX_Y-1.
        int wasa = color_check_box[x, y];
        int count = 1;

        color_check_box[x, y] = 0;//同じ場所ないチェックがかからないようにしている
        if (wasa > 0)
        {
            if (y + 1 < MAIN_MOVE_MAX_Y)
                if (color_check_box[x, y + 1] == wasa)
                {
                    count += sw_count_checkY(x, y + 1);
                }
            if (y - 1 >= 1)
                if (color_check_box[x, y - 1] == wasa)
                {
                    count += sw_count_checkY(x, y - 1);
                }
        }
        color_check_box[x, y] = wasa;
        return count;
    }
    /*
     * 消したパネルに対して上にあるものが下に降りてくる処理
     */
    public int panel_setCheck(int seti, int setj, int gravity)
    {
        // Slides the panel at (seti, setj) one cell at a time in the gravity direction passed in,
        // which hides the gravity field, while the next cell is empty; it returns the number of
        // steps. Only the branch for that direction can run.
        int ix = 0;
        // Gravity 1 moves toward higher i, stopping before MAIN_MOVE_MAX_X or at a non-empty cell.
        // For example, with cells i+1 and i+2 empty and i+3 occupied, it returns 2.
        if (gravity == 1 && seti + 1 < MAIN_MOVE_MAX_X && panelToDrawable[seti + 1, setj] == 0)
        {
            panelToDrawable[seti + 1, setj] = panelToDrawable[seti, setj];
            panelToColor[seti + 1, setj] = panelToColor[seti, setj];
            // panelToTarget is written at each landing cell, including the ones passed through;
            // the cells passed through keep that entry.
            panelToTarget[seti + 1, setj] = panelToDrawable[seti, setj];
            // box_xNum and box_yNum are overwritten at each step, so after the outermost call
            // returns they hold the panel's final cell.
            box_xNum = seti + 1;
            box_yNum = setj;
            // The source cell is cleared after the copy, so the panel is in only one cell when the
            // recursive call checks the next cell.
            panelToDrawable[seti, setj] = 0;
            panelToColor[seti, setj] = 0;
            ix++;
            ix += panel_setCheck(seti + 1, setj, gravity);
        }
        // Gravity 2 moves toward lower i; the test seti - 1 > 0 keeps the panel in column 1 or
        // higher.
        if (gravity == 2 && seti - 1 > 0 && panelToDrawable[seti - 1, setj] == 0)
        {
            panelToDrawable[seti - 1, setj] = panelToDrawable[seti, setj];
            panelToColor[seti - 1, setj] = panelToColor[seti, setj];
            panelToTarget[seti - 1, setj] = panelToDrawable[seti, setj];
            box_xNum = seti - 1;
            box_yNum = setj;
            panelToDrawable[seti, setj] = 0;
            panelToColor[seti, setj] = 0;
            ix++;
            ix += panel_setCheck(seti - 1, setj, gravity);
        }
        // Gravity 3 moves toward higher j, up to MAIN_MOVE_MAX_Y-1.
        if (gravity == 3 && setj + 1 < MAIN_MOVE_MAX_Y && panelToDrawable[seti, setj + 1] == 0)
        {
            panelToDrawable[seti, setj + 1] = panelToDrawable[seti, setj];
            panelToColor[seti, setj + 1] = panelToColor[seti, setj];
            panelToTarget[seti, setj + 1] = panelToDrawable[seti, setj];
            box_xNum = seti;
            box_yNum = setj + 1;
            panelToDrawable[seti, setj] = 0;
            panelToColor[seti, setj] = 0;
            ix++;
            ix += panel_setCheck(seti, setj + 1, gravity);
        }
        // Gravity 4 moves toward lower j, down to row 1.
        if (gravity == 4 && setj - 1 > 0 && panelToDrawable[seti, setj - 1] == 0)
        {
            panelToDrawable[seti, setj - 1] = panelToDrawable[seti, setj];
            panelToColor[seti, setj - 1] = panelToColor[seti, setj];
            panelToTarget[seti, setj - 1] = panelToDrawable[seti, setj];
            box_xNum = seti;
            box_yNum = setj - 1;
            panelToDrawable[seti, setj] = 0;
            panelToColor[seti, setj] = 0;
            ix++;
            ix += panel_setCheck(seti, setj - 1, gravity);
        }


        // ix is 0 when the first cell in the gravity direction is blocked or off the board, or
        // when gravity is not 1 to 4.
        return ix;
    }

}
