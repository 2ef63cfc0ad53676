/*
 * puzzle_main.Start sets up a puzzle stage from static menu fields: the stage row, the round
 * boards, set items, coins, life and the chosen character's status. When menu.stage_data is null,
 * opening_stage_set first fills those same static arrays from bundled resources, so the rest of
 * Start reads a single path. Start then sizes the panels from the screen, works out colours, items
 * and skill, pools panels and effects, and builds round one through new_stage_set.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class puzzle_main : MonoBehaviour
{
	//ステージ開始：画面サイズ、ステージ値、キャラ値、パネル確保、1ラウンド目の盤面
	void Start()
	{
		Application.targetFrameRate = 60;

		//画面とパネルの大きさ
		w = Screen.width;
		h = Screen.height;
		// A panel is a tenth of the width, and column i sits at (i-1)*bpW. With w 1080, bpW is 108
		// and column 3 is at 216.
		bpW = w / 10f;
		pW = bpW;
		Scale = pW;
		for (int i = 0; i < MAX_X; i++) {
			setPanelPos[i] = (i - 1) * bpW;
		}
		pc_w = w * 0.25f;
		pc_h = pc_w;

		//メニューを通らない初回のオープニング（title→setup_manager→speech_main）：同梱のステージ1、古いメニュー（backup_menu）：選んだステージ
		if (menu.stage_data == null) {
			opening_stage_set ();
		}

		//メニューから受け取ったステージ値
		string[] stage_start_data = menu.stage_data.Split(',');
		stage_id = int.Parse(stage_start_data[0]);
		flick_count = int.Parse(stage_start_data[3]);
		max_flick_count = flick_count;
		flick_flag = true;
		raund_set = int.Parse(stage_start_data[10]);
		stage_getbonus = int.Parse(stage_start_data[11]);
		string[] color_flags = stage_start_data[16].Split('@');
		int color_move = 1;
		// Each positive flag at position i adds colour i+1 from slot 1, then the rest of the slots
		// repeat those colours. "1@0@1@1" gives 1, 3, 4 in slots 1 to 3, color_move 4, slot 4 =
		// box[1] = 1 and slot 5 = box[2] = 3.
		for (int i = 0; i < color_flags.Length; i++) {
			if (color_flags[i] != string.Empty && int.Parse(color_flags[i]) > 0) {
				panel_color_box[color_move] = i + 1;
				color_move++;
			}
		}
		for (int i = color_move; i < panel_color_box.Length; i++) {
			panel_color_box[i] = panel_color_box[1 + (i - 1) % (color_move - 1)];
		}
		COLOR_SET = color_move;	//ステージの色数＋１
		select_stage_num = menu.stage_select_num;
		// The tutorial runs only on stage 1, when new_clear is 1 or op_setup is set.
		tutorial_mod = (stage_id == 1 && (menu.new_clear == 1 || start.op_setup)) ? 1 : 0;
		life_point_num = menu.player_life;
		//セットしたアイテム（メニューはid順）を落とす順に詰めて（case 313は0..setPlayerItem-1を読む）
		for (int i = 0; i < item_setcheck.Length; i++) {
			if (menu.item_setcheck[i] > 0) {
				item_setcheck[setPlayerItem] = menu.item_setcheck[i];
				setPlayerItem++;
			}
		}
		player_g = menu.player_coin;

		//スキル矢印の的（ラインのスキルだけが書く、爆弾（種類5）は空なら選んだパネル）
		for (int i = 0; i < skill_arrow_target.Length; i++) {
			skill_arrow_target[i] = string.Empty;
		}
		//スキル：範囲（種類,範囲,大きさ,時間,…）の100は選んだパネルを特殊パネルに（bome_dataSetUPでskill_type 1へ）：キャラ値が無い時（初回のオープニング）
		skill_type = 5;
		skill_detailed = "0,0,100,0,0";
		database_charaRN = 30;
		//キャラ値（id,ゲージの大きさ,requirement,level,exp,0,rankup）：メニューと同じ読み方
		for (int i = 0; i < menu.chara_data_count; i++) {
			if (menu.chara_database_status[i] != null && menu.chara_database_status[i] != string.Empty) {
				string[] chara_split = menu.chara_database_status[i].Split(',');
				if (int.Parse(chara_split[0]) == menu.player_chara_id) {
					setup_data_box = menu.chara_database_status[i];	//リザルトのレベル表示（獲得前）
					database_charaRN = int.Parse(chara_split[1]);
					chara_requirement = int.Parse(chara_split[2]);
					charaLevel = int.Parse(chara_split[3]);
					chara_exp = int.Parse(chara_split[4]);
					//キャラ一覧（id&名前&属性&種類&スキル…）：保存が無い時は同梱のCSV/chara_sets（メニューと同じ）
					chara_dataload (menu.player_chara_id);
					if (chara_database == null) {
						// Line id-1 is taken, since the file's first line is character 1: id 3
						// reads index 2.
						chara_database = (Resources.Load ("CSV/chara_sets") as TextAsset).text.Trim ().Split ('\n') [menu.player_chara_id - 1].Trim ();
					}
					string[] list_data = chara_database.Split ('&');
					chara_attribute = int.Parse (list_data [2]);
					chara_type = int.Parse (list_data [3]);
					//レベルごとのスキル（メニューの表示と同じ）
					skill_detailed = list_data [charaLevel >= 100 ? 13 : charaLevel >= 75 ? 12 : charaLevel >= 50 ? 6 : charaLevel >= 25 ? 5 : 4];
				}
			}
		}
		//今のレベルの経験値（レベル,必要量,累計）：リザルトのゲージ
		for (int i = 0; i < menu.emprical_value.Length; i++) {
			// Picks the row whose level field equals charaLevel as text and copies level, required
			// amount and running total.
			if (menu.emprical_value[i] != null && menu.emprical_value[i].Split(',')[0] == string.Empty + charaLevel) {
				string[] level_split = menu.emprical_value[i].Split(',');
				emprical_value[0] = int.Parse(level_split[0]);
				emprical_value[1] = int.Parse(level_split[1]);
				emprical_value[2] = int.Parse(level_split[2]);
			}
		}
		unique_type = chara_attribute;
		// Cast before dividing, so 15 out of 30 gives 0.5 rather than 0.
		skill_gage.transform.Find("meta").gameObject.GetComponent<Image>().fillAmount = (float)chara_requirement / database_charaRN;
		//タップで選ぶスキルのゲージ（画面の左下、登場で上がる）と確認（盤面の手前）：シーンではコライダー付き
		skill_gage.transform.localPosition = new Vector3(-(w * 0.5f - pc_w * 0.4f), -(h * 0.5f + pc_w * 0.5f), 0f);
		skill_gage.GetComponent<BoxCollider>();
		skill_check.transform.localPosition = new Vector3(0f, 0f, -6f);
		skill_check.transform.Find("skill_Yes").GetComponent<BoxCollider>();
		skill_check.transform.Find("skill_No").GetComponent<BoxCollider>();

		//パネル画像（クリア時に解放）
		assetBundlePanels = AssetBundle.LoadFromFile(Application.persistentDataPath + "/panels");

		//パネルの確保
		for (int i = 1; i < MAIN_PANEL; i++) {
			_instance[i] = Instantiate(panel, Panel_setting.transform);
			_instance[i].name = "panel" + i;
			_instance[i].GetComponent<BoxCollider>();
			panel_inImage[i] = _instance[i].transform.Find("Image").gameObject;
			_del_panel[i] = Instantiate(panel, del_Panel_setting.transform);
			_del_panel[i].name = "del_panel" + i;
			_bpanel[i] = Instantiate(set_bpanel, back_panel.transform);
			_bpanel_obj[i] = Instantiate(set_bpanel, back_set.transform);
			_bpanel_unit[i] = Instantiate(panel_unit, back_panel.transform);
			_eggmons_unit[i] = Instantiate(panel_unit, effect_setting.transform);
			_eggmons_unit[i].SetActive(false);
			combo_setdata[i] = Instantiate(combo_data, effect_setting.transform);
			combo_setdata[i].SetActive(false);
			setWave[i] = Instantiate(effectWave, effect_setting.transform);
			setWave[i].SetActive(false);
			setBrak[i] = Instantiate(break_effect, effect_setting.transform);
			setBrak[i].SetActive(false);
			setMowing[i] = Instantiate(grass_effect, effect_setting.transform);
			setMowing[i].SetActive(false);
			setMowing_sab[i] = Instantiate(grass_effect, effect_setting.transform);
			setMowing_sab[i].SetActive(false);
			noiseE_set[i] = Instantiate(noise_effect, effect_setting.transform);
			noiseE_set[i].SetActive(false);
			setFire[i] = Instantiate(fire_effect, effect_setting.transform);
			hitE_set[i] = Instantiate(hitEffect, effect_setting.transform);
			delE_set[i] = Instantiate(delEffect, effect_setting.transform);
			uniE_set[i] = Instantiate(uniqueEffect, effect_setting.transform);
			starE_set[i] = Instantiate(starEffect, effect_setting.transform);
			warpE_set[i] = Instantiate(warpEffect, effect_setting.transform);
			powrE_set[i] = Instantiate(powrEffect, effect_setting.transform);
			shotE_set[i] = Instantiate(shotEffect, effect_setting.transform);
			lightHE_set[i] = Instantiate(light_hitEffect, effect_setting.transform);
			warpunit_set[i] = Instantiate(warpunit_e, effect_setting.transform);
		}
		for (int i = 0; i < set_sp_bom.Length; i++) {
			set_sp_bom[i] = Instantiate(sp_bomEffect, effect_setting.transform);
		}
		for (int i = 0; i < hunmerE.Length; i++) {
			hunmerE[i] = Instantiate(bomEffect, effect_setting.transform);
		}
		for (int i = 0; i < ErekiBall_giapower.Length; i++) {
			ErekiBall_giapower[i] = Instantiate(shotEffect, effect_setting.transform);
			ErekiBall_giapower[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < _target_panel.Length; i++) {
			_target_panel[i] = Instantiate(panel, del_target_panel.transform);
			_target_panel[i].SetActive(false);
		}
		//宝箱
		for (int i = 0; i < takara_obj.Length; i++) {
			takara_img[i] = takara_obj[i].transform.Find("Image").gameObject;
			takara_get[i] = takara_obj[i].transform.Find("get").gameObject;
			takara_effect[i] = takara_obj[i].transform.Find("effect").gameObject;
			takara_text[i] = takara_obj[i].transform.Find("Text").gameObject;
		}
		//背景
		for (int i = 0; i < 3; i++) {
			backImage_set1[i] = Instantiate(backImage1, back_scroll.transform);
			backImage_set2[i] = Instantiate(backImage2, back_scroll.transform);
			backImage_set3[i] = Instantiate(backImage3, back_scroll.transform);
		}
		for (int i = 0; i < backImage_set3_pac.Length; i++) {
			backImage_set3_pac[i] = backImage_set3[i % 3].transform.Find("pac" + i);
		}
		//演出用オブジェクト
		for (int i = 0; i < ae_set.Length; i++) {
			ae_set[i] = attack_effect.transform.Find("ae" + (i + 1)).gameObject;
		}
		thrash = attack_effect.transform.Find("thrash").gameObject;
		stroke = attack_effect.transform.Find("stroke").gameObject;
		magic = attack_effect.transform.Find("magic").gameObject;
		serihu_i = serihu.transform.Find("Image").gameObject;
		serihu_t = serihu.transform.Find("Text").GetComponent<Text>();
		round_img = round_obj.transform.Find("Image").gameObject;
		ready_go = round_obj.transform.Find("ready_go").gameObject;
		flick_num = set_flick.transform.Find("Text").GetComponent<Text>();
		skill_settext = skill_setup.transform.Find("Text").gameObject;
		remaining_time = MAINCanvas.transform.Find("remaining_time").gameObject;
		remaining_time_num = remaining_time.transform.Find("Text").gameObject;
		life_effect = life_point.transform.Find("effect").gameObject;
		event_life_1 = event_life_point.transform.Find("life1").gameObject;
		event_life_2 = event_life_point.transform.Find("life2").gameObject;
		event_life_3 = event_life_point.transform.Find("life3").gameObject;
		event_life_effect = event_life_point.transform.Find("effect").gameObject;
		nakayosi = player_chara.transform.Find("nakayosi").gameObject;
		flick_text.text = string.Empty + flick_count;

		//隠しターゲットの盤面（ステージに無いラウンドは無し）
		for (int i = 0; i < menu.invisible_target.Length; i++) {
			if (string.IsNullOrEmpty(menu.invisible_target[i])) {
				// Joining MAX_Y empty strings gives MAX_Y-1 newlines, each turned into a zero row,
				// and one more row is appended; with MAX_Y 9 that makes 8+1 = 9 rows of nine
				// zeros.
				menu.invisible_target[i] = string.Join("\n", new string[MAX_Y]).Replace("\n", "0,0,0,0,0,0,0,0,0\n") + "0,0,0,0,0,0,0,0,0";
			}
		}

		//1ラウンド目の盤面（2ラウンド目以降と同じ組み立て）
		raund_clear_num = 0;
		// Runs with raund_clear_num 0 so round one is built the same way as later rounds.
		new_stage_set();
		MAINCanvas.SetActive(true);
		// Starts 0.2h above the top edge.
		stage_target_menu.transform.localPosition = new Vector3(0f, h / 2f + h * 0.2f, 0f);
		AudioSource.clip = Stage_BGM_D;
	}

	//同梱のステージ（CSV/stage_dataの行、CSV/stages/stageNの盤面：名前の行のあとに9行）をメニューの受け渡しの形へ
	void opening_stage_set ()
	{
		// A header line's index in names picks the menu array at the same index in into.
		string[] names = { "setdata", "movedata", "adddata", "backP_data", "panel_setting", "warp_set", "panel_cover", "item_pocket", "takara_set", "invisible_target" };
		string[][] into = { menu.stage_setdata, menu.stage_movedata, menu.stage_adddata, menu.stage_backP_data, menu.stage_panel_setting, menu.stage_warp_set, menu.stage_panel_cover, menu.stage_item_pocket, menu.stage_takara_set, menu.invisible_target };
		int now = -1;
		int r = 0;
		int[] round = new int[names.Length];	//同じ節がまた来たら次のラウンド
		// Cleared so a stage without that section leaves it empty, and Start then fills zeros.
		System.Array.Clear (menu.invisible_target, 0, menu.invisible_target.Length);
		if (menu.stage_select_num == 0) {
			menu.stage_select_num = 1;
		}
		// A header switches section and takes the next round for that header, so a second
		// "setdata" fills round 1. Other lines that start with a letter end the section, and
		// non-empty lines are appended with '\n'.
		foreach (string line in (Resources.Load ("CSV/stages/stage" + menu.stage_select_num) as TextAsset).text.Split ('\n')) {
			if (System.Array.IndexOf (names, line.Trim ()) >= 0) {
				now = System.Array.IndexOf (names, line.Trim ());
				r = round [now]++;
				into [now] [r] = string.Empty;
			} else if (line.Trim () != string.Empty && char.IsLetter (line.Trim () [0])) {
				now = -1;	//ほかの節（raund_target）の行は読まない
			} else if (now >= 0 && line.Trim () != string.Empty) {
				into [now] [r] += (into [now] [r] == string.Empty ? string.Empty : "\n") + line.Trim ();
			}
		}
		load_csv (1);
		// load_csv(1) fills stage_data, and its row becomes menu.stage_data, which Start splits
		// right after this returns.
		menu.stage_data = stage_data [menu.stage_select_num];
		menu.assetBundleBack = AssetBundle.LoadFromFile (Application.persistentDataPath + "/backs_001");
	}
}
