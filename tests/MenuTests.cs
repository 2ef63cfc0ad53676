// The menu (scene MenuSelect, class menu): its start, its screens and the reader of the server's replies.
using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static menu Menu() { return Host.Objects.SelectMany(o => o.GetComponents<menu>()).First(); }

	static object Call(menu m, string name, params object[] args)
	{
		return typeof(menu).GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(m, args);
	}

	static string Served(string path, params string[] fields)
	{
		var r = new Req { Path = path, Store = new Store() };
		for (int i = 0; i < fields.Length; i += 2) r.Fields[fields[i]] = fields[i + 1];
		return Handlers.Table[path](r);
	}

	[Fact]
	public void Menu_comes_up_at_home_with_no_exception()
	{
		Host.LoadScene("MenuSelect");
		Frames(120);
		Assert.Empty(Host.errors);
		Assert.Equal(4, Menu().menu_switch_num);
	}

	[Fact]
	public void Stage_select_opens_from_home_and_shows_the_stage_panel()
	{
		Host.LoadScene("MenuSelect");
		Frames(10);
		var m = Menu();
		m.menu_button(6);
		Frames(300);
		Assert.Empty(Host.errors);
		Assert.Equal(5, m.menu_switch_num);
		Assert.Equal(12, m.menu_switchcount);
		Assert.Equal("Rin", m.stage_select_menu.transform.Find("chara_gegi/chara_name").GetComponent<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void Stage_reply_fills_the_stage_data_that_puzzle_main_reads()
	{
		Host.LoadScene("MenuSelect");
		Frames(2);
		menu.stage_select_num = 1;
		Call(Menu(), "menu_reply", Served("load_main_stage_datas2.php", "id", "1", "setup", "2"));
		Assert.StartsWith("1,", menu.stage_data);
		Assert.Equal(9, menu.stage_setdata[0].Split('\n').Length);
		Assert.Equal(9, menu.stage_setdata[0].Split('\n')[0].Split(',').Length);
		Assert.Equal("", menu.stage_setdata[1]);
		Assert.NotNull(JsonSerializer.Load("sname1"));
	}

	[Fact]
	public void A_stage_not_shipped_is_refused()
	{
		Assert.Throws<HttpError>(() => Served("load_main_stage_datas2.php", "id", "999"));
	}

	[Fact]
	public void Name_change_reply_sets_the_name_and_an_empty_name_is_refused()
	{
		Host.LoadScene("MenuSelect");
		Frames(2);
		Call(Menu(), "menu_reply", Served("player_name_chenge.php", "uuid", "u1", "name", "Hana"));
		Assert.Equal("Hana", menu.player_name);
		Assert.Equal("not_name:", Served("player_name_chenge.php", "uuid", "u1", "name", " "));
	}

	[Fact]
	public void Bgm_off_fades_out_and_stays_off()
	{
		Host.LoadScene("MenuSelect");
		Frames(2);
		var m = Menu();
		menu.player_bgm = true;
		m.setting_setup.SetActive(true);
		m.environmental_change(1);
		Frames(40);
		Assert.False(menu.player_bgm);
		Assert.False(m.AudioSource.isPlaying);
		Host.LoadScene("MenuSelect");
		Frames(2);
		Assert.False(Menu().AudioSource.isPlaying);
		menu.player_bgm = true;
	}
}
