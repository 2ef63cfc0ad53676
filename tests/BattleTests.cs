// The battle (class GameMain, scene "battle"): a turn through its own code, and the damage and match rules.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives a live GameMain through engine frames and reads or sets its fields by reflection, so each
/// test first calls Start to load the scene and reach the board.
/// </summary>
public class BattleTests : GameTest
{
	GameMain gm;

	/// <summary>
	/// Loads the battle scene, keeps the first GameMain found on any loaded object and runs 200
	/// frames; switchcount 2 is the state the tests treat as the board waiting for a swipe, and the
	/// assert stops a test early if the scene never gets there.
	/// </summary>
	void Start()
	{
		Host.LoadScene("battle");
		gm = Host.Objects.SelectMany(o => o.GetComponents<GameMain>()).First();
		Frames(200);	// the enemy appears
		Assert.Equal(2, Get<int>("switchcount"));
	}

	/// <summary>
	/// Get, Set and Call look members up by name among public and non-public instance members; a
	/// misspelt name makes GetField or GetMethod return null and the call throw. Call passes no
	/// arguments, so it fits only parameterless methods.
	/// </summary>
	T Get<T>(string name) { return (T)typeof(GameMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(gm); }
	void Set(string name, object v) { typeof(GameMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(gm, v); }
	object Call(string name) { return typeof(GameMain).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(gm, null); }

	/// <summary>
	/// Scans the board at indices 1..7 by 1..6 for three equal values in a row or a column; the
	/// bounds x &lt;= 5 and y &lt;= 4 keep x + 2 and y + 2 inside it, so border cells never count.
	/// Example: equal values at (3,2), (4,2) and (5,2) return true at x = 3.
	/// </summary>
	static bool Lines(int[,] c)
	{
		for (var y = 1; y <= 6; y++)
			for (var x = 1; x <= 7; x++) {
				if (x <= 5 && c[x, y] == c[x + 1, y] && c[x, y] == c[x + 2, y]) return true;
				if (y <= 4 && c[x, y] == c[x, y + 1] && c[x, y] == c[x, y + 2]) return true;
			}
		return false;
	}

	// a swipe on the board that lines up three
	void SwipeAMatch()
	{
		// Tries each swap of a cell with its right or lower neighbour on a clone, so the game's
		// own colours stay untouched, and swipes the first swap for which Lines finds three.
		var color = Get<int[,]>("panelToColor");
		var drawable = Get<int[,]>("panelToDrawable");
		for (var y = 1; y <= 6; y++)
			for (var x = 1; x <= 7; x++)
				foreach (var d in new[] { new Vector2(1, 0), new Vector2(0, 1) }) {
					int nx = x + (int)d.x, ny = y + (int)d.y;
					if (nx > 7 || ny > 6) continue;
					var c = (int[,])color.Clone();
					var t = c[x, y]; c[x, y] = c[nx, ny]; c[nx, ny] = t;
					if (!Lines(c)) continue;
					// The panel's position is shifted by half the screen to give the touch point,
					// and the finger travels 108 pixels along the swap direction; i from 0 to 5
					// presses at 0, 0.2 ... 1 of the way, six frames, then releases at the end.
					var p = GameObject.Find("panel" + drawable[x, y]).transform.position;
					Vector2 from = new Vector2(p.x + Screen.width / 2f, p.y + Screen.height / 2f), to = from + d * 108;
					for (var i = 0; i <= 5; i++) { var at = from + (to - from) * (i / 5f); Input.Set(true, at.x, at.y); Host.Frame(); }
					Input.Set(false, to.x, to.y);
					Host.Frame();
					return;
				}
		Assert.True(false, "no swap lines up three");
	}

	void FramesUntil(int state)
	{
		// Gives up after 60000 frames; the assert then reports the expected and the reached state
		// instead of hanging.
		for (var i = 0; i < 60000 && Get<int>("switchcount") != state; i++) Host.Frame();
		Assert.Equal(state, Get<int>("switchcount"));
	}

	[Fact]
	public void Battle_turn_a_swipe_clears_a_line_refills_the_board_and_damages_the_enemy()
	{
		Start();
		Assert.True(GameObject.Find("enemy0").activeSelf);
		SwipeAMatch();
		Assert.NotEqual(2, Get<int>("switchcount"));	// the two panels swap and the turn goes on
		FramesUntil(5);
		Assert.True(Get<int>("conbo_num") >= 1);
		FramesUntil(2);	// the missiles hit, the enemy's turn, back to the board
		Assert.True(Get<float[]>("enemy_hp")[0] < 1000);
		var drawable = Get<int[,]>("panelToDrawable");
		for (var x = 1; x <= 7; x++)
			for (var y = 1; y <= 6; y++) Assert.NotEqual(0, drawable[x, y]);	// refilled
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Damage_is_attack_over_defence_doubled_on_a_weak_colour_and_raised_by_panels_and_combos()
	{
		Start();
		// characters' attack 31, 29, 27, 29 against the slime's defence 31: 0 + 1 + 1 + 1, doubled on its weak colour
		Set("gravity", 1);
		Set("conbo_num", 1);
		Set("panel_count", 5);
		Call("damage_phase");
		Assert.Equal(7f, Get<float>("damage"));	// 6 * 1.2
		Set("conbo_num", 4);
		Set("panel_count", 8);
		Call("damage_phase");
		// 6 × 1.2 = 7.2 read back as 7, and 6 × 1.25 × 1.15 = 8.625 read back as 8: the fraction
		// is dropped, not rounded.
		Assert.Equal(8f, Get<float>("damage"));	// 6 * 1.25 * 1.15
	}

	[Fact]
	public void Three_of_a_colour_in_a_line_clear_as_one_combo_and_two_do_not()
	{
		Start();
		var color = Get<int[,]>("panelToColor");
		for (var x = 0; x < 9; x++)
			for (var y = 0; y < 8; y++) color[x, y] = (x + 2 * y) % 3 + 1;	// no line anywhere
		color[2, 3] = color[3, 3] = 4;
		Call("check_color_set");
		Assert.Equal(0, Get<int>("conbo_num"));
		color[4, 3] = 4;
		Call("check_color_set");
		// The third 4 at (4,3) completes the line: one combo of three panels, whose drawables are
		// cleared to 0 while (5,3) keeps its panel.
		Assert.Equal(1, Get<int>("conbo_num"));
		Assert.Equal(3, Get<int>("panel_count"));
		var drawable = Get<int[,]>("panelToDrawable");
		Assert.Equal(new[] { 0, 0, 0 }, new[] { drawable[2, 3], drawable[3, 3], drawable[4, 3] });
		Assert.NotEqual(0, drawable[5, 3]);
	}

	[Fact]
	public void The_skill_button_opens_only_for_a_tapped_character_whose_skill_is_charged()
	{
		Start();
		var button = Get<GameObject[]>("botton_menu")[2].GetComponent<UnityEngine.UI.Button>();
		Assert.False(button.interactable);	// no character chosen: ButtonEvent's skill would read skill_select 0
		gm.player_tap(GameObject.Find("skill1"));	// パワーフォース, 8 turns to charge
		Frames(30);
		Assert.False(button.interactable);
		gm.player_tap(GameObject.Find("skill1"));	// shut the bar
		Frames(30);
		gm.player_tap(GameObject.Find("skill3"));	// かまいたち, charged from the start
		// The button opens at the tap itself, with no frames run after it.
		Assert.True(button.interactable);
		Assert.Equal(3, Get<int>("skill_select"));
	}

	[Fact]
	public void The_last_enemy_down_breaks_up_drops_an_item_clears_the_area_and_shows_the_result()
	{
		Start();
		// One hit point left, so any match takes the last enemy down.
		Get<float[]>("enemy_hp")[0] = 1;
		SwipeAMatch();
		FramesUntil(7);
		Frames(20);
		Assert.True(Get<UnityEngine.UI.Text>("takara_drop").gameObject.activeSelf);	// the drop rises from the enemy
		Assert.True(GameObject.Find("enemy0").transform.localScale.x < Get<Vector3>("EnemyPoint").x);	// breaking up
		FramesUntil(15);
		Assert.Equal("エリアクリア", Get<UnityEngine.UI.Text>("wave").text);
		Assert.False(GameObject.Find("enemy0").activeSelf);
		Assert.Equal("×1", Get<UnityEngine.UI.Text[]>("player_data_text")[2].text);
		Frames(200);
		Assert.Equal("リザルト", Get<UnityEngine.UI.Text[]>("Result")[9].text);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Hp_at_zero_is_the_game_over()
	{
		Start();
		Set("player_hp", 1f);
		Get<int[]>("enemy_atk_charg")[0] = 1;	// the enemy strikes this turn
		SwipeAMatch();
		FramesUntil(10);
		Frames(1);
		// From 1 hit point the HP ends at exactly 0, not below it.
		Assert.Equal(0f, Get<float>("player_hp"));
		Assert.Equal("ゲームオーバー", Get<UnityEngine.UI.Text>("wave").text);
	}

	[Fact]
	public void The_heal_skill_and_the_bomb_fill_hp_up_to_its_maximum_and_no_further()
	{
		Start();
		var max = Get<float>("player_max_hp");
		Set("player_hp", max - 10);
		Get<int[]>("players_skill_turn")[1] = 8;	// 癒しの水 charged: heals 50% of the maximum
		gm.player_tap(GameObject.Find("skill2"));
		Frames(30);
		// Presses the skill button that the tap on skill2 opened; half the maximum on top of max -
		// 10 would pass the maximum, so the assert checks the cap.
		gm.ButtonEvent(Get<GameObject[]>("botton_menu")[2]);
		FramesUntil(2);
		Assert.Equal(max, Get<float>("player_hp"));
		Set("player_hp", max - 10);
		Set("bomb_gage", 100f);	// a full gauge heals twice the maximum
		gm.bomb_tap(GameObject.Find("bomb"));
		FramesUntil(2);
		Assert.Equal(max, Get<float>("player_hp"));
		Assert.Equal(max + "/" + max, Get<UnityEngine.UI.Text[]>("player_data_text")[1].text);
	}

	[Fact]
	public void A_rank_up_keeps_the_experience_held_before_the_battle()
	{
		Start();
		Set("player_empirical_value", 50f);	// rank 1 (next at 100); the stage's 200 take it to 250, rank 3
		Get<float[]>("enemy_hp")[0] = 1;
		SwipeAMatch();
		FramesUntil(15);	// the result
		// Waits up to 2000 frames for result_progress 5 without asserting it; the asserts after
		// fail if it is never reached.
		for (var i = 0; i < 2000 && Get<int>("result_progress") != 5; i++) Host.Frame();
		// 50 held plus the stage's 200 gives 250.
		Assert.Equal(250f, Get<float>("player_empirical_value"));
		Assert.Equal("250", Get<UnityEngine.UI.Text[]>("Result")[2].text);
	}
}
