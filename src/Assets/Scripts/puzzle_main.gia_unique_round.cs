/*
 * Partial class members for a grid puzzle's per-frame logic: moving one piece into a linked,
 * straight or diagonal cell; spawning and animating coin rewards; a pulsing speech bubble;
 * resolving a swap of two cells; counting a piece's fall path; and a round-start banner. They
 * share the grid arrays indexed [x, y] (panelToDrawable holds a piece id, 0 meaning empty;
 * panelToColor holds its colour) plus per-piece tables indexed by that id. The animation methods
 * are frame-driven: each call advances one frame counter (serihu_time, get_gia_time,
 * round_wait_time), so callers must invoke them once per frame until their flag clears or the
 * sequence ends. check_unique_set feeds get_gia_system, which fills the slots that get_gia_move
 * then animates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class puzzle_main : MonoBehaviour
{
	/// <summary>
	/// Moves the piece at (x, y) at most one cell. A "lx,ly" link in move_panel_link takes
	/// priority; otherwise selects picks the mode: a straight move to (x+moveX, y+moveY) is tried
	/// unless selects is 1, and a diagonal slide is tried only when the straight move fails and
	/// selects is not 0. Each successful move records "tx:ty" in panelmove_root, copies id and
	/// colour to the target, clears the source and sets obstacle_setcheck.
	/// </summary>
	private void panel_move_check(int x, int y, int moveX, int moveY, int selects)
	{
		bool linked = false;
		// The comma test keeps Split from yielding a single field, which would make link_pos[1]
		// throw.
		if (this.move_panel_link[x, y] != string.Empty && 0 <= this.move_panel_link[x, y].IndexOf(','))
		{
			string[] link_pos = this.move_panel_link[x, y].Split(",".ToCharArray());
			int link_x = int.Parse(link_pos[0]);
			int link_y = int.Parse(link_pos[1]);
			// Any parsed link disables the straight and diagonal paths, even when the linked cell
			// is occupied and nothing moves.
			linked = true;
			// A linked move needs the target to be both empty and free of an obstacle block.
			if (this.panelToDrawable[link_x, link_y] == 0 && this.obstacle_block[link_x, link_y] == 0)
			{
				this.panelmove_root[x, y] = link_x.ToString() + ":" + link_y.ToString();
				this.panelToDrawable[link_x, link_y] = this.panelToDrawable[x, y];
				this.panelToColor[link_x, link_y] = this.panelToColor[x, y];
				this.box_xNum = link_x;
				this.box_yNum = link_y;
				this.panelToDrawable[x, y] = 0;
				this.panelToColor[x, y] = 0;
				this.obstacle_setcheck = true;

			}
		}
		// The straight move indexes (x+moveX, y+moveY) with no bounds check, so the caller must
		// pass an offset that stays inside the arrays.
		if (!linked)
		{
			if (selects != 1 && this.panelToDrawable[x + moveX, y + moveY] == 0 && this.obstacle_block[x + moveX, y + moveY] == 0)
			{
				this.obstacle_setcheck = true;
				this.panelmove_root[x, y] = (x + moveX).ToString() + ":" + (y + moveY).ToString();
				this.panelToDrawable[x + moveX, y + moveY] = this.panelToDrawable[x, y];
				this.panelToColor[x + moveX, y + moveY] = this.panelToColor[x, y];


				// Reads the id before the source is cleared below, so the per-piece counter
				// belongs to the moving piece; it only goes from 0 or less up by one, never above
				// 1 here.
				if (this.paneltowr_second[this.panelToDrawable[x, y]] <= 0)
				{
					this.paneltowr_second[this.panelToDrawable[x, y]]++;


				}
				this.box_xNum = x + moveX;
				this.box_yNum = y + moveY;
				this.panelToDrawable[x, y] = 0;
				this.panelToColor[x, y] = 0;
			}
			else if (selects != 0)
			{
				bool moved = false;
				// Diagonal slides are only for cells whose move_panel value is 4. Left is tried
				// first; moved stops the right branch from also firing in the same call.
				if (this.move_panel[x, y] == 4)
				{
					if (!moved && x > 0 && this.panelToDrawable[x - 1, y + moveY] == 0 && this.obstacle_block[x - 1, y + moveY] == 0 && this.back_move_panel_link[x - 1, y + moveY] == string.Empty)
					{
						bool can_move = false;
						// The left slide is allowed only when the cell beside the piece (x-1, y)
						// holds an obstacle block, so pieces slide around blockers rather than
						// past open space.
						if (this.obstacle_block[x - 1, y] > 0)
						{
							can_move = true;
						}
						// The side cell must also be empty or carry block type exactly 1, and the
						// target must not be marked 1 in add_pset_box.
						if (can_move && this.panelToDrawable[x - 1, y + moveY] == 0 && this.add_pset_box[x - 1, y + moveY] != 1 && (this.panelToDrawable[x - 1, y] == 0 || this.obstacle_block[x - 1, y] == 1))
						{

							this.obstacle_setcheck = true;
							moved = true;

							// If the landing cell already has a stop count, the source cell's stop
							// count is raised too, before the landing cell's own count is
							// incremented at the end of this branch.
							if (this.obstacle_stopCheck[x - 1, y + moveY] > 0)
							{
								this.obstacle_stopCheck[x, y]++;
							}
							this.movetimeBox[x, y]++;
							this.obstacle_setcheck = true;
							if (this.stop_count > 0 && this.movementdata_f[this.panelToDrawable[x, y]] == 0f)
							{
							}
							this.panelmove_root[x, y] = (x - 1).ToString() + ":" + (y + moveY).ToString();
							this.panelToDrawable[x - 1, y + moveY] = this.panelToDrawable[x, y];
							this.panelToColor[x - 1, y + moveY] = this.panelToColor[x, y];
							this.box_xNum = x - 1;
							this.box_yNum = y - 1;
							// paneltowr_start is raised only for a piece whose paneltowr_second is
							// still 0, marking its first diagonal slide; paneltowr_second then
							// counts every slide.
							if (this.paneltowr_second[this.panelToDrawable[x, y]] == 0 && this.paneltowr_start[this.panelToDrawable[x, y]] <= 0)
							{
								this.paneltowr_start[this.panelToDrawable[x, y]]++;


							}
							this.paneltowr_second[this.panelToDrawable[x, y]]++;
							this.panelToDrawable[x, y] = 0;
							this.panelToColor[x, y] = 0;
							// uptest values 2 and 3 both add one to stop_count; other values leave
							// it unchanged.
							if (this.uptest == 3)
							{
								this.stop_count++;
							}
							if (this.uptest == 2)
							{
								this.stop_count++;
							}
							// Marks the landing cell as used by a slide so later checks in this
							// method and in panel_moveway_Check see it.
							this.obstacle_stopCheck[x - 1, y + moveY]++;
						}
					}
					// Right-hand mirror of the left slide, bounded by MAIN_MOVE_MAX_X; it runs
					// only if the left slide did not happen.
					if (!moved && x < MAIN_MOVE_MAX_X && this.panelToDrawable[x + 1, y + moveY] == 0 && this.obstacle_block[x + 1, y + moveY] == 0 && this.back_move_panel_link[x + 1, y + moveY] == string.Empty)
					{
						bool can_move = false;
						int target_x = x + 1;
						int target_y = y + moveY;
						bool blocked = false;
						int movepos_index = this.movepos_box[target_x, target_y];
						string[] movepos_parts = this.movepos_root[movepos_index].Split("@".ToCharArray());
						if (this.obstacle_block[x + 1, y] > 0)
						{
							blocked = true;
						}
						if (blocked)
						{
							can_move = true;
						}
						if (can_move && this.panelToDrawable[x + 1, y + moveY] == 0 && this.add_pset_box[x + 1, y + moveY] != 1 && (this.panelToDrawable[x + 1, y] == 0 || this.obstacle_block[x + 1, y] == 1))
						{
							this.obstacle_setcheck = true;

							if (this.obstacle_stopCheck[x + 1, y + moveY] > 0)
							{
								this.obstacle_stopCheck[x, y]++;
							}
							moved = true;
							this.movetimeBox[x, y]++;
							this.obstacle_setcheck = true;
							this.panelmove_root[x, y] = (x + 1).ToString() + ":" + (y + moveY).ToString();
							if (this.stop_count > 0 && this.movementdata_f[this.panelToDrawable[x, y]] == 0f)
							{
							}
							this.panelToDrawable[x + 1, y + moveY] = this.panelToDrawable[x, y];
							this.panelToColor[x + 1, y + moveY] = this.panelToColor[x, y];
							// Unlike the left branch, the right slide also copies the colour into
							// panelToTarget at the landing cell.
							this.panelToTarget[x + 1, y + moveY] = this.panelToColor[x, y];
							this.box_xNum = x + 1;
							this.box_yNum = y - 1;
							if (this.paneltowr_second[this.panelToDrawable[x, y]] == 0 && this.paneltowr_start[this.panelToDrawable[x, y]] <= 0)
							{
								this.paneltowr_start[this.panelToDrawable[x, y]]++;


							}
							this.paneltowr_second[this.panelToDrawable[x, y]]++;
							this.panelToDrawable[x, y] = 0;
							this.panelToColor[x, y] = 0;
							if (this.uptest == 3)
							{
								this.stop_count++;
							}
							if (this.uptest == 2)
							{
								this.stop_count++;
							}
							this.obstacle_stopCheck[x + 1, y + moveY]++;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rolls a coin reward and stores it in the first free slot of get_gia_box, adding it to
	/// get_gia_total. The tier in get_gia_blurring sets the roll: Random.Range with int bounds
	/// excludes the maximum, so tier 1 gives 1–3, tier 2 gives 3–6 and tier 3 gives 5–9; any other
	/// tier changes nothing.
	/// </summary>
	private void get_gia_system()
	{
		int slot = 0;
		// When all three slots are busy, slot stays 0 and the reward overwrites slot 0.
		for (int i = 0; i < 3; i++)
		{
			if (this.get_gia_box[i] == 0)
			{
				slot = i;
				break;
			}
		}
		if (this.get_gia_blurring == 1)
		{
			this.get_gia_num = UnityEngine.Random.Range(1, 4);
			// Bonus scales with chara_over_count and is truncated by the int cast. Example: roll 3
			// with chara_over_count 0 gives 3 × 0.5 = 1.5 → 1, so 4 coins; roll 2 with
			// chara_over_count 50 gives 2 × 1.0 = 2, so 4 coins.
			float bonus_value = (float)this.get_gia_num * ((float)this.chara_over_count / 100f + 0.5f);
			int bonus = (int)bonus_value;
			this.get_gia_num += bonus;
			this.get_gia_box[slot] = this.get_gia_num;
			this.get_gia_total += this.get_gia_num;
		}
		if (this.get_gia_blurring == 2)
		{
			this.get_gia_num = UnityEngine.Random.Range(3, 7);
			float bonus_value = (float)this.get_gia_num * ((float)this.chara_over_count / 100f + 0.5f);
			int bonus = (int)bonus_value;
			this.get_gia_num += bonus;
			this.get_gia_box[slot] = this.get_gia_num;
			this.get_gia_total += this.get_gia_num;
		}
		if (this.get_gia_blurring == 3)
		{
			this.get_gia_num = UnityEngine.Random.Range(5, 10);
			float bonus_value = (float)this.get_gia_num * ((float)this.chara_over_count / 100f + 0.5f);
			int bonus = (int)bonus_value;
			this.get_gia_num += bonus;
			this.get_gia_box[slot] = this.get_gia_num;
			this.get_gia_total += this.get_gia_num;
		}
	}

	/// <summary>
	/// Shows and pulses the speech bubble for one frame; serihu_time counts frames from 0. Frame 0
	/// sets up text, size and layout, frames 0–179 pulse the scale, and after frame 180 the bubble
	/// hides and serihu_flag is cleared so the caller stops calling.
	/// </summary>
	private void serihu_setup()
	{
		if (this.serihu_time == 0)
		{
			this.serihu.SetActive(true);
			this.serihu.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			// Counts non-empty entries among the first ten lines; the lines are shown in order
			// through menu.serihu_select3, which wraps to 0 once it reaches that count.
			int line_count = 0;
			for (int i = 0; i < 10; i++)
			{
				if (menu.chara_serihu3[i] != string.Empty)
				{
					line_count++;
				}
			}
			int random_line = UnityEngine.Random.Range(0, line_count);
			if (line_count <= menu.serihu_select3)
			{
				menu.serihu_select3 = 0;
			}
			this.serihu_t.text = menu.chara_serihu3[menu.serihu_select3];
			float base_w = this.w;
			// On wider screens the layout width is stretched by the aspect ratio. Example: w =
			// 1080, h = 1440 gives 0.75 > 0.7, so base_w = 1080 × 0.75 = 810.
			if (this.w / this.h > 0.7f)
			{
				base_w = this.w * (this.w / this.h);
			}
			this.serihu_t.fontSize = (int)(base_w * 0.065f);
			this.serihu_t.transform.localPosition = new Vector3(0f, base_w / 1080f * 158f / 2f * 0.2739f, 0f);
			float x = base_w / 1080f * 276f * 2f;
			float y = base_w / 1080f * 158f * 2f;
			this.serihu_t.GetComponent<RectTransform>().sizeDelta = new Vector2(x * 0.9f, y);
			this.serihu_t.GetComponent<Text>().fontSize = (int)(base_w * 0.03125f);
			// With la_chenge at 1 or more the larger font size from above is put back after the
			// smaller one was set.
			if (start.la_chenge >= 1)
			{
				this.serihu_t.fontSize = (int)(base_w * 0.065f);
			}
			this.serihu_t.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			this.serihu_i.transform.localScale = new Vector3(-1.5f, 1.5f, 1f);
			menu.serihu_select3++;
		}
		// Each 30-frame band changes scale by 1/120 per frame, i.e. 0.25 per band, so the bubble
		// swells from 1 to 1.25 and back three times.
		if (this.serihu_time < 30)
		{
			this.serihu.gameObject.transform.localScale += new Vector3(0.008333334f, 0.008333334f, 0f);
		}
		else if (this.serihu_time < 60)
		{
			this.serihu.gameObject.transform.localScale -= new Vector3(0.008333334f, 0.008333334f, 0f);
		}
		else if (this.serihu_time < 90)
		{
			this.serihu.gameObject.transform.localScale += new Vector3(0.008333334f, 0.008333334f, 0f);
		}
		else if (this.serihu_time < 120)
		{
			this.serihu.gameObject.transform.localScale -= new Vector3(0.008333334f, 0.008333334f, 0f);
		}
		else if (this.serihu_time < 150)
		{
			this.serihu.gameObject.transform.localScale += new Vector3(0.008333334f, 0.008333334f, 0f);
		}
		else if (this.serihu_time < 180)
		{
			this.serihu.gameObject.transform.localScale -= new Vector3(0.008333334f, 0.008333334f, 0f);
		}
		// Frame 180 makes no scale change, and the bubble is hidden on the call that moves the
		// counter to 181.
		this.serihu_time++;
		if (this.serihu_time > 180)
		{
			this.serihu.SetActive(false);


			this.serihu_time = 0;
			this.serihu_flag = false;
		}
	}

	/// <summary>
	/// Animates every coin of every busy reward slot by one frame. Slot i owns a block of the
	/// per-coin arrays, get_gia_select.Length / 3 long, so a slot's coin count must fit in that
	/// block. Each coin passes through states 1–3 (burst and two bounces off a floor below
	/// enemy_img), 4 (wait, then fly toward set_gia while shrinking) and 5 (collected). A slot
	/// frees itself once all its coins reach state 5, and get_gia_flag clears when no slot has
	/// coins.
	/// </summary>
	private void get_gia_move()
	{
		bool active = false;
		int finished = 0;
		for (int i = 0; i < 3; i++)
		{
			finished = 0;
			if (this.get_gia_box[i] > 0)
			{
				active = true;
				// Example: with 30 entries per array, slot 2 uses indices 20 to 29.
				int offset = i * (this.get_gia_select.Length / 3);
				// On a slot's first frame each coin gets a random leftward and upward velocity,
				// state 1, a hidden object and a start point at the enemy image.
				if (this.get_gia_time[i] == 0f)
				{
					for (int j = offset; j < this.get_gia_box[i] + offset; j++)
					{
						this.get_gia_upX[j] = UnityEngine.Random.Range(1f, 3f);
						this.get_gia_upX[j] = -(this.w * 0.01f * (0.3f * this.get_gia_upX[j]));
						this.get_gia_upY[j] = UnityEngine.Random.Range(1f, 3f);
						this.get_gia_upY[j] = this.w * 0.1f * (0.3f * this.get_gia_upY[j]);
						this.get_gia_select[j] = 1;
						this.get_gia_stopT[j] = 0f;
						this.get_gia[j].SetActive(false);
						this.get_gia[j].transform.localPosition = new Vector3(this.enemy_img.transform.localPosition.x, this.enemy_img.transform.localPosition.y, -3f);
						this.get_gia[j].transform.localScale = new Vector3(1f, 1f, 1f);
					}
				}
				for (int k = offset; k < this.get_gia_box[i] + offset; k++)
				{
					// Coins are revealed one at a time, ten frames apart.
					if (this.get_gia_time[i] == 1f + (float)(k - offset) * 10f)
					{
						this.get_gia[k].SetActive(true);
					}
					if (this.get_gia_select[k] == 1)
					{
						// Slots with 10 or more coins release coins every 5 frames instead of 10.
						float interval = 10f;
						if (this.get_gia_box[i] >= 10)
						{
							interval = 5f;
						}
						if (this.get_gia_time[i] >= 1f + (float)(k - offset) * interval)
						{
							// Constant gravity: vertical speed drops by w × 0.005 each frame.
							this.get_gia_upY[k] -= this.w * 0.05f / 10f;
							this.get_gia[k].transform.localPosition += new Vector3(this.get_gia_upX[k], this.get_gia_upY[k], 0f);
							if (this.get_gia[k].transform.localPosition.y < this.enemy_img.transform.localPosition.y - this.w * 0.4f / 2f)
							{
								this.get_gia[k].transform.localPosition = new Vector3(this.get_gia[k].transform.localPosition.x, this.enemy_img.transform.localPosition.y - this.w * 0.4f / 2f, -3f);
								// On hitting the floor the coin is clamped to it and bounces with
								// a fixed smaller speed; the landing sound plays only on this
								// first bounce and only if menu.player_se is set.
								this.get_gia_select[k] = 2;
								this.get_gia_upX[k] = -(this.w * 0.01f);
								this.get_gia_upY[k] = this.w * 0.05f;


								if (menu.player_se)
								{
									this.coin_drop02.PlayOneShot(this.coin_drop02.clip);


								}
							}
						}
					}
					else if (this.get_gia_select[k] == 2)
					{
						this.get_gia_upY[k] -= this.w * 0.05f / 10f;
						this.get_gia[k].transform.localPosition += new Vector3(this.get_gia_upX[k], this.get_gia_upY[k], 0f);
						if (this.get_gia[k].transform.localPosition.y < this.enemy_img.transform.localPosition.y - this.w * 0.4f / 2f)
						{
							this.get_gia[k].transform.localPosition = new Vector3(this.get_gia[k].transform.localPosition.x, this.enemy_img.transform.localPosition.y - this.w * 0.4f / 2f, -3f);
							this.get_gia_select[k] = 3;
							this.get_gia_upX[k] = -(this.w * 0.01f);
							this.get_gia_upY[k] = this.w * 0.01f;
						}
					}
					else if (this.get_gia_select[k] == 3)
					{
						this.get_gia_upY[k] -= this.w * 0.05f / 10f;
						this.get_gia[k].transform.localPosition += new Vector3(this.get_gia_upX[k], this.get_gia_upY[k], 0f);
						if (this.get_gia[k].transform.localPosition.y < this.enemy_img.transform.localPosition.y - this.w * 0.4f / 2f)
						{
							this.get_gia[k].transform.localPosition = new Vector3(this.get_gia[k].transform.localPosition.x, this.enemy_img.transform.localPosition.y - this.w * 0.4f / 2f, -3f);
							this.get_gia_select[k] = 4;
							this.get_gia_upX[k] = -(this.w * 0.01f);
							this.get_gia_upY[k] = this.w * 0.01f;
							float stop_interval = 10f;
							if (this.get_gia_box[i] >= 10)
							{
								stop_interval = 5f;
							}
							// Waiting times are staggered so coins fly off in order. Example:
							// interval 10 and the third coin (index 2 in its block) leaves 30
							// frames after its landing frame.
							this.get_gia_stopT[k] = this.get_gia_time[i] + (float)(k - offset + 1) * stop_interval;
							this.get_gia_pos[k] = this.get_gia[k].transform.localPosition;
						}
					}
					else if (this.get_gia_select[k] == 4)
					{
						// The flight covers the distance from the landing spot to a point w × 0.15
						// left of set_gia in 20 equal steps, shrinking the scale by 0.025 each
						// step.
						if (this.get_gia_time[i] >= this.get_gia_stopT[k])
						{
							float step_x = (this.set_gia.transform.localPosition.x - this.w * 0.15f - this.get_gia_pos[k].x) / 20f;
							float step_y = (this.set_gia.transform.localPosition.y - this.get_gia_pos[k].y) / 20f;
							this.get_gia[k].transform.localPosition += new Vector3(step_x, step_y, 0f);
							this.get_gia[k].transform.localScale -= new Vector3(0.025f, 0.025f, 0f);
							// On collection player_g goes up by one and is passed to setGia_check.
							if (this.get_gia_time[i] >= this.get_gia_stopT[k] + 20f)
							{
								this.get_gia[k].SetActive(false);
								this.get_gia_select[k] = 5;
								player_g++;


								this.gia_getcount++;
								this.setGia_check(player_g);





							}
						}
					}
					else if (this.get_gia_select[k] == 5)
					{
						finished++;
					}
				}
				this.get_gia_time[i] += 1f;
				// finished is reset for each slot, so this compares only that slot's collected
				// coins with its count.
				if (finished == this.get_gia_box[i])
				{
					this.get_gia_time[i] = 0f;
					this.get_gia_box[i] = 0;
				}
			}
		}
		// active is set by any slot with coins, even if it just emptied this frame.
		if (!active)
		{
			this.get_gia_flag = false;
		}
	}

	/// <summary>
	/// Resolves the swap of the two cells stored in panelToXY rows 0 and 1. If both hold special
	/// (unique) pieces, it plays the character animation, awards a tier-1 reward, picks a
	/// combination code in copulation and deletes both. Otherwise each cell in turn, cell 1 first,
	/// has a special piece triggered and is then tested for a square or a run of three.
	/// flick_moveTime ends at 20 if any special piece was triggered, else 30.
	/// </summary>
	private void check_unique_set()
	{
		int flick_Order = 0;
		int unique_count = 0;
		// Snapshot of the colours before anything is deleted below.
		for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++)
		{
			for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++)
			{
				this.unique_flick_Color[i, j] = this.panelToColor[i, j];
			}
		}
		this.copulation = 0;
		this.copulation_moveFlag = false;
		// Cell 1 gives unique_a and cell 0 gives unique_b.
		int x1 = this.panelToXY[1, 0];
		int y1 = this.panelToXY[1, 1];
		int x0 = this.panelToXY[0, 0];
		int y0 = this.panelToXY[0, 1];
		// unique_panel is indexed by piece id, so an empty cell (id 0) counts as special only if
		// entry 0 is above 0.
		if (this.unique_panel[this.panelToDrawable[x1, y1]] > 0 && this.unique_panel[this.panelToDrawable[x0, y0]] > 0)
		{
			int unique_a = this.unique_panel[this.panelToDrawable[x1, y1]];
			int unique_b = this.unique_panel[this.panelToDrawable[x0, y0]];
			if (this.painting_panel[this.panelToXY[0, 0], this.panelToXY[0, 1]] == 2 && this.painting_panel[x1, y1] == 0)
			{
				this.painting_panel[x1, y1] = 1;
				this.painting_flag = true;
			}
			this.chara_anime_movetime = 0;
			// Character types 1, 2 and 3 select animations 20, 21 and 22; while animation 13 is
			// playing the new one goes into the back slot instead.
			if (this.chara_type == 1)
			{
				if (this.chara_anime_sesshon == 13)
				{
					this.chara_back_anime_sesshon = 20;
				}
				else
				{
					this.chara_anime_sesshon = 20;
				}
			}
			if (this.chara_type == 2)
			{
				if (this.chara_anime_sesshon == 13)
				{
					this.chara_back_anime_sesshon = 21;
				}
				else
				{
					this.chara_anime_sesshon = 21;
				}
			}
			if (this.chara_type == 3)
			{
				if (this.chara_anime_sesshon == 13)
				{
					this.chara_back_anime_sesshon = 22;
				}
				else
				{
					this.chara_anime_sesshon = 22;
				}
			}
			this.get_gia_blurring = 1;
			this.get_gia_system();
			this.player_chara_anime = true;
			this.copulation_moveFlag = true;
			this.copulation_moveTime = 0;
			this.copulation_phase = 1;
			// The tests below run in sequence and later matches overwrite copulation. Example: a =
			// 2, b = 5 yields 2; a = 1, b = 4 yields 7 with the target colour taken from cell 1; a
			// = 4, b = 4 yields 10; a = 5, b = 5 yields 11.
			if (unique_a == 2 || unique_a == 3)
			{
				if (unique_b == 2 || unique_b == 3)
				{
					this.copulation = 1;
				}
			}
			if (unique_a == 5 || unique_b == 5)
			{
				if (unique_a == 2 || unique_a == 3)
				{
					this.copulation = 2;
				}
				if (unique_b == 2 || unique_b == 3)
				{
					this.copulation = 2;
				}
				if (unique_a == 1 || unique_b == 1)
				{
					this.copulation = 3;
				}
				if (unique_a == 4 || unique_b == 4)
				{
					this.copulation = 4;
					if (unique_a == 4)
					{
						this.copulation_Target_color = this.panelToDrawable[x1, y1];
					}
					if (unique_b == 4)
					{
						this.copulation_Target_color = this.panelToDrawable[x0, y0];
					}
				}
				if (unique_a == 7 || unique_b == 7)
				{
					this.copulation = 5;
					if (unique_a == 4)
					{
						this.copulation_Target_color = this.panelToColor[x1, y1];
					}
					if (unique_b == 4)
					{
						this.copulation_Target_color = this.panelToColor[x0, y0];
					}
				}
				// A pair of type-5 pieces overrides every other code in this block.
				if (unique_a == 5 && unique_b == 5)
				{
					this.copulation = 11;
				}
			}
			if (unique_a == 1 || unique_b == 1)
			{
				if (unique_a == 2 || unique_a == 3)
				{
					this.copulation = 6;
					this.copulation_Target_color = unique_a;
				}
				if (unique_b == 2 || unique_b == 3)
				{
					this.copulation = 6;
					this.copulation_Target_color = unique_b;
				}
				if (unique_a == 4 || unique_b == 4)
				{
					this.copulation = 7;
					if (unique_a == 4)
					{
						this.copulation_Target_color = this.panelToColor[x0, y0];
					}
					if (unique_b == 4)
					{
						this.copulation_Target_color = this.panelToColor[x1, y1];
					}
				}
				if (unique_a == 7 || unique_b == 7)
				{
					this.copulation = 8;
				}
				if (unique_a == 1 && unique_b == 1)
				{
					this.copulation = 12;
				}
			}
			// Any type 4 paired with 2 or 3 ends as 9, and a type 4 paired with 4 or 7 ends as 10,
			// replacing codes set above.
			if (unique_a == 4 || unique_b == 4)
			{
				if (unique_a == 2 || unique_a == 3)
				{
					this.copulation = 9;
					this.copulation_Target_color = this.panelToColor[x1, y1];
				}
				if (unique_b == 2 || unique_b == 3)
				{
					this.copulation = 9;
					this.copulation_Target_color = this.panelToColor[x0, y0];
				}
				if (unique_a == 7 || unique_b == 7)
				{
					this.copulation = 10;
				}
				if (unique_a == 4 && unique_b == 7)
				{
					this.copulation = 10;
				}
				if (unique_a == 7 && unique_b == 4)
				{
					this.copulation = 10;
				}
				if (unique_a == 4 && unique_b == 4)
				{
					this.copulation = 10;
				}
			}
			
			// Both pieces are marked 11 before deletion; for code 11 cell 0 is marked 12 instead.
			this.unique_panel[this.panelToDrawable[x1, y1]] = 11;
			this.unique_panel[this.panelToDrawable[x0, y0]] = 11;
			if (this.copulation == 11)
			{
				this.unique_panel[this.panelToDrawable[x0, y0]] = 12;
			}
			this.new_panel_del(x1, y1);
			this.new_panel_del(x0, y0);
			// For codes 4, 7 and 9 the target colour is replaced by the type-4 cell's
			// del_time_number, read after new_panel_del has run.
			if (this.copulation == 4 || this.copulation == 7 || this.copulation == 9)
			{
				if (unique_a == 4)
				{
					this.copulation_Target_color = this.del_time_number[x1, y1];
				}
				if (unique_b == 4)
				{
					this.copulation_Target_color = this.del_time_number[x0, y0];
				}
			}
		}
		else
		{
			// A single special piece, or none, was swapped; control_inflag is set again only if a
			// match below is accepted.
			this.control_inflag = false;
			int px = this.panelToXY[1, 0];
			int py = this.panelToXY[1, 1];
			if (this.panelToDrawable[px, py] > 0)
			{
				if (this.unique_panel[this.panelToDrawable[px, py]] > 0)
				{
					if (this.unique_panel[this.panelToDrawable[px, py]] == 4)
					{
						this.color_bom_acthion = true;
					}
					// The triggered piece takes the colour of the other swapped cell, and its own
					// colour is saved in unique_back_color before the cell is cleared.
					this.unique_color[px, py] = this.panelToColor[this.panelToXY[0, 0], this.panelToXY[0, 1]];
					if (this.painting_panel[this.panelToXY[0, 0], this.panelToXY[0, 1]] == 2 && this.painting_panel[px, py] == 0)
					{
						this.painting_panel[px, py] = 1;
						this.painting_flag = true;
					}
					this.unique_back_color[px, py] = this.panelToColor[px, py];
					this.new_panel_del(px, py);
					this.panelToColor[px, py] = 0;
					if (this.unique_panel[this.unique_data[px, py]] == 7)
					{
						this.unique_operation(0);
					}
					this.flick_moveTime = 20;
					unique_count++;
				}
				// Runs are counted at the cell even after a special piece was cleared there; a run
				// of 4 or more in either direction is treated as a long line.
				int count_y = this.count_checkY(px, py);
				int count_x = this.count_checkX(px, py, this.delcheck_ball);
				flick_Order = 0;
				this.panel_back_num = 0;
				bool long_line = false;
				// For cell 1 a long line takes precedence over a square; cell 0 below checks the
				// square first without this guard.
				if (count_y >= 4 || count_x >= 4)
				{
					long_line = true;
				}
				int square_count = this.square_count_check(px, py, 0);
				// square_count_check is called first with 0 and, once accepted, again with 1;
				// combocheck_data above 0 means the cell already belongs to a combo and is
				// skipped.
				if (square_count > 0 && !long_line)
				{
					if (this.combocheck_data[px, py] <= 0)
					{
						square_count = this.square_count_check(px, py, 1);
						if (this.obstacle_panel[px, py] > 0)
						{
							this.combo_outset(this.panelToDrawable[px, py]);
						}
						this.control_inflag = true;
					}
				}
				else if (count_y >= 3 || count_x >= 3)
				{
					if (this.combocheck_data[px, py] <= 0)
					{
						flick_Order = this.t_count_checkX(px, py, this.panelToColor[px, py], this.panelToDrawable[px, py], 0);
						if (this.obstacle_panel[px, py] > 0)
						{
							this.combo_outset(this.panelToDrawable[px, py]);
						}
						this.control_inflag = true;
					}
				}
			}
			px = this.panelToXY[0, 0];
			py = this.panelToXY[0, 1];
			if (this.panelToDrawable[px, py] > 0)
			{
				if (this.unique_panel[this.panelToDrawable[px, py]] > 0)
				{
					if (this.unique_panel[this.panelToDrawable[px, py]] == 4)
					{
						this.color_bom_acthion = true;
					}
					this.unique_color[px, py] = this.panelToColor[this.panelToXY[1, 0], this.panelToXY[1, 1]];
					this.unique_back_color[px, py] = this.panelToColor[px, py];
					if (this.painting_panel[this.panelToXY[1, 0], this.panelToXY[1, 1]] == 2 && this.painting_panel[px, py] == 0)
					{
						this.painting_panel[px, py] = 1;
						this.painting_flag = true;
					}
					this.new_panel_del(px, py);
					this.panelToColor[px, py] = 0;
					if (this.unique_panel[this.unique_data[px, py]] == 7)
					{
						this.unique_operation(0);
					}
					this.flick_moveTime = 20;
					unique_count++;
				}
				int count_y = this.count_checkY(px, py);
				int count_x = this.count_checkX(px, py, this.delcheck_ball);
				flick_Order = 0;
				this.panel_back_num = 0;
				int square_count = this.square_count_check(px, py, 0);
				// Cell 0's square branch does not call combo_outset, unlike the run branch below.
				if (square_count > 0)
				{
					if (this.combocheck_data[px, py] <= 0)
					{
						square_count = this.square_count_check(px, py, 1);
						this.control_inflag = true;
					}
				}
				else if (count_y >= 3 || count_x >= 3)
				{
					if (this.combocheck_data[px, py] <= 0)
					{
						flick_Order = this.t_count_checkX(px, py, this.panelToColor[px, py], this.panelToDrawable[px, py], 0);
						if (this.obstacle_panel[px, py] > 0)
						{
							this.combo_outset(this.panelToDrawable[px, py]);
						}
						this.control_inflag = true;
					}
				}
			}
		}
		// unique_count is only raised in the single-cell branch, so a two-special swap also ends
		// with 30.
		if (unique_count == 0)
		{
			this.flick_moveTime = 30;
		}
	}

	/// <summary>
	/// Returns how many cells a piece at (seti, setj) can fall, stepping toward lower setj
	/// recursively. A cell with obstacle_moveCheck tries down-left, then down-right; only diagonal
	/// steps append an entry to the direction_* arrays and bump the landing cell's
	/// obstacle_stopCheck. A straight step needs only an empty cell below. Example: three empty
	/// cells straight below and nothing diagonal gives 3.
	/// </summary>
	public int panel_moveway_Check(int seti, int setj, int gravity)
	{
		int count = 0;
		if (setj - 1 >= 0)
		{
			bool moved = false;
			// The diagonal target must be empty; obstacle_block is not checked for it, only for
			// the cell two rows down.
			if (this.obstacle_moveCheck[seti, setj] > 0 && seti > 0 && this.panelToDrawable[seti - 1, setj - 1] == 0)
			{
				this.movementdata_count[gravity]++;
				this.direction_move[this.direction_movecount] = setj;
				// direction_fall is set to 1 when the piece can keep falling past the diagonal
				// cell; the test setj - 2 > 0 excludes row 0, and this method never resets the
				// flag to 0.
				if (setj - 2 > 0 && this.obstacle_block[seti - 1, setj - 2] != 1 && this.panelToDrawable[seti - 1, setj - 2] == 0)
				{
					this.direction_fall[this.direction_movecount] = 1;


				}


				// The stop count is recorded before it is incremented, so the first piece to land
				// on a cell records 0.
				this.direction_stop[this.direction_movecount] = this.obstacle_stopCheck[seti - 1, setj - 1];
				this.direction_movecheck[this.direction_movecount] = 2;
				this.direction_movecount++;
				this.obstacle_stopCheck[seti - 1, setj - 1]++;
				count++;
				count += this.panel_moveway_Check(seti - 1, setj - 1, gravity);
				this.obstacle_setcheck = true;
				moved = true;
			}
			if (!moved && this.obstacle_moveCheck[seti, setj] > 0 && seti + 1 < MAX_X && this.panelToDrawable[seti + 1, setj - 1] == 0)
			{
				this.movementdata_count[gravity]++;
				this.direction_move[this.direction_movecount] = setj;
				if (setj - 2 > 0 && this.obstacle_block[seti + 1, setj - 2] != 1 && this.panelToDrawable[seti + 1, setj - 2] == 0)
				{
					this.direction_fall[this.direction_movecount] = 1;


				}


				this.direction_stop[this.direction_movecount] = this.obstacle_stopCheck[seti + 1, setj - 1];
				this.direction_movecheck[this.direction_movecount] = 3;
				this.direction_movecount++;
				this.obstacle_stopCheck[seti + 1, setj - 1]++;
				count++;
				count += this.panel_moveway_Check(seti + 1, setj - 1, gravity);


				this.obstacle_setcheck = true;
				moved = true;
			}
			// Straight falls are tried only when no diagonal step was taken.
			if (!moved && this.panelToDrawable[seti, setj - 1] == 0)
			{
				count++;
				count += this.panel_moveway_Check(seti, setj - 1, gravity);
			}
		}
		// Recursion ends when setj reaches 0 or no move applies, returning 0 from that cell.
		return count;
	}

	/// <summary>
	/// Plays the round-start banner one frame per call using round_wait_time: the round image
	/// slides in, "ready" grows, the round image fades, "go" grows and fades, and after frame 140
	/// the banner is hidden. Frames 30–50, 71–80 and 111–140 make no changes.
	/// </summary>
	private void round_setting()
	{
		if (this.round_wait_time == 0)
		{
			this.round_img.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			// The banner starts one screen width to the right; 20 steps of w / 20 bring it to x =
			// 0 by frame 19.
			this.round_obj.transform.localPosition = new Vector3(this.w, this.h / 2f * 0.227f, 0f);
			this.round_img.GetComponent<Image>().sprite = this.start_round_img[this.raund_clear_num];
			this.round_obj.SetActive(true);
			this.ready_go.transform.localScale = new Vector3(1f, 0f, 1f);
			this.ready_go.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			this.ready_go.GetComponent<RectTransform>().sizeDelta = new Vector2(this.w / 1080f * 504f, this.w / 1080f * 206f);
		}
		if (this.round_wait_time < 20)
		{
			this.round_obj.transform.localPosition -= new Vector3(this.w / 20f, 0f, 0f);
		}
		else if (this.round_wait_time < 30)
		{
			if (this.round_wait_time == 20)
			{
				this.ready_go.GetComponent<Image>().sprite = this.ready_img;
			}
			// Over frames 20–29 the ready image grows from height scale 0 to 1 in ten 0.1 steps
			// and rises by half its scaled height in total.
			this.ready_go.transform.localScale += new Vector3(0f, 0.1f, 0f);
			this.ready_go.transform.localPosition += new Vector3(0f, this.w / 1080f * 206f / 2f / 10f, 0f);
		}
		else if (this.round_wait_time > 50 && this.round_wait_time <= 70)
		{
			Image image = this.round_img.GetComponent<Image>();
			// Frames 51–70 remove 0.05 alpha each, reaching 0 after 20 frames.
			image.color -= new Color(0f, 0f, 0f, 0.05f);
		}
		else if (this.round_wait_time > 80 && this.round_wait_time < 111)
		{
			if (this.round_wait_time == 81)
			{
				this.ready_go.GetComponent<Image>().sprite = this.go_img;
				this.ready_go.GetComponent<RectTransform>().sizeDelta = new Vector2(this.w / 1080f * 504f, this.w / 1080f * 311f);
				this.ready_go.transform.localScale = new Vector3(0f, 0f, 1f);
			}
			// Frame 81 resets the scale to 0, so frames 81–110 grow "go" to scale 3.0; from frame
			// 91 its alpha falls 0.05 per frame and reaches 0 at frame 110.
			this.ready_go.transform.localScale += new Vector3(0.1f, 0.1f, 0f);
			if (this.round_wait_time > 90)
			{
				Image image2 = this.ready_go.GetComponent<Image>();
				image2.color -= new Color(0f, 0f, 0f, 0.05f);
			}
		}
		else if (this.round_wait_time > 140)
		{
			// Runs every frame after 140; the counter keeps increasing until reset elsewhere.
			this.round_obj.SetActive(false);
		}
		this.round_wait_time++;
	}
}
