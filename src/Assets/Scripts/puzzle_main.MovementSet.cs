/*
 * Advances each panel listed in movepos_root by one step of its scripted movement on each call,
 * then checks whether the board has settled. A route entry "x,y" maps through panelToDrawable to a
 * drawable index d. The comma-separated action codes, amounts and warp targets for d are read at
 * step moveset_acction_box[d], and moveset_count_box[d] holds the progress inside that step. Codes
 * 1-4 and 22-25 shift the panel object, codes 51-54 slide its inner image back to centre, and
 * codes 71-74 shrink it away after warp_unit_setup. Finished scripts snap the panel to its cell;
 * once nothing moves, play resumes or all movement state is cleared and falling_flag dropped.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

using UnityEngine.UI;

using System;

using System.Text;  // ref文字列を使うために必要。
using System.Runtime.InteropServices;  // DLLインポートに必要。


public partial class puzzle_main : MonoBehaviour {

    /// <summary>
    /// The moving phase runs only while falling_flag is set. Otherwise the else branch at the end
    /// clears the per-panel counters, and only once no bounce is pending in oll_bound_flag. Script
    /// arrays are indexed by drawable number, and drawable 0 is never stepped as a panel.
    /// </summary>
    void MovementSet()
    {
        if (falling_flag)
        {
            // speedMax holds the distance covered per call for the current step. go and parent
            // hold the current panel object and its inner image while a branch works on them.
            int speedMax;
            GameObject go, parent;

            // fX, fY and fnum collect the cells found already past their last step in this pass,
            // up to MAIN_PANEL of them.
            int[] fX = new int[MAIN_PANEL];
            int[] fY = new int[MAIN_PANEL];
            int fnum = 0;
            bool endFlag = false;


            // moveFlag becomes true when any panel finishes or abandons its script in this pass.
            // While it stays false, the uptest branch below may start panel_movement.
            bool moveFlag = false;

            // Route slots start at 1. Each movepos_root entry is an '@'-separated list of "x,y"
            // cells, and empty pieces such as the one after a trailing '@' are skipped, so
            // "3,4@5,4@" visits (3,4) and then (5,4).
            for (int cn = 1; cn < max_movepostion; cn++)
            {
                string[] roots = movepos_root[cn].Split("@"[0]);
                for (int rn = 0; rn < roots.Length; rn++)
                {
                if (roots[rn] == string.Empty)
                {
                    continue;
                }

                string[] letter = roots[rn].Split(","[0]);
                int _x = int.Parse(letter[0]);
                int _y = int.Parse(letter[1]);
                // The cell is also stored in box_xNum and box_yNum, shared fields that end up
                // holding the last cell visited in the pass.
                int d = panelToDrawable[_x, _y];
                box_xNum = _x;
                box_yNum = _y;
                // movementdata_f is both an active flag and a start delay. Zero means the panel
                // has no running script, and values above 1 are counted down by one per call
                // before any step runs. Most finishing paths below set it back to 0.
                if (movementdata_f[d] > 0f)
                {
                    if (d > 0)
                    {
                        // go keeps the panel object so the finishing branches can snap it back to
                        // its cell. r is the same index as d and addresses the script arrays.
                        go = _instance[d];
                        int r = d;
                        // The three script strings are split in parallel, so entry k of each
                        // describes step k: an action code, a float amount in the same units as
                        // speedMax, and for warp codes an "x:y" target. For section "1,71," with
                        // amounts "100,100,", step 0 moves left 100 and step 1 warps, and the
                        // trailing comma gives the empty entry that later marks the end.
                        string[] setseches = movese_section[r].Split(","[0]);
                        string[] setseams = movese_amount[r].Split(","[0]);
                        string[] setsemoveline = movese_moveline[r].Split(","[0]);

                        //命令をすべて実行したら
                        if (moveset_acction_box[r] >= (setseams.Length))
                        {
                            // Reached when the step index is at or past the length of the amount
                            // list. The panel is only flagged in moveEnd and its cell recorded; no
                            // script state is reset here.
                            moveEnd[d] = true;
                            fX[fnum] = _x;
                            fY[fnum] = _y;
                            fnum++;
                        }
                        else if (setseches[moveset_acction_box[r]] != string.Empty)
                        {
                            // A non-empty code at the current step is run, but a movementdata_f
                            // above 1 first uses up one call each. A value of 3 becomes 2 and then
                            // 1, so the first movement comes on the third call.
                            if (movementdata_f[d] > 1f)
                            {
                                movementdata_f[d] -= 1f;
                            }
                            else
                            {
                                // The per-call distance is MAX_SPEED truncated to an int. Codes 22
                                // and 23 take the same value through a factor of 1.0.
                                speedMax = (int)MAX_SPEED;
                                // The invariant culture makes "12.5" parse the same on any device
                                // locale. A malformed amount throws here.
                                float setamount = float.Parse(setseams[moveset_acction_box[r]], System.Globalization.CultureInfo.InvariantCulture);
                                if (setseches[moveset_acction_box[r]] == "22" || setseches[moveset_acction_box[r]] == "23")
                                {
                                    speedMax = (int)(MAX_SPEED * 1.0f);
                                }

                                // Movement continues while the distance done in this step is below
                                // its amount. A step entered with its count already at or past the
                                // amount goes to the else branch at the end.
                                if (moveset_count_box[r] < setamount)
                                {
                                    float nextplus = setamount - (moveset_count_box[r] + speedMax);
                                    // Because nextplus is zero here, every (speedMax + nextplus) /
                                    // pW below equals speedMax / pW.
                                    nextplus = 0;
                                    // Codes 1 to 4 move the panel object by speedMax per call: 1
                                    // left, 2 right, 3 up, 4 down. On the first call of the step,
                                    // with the count still 0, the object is activated and its
                                    // inner image put back at the centre.
                                    if (setseches[moveset_acction_box[r]] == "1")
                                    {
                                        if (moveset_count_box[r] == 0)
                                        {
                                            _instance[d].SetActive(true);
                                            panel_inImage[d].transform.localPosition = Vector3.zero;
                                        }
                                        _instance[d].transform.localPosition -= new Vector3(speedMax, 0, 0);
                                    }
                                    // Codes 51 to 54 slide the inner image in panel_inImage back
                                    // to centre by speedMax / pW per call while raising its scale
                                    // towards 1. For code 51 the image comes from positive x. Once
                                    // the position crosses 0 it is clamped to zero with scale 1,
                                    // so no overshoot is shown.
                                    if (setseches[moveset_acction_box[r]] == "51")
                                    {
                                        _instance[d].SetActive(true);
                                        parent = panel_inImage[d];
                                        if (parent.transform.localPosition.x > 0f)
                                        {
                                            parent.transform.localPosition -= new Vector3((speedMax + nextplus) / pW, 0, 0);
                                            if (parent.transform.localScale.x < 1f)
                                            {
                                                parent.transform.localScale += new Vector3((speedMax + nextplus) / pW, (speedMax + nextplus) / pW, 1);
                                            }

                                            if (parent.transform.localPosition.x <= 0)
                                            {
                                                parent.transform.localPosition = Vector3.zero;
                                                parent.transform.localScale = new Vector3(1, 1, 1);
                                            }
                                        }

                                    }
									// Codes 71 to 74 are warp exits. On the first call of the
									// step, the "x:y" field of movese_moveline is parsed and
									// passed to warp_unit_setup with the number matching the
									// code's last digit, and the warp sound plays if
									// menu.player_se is on. A field without ':' throws on
									// warpBox[1].
									if (setseches [moveset_acction_box [r]] == "71") 
									{
										if (moveset_count_box [r] == 0) {
											string warpPos = setsemoveline[moveset_acction_box[r]];
											string[] warpBox = warpPos.Split(":"[0]);
											int warpX = int.Parse( warpBox[0] );
											int warpY = int.Parse( warpBox[1] );
											warp_unit_setup(warpX,warpY,1);
											if(menu.player_se){warp02m.PlayOneShot(warp02m.clip);}
                                    	}
										_instance[d].SetActive (true);
										parent = panel_inImage[d];
										// For code 71 the inner image moves left by speedMax / pW
										// per call and shrinks by the same amount. Once x reaches
										// -1 it is set to (0,-1,0) with zero scale.
										if (parent.transform.localPosition.x > -1f) 
										{
											parent.transform.localPosition -= new Vector3((speedMax+nextplus) / pW, 0, 0);
											parent.transform.localScale    -= new Vector3((speedMax+nextplus) / pW, (speedMax+nextplus) / pW, 1);

		                                    if (parent.transform.localPosition.x <= -1)
		                                    {
		                                        parent.transform.localPosition = new Vector3(0,-1,0);
		                                        parent.transform.localScale = new Vector3(0, 0, 0);
		                                    }
		                                }
									}
                                    // Code 2 works like code 1, but the panel object moves right.
                                    if (setseches[moveset_acction_box[r]] == "2")
                                    {
                                        if (moveset_count_box[r] == 0)
                                        {
                                            _instance[d].SetActive(true);
                                            panel_inImage[d].transform.localPosition = Vector3.zero;
                                        }
                                        _instance[d].transform.localPosition += new Vector3(speedMax, 0, 0);
                                    }
                                    // For code 52 the inner image returns to centre from negative
                                    // x, growing until scale 1, and is clamped once x reaches 0.
                                    if (setseches[moveset_acction_box[r]] == "52")
                                    {
                                        _instance[d].SetActive(true);
                                        parent = panel_inImage[d];
                                        if (parent.transform.localPosition.x < 0f)
                                        {
                                            parent.transform.localPosition += new Vector3((speedMax + nextplus) / pW, 0, 0);
                                            if (parent.transform.localScale.x < 1f)
                                            {
                                                parent.transform.localScale += new Vector3((speedMax + nextplus) / pW, (speedMax + nextplus) / pW, 1);
                                            }

                                            if (parent.transform.localPosition.x >= 0)
                                            {
                                                parent.transform.localPosition = Vector3.zero;
                                                parent.transform.localScale = new Vector3(1, 1, 1);
                                            }
                                        }
                                    }
                                    // Code 72 is the warp exit towards positive x and passes 2 to
                                    // warp_unit_setup. The image shrinks as it slides, and when x
                                    // reaches 1 it is set to (0,1,0) with zero scale.
                                    if (setseches[moveset_acction_box[r]] == "72")
                                    {
                                        if (moveset_count_box[r] == 0)
                                        {
                                            string warpPos = setsemoveline[moveset_acction_box[r]];
                                            string[] warpBox = warpPos.Split(":"[0]);
                                            int warpX = int.Parse(warpBox[0]);
                                            int warpY = int.Parse(warpBox[1]);
                                            warp_unit_setup(warpX, warpY, 2);
                                            if (menu.player_se) { warp02m.PlayOneShot(warp02m.clip); }
                                        }
                                        _instance[d].SetActive(true);
                                        parent = panel_inImage[d];
                                        if (parent.transform.localPosition.x < 1f)
                                        {
                                            parent.transform.localPosition += new Vector3((speedMax + nextplus) / pW, 0, 0);
                                            parent.transform.localScale -= new Vector3((speedMax + nextplus) / pW, (speedMax + nextplus) / pW, 1);

                                            if (parent.transform.localPosition.x >= 1)
                                            {
                                                parent.transform.localPosition = new Vector3(0, 1, 0);
                                                parent.transform.localScale = new Vector3(0, 0, 0);
                                            }
                                        }
                                    }
                                    // Code 3 raises the panel object, because local y grows upward
                                    // in Unity.
                                    if (setseches[moveset_acction_box[r]] == "3")
                                    {
                                        if (moveset_count_box[r] == 0)
                                        {
                                            _instance[d].SetActive(true);
											panel_inImage[d].transform.localPosition = Vector3.zero;
                                        }
                                        _instance[d].transform.localPosition += new Vector3(0, speedMax, 0);
                                    }
                                    // For code 53 the inner image rises from negative y back to
                                    // centre, growing to scale 1.
                                    if (setseches[moveset_acction_box[r]] == "53")
                                    {
                                        _instance[d].SetActive(true);
                                        parent = panel_inImage[d];
                                        if (parent.transform.localPosition.y < 0f)
                                        {
                                            parent.transform.localPosition += new Vector3(0, (speedMax + nextplus) / pW, 0);
                                            if (parent.transform.localScale.x < 1f)
                                            {
                                                parent.transform.localScale += new Vector3((speedMax + nextplus) / pW, (speedMax + nextplus) / pW, 1);
                                            }

                                            if (parent.transform.localPosition.y >= 0)
                                            {
                                                parent.transform.localPosition = Vector3.zero;
                                                parent.transform.localScale = new Vector3(1, 1, 1);
                                            }
                                        }
                                    }
									// Code 73 is the upward warp exit and passes 3. At y 1 the
									// image is set to (0,1,0) with zero scale, after which the y <
									// 1 test keeps it from changing further.
									if (setseches [moveset_acction_box [r]] == "73") 
									{
										if (moveset_count_box [r] == 0) {
											string warpPos = setsemoveline[moveset_acction_box[r]];
											string[] warpBox = warpPos.Split(":"[0]);
											int warpX = int.Parse( warpBox[0] );
											int warpY = int.Parse( warpBox[1] );
											warp_unit_setup(warpX,warpY,3);
											if(menu.player_se){warp02m.PlayOneShot(warp02m.clip);}
                                    	}
										_instance[d].SetActive (true);
										parent = panel_inImage[d];
										if (parent.transform.localPosition.y < 1f) 
										{
											parent.transform.localPosition += new Vector3(0, (speedMax+nextplus) / pW, 0);
											parent.transform.localScale    -= new Vector3((speedMax+nextplus) / pW, (speedMax+nextplus) / pW, 1);

		                                    if (parent.transform.localPosition.y >= 1)
		                                    {
		                                        parent.transform.localPosition = new Vector3(0, 1, 0);
		                                        parent.transform.localScale = new Vector3(0, 0, 0);
		                                    }
		                                }
									}
                                    // For code 54 the inner image comes down from positive y to
                                    // centre, growing to scale 1.
                                    if (setseches[moveset_acction_box[r]] == "54")
                                    {
                                        _instance[d].SetActive(true);
                                        parent = panel_inImage[d];
                                        if (parent.transform.localPosition.y > 0f)
                                        {
                                            parent.transform.localPosition -= new Vector3(0, (speedMax + nextplus) / pW, 0);
                                            if (parent.transform.localScale.x < 1f)
                                            {
                                                parent.transform.localScale += new Vector3((speedMax + nextplus) / pW, (speedMax + nextplus) / pW, 1);
                                            }

                                            if (parent.transform.localPosition.y <= 0)
                                            {
                                                parent.transform.localPosition = Vector3.zero;
                                                parent.transform.localScale = new Vector3(1, 1, 1);
                                            }
                                        }
                                    }
									// Code 74 is the downward warp exit and passes 4. It is parked
									// at (0,-1,0), which fails the y > -1 test and halts further
									// change.
									if (setseches [moveset_acction_box [r]] == "74") 
									{
										if (moveset_count_box [r] == 0) {
											string warpPos = setsemoveline[moveset_acction_box[r]];
											string[] warpBox = warpPos.Split(":"[0]);
											int warpX = int.Parse( warpBox[0] );
											int warpY = int.Parse( warpBox[1] );
											warp_unit_setup(warpX,warpY,4);
											if(menu.player_se){warp02m.PlayOneShot(warp02m.clip);}
                                    	}

										_instance[d].SetActive (true);
										parent = panel_inImage[d];
										if (parent.transform.localPosition.y > -1f) 
										{
											parent.transform.localPosition -= new Vector3(0, (speedMax+nextplus) / pW, 0);
											parent.transform.localScale    -= new Vector3((speedMax+nextplus) / pW, (speedMax+nextplus) / pW, 1);

		                                    if (parent.transform.localPosition.y <= -1)
		                                    {
		                                        parent.transform.localPosition = new Vector3(0, -1, 0);
		                                        parent.transform.localScale = new Vector3(0, 0, 0);
		                                    }
		                                }
									}
                                    // The diagonal codes move the panel object by speedMax on both
                                    // axes without activating it: 25 left and up, 23 left and
                                    // down, 22 right and down, 24 right and up. With speedMax 10,
                                    // a code 25 call changes localPosition by (-10, +10).
                                    if (setseches[moveset_acction_box[r]] == "25")
                                    {
                                        _instance[d].transform.localPosition -= new Vector3(speedMax, speedMax * -1.0f, 0);
                                    }
                                    if (setseches[moveset_acction_box[r]] == "23")
                                    {
                                        _instance[d].transform.localPosition -= new Vector3(speedMax, speedMax, 0);
                                    }
                                    if (setseches[moveset_acction_box[r]] == "22")
                                    {
                                        _instance[d].transform.localPosition -= new Vector3(speedMax * -1.0f, speedMax, 0);
                                    }
                                    if (setseches[moveset_acction_box[r]] == "24")
                                    {
                                        _instance[d].transform.localPosition -= new Vector3(speedMax * -1.0f, speedMax * -1.0f, 0);
                                    }
                                    // Code 4 mirrors code 3 and lowers the panel object.
                                    if (setseches[moveset_acction_box[r]] == "4")
                                    {
                                        if (moveset_count_box[r] == 0)
                                        {
                                            _instance[d].SetActive(true);
                                            panel_inImage[d].transform.localPosition = Vector3.zero;
                                        }

                                        _instance[d].transform.localPosition -= new Vector3(0, speedMax, 0);
                                    }
                                    // Progress grows by speedMax whatever the code, so a step that
                                    // begins with a zero count lasts ceil(amount / speedMax)
                                    // calls. An amount of 100 at speedMax 30 takes four calls and
                                    // ends with a count of 120.
                                    moveset_count_box[r] += speedMax;
                                    if (moveset_count_box[r] >= setamount)
                                    {
                                        // When a step completes, secflag decides whether the end
                                        // of the script also starts a bounce. panelmove_second and
                                        // panelmove_start are per-panel countdowns lowered once
                                        // per finished step: code 44 leaves the second one alone,
                                        // and warp codes leave both alone. secflag is set when
                                        // either countdown hits zero on this step, or when both
                                        // are already zero.
                                        bool secflag = false;
                                        if (panelmove_second[r] > 0)
                                        {
                                            if (setseches[moveset_acction_box[r]] == "44")
                                            {
                                            }
                                            else if (setseches[moveset_acction_box[r]] == "74" || setseches[moveset_acction_box[r]] == "73" || setseches[moveset_acction_box[r]] == "72" || setseches[moveset_acction_box[r]] == "71")
                                            {
                                            }
                                            else
                                            {
                                                panelmove_second[r] -= 1;
                                                if (panelmove_second[r] == 0)
                                                {
                                                    secflag = true;
                                                }
                                            }
                                        }
                                        if (panelmove_start[r] > 0)
                                        {
                                            if (setseches[moveset_acction_box[r]] == "74" || setseches[moveset_acction_box[r]] == "73" || setseches[moveset_acction_box[r]] == "72" || setseches[moveset_acction_box[r]] == "71")
                                            {
                                            }
                                            else
                                            {
                                                panelmove_start[r] -= 1;
                                                if (panelmove_start[r] == 0)
                                                {
                                                    secflag = true;
                                                }
                                            }
                                        }
                                        if (panelmove_second[r] == 0 && panelmove_start[r] == 0)
                                        {
                                            secflag = true;
                                        }


                                        // With secflag set, the step closes. Appear steps (51-54)
                                        // have their image forced to centre and full scale, and
                                        // the overshoot is carried into the next step's count, so
                                        // a count of 120 against an amount of 100 starts the next
                                        // step at 20.
                                        if (secflag)
                                        {

                                            if (setseches[moveset_acction_box[r]] == "54" || setseches[moveset_acction_box[r]] == "53" || setseches[moveset_acction_box[r]] == "52" || setseches[moveset_acction_box[r]] == "51")
                                            {
                                                parent = panel_inImage[d];
                                                parent.transform.localPosition = Vector3.zero;
                                                parent.transform.localScale = new Vector3(1, 1, 1);
                                            }
                                            nextplus = moveset_count_box[r] - setamount;
                                            moveset_count_box[r] = nextplus;

                                            // An empty next code marks the end of the script.
                                            // Reading index + 1 needs the section list to have one
                                            // more entry than the step index, which a trailing
                                            // comma provides. At the end, all script state for the
                                            // panel is cleared, including the carried count, and
                                            // the object snaps to setPanelPos for its cell.
                                            if (setseches[moveset_acction_box[r] + 1] == string.Empty)
                                            {
                                                movese_section[r] = string.Empty;
                                                movese_amount[r] = string.Empty;
                                                movese_moveline[r] = string.Empty;
                                                moveset_acction_box[r] = 0;
                                                movementdata_f[r] = 0;
                                                moveset_count_box[r] = 0f;
                                                go.transform.localPosition = new Vector3(setPanelPos[_x], setPanelPos[_y], 0);

                                                moveFlag = true;
                                                // bound_flag keeps a bounce that is already running
                                                // from being restarted. oll_bound_flag records that
                                                // some bounce is pending, and that blocks the reset
                                                // in the falling_flag-off branch at the end.
                                                if (bound_flag[r] == false)
                                                {
                                                    oll_bound_flag = true;
                                                    bound_flag[r] = true;

                                                    bound_time[r] = 0;
                                                }




                                            }
                                            else
                                            {
                                                // Leaving a warp (71-74) into an appear step (51-54)
                                                // moves the panel object straight to the appear
                                                // step's "x:y" cell. Its inner image is offset one
                                                // unit from centre: on y for 54 (+1) and 53 (-1), on
                                                // x for 52 and 51 (-1). warp_unit_setup is then
                                                // called for that cell with 3, 4, 1 or 2
                                                // respectively.
                                                if (setseches[moveset_acction_box[r]] == "74" || setseches[moveset_acction_box[r]] == "73" || setseches[moveset_acction_box[r]] == "72" || setseches[moveset_acction_box[r]] == "71")
                                                {
                                                    //warpは指定した場所から出現する
                                                    if (setseches[moveset_acction_box[r] + 1] == "54")
                                                    {
                                                        string warpPos = setsemoveline[moveset_acction_box[r] + 1];
                                                        string[] warpBox = warpPos.Split(":"[0]);
                                                        int warpX = int.Parse(warpBox[0]);
                                                        int warpY = int.Parse(warpBox[1]);

                                                        _instance[r].transform.localPosition = new Vector3(setPanelPos[warpX], setPanelPos[warpY], 0);
                                                        parent = panel_inImage[d];
                                                        parent.transform.localPosition = new Vector3(0, 1, 0);
                                                        warp_unit_setup(warpX,warpY,3);
                                                    }
                                                    if (setseches[moveset_acction_box[r] + 1] == "53")
                                                    {
                                                        string warpPos = setsemoveline[moveset_acction_box[r] + 1];
                                                        string[] warpBox = warpPos.Split(":"[0]);
                                                        int warpX = int.Parse(warpBox[0]);
                                                        int warpY = int.Parse(warpBox[1]);

                                                        _instance[r].transform.localPosition = new Vector3(setPanelPos[warpX], setPanelPos[warpY], 0);
                                                        parent = panel_inImage[d];
														parent.transform.localPosition = new Vector3(0, -1, 0);
														warp_unit_setup(warpX,warpY,4);
                                                    }
                                                    if (setseches[moveset_acction_box[r] + 1] == "52")
                                                    {
                                                        string warpPos = setsemoveline[moveset_acction_box[r] + 1];
                                                        string[] warpBox = warpPos.Split(":"[0]);
                                                        int warpX = int.Parse(warpBox[0]);
                                                        int warpY = int.Parse(warpBox[1]);

                                                        _instance[r].transform.localPosition = new Vector3(setPanelPos[warpX], setPanelPos[warpY], 0);
                                                        parent = panel_inImage[d];
                                                        parent.transform.localPosition = new Vector3(-1, 0, 0);
                                                        warp_unit_setup(warpX,warpY,1);
                                                    }
                                                    if (setseches[moveset_acction_box[r] + 1] == "51")
                                                    {
                                                        string warpPos = setsemoveline[moveset_acction_box[r] + 1];
                                                        string[] warpBox = warpPos.Split(":"[0]);
                                                        int warpX = int.Parse(warpBox[0]);
                                                        int warpY = int.Parse(warpBox[1]);

                                                        _instance[r].transform.localPosition = new Vector3(setPanelPos[warpX], setPanelPos[warpY], 0);
                                                        parent = panel_inImage[d];
                                                        parent.transform.localPosition = new Vector3(-1, 0, 0);
                                                        warp_unit_setup(warpX,warpY,2);
                                                    }
                                                }

                                                // When the next step is itself a warp, its exit cell
                                                // is registered now with the number taken from its
                                                // code, and the warp sound plays. If the carried
                                                // count is zero, that step's own first call runs the
                                                // same setup again.
                                                if (setseches[moveset_acction_box[r] + 1] == "74" || setseches[moveset_acction_box[r] + 1] == "73" || setseches[moveset_acction_box[r] + 1] == "72" || setseches[moveset_acction_box[r] + 1] == "71")
                                                {
													string warpPos = setsemoveline[moveset_acction_box[r] +1];
													string[] warpBox = warpPos.Split(":"[0]);
													int warpX = int.Parse( warpBox[0] );
													int warpY = int.Parse( warpBox[1] );
                                                    if (setseches[moveset_acction_box[r] + 1] == "74")
                                                    {
                                                        warp_unit_setup(warpX,warpY,4);
                                                    }
                                                    if (setseches[moveset_acction_box[r] + 1] == "73")
                                                    {
                                                        warp_unit_setup(warpX,warpY,3);
                                                    }
                                                    if (setseches[moveset_acction_box[r] + 1] == "72")
                                                    {
                                                        warp_unit_setup(warpX,warpY,2);
                                                    }
                                                    if (setseches[moveset_acction_box[r] + 1] == "71")
                                                    {
                                                        warp_unit_setup(warpX,warpY,1);
                                                    }
													if(menu.player_se){warp02m.PlayOneShot(warp02m.clip);}
                                               
                                                }




                                                // The step index is advanced last, so every lookup
                                                // above still refers to the step that just finished
                                                // and the one after it.
                                                moveset_acction_box[r] += 1;
                                            }
                                        }
                                        else
                                        {
                                            // Without secflag the step closes the same way, and
                                            // the overshoot is still carried. Reaching the end of
                                            // the script here does not start a bounce.
                                            if (setseches[moveset_acction_box[r]] == "54" || setseches[moveset_acction_box[r]] == "53" || setseches[moveset_acction_box[r]] == "52" || setseches[moveset_acction_box[r]] == "51")
                                            {
                                                parent = panel_inImage[d];
                                                parent.transform.localPosition = Vector3.zero;
                                                parent.transform.localScale = new Vector3(1, 1, 1);
                                            }

                                            nextplus = moveset_count_box[r] - setamount;
                                            moveset_count_box[r] = nextplus;



                                            // At the end of a script on this path, the strings,
                                            // index, count and movementdata_f are cleared and the
                                            // panel is snapped to its cell. moveFlag still records
                                            // that a panel finished.
                                            if (setseches[moveset_acction_box[r] + 1] == string.Empty)
                                            {
                                                movese_section[r] = string.Empty;
                                                movese_amount[r] = string.Empty;
                                                movese_moveline[r] = string.Empty;
                                                moveset_count_box[r] = 0f;
                                                moveset_acction_box[r] = 0;
                                                moveFlag = true;

                                                movementdata_f[r] = 0;
                                                go.transform.localPosition = new Vector3(setPanelPos[_x], setPanelPos[_y], 0);




                                            }
                                            else
                                            {
                                                // The warp-to-appear handling matches the secflag
                                                // branch, except when the next step is 54. In that
                                                // case go is rebound to the child named "Image" of
                                                // the panel object, and that child gets the offset
                                                // instead of panel_inImage[d].
                                                if (setseches[moveset_acction_box[r]] == "74" || setseches[moveset_acction_box[r]] == "73" || setseches[moveset_acction_box[r]] == "72" || setseches[moveset_acction_box[r]] == "71")
                                                {
                                                    //warpは指定した場所から出現する
                                                    if (setseches[moveset_acction_box[r] + 1] == "54")
                                                    {
                                                        string warpPos = setsemoveline[moveset_acction_box[r] + 1];
                                                        string[] warpBox = warpPos.Split(":"[0]);
                                                        int warpX = int.Parse(warpBox[0]);
                                                        int warpY = int.Parse(warpBox[1]);

                                                        _instance[r].transform.localPosition = new Vector3(setPanelPos[warpX], setPanelPos[warpY], 0);
                                                        go = _instance[r].transform.Find("Image").gameObject;
                                                        go.transform.localPosition = new Vector3(0, 1, 0);
														warp_unit_setup(warpX,warpY,3);
                                                    }
                                                    if (setseches[moveset_acction_box[r] + 1] == "53")
                                                    {
                                                        string warpPos = setsemoveline[moveset_acction_box[r] + 1];
                                                        string[] warpBox = warpPos.Split(":"[0]);
                                                        int warpX = int.Parse(warpBox[0]);
                                                        int warpY = int.Parse(warpBox[1]);

                                                        _instance[r].transform.localPosition = new Vector3(setPanelPos[warpX], setPanelPos[warpY], 0);
                                                        parent = panel_inImage[d];
                                                        parent.transform.localPosition = new Vector3(0, -1, 0);
                                                        warp_unit_setup(warpX,warpY,4);
                                                    }
                                                    if (setseches[moveset_acction_box[r] + 1] == "52")
                                                    {
                                                        string warpPos = setsemoveline[moveset_acction_box[r] + 1];
                                                        string[] warpBox = warpPos.Split(":"[0]);
                                                        int warpX = int.Parse(warpBox[0]);
                                                        int warpY = int.Parse(warpBox[1]);

                                                        _instance[r].transform.localPosition = new Vector3(setPanelPos[warpX], setPanelPos[warpY], 0);
                                                        parent = panel_inImage[d];
                                                        parent.transform.localPosition = new Vector3(-1, 0, 0);
                                                        warp_unit_setup(warpX,warpY,1);
                                                    }
                                                    if (setseches[moveset_acction_box[r] + 1] == "51")
                                                    {
                                                        string warpPos = setsemoveline[moveset_acction_box[r] + 1];
                                                        string[] warpBox = warpPos.Split(":"[0]);
                                                        int warpX = int.Parse(warpBox[0]);
                                                        int warpY = int.Parse(warpBox[1]);

                                                        _instance[r].transform.localPosition = new Vector3(setPanelPos[warpX], setPanelPos[warpY], 0);
                                                        parent = panel_inImage[d];
                                                        parent.transform.localPosition = new Vector3(-1, 0, 0);
                                                        warp_unit_setup(warpX,warpY,2);
                                                    }
                                                }

                                                //音を追加
                                                if (setseches[moveset_acction_box[r]+1] == "74" || setseches[moveset_acction_box[r]+1] == "73" || setseches[moveset_acction_box[r]+1] == "72" || setseches[moveset_acction_box[r]+1] == "71")
                                                {
													// This registers the next warp exit and plays the
													// sound, as in the secflag branch. The parsed cell
													// is used only for warp_unit_setup.
													string warpPos = setsemoveline[moveset_acction_box[r] +1];
													string[] warpBox = warpPos.Split(":"[0]);
													int warpX = int.Parse( warpBox[0] );
													int warpY = int.Parse( warpBox[1] );
													if(menu.player_se){warp02m.PlayOneShot(warp02m.clip);}
													if (setseches [moveset_acction_box [r] + 1] == "74") {
	                                                    warp_unit_setup(warpX,warpY,4);
                                                    }
	                                                if (setseches[moveset_acction_box[r] + 1] == "73")
	                                                {
	                                                    warp_unit_setup(warpX,warpY,3);
	                                                }
	                                                if (setseches[moveset_acction_box[r] + 1] == "72")
	                                                {
	                                                    warp_unit_setup(warpX,warpY,2);
	                                                }
	                                                if (setseches[moveset_acction_box[r] + 1] == "71")
	                                                {
	                                                    warp_unit_setup(warpX,warpY,1);
	                                                }
                                                }



                                                // Move on to the next step; the next call starts it
                                                // from the carried count.
                                                moveset_acction_box[r] += 1;
                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    // Reached when the count is already at or past the amount on
                                    // entry, for example a carried 20 going into a step whose
                                    // amount is 10. Appear steps are forced back to centre and
                                    // full scale first.
                                    if (setseches[moveset_acction_box[r]] == "54" || setseches[moveset_acction_box[r]] == "53" || setseches[moveset_acction_box[r]] == "52" || setseches[moveset_acction_box[r]] == "51")
                                    {
                                        parent = panel_inImage[d];
                                        parent.transform.localPosition = Vector3.zero;
                                        parent.transform.localScale = new Vector3(1, 1, 1);
                                    }

                                    // Only when this is the last step is the script cleared and
                                    // the panel snapped to its cell; movementdata_f is not touched
                                    // on this path.
                                    if (setseches[moveset_acction_box[r] + 1] == string.Empty)
                                    {
                                        moveset_acction_box[r] = 0;
                                        moveset_count_box[r] = 0;
                                        movese_section[r] = string.Empty;
                                        movese_amount[r] = string.Empty;
                                        movese_moveline[r] = string.Empty;

                                        moveFlag = true;
                                        go.transform.localPosition = new Vector3(setPanelPos[_x], setPanelPos[_y], 0);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An empty code at the current step ends the script at once. Its
                            // strings are cleared and the panel is snapped to its cell. Since
                            // movementdata_f is still positive at this point, a bounce starts
                            // unless one is running, and movementdata_f is zeroed only after that
                            // test.
                            movese_section[r] = string.Empty;
                            movese_amount[r] = string.Empty;
                            movese_moveline[r] = string.Empty;
                            moveset_acction_box[r] = 0;

                            go.transform.localPosition = new Vector3(setPanelPos[_x], setPanelPos[_y], 0);
                            moveFlag = true;
                            if (d > 0)
                            {
                                if (movementdata_f[r] > 0)
                                {
                                    if (bound_flag[r] == false)
                                    {
                                        oll_bound_flag = true;
                                        bound_flag[r] = true;

                                        bound_time[r] = 0;
                                    }
                                }
                            }
                            movementdata_f[r] = 0;



                        }

                    }
                }
                }
            }

            // After the pass, the shared object references are dropped and move_end is cleared.
            // One of the calls below must set move_end again for the settle check to run.
            go = null;
            parent = null;
            move_end = false;

            // unique_out_time acts as a one-call latch. Play resuming further down sets it to 1,
            // so the next call runs del_time_reset once and then clears it.
            if (unique_out_time > 0f)
            {
                del_time_reset();
                unique_out_time = 0f;
            }

            // Obstacle damage state is reset on every pass while cm_count is positive.
            if (cm_count > 0)
            {
                obstacle_damege_reset();
            }


            // del_fallcheck gates both movement drivers. When uptest is not 55, panel_movement
            // starts only on a pass where no panel finished a script. When uptest is 55,
            // panel_obj_movement runs on a timer instead.
            if (del_fallcheck)
            {
                if (uptest != 55)
                {
                    if (moveFlag == false)
                    {
                        panel_movement();
                        move_end = false;

                        obj_select = 0;
                    }
                }
                else
                {
                    // panel_movetime is compared before it is incremented. With panel_movetimeMax
                    // 3, the first call comes on the fourth pass; after that the counter is reset
                    // to 0 and raised to 1, so later calls come every third pass.
                    if (panel_movetime >= panel_movetimeMax)
                    {
                        panel_obj_movement();
                        panel_movetime = 0;

                    }
                    ///毎回させる
                    panel_movetime++;
                }
            }

            ///全てのパネルが止まっているか確認処理
            if (endFlag == false && move_end == true && del_fallcheck)
            {
                // paneltST_flag chooses between resuming play once every panel has stopped and the
                // full reset in the else branch.
                if (paneltST_flag)
                {
                    // movebool stays true only if no drawable on any route still has
                    // movementdata_f above zero. The scan reads at most mpb_max entries per route,
                    // and it splits each route string again for every j.
                    bool movebool = true;
					for (int i = 1; i < max_movepostion; i++) {
						for (int j = 0; j < mpb_max; j++) {
							string[] letter = movepos_root [i].Split ("@"[0]);
							if (letter.Length > j) {
								if (letter [j] != string.Empty) {
									string[] letter2 = letter [j].Split (","[0]);
									int _x = int.Parse (letter2 [0]);
									int _y = int.Parse (letter2 [1]);
									int d = panelToDrawable [_x, _y];
                                    box_xNum = _x;
                                    box_yNum = _y;
                                    if (d > 0) {
										if (movementdata_f [d] > 0) {
											movebool = false;
										}
									}
								}
							}
						}
                    }
                    // With every panel at rest, timers are reset and the combo and back-panel
                    // grids are cleared. The clearing loop starts at MAIN_MOVE_MIN_X and
                    // MAIN_MOVE_MIN_Y, so cells below those bounds keep their values. Unique
                    // panels and obstacle damage are then reset and next_color_check runs.
                    if (movebool)
                    {
                        del_time_reset();


                        //初期化が終わったら、ゲーム継続
                        for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++)
                        {
                            for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++)
                            {
                                combocheck_data[i, j] = 0;
                                back_newpanel_setup[i, j] = 0;
                            }
                        }
                        unique_panel_reset();
                        paneltST_flag = false;

                        obstacle_damege_reset();

                        next_color_check();
                        // Unique panels are added, and the unique_out_time latch armed, only when
                        // obj_select is 0.
                        if (obj_select == 0)
                        {
                            if (unique_add_flag)
                            {
                                unique_panel_setup();
                            }
                            move_end = false;

                            unique_out_time = 1f;
                        }

                    }
                }
                else
                {


                    // Full reset when paneltST_flag is off. Selection, timers, speeds and the test
                    // counter go to zero before any per-cell data is touched.
                    uptest = 0;
                    obj_select = 0;
                    unique_panel_reset();
                    del_time_reset();

                    moveSpeed = 0f;
                    moveset_test = 0;

                    moveSpeed = 0f;
                    moveset_test = 0;

                    // num walks the board row by row from 1, so cell (i, j) is num j * MAX_X + i +
                    // 1; with MAX_X 8, cell (2, 1) is num 11. Arrays indexed by drawable number
                    // use num and the others use num - 1, so the former need MAX_X * MAX_Y + 1
                    // slots.
                    int num = 1;

                    //動かしていないパネルで最初にセットされていたものを削除
                    for (int i = 0; i < MAIN_PANEL; i++)
                    {
                        // Queuing into back_delpanel has to happen here, because the loop below
                        // zeroes panel_add_box. back_delcount grows by one per queued panel.
                        if (panel_add_box[i] > 0)
                        {
                            back_delpanel[back_delcount] = panel_add_box[i];   //戻せるパネルを設定
                            back_delcount++;
                        }
                    }

                    //初期化が終わったら、ゲーム継続前にチェック
                    for (int j = 0; j < MAX_Y; j++)
                    {
                        // Every per-cell movement field is cleared, including the script strings,
                        // step indices, counts, stop data and movementdata_f, so the next fall
                        // starts from empty state.
                        for (int i = 0; i < MAX_X; i++)
                        {
                            panel_add_box[num] = 0;
                            panelmove_root[i, j] = string.Empty;
                            moveSpeed_box[num] = 0f;

                            obstacle_moveCheck[i, j] = 0;
                            obstacle_stopCheck[i, j] = 0;

                            newpanel_setup[i, j] = 0;
                            back_newpanel_setup[i, j] = 0;


                            dellpanel_counts[num - 1] = 0;
                            enmpt_panel[num - 1] = 0;

                            movetime_tractus[num - 1] = 0;
                            movetime_lagcheck[num - 1] = 0;
                            newpanel_Line[num - 1] = 0f;

                            moveset_acction_box[num] = 0;
                            moveset_count_box[num] = 0f;


                            moveset_count[i, j] = 0f;
                            moveset_acction[i, j] = 0;

                            movese_section[num] = string.Empty;
                            movese_amount[num] = string.Empty;
                            movese_moveline[num] = string.Empty;

                            stopdata_f[num] = 0f;


                            moveEnd[num] = false;
                            moveCount_b[num] = 0f;

                            movementdata_checkS[num] = 0;
                            movementdata_stop[num] = 0;
                            movementdata_count[num] = 0;
                            movementdata_f[num] = 0f;

                            efect_locomotion[num] = 0f;

                            num++;
                        }
                    }

                    // Dropping falling_flag ends the moving phase, so the next call takes the else
                    // branch below.
                    falling_flag = false;
                    movement_bollnum = 0;
                }
            }
        }
        else
        {
            // With falling_flag off, the clean-up waits until no bounce is pending; while
            // oll_bound_flag is true, nothing here runs.
            if (oll_bound_flag == false)
            {
                del_time_reset();
                unique_panel_reset();

                obstacle_damege_reset();
                panelMovecheck = false;
                color_flag = false;
                outball = 0;
                moveSpeed = 0f;
                wait_time = 0;
                // obstacle_flag is cleared just before it is tested, so the block below runs every
                // time this branch is reached.
                obstacle_flag = false;
                //falling_flag=falseのとき
                if (obstacle_flag == false)
                {
                    // The per-panel check, tower and movement countdowns are zeroed for all
                    // MAIN_PANEL slots, including panelmove_start and panelmove_second, which
                    // decide bounces during the moving phase.
                    for (int i = 0; i < MAIN_PANEL; i++)
                    {
                        panel_post_checkbox[i] = 0;
                        new_panelToDrawable[i] = 0;

                        paneltowr_start[i] = 0;
                        paneltowr_second[i] = 0;
                        panelmove_start[i] = 0;
                        panelmove_second[i] = 0;
                    }

                    //ここで設置したボールを戻す場所を指定
                    if (setball > 0)
                    {
                        for (int i = 0; i < setball; i++)
                        {
                            if (delball[i] > 0)
                            {
                                back_delpanel[back_delcount] = delball[i];
                                back_delcount++;
                            }
                        }
                        setball = 0;
                    }
                }
            }
        }
    }
}
