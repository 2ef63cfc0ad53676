/*
 * Chooses which menu screen to show from shared static state: menu.event_getitems, start.gameout
 * and puzzle_main.event_stages. A non-empty event_getitems wins. Otherwise gameout 1 or 2 picks a
 * branch, and any other value falls through to an event-stage check. Event branches move
 * event_stage up by h, set the top frame sprite from the new-menu asset bundle and set
 * start.gameout to 3. The gameout 2 branch opens the stage-select layout and, for an event stage,
 * adds the event life display.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class menu : MonoBehaviour
{
	private void open_mainset()
	{
		if (menu.event_getitems != string.Empty)
		{
			start.gameout = 3;
			// The offset is added rather than assigned, so each pass through an event branch moves
			// event_stage up by another h.
			this.event_stage.transform.localPosition += new Vector3(0f, this.h, 0f);
			this.event_stage.SetActive(true);
			this.baner.SetActive(false);
			this.event_set.SetActive(false);
			this.stage_selet_aPalne.SetActive(true);
			this.stage_setback.SetActive(true);
			this.backImageTop.transform.Find("life").gameObject.SetActive(false);
			this.top_waku.GetComponent<Image>().sprite = this.GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "new_event_14", "png");
			this.un_life_time.SetActive(false);
			// Life icons fill from slot 3 upward: life 3 shows all three, life 2 shows slots 2 and
			// 3, and life 1 shows only slot 3. Icons are only switched on here, never off.
			if (menu.event_player_life > 2)
			{
				this.event_life_1.SetActive(true);
			}
			if (menu.event_player_life > 1)
			{
				this.event_life_2.SetActive(true);
			}
			if (menu.event_player_life > 0)
			{
				this.event_life_3.SetActive(true);
			}
		}
		else if (start.gameout == 1)
		{
			// With gameout 1 and no event stage, nothing is changed.
			if (puzzle_main.event_stages > 0)
			{
				start.gameout = 3;
				this.event_stage.transform.localPosition += new Vector3(0f, this.h, 0f);
				this.event_stage.SetActive(true);
				this.baner.SetActive(false);
				this.event_set.SetActive(false);
				this.stage_selet_aPalne.SetActive(true);
				this.backImageTop.transform.Find("life").gameObject.SetActive(false);
				this.top_waku.GetComponent<Image>().sprite = this.GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "new_event_14", "png");
				this.un_life_time.SetActive(false);
				// Zero life only sets hakase_life_end; this branch turns on no life icons.
				if (menu.event_player_life == 0)
				{
					this.hakase_life_end = true;
				}
			}
		}
		else if (start.gameout == 2)
		{
			this.gear.SetActive(false);
			this.setmenu.SetActive(false);
			this.event_set.SetActive(false);
			this.menuImage1.SetActive(false);
			this.backImage1.SetActive(false);
			this.chara_data.SetActive(false);
			this.stage_back_img.SetActive(true);
			this.stage_start.SetActive(true);
			this.stage_roll_flag = true;
			// Half of 80% of w, so a w of 1000 gives 400.
			this.menu1_moveY = this.w * 0.8f / 2f;
			this.stage_select_move = 0;
			this.stage_roll_flag = true;
			this.oll_aPalne_W.SetActive(false);
			this.stage_back.SetActive(true);
			this.baner.SetActive(false);
			this.event_set.SetActive(false);
			if (puzzle_main.event_stages > 0)
			{
				this.event_id_num = puzzle_main.event_stages;
				this.backImageTop.transform.Find("life").gameObject.SetActive(false);
				if (menu.event_player_life > 2)
				{
					this.event_life_1.SetActive(true);
				}
				if (menu.event_player_life > 1)
				{
					this.event_life_2.SetActive(true);
				}
				if (menu.event_player_life > 0)
				{
					this.event_life_3.SetActive(true);
				}
				this.top_waku.GetComponent<Image>().sprite = this.GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "new_event_14", "png");
				this.stage_selet_aPalne.SetActive(false);
			}
		}
		else if (puzzle_main.event_stages > 0)
		{
			// Reached only when event_getitems is empty and gameout is neither 1 nor 2. This
			// branch shows no life icons.
			this.backImageTop.transform.Find("life").gameObject.SetActive(false);
			start.gameout = 3;
			this.event_stage.transform.localPosition += new Vector3(0f, this.h, 0f);
			this.event_stage.SetActive(true);
			this.baner.SetActive(false);
			this.event_set.SetActive(false);
			this.top_waku.GetComponent<Image>().sprite = this.GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "new_event_14", "png");
			this.un_life_time.SetActive(false);
			this.stage_selet_aPalne.SetActive(true);
		}
	}
}
