/*
 * Tests moving a player's data to a new device from the title screen against a local game server
 * on a free port. Register posts an encrypted ID and password the way an old device would; Migrate
 * opens the title, skips the logo, opens the migration dialog, fills both fields and submits. Said
 * reads the dialog's message, and Until steps frames with short sleeps so the server's replies can
 * arrive. The last two tests check that a failed or unanswered request is kept in timeout_check
 * for a retry.
 */
using System;
using System.Net;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
	const string key = "REPLACE_WITH_32_CHAR_SECRET_KEY_", iv = "REPLACE_WITH_32_CHAR_SECRET_IV__";
	readonly int port;

	public TitleTests()
	{
		// Each test gets its own port, and the game reads the server address from GAME_SERVER.
		port = FreePort();
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		// Language 1 makes the dialog messages compared below English.
		start.la_chenge = 1;
	}

	void Serve() { Serve(null, port); }

	// the old device registers its ID and password (add_setup.php), as the menu's data transfer does
	void Register(string id, string pass)
	{
		// A title component is created only to reach EncryptRJ256; both fields use the same key
		// and iv, and are URL-escaped for the form body.
		var t = new GameObject("old").AddComponent<title>();
		using (var c = new WebClient()) {
			c.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
			c.UploadString("http://127.0.0.1:" + port + "/setup/egios_returns/add_setup.php",
				"uuid=old-device&check_add=" + Uri.EscapeDataString(t.EncryptRJ256(key, iv, id)) + "&check_pass=" + Uri.EscapeDataString(t.EncryptRJ256(key, iv, pass)));
		}
	}

	title Migrate(string id, string pass)
	{
		Host.LoadScene("title");
		Frames(70);
		Input.Set(true, 500, 500); Frames(1); Input.Set(false, 500, 500); Frames(1);
		var t = GameObject.Find("title").GetComponent<title>();
		t.hikitugi_on();
		t.set_useradd.text = id;
		t.InputField_pass.GetComponent<InputField>().text = pass;
		t.hikitugi_seton();
		return t;
	}

	static string Said(title t) { return t.hikitugi_setting.transform.Find("stops/Text").GetComponent<Text>().text; }

	static void Until(Func<bool> done)
	{
		// Gives up after 1000 rounds without failing, so the assertion that follows reports the
		// outcome.
		for (var i = 0; i < 1000 && !done(); i++) { Frames(1); Thread.Sleep(5); }
	}

	[Fact]
	public void Migration_with_a_registered_id_takes_over_that_player()
	{
		Serve();
		Register("12345678", "pass1");
		var t = Migrate("12345678", "pass1");
		// start.chara_datas beginning with "chara:" marks that the player's data has arrived.
		Until(() => start.chara_datas != null && start.chara_datas.StartsWith("chara:"));
		Assert.Equal("Migration complete.\nTap the display.", Said(t));
		Assert.Equal("old-device", start.gameids);
		Assert.Equal("old-device", JsonSerializer.Load("users")["uuid"] as string);
	}

	[Fact]
	public void Migration_with_a_wrong_password_says_they_do_not_match()
	{
		Serve();
		Register("87654321", "right");
		var t = Migrate("87654321", "wrong");
		Until(() => Said(t) != "");
		Assert.StartsWith("Your ID and password", Said(t));
		// A refused migration writes no "users" store.
		Assert.Null(JsonSerializer.Load("users"));
	}

	[Fact]
	public void Migration_without_the_server_shows_the_failure_dialog_and_retries()
	{
		var t = Migrate("12345678", "pass1");
		Until(() => timeout_check._url_count > 0);
		Frames(1);
		// With no server, the request fails and the correspondence dialog is shown.
		Assert.True(GameObject.Find("correspondence").activeSelf);
		Serve();
		Register("12345678", "pass1");
		// setup_url resends the stored request now that the server is up, which empties the retry
		// list.
		GameObject.Find("timeout_check").GetComponent<timeout_check>().setup_url();
		Until(() => Said(t).StartsWith("Migration"));
		Assert.Equal("old-device", start.gameids);
		Assert.Equal(0, timeout_check._url_count);
	}

	[Fact]
	public void Migration_the_server_never_answers_is_kept_for_the_retry()
	{
		// Holds the port so the connection opens but no reply comes.
		var silent = new System.Net.Sockets.TcpListener(IPAddress.Loopback, port);
		silent.Start();	// takes the request and never answers
		try {
			Migrate("12345678", "pass1");
			Until(() => timeout_check._url_count > 0);
			Assert.Equal(1, timeout_check._url_count);
			// The kept request is the check_setup.php call.
			Assert.EndsWith("check_setup.php", timeout_check._url_name[0]);
		} finally { silent.Stop(); }
	}
}
