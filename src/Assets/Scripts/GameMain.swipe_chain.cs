/*
 * Animates and refills the board of panels for GameMain. The grids map each cell to a drawable
 * index through panelToDrawable, and per-drawable state lives in flat arrays such as _instance,
 * movementdata_f and bound_flag. While falling_flag is set, MovementSet speeds up moveSpeed and
 * slides each panel with pending movement along the axis picked by gravity (1–4). When a panel
 * arrives, MovementSet flags it for bound's overshoot-and-return bounce, and it clears
 * falling_flag once movement_bollnum panels report arrival. Otherwise MovementSet runs
 * check_color_set and starts a new fall when setball comes back above zero. fall_panel_revival
 * refills empty cells from the delball stack, and swipe_chain rebuilds the whole board when
 * panel_move_check is false for every cell and direction.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public partial class GameMain : MonoBehaviour {

    /// <summary>
    /// Advances the bounce of each flagged panel by one tick, moving it a tenth of the speed it
    /// landed with. bound_time is kept per drawable and runs 0 to 9 before the bounce ends.
    /// Example: panel_end_speed 0.1 gives i = 0.01. Ticks 0–3 push the panel 0.01 further in its
    /// direction of travel, and ticks 4–9 pull it back 0.01 each. It ends 0.02 behind the slot
    /// where MovementSet snapped it.
    /// </summary>
    private void bound() {

        UnityEngine.Vector3 pos;
        float PosValX;
        float PosValY;

        float[] bound_curve = new float [11] {
            -0.02f,
            -0.02f,
            -0.02f,
            -0.02f,
            0.02f,
            0.02f,
            0.02f,
            0.02f,
            0.0f,
            0.0f,
            0.0f
        };

        // The first array index walks the horizontal grid axis and the second the vertical one,
        // matching setPanelPos use elsewhere; index 0 on both axes is skipped.
        for (int y=1; y<MAX_X;y++) {
            for (int x=1; x<MAX_Y;x++) {
                if (bound_flag[panelToDrawable[y,x]]) {

                    if (bound_time[panelToDrawable[y,x]] < 10) {

                        float i = (panel_end_speed[y,x] / 10);
                        // For ticks 0–3 the offset is negative, and the sign flips in the switch
                        // turn that into movement along the direction the panel fell.
                        if (bound_time[panelToDrawable[y,x]]<4){
                            i = i * (-1);
                        }

                        // Drawable index 0 marks an empty cell, so no instance is moved for it.
                        if(panelToDrawable[y,x]>0){
                                // Axis and sign per gravity value mirror MovementSet: 1 and 2 act
                                // on x, 3 and 4 on y.
                                switch (gravity) {
                                    case 1:
                                        pos = _instance[panelToDrawable[y,x]].transform.localPosition;
                                        PosValX = pos.x - i;
                                        _instance[panelToDrawable[y,x]].transform.localPosition = new UnityEngine.Vector3(PosValX, pos.y , pos.z);
                                        break;
                                    
                                    case 2:
                                        pos = _instance[panelToDrawable[y,x]].transform.localPosition;
                                        PosValX = pos.x + i;
                                        _instance[panelToDrawable[y,x]].transform.localPosition = new UnityEngine.Vector3(PosValX, pos.y , pos.z);
                                        break;

                                    case 3:
                                        pos = _instance[panelToDrawable[y,x]].transform.localPosition;
                                        PosValY = pos.y - i;
                                        _instance[panelToDrawable[y,x]].transform.localPosition = new UnityEngine.Vector3(pos.x , PosValY ,pos.z);
                                        break;
                                    
                                    case 4:
                                        pos = _instance[panelToDrawable[y,x]].transform.localPosition;
                                        PosValY = pos.y + i;
                                        _instance[panelToDrawable[y,x]].transform.localPosition = new UnityEngine.Vector3(pos.x , PosValY ,pos.z);
                                        break;
                                } 
                        }
                    } else {
                    
                        // At tick 10 the bounce ends. If the cell still records a pending end
                        // move, the panel named by panelToTarget is snapped to this cell's grid
                        // slot, and that record is cleared.
                        bound_flag[panelToDrawable[y,x]] = false;
                        if (panel_end_moves[y,x] >= 1) {
                            UnityEngine.Vector3 pos1 = _instance[panelToTarget[y,x]].transform.localPosition;
                            _instance[panelToTarget[y,x]].transform.localPosition = new UnityEngine.Vector3(
                                setPanelPos[y] - 3.45f,
                                setPanelPos[x] - 3.6f,
                                pos1.z
                            );
                            panel_end_moves[y,x] = 0;
                            panel_end_speed[y,x] = 0f;

                        }
                    }
                    // Incrementing and then zeroing when the flag was just cleared leaves
                    // bound_time at 0, ready for the drawable's next bounce.
                    bound_time[panelToDrawable[y,x]] += 1;
                    if (!bound_flag[panelToDrawable[y,x]]) {
                        bound_time[panelToDrawable[y,x]] = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refills each empty cell (drawable index 0) in the MAIN_MOVE area with an index popped from
    /// delball. setball is the number of indices stacked there, so each refill decrements it and
    /// reads the new top. If there are more empty cells than stacked indices, setball goes negative
    /// and the array read throws IndexOutOfRangeException.
    /// </summary>
    private void fall_panel_revival() {

        for (int y = 1; y<MAIN_MOVE_MAX_X;y++) {
            for(int x=1;x<MAIN_MOVE_MAX_Y;x++) {
                if (panelToDrawable[y,x]==0) {
                    setball--;
                    panelToDrawable[y,x] = delball[setball];
                    // Clearing the popped slot keeps a stale copy of the index out of the stack.
                    delball[setball] = 0;

                    int setData = panelToDrawable[y,x];
                    color_check_box[y,x] =0;
                    // Random.Range with int arguments excludes the upper bound, so colours run
                    // from 1 to COLOR_SET - 1.
                    int rand_clor = UnityEngine.Random.Range (1,COLOR_SET);
                    color_box[setData] = rand_clor;
                    panelToColor[y,x] = rand_clor;
                    panelToTarget[y,x] = 0;
                    panel_end_moves[y,x] = 0;
                    panel_end_speed[y,x] = 0.0f;
                    combocheck_data[y,x] = 0;
                    stockcheck_data[y,x] = 0;
                    delcheck_data[y,x] = 0;
                    panelTotalDCount[y,x] = 0;
                    // State indexed by setData belongs to the drawable, while state indexed by
                    // [y,x] belongs to the cell, so both sets are cleared for the reused panel.
                    movementdata_f[setData] = 0.0f;
                    dellpanel_moves[setData] = 0;
                    dellpanel_counts[setData] = 0;
                    dellpanel_Scale[setData] = 0.0f;
                    dellpanel_break[setData] = 0;

                    _instance[setData].name = "panel"+ setData; 
                    _instance[setData].transform.eulerAngles = new UnityEngine.Vector3(0, 0, 0);
                    // The panel goes to its grid slot but at z = 20 and scale zero, so it stays
                    // invisible while active until its scale is raised.
                    _instance[setData].transform.localPosition = new UnityEngine.Vector3(
                                    setPanelPos[y] - 3.45f,
                                    setPanelPos[x] - 3.6f,
                                    20);
                    _instance[setData].transform.localScale = new UnityEngine.Vector3(0, 0 , 0); 
                    // Clears any emission glow left on the material from the panel's previous use.
                    _instance[setData].GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0f, 0f, 0f));
                    // Only colours 1–4 map to a texture; any other value leaves the material's
                    // current texture in place.
                    if(panelToColor[y,x]==1) {
                        _instance[setData].GetComponent<Renderer>().material.mainTexture = image1; 
                    }
                    if(panelToColor[y,x]==2) {
                        _instance[setData].GetComponent<Renderer>().material.mainTexture = image2; 
                    }
                    if(panelToColor[y,x]==3) {
                        _instance[setData].GetComponent<Renderer>().material.mainTexture = image3; 
                    }
                    if(panelToColor[y,x]==4) {
                        _instance[setData].GetComponent<Renderer>().material.mainTexture = image4; 
                    }
                    _instance[setData].SetActive(true); 
                    
                    
                    _del_panel[setData].name = "del_panel"+ setData; 
                    _del_panel[setData].transform.eulerAngles = new UnityEngine.Vector3(0, 0, 0);
                    _del_panel[setData].transform.localPosition = new UnityEngine.Vector3(
                                    setPanelPos[y] - 3.50f,
                                    setPanelPos[x] - 3.75f,
                                    0.6f);
                }
            }
        }
    }
    /// <summary>
    /// Counts, over every cell of the MAIN_MOVE range, the neighbours for which panel_move_check
    /// returns true. The direction codes are 1 for x+1, 2 for x-1, 3 for y+1 and 4 for y-1. Only a
    /// total of zero triggers the rebuild below.
    /// </summary>
    private void swipe_chain() {
        int chk = 0;
        for (int y=MAIN_MOVE_MIN_Y;y<MAIN_MOVE_MAX_Y;y++) {
            for (int x=MAIN_MOVE_MIN_X;x<MAIN_MOVE_MAX_X;x++) {

                if (panel_move_check(x+1,y,1)) {
                    chk++;
                }

                if (panel_move_check(x-1,y,2)) {
                    chk++;
                }

                if (panel_move_check(x,y+1,3)) {
                    chk++;
                }

                if (panel_move_check(x,y-1,4)) {
                    chk++;
                }


            }
        }

        // With no move found, every cell of the full MAX_X by MAX_Y grid gets a new drawable
        // index, a random colour and cleared state.
        if (chk == 0) {
            int b = 0;
            // Indices are handed out from 1 in loop order, so cell [x,y] gets 1 + x*MAX_Y + y and
            // index 0 stays free as the empty marker. Example: with MAX_Y = 9, cell [1,2] gets 12.
            int setlot_env = 1;
            tap_time=0f;
            
            for (int x = 0; x < MAX_X; x++) {
                for (int y = 0; y < MAX_Y; y++) {
                    color_check_box[x, y] = 0;
                    int rand_clor = UnityEngine.Random.Range (1,COLOR_SET);
                    color_box[setlot_env] = rand_clor;
                    panelToColor[x, y] = rand_clor;
                    panelToTarget[x, y] = 0;
                    panel_end_moves[x, y] = 0;
                    panel_end_speed[x, y] = 0.0f;
                    panelToDrawable[x, y] = setlot_env;
                    combocheck_data[x, y] = 0;
                    stockcheck_data[x, y] = 0;
                    delcheck_data[x, y] = 0;
                    panelTotalDCount[x, y] = 0;
                    movementdata_f[setlot_env] = 0.0f;
                    dellpanel_moves[setlot_env] = 0;
                    dellpanel_counts[setlot_env] = 0;
                    dellpanel_Scale[setlot_env] = 0.0f;
                    dellpanel_break[setlot_env] = 0;
                    _instance[setlot_env].name = "panel"+ setlot_env; 
                    _instance[setlot_env].transform.eulerAngles = new UnityEngine.Vector3(0, 0, 0);
                    _instance[setlot_env].transform.localPosition = new UnityEngine.Vector3(
                                    setPanelPos[x] - 3.45f,
                                    setPanelPos[y] - 3.6f,
                                    0.6f);
                    // Cells at index 0 or at MAIN_MOVE_MAX_X / MAIN_MOVE_MAX_Y form the hidden
                    // border; they are deactivated and given a fixed 0.82 scale, while other cells
                    // are shown.
                    if (x == 0 || x == MAIN_MOVE_MAX_X || y == 0 || y == MAIN_MOVE_MAX_Y) {
                        _instance[setlot_env].SetActive(false);
                        _instance[setlot_env].transform.localPosition = new UnityEngine.Vector3(
                                        setPanelPos[x] - 3.45f,
                                        setPanelPos[y] - 3.6f,
                                        0.6f);
                        _instance[setlot_env].transform.localScale = new UnityEngine.Vector3(0.82f, 0.82f , 0.82f);
                    } else { 
                        _instance[setlot_env].SetActive(true); 
                    }

                    _del_panel[setlot_env].name = "del_panel"+ setlot_env; 
                    _del_panel[setlot_env].transform.eulerAngles = new UnityEngine.Vector3(0, 0, 0);
                    _del_panel[setlot_env].transform.localPosition = new UnityEngine.Vector3(
                                    setPanelPos[x] - 3.50f,
                                    setPanelPos[y] - 3.75f,
                                    0.6f);
                    setlot_env ++;
                }
            }
            
            // Restarting at 1 makes this pass visit drawables in the same order as the first, so
            // setlot_env again equals panelToDrawable[x,y].
            setlot_env = 1;
            
            for(int x=0;x<MAX_X;x++) {
                for(int y=0;y<MAX_Y;y++) {
                    // A count_check result of 3 or more triggers a recolour. Colours are tried
                    // from 1 upward, and the first one for which count_color_check returns under 3
                    // is kept.
                    b = count_check(x,y);
                    
                    if (b>=3){
                        for(int c=1;c<MAIN_COLOR_MAX;c++) {
                            int a = count_color_check(x,y,c);
                            if(a<3) {
                                panelToColor[x, y] = c;
                                // Setting c to COLOR_SET ends the search when COLOR_SET is at
                                // least MAIN_COLOR_MAX - 1. If no colour qualifies, the cell keeps
                                // its random colour.
                                c = COLOR_SET;
                            }
                        }
                    }
                    
                    // Textures are applied after the recolour pass, so the colour that shows is
                    // the final one.
                    _instance[setlot_env].GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0f, 0f, 0f));
                    if(panelToColor[x,y]==1) {
                        _instance[setlot_env].GetComponent<Renderer>().material.mainTexture = image1; 
                    }
                    if(panelToColor[x,y]==2) {
                        _instance[setlot_env].GetComponent<Renderer>().material.mainTexture = image2; 
                    }
                    if(panelToColor[x,y]==3) {
                        _instance[setlot_env].GetComponent<Renderer>().material.mainTexture = image3; 
                    }
                    if(panelToColor[x,y]==4) {
                        _instance[setlot_env].GetComponent<Renderer>().material.mainTexture = image4; 
                    }
                    setlot_env++;
                }
            }
            
        }
    }

    /// <summary>
    /// Runs one step of the fall animation or, when no fall is running, the check that may start
    /// one. moveSpeed gains 0.005 while below 0.005 and SPEED_UP per call after that, up to
    /// MAX_SPEED. Because the test runs before adding, it can end one step past MAX_SPEED.
    /// </summary>
    private void MovementSet() { 
        if (moveSpeed < MAX_SPEED) {
            if (moveSpeed < 0.005f) {
                moveSpeed += 0.005f; 
            } else {
                moveSpeed += SPEED_UP;
            }
        }

        int moveChk = 0;
        if (falling_flag) {
            bool flag =false;
            for (int y=0;y<MAX_Y;y++) {
                for (int x=0; x<MAX_X; x++) {
                    // Each panel spins about the axis perpendicular to its travel at 5 ×
                    // MAX_SPEED, with the sign chosen by gravity.
                    if (gravity ==1) {
                            _instance[panelToDrawable[x,y]].GetComponent<UnityEngine.Rigidbody>().angularVelocity = 
                            new UnityEngine.Vector3(0.0f,-(MAX_SPEED*5) ,0.0f);
                    }

                    if (gravity ==2) {
                            _instance[panelToDrawable[x,y]].GetComponent<UnityEngine.Rigidbody>().angularVelocity = 
                            new UnityEngine.Vector3(0.0f,MAX_SPEED*5,0.0f);
                    }

                    if (gravity ==3) {
                            _instance[panelToDrawable[x,y]].GetComponent<UnityEngine.Rigidbody>().angularVelocity = 
                            new UnityEngine.Vector3(MAX_SPEED*5 ,0.0f,0.0f);
                    }

                    if (gravity ==4) {
                            _instance[panelToDrawable[x,y]].GetComponent<UnityEngine.Rigidbody>().angularVelocity = 
                            new UnityEngine.Vector3(-(MAX_SPEED*5) ,0.0f,0.0f);
                    }
                    
                    // A positive movementdata_f marks a panel that still has a fall to play.
                    if (movementdata_f[panelToDrawable[x,y]] > 0){
                        
                        flag = true;

                        if (panelToDrawable[x,y]>0) {
                            // moveCount_b is the distance already travelled and efect_locomotion
                            // the distance to cover.
                            if (moveCount_b[panelToDrawable[x,y]]<efect_locomotion[panelToDrawable[x,y]]) {
                                // Values above 0.5 act as a start delay: each call takes 0.2 off
                                // and the panel waits. Example: 1.0 drops to 0.8, 0.6 and 0.4, and
                                // on the fourth call the panel starts to move.
                                if (movementdata_f[panelToDrawable[x,y]] > 0.5f) {
                                    movementdata_f[panelToDrawable[x,y]] -= 0.2f;
                                } else {
                                    moveCount_b[panelToDrawable[x,y]] += moveSpeed;
                                
                                    // Travel per gravity: 1 moves +x, 2 moves −x, 3 moves +y and 4
                                    // moves −y, by moveSpeed each call.
                                    if (gravity == 1) {
                                        _instance[panelToDrawable[x,y]].transform.localPosition += new UnityEngine.Vector3(moveSpeed,0,0);
                                    }

                                    if (gravity == 2) {
                                        _instance[panelToDrawable[x,y]].transform.localPosition -= new UnityEngine.Vector3(moveSpeed,0,0);
                                    }

                                    if (gravity == 3) {
                                        _instance[panelToDrawable[x,y]].transform.localPosition += new UnityEngine.Vector3(0,moveSpeed,0);
                                    }

                                    if (gravity == 4) {
                                        _instance[panelToDrawable[x,y]].transform.localPosition -= new UnityEngine.Vector3(0,moveSpeed,0);
                                    }
                                }
                            } else {
                                // Only on the first call after arrival, the panel is snapped
                                // exactly to its slot and its arrival speed is stored per cell,
                                // which bound uses for a bounce scaled to that speed.
                                if (!moveEnd[panelToDrawable[x,y]]) {
                                    bound_flag[panelToDrawable[x,y]] = true;
                                    panel_end_speed[x,y] = moveSpeed;
                                    _instance[panelToDrawable[x,y]].transform.localPosition = new UnityEngine.Vector3(
                                        setPanelPos[x] - 3.45f,
                                        setPanelPos[y] - 3.6f,
                                        0.6f
                                    );
                                }
                                moveEnd[panelToDrawable[x,y]] = true;
                                // moveEnd stays set, so moveChk counts every arrived panel,
                                // including those that arrived on earlier calls.
                                moveChk++;
                            }
                        }
                    }
                }
            }
           
            // When the arrival count equals movement_bollnum, the fall is over: each panel's
            // movement state is cleared and it is snapped to its slot.
            if (moveChk==movement_bollnum) {
                for (int y=0;y<MAX_Y;y++) {
                    for (int x=0; x<MAX_X; x++) {
                        moveEnd[panelToDrawable[x,y]] = false;
                        moveCount_b[panelToDrawable[x,y]]=0;
                        movementdata_f[panelToDrawable[x,y]]=0;
                        efect_locomotion[panelToDrawable[x,y]]=0;
                        _instance[panelToDrawable[x,y]].transform.localPosition = new UnityEngine.Vector3(
                                setPanelPos[x] - 3.45f,
                                setPanelPos[y] - 3.6f,
                                0.6f
                        );
                    }
                }
                falling_flag = false;
                movement_bollnum = 0;
            }
        } else {
            // With no fall running, the round's flags and counters are reset before
            // check_color_set runs.
            panelMovecheck = false; 
            color_flag = false;
            outball = 0;
            setball = 0;
            moveSpeed = 0.0f;
            wait_time = 0;

            check_color_set();

            // setball was zeroed above, so a value above zero here comes from check_color_set and
            // starts a new fall through panel_movement.
            if (setball > 0) {
                panelMovecheck = true; 
                FallCheck = false; 
                panel_movement();
                falling_flag = true;
            }
        }
    }
}
