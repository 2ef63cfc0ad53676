// The menu's server-fed screens (class menu, menu.server_screens.cs readers): mail and presents, shop, scout, rewarded ad, news.
using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the menu component through its server-fed screens in two ways. Some tests load
/// MenuSelect, build a reply by calling a Handlers.Table entry directly and push that text into the
/// private menu_reply. Others seed and save a Store in server_folder, call Serve and let the menu
/// make its own requests, waiting frame by frame for its state. Pure server tests only call Served
/// and check reply strings and the player record. Private menu fields are read and written by
/// reflection, and static fields changed by a test are set back at its end.
/// </summary>
public class MenuEventsTests : GameTest
{
	/// <summary>
	/// xUnit builds a new class instance for each test, so each test gets an empty Store here. It
	/// is never saved to server_folder, so a menu reached through Serve does not see it.
	/// </summary>
	readonly Store store = new Store();

	/// <summary>
	/// First throws if no object carries a menu, so call this only after LoadScene has built the
	/// scene.
	/// </summary>
	static menu Menu() { return Host.Objects.SelectMany(o => o.GetComponents<menu>()).First(); }

	/// <summary>
	/// The binding flags cover private, public, instance and static fields alike. For a static
	/// field the instance argument is ignored. A misspelt name makes GetField return null, and the
	/// call then throws.
	/// </summary>
	static object Field(menu m, string name)
	{
		return typeof(menu).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(m);
	}

	static void SetField(menu m, string name, object v)
	{
		typeof(menu).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(m, v);
	}

	/// <summary>
	/// Calls the private menu_reply with raw reply text, so the menu handles a reply without any
	/// HTTP request and within this call.
	/// </summary>
	static void Reply(menu m, string text)
	{
		typeof(menu).GetMethod("menu_reply", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m, new object[] { text });
	}

