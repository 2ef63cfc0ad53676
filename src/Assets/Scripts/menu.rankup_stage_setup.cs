/*
 * Sets up the stage-select menu for a rank-up stage from several delimited string tables, then
 * shows or hides the menu's child objects to match the data. The player's row in
 * chara_database_status supplies setup_data_1, experience and strength, which choose the gauge,
 * name frame, the digits of setup_data_1, the skill icon and which item slots open. The
 * comma-separated rankup_set_stage_data supplies the stage number, up to three clear targets and a
 * round number, and postion_data supplies the title text. Sizes and positions scale from wpos and
 * h, and num_pos_x carries on from one row of digits into the next. It also writes puzzle_main's
 * event and rank-up fields and sets rankup_flag, so the call changes state outside this menu too.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class menu : MonoBehaviour {

	/// <summary>
	/// Fields are read by fixed index with int.Parse, so rankup_set_stage_data needs at least 11
	/// comma fields, and the player's status row needs at least 7; a short or non-numeric field
	/// throws and leaves the menu half built.
	/// </summary>
	void rankup_stage_setup(){
		stage_select_move = 1;
		stage_select_menu.SetActive (true);
		// At zero scale the menu is active but draws nothing until something scales it up.
		stage_select_menu.transform.localScale = new Vector3 (0f, 0f, 0f);

		puzzle_main.event_stageid = 0;
		puzzle_main.event_stages = 0;
		puzzle_main.event_types = 0;
		GameObject stage_select = stage_select_menu.transform.Find ("button").gameObject;
		stage_start.GetComponent <Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"Promotion_exam_start","png");
		
		GameObject stage_name = stage_clear.transform.Find ("stage_name").gameObject;	
		GameObject stage_name_flame = stage_clear.transform.Find ("Image").gameObject;
		stage_name_flame.SetActive (false);
		rankup_flag = true;
		// puzzle_main.rankup_stages wins when it is positive; otherwise the local choice is
		// written back. Example: rankup_stages 3 gives rankup_select 3, while rankup_stages 0 with
		// rankup_select 2 sets rankup_stages to 2.
		if (puzzle_main.rankup_stages > 0) {
			rankup_select = puzzle_main.rankup_stages;
		} else {
			puzzle_main.rankup_stages = rankup_select;
		}
		event_getcheck = 0;
		
		int kk_value;
		int kkv2_value;
		kk_value = stage_clear_number;
		int Digit_value = start.Digit (kk_value);
		kkv2_value = kk_value;
		int[] num_check = new int[12];
	
		// Splits the value into decimal digits, least significant first, using start.Digit as the
		// count: 1234 gives num_check {4,3,2,1}. The 12-slot array caps how many digits fit.
		for (int ii=0; ii<Digit_value; ++ii) {
			num_check[ii] = kkv2_value % 10;
			kkv2_value = kkv2_value / 10;
		}

		
		float wh_w_am = (float)(w / h);

		
		float wside_banner = (wpos * 0.28f);
		float pos_x = (wside_banner / 316) * 102;
		float num_pos_x = 0;
		
		// Sizes for digit layout come from a banner 28% of wpos wide: with wpos 1080, wside_banner
		// is 302.4 and num_pos_y about 74.25.
		float num_pos_y = (wside_banner / 334) * 82;
		
		
		
		// The character entry splits on '&': field 1 is the shown name, field 2 an attribute code,
		// and fields 4, 5, 6, 12 and 13 are skill strings.
		string[] oll_chara_database_ = oll_chara_database [player_chara_id].Split ('&');
		
		
		GameObject stage_sele_chara = stage_select_menu.transform.Find ("chara_gegi").gameObject;
		GameObject stage_sele_chara_name = stage_sele_chara.transform.Find ("chara_name").gameObject;
		stage_sele_chara_name.GetComponent<Text> ().text = oll_chara_database_ [1];
		
		// Fields used below: 2 is the stage number, 4/6/8 are target types each followed by an
		// "id@count" field, and 10 is the round number.
		string[] rankup_set_stage_ = rankup_set_stage_data.Split (',');
		
		setup_data = string.Empty;
		int temp_chara_id;
		// A linear scan where the last row whose first field equals player_chara_id wins. If no
		// row matches, setup_data stays empty, and reading setup_data_[3] then throws.
		for (int ii= 0; ii < chara_data_count; ii++){
			if(chara_database_status[ii] != string.Empty){
				string[] status_chara_set_2 = chara_database_status[ii].Split (',');
				temp_chara_id = int.Parse (status_chara_set_2[0]);
				if(temp_chara_id == player_chara_id){
					setup_data = chara_database_status[ii];
				}
			}
		}
		string[] setup_data_ = setup_data.Split (',');  
		
		int setup_data_1= 0;
		int setup_data_2= 0;
		
		setup_data_1 = int.Parse (setup_data_[3]);
		float now_ex = float.Parse (setup_data_[4]);
		setup_data_2 = int.Parse (setup_data_[6]);

		GameObject empirical_num = stage_select_menu.transform.Find ("emprical_num").gameObject;
		
		float empirical_value = 0.0f; 
		// Finds the row whose first column equals setup_data_1; column 1 is the span of the step
		// and column 2 its end. Example: span 100, end 500, now_ex 460 gives (100 - 40) / 100 =
		// 0.6. With no match the fill stays 0.
		for (int ec=0; ec < emprical_value_count; ec++){
			string[] empirical_value_ = emprical_value[ec].Split (',');
			if(int.Parse (empirical_value_[0]) == setup_data_1){
				float temp_value_1 = float.Parse (empirical_value_[1]) - (float.Parse (empirical_value_[2]) - now_ex);
				empirical_value = temp_value_1 / float.Parse (empirical_value_[1]);
			}
		}

		GameObject empirical_im = stage_sele_chara.transform.Find ("gage_main").gameObject;
		// Exactly 200 draws a full max-style bar; 100 and up keeps the max sprite but shows the
		// computed fraction.
		if (setup_data_1 == 200) {
			empirical_im.GetComponent<Image>().fillAmount = 1.0f;
			empirical_im.GetComponent<Image>().sprite = empirical_gagi_max_img;
		}else if(setup_data_1 >= 100){
			empirical_im.GetComponent<Image>().fillAmount = empirical_value;
			empirical_im.GetComponent<Image>().sprite = empirical_gagi_max_img;
		}else{
			empirical_im.GetComponent<Image>().fillAmount = empirical_value;
			empirical_im.GetComponent<Image>().sprite = empirical_gagi_img;
		}
		
		GameObject chara_ga_frim = stage_sele_chara.transform.Find ("Image").gameObject;
		int strength_value = int.Parse (setup_data_[6]);
		// Frame 03 needs both setup_data_1 of at least 100 and a positive strength; strength alone
		// gives 02, neither gives 01.
		if (setup_data_1 >= 100 && strength_value > 0) { 
			chara_ga_frim.GetComponent<Image>().sprite = name_waku_03;
		} else if (strength_value > 0) { 
			chara_ga_frim.GetComponent<Image>().sprite = name_waku_02;
		} else { 
			chara_ga_frim.GetComponent<Image>().sprite = name_waku_01;
		}
		
		kk_value = setup_data_1;
		
		Digit_value = start.Digit (kk_value);
		kkv2_value = kk_value;
		
		
		num_check = new int[12];
		
		for (int ii=0; ii<Digit_value; ++ii) {
			num_check[ii] = kkv2_value % 10;
			kkv2_value = kkv2_value / 10;
		}

		// Start offset centres the digits: each step is num_pos_y/94*78*0.7, about 43.1 when
		// num_pos_y is 74.25. Three digits start at -43.1 and land at -43.1, 0 and 43.1; two start
		// at -21.6.
		if (Digit_value == 3) {
			num_pos_x = -(num_pos_y / 94 * 78 * 0.7f);
		} else if (Digit_value == 2) {
			num_pos_x = -(num_pos_y / 94 * 78 * 0.7f/2);
		} else {
			num_pos_x = 0;
		}			
		
		// Runs from num_3 down to num_1, so the most significant digit is placed first, at the
		// leftmost x; slots above the digit count are hidden.
		for (int ii= 2; ii > -1; ii--) {
			int num_val = ii + 1;		
			GameObject jettest2 = empirical_num.transform.Find ("num_"+num_val).gameObject;

			if(Digit_value > ii){
				jettest2.transform.localPosition = new Vector3 (num_pos_x, -(num_pos_y * 0.15f), 0);
				jettest2.GetComponent<Image> ().sprite = num_images_s[num_check[ii]];
				jettest2.SetActive (true);
				num_pos_x += num_pos_y / 94 * 78 * 0.7f;;
			}else{
				jettest2.SetActive (false);
			}
		}
		
		database_charaRN = int.Parse (setup_data_[1]);
		chara_requirement = int.Parse (setup_data_[2]);
		
		GameObject gia_data = stage_select_menu.transform.Find ("gia_data").gameObject;
		GameObject gia = gia_data.transform.Find ("gia").gameObject;
		gia.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(assetBundleNewMenu,"new_event_12","png");
		gia.transform.localPosition = new Vector3 (wpos * 0.08f,0,0);
		GameObject meter = gia_data.transform.Find ("meter").gameObject;
		GameObject icon = gia_data.transform.Find ("icon").gameObject;

		// The 0.477 factors cancel down to (chara_requirement / database_charaRN) * 0.477.
		// Example: 5 of 10 gives 0.2385, so the meter fill is 0.4255; a full ratio gives 0.664.
		skill_gage_num = chara_requirement * 0.477f / (database_charaRN * 0.477f) * 0.477f;

		meter.GetComponent<Image> ().fillAmount = 0.187f + skill_gage_num;

		// Meter and icon are hidden here even though their sprites are still chosen below.
		meter.SetActive (false);
		icon.SetActive (false);
		
		// Attribute codes 1 to 5 each pick a matching icon and meter sprite; any other code leaves
		// the sprites as they were.
		if (int.Parse (oll_chara_database_ [2]) == 1) {
			icon.GetComponent<Image> ().sprite = attribute_image1;
			meter.GetComponent<Image> ().sprite = skill_gagi_img_1;
		}
		
		if (int.Parse (oll_chara_database_ [2]) == 2) {
			icon.GetComponent<Image> ().sprite = attribute_image2;
			meter.GetComponent<Image> ().sprite = skill_gagi_img_2;
		}
		
		if (int.Parse (oll_chara_database_ [2]) == 3) {
			icon.GetComponent<Image> ().sprite = attribute_image3;
			meter.GetComponent<Image> ().sprite = skill_gagi_img_3;
		}
		
		if (int.Parse (oll_chara_database_ [2]) == 4) {
			icon.GetComponent<Image> ().sprite = attribute_image4;
			meter.GetComponent<Image> ().sprite = skill_gagi_img_4;
		}
		
		if (int.Parse (oll_chara_database_ [2]) == 5) {
			icon.GetComponent<Image> ().sprite = attribute_image5;
			meter.GetComponent<Image> ().sprite = skill_gagi_img_5;
		}
		
		string new_skill = string.Empty;
		int new_str = 0;
		if (setup_data_1 >= 100) {
			new_skill = oll_chara_database_ [6];	
			new_str = 2;
		} else if (setup_data_1 >= 50) {
			new_skill = oll_chara_database_ [5];
			new_str = 1;
		} else {
			new_skill = oll_chara_database_ [4];
		}
		
		// Picks the skill string by setup_data_1: below 25 field 4, 25–49 field 5, 50–74 field 6,
		// 75–99 field 12, 100 and up field 13. new_str ends as 0 below 25, 1 from 25 to 99, and 2
		// from 100.
		if (setup_data_1 >= 100) {
			new_skill = oll_chara_database_ [13];	
			new_str = 2;
		} else if (setup_data_1 >= 75) {
			new_skill = oll_chara_database_ [12];	
			new_str = 1;
		} else if (setup_data_1 >= 50) {
			new_skill = oll_chara_database_ [6];	
			new_str = 1;
		} else if (setup_data_1 >= 25) {
			new_skill = oll_chara_database_ [5];
			new_str = 1;
		} else {
			new_skill = oll_chara_database_ [4];
		}
		
		int skill_id = 0;
		// A skill string holds "x,code" or two such parts joined by '@'. Codes map 1→4, 2→1, 3→2,
		// 5→5, 6→6, and the pairs 2 then 3 or 3 then 2 give 3. In the compound form an unlisted
		// first code leaves 0; in the simple form it keeps the raw code.
		if (new_skill.IndexOf ("@") >= 0) {
			string[] new_skills = new_skill.Split ('@');
			string[] new_skills2 = new_skills [0].Split (',');
			if (int.Parse (new_skills2 [1]) == 1)
				skill_id = 4;
			if (int.Parse (new_skills2 [1]) == 2) {
				skill_id = 1;
				string[] new_skills3 = new_skills [1].Split (',');
				if (int.Parse (new_skills3 [1]) == 3)
					skill_id = 3;
			}
			
			if (int.Parse (new_skills2 [1]) == 3) {
				skill_id = 2;
				string[] new_skills3 = new_skills [1].Split (',');
				if (int.Parse (new_skills3 [1]) == 2)
					skill_id = 3;
			}
			
			if (int.Parse (new_skills2 [1]) == 5)
				skill_id = 5;
			
			if (int.Parse (new_skills2 [1]) == 6)
				skill_id = 6;
			
		} else {
			string[] new_skills = new_skill.Split (',');
			skill_id = int.Parse (new_skills [1]);
			
			if (int.Parse (new_skills [1]) == 1)
				skill_id = 4;
			if (int.Parse (new_skills [1]) == 2)
				skill_id = 1;
			if (int.Parse (new_skills [1]) == 3)
				skill_id = 2;
			if (int.Parse (new_skills [1]) == 5)
				skill_id = 5;
			if (int.Parse (new_skills [1]) == 6)
				skill_id = 6;
		}
		
		GameObject skill_icon = gia_data.transform.Find ("skill_icon").gameObject;
		if (skill_id > 0) {
			// skill_icons holds three sprites per skill id, one per new_str tier: skill_id 3 with
			// new_str 2 uses index 8. With skill_id 0 the sprite is left unchanged.
			int skill_icon_wk = (skill_id - 1) * 3 + new_str;
			skill_icon.GetComponent<Image> ().sprite = skill_icons [skill_icon_wk];
		}
		skill_icon.SetActive (false);


		
		//アイテムセットの数の所
		GameObject item_set = stage_select_menu.transform.Find ("item_set").gameObject;
		
		GameObject item_box = stage_select_menu.transform.Find ("item_box").gameObject;
		GameObject integral_item_set6 = item_box.transform.Find ("item_set6").gameObject;
		
		
		GameObject integral_item_image = item_set.transform.Find ("items_1").gameObject;
		// Slot 1 always takes the sprite of item_box's item_set6.
		integral_item_image.GetComponent<Image> ().sprite = integral_item_set6.GetComponent<Image> ().sprite;
		
		
		GameObject integral_item_image2 = item_set.transform.Find ("items_2").gameObject;
		// Slot 2 opens only when setup_data_1 is at least 30 and item_slot_open1 is false;
		// otherwise it shows item_slot_not and its box is hidden. Slot 3 below works the same at
		// 50 with item_slot_open2.
		if (setup_data_1 >= 30 && !item_slot_open1) {
			integral_item_image2.GetComponent<Image> ().sprite = integral_item_set6.GetComponent<Image> ().sprite;
			item2_box.SetActive (true);
		} else {
			integral_item_image2.GetComponent<Image> ().sprite = item_slot_not;
			item2_box.SetActive (false);
		}
		
		GameObject integral_item_image3 = item_set.transform.Find ("items_3").gameObject;
		if (setup_data_1 >= 50 && !item_slot_open2) {
			integral_item_image3.GetComponent<Image> ().sprite = integral_item_set6.GetComponent<Image> ().sprite;
			item3_box.SetActive (true);
		} else {
			integral_item_image3.GetComponent<Image> ().sprite = item_slot_not;
			item3_box.SetActive (false);
		}
		
		// Marks each of item_set1 to item_set5 whose item_setcheck count is positive. Markers are
		// only switched on here, never off.
		for (int ii= 1; ii < 6; ii++) {
			if (item_setcheck [ii] > 0) {
				item_box = stage_select_menu.transform.Find ("item_box").gameObject;
				integral_item_set6 = item_box.transform.Find ("item_set" + ii).gameObject;
				GameObject set_c = integral_item_set6.transform.Find ("select_c").gameObject;
				set_c.SetActive (true);
				
				
			}
		}
		
		int stage_reward_num = 0;
		int[] stage_reward_num_arry = new int[3];
		int stage_reward_num2 = 0;
		int[] stage_reward_num_arry2 = new int[3];
		int stage_reward_flag_num = 0;
		// Each non-empty positive target type adds one to stage_reward_flag_num. Type 1 is also
		// counted in stage_reward_num and any other type in stage_reward_num2, each recorded at
		// the target's slot. Example: types "1","2","" give 2 targets, arry {1,0,0} and arry2
		// {0,1,0}.
		if (rankup_set_stage_ [4] != string.Empty && int.Parse(rankup_set_stage_ [4]) > 0){
			if (int.Parse(rankup_set_stage_ [4]) == 1) {
				stage_reward_num += 1;			
				stage_reward_num_arry[stage_reward_flag_num] = stage_reward_num;
			} else {
				stage_reward_num2 += 1;
				stage_reward_num_arry2[stage_reward_flag_num] = stage_reward_num2;
			}
			stage_reward_flag_num += 1;
		}
		if (rankup_set_stage_ [6] != string.Empty  && int.Parse(rankup_set_stage_ [6]) > 0){
			if (int.Parse(rankup_set_stage_ [6]) == 1) {
				stage_reward_num += 1;			
				stage_reward_num_arry[stage_reward_flag_num] = stage_reward_num;
			} else {
				stage_reward_num2 += 1;
				stage_reward_num_arry2[stage_reward_flag_num] = stage_reward_num2;
			}
		stage_reward_flag_num += 1;
		}		
		if (rankup_set_stage_ [8] != string.Empty  && int.Parse(rankup_set_stage_ [8]) > 0){
			if (int.Parse(rankup_set_stage_ [8]) == 1) {
				stage_reward_num += 1;			
				stage_reward_num_arry[stage_reward_flag_num] = stage_reward_num;
			} else {
				stage_reward_num2 += 1;
				stage_reward_num_arry2[stage_reward_flag_num] = stage_reward_num2;
			}			
			stage_reward_flag_num += 1;
		}
		// The stage number goes into stage_name's num_1 to num_4. num_pos_x is not reset, so these
		// digits continue from where the previous digits ended.
		kk_value = int.Parse(rankup_set_stage_ [2]);
		Digit_value = start.Digit (kk_value);
		kkv2_value = kk_value;
		
		num_check = new int[12];

		for (int ii=0; ii<Digit_value; ++ii) {
			num_check[ii] = kkv2_value % 10;
			kkv2_value = kkv2_value / 10;
		}
		
		for (int ii= 3; ii > -1; ii--) {
			int num_val = ii + 1;	
			GameObject jettest2 = stage_name.transform.Find ("num_"+num_val).gameObject;	
			
			if(Digit_value > ii){
				// Each shown digit takes a slot num_pos_y/94*65 wide, with half added before
				// placing it and half after, so it sits in the slot's centre.
				num_pos_x += num_pos_y / 94 * 65 /2;
				jettest2.transform.localPosition = new Vector3 (num_pos_x, -(num_pos_y * 0.15f), 0);
				jettest2.GetComponent<Image> ().sprite = num_images_s[num_check[ii]];
				jettest2.SetActive (true);
				num_pos_x += num_pos_y / 94 * 65 / 2;
			}else{
				jettest2.SetActive (false);
			}
		}
		
		stage_name.SetActive (false);
		stage_text.SetActive (true);
		string[] wr = {"%&"};
		// postion_data is split on the two-character separator "%&", and rankup_select counts from
		// 1, so it must be between 1 and the number of entries.
		string[] division = postion_data.Split(wr,System.StringSplitOptions.None);
		string[] division_ev_ev = division[rankup_select - 1].Split ('@');
		
		// Values 1 and 2 of la_chenge both read field 4 of the entry; any other value reads field
		// 1.
		if (start.la_chenge == 1) {
			stage_text.GetComponent<Text> ().text = "Promtion Exam\n【" + division_ev_ev [4] + "】";
		} else if (start.la_chenge == 2) {
			stage_text.GetComponent<Text> ().text = "升等測試\n【" + division_ev_ev [4] + "】";
		} else {
			stage_text.GetComponent<Text> ().text = "昇進試験\n【" + division_ev_ev [1] + "】";
		}
		
		float wide_banner = (wpos * 0.8f);
		float high_banner = (h * 0.4f);
		float mp_wbanner = wpos * 0.25f;
		float mp_hbanner = mp_wbanner / 871 * 554;
		
		// With wpos 1080 the banner is 864 wide, size_obje is 69, and each target text box is 345
		// square.
		int size_obje = (int)(wide_banner * 0.08f);	

		
		float pos_wp = -(wide_banner/2) + (mp_wbanner/2);
		float pos_lp = 0;
		
		
		// Starting x for the first target, with mp_wbanner still wpos*0.25: one target at 0, two
		// at -0.75 of it, three at -1.125. With wpos 1080 that is 0, -202.5 or -303.75.
		if (stage_reward_flag_num == 1) { pos_wp = 0;}
		if (stage_reward_flag_num == 2) { pos_wp = -(mp_wbanner * 0.75f);}
		if (stage_reward_flag_num == 3) { pos_wp = -(mp_wbanner * 0.75f * 1.5f);}
		
		if (stage_reward_num2 == 1) { pos_lp = 0;}
		if (stage_reward_num2 == 2) { pos_lp = -(mp_wbanner * 0.75f);}
		if (stage_reward_num2 == 3) { pos_lp = -(mp_wbanner * 0.75f * 1.5f);}
		
		// Every target shares this y, 49.1% of half the height.
		float chara_img_posy = (h / 2) * 0.491f;
		
		for (int ii=0; ii<stage_reward_flag_num; ii++) {
			int cl_num = ii + 1;
			if (stage_reward_num_arry [ii] > 0) {
				// Inside the loop mp_wbanner becomes wpos/1080*871, which is 871 at wpos 1080, and
				// that width sets the spacing step.
				mp_wbanner = wpos / 1080 * 871;
				mp_hbanner = wpos / 1080 * 554;
			} else {
				mp_wbanner = wpos / 1080 * 871;
				mp_hbanner = wpos / 1080 * 554;
			}
			
			// Target i reads its type from field 4+2i and its "id@count" data from the next field.
			int aa = 4 + (ii * 2);
			GameObject targets = stage_clear.transform.Find ("target_" + cl_num).gameObject;
			targets.SetActive (true);
			
			targets.transform.localScale = new Vector3 (1, 1, 1);
			targets.transform.localPosition = new Vector3 (pos_wp, chara_img_posy, 0);
			
			if (rankup_set_stage_ [aa] == "1") {
				string[] target_status_post2 = rankup_set_stage_ [aa + 1].Split ('@');
				int target_get_status_num2 = int.Parse (target_status_post2 [0]);
				
				// Targets are 25% of wpos wide with an 871:544 aspect: 270 by about 168.6 at wpos
				// 1080.
				targets.GetComponent<RectTransform>().sizeDelta = new Vector2 (wpos*0.25f, wpos*0.25f / 871 * 544);
				targets.GetComponent<Image> ().sprite = tareget1_images [target_get_status_num2];
			}
			
			// Type 4 maps ids 20–24 and 30–33 to fixed tareget4_images slots; any other id falls
			// back to slot 1.
			if (rankup_set_stage_ [aa] == "4") {
				string[] target_status_post2 = rankup_set_stage_ [aa + 1].Split ('@');

				int target_get_status_num2 = int.Parse (target_status_post2 [0]);
				targets.GetComponent<RectTransform>().sizeDelta = new Vector2 (wpos*0.25f, wpos*0.25f / 871 * 544);
				if(target_get_status_num2 == 20){
					targets.GetComponent<Image> ().sprite = tareget4_images [3];
				}else if(target_get_status_num2 == 21){
					targets.GetComponent<Image> ().sprite = tareget4_images [4];
				}else if(target_get_status_num2 == 22){
					targets.GetComponent<Image> ().sprite = tareget4_images [6];
				}else if(target_get_status_num2 == 23){
					targets.GetComponent<Image> ().sprite = tareget4_images [7];
				}else if(target_get_status_num2 == 31){
					targets.GetComponent<Image> ().sprite = tareget4_images [5];
				}else if(target_get_status_num2 == 30){
					targets.GetComponent<Image> ().sprite = tareget4_images [2];
				}else if(target_get_status_num2 == 32){
					targets.GetComponent<Image> ().sprite = tareget4_images [8];
				}else if(target_get_status_num2 == 33){
					targets.GetComponent<Image> ().sprite = tareget4_images [10];
				}else if(target_get_status_num2 == 24){
					targets.GetComponent<Image> ().sprite = tareget4_images [9];
				}else{
					targets.GetComponent<Image> ().sprite = tareget4_images [1];
				}
			}
			
			if (rankup_set_stage_ [aa] == "3") {
				string[] target_status_post2 = rankup_set_stage_ [aa + 1].Split ('@');
				int target_get_status_num2 = int.Parse (target_status_post2 [0]);
				
				targets.GetComponent<RectTransform>().sizeDelta = new Vector2 (wpos*0.25f, wpos*0.25f / 871 * 544);
				// Type 3 ids 1–3 index tareget3_images directly; other ids leave the sprite
				// unchanged.
				if (target_get_status_num2 == 1) {
					targets.GetComponent<Image> ().sprite = tareget3_images [1];
				}
				if (target_get_status_num2 == 2) {
					targets.GetComponent<Image> ().sprite = tareget3_images [2];
				}
				if (target_get_status_num2 == 3) {
					targets.GetComponent<Image> ().sprite = tareget3_images [3];
				}
			}
			
			//ターゲット２
			if (rankup_set_stage_ [aa] == "2") {
				// Unlike the other types, type 2 sizes from w rather than wpos.
				targets.GetComponent<RectTransform>().sizeDelta = new Vector2 (w*0.25f, w*0.25f / 871 * 544);
				targets.GetComponent<Image> ().sprite = tareget2_images [0];
			}	
			
			GameObject taget_text = stage_clear.transform.Find ("taget_text" + cl_num).gameObject;
			taget_text.SetActive (true);
			taget_text.GetComponent<RectTransform>().sizeDelta = new Vector2 (size_obje*5, size_obje*5);
			if (stage_reward_num_arry [ii] > 0) {
				
				if (stage_reward_flag_num >= 3) {
					// Advances the x for the next target: with mp_wbanner 871, the step is about
					// 299.4 for three targets and 359.3 for fewer. Two targets at wpos 1080
					// therefore sit at -202.5 and about 156.8.
					pos_wp += mp_wbanner * 0.275f + (mp_wbanner * 0.25f * 0.275f);
				} else {
					pos_wp += mp_wbanner * 0.275f + (mp_wbanner * 0.5f * 0.275f);
				}				
				
				// The text sits a fixed 5.5% of wpos to the right of its target, slightly below
				// it.
				taget_text.transform.localPosition = new Vector3 (targets.transform.localPosition.x + wpos*0.25f * 0.22f, targets.transform.localPosition.y  * 0.957f, 0);
			} else {
				
				if (stage_reward_flag_num >= 3) {
					pos_wp += mp_wbanner * 0.275f + (mp_wbanner * 0.25f * 0.275f);
				} else {
					pos_wp += mp_wbanner * 0.275f + (mp_wbanner * 0.5f * 0.275f);
				}
	
				taget_text.transform.localPosition = new Vector3 (targets.transform.localPosition.x + wpos*0.25f * 0.22f, targets.transform.localPosition.y  * 0.957f, 0);
			}
			
			string[] taget01 = rankup_set_stage_ [aa + 1].Split ('@');
			
			// The count after '@' is the number shown beside the target.
			int taget01_get = int.Parse (taget01 [1]);
			
			GameObject taget_text2 = taget_text.transform.Find ("Text").gameObject;

			taget_text2.GetComponent<Text> ().text = "" + taget01_get;
		}
		
		// Hides target slots from stage_reward_flag_num+1 up to 3: one target hides slots 2 and 3,
		// three hide none.
		for (int ii=stage_reward_flag_num+1; ii<4; ii++) {
			
			int cl_num = ii;
			GameObject targets = stage_clear.transform.Find ("target_" + cl_num).gameObject;
			targets.SetActive (false);
			GameObject taget_text = stage_clear.transform.Find ("taget_text" + cl_num).gameObject;
			taget_text.SetActive (false);
		}		
		GameObject round = stage_select_menu.transform.Find ("round").gameObject;
		GameObject round_img = round.transform.Find ("round_img").gameObject;
		int round_num = 1;
		// Round defaults to 1 when field 10 is empty or not positive; round_image must have an
		// entry at that index.
		if (rankup_set_stage_ [10] != string.Empty && int.Parse(rankup_set_stage_ [10]) > 0){
			round_num = int.Parse(rankup_set_stage_ [10]);
		}
		round_img.GetComponent<Image> ().sprite = round_image [round_num];
		
		GameObject llp = stage_select_menu.transform.Find ("coming_soon").gameObject;
		llp.SetActive (false);
	}

}
