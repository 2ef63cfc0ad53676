/*
 * Animates the board's panel motion one call at a time, probably once per frame. warp_unit_setup
 * starts a warp effect from a pool that warp_motion counts down, and bound wobbles flagged panels
 * about their cells. Movement_ChengSet slides two panels toward each other's cells, and
 * UnionMovement_ChengSet slides only the second one. While falling_flag is set, the slide
 * advances. Once it ends, flick_moveTime runs a check, a 20-call wait, then a decision that sets
 * switchcount or flips gravity to slide the pair back once. gravity, falling_flag, panelBackFlag,
 * moveSpeed and the flick counters are shared across these methods.
 */
using UnityEngine;

public partial class puzzle_main : MonoBehaviour
{
    /// <summary>
    /// Advances every running warp effect by one tick and retires it when its counter reaches 62.
    /// warp_flag is cleared only when no effect is still running after this pass.
    /// </summary>
    private void warp_motion()
    {
        bool warp_playing = false;
        for (int i = 0; i < 81; i++)
        {
            if (warp_time[i] > 0)
            {
                // A slot started at 1 reads 2 after its first call here and 61 after its sixtieth,
                // so it plays for 60 calls and is hidden on the 61st, when the value reaches 62.
                warp_time[i]++;
                if (warp_time[i] < 62)
                {
                    warp_playing = true;
                }
                else
                {
                    // Resetting the counter to 0 makes the slot free again for warp_unit_setup.
                    warpunit_set[i].gameObject.SetActive(false);
                    warp_time[i] = 0;
                }
            }
        }
        if (!warp_playing)
        {
            warp_flag = false;
        }
    }

    /// <summary>
    /// Claims the first free warp slot (counter 0) at or after index 1, then restarts its effect
    /// and places it at board cell (x, y). The way argument picks the rotation and the offset.
    /// </summary>
    private void warp_unit_setup(int x, int y, int way)
    {
        for (int i = 1; i < 81; i++)
        {
            if (warp_time[i] == 0)
            {
                warp_time[i] = 1;
                warpunit_set[i].gameObject.SetActive(true);
                // Clear comes before Play so that a reused slot does not show particles left over
                // from its last run.
                warpunit_set[i].Clear();
                warpunit_set[i].Play();
                warp_flag = true;
                // Ways 3 and 4 tilt the effect about the x axis and shift it one panel width (bpW)
                // up or down. Ways 2 and 1 turn it about the y axis and keep it on the cell
                // centre. Any other value still claims and plays the slot, but leaves its last
                // rotation and position unchanged.
                if (way == 3)
                {
                    warpunit_set[i].transform.rotation = Quaternion.Euler(90f, 0f, 0f);
                    warpunit_set[i].transform.localPosition = new Vector3(setPanelPos[x], setPanelPos[y] + bpW, 0f);
                }
                else if (way == 4)
                {
                    warpunit_set[i].transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
                    warpunit_set[i].transform.localPosition = new Vector3(setPanelPos[x], setPanelPos[y] - bpW, 0f);
                }
                else if (way == 2)
                {
                    warpunit_set[i].transform.rotation = Quaternion.Euler(0f, 90f, 0f);
                    warpunit_set[i].transform.localPosition = new Vector3(setPanelPos[x], setPanelPos[y], 0f);
                }
                else if (way == 1)
                {
                    warpunit_set[i].transform.rotation = Quaternion.Euler(0f, -90f, 0f);
                    warpunit_set[i].transform.localPosition = new Vector3(setPanelPos[x], setPanelPos[y], 0f);
                }
                // Setting i to 81 ends the loop, so each call claims at most one slot. If all
                // slots from 1 to 80 are busy, nothing starts and warp_flag is not touched.
                i = 81;
            }
        }
    }

