/*
 * Drives the step-by-step break animations on the puzzle board. Each call advances per-slot
 * counters by one, so these methods must be called repeatedly until their counters wrap.
 * obstacle_deleffect plays the burst for every slot queued in the del_obstacle arrays and clears
 * obstacle_deleffect_flag once none is left. Egg_del_effect hands a cleared panel to a free
 * _eggmons_unit slot, which Monstar_effect then pops, flies to its goal icon and uses to refresh
 * that goal's text. del_key_effect swings a key panel round, flies it onto a padlocked cell and,
 * at step 66, restores what the lock held from obstacle_in_panel; it shares delkey_time[i] with
 * Egg_del_effect.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class puzzle_main : MonoBehaviour
{
    /// <summary>
    /// Slot 0 is skipped; each slot from 1 to MAIN_PANEL-1 holds one queued burst.
    /// del_obstaclecheck_data picks the kind (3 to 7, or 1 to 2), del_obstacletype_data a
    /// sub-variant, del_obstacle_data the _instance index of the board object and del_obstacle_time
    /// the step within a 40-step animation.
    /// </summary>
    void obstacle_deleffect(){
        bool flag = false;
        for(int i=1;i<MAIN_PANEL;i++){
            if(del_obstaclecheck_data[i] > 0){
                flag = true;

                // Kinds 3 to 7 share one timeline. Step 0 picks sprites and sound. Steps 1-14 grow
                // the burst by pW*2.6/15 and cut alpha by 0.2/15 each, ending about 2.43*pW larger
                // at alpha about 0.81. Steps 15 and 16 hold. Steps 17-39 grow by pW*2/50 and cut
                // alpha by 0.03 each, ending near alpha 0.12.
                if(del_obstaclecheck_data[i]==3 || del_obstaclecheck_data[i]==4 ||del_obstaclecheck_data[i]==5 ||del_obstaclecheck_data[i]==6 || del_obstaclecheck_data[i]==7 ){// 箱
                    // Setup runs only at step 0, and it is the only place del_obstacle_data[i] is
                    // read, which is why it can be zeroed at the end of this block.
                    if(del_obstacle_time[i]==0){
                        SpriteRenderer ren = _instance[del_obstacle_data[i] ].transform.Find("block").gameObject.GetComponent<SpriteRenderer>();
                        
                        // Kinds 5 and 4 also swap the board object's Image child, to sp_image14
                        // and sp_image13. Kind 3 changes only the burst sprite. Sounds play only
                        // while menu.player_se is on.
                        if(del_obstaclecheck_data[i]==5){
                            GameObject obj = _instance[del_obstacle_data[i] ].transform.Find("Image").gameObject;
							obj.GetComponent<SpriteRenderer>().sprite = sp_image14;
							setBrak[i].GetComponent<Image>().sprite = block_image9;
							if(menu.player_se){	box_break3.PlayOneShot(box_break3.clip);}
						}
                        if(del_obstaclecheck_data[i]==4){
                            GameObject obj = _instance[del_obstacle_data[i] ].transform.Find("Image").gameObject;
							obj.GetComponent<SpriteRenderer>().sprite = sp_image13;
							setBrak[i].GetComponent<Image>().sprite = block_image8;
							if(menu.player_se){	box_break2.PlayOneShot(box_break2.clip);}
						}
                        if(del_obstaclecheck_data[i]==3){
							setBrak[i].GetComponent<Image>().sprite = block_image7;
							if(menu.player_se){	box_break1.PlayOneShot(box_break1.clip);}
						}
                        // Kinds 6 and 7 pick an sp_image_egg entry by sub-variant: 5, 6, 7 give
                        // indices 2, 4, 5, and 8, 9, 10 give 8, 10, 11. Any other sub-variant
                        // leaves the Image child unchanged but still shows the burst.
                        if(del_obstaclecheck_data[i]==6){
                                if(del_obstacletype_data[i]==5){
                                    GameObject obj = _instance[del_obstacle_data[i] ].transform.Find("Image").gameObject;
							        obj.GetComponent<SpriteRenderer>().sprite = sp_image_egg[2];
                                }
                                if(del_obstacletype_data[i]==6){
                                    GameObject obj = _instance[del_obstacle_data[i] ].transform.Find("Image").gameObject;
							        obj.GetComponent<SpriteRenderer>().sprite = sp_image_egg[4];
                                }
                                if(del_obstacletype_data[i]==7){
                                    GameObject obj = _instance[del_obstacle_data[i] ].transform.Find("Image").gameObject;
							        obj.GetComponent<SpriteRenderer>().sprite = sp_image_egg[5];
                                }
							    setBrak[i].GetComponent<Image>().sprite = egg_break1;
							if(menu.player_se){	egg01.PlayOneShot(egg01.clip);}
						}
                        if(del_obstaclecheck_data[i]==7){
                                if(del_obstacletype_data[i]==8){
                                    GameObject obj = _instance[del_obstacle_data[i] ].transform.Find("Image").gameObject;
							        obj.GetComponent<SpriteRenderer>().sprite = sp_image_egg[8];
                                }
                                if(del_obstacletype_data[i]==9){
                                    GameObject obj = _instance[del_obstacle_data[i] ].transform.Find("Image").gameObject;
							        obj.GetComponent<SpriteRenderer>().sprite = sp_image_egg[10];
                                }
                                if(del_obstacletype_data[i]==10){
                                    GameObject obj = _instance[del_obstacle_data[i] ].transform.Find("Image").gameObject;
							        obj.GetComponent<SpriteRenderer>().sprite = sp_image_egg[11];
                                }
							    setBrak[i].GetComponent<Image>().sprite = egg_break2;
							if(menu.player_se){	egg01.PlayOneShot(egg01.clip);}
						}

                        
                        // The burst restarts at zero size and full opacity, and each start
                        // subtracts 1 from its local z.
                        setBrak[i].SetActive(true);
                        setBrak[i].transform.localPosition -= new Vector3(0,0,1);
                        setBrak[i].transform.localScale = new Vector3(0,0,1);
                            
                        setBrak[i].GetComponent<Image>().color = new Color(1,1,1,1);
                        del_obstacle_data[i] = 0;
                    }else if(del_obstacle_time[i]< 15 ){
                        setBrak[i].transform.localScale += new Vector3(pW*2.6f/15.0f,pW*2.6f/15.0f, 0);

                         Image img = setBrak[i].GetComponent<Image>();
                         img.color -= new Color(0,0,0,1/15.0f*0.2f );
                    }else if(del_obstacle_time[i]>=17){
                        // The counter resets at 40, so this test always passes here and the branch
                        // covers steps 17 through 39.
                        if(del_obstacle_time[i]< 50 ){
                            setBrak[i].transform.localScale += new Vector3(pW*2.0f/50.0f,pW*2.0f/50.0f, 0);

                            Image img = setBrak[i].GetComponent<Image>();
                            img.color -= new Color(0,0,0,1/50.0f*1.5f );
                        }
                    }

                    // The counter rises after drawing, so the call that sees step 39 raises it to
                    // 40, hides the burst and frees the slot. Because del_obstaclecheck_data is
                    // zeroed here, the kind 1-2 block below cannot also run for this slot in the
                    // same call.
                    del_obstacle_time[i] += 1;

                    if(del_obstacle_time[i] >= 40 ){
                        setBrak[i].SetActive(false);
                        del_obstacletype_data[i] = 0;
                        del_obstaclecheck_data[i] = 0;
                        del_obstacle_time[i] = 0;
                    }
                    

                }
                

                // Kinds 1 and 2 follow the same 40-step grow-and-fade timeline, plus a fall from
                // step 16 on.
                if(del_obstaclecheck_data[i]==1 || del_obstaclecheck_data[i]==2 ){// 岩崩れ
                    if(del_obstacle_time[i]==0){
                       
                        // Kind 1 keeps the board object but changes its look. Sub-variant 3 swaps
                        // the Image child to block_image1_2, and every other sub-variant sets the
                        // block child to block_image4. Kind 2 hides the block child instead.
                        if(del_obstaclecheck_data[i]==1){
                            
                            SpriteRenderer ren = _instance[del_obstacle_data[i] ].transform.Find("block").gameObject.GetComponent<SpriteRenderer>();
                            if(del_obstacletype_data[i]==2){
                                ren.sprite = block_image4; 
                            }else if(del_obstacletype_data[i]==3){
                                GameObject obj = _instance[del_obstacle_data[i] ].transform.Find("Image").gameObject;
                                
                                obj.GetComponent<SpriteRenderer>().sprite = block_image1_2;
                                // オブジェクトを、Spriteに設定する
                            }else{
								ren.sprite = block_image4;
							}
                            
                        }
                        if(del_obstaclecheck_data[i]==2){
                            GameObject pppr = _instance[del_obstacle_data[i] ].transform.Find("block").gameObject;
                            pppr.SetActive(false);	
                        }
                        // Sub-variant 3 uses breakImage2 with rock_break01m; every other
                        // sub-variant uses breakImage1 with ice_break02m.
                        if(del_obstacletype_data[i]==3){
							setBrak[i].GetComponent<Image>().sprite = breakImage2;
							if(menu.player_se){	rock_break01m.PlayOneShot(rock_break01m.clip);}
						}else{
							setBrak[i].GetComponent<Image>().sprite = breakImage1;
							if(menu.player_se){	ice_break02m.PlayOneShot(ice_break02m.clip);}
						}
                        
                        del_obstacle_data[i] = 0;
                        
                        setBrak[i].SetActive(true);
                        setBrak[i].transform.localPosition -= new Vector3(0,0,1);
                        setBrak[i].transform.localScale = new Vector3(0,0,1);
                            
                        setBrak[i].GetComponent<Image>().color = new Color(1,1,1,1);
                    }else if(del_obstacle_time[i]< 15 ){
                        setBrak[i].transform.localScale += new Vector3(pW*2.6f/15.0f,pW*2.6f/15.0f, 0);

                         Image img = setBrak[i].GetComponent<Image>();
                         img.color -= new Color(0,0,0,1/15.0f*0.2f );
                    }else if(del_obstacle_time[i]>=17){
                        if(del_obstacle_time[i]< 50 ){
                            setBrak[i].transform.localScale += new Vector3(pW*2.0f/50.0f,pW*2.0f/50.0f, 0);

                            Image img = setBrak[i].GetComponent<Image>();
                            img.color -= new Color(0,0,0,1/50.0f*1.5f );
                        }
                    }

                    // From step 16 to 39 the burst drops by (step-8)*pW*0.005 per call, so it
                    // speeds up: 0.04*pW at step 16 and 0.155*pW at step 39. The total is about
                    // 2.34*pW, since 8+9+...+31 = 468 and 468*0.005 = 2.34.
                    if(del_obstacle_time[i] > 15){
                        setBrak[i].transform.localPosition += new Vector3(0,(0-(del_obstacle_time[i] - 8) )* (pW*0.1f/20.0f),0);
                    }

                    del_obstacle_time[i] += 1;

                    if(del_obstacle_time[i] >= 40 ){
                        setBrak[i].SetActive(false);
                        del_obstacletype_data[i] = 0;
                        del_obstaclecheck_data[i] = 0;
                        del_obstacle_time[i] = 0;
                    }

                }
            }
        }

        // flag is set for every slot whose kind was above 0 when checked, including one that
        // finished in this call, so the flag drops on the call after the last burst ends.
        if(!flag){
            obstacle_deleffect_flag = false;
        }
    }

    /// <summary>
    /// Each slot with a nonzero kind in monstar_effect_date runs a 90-step timeline in
    /// monstar_effect_time: pop, hold, fly to the goal icon, then update the goal text.
    /// </summary>
    void Monstar_effect(){
        bool flag = false;
        for(int i=1;i<MAIN_PANEL;i++){
            if(monstar_effect_date[i] > 0){
                flag = true;
                if(monstar_effect_time[i]==0){if(menu.player_se){egg_dion01.PlayOneShot(egg_dion01.clip);}}
                
                // Steps 0-19 grow the unit from the zero scale set by Egg_del_effect to 3 (20 x
                // 0.15). Steps 20-29 squash it to 2.25 wide by 3.75 tall, and steps 30-39 undo
                // that, back to 3 by 3. Steps 40-59 hold still.
                if(monstar_effect_time[i] < 20){
                    _eggmons_unit[i].transform.localScale += new Vector3(0.15f,0.15f,0);
                }else if(monstar_effect_time[i] < 30){
                    _eggmons_unit[i].transform.localScale += new Vector3(-0.075f,0.075f,0);
                }else if(monstar_effect_time[i] < 40){
                    _eggmons_unit[i].transform.localScale -= new Vector3(-0.075f,0.075f,0);
                }
                
                monstar_effect_time[i]++;
                // This is checked after the increment, so it runs in the call that finished step
                // 59. Kind 1 to 5 is matched to a goal whose gameclear_target is 4 and whose
                // gametarget is 21, 22, 23, 24 or 33. With no match getpos stays 0, and with
                // several matches the last one wins.
                if(monstar_effect_time[i] == 60){
                    int getpos = 0;
                    for(int j=0;j<gameclear;j++){
                        if(gameclear_target[j]==4){
                            if(monstar_effect_date[i]==1 && gametarget[j]==21){getpos = j;}
                            if(monstar_effect_date[i]==2 && gametarget[j]==22){getpos = j;}
                            if(monstar_effect_date[i]==3 && gametarget[j]==23){getpos = j;}
                            if(monstar_effect_date[i]==4 && gametarget[j]==24){getpos = j;}
                            if(monstar_effect_date[i]==5 && gametarget[j]==33){getpos = j;}
                        }
                    }
                        // The offset to the goal icon, less back_set's local position, is split
                        // into 30 equal steps.
                        float vx = (target_icon[getpos].transform.localPosition.x - back_set.transform.localPosition.x - _eggmons_unit[i].transform.localPosition.x)/30.0f;
                        float vy = (target_icon[getpos].transform.localPosition.y - back_set.transform.localPosition.y - _eggmons_unit[i].transform.localPosition.y)/30.0f;
                        monstar_move_vec[i] = new Vector3(vx,vy,0); 
                }

                // This runs for counter values 60 through 89, which is 30 calls. The unit
                // therefore covers the whole offset, and its scale drops by 30 x 0.0666667 = 2,
                // from 3 to 1.
                if( monstar_effect_time[i] >= 60 && monstar_effect_time[i] < 90){
                        
                        _eggmons_unit[i].transform.localPosition += monstar_move_vec[i];
                        _eggmons_unit[i].transform.localScale -= new Vector3(0.6666667f/10.0f,0.6666667f/10.0f,0);
                }
                // At 90 the slot is freed: the counter resets, the unit hides and
                // monstar_effect_date returns to 0 so Egg_del_effect can reuse it. The goal text
                // shows green OK once gameclear_count_e is 0 or less, and the current count
                // otherwise. With no matching goal the text is left as it is.
                if(monstar_effect_time[i] == 90){
                    monstar_effect_time[i] = 0; 
                    _eggmons_unit[i].SetActive(false);
                    int dici = 0;
                    bool flag4 = false;
                    for(int j=0;j<gameclear;j++){
                        if(gameclear_target[j]==4){
                            if(monstar_effect_date[i]==1 && gametarget[j]==21){dici = j;flag4=true;}
                            if(monstar_effect_date[i]==2 && gametarget[j]==22){dici = j;flag4=true;}
                            if(monstar_effect_date[i]==3 && gametarget[j]==23){dici = j;flag4=true;}
                            if(monstar_effect_date[i]==4 && gametarget[j]==24){dici = j;flag4=true;}
                            if(monstar_effect_date[i]==5 && gametarget[j]==33){dici = j;flag4=true;}
                        }
                    }
                    monstar_effect_date[i] = 0;
                    if(flag4){
						if(gameclear_count_e[dici] <= 0){
							target_text[dici].text = "OK";
							target_text[dici].color = new Color((float)(18)/255.0f, (float)(240)/255.0f, (float)(0)/255.0f,1);
						}else{
							target_text[dici].text = "" + gameclear_count_e[dici];
						}
					}
                }
            }
        }

        // As in obstacle_deleffect, the flag drops on the call after the last slot finishes.
        if(!flag){
            Monstar_effect_flag = false;
        }
    }

    /// <summary>
    /// This runs for 10 calls per cleared panel i, counted in delkey_time[i]. Only the first call
    /// spawns the flying unit.
    /// </summary>
    void Egg_del_effect(int i){
        if(delkey_time[i]==0){
            Monstar_effect_flag = true;
            int next_pos = 1;
            bool flag = true;
            // Takes the first slot from 1 upward whose monstar_effect_date is 0. If every slot is
            // busy the loop stops at MAIN_PANEL, no unit is spawned and the panel stays visible,
            // but the 10-call countdown still runs.
            while(flag){//誰も使ってないエフェクト用オブジェクトを探す
                if(monstar_effect_date[next_pos]==0){
                    flag=false;
                    monstar_effect_time[next_pos] = 0; 
                    // The unit starts at the cleared panel's position with local z reduced by 5
                    // and zero scale, and the panel is hidden in its place.
                    _eggmons_unit[next_pos].transform.localPosition = _del_panel[i].transform.localPosition;
                    _eggmons_unit[next_pos].transform.localPosition -=  new Vector3(0,0,5);
                    _eggmons_unit[next_pos].transform.localScale = new Vector3(0,0,1);
                    _eggmons_unit[next_pos].SetActive(true);
                    _del_panel[i].SetActive(false);

                    GameObject obj = _eggmons_unit[next_pos].transform.Find("Image").gameObject;
                    obj.transform.localScale = new Vector3(bpW,bpW,1);
                    // del_panel_ctype ranges pick sprite and kind: 70-75 give kind 1, 33-35 kind
                    // 2, 36-38 kind 3, 139-147 kind 4 at half image scale and 148-150 kind 5.
                    // Outside every range the kind stays 0, so Monstar_effect never animates that
                    // slot.
                    if(del_panel_ctype[i]>=70 && del_panel_ctype[i]<=72){obj.GetComponent<SpriteRenderer>().sprite = monstar_1;monstar_effect_date[next_pos] = 1;}
                    if(del_panel_ctype[i]>=73 && del_panel_ctype[i]<=75){obj.GetComponent<SpriteRenderer>().sprite = monstar_2;monstar_effect_date[next_pos] = 1;}
                    if(del_panel_ctype[i]>=33 && del_panel_ctype[i]<=35){obj.GetComponent<SpriteRenderer>().sprite = target_icons4;monstar_effect_date[next_pos] = 2;}
                    if(del_panel_ctype[i]>=36 && del_panel_ctype[i]<=38){obj.GetComponent<SpriteRenderer>().sprite = target_icons5;monstar_effect_date[next_pos] = 3;}
                    
                    if(del_panel_ctype[i]>=139 && del_panel_ctype[i]<=141){obj.GetComponent<SpriteRenderer>().sprite = sp_image21;monstar_effect_date[next_pos] = 4;
                        obj.transform.localScale = new Vector3(bpW/2.0f,bpW/2.0f,1);
                    }
                    if(del_panel_ctype[i]>=142 && del_panel_ctype[i]<=144){obj.GetComponent<SpriteRenderer>().sprite = sp_image22;monstar_effect_date[next_pos] = 4;
                        obj.transform.localScale = new Vector3(bpW/2.0f,bpW/2.0f,1);
                    }
                    if(del_panel_ctype[i]>=145 && del_panel_ctype[i]<=147){obj.GetComponent<SpriteRenderer>().sprite = sp_image23;monstar_effect_date[next_pos] = 4;
                        obj.transform.localScale = new Vector3(bpW/2.0f,bpW/2.0f,1);
                    }
                    if(del_panel_ctype[i]>=148 && del_panel_ctype[i]<=150){obj.GetComponent<SpriteRenderer>().sprite = target_icons8;monstar_effect_date[next_pos] = 5;}
                    
                }
                // next_pos still advances after a hit, but flag is already false, so the loop
                // ends.
                next_pos++;
                if(next_pos >= MAIN_PANEL){
                    break;
                }
            }
        }

        delkey_time[i]++;
        // After 10 calls slot i's panel state is reset so it can take a new panel. del_panel_item
        // ends at 0.
        if(delkey_time[i] >= 10 ){
            del_panel_item[i] = 1;
            del_setcheck_data[i] =false;
            delkey_time[i] = 0;
            del_panel_item[i] = 0;
            del_panel_skill[i] =0;
        }
    }
    /// <summary>
    /// This is a 67-step key animation counted in delkey_time[i]. del_key_data[i] is the key's
    /// _del_panel index and del_padlock_data[i] the locked cell's _instance index. Steps 0-29 swing
    /// the key round a small circle while it grows, 30-40 fly it to the lock, 42 plays the hit
    /// effect and 66 restores the cell.
    /// </summary>
    void del_key_effect(int i){
        float to_x = 0;float to_y = 0;float from_x=0;float from_y=0;float to_to_x=0;float to_to_y=0;
        float dis = 0;float mv_x = 0; float mv_y = 0;float cen_x = 0; float cen_y = 0;
        // ef_FallCheck is set on every call, and delkey_check stays true from step 0 until the end
        // at 67.
        ef_FallCheck = true;
        if(delkey_time[i]==0){
            wait_time = 0;
            delkey_check = true;
			if(menu.player_se){key_get01.PlayOneShot(key_get01.clip);}
            // The local position is read before reparenting. SetParent with worldPositionStays
            // false keeps local values, so the same numbers still hold under Panel_setting.
            from_x = _del_panel[del_key_data[i]].transform.localPosition.x;
            from_y = _del_panel[del_key_data[i]].transform.localPosition.y;
            _del_panel[del_key_data[i]].transform.SetParent(setting.transform,false);
            _del_panel[del_key_data[i]].transform.SetParent(Panel_setting.transform,false);
            // 出発地点　鍵対象の四隅
            to_x = from_x + pW;   to_y = from_y - pW;
            to_to_x = to_x; to_to_y = to_y;
            if(from_x > to_x){to_to_x += pW*2;}else{ to_to_x -= pW*2;}
            if(to_y < from_y){to_to_y += pW*2;}else{ to_to_y += pW*2;}
            mv_x = to_to_x - from_x;
            mv_y = to_to_y - from_y;
            cen_x = from_x + mv_x/2;
            cen_y = from_y + mv_y/2;
            float now_ragian2 = Mathf.Atan2(from_y - cen_y,from_x - cen_x);
            
            dis = Mathf.Sqrt((to_to_x-from_x)*(to_to_x-from_x) + (to_to_y-from_y)*(to_to_y-from_y));
            del_obs_ragian[i] = now_ragian2;
            cen_x += Mathf.Cos(del_obs_ragian[i])*(dis/2.0f);
            cen_y += Mathf.Sin(del_obs_ragian[i])*(dis/2.0f);

            // So at step 0 the key stays where it was, at z 0. That point is stored as the
            // circle's start, and the lock's position as the flight target.
            _del_panel[del_key_data[i]].transform.localPosition = new Vector3(cen_x,cen_y,0);
            paneldel_move[i] = 2;
            del_obs_startX[i] = cen_x;del_obs_startY[i] = cen_y;
            del_tage_startX[i] = _instance[del_padlock_data[i]].transform.localPosition.x;
            del_tage_startY[i] = _instance[del_padlock_data[i]].transform.localPosition.y;
            
        }else if(delkey_time[i]<30 ){
            wait_time = 0;
            // The circle is rebuilt each call from the stored start, so only del_obs_ragian
            // changes. With positive pW, flag ends false and the angle falls by 3.14/30 per call.
            // Because each call places the key using the angle from before its update, step 1 sits
            // at the start and step 29 is about 28/30 of a half turn round, near from + (-pW,
            // +pW).
            bool flag = true;
            from_x = del_obs_startX[i];
            from_y = del_obs_startY[i];
            to_x = from_x + pW;   to_y = from_y - pW;
            to_to_x = to_x; to_to_y = to_y;
            if(from_x > to_x){to_to_x += pW*2;}else{ to_to_x -= pW*2; flag =false;}
            if(to_y < from_y){to_to_y += pW*2;}else{ to_to_y += pW*2;}
            dis = Mathf.Sqrt((to_to_x-from_x)*(to_to_x-from_x) + (to_to_y-from_y)*(to_to_y-from_y));
            mv_x = to_to_x - from_x;
            mv_y = to_to_y - from_y;
            cen_x = from_x + mv_x/2;
            cen_y = from_y + mv_y/2;
            cen_x += Mathf.Cos(del_obs_ragian[i])*(dis/2.0f);
            cen_y += Mathf.Sin(del_obs_ragian[i])*(dis/2.0f);
            
            if(flag){
                del_obs_ragian[i] += 3.14f/30.0f; 
            }else{
                del_obs_ragian[i] -= 3.14f/30.0f; 
            }
            
            _del_panel[del_key_data[i]].transform.localPosition = new Vector3(cen_x,cen_y,-1);
            // Scale rises by pW/30 per call, 29/30 of pW over steps 1-29. Steps 30-34 then take
            // off pW/5 each, pW in total.
            _del_panel[del_key_data[i]].transform.localScale += new Vector3(pW/30.0f,pW/30.0f,0);
            // The last circle position becomes the start of the flight to the lock.
            if(delkey_time[i]>=29){
                del_obs_startX[i] = cen_x;del_obs_startY[i] = cen_y;
            }
            
        }else if(delkey_time[i]<41){            
            if(delkey_time[i]<35){
                 _del_panel[del_key_data[i]].transform.localScale -= new Vector3(pW/5.0f,pW/5.0f,0);
            }
            to_x = del_tage_startX[i];to_y = del_tage_startY[i];
            from_x = del_obs_startX[i];from_y = del_obs_startY[i];
            mv_x = to_x - from_x;
            mv_y = to_y - from_y;
            // The integer step minus 30 is divided by 15.0f: step 30 is at 0 and step 39 at 0.6 of
            // the way, and step 40 sets the key on the stored lock position.
            if(delkey_time[i]<40){
                _del_panel[del_key_data[i]].transform.localPosition = new Vector3(from_x +mv_x * ((delkey_time[i]-30)/15.0f),from_y + mv_y * ((delkey_time[i]-30)/15.0f),-1);
            }else{
                _del_panel[del_key_data[i]].transform.localPosition = new Vector3(from_x +mv_x,from_y + mv_y,-1);
            }
        }else if(delkey_time[i]<67){
            // Step 42 starts the locked cell's uniE_set effect at that cell. Steps 41 and 43-65
            // only count.
            if(delkey_time[i]==42){
                uniE_set[del_padlock_data[i]].transform.localPosition = _instance[del_padlock_data[i]].transform.localPosition;
                uniE_set[del_padlock_data[i]].gameObject.SetActive(true);
                uniE_set[del_padlock_data[i]].Play();
				if(menu.player_se){hit_target01.PlayOneShot(hit_target01.clip);}
            }

            // Step 66 finds each grid cell whose panelToDrawable equals the locked index and moves
            // what obstacle_in_panel recorded back into the live arrays. Values 11, 16, 22/23 and
            // 19 rebuild obstacle_panel as 3, 7, 10 and 9 with strength 1, or 2 for 23, and 14
            // sets panelToColor to 11. Otherwise a stored unique panel or colour is restored and
            // the obstacle fields are cleared.
            if(delkey_time[i]==66){
                _del_panel[del_key_data[i]].transform.rotation = Quaternion.Euler(0, 0, 0);
                _del_panel[i].SetActive(false);
                for(int iii=0;iii<MAX_X;iii++){
                    for(int ii=0;ii<MAX_Y;ii++){
                        if(del_padlock_data[i] == panelToDrawable[iii,ii]){
                            if(obstacle_in_panel[iii,ii] == 14){//grassの処理
                                panelToColor[iii,ii]  = 11; 
                            }else if(obstacle_in_panel[iii,ii] == 11){//岩の処理
                                obstacle_panel[iii,ii] = 3;
                                obstacle_type[iii,ii]  = 1;obstacle_strength[iii,ii]   = 1; obstacle_block[iii,ii]  = 1;panelToColor[iii,ii]  = 0;
                            }else if(obstacle_in_panel[iii,ii] == 16){//箱処理
                                obstacle_panel[iii,ii] = 7;
                                obstacle_type[iii,ii]  = 1;obstacle_strength[iii,ii]   = 1; obstacle_block[iii,ii]  = 1;panelToColor[iii,ii]  = 0;
                                GameObject obj = _instance[panelToDrawable[iii,ii]].transform.Find("Image").gameObject;
								obj.GetComponent<SpriteRenderer>().sprite = block_image6;
                            }else if(obstacle_in_panel[iii,ii] == 22 ||obstacle_in_panel[iii,ii] == 23 ){//氷処理
                                obstacle_panel[iii,ii] = 10;
                                obstacle_type[iii,ii]  = 1;
                                if(obstacle_in_panel[iii,ii] == 23){
                                    obstacle_strength[iii,ii]   = 2; 
                                }else{
                                    obstacle_strength[iii,ii]   = 1; 
                                }
                                
                                obstacle_block[iii,ii]  = 1;obstacle_color[iii,ii] = 0; panelToColor[iii,ii]  = 0;
                                GameObject obj = _instance[panelToDrawable[iii,ii]].transform.Find("Image").gameObject;
                                obj.SetActive(true);
                                obj.GetComponent<SpriteRenderer>().sprite = block_image1;
                            }else if(obstacle_in_panel[iii,ii] == 19){//星処理
                                obstacle_panel[iii,ii] = 9;
                                obstacle_strength[iii,ii]   = 1;
                                obstacle_type[iii,ii]  = 1;
                                obstacle_block[iii,ii]  = 1; obstacle_color[iii,ii] = 12;;panelToColor[iii,ii]  = 0;
                            }else if(obstacle_unique_panel[iii,ii] > 0){ 
                                unique_panel[panelToDrawable[iii,ii]] = obstacle_unique_panel[iii,ii]; 
                                obstacle_unique_panel[iii,ii] = 0;
                                obstacle_panel[iii,ii] = 0;
                                obstacle_type[iii,ii] = 0;
                                obstacle_block[iii,ii] = 0;
                            }else if(obstacle_color[iii,ii] > 0){
                                panelToColor[iii,ii] = obstacle_color[iii,ii];
                                panelToColor[iii,ii] = obstacle_color[iii,ii];
                                obstacle_color[iii,ii] = 0;
                                obstacle_panel[iii,ii] = 0;
                                obstacle_type[iii,ii] = 0;
                                obstacle_block[iii,ii] = 0;
                            }
                            obstacle_in_panel[iii,ii] = 0;
                        }
                    }
                }
            }
        }

        delkey_time[i]++;
        // After step 66 the lock's block child is hidden, the key slot is released and
        // _del_panel[i] is parked at (w, 0, 1) with scale pW.
        if(delkey_time[i] >= 67 ){
            delkey_check = false;
            ef_FallCheck = true;
            GameObject pppr = _instance[del_padlock_data[i] ].transform.Find("block").gameObject;
            pppr.SetActive(false);		
            del_key_data[i] = 0;

            _del_panel[i].transform.localScale = new Vector3(pW,pW,1);
            _del_panel[i].transform.localPosition = new Vector3(w, 0 , 1);
            del_setcheck_data[i] =false;
            delkey_time[i] = 0;
            del_panel_item[i] = 0;
            del_panel_skill[i] =0;
        }
    }
}
