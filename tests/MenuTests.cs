// The menu (scene MenuSelect, class menu): its start, its screens and the reader of the server's replies.
using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Takes the first menu component on any live object; First throws if MenuSelect isn't loaded,
	/// so each test loads it before calling this.
	/// </summary>
	static menu Menu() { return Host.Objects.SelectMany(o => o.GetComponents<menu>()).First(); }

	/// <summary>
	/// Runs a menu instance method by name, non-public ones included, so a test can hand menu_reply
	/// a server reply with no network in between; a name that doesn't exist leaves a null
	/// MethodInfo and a NullReferenceException.
	/// </summary>
	static object Call(menu m, string name, params object[] args)
	{
		return typeof(menu).GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(m, args);
	}

	/// <summary>
	/// For handlers whose state isn't needed after the call: a fresh empty Store each time.
	/// </summary>
	static string Served(string path, params string[] fields) { return Served(new Store(), path, fields); }

	/// <summary>
	/// Fields come as alternating name and value, so ("id", "1", "setup", "2") sets Fields["id"] =
	/// "1" and Fields["setup"] = "2"; an odd count throws at fields[i + 1], and a path not in
	/// Handlers.Table throws KeyNotFoundException.
	/// </summary>
	static string Served(Store store, string path, params string[] fields)
	{
		var r = new Req { Path = path, Store = store };
		for (int i = 0; i < fields.Length; i += 2) r.Fields[fields[i]] = fields[i + 1];
		return Handlers.Table[path](r);
	}

	[Fact]
	public void Menu_comes_up_at_home_with_no_exception()
	{
		Host.LoadScene("MenuSelect");
		Frames(120);
		Assert.Empty(Host.errors);
		// 4 is the switch value these tests treat as home.
		Assert.Equal(4, Menu().menu_switch_num);
	}

	[Fact]
	public void Stage_select_opens_from_home_and_shows_the_stage_panel()
	{
		Host.LoadScene("MenuSelect");
		Frames(10);
		var m = Menu();
		// Button 6 opens stage select; 300 frames cover the slide, after which the switch reads 5
		// and the count 12.
		m.menu_button(6);
		Frames(300);
		Assert.Empty(Host.errors);
		Assert.Equal(5, m.menu_switch_num);
		Assert.Equal(12, m.menu_switchcount);
		Assert.Equal("Rin", m.stage_select_menu.transform.Find("chara_gegi/chara_name").GetComponent<UnityEngine.UI.Text>().text);
		// The expected x is worked out from wpos through the same chain of factors, so the check
		// follows wpos rather than one fixed pixel value.
		var digit = (float)Field(m, "wpos") * 0.28f / 334f * 82f / 94f * 65f / 2f;
		Assert.Equal(digit, m.stage_clear.transform.Find("stage_name/num_1").localPosition.x, 2);	// stage 1's one digit, from the middle
	}

	[Fact]
	public void The_character_list_opened_from_home_shows_the_characters_held_and_closes_home()
	{
		Host.LoadScene("MenuSelect");
		Frames(10);
		var m = Menu();
		m.menu_button(1);
		Frames(40);
		Assert.Equal(41, m.menu_switchcount);
		// The list maps each slot to its own character number, 12 to 12.
		Assert.Equal(12, ((int[])Field(m, "chara_numbar_list"))[12]);
		Assert.True(m.chara_IconObj[12].activeSelf);
		Assert.Same(m.select_b2, ((GameObject[])Field(m, "list_data"))[0].GetComponent<UnityEngine.UI.Image>().sprite);
		m.picbook_visible(1);	// the character's page hides home
		// Going back from the character's page restores home: switch 4, count 1, with the gear and
		// the character drawn again.
		m.charaset_stage();
		Frames(30);
		Assert.Equal(4, m.menu_switch_num);
		Assert.Equal(1, m.menu_switchcount);
		Assert.True(m.gear.activeSelf && m.chara_data.activeSelf);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Stage_reply_fills_the_stage_data_that_puzzle_main_reads()
	{
		Host.LoadScene("MenuSelect");
		Frames(2);
		// Matches the state the menu holds after a stage tap, before the reply is read.
		menu.stage_select_num = 1;
		Call(Menu(), "menu_reply", Served("load_main_stage_datas2.php", "id", "1", "setup", "2"));
		Assert.StartsWith("1,", menu.stage_data);
		// The first round's grid is nine lines of nine comma-separated cells.
		Assert.Equal(9, menu.stage_setdata[0].Split('\n').Length);
		Assert.Equal(9, menu.stage_setdata[0].Split('\n')[0].Split(',').Length);
		Assert.Equal("", menu.stage_setdata[1]);
		// The reply is also stored, and the stored entry can be loaded back.
		Assert.NotNull(JsonSerializer.Load("sname1"));
	}

	[Fact]
	public void A_stage_not_shipped_is_refused()
	{
		// An unknown stage id throws HttpError from the handler instead of sending a reply.
		Assert.Throws<HttpError>(() => Served("load_main_stage_datas2.php", "id", "999"));
	}

	[Fact]
	public void Name_change_reply_sets_the_name_and_an_empty_name_is_refused()
	{
		Host.LoadScene("MenuSelect");
		Frames(2);
		var store = new Store();
		Call(Menu(), "menu_reply", Served(store, "player_name_chenge.php", "uuid", "u1", "name", "Hana"));
		Assert.Equal("Hana", menu.player_name);
		menu.player_name = "";	// setting_setOK sends the field's text: an empty name is refused with the name as it stands
		// The same store still holds the first name, so the refusal's reply brings it back
		// although the static was cleared.
		Call(Menu(), "menu_reply", Served(store, "player_name_chenge.php", "uuid", "u1", "name", " "));
		Assert.Equal("Hana", menu.player_name);
	}

	[Fact]
	public void Bgm_off_fades_out_and_stays_off()
	{
		Host.LoadScene("MenuSelect");
		Frames(2);
		var m = Menu();
		menu.player_bgm = true;
		m.setting_setup.SetActive(true);
		// Switches the music off with the settings panel open; 40 frames let the fade finish.
		m.environmental_change(1);
		Frames(40);
		Assert.False(menu.player_bgm);
		Assert.False(m.AudioSource.isPlaying);
		Host.LoadScene("MenuSelect");
		Frames(2);
		Assert.False(Menu().AudioSource.isPlaying);
		menu.player_bgm = true;
	}

	[Fact]
	public void A_stage_tapped_and_started_reaches_GameMain_with_its_data()
	{
		var port = Serve("menu-test");
		menu.stage_data = null;
		using (var c = new System.Net.WebClient()) c.UploadString("http://127.0.0.1:" + port + "/login_bonus.php", "uuid=menu-test");	// today's bonus already given
		Host.LoadScene("MenuSelect");
		// Up to 1000 frames with a 2 ms sleep each, so the server's reply can land in
		// start.player_datas.
		for (int i = 0; i < 1000 && start.player_datas == null; i++) { Frames(1); System.Threading.Thread.Sleep(2); }
		Frames(10);
		Menu().menu_button(6);
		Frames(300);
		var p = GameObject.Find("stage_num_1").transform.position;
		// Input takes screen positions; a world position becomes one by adding half the screen
		// size.
		Input.Set(true, p.x + Screen.width / 2f, p.y + Screen.height / 2f); Frames(1);
		Input.Set(false, p.x + Screen.width / 2f, p.y + Screen.height / 2f); Frames(1);
		Assert.Equal(1, menu.stage_select_num);
		Menu().menu_button(5);
		for (int i = 0; i < 2000 && Host.sceneName != "GameMain"; i++) { Frames(1); System.Threading.Thread.Sleep(2); }
		Assert.Equal("GameMain", Host.sceneName);
		Assert.StartsWith("1,", menu.stage_data);
		Assert.Equal(9, menu.stage_setdata[0].Split('\n').Length);
	}

	[Fact]
	public void Team_change_is_saved_only_for_a_character_the_player_holds()
	{
		var store = new Store();
		// A held character's record, with the id as its first field.
		store.GetOrCreate("u1").Charas.Add("2,10,0,1,0,0,0,");
		Assert.Equal("chara_select:2", Served(store, "chara_datas_select.php", "uuid", "u1", "player_chara", "2"));
		Assert.Equal(2, store.GetOrCreate("u1").CharaId);
		// A character the player doesn't hold throws HttpError instead of replying.
		Assert.Throws<HttpError>(() => Served(store, "chara_datas_select.php", "uuid", "u1", "player_chara", "7"));
	}

	[Fact]
	public void Life_recovery_costs_800_gia_and_too_few_gia_is_answered()
	{
		Host.LoadScene("MenuSelect");
		Frames(2);
		var store = new Store();
		var p = store.GetOrCreate("u1");
		// One life slot still recovering for 600 s, so the purchase has a life to restore.
		p.LifeRecoverAt[0] = Store.Now() + 600;
		Call(Menu(), "menu_reply", Served(store, "life_protection.php", "uuid", "u1", "gia", "800"));
		Assert.Equal(5, menu.player_life);
		// A new player starts with 1000 gia: 1000 − 800 leaves 200.
		Assert.Equal(200, menu.player_coin);
		// With 200 left the handler answers with the shortfall reply and the balance, rather than
		// throwing.
		Assert.Equal("life_gia_out:200", Served(store, "life_protection.php", "uuid", "u1", "gia", "800"));
	}

	[Fact]
	public void Transfer_reply_keeps_the_id_that_the_transfer_screen_shows()
	{
		Host.LoadScene("MenuSelect");
		Frames(2);
		var m = Menu();
		Call(m, "menu_reply", "add_setup:12345678");
		// main_id holds the id encrypted; decrypting it with the same IV and key, then trimming
		// the NUL padding, gives back the id from the reply.
		var kept = (string)typeof(menu).GetField("main_id", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m);
		Assert.Equal("12345678", m.DecryptRJ256("REPLACE_WITH_32_CHAR_IV_________", "REPLACE_WITH_32_CHAR_KEY________", kept).TrimEnd('\0'));
	}

	/// <summary>The server stand-in on a free port, its store first given what the test needs.</summary>
	void Serve(string uuid, System.Action<Player> setup)
	{
		// Loads the saved store, lets the test shape the player, records today's bonus, and saves,
		// all before Serve(uuid) is called.
		var store = Store.Load(server_folder);
		setup(store.GetOrCreate(uuid));
		Served(store, "login_bonus.php", "uuid", uuid);	// today's bonus already given: home stays at rest
		store.Save();
		Serve(uuid);
	}

	/// <summary>
	/// Only non-public instance fields are searched, so asking for a public field returns null and
	/// the GetValue call throws.
	/// </summary>
	static object Field(menu m, string name)
	{
		return typeof(menu).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m);
	}

	static void FramesUntil(System.Func<bool> done)
	{
		// At most 2000 frames with a 2 ms sleep each; it returns without failing, so the assertion
		// that follows reports a timeout.
		for (int i = 0; i < 2000 && !done(); i++) { Frames(1); System.Threading.Thread.Sleep(2); }
	}

	[Fact]
	public void A_title_earned_is_listed_set_on_the_server_and_the_list_closes()
	{
		Serve("menu-degree", p => p.StageClear = 10);
		Host.LoadScene("MenuSelect");
		Frames(2);
		var m = Menu();
		FramesUntil(() => Field(m, "player_degree_data") != null);
		// Ten clears earn the title listed at index 1.
		m.degree_setup(1);
		Assert.Equal("チャレンジャー", ((GameObject[])Field(m, "degree_settext"))[1].GetComponent<UnityEngine.UI.Text>().text);
		// Checking 3 keeps the confirm panel open, and checking 2 sends the choice.
		m.degree_setcheck(3);
		Assert.True(m.degree_set.activeSelf);
		m.degree_setcheck(2);
		// Waits on the server's saved file, so the check proves the choice was stored and not only
		// shown.
		FramesUntil(() => Store.Load(System.IO.Path.Combine(data, "server")).GetOrCreate("menu-degree").Degree == 2);
		Assert.Equal(2, Store.Load(System.IO.Path.Combine(data, "server")).GetOrCreate("menu-degree").Degree);
		Assert.False(m.degree_set.activeSelf);
		Assert.Equal(1, m.menu_switchcount);
		// the next launch shows the title chosen
		Host.LoadScene("MenuSelect");
		Frames(2);
		m = Menu();
		FramesUntil(() => Field(m, "player_degree_data") != null);
		Assert.Equal("チャレンジャー", ((GameObject)Field(m, "my_degrees_bars")).transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void The_rankup_exam_opens_from_home_and_starts_its_stage()
	{
		Serve("menu-rankup", p => p.StageClear = 50);
		start.player_datas = "player:Rin,1300,5,0,1,50,menu-rankup,,0:";
		// rankup_count is static; starting at 0 lets the check after button 7 show the count the
		// menu restores, 2.
		menu.rankup_count = 0;	// yesterday's challenges used up; today's are counted again
		Host.LoadScene("MenuSelect");
		Frames(2);
		var m = Menu();
		FramesUntil(() => Field(m, "player_degree_data") != null);
		m.menu_button(7);
		Frames(40);
		Assert.Empty(Host.errors);
		Assert.Equal("主任", GameObject.Find("rankup_text").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(2, menu.rankup_count);
		Assert.True(GameObject.Find("rankup_entry").GetComponent<UnityEngine.UI.Button>().interactable);
		// Opening the exam's detail, then its setup, leads into stage select (5, count 12) at the
		// exam's stage.
		m.rankup_de_open();
		Frames(40);
		m.rankup_setup();
		Frames(200);
		Assert.Equal(5, m.menu_switch_num);
		Assert.Equal(12, m.menu_switchcount);
		m.menu_button(5);
		FramesUntil(() => Host.sceneName == "GameMain");
		Assert.Equal("GameMain", Host.sceneName);
		// The exam's flag and stage 50 travel into GameMain with the stage data.
		Assert.Equal(1, puzzle_main.rankup_stages);
		Assert.Equal(50, menu.stage_select_num);
		Assert.StartsWith("50,", menu.stage_data);
		// the player's record is static: back to launch state for the tests after
		puzzle_main.rankup_stages = 0; menu.stage_clear_situation = 0; menu.stage_clear_number = 0; menu.stage_select_num = 0;
	}

	[Fact]
	public void An_exam_opens_at_its_stage_and_is_passed_once_its_stage_is_cleared()
	{
		var store = new Store();
		store.GetOrCreate("u1").StageClear = 49;
		// The reply's fields change with StageClear and RankupClear; the prefix is pinned for 49
		// clears, then for 50 clears with one exam passed.
		Assert.StartsWith("player_degree:0@1&1&1&0&0:0,0,0:0,0:0:", Served(store, "player_degree.php", "uuid", "u1"));
		store.GetOrCreate("u1").StageClear = 50;
		store.GetOrCreate("u1").RankupClear = 1;
		Assert.StartsWith("player_degree:0@1&1&1&1&1:2,0,0:0,0:1:50,", Served(store, "player_degree.php", "uuid", "u1"));
	}

	[Fact]
	public void A_same_day_launch_draws_the_servers_gia()
	{
		Serve("menu-gia", p => p.Gia = 12345);
		menu.player_coin = 0;
		Host.LoadScene("MenuSelect");
		Frames(2);
		var m = Menu();
		FramesUntil(() => menu.player_coin == 12345);
		// 12345 has five digits, with num_1 the ones place: num_5 holds the leading 1 and num_6
		// stays hidden.
		Assert.Same(m.num_images[1], m.set_coin.transform.Find("num_5").GetComponent<UnityEngine.UI.Image>().sprite);
		Assert.False(m.set_coin.transform.Find("num_6").gameObject.activeSelf);
	}

	[Fact]
	public void The_bonus_days_gia_equals_the_servers()
	{
		Serve("menu-bonus");
		Host.LoadScene("MenuSelect");
		Frames(1);
		// Gives the server 300 ms; LoginDay still empty shows that the bonus was not asked for
		// before the player's data came in.
		System.Threading.Thread.Sleep(300);
		// the bonus is asked for only once the player's data is in, so it is not counted twice
		Assert.Equal("", Store.Load(server_folder).GetOrCreate("menu-bonus").LoginDay);
		var m = Menu();
		// Switch 2 is where the bonus is shown; 300 frames let it finish.
		FramesUntil(() => m.menu_switch_num == 2);
		Frames(300);
		// The starting 1000 plus a bonus of 300 makes 1300 on the server and in the menu alike.
		Assert.Equal(1300, Store.Load(server_folder).GetOrCreate("menu-bonus").Gia);
		Assert.Equal(1300, menu.player_coin);
	}

	[Fact]
	public void After_a_stage_the_menu_holds_the_servers_record_and_opens_the_next_stage()
	{
		Serve("menu-after", p => { p.Gia = 200; p.StageClear = 1; });	// 500 with the day's bonus
		// the title's record from before the stage, and what the stage's clear left (puzzle_main: gia added, stage_clear_number++)
		start.player_datas = "player:Rin,1000,5,3,1,0,menu-after,,0:";
		// The statics a stage clear leaves behind, so the menu loads as it would after returning
		// from GameMain.
		menu.player_coin = 1300; menu.stage_clear_number = 1; start.gameout = 1; start.selectdata = 1;
		Host.LoadScene("MenuSelect");
		FramesUntil(() => menu.stage_clear_situation == 1);
		Frames(10);
		Assert.Equal(500, menu.player_coin);	// under 800: the stage's continue sends to the shop
		Menu().menu_button(6);
		Frames(300);
		// Stage 2 can be chosen now that the server's record shows stage 1 cleared.
		var s = GameObject.Find("stage_num_2").transform.position;
		Input.Set(true, s.x + Screen.width / 2f, s.y + Screen.height / 2f); Frames(1);
		Input.Set(false, s.x + Screen.width / 2f, s.y + Screen.height / 2f); Frames(1);
		Assert.Equal(2, menu.stage_select_num);
		// Resets the static record for the tests that follow.
		menu.stage_clear_situation = 0; menu.stage_clear_number = 0; menu.stage_select_num = 0;
	}

	[Fact]
	public void The_settings_bar_closed_slides_all_the_way_out()
	{
		Host.LoadScene("MenuSelect");
		Frames(10);
		var m = Menu();
		// Button 50 slides the settings bar in to x 0, and a second press slides it back out.
		m.menu_button(50);
		Frames(30);
		Assert.Equal(0f, m.setting_bar.transform.localPosition.x);
		m.menu_button(50);
		Frames(30);
		Assert.Equal(Screen.width * 0.95f, m.setting_bar.transform.localPosition.x, 2);	// where menu_button(50) starts it
	}

	[Fact]
	public void Items_held_show_in_the_settings_list_and_go_in_a_slot_for_the_stage()
	{
		Serve("menu-items", p => p.Items["1"] = 12);
		Host.LoadScene("MenuSelect");
		Frames(2);
		var m = Menu();
		// Waits until the menu's item list holds the server's count of 12.
		FramesUntil(() => menu.player_itemList[1] == 12);
		m.menu_button(50);
		Frames(60);
		m.setting_select(6);
		Assert.True(((GameObject[])Field(m, "item_setIcon"))[0].transform.Find("num_2").gameObject.activeSelf);	// two digits
		// Opens the item box, then puts item 1 into a slot.
		m.itemsetBox(1);
		m.itemsetCheckBox(1);
		Assert.Equal(1, menu.item_setcheck[1]);	// puzzle_main's setPlayerItem counts it
		// Clears the statics so later stages start without this item set.
		menu.item_setcheck[1] = 0; System.Array.Clear(menu.player_itemList, 0, menu.player_itemList.Length);
	}

	[Fact]
	public void The_transfer_password_is_registered_and_changed_and_a_refused_one_is_answered()
	{
		Serve("menu-pass", p => { });
		Host.LoadScene("MenuSelect");
		Frames(2);
		var m = Menu();
		var pass = m.InputField_pass.GetComponent<UnityEngine.UI.InputField>();
		m.menu_button(50);
		Frames(60);
		m.setting_select(7);
		// A nine-digit password is refused with a reply, so no request is left waiting and the
		// retry dialog never counts a URL.
		pass.text = "123456789";
		m.setting_setOK();
		var sent = Host.frameCount;
		FramesUntil(() => timeout_check._url_count > 0 || Host.frameCount > sent + 60);
		Assert.Equal(0, timeout_check._url_count);	// no retry dialog
		m.setting_setCancel();
		pass.text = "pw12";
		// This one is accepted: the transfer id arrives in main_id.
		m.setting_setOK();
		FramesUntil(() => (string)Field(m, "main_id") != "");
		m.setting_setCancel();
		// setting_setchenge switches the form to changing the password; the new one must reach the
		// server's store.
		m.setting_setchenge();
		pass.text = "newpw";
		m.setting_setOK();
		FramesUntil(() => Store.Load(server_folder).GetOrCreate("menu-pass").Password == "newpw");
		Assert.Equal("newpw", Store.Load(server_folder).GetOrCreate("menu-pass").Password);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Home_draws_the_team_character_once_the_players_data_is_in()
	{
		Serve("menu-home", p => { p.Charas.Add("2,10,0,1,0,0,0,"); p.CharaId = 2; });	// Moss, chosen before this launch
		Host.LoadScene("MenuSelect");
		Frames(2);
		var m = Menu();
		// The menu takes the team character from the server's data; the test waits until that id
		// arrives.
		FramesUntil(() => menu.player_chara_id == 2);
		Assert.Equal("chara_002_01.png", m.chara_data.GetComponent<UnityEngine.UI.Image>().sprite.name);
		Assert.Equal("chara_002_01.png", m.chara_syado.GetComponent<UnityEngine.UI.Image>().sprite.name);
		// Resets the static id.
		menu.player_chara_id = 0;
	}

	[Fact]
	public void A_character_at_level_80_opens_its_page_with_its_skill_name()
	{
		// Replaces the first held character's record with a level-80 one.
		Serve("menu-level80", p => p.Charas[0] = "1,10,0,80,324000,0,0,");
		Host.LoadScene("MenuSelect");
		Frames(2);
		var m = Menu();
		// Waits for the menu's copy of the record, so the page opens with level 80.
		FramesUntil(() => menu.chara_database_status[0].StartsWith("1,10,0,80,"));
		m.menu_button(1);
		Frames(40);
		m.picbook_visible(1);
		Assert.Empty(Host.errors);
		Assert.Equal("Flame Burst", m.picbook_elaborated.transform.Find("standing/skill_level").GetComponent<UnityEngine.UI.Text>().text);
	}
}
