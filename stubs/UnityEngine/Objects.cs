// Stand-in for the Unity engine's objects: Object, GameObject, Component, Transform and the engine components
// that the game's scripts use. Headless: nothing is drawn or heard; each keeps its state. Written from the calls; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value ?? ""; } }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Host.Clone(original, parent); }
		public static Object Instantiate(Object original) { return Host.Clone(original, null); }
		public static void Destroy(Object obj) { Host.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep;
		public int layer;
		public bool isStatic;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Attach(new RectTransform(), false);
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			var before = activeInHierarchy;
			active = value;
			if (before != activeInHierarchy) Host.ActiveChanged(this, !before);
		}

		internal Component Attach(Component c, bool wake)
		{
			c.go = this;
			components.Add(c);
			if (wake) Host.Wake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			if (t.IsAbstract) t = Host.Concrete(t);
			AddRequired(t);
			return Attach((Component)Activator.CreateInstance(t, true), true);
		}
		// what a component's [RequireComponent] names comes with it
		internal void AddRequired(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (typeof(Component).IsAssignableFrom(r.type) && GetComponent(r.type) == null) AddComponent(r.type);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		/// <summary>
		/// Unity returns null when no component matches. This stub instead adds any missing
		/// component from the engine's own assembly to a live object, so null comes back only for
		/// other types or a destroyed object.
		/// </summary>
		public Component GetComponent(Type t)
		{
			foreach (var c in components)
				if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			// what the scene's object would have held: an engine component is added on demand
			if (t.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(t) && !destroyed)
				return AddComponent(t);
			return null;
		}
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

		public static GameObject Find(string name)
		{
			var path = name.TrimStart('/').Split('/');
			var roots = Host.objects.Where(o => !o.destroyed && o.transform.parent == null).ToList();
			var found = Host.objects.Where(o => !o.destroyed && o.name == path[path.Length - 1] && PathMatches(o.transform, path)).ToList();
			// Unity's Find skips inactive objects and gives null on no match. Here an inactive
			// match is used when no active one exists, and a missing one is created as a
			// placeholder.
			var hit = found.FirstOrDefault(o => o.activeInHierarchy) ?? found.FirstOrDefault();
			if (hit != null) return hit;
			// a blank placeholder where the scene would have held it
			var root = roots.FirstOrDefault(o => o.name == path[0]) ?? new GameObject(path[0]);
			return path.Length == 1 ? root : root.transform.Find(string.Join("/", path.Skip(1))).gameObject;
		}
		static bool PathMatches(Transform t, string[] path)
		{
			for (var i = path.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != path[i]) return false;
			return path.Length == 1 || t == null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			var found = Host.objects.Where(o => !o.destroyed && o.tag == tag).ToList();
			// Unity returns only an active object, and null when none carries the tag. Here an
			// inactive one may be returned, and when there is none a new placeholder with that tag
			// is made.
			return found.FirstOrDefault(o => o.activeInHierarchy) ?? found.FirstOrDefault() ?? new GameObject(tag) { tag = tag };
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type t) { return go.GetComponent(t); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		// a copy for a cloned object; references inside the clone are remapped by Host
		internal virtual Component CloneFor(GameObject to)
		{
			var c = (Component)MemberwiseClone();
			c.go = to;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set { if (_enabled == value) return; _enabled = value; Host.EnabledChanged(this, value); }
		}
		public bool isActiveAndEnabled { get { return _enabled && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Host.StopCoroutines(this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			var pos = position; var rot = rotation; var scale = lossyScale;
			var before = go.activeInHierarchy;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) {
				var ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				rotation = rot;
				position = pos;
			}
			if (before != go.activeInHierarchy) Host.ActiveChanged(go, !before);
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : _parent.rotation.Inverse() * value; }
		}
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value.x, value.y, value.z); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var s = lossyScale;
			var v = rotation.Inverse() * (p - position);
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}
		internal Vector3 InverseTransformVector(Vector3 d)
		{
			var s = lossyScale;
			var v = rotation.Inverse() * d;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler.x, euler.y, euler.z); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis.x, axis.y, axis.z); }
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
		public void Translate(Vector3 v) { Translate(v.x, v.y, v.z); }

		// by name among the children, or a path "a/b"; what the scene lacks becomes a blank placeholder there
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/')) {
				var next = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
				// Unity's Transform.Find returns null for a missing child; this stub never does.
				if (next == null) {
					next = new GameObject(part).transform;
					next.SetParent(t, false);
				}
				t = next;
			}
			return t;
		}
		internal override Component CloneFor(GameObject to) { throw new InvalidOperationException(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public class Camera : Behaviour
	{
		// every camera shares one set-up: orthographic, at z -10 looking along +z, one world unit a pixel, the world origin at the screen's centre
		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, -10f), new Vector3(0, 0, 1));
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z); }
	}

	public class Canvas : Behaviour { }
	public class CanvasGroup : Component { public float alpha = 1; }

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// A collider type that does not override Hit is never struck by a ray in this stub, while
		/// in Unity any enabled collider can be.
		/// </summary>
		internal virtual bool Hit(Ray ray, out float dist) { dist = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		internal override bool Hit(Ray ray, out float dist)
		{
			// slab test in the collider's local space; a box scaled flat across the view has no face to hit
			var t = transform;
			var ls = t.lossyScale;
			if (ls.x == 0 || ls.y == 0) { dist = 0; return false; }
			var o = t.InverseTransformPoint(ray.origin) - center;
			var d = t.InverseTransformVector(ray.direction);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			var half = size / 2;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
			for (var i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-9) {
					if (os[i] < -hs[i] || os[i] > hs[i]) { dist = 0; return false; }
					continue;
				}
				var a = (-hs[i] - os[i]) / ds[i];
				var b = (hs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			dist = (t.TransformPoint(o + center + d * Math.Max(near, 0)) - ray.origin).magnitude;
			return near <= far && far >= 0;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			var best = float.PositiveInfinity;
			foreach (var go in Host.objects.ToList()) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (var c in go.components.OfType<Collider>()) {
					float d;
					if (c.enabled && !c.destroyed && c.Hit(ray, out d) && d <= maxDistance && d < best) {
						best = d;
						hitInfo.hit = c;
						hitInfo.dist = d;
					}
				}
			}
			return hitInfo.hit != null;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1;
		/// <summary>
		/// Unity gathers forces and applies them at the next physics step; here velocity changes at
		/// once.
		/// </summary>
		public void AddForce(float x, float y, float z, ForceMode mode)
		{
			var f = new Vector3(x, y, z);
			switch (mode) {
			case ForceMode.Force: velocity = velocity + f * (Time.fixedDeltaTime / mass); break;
			case ForceMode.Acceleration: velocity = velocity + f * Time.fixedDeltaTime; break;
			case ForceMode.Impulse: velocity = velocity + f / mass; break;
			default: velocity = velocity + f; break;
			}
		}
		public void AddForce(Vector3 f, ForceMode mode) { AddForce(f.x, f.y, f.z, mode); }
		public void AddForce(Vector3 f) { AddForce(f.x, f.y, f.z, ForceMode.Force); }
		internal void Step(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity = velocity + Physics.gravity * dt;
			var t = transform;
			t.position = t.position + velocity * dt;
			var w = angularVelocity.magnitude;
			if (w > 0) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity.x, angularVelocity.y, angularVelocity.z) * t.rotation;
		}
	}

	public class Renderer : Component
	{
		Material _material;
		public Material material { get { return _material ?? (_material = new Material { name = name }); } set { _material = value; } }
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public bool enabled = true;
		internal override Component CloneFor(GameObject to)
		{
			var r = (Renderer)base.CloneFor(to);
			if (_material != null) r._material = (Material)_material.CloneAsset();
			return r;
		}
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class TrailRenderer : Renderer { public float time = 5, startWidth = 1, endWidth = 1; }

	public class ParticleSystem : Component
	{
		bool playing;
		public Color startColor = Color.white;
		public int particleCount { get; private set; }
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { particleCount = 0; }
		/// <summary>
		/// Emitted particles only add to the count and never expire, whereas in Unity particleCount
		/// falls as particles die.
		/// </summary>
		public void Emit(int count) { particleCount += count; }
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool mute;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Plays nothing and leaves isPlaying unchanged; Unity plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
	}

	// assets: blank placeholders, nothing to draw or hear
	public class AudioClip : Object { }
	/// <summary>
	/// Every texture here is 1 by 1 unless set; in Unity the size comes from the image.
	/// </summary>
	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture { }
	public class Sprite : Object
	{
		/// <summary>
		/// Always a 1 by 1 box at the origin, whatever the sprite; Unity derives bounds from the
		/// sprite's rect and pixels per unit.
		/// </summary>
		public Bounds bounds { get { return new Bounds { size = new Vector3(1, 1, 0) }; } }
		public Texture2D texture { get { return new Texture2D { name = name }; } }
	}
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal readonly HashSet<string> keywords = new HashSet<string>();
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture;
		public void SetColor(string prop, Color c) { colors[prop] = c; }
		public Color GetColor(string prop) { Color c; return colors.TryGetValue(prop, out c) ? c : Color.white; }
		public void EnableKeyword(string k) { keywords.Add(k); }
	}
	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1 : 0.9f; } }
		public bool allowSceneActivation = true;
	}
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}
