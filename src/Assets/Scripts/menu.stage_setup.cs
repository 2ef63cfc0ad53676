/*
 * Fills in the stage-select panel for the current stage and the player's chosen character before
 * the panel is shown. It reads several comma-, '&'- and '@'-separated records: the character's
 * database row, its status row, the experience table and the first stage-data row. From these it
 * draws digit sprites, gauges, frames, skill and attribute icons, item slots and up to three stage
 * targets. The stage-number digits are drawn once from stage_clear_number and, when the stage is
 * playable, drawn again from the stage data. The panel is left active at zero scale.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public partial class menu : MonoBehaviour
{
	private void stage_setup()
	{
		// Clears the event and rank-up selections so that any value left from an earlier menu does
		// not carry into this stage.
		this.event_getcheck = 0;
		puzzle_main.event_stageid = 0;
		puzzle_main.event_stages = 0;
		puzzle_main.event_types = 0;
		puzzle_main.rankup_stages = 0;
		this.rankup_menu_open = false;
		this.rankup_flag = false;
		this.stage_text.SetActive(false);
		this.stage_select_move = 1;
		this.stage_select_menu.SetActive(true);
		// The panel is switched on but scaled to zero, so it is present in the hierarchy yet not
		// visible until its scale is changed elsewhere.
		this.stage_select_menu.transform.localScale = new Vector3(0f, 0f, 0f);
		GameObject gameObject = this.stage_clear.transform.Find("stage_name").gameObject;
		gameObject.SetActive(true);
		GameObject gameObject2 = this.stage_clear.transform.Find("Image").gameObject;
		gameObject2.SetActive(true);
		GameObject gameObject3 = this.stage_select_menu.transform.Find("button").gameObject;
		this.stage_start.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuButton, "bt_009", "png");

		// Splits the number into digits with the least significant first, so array[0] is the ones
		// digit. For 125 with a digit count of 3 this gives array = {5, 2, 1}.
		int num = start.Digit(menu.stage_clear_number);
		int num2 = menu.stage_clear_number;
		int[] array = new int[12];
		for (int i = 0; i < num; i++)
		{
			array[i] = num2 % 10;
			num2 /= 10;
		}
		float num3 = this.w / this.h;
		float num4 = this.wpos * 0.28f;
		float num5 = num4 / 316f * 102f;
		float num6 = 0f;
		float num7 = num4 / 334f * 82f;
		// Walks from slot num_4 down to num_1 and shows a slot only when the number has that many
		// digits, so the most significant digit is drawn first. Each digit is centred in a step of
		// num7/94*65: x moves half a step before the sprite is placed and half a step after it.
		for (int j = 3; j > -1; j--)
		{
			int num8 = j + 1;
			GameObject gameObject4 = gameObject.transform.Find("num_" + num8).gameObject;
			if (num > j)
			{
				num6 += num7 / 94f * 65f / 2f;
				gameObject4.transform.localPosition = new Vector3(num6, -(num7 * 0.15f), 0f);
				gameObject4.GetComponent<Image>().sprite = this.num_images_s[array[j]];
				gameObject4.SetActive(true);
				num6 += num7 / 94f * 65f / 2f;
			}
			else
			{
				gameObject4.SetActive(false);
			}
		}
		// The character record is '&'-separated. Field 1 is the displayed name, field 2 the
		// attribute code, and fields 4, 5, 6, 12 and 13 the skill texts for each level tier.
		string[] array2 = this.oll_chara_database[menu.player_chara_id].Split(new char[]
		{
			'&'
		});
		GameObject gameObject5 = this.stage_select_menu.transform.Find("chara_gegi").gameObject;
		GameObject gameObject6 = gameObject5.transform.Find("chara_name").gameObject;
		gameObject6.GetComponent<Text>().text = array2[1];
		// Only the first stage-data row is used. Its fields 2, 4/5, 6/7, 8/9 and 10 feed the stage
		// number, the three targets and the round image below.
		string[] array3 = this.set_stage_data[0].Split(new char[]
		{
			','
		});
		this.setup_data = string.Empty;
		// Keeps the last status row whose first field equals player_chara_id. If no row matches,
		// setup_data stays empty, the split gives one empty field, and reading array5[3] throws.
		for (int k = 0; k < menu.chara_data_count; k++)
		{
			if (menu.chara_database_status[k] != string.Empty)
			{
				string[] array4 = menu.chara_database_status[k].Split(new char[]
				{
					','
				});
				int num9 = int.Parse(array4[0]);
				if (num9 == menu.player_chara_id)
				{
					this.setup_data = menu.chara_database_status[k];
				}
			}
		}
		// Status fields as used here: 1 and 2 feed the skill gauge, 3 is the level compared
		// against the experience table and the tier thresholds, 4 is the experience amount, and 6
		// selects the name frame.
		string[] array5 = this.setup_data.Split(new char[]
		{
			','
		});
		int num10 = int.Parse(array5[3]);
		float num11 = float.Parse(array5[4]);
		int num12 = int.Parse(array5[6]);
		GameObject gameObject7 = this.stage_select_menu.transform.Find("emprical_num").gameObject;
		float num13 = 0f;
		// Finds the experience-table row whose first field is the level. If no row matches, the
		// fill stays 0; if several match, the last one wins.
		for (int l = 0; l < this.emprical_value_count; l++)
		{
			string[] array6 = menu.emprical_value[l].Split(new char[]
			{
				','
			});
			if (int.Parse(array6[0]) == num10)
			{
				// Fill = (f1 - (f2 - exp)) / f1. For f1 = 100, f2 = 250 and exp = 200 this is (100
				// - 50) / 100 = 0.5.
				float num14 = float.Parse(array6[1]) - (float.Parse(array6[2]) - num11);
				num13 = num14 / float.Parse(array6[1]);
			}
		}
		GameObject gameObject8 = gameObject5.transform.Find("gage_main").gameObject;
		// Level 200 forces a full bar. From 100 up, the max-style sprite is used with the computed
		// fill; below 100, the normal sprite is used.
		if (num10 == 200)
		{
			gameObject8.GetComponent<Image>().fillAmount = 1f;
			gameObject8.GetComponent<Image>().sprite = this.empirical_gagi_max_img;
		} else if (num10 >= 100) {
			gameObject8.GetComponent<Image>().fillAmount = num13;
			gameObject8.GetComponent<Image>().sprite = this.empirical_gagi_max_img;
		}
		else
		{
			gameObject8.GetComponent<Image>().fillAmount = num13;
			gameObject8.GetComponent<Image>().sprite = this.empirical_gagi_img;
		}
		GameObject gameObject9 = gameObject5.transform.Find("Image").gameObject;
		int num15 = int.Parse(array5[6]);
		// Frame 03 needs both level ≥ 100 and a positive field 6. Frame 02 needs only the positive
		// field, and frame 01 is used otherwise.
		if (num10 >= 100 && num15 > 0)
		{
			gameObject9.GetComponent<Image>().sprite = this.name_waku_03;
		}
		else if (num15 > 0)
		{
			gameObject9.GetComponent<Image>().sprite = this.name_waku_02;
		}
		else
		{
			gameObject9.GetComponent<Image>().sprite = this.name_waku_01;
		}
		num = start.Digit(num10);
		num2 = num10;
		array = new int[12];
		for (int m = 0; m < num; m++)
		{
			array[m] = num2 % 10;
			num2 /= 10;
		}
		// Level digits use a wider step s = num7/94*78*0.7, and x is set before each step.
		// Starting at -s for three digits gives positions -s, 0, s. Starting at -s/2 for two
		// digits gives -s/2, s/2. One digit sits at 0.
		if (num == 3)
		{
			num6 = -(num7 / 94f * 78f * 0.7f);
		}
		else if (num == 2)
		{
			num6 = -(num7 / 94f * 78f * 0.7f / 2f);
		}
		else
		{
			num6 = 0f;
		}
		for (int n = 2; n > -1; n--)
		{
			int num16 = n + 1;
			GameObject gameObject10 = gameObject7.transform.Find("num_" + num16).gameObject;
			if (num > n)
			{
				gameObject10.transform.localPosition = new Vector3(num6, -(num7 * 0.15f), 0f);
				gameObject10.GetComponent<Image>().sprite = this.num_images_s[array[n]];
				gameObject10.SetActive(true);
				num6 += num7 / 94f * 78f * 0.7f;
			}
			else
			{
				gameObject10.SetActive(false);
			}
		}
		// Fields 1 and 2 are stored on the instance as well as drawn, so they remain available
		// after this setup.
		this.database_charaRN = int.Parse(array5[1]);
		this.chara_requirement = int.Parse(array5[2]);
		GameObject gameObject11 = this.stage_select_menu.transform.Find("gia_data").gameObject;
		GameObject gameObject12 = gameObject11.transform.Find("gia").gameObject;
		gameObject12.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuChara, "skill_gage_01", "png");
		gameObject12.transform.localPosition = new Vector3(0f, 0f, 0f);
		GameObject gameObject13 = gameObject11.transform.Find("meter").gameObject;
		GameObject gameObject14 = gameObject11.transform.Find("icon").gameObject;
		gameObject13.SetActive(true);
		gameObject14.SetActive(true);
		// The 0.477 factors cancel down to chara_requirement / database_charaRN * 0.477. The meter
		// therefore runs from 0.187 at a requirement of 0 to 0.664 when the requirement equals
		// database_charaRN. For example, 50 / 100 gives 0.187 + 0.2385 = 0.4255.
		this.skill_gage_num = (float)this.chara_requirement * 0.477f / ((float)this.database_charaRN * 0.477f) * 0.477f;
		gameObject13.GetComponent<Image>().fillAmount = 0.187f + this.skill_gage_num;
		// Attribute codes 1 to 5 each select a matching icon and meter sprite. Any other code
		// leaves whatever sprites the objects already had.
		if (int.Parse(array2[2]) == 1)
		{
			gameObject14.GetComponent<Image>().sprite = this.attribute_image1;
			gameObject13.GetComponent<Image>().sprite = this.skill_gagi_img_1;
		}
		if (int.Parse(array2[2]) == 2)
		{
			gameObject14.GetComponent<Image>().sprite = this.attribute_image2;
			gameObject13.GetComponent<Image>().sprite = this.skill_gagi_img_2;
		}
		if (int.Parse(array2[2]) == 3)
		{
			gameObject14.GetComponent<Image>().sprite = this.attribute_image3;
			gameObject13.GetComponent<Image>().sprite = this.skill_gagi_img_3;
		}
		if (int.Parse(array2[2]) == 4)
		{
			gameObject14.GetComponent<Image>().sprite = this.attribute_image4;
			gameObject13.GetComponent<Image>().sprite = this.skill_gagi_img_4;
		}
		if (int.Parse(array2[2]) == 5)
		{
			gameObject14.GetComponent<Image>().sprite = this.attribute_image5;
			gameObject13.GetComponent<Image>().sprite = this.skill_gagi_img_5;
		}
		// Chooses the skill text by level tier and sets the icon column: 2 for level ≥ 100, 1 for
		// levels 25 to 99 (fields 5, 6 and 12), and 0 below 25 (field 4).
		string text = string.Empty;
		int num17 = 0;
		if (num10 >= 100)
		{
			text = array2[13];
			num17 = 2;
		} else if (num10 >= 75) {
			text = array2[12];
			num17 = 1;
		} else if (num10 >= 50) {
			text = array2[6];
			num17 = 1;
		} else if (num10 >= 25) {
			text = array2[5];
			num17 = 1;
		}else{
			text = array2[4];
		}

		int num18 = 0;
		// A text containing '@' holds two parts. Field 1 of the first part picks the icon kind,
		// and for kinds 2 and 3 the second part can promote the kind to 3.
		if (0 <= text.IndexOf("@"))
		{
			string[] array7 = text.Split(new char[]
			{
				'@'
			});
			string[] array8 = array7[0].Split(new char[]
			{
				','
			});
			// Maps codes to icon kinds as 1→4, 2→1, 3→2, 5→5 and 6→6. Any other code leaves the
			// kind at 0, so the icon below is not changed.
			if (int.Parse(array8[1]) == 1)
			{
				num18 = 4;
			}
			if (int.Parse(array8[1]) == 2)
			{
				num18 = 1;
				string[] array9 = array7[1].Split(new char[]
				{
					','
				});
				if (int.Parse(array9[1]) == 3)
				{
					num18 = 3;
				}
			}
			if (int.Parse(array8[1]) == 3)
			{
				num18 = 2;
				string[] array10 = array7[1].Split(new char[]
				{
					','
				});
				if (int.Parse(array10[1]) == 2)
				{
					num18 = 3;
				}
			}
			if (int.Parse(array8[1]) == 5)
			{
				num18 = 5;
			}
			if (int.Parse(array8[1]) == 6)
			{
				num18 = 6;
			}
		}
		else
		{
			// Single-part text uses the same 1→4, 2→1, 3→2 mapping. Any other value in field 1,
			// such as 4, is used as the kind unchanged.
			string[] array11 = text.Split(new char[]
			{
				','
			});
			num18 = int.Parse(array11[1]);
			if (int.Parse(array11[1]) == 1)
			{
				num18 = 4;
			}
			if (int.Parse(array11[1]) == 2)
			{
				num18 = 1;
			}
			if (int.Parse(array11[1]) == 3)
			{
				num18 = 2;
			}
			if (int.Parse(array11[1]) == 5)
			{
				num18 = 5;
			}
			if (int.Parse(array11[1]) == 6)
			{
				num18 = 6;
			}
		}
		GameObject gameObject15 = gameObject11.transform.Find("skill_icon").gameObject;
		if (num18 > 0)
		{
			// skill_icons holds three entries per kind, one per tier. Kind 3 at tier 2, for
			// example, gives index (3-1)*3+2 = 8.
			int num19 = (num18 - 1) * 3 + num17;
			gameObject15.GetComponent<Image>().sprite = this.skill_icons[num19];
		}
		gameObject15.SetActive(true);
		GameObject gameObject16 = this.stage_select_menu.transform.Find("item_set").gameObject;
		GameObject gameObject17 = this.stage_select_menu.transform.Find("item_box").gameObject;
		GameObject gameObject18 = gameObject17.transform.Find("item_set6").gameObject;
		// The first item slot always copies the sprite of item_set6. Slots 2 and 3 copy it only at
		// levels 30 and 50, and only while the matching item_slot_open flag is false; otherwise
		// they show item_slot_not and hide their boxes.
		GameObject gameObject19 = gameObject16.transform.Find("items_1").gameObject;
		gameObject19.GetComponent<Image>().sprite = gameObject18.GetComponent<Image>().sprite;
		GameObject gameObject20 = gameObject16.transform.Find("items_2").gameObject;
		if (num10 >= 30 && !menu.item_slot_open1)
		{
			gameObject20.GetComponent<Image>().sprite = gameObject18.GetComponent<Image>().sprite;
			this.item2_box.SetActive(true);
		}
		else
		{
			gameObject20.GetComponent<Image>().sprite = this.item_slot_not;
			this.item2_box.SetActive(false);
		}
		GameObject gameObject21 = gameObject16.transform.Find("items_3").gameObject;
		if (num10 >= 50 && !menu.item_slot_open2)
		{
			gameObject21.GetComponent<Image>().sprite = gameObject18.GetComponent<Image>().sprite;
			this.item3_box.SetActive(true);
		}
		else
		{
			gameObject21.GetComponent<Image>().sprite = this.item_slot_not;
			this.item3_box.SetActive(false);
		}
		// Only turns selection markers on for item sets 1 to 5 that have a positive item_setcheck
		// count; none are turned off here.
		for (int i = 1; i < 6; i++)
		{
			if (menu.item_setcheck[i] > 0)
			{
				gameObject17 = this.stage_select_menu.transform.Find("item_box").gameObject;
				gameObject18 = gameObject17.transform.Find("item_set" + i).gameObject;
				GameObject gameObject22 = gameObject18.transform.Find("select_c").gameObject;
				gameObject22.SetActive(true);
			}
		}
		// Stage data is drawn only when oll_play_stage has reached stage_clear_number. Otherwise
		// every target is hidden and the coming-soon notice is shown.
		if (this.oll_play_stage >= menu.stage_clear_number)
		{
			int num20 = 0;
			int[] array12 = new int[3];
			int num21 = 0;
			int[] array13 = new int[3];
			int num22 = 0;
			// Each target field that is non-empty and positive takes the next slot number. Type 1
			// targets are counted in num20, and the running count is stored at their slot in
			// array12; all other types are counted in num21 and array13.
			if (array3[4] != string.Empty && int.Parse(array3[4]) > 0)
			{
				if (int.Parse(array3[4]) == 1)
				{
					num20++;
					array12[num22] = num20;
				}
				else
				{
					num21++;
					array13[num22] = num21;
				}
				num22++;
			}
			if (array3[6] != string.Empty && int.Parse(array3[6]) > 0)
			{
				if (int.Parse(array3[6]) == 1)
				{
					num20++;
					array12[num22] = num20;
				}
				else
				{
					num21++;
					array13[num22] = num21;
				}
				num22++;
			}
			if (array3[8] != string.Empty && int.Parse(array3[8]) > 0)
			{
				if (int.Parse(array3[8]) == 1)
				{
					num20++;
					array12[num22] = num20;
				}
				else
				{
					num21++;
					array13[num22] = num21;
				}
				num22++;
			}

			// Redraws the stage-name digits from stage field 2, replacing the digits drawn from
			// stage_clear_number above, using the same layout.
			num = start.Digit(int.Parse(array3[2]));
			num2 = int.Parse(array3[2]);
			array = new int[12];
			for (int j = 0; j < num; j++)
			{
				array[j] = num2 % 10;
				num2 /= 10;
			}
			num6 = 0f;
			for (int j = 3; j > -1; j--)
			{
				int num24 = j + 1;
				GameObject gameObject23 = gameObject.transform.Find("num_" + num24).gameObject;
				if (num > j)
				{
					num6 += num7 / 94f * 65f / 2f;
					gameObject23.transform.localPosition = new Vector3(num6, -(num7 * 0.15f), 0f);
					gameObject23.GetComponent<Image>().sprite = this.num_images_s[array[j]];
					gameObject23.SetActive(true);
					num6 += num7 / 94f * 65f / 2f;
				}
				else
				{
					gameObject23.SetActive(false);
				}
			}

			// Sizes are derived from wpos: targets are a quarter of it wide, and the count text
			// unit is 8% of 80% of it. The first x is set by the slot count: 0 for one, -0.75 of a
			// width for two, and -1.125 of a width for three.
			float num25 = this.wpos * 0.8f;
			float num26 = this.h * 0.4f;
			float num27 = this.wpos * 0.25f;
			float num28 = this.wpos * 0.25f / 871f * 554f;
			int num29 = (int)(num25 * 0.08f);
			float num30 = -(num25 / 2f) + num27 / 2f;
			float num31 = 0f;
			if (num22 == 1)
			{
				num30 = 0f;
			}
			if (num22 == 2)
			{
				num30 = -(num27 * 0.75f);
			}
			if (num22 == 3)
			{
				num30 = -(num27 * 0.75f * 1.5f);
			}
			if (num21 == 1)
			{
				num31 = 0f;
			}
			if (num21 == 2)
			{
				num31 = -(num27 * 0.75f);
			}
			if (num21 == 3)
			{
				num31 = -(num27 * 0.75f * 1.5f);
			}
			// All targets share one row whose y is 0.491 of half the height.
			float num32 = this.h / 2f * 0.491f;
			for (int j = 0; j < num22; j++)
			{
				int num33 = j + 1;
				if (array12[j] > 0)
				{
					num27 = this.wpos / 1080f * 871f;
					num28 = this.wpos / 1080f * 554f;
				}
				else
				{
					num27 = this.wpos / 1080f * 871f;
					num28 = this.wpos / 1080f * 554f;
					// When any type 1 target exists, slots of other types are hidden and skipped
					// before x advances, so the type 1 targets alone are laid out side by side.
					if (num20 > 0)
					{
						this.stage_clear.transform.Find("target_" + num33).gameObject.SetActive(false);
						this.stage_clear.transform.Find("taget_text" + num33).gameObject.SetActive(false);
						continue;
					}
				}
				// Slot j reads its type from field 4+2j and its detail from the next field. The
				// detail's first '@' part selects a sprite and its second part is the count shown
				// beside it.
				int num34 = 4 + j * 2;
				GameObject gameObject24 = this.stage_clear.transform.Find("target_" + num33).gameObject;
				gameObject24.SetActive(true);
				gameObject24.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject24.transform.localPosition = new Vector3(num30, num32, 0f);
				if (array3[num34] == "1")
				{
					string[] array14 = array3[num34 + 1].Split(new char[]
					{
						"@"[0]
					});
					int num35 = int.Parse(array14[0]);
					gameObject24.GetComponent<RectTransform>().sizeDelta = new Vector2(this.wpos * 0.25f, this.wpos * 0.25f / 871f * 544f);
					gameObject24.GetComponent<Image>().sprite = this.tareget1_images[num35];
				}
				if (array3[num34] == "4")
				{
					string[] array15 = array3[num34 + 1].Split(new char[]
					{
						"@"[0]
					});
					int num36 = int.Parse(array15[0]);
					gameObject24.GetComponent<RectTransform>().sizeDelta = new Vector2(this.wpos * 0.25f, this.wpos * 0.25f / 871f * 544f);
					// Type 4 detail codes map to fixed sprite indices. Any code not listed falls
					// back to index 1.
					switch(num36){
						case 20:
							gameObject24.GetComponent<Image>().sprite = this.tareget4_images[3];
							break;
						case 21:
							gameObject24.GetComponent<Image>().sprite = this.tareget4_images[4];
							break;
						case 22:
							gameObject24.GetComponent<Image>().sprite = this.tareget4_images[6];
							break;
						case 23:
							gameObject24.GetComponent<Image>().sprite = this.tareget4_images[7];
							break;
						case 31:
							gameObject24.GetComponent<Image>().sprite = this.tareget4_images[5];
							break;
						case 30:
							gameObject24.GetComponent<Image>().sprite = this.tareget4_images[2];
							break;
						case 32:
							gameObject24.GetComponent<Image>().sprite = this.tareget4_images[8];
							break;
						case 33:
							gameObject24.GetComponent<Image>().sprite = this.tareget4_images[10];
							break;
						case 24:
							gameObject24.GetComponent<Image>().sprite = this.tareget4_images[9];
							break;
						default:
							gameObject24.GetComponent<Image>().sprite = this.tareget4_images[1];
							break;
					}
				}
				if (array3[num34] == "3")
				{
					string[] array16 = array3[num34 + 1].Split(new char[]
					{
						"@"[0]
					});
					int num37 = int.Parse(array16[0]);
					gameObject24.GetComponent<RectTransform>().sizeDelta = new Vector2(this.wpos * 0.25f, this.wpos * 0.25f / 871f * 544f);
					if (num37 == 1)
					{
						gameObject24.GetComponent<Image>().sprite = this.tareget3_images[1];
					}
					if (num37 == 2)
					{
						gameObject24.GetComponent<Image>().sprite = this.tareget3_images[2];
					}
				}
				if (array3[num34] == "2")
				{
					// The type 2 size is based on w, while the other types are sized from wpos.
					gameObject24.GetComponent<RectTransform>().sizeDelta = new Vector2(this.w * 0.25f, this.w * 0.25f / 871f * 544f);
					gameObject24.GetComponent<Image>().sprite = this.tareget2_images[0];
				}
				GameObject gameObject25 = this.stage_clear.transform.Find("taget_text" + num33).gameObject;
				gameObject25.SetActive(true);
				// The count label is a square 5 units across. It is placed 22% of a quarter wpos
				// to the right of the target and at 0.957 of the target's y.
				gameObject25.GetComponent<RectTransform>().sizeDelta = new Vector2((float)(num29 * 5), (float)(num29 * 5));
				if (array12[j] > 0)
				{
					// The step is num27*0.34375 with three or more slots and num27*0.4125
					// otherwise. With wpos = 1080, num27 is 871, so three slots advance by about
					// 299.4 each.
					if (num22 >= 3)
					{
						num30 += num27 * 0.275f + num27 * 0.25f * 0.275f;
					}
					else
					{
						num30 += num27 * 0.275f + num27 * 0.5f * 0.275f;
					}
					gameObject25.transform.localPosition = new Vector3(gameObject24.transform.localPosition.x + this.wpos * 0.25f * 0.22f, gameObject24.transform.localPosition.y * 0.957f, 0f);
				}
				else
				{
					if (num22 >= 3)
					{
						num30 += num27 * 0.275f + num27 * 0.25f * 0.275f;
					}
					else
					{
						num30 += num27 * 0.275f + num27 * 0.5f * 0.275f;
					}
					gameObject25.transform.localPosition = new Vector3(gameObject24.transform.localPosition.x + this.wpos * 0.25f * 0.22f, gameObject24.transform.localPosition.y * 0.957f, 0f);
				}
				string[] array17 = array3[num34 + 1].Split(new char[]
				{
					"@"[0]
				});
				int num38 = int.Parse(array17[1]);
				GameObject gameObject26 = gameObject25.transform.Find("Text").gameObject;
				gameObject26.GetComponent<Text>().text = string.Empty + num38;
			}
			// Hides the slots after the used ones, so with two targets only target_3 and
			// taget_text3 are turned off.
			for (int j = num22 + 1; j < 4; j++)
			{
				int num39 = j;
				GameObject gameObject27 = this.stage_clear.transform.Find("target_" + num39).gameObject;
				gameObject27.SetActive(false);
				GameObject gameObject28 = this.stage_clear.transform.Find("taget_text" + num39).gameObject;
				gameObject28.SetActive(false);
			}
			GameObject gameObject29 = this.stage_select_menu.transform.Find("round").gameObject;
			GameObject gameObject30 = gameObject29.transform.Find("round_img").gameObject;
			int num40 = 1;
			// The round sprite comes from stage field 10 when it is positive; otherwise index 1 is
			// used.
			if (array3[10] != string.Empty && int.Parse(array3[10]) > 0)
			{
				num40 = int.Parse(array3[10]);
			}
			gameObject30.GetComponent<Image>().sprite = this.round_image[num40];
			GameObject gameObject31 = this.stage_select_menu.transform.Find("coming_soon").gameObject;
			gameObject31.SetActive(false);
		}
		else
		{
			// With no stage data to show, all three target slots and their labels are hidden.
			for (int j = 1; j < 4; j++)
			{
				GameObject gameObject32 = this.stage_clear.transform.Find("target_" + j).gameObject;
				gameObject32.SetActive(false);
				GameObject gameObject33 = this.stage_clear.transform.Find("taget_text" + j).gameObject;
				gameObject33.SetActive(false);
			}
			GameObject gameObject34 = this.stage_select_menu.transform.Find("coming_soon").gameObject;
			gameObject34.SetActive(true);
		}
	}
}
