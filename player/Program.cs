// The start: builds the first scene (setup_manager, or the one named), runs frames and reads typed commands
// from standard input, one a line, until its end. See README for the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// The scene list is filled before the first load, because LoadScene finds a scene's scripts
	/// only in Host.scenes. Each input line is echoed after "&gt; " before it runs. Blank lines and
	/// lines starting with # are skipped, and quit ends the loop.
	/// </summary>
	static void Main(string[] args)
	{
		Scenes.Fill(Host.scenes);
		Host.LoadScene(args.Length > 0 ? args[0] : "setup_manager");
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (line == "quit") break;
			// A line splits into at most three pieces: the command, its first argument and all the
			// rest. So "type field hello world" keeps "hello world" whole. Any exception a command
			// throws is printed after "! ", and the next line is read.
			try { Run(line.Split(new[] { ' ' }, 3)); } catch (Exception e) { Console.WriteLine("! " + e.Message); }
		}
	}

	/// <summary>
	/// InvariantCulture makes "1.5" parse the same whatever the machine's locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Run(string[] w)
	{
		switch (w[0]) {
		// "frames" with no count runs a single frame.
		case "frames": Frames(w.Length > 1 ? int.Parse(w[1]) : 1); break;
		case "scene": Host.LoadScene(w[1]); break;
		case "show": Show(w.Length > 1 ? Named(w[1]).transform : null); break;
		case "tap":
			// Two numbers tap that screen point; a single name taps where that object sits on
			// screen. With one step, Touch takes two frames: pressed, then released at the same
			// point.
			var p = w.Length > 2 ? new Vector2(F(w[1]), F(w[2])) : OnScreen(Named(w[1]));
			Touch(p, p, 1);
			// a click on a UI button runs its onClick
			if (w.Length == 2) foreach (var b in Named(w[1]).GetComponents<Button>()) b.onClick.Invoke();
			break;
		case "swipe":
			var a = w[1].Split(' ');
			var rest = (w.Length > 2 ? w[2] : "").Split(' ');
			// With four numbers, "swipe 10 20 30 40" splits as 10 and "20 30 40", so the drag runs
			// from (10, 20) to (30, 40).
			if (rest.Length == 3) { Touch(new Vector2(F(w[1]), F(rest[0])), new Vector2(F(rest[1]), F(rest[2])), 6); break; }
			var from = OnScreen(Named(w[1]));
			// Otherwise the arguments are a name and a direction. The drag is a tenth of the
			// screen width (108 pixels on a 1080-wide screen), and any word other than up, down or
			// left goes right.
			var d = Screen.width * 0.1f;
			var by = rest[0] == "up" ? new Vector2(0, d) : rest[0] == "down" ? new Vector2(0, -d) : rest[0] == "left" ? new Vector2(-d, 0) : new Vector2(d, 0);
			Touch(from, from + by, 6);
			break;
		case "press": Press(w[1], w.Length > 2 ? w[2] : null); break;
		case "type": Type(Named(w[1]), w.Length > 2 ? w[2] : ""); break;
		default: Console.WriteLine("! unknown command " + w[0]); break;
		}
	}

	static void Frames(int n) { for (var i = 0; i < n; i++) Host.Frame(); }

	// press, move over the frames, release
	static void Touch(Vector2 from, Vector2 to, int steps)
	{
		Input.Set(true, from.x, from.y);
		Host.Frame();
		// The moves end exactly on the target point. With 6 steps, t is 0.2, 0.4 … 1.0, so a swipe
		// takes 7 frames. With 1 step the loop is skipped, so t is never divided by zero.
		for (var i = 1; i <= steps - 1; i++) {
			var t = (float)i / (steps - 1);
			Input.Set(true, from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t);
			Host.Frame();
		}
		Input.Set(false, to.x, to.y);
		Host.Frame();
	}

	// where the camera sees the object: one world unit a pixel, origin at the screen's centre
	static Vector2 OnScreen(GameObject go)
	{
		var p = go.transform.position;
		// For example, position (10, -20) on a 1080 by 1920 screen gives (550, 940).
		return new Vector2(p.x + Screen.width / 2f, p.y + Screen.height / 2f);
	}

	static GameObject Named(string name)
	{
		// A name matches an object's own name or the end of its path, so "panel/ok" finds
		// /canvas/panel/ok. An active match wins over an inactive one, and with no match the
		// command fails.
		var found = Host.Objects.Where(o => o.name == name || Path(o.transform).EndsWith("/" + name)).ToList();
		var go = found.FirstOrDefault(o => o.activeInHierarchy) ?? found.FirstOrDefault();
		if (go == null) throw new ArgumentException("no object " + name);
		return go;
	}

	/// <summary>
	/// Builds the path from the root down, such as "/canvas/panel/ok".
	/// </summary>
	static string Path(Transform t) { return t.parent == null ? "/" + t.name : Path(t.parent) + "/" + t.name; }

	// what a click on a UI button wired in the scene does
	static void Press(string target, string arg)
	{
		// The target is split at its last dot into script and method. With no dot, Substring
		// throws and Main prints the error.
		var dot = target.LastIndexOf('.');
		var script = target.Substring(0, dot);
		var method = target.Substring(dot + 1);
		// Takes the first component with that type name on any object not destroyed, inactive ones
		// included.
		var comp = Host.Objects.SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == script);
		if (comp == null) throw new ArgumentException("no script " + script + " in scene " + Host.sceneName);
		// Overloads are told apart only by parameter count: none without an argument, one with it.
		// The first such method found is used.
		var mi = comp.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1));
		if (mi == null) throw new ArgumentException("no method " + target + (arg == null ? "()" : "(arg)"));
		object[] args = null;
		if (arg != null) {
			var pt = mi.GetParameters()[0].ParameterType;
			// A GameObject parameter gets the object of that name, and a string parameter gets the
			// text as given. Anything else gets the text converted, so "3" becomes 3 for an int.
			args = new[] { pt == typeof(GameObject) ? Named(arg) : pt == typeof(string) ? arg : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture) };
		}
		// Only exceptions thrown inside the called method are caught here and passed to
		// Host.Report. A failed argument conversion above reaches Main instead.
		try {
			var r = mi.Invoke(mi.IsStatic ? null : comp, args);
			// A method that returns an IEnumerator is run as a coroutine of the found component.
			if (r is System.Collections.IEnumerator) ((MonoBehaviour)comp).StartCoroutine((System.Collections.IEnumerator)r);
		} catch (TargetInvocationException e) { Host.Report(e.InnerException, target); }
	}

	// typing into a field: the InputField's text, or the Text that shows it
	static void Type(GameObject go, string text)
	{
		var field = go.GetComponents<InputField>().FirstOrDefault();
		// The shown Text is the object's own; failing that, it is one on a direct child named
		// Text.
		var shown = go.GetComponents<Text>().FirstOrDefault() ?? go.transform.Cast<Transform>().Where(c => c.name == "Text").SelectMany(c => c.GetComponents<Text>()).FirstOrDefault();
		// an InputField shows its text in its child Text, even one that has no Text yet
		if (shown == null && field != null) shown = go.transform.Find("Text").GetComponent<Text>();
		if (field == null && (shown == null || shown.gameObject != go)) field = go.GetComponent<InputField>();
		if (field != null) field.text = text;
		// Each of the two that was found gets the text. A plain Text label with no InputField just
		// gets the new text.
		if (shown != null) shown.text = text;
	}

	static void Show(Transform under)
	{
		Console.WriteLine("scene " + Host.sceneName + ", frame " + Host.frameCount);
		// With no object named, every root object not destroyed is printed.
		foreach (var root in under != null ? new[] { under } : Host.Objects.Where(o => o.transform.parent == null).Select(o => o.transform).ToArray())
			Show(root, 0);
	}

	static void Show(Transform t, int depth)
	{
		// An object switched off by itself is left out, together with all its children.
		if (!t.gameObject.activeSelf) return;
		var text = t.gameObject.GetComponents<Text>().FirstOrDefault();
		var field = t.gameObject.GetComponents<InputField>().FirstOrDefault();
		var faded = t.gameObject.GetComponents<Graphic>().FirstOrDefault(g => g.color.a < 1);
		// Prints one line per object, indented two spaces a level. The line holds the name, its
		// Text in quotes with line breaks written as \n, its InputField text in brackets, and the
		// alpha of its first see-through Graphic, for example: ok "Hi" (alpha 0.50).
		Console.WriteLine(new string(' ', depth * 2) + t.name + (text != null && !string.IsNullOrEmpty(text.text) ? " \"" + text.text.Replace("\n", "\\n") + "\"" : "")
			+ (field != null ? " [" + field.text + "]" : "") + (faded != null ? " (alpha " + faded.color.a.ToString("0.00") + ")" : ""));
		foreach (Transform c in t) Show(c, depth + 1);
	}
}
