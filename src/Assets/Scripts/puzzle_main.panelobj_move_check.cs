/*
 * Advances one panel on the puzzle grid by a single step. It moves the panel's drawable id, its
 * colour and any obstacle that travels with it from cell (x, y) to a new cell, then clears the
 * source cell. If move_panel_link holds an "X,Y" link for the cell, the panel jumps to that linked
 * cell. Otherwise it steps straight by (moveX, moveY), or it slides diagonally; the slide
 * direction depends on its move_panel kind and is allowed only after a walk along the target's
 * route in movepos_root. Every move appends one entry to each of the three update_movese_* strings
 * of the panel's drawable id, stores the destination in panelmove_root, updates box_xNum/box_yNum
 * and sets obstacle_setcheck.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class puzzle_main : MonoBehaviour
{
	/// <summary>
	/// Moves at most one panel per call: a warp, a straight step, or one diagonal slide. selects
	/// decides which moves are tried when the cell has no link. With 0 only the straight step is
	/// tried. With 1 only the slide is tried. With any other value the straight step is tried
	/// first, and the slide only if the straight step did not happen. The cells reached through
	/// moveX/moveY are indexed without a bounds test, so the caller must keep them inside the grid
	/// arrays.
	/// </summary>
	private void panelobj_move_check(int x, int y, int moveX, int moveY, int selects)
	{
		// This flag is set as soon as a link string is found, even when the linked cell turns out
		// to be occupied. A linked panel that cannot warp therefore neither steps nor slides in
		// this call.
		bool linked = false;
		// A link is "X,Y" text, and requiring a comma guarantees at least two parts from the Split
		// below. An entry such as "3," still hands an empty part to int.Parse, which throws
		// FormatException.
		if (this.move_panel_link[x, y] != string.Empty && 0 <= this.move_panel_link[x, y].IndexOf(','))
		{
			string[] linkParts = this.move_panel_link[x, y].Split(new char[]
			{
				','
			});
			int linkX = int.Parse(linkParts[0]);
			int linkY = int.Parse(linkParts[1]);
			linked = true;
			// The warp happens only into a cell whose drawable id is 0, meaning empty, and that
			// has no obstacle_block.
			if (this.panelToDrawable[linkX, linkY] == 0 && this.obstacle_block[linkX, linkY] == 0)
			{
				// This is the source half of the warp log. The drawable id is read from the source
				// cell before that cell is cleared further down. The section code is "7" followed
				// by the panel's move_panel kind, and moveline records the source cell, not the
				// destination.
				this.update_movese_section[this.panelToDrawable[x, y]] += "7" + this.move_panel[x, y] + ",";
				// bpW is formatted with the invariant culture, so a culture that uses a decimal
				// comma cannot insert extra ',' characters into this comma-separated list.
				this.update_movese_amount[this.panelToDrawable[x, y]] += string.Empty + this.bpW.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
				this.update_movese_moveline[this.panelToDrawable[x, y]] += x + ":" + y + ",";
				// panelmove_root is keyed by the source cell and holds the destination as "X:Y".
				this.panelmove_root[x, y] = linkX + ":" + linkY;
				// The id and colour are copied now, but the source is zeroed only later, because
				// the log and counter lines in between still index by the source's id.
				this.panelToDrawable[linkX, linkY] = this.panelToDrawable[x, y];
				this.panelToColor[linkX, linkY] = this.panelToColor[x, y];
				// Only obstacle_panel kinds 30 and 70 travel with the panel. Their four obstacle
				// fields overwrite the destination's values and are then zeroed at the source. An
				// obstacle of any other kind stays on the source cell.
				if (this.obstacle_panel[x, y] == 30 || this.obstacle_panel[x, y] == 70)
				{
					this.obstacle_strength[linkX, linkY] = this.obstacle_strength[x, y];
					this.obstacle_type[linkX, linkY] = this.obstacle_type[x, y];
					this.obstacle_panel[linkX, linkY] = this.obstacle_panel[x, y];
					this.obstacle_setBox[linkX, linkY] = this.obstacle_setBox[x, y];
					this.obstacle_panel[x, y] = 0;
					this.obstacle_strength[x, y] = 0;
					this.obstacle_type[x, y] = 0;
					this.obstacle_setBox[x, y] = 0;
				}
				if (this.panelmove_second[this.panelToDrawable[x, y]] == 0 && this.panelmove_start[this.panelToDrawable[x, y]] <= 0)
				{
				}
				// Counts this move for the drawable id. Unlike the slide branch, the warp never
				// raises panelmove_start.
				this.panelmove_second[this.panelToDrawable[x, y]]++;
				// After a warp, box_xNum/box_yNum point at the linked destination cell.
				this.box_xNum = linkX;
				this.box_yNum = linkY;
				this.panelToDrawable[x, y] = 0;
				this.panelToColor[x, y] = 0;
				this.obstacle_setcheck = true;
				// This is the second half of the warp log, indexed through the destination cell
				// now that the id lives there. The "5" prefix is followed by the destination's own
				// move_panel kind. A warp therefore adds two entries to each of the three lists,
				// which keeps all three the same length.
				this.update_movese_section[this.panelToDrawable[linkX, linkY]] += "5" + this.move_panel[linkX, linkY] + ",";
				this.update_movese_amount[this.panelToDrawable[linkX, linkY]] += string.Empty + this.bpW.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
				this.update_movese_moveline[this.panelToDrawable[linkX, linkY]] += linkX + ":" + linkY + ",";
			}
		}
		// Example: with selects 2 and an occupied straight cell, the first test fails and control
		// falls through to the slide. With selects 0 the same case leaves the panel where it is.
		if (!linked)
		{
			// The straight destination must hold no drawable and no obstacle_block.
			if (selects != 1 && this.panelToDrawable[x + moveX, y + moveY] == 0 && this.obstacle_block[x + moveX, y + moveY] == 0)
			{
				this.obstacle_setcheck = true;
				// The parentheses keep y+moveY numeric. For x=3, moveX=0, y=1, moveY=1 the result
				// is "3:2"; without them, string concatenation would produce "3:11".
				this.panelmove_root[x, y] = x + moveX + ":" + (y + moveY);
				this.update_movese_amount[this.panelToDrawable[x, y]] += string.Empty + this.bpW.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
				// A straight move logs the bare move_panel kind as its section code. Warps use a
				// "7" or "5" prefix, and slides use fixed two-digit codes.
				this.update_movese_section[this.panelToDrawable[x, y]] += this.move_panel[x, y] + ",";
				// Unlike the warp's first entry, the straight move records its destination in
				// moveline.
				this.update_movese_moveline[this.panelToDrawable[x, y]] += x + moveX + ":" + (y + moveY) + ",";
				this.panelToDrawable[x + moveX, y + moveY] = this.panelToDrawable[x, y];
				this.panelToColor[x + moveX, y + moveY] = this.panelToColor[x, y];
				if (this.obstacle_panel[x, y] == 30 || this.obstacle_panel[x, y] == 70)
				{
					this.obstacle_strength[x + moveX, y + moveY] = this.obstacle_strength[x, y];
					this.obstacle_type[x + moveX, y + moveY] = this.obstacle_type[x, y];
					this.obstacle_panel[x + moveX, y + moveY] = this.obstacle_panel[x, y];
					this.obstacle_setBox[x + moveX, y + moveY] = this.obstacle_setBox[x, y];
					this.obstacle_panel[x, y] = 0;
					this.obstacle_strength[x, y] = 0;
					this.obstacle_type[x, y] = 0;
					this.obstacle_setBox[x, y] = 0;
				}
				// panelmove_second is raised by one only while it is zero or negative, so repeated
				// straight steps do not keep counting once it is positive. panelmove_start is not
				// touched here.
				if (this.panelmove_second[this.panelToDrawable[x, y]] <= 0)
				{
					this.panelmove_second[this.panelToDrawable[x, y]]++;
				}
				// After a straight step, box_xNum/box_yNum point at the destination cell.
				this.box_xNum = x + moveX;
				this.box_yNum = y + moveY;
				// The source is cleared last, after every line that indexes by its drawable id.
				this.panelToDrawable[x, y] = 0;
				this.panelToColor[x, y] = 0;
			}
			else if (selects != 0)
			{
				// Once the first candidate has slid the panel, moved stops the second candidate of
				// the same kind from running, so at most one slide happens per call.
				bool moved = false;
				// Kinds 1 and 2 keep the column offset moveX and step one row sideways, y+1 first
				// and then y-1. Kinds 3 and 4 keep the row offset moveY and step one column
				// sideways, x-1 first and then x+1. Any other kind does not slide.
				if (this.move_panel[x, y] == 1)
				{
					// First candidate for kind 1 is (x+moveX, y+1). It must be empty, have no
					// obstacle_block and have an empty back_move_panel_link. Only y is
					// bounds-checked here.
					if (!moved && y < MAIN_MOVE_MAX_Y && this.panelToDrawable[x + moveX, y + 1] == 0 && this.obstacle_block[x + moveX, y + 1] == 0 && this.back_move_panel_link[x + moveX, y + 1] == string.Empty)
					{
						bool reachable = false;
						int targetX = x + moveX;
						int targetY = y + 1;
						bool blocked = false;
						bool tracing = false;
						// movepos_box maps the target cell to an index into movepos_root. The
						// entry there is a list of "X,Y" points separated by '@'.
						int rootIndex = this.movepos_box[targetX, targetY];
						string[] roots = this.movepos_root[rootIndex].Split(new char[]
						{
							'@'
						});
						// The walk looks for the target in the route and inspects only the points
						// after it. An obstacle_block ends the walk with blocked set. A panel
						// without a block ends it with blocked left false. Points before the
						// target are only parsed, and empty elements produced by doubled or
						// trailing '@' are skipped.
						for (int i = 0; i < roots.Length; i++)
						{
							if (roots[i] != string.Empty)
							{
								string[] point = roots[i].Split(new char[]
								{
									','
								});
								// int.Parse throws FormatException on a malformed coordinate. A
								// point without a comma throws IndexOutOfRangeException on
								// point[1].
								int pointX = int.Parse(point[0]);
								int pointY = int.Parse(point[1]);
								if (tracing)
								{
									// A cell that holds both a panel and a block counts as
									// blocked; the next test alone would give the same result for
									// it.
									if (this.panelToDrawable[pointX, pointY] > 0 && this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									// A panel without a block ends the walk with blocked still
									// false, which rejects this slide candidate.
									if (this.panelToDrawable[pointX, pointY] > 0)
									{
										tracing = false;
										break;
									}
								}
								// tracing is turned on after the tests above, so the target point
								// itself is never tested, only the points that follow it.
								if (targetX == pointX && targetY == pointY && !tracing)
								{
									tracing = true;
								}
								// This test runs on the last element only when the walk did not
								// break earlier, and it applies even if the target never appeared
								// in the route. For kind 1 it checks the cell at x+1 of the last
								// point. Example: route "2,0@2,1@2,2" with target (2,1) and
								// nothing at (2,2); blocked becomes true only if (3,2) has an
								// obstacle_block. If the string ends in '@', the last element is
								// empty and this test is skipped.
								if (roots.Length - 1 == i && pointX < MAIN_MOVE_MAX_X && this.obstacle_block[pointX + 1, pointY] > 0)
								{
									blocked = true;
								}
							}
						}
						// A slide is allowed only when the route walk found a block; reachable
						// simply mirrors blocked.
						if (blocked)
						{
							reachable = true;
						}
						if (reachable)
						{
							bool canEnter = true;
							// The guard above already required obstacle_block 0 at the target, so
							// a 1 in add_pset_box here leaves canEnter false and rejects the
							// slide.
							if (this.add_pset_box[x + moveX, y + 1] == 1)
							{
								canEnter = false;
								if (this.obstacle_block[x + moveX, y + 1] == 1)
								{
									canEnter = true;
								}
							}
							// In the final gate the target must not hold a kind-2 cell. The cell
							// beside the source in the slide's row direction, (x, y+1), must be
							// empty or hold obstacle_block exactly 1. Example: x=4, y=2, moveX=1
							// targets (5,3) and checks (4,3).
							if (this.panelToDrawable[x + moveX, y + 1] == 0 && canEnter && this.move_panel[x + moveX, y + 1] != 2 && (this.panelToDrawable[x, y + 1] == 0 || this.obstacle_block[x, y + 1] == 1))
							{
								this.obstacle_setcheck = true;
								moved = true;
								// obstacle_stopCheck and movetimeBox are raised on the source
								// cell, which is emptied below. These counters stay with the cell
								// and do not move with the panel.
								if (this.obstacle_stopCheck[x + moveX, y + 1] > 0)
								{
									this.obstacle_stopCheck[x, y]++;
								}
								this.movetimeBox[x, y]++;
								this.obstacle_setcheck = true;
								this.update_movese_amount[this.panelToDrawable[x, y]] += string.Empty + this.bpW.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
								// Slide section codes are fixed per candidate: kind 1 logs 25 and
								// 23, kind 2 logs 24 and 22, kind 3 logs 25 and 24, and kind 4
								// logs 23 and 22, each pair in the order the candidates are tried.
								// The code alone does not tell kind 1 from kind 3.
								this.update_movese_section[this.panelToDrawable[x, y]] += "25,";
								this.update_movese_moveline[this.panelToDrawable[x, y]] += x + moveX + ":" + (y + 1) + ",";
								this.panelmove_root[x, y] = x + moveX + ":" + (y + 1);
								this.panelToDrawable[x + moveX, y + 1] = this.panelToDrawable[x, y];
								this.panelToColor[x + moveX, y + 1] = this.panelToColor[x, y];
								if (this.obstacle_panel[x, y] == 30 || this.obstacle_panel[x, y] == 70)
								{
									this.obstacle_strength[x + moveX, y + 1] = this.obstacle_strength[x, y];
									this.obstacle_type[x + moveX, y + 1] = this.obstacle_type[x, y];
									this.obstacle_panel[x + moveX, y + 1] = this.obstacle_panel[x, y];
									this.obstacle_setBox[x + moveX, y + 1] = this.obstacle_setBox[x, y];
									this.obstacle_panel[x, y] = 0;
									this.obstacle_strength[x, y] = 0;
									this.obstacle_type[x, y] = 0;
									this.obstacle_setBox[x, y] = 0;
								}
								// box_xNum/box_yNum use fixed offsets from the source, (x-1, y+1),
								// which match the slide target only when moveX is -1.
								this.box_xNum = x - 1;
								this.box_yNum = y + 1;
								// panelmove_start is raised only on a drawable's first counted
								// move, when second is still 0 and start is not positive.
								// panelmove_second then counts every slide.
								if (this.panelmove_second[this.panelToDrawable[x, y]] == 0 && this.panelmove_start[this.panelToDrawable[x, y]] <= 0)
								{
									this.panelmove_start[this.panelToDrawable[x, y]]++;
								}
								this.panelmove_second[this.panelToDrawable[x, y]]++;
								// The id and colour are cleared only after the counters above have
								// been indexed by them.
								this.panelToDrawable[x, y] = 0;
								this.panelToColor[x, y] = 0;
							}
						}
					}
					// Second candidate for kind 1 is (x+moveX, y-1), tried only if the first
					// candidate did not slide. The y>0 test keeps y-1 in range.
					if (!moved && y > 0 && this.panelToDrawable[x + moveX, y - 1] == 0 && this.obstacle_block[x + moveX, y - 1] == 0 && this.back_move_panel_link[x + moveX, y - 1] == string.Empty)
					{
						bool reachable = false;
						int targetX = x + moveX;
						int targetY = y - 1;
						bool blocked = false;
						bool tracing = false;
						// This is the same route walk as the first candidate, started from the
						// target at row y-1.
						int rootIndex = this.movepos_box[targetX, targetY];
						string[] roots = this.movepos_root[rootIndex].Split(new char[]
						{
							'@'
						});
						for (int i = 0; i < roots.Length; i++)
						{
							if (roots[i] != string.Empty)
							{
								string[] point = roots[i].Split(new char[]
								{
									','
								});
								int pointX = int.Parse(point[0]);
								int pointY = int.Parse(point[1]);
								if (tracing)
								{
									if (this.panelToDrawable[pointX, pointY] > 0 && this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.panelToDrawable[pointX, pointY] > 0)
									{
										tracing = false;
										break;
									}
								}
								if (targetX == pointX && targetY == pointY && !tracing)
								{
									tracing = true;
								}
								// For kind 1 the end-of-route test still looks at x+1 of the last
								// point, whatever row the target is in.
								if (roots.Length - 1 == i && pointX < MAIN_MOVE_MAX_X && this.obstacle_block[pointX + 1, pointY] > 0)
								{
									blocked = true;
								}
							}
						}
						if (blocked)
						{
							reachable = true;
						}
						if (reachable)
						{
							bool canEnter = true;
							if (this.add_pset_box[x + moveX, y - 1] == 1)
							{
								canEnter = false;
								if (this.obstacle_block[x + moveX, y - 1] == 1)
								{
									canEnter = true;
								}
							}
							// The final gate is mirrored: the side cell is now (x, y-1), and
							// kind-2 cells are still refused.
							if (this.panelToDrawable[x + moveX, y - 1] == 0 && canEnter && this.move_panel[x + moveX, y - 1] != 2 && (this.panelToDrawable[x, y - 1] == 0 || this.obstacle_block[x, y - 1] == 1))
							{
								this.obstacle_setcheck = true;
								if (this.obstacle_stopCheck[x + moveX, y - 1] > 0)
								{
									this.obstacle_stopCheck[x, y]++;
								}
								moved = true;
								this.movetimeBox[x, y]++;
								this.obstacle_setcheck = true;
								this.panelmove_root[x, y] = x + moveX + ":" + (y - 1);
								this.update_movese_amount[this.panelToDrawable[x, y]] += string.Empty + this.bpW.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
								// Code 23 marks kind 1 sliding toward y-1.
								this.update_movese_section[this.panelToDrawable[x, y]] += "23,";
								this.update_movese_moveline[this.panelToDrawable[x, y]] += x + moveX + ":" + (y - 1) + ",";
								this.panelToDrawable[x + moveX, y - 1] = this.panelToDrawable[x, y];
								this.panelToColor[x + moveX, y - 1] = this.panelToColor[x, y];
								if (this.obstacle_panel[x, y] == 30 || this.obstacle_panel[x, y] == 70)
								{
									this.obstacle_strength[x + moveX, y - 1] = this.obstacle_strength[x, y];
									this.obstacle_type[x + moveX, y - 1] = this.obstacle_type[x, y];
									this.obstacle_panel[x + moveX, y - 1] = this.obstacle_panel[x, y];
									this.obstacle_setBox[x + moveX, y - 1] = this.obstacle_setBox[x, y];
									this.obstacle_panel[x, y] = 0;
									this.obstacle_strength[x, y] = 0;
									this.obstacle_type[x, y] = 0;
									this.obstacle_setBox[x, y] = 0;
								}
								// The fixed offsets (x+1, y-1) match the target only when moveX is
								// 1.
								this.box_xNum = x + 1;
								this.box_yNum = y - 1;
								if (this.panelmove_second[this.panelToDrawable[x, y]] == 0 && this.panelmove_start[this.panelToDrawable[x, y]] <= 0)
								{
									this.panelmove_start[this.panelToDrawable[x, y]]++;
								}
								this.panelmove_second[this.panelToDrawable[x, y]]++;
								this.panelToDrawable[x, y] = 0;
								this.panelToColor[x, y] = 0;
							}
						}
					}
				}
				else if (this.move_panel[x, y] == 2)
				{
					// Kind 2 mirrors kind 1, but its y+1 candidate also needs x < MAIN_MOVE_MAX_X
					// and its y-1 candidate needs x > 0. Its end-of-route test looks at x-1 of the
					// last point instead of x+1.
					if (!moved && y < MAIN_MOVE_MAX_Y && x < MAIN_MOVE_MAX_X && this.panelToDrawable[x + moveX, y + 1] == 0 && this.obstacle_block[x + moveX, y + 1] == 0 && this.back_move_panel_link[x + moveX, y + 1] == string.Empty)
					{
						bool reachable = false;
						int targetX = x + moveX;
						int targetY = y + 1;
						bool blocked = false;
						bool tracing = false;
						int rootIndex = this.movepos_box[targetX, targetY];
						string[] roots = this.movepos_root[rootIndex].Split(new char[]
						{
							'@'
						});
						for (int i = 0; i < roots.Length; i++)
						{
							if (roots[i] != string.Empty)
							{
								string[] point = roots[i].Split(new char[]
								{
									','
								});
								int pointX = int.Parse(point[0]);
								int pointY = int.Parse(point[1]);
								if (tracing)
								{
									if (this.panelToDrawable[pointX, pointY] > 0 && this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.panelToDrawable[pointX, pointY] > 0)
									{
										tracing = false;
										break;
									}
								}
								if (targetX == pointX && targetY == pointY && !tracing)
								{
									tracing = true;
								}
								// The pointX > 0 test keeps the x-1 neighbour lookup inside the
								// array.
								if (roots.Length - 1 == i && pointX > 0 && this.obstacle_block[pointX - 1, pointY] > 0)
								{
									blocked = true;
								}
							}
						}
						if (blocked)
						{
							reachable = true;
						}
						if (reachable)
						{
							bool canEnter = true;
							if (this.add_pset_box[x + moveX, y + 1] == 1)
							{
								canEnter = false;
								if (this.obstacle_block[x + moveX, y + 1] == 1)
								{
									canEnter = true;
								}
							}
							// Kind 2 refuses a target that holds a kind-1 cell, the reverse of
							// kind 1's rule. The side cell is again (x, y+1).
							if (this.panelToDrawable[x + moveX, y + 1] == 0 && canEnter && this.move_panel[x + moveX, y + 1] != 1 && (this.panelToDrawable[x, y + 1] == 0 || this.obstacle_block[x, y + 1] == 1))
							{
								this.obstacle_setcheck = true;
								moved = true;
								if (this.obstacle_stopCheck[x + moveX, y + 1] > 0)
								{
									this.obstacle_stopCheck[x, y]++;
								}
								this.movetimeBox[x, y]++;
								this.obstacle_setcheck = true;
								this.update_movese_amount[this.panelToDrawable[x, y]] += string.Empty + this.bpW.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
								// Code 24 marks kind 2 sliding toward y+1.
								this.update_movese_section[this.panelToDrawable[x, y]] += "24,";
								this.update_movese_moveline[this.panelToDrawable[x, y]] += x + moveX + ":" + (y + 1) + ",";
								this.panelmove_root[x, y] = x + moveX + ":" + (y + 1);
								this.panelToDrawable[x + moveX, y + 1] = this.panelToDrawable[x, y];
								this.panelToColor[x + moveX, y + 1] = this.panelToColor[x, y];
								if (this.obstacle_panel[x, y] == 30 || this.obstacle_panel[x, y] == 70)
								{
									this.obstacle_strength[x + moveX, y + 1] = this.obstacle_strength[x, y];
									this.obstacle_type[x + moveX, y + 1] = this.obstacle_type[x, y];
									this.obstacle_panel[x + moveX, y + 1] = this.obstacle_panel[x, y];
									this.obstacle_setBox[x + moveX, y + 1] = this.obstacle_setBox[x, y];
									this.obstacle_panel[x, y] = 0;
									this.obstacle_strength[x, y] = 0;
									this.obstacle_type[x, y] = 0;
									this.obstacle_setBox[x, y] = 0;
								}
								// The fixed offsets (x+1, y+1) match the target only when moveX is
								// 1.
								this.box_xNum = x + 1;
								this.box_yNum = y + 1;
								if (this.panelmove_second[this.panelToDrawable[x, y]] == 0 && this.panelmove_start[this.panelToDrawable[x, y]] <= 0)
								{
									this.panelmove_start[this.panelToDrawable[x, y]]++;
								}
								this.panelmove_second[this.panelToDrawable[x, y]]++;
								this.panelToDrawable[x, y] = 0;
								this.panelToColor[x, y] = 0;
							}
						}
					}
					// Second candidate for kind 2 is (x+moveX, y-1), run only if the y+1 candidate
					// did not slide.
					if (!moved && y > 0 && x > 0 && this.panelToDrawable[x + moveX, y - 1] == 0 && this.obstacle_block[x + moveX, y - 1] == 0 && this.back_move_panel_link[x + moveX, y - 1] == string.Empty)
					{
						bool reachable = false;
						int targetX = x + moveX;
						int targetY = y - 1;
						bool blocked = false;
						bool tracing = false;
						int rootIndex = this.movepos_box[targetX, targetY];
						string[] roots = this.movepos_root[rootIndex].Split(new char[]
						{
							'@'
						});
						for (int i = 0; i < roots.Length; i++)
						{
							if (roots[i] != string.Empty)
							{
								string[] point = roots[i].Split(new char[]
								{
									','
								});
								int pointX = int.Parse(point[0]);
								int pointY = int.Parse(point[1]);
								if (tracing)
								{
									if (this.panelToDrawable[pointX, pointY] > 0 && this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.panelToDrawable[pointX, pointY] > 0)
									{
										tracing = false;
										break;
									}
								}
								if (targetX == pointX && targetY == pointY && !tracing)
								{
									tracing = true;
								}
								if (roots.Length - 1 == i && pointX > 0 && this.obstacle_block[pointX - 1, pointY] > 0)
								{
									blocked = true;
								}
							}
						}
						if (blocked)
						{
							reachable = true;
						}
						if (reachable)
						{
							bool canEnter = true;
							if (this.add_pset_box[x + moveX, y - 1] == 1)
							{
								canEnter = false;
								if (this.obstacle_block[x + moveX, y - 1] == 1)
								{
									canEnter = true;
								}
							}
							// Same gate as the y+1 candidate, with the side cell (x, y-1).
							if (this.panelToDrawable[x + moveX, y - 1] == 0 && canEnter && this.move_panel[x + moveX, y - 1] != 1 && (this.panelToDrawable[x, y - 1] == 0 || this.obstacle_block[x, y - 1] == 1))
							{
								this.obstacle_setcheck = true;
								if (this.obstacle_stopCheck[x + moveX, y - 1] > 0)
								{
									this.obstacle_stopCheck[x, y]++;
								}
								moved = true;
								this.movetimeBox[x, y]++;
								this.obstacle_setcheck = true;
								this.panelmove_root[x, y] = x + moveX + ":" + (y - 1);
								this.update_movese_amount[this.panelToDrawable[x, y]] += string.Empty + this.bpW.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
								// Code 22 marks kind 2 sliding toward y-1.
								this.update_movese_section[this.panelToDrawable[x, y]] += "22,";
								this.update_movese_moveline[this.panelToDrawable[x, y]] += x + moveX + ":" + (y - 1) + ",";
								this.panelToDrawable[x + moveX, y - 1] = this.panelToDrawable[x, y];
								this.panelToColor[x + moveX, y - 1] = this.panelToColor[x, y];
								if (this.obstacle_panel[x, y] == 30 || this.obstacle_panel[x, y] == 70)
								{
									this.obstacle_strength[x + moveX, y - 1] = this.obstacle_strength[x, y];
									this.obstacle_type[x + moveX, y - 1] = this.obstacle_type[x, y];
									this.obstacle_panel[x + moveX, y - 1] = this.obstacle_panel[x, y];
									this.obstacle_setBox[x + moveX, y - 1] = this.obstacle_setBox[x, y];
									this.obstacle_panel[x, y] = 0;
									this.obstacle_strength[x, y] = 0;
									this.obstacle_type[x, y] = 0;
									this.obstacle_setBox[x, y] = 0;
								}
								// The fixed offsets (x+1, y-1) match the target only when moveX is
								// 1.
								this.box_xNum = x + 1;
								this.box_yNum = y - 1;
								if (this.panelmove_second[this.panelToDrawable[x, y]] == 0 && this.panelmove_start[this.panelToDrawable[x, y]] <= 0)
								{
									this.panelmove_start[this.panelToDrawable[x, y]]++;
								}
								this.panelmove_second[this.panelToDrawable[x, y]]++;
								this.panelToDrawable[x, y] = 0;
								this.panelToColor[x, y] = 0;
							}
						}
					}
				}
				else if (this.move_panel[x, y] == 3)
				{
					// First candidate for kind 3 is (x-1, y+moveY). Only x is bounds-checked, so
					// the caller must keep y+moveY in range.
					if (!moved && x > 0 && this.panelToDrawable[x - 1, y + moveY] == 0 && this.obstacle_block[x - 1, y + moveY] == 0 && this.back_move_panel_link[x - 1, y + moveY] == string.Empty)
					{
						bool reachable = false;
						int targetX = x - 1;
						int targetY = y + moveY;
						bool blocked = false;
						bool tracing = false;
						int rootIndex = this.movepos_box[targetX, targetY];
						string[] roots = this.movepos_root[rootIndex].Split(new char[]
						{
							'@'
						});
						for (int i = 0; i < roots.Length; i++)
						{
							if (roots[i] != string.Empty)
							{
								string[] point = roots[i].Split(new char[]
								{
									','
								});
								int pointX = int.Parse(point[0]);
								int pointY = int.Parse(point[1]);
								if (tracing)
								{
									if (this.panelToDrawable[pointX, pointY] > 0 && this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.panelToDrawable[pointX, pointY] > 0)
									{
										tracing = false;
										break;
									}
								}
								if (targetX == pointX && targetY == pointY && !tracing)
								{
									tracing = true;
								}
								// For kind 3 the end-of-route test looks at y-1 of the last point,
								// and pointY > 0 keeps that lookup in range.
								if (roots.Length - 1 == i && pointY > 0 && this.obstacle_block[pointX, pointY - 1] > 0)
								{
									blocked = true;
								}
							}
						}
						if (blocked)
						{
							reachable = true;
						}
						if (reachable)
						{
							bool canEnter = true;
							if (this.add_pset_box[x - 1, y + moveY] == 1)
							{
								canEnter = false;
								if (this.obstacle_block[x - 1, y + moveY] == 1)
								{
									canEnter = true;
								}
							}
							// For kinds 3 and 4 the side cell is (x-1, y) or (x+1, y), on the
							// source's row. Kind 3 refuses a target that holds a kind-4 cell.
							if (this.panelToDrawable[x - 1, y + moveY] == 0 && canEnter && this.move_panel[x - 1, y + moveY] != 4 && (this.panelToDrawable[x - 1, y] == 0 || this.obstacle_block[x - 1, y] == 1))
							{
								this.obstacle_setcheck = true;
								moved = true;
								if (this.obstacle_stopCheck[x - 1, y + moveY] > 0)
								{
									this.obstacle_stopCheck[x, y]++;
								}
								this.movetimeBox[x, y]++;
								this.obstacle_setcheck = true;
								this.update_movese_amount[this.panelToDrawable[x, y]] += string.Empty + this.bpW.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
								// Code 25 is shared with kind 1's y+1 slide.
								this.update_movese_section[this.panelToDrawable[x, y]] += "25,";
								this.update_movese_moveline[this.panelToDrawable[x, y]] += x - 1 + ":" + (y + moveY) + ",";
								this.panelmove_root[x, y] = x - 1 + ":" + (y + moveY);
								this.panelToDrawable[x - 1, y + moveY] = this.panelToDrawable[x, y];
								this.panelToColor[x - 1, y + moveY] = this.panelToColor[x, y];
								if (this.obstacle_panel[x, y] == 30 || this.obstacle_panel[x, y] == 70)
								{
									this.obstacle_strength[x - 1, y + moveY] = this.obstacle_strength[x, y];
									this.obstacle_type[x - 1, y + moveY] = this.obstacle_type[x, y];
									this.obstacle_panel[x - 1, y + moveY] = this.obstacle_panel[x, y];
									this.obstacle_setBox[x - 1, y + moveY] = this.obstacle_setBox[x, y];
									this.obstacle_panel[x, y] = 0;
									this.obstacle_strength[x, y] = 0;
									this.obstacle_type[x, y] = 0;
									this.obstacle_setBox[x, y] = 0;
								}
								// The fixed offsets (x-1, y+1) match the target only when moveY is
								// 1.
								this.box_xNum = x - 1;
								this.box_yNum = y + 1;
								if (this.panelmove_second[this.panelToDrawable[x, y]] == 0 && this.panelmove_start[this.panelToDrawable[x, y]] <= 0)
								{
									this.panelmove_start[this.panelToDrawable[x, y]]++;
								}
								this.panelmove_second[this.panelToDrawable[x, y]]++;
								this.panelToDrawable[x, y] = 0;
								this.panelToColor[x, y] = 0;
							}
						}
					}
					// Second candidate for kind 3 is (x+1, y+moveY), tried only if the x-1
					// candidate did not slide.
					if (!moved && x < MAIN_MOVE_MAX_X && this.panelToDrawable[x + 1, y + moveY] == 0 && this.obstacle_block[x + 1, y + moveY] == 0 && this.back_move_panel_link[x + 1, y + moveY] == string.Empty)
					{
						bool reachable = false;
						int targetX = x + 1;
						int targetY = y + moveY;
						bool blocked = false;
						bool tracing = false;
						int rootIndex = this.movepos_box[targetX, targetY];
						string[] roots = this.movepos_root[rootIndex].Split(new char[]
						{
							'@'
						});
						for (int i = 0; i < roots.Length; i++)
						{
							if (roots[i] != string.Empty)
							{
								string[] point = roots[i].Split(new char[]
								{
									','
								});
								int pointX = int.Parse(point[0]);
								int pointY = int.Parse(point[1]);
								if (tracing)
								{
									if (this.panelToDrawable[pointX, pointY] > 0 && this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.panelToDrawable[pointX, pointY] > 0)
									{
										tracing = false;
										break;
									}
								}
								if (targetX == pointX && targetY == pointY && !tracing)
								{
									tracing = true;
								}
								if (roots.Length - 1 == i && pointY > 0 && this.obstacle_block[pointX, pointY - 1] > 0)
								{
									blocked = true;
								}
							}
						}
						if (blocked)
						{
							reachable = true;
						}
						if (reachable)
						{
							bool canEnter = true;
							if (this.add_pset_box[x + 1, y + moveY] == 1)
							{
								canEnter = false;
								if (this.obstacle_block[x + 1, y + moveY] == 1)
								{
									canEnter = true;
								}
							}
							// The side cell is now (x+1, y), and kind-4 cells are still refused.
							if (this.panelToDrawable[x + 1, y + moveY] == 0 && canEnter && this.move_panel[x + 1, y + moveY] != 4 && (this.panelToDrawable[x + 1, y] == 0 || this.obstacle_block[x + 1, y] == 1))
							{
								this.obstacle_setcheck = true;
								if (this.obstacle_stopCheck[x + 1, y + moveY] > 0)
								{
									this.obstacle_stopCheck[x, y]++;
								}
								moved = true;
								this.movetimeBox[x, y]++;
								this.obstacle_setcheck = true;
								this.panelmove_root[x, y] = x + 1 + ":" + (y + moveY);
								this.update_movese_amount[this.panelToDrawable[x, y]] += string.Empty + this.bpW.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
								this.update_movese_section[this.panelToDrawable[x, y]] += "24,";
								this.update_movese_moveline[this.panelToDrawable[x, y]] += x + 1 + ":" + (y + moveY) + ",";
								this.panelToDrawable[x + 1, y + moveY] = this.panelToDrawable[x, y];
								this.panelToColor[x + 1, y + moveY] = this.panelToColor[x, y];
								if (this.obstacle_panel[x, y] == 30 || this.obstacle_panel[x, y] == 70)
								{
									this.obstacle_strength[x + 1, y + moveY] = this.obstacle_strength[x, y];
									this.obstacle_type[x + 1, y + moveY] = this.obstacle_type[x, y];
									this.obstacle_panel[x + 1, y + moveY] = this.obstacle_panel[x, y];
									this.obstacle_setBox[x + 1, y + moveY] = this.obstacle_setBox[x, y];
									this.obstacle_panel[x, y] = 0;
									this.obstacle_strength[x, y] = 0;
									this.obstacle_type[x, y] = 0;
									this.obstacle_setBox[x, y] = 0;
								}
								// The fixed offsets (x+1, y+1) match the target only when moveY is
								// 1.
								this.box_xNum = x + 1;
								this.box_yNum = y + 1;
								if (this.panelmove_second[this.panelToDrawable[x, y]] == 0 && this.panelmove_start[this.panelToDrawable[x, y]] <= 0)
								{
									this.panelmove_start[this.panelToDrawable[x, y]]++;
								}
								this.panelmove_second[this.panelToDrawable[x, y]]++;
								this.panelToDrawable[x, y] = 0;
								this.panelToColor[x, y] = 0;
							}
						}
					}
				}
				else if (this.move_panel[x, y] == 4)
				{
					// Kind 4 requires y > 0 for both of its candidates in addition to the column
					// bound. Its end-of-route test looks at y+1 of the last point.
					if (!moved && x > 0 && y > 0 && this.panelToDrawable[x - 1, y + moveY] == 0 && this.obstacle_block[x - 1, y + moveY] == 0 && this.back_move_panel_link[x - 1, y + moveY] == string.Empty)
					{
						bool reachable = false;
						int targetX = x - 1;
						int targetY = y + moveY;
						bool blocked = false;
						bool tracing = false;
						int rootIndex = this.movepos_box[targetX, targetY];
						string[] roots = this.movepos_root[rootIndex].Split(new char[]
						{
							'@'
						});
						for (int i = 0; i < roots.Length; i++)
						{
							if (roots[i] != string.Empty)
							{
								string[] point = roots[i].Split(new char[]
								{
									','
								});
								int pointX = int.Parse(point[0]);
								int pointY = int.Parse(point[1]);
								if (tracing)
								{
									if (this.panelToDrawable[pointX, pointY] > 0 && this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.panelToDrawable[pointX, pointY] > 0)
									{
										tracing = false;
										break;
									}
								}
								if (targetX == pointX && targetY == pointY && !tracing)
								{
									tracing = true;
								}
								if (roots.Length - 1 == i && pointY < MAIN_MOVE_MAX_Y && this.obstacle_block[pointX, pointY + 1] > 0)
								{
									blocked = true;
								}
							}
						}
						if (blocked)
						{
							reachable = true;
						}
						if (reachable)
						{
							bool canEnter = true;
							if (this.add_pset_box[x - 1, y + moveY] == 1)
							{
								canEnter = false;
								if (this.obstacle_block[x - 1, y + moveY] == 1)
								{
									canEnter = true;
								}
							}
							// Kind 4 refuses a target that holds a kind-3 cell, the reverse of
							// kind 3's rule.
							if (this.panelToDrawable[x - 1, y + moveY] == 0 && canEnter && this.move_panel[x - 1, y + moveY] != 3 && (this.panelToDrawable[x - 1, y] == 0 || this.obstacle_block[x - 1, y] == 1))
							{
								this.obstacle_setcheck = true;
								moved = true;
								if (this.obstacle_stopCheck[x - 1, y + moveY] > 0)
								{
									this.obstacle_stopCheck[x, y]++;
								}
								this.movetimeBox[x, y]++;
								this.obstacle_setcheck = true;
								this.update_movese_amount[this.panelToDrawable[x, y]] += string.Empty + this.bpW.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
								// Code 23 is shared with kind 1's y-1 slide.
								this.update_movese_section[this.panelToDrawable[x, y]] += "23,";
								this.update_movese_moveline[this.panelToDrawable[x, y]] += x - 1 + ":" + (y + moveY) + ",";
								this.panelmove_root[x, y] = x - 1 + ":" + (y + moveY);
								this.panelToDrawable[x - 1, y + moveY] = this.panelToDrawable[x, y];
								this.panelToColor[x - 1, y + moveY] = this.panelToColor[x, y];
								if (this.obstacle_panel[x, y] == 30 || this.obstacle_panel[x, y] == 70)
								{
									this.obstacle_strength[x - 1, y + moveY] = this.obstacle_strength[x, y];
									this.obstacle_type[x - 1, y + moveY] = this.obstacle_type[x, y];
									this.obstacle_panel[x - 1, y + moveY] = this.obstacle_panel[x, y];
									this.obstacle_setBox[x - 1, y + moveY] = this.obstacle_setBox[x, y];
									this.obstacle_panel[x, y] = 0;
									this.obstacle_strength[x, y] = 0;
									this.obstacle_type[x, y] = 0;
									this.obstacle_setBox[x, y] = 0;
								}
								// The fixed offsets (x-1, y-1) match the target only when moveY is
								// -1.
								this.box_xNum = x - 1;
								this.box_yNum = y - 1;
								if (this.panelmove_second[this.panelToDrawable[x, y]] == 0 && this.panelmove_start[this.panelToDrawable[x, y]] <= 0)
								{
									this.panelmove_start[this.panelToDrawable[x, y]]++;
								}
								this.panelmove_second[this.panelToDrawable[x, y]]++;
								this.panelToDrawable[x, y] = 0;
								this.panelToColor[x, y] = 0;
							}
						}
					}
					// Second candidate for kind 4 is (x+1, y+moveY), run only if the x-1 candidate
					// did not slide.
					if (!moved && x < MAIN_MOVE_MAX_X && y > 0 && this.panelToDrawable[x + 1, y + moveY] == 0 && this.obstacle_block[x + 1, y + moveY] == 0 && this.back_move_panel_link[x + 1, y + moveY] == string.Empty)
					{
						bool reachable = false;
						int targetX = x + 1;
						int targetY = y + moveY;
						bool blocked = false;
						bool tracing = false;
						int rootIndex = this.movepos_box[targetX, targetY];
						string[] roots = this.movepos_root[rootIndex].Split(new char[]
						{
							'@'
						});
						for (int i = 0; i < roots.Length; i++)
						{
							if (roots[i] != string.Empty)
							{
								string[] point = roots[i].Split(new char[]
								{
									','
								});
								int pointX = int.Parse(point[0]);
								int pointY = int.Parse(point[1]);
								if (tracing)
								{
									if (this.panelToDrawable[pointX, pointY] > 0 && this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.obstacle_block[pointX, pointY] > 0)
									{
										blocked = true;
										break;
									}
									if (this.panelToDrawable[pointX, pointY] > 0)
									{
										tracing = false;
										break;
									}
								}
								if (targetX == pointX && targetY == pointY && !tracing)
								{
									tracing = true;
								}
								if (roots.Length - 1 == i && pointY < MAIN_MOVE_MAX_Y && this.obstacle_block[pointX, pointY + 1] > 0)
								{
									blocked = true;
								}
							}
						}
						if (blocked)
						{
							reachable = true;
						}
						if (reachable)
						{
							bool canEnter = true;
							if (this.add_pset_box[x + 1, y + moveY] == 1)
							{
								canEnter = false;
								if (this.obstacle_block[x + 1, y + moveY] == 1)
								{
									canEnter = true;
								}
							}
							// The side cell is (x+1, y), and kind-3 cells are still refused.
							if (this.panelToDrawable[x + 1, y + moveY] == 0 && canEnter && this.move_panel[x + 1, y + moveY] != 3 && (this.panelToDrawable[x + 1, y] == 0 || this.obstacle_block[x + 1, y] == 1))
							{
								this.obstacle_setcheck = true;
								if (this.obstacle_stopCheck[x + 1, y + moveY] > 0)
								{
									this.obstacle_stopCheck[x, y]++;
								}
								moved = true;
								this.movetimeBox[x, y]++;
								this.obstacle_setcheck = true;
								this.panelmove_root[x, y] = x + 1 + ":" + (y + moveY);
								this.update_movese_amount[this.panelToDrawable[x, y]] += string.Empty + this.bpW.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
								this.update_movese_section[this.panelToDrawable[x, y]] += "22,";
								this.update_movese_moveline[this.panelToDrawable[x, y]] += x + 1 + ":" + (y + moveY) + ",";
								this.panelToDrawable[x + 1, y + moveY] = this.panelToDrawable[x, y];
								this.panelToColor[x + 1, y + moveY] = this.panelToColor[x, y];
								if (this.obstacle_panel[x, y] == 30 || this.obstacle_panel[x, y] == 70)
								{
									this.obstacle_strength[x + 1, y + moveY] = this.obstacle_strength[x, y];
									this.obstacle_type[x + 1, y + moveY] = this.obstacle_type[x, y];
									this.obstacle_panel[x + 1, y + moveY] = this.obstacle_panel[x, y];
									this.obstacle_setBox[x + 1, y + moveY] = this.obstacle_setBox[x, y];
									this.obstacle_panel[x, y] = 0;
									this.obstacle_strength[x, y] = 0;
									this.obstacle_type[x, y] = 0;
									this.obstacle_setBox[x, y] = 0;
								}
								// The fixed offsets (x+1, y-1) match the target only when moveY is
								// -1.
								this.box_xNum = x + 1;
								this.box_yNum = y - 1;
								if (this.panelmove_second[this.panelToDrawable[x, y]] == 0 && this.panelmove_start[this.panelToDrawable[x, y]] <= 0)
								{
									this.panelmove_start[this.panelToDrawable[x, y]]++;
								}
								this.panelmove_second[this.panelToDrawable[x, y]]++;
								// As in every branch, the source's id and colour are zeroed only
								// after every line that indexes by them has run.
								this.panelToDrawable[x, y] = 0;
								this.panelToColor[x, y] = 0;
							}
						}
					}
				}
			}
		}
	}
}
