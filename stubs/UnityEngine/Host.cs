// Stand-in for the Unity engine's run-time: the frame loop (fixed 1/60 s frames), script lifecycle, coroutines,
// scenes built from the player's scene list with blank placeholders in place of scene files, Instantiate and Destroy.
// Written from the scripts' calls and ../shared/DESIGN.md; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Every frame advances time by exactly this step, so time and WaitForSeconds count frames.
		/// In Unity, time follows the real clock and the frame step varies.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		// scene name -> the scripts it holds; filled by the player
		public static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]>();
		public static string sceneName { get; private set; }
		public static int frameCount { get; private set; }
		public static float time { get; private set; }
		// exceptions thrown by scripts: logged, and the frame goes on (as the engine does)
		public static readonly List<Exception> errors = new List<Exception>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static string pendingScene;
		static AsyncOperation pendingOp;
		static readonly Assembly engine = typeof(Host).Assembly;
		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

		internal static bool IsScript(Type t) { return typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != engine; }

		// ---- scenes ----
		internal static AsyncOperation RequestScene(string name)
		{
			pendingScene = name;
			return pendingOp = new AsyncOperation();
		}

		// builds the scene now, after removing every object not kept across loads
		public static void LoadScene(string name)
		{
			Type[] scripts;
			if (!scenes.TryGetValue(name, out scripts)) {
				// Unity logs a missing scene as an error; this stub only writes a plain log line.
				Debug.Log("Scene '" + name + "' couldn't be loaded because it is not in the scene list");
				return;
			}
			foreach (var go in objects.Where(o => !o.destroyed && o.transform.parent == null && !o.keep).ToList()) DestroyNow(go);
			foreach (var r in routines) if (r.owner.destroyed) r.done = true;
			routines.RemoveAll(r => r.done);
			sceneName = name;
			var made = new List<MonoBehaviour>();
			foreach (var t in scripts) {
				var go = new GameObject(t.Name);
				go.AddRequired(t);
				made.Add((MonoBehaviour)go.Attach((Component)Activator.CreateInstance(t, true), false));
			}
			foreach (var s in made) FillFields(s, made);
			if (wire != null) wire(name, made);
			foreach (var s in made) Wake(s);
		}
		// what a scene file placed and joined beyond its blank fields, set by the player's scene list: called before Awake
		public static Action<string, List<MonoBehaviour>> wire;

		// what the scene file would have set: every serialized field of an engine type left null gets a blank placeholder
		static void FillFields(MonoBehaviour s, List<MonoBehaviour> scene)
		{
			foreach (var f in SerializedFields(s.GetType())) {
				var ft = f.FieldType;
				var v = f.GetValue(s);
				if (ft.IsArray && IsEngineObject(ft.GetElementType())) {
					var arr = (Array)v ?? Array.CreateInstance(ft.GetElementType(), 0);
					for (var i = 0; i < arr.Length; i++)
						if (arr.GetValue(i) == null) arr.SetValue(Blank(ft.GetElementType(), f.Name + "[" + i + "]"), i);
					f.SetValue(s, arr);
				} else if (v == null && IsEngineObject(ft)) {
					f.SetValue(s, Blank(ft, f.Name));
				} else if (v == null && IsScript(ft)) {
					f.SetValue(s, scene.FirstOrDefault(ft.IsInstanceOfType));
				}
			}
		}
		static bool IsEngineObject(Type t) { return typeof(Object).IsAssignableFrom(t) && t.Assembly == engine; }

		static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			for (; t != null && t.Assembly != engine; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly) yield return f;
		}

		// a blank placeholder object or asset of an engine type
		public static Object Blank(Type t, string name)
		{
			if (t.IsAbstract) t = Concrete(t);
			if (t == typeof(GameObject)) return new GameObject(name);
			if (typeof(Transform).IsAssignableFrom(t)) return new GameObject(name).transform;
			if (typeof(Component).IsAssignableFrom(t)) return new GameObject(name).AddComponent(t);
			if (t == typeof(TextAsset)) return new TextAsset("") { name = name };
			var o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}

		internal static Type Concrete(Type t)
		{
			if (typeof(Collider).IsAssignableFrom(t)) return typeof(BoxCollider);
			if (typeof(Renderer).IsAssignableFrom(t)) return typeof(SpriteRenderer);
			if (typeof(UI.Graphic).IsAssignableFrom(t)) return typeof(UI.Image);
			if (typeof(Texture).IsAssignableFrom(t)) return typeof(Texture2D);
			throw new ArgumentException("no stand-in for abstract " + t.Name);
		}

		// ---- lifecycle ----
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static MethodInfo Method(Type t, string name)
		{
			Dictionary<string, MethodInfo> m;
			if (!methods.TryGetValue(t, out m)) methods[t] = m = new Dictionary<string, MethodInfo>();
			MethodInfo mi;
			if (!m.TryGetValue(name, out mi)) {
				for (var b = t; b != null && b.Assembly != engine && mi == null; b = b.BaseType)
					mi = b.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				m[name] = mi;
			}
			return mi;
		}

		static void Call(MonoBehaviour b, string name)
		{
			var mi = Method(b.GetType(), name);
			if (mi == null) return;
			try {
				var r = mi.Invoke(b, null);
				if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
			} catch (TargetInvocationException e) {
				Report(e.InnerException, b.GetType().Name + "." + name);
			}
		}

		public static void Report(Exception e, string where)
		{
			errors.Add(e);
			Console.WriteLine(e.GetType().Name + " in " + where + ": " + e.Message);
			Console.WriteLine(e.StackTrace);
		}


		internal static void Wake(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null || !IsScript(b.GetType()) || b.awoken || b.destroyed || !b.go.activeInHierarchy) return;
			if (!behaviours.Contains(b)) behaviours.Add(b);
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed) Call(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (var t in Tree(go.transform)) {
				if (t.go.activeInHierarchy != nowActive) continue;
				foreach (var b in t.go.components.OfType<MonoBehaviour>().ToList()) {
					if (!IsScript(b.GetType())) continue;
					if (nowActive) {
						if (!b.awoken) Wake(b);
						else if (b.enabled) Call(b, "OnEnable");
					} else if (b.awoken) {
						StopCoroutines(b);
						if (b.enabled) Call(b, "OnDisable");
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour c, bool enabled)
		{
			var b = c as MonoBehaviour;
			if (b == null || !IsScript(b.GetType()) || !b.go.activeInHierarchy) return;
			if (!b.awoken) Wake(b);
			else Call(b, enabled ? "OnEnable" : "OnDisable");
		}

		static IEnumerable<Transform> Tree(Transform t)
		{
			yield return t;
			foreach (var c in t.children.ToList())
				foreach (var d in Tree(c)) yield return d;
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.go.activeInHierarchy; }

		// one frame: Start, FixedUpdate, physics, Update, coroutines, LateUpdate, then destroys and a pending scene change
		public static void Frame()
		{
			frameCount++;
			time = frameCount * FrameTime;
			var now = behaviours.ToList();
			foreach (var b in now) if (Live(b) && !b.started) { b.started = true; Call(b, "Start"); }
			// FixedUpdate runs exactly once a frame here. Unity runs it zero or more times a
			// frame, once for each fixed step that has passed.
			foreach (var b in now) if (Live(b) && b.started) Call(b, "FixedUpdate");
			foreach (var go in objects.ToList())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var rb in go.components.OfType<Rigidbody>()) rb.Step(FrameTime);
			foreach (var b in now) if (Live(b) && b.started) Call(b, "Update");
			StepRoutines();
			foreach (var b in now) if (Live(b) && b.started) Call(b, "LateUpdate");
			Input.EndFrame();
			Flush(false);
			// while a web request is in flight, frames go no faster than real time (its time-outs count frames)
			if (WWW.pending > 0) {
				var wait = (int)(FrameTime * 1000 - clock.ElapsedMilliseconds);
				if (wait > 0) System.Threading.Thread.Sleep(wait);
			}
			clock.Restart();
			// A requested scene is built at the end of the same frame and its operation marked
			// done then. Unity's asynchronous load finishes in a later frame.
			if (pendingScene != null) {
				var name = pendingScene; var op = pendingOp;
				pendingScene = null;
				LoadScene(name);
				op.done = true;
			}
		}

		// ---- coroutines ----
		class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public float resumeAt;
			public int lastFrame;
			public bool done;
			public Coroutine handle = new Coroutine();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
		{
			var r = new Routine { owner = owner };
			r.stack.Push(e);
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var r in routines) if (r.owner == (object)owner) Finish(r);
		}

		static void Finish(Routine r) { r.done = true; r.handle.done = true; }

		static void Advance(Routine r)
		{
			r.lastFrame = frameCount;
			while (true) {
				var top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); } catch (Exception e) { Report(e, r.owner.GetType().Name + " coroutine"); Finish(r); return; }
				if (!more) {
					r.stack.Pop();
					if (r.stack.Count == 0) { Finish(r); return; }
					continue;
				}
				var cur = top.Current;
				if (cur is IEnumerator && !(cur is CustomYieldInstruction)) { r.stack.Push((IEnumerator)cur); continue; }
				r.wait = cur;
				if (cur is WaitForSeconds) r.resumeAt = time + ((WaitForSeconds)cur).seconds;
				return;
			}
		}

		static bool Ready(Routine r)
		{
			if (r.wait is WaitForSeconds) return time >= r.resumeAt - 1e-6f;
			if (r.wait is Coroutine) return ((Coroutine)r.wait).done;
			if (r.wait is CustomYieldInstruction) return !((CustomYieldInstruction)r.wait).keepWaiting;
			if (r.wait is AsyncOperation) return ((AsyncOperation)r.wait).isDone;
			return true;
		}

		static void StepRoutines()
		{
			foreach (var r in routines.ToList()) {
				if (r.done || r.lastFrame >= frameCount) continue;
				if (r.owner.destroyed) { Finish(r); continue; }
				if (Ready(r)) Advance(r);
			}
			routines.RemoveAll(r => r.done);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent)
		{
			var go = original as GameObject;
			var comp = original as Component;
			if (go == null && comp == null) {
				var a = original.CloneAsset();
				a.destroyed = false;
				a.name = original.name + "(Clone)";
				return a;
			}
			var src = go ?? comp.gameObject;
			var map = new Dictionary<object, object>();
			var root = CopyObject(src, parent, map);
			root.name = src.name + "(Clone)";
			if (parent == null) { root.transform.position = src.transform.position; root.transform.rotation = src.transform.rotation; }
			foreach (var pair in map.ToList()) {
				var s = pair.Key as MonoBehaviour;
				if (s == null || !IsScript(s.GetType())) continue;
				foreach (var f in SerializedFields(s.GetType())) f.SetValue(pair.Value, Remap(f.GetValue(s), map));
			}
			foreach (var t in Tree(root.transform))
				foreach (var c in t.go.components.ToList()) Wake(c);
			return go != null ? (Object)root : (Object)map[comp];
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var dst = new GameObject(src.name) { active = src.active, tag = src.tag, layer = src.layer, isStatic = src.isStatic };
			map[src] = dst;
			var st = (RectTransform)src.transform; var dt = (RectTransform)dst.transform;
			map[st] = dt;
			dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale; dt.sizeDelta = st.sizeDelta;
			if (parent != null) dt.SetParent(parent, false);
			foreach (var c in src.components.Skip(1).Where(c => !c.destroyed).ToList()) {
				var cc = IsScript(c.GetType()) ? (Component)Activator.CreateInstance(c.GetType(), true) : c.CloneFor(dst);
				cc.destroyed = false;
				if (cc is MonoBehaviour) { ((MonoBehaviour)cc).awoken = false; ((MonoBehaviour)cc).started = false; ((MonoBehaviour)cc).enabled = ((MonoBehaviour)c).enabled; }
				dst.Attach(cc, false);
				map[c] = cc;
			}
			foreach (var child in st.children.Where(c => !c.destroyed).ToList()) CopyObject(child.go, dt, map);
			return dst;
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			object m;
			if (v is Object && map.TryGetValue(v, out m)) return m;
			var arr = v as Array;
			if (arr != null) {
				var copy = (Array)arr.Clone();
				if (!arr.GetType().GetElementType().IsValueType)
					for (var i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return v;
		}

		// ---- Destroy ----
		internal static void Destroy(Object o, float delay)
		{
			if (o == null) return;
			doomed.Add(new KeyValuePair<Object, float>(o, time + delay));
		}

		// destroys what is due (all, when the scene goes)
		static void Flush(bool all)
		{
			foreach (var d in doomed.ToList()) {
				if (!all && d.Value > time + 1e-6f) continue;
				doomed.Remove(d);
				DestroyNow(d.Key);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go != null) {
				foreach (var c in go.transform.children.ToList()) DestroyNow(c.go);
				go.destroyed = true;
				foreach (var c in go.components.ToList()) DestroyNow(c);
				if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			var b = o as MonoBehaviour;
			if (b != null && b.awoken && IsScript(b.GetType())) {
				StopCoroutines(b);
				if (b.enabled && b.go.activeInHierarchy) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			if (b != null) behaviours.Remove(b);
			var comp = o as Component;
			// Destroying a Transform here destroys its whole game object. Unity refuses to destroy
			// a Transform and logs an error.
			if (comp is Transform && !comp.go.destroyed) { DestroyNow(comp.go); return; }
			if (comp is Transform) { o.destroyed = true; return; }
			if (comp != null && !(comp is Transform)) comp.go.components.Remove(comp);
			o.destroyed = true;
		}
	}
}