	/// <summary>
	/// fields alternate name and value, each request is sent as player "u1", and an unknown path
	/// throws from the table lookup. For example, Served("x.php", "check_list", "1") sets
	/// Fields["check_list"] to "1".
	/// </summary>
	string Served(string path, params string[] fields)
	{
		var r = new Req { Path = path, Store = store };
		r.Fields["uuid"] = "u1";
		for (int i = 0; i < fields.Length; i += 2) r.Fields[fields[i]] = fields[i + 1];
		return Handlers.Table[path](r);
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so the named text must be showing when this is
	/// called.
	/// </summary>
	static string Text(string name) { return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

	[Fact]
	public void Mail_screen_reads_two_mails_takes_the_present_and_closes()
	{
		Host.LoadScene("MenuSelect");
		Frames(10);
		var m = Menu();
		m.menu_button(5);
		Reply(m, Served("egios_mail_sets2.php"));
		Frames(5);
		Assert.Equal(11, m.menu_switch_num);
		Assert.Equal("A present", GameObject.Find("mail_list").transform.Find("mail_button_1/Text").GetComponent<UnityEngine.UI.Text>().text);

		// List buttons run newest first, so button 2 holds mail 1 ("Welcome"), which is why the
		// text and item requests send check_list "1".
		m.mail_getdata(2);
		Reply(m, Served("egios_mail_mains_text.php", "check_list", "1"));
		Reply(m, Served("egios_mail_mains_item.php", "check_list", "1"));
		Frames(5);
		Assert.Equal("Welcome to the game!", Text("mail_main_text"));
		m.mail_setback();
		Reply(m, Served("egios_mail_sets2.php"));
		Frames(5);

		// Button 1 is mail 2, the present with 5000 gia and one scout ticket, as the next test's
		// reply "6,5000&7,1" shows.
		m.mail_getdata(1);
		Reply(m, Served("egios_mail_mains_text.php", "check_list", "2"));
		Reply(m, Served("egios_mail_mains_item.php", "check_list", "2"));
		Frames(5);
		var coins = (int)Field(m, "player_coin");
		var tickets = (int)Field(m, "player_gatya");
		m.mail_getitem();
		Reply(m, Served("egios_mail_getitem.php", "check_list", "2"));
		// The 120 frames let the receive sequence finish before the totals are read.
		Frames(120);
		Assert.Equal(coins + 5000, (int)Field(m, "player_coin"));
		Assert.Equal(tickets + 1, (int)Field(m, "player_gatya"));
		Assert.Equal(4, m.menu_switchcount);

		// The first setback needs a fresh list reply to go back to the list. The second closes the
		// mail screen and returns home (switch 4).
		m.mail_setback();
		Reply(m, Served("egios_mail_sets2.php"));
		Frames(5);
		m.mail_setback();
		Frames(2);
		Assert.Equal(4, m.menu_switch_num);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void A_present_is_credited_once_and_then_shows_no_items()
	{
		var before = store.GetOrCreate("u1").Gia;
		Assert.Equal("mail_getitem:2@6,5000&7,1", Served("egios_mail_getitem.php", "check_list", "2"));
		var p = store.GetOrCreate("u1");
		Assert.Equal(before + 5000, p.Gia);
		Assert.Equal(1, p.ScoutTickets);
		// After the present is taken, every receive path answers with zero entries: the item list
		// is empty and getitem and receive-all both return "0@0,0".
		Assert.Equal("mail_item:0@", Served("egios_mail_mains_item.php", "check_list", "2"));
		Assert.Equal("mail_getitem:0@0,0", Served("egios_mail_getitem.php", "check_list", "2"));
		Assert.Equal("mail_ollgetitem:0@0,0", Served("egios_mail_ollgetitem.php"));
	}

	[Fact]
	public void Reading_a_mail_marks_it_read_in_the_list_and_an_unknown_mail_is_refused()
	{
		// The list row ends in "@0" before the mail is read and in "@1" after it. An id the player
		// has no mail for throws HttpError.
		Assert.EndsWith("1@Welcome@0", Served("egios_mail_sets2.php"));
		Served("egios_mail_mains_text.php", "check_list", "1");
		Assert.Equal("mail_setup:1@Welcome@1", Served("egios_mail_setup.php", "check_list", "1"));
		Assert.Throws<HttpError>(() => Served("egios_mail_mains_text.php", "check_list", "99"));
	}

	[Fact]
	public void Shop_purchase_unpaid_ends_interrupted_and_the_shop_closes()
	{
		Host.LoadScene("MenuSelect");
		Frames(10);
		var m = Menu();
		m.menu_button(2);
		Frames(30);
		// Opening the shop lands on step 31. shop_setup(-2) then moves it to step 33 with the
		// interrupted message.
		Assert.Equal(31, m.menu_switchcount);
		m.shop_setup(0);
		m.shop_setup(-2);   // what the IAP button does when the store answers unpaid
		Assert.Equal(33, m.menu_switchcount);
		Assert.Contains(m.shop_select.transform.Find("shop_end/complete").GetComponent<UnityEngine.UI.Text>().text,
			new[] { "課金処理を中断しました", "Charging process was interrupted", "購入手續已被中斷" });
		// Closing the interrupted shop returns home: screen 4, step 1.
		m.shop_setup(-1);
		Frames(30);
		Assert.Equal(4, m.menu_switch_num);
		Assert.Equal(1, m.menu_switchcount);
		Assert.Empty(Host.errors);
	}

	// the menu against the server stand-in, today's login bonus already given, the player holding gia
	menu ServedMenu(string uuid, long gia)
	{
		var s = Store.Load(server_folder);
		Handlers.Table["login_bonus.php"](new Req { Store = s, Fields = { ["uuid"] = uuid } });
		// Gia is set after the bonus, because the bonus adds 300 (see the login bonus test).
		// Setting it first would leave the menu showing gia + 300, and the wait below would never
		// end.
		s.GetOrCreate(uuid).Gia = gia;
		s.Save();
		// From here on, the menu's requests are answered from this saved store under this uuid.
		Serve(uuid);
		Host.LoadScene("MenuSelect");
		var m = Menu();
		FramesUntil(() => (int)Field(m, "player_coin") == gia && m.menu_switch_num == 4 && m.menu_switchcount == 1);
		return m;
	}

	[Fact]
	public void Receive_all_credits_the_presents_in_the_menu_and_on_the_server_then_finds_nothing_left()
	{
		var m = ServedMenu("mail", 1000);
		var tickets = (int)Field(m, "player_gatya");
		m.menu_button(5);
		// The two receive-all rounds start from 1000 gia. The first round credits the default
		// 5000-gia present (6000), and the second finds nothing, so the total stays 6000 in the
		// menu and on the server.
		for (int i = 0; i < 2; i++) {
			FramesUntil(() => m.menu_switchcount == 2);
			m.oll_mail_getitem(1);
			Frames(25);
			m.oll_mail_getitem(2);
			FramesUntil(() => m.menu_switchcount == 1);
		}
		Assert.Equal(6000, (int)Field(m, "player_coin"));
		Assert.Equal(tickets + 1, (int)Field(m, "player_gatya"));
		Assert.Equal(6000, Store.Load(server_folder).Players["mail"].Gia);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Scouts_are_drawn_and_kept_by_the_server_for_its_gia_and_refused_when_gia_are_short()
	{
		var m = ServedMenu("scout", 11000);
		date_get.assetBundleCharaS = new AssetBundle[51];   // as start (setup_manager) leaves it
		for (int i = 0; i < 2; i++) {
			m.menu_button(4);
			Frames(30);
			m.scout_button(1);
			// When moveTime reaches 2, the drawn character (Pchecks) must already be kept in the
			// player's server record.
			FramesUntil(() => (float)Field(m, "moveTime") == 2);
			Assert.Contains(Store.Load(server_folder).Players["scout"].Charas, c => c.StartsWith(Field(m, "Pchecks") + ","));
			// the swipe turns the gear half round: then the result screen (23)
			Input.Set(true, 100, 600);
			Frames(1);
			// Touch x runs 100, 280, 460, 640, 820, 1000, one frame per step.
			for (int x = 280; x <= 1000; x += 180) { Input.Set(true, x, 600); Frames(1); }
			Input.Set(false, 1000, 600);
			Frames(120);
			Assert.Equal(23, m.menu_switchcount);
			m.scout_button(3);
			Frames(30);
		}
		// Two scouts took 11000 down to 1000, so each cost 5000. With 1000 left, the third scout
		// is refused and stays on step 21.
		Assert.Equal(1000, Store.Load(server_folder).Players["scout"].Gia);
		m.menu_button(4);
		Frames(30);
		m.scout_button(1);
		Assert.Equal(21, m.menu_switchcount);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Rewarded_ad_watched_credits_the_servers_coins_shows_them_and_closes()
	{
		var m = ServedMenu("ad", 1000);
		SetField(m, "moveTime", 23f);   // as the scout screen leaves it
		m.ShowAd();
		Assert.Equal(556, m.menu_switch_num);
		// The reward label shows the 100 coins, which lifts both the menu and the server from 1000
		// to 1100.
		FramesUntil(() => Text("housyuu_coin") == "100");
		Assert.Equal(1100, (int)Field(m, "player_coin"));
		Assert.Equal(1100, Store.Load(server_folder).Players["ad"].Gia);
		Frames(40);
		m.housyuu_end();
		Frames(2);
		Assert.Equal(4, m.menu_switch_num);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void News_lists_the_servers_articles_and_a_click_on_each_shows_its_own_text()
	{
		var s = Store.Load(server_folder);
		// Adds a second article next to the one already in the store, so the list is expected to
		// grow to two buttons.
		Handlers.NewsList(s).Add(new News { Id = 2, Title = "Event", Text = "The event is on." });
		s.Save();
		var m = ServedMenu("news", 1000);
		m.news_openset();
		var list = m.new_checks.transform.Find("new_list");
		FramesUntil(() => list.childCount == 2);
		Frames(30);
		var texts = new[] { "The game has opened. Enjoy the puzzles!", "The event is on." };
		// Each list button, in list order, must bring up its own article text before the screen
		// goes back for the next one.
		for (int i = 0; i < 2; i++) {
			list.Cast<Transform>().ElementAt(i).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			FramesUntil(() => Text("new_texts") == texts[i]);
			Assert.Equal(texts[i], Text("new_texts"));
			m.new_setback();
		}
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// Press and release fall on separate frames, so the menu sees both a down frame and an up
	/// frame.
	/// </summary>
	static void Tap()
	{
		Input.Set(true, 540, 960);
		Frames(1);
		Input.Set(false, 540, 960);
		Frames(1);
	}

	[Fact]
	public void New_day_gives_the_login_bonus_then_the_stamp_card_and_returns_home()
	{
		Host.LoadScene("MenuSelect");
		Frames(10);
		var m = Menu();
		var coins = (int)Field(m, "player_coin");
		Reply(m, Served("login_bonus.php"));
		// The bonus reply opens screen 2. After 230 frames the 300-coin bonus is credited, and a
		// tap moves on to the stamp card (20). A second tap returns home.
		Assert.Equal(2, m.menu_switch_num);
		Frames(230);
		Assert.Equal(coins + 300, (int)Field(m, "player_coin"));
		Tap();
		Frames(35);
		Assert.Equal(20, m.menu_switch_num);
		Frames(165);
		Tap();
		Frames(25);
		Assert.Equal(4, m.menu_switch_num);
		Assert.Equal(1, m.menu_switchcount);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Login_bonus_is_credited_once_a_day_and_every_fifth_stamp_gives_a_ticket()
	{
		var p = store.GetOrCreate("u1");
		var gia = p.Gia;
		// The first call on a day credits 300 and starts with 1. A repeat call on the same day
		// starts with 0 and credits nothing.
		Assert.Equal("login_bonus:1:1,300:1:0,0,0", Served("login_bonus.php"));
		Assert.Equal("login_bonus:0:1,300:1:0,0,0", Served("login_bonus.php"));
		Assert.Equal(gia + 300, p.Gia);
		// Clearing LoginDay makes the next call count as a new day. Day 4 becomes stamp 5, which
		// gives the scout ticket.
		p.LoginDays = 4;
		p.LoginDay = "";
		Assert.Equal("login_bonus:1:1,300:5:1,3,1", Served("login_bonus.php"));
		Assert.Equal(1, p.ScoutTickets);
	}

	static void FramesUntil(System.Func<bool> done)
	{
		// Polls for at most 2000 frames, sleeping 2 ms each. It returns silently on timeout, so
		// the assert after it is what reports the failure.
		for (int i = 0; i < 2000 && !done(); i++) { Frames(1); System.Threading.Thread.Sleep(2); }
	}

	[Fact]
	public void Event_screen_opens_from_home_shows_the_ranking_and_starts_its_stage()
	{
		// the server stand-in on a free port: a rival's event score, today's bonus already given
		var s = Store.Load(server_folder);
		var r = new Req { Path = "gameend_event_gia.php", Store = s };
		// Records a rival event score of 700 on event stage 1 under the name Ann, so Ann heads the
		// ranking checked below.
		r.Fields["uuid"] = "rival"; r.Fields["getcoin"] = "0"; r.Fields["event_check"] = "1"; r.Fields["event_stageid"] = "1"; r.Fields["add_setup_count"] = "700";
		s.GetOrCreate("rival").Name = "Ann";
		Handlers.Table["gameend_event_gia.php"](r);
		Handlers.Table["login_bonus.php"](new Req { Store = s, Fields = { ["uuid"] = "menu-event" } });
		s.Save();
		Serve("menu-event");
		Host.LoadScene("MenuSelect");
		var m = Menu();
		// The event button only works once the menu has received its event data.
		FramesUntil(() => (bool)Field(m, "event_start_check"));
		m.menu_button(18);
		Frames(40);
		Assert.Equal(18, m.menu_switch_num);
		Assert.Equal(2, m.menu_switchcount);
		Assert.True(m.event_stage.activeSelf);
		m.event_rankingset();
		Frames(300);
		var first = GameObject.Find("event_end_scroll").transform.Find("rank_1");
		Assert.Equal("Ann", first.Find("name").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("700", first.Find("score").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("6", GameObject.Find("event_end_scroll").transform.Find("rank_5").Find("rank").GetComponent<UnityEngine.UI.Text>().text);	// passed by the player (2nd)
		m.event_back(1);
		Assert.Equal(2, m.menu_switchcount);
		m.event_stage_select(1);
		Frames(200);
		Assert.Equal(5, m.menu_switch_num);
		var digit = (float)Field(m, "wpos") * 0.28f / 334f * 82f / 94f * 65f / 2f;
		Assert.Equal(digit, m.stage_clear.transform.Find("stage_name/num_1").localPosition.x, 2);	// stage 1's one digit, from the middle
		m.menu_button(5);
		FramesUntil(() => Host.sceneName == "GameMain");
		Assert.Equal("GameMain", Host.sceneName);
		Assert.Equal(1, puzzle_main.event_stages);
		Assert.Equal(1, puzzle_main.event_stageid);
		Assert.StartsWith("1,", menu.stage_data);
		// the player's record is static: back to launch state for the tests after
		puzzle_main.event_stages = 0; puzzle_main.event_stageid = 0; puzzle_main.event_types = 0; menu.stage_select_num = 0; menu.event_player_life = 0;
	}

	[Fact]
	public void Event_reply_sets_the_screen_data_and_the_own_row_starts_nine_places_down()
	{
		Host.LoadScene("MenuSelect");
		Frames(2);
		var m = Menu();
		// One event time_stamp call uses one event life, so event_data then reports 2 lives. Four
		// calls leave 0, as the next test checks.
		Served("time_stamp.php", "event_stages", "1");
		Reply(m, Served("event_data.php"));
		Assert.Equal(1, (int)Field(m, "event_id_num"));
		Assert.Equal(3, (int)Field(m, "back_event_types"));
		Assert.Equal(1, (int)Field(m, "event_stage_num"));
		Assert.StartsWith("1,", (string)Field(m, "event_set_stage_data"));
		Assert.Equal(2, menu.event_player_life);
		Assert.True((bool)Field(m, "eventlife_flag"));
		Assert.InRange((int)Field(m, "eventlife_times"), 7000, 7200);
		var rows = ((string)Field(m, "event_rank_list")).Split('@');
		Assert.Equal(51, rows.Length);
		Assert.StartsWith("10,", rows[0]);	// unranked: place 1 of none, shown from 10
		menu.event_player_life = 0;
	}

	[Fact]
	public void Event_standing_sums_the_best_scores_of_the_event_stages_and_lives_come_back_for_800_gia()
	{
		store.GetOrCreate("u1").Name = "Me";
		// Stage 1 best is 300. Stage 2 best is 200, and the later 100 does not lower it, so the
		// standing is 300 + 200 = 500.
		Served("gameend_event_gia.php", "getcoin", "0", "event_check", "1", "event_stageid", "1", "add_setup_count", "300");
		Served("gameend_event_gia.php", "getcoin", "0", "event_check", "1", "event_stageid", "2", "add_setup_count", "200");
		Served("gameend_event_gia.php", "getcoin", "0", "event_check", "1", "event_stageid", "2", "add_setup_count", "100");
		var reply = Served("event_data.php").Split(':');
		Assert.Equal("4", reply[3]);	// three event stages cleared: the fourth is next
		Assert.StartsWith("500@", reply[7]);
		Assert.StartsWith("1,Me,500,1,0,0,1@1,,0,1,0,0,2@", reply[8]);	// the list without Me: the rows Me passes one place down
		for (int i = 0; i < 4; i++) Served("time_stamp.php", "event_stages", "1");
		Assert.Equal("0", Served("event_data.php").Split(':')[5]);
		store.GetOrCreate("u1").Gia = 900;
		// 900 gia pays 800 to restore 3 lives and leaves 100. The second attempt with 100 gia is
		// refused.
		Assert.Equal("event_life_protection:3:100", Served("event_life_protection.php", "gia", "800"));
		Assert.Equal("life_gia_out:100", Served("event_life_protection.php", "gia", "800"));
	}

	[Fact]
	public void One_kind_presents_are_credited_in_the_menu_and_receiving_on_a_notice_closes()
	{
		var s = Store.Load(server_folder);
		s.GetOrCreate("one-kind").Mails = new System.Collections.Generic.List<Mail> {
			new Mail { Id = 1, Title = "Notice" }, new Mail { Id = 2, Title = "Coins", Items = "6,4000" }, new Mail { Id = 3, Title = "More", Items = "6,1000" } };
		s.Save();
		var m = ServedMenu("one-kind", 1300);
		m.menu_button(5);
		foreach (var mail in new[] { 2, 3 }) {	// list buttons, newest first: Coins, then Notice
			FramesUntil(() => m.menu_switchcount == 2);
			m.mail_getdata(mail);
			FramesUntil(() => m.menu_switchcount == 4);
			m.mail_getitem();
			// After a receive, the menu waits again on step 4 before the setback.
			FramesUntil(() => m.menu_switchcount == 4);
			m.mail_setback();
		}
		FramesUntil(() => m.menu_switchcount == 2);
		m.oll_mail_getitem(1);
		Frames(25);
		m.oll_mail_getitem(2);
		FramesUntil(() => m.menu_switchcount == 1);
		// 1300 + 4000 + 1000 = 6300. The notice carries no items, so receive-all adds nothing
		// more.
		Assert.Equal(6300, (int)Field(m, "player_coin"));
		Assert.Equal(6300, Store.Load(server_folder).Players["one-kind"].Gia);
		Assert.Equal(0, timeout_check._url_count);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Scout_tickets_kept_by_the_server_are_the_menus_at_launch()
	{
		var s = Store.Load(server_folder);
		s.GetOrCreate("tickets").ScoutTickets = 3;
		s.Save();
		Assert.Equal(3, (int)Field(ServedMenu("tickets", 2000), "player_gatya"));
	}

	[Fact]
	public void A_scout_refreshes_the_character_list_at_once_and_a_held_character_gains_a_limit_break()
	{
		var s = Store.Load(server_folder);
		// The player holds all of characters 1 to 20, so whichever one is drawn is a duplicate and
		// its limit-break count should reach 1.
		s.GetOrCreate("held").Charas = Enumerable.Range(1, 20).Select(i => Store.NewChara(i)).ToList();	// every character held
		s.Save();
		var m = ServedMenu("held", 5000);
		date_get.assetBundleCharaS = new AssetBundle[51];
		m.menu_button(4);
		Frames(30);
		m.scout_button(1);
		FramesUntil(() => ((int[])Field(m, "chara_limit_data"))[(int)Field(m, "Pchecks")] == 1);
		Assert.Equal("1", ((string[])Field(m, "current_condition"))[0]);
		Assert.Equal(1, ((int[])Field(m, "chara_limit_data"))[(int)Field(m, "Pchecks")]);
		Assert.Contains(Field(m, "Pchecks") + ",10,0,1,0,0,1,", Store.Load(server_folder).Players["held"].Charas);
	}

	[Theory]
	[InlineData(14, 5)]
	[InlineData(55, 56)]	// outside the list: no climb
	public void Event_ranking_climb_shows_one_player_a_place_each_row_at_its_place(int others, int mine)
	{
		var s = Store.Load(server_folder);
		// Rival i scores 10000 − 100·i, and Me scores 10000 − 100·mine + 50. For (14, 5) that is
		// 9550, between R4 and R5, so Me is 5th. For (55, 56) it is 4450, below R55's 4500, so Me
		// is 56th and outside the 50-row list.
		for (int i = 1; i <= others; i++) { var r = s.GetOrCreate("r" + i); r.Name = "R" + i; r.EventBest["1"] = 10000 - i * 100; }
		s.GetOrCreate("climb").Name = "Me";
		s.GetOrCreate("climb").EventBest["1"] = 10000 - mine * 100 + 50;
		s.Save();
		var m = ServedMenu("climb", 1000);
		FramesUntil(() => (bool)Field(m, "event_start_check"));
		m.menu_button(18);
		Frames(40);
		m.event_rankingset();
		Frames(300);
		var rows = GameObject.Find("event_end_scroll").transform.Cast<Transform>().Where(t => t.name.StartsWith("rank_")).ToList();
		float y1 = rows.First(t => t.name == "rank_1").localPosition.y, step = y1 - rows.First(t => t.name == "rank_2").localPosition.y;
		string T(Transform t, string c) => t.Find(c).GetComponent<UnityEngine.UI.Text>().text;
		var named = rows.Where(t => T(t, "name") != "").ToList();
		// Distinct names are the listed rivals (at most 50) plus Me: 15 for the first case and 51
		// for the second.
		Assert.Equal(System.Math.Min(others, 50) + 1, named.Select(t => T(t, "name")).Distinct().Count());
		foreach (var place in rows.GroupBy(t => (int)System.Math.Round((y1 - t.localPosition.y) / step)))	// rows drawn on one place: one player, no empty row over it
			Assert.Single(place.Select(t => T(t, "name") + "," + T(t, "rank")).Distinct());
		foreach (var t in named.Where(t => T(t, "rank") != "")) {	// places 1-3 show an image
			var y = y1 - (System.Math.Min(int.Parse(T(t, "rank")), 51) - 1) * step;	// a place outside the list: under place 50
			Assert.InRange(t.localPosition.y, y - 1, y + 1);
		}
		Assert.Equal("" + mine, T(rows.First(t => T(t, "name") == "Me"), "rank"));
		menu.event_player_life = 0;
	}

	[Fact]
	public void A_downward_swipe_on_a_news_text_keeps_it_at_its_top_and_leaves_the_event_ranking_in_place()
	{
		var m = ServedMenu("news-swipe", 1000);
		m.news_openset();
		var list = m.new_checks.transform.Find("new_list");
		FramesUntil(() => list.childCount == 1);
		Frames(30);
		list.GetChild(0).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		// news_check turns 2 once the article text is on screen, so the swipe below acts on the
		// text.
		FramesUntil(() => (int)Field(m, "news_check") == 2);
		var text = ((GameObject)Field(m, "new_texts")).transform;
		var ranking = GameObject.Find("event_end_scroll").transform;
		var top = text.localPosition;
		var rest = ranking.localPosition;
		for (var y = 1200; y >= 800; y -= 100) { Input.Set(true, 540, y); Frames(1); }	// a fling down
		Input.Set(false, 540, 800);
		Frames(20);
		Assert.Equal(top, text.localPosition);
		Assert.Equal(rest, ranking.localPosition);
	}
}
