// Stand-in for the Unity engine's static services: Application, Screen, Time, Input, Debug, Resources,
// AssetBundle, SceneManager, WWW and WWWForm. Settings come from environment variables with defaults.
// Written from the scripts' calls; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	static class Setting
	{
		public static string Get(string name, string fallback)
		{
			var v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform { get { return (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), Setting.Get("GAME_PLATFORM", "Android")); } }
		public static string persistentDataPath
		{
			// the folder exists, as on a device
			get { var p = Setting.Get("GAME_DATA_PATH", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "puzzle_game")); Directory.CreateDirectory(p); return p; }
		}
		public static string streamingAssetsPath { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets"); } }
		public static string version { get { return Setting.Get("GAME_VERSION", "1.0.0"); } }
		public static SystemLanguage systemLanguage { get { return (SystemLanguage)Enum.Parse(typeof(SystemLanguage), Setting.Get("GAME_LANGUAGE", "Japanese")); } }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { Console.WriteLine("Application.Quit"); }
	}

	public static class Screen
	{
		static Resolution set;
		public static int width { get { return set.width > 0 ? set.width : int.Parse(Setting.Get("SCREEN_WIDTH", "1080")); } }
		public static int height { get { return set.height > 0 ? set.height : int.Parse(Setting.Get("SCREEN_HEIGHT", "1920")); } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		/// <summary>
		/// fullscreen and refreshRate are ignored; only the size is kept.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen, int refreshRate) { set = new Resolution { width = w, height = h }; }
	}

	public static class Time
	{
		public static float time { get { return Host.time; } }
		public static float deltaTime { get { return Host.FrameTime; } }
		/// <summary>
		/// The same as deltaTime here, whereas Unity's fixed step is its own setting, independent
		/// of the frame time.
		/// </summary>
		public static float fixedDeltaTime { get { return Host.FrameTime; } }
		public static int frameCount { get { return Host.frameCount; } }
	}

	public static class Input
	{
		static bool down, wasDown;
		static Vector3 pos;
		// the player's mouse or finger, in pixels from the bottom-left
		public static void Set(bool pressed, float x, float y) { down = pressed; pos = new Vector3(x, y, 0); }
		internal static void EndFrame() { wasDown = down; }
		/// <summary>
		/// Only button 0 is tracked, so any other button reads as never pressed, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && down; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down && !wasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !down && wasDown; }
		public static Vector3 mousePosition { get { return pos; } }
		public static Touch[] touches
		{
			get
			{
				if (!down && !wasDown) return new Touch[0];
				var phase = !down ? TouchPhase.Ended : !wasDown ? TouchPhase.Began : TouchPhase.Moved;
				return new[] { new Touch { phase = phase, position = pos } };
			}
		}
		public static int touchCount { get { return touches.Length; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	public static class Resources
	{
		internal static string Root { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); } }
		static string TextFile(string path)
		{
			foreach (var ext in new[] { ".csv", ".txt", ".json", ".bytes" }) {
				var f = Path.Combine(Root, path + ext);
				if (File.Exists(f)) return f;
			}
			return null;
		}
		// text assets from the shipped files; any other asset is a blank placeholder
		public static Object Load(string path)
		{
			var f = TextFile(path);
			return f == null ? null : new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
		}
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(TextAsset) || typeof(T) == typeof(Object)) return Load(path) as T;
			// Never null for these types, unlike Unity, which returns null when no asset lies at
			// the path.
			return (T)Host.Blank(typeof(T), Path.GetFileName(path));
		}
	}

	// the game's bundle files are absent: every bundle and asset in it is a blank placeholder
	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path) { return new AssetBundle { name = Path.GetFileName(path) }; }
		public T LoadAsset<T>(string name) where T : Object { return (T)Host.Blank(typeof(T), name); }
		/// <summary>
		/// The argument is ignored; Unity, when given true, also destroys the assets loaded from
		/// the bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); }
		}
		public Hashtable headers { get { return new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
	}

	// a real HTTP request in the background; the setting GAME_SERVER sends it to that address, path and query kept
	public class WWW : CustomYieldInstruction, IDisposable
	{
		volatile bool done;
		internal static int pending;
		byte[] result = new byte[0];
		string fail;
		readonly string address;

		public WWW(string url) : this(url, (byte[])null, (Hashtable)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, (Hashtable)null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, new Hashtable(headers)) { }
		public WWW(string url, byte[] postData, Hashtable headers)
		{
			address = url;
			Interlocked.Increment(ref pending);
			var target = Redirect(url);
			new Thread(() => Fetch(target, postData, headers)) { IsBackground = true }.Start();
		}

		internal static string Redirect(string url)
		{
			var server = Environment.GetEnvironmentVariable("GAME_SERVER");
			Uri u;
			if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out u) || !u.Scheme.StartsWith("http")) return url;
			return server.TrimEnd('/') + u.PathAndQuery;
		}

		void Fetch(string target, byte[] postData, Hashtable headers)
		{
			try {
				var req = WebRequest.Create(target);
				req.Timeout = 30000;
				var http = req as HttpWebRequest;
				if (http != null) http.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
				if (postData != null) {
					req.Method = "POST";
					req.ContentType = headers != null && headers["Content-Type"] != null ? (string)headers["Content-Type"] : "application/x-www-form-urlencoded";
					using (var s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
				}
				using (var resp = req.GetResponse()) result = Read(resp);
			} catch (WebException e) {
				var resp = e.Response as HttpWebResponse;
				if (resp != null) {
					fail = (int)resp.StatusCode + " " + resp.StatusDescription;
					try { result = Read(resp); } catch (Exception) { }
				} else fail = e.Message;
			} catch (Exception e) {
				fail = e.Message;
			}
			done = true;
			Interlocked.Decrement(ref pending);
		}

		static byte[] Read(WebResponse resp)
		{
			using (var s = resp.GetResponseStream())
			using (var m = new MemoryStream()) {
				s.CopyTo(m);
				return m.ToArray();
			}
		}

		public bool isDone { get { return done; } }
		/// <summary>
		/// Jumps from 0 to 1; Unity's progress can rise in between as data arrives.
		/// </summary>
		public float progress { get { return done ? 1 : 0; } }
		public string url { get { return address; } }
		public string error { get { return done ? fail : null; } }
		public byte[] bytes { get { return done ? result : new byte[0]; } }
		public string text { get { return done ? Encoding.UTF8.GetString(result) : ""; } }
		public Texture2D textureNonReadable { get { return new Texture2D { name = Path.GetFileName(address) }; } }
		public override bool keepWaiting { get { return !done; } }
		/// <summary>
		/// Empty, so the request runs on, while Unity's Dispose aborts it.
		/// </summary>
		public void Dispose() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Host.RequestScene(sceneName); }
		public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }
	}
}