    /// <summary>
    /// Runs one step of the short wobble for every cell whose drawable panel has its bound_flag
    /// set. bound_time, indexed by drawable id, counts the steps. oll_bound_flag is cleared once no
    /// cell is still wobbling.
    /// </summary>
    private void bound()
    {
        Vector3 vector;
        bool bounding = false;
        for (int i = 0; i < MAX_X; i++)
        {
            for (int j = 0; j < MAX_Y; j++)
            {
                if (bound_flag[panelToDrawable[i, j]])
                {
                    // A bounce lasts while bound_time is below 20 and the panel's movementdata_f
                    // is zero. A nonzero movementdata_f ends it at once through the else branch.
                    if (bound_time[panelToDrawable[i, j]] < 20 && movementdata_f[panelToDrawable[i, j]] == 0f)
                    {
                        // Because this is tied to step 1, the sound plays at most once per bounce,
                        // and only if the player has sound effects on and the clip is not already
                        // playing.
                        if (bound_time[panelToDrawable[i, j]] == 1 && menu.player_se && !short04b.isPlaying)
                        {
                            short04b.PlayOneShot(short04b.clip);
                        }
                        // With s = MAX_SPEED / 10, steps 0–4 move by -s, steps 5–11 by +s and
                        // steps 12–19 by -0.25s. If bound_time starts at 0, the total is 5(-s) +
                        // 7s + 8(-0.25s) = 0, so the panel ends where it began.
                        float bound_speed = MAX_SPEED / 10f;
                        if (bound_time[panelToDrawable[i, j]] < 5)
                        {
                            bound_speed *= -1f;
                        }
                        else if (bound_time[panelToDrawable[i, j]] >= 12)
                        {
                            bound_speed *= -0.25f;
                        }

                        if (panelToDrawable[i, j] > 0)
                        {
                            // This writes the shared gravity field. After bound returns, gravity
                            // holds the move_panel value of the last cell that moved here, which
                            // the swap methods later read.
                            gravity = move_panel[i, j];
                            if (gravity == 1)  //←
                            {
                                vector = _instance[panelToDrawable[i, j]].transform.localPosition;
                                _instance[panelToDrawable[i, j]].transform.localPosition = new Vector3(vector.x - bound_speed, vector.y, vector.z);
                            }
                            else if (gravity == 2)  //→
                            {
                                vector = _instance[panelToDrawable[i, j]].transform.localPosition;
                                _instance[panelToDrawable[i, j]].transform.localPosition = new Vector3(vector.x + bound_speed, vector.y, vector.z);
                            }
                            else if (gravity == 3)  //↓
                            {
                                vector = _instance[panelToDrawable[i, j]].transform.localPosition;
                                _instance[panelToDrawable[i, j]].transform.localPosition = new Vector3(vector.x, vector.y - bound_speed, vector.z);
                            }
                            else if (gravity == 4)  //↑
                            {
                                vector = _instance[panelToDrawable[i, j]].transform.localPosition;
                                _instance[panelToDrawable[i, j]].transform.localPosition = new Vector3(vector.x, vector.y + bound_speed, vector.z);
                            }
                        }
                        // A set flag with drawable id 0 still counts as bouncing, even though no
                        // panel is moved.
                        bounding = true;
                    }
                    else
                    {
                        // When the bounce ends, the panel the cell targets is snapped back to the
                        // exact cell centre, removing any rounding drift.
                        bound_flag[panelToDrawable[i, j]] = false;
                        if (panelToTarget[i, j] > 0)
                        {
                            _instance[panelToTarget[i, j]].transform.localPosition = new Vector3(setPanelPos[i], setPanelPos[j], 0f);
                        }
                    }
                    // The increment runs on the ending step too, so the following reset to 0 is
                    // needed to make the panel ready for a fresh bounce.
                    bound_time[panelToDrawable[i, j]]++;
                    if (!bound_flag[panelToDrawable[i, j]])
                    {
                        bound_time[panelToDrawable[i, j]] = 0;
                    }
                }
            }
        }
        if (!bounding)
        {
            oll_bound_flag = false;
        }
    }

