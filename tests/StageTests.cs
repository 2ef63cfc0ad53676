using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
	// the menu's hand-over: a stage row of CSV/stage_data and the nine-line grids of its round
	internal static void SetStage(string[] colors, int target = 10, int moves = 22)
	{
		// the same first board and refills whatever ran before (the engine's random is shared)
		UnityEngine.Random.InitState(1);
		menu.stage_data = "1,1,1," + moves + ",1,1@" + target + ",0,0@0,0,0@0,1,0,0,0,0,0,1@1@1@1@0,1@1";
		menu.stage_select_num = 1;
		menu.player_chara_id = 1;
		menu.chara_data_count = 1;
		menu.chara_database_status[0] = "1,30,0,1,90,0,0";	// id,gauge,charge,level,exp,0,limit
		menu.player_life = 5;
		menu.player_coin = 1000;
		menu.assetBundleBack = AssetBundle.LoadFromFile(Application.persistentDataPath + "/backs_001");
		// the experience table (level,needed,total), as the menu loads it
		var levels = (Resources.Load("CSV/emprical_value") as TextAsset).text.Trim().Split('\n');
		for (var i = 0; i < levels.Length; i++) menu.emprical_value[i] = levels[i].Trim();
		var zeros = string.Join("\n", Enumerable.Repeat("0,0,0,0,0,0,0,0,0", 9));
		var empty = string.Join("\n", Enumerable.Repeat(",,,,,,,,", 9));
		menu.stage_setdata[0] = zeros;
		menu.stage_panel_setting[0] = colors == null ? empty : string.Join("\n", colors);
		// every cell flows down (4)
		menu.stage_movedata[0] = string.Join("\n", Enumerable.Repeat("4,4,4,4,4,4,4,4,4", 9));
		menu.stage_backP_data[0] = empty;
		menu.stage_panel_cover[0] = empty;
		menu.stage_item_pocket[0] = empty;
		menu.invisible_target[0] = empty;
		menu.stage_warp_set[0] = "";
		menu.stage_takara_set[0] = "";
		// a new panel enters at the top of each column
		menu.stage_adddata[0] = string.Join("\n", Enumerable.Range(0, 9).Select(x => "1,0," + x));
	}

	internal static T Get<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
	}

	// a run of three or more of one colour through (x, y)
	internal static bool Matches(int[,] c, int x, int y)
	{
		int h = 1, v = 1;
		for (var i = x - 1; i >= 0 && c[i, y] == c[x, y]; i--) h++;
		for (var i = x + 1; i < 9 && c[i, y] == c[x, y]; i++) h++;
		for (var j = y - 1; j >= 0 && c[x, j] == c[x, y]; j--) v++;
		for (var j = y + 1; j < 9 && c[x, j] == c[x, y]; j++) v++;
		return h >= 3 || v >= 3;
	}

	// a swap of two neighbours that makes a match
	internal static bool FindSwap(int[,] colors, out int fx, out int fy, out int tx, out int ty, int color = 0)
	{
		var c = (int[,])colors.Clone();
		for (fx = 0; fx < 9; fx++)
			for (fy = 0; fy < 9; fy++)
				for (var d = 0; d < 2; d++) {
					tx = fx + (d == 0 ? 1 : 0); ty = fy + (d == 1 ? 1 : 0);
					if (tx > 8 || ty > 8 || c[fx, fy] == c[tx, ty]) continue;
					var t = c[fx, fy]; c[fx, fy] = c[tx, ty]; c[tx, ty] = t;
					var hit = (Matches(c, fx, fy) && (color == 0 || c[fx, fy] == color)) || (Matches(c, tx, ty) && (color == 0 || c[tx, ty] == color));
					c[tx, ty] = c[fx, fy]; c[fx, fy] = t;
					if (hit) return true;
				}
		fx = fy = tx = ty = -1;
		return false;
	}

	// the server stand-in in this process, with the player's gia
	string Serve(long gia)
	{
		var store = GameServer.Store.Load(server_folder);
		store.GetOrCreate("stage-test").Gia = gia;
		store.Save();
		Serve("stage-test");
		return server_folder;
	}

	static void Until(Func<bool> done)
	{
		for (var i = 0; i < 6000 && !done(); i++) { Host.Frame(); System.Threading.Thread.Sleep(1); }
	}

	internal static void SwipeAMatch(puzzle_main stage, int color = 0)
	{
		int fx, fy, tx, ty;
		Assert.True(FindSwap(Get<int[,]>(stage, "panelToColor"), out fx, out fy, out tx, out ty, color));
		Swipe(stage, fx, fy, tx, ty);
	}

	// the one move spent and the target unmet: continue? yes: continue.php
	static void LoseAndContinue(puzzle_main stage)
	{
		SwipeAMatch(stage);
		Until(() => Get<int>(stage, "gameover_setnum") == 6);
		stage.continue_select(1);
		Until(() => Get<int>(stage, "gameover_settime") == 2);
		stage.continue_select(1);
	}

	internal static puzzle_main Open()
	{
		Host.LoadScene("GameMain");
		var stage = GameObject.Find("puzzle_main").GetComponent<puzzle_main>();
		Frames(200);
		// tap through the target menu to Ready/Go and play
		Input.Set(true, 540, 960); Host.Frame(); Input.Set(false, 540, 960); Host.Frame();
		Frames(300);
		return stage;
	}

	static void Swipe(puzzle_main stage, int fx, int fy, int tx, int ty)
	{
		var p = GameObject.Find("panel" + Get<int[,]>(stage, "panelToDrawable")[fx, fy]).transform.position;
		float x = p.x + Screen.width / 2f, y = p.y + Screen.height / 2f, bpW = Get<float>(stage, "bpW");
		for (var i = 0; i <= 5; i++) { Input.Set(true, x + (tx - fx) * bpW * i / 5, y + (ty - fy) * bpW * i / 5); Host.Frame(); }
		Input.Set(false, x + (tx - fx) * bpW, y + (ty - fy) * bpW);
		// the swap, the clear and every chain it sets off, back to play
		Frames(60);
		for (var i = 0; i < 1800 && Get<int>(stage, "switchcount") != 2 && stage != null; i++) Host.Frame();
	}

	[Fact]
	public void Stage_opens_with_a_board_of_its_own_colours_and_goes_to_play()
	{
		SetStage(null);
		var stage = Open();
		Assert.Empty(Host.errors);
		Assert.Equal(2, Get<int>(stage, "switchcount"));
		Assert.Equal(22, Get<int>(stage, "flick_count"));
		var colors = Get<int[,]>(stage, "panelToColor");
		for (var x = 0; x < 9; x++)
			for (var y = 0; y < 9; y++) {
				Assert.InRange(colors[x, y], 1, 4);	// stage 1's four colours
				Assert.False(Matches(colors, x, y), "the first board holds no match");
			}
	}

	[Fact]
	public void Swipe_that_matches_clears_the_run_and_the_column_falls_and_refills()
	{
		SetStage(null, 99);	// a target that one move cannot meet
		var stage = Open();
		var before = (int[,])Get<int[,]>(stage, "panelToColor").Clone();
		int fx, fy, tx, ty;
		Assert.True(FindSwap(before, out fx, out fy, out tx, out ty));
		Swipe(stage, fx, fy, tx, ty);
		Assert.Empty(Host.errors);
		Assert.Equal(2, Get<int>(stage, "switchcount"));
		Assert.Equal(21, Get<int>(stage, "flick_count"));
		var after = Get<int[,]>(stage, "panelToColor");
		var special = Get<int[]>(stage, "unique_panel");
		var changed = 0;
		for (var x = 0; x < 9; x++)
			for (var y = 0; y < 9; y++) {
				// a colour, or a special panel that a chain made (colourless)
				if (after[x, y] == 0) Assert.True(special[Get<int[,]>(stage, "panelToDrawable")[x, y]] > 0);
				else Assert.InRange(after[x, y], 1, 4);
				if (after[x, y] != before[x, y]) changed++;
			}
		Assert.True(changed >= 3, "the run was cleared and the board refilled");
	}

	[Fact]
	public void Swipe_that_matches_nothing_is_undone_and_not_counted()
	{
		SetStage(null);
		var stage = Open();
		var before = (int[,])Get<int[,]>(stage, "panelToColor").Clone();
		var c = (int[,])before.Clone();
		int fx = -1, fy = 0;
		for (var x = 0; x < 8 && fx < 0; x++)
			for (var y = 0; y < 9 && fx < 0; y++) {
				if (c[x, y] == c[x + 1, y]) continue;
				var t = c[x, y]; c[x, y] = c[x + 1, y]; c[x + 1, y] = t;
				if (!Matches(c, x, y) && !Matches(c, x + 1, y)) { fx = x; fy = y; }
				c[x + 1, y] = c[x, y]; c[x, y] = t;
			}
		Swipe(stage, fx, fy, fx + 1, fy);
		Assert.Empty(Host.errors);
		Assert.Equal(before, Get<int[,]>(stage, "panelToColor"));
		Assert.Equal(22, Get<int>(stage, "flick_count"));
	}

	[Fact]
	public void Count_check_counts_the_connected_group_of_one_colour_and_leaves_the_board()
	{
		var stage = new GameObject("stage").AddComponent<puzzle_main>();
		var c = Get<int[,]>(stage, "panelToColor");
		for (var x = 0; x < 9; x++) for (var y = 0; y < 9; y++) c[x, y] = 1 + (x + 2 * y) % 5;
		c[3, 4] = c[4, 4] = c[4, 5] = 6;	// an L of three
		var count = (int)typeof(puzzle_main).GetMethod("count_check", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(stage, new object[] { 4, 4 });
		Assert.Equal(3, count);
		Assert.Equal(6, c[4, 4]);
	}

	[Fact]
	public void Target_met_clears_the_stage_credits_the_gain_keeps_the_level_up_and_heads_back_to_the_menu()
	{
		var folder = Serve(1000);
		SetStage(null, 3);	// three of colour 1: one run meets it
		var stage = Open();
		SwipeAMatch(stage, 1);
		// the clear, the result (a tap moves it on), back through setup_manager
		for (var i = 0; i < 40 && Host.sceneName == "GameMain"; i++) {
			Input.Set(true, 540, 960); Host.Frame(); Input.Set(false, 540, 960);
			Until(() => Host.sceneName != "GameMain" || Host.frameCount % 150 == 0);
		}
		Until(() => Host.sceneName != "GameMain");
		Assert.Empty(Host.errors);
		Assert.Equal("setup_manager", Host.sceneName);
		Assert.Equal(1, start.selectdata);	// on to the menu
		var p = GameServer.Store.Load(folder).GetOrCreate("stage-test");
		Assert.True(p.Gia > 1000, "the stage's gia credited");
		Assert.Equal(1, p.StageClear);
		Assert.Equal("2", p.Charas.Single().Split(',')[3]);	// 90 exp and the clear's, past 100: level 2 kept for the next launch
		// the return's hand-over to the menu (a clear shown, the door shut) not left for the next test
		start.gameout = 0; menu.new_clear = 0; door_animation.aout_move = false;
	}

	[Fact]
	public void Game_over_continue_pays_800_gia_and_gives_more_moves()
	{
		var folder = Serve(1000);
		SetStage(null, 99, 1);	// the one move spent, the target unmet
		var stage = Open();
		LoseAndContinue(stage);
		Until(() => Get<int>(stage, "switchcount") == 2);
		Assert.Empty(Host.errors);
		Assert.Equal(6, Get<int>(stage, "flick_count"));
		Assert.Equal(200, GameServer.Store.Load(folder).GetOrCreate("stage-test").Gia);
		Assert.Equal(200, menu.player_coin);
	}

	[Fact]
	public void Continue_short_of_gia_opens_the_shop_with_its_greeting_and_closes_it()
	{
		SetStage(null, 99, 1);
		menu.player_coin = 100;
		var stage = Open();
		var shop = Get<GameObject>(stage, "shop_select").GetComponent<shop_set>();
		Assert.False(shop.gameObject.activeSelf);
		Assert.Equal("", shop.serihu_text.text);	// no greeting while closed
		SwipeAMatch(stage);
		Until(() => Get<int>(stage, "gameover_setnum") == 6);
		stage.continue_select(1);	// continue? 800 gia short: the shop
		Frames(120);
		Assert.True(shop.gameObject.activeSelf);
		Assert.NotEqual("", shop.serihu_text.text);
		shop.menu_button();
		Frames(30);
		Assert.Empty(Host.errors);
		Assert.False(shop.gameObject.activeSelf);
	}

	// the panels' grid as the stage file writes it (row 0 on top), from colours set by x, y
	static string[] Board(Action<int[,]> edit)
	{
		var c = new int[9, 9];
		for (var x = 0; x < 9; x++) for (var y = 0; y < 9; y++) c[x, y] = 1 + (x + 2 * y) % 5;
		edit(c);
		return Enumerable.Range(0, 9).Select(r => string.Join(",", Enumerable.Range(0, 9).Select(x => c[x, 8 - r]))).ToArray();
	}

	static void Tap(GameObject g)
	{
		var p = g.transform.position;
		Input.Set(true, p.x + Screen.width / 2f, p.y + Screen.height / 2f); Host.Frame();
		Input.Set(false, p.x + Screen.width / 2f, p.y + Screen.height / 2f); Host.Frame(); Host.Frame();
	}

	[Fact]
	public void Four_in_a_row_makes_a_special_panel_that_a_double_tap_fires()
	{
		// colour 5 at x 0,1,3 of the bottom row and above x 2: the swap up makes four
		SetStage(Board(c => { c[0, 0] = c[1, 0] = c[3, 0] = c[2, 1] = 5; c[2, 0] = 3; c[4, 0] = 2; }), 99);
		var stage = Open();
		Swipe(stage, 2, 0, 2, 1);
		var special = Get<int[]>(stage, "unique_panel");
		var at = Get<int[,]>(stage, "panelToDrawable")[2, 0];
		Assert.True(special[at] > 0, "the panel left where the swap landed is special");
		Tap(GameObject.Find("panel" + at)); Tap(GameObject.Find("panel" + at));
		for (var i = 0; i < 1800 && Get<int>(stage, "switchcount") != 2; i++) Host.Frame();
		Assert.Empty(Host.errors);
		Assert.Equal(0, special[at]);
		Assert.Equal(20, Get<int>(stage, "flick_count"));	// the swap and the firing
	}

	[Fact]
	public void Each_character_charges_on_its_own_colour_and_uses_its_own_skill()
	{
		// Rin (1): colour 1, the chosen panel turns special; Moss (2): colour 2, a hammer breaks it
		foreach (var id in new[] { 1, 2 }) {
			SetStage(null, 99);
			menu.player_chara_id = id;
			menu.chara_database_status[0] = id + ",30,29,4,600,0,0";	// one short of its gauge (30)
			var stage = Open();
			Assert.Equal(id, Get<int>(stage, "chara_attribute"));
			SwipeAMatch(stage, id);
			Frames(120);
			Assert.Equal(30, Get<int>(stage, "chara_requirement"));
			Tap(Get<GameObject>(stage, "skill_gage"));
			Tap(Get<GameObject>(stage, "skill_check").transform.Find("skill_Yes").gameObject);
			Tap(GameObject.Find("panel41"));
			stage.skill_ok_set();
			// the skill done, before the board falls
			for (var i = 0; i < 900 && Get<int>(stage, "switchcount") != 124; i++) Host.Frame();
			Assert.Empty(Host.errors);
			Assert.Equal(124, Get<int>(stage, "switchcount"));
			Assert.Equal(id == 1, Get<int[]>(stage, "unique_panel")[41] > 0);
		}
	}

	[Fact]
	public void First_launch_opening_plays_the_tutorial_stage()
	{
		menu.stage_data = null;	// no menu before the opening
		start.op_setup = true; start.selectdata = 4;
		Host.LoadScene("setup_manager");
		Until(() => { Input.Set(Host.frameCount % 20 == 0, 540, 960); return Host.sceneName == "GameMain"; });	// taps through the opening talk
		Input.Set(false, 540, 960);
		var stage = GameObject.Find("puzzle_main").GetComponent<puzzle_main>();
		Frames(200);
		Input.Set(true, 540, 960); Host.Frame(); Input.Set(false, 540, 960); Host.Frame();
		Frames(300);
		Assert.Empty(Host.errors);
		Assert.Equal(1, Get<int>(stage, "stage_id"));
		Assert.Equal(1, Get<int>(stage, "tutorial_mod"));
		SwipeAMatch(stage);
		Assert.Empty(Host.errors);
		Assert.Equal(21, Get<int>(stage, "flick_count"));
	}

	// a shipped stage as the menu loads it: the server's reply read by menu_reply
	static void LoadShipped(int id)
	{
		var r = new GameServer.Req { Path = "load_main_stage_datas2.php", Store = new GameServer.Store() };
		r.Fields["id"] = "" + id;
		Host.LoadScene("MenuSelect");
		Frames(2);
		menu.stage_select_num = id;
		typeof(menu).GetMethod("menu_reply", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Host.Objects.SelectMany(o => o.GetComponents<menu>()).First(), new object[] { GameServer.Handlers.Table[r.Path](r) });
	}

	// a match of the colour when the board holds one, else any match
	static void SwipeFor(puzzle_main stage, int color)
	{
		int fx, fy, tx, ty;
		SwipeAMatch(stage, FindSwap(Get<int[,]>(stage, "panelToColor"), out fx, out fy, out tx, out ty, color) ? color : 0);
	}

	[Fact]
	public void Round_target_met_builds_round_two_and_its_target_clears_the_stage()
	{
		SetStage(null);
		LoadShipped(3);	// two rounds: six of colour 3 each
		var stage = Open();
		Assert.Equal(2, Get<int>(stage, "raund_set"));
		for (var i = 0; i < 15 && Get<int>(stage, "raund_clear_num") == 0; i++) SwipeFor(stage, 3);
		Assert.Equal(100, Get<int>(stage, "takara_gia_num"));	// the chest on the bottom row fell out with the first match, opened: 100 gia
		// the round's clear bar, a tap, the board slides out and round 2 comes in
		for (var i = 0; i < 20 && Get<int>(stage, "switchcount") != 2; i++) { Input.Set(true, 540, 960); Host.Frame(); Input.Set(false, 540, 960); Frames(60); }
		Assert.Empty(Host.errors);
		Assert.Equal(1, Get<int>(stage, "raund_clear_num"));
		Assert.Equal(6, Get<int[]>(stage, "gametarget_count")[0]);	// round 2's own count
		Assert.Equal(0, Get<int[]>(stage, "gameclear_count_s")[0]);
		Assert.Equal(3, Get<int[,]>(stage, "panelToColor")[0, 4]);	// round 2's board: colour 3 fixed in its middle row
		for (var i = 0; i < 15 && !Get<bool>(stage, "last_count_flag"); i++) SwipeFor(stage, 3);
		Assert.Empty(Host.errors);
		Assert.True(Get<bool>(stage, "last_count_flag"), "round 2's target met clears the stage");
	}

	[Fact]
	public void Match_beside_obstacles_breaks_them_and_the_key_opens_the_lock()
	{
		SetStage(null, 99);
		// key (16), lava (11), ice (cover 20), block (22) and 19 round a ready run of colour 3; a lock (cover 15), a box, an egg, holes, a hidden target
		LoadShipped(2);
		var stage = Open();
		var o = Get<int[,]>(stage, "obstacle_panel");
		Assert.Equal(new[] { 7, 3, 4, 10, 9, 6 }, new[] { o[0, 1], o[1, 0], o[2, 0], o[3, 0], o[4, 1], o[8, 1] });
		Assert.Equal(3, Get<int[]>(stage, "unit_set_type").Max());
		Swipe(stage, 1, 2, 1, 1);	// 3,3,3 along y 1 from x 1
		Assert.Empty(Host.errors);
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, new[] { o[0, 1], o[1, 0], o[2, 0], o[3, 0], o[4, 1], o[8, 1] });
		Assert.Equal(1, o[0, 0]);	// a hole stays
	}

	[Fact]
	public void Game_over_retry_goes_back_to_the_menus_stage_select()
	{
		Serve(1000);
		SetStage(null, 99, 1);
		var stage = Open();
		SwipeAMatch(stage);
		Until(() => Get<int>(stage, "gameover_setnum") == 6 && Get<bool>(stage, "continue_flag"));
		stage.continue_select(2);	// no continue: give up?
		Until(() => Get<int>(stage, "gameover_setnum") == 8 && Get<bool>(stage, "continue_flag"));
		stage.continue_select(1);	// retry
		Until(() => Host.sceneName == "MenuSelect");
		Frames(60);
		Assert.Empty(Host.errors);
		Assert.Equal(2, start.gameout);
		Assert.Equal(5, Host.Objects.SelectMany(o => o.GetComponents<menu>()).First().menu_switch_num);	// the stage select
		start.gameout = 0; door_animation.aout_move = false;
	}

	[Fact]
	public void Every_listed_stage_has_its_board_and_the_same_rounds_from_both_menus()
	{
		// the menu's: the stand-in's reply from the stage's file, as the menu reads it; the older menu's: the row as shipped
		foreach (var row in (Resources.Load("CSV/stage_data") as TextAsset).text.Trim().Split('\n').Select(l => l.Trim())) {
			LoadShipped(int.Parse(row.Split(',')[0]));
			Assert.Equal(row, menu.stage_data);
		}
		SetStage(null);
		menu.stage_data = null;	// the older menu's hand-over: the board from the shipped file
		menu.stage_select_num = 3;
		var stage = Open();
		Assert.Empty(Host.errors);
		Assert.Equal(2, Get<int>(stage, "raund_set"));
		Assert.Equal(6, Get<int[]>(stage, "gametarget_count")[0]);	// round 1's own count
	}

	[Fact]
	public void Items_set_before_the_stage_each_drop_a_special_panel()
	{
		var store = GameServer.Store.Load(server_folder);
		store.GetOrCreate("stage-test").Items["1"] = 3;	// and item 3's one
		store.Save();
		Serve(1000);
		SetStage(null, 99);
		menu.item_setcheck[1] = 1; menu.item_setcheck[3] = 3;	// as the menu sets them: by item id
		var stage = Open();
		Assert.Empty(Host.errors);
		Assert.Equal(2, Get<int>(stage, "switchcount"));
		var c = Get<int[,]>(stage, "panelToColor");
		var d = Get<int[,]>(stage, "panelToDrawable");
		var kinds = Enumerable.Range(0, 81).Where(i => c[i % 9, i / 9] == 0).Select(i => Get<int[]>(stage, "unique_panel")[d[i % 9, i / 9]]).OrderBy(k => k);
		Assert.Equal(new[] { 3, 4 }, kinds);	// item 3's special and item 1's, no colourless cell besides
		// the first move spends one of each (item_save:1,2@3,0): the one left in stock stays set for the next stage
		SwipeAMatch(stage);
		Until(() => menu.player_itemList[1] == 2);
		var set = new[] { menu.item_setcheck[1], menu.item_setcheck[3] };
		menu.item_setcheck[1] = menu.item_setcheck[3] = 0; System.Array.Clear(menu.player_itemList, 0, menu.player_itemList.Length);
		Assert.Empty(Host.errors);
		Assert.Equal(new[] { 1, 0 }, set);
	}

	// a full gauge fired on the panel at (x, y)
	static void Skill(puzzle_main stage, int x, int y)
	{
		Tap(Get<GameObject>(stage, "skill_gage"));
		Tap(Get<GameObject>(stage, "skill_check").transform.Find("skill_Yes").gameObject);
		Tap(GameObject.Find("panel" + Get<int[,]>(stage, "panelToDrawable")[x, y]));
		stage.skill_ok_set();
	}

	[Fact]
	public void Bomb_skill_clears_the_square_round_the_tapped_panel_and_play_goes_on()
	{
		SetStage(null, 99);
		menu.player_chara_id = 10;	// Tide: the bomb (kind 5), size 3
		menu.chara_database_status[0] = "10,30,30,1,0,0,0";
		var stage = Open();
		Skill(stage, 4, 4);
		Until(() => Get<int>(stage, "switchcount") == 124);
		var c = Get<int[,]>(stage, "panelToColor");
		for (var x = 3; x <= 5; x++) for (var y = 3; y <= 5; y++) Assert.Equal(0, c[x, y]);
		Assert.NotEqual(0, c[2, 4]);
		Until(() => Get<int>(stage, "switchcount") == 2);
		Assert.Empty(Host.errors);
		Assert.Equal(2, Get<int>(stage, "switchcount"));
	}

	[Fact]
	public void Three_line_skill_clears_the_three_whole_rows_through_the_tapped_panel()
	{
		SetStage(null, 99);
		menu.player_chara_id = 5;	// Aqua: the row (kind 2), three lines
		menu.chara_database_status[0] = "5,30,30,1,0,0,0";
		var stage = Open();
		Skill(stage, 4, 4);
		Until(() => Get<int>(stage, "switchcount") == 124);
		var c = Get<int[,]>(stage, "panelToColor");
		for (var x = 0; x < 9; x++) for (var y = 3; y <= 5; y++) Assert.Equal(0, c[x, y]);
		Assert.NotEqual(0, c[4, 2]);
		Until(() => Get<int>(stage, "switchcount") == 2);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Continue_paid_with_gia_picked_up_in_the_stage_goes_on_and_the_server_keeps_them()
	{
		var folder = Serve(799);
		SetStage(null, 99, 1);
		menu.player_coin = 799;
		menu.chara_database_status[0] = "1,30,30,4,600,0,0";	// a full gauge: the skill picks up gia
		var stage = Open();
		Skill(stage, 4, 4);
		Until(() => Get<int>(stage, "switchcount") == 2);
		var got = Get<int>(stage, "get_gia_total");
		Assert.True(got > 0);
		LoseAndContinue(stage);	// 799 and the stage's: 800 or more
		Until(() => Get<int>(stage, "switchcount") == 2);
		Assert.Empty(Host.errors);
		Assert.Equal(6, Get<int>(stage, "flick_count"));
		Assert.Equal(got - 1, GameServer.Store.Load(folder).GetOrCreate("stage-test").Gia);
		Assert.Equal(got - 1, menu.player_coin);
	}

	[Fact]
	public void Continue_the_server_refuses_goes_back_to_the_choice_whose_yes_opens_the_shop()
	{
		var folder = Serve(500);	// spent since the menu read 1000
		SetStage(null, 99, 1);
		var stage = Open();
		LoseAndContinue(stage);	// not_continue:500
		Until(() => Get<bool>(stage, "continue_flag"));
		Assert.Equal(500, puzzle_main.player_g);
		stage.continue_select(1);
		Assert.True(Get<GameObject>(stage, "shop_select").activeSelf);
		Assert.Empty(Host.errors);
		Assert.Equal(500, GameServer.Store.Load(folder).GetOrCreate("stage-test").Gia);
	}

	[Fact]
	public void Clear_fires_the_special_panels_left_one_by_one_and_goes_on_to_the_result()
	{
		SetStage(null, 3);
		menu.item_setcheck[2] = 2; menu.item_setcheck[5] = 5;	// the ripple (5) and the random shot (1)
		var stage = Open();
		menu.item_setcheck[2] = menu.item_setcheck[5] = 0;
		Assert.Equal(6, Get<int[]>(stage, "unique_panel").Where(k => k == 1 || k == 5).Sum());
		SwipeAMatch(stage, 1);
		for (var i = 0; i < 100 && Get<int>(stage, "clear_setnum") < 6; i++) { Input.Set(true, 540, 960); Host.Frame(); Input.Set(false, 540, 960); Frames(60); }
		Assert.Empty(Host.errors);
		Assert.Equal(6, Get<int>(stage, "clear_setnum"));	// the result
		Assert.Equal(0, Get<int[]>(stage, "unique_panel").Sum());
	}

	[Fact]
	public void Continue_the_server_never_answers_is_kept_for_the_retry()
	{
		var port = FreePort();
		var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, port);
		silent.Start();	// takes each request and never answers
		try {
			Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
			start.gameids = "stage-test";
			SetStage(null, 99, 1);
			var stage = Open();
			LoseAndContinue(stage);	// continue.php: no answer within the 5 s
			Until(() => timeout_check._url_name.Take(timeout_check._url_count).Any(u => u.EndsWith("continue.php")));
			Assert.Empty(Host.errors);
			Assert.Contains(timeout_check._url_name.Take(timeout_check._url_count), u => u.EndsWith("continue.php"));
		} finally { silent.Stop(); }
	}

	[Fact]
	public void Round_target_without_an_ampersand_sets_up_the_round()
	{
		SetStage(null);
		LoadShipped(3);
		menu.stage_data = menu.stage_data.Replace("1=6&2=&3=", "1=6");	// each round's one target, alone
		var stage = Open();
		Assert.Empty(Host.errors);
		Assert.Equal(2, Get<int>(stage, "switchcount"));
		Assert.Equal(6, Get<int[]>(stage, "gametarget_count")[0]);
	}

	[Fact]
	public void Refill_on_a_comma_decimal_device_keeps_each_fall_step_with_its_amount()
	{
		var was = System.Threading.Thread.CurrentThread.CurrentCulture;
		System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");	// 118,8
		try {
			SetStage(null, 99);
			var stage = Open();
			int fx, fy, tx, ty;
			Assert.True(FindSwap(Get<int[,]>(stage, "panelToColor"), out fx, out fy, out tx, out ty));
			var p = GameObject.Find("panel" + Get<int[,]>(stage, "panelToDrawable")[fx, fy]).transform.position;
			float x = p.x + Screen.width / 2f, y = p.y + Screen.height / 2f, bpW = Get<float>(stage, "bpW");
			for (var i = 0; i <= 5; i++) { Input.Set(true, x + (tx - fx) * bpW * i / 5, y + (ty - fy) * bpW * i / 5); Host.Frame(); }
			Input.Set(false, x + (tx - fx) * bpW, y + (ty - fy) * bpW);
			for (var i = 0; i < 600; i++) {
				Host.Frame();
				var steps = Get<string[]>(stage, "movese_section"); var amounts = Get<string[]>(stage, "movese_amount");
				for (var k = 1; k < steps.Length; k++) Assert.Equal((steps[k] ?? "").Split(',').Length, (amounts[k] ?? "").Split(',').Length);
			}
			Assert.Empty(Host.errors);
			Assert.Equal(2, Get<int>(stage, "switchcount"));
		} finally { System.Threading.Thread.CurrentThread.CurrentCulture = was; }
	}

	[Fact]
	public void Rank_up_exam_lost_with_one_right_left_offers_the_retry()
	{
		Serve(1000);
		SetStage(null, 99, 1);
		puzzle_main.rankup_stages = 1; menu.rankup_count = 2;	// today's two rights: this loss uses one
		try {
			var stage = Open();
			SwipeAMatch(stage);
			Until(() => Get<int>(stage, "gameover_setnum") == 6 && Get<bool>(stage, "continue_flag"));
			stage.continue_select(2);	// no continue
			Until(() => Get<int>(stage, "gameover_setnum") == 15 && Get<bool>(stage, "continue_flag"));
			Assert.Equal(1, menu.rankup_count);
			Assert.True(Get<bool>(stage, "continue_flag"), "try again? with the right left");
			stage.continue_select(1);	// retry: back to the menu's stage select
			Until(() => Host.sceneName == "MenuSelect");
			Assert.Empty(Host.errors);
			Assert.Equal(2, start.gameout);
		} finally { puzzle_main.rankup_stages = 0; menu.rankup_count = 2; start.gameout = 0; door_animation.aout_move = false; }
	}
}
