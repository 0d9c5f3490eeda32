// Stands in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform
// and the script attributes the game uses. Objects live in Host's scene list; see Host.cs for the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string sname = "";
		internal bool destroyed;
		public virtual string name { get { return sname; } set { sname = value; } }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare type name, where Unity adds the namespace, as in "name
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Host.ScheduleDestroy(obj, t); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, prefab;
		internal List<Component> comps = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			comps.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !active) return false;
				Transform p = transform.parent;
				return p == null ? !prefab : p.gameObject.activeInHierarchy;
			}
		}
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) Host.AwakePending();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type t)
		{
			foreach (Component c in comps) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		// The game's class named typeName (any loaded assembly), as Unity finds a script by its name.
		public Component GetComponent(string typeName)
		{
			foreach (Component c in comps)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == typeName && !c.destroyed) return c;
			return null;
		}
		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy) return null;
			T c = GetComponent<T>();
			if (c != null) return c;
			foreach (Transform child in transform)
			{
				c = child.gameObject.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInParent<T>() where T : class
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new Type[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			Component c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			comps.Add(c);
			Host.components.Add(c);
			if (activeInHierarchy) Host.Awake(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (activeInHierarchy) Host.Send(this, methodName, value, false);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no object carries gives null here, even if that tag was never defined.
			// Unity throws for an undefined tag.
			foreach (GameObject g in Host.objects.ToArray()) if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;
		internal virtual void Copied() { }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Light light { get { return go.light; } }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: changing it runs no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Writes straight to the console, where Unity sends the message to its log as Debug.Log
		/// does.
		/// </summary>
		public static void print(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Returns nothing, where Unity hands back a Coroutine that can be passed to StopCoroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
	}

	// Local position/rotation/scale under an optional parent; world values are worked out through the parents.
	public class Transform : Component, IEnumerable
	{
		Transform p;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return p; }
			set
			{
				Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
				Attach(value);
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
				if (go.activeInHierarchy) Host.AwakePending();
			}
		}
		internal void Attach(Transform np)
		{
			if (p != null) p.children.Remove(this);
			p = np;
			if (p != null) p.children.Add(this);
		}
		public Vector3 position
		{
			get { return p == null ? localPosition : p.TransformPoint(localPosition); }
			set { localPosition = p == null ? value : p.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return p == null ? localRotation : p.rotation * localRotation; }
			set { localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		}
		public Vector3 lossyScale { get { return p == null ? localScale : Vector3.Scale(p.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Transform GetChild(int i) { return children[i]; }

		public Vector3 TransformPoint(Vector3 v) { return position + rotation * Vector3.Scale(lossyScale, v); }
		public Vector3 InverseTransformPoint(Vector3 v)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (v - position), s = lossyScale;
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

		// A child by name, or a path of names separated by '/'.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.Find(c => c.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t, Type t2) { m_Type0 = t; m_Type1 = t2; }
		public RequireComponent(Type t, Type t2, Type t3) { m_Type0 = t; m_Type1 = t2; m_Type2 = t3; }
	}
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public sealed class HideInInspector : Attribute { }
	public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