    /// <summary>
    /// Single-panel variant of the swap step. While falling_flag is set, it slides only
    /// panelToMove[1] into its cell, then swaps the two cells' drawable and colour entries. It then
    /// runs the same check, wait and decision sequence as Movement_ChengSet, driven by moveSpeed
    /// instead of flick_moveSpeed.
    /// </summary>
    private void UnionMovement_ChengSet()
    {
        // moveSpeed is zero only on the first call of a slide. moveSpeed is reset in the decision
        // branch, so the sliding sound also plays again for a slide back.
        if (moveSpeed == 0f && menu.player_se && !sp_sp01.isPlaying)
        {
            sp_sp01.PlayOneShot(sp_sp01.clip);
        }
        // The test comes before the add, so speed can end up to one SPEED_UP above MAX_SPEED.
        if (moveSpeed < MAX_SPEED)
        {
            moveSpeed += SPEED_UP;
        }
        if (falling_flag)
        {
            int num = 0;

            if (panelToMove[1] > 0)
            {
                // moveCount_b holds the distance travelled by this panel. The slide is done once
                // it reaches one panel width, bpW.
                if (moveCount_b[panelToMove[1]] < bpW)
                {
                    if (gravity == 1)
                    {
                        _instance[panelToMove[1]].transform.localPosition += new Vector3(moveSpeed, 0f, 0f);
                        // Each direction clamps the panel to its cell centre once it would pass
                        // it, so a large final step cannot overshoot.
                        if (setPanelPos[panelToXY[1, 0]] < _instance[panelToMove[1]].transform.localPosition.x)
                        {
                            _instance[panelToMove[1]].transform.localPosition = new Vector3(setPanelPos[panelToXY[1, 0]], setPanelPos[panelToXY[1, 1]], 0f);
                        }
                    }
                    if (gravity == 2)
                    {
                        _instance[panelToMove[1]].transform.localPosition -= new Vector3(moveSpeed, 0f, 0f);
                        if (setPanelPos[panelToXY[1, 0]] > _instance[panelToMove[1]].transform.localPosition.x)
                        {
                            _instance[panelToMove[1]].transform.localPosition = new Vector3(setPanelPos[panelToXY[1, 0]], setPanelPos[panelToXY[1, 1]], 0f);
                        }
                    }
                    if (gravity == 3)
                    {
                        _instance[panelToMove[1]].transform.localPosition += new Vector3(0f, moveSpeed, 0f);
                        if (setPanelPos[panelToXY[1, 1]] < _instance[panelToMove[1]].transform.localPosition.y)
                        {
                            _instance[panelToMove[1]].transform.localPosition = new Vector3(setPanelPos[panelToXY[1, 0]], setPanelPos[panelToXY[1, 1]], 0f);
                        }
                    }
                    if (gravity == 4)
                    {
                        _instance[panelToMove[1]].transform.localPosition -= new Vector3(0f, moveSpeed, 0f);
                        if (setPanelPos[panelToXY[1, 1]] > _instance[panelToMove[1]].transform.localPosition.y)
                        {
                            _instance[panelToMove[1]].transform.localPosition = new Vector3(setPanelPos[panelToXY[1, 0]], setPanelPos[panelToXY[1, 1]], 0f);
                        }
                    }
                    moveCount_b[panelToMove[1]] += moveSpeed;
                }
                else
                {
                    // On arrival the panel is placed exactly on its cell and its scale is restored
                    // to the board Scale.
                    _instance[panelToMove[1]].transform.localPosition = new Vector3(setPanelPos[panelToXY[1, 0]], setPanelPos[panelToXY[1, 1]], 0f);
                    _instance[panelToMove[1]].transform.localScale = new Vector3(Scale, Scale, 1f);
                    num++;
                }
            }

            if (num > 0)
            {
                falling_flag = false;
                // Both travel counters are cleared so the next slide of either panel starts from
                // zero.
                moveCount_b[panelToMove[0]] = 0f;
                moveCount_b[panelToMove[1]] = 0f;
                // The panel ids and colours are swapped only after the animation ends, so match
                // checks see the new layout only once the panel sits in place.
                int num4 = panelToDrawable[panelToXY[1, 0], panelToXY[1, 1]];
                int num5 = panelToDrawable[panelToXY[0, 0], panelToXY[0, 1]];
                panelToDrawable[panelToXY[1, 0], panelToXY[1, 1]] = num5;
                panelToDrawable[panelToXY[0, 0], panelToXY[0, 1]] = num4;
                int num6 = panelToColor[panelToXY[1, 0], panelToXY[1, 1]];
                int num7 = panelToColor[panelToXY[0, 0], panelToXY[0, 1]];
                panelToColor[panelToXY[1, 0], panelToXY[1, 1]] = num7;
                panelToColor[panelToXY[0, 0], panelToXY[0, 1]] = num6;
            }
        }
        else if (flick_moveTime == 0)
        {
            // The first call after the slide resets the match counters and runs check_unique_set.
            // The increment then starts the wait.
            color_flag = false;
            outball = 0;
            setball = 0;
            wait_time = 0;
            check_unique_set();
            flick_moveTime++;
        }
        else if(flick_moveTime > 20)
        {
            // flick_moveTime reaches 21 after 20 more calls, so this decision runs on the 22nd
            // call after the slide ends. setball was zeroed at the start of the wait, so a
            // positive value here comes only from the checks run since.
            panelMovecheck = false;
            flick_moveTime = 0;
            check_color_set();
            moveSpeed = 0f;
            if(setball > 0)
            {
                // A flick is charged only under all these conditions. flick_flag is cleared
                // afterwards, so one swap is charged at most once.
                if(flick_check && flick_count > 0 && clear_setnum == 1 && !skill_tapOn && !item_flag && flick_flag)
                {
                    flick_count--;
                    if(flick_count < 0) { flick_count = 0; }
                    flick_text.text = "" + flick_count;
                    setFlick_check();
                    flick_flag = false;
                }
                moveSpeed = 0f;
                // The order sets priority: copulation_moveFlag first, then unique_flag, then
                // unique_add_flag. Otherwise switchcount 30 is chosen with falling_flag set.
                if (copulation_moveFlag)
                {
                    switchcount = 7;
                    panelMovecheck = true;
                    return;
                }
                else if (unique_flag)
                {
                    switchcount = 5;
                    panelMovecheck = true;
                    return;
                }
                else if (unique_add_flag)
                {
                    switchcount = 6;
                    panelMovecheck = true;
                    return;
                }
                else
                {
                    switchcount = 30;
                    panelMovecheck = true;
                    falling_flag = true;
                    return;
                }
            }
            else if(copulation_moveFlag)
            {
                switchcount = 7;
                panelMovecheck = true;
                return;
            }
            else if (!panelBackFlag)
            {
                // With no match, the pair is sent back once. Reversing gravity makes the next
                // falling pass slide the panel the other way, and panelBackFlag marks that the
                // return is under way.
                flick_check = false;
                falling_flag = true;
                panelMovecheck = true;
                // Left and right (1 and 2) swap, as do down and up (3 and 4). Any other value is
                // left unchanged.
                if (gravity == 1)
                {
                    gravity = 2;
                }
                else if (gravity == 2)
                {
                    gravity = 1;
                }
                else if (gravity == 3)
                {
                    gravity = 4;
                }
                else if (gravity == 4)
                {
                    gravity = 3;
                }
                new_panel_chenge(panelToXY[0, 0], panelToXY[0, 1]);
                panelBackFlag = true;
                return;
            }
            else
            {
                // This is the second unmatched decision, after the slide back. The back flag is
                // cleared and control passes to switchcount 11.
                moveSpeed = 0f;
                switchcount = 11;
                panelBackFlag = false;
                return;
            }
        }
        else
        {
            // This counts the 20 waiting calls, from 1 through 20, between the check and the
            // decision.
            flick_moveTime++;
        }
    }

