/*
 * Runs the mail, news, scout, login-bonus, ad-reward and event screens of the menu. events_find
 * caches their objects by name, and each *_load method posts the player's uuid through an HttpPost
 * coroutine. events_reply turns the server's prefixed replies into fields and flags that the
 * per-frame drivers read. Update calls news_drive for menu_switch_num 3 and ad_reward for 556 and
 * 557. Replies and buttons move between screens by writing menu_switch_num, menu_switchcount and
 * moveTime. menu_reply passes every reply on to events_reply, and each prefix there is tested on
 * its own, so one text is checked against all of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class menu : MonoBehaviour
{
	//メール・スカウト画面の名前で探すオブジェクト
	private void events_find ()
	{
		// Called once from Start. GameObject.Find only returns active objects, so every one of
		// these must be active in the scene at that point.
		mail_list = GameObject.Find ("mail_list");
		mail_setscroll = GameObject.Find ("mail_setscroll");
		mail_title = GameObject.Find ("mail_title");
		mail_mains = GameObject.Find ("mail_mains");
		mail_main_text = GameObject.Find ("mail_main_text");
		mail_message = GameObject.Find ("mail_message");
		mail_announce = GameObject.Find ("mail_announce");
		mail_announce_mains = GameObject.Find ("mail_announce_mains");
		center_gia1 = GameObject.Find ("center_gia1");
		center_gia2 = GameObject.Find ("center_gia2");
		center_gia3 = GameObject.Find ("center_gia3");
		bottom_waku = GameObject.Find ("bottom_waku");
		light_effect = GameObject.Find ("light_effect");
		scout_charaimg = GameObject.Find ("scout_charaimg");
		get_scout_tab = GameObject.Find ("get_scout_tab");
		scout_touch = GameObject.Find ("scout_touch");
		new_texts = GameObject.Find ("new_texts");
		new_scroll = GameObject.Find ("new_scroll");
		new_text_scroll = GameObject.Find ("new_text_scroll");
		// Children day_1 to day_40 of event_data; if a child is missing, Transform.Find returns
		// null and reading .gameObject throws.
		for (int i = 0; i < 40; i++) {
			event_day_box [i] = event_data.transform.Find ("day_" + (i + 1)).gameObject;
		}
		//イベント画面（ランキング・報酬）
		event_ranking = GameObject.Find ("event_ranking");
		event_types = GameObject.Find ("event_types");
		event_score = GameObject.Find ("event_score");
		event_rank = GameObject.Find ("event_rank");
		event_rank_in = GameObject.Find ("event_rank_in");
		event_end_scroll = GameObject.Find ("event_end_scroll");
		event_message = GameObject.Find ("event_message");
		event_message_img = GameObject.Find ("event_message_img");
		event_ranks = GameObject.Find ("event_ranks");
		event_ranks_num1 = GameObject.Find ("event_ranks_num1");
		event_ranks_num2 = GameObject.Find ("event_ranks_num2");
		event_mr_rankin = GameObject.Find ("event_mr_rankin");
		event_mr_rankin_img1 = GameObject.Find ("event_mr_rankin_img1");
		event_mr_rankin_img2 = GameObject.Find ("event_mr_rankin_img2");
		event_mr_rankin_img3 = GameObject.Find ("event_mr_rankin_img3");
		for (int i = 0; i < 5; i++) {
			sp_panel_text [i] = event_types.transform.Find ("sp_text_" + (i + 1)).gameObject;
		}
		//ランキングの行（0～49 順位、50 自分）
		for (int i = 0; i < 51; i++) {
			// Rows rank_1 to rank_51; each row caches its own sub-objects, and the degree's Text
			// is looked up under degree rather than under the row.
			event_end_ranks [i] = event_end_scroll.transform.Find ("rank_" + (i + 1)).gameObject;
			_ranks_score [i] = event_end_ranks [i].transform.Find ("score").gameObject;
			_ranks_name [i] = event_end_ranks [i].transform.Find ("name").gameObject;
			_ranks_rank [i] = event_end_ranks [i].transform.Find ("rank").gameObject;
			_ranks_rank_img [i] = event_end_ranks [i].transform.Find ("rank_img").gameObject;
			_ranks_icon [i] = event_end_ranks [i].transform.Find ("icon").gameObject;
			_ranks_degree [i] = event_end_ranks [i].transform.Find ("degree").gameObject;
			_ranks_degree_text [i] = _ranks_degree [i].transform.Find ("Text").gameObject;
			_ranks_title_text [i] = event_end_ranks [i].transform.Find ("title").gameObject;
		}
	}

	//イベント画面のデータを受け取る（event_data.php）
	private void event_load ()
	{
		Dictionary<string, string> postKey = new Dictionary<string, string> ();
		postKey.Add ("uuid", start.gameids);
		// The reply is not read here; events_reply takes the "event_data:" text and sets
		// event_start_check once every field is stored.
		StartCoroutine (HttpPost ("https://game-server.example/setup/egios_returns/event_data.php", postKey));
	}

	//ログインボーナス：その日初めてならサーバーが渡して記録する（login_bonus.php）
	private void login_load ()
	{
		Dictionary<string, string> postKey = new Dictionary<string, string> ();
		postKey.Add ("uuid", start.gameids);
		// Called from the end of player_load, so the coins from the player record are in place
		// before the bonus reply arrives.
		StartCoroutine (HttpPost ("https://game-server.example/setup/egios_returns/login_bonus.php", postKey));
	}

	//広告の報酬（556 表示、housyuu_endは30フレーム後から、557 閉じる）
	private void ad_reward ()
	{
		// While in 556, the first frame (moveTime 0) shows the reward panel and posts once; later
		// frames only count up moveTime.
		if (menu_switch_num == 556) {
			if (moveTime == 0) {
				housyuu.SetActive (true);
				//見終わった広告の報酬はサーバーが渡す（housyuu.php → "housyuu:" コイン数）
				Dictionary<string, string> postKey = new Dictionary<string, string> ();
				postKey.Add ("uuid", start.gameids);
				StartCoroutine (HttpPost ("https://game-server.example/setup/egios_returns/housyuu.php", postKey));
			}
			// The post is sent only on the frame where moveTime is 0, so each entry into 556 sends
			// it once, provided the caller resets moveTime to 0.
			moveTime++;
		} else {
			// Update calls this only for 556 and 557, so this branch is the 557 close: hide the
			// panel and return to home idle (4, 1).
			housyuu.SetActive (false);
			event_set.SetActive (true);
			menu_switch_num = 4;
			menu_switchcount = 1;
			moveTime = 0;
		}
	}

	//お知らせ（menu_switch_num 3）：news_check 4 出てくる 1 一覧 2 本文 3 閉じる
	private void news_drive ()
	{
		// The panel slides right by w/20 each frame; after 20 frames it has moved one full width
		// (54 px a frame when w is 1080) and is snapped to x 0 with the list showing.
		if (news_check == 4) {
			new_checks.transform.localPosition += new Vector3 (w / 20f, 0, 0);
			moveTime++;
			if (moveTime >= 20) {
				new_checks.transform.localPosition = new Vector3 (0, new_checks.transform.localPosition.y, 0);
				new_checks.transform.Find ("new_list").gameObject.SetActive (true);
				new_texts.SetActive (false);
				news_check = 1;
				moveTime = 0;
			}
		} else if (news_check == 1) {
			touch_news_Event ();
		} else if (news_check == 2) {
			touch_newstext_Event ();
		} else if (news_check == 3) {
			// Closing restores the home banner and event_set and returns to state 4;
			// menu_switchcount keeps its value.
			new_checks.SetActive (false);
			baner.SetActive (true);
			event_set.SetActive (true);
			menu_switch_num = 4;
			moveTime = 0;
		}
	}

	//お知らせの一覧を受け取る（news_list.php）
	private void news_load ()
	{
		// The news list is requested without a uuid, with an empty form.
		StartCoroutine (HttpPost ("https://game-server.example/setup/egios_returns/news_list.php", new Dictionary<string, string> ()));
	}

	//メールの一覧を受け取る（egios_mail_sets2.php）
	private void mail_load ()
	{
		// Clearing mail_list_flag makes the mail screen wait until mail_list_setup sets it again
		// for the new reply.
		mail_list_flag = false;
		main_setcount = 0;
		Dictionary<string, string> postKey = new Dictionary<string, string> ();
		postKey.Add ("uuid", start.gameids);
		StartCoroutine (HttpPost ("https://game-server.example/setup/egios_returns/egios_mail_sets2.php", postKey));
	}

	//メール一覧の1ページ分（mail_listData：id@件名@既読 を "%&" 区切り）を表示
	private void mail_list_setup ()
	{
		// Entries are split on "%&"; of each "id@title@read" entry only the title (field 1) is
		// shown.
		string[] split_mail = new string[] { "%&" };
		string[] titles = mail_listData.Split (split_mail, System.StringSplitOptions.None);
		// At most 50 slots, and slot i reuses bar i%5+1, so slot 7 points at mail_button_3.
		int cou = mail_max;
		if (cou > 50) cou = 50;
		for (int i = 0; i < cou; i++) {
			mail_button [i] = mail_list.transform.Find ("mail_button_" + (i % 5 + 1)).gameObject;
		}
		for (int i = 0; i < 5; i++) {
			GameObject bar = mail_list.transform.Find ("mail_button_" + (i + 1)).gameObject;
			// Bar i shows only if the page has an entry i. Splitting an empty string still gives
			// one empty entry, so the empty check keeps bar 1 hidden then; with 3 entries, bars 1
			// to 3 show and bars 4 and 5 hide.
			bar.SetActive (i < titles.Length && mail_listData != string.Empty);
			if (bar.activeSelf) {
				bar.transform.Find ("Text").GetComponent<Text> ().text = titles [i].Split ('@') [1];
			}
		}
		// The flag goes up only after all five bars are filled.
		mail_list_flag = true;
	}

	//スカウトのボタン：待機中（200）に 1 回す、待機中・中止（21）・結果（23）で 3 閉じる
	public void scout_button (int selectnum)
	{
		// Scout buttons only work on the home screen (state 4).
		if (menu_switch_num != 4) {
			return;
		}
		// Starting from the waiting state 200: with 5000 coins or more it goes to 22, otherwise to
		// 21, so 4999 gives 21. No coins are taken off here.
		if (menu_switchcount == 200 && selectnum == 1) {
			//1回5000ギア：足りなければ中止（21）
			scout_count = 1;
			menu_switchcount = player_coin >= 5000 ? 22 : 21;
			moveTime = 0;
		}
		// Button 3 in 200, 21 or 23 goes to 19 and restarts its frame count.
		if ((menu_switchcount == 200 || menu_switchcount == 21 || menu_switchcount == 23) && selectnum == 3) {
			menu_switchcount = 19;
			moveTime = 0;
		}
	}

	//スカウトの抽選をサーバーに頼む（scout.php：5000ギアで同梱のキャラから1人、持ちキャラに加える）
	private void scout_load ()
	{
		Dictionary<string, string> postKey = new Dictionary<string, string> ();
		postKey.Add ("uuid", start.gameids);
		StartCoroutine (HttpPost ("https://game-server.example/setup/egios_returns/scout.php", postKey));
	}

	//スカウトの抽選結果（返事 "scout:" キャラid:限界突破）を scout_get, current_condition, Pchecks へ入れてスワイプ待ちへ
	private void scout_draw (string[] datas)
	{
		// datas[0] is the drawn character id and datas[1] its limit-break value; both go into slot
		// 0.
		int pick = int.Parse (datas [0]);
		scout_get [0] = datas [0];
		current_condition [0] = datas [1];
		//結果画面の説明（CSV/chara_data_text：id,名前,スキル,条件,固有）
		database_charaE [pick] = string.Empty;
		database_charaU [pick] = string.Empty;
		for (int c = 0; c < chara_list_max; c++) {
			if (chara_Text [c] != null && chara_Text [c].StartsWith (pick + ",")) {
				database_charaE [pick] = chara_Text [c].Split (',') [2];
				database_charaU [pick] = chara_Text [c].Split (',') [4];
			}
		}
		scout_select = 0;
		Pchecks = pick;
		moveTime = 2;
	}

	//サーバーの返事（メール・お知らせ・ログイン・イベント）："event_data:" / "event_life_protection:" ライフ:ギア / "login_bonus:" 新しい日(1/0):種類,数:スタンプ日数:スタンプの品(有,種類,数) / "news_text:" 本文 / "mail_sets:" 一覧:1ページ目の件名 / "mail_setup:" 件名 / "mail_text:" 本文 / "mail_item:" 数@id,数&… / "mail_getitem:" / "mail_ollgetitem:" / "news_list:" 一覧 / "scout:" キャラid:限界突破 / "housyuu:" コイン数
	private void events_reply (string text)
	{
		// body is everything after the first colon, so "scout:12:0" gives "12:0"; a text with no
		// colon gives an empty body.
		int colon = text.IndexOf (':');
		string body = colon < 0 ? string.Empty : text.Substring (colon + 1);
		if (text.StartsWith ("mail_sets:")) {
			string[] datas = body.Split (':');
			player_mail_list = datas [0];
			// Counts the comma-separated mail ids; an empty list counts as 0 rather than the 1
			// that Split would give.
			mail_max = player_mail_list == string.Empty ? 0 : player_mail_list.Split (',').Length;
			// Because body was split on ':', datas[1] holds the first page only up to the next
			// colon.
			mail_listData = datas [1];
			mail_list_setup ();
		}
		if (text.StartsWith ("mail_setup:")) {
			mail_listData = body;
			mail_list_setup ();
		}
		if (text.StartsWith ("mail_text:")) {
			mail_mainData = body;
			mail_main_flag = true;
		}
		if (text.StartsWith ("mail_item:")) {
			mail_itemData = body;
			mail_item_flag = true;
		}
		if (text.StartsWith ("login_bonus:")) {
			//新しい日：1 ならログインボーナス（2）、スタンプカード（20）はその後
			string[] datas = body.Split (':');
			// Layout: new-day flag : type,count : stamp days : stamp items.
			new_day_first = datas [0];
			string[] bonus = datas [1].Split (',');
			get_login_type = int.Parse (bonus [0]);
			get_login_num = int.Parse (bonus [1]);
			event_days = int.Parse (datas [2]);
			event_items = datas [3];
			// The bonus screen opens only on a new day while home is idle (4, 1); otherwise the
			// values are stored and nothing opens. login_bar starts at scale zero, and state 2
			// then hands it to login_bonus.
			if (new_day_first == "1" && menu_switch_num == 4 && menu_switchcount == 1) {
				baner.SetActive (false);
				event_set.SetActive (false);
				oll_aPalne.SetActive (true);
				login_bar.SetActive (true);
				login_bar.transform.localScale = new Vector3 (0, 0, 1);
				menu_switch_num = 2;
				menu_switchcount = 1;
				moveTime = 0;
			}
		}
		if (text.StartsWith ("housyuu:")) {
			//広告の報酬：表示してギアに加える
			get_housyuu_coin = int.Parse (body);
			housyuu_coin.GetComponent<Text> ().text = string.Empty + get_housyuu_coin;
			player_coin += get_housyuu_coin;
			setCoin_check ();
		}
		if (text.StartsWith ("scout:")) {
			// After the draw, the whole character list is requested again; its "chara:" reply
			// replaces the lists in menu_reply.
			scout_draw (body.Split (':'));
			//キャラ一覧は持ちキャラを受け取り直して知る（Startと同じ chara_datas.php）
			Dictionary<string, string> postKey = new Dictionary<string, string> ();
			postKey.Add ("uuid", start.gameids);
			StartCoroutine (HttpPost ("https://game-server.example/setup/returns/chara_datas.php", postKey));
		}
		if (text.StartsWith ("news_list:")) {
			//お知らせ一覧（id@件名@種類@バナー を "%&" 区切り）：記事ごとに new_list の下へ一行、押すと new_setup
			Transform new_list = new_checks.transform.Find ("new_list");
			foreach (Transform old in new_list) {
				// Destroy takes effect at the end of the frame, so iterating the children while
				// destroying them is fine, and the old rows stay until then.
				Destroy (old.gameObject);
			}
			string[] split_news = new string[] { "%&" };
			// RemoveEmptyEntries drops the empty piece left by a trailing "%&".
			string[] articles = body.Split (split_news, System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < articles.Length; i++) {
				string[] a = articles [i].Split ('@');
				GameObject bar = new GameObject ("new_bar_" + (i + 1));
				bar.transform.SetParent (new_list, false);
				// Rows go down 200 design pixels apart, scaled by wpos/1080; with wpos 1080 the
				// third row sits at y -400.
				bar.transform.localPosition = new Vector3 (0, -(wpos / 1080f * 200f) * i, 0);
				bar.AddComponent<Text> ().text = a [1];
				// a is declared inside the loop, so each button keeps its own article. Its numbers
				// are parsed on click, so a malformed field throws when the button is pressed, not
				// when the row is built.
				bar.AddComponent<Button> ().onClick.AddListener (() => {
					new_setup (int.Parse (a [0]), a [1], int.Parse (a [2]), int.Parse (a [3]));
				});
			}
		}
		if (text.StartsWith ("news_text:")) {
			//お知らせ本文（new_setupが開いたもの）
			new_texts.GetComponent<Text> ().text = body;
			new_texts.SetActive (true);
			// news_check 2 makes news_drive pass input to the article-text handler.
			news_check = 2;
		}
		if (text.StartsWith ("event_data:")) {
			//イベント番号:種類:次のステージ:ステージの行:ライフ:回復までの秒:スコア@アイテム&…:順位表（自分、1～50位）
			string[] datas = body.Split (':');
			event_id_num = int.Parse (datas [0]);
			back_event_types = int.Parse (datas [1]);
			event_stage_num = int.Parse (datas [2]);
			event_set_stage_data = datas [3];
			event_player_life = int.Parse (datas [4]);
			eventlife_times = int.Parse (datas [5]);
			// The recovery timer is on only while seconds remain; protection_time_access records
			// when this reply arrived, through GetUnixTime.
			eventlife_flag = eventlife_times > 0;
			protection_time_access = (int)GetUnixTime (System.DateTime.Now);
			event_player_data = datas [6];
			//自分の行の順位は9つ下から上がってくる（順位+9で持つ）
			string[] rows = datas [7].Split ('@');
			string[] mine = rows [0].Split (',');
			// The first row is the player's own; its rank is stored plus 9 and the rows are joined
			// again, so rank 3 is kept as 12.
			mine [0] = string.Empty + (int.Parse (mine [0]) + 9);
			rows [0] = string.Join (",", mine);
			event_rank_list = string.Join ("@", rows);
			// Set last, after every event field is stored.
			event_start_check = true;
		}
		if (text.StartsWith ("event_life_protection:")) {
			//イベントライフ全回復：ライフ数とギア残り
			string[] datas = body.Split (':');
			event_player_life = int.Parse (datas [0]);
			player_coin = int.Parse (datas [1]);
			eventlife_flag = false;
			life_saves = true;
		}
		// Single and collect-all item replies fill the same data and flag.
		if (text.StartsWith ("mail_getitem:") || text.StartsWith ("mail_ollgetitem:")) {
			mail_itemData = body;
			mail_getitem_flag = true;
		}
	}
}
