// Stands in for the Unity player loop (Host: what the example and the tests call) and for Time, Input, Screen,
// Application, Debug and coroutines. Scripts' messages are found by reflection, private ones too, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		static List<Routine> routines = new List<Routine>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static GameObject hovered;
		internal static int frame;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool[] buttons = new bool[7];
		public static Vector3 mousePosition;

		// Forgets the scene (its objects read as destroyed), clears input, time, screen and the quit flag.
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
			objects.Clear(); components.Clear(); routines.Clear(); doomed.Clear(); touching.Clear();
			hovered = null; frame = 0;
			Time.time = 0f; Time.deltaTime = 0.02f;
			keys.Clear(); buttons = new bool[7]; mousePosition = Vector3.zero;
			Screen.width = 1024; Screen.height = 768;
			Application.isQuitting = false;
			Random.rng = new System.Random(0);
		}
		public static void KeyDown(KeyCode k) { keys.Add(k); }
		public static void MouseDown(int button) { buttons[button] = true; }
		// Takes a built object out of the scene so it only serves as a prefab for Instantiate (its scripts never run).
		public static GameObject Prefab(GameObject go) { go.prefab = true; return go; }
		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		public static void Frame()
		{
			AwakePending();
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.started && Live(c)) { c.started = true; Call(c, "Start", null); }
			// FixedUpdate runs exactly once per frame here, with the same fixed step as Update;
			// Unity runs it zero, one or several times per frame as its fixed timestep needs.
			Each("FixedUpdate");
			// Only OnTriggerEnter is sent in this stub; Unity also sends OnTriggerStay while a
			// pair keeps overlapping and OnTriggerExit when it separates.
			Triggers();
			Mouse();
			Each("Update");
			Resume(false);
			foreach (Component c in components.ToArray())
				if (c is NavMeshAgent && Live(c)) ((NavMeshAgent)c).Step(Time.deltaTime);
			foreach (Component c in components.ToArray())
				if (c is Animator && Live(c)) Send(c.gameObject, "OnAnimatorMove", null, true);
			Each("LateUpdate");
			Resume(true);
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time + 1e-4f) { doomed.Remove(d); Kill(d.Key); }
			Time.time += Time.deltaTime;
			frame++;
			keys.Clear(); buttons = new bool[7];
		}

		static bool Live(Component c) { return !c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled); }
		static void Each(string message)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && c.started && Live(c)) Call(c, message, null);
		}

		internal static void AwakePending()
		{
			foreach (Component c in components.ToArray())
				if (!c.awoken && !c.destroyed && c.go.activeInHierarchy) Awake(c);
		}
		internal static void Awake(Component c) { c.awoken = true; Call(c, "Awake", null); }

		static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			if (methods.TryGetValue((type, name), out found)) return found;
			List<MethodInfo> l = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !l.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition())) l.Add(m);
			return methods[(type, name)] = l.ToArray();
		}
		// Calls the script's method of that name (taking the value or nothing); an IEnumerator result runs as a coroutine.
		static void Call(Component c, string name, object value)
		{
			MethodInfo[] ms = Find(c.GetType(), name);
			if (ms.Length == 0) return;
			MethodInfo m = Array.Find(ms, x => x.GetParameters().Length == 1) ?? ms[0];
			object r;
			try { r = m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { value } : null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
		}
		internal static void Send(GameObject go, string name, object value, bool enabledOnly)
		{
			foreach (Component c in go.comps.ToArray())
				if (!c.destroyed && (!enabledOnly || Live(c))) Call(c, name, value);
		}

		class Routine { public MonoBehaviour owner; public IEnumerator e; public object wait; public float until; public int frame; }
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator e)
		{
			Routine r = new Routine { owner = owner, e = e };
			routines.Add(r);
			Step(r);
		}
		static void Step(Routine r)
		{
			if (!r.e.MoveNext()) { routines.Remove(r); return; }
			r.wait = r.e.Current; r.frame = frame;
			if (r.wait is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)r.wait).seconds;
		}
		static void Resume(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed || !r.owner.go.activeInHierarchy) { routines.Remove(r); continue; }
				bool go = r.wait is WaitForEndOfFrame ? endOfFrame
					: !endOfFrame && r.frame < frame && (!(r.wait is WaitForSeconds) || Time.time >= r.until - 1e-4f);
				if (go) Step(r);
			}
		}

		internal static void ScheduleDestroy(Object o, float t) { doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform t in g.transform) Kill(t.gameObject);
				foreach (Component k in g.comps) { components.Remove(k); k.destroyed = true; }
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Transform) return;
			else if (o is Component c) { c.go.comps.Remove(c); components.Remove(c); }
			o.destroyed = true;
		}

		// Mouse events from Camera.main through the mouse, to the collider's object under it.
		static void Mouse()
		{
			Camera cam = Camera.main;
			GameObject over = null;
			RaycastHit h;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(mousePosition), out h, cam.farClipPlane)) over = h.collider.gameObject;
			if (over != hovered)
			{
				if (hovered) Send(hovered, "OnMouseExit", null, true);
				hovered = over;
				if (over != null) Send(over, "OnMouseEnter", null, true);
			}
			// Only OnMouseEnter, OnMouseExit and OnMouseDown are sent in this stub; Unity also
			// sends OnMouseOver, OnMouseUp, OnMouseUpAsButton and OnMouseDrag.
			if (buttons[0] && over != null) Send(over, "OnMouseDown", null, true);
		}

		// OnTriggerEnter to both sides (and to their rigidbodies' objects) when a pair with a trigger and a
		// rigidbody starts to overlap.
		static void Triggers()
		{
			List<Collider> live = new List<Collider>();
			foreach (Component c in components.ToArray()) if (c is Collider && ((Collider)c).Live) live.Add((Collider)c);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> enter = new List<(Collider, Collider)>();
			Rigidbody[] rbs = live.ConvertAll(c => c.attachedRigidbody).ToArray();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					if (!a.isTrigger && !b.isTrigger || rbs[i] == null && rbs[j] == null || rbs[i] == rbs[j] || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) enter.Add((a, b));
				}
			touching = now;
			foreach ((Collider a, Collider b) in enter) { TriggerTo(a, b); TriggerTo(b, a); }
		}
		static void TriggerTo(Collider self, Collider other)
		{
			if (self.destroyed || other.destroyed) return;
			Send(self.gameObject, "OnTriggerEnter", other, false);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) Send(rb.gameObject, "OnTriggerEnter", other, false);
		}

		// Instantiate: copies a GameObject with its children and components; references into the copied hierarchy
		// point at the copies.
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject src = (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Tree(src, null, map);
			foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
				if (kv.Key is Component && !(kv.Key is Transform)) Fields(kv.Key, kv.Value, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = pos ?? src.transform.position;
			copy.transform.localRotation = rot ?? src.transform.rotation;
			AwakePending();
			return copy;
		}
		static GameObject Tree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = g; map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			if (parent != null) { g.transform.Attach(parent); }
			foreach (Component c in src.comps.ToArray())
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g; g.comps.Add(n); components.Add(n); map[c] = n;
			}
			foreach (Transform t in src.transform) Tree(t.gameObject, g.transform, map);
			return g;
		}
		// Engine stand-ins copy all their fields; game scripts copy what Unity serializes (public fields of types it can save).
		static void Fields(object src, object dst, Dictionary<object, object> map)
		{
			bool engine = src.GetType().Assembly == typeof(Host).Assembly;
			for (Type t = src.GetType(); t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engine || f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) && Saved(f.FieldType)) f.SetValue(dst, Value(f.GetValue(src), map));
			if (dst is Component) ((Component)dst).Copied();
		}
		static bool Saved(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Saved(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Saved(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Plain(t);
		}
		static bool Plain(Type t) { return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System")); }
		static object Value(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object m;
			if (map.TryGetValue(v, out m)) return m;
			if (v is Object) return v;
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Value(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in (IList)v) l.Add(Value(o, map));
				return l;
			}
			if (!Plain(v.GetType())) return v;
			object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
			map[v] = n;
			Fields(v, n, map);
			return n;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame { }

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Here deltaTime is a writable field that stays at the same value every frame; in Unity it
		/// is read-only and measures each frame's real duration.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	// Input the host fed for the current frame (Host.KeyDown, Host.MouseDown, Host.mousePosition).
	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key) || key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6 && Host.buttons[key - KeyCode.Mouse0]; }
		public static bool GetMouseButtonDown(int button) { return Host.buttons[button]; }
		/// <summary>
		/// Only "Fire1" is known in this stub, and only as the left mouse button; Unity reads the
		/// buttons set up in its Input Manager and throws for a name that is not defined there.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && Host.buttons[0]; }
	}

	public static class Screen
	{
		/// <summary>
		/// Writable fields with a fixed default here, reset by Host.Reset; in Unity these are
		/// read-only and report the real screen or window size.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	public static class Application
	{
		public static bool isQuitting { get; internal set; }
		/// <summary>
		/// This stub only raises a flag; Unity's Quit closes the running player.
		/// </summary>
		public static void Quit() { isQuitting = true; }
	}

	public static class Debug
	{
		public static void LogWarning(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Writes to the console and ignores the context object; Unity logs to its own console,
		/// where the context object is highlighted when the message is selected.
		/// </summary>
		public static void LogWarning(object message, Object context) { Console.WriteLine(message); }
	}
}
