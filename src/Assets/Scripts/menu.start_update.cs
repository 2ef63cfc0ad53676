/*
 * Start, Update, the bottom-menu handler and the reply parser of the menu scene. Start measures
 * the screen, caches objects by name, loads asset bundles and CSV data, and falls back to bundled
 * data when nothing is saved or passed from title. It then opens home idle (menu_switch_num 4,
 * menu_switchcount 1), requests event data, and switches to stage select when start.gameout is 2.
 * Update resends failed posts, turns the gears, fades the BGM and dispatches on menu_switch_num to
 * one screen driver per frame. menu_button and menu_reply change that same state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class menu : MonoBehaviour
{
	//シーン開始時に一度だけ呼ばれる処理
	void Start ()
	{
		// wpos is the width of a 1080x1722 design area fitted to the screen. For 1080x1920,
		// 1080/1080*1722 = 1722 is not above 1920, so wpos stays 1080. For 1440x1800 the height
		// limits it: 1800/1722*1080 ≈ 1129.
		w = Screen.width;
		h = Screen.height;
		wpos = w;
		if (h < w / 1080f * 1722f) {
			wpos = h / 1722f * 1080f;
		}

		//名前で探すオブジェクト
		stage_start = GameObject.Find ("stage_start");
		stage_text = GameObject.Find ("stage_text");
		item_open = GameObject.Find ("item_open");
		item1_box = GameObject.Find ("item1_box");
		item2_box = GameObject.Find ("item2_box");
		item3_box = GameObject.Find ("item3_box");
		top_waku = GameObject.Find ("top_waku");
		event_life = GameObject.Find ("event_life");
		event_life_1 = GameObject.Find ("event_life_1");
		event_life_2 = GameObject.Find ("event_life_2");
		event_life_3 = GameObject.Find ("event_life_3");
		event_menutime_1 = GameObject.Find ("event_menutime_1");
		event_menut_ends = GameObject.Find ("event_menut_ends");
		event_end_ranking = GameObject.Find ("event_end_ranking");
		event_end_rankset = GameObject.Find ("event_end_rankset");
		event_message_apalne = GameObject.Find ("event_message_apalne");
		base_main = GameObject.Find ("base_main");
		base_main_text = base_main.GetComponent<Text> ();
		base_alpha = GameObject.Find ("base_alpha");
		base_title = GameObject.Find ("base_title");
		base_scroll = GameObject.Find ("base_scroll");
		pb_back_list1 = GameObject.Find ("pb_back_list1");
		pb_back_list2 = GameObject.Find ("pb_back_list2");
		skill_gage = GameObject.Find ("skill_gage");
		my_degrees_bars = GameObject.Find ("my_degrees_bars");
		rankup_checks = GameObject.Find ("rankup_checks");
		rankup_text = GameObject.Find ("rankup_text");
		rankup_entry = GameObject.Find ("rankup_entry");
		rankup_setpostion = GameObject.Find ("rankup_setpostion");
		itemget_effect02 = GameObject.Find ("itemget_effect02").GetComponent<ParticleSystem> ();
		//キャラ一覧と図鑑のページ印
		for (int i = 0; i < 50; i++) {
			// 50 slots each for the character list and the picture book.
			list_data [i] = menber_select.transform.Find ("list_" + (i + 1)).gameObject;
			pb_list_data [i] = picbook_setting.transform.Find ("list_" + (i + 1)).gameObject;
		}
		//設定のアイテム一覧の枠（setting_select(6)）
		for (int i = 0; i < 15; i++) {
			item_setIcon [i] = itemlist_set.transform.Find ("item_" + (i + 1)).gameObject;
		}
		// Runs here so the mail and event objects are cached before event_load further down.
		events_find ();

		//ステージ一覧のボタン（stage_num_1～40、タップはtouch_swipe_Eventが拾う）
		for (int mpn = 1; mpn < 41; mpn++) {
			// A 5-column grid spaced 0.18w: column (n-1)%5-2 runs from -2 to 2, and each row of
			// five drops by 0.18w. Stage 7 sits at x -0.18w, y 0.35h-0.18w. The collider size is
			// fixed at 95 whatever the screen size.
			GameObject stage_obj = stage_back_img.transform.Find ("stage_num_" + mpn).gameObject;
			stage_obj.transform.localPosition = new Vector3 ((((mpn - 1) % 5) - 2) * w * 0.18f, h * 0.35f - ((mpn - 1) / 5) * w * 0.18f, 0);
			stage_obj.GetComponent<BoxCollider> ().size = new Vector3 (95.0f, 95.0f, 5.0f);
			stage_obj.transform.Find ("Text").GetComponent<Text> ().text = string.Empty + mpn;
		}

		//アセットバンドル
		string path = Application.persistentDataPath + "/";
		assetBundleNewMenu = AssetBundle.LoadFromFile (path + "new_menu");
		assetBundleScout = AssetBundle.LoadFromFile (path + "scout");
		assetBundleEvents = AssetBundle.LoadFromFile (path + "events");
		assetBundleHakase = AssetBundle.LoadFromFile (path + "hakase");

		//データ
		load_csv (1);
		load_csv (2);
		load_csv (6);
		load_csv (22);
		load_csv_data ();
		// Keeps the number of experience rows read.
		emprical_value_count = emprical_load ();
		chara_dataload (0);
		// With no saved characters, the bundled list fills oll_chara_database from index 1 and
		// counts the rows.
		if (chara_count_max == 0) {
			//保存が無い時は同梱のキャラ一覧（CSV/chara_sets：id&名前&属性&…&スキル）
			string[] chara_sets = (Resources.Load ("CSV/chara_sets") as TextAsset).text.Trim ().Split ('\n');
			for (int i = 0; i < chara_sets.Length; i++) {
				oll_chara_database [i + 1] = chara_sets [i].Trim ();
				chara_count_max++;
			}
		}
		degree_save ();
		degree_dataload ();
		position_dataload ();
		// A nonzero gameout means the player came back from a stage; clearing player_datas makes
		// player_load skip and forces the server request below.
		if (start.gameout != 0) {
			//ステージの後はtitleの記録ではなくサーバーの記録（ギア・クリア数・ライフ）を受け取り直す
			start.player_datas = null;
		}
		player_load ();
		// Both requests need a uuid; without one the player values stay as player_load left them.
		if (start.player_datas == null && start.gameids != null) {
			//titleで引継ぎをしていない時はサーバーからプレイヤー情報とキャラ情報を受け取る
			Dictionary<string, string> post = new Dictionary<string, string> ();
			post.Add ("uuid", start.gameids);
			StartCoroutine (HttpPost ("https://game-server.example/setup/egios_returns/check_setup.php", post));
			StartCoroutine (HttpPost ("https://game-server.example/setup/returns/chara_datas.php", post));
		}
		// Loops over int.Parse(degreeS_count), so it has to run after the degree data is loaded
		// above.
		degree_load ();
		if (start.chara_datas == null) {
			//titleを通らずに来た時は同梱のキャラ情報
			start.chara_datas = "chara:" + (Resources.Load ("CSV/chara_status") as TextAsset).text.Trim ().Replace ("\r", "").Replace ("\n", "@");
		}
		chara_load ();

		music_setting ();
		//閉じて来た扉を開ける
		door_animation.door_anima = true;
		door_animation.Aselectnum = 1;
		menu_switch_num = 4;
		menu_switchcount = 1;
		open_mainset ();
		event_load ();
		// A retry replaces home idle with stage select (5, 10).
		if (start.gameout == 2) {
			//リトライ：ステージ選択へ
			menu_switch_num = 5;
			menu_switchcount = 10;
			moveTime = 0;
		}
	}

	//titleが受け取ったプレイヤー情報 "player:" 名前,gia,ライフ,アイテム,キャラ,クリア数,uuid,ID
	//レベルごとの経験値（CSV/emprical_value：レベル,必要量,累計）：読んだ数を返す（backup_menuもステージの前に読む）
	public static int emprical_load ()
	{
		// Each row is trimmed, which removes a trailing '\r'; it is static so that other scenes
		// can load the table too.
		string[] emprical_sets = (Resources.Load ("CSV/emprical_value") as TextAsset).text.Trim ().Split ('\n');
		for (int i = 0; i < emprical_sets.Length; i++) {
			emprical_value [i] = emprical_sets [i].Trim ();
		}
		return emprical_sets.Length;
	}

	/// <summary>
	/// Reads the text between the first and second ':' as comma fields by position; field 6 is
	/// skipped and field 7 is the transfer ID.
	/// </summary>
	private void player_load ()
	{
		if (start.player_datas == null) {
			return;
		}
		string[] player_set = start.player_datas.Split (':') [1].Split (',');
		player_name = player_set [0];
		player_coin = int.Parse (player_set [1]);
		player_life = int.Parse (player_set [2]);
		player_item = int.Parse (player_set [3]);
		player_chara_id = int.Parse (player_set [4]);
		//ホームのキャラと影（チーム変更と同じ画像）
		Sprite chara_sp = GetSpriteFromAssetBundle (date_get.assetBundleCharaS [player_chara_id], "chara_" + player_chara_id.ToString ("000") + "_01", "png");
		chara_data.GetComponent<Image> ().sprite = chara_sp;
		chara_syado.GetComponent<Image> ().sprite = chara_sp;
		stage_clear_situation = int.Parse (player_set [5]);
		stage_clear_number = stage_clear_situation;
		main_id = main_id_set (player_set [7]);
		player_gatya = int.Parse (player_set [8]);	//スカウトチケット
		//持っているアイテム：id,数 を '@' 区切り（puzzle_mainの item_save: と同じ形）
		string item_datas = start.player_datas.Split (':') [2];
		// An empty item part means no items. "3,2@5,1" sets player_itemList[3] to 2 and [5] to 1.
		if (item_datas != string.Empty) {
			foreach (string item_data in item_datas.Split ('@')) {
				string[] item_set = item_data.Split (',');
				player_itemList [int.Parse (item_set [0])] = int.Parse (item_set [1]);
			}
		}
		setCoin_check ();
		//ログインボーナスはプレイヤー情報の後（先に加算済みのギアを受け取らないように）
		login_load ();
	}

	//引継ぎIDは暗号化して持つ（setting_select(7)の復号と同じ鍵）
	private string main_id_set (string id)
	{
		// An empty ID stays empty instead of being encrypted.
		if (id == string.Empty) {
			return string.Empty;
		}
		return EncryptRJ256 ("REPLACE_WITH_32_CHAR_IV_________", "REPLACE_WITH_32_CHAR_KEY________", id);
	}

	//称号と役職の一覧：保存が無い時は同梱のもの（CSV/degree_data, CSV/position_data：1行1件）を保存（save_startと同じ形）
	private void degree_save ()
	{
		// '\r' is removed before splitting so lines carry no carriage return. Each list is saved
		// only when no save exists, so existing saves are kept; the count is stored as a string.
		string[] degree_sets = (Resources.Load ("CSV/degree_data") as TextAsset).text.Trim ().Replace ("\r", "").Split ('\n');
		if (JsonSerializer.Load ("degree_datas") == null) {
			Dictionary<string, object> data = new Dictionary<string, object> ();
			data.Add ("degreeS_count", string.Empty + degree_sets.Length);
			data.Add ("degreeS_gets", string.Join ("%&", degree_sets));
			JsonSerializer.Save (data, "degree_datas");
		}
		if (JsonSerializer.Load ("position_datas") == null) {
			Dictionary<string, object> data = new Dictionary<string, object> ();
			data.Add ("position_gets", (Resources.Load ("CSV/position_data") as TextAsset).text.Trim ().Replace ("\r", "").Replace ("\n", "%&"));
			JsonSerializer.Save (data, "position_datas");
		}
	}

	//プレイヤーの称号・昇格試験の記録を受け取る（player_degree.php）と、称号一覧の項目
	private void degree_load ()
	{
		for (int i = 0; i < int.Parse (degreeS_count); i++) {
			// One bar per degree, degree_1 upward, each with button and Text children.
			degree_setbar [i] = degree_backimg.transform.Find ("degree_" + (i + 1)).gameObject;
			degree_setbutton [i] = degree_setbar [i].transform.Find ("button").gameObject;
			degree_settext [i] = degree_setbar [i].transform.Find ("Text").gameObject;
		}
		Dictionary<string, string> post = new Dictionary<string, string> ();
		post.Add ("uuid", start.gameids);
		StartCoroutine (HttpPost ("https://game-server.example/setup/egios_returns/player_degree.php", post));
	}

	void Update ()
	{
		//通信失敗画面で再送が押されたら送り直す
		if (timeout_check._url_count > 0) {
			if (timeout_check.time_out_move == 0) {
				timeout_check.time_out_move = 1;
			} else if (timeout_check.time_checkon == true) {
				for (var k = 0; k < timeout_check._url_count; k++) {
					returnPost (timeout_check._url_name [k], timeout_check._url_postDictJson [k]);
					timeout_check._url_name [k] = string.Empty;
					timeout_check._url_postDictJson [k] = string.Empty;
				}
				timeout_check._url_count = 0;
				timeout_check.time_out_move = 0;
				timeout_check.time_checkon = false;
			}
		}
		// 0.6 degrees a frame, in opposite directions.
		gear_1.transform.Rotate (new Vector3 (0, 0, 1), 0.6f);
		gear_3.transform.Rotate (new Vector3 (0, 0, 1), -0.6f);

		//BGMオフはフェードアウト、オンは再生
		if (volume_mute > 0) {
			if (player_bgm) {
				volume_mute = 0;
				music_setting ();
			} else {
				// While BGM is off, volume = volume_mute/30 falls each frame and the music stops
				// at 0; from 30 the fade takes 30 frames. Turning BGM back on mid-fade ends it
				// through music_setting at full volume.
				AudioSource.volume = volume_mute / 30f;
				volume_mute--;
				if (volume_mute == 0) {
					AudioSource.Stop ();
				}
			}
		}

		// Only one driver runs per frame; states not listed here do nothing in Update.
		switch (menu_switch_num) {
		case 4:
			//ホーム：ショップ（29～36,300）とスカウト（18～28,200）
			shopset ();
			chronicle_scout ();
			break;
		case 11:
			mall_setup ();
			break;
		case 5:
			chronicle_zone ();
			break;
		case 8:
			chara_lists ();
			break;
		case 13:
			rankup_postion ();
			break;
		case 18:
			chronicle_event ();
			break;
		case 50:
			setting ();
			break;
		case 2:
			login_bonus ();
			break;
		case 20:
			event_login_bonus ();
			break;
		case 3:
			news_drive ();
			break;
		case 556:
		case 557:
			ad_reward ();
			break;
		}
	}

	//ボトムメニュー（1 キャラ 3 ホーム 6 ステージ 50 設定）とステージ開始（5）
	public void menu_button (int selectnum)
	{
		// Tested before moveflag, because moveflag stays set while the shop is open and this
		// button has to close it.
		if (menu_switch_num == 4 && menu_switchcount == 31) {
			//ショップ表示中（moveflagが立ったまま）：29で閉じてホームへ
			menu_switchcount = 29;
			moveTime = 0;
			return;
		}
		if (moveflag) {
			return;
		}
		if (menu_switch_num == 4 && menu_switchcount == 1) {
			//2 ショップ 4 スカウト 5 メール
			if (selectnum == 2) { menu_switchcount = 300; moveTime = 0; }
			if (selectnum == 4) { menu_switchcount = 20; moveTime = 0; }
			if (selectnum == 5) { mails_openset (); mail_load (); }
			//7 昇格試験（rankup_postionの入力待ち1から）
			if (selectnum == 7) { menu_switch_num = 13; rankup_setcheck (); }
			//18 イベント（event_setのボタン：chronicle_eventの1から）
			if (selectnum == 18) { menu_switch_num = 18; menu_switchcount = 1; moveTime = 0; }
		}
		if (menu_switch_num == 5 && menu_switchcount == 12 && selectnum == 50) {
			//ステージ画面からも設定へ（close_noticeはback_menuswichs 12でステージに戻す）
			menu_switch_num = 4;
		}
		if (menu_switch_num == 4) {
			if (selectnum == 1) {
				//キャラ一覧：ステージ画面と同じくアイコンを並べる（戻り先はホーム）
				stage_charaChenge ();
				backup_menus = 0;
			}
			if (selectnum == 6) {
				menu_switch_num = 5;
				menu_switchcount = 10;
				moveTime = 0;
			}
			if (selectnum == 50) {
				back_menuswichs = menu_switchcount;
				setting_bar.SetActive (true);
				// The bar starts at x = w/2 + 0.45w, 1026 when w is 1080.
				setting_bar.transform.localPosition = new Vector3 (w / 2f + (w * 0.9f) / 2f, 0, 0);
				setting_alpha_sab.SetActive (true);
				menu_switch_num = 50;
				menu_switchcount = 501;
			}
		} else if (menu_switch_num == 5 && menu_switchcount == 12) {
			// Needs a chosen stage, and game_play blocks a second start while the data loads.
			if (selectnum == 5 && stage_select_num > 0 && !game_play) {
				//ステージ開始：データを受け取ってからsetup_managerへ
				game_play = true;
				load_end = 0;
				door_animation.door_anima = true;
				door_animation.Aselectnum = 2;
				Load_check (stage_select_num);
				menu_switchcount = 13;
			}
			if (selectnum == 3) {
				menu_switchcount = 9;
				moveTime = 0;
			}
		} else if (menu_switch_num == 50 && menu_switchcount == 50 && selectnum == 50) {
			menu_switchcount = 502;
		}
	}
	//サーバーの返事（接頭語のあと ':' 区切り）を各画面が待つ値へ
	private void menu_reply (string text)
	{
		// Every field is split on ':', so no value can contain a colon.
		string[] datas = text.Split (':');
		if (text.StartsWith ("stage_data:")) {
			//ステージの行と、ラウンド1～3の盤面（各9行）
			stage_data = datas [1];
			// Round r uses fields 2+9r to 10+9r (round 2: 11 to 19); the invisible targets follow
			// at 29 to 31.
			for (int r = 0; r < 3; r++) {
				int b = 2 + r * 9;
				stage_setdata [r] = datas [b];
				stage_movedata [r] = datas [b + 1];
				stage_adddata [r] = datas [b + 2];
				stage_backP_data [r] = datas [b + 3];
				stage_panel_setting [r] = datas [b + 4];
				stage_warp_set [r] = datas [b + 5];
				stage_panel_cover [r] = datas [b + 6];
				stage_item_pocket [r] = datas [b + 7];
				stage_takara_set [r] = datas [b + 8];
				invisible_target [r] = datas [29 + r];	//隠しターゲット（盤面のあとにラウンド1～3）
			}
			save_start (stage_select_num);
		}
		if (text.StartsWith ("player_degree:")) {
			//称号の記録（表示中@獲得1/0を&区切り）、昇格試験の状況、本日の挑戦、役職、試験のステージ
			player_degree_data = datas [1];
			rankup_clear_situation = datas [2];
			rankup_challenge_right = datas [3];
			player_rank = int.Parse (datas [4]);
			rankup_set_stage_data = datas [5];
			//表示中の称号（degree_setcheckと同じく称号バーに）
			int shown = int.Parse (player_degree_data.Split ('@') [0]);
			// The shown degree is a 1-based index into the "%&" list; 0 leaves the bar unchanged.
			// Field 1 is the text and field 4 the sprite suffix.
			if (shown > 0) {
				string[] datestext = degreeS_data.Split (new string[] { "%&" }, System.StringSplitOptions.None) [shown - 1].Split ('@');
				my_degrees_bars.transform.Find ("Text").GetComponent<Text> ().text = datestext [1];
				my_degrees_bars.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (date_get.assetBundleDegrr, "syougou_b_0" + datestext [4], "png");
				my_degrees_bars.SetActive (true);
			}
		}
		if (text.StartsWith ("player:")) {
			start.player_datas = text;
			player_load ();
		}
		if (text.StartsWith ("chara:")) {
			//Startで読んだ同梱のキャラ情報を置き換える
			System.Array.Clear (player_charaList, 0, player_charaList.Length);
			System.Array.Clear (charaList_box, 0, charaList_box.Length);
			start.chara_datas = text;
			chara_load ();
		}
		if (text.StartsWith ("player_name:")) {
			player_name = datas [1];
		}
		if (text.StartsWith ("push_check:")) {
			push_check = int.Parse (datas [1]);
		}
		if (text.StartsWith ("chara_select:")) {
			player_chara_id = int.Parse (datas [1]);
		}
		if (text.StartsWith ("life_check:")) {
			player_life = int.Parse (datas [1]);
		}
		if (text.StartsWith ("life_protection:")) {
			//ライフ全回復：ライフ数とギア残り
			player_life = int.Parse (datas [1]);
			player_coin = int.Parse (datas [2]);
			life_saves = true;
		}
		if (text.StartsWith ("life_gia_out:")) {
			player_coin = int.Parse (datas [1]);
		}
		if (text.StartsWith ("add_setup:")) {
			//引継ぎID（setting_select(7)が復号して表示する）
			main_id = main_id_set (datas [1]);
		}
		// Every reply also goes through events_reply.
		events_reply (text);
	}
}