    /// <summary>
    /// Two-panel swap step. While falling_flag is set, panelToMove[0] and panelToMove[1] slide in
    /// opposite directions by an accelerating flick_moveSpeed. When both arrive, the cells'
    /// drawable, colour and obstacle data are exchanged. The later check, wait and decision match
    /// UnionMovement_ChengSet, with added control_inflag and item handling.
    /// </summary>
    private void Movement_ChengSet()
    {
        if (flick_moveSpeed < FLICK_MAX_SPEED)
        {
            flick_moveSpeed += FLICK_SPEED_UP;
        }
        if (falling_flag)
        {
            int num = 0;
            // num counts the panels that are finished. A slot with id 0 counts as finished at
            // once, so a swap with an empty cell ends when the single real panel arrives.
            if (panelToMove[0] > 0)
            {
                if (moveCount_b[panelToMove[0]] < bpW)
                {
                    if (panelToMove[0] > 0)
                    {
                        if (gravity == 1)
                        {
                            // For the same gravity, panel 0 moves opposite to panel 1. With
                            // gravity 1, panel 0 goes toward -x and panel 1 toward +x, so the two
                            // cross.
                            _instance[panelToMove[0]].transform.localPosition -= new Vector3(flick_moveSpeed, 0f, 0f);
                            if (setPanelPos[panelToXY[0, 0]] > _instance[panelToMove[0]].transform.localPosition.x)
                            {
                                _instance[panelToMove[0]].transform.localPosition = new Vector3(setPanelPos[panelToXY[0, 0]], setPanelPos[panelToXY[0, 1]], 0f);
                            }
                        }
                        if (gravity == 2)
                        {
                            _instance[panelToMove[0]].transform.localPosition += new Vector3(flick_moveSpeed, 0f, 0f);
                            if (setPanelPos[panelToXY[0, 0]] < _instance[panelToMove[0]].transform.localPosition.x)
                            {
                                _instance[panelToMove[0]].transform.localPosition = new Vector3(setPanelPos[panelToXY[0, 0]], setPanelPos[panelToXY[0, 1]], 0f);
                            }
                        }
                        if (gravity == 3)
                        {
                            _instance[panelToMove[0]].transform.localPosition -= new Vector3(0f, flick_moveSpeed, 0f);
                            if (setPanelPos[panelToXY[0, 1]] > _instance[panelToMove[0]].transform.localPosition.y)
                            {
                                _instance[panelToMove[0]].transform.localPosition = new Vector3(setPanelPos[panelToXY[0, 0]], setPanelPos[panelToXY[0, 1]], 0f);
                            }
                        }
                        if (gravity == 4)
                        {
                            _instance[panelToMove[0]].transform.localPosition += new Vector3(0f, flick_moveSpeed, 0f);
                            if (setPanelPos[panelToXY[0, 1]] < _instance[panelToMove[0]].transform.localPosition.y)
                            {
                                _instance[panelToMove[0]].transform.localPosition = new Vector3(setPanelPos[panelToXY[0, 0]], setPanelPos[panelToXY[0, 1]], 0f);
                            }
                        }
                    }
                    moveCount_b[panelToMove[0]] += flick_moveSpeed;
                }
                else
                {
                    if (panelToMove[0] > 0)
                    {
                        _instance[panelToMove[0]].transform.localPosition = new Vector3(setPanelPos[panelToXY[0, 0]], setPanelPos[panelToXY[0, 1]], 0f);
                        _instance[panelToMove[0]].transform.localScale = new Vector3(Scale, Scale, 1f);
                    }
                    num++;
                }
            }
            else
            {
                num++;
            }

            if (panelToMove[1] > 0)
            {
                if (moveCount_b[panelToMove[1]] < bpW)
                {
                    if (panelToMove[1] > 0)
                    {
                        if (gravity == 1)
                        {
                            _instance[panelToMove[1]].transform.localPosition += new Vector3(flick_moveSpeed, 0f, 0f);
                            if (setPanelPos[panelToXY[1, 0]] < _instance[panelToMove[1]].transform.localPosition.x)
                            {
                                _instance[panelToMove[1]].transform.localPosition = new Vector3(setPanelPos[panelToXY[1, 0]], setPanelPos[panelToXY[1, 1]], 0f);
                            }
                        }
                        if (gravity == 2)
                        {
                            _instance[panelToMove[1]].transform.localPosition -= new Vector3(flick_moveSpeed, 0f, 0f);
                            if (setPanelPos[panelToXY[1, 0]] > _instance[panelToMove[1]].transform.localPosition.x)
                            {
                                _instance[panelToMove[1]].transform.localPosition = new Vector3(setPanelPos[panelToXY[1, 0]], setPanelPos[panelToXY[1, 1]], 0f);
                            }
                        }
                        if (gravity == 3)
                        {
                            _instance[panelToMove[1]].transform.localPosition += new Vector3(0f, flick_moveSpeed, 0f);
                            if (setPanelPos[panelToXY[1, 1]] < _instance[panelToMove[1]].transform.localPosition.y)
                            {
                                _instance[panelToMove[1]].transform.localPosition = new Vector3(setPanelPos[panelToXY[1, 0]], setPanelPos[panelToXY[1, 1]], 0f);
                            }
                        }
                        if (gravity == 4)
                        {
                            _instance[panelToMove[1]].transform.localPosition -= new Vector3(0f, flick_moveSpeed, 0f);
                            if (setPanelPos[panelToXY[1, 1]] > _instance[panelToMove[1]].transform.localPosition.y)
                            {
                                _instance[panelToMove[1]].transform.localPosition = new Vector3(setPanelPos[panelToXY[1, 0]], setPanelPos[panelToXY[1, 1]], 0f);
                            }
                        }
                    }
                    moveCount_b[panelToMove[1]] += flick_moveSpeed;
                }
                else
                {
                    if (panelToMove[1] > 0)
                    {
                        _instance[panelToMove[1]].transform.localPosition = new Vector3(setPanelPos[panelToXY[1, 0]], setPanelPos[panelToXY[1, 1]], 0f);
                        _instance[panelToMove[1]].transform.localScale = new Vector3(Scale, Scale, 1f);
                    }
                    num++;

                }
            }
            else
            {
                num++;
            }
            // Both slots must be finished, because each one adds exactly one to num.
            if (num > 1)
            {
                falling_flag = false;
                moveCount_b[panelToMove[0]] = 0f;
                moveCount_b[panelToMove[1]] = 0f;
                int num11 = panelToDrawable[panelToXY[1, 0], panelToXY[1, 1]];
                int num12 = panelToDrawable[panelToXY[0, 0], panelToXY[0, 1]];
                panelToDrawable[panelToXY[1, 0], panelToXY[1, 1]] = num12;
                panelToDrawable[panelToXY[0, 0], panelToXY[0, 1]] = num11;
                int num13 = panelToColor[panelToXY[1, 0], panelToXY[1, 1]];
                int num14 = panelToColor[panelToXY[0, 0], panelToXY[0, 1]];
                panelToColor[panelToXY[1, 0], panelToXY[1, 1]] = num14;
                panelToColor[panelToXY[0, 0], panelToXY[0, 1]] = num13;

                //お邪魔
                int num15 = 0;
                // Obstacle codes 30 and 70 are the only ones that travel with a swap. Checking
                // every pair first stops one obstacle from overwriting another.
                if (obstacle_panel[panelToXY[0, 0], panelToXY[0, 1]] == 30 && obstacle_panel[panelToXY[1, 0], panelToXY[1, 1]] == 30)
                {
                    num15 = 1;
                }
                else if (obstacle_panel[panelToXY[0, 0], panelToXY[0, 1]] == 70 && obstacle_panel[panelToXY[1, 0], panelToXY[1, 1]] == 70)
                {
                    num15 = 1;
                }
                else if (obstacle_panel[panelToXY[0, 0], panelToXY[0, 1]] == 30 && obstacle_panel[panelToXY[1, 0], panelToXY[1, 1]] == 70)
                {
                    num15 = 1;
                }
                else if (obstacle_panel[panelToXY[0, 0], panelToXY[0, 1]] == 70 && obstacle_panel[panelToXY[1, 0], panelToXY[1, 1]] == 30)
                {
                    num15 = 1;
                }
                if (num15 == 1)
                {
                    // both cells hold an obstacle, so neither is moved
                }
                else if (obstacle_panel[panelToXY[0, 0], panelToXY[0, 1]] == 30 || obstacle_panel[panelToXY[0, 0], panelToXY[0, 1]] == 70)
                {
                    // The obstacle follows its cell's contents to the other cell. Any other
                    // obstacle_panel value in the target cell is overwritten, and the source cell
                    // is zeroed in all four obstacle grids.
                    obstacle_panel[panelToXY[1, 0], panelToXY[1, 1]] = obstacle_panel[panelToXY[0, 0], panelToXY[0, 1]];
                    obstacle_strength[panelToXY[1, 0], panelToXY[1, 1]] = obstacle_strength[panelToXY[0, 0], panelToXY[0, 1]];
                    obstacle_type[panelToXY[1, 0], panelToXY[1, 1]] = obstacle_type[panelToXY[0, 0], panelToXY[0, 1]];
                    obstacle_setBox[panelToXY[1, 0], panelToXY[1, 1]] = obstacle_setBox[panelToXY[0, 0], panelToXY[0, 1]];
                    obstacle_panel[panelToXY[0, 0], panelToXY[0, 1]] = 0;
                    obstacle_strength[panelToXY[0, 0], panelToXY[0, 1]] = 0;
                    obstacle_type[panelToXY[0, 0], panelToXY[0, 1]] = 0;
                    obstacle_setBox[panelToXY[0, 0], panelToXY[0, 1]] = 0;
                }
                else if (obstacle_panel[panelToXY[1, 0], panelToXY[1, 1]] == 30 || obstacle_panel[panelToXY[1, 0], panelToXY[1, 1]] == 70)
                {
                    obstacle_panel[panelToXY[0, 0], panelToXY[0, 1]] = obstacle_panel[panelToXY[1, 0], panelToXY[1, 1]];
                    obstacle_strength[panelToXY[0, 0], panelToXY[0, 1]] = obstacle_strength[panelToXY[1, 0], panelToXY[1, 1]];
                    obstacle_type[panelToXY[0, 0], panelToXY[0, 1]] = obstacle_type[panelToXY[1, 0], panelToXY[1, 1]];
                    obstacle_setBox[panelToXY[0, 0], panelToXY[0, 1]] = obstacle_setBox[panelToXY[1, 0], panelToXY[1, 1]];
                    obstacle_panel[panelToXY[1, 0], panelToXY[1, 1]] = 0;
                    obstacle_strength[panelToXY[1, 0], panelToXY[1, 1]] = 0;
                    obstacle_type[panelToXY[1, 0], panelToXY[1, 1]] = 0;
                    obstacle_setBox[panelToXY[1, 0], panelToXY[1, 1]] = 0;
                }
            }
        }
        else if (flick_moveTime == 0)
        {
            color_flag = false;
            outball = 0;
            setball = 0;
            wait_time = 0;
            check_unique_set();
            flick_moveTime++;
        }
        else if(flick_moveTime > 20)
        {
            panelMovecheck = false;
            flick_moveTime = 0;
            check_color_set();
            // control_inflag forces the matched path even when no set was found, and it is used
            // only once because it is cleared next.
            if (setball > 0 || control_inflag)
            {
                control_inflag = false;
                if (flick_check && flick_count > 0 && clear_setnum == 1 && !skill_tapOn && !item_flag && flick_flag)
                {
                    flick_count--;
                    if (flick_count < 0) { flick_count = 0; }
                    flick_text.text = "" + flick_count;
                    setFlick_check();
                    flick_flag = false;
                }
                // Both speeds are cleared so that the next slide, in either method, starts slowly.
                flick_moveSpeed = 0f;
                moveSpeed = 0f;
                if (copulation_moveFlag)
                {
                    switchcount = 7;
                    panelMovecheck = true;
                    return;
                }
                else if (unique_flag)
                {
                    switchcount = 5;
                    panelMovecheck = true;
                    // The cells are read after the swap, so each colour is the one that now sits
                    // in that cell. Colours above 10 on cells marked by stage_item_shoot are
                    // queued for deletion.
                    int num11 = panelToColor[panelToXY[1, 0], panelToXY[1, 1]];
                    int num12 = panelToColor[panelToXY[0, 0], panelToXY[0, 1]];
                    if (num11 > 10 && stage_item_shoot[panelToXY[1, 0], panelToXY[1, 1]] == 1)
                    {
                        itemPanelDels = true;
                        del_item_check[panelToXY[1, 0], panelToXY[1, 1]] = 1;
                        new_panel_del(panelToXY[1, 0], panelToXY[1, 1]);
                    }
                    if (num12 > 10 && stage_item_shoot[panelToXY[0, 0], panelToXY[0, 1]] == 1)
                    {
                        itemPanelDels = true;
                        del_item_check[panelToXY[0, 0], panelToXY[0, 1]] = 1;
                        new_panel_del(panelToXY[0, 0], panelToXY[0, 1]);
                    }
                    
                    return;
                }
                else if (unique_add_flag)
                {
                    switchcount = 6;
                    panelMovecheck = true;
                    return;
                }
                else
                {
                    switchcount = 30;
                    panelMovecheck = true;
                    falling_flag = true;
                    return;
                }
            }
            else if (copulation_moveFlag)
            {
                switchcount = 7;
                panelMovecheck = true;
                return;
            }
            else if (!panelBackFlag)
            {
                // On this path flick_moveSpeed is not reset, so the slide back starts at the speed
                // the forward slide reached.
                flick_check = false;
                falling_flag = true;
                panelMovecheck = true;
                if (gravity == 1)
                {
                    gravity = 2;
                }
                else if (gravity == 2)
                {
                    gravity = 1;
                }
                else if (gravity == 3)
                {
                    gravity = 4;
                }
                else if (gravity == 4)
                {
                    gravity = 3;
                }
                new_panel_chenge(panelToXY[0, 0], panelToXY[0, 1]);
                panelBackFlag = true;
                return;
            }
            else
            {
                // This is the second unmatched decision, after the slide back. The flick speed is
                // reset and control passes to switchcount 11.
                flick_moveSpeed = 0f;
                switchcount = 11;
                panelBackFlag = false;
                return;
            }
        }
        else
        {
            // This counts the 20 waiting calls before the decision, as in UnionMovement_ChengSet.
            flick_moveTime++;
        }
    }

