/*
 * Checks where the setup_manager scene sends the game for each start.selectdata value, how the
 * first launch saves a uuid, how the title screen's tap leads through setup_manager to the menu,
 * the opening talk on a first launch, a lost exam and the pick of language. These tests share
 * static fields on start, menu, door_animation and puzzle_main, so a test that changes them sets
 * them back at its end. Scenes move on only as frames are stepped, so most checks poll Frames in
 * bounded loops.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	/// <summary>
	/// Sets the value setup_manager reads before its scene loads, then steps two frames so it can
	/// act and switch scenes, and returns the scene it ended in.
	/// </summary>
	static string After(int selectdata)
	{
		start.selectdata = selectdata;
		Host.LoadScene("setup_manager");
		Frames(2);
		return Host.sceneName;
	}

	[Fact]
	public void Setup_manager_routes_by_selectdata()
	{
		start.op_setup = false;
		// 0 goes to title, 1 and 10 to MenuSelect, 2 to GameMain, and 4, 6 and 60 all to
		// speech_main.
		Assert.Equal("title", After(0));
		Assert.Equal("MenuSelect", After(10));
		Assert.Equal("MenuSelect", After(1));
		Assert.Equal("GameMain", After(2));
		Assert.Equal("speech_main", After(4));
		Assert.Equal("speech_main", After(6));
		Assert.Equal("speech_main", After(60));
		// After routing, the menu's asset bundle has been loaded.
		Assert.NotNull(date_get.assetBundleMenuMain);
	}

	[Fact]
	public void First_start_saves_a_uuid_and_asks_for_the_opening_the_second_keeps_it()
	{
		start.op_setup = false;
		After(0);
		// The first run writes a uuid into the "users" store, copies it into start.gameids and
		// sets op_setup to ask for the opening.
		var uuid = JsonSerializer.Load("users")["uuid"] as string;
		Assert.False(string.IsNullOrEmpty(uuid));
		Assert.Equal(uuid, start.gameids);
		Assert.True(start.op_setup);

		// With both fields cleared, the second run must take the uuid back from the saved store,
		// and op_setup stays false because a uuid already exists.
		start.op_setup = false;
		start.gameids = null;
		After(0);
		Assert.Equal(uuid, start.gameids);
		Assert.False(start.op_setup);
	}

	[Fact]
	public void Title_start_closes_the_doors_and_goes_through_setup_manager_to_the_menu()
	{
		start.op_setup = false;
		door_animation.door_anima = false;
		Host.LoadScene("title");
		Frames(2);
		var logo = GameObject.Find("zoom").transform.Find("zoom_log").GetComponent<UnityEngine.UI.Image>();
		Frames(30);
		// Thirty-two frames after the scene loads, the logo is partway through its fade-in.
		Assert.InRange(logo.color.a, 0.3f, 0.7f);	// fading in
		Frames(40);
		// A tap is a press for one frame, then a release for one frame.
		Input.Set(true, 500, 500); Frames(1); Input.Set(false, 500, 500); Frames(1);
		Assert.True(GameObject.Find("title_start").activeSelf);	// a tap skipped the logo
		Assert.Equal(0f, logo.color.a);

		Frames(70);
		GameObject.Find("title").GetComponent<title>().buttom_tap();
		Assert.True(door_animation.door_anima);
		// Waits up to 600 frames for the doors and setup_manager to finish moving to the menu.
		for (var i = 0; i < 600 && Host.sceneName != "MenuSelect"; i++) Frames(1);
		Assert.Equal("MenuSelect", Host.sceneName);
		// setup_manager is sent 10, which it routes to MenuSelect.
		Assert.Equal(10, start.selectdata);
		Assert.True(door_animation.aout_move);
	}

	[Fact]
	public void First_launch_opening_talk_shows_its_lines_one_by_one_on_taps_and_ends_in_the_tutorial_stage()
	{
		start.la_chenge = 1;	// English
		start.selectdata = 4;
		Host.LoadScene("setup_manager");
		for (var i = 0; i < 10 && Host.sceneName != "speech_main"; i++) Frames(1);
		Frames(1);
		var text = GameObject.Find("speech_main").GetComponent<speech_main>().hukidasi_text;
		// Each line must appear in full, still be shown thirty frames later, and move on only
		// after a tap.
		foreach (var line in new[] { "Welcome! I am the Professor.", "Line up <color=red>three</color> panels of one colour to clear them.", "First learn how to play on a practice stage.", "Let us begin!" }) {
			for (var i = 0; i < 600 && text.text != line; i++) Frames(1);
			Assert.Equal(line, text.text);
			Frames(30);
			Assert.Equal(line, text.text);	// waits for a tap
			Input.Set(true, 540, 960); Frames(1); Input.Set(false, 540, 960); Frames(1);
		}
		for (var i = 0; i < 300 && Host.sceneName != "GameMain"; i++) Frames(1);
		Assert.Equal("GameMain", Host.sceneName);
	}

	[Fact]
	public void Exam_failed_on_the_days_last_challenge_shows_the_professors_lines_and_returns_to_the_menu()
	{
		// The saved player has cleared 50 stages, logged in today and already lost one exam today.
		var store = GameServer.Store.Load(server_folder);
		var p = store.GetOrCreate("exam-test");
		p.StageClear = 50;
		p.LoginDay = GameServer.Store.Today();	// here earlier today: no login bonus
		p.ExamDays.Add(p.LoginDay);	// and one exam lost
		store.Save();
		Serve("exam-test");
		Host.LoadScene("MenuSelect");
		Frames(2);
		var m = GameObject.Find("menu").GetComponent<menu>();
		// Waits until the menu has read the player's degree and settled at switch 4, count 1.
		for (var i = 0; i < 600 && (StageTests.Get<string>(m, "player_degree_data") == null || m.menu_switch_num != 4 || m.menu_switchcount != 1); i++) Frames(1);
		m.menu_button(7);	// the exam's screen reads the day's challenges
		StageTests.SetStage(null, 99, 1);
		puzzle_main.rankup_stages = 1;
		var stage = StageTests.Open();
		StageTests.SwipeAMatch(stage);	// the one move spent, the target unmet
		// Waits for the game-over step 6 with the continue offer showing.
		for (var i = 0; i < 600 && !(StageTests.Get<int>(stage, "gameover_setnum") == 6 && StageTests.Get<bool>(stage, "continue_flag")); i++) Frames(1);
		stage.continue_select(2);	// no continue
		for (var i = 0; i < 900 && Host.sceneName != "speech_main"; i++) Frames(1);
		Frames(1);
		var text = GameObject.Find("speech_main").GetComponent<speech_main>().hukidasi_text;
		for (var i = 0; i < 300 && text.text != "残念不合格だ"; i++) Frames(1);
		Assert.Equal("残念不合格だ", text.text);
		// Taps every twentieth frame to step through the professor's lines until the menu returns.
		for (var i = 0; i < 900 && Host.sceneName != "MenuSelect"; i++) { Input.Set(i % 20 == 0, 540, 960); Frames(1); }
		Assert.Equal("MenuSelect", Host.sceneName);
		// The lost exam adds a second entry for the day.
		Assert.Equal(2, GameServer.Store.Load(server_folder).GetOrCreate("exam-test").ExamDays.Count);
		puzzle_main.rankup_stages = 0; menu.rankup_count = 2; menu.stage_clear_situation = 0; menu.stage_clear_number = 0; menu.stage_select_num = 0;
		start.gameout = 0; door_animation.aout_move = false;
	}

	[Fact]
	public void Launch_takes_the_devices_language_english_chinese_or_else_japanese()
	{
		var seen = new List<int>();
		foreach (var language in new[] { "English", "Chinese", null }) {
			// Passing null removes the variable, so the game falls back to its default.
			System.Environment.SetEnvironmentVariable("GAME_LANGUAGE", language);
			After(0);
			seen.Add(start.la_chenge);
		}
		// English gives 1, Chinese gives 2 and anything else gives 0.
		Assert.Equal(new[] { 1, 2, 0 }, seen);
	}
}
