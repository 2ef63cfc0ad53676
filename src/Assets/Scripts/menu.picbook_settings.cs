/*
 * Drives the character picture-book and the settings screens of the partial menu MonoBehaviour.
 * picbook_load fills one 16-slot grid page with icons, frames, numbers and names taken from
 * oll_chara_database and chara_database_status, and stores the page in picbook_select_list.
 * picbook_visible then uses that page to turn a tapped slot into a character number, and opens the
 * detail panel with level digits, skill tier, gauges and icons. The settings handlers switch
 * panels on and off and post the player's name and push-notification choice through HttpPost. The
 * shared menu_switchcount state decides which branch each button takes, for example 57 on the
 * takeover panel, 571 after setup and 50 at the settings root.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public partial class menu : MonoBehaviour {
	/// <summary>
	/// select_num is used as-is when menu_switchcount is 41, and the back target becomes 41.
	/// Otherwise it is a slot on the current page, so page 2, slot 3 gives 2*16+3 = 35, and the
	/// back target is 0. Nothing is shown unless player_charaList marks that character as owned.
	/// </summary>
	public void picbook_visible(int select_num){
		int num = select_num;
		if(menu_switchcount == 41){
			menu_backcount = 41;
		}else{
			num = picbook_select_list * 16 + select_num;
			menu_backcount = 0;
		}
		if(player_charaList[num]){
			GameObject standbyImg = picbook_elaborated.transform.Find("standing").gameObject;
			// charaselect_flag swaps the plain back button for the chara_ok and chara_back pair.
			// It is cleared here, so the next opening without the flag shows backButton again.
			if(charaselect_flag){
				GameObject StandingButton = picbook_elaborated.transform.Find("backButton").gameObject;
				StandingButton.SetActive(false);
				GameObject chara_ok = standbyImg.transform.Find("chara_ok").gameObject;
				chara_ok.SetActive(true);
				GameObject chara_back = picbook_elaborated.transform.Find("chara_back").gameObject;
				chara_back.SetActive(true);
				charaselect_flag = false;
			}else{
				GameObject StandingButton = picbook_elaborated.transform.Find("backButton").gameObject;
				StandingButton.SetActive(true);
				GameObject chara_ok = standbyImg.transform.Find("chara_ok").gameObject;
				chara_ok.SetActive(false);
				GameObject chara_back = picbook_elaborated.transform.Find("chara_back").gameObject;
				chara_back.SetActive(false);
			}
			if(player_se)chara_select01c.PlayOneShot(chara_select01c.clip);
			gear.SetActive(false);
			setmenu.SetActive(false);
			event_set.SetActive(false);
			menuImage1.SetActive(false);
			backImage1.SetActive(false);
			chara_data.SetActive(false);
			chara_syado.SetActive(false);
			// 592 marks the detail panel as open for the other handlers that read
			// menu_switchcount.
			menu_switchcount = 592;
			picbook_elaborated.SetActive(true);
			// Zero-pads the number to three digits: 7 gives "007", 42 gives "042" and 123 gives
			// "123". A value of 0 leaves the string empty. The result is used for sprite names and
			// for the "No." label.
			string chara_num = string.Empty;
			if(num >= 100){
				chara_num = string.Empty+num;
			}else if(num >= 10){
				chara_num = "0"+num;
			}else if(num > 0){
				chara_num = "00"+num;
			}
			// The '&' fields used below are 1 for the name, 2 for the skill type, 4 to 6 and 12 to
			// 13 for skill strings, and 8 to 10 and 14 to 15 for skill names.
			string[] data = oll_chara_database[num].Split('&');
			// Every non-empty record is checked, so the last record whose first comma field equals
			// num wins. If none matches, setup_data keeps the value it had from an earlier call.
			for(int i = 0;i < chara_data_count;i++){//プレイヤーの所持データ
				if(chara_database_status[i] != string.Empty){
					string[] dataString = chara_database_status[i].Split(',');
					int data_num = int.Parse(dataString[0]);//プレイヤーの上限解放キャラナンバー獲得
					if(data_num == num){//プレイヤー所持キャラナンバー
						setup_data = chara_database_status[i];//セットアップデータ出力
					}
				}
			}
			// ","[0] is the ',' character. Field 3 is read as the scout count and field 6 as the
			// limit-break value.
			string[] loadData = setup_data.Split(","[0]);//データ分解
			int heap_num = int.Parse(loadData[3]);//スカウト数獲得
			int limit_num = int.Parse(loadData[6]);//上限解放
			// Picks the frame tier: gold when limit-broken with a scout count of at least 100,
			// silver when only limit-broken, and normal otherwise.
			if(limit_num > 0 && heap_num >= 100){//上限解放状態でスカウトが100
				picbook_gia.GetComponent<Image>().sprite = backGear_g;
				standbyImg.GetComponent<Image>().sprite = standing_img_g;
			}else if(limit_num > 0){//上限解放状態
				picbook_gia.GetComponent<Image>().sprite = backGear_s;
				standbyImg.GetComponent<Image>().sprite = standing_img_s;
			}else{
				picbook_gia.GetComponent<Image>().sprite = backGear_n;
				standbyImg.GetComponent<Image>().sprite = standing_img_n;
			}
			GameObject chara_name = standbyImg.transform.Find("chara_name").gameObject;
			chara_name.GetComponent<Text>().text = data[1];
			GameObject chara_id = standbyImg.transform.Find("chara_id").gameObject;
			chara_id.GetComponent<Text>().text = "No."+chara_num;
			//キャラ画像
			GameObject charaPicImage = picbook_elaborated.transform.Find("chara_image").gameObject;
			Sprite testSprite = GetSpriteFromAssetBundle(date_get.assetBundleCharaS[num],"chara_"+chara_num+"_01","png");
			charaPicImage.GetComponent<Image>().sprite = testSprite;
			charaPicImage.GetComponent<SpriteRenderer>().sprite = testSprite;
			// The sprite bounds are multiplied by 100 and then scaled by wpos/1080, so the image
			// keeps its size relative to a 1080-wide layout. A wpos of 540 halves it.
			float charaObjectW = testSprite.bounds.size.x * 100;
			float charaObjectH = testSprite.bounds.size.y * 100;
			charaPicImage.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos/1080*charaObjectW,wpos/1080*charaObjectH);
			charaPicImage.transform.localScale = new Vector3(1.1f,1.1f,1f);
			//レベル
			GameObject levelsetnum = picbook_elaborated.transform.Find("lv_setnum").gameObject;
			// All three digit objects are hidden first, so only the digits placed below remain
			// visible.
			GameObject lvnum_1 = levelsetnum.transform.Find("num_1").gameObject;lvnum_1.SetActive(false);
			GameObject lvnum_2 = levelsetnum.transform.Find("num_2").gameObject;lvnum_2.SetActive(false);
			GameObject lvnum_3 = levelsetnum.transform.Find("num_3").gameObject;lvnum_3.SetActive(false);
			// Splits the scout count into digits, least significant first, so 123 becomes {3,2,1}.
			// The count returned by start.Digit bounds the loop.
			if(heap_num > 0){//スカウトスコア
				int digit = start.Digit(heap_num);//スカウト
				int value=heap_num;
				int[] digit_num = new int[5];
				for(int n = 0;n < digit;n++){
					digit_num[n] = value % 10;
					value /= 10;
				}
				// The start offset centres the row. Three digits start one step (wpos*0.035) to
				// the left, two digits half a step, and one digit at 0. Each placed digit then
				// moves the offset right by one step.
				float num_posi = 0;
				if(digit == 3){
					num_posi = -(wpos*0.035f);
				}else if(digit == 2){
					num_posi = -(wpos*0.035f/2);
				}else{
					num_posi = 0;
				}
				// n runs from 2 down to 0, so num_3 shows hundreds, num_2 tens and num_1 ones,
				// with the most significant digit leftmost. For 45 (two digits), num_3 is hidden,
				// num_2 shows 4 at -0.0175*wpos and num_1 shows 5 at +0.0175*wpos.
				for(int n = 2;n > -1;n--){
					int max_num = n+1;
					GameObject set_num = lvnum_1;
					if(max_num==3){
						set_num = lvnum_3;
					}
					if(max_num==2){
						set_num = lvnum_2;
					}
					if(max_num==1){
						set_num = lvnum_1;
					}
					if(digit > n){//スコア
						set_num.transform.localPosition = new Vector3(num_posi,0,0);
						set_num.GetComponent<Image>().sprite = num_images_s[digit_num[n]];
						set_num.SetActive(true);
						num_posi += wpos*0.035f;
					}else{
						set_num.SetActive(false);
					}
				}
			}
			//スカウト数
			GameObject setnum = standbyImg.transform.Find("setnum").gameObject;
			GameObject num_1 = setnum.transform.Find("num_1").gameObject;num_1.SetActive(false);
			GameObject num_2 = setnum.transform.Find("num_2").gameObject;num_2.SetActive(false);
			GameObject num_3 = setnum.transform.Find("num_3").gameObject;num_3.SetActive(false);
			GameObject OverScoutScore = standbyImg.transform.Find("OverScoutScore").gameObject;OverScoutScore.SetActive(false);
			// The over-scout score from chara_limit_data uses the same digit layout with a step of
			// w*0.039, and OverScoutScore is shown only when that score is positive.
			if(chara_limit_data[num] > 0){
				OverScoutScore.SetActive(true);
				int digit = start.Digit(chara_limit_data[num]);//スカウト
				int value=chara_limit_data[num];
				int[] digit_num = new int[5];
				for(int i = 0;i < digit;i++){
					digit_num[i] = value % 10;
					value /= 10;
				}
				float num_posi = 0;
				if(digit == 3){
					num_posi = -(w*0.039f);
				}else if(digit == 2){
					num_posi = -(w*0.039f/2);
				}else{
					num_posi = 0;
				}
				for(int n = 2;n > -1;n--){
					int max_num = n+1;
					GameObject set_num = num_1;
					if(max_num==3){
						set_num = num_3;
					}
					if(max_num==2){
						set_num = num_2;
					}
					if(max_num==1){
						set_num = num_1;
					}
					if(digit > n){//スコア
						set_num.transform.localPosition = new Vector3(num_posi,0,0);
						set_num.GetComponent<Image>().sprite = num_images_s[digit_num[n]];
						set_num.SetActive(true);
						num_posi += w*0.039f;
					}else{
						set_num.SetActive(false);
					}
				}
			}
			//スキルレベル
			GameObject skill_level = standbyImg.transform.Find("skill_level").gameObject;
			GameObject skill_type = standbyImg.transform.Find("skill_type").gameObject;
			// skill_t from data[2] chooses the attribute sprites further down. Only values 1 to 5
			// are handled, and any other value leaves the sprites that were already set.
			int skill_t = int.Parse(data[2]);
			GameObject level_text = skill_type.transform.Find("Text").gameObject;
			level_text.GetComponent<Text>().text = "×"+loadData[1];
			//スキルレベルにより表示変更
			string skill_num = string.Empty;
			string skill_name = "名称";
			string skill_level_text = string.Empty;
			int GIA_attribute_count = 0;//GIA種類代入
			// Sets the skill tier from the scout count: 100 or more is MAX, using data[13] and
			// data[15]; 75 is tier 4, 50 is tier 3 and 25 is tier 2; below that is tier 1, using
			// data[4] and data[8]. GIA_attribute_count becomes 2 at MAX, 1 for tiers 2 to 4 and
			// stays 0 at tier 1. For example, 60 scouts gives data[6], data[10], "3" and 1.
			if(heap_num >= 100){
				skill_num = data[13];
				skill_name = data[15];
				skill_level_text = "MAX";
				GIA_attribute_count = 2;//マックス状態
			}else if(heap_num >= 75){
				skill_num = data[12];
				skill_name = data[14];
				skill_level_text = "4";
				GIA_attribute_count = 1;
			}else if(heap_num >= 50){
				skill_num = data[6];
				skill_name = data[10];
				skill_level_text = "3";
				GIA_attribute_count = 1;
			}else if(heap_num >= 25){
				skill_num = data[5];
				skill_name = data[9];
				skill_level_text = "2";
				GIA_attribute_count = 1;
			}else{
				skill_num = data[4];
				skill_name = data[8];
				skill_level_text = "1";
			}
			string skill_names = string.Empty;
			skill_names = skill_name;
			//経験値状況
			float now_value = 0;//現在の必要経験値
			if(emprical_value[heap_num-1] != string.Empty){
				string[] empiricalLoad = emprical_value[heap_num-1].Split(',');
				now_value = float.Parse(empiricalLoad[2]);//現在値整数取得
			}
			float need_value = float.Parse(loadData[4]);//現在の必要経験値
			float max_need_value = float.Parse(loadData[6]);//次の必要経験値
			//大体の割合
			float emp_num = 0;
			// Finds the row whose first field equals the scout count and computes emp_num =
			// (initial - (current - need_value)) / initial. With initial 100, current 80 and need
			// 30, the step is 50, the requirement is 50 and the fill is 0.5. With no matching row,
			// the fill stays 0.
			for(int e = 0;e < emprical_value_count;e++){
				string[] empiricalLoad = emprical_value[e].Split(',');
				if(int.Parse(empiricalLoad[0]) == heap_num){
					float 初期値 = float.Parse(empiricalLoad[1]);//初期値
					float 現在値 = float.Parse(empiricalLoad[2]);//現在値
					float 段階数値 = 現在値-need_value;//スコアに応じた取得量をさげ
					float 必要量 = 初期値-段階数値;//必要量
					emp_num = 必要量/初期値;//大体
				}
			}
			GameObject level_gage = picbook_elaborated.transform.Find("level_gage").gameObject;
			GameObject meter = level_gage.transform.Find("empirical_value").gameObject;
			if(heap_num == 200){
				meter.GetComponent<Image>().fillAmount = 1;
				meter.GetComponent<Image>().sprite = empirical_gagi_max_img;
			}
			// From 100 scouts up the max gauge sprite is used, and below that the normal one; both
			// branches set the fill to emp_num.
			if(heap_num >= 100){
				meter.GetComponent<Image>().fillAmount = emp_num;
				meter.GetComponent<Image>().sprite = empirical_gagi_max_img;
			}else{
				meter.GetComponent<Image>().fillAmount = emp_num;
				meter.GetComponent<Image>().sprite = empirical_gagi_img;
			}
			int GIA_num = 0;
			// A skill string containing '@' holds two comma-separated entries, and field 1 of each
			// is a type code. The first code maps as 1 to 4, 2 to 1, 3 to 2, 5 to 5 and 6 to 6. A
			// first code of 2 with a second code of 3, or 3 with 2, gives 3. Any other first code
			// leaves GIA_num at 0, so no icon is set.
			if(0 <= skill_num.IndexOf("@")){//2列スキル判別
				string[] tandem_skill = skill_num.Split('@');
				string[] skill_1 = tandem_skill[0].Split(',');
				if(int.Parse(skill_1[1]) == 1){
					GIA_num = 4;
				}
				if(int.Parse(skill_1[1]) == 2){
					GIA_num = 1;
					string[] skill_2 = tandem_skill[1].Split(',');
					if(int.Parse(skill_2[1]) == 3){
						GIA_num = 3;
					}
				}
				if(int.Parse(skill_1[1]) == 3){
					GIA_num = 2;
					string[] skill_2 = tandem_skill[1].Split(',');
					if(int.Parse(skill_2[1]) == 2){
						GIA_num = 3;
					}
				}
				if(int.Parse(skill_1[1]) == 5){
					GIA_num = 5;
				}
				if(int.Parse(skill_1[1]) == 6){
					GIA_num = 6;
				}
			}else{//単列スキル
				// A single entry starts from its own code and is remapped the same way (1 to 4, 2
				// to 1, 3 to 2). Codes such as 4 therefore pass through unchanged.
				string[] tandem_skill = skill_num.Split(',');
				GIA_num = int.Parse(tandem_skill[1]);
				if(int.Parse(tandem_skill[1]) == 1){
					GIA_num = 4;
				}
				if(int.Parse(tandem_skill[1]) == 2){
					GIA_num = 1;
				}
				if(int.Parse(tandem_skill[1]) == 3){
					GIA_num = 2;
				}
				if(int.Parse(tandem_skill[1]) == 5){
					GIA_num = 5;
				}
				if(int.Parse(tandem_skill[1]) == 6){
					GIA_num = 6;
				}
			}
			skill_level.GetComponent<Text>().text = skill_names;
			//get gage
			GameObject gia_data = standbyImg.transform.Find("gia_data").gameObject;
			GameObject meterage = gia_data.transform.Find("meter").gameObject;
			GameObject giaiconimage = gia_data.transform.Find("icon").gameObject;
			// The 0.49 factors cancel, so the gauge is requirement/capacity*0.49 on top of a 0.18
			// base. With a capacity of 10 and a requirement of 5, the fill is 0.18+0.245 = 0.425,
			// and a full requirement reaches 0.67.
			database_charaRN = int.Parse(loadData[1]);//対応蓄積値獲得
			chara_requirement = int.Parse(loadData[2]);//スキル蓄積量獲得
			skill_gage_num = chara_requirement*0.49f/(database_charaRN*0.49f)*0.49f;
			meterage.GetComponent<Image>().fillAmount = 0.18f+skill_gage_num;
			//種属性
			if(skill_t == 1){
				skill_type.GetComponent<Image>().sprite = skill_type_img1;
				meterage.GetComponent<Image>().sprite = meter_img1;
				giaiconimage.GetComponent<Image>().sprite = attribute_image1;
			}
			if(skill_t == 2){
				skill_type.GetComponent<Image>().sprite = skill_type_img2;
				meterage.GetComponent<Image>().sprite = meter_img2;
				giaiconimage.GetComponent<Image>().sprite = attribute_image2;
			}
			if(skill_t == 3){
				skill_type.GetComponent<Image>().sprite = skill_type_img3;
				meterage.GetComponent<Image>().sprite = meter_img3;
				giaiconimage.GetComponent<Image>().sprite = attribute_image3;
			}
			if(skill_t == 4){
				skill_type.GetComponent<Image>().sprite = skill_type_img4;
				meterage.GetComponent<Image>().sprite = meter_img4;
				giaiconimage.GetComponent<Image>().sprite = attribute_image4;
			}
			if(skill_t == 5){
				skill_type.GetComponent<Image>().sprite = skill_type_img5;
				meterage.GetComponent<Image>().sprite = meter_img5;
				giaiconimage.GetComponent<Image>().sprite = attribute_image5;
			}
			GameObject skill_icon = standbyImg.transform.Find("skill_icon").gameObject;
			if(GIA_num > 0){
				// skill_icons holds three entries per GIA_num, indexed by the tier offset. For
				// example, GIA_num 2 at MAX gives (2-1)*3+2 = 5.
				int skill_num2 = (GIA_num-1)*3+GIA_attribute_count;
				skill_icon.GetComponent<Image>().sprite = skill_icons[skill_num2];
			}
		}
	}
	/// <summary>
	/// Fills slots chara_list1 to chara_list16 with characters 16*nums+1 onward, so page 1 shows 17
	/// to 32. A nums of -1 resets to page 0 and always uses pb_back_list1. Otherwise pb_back_list2
	/// is used when chara_pics_type is 1.
	/// </summary>
	private void picbook_load(int nums) {
		GameObject PicBookMaskSetting = picbook_setting.transform.Find("mask_set").gameObject;
		int picBookNum = 16 * nums + 1;
		picbook_select_list = nums;
		if(nums == -1){
			picBookNum = 1;
			picbook_select_list = 0;
		}
		for(int i = 1;i < 17;i++){
			GameObject Go_PicBookPattern;
			if(nums == -1){
				Go_PicBookPattern = pb_back_list1.transform.Find("chara_list"+i).gameObject;
			}else if(chara_pics_type == 1){
				Go_PicBookPattern = pb_back_list2.transform.Find("chara_list"+i).gameObject;
			}else{
				Go_PicBookPattern = pb_back_list1.transform.Find("chara_list"+i).gameObject;
			}
			string chara_num = string.Empty;
			if(picBookNum >= 100){
				chara_num = string.Empty+picBookNum;
			}else if(picBookNum >= 10){
				chara_num = "0"+picBookNum;
			}else if(picBookNum > 0){
				chara_num = "00"+picBookNum;
			}
			string[] data = new string[10];
			Go_PicBookPattern.SetActive(true);
			// Slots past chara_count_max are hidden, but the loop still sets their icon and frame.
			// The '&' split is applied only to rows that contain '&'.
			if(chara_count_max >= picBookNum){
				if(0 <= oll_chara_database[picBookNum].IndexOf("&")){
					data = oll_chara_database[picBookNum].Split('&');
				}
			}else{
				Go_PicBookPattern.SetActive(false);
			}
			// Same last-match lookup as the detail view. When no record matches, setup_data still
			// holds the previous slot's or call's value.
			for(int n = 0;n < chara_data_count;n++){//プレイヤーの所持データ
				if(chara_database_status[n] != string.Empty){
					string[] dataString = chara_database_status[n].Split(',');
					int data_num = int.Parse(dataString[0]);//プレイヤーの上限解放キャラナンバー獲得
					if(data_num == picBookNum){//プレイヤー所持キャラナンバー
						setup_data = chara_database_status[n];//セットアップデータ出力
					}
				}
			}
			string[] loadData = setup_data.Split(","[0]);//データ分解
			//キャラコマ写真画像
			Sprite test_set = GetSpriteFromAssetBundle(assetBundleChara,"charaicon_"+chara_num+"_02","jpg");
			if(player_charaList[picBookNum]){
				test_set = GetSpriteFromAssetBundle(assetBundleChara,"charaicon_"+chara_num+"_01","jpg");
			}
			GameObject Go_PicBookPattern_Image = Go_PicBookPattern.transform.Find("Image").gameObject;
			Go_PicBookPattern_Image.GetComponent<Image>().sprite = test_set;
			//上限解放処理
			GameObject Go_PicBookPattern_waku = Go_PicBookPattern.transform.Find("waku").gameObject;
			int heap_num = int.Parse(loadData[3]);//スカウト数獲得
			// Here the frame tier uses chara_limit_data as the limit-break test, instead of the
			// record field used in the detail view.
			if(chara_limit_data[picBookNum] > 0 && heap_num >= 100){//マックスでかつ上限解放していたら
				Go_PicBookPattern_waku.GetComponent<Image>().sprite = icon_waku_g;
			}else if(chara_limit_data[picBookNum] > 0){
				Go_PicBookPattern_waku.GetComponent<Image>().sprite = icon_waku_s;
			}else{
				Go_PicBookPattern_waku.GetComponent<Image>().sprite = icon_waku_n;
			}
			GameObject number = Go_PicBookPattern.transform.Find("number").gameObject;
			number.GetComponent<Text>().text = "No."+chara_num;
			GameObject names = Go_PicBookPattern.transform.Find("names").gameObject;
			// Unowned characters show "？？？" in place of their name.
			if(player_charaList[picBookNum]){
				names.GetComponent<Text>().text = data[1];
			}else{
				names.GetComponent<Text>().text = "？？？";
			}
			//スコア
			GameObject setnum = Go_PicBookPattern.transform.Find("setnum").gameObject;
			GameObject num_1 = setnum.transform.Find("num_1").gameObject;num_1.SetActive(false);
			GameObject num_2 = setnum.transform.Find("num_2").gameObject;num_2.SetActive(false);
			GameObject num_3 = setnum.transform.Find("num_3").gameObject;num_3.SetActive(false);
			//オーバースコア
			if(chara_limit_data[picBookNum] > 0){
				int overScore = chara_limit_data[picBookNum];
				int digit = start.Digit(overScore);//スカウト
				int value=overScore;
				int[] digit_num = new int[5];
				for(int n = 0;n < digit;n++){
					digit_num[n] = value % 10;
					value /= 10;
				}
				float num_posi = 0;
				if(digit == 3){
					num_posi = -(w*0.039f);
				}else if(digit == 2){
					num_posi = -(w*0.039f/2);
				}else{
					num_posi = 0;
				}
				for(int n = 2;n > -1;n--){//Scoreを分離して生成
					int max_num = n+1;
					GameObject set_num = num_1;
					if(max_num==3){
						set_num = num_3;
					}
					if(max_num==2){
						set_num = num_2;
					}
					if(max_num==1){
						set_num = num_1;
					}
					if(digit > n){//スコア
						set_num.transform.localPosition = new Vector3(num_posi,0,0);
						set_num.GetComponent<Image>().sprite = num_images_s[digit_num[n]];
						set_num.SetActive(true);
						num_posi += w*0.039f;
					}else{
						set_num.SetActive(false);
					}
				}
			}
			// Moves to the next character number for the next slot.
			picBookNum++;
		}
	}
	/// <summary>
	/// Sets menu_switch_num to 4 only when it is not already positive.
	/// </summary>
	public void life_setCancel(){
		if(menu_switch_num > 0){
			
		}else{
			menu_switch_num = 4;
		}
	}
	/// <summary>
	/// 1 turns notifications on and 2 turns them off. The chosen button turns white and the other
	/// grey, and info_switch and push_check (1 or 2) are set before the post. Any other value does
	/// nothing.
	/// </summary>
	public void info_select_chenge(int selects){
		ColorBlock cbs;
		GameObject on_this = info_set.transform.Find("on").gameObject;
		GameObject off_this = info_set.transform.Find("off").gameObject;
		if(selects == 1){//オン
			cbs = on_this.GetComponent<Button>().colors;
			cbs.normalColor = new Color(1f, 1f, 1f);
			on_this.GetComponent<Button>().colors = cbs;
			cbs = off_this.GetComponent<Button>().colors;
			cbs.normalColor = new Color(0.3372549f, 0.3372549f, 0.3372549f);
			off_this.GetComponent<Button>().colors = cbs;
			info_switch = true;
			push_check = 1;
			// The first path is kept only on Android when start.amazon_check is 1. Other Android
			// builds and all other platforms switch to the main_returns path.
			string urla = "https://game-server.example/setup/returns/push_check.php";
			if(Application.platform == RuntimePlatform.Android){
				if(start.amazon_check != 1){
					urla = "https://game-server.example/setup/main_returns/push_check.php";
				}
			}else{
				urla = "https://game-server.example/setup/main_returns/push_check.php";
			}
			Dictionary<string,string> post = new Dictionary<string, string>();
			post.Add("uuid" , string.Empty + start.gameids);
			string strs = string.Empty;
			post.Add("push_check" , string.Empty + push_check);
			// HttpPost runs as a coroutine, so this method returns and the UI has already changed
			// before the request finishes.
			StartCoroutine(HttpPost(urla, post));
		}
		if(selects == 2){//オフ
			cbs = on_this.GetComponent<Button>().colors;
			cbs.normalColor = new Color(0.3372549f, 0.3372549f, 0.3372549f);
			on_this.GetComponent<Button>().colors = cbs;
			cbs = off_this.GetComponent<Button>().colors;
			cbs.normalColor = new Color(1f, 1f, 1f);
			off_this.GetComponent<Button>().colors = cbs;
			info_switch = false;
			push_check = 2;
			string urla = "https://game-server.example/setup/returns/push_check.php";
			if(Application.platform == RuntimePlatform.Android){
				if(start.amazon_check != 1){
					urla = "https://game-server.example/setup/main_returns/push_check.php";
				}
			}else{
				urla = "https://game-server.example/setup/main_returns/push_check.php";
			}
			Dictionary<string,string> post = new Dictionary<string, string>();
			post.Add("uuid" , string.Empty + start.gameids);
			post.Add("push_check" , string.Empty + push_check);
			StartCoroutine(HttpPost(urla, post));
		}
	}
	/// <summary>
	/// At 52 it saves the typed name, returns to state 50, posts the name and closes the panel. At
	/// 57 it runs player_number_setup and moves to 571. The first branch sets 50, so the two never
	/// both run in one call.
	/// </summary>
	public void setting_setOK(){
		if(menu_switchcount == 52){
			if(player_se)decide04.PlayOneShot(decide04.clip);
			// The name is read from the Text child that displays the input, not from an InputField
			// property.
			GameObject InputText = InputField.transform.Find("Text").gameObject;
			player_name = InputText.GetComponent<Text>().text;
			menu_switchcount = 50;
			//ネーム登録へ
			string urla = "https://game-server.example/setup/returns/player_name_chenge.php";
			if(Application.platform == RuntimePlatform.Android){
			if(start.amazon_check != 1){
				urla = "https://game-server.example/setup/main_returns/player_name_chenge.php";
			}
			}else{
				urla = "https://game-server.example/setup/main_returns/player_name_chenge.php";
			}
			Dictionary<string,string> post = new Dictionary<string, string>();
			post.Add("uuid" , string.Empty + start.gameids);
			post.Add("name" , string.Empty + player_name);
			StartCoroutine(HttpPost(urla, post));
			//後処理
			setting_setup.SetActive(false);
			setting_alpha.SetActive(false);
			setting_alpha_sab.SetActive(true);
			GameObject close_b = setting_bar.transform.Find("close_b").gameObject;
			close_b.SetActive(true);
		}
		if(menu_switchcount == 57){//セットアップ
			player_number_setup();
			menu_switchcount = 571;
		}
	}
	/// <summary>
	/// The close sound always plays, but only state 571 goes back to 57 and hides return_set.
	/// </summary>
	public void setting_back(){
		if(player_se)popup_close01.PlayOneShot(popup_close01.clip);
		if(menu_switchcount == 571){
			menu_switchcount = 57;
			return_set.SetActive(false);
		}
	}
	/// <summary>
	/// The panel is sized as if 1722 tall on a 1080-wide base. If the screen is shorter than that,
	/// it is fitted to 90% of h and text_size shrinks with it. With w 1080 and h 1600, setu_mask_w
	/// becomes 1440 and text_size about 903.
	/// </summary>
	public void setting_setchenge(){
		float text_size = w;
		float setu_mask_w = w/1080f*1722f;
		float hoseigenn = 0;
		if(h < w/1080f*1722f){
			hoseigenn = 1;
			setu_mask_w = h*0.9f;
			text_size = h*0.9f/1722f*1080f;
		}
		GameObject names;
		GameObject setting_ok = setting_setup.transform.Find("setting_ok").gameObject;
		GameObject setting_close = setting_setup.transform.Find("setting_close").gameObject;
		GameObject setting_cancel = setting_setup.transform.Find("setting_cancel").gameObject;
		if(player_se)setting_list.PlayOneShot(setting_list.clip);
		//positions管理
		float names_position_posi = 0;//バーのポジション
		InputField.SetActive(false);
		// The first label starts near the top edge: half of 60% of the mask, less 7.5% of that.
		// Each later row moves down by multiples of text_size*0.075.
		names_position_posi = setu_mask_w*0.6f/2-setu_mask_w*0.075f*0.6f;
		//タイトル調整
		names = setting_setup.transform.Find("Text").gameObject;
		names.GetComponent<Text>().text = "Takeover setting";
		setting_setup.SetActive(true);
		names = setting_setup.transform.Find("setup_text").gameObject;
		// la_chenge 1 selects English, 2 traditional Chinese, and any other value Japanese. The
		// same choice is made for the password heading.
		if(start.la_chenge == 1){
			names.GetComponent<Text>().text = "Create your password with 8 characters or less\n";
			names.GetComponent<Text>().text += "Your ID will be displayed after registration\nKeep your ID and password created";
		}else if(start.la_chenge == 2){
			names.GetComponent<Text>().text = "請設定8個字元以內的密碼\n";
			names.GetComponent<Text>().text += "請妥善保管您設定的密碼";
		}else{
			names.GetComponent<Text>().text = "8文字以内のパスワードを設定してください\n";
			names.GetComponent<Text>().text += "設定したパスワードは保管してください";
		}
		names_position_posi -= text_size*0.075f*1.5f*1.5f;
		names.transform.localPosition = new Vector3(0,names_position_posi,0);
		names.SetActive(true);
		menu_switchcount = 57;
		// When main_id is set, it is decrypted with DecryptRJ256 and shown under the "～ID～"
		// heading, which pushes the password row further down.
		if(main_id != string.Empty){
			string sendKey = "REPLACE_WITH_32_CHAR_IV_________";//エンコードキー（main_id_setと同じ組）
			string sendSeed = "REPLACE_WITH_32_CHAR_KEY________";
			string encText = main_id;
			string decText = DecryptRJ256(sendKey, sendSeed , encText);
			names_position_posi -= text_size*0.075f+text_size*0.075f/2+text_size*0.075f/2;
			names = setting_setup.transform.Find("titletext1").gameObject;
			names.GetComponent<Text>().text = "～ID～";
			names.transform.localPosition = new Vector3(0,names_position_posi,0);
			names.SetActive(true);
			names_position_posi -= text_size*0.075f+text_size*0.075f/2;
			names = setting_setup.transform.Find("titletext3").gameObject;
			names.GetComponent<Text>().text = decText;
			names.transform.localPosition = new Vector3(0,names_position_posi,0);
			names.SetActive(true);
			set_userpass.gameObject.SetActive(false);
		}
		names_position_posi -= text_size*0.075f+text_size*0.05f/2+text_size*0.075f/2;
		names = setting_setup.transform.Find("titletext2").gameObject;
		if(start.la_chenge == 1){
			names.GetComponent<Text>().text = "～ password ～";
		}else if(start.la_chenge == 2){
			names.GetComponent<Text>().text = "～ 密碼 ～";
		}else{
			names.GetComponent<Text>().text = "～パスワード～";
		}
		names.transform.localPosition = new Vector3(0,names_position_posi,0);
		names.SetActive(true);
		names_position_posi -= text_size*0.1f/2+text_size*0.075f/2;
		InputField_pass.SetActive(true);
		InputField_pass.transform.localPosition = new Vector3(0,names_position_posi,0);
		// set_userpass is shown again here whether or not the ID block hid it above.
		set_userpass.gameObject.SetActive(true);
		setting_ok.SetActive(true);
		setting_close.SetActive(false);
		set_useradd.gameObject.SetActive(true);
		// The OK and close buttons sit at the bottom edge, mirroring the top offset of half of 60%
		// of the mask.
		setting_ok.transform.localPosition = new Vector3(0,-(setu_mask_w*0.6f/2),0);
		setting_close.transform.localPosition = new Vector3(0,-(setu_mask_w*0.6f/2),0);
		itemlist_set.SetActive(false);
		setting_cancel.SetActive(true);
	}
	/// <summary>
	/// State 588 closes the rule screen, resets its localized title and moves to 58. State 571
	/// hides return_set and reopens setting_select(7) from state 50. Any other state tears down
	/// every settings panel, input and label and returns to 50.
	/// </summary>
	public void setting_setCancel(){
		if(player_se)popup_close01.PlayOneShot(popup_close01.clip);
		if(menu_switchcount == 588){//ルール説
			base_main.SetActive(false);
			base_alpha.SetActive(false);
			GameObject tlt = base_title.transform.Find("Text").gameObject;
			// The Japanese title is set first and then overwritten when la_chenge is 1 or 2.
			tlt.GetComponent<Text>().text = "ルール説明";
			if(start.la_chenge == 1){
				tlt.GetComponent<Text>().text = "Rule explanation";
			}
			if(start.la_chenge == 2){
				tlt.GetComponent<Text>().text = "規則解釋";
			}
			menu_switchcount = 58;
		}else if(menu_switchcount == 571){//セットアップ
			return_set.SetActive(false);
			moveTime = 1f;
			menu_switchcount = 50;
			// moveTime and menu_switchcount are set before setting_select(7), so that call sees
			// the settings root state.
			setting_select(7);
		}else{
			picbook_setting.SetActive(false);
			base_setting.SetActive(false);
			base_main.SetActive(false);
			base_alpha.SetActive(false);
			setting_alpha_sab.SetActive(true);
			setting_alpha.SetActive(false);
			GameObject BGMs = setting_setup.transform.Find("setting_bgm").gameObject;
			BGMs.SetActive(false);
			GameObject Ses = setting_setup.transform.Find("setting_se").gameObject;
			Ses.SetActive(false);
			InputField_add.SetActive(false);
			InputField_pass.SetActive(false);
			moveTime = 1f;
			menu_switchcount = 50;
			setting_setup.SetActive(false);
			itemlist_set.SetActive(false);
			GameObject close_b = setting_bar.transform.Find("close_b").gameObject;
			close_b.SetActive(true);
			GameObject on_sets = info_set.transform.Find("on").gameObject;
			on_sets.SetActive(false);
			GameObject off_sets = info_set.transform.Find("off").gameObject;
			off_sets.SetActive(false);
			GameObject names = setting_setup.transform.Find("setup_text").gameObject;
			names.SetActive(false);
			names = setting_setup.transform.Find("titletext1").gameObject;
			names.SetActive(false);
			names = setting_setup.transform.Find("titletext2").gameObject;
			names.SetActive(false);
			names = setting_setup.transform.Find("titletext3").gameObject;
			names.SetActive(false);
			names = setting_setup.transform.Find("titletext4").gameObject;
			names.SetActive(false);
			names = setting_setup.transform.Find("titletext5").gameObject;
			names.SetActive(false);
		}
	}
}
