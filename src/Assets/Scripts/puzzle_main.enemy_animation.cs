/*
 * Steps per-frame UI animations for the enemy images and the skill gauge: each call moves, scales,
 * rotates or fades transforms by fixed amounts, so the caller must invoke these methods once per
 * frame. enemy_animation picks a timeline from enemy_a_num and counts frames in enemy_time, with
 * enemy_session marking phases inside some timelines. Most timelines finish by setting enemy_a_num
 * to 100, which clears enemy_action, enemy_time and enemy_session; some chain instead (200 to 201,
 * 20 to 21, 22 to 23). Several cases also start the player character's animation through
 * chara_anime_sesshon and player_chara_anime. Cases 10 and 202 store the enemy's resting position
 * in enemy_moveX/enemy_moveY, and cases 200 and 22 place the enemy back at that position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class puzzle_main : MonoBehaviour {

	
	/// <summary>
	/// Grows the gauge over 30 calls when skill_max_action is 1, and shrinks it over 30 calls when
	/// it is 2. On the first call in which nothing moves, it resets skill_max_times and clears
	/// sma_flag. Action 1 is left set at that point, so the counter is back at 0 and any further
	/// call would grow the gauge again. Action 2 clears itself to 0.
	/// </summary>
	void skill_max_setup()
	{
		// Stays false only when neither branch moved anything in this call, which is how the
		// method detects that the 30 frames are over.
		bool end_flag = false;
		if(skill_max_action == 1)
		{
			if(skill_max_times < 30)
			{
				// Both gauge offset differences work out to 0.04*w, because set_w*0.4 - set_w2*0.4
				// = 0.14w - 0.1w; the y terms also use w. For w = 1080, moveX = moveY = 43.2/30 =
				// 1.44 per frame.
				float set_w = w*0.35f,
					  set_w2 = w*0.25f,
					  gage_x1 = -(w*0.5f-set_w*0.4f),		
					  gage_x2 = -(w*0.5f-set_w2*0.4f),
					  gage_y1 = -(h*0.5f-set_w*0.4f),		
					  gage_y2 = -(h*0.5f-set_w2*0.4f),
					  moveX = (gage_x1 - gage_x2)/30.0f,
					  moveY = (gage_y1 - gage_y2)/30.0f;
				end_flag = true;
				// Adds w*0.1/30 to the scale each frame, so 30 frames add w*0.1 in total (108 for
				// w = 1080).
				skill_gage.transform.localScale += new Vector3(w*0.1f/30.0f,w*0.1f/30.0f,0);
				skill_gage.transform.localPosition += new Vector3(moveX,moveY,0);
				// ItemShot moves 0.04w/30 + 0.05w/30 = 0.09w/30 per frame, which is 3.24 per frame
				// for w = 1080. That keeps it level with the gauge's growing right edge.
				ItemShot.transform.localPosition += new Vector3(moveX+(w*0.1f/2.0f/30.0f),0,0);
			}
			skill_max_times++;
		}
		
		if(skill_max_action == 2)
		{
			if(skill_max_times < 30)
			{
				float set_w = w*0.35f,
					  set_w2 = w*0.25f,
					  gage_x1 = -(w*0.5f-set_w*0.4f),		
					  gage_x2 = -(w*0.5f-set_w2*0.4f),
					  gage_y1 = -(h*0.5f-set_w*0.4f),		
					  gage_y2 = -(h*0.5f-set_w2*0.4f),
					  moveX = (gage_x1 - gage_x2)/30.0f,
					  moveY = (gage_y1 - gage_y2)/30.0f;
				end_flag = true;
				
				// Subtracts exactly the per-frame steps of action 1, so 30 frames of each return
				// the gauge to its earlier transform, provided w and h have not changed.
				skill_gage.transform.localScale -= new Vector3(w*0.1f/30.0f,w*0.1f/30.0f,0);
				skill_gage.transform.localPosition -= new Vector3(moveX,moveY,0);
				ItemShot.transform.localPosition -= new Vector3(moveX+(w*0.1f/2.0f/30.0f),0,0);
			}else{
				skill_max_action = 0;
			}
			skill_max_times++;
		}
		
		if(!end_flag)
		{
			skill_max_times = 0;
			sma_flag = false;
		}
	}
	
	//エネミーアニメーション
	void enemy_animation()
	{
		// One step of the current enemy timeline. Each branch typically acts on a specific
		// enemy_time value or range, then increments enemy_time. Setting enemy_time to -1 before
		// that increment restarts a phase at 0 on the next call.
		switch(enemy_a_num)
		{
			case 9://画面ゆれ
			// When enemy_back_a_num is set, the interrupted timeline resumes and the enemy snaps
			// to the resting anchor (0.5*w - width/2, -(0.2*h + height/2)), the same point that
			// cases 10 and 202 compute.
			if(enemy_back_a_num > 0)
			{
				//エネミーを戻す
				enemy_a_num = enemy_back_a_num;
				enemy_back_a_num = 0;
				enemy_img.transform.localPosition = new Vector3(w*0.5f-enemy_img.GetComponent<RectTransform>().sizeDelta.x/2,-(h*0.2f+enemy_img.GetComponent<RectTransform>().sizeDelta.y/2),0);
				enemy_time = 0;
			}else{
				// Idle bob: up by 10% of the image height over 120 frames, then down over 120
				// frames, then restart. For a height of 400 that is 0.33 per frame. This case
				// never moves to state 100 on its own.
				if(enemy_time < 120)
				{
					enemy_img.transform.localPosition += new Vector3(0,enemy_img.GetComponent<RectTransform>().sizeDelta.y*0.1f/120f,0);
				}
				else if(enemy_time < 240)
				{
					enemy_img.transform.localPosition -= new Vector3(0,enemy_img.GetComponent<RectTransform>().sizeDelta.y*0.1f/120f,0);
				}else
				{
					enemy_time = -1;
				}
				enemy_time++;
			}
			break;
			
			case 30://攻撃(バレット 高さ0)
			// On frame 0 the case saves the start position for the later return moves. It also
			// places the effect over the player with alpha 0, so it can fade in later.
			if(enemy_time == 0)
			{
				enemy_pos = enemy_img.transform.localPosition;
				//エフェクト
				enemy_effect.SetActive(true);
				enemy_effect.GetComponent<Image>().color = new Color(1,1,1,0);
				enemy_effect.transform.localPosition = player_chara.transform.localPosition;
				if(menu.player_se)
				{
					damage03.PlayOneShot(damage03.clip);
				}
			}
			
			if(enemy_time < 10)
			{
				//画面揺れ＆攻撃
				float moveX = w*0.075f;
				// Frames 0-9 push right by 0.075*w in total (81 for w = 1080).
				enemy_img.transform.localPosition += new Vector3(moveX/10,0,0);
			}
			
			if(enemy_time >= 10 && enemy_time < 20)
			{
				enemy_img.transform.localScale -= new Vector3(0.02f,0,0);
				// Frames 10-19 squeeze x-scale by 0.2 and jitter by ±0.01*w. The direction depends
				// on the parity of chara_anime_movetime, not of enemy_time.
				if(chara_anime_movetime%2 == 0)
				{
					enemy_img.transform.localPosition -= new Vector3(w*0.01f,0,0);
				}else{
					enemy_img.transform.localPosition += new Vector3(w*0.01f,0,0);
				}
			}
			
			if(enemy_time >= 20 && enemy_time < 30)
			{
				enemy_img.transform.localScale += new Vector3(0.02f,0,0);
				// Over frames 20-29, subtracting moveX in ten steps carries the enemy from
				// enemy_pos.x + 0.075w to player.x + 0.3w (0.4*w*3/4), apart from the jitter. That
				// is 324 right of the player for w = 1080.
				float moveX = enemy_pos.x+w*0.075f - player_chara.transform.localPosition.x - w*0.4f*(3f/4f);
				enemy_img.transform.localPosition -= new Vector3(moveX/10.0f,0,0);
			}
			
			if(enemy_time > 30)
	    	{
	    		if(enemy_time < 41)
	    		{
	    			// Effect alpha goes up 0.1 per frame on frames 31-40, reaching 1. It holds on
	    			// 41-50, then drops 0.05 per frame on 51-70, back to 0.
	    			enemy_effect.GetComponent<Image>().color += new Color(0,0,0,0.1f);
	    		}else
				if(enemy_time >= 51 && enemy_time < 71)
	    		{
	    			enemy_effect.GetComponent<Image>().color -= new Color(0,0,0,0.05f);
	    		}
	    	}
			
			
			//敵がジャンプ
			if(enemy_time >= 80 && enemy_time < 100)
			{
				if(enemy_time == 80)
				{
					if(menu.player_se)
					{
						jump01.PlayOneShot(jump01.clip);
					}
				}
				
				
				if(enemy_time < 85)
				{
					// Two hops, each rising 20% of enemy_sizeY[0] over 5 frames and falling the
					// same, so the enemy ends at its pre-jump height.
					enemy_img.transform.localPosition += new Vector3(0,enemy_sizeY[0]*0.2f/(85-80),0);
				}else if(enemy_time < 90)
				{
					enemy_img.transform.localPosition -= new Vector3(0,enemy_sizeY[0]*0.2f/(85-80),0);
				}else if(enemy_time < 95)
				{
					enemy_img.transform.localPosition += new Vector3(0,enemy_sizeY[0]*0.2f/(85-80),0);
				}else if(enemy_time < 100)
				{
					enemy_img.transform.localPosition -= new Vector3(0,enemy_sizeY[0]*0.2f/(85-80),0);
				}
			}
			
			//攻撃
			if(enemy_time >= 100 && enemy_time < 120)
			{
				// Frames 100-119 add moveX in 20 steps. This lands back on enemy_pos.x only when
				// chara_pos.x equals the player position used on frames 20-29.
				float moveX = enemy_pos.x - chara_pos.x - w*0.4f*(3f/4f);
				enemy_img.transform.localPosition += new Vector3(moveX/20f,0,0);
			}
				
			
			// Frame 35, while the effect is fading in, is where the player's hit reaction (session
			// 25) starts.
			if(enemy_time == 35)
			{
				if(menu.player_se)
				{
					enemy_fall01.PlayOneShot(enemy_fall01.clip);//音
				}
				//キャラ側
				chara_anime_sesshon = 25;
				chara_anime_movetime = 0;
				player_chara_anime = true;
				
			}
			
			enemy_time++;
			// The check runs after the increment, so the case ends on the call where enemy_time
			// would become 122. Frames 120 and 121 do nothing.
			if(enemy_time > 120 + 1)
		    {
		    	enemy_a_num = 100;
		    	enemy_time = 0;
				enemy_effect.SetActive(false);
		    }
			break;
			
			case 60://攻撃(体当たり１つ id=0)
			
			// x-scale goes -0.1 then +0.2 then -0.1 while y-scale does the opposite, netting 0 by
			// frame 20. It then waits until frame 50, and the hard reset to 1 removes float drift.
			if(enemy_time < 5)
			{
				enemy_img.transform.localScale -= new Vector3(0.02f,-0.02f,0);
			}else
			if(enemy_time < 5+10)
			{
				enemy_img.transform.localScale += new Vector3(0.02f,-0.02f,0);
			}else
			if(enemy_time < 5+10+5)
			{
				enemy_img.transform.localScale -= new Vector3(0.02f,-0.02f,0);
			}
			
			enemy_time++;
			if(enemy_time >= 50)
			{
				enemy_img.transform.localScale = new Vector3(1,1,1);
				enemy_a_num = 100;
			}

			break;
			
			
			case 5://固定化
			if(enemy_time == 0)
		    {
		    	enemy_img.SetActive(true);
		    	float moveX = 0;
		    	// raund_set is the enemy count. Start x for 1 enemy is 0. For 2 enemies it is
		    	// -0.2w and +0.2w. For 3 it is -0.3w, 0 and +0.3w, built up by the later += steps.
		    	// Any other value leaves moveX at 0.
		    	if(raund_set == 1)
		    	{
		    		
		    		moveX = 0;
		    	}
		    	
		    	if(raund_set == 2)
		    	{
		    		moveX = -(w*0.4f/2.0f);
		    	}
		    	
		    	if(raund_set == 3)
		    	{
		    		moveX = -(w*0.4f/2.0f) - w*0.4f/4.0f;
		    	}
		    	
		    	enemy_img.GetComponent<Image>().color = new Color(1,1,1,1);
		    	enemy_img.transform.localPosition = new Vector3(moveX,-(h*0.105f),0);//敵画像
		    	// Y-scale starts at 0 and x-scale at 1 - enemy_resizeX. Case 10 later adds
		    	// enemy_resizeX back, which returns the scale to 1.
		    	enemy_img.transform.localScale = new Vector3(1-enemy_resizeX[0],0,1);
		    	
		    	if(raund_set >= 2)
		    	{
		    		if(raund_set == 2)
		    	{
		    		
		    		moveX += (w*0.4f);
		    	}else{
		    		moveX += (w*0.3f);
		    	}
		    		
		    		enemy_img2.SetActive(true);
		    		enemy_img2.transform.localPosition = new Vector3(moveX,-(h*0.105f),0);//敵画像
		    		enemy_img2.transform.localScale = new Vector3(1-enemy_resizeX[1],0,1);
		    		enemy_img2.GetComponent<Image>().color = new Color(1,1,1,1);
		    	}
		    	
		    	if(raund_set >= 3)
		    	{
		    		moveX += (w*0.3f);
		    		enemy_img3.SetActive(true);
		    		enemy_img3.transform.localPosition = new Vector3(moveX,-(h*0.105f),0);//敵画像
		    		enemy_img3.transform.localScale = new Vector3(1-enemy_resizeX[2],0,1);//サイズ
		    		enemy_img3.GetComponent<Image>().color = new Color(1,1,1,1);
		    	}
		    }
		    
		    
		    // Enemies rise one after another in 20-frame slots (0-19, 20-39, 40-59). In each slot
		    // y-scale reaches 1 - resizeY and the image rises 0.2*w. With fewer enemies, the else
		    // branch ends the case at the first slot past raund_set.
		    if(enemy_time < 20)
		    {
		    	if(enemy_time == 0)
		    	{
		    		if(menu.player_se)
		    		{
		    			tw_enemy_rise01.PlayOneShot(tw_enemy_rise01.clip);//音
		    		}
		    	}
		    	enemy_img.transform.localScale += new Vector3(0,(1-enemy_resizeY[0])/20f,0);
		    	enemy_img.transform.localPosition += new Vector3(0,w*0.4f/2/20f,0);
		    	
		    }else
		    if(enemy_time < 20+20 && raund_set >= 2)
		    {
		    	if(raund_set >= 2)
		    	{
		    		// The sound for the second and third slots plays on frames 21 and 41, one
		    		// frame after their slot starts.
		    		if(enemy_time == 21)
		    		{
		    			if(menu.player_se)
				    		{
				    			tw_enemy_rise01.PlayOneShot(tw_enemy_rise01.clip);//音
				    		}
		    		}
		    		enemy_img2.transform.localScale += new Vector3(0,(1-enemy_resizeY[1])/20f,0);
		    		enemy_img2.transform.localPosition += new Vector3(0,w*0.4f/2/20f,0);
		    	}
		    }else
		    if(enemy_time < 20+20+20 && raund_set >= 3)
		    {
		    	if(raund_set >= 3)
		    	{
		    		if(enemy_time == 41)
		    		{
		    			if(menu.player_se)
				    		{
				    			tw_enemy_rise01.PlayOneShot(tw_enemy_rise01.clip);//音
				    		}
		    		}
		    		enemy_img3.transform.localScale += new Vector3(0,(1-enemy_resizeY[2])/20f,0);
		    		enemy_img3.transform.localPosition += new Vector3(0,w*0.4f/2/20f,0);
		    	}
		    }else{
			    enemy_a_num = 100;
			    
			    //キャラ攻撃
			    chara_anime_sesshon = 11;
				player_chara_anime = true;
		    }

			enemy_time++;
			break;
			
			case 1://どーん
			if(enemy_time == 0)
		    {
		    	enemy_img.SetActive(true);
		    	// Starts at scale 7 and alpha 0.5. Over 60 frames alpha gains 0.5 to reach 1,
		    	// scale loses 6 to reach 1, and 12° per frame totals 720°, so the image ends
		    	// upright.
		    	enemy_img.transform.localScale = new Vector3(7,7,1);//敵画像
		    	enemy_img.GetComponent<Image>().color = new Color(1,1,1,0.5f);
		    }
		    
		    
		    if(enemy_time < 60)
		    {
		    	enemy_img.GetComponent<Image>().color += new Color(0,0,0,0.5f/60.0f);
		    	enemy_img.transform.Rotate(new Vector3(0,0,1),12);//回転
		    	enemy_img.transform.localScale -= new Vector3(0.1f,0.1f,0);
		    }else{
			    enemy_a_num = 100;
		    }

			enemy_time++;
			break;
			
			case 2://金属音
			if(enemy_time == 0)
		    {
		    	enemy_img.SetActive(true);
		    	// Starts at x = w/2 + width/2 and slides left by that distance in 60 equal steps,
		    	// ending at x = 0.
		    	enemy_img.transform.localPosition = new Vector3(w/2+enemy_sizeX[0]/2,h*0.05f,0);
		    }
		    
		    
		    if(enemy_time < 60)
		    {
		    	enemy_img.transform.localPosition -= new Vector3((w/2+enemy_sizeX[0]/2)/60f,0,0);
		    }else{
			    enemy_a_num = 100;
		    }

			enemy_time++;
			break;
			
			case 3:
				// Nothing is placed unless enemy_session is already 1 when enemy_time is 0. Case
				// 100 leaves it at 0, so it has to be set before entering this case.
				if(enemy_session == 1)
				{
					//出現
					if(enemy_time == 0)
		    		{
				    	enemy_img.SetActive(true);
				    	enemy_img.transform.localPosition = new Vector3(-enemy_sizeX[0]/2,h*0.5f+enemy_sizeY[0]/2,0);//敵画像
				    	// Asp is the fall speed per frame. It starts at one-sixtieth of the fall
				    	// distance.
				    	Asp = (h*0.5f+enemy_sizeY[0]/2)/60.0f;
				    	enemy_session = 2;
				    }
				}
				
			    if(enemy_session == 2)
			    {
				    // Falling happens only while enemy_time < 120. The speed increase is scaled by
				    // Time.deltaTime, so the acceleration depends on frame rate even though the
				    // frames themselves are counted.
				    if(enemy_time < 60*2)
				    {
				    	//加速度処理
				    	if(enemy_img.transform.localPosition.y > h*0.05f)
				    	{
				    		Asp += (h*0.5f+enemy_sizeY[0]/2)/60.0f*Time.deltaTime;
				    		enemy_img.transform.localPosition -= new Vector3(0,Asp,0);//下に下がる
				    	}else{
				    		// Clamps to the floor at 0.05*h so overshoot from the last step is
				    		// dropped.
				    		enemy_img.transform.localPosition = new Vector3(enemy_img.transform.localPosition.x,h*0.05f,0);//一番下
				    		enemy_time = 0;
				    		enemy_session = 3;
				    	}
				    }
			    }
			    
			    if(enemy_session == 3 || enemy_session == 4)
			    {
			    	// Squash for 3 frames: y-scale falls to 0.7 in session 3 and to 0.85 in the
			    	// smaller session 4.
			    	if(enemy_time < 3)
			    	{
			    		//つぶれる
			    		if(enemy_session == 3)
			    		{
			    			enemy_img.transform.localScale -= new Vector3(0,0.1f,0);
			    			enemy_moveCheck = enemy_sizeY[0]*2;
			    		}else{
			    			enemy_img.transform.localScale -= new Vector3(0,0.05f,0);
			    			enemy_moveCheck = enemy_sizeY[0]*1;
			    		}
			    	}else
			    	if(enemy_time < 3+21)
			    	{
			    		float num = (enemy_time-3);
			    		if(num == 0)
			    		{
			    			enemy_img.transform.localScale = new Vector3(1,1,1);
			    		}
			    		
			    		// Each frame moves x by width/80. sety falls linearly from height/10
			    		// (height/20 in session 4) through 0 at num 10. The 21 values of 1 -
			    		// num/10 sum to 0, so the hop lands at its starting height.
			    		float setx = (enemy_sizeX[0]/2/2)/(20);
			    		float sety = 0;
			    		if(enemy_session == 4)
			    		{
			    			sety = (enemy_sizeY[0]/2/10)*(1-(num/(10)));
			    		}else{
			    			sety = (enemy_sizeY[0]/10)*(1-(num/(10)));
			    		}
			    		
			    		// Both branches lower enemy_moveCheck by |sety|. For session 3 it falls
			    		// from 2*height by 1.1*height to 0.9*height.
			    		if(sety > 0)
                        {
                          	enemy_moveCheck -= sety;
						}else{
				            enemy_moveCheck += sety;//マイナス
						}
						enemy_img.transform.localPosition += new Vector3(setx,sety,0);
			    	}else{
			    		if(enemy_session == 4)
			    		{
			    			enemy_session = 0;
							enemy_a_num = 100;
			    		}else
			    		if(enemy_session == 3)
			    		{
			    			// Session 3 is followed by a second, lower hop (session 4). The -1
			    			// makes the next call start at frame 0.
			    			enemy_session = 4;
			    		}
			    		
			    		enemy_time = -1;
			    	}
			    }
			    
		    enemy_time++;
			break;
			
			case 4:
			if(enemy_time == 0)
		    {
		    	enemy_img.SetActive(true);
		    	enemy_img2.SetActive(true);
		    	enemy_session = 1;
		    	// The two images enter from opposite sides at x = ∓(w/2 + width/2).
		    	enemy_img.transform.localPosition = new Vector3(-(w/2+enemy_sizeX[0]/2),0,0);//敵画像
				enemy_img2.transform.localPosition = new Vector3((w/2+enemy_sizeX[0]/2),0,0);//敵画像
		    }
		    
		    if(enemy_session <= 3)
		    {
		    	// The enemy_sizeX term is multiplied by 0, so each image moves w/150 per call in
		    	// every session, including the transition calls.
		    	enemy_img.transform.localPosition += new Vector3((w/2+enemy_sizeX[0]*0/2)/75f,0,0);//敵画像
		    enemy_img2.transform.localPosition -= new Vector3((w/2+enemy_sizeX[0]*0/2)/75f,0,0);//敵画像
		    	if(enemy_time < 3)
		    	{
		    		//つぶれる
		    		enemy_img.transform.localScale -= new Vector3(0,0.1f,0);
		    		enemy_img2.transform.localScale -= new Vector3(0,0.1f,0);
		    		enemy_moveCheck = enemy_sizeY[0]*2;
		    	}else
		    	if(enemy_time < 3+21)
		    	{
		    		float num = (enemy_time-3);
		    		if(num == 0)
		    		{
		    			enemy_img.transform.localScale = new Vector3(1,1,1);
		    			enemy_img2.transform.localScale = new Vector3(1,1,1);
		    		}
		    		
		    		float setx = (enemy_sizeX[0]/2/2)/(20);
		    		// The same up-then-down arc as case 3, but applied to both images and without
		    		// any x drift.
		    		float sety = (enemy_sizeY[0]/10)*(1-(num/(10)));
		    		if(sety > 0)
                    {
                      	enemy_moveCheck -= sety;
					}else{
			            enemy_moveCheck += sety;//マイナス
					}
					enemy_img.transform.localPosition += new Vector3(0,sety,0);
		    		enemy_img2.transform.localPosition += new Vector3(0,sety,0);
		    	}else{
		    		if(enemy_session == 3)
		    		{
		    			enemy_session = 0;
						enemy_a_num = 100;
		    		}else{
		    			enemy_session++;
		    		}
		    		// Later sessions restart at enemy_time 0, which the increment below turns into
		    		// 1. Their squash therefore runs only on frames 1-2, and the frame-0 setup
		    		// does not repeat.
		    		enemy_time = 0;
		    	}
		    }
		    enemy_time++;
			break;
			
			case 100:
			// Terminal state: clears the flags so another timeline can be started.
			enemy_action = false;
			enemy_time = 0;
			enemy_session = 0;
			break;
			case 101:
			break;
			
			case 200:
			enemy_time = 0;
			enemy_session = 0;
            enemy_img.transform.localScale = new Vector3(1,1,1);//戻す
			// Puts the enemy back at the resting position saved by case 10 or 202, and opens
			// get_deedbox there at scale 0 for case 201.
			enemy_img.transform.localPosition = new Vector3(enemy_moveX,enemy_moveY,0);//移動地点保存
			enemy_a_num = 201;
			
			get_deedbox.transform.localPosition = enemy_img.transform.localPosition;
			get_deedbox.SetActive(true);
			get_deedbox.transform.localScale = new Vector3(0.0f,0.0f,1f);
			if(menu.player_se)
			{
				gate_open02.PlayOneShot(gate_open02.clip);
			}
			
			break;	
			
			
			case 201://撃破時アクション
		        if(enemy_time < 120)
			    {
                	if(enemy_time < 10+5)
			    	{
			    		// Frames 0-14 grow the box by 0.2/3 per frame, from 0 to 1. It also spins
			    		// 6° per frame while this branch runs.
			    		get_deedbox.transform.localScale += new Vector3(0.2f/3f,0.2f/3f,0);
			    	}
                    
                    get_deedbox.transform.Rotate(new Vector3(0,0,1),6);
					
					if(enemy_time == 40)
			    	{
			    		if(menu.player_se)
						{
			    			enemy_fall01.PlayOneShot(enemy_fall01.clip);
						}
			    	}
			    	
			    	if(enemy_time > 40f && enemy_time <= 40f+60f)
					{
						// Frames 41-100: the enemy spins 720° and its scale drops by 0.05/3 per
						// frame, so 60 frames take it from 1 to 0.
						enemy_img.GetComponent<Image>().color += new Color(0,0,0,0.5f/60.0f);
			    		enemy_img.transform.Rotate(new Vector3(0,0,1),12);//回転
			    		enemy_img.transform.localScale -= new Vector3(0.05f/3f,0.05f/3f,0);
					}
                }else if(enemy_time < 120+15 && !last_count_flag)
				{
			    	if(enemy_time == 120+1){
			    		if(menu.player_se)
						{
			    			gate_close02.PlayOneShot(gate_close02.clip);
						}
			    	}
					get_deedbox.transform.Rotate(new Vector3(0,0,1),6);
			    	get_deedbox.transform.localScale -= new Vector3(0.2f/3f,0.2f/3f,0);
				}else{
			    	if(!last_count_flag)
			    	{
			    		get_deedbox.SetActive(false);
			    		get_deedbox.transform.rotation = Quaternion.Euler(0,0,0);//角度があるとリスタート時、角度が変わってしまう
			    	}
			    	enemy_img.SetActive(false);
				    enemy_a_num = 100;//終わり
			    }
		    enemy_time++;
			break;
			
			
			case 202://撃破時アクション
				if(enemy_time == 0)
				{
					enemy_session = 1;
					// raund_clear_num 1 promotes enemy_img2 and 2 promotes enemy_img3. The step is
					// computed with the old image's size, then enemy_img is reassigned, so every
					// later case animates the promoted object.
					if(raund_clear_num == 1)
					{
				    	enemy_moveX = (w*0.5f-enemy_img.GetComponent<RectTransform>().sizeDelta.x/2 - enemy_img2.transform.localPosition.x)/20f;
				    	enemy_moveY = -(h*0.2f+enemy_img.GetComponent<RectTransform>().sizeDelta.y/2 + enemy_img2.transform.localPosition.y)/20f;
						//移動、サイズアニメーション
				    	//エネミー２にする
				    	enemy_img = enemy_img2;
					}
					if(raund_clear_num == 2)
					{
				    	enemy_moveX = (w*0.5f-enemy_img.GetComponent<RectTransform>().sizeDelta.x/2 - enemy_img3.transform.localPosition.x)/20f;
				    	enemy_moveY = -(h*0.2f+enemy_img.GetComponent<RectTransform>().sizeDelta.y/2 + enemy_img3.transform.localPosition.y)/20f;
					//移動、サイズアニメーション
				    	//エネミー３にする
				    	enemy_img = enemy_img3;
					}
					//音
					if(menu.player_se && !pitch_down_02.isPlaying)
					{
						pitch_down_02.PlayOneShot(pitch_down_02.clip);
					}
				}
				if(enemy_session == 1)
				{
		    		if(enemy_time < 20)
		    		{
			    		enemy_img.transform.localPosition += new Vector3(enemy_moveX,enemy_moveY,0);
			    	}else{
				    	// From here enemy_moveX/Y hold a position rather than a step. Cases 200
				    	// and 22 read it.
				    	enemy_moveX = enemy_img.transform.localPosition.x;
				    	enemy_moveY = enemy_img.transform.localPosition.y;
						enemy_a_num = 100;
					}
		    	enemy_time++;
				}
			break;
				
			case 10://エネミー複数化
			if(enemy_session == 0)
			{
				enemy_session = 1;
				
				//移動地点計算
				enemy_moveX = (w*0.5f-enemy_img.GetComponent<RectTransform>().sizeDelta.x/2 - enemy_img.transform.localPosition.x)/20f;
			    enemy_moveY = -(h*0.2f+enemy_img.GetComponent<RectTransform>().sizeDelta.y/2 + enemy_img.transform.localPosition.y)/20f;
			}
			
			if(enemy_session == 1)
			{
		    	if(enemy_time < 20)
		    	{
			    	//移動
			    	enemy_img.transform.localPosition += new Vector3(enemy_moveX,enemy_moveY,0f);
			    	enemy_img.transform.localScale += new Vector3(enemy_resizeX[0]/20,enemy_resizeY[0]/20,0);
			    	if(enemy_count >= 2)
			    	{//2
			    		// Extra enemies shift right by 0.75*w in total. Their final position is
			    		// then set exactly and only those within raund_set are shown, ready for
			    		// case 202 to bring them to the anchor.
			    		enemy_img2.transform.localPosition += new Vector3((w*0.25f+w*0.5f)/20,0,0);
			    		enemy_img2.transform.localScale += new Vector3(enemy_resizeX[1]/20,enemy_resizeY[1]/20,0);
			    	}
			    	if(enemy_count >= 3)
			    	{//3
			    		enemy_img3.transform.localPosition += new Vector3((w*0.25f+w*0.5f)/20,0,0);
			    		enemy_img3.transform.localScale += new Vector3(enemy_resizeX[2]/20,enemy_resizeY[2]/20,0);
			    	}
			    }else{
			    	enemy_moveX = enemy_img.transform.localPosition.x;
			    	enemy_moveY = enemy_img.transform.localPosition.y;
					enemy_a_num = 100;
					enemy_img2.transform.localPosition = new Vector3(w*0.25f+w*0.5f,0,0);
			    	enemy_img3.transform.localPosition = new Vector3(w*0.25f+w*0.5f,0,0);
					if(raund_set > 1)
					{
						enemy_img2.SetActive(true);
						if(raund_set > 2)
						{
							enemy_img3.SetActive(true);
						}
					}
				}
				enemy_time++;
			}
			break;
			
			case 20://撃破時アクション
			//リストのイメージ変更
        	enemy_img.GetComponent<Image>().sprite = enemyD_oll_img[raund_clear_num];
        
    	enemy_time = 0;
		enemy_session = 0;
		enemy_moveCheck=0;
    	enemy_img.transform.localScale = new Vector3(1,1,1);
    	enemy_a_num = 21;
		if(menu.player_se)
		{
    		panel_hit02.PlayOneShot(panel_hit02.clip);
		}
			break;
			
			case 21://撃破時アクション
        	if(enemy_session == 0)
			{
		        if(enemy_time < 10)//掴む
		        {
		            // Scale dips by 0.15 over 10 frames, then recovers to 1, before the normal
		            // sprite is restored.
		            enemy_img.transform.localScale -= new Vector3(0.03f/2,0.03f/2,0);
		        }else
		        if(enemy_time < 20)//戻す
		        {
		            enemy_img.transform.localScale += new Vector3(0.03f/2,0.03f/2,0);
		        }else{
		            enemy_a_num = 100;
					//リストのイメージ変更
        			enemy_img.GetComponent<Image>().sprite = enemy_oll_img[raund_clear_num];
				}
			}
			            
			enemy_time++;
			break;
			
			case 22://撃破時アクション
    	enemy_time = 0;
		enemy_session = 0;
		enemy_moveCheck=0;
    	enemy_img.transform.localScale = new Vector3(1,1,1);
    	enemy_a_num = 23;
		
		enemy_img.transform.localPosition = new Vector3(enemy_moveX,enemy_moveY,0);
			break;
			
			case 23://撃破時アクション
        	if(enemy_session == 0)
			{
		        if(enemy_time < 5)
		        {
		            // A hop of 0.05*h: up for 5 frames, down for 5, then end.
		            enemy_img.transform.localPosition += new Vector3(0,h*0.05f/5.0f,0);
		        }else
		        if(enemy_time < 10)
		        {
		            enemy_img.transform.localPosition -= new Vector3(0,h*0.05f/5.0f,0);
		        }else{
		            enemy_a_num = 100;
				}
			}
			            
			enemy_time++;
			break;
			
			case 24://撃破時アクション
        	if(enemy_session == 0)
			{
				// Session 0 stretches y-scale by 0.155 over frames 0-30, then resets the counter.
				// Session 1 shrinks it by 0.1575 over frames 0-20. Only session 2 ends the case,
				// and this case itself advances only to session 1.
				enemy_img.transform.localScale += new Vector3(0,0.1f/20,0);
				
				if(enemy_time > 30)
				{
					enemy_session = 1;
					enemy_time = -1;
				}
			}else
			if(enemy_session == 1)
			{
		        if(enemy_time <= 20)
		        {
		            enemy_img.transform.localScale -= new Vector3(0,0.15f/20,0);
		        }
			}else
			if(enemy_session == 2)
			{
			    enemy_a_num = 100;
			}
			
			
			enemy_time++;
			break;
			
			case 25://撃破時アクション
        	if(enemy_session == 0)
			{
		        if(enemy_time < 10)//掴む
		        {
					// Tilts -20° over 10 frames, then back. The counter advances only in session
					// 0.
					enemy_img.transform.Rotate(new Vector3(0,0,1),-2);
		        }else
		        if(enemy_time < 20)//戻す
		        {
		            enemy_img.transform.Rotate(new Vector3(0,0,1),2);
		        }else{
		            enemy_a_num = 100;
				}
				enemy_time++;
			}
			break;
			
			case 26://撃破時アクション
        
		        
			if(enemy_session == 0)
		    { 		       
		        if(enemy_time == 0)
		        {
		        	//変更しとく
		        	enemy_img.GetComponent<Image>().sprite = enemyD_oll_img[raund_clear_num];
		        }
		        if(enemy_time < 60)
		        {
					// 60 frames at -12° make two full turns. Scale pulses down 0.3 and back three
					// times while the damaged sprite is shown.
					enemy_img.transform.Rotate(new Vector3(0,0,1),-12);
					if(enemy_time < 10)//掴む
			        {
			            enemy_img.transform.localScale -= new Vector3(0.06f/2,0.06f/2,0);
			        }else
			        if(enemy_time < 20)//戻す
			        {
			            enemy_img.transform.localScale += new Vector3(0.06f/2,0.06f/2,0);
			        }else
			        if(enemy_time < 30)//掴む
			        {
			            enemy_img.transform.localScale -= new Vector3(0.06f/2,0.06f/2,0);
			        }else
			        if(enemy_time < 40)//戻す
			        {
			            enemy_img.transform.localScale += new Vector3(0.06f/2,0.06f/2,0);
			        }else
			        if(enemy_time < 50)//掴む
			        {
			            enemy_img.transform.localScale -= new Vector3(0.06f/2,0.06f/2,0);
			        }else
			        if(enemy_time < 60)//戻す
			        {
			            enemy_img.transform.localScale += new Vector3(0.06f/2,0.06f/2,0);
			        }
				}else{
					enemy_a_num = 100;
					//リストのイメージ変更
        			enemy_img.GetComponent<Image>().sprite = enemy_oll_img[raund_clear_num];
				}
				
				enemy_time++;
		    }

			break;
			
			
			case 27://撃破時アクション
        
		        
			if(enemy_session == 0)
		    { 		       
		        if(enemy_time == 0)
		        {
		        	//変更しとく
		        	enemy_pos = enemy_img.transform.localPosition;
		        	enemy_img.GetComponent<Image>().sprite = enemyD_oll_img[raund_clear_num];
		        }
		        if(enemy_time < 30)
		        {
		        	if(enemy_time >= 5 && enemy_time < 10)
			        {
			            // For w = 1080 the step is 0.7*1000*0.1/5 = 14. Three 5-frame pushes move
			            // the image 210 right while x-scale pulses three times.
			            enemy_img.transform.localPosition += new Vector3((0.7f*(w/1080f*1000f)*0.1f/5f),0,0);
			        }else
			        if(enemy_time >= 15 && enemy_time < 20)
			        {
			            enemy_img.transform.localPosition += new Vector3((0.7f*(w/1080f*1000f)*0.1f/5f),0,0);
			        }else
			        if(enemy_time >= 25 && enemy_time < 30)
			        {
			            enemy_img.transform.localPosition += new Vector3((0.7f*(w/1080f*1000f)*0.1f/5f),0,0);
			        }
		        	
		        	
			        if(enemy_time < 5)//掴む
			        {
			            enemy_img.transform.localScale -= new Vector3(0.06f,0,0);
			        }else
			        if(enemy_time < 10)//戻す
			        {
			            enemy_img.transform.localScale += new Vector3(0.06f,0,0);
			        }else
			        if(enemy_time < 15)//掴む
			        {
			            enemy_img.transform.localScale -= new Vector3(0.06f,0,0);
			        }else
			        if(enemy_time < 20)//戻す
			        {
			            enemy_img.transform.localScale += new Vector3(0.06f,0,0);
			        }else
			        if(enemy_time < 25)//掴む
			        {
			            enemy_img.transform.localScale -= new Vector3(0.06f,0,0);
			        }else
			        if(enemy_time < 30)//戻す
			        {
			            enemy_img.transform.localScale += new Vector3(0.06f,0,0);
			        }
				}
				
		        if(enemy_time >= 60 && enemy_time < 60+20)
		        {
		        	// Frames 60-79 move left 10.5 per frame for w = 1080, 210 in total. This
		        	// cancels the earlier pushes while the scale dips and recovers twice.
		        	enemy_img.transform.localPosition -= new Vector3((0.7f*(w/1080f*1000f)*0.3f/20f),0,0);
		        	if(enemy_time < 65)//掴む
			        {
			            enemy_img.transform.localScale -= new Vector3(0.03f,0.03f,0);
			        }else
			        if(enemy_time < 70)//戻す
			        {
			            enemy_img.transform.localScale += new Vector3(0.03f,0.03f,0);
			        }else
			        if(enemy_time < 75)//掴む
			        {
			            enemy_img.transform.localScale -= new Vector3(0.03f,0.03f,0);
			        }else
			        if(enemy_time < 80)//戻す
			        {
			            enemy_img.transform.localScale += new Vector3(0.03f,0.03f,0);
			        }else
			        if(enemy_time < 85)//掴む
			        {
			            enemy_img.transform.localScale -= new Vector3(0.03f,0.03f,0);
			        }else
			        if(enemy_time < 90)//戻す
			        {
			            enemy_img.transform.localScale += new Vector3(0.03f,0.03f,0);
			        }
		        }
		        
		        // The case ends on frame 81, when the normal sprite comes back.
		        if(enemy_time == 60+20+1)
		        {
			            		enemy_a_num = 100;
					//リストのイメージ変更
        			enemy_img.GetComponent<Image>().sprite = enemy_oll_img[raund_clear_num];
		        }
		        
				enemy_time++;
		    }

			break;
		}
	}
}
