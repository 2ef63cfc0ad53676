/*
 * Tests for the talk scene, the shop on its own, the retry dialog, the object pool, the older
 * menu, the downloader, the sorting-layer script and the player's command line. Each test loads a
 * scene through Host, or a made-up one registered in Host.scenes, and moves it on with Frames and
 * with taps sent through Input.Set. Statics the scenes read are set before LoadScene, and some
 * tests put them back at the end so later tests start from launch state. Until and Script do the
 * polling and lookups that every test here shares.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// the professor's talk, the stage's gia shop, the older menu and the small scripts
public class OtherTests : GameTest
{
	/// <summary>
	/// Takes the first component of type T on any live object; First throws when the scene holds
	/// none.
	/// </summary>
	static T Script<T>() where T : Component
	{
		return Host.Objects.SelectMany(o => o.GetComponents<T>()).First();
	}

	/// <summary>
	/// Presses and releases at one fixed point, one frame each, for taps where the place doesn't
	/// matter.
	/// </summary>
	static void Tap()
	{
		Input.Set(true, 540, 960); Frames(1);
		Input.Set(false, 540, 960); Frames(1);
	}

	/// <summary>
	/// Checks before stepping a frame, so a condition already true returns 0; -1 means max frames
	/// passed without it, and callers assert on that value.
	/// </summary>
	static int Until(System.Func<bool> done, int max)
	{
		for (var i = 0; i < max; i++) {
			if (done()) return i;
			Frames(1);
		}
		return -1;
	}

	// what menu sets before it sends the player to the talk
	static void Talk(params string[] lines)
	{
		// All ten slots are written so nothing from an earlier test survives: Talk("Hello",
		// "Then", "Bye") gives serihu_max 3, slots 0..2 the lines and slots 3..9 null, each with
		// event_box 1 and the other boxes 0.
		menu.serihu_max = lines.Length;
		for (var i = 0; i < 10; i++) {
			menu.hakase_serihu[i] = i < lines.Length ? lines[i] : null;
			menu.event_box[i] = 1;
			menu.anime_box[i] = 0;
			menu.obj_box[i] = 0;
			menu.moves_box[i] = 0;
		}
	}

	[Fact]
	public void Talk_types_each_line_a_tap_goes_on_and_the_end_returns_to_the_menu()
	{
		Talk("Hello", "Then", "Bye");
		// Selectdata 60 here ends in MenuSelect and resets selectdata to 1, while 6 and 4 in the
		// tests below end in GameMain.
		start.selectdata = 60;
		Host.LoadScene("speech_main");
		Frames(1);
		var text = Script<speech_main>().hukidasi_text;	// the balloon's Text, from Start
		Assert.NotEqual(-1, Until(() => text.text == "H", 120));
		Frames(5);
		Assert.Equal("He", text.text);		// a letter every five frames
		Assert.NotEqual(-1, Until(() => text.text == "Hello", 60));
		Frames(30);
		Assert.Equal("Hello", text.text);	// waits for a tap
		Tap();
		// The first tap after a line is done starts the next line typing.
		Assert.NotEqual(-1, Until(() => text.text == "T", 20));
		Tap();
		// A tap during typing shows the rest of the line at once.
		Assert.Equal("Then", text.text);	// a tap completes the line
		// One tap starts "Bye" and the next completes it, so two taps are needed before the text
		// is whole.
		Tap();
		Tap();
		Assert.Equal("Bye", text.text);
		// A tap after the last line leaves the talk.
		Tap();
		Assert.NotEqual(-1, Until(() => Host.sceneName == "MenuSelect", 200));
		Assert.Equal(1, start.selectdata);
	}

	[Fact]
	public void Talk_colours_a_tagged_part_while_it_is_typed()
	{
		Talk("Go <color=red>now</color>!", "<color=blue>ok</color>");
		start.selectdata = 6;
		Host.LoadScene("speech_main");
		Frames(1);
		var text = Script<speech_main>().hukidasi_text;	// the balloon's Text, from Start
		Assert.NotEqual(-1, Until(() => text.text == "Go ", 160));
		Assert.NotEqual(-1, Until(() => text.text != "Go ", 10));
		// The typed part of a tagged run stays wrapped in its own opening and closing tags, so a
		// partly typed colour is still valid rich text.
		Assert.Equal("Go <color=red>n</color>", text.text);
		Frames(5);
		Assert.Equal("Go <color=red>no</color>", text.text);
		Assert.NotEqual(-1, Until(() => text.text.EndsWith("!"), 40));
		Assert.Equal("Go <color=red>now</color>!", text.text);
		Frames(10);
		Tap();
		// the next line starts with nothing left over from the last coloured part
		Frames(1);
		Assert.Equal("", text.text);
		Assert.NotEqual(-1, Until(() => text.text != "", 20));
		Assert.Equal("<color=blue>o</color>", text.text);
		Tap();
		Assert.Equal("<color=blue>ok</color>", text.text);
		Tap();
		Assert.NotEqual(-1, Until(() => Host.sceneName == "GameMain", 200));
	}

	[Fact]
	public void Talk_with_no_lines_goes_straight_to_the_stage()
	{
		// No lines at all: serihu_max is 0 and every slot is null.
		Talk();
		start.selectdata = 4;
		Host.LoadScene("speech_main");
		Assert.NotEqual(-1, Until(() => Host.sceneName == "GameMain", 200));
	}

	// the shop on its own (in GameMain it sits beside puzzle_main)
	static shop_set Shop()
	{
		// Registers a scene holding only shop_set, then waits for its panel to settle at y 0 and
		// its greeting to begin.
		Host.scenes["shop_alone"] = new[] { typeof(shop_set) };
		Host.LoadScene("shop_alone");
		var shop = Script<shop_set>();
		Assert.NotEqual(-1, Until(() => shop.shop_select.transform.localPosition.y == 0 && shop.serihu_text.text != "", 120));
		return shop;
	}

	/// <summary>
	/// The label under shop_end that shows the purchase's state.
	/// </summary>
	static Text Complete(shop_set shop) { return shop.shop_select.transform.Find("shop_end/complete").GetComponent<Text>(); }

	[Fact]
	public void Shop_opens_and_Narutomi_greets_then_a_touch_changes_his_line()
	{
		var shop = Shop();
		Assert.NotEqual(-1, Until(() => shop.serihu_text.text == "Welcome, welcome! Narutomi's shop is open.\nTake your time and look around!", 600));
		shop.narutomi_touch();
		Frames(3);
		Assert.Contains(shop.serihu_text.text, new[] { "C", "S", "B" });	// one of lines 2..4 begins
	}

	[Fact]
	public void Shop_purchase_that_the_store_does_not_pay_ends_interrupted_and_goes_back_to_the_shop()
	{
		var shop = Shop();
		// shop_setup(0) starts a purchase and hides the back button until the outcome is known.
		shop.shop_setup(0);
		Assert.Equal("processing", Complete(shop).text);
		Assert.False(shop.shop_select.transform.Find("shop_end/backI").gameObject.activeSelf);
		shop.shop_setup(-2);		// the store's failure
		Frames(2);
		Assert.Equal("Charging process was interrupted", Complete(shop).text);
		Assert.True(shop.shop_select.transform.Find("shop_end/backI").gameObject.activeSelf);
		// After -3 the result panel and the touch blocker are both gone, so the shop takes taps
		// again.
		shop.shop_setup(-3);		// back
		Assert.False(shop.shop_select.transform.Find("shop_end").gameObject.activeSelf);
		Assert.False(shop.not_touch.activeSelf);
		shop.menu_button();		// close
		Assert.NotEqual(-1, Until(() => !shop.shop_select.activeSelf, 40));
	}

	[Fact]
	public void Shop_completed_purchase_is_sent_and_an_unvalidated_receipt_is_refused()
	{
		Serve("shop-test");
		puzzle_main.player_g = 100;
		var shop = Shop();
		// The receipt's Payload is itself a JSON string holding json and signature;
		// JsonConvert.ToString escapes it into a string literal before it goes inside the outer
		// object.
		var payload = "{\"json\":\"{\\\"orderId\\\":\\\"t-1\\\"}\",\"signature\":\"sig\"}";
		var receipt = "{\"Store\":\"GooglePlay\",\"Payload\":" + Newtonsoft.Json.JsonConvert.ToString(payload) + "}";
		shop.OnPurchaseCompleted(new Product("cguitem600", receipt));
		Assert.NotEqual(-1, Until(() => Complete(shop).text != "", 300));
		Assert.Equal("Charging process was interrupted", Complete(shop).text);
		// The server's refusal comes back as a shop_err reply, and the shop shows the same
		// interrupted text as a store failure.
		Assert.Contains("shop_err:", shop.testReturn.text);
		Assert.Equal(100, puzzle_main.player_g);	// no gia without a validated receipt
	}

	[Fact]
	public void Failed_shop_request_shows_the_timeout_dialog_and_setup_url_hides_it_for_the_retry()
	{
		// The retry dialog keeps its state in statics, so they are cleared first and cleared again
		// at the end.
		timeout_check._url_count = 0; timeout_check.co_flag = false; timeout_check.time_checkon = false;
		Host.scenes["shop_timeout"] = new[] { typeof(shop_set), typeof(timeout_check) };
		Host.LoadScene("shop_timeout");
		var shop = Script<shop_set>();
		var check = Script<timeout_check>();
		check.correspondence.SetActive(false);	// hidden, as the scene holds it
		Assert.NotEqual(-1, Until(() => shop.serihu_text.text != "", 120));
		var payload = "{\"json\":\"{}\",\"signature\":\"sig\"}";
		shop.OnPurchaseCompleted(new Product("cguitem100", "{\"Payload\":" + Newtonsoft.Json.JsonConvert.ToString(payload) + "}"));
		// No Serve call in this test: the post fails and the dialog appears with one URL recorded.
		Assert.NotEqual(-1, Until(() => check.correspondence.activeSelf, 400));	// no server here: the post fails
		Assert.Equal(1, timeout_check._url_count);
		Assert.EndsWith("shop_return_a.php", timeout_check._url_name[0]);
		// setup_url hides the dialog and raises time_checkon, the flag the scene that posted reads
		// in order to send again.
		check.setup_url();
		Assert.False(check.correspondence.activeSelf);
		Assert.True(timeout_check.time_checkon);	// the scene that posted sends it again
		timeout_check._url_count = 0; timeout_check.time_checkon = false;
	}

	[Fact]
	public void ObjectPool_reuses_an_inactive_object_before_making_a_new_one()
	{
		Host.LoadScene("ObjectPool");
		var pool = Script<ObjectPool>();
		var ball = new GameObject("ball");
		// Two objects are made up front, named after the prefab with a count: ball1, ball2.
		pool.CreatePool(ball, 2);
		var a = pool.GetObject();
		var b = pool.GetObject();
		Assert.NotSame(a, b);
		Assert.Equal(new[] { "ball1", "ball2" }, new[] { a.name, b.name });
		a.SetActive(false);
		// A deactivated object is handed out again before any new one is made.
		Assert.Same(a, pool.GetObject());
		var c = pool.GetObject();		// all in use: a new one
		Assert.Equal("ball3", c.name);
		Assert.True(c.activeSelf);
	}

	[Fact]
	public void Backup_menu_renames_the_player_from_the_gear_settings()
	{
		Host.LoadScene("backup_menu");
		var m = Script<backup_menu>();
		door_animation.door_anima = false;
		// menu_switchcount 2 is the older menu's resting state, which every test here waits for
		// after load.
		Assert.NotEqual(-1, Until(() => m.menu_switchcount == 2, 200));
		m.menu_button(50);		// the gear
		Assert.Equal(50, m.menu_switchcount);
		// Each setting_select(n) moves the count to 50 + n: 2 gives 52 here, 4 gives 54 below.
		m.setting_select(2);	// the name
		Assert.Equal(52, m.menu_switchcount);
		Assert.Equal("名前の変更", m.setting_setup.transform.Find("Text").GetComponent<Text>().text);
		Assert.Equal(backup_menu.player_name, m.InputField.GetComponent<InputField>().text);
		// The text is written into the field's child Text, which is what setting_setOK reads here;
		// InputField.text is left as it was.
		m.InputField.transform.Find("Text").GetComponent<Text>().text = "Hanako";	// typed
		m.setting_setOK();
		Assert.Equal(2, m.menu_switchcount);
		Assert.False(m.setting_setup.activeSelf);
		Assert.Equal("Hanako", m.player_setNames.GetComponent<Text>().text);
	}

	[Fact]
	public void Backup_menu_cancel_goes_back_to_the_gear_menu_and_close_to_the_menu()
	{
		Host.LoadScene("backup_menu");
		var m = Script<backup_menu>();
		door_animation.door_anima = false;
		Assert.NotEqual(-1, Until(() => m.menu_switchcount == 2, 200));
		m.menu_button(50);
		m.setting_select(4);	// languages
		Assert.Equal(54, m.menu_switchcount);
		// Cancel goes back to the gear's 50, and close_notice goes on to 2.
		m.setting_setCancel();
		Assert.Equal(50, m.menu_switchcount);
		Assert.False(m.setting_setup.activeSelf);
		m.close_notice();
		Assert.Equal(2, m.menu_switchcount);
	}

	// a finger on the older menu's map: a tap on a named object as the camera sees it, a swipe down that turns the map back
	static void Touch(Vector3 from, Vector3 to)
	{
		// Six pressed frames at 0, 1/5 … 5/5 of the way, then a release and 30 frames to settle:
		// the swipe from y 1200 to 400 passes 1200, 1040, 880, 720, 560, 400.
		for (var i = 0; i <= 5; i++) { var p = from + (to - from) * (i / 5f); Input.Set(true, p.x, p.y); Frames(1); }
		Input.Set(false, to.x, to.y); Frames(30);
	}
	/// <summary>
	/// A world position becomes an input position by adding 540, 960, the same offset as the fixed
	/// tap point.
	/// </summary>
	static void Tap(string name) { var p = GameObject.Find(name).transform.position + new Vector3(540, 960); Touch(p, p); }
	static void Swipe() { Touch(new Vector3(540, 1200), new Vector3(540, 400)); }

	[Fact]
	public void Older_menu_map_reaches_stage_12_a_locked_stage_and_back_and_plays_the_stage_started_there()
	{
		Host.LoadScene("backup_menu");
		var m = Script<backup_menu>();
		door_animation.door_anima = false;
		backup_menu.stage_select_num = 0;
		Assert.NotEqual(-1, Until(() => m.menu_switchcount == 2, 200));
		m.menu_button(4);	// the members: Tide (10), the bomb
		Assert.NotEqual(-1, Until(() => m.menu_switchcount == 10, 200));
		Tap("Cpanel10"); Tap("select_1");
		Assert.NotEqual(-1, Until(() => m.menu_switchcount == 2, 200));
		m.menu_button(1);	// the map, turned to stage 31, the last one open
		Assert.NotEqual(-1, Until(() => m.menu_switchcount == 4, 300));
		Tap("stage_num_32");	// locked
		// A tap on a locked stage leaves the choice at 0.
		Assert.Equal(0, backup_menu.stage_select_num);
		Swipe(); Swipe();
		Tap("stage_num_12");
		Assert.Equal(12, backup_menu.stage_select_num);
		m.menu_button(6);
		Tap("stage_backbutton");
		Assert.NotEqual(-1, Until(() => m.menu_switchcount == 2, 200));
		m.menu_button(1);
		Assert.NotEqual(-1, Until(() => m.menu_switchcount == 4, 300));
		Swipe(); Swipe(); Swipe();	// the map turned back to stage 2
		Tap("stage_num_2");
		m.menu_button(5);
		Assert.NotEqual(-1, Until(() => Host.sceneName == "GameMain", 300));
		Frames(2);
		Assert.StartsWith("2,", menu.stage_data);
		// Both values come from the stage started through the older menu's hand-over, checked in
		// the stage once GameMain runs.
		Assert.Equal("29", Script<puzzle_main>().flick_text.text);	// stage 2's moves
		Assert.Equal("0,5,3,0,1", StageTests.Get<string>(Script<puzzle_main>(), "skill_detailed"));	// Tide's, with her record handed over
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Older_menu_stage_given_up_after_a_move_takes_a_life_and_ends_in_the_menu()
	{
		Serve("older-giveup");
		menu.player_life = 0;	// as at launch: the menu not opened
		Host.LoadScene("backup_menu");
		var m = Script<backup_menu>();
		door_animation.door_anima = false;
		Assert.NotEqual(-1, Until(() => m.menu_switchcount == 2, 200));
		m.menu_button(1);
		Assert.NotEqual(-1, Until(() => m.menu_switchcount == 4, 300));
		// The stage is chosen by the static alone, with no tap on the map.
		backup_menu.stage_select_num = 12;
		m.menu_button(5);
		Assert.NotEqual(-1, Until(() => Host.sceneName == "GameMain", 300));
		var stage = Script<puzzle_main>();
		Frames(200); Tap(); Frames(300);	// the target, Ready/Go
		StageTests.SwipeAMatch(stage);
		stage.setting_menu_setup();
		stage.give_upset(0);
		stage.give_upset(1);
		// Gameover state 8 and a timer past 153 are waited for before the choice is made.
		Assert.NotEqual(-1, Until(() => StageTests.Get<int>(stage, "gameover_setnum") == 8 && StageTests.Get<int>(stage, "gameover_settime") > 153, 600));	// a life gone: retry?
		stage.continue_select(2);
		// A 1 ms sleep each frame lets the server's replies arrive during the long walk back to
		// the menu.
		Assert.NotEqual(-1, Until(() => { System.Threading.Thread.Sleep(1); return Host.sceneName == "MenuSelect"; }, 6000));
		Assert.Empty(Host.errors);
		Assert.Equal(4, StageTests.Get<int>(stage, "life_point_num"));	// the older menu's 5, one lost
	}

	[Fact]
	public void WWWLoader_saves_a_downloaded_png_byte_for_byte_into_a_fresh_data_folder()
	{
		Serve("loader");
		// Bytes that are not UTF-8 text, so any text decoding on the way would change them.
		var png = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0xFF, 0x00, 0xC3 };
		System.IO.Directory.CreateDirectory(server_folder + "/files");
		System.IO.File.WriteAllBytes(server_folder + "/files/icon.png", png);
		// The data path is pointed at a folder not yet made, so the download must create it.
		System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", data + "/fresh");
		Host.LoadScene("WWWLoader");
		WWWLoader.seturl("https://game-server.example/dl/icon.png");
		Script<WWWLoader>().StartCoroutine(WWWLoader.dl_on());
		// The file is saved under the last part of the URL.
		Until(() => System.IO.File.Exists(data + "/fresh/icon.png"), 600);
		Assert.Equal(png, System.IO.File.ReadAllBytes(data + "/fresh/icon.png"));
	}

	[Fact]
	public void SortingLayer_sets_the_layer_of_the_renderer_it_requires()
	{
		Host.LoadScene("SortingLayer");
		var s = Script<SortingLayer>();
		// The values are applied at once when set, to the one Renderer that the script's object
		// carries.
		s.LayerName = "front";
		s.OrderInLayer = 3;
		var r = s.GetComponents<Renderer>().Single();
		Assert.Equal("front", r.sortingLayerName);
		Assert.Equal(3, r.sortingOrder);
	}

	// a line typed on the player's standard input
	static void Command(params string[] words)
	{
		// Runs the player's non-public static Program.Run, passing the words as one string-array
		// argument, as if the line had been typed.
		typeof(Scenes).Assembly.GetType("Program").GetMethod("Run", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { words });
	}

	[Fact]
	public void Player_types_the_password_into_its_field_and_shows_a_stage_whose_talk_text_is_null()
	{
		Host.LoadScene("title");
		Frames(80);
		Command("type", "InputField_pass", "pw");	// title has made only the field's Text
		Assert.Equal("pw", Script<title>().InputField_pass.GetComponents<InputField>().Single().text);
		Host.LoadScene("GameMain");
		Frames(60);
		var stage = Script<puzzle_main>();
		// serihu_setup runs through reflection, leaving a Text whose text is null in the scene.
		typeof(puzzle_main).GetMethod("serihu_setup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(stage, null);	// the line after a 7 combo
		Assert.Contains(Host.Objects, o => o.GetComponents<Text>().Any(t => t.text == null));	// menu.chara_serihu3, never filled
		// show runs last with that null Text in the scene; any exception it throws fails the test.
		Command("show");
	}

	[Fact]
	public void Backup_menu_rename_ok_without_typing_keeps_the_name()
	{
		Host.LoadScene("backup_menu");
		var m = Script<backup_menu>();
		door_animation.door_anima = false;
		Assert.NotEqual(-1, Until(() => m.menu_switchcount == 2, 200));
		var name = backup_menu.player_name;
		m.menu_button(50);
		// With nothing typed, the field's Text already holds the current name, so OK keeps it.
		m.setting_select(2);	// the field filled with the name, shown in its Text
		m.setting_setOK();
		Assert.Equal(name, m.player_setNames.GetComponent<Text>().text);
	}
}
