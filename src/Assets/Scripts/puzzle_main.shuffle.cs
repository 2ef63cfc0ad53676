/*
 * Partial puzzle_main logic for two jobs: listing board cells around a panel for the shuffle
 * check, and applying the records of the current skill string when their wait time is reached.
 * panel_shafl_check calls panel_shafl_getcheck once per direction to measure runs of qualifying
 * neighbours. From the run lengths on each axis it appends "x,y@" entries to the shafl_check_nums
 * field, which keeps growing across calls. bome_dataSetUP parses skill_detailed and
 * skill_sab_datailed, then sets the copulation state fields, switches panel change mode, or hands
 * the first stored target to bome_moveSetup.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public partial class puzzle_main : MonoBehaviour
{
	/// <summary>
	/// Measures runs from (i, j) toward +i (num4), -i (num3), +j (num) and -j (num2), with num5 and
	/// num6 as the i-axis and j-axis totals. It then appends the cell coordinates for the first
	/// matching case to shafl_check_nums and returns nothing.
	/// </summary>
	private void  panel_shafl_check(int i, int j)
	{
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		int num4 = 0;
		int num5 = 0;
		int num6 = 0;
		num4 += panel_shafl_getcheck(i, j, 1);
		num5 += num4;
		// Later directions are only scanned while the totals stay at 2 or below, so once an axis
		// reaches 3 the remaining counts stay 0.
		if (num5 <= 2)
		{
			num3 += panel_shafl_getcheck(i, j, 2);
			num5 += num3;
		}
		if (num5 <= 2)
		{
			num += panel_shafl_getcheck(i, j, 3);
			num6 += num;
		}
		if (num5 <= 2 && num6 <= 2)
		{
			num2 += panel_shafl_getcheck(i, j, 4);
			num6 += num2;
		}
		string text;
		int num7;
		// A run of 3 or more on the i axis takes precedence over the j axis, and only one branch
		// below adds entries.
		if (num5 >= 3)
		{
			if (num3 > 0 && num4 > 0)
			{
				// This loop and the one below each add at most two cells per side. For example,
				// num3=2 and num4=1 give "i-1,j@i-2,j@i+1,j@".
				for (num7 = 0; num7 < num3; num7++)
				{
					if (i - (num7 - 1) >= 0)
					{
						text = this.shafl_check_nums;
						this.shafl_check_nums = text + (i - (num7 + 1)) + "," + j + "@";
					}
					else
					{
						// Running off the board clears everything accumulated in shafl_check_nums,
						// including entries from earlier calls, not just this call's entries.
						this.shafl_check_nums = string.Empty;
						num3 = 0;
						num4 = 0;
						num5 = 0;
						break;
					}
					if (num7 >= 1)
					{
						break;
					}
				}
				int num8 = 0;
				while (num8 < num4)
				{
					if (num8 + i + 1 < puzzle_main.MAX_X)
					{
						text = this.shafl_check_nums;
						this.shafl_check_nums = text + (num8 + i + 1) + "," + j + "@";
					}
					else
					{
						this.shafl_check_nums = string.Empty;
						num3 = 0;
						num4 = 0;
						num5 = 0;
						break;
					}
					if (num8 >= 1)
					{
						break;
					}
					num8++;
				}
			}
			else if (num3 >= 4 && this.panelToColor[i, j] < 10 && this.panelToColor[i, j] > 0)
			{
				// Lists cells i-0, i-2, i-3 and i-4 (k=1 is skipped), and only when the origin
				// panel itself has a colour between 1 and 9.
				for (int k = 0; k < num3; k++)
				{
					if (k != 1)
					{
						text = this.shafl_check_nums;
						this.shafl_check_nums = text + (i - k) + "," + j + "@";
					}
					if (k >= 4)
					{
						break;
					}
				}
			}
			else if (num4 >= 4 && this.panelToColor[i, j] < 10 && this.panelToColor[i, j] > 0)
			{
				for (int l = 0; l < num4; l++)
				{
					if (l != 1)
					{
						text = this.shafl_check_nums;
						this.shafl_check_nums = text + (i + l) + "," + j + "@";
					}
					if (l >= 4)
					{
						break;
					}
				}
			}
		}
		else if (num6 >= 3)
		{
			// The j-axis branches mirror the i-axis ones, but they add coordinates without
			// checking them against the board edge.
			if (num > 0 && num2 > 0)
			{
				for (int m = 0; m < num; m++)
				{
					text = this.shafl_check_nums;
					this.shafl_check_nums = string.Concat(new object[]
					{
						text,
						i,
						",",
						m + j + 1,
						"@"
					});
					if (m >= 1)
					{
						break;
					}
				}
				int num9 = 0;
				while (num9 < num2)
				{
					text = this.shafl_check_nums;
					this.shafl_check_nums = string.Concat(new object[]
					{
						text,
						i,
						",",
						j - (num9 + 1),
						"@"
					});
					if (num9 >= 1)
					{
						break;
					}
					num9++;
				}
			}
			else if (num >= 4 && this.panelToColor[i, j] < 10 && this.panelToColor[i, j] > 0)
			{
				for (int num10 = 0; num10 < num; num10++)
				{
					if (num10 != 1)
					{
						text = this.shafl_check_nums;
						this.shafl_check_nums = string.Concat(new object[]
						{
							text,
							i,
							",",
							j + num10,
							"@"
						});
					}
					if (num10 >= 4)
					{
						break;
					}
				}
			}
			else if (num2 >= 4 && this.panelToColor[i, j] < 10 && this.panelToColor[i, j] > 0)
			{
				for (int num11 = 0; num11 < num2; num11++)
				{
					if (num11 != 1)
					{
						text = this.shafl_check_nums;
						this.shafl_check_nums = string.Concat(new object[]
						{
							text,
							i,
							",",
							j - num11,
							"@"
						});
					}
					if (num11 >= 4)
					{
						break;
					}
				}
			}
		}
		else if (num5 >= 2 && num6 >= 1 && num3 > 0 && num4 > 0)
		{
			// Cross shape with neighbours on both i sides: adds one j neighbour, +1 when the +j
			// run exists and -1 otherwise, then i+1 and i-1.
			if (num > 0)
			{
				text = this.shafl_check_nums;
				this.shafl_check_nums = string.Concat(new object[]
				{
					text,
					i,
					",",
					j + 1,
					"@"
				});
			}
			else
			{
				text = this.shafl_check_nums;
				this.shafl_check_nums = string.Concat(new object[]
				{
					text,
					i,
					",",
					j - 1,
					"@"
				});
			}
			text = this.shafl_check_nums;
			this.shafl_check_nums = text + (i + 1) + "," + j + "@";
			text = this.shafl_check_nums;
			this.shafl_check_nums = text + (i - 1) + "," + j + "@";
		}
		else if (num5 >= 1 && num6 >= 2 && num > 0 && num2 > 0)
		{
			// The mirror case adds one i neighbour plus j+1 and j-1.
			if (num4 > 0)
			{
				text = this.shafl_check_nums;
				this.shafl_check_nums = text + (i + 1) + "," + j + "@";
			}
			else
			{
				text = this.shafl_check_nums;
				this.shafl_check_nums = text + (i - 1) + "," + j + "@";
			}
			text = this.shafl_check_nums;
			this.shafl_check_nums = string.Concat(new object[]
			{
				text,
				i,
				",",
				j + 1,
				"@"
			});
			text = this.shafl_check_nums;
			this.shafl_check_nums = string.Concat(new object[]
			{
				text,
				i,
				",",
				j - 1,
				"@"
			});
		}
	}

	/// <summary>
	/// Recursively counts consecutive panels from (i, j) in one direction: sets 1 is +i, 2 is -i, 3
	/// is +j and 4 is -j. Each step counts 1 plus the rest of the run. Any failing panel returns 0
	/// and ends the count, so a run of three qualifying panels returns 3.
	/// </summary>
	private int panel_shafl_getcheck(int i, int j, int sets)
	{
		int num = 0;
		// A panel qualifies when its colour is 1 to 9, its drawable index is positive and that
		// index is not marked in unique_panel. The upper bound 9 is fixed here rather than taken
		// from MAX_X.
		if (sets == 1 && i + 1 <= 9 && this.panelToColor[i + 1, j] < 10 && this.panelToColor[i + 1, j] > 0 && this.unique_panel[this.panelToDrawable[i + 1, j]] == 0 && this.panelToDrawable[i + 1, j] > 0)
		{
			// An obstacle panel only continues the run when its obstacle value is 4.
			if (this.obstacle_panel[i + 1, j] > 0)
			{
				if (this.obstacle_panel[i + 1, j] == 4)
				{
					num = 1;
					num += this.panel_shafl_getcheck(i + 1, j, sets);
				}
			}
			else
			{
				num = 1;
				num += this.panel_shafl_getcheck(i + 1, j, sets);
			}
		}
		if (sets == 2 && i - 1 >= 0 && this.panelToColor[i - 1, j] < 10 && this.panelToColor[i - 1, j] > 0 && this.unique_panel[this.panelToDrawable[i - 1, j]] == 0 && this.panelToDrawable[i - 1, j] > 0)
		{
			if (this.obstacle_panel[i - 1, j] > 0)
			{
				if (this.obstacle_panel[i - 1, j] == 4)
				{
					num = 1;
					num += this.panel_shafl_getcheck(i - 1, j, sets);
				}
			}
			else
			{
				num = 1;
				num += this.panel_shafl_getcheck(i - 1, j, sets);
			}
		}
		if (sets == 3 && j + 1 <= 9 && this.panelToColor[i, j + 1] < 10 && this.panelToColor[i, j + 1] > 0 && this.unique_panel[this.panelToDrawable[i, j + 1]] == 0 && this.panelToDrawable[i, j + 1] > 0)
		{
			if (this.obstacle_panel[i, j + 1] > 0)
			{
				if (this.obstacle_panel[i, j + 1] == 4)
				{
					num = 1;
					num += this.panel_shafl_getcheck(i, j + 1, sets);
				}
			}
			else
			{
				num = 1;
				num += this.panel_shafl_getcheck(i, j + 1, sets);
			}
		}
		if (sets == 4 && j - 1 >= 0 && this.panelToColor[i, j - 1] < 10 && this.panelToColor[i, j - 1] > 0 && this.unique_panel[this.panelToDrawable[i, j - 1]] == 0 && this.panelToDrawable[i, j - 1] > 0)
		{
			if (this.obstacle_panel[i, j - 1] > 0)
			{
				if (this.obstacle_panel[i, j - 1] == 4)
				{
					num = 1;
					num += this.panel_shafl_getcheck(i, j - 1, sets);
				}
			}
			else
			{
				num = 1;
				num += this.panel_shafl_getcheck(i, j - 1, sets);
			}
		}
		return num;
	}

	private void  bome_dataSetUP()
	{
		// skill_detailed is a list of records separated by '@', each with fields separated by ','.
		// It counts as one record when there is no '@'.
		int num = 1;
		if (0 <= this.skill_detailed.IndexOf("@"))
		{
			string[] array = this.skill_detailed.Split(new char[]
			{
				'@'
			});
			num = array.Length;
		}
		string text = this.skill_detailed;
		string[] array2 = new string[10];
		string[] array3 = new string[10];
		// The sub skill is only applied at wait time 0 and only when it holds a single record.
		// Type "2" adds field 1 to the flick count.
		if (this.skill_wait_time == 0 && (0 > this.skill_sab_datailed.IndexOf("@")))
		{
			array3 = this.skill_sab_datailed.Split(new char[]
			{
				','
			});
			if (array3[0] == "2")
			{
				this.flick_count += int.Parse(array3[1]);
				this.flick_text.text = string.Empty + this.flick_count;
				this.setFlick_check();
			}
		}
		for (int i = 0; i < num; i++)
		{
			if (0 <= text.IndexOf("@"))
			{
				array2 = text.Split(new char[]
				{
					'@'
				});
				array3 = array2[i].Split(new char[]
				{
					','
				});
			}
			else
			{
				array3 = text.Split(new char[]
				{
					','
				});
			}
			// Field 3 is the wait time the record fires at. Field 2 selects the effect, and field
			// 1 and field 4 are its arguments.
			if (int.Parse(array3[3]) == this.skill_wait_time)
			{
				if (int.Parse(array3[2]) == 99)
				{
					if (int.Parse(array3[1]) == 5)
					{
						this.copulation = 4;
					}
					if (int.Parse(array3[1]) == 1)
					{
						this.copulation = 7;
					}
					// These checks run in order and the later match wins. For example, field 1 of
					// 5 with field 0 of 7 ends with copulation 9.
					if (int.Parse(array3[1]) == 2 || int.Parse(array3[1]) == 3 || int.Parse(array3[0]) == 7)
					{
						this.copulation = 9;
					}
					this.panelToXY[1, 0] = 4;
					this.panelToXY[1, 1] = 4;
					this.copulation_phase = 1;
					this.copulation_moveFlag = true;
					// Setting skill_wait_time to 79 here also changes the comparison for records
					// later in the list.
					this.skill_wait_time = 79;
				}
				else if (int.Parse(array3[2]) == 100)
				{
					this.panel_chenge_num = 4;
					this.skill_type = 1;
				}
				else if (int.Parse(array3[2]) == 101)
				{
					this.panelToXY[1, 0] = 4;
					this.panelToXY[1, 1] = 4;
					this.copulation = 10;
					this.copulation_phase = 1;
					this.copulation_moveFlag = true;
					this.skill_wait_time = 79;
				}
				else
				{
					// Every other effect code goes to bome_moveSetup, always aimed at the first
					// stored target. It needs field 4 to be present and numeric, or int.Parse
					// throws.
					this.bome_moveSetup(int.Parse(array3[1]), int.Parse(array3[2]), this.skill_targetX_box[0], this.skill_targetY_box[0], int.Parse(array3[4]));
				}
			}
		}
	}
}