    /// <summary>
    /// Walks the main play area, from MAIN_MOVE_MIN_X and MAIN_MOVE_MIN_Y up to MAX_X and MAX_Y,
    /// writing each drawable and colour entry back to its own cell, and then sets uptest to 55.
    /// </summary>
    private void panel_movement()
    {
        for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++)
        {
            for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++)
            {
                panelToDrawable[i, j] = panelToDrawable[i, j];
                panelToColor[i, j] = panelToColor[i, j];
            }
        }
        uptest = 55;
    }

    /// <summary>
    /// Shuffles ary in place by swapping each index from 1 to size-1 with a random index from 1 to
    /// COLOR_SET-1. Index 0 is never moved, and a size of 1 or less leaves the array unchanged. ary
    /// must have at least max(size, COLOR_SET-1+1) elements.
    /// </summary>
    private void color_shuffle(int[] ary, int size)
    {
        for (int i = 1; i < size; i++)
        {
            // The integer overload of Random.Range excludes its upper bound. For example, if
            // COLOR_SET were 5, swap partners would be drawn from indices 1 to 4 only, even for
            // positions above 4.
            int num = Random.Range(1, COLOR_SET);
            int num2 = ary[i];
            ary[i] = ary[num];
            ary[num] = num2;
        }
    }
}
