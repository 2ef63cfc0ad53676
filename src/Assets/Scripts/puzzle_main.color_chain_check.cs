/*
 * Resolves the board of a match puzzle kept in parallel grids: panelToDrawable holds a panel id
 * per cell (0 means empty) and panelToColor holds its colour, where 1–10 take part in matching and
 * values above 10 are item panels. panel_setCheck slides one panel along a gravity direction.
 * next_color_check and check_color_set scan for runs and squares, group matched cells by id in
 * combocheck_data, score each group as a combo, choose a special kind per group in
 * unique_add_panel, and then delete or damage the matched cells. conbo_seup plays one combo sound
 * per call until it catches up with conbo_num. control_check, check_next_panel, check_next_chain
 * and check_union_panel search for a swap that would match and leave it in control_number and
 * control_way.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class puzzle_main: MonoBehaviour 
{
	/// <summary>
	/// Moves the panel at (seti,setj) one cell at a time in the gravity direction (1: +i, 2: -i, 3:
	/// +j, 4: -j) while the next cell is empty, recursing from each new cell, and returns the
	/// number of steps; 0 means it did not move, including for any other gravity value. Each step
	/// copies id and colour to the target, writes the id into panelToTarget there, empties the
	/// source and records the latest cell in box_xNum/box_yNum. Example: gravity 1 from (2,5) with
	/// (3,5) and (4,5) empty and (5,5) occupied returns 2 and leaves the panel at (4,5).
	/// </summary>
	public int panel_setCheck(int seti,int setj,int gravity)
	{

		int delcount=0;
		delcount=0;
		if(gravity==1)
		{
			if((seti+1)<MAX_X)
			{
				if(0==panelToDrawable[seti+1,setj])
				{
					panelToDrawable[seti+1,setj]=panelToDrawable[seti,setj];
					panelToColor[seti+1,setj]=panelToColor[seti,setj];
					panelToTarget[seti+1,setj]=panelToDrawable[seti,setj];
					box_xNum=seti+1;
					box_yNum=setj;
					panelToDrawable[seti,setj]=0;
					panelToColor[seti,setj]=0;
					delcount++;
					delcount+=panel_setCheck(seti+1,setj,gravity);
				}
			}
		}	
		if(gravity==2)
		{
			if((seti-1)>=0)
			{
				
				if(0==panelToDrawable[seti-1,setj])
				{
					panelToDrawable[seti-1,setj]=panelToDrawable[seti,setj];
					panelToColor[seti-1,setj]=panelToColor[seti,setj];
					panelToTarget[seti-1,setj]=panelToDrawable[seti,setj];
					box_xNum=seti-1;
					box_yNum=setj;
					panelToDrawable[seti,setj]=0;
					panelToColor[seti,setj]=0;
					delcount++;
					delcount+=panel_setCheck(seti-1,setj,gravity);
				}
			}
		}
	
		if(gravity==3)
		{
			if((setj+1)<MAX_Y)
			{
				if(0==panelToDrawable[seti,setj+1])
				{
					panelToDrawable[seti,setj+1]=panelToDrawable[seti,setj];
					panelToColor[seti,setj+1]=panelToColor[seti,setj];
					panelToTarget[seti,setj+1]=panelToDrawable[seti,setj];
					box_xNum=seti;
					box_yNum=setj+1;
					panelToDrawable[seti,setj]=0;
					panelToColor[seti,setj]=0;
					delcount++;
					delcount+=panel_setCheck(seti,setj+1,gravity);
				}
			}
		}
	
		// Gravity 4 is the only direction with a sideways slide: when the cell at setj-1 is
		// occupied and obstacle_moveCheck is set for the current cell, the diagonal at seti-1 is
		// tried first and the one at seti+1 only if that failed.
		if(gravity==4)
		{
			if((setj-1)>=0)
			{
				// flag_chk records that a diagonal move already happened, so neither the other
				// diagonal nor the straight move is tried from this cell.
				bool flag_chk=false;
				if(panelToDrawable[seti,setj-1]>0)
				{
					if(seti>0)
					{
						if(obstacle_moveCheck[seti,setj]>0)
						{
							if(0==panelToDrawable[seti-1,setj-1])
							{
								panelToDrawable[seti-1,setj-1]=panelToDrawable[seti,setj];
								panelToColor[seti-1,setj-1]=panelToColor[seti,setj];
								panelToTarget[seti-1,setj-1]=panelToDrawable[seti,setj];
								box_xNum=seti-1;
								box_yNum=setj-1;
								panelToDrawable[seti,setj]=0;
								panelToColor[seti,setj]=0;
								delcount++;
								flag_chk=true;
								delcount+=panel_setCheck(seti-1,setj-1,gravity);
							}
						
						}
					}
					if((seti+1)<MAX_X)
					{
						if(!flag_chk)
						{
							if(obstacle_moveCheck[seti,setj]>0)
							{
								if(0==panelToDrawable[seti+1,setj-1])
								{
									panelToDrawable[seti+1,setj-1]=panelToDrawable[seti,setj];
									panelToColor[seti+1,setj-1]=panelToColor[seti,setj];
									panelToTarget[seti+1,setj-1]=panelToDrawable[seti,setj];
									box_xNum=seti+1;
									box_yNum=setj-1;
									panelToDrawable[seti,setj]=0;
									panelToColor[seti,setj]=0;
									delcount++;
									flag_chk=true;
									delcount+=panel_setCheck(seti+1,setj-1,gravity);
								}
							
							}
						}
					}
				
				}
				// After an occupied cell below, this test can only fail, so the straight move acts
				// only when the cell below is empty.
				if(!flag_chk)
				{
					if(0==panelToDrawable[seti,setj-1])
					{
						panelToDrawable[seti,setj-1]=panelToDrawable[seti,setj];
						panelToColor[seti,setj-1]=panelToColor[seti,setj];
						panelToTarget[seti,setj-1]=panelToDrawable[seti,setj];
						box_xNum=seti;
						box_yNum=setj-1;
						panelToDrawable[seti,setj]=0;
						panelToColor[seti,setj]=0;
						delcount++;
						delcount+=panel_setCheck(seti,setj-1,gravity);
					}
				}
			}
		}

		return delcount;

	}




	/// <summary>
	/// Sets unique_add_flag when any of the MAIN_PANEL entries in unique_add_panel is positive; it
	/// never clears the flag, so an earlier true value stays.
	/// </summary>
	private void check_color_set_unique()
	{


		for(int i=0;i<MAIN_PANEL;i++)
		{
			
			if(unique_add_panel[i]>0)
			{
				unique_add_flag=true;
			}
		}



	}


	/// <summary>
	/// Full match pass limited to cells for which move_count returns true: it rebuilds
	/// combocheck_data, finds matches, scores combos, may start the character's combo animation,
	/// assigns special kinds and then removes or damages matched cells. Everything after detection
	/// runs only if at least one cell matched.
	/// </summary>
	private void next_color_check()
	{
		// Group ids are cleared first, so every id read later in this call comes from this call's
		// detection.
		for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
		{
			for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
			{
				combocheck_data[i,j]=0;
			}
		}
		

		
		// Snapshot of the colours taken before anything is deleted.
		for(int i1=MAIN_MOVE_MIN_X;i1<MAX_X;i1++)
		{
			for(int j1=MAIN_MOVE_MIN_Y;j1<MAX_Y;j1++)
			{
				unique_flick_Color[i1,j1]= panelToColor[i1,j1];
			}
		}
		


		int delcount=0;
		int iii=0;
		for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
		{
			for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
			{
				if(move_count(i,j))
				{
					// Only occupied cells with a colour from 1 to 10 take part; item colours above
					// 10 are skipped.
					if(panelToColor[i,j]>0 && panelToDrawable[i,j]>0 && panelToColor[i,j]<11)
					{
						
						int Add_color_Y=count_checkY(i,j);
						int Add_color_X=count_checkX(i,j,delcheck_ball);
						delcount=0;panel_back_num=0;
				
						// A square counts only when neither count reaches 4, so a run of four or
						// more takes the run branch instead.
						int del_square=square_count_check_DD(i,j,0);
						bool del_flag=false;
						if(Add_color_Y>=4||Add_color_X>=4)
						{
							del_flag=true;
						}
						
						if(del_square>0 && !del_flag)
						{
							iii++;
							// A cell that already has a group id skips the marking call
							// (square_count_check with 1, or t_count_checkX); the obstacle and
							// chain steps after it still run.
							if(combocheck_data[i,j]>0)
							{
								
							}
							else
							{
								del_square=square_count_check(i,j,1);
								if(obstacle_panel[i,j]>0)
								{
									combo_outset(panelToDrawable[i,j]);
								}
							}

							obstacle_panel_check(i,j);
							// chain_count rises once per matched cell while last_count_flag is
							// set; the first time it exceeds 10, COLOR_SET gains one and
							// plus_color blocks further bonuses while it stays true.
							if(last_count_flag)
							{
								chain_count++;//连锁数
								if(plus_color==false && chain_count>10)
								{
									COLOR_SET++;//获取色的合计数+1
									plus_color=true;
								}
							}
						}
						else if(Add_color_Y>=3 || Add_color_X>=3)
						{
							// iii counts cells that entered either branch; only whether it is
							// above zero is used later.
							iii++;
							if(combocheck_data[i,j]>0)
							{
								
							}
							else
							{
								delcount=t_count_checkX(i,j,panelToColor[i,j],panelToDrawable[i,j],0);
								if(obstacle_panel[i,j]>0)
								{
									combo_outset(panelToDrawable[i,j]);
								}
							}
							obstacle_panel_check(i,j);
							if(last_count_flag)
							{
								chain_count++;//连锁数
								if(plus_color==false && chain_count>10)
								{
									COLOR_SET++;//获取色的合计数+1
									plus_color=true;
								}
							}
						}
					
					}
				}
			}
		}




		if(iii>0)
		{
			
			// kaisu_counts[g] becomes the number of matched cells carrying group id g, so every
			// group id must be below MAIN_PANEL.
			int[] kaisu_counts=new int[MAIN_PANEL];
			for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
			{
				for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
				{
					if(combocheck_data[i,j]>0)
					{
						kaisu_counts[(combocheck_data[i,j])]++;//combonum
					}
				}
			}
			float movenum=0;
			for(int i=0;i<MAIN_PANEL;i++)
			{
				if(kaisu_counts[i]>0)//combociconactiveflag
				{
					// The multiplier uses conbo_num before the increment: 0 gives 1.0, 5 gives
					// 2.0, 9 gives 2.8, and once the incremented value passes 10 it is fixed at
					// 3.0. conbo_num advances for every group, even when event_types is not 3 or
					// the group has fewer than three cells.
					movenum=1f+(2f*(conbo_num/10f));
					conbo_num++;//plaquesetdata
					if(conbo_num>10)
					{
						movenum=3f;
					}


					// Score and popup change only when event_types is 3; the popup is placed at
					// the position of _instance[g], the entry with the same index as the group id,
					// and starts at zero scale.
					if(event_types==3)
					{
						combo_setdata[i].SetActive(true);
						combo_onflag=true;
						combo_setdata[i].transform.localPosition=_instance[i].transform.localPosition;
						combo_setdata[i].transform.localScale=new Vector3(0f,0f,1f);
						// Groups of exactly 3, exactly 4, and 5 or more cells add 30, 40 and 50
						// times the multiplier; e.g. a four-cell group with conbo_num going from 5
						// to 6 adds 80 and shows "combo:6" above 80.
						if(kaisu_counts[i]==3)
						{
							score_count=score_count+(30f*movenum);
							combo_setdata[i].GetComponent<Text>().text="combo:"+conbo_num+"\n"+(30f*movenum);
							combo_ontime[i]=1;
						}
						if(kaisu_counts[i]==4)
						{
							score_count=score_count+(40f*movenum);
							combo_setdata[i].GetComponent<Text>().text="combo:"+conbo_num+"\n"+(40f*movenum);
							combo_ontime[i]=1;
						}
						if(kaisu_counts[i]>=5)
						{
							score_count=score_count+(50f*movenum);
							combo_setdata[i].GetComponent<Text>().text="combo:"+conbo_num+"\n"+(50f*movenum);
							combo_ontime[i]=1;
						}
					
					}

				}
			}

			
			
			
			//combonum7upanimedata
			if(conbo_finish==false)
			{
				if(clear_setnum<2)
				{

					// Once conbo_num reaches 7, while conbo_finish is false and clear_setnum is
					// below 2, chara_type 1, 2 or 3 gets animation session 20, 21 or 22; if the
					// current session is 13 the value goes into chara_back_anime_sesshon instead.
					// conbo_finish keeps this from firing again while it stays true.
					if(conbo_num>=7)
					{
						chara_anime_movetime=0;
						if(chara_type==1)
						{
							if(chara_anime_sesshon==13)
							{
								chara_back_anime_sesshon=20;
							}
							else
							{
								chara_anime_sesshon=20;
							}
						}
						if(chara_type==2)
						{
							if(chara_anime_sesshon==13)
							{
								chara_back_anime_sesshon=21;
							}
							else
							{
								chara_anime_sesshon=21;	
							}
						}
						if(chara_type==3)
						{
							if(chara_anime_sesshon==13)
							{
								chara_back_anime_sesshon=22;
							}
							else
							{
								chara_anime_sesshon=22;
							}
						}
						get_gia_blurring=2;
						get_gia_system();
						player_chara_anime=true;
						conbo_finish=true;
					}
				}
			}


			// Special kinds are chosen in four passes in priority order: a count of 5 or more
			// gives 4, both counts at 3 or more gives 5, count_checkX at 4 or more gives 3,
			// otherwise count_checkY at 4 or more gives 2, and a square gives 1. Each pass writes
			// only while the group's slot is still 0, so the first pass to match a group decides
			// its kind.
			for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
			{
				for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
				{
					if(move_count(i,j))
					{
						if(panelToColor[i,j]>0 && panelToDrawable[i,j]>0 && panelToColor[i,j]<11)
						{
							int dels_y=count_checkY(i,j);
							int dels_x=count_checkX(i,j,delcheck_ball);
							if(dels_y>=5 || dels_x>=5)
							{
								if(unique_add_panel[combocheck_data[i,j]]==0)
								{
									unique_add_panel[combocheck_data[i,j]]=4;
									unique_add_flag=true;
								}
							}
						}
					}
				}
			}

			// Unlike the first pass, this pass and the next two skip cells with an obstacle.
			for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
			{
				for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
				{
					if(move_count(i,j))
					{
						if(panelToColor[i,j]>0 && panelToDrawable[i,j]>0 && panelToColor[i,j]<11)
						{
							int dels_y=count_checkY(i,j);
							int dels_x=count_checkX(i,j,delcheck_ball);
							if(dels_y>=3 && dels_x>=3)
							{
								if(unique_add_panel[combocheck_data[i,j]]==0 && obstacle_panel[i,j]==0)
								{
									unique_add_panel[combocheck_data[i,j]]=5;
									unique_add_flag=true;
								}
							}
						}
					}
				}
			}

			for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
			{
				for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
				{
					if(move_count(i,j))
					{
						if(panelToColor[i,j]>0 && panelToDrawable[i,j]>0 && panelToColor[i,j]<11)
						{
							int dels_y=count_checkY(i,j);
							int dels_x=count_checkX(i,j,delcheck_ball);
							if(dels_y>=4 || dels_x>=4)
							{
								if(dels_x>=4)
								{
									if(unique_add_panel[combocheck_data[i,j]]==0 && obstacle_panel[i,j]==0)
									{
										unique_add_panel[combocheck_data[i,j]]=3;
										unique_add_flag=true;
									}
								}
								else if(dels_y>=4)
								{
									if(unique_add_panel[combocheck_data[i,j]]==0 && obstacle_panel[i,j]==0)
									{
										unique_add_panel[combocheck_data[i,j]]=2;
										unique_add_flag=true;
									}
								}
							}
						}
					}
				}
			}
			
			for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
			{
				for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
				{
					if(move_count(i,j))
					{
						if(panelToColor[i,j]>0 && panelToDrawable[i,j]>0 && panelToColor[i,j]<11)
						{
							int del_square=square_count_check_DD(i,j,0);
							if(del_square>0)
							{
								if(unique_add_panel[combocheck_data[i,j]]==0 && obstacle_panel[i,j]==0)
								{
									unique_add_panel[combocheck_data[i,j]]=1;
									unique_add_flag=true;
								}
							}
						}
					}
				}
			}


			// kieflag records whether any cell was deleted outright, which decides below whether
			// conbo_flag is set.
			bool kieflag=false;
			for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
			{
				for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
				{
					if(move_count(i,j) && panelToDrawable[i,j]>0 && combocheck_data[i,j]>0)
					{
						// Only colours 1 to 9 are acted on here, using the _b count variants and
						// square_count_check to decide which grouped cells are hit.
						if(panelToColor[i,j]>0 &&panelToColor[i,j]<10)
						{
							int Add_color_Y=count_checkY_b(i,j);
							int Add_color_X=count_checkX_b(i,j,delcheck_ball);

							int del_square=square_count_check(i,j,0);
							if(del_square>0 || Add_color_Y>=3 || Add_color_X>=3)
							{
								// Order matters: obstacle type 3 is damaged; otherwise the cell
								// whose own id equals its group id in a group with a special kind
								// goes through target_panel_deleffect; other obstacle cells are
								// damaged; only the rest are deleted with new_panel_del.
								if(obstacle_type[i,j]==3)
								{
									obstacle_damege_panel(i,j,1,obstacle_damage);
								}
								else if(combocheck_data[i,j]==panelToDrawable[i,j] && unique_add_panel[combocheck_data[i,j]]>0)
								{
									target_panel_deleffect(i,j);
								}
								else if(obstacle_panel[i,j]>0 && panelToColor[i,j]>0)
								{
									obstacle_damege_panel(i,j,1,obstacle_damage);//restdamagepaneldataset
								}
								else
								{
									new_panel_del(i,j);
									kieflag=true;
								}

							}
							// A cell with obstacle_damege_torn 1 and obstacle_type 1 is damaged
							// whether or not it matched.
							if(obstacle_damege_torn[i,j]==1 && obstacle_type[i,j]==1)
							{
								obstacle_damege_panel(i,j,1,obstacle_damage);//restdamagepaneldataset
							}
							
						}
					}
					else
					{
						if(obstacle_damege_torn[i,j]==1 && obstacle_type[i,j]==1)
						{
							obstacle_damege_panel(i,j,1,obstacle_damage);//restdamagepaneldataset
						}
					}

					// Item panels flagged in stage_item_shoot are deleted once any match happened;
					// their move strings are reset first, and del_item_check is 1 only during the
					// new_panel_del call.
					if(stage_item_shoot[i,j]==1)//itempaneltorndown
					{
						if(panelToColor[i,j]>10 && iii>0)
						{
							itemPanelDels=true;
							del_item_check[i,j]=1;
							movese_amount[panelToDrawable[i,j]]="0";//moveamountzero
							movese_section[panelToDrawable[i,j]]=string.Empty;//movesectionempty
							movese_moveline[panelToDrawable[i,j]]="0";//moveamounzero
							new_panel_del(i,j);
							del_item_check[i,j]=0;
						}
					}
					
					// A group containing a cell with painting_panel 2 marks its id in
					// painting_combocheck; the next loop sets painting_panel to 1 on every
					// unpainted cell of that group except obstacle values 70 and 30.
					if(combocheck_data[i,j]>0)
					{
						if(painting_panel[i,j]==2)//paintingpanel
						{
							painting_combocheck[combocheck_data[i,j]]=1;
						}
					}
				}
			}

			for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
			{
				for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
				{
					// Occupied cells left with colour 0, obstacle_type 0 and a positive
					// obstacle_color have obstacle_in_panel cleared.
					if(panelToDrawable[i,j]>0)
					{
						if(panelToColor[i,j]==0)
						{
							if(obstacle_type[i,j]==0)
							{
								if(obstacle_color[i,j]>0)
								{
									obstacle_in_panel[i,j]=0;
								}
							}
						}
					}
					
					if(painting_panel[i,j]==0)
					{
						if(painting_combocheck[combocheck_data[i,j]]==1)
						{
							if(obstacle_panel[i,j]==70 || obstacle_panel[i,j]==30)
							{
								
							}
							else
							{
								painting_panel[i,j]=1;
								painting_flag=true;
							}
						}
					}
				}
			}

			// Empty cells get colour 0, and painting_combocheck entries from 1 up to the cell
			// count of the scanned area are cleared; a 6 by 5 area clears entries 1 to 30, so the
			// array needs one more slot than the area has cells.
			int delchk=1;
			for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
			{
				for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
				{
					if(panelToDrawable[i,j]==0)
					{
						panelToColor[i,j]=0;
					}
					painting_combocheck[delchk]=0;
					delchk++;
				}
			}



			// conbo_flag is the flag conbo_seup clears once its sounds have caught up; obj_select
			// is reset to 0.
			if(kieflag==true)
			{
				conbo_flag=true;
				obj_select=0;
			}	


			// The score animation restarts whenever any match was found, even without an outright
			// deletion.
			score_move_time=0;
			score_move_flag=true;
		}
	}
	
	
	/// <summary>
	/// Same detection, scoring and special-kind passes as next_color_check, but over every cell of
	/// the area: there is no move_count filter, combocheck_data is not cleared here, squares use
	/// square_count_check, obstacles are not excluded from special kinds, and the character
	/// animation is never started. Scoring and the special-kind passes run even when nothing
	/// matched.
	/// </summary>
	private void check_color_set()
	{


		for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
		{
			for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
			{
				unique_flick_Color[i,j]= panelToColor[i,j];
			}
		}
		

		int delcount=0;
		int iii=0;
		for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
		{
			for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
			{
				if(panelToColor[i,j]>0 && panelToDrawable[i,j]>0 && panelToColor[i,j]<11)
				{
					int Add_color_Y=count_checkY(i,j);
					int Add_color_X=count_checkX(i,j,delcheck_ball);
					delcount=0;panel_back_num=0;
				
					int del_square=square_count_check(i,j,0);
					bool del_flag=false;
					if(Add_color_Y>=4||Add_color_X>=4)
					{
						del_flag=true;
					}
					
					if(del_square>0 && !del_flag)
					{
						iii++;
						if(combocheck_data[i,j]>0)
						{
							
						}
						else
						{
							del_square=square_count_check(i,j,1);
						}
						// control_inflag is set on every match, in both branches.
						control_inflag=true;
						obstacle_panel_check(i,j);
						if(last_count_flag)
						{
							chain_count++;//連鎖数
							if(plus_color==false && chain_count>10)
							{
								COLOR_SET++;//獲得色の合計数＋１
								plus_color=true;
							}
						}
					}
					else if(Add_color_Y>=3 || Add_color_X>=3)
					{
						iii++;
						if(combocheck_data[i,j]>0)
						{
							
						}
						else
						{
							delcount=t_count_checkX(i,j,panelToColor[i,j],panelToDrawable[i,j],0);
						}
						control_inflag=true;
						obstacle_panel_check(i,j);
						if(last_count_flag)
						{
							chain_count++;//連鎖数
							if(plus_color==false && chain_count>10)
							{
								COLOR_SET++;//獲得色の合計数＋１
								plus_color=true;
							}
						}
					}
				}
			}
		}




		// Runs even when iii is 0, tallying whatever group ids combocheck_data holds.
		int[] kaisu_counts=new int[MAIN_PANEL];
		for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
		{
			for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
			{
				if(combocheck_data[i,j]>0)
				{
					kaisu_counts[(combocheck_data[i,j])]++;//combonum
				}
			}
		}
		float movenum=0;
		for(int i=0;i<MAIN_PANEL;i++)
		{
			if(kaisu_counts[i]>0)//combociconactiveflag
			{
				movenum=1f+(2f*(conbo_num/10f));
				conbo_num++;//plaquesetdata
				if(conbo_num>10)
				{
					movenum=3f;
				}


				if(event_types==3)
				{
					combo_setdata[i].SetActive(true);
					combo_onflag=true;
					combo_setdata[i].transform.localPosition=_instance[i].transform.localPosition;
					combo_setdata[i].transform.localScale=new Vector3(0f,0f,1f);
					if(kaisu_counts[i]==3)
					{
						score_count=score_count+(30f*movenum);
						combo_setdata[i].GetComponent<Text>().text="combo:"+conbo_num+"\n"+(30f*movenum);
						combo_ontime[i]=1;
					}
					if(kaisu_counts[i]==4)
					{
						score_count=score_count+(40f*movenum);
						combo_setdata[i].GetComponent<Text>().text="combo:"+conbo_num+"\n"+(40f*movenum);
						combo_ontime[i]=1;
					}
					if(kaisu_counts[i]>=5)
					{
						score_count=score_count+(50f*movenum);
						combo_setdata[i].GetComponent<Text>().text="combo:"+conbo_num+"\n"+(50f*movenum);
						combo_ontime[i]=1;
					}
					
				}

			}
		}

		
		
		for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
		{
			for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
			{
				if(panelToColor[i,j]>0 && panelToDrawable[i,j]>0 && panelToColor[i,j]<11)
				{
					int dels_y=count_checkY(i,j);
					int dels_x=count_checkX(i,j,delcheck_ball);
					if(dels_y>=5 || dels_x>=5)
					{
						if(unique_add_panel[combocheck_data[i,j]]==0)
						{
							unique_add_panel[combocheck_data[i,j]]=4;
							unique_add_flag=true;
						}
					}
				}
			}
		}

		for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
		{
			for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
			{
				if(panelToColor[i,j]>0 && panelToDrawable[i,j]>0 && panelToColor[i,j]<11)
				{
					int dels_y=count_checkY(i,j);
					int dels_x=count_checkX(i,j,delcheck_ball);
					if(dels_y>=3 && dels_x>=3)
					{
						if(unique_add_panel[combocheck_data[i,j]]==0)
						{
							unique_add_panel[combocheck_data[i,j]]=5;
							unique_add_flag=true;
						}
					}
				}
			}
		}

		for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
		{
			for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
			{
				if(panelToColor[i,j]>0 && panelToDrawable[i,j]>0 && panelToColor[i,j]<11)
				{
					int dels_y=count_checkY(i,j);
					int dels_x=count_checkX(i,j,delcheck_ball);
					if(dels_y>=4 || dels_x>=4)
					{
						if(dels_x>=4)
						{
							if(unique_add_panel[combocheck_data[i,j]]==0)
							{
								unique_add_panel[combocheck_data[i,j]]=3;
								unique_add_flag=true;
							}
						}
						else if(dels_y>=4)
						{
							if(unique_add_panel[combocheck_data[i,j]]==0)
							{
								unique_add_panel[combocheck_data[i,j]]=2;
								unique_add_flag=true;
							}
						}
					}
				}
			}
		}
		
		for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
		{
			for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
			{
				if(panelToColor[i,j]>0 && panelToDrawable[i,j]>0 && panelToColor[i,j]<11)
				{
					int del_square=square_count_check(i,j,0);
					if(del_square>0)
					{
						if(unique_add_panel[combocheck_data[i,j]]==0)
						{
							unique_add_panel[combocheck_data[i,j]]=1;
							unique_add_flag=true;
						}
					}
				}
			}
		}


		
		bool kieflag=false;
		// When uptest is 7, deletion, item removal and painting are skipped and uptest moves to 8
		// at the end, so one call in that state matches and scores without removing anything.
		if(uptest!=7)
		{
			for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
			{
				for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
				{
					
					if(panelToDrawable[i,j]>0)
					{
						// The group-id test sits inside this check, so every occupied cell gets
						// the torn-obstacle damage check whether or not it matched; empty cells
						// are skipped entirely.
						if(panelToColor[i,j]>0 &&panelToColor[i,j]<10)
						{
							int Add_color_Y=count_checkY_b(i,j);
							int Add_color_X=count_checkX_b(i,j,delcheck_ball);

							int del_square=square_count_check(i,j,0);

							if(combocheck_data[i,j]>0)
							{
								if(del_square>0 || Add_color_Y>=3 || Add_color_X>=3)
								{
									if(obstacle_type[i,j]==3)
									{
										obstacle_damege_panel(i,j,1,obstacle_damage);
									}
									else if(combocheck_data[i,j]==panelToDrawable[i,j] && unique_add_panel[combocheck_data[i,j]]>0)
									{
										target_panel_deleffect(i,j);
									}
									else if(obstacle_panel[i,j]>0 && panelToColor[i,j]>0)
									{
										obstacle_damege_panel(i,j,1,obstacle_damage);//harrierdamagepaneldataset
									}
									else
									{
										new_panel_del(i,j);
										kieflag=true;
									}

								}
							}
					
							if(obstacle_damege_torn[i,j]==1 && obstacle_type[i,j]==1)
							{
								obstacle_damege_panel(i,j,1,obstacle_damage);//harrierdamagepaneldataset
							}
						}
						else
						{
							if(obstacle_damege_torn[i,j]==1 && obstacle_type[i,j]==1)
							{
								obstacle_damege_panel(i,j,1,obstacle_damage);//harrierdamagepaneldataset
							}
						}
					}

					if(stage_item_shoot[i,j]==1)//itemレンガ壊す
					{
						if(panelToColor[i,j]>10 && iii>0)
						{
							itemPanelDels=true;
							del_item_check[i,j]=1;
							movese_amount[panelToDrawable[i,j]]="0";//move量0に
							movese_section[panelToDrawable[i,j]]=string.Empty;//move区間空に
							movese_moveline[panelToDrawable[i,j]]="0";//moveline量0に
							new_panel_del(i,j);
							del_item_check[i,j]=0;
						}
					}
					
					if(combocheck_data[i,j]>0)
					{
						if(painting_panel[i,j]==2)//塗るパネル
						{
							painting_combocheck[combocheck_data[i,j]]=1;
						}
					}
				}
			}

			for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
			{
				for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
				{
					if(panelToDrawable[i,j]>0)
					{
						if(panelToColor[i,j]==0)
						{
							if(obstacle_type[i,j]==0)
							{
								if(obstacle_color[i,j]>0)
								{
									obstacle_in_panel[i,j]=0;
								}
							}
						}
					}
					
					if(painting_panel[i,j]==0)
					{
						if(painting_combocheck[combocheck_data[i,j]]==1)
						{
							if(obstacle_panel[i,j]==70 || obstacle_panel[i,j]==30)
							{
								
							}
							else
							{
								painting_panel[i,j]=1;
								painting_flag=true;
							}
						}
					}
				}
			}

			int delchk=1;
			for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
			{
				for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
				{
					if(panelToDrawable[i,j]==0)
					{
						panelToColor[i,j]=0;
					}
					painting_combocheck[delchk]=0;
					delchk++;
				}
			}

		}
			
		// An outright deletion here restarts the score animation and calls del_time_reset, but
		// conbo_flag is not set.
		if(kieflag==true)
		{
			score_move_time=0;
			score_move_flag=true;
			del_time_reset();
			
			
		}
	




		if(uptest==7)
		{
			uptest=8;
		}
	
		
	
	
	
	}

	


	
	/// <summary>
	/// Plays one combo sound per call while back_conbo_num lags conbo_num: sounds 0 to 6 play in
	/// turn with the counter stepping by one, after which sound 6 plays and the counter jumps to
	/// conbo_num. A call with no lag clears conbo_flag. Example: conbo_num 3 and back_conbo_num 0
	/// play sounds 0, 1, 2 over three calls and the fourth clears the flag. combo_bgm needs at
	/// least seven entries.
	/// </summary>
	private void conbo_seup()
	{
		bool flag=false;
		// The counter advances even when menu.player_se is off, so turning sound off does not
		// stall the sequence.
		if(back_conbo_num<conbo_num)
		{
			if(back_conbo_num>6)
			{
				if(menu.player_se)
				{
					combo_bgm[6].PlayOneShot(combo_bgm[6].clip);
				}
				back_conbo_num=conbo_num;
			}
			else
			{
				if(menu.player_se)
				{
					combo_bgm[back_conbo_num].PlayOneShot(combo_bgm[back_conbo_num].clip);
				}
				back_conbo_num++;
			}
			flag=true;
		}
		
		if(flag==false)
		{
			conbo_flag=false;
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Searches for a move: while control_setup is false, each occupied coloured cell without an
	/// obstacle is test-swapped with its neighbours; while union_flag is also false, each panel
	/// whose id has a positive unique_panel entry is checked for a matching neighbour, and the
	/// first one fills control_number with way 0 if it was still 0. The chosen panel's position is
	/// then stored in control_pm_backX/Y.
	/// </summary>
	private void control_check()
	{
		for(int i=MAIN_MOVE_MIN_X;i<MAX_X;i++)
		{
			for(int j=MAIN_MOVE_MIN_Y;j<MAX_Y;j++)
			{
				if(false==control_setup)
				{
					if(obstacle_panel[i,j]==0 && panelToColor[i,j]>0 && panelToDrawable[i,j]>0)
					{
						check_next_panel(i,j,1);
					}
				}
				
				
				
				
				
				if(false==control_setup && false==union_flag)
				{
					if(obstacle_panel[i,j]==0 && panelToDrawable[i,j]>0 && unique_panel[panelToDrawable[i,j]]>0)
					{
						if(control_number==0)
						{
							control_number=panelToDrawable[i,j];control_way=0;
						}
						unique_control=panelToDrawable[i,j];
						check_union_panel(i,j,1);
					}
				}
			}
		}
		
		
		
		
		// control_number is a panel id used as an index into _instance, so 0 means nothing was
		// chosen.
		if(control_number>0)
		{
			control_pm_backX=_instance[control_number].transform.localPosition.x;
			control_pm_backY=_instance[control_number].transform.localPosition.y;
		}
	}
	
	
	/// <summary>
	/// Swaps only the colours of (i1,j1) and (i2,j2), tests the counts at (i2,j2) where the first
	/// colour now sits, and restores both colours, so the board is unchanged on return. The
	/// recorded id is the panel at (i1,j1); way uses the same 1–4 numbering as gravity in
	/// panel_setCheck.
	/// </summary>
	private void check_next_chain(int i1,int j1,int i2,int j2,int way)
	{
		int ids1=panelToColor[i1,j1];
		int ids2=panelToColor[i2,j2];
		int ids3=panelToDrawable[i1,j1];
		panelToColor[i1,j1]=ids2;
		panelToColor[i2,j2]=ids1;
		int Y=count_checkY(i2,j2);
		int X=count_checkX(i2,j2,delcheck_ball);
		int deq_ss=square_count_check(i2,j2,0);
		
		// A count of 5, both counts at 3, a count of 4, or a square locks the choice by setting
		// control_setup, which stops further search. A plain count of 3 is recorded only while
		// control_way is 0, so the first such swap is kept until a stronger one replaces it.
		if(X>=5|| Y>=5)
		{
			control_number=ids3;control_way=way;control_setup=true;
		}
		else if(X>=3 && Y>=3)
		{
			control_number=ids3;control_way=way;control_setup=true;
		}
		else if(X>=4|| Y>=4)
		{
			control_number=ids3;control_way=way;control_setup=true;
		}
		else if(deq_ss>0)
		{
			control_number=ids3;control_way=way;control_setup=true;
		}
		else if(X>=3 || Y>=3)
		{
			if(control_way==0)
			{
				control_number=ids3;control_way=way;
			}
		}
		panelToColor[i1,j1]=ids1;
		panelToColor[i2,j2]=ids2;
	}
	/// <summary>
	/// Checks neighbours in the order -i, +i, +j, -j; each one that is occupied, has a positive
	/// unique_panel entry and no obstacle sets union_flag and points control_number at this cell
	/// with way 2, 1, 3 or 4, so when several qualify the last one checked wins.
	/// </summary>
	private void check_union_panel(int i,int j,int select_num)
	{
		if(i>0)
		{
			if(panelToDrawable[i-1,j]>0)
			{
				if(unique_panel[panelToDrawable[i-1,j]]>0)
				{
					if(obstacle_panel[i-1,j]==0)
					{
						union_flag=true;
						control_number=panelToDrawable[i,j];control_way=2;
					}
				}
			}
		}
		// The +i and +j neighbours are checked only while the index is below MAIN_MOVE_MAX_X or
		// MAIN_MOVE_MAX_Y, so those bounds are the last indices read.
		if(i<MAIN_MOVE_MAX_X)
		{
			if(panelToDrawable[i+1,j]>0)
			{
				if(unique_panel[panelToDrawable[i+1,j]]>0)
				{
					if(obstacle_panel[i+1,j]==0)
					{
						union_flag=true;
						control_number=panelToDrawable[i,j];control_way=1;
					}
				}
			}
		}
		if(j<MAIN_MOVE_MAX_Y)
		{
			if(panelToDrawable[i,j+1]>0)
			{
				if(unique_panel[panelToDrawable[i,j+1]]>0)
				{
					if(obstacle_panel[i,j+1]==0)
					{
						union_flag=true;
						control_number=panelToDrawable[i,j];control_way=3;
					}
				}
			}
		}
		if(j>0)
		{
			if(panelToDrawable[i,j-1]>0)
			{
				if(unique_panel[panelToDrawable[i,j-1]]>0)
				{
					if(obstacle_panel[i,j-1]==0)
					{
						union_flag=true;
						control_number=panelToDrawable[i,j];control_way=4;
					}
				}
			}
		}
	
	
	
	
	}
	
	/// <summary>
	/// Tries neighbours in the order -i, +i, +j, -j, skipping any with obstacle_panel 1 or a
	/// non-zero obstacle_block; each later try happens only while control_setup is still false.
	/// </summary>
	private void check_next_panel(int i,int j,int select_num)
	{
		if(false==control_setup)
		{
			if(i>0)
			{
				if(obstacle_panel[i-1,j]!=1 && obstacle_block[i-1,j]==0)
				{
					check_next_chain(i,j,i-1,j,2);
				}
			}
		}
		if(false==control_setup)
		{
			if(i<MAIN_MOVE_MAX_X)
			{
				if(obstacle_panel[i+1,j]!=1 && obstacle_block[i+1,j]==0)
				{
					check_next_chain(i,j,i+1,j,1);
				}
			}
		}
		if(false==control_setup)
		{
			if(j<MAIN_MOVE_MAX_Y)
			{
				if(obstacle_panel[i,j+1]!=1 && obstacle_block[i,j+1]==0)
				{
					check_next_chain(i,j,i,j+1,3);
				}
			}
		}
		if(false==control_setup)
		{
			if(j>0)
			{
				if(obstacle_panel[i,j-1]!=1 && obstacle_block[i,j-1]==0)
				{
					check_next_chain(i,j,i,j-1,4);
				}
			}
		}
	}


}
