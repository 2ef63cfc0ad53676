// Test helper: a fresh engine state and data folder for each test; tests run one at a time (the engine is static).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own data folder under the temp path, and Dispose deletes it. xUnit builds a
/// new instance for each test, so the constructor runs once per test.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		// Points the game's data at this test's folder before any scene loads.
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
		// Cleared so a server address from an earlier test does not carry over. Serve sets it
		// again.
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		// Scenes are registered once for the whole run, because Host is static.
		if (Host.scenes.Count == 0) Scenes.Fill(Host.scenes);
		Host.errors.Clear();
		// the game's state between scenes, as at launch
		start.la_chenge = 0; start.selectdata = 0; start.gameout = 0; start.op_setup = false;
		start.gameids = null; start.chara_datas = null; start.player_datas = null;
		timeout_check._url_count = 0; timeout_check.time_out_move = 0; timeout_check.time_checkon = false; timeout_check.co_flag = false;
		menu.serihu_max = 0;
		// the characters' asset bundles, as setup_manager leaves them for the scenes that a test loads directly
		date_get.assetBundleCharaS = Enumerable.Range(0, 51).Select(i => AssetBundle.LoadFromFile("chara_" + i)).ToArray();
		door_animation.door_anima = false; door_animation.Aselectnum = 0; door_animation.aout_move = false; door_animation.move_stop = false;
	}

	protected static int FreePort()
	{
		// Port 0 lets the system pick a free port. The listener is stopped so the server can bind
		// that port straight after.
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		var port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// the server stand-in on a port of this machine, its store in the test's folder; the game plays as uuid against it
	protected string server_folder { get { return Path.Combine(data, "server"); } }
	protected int Serve(string uuid, int port = 0)
	{
		if (port == 0) port = FreePort();
		GameServer.Program.Start(port, server_folder);
		// The server's address as the game reads it, set only after the server has started.
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		start.gameids = uuid;
		return port;
	}

	protected static void Frames(int n) { for (var i = 0; i < n; i++) Host.Frame(); }

	public void Dispose()
	{
		// Deletes the folder recursively, server store included. A test whose folder was never
		// written leaves nothing to remove.
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}
}
