// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour (not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string m_Name = "";
		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override int GetHashCode() => id;
		public override bool Equals(object other) { Object o = other as Object; if (o is null && other != null) return false; return this == o; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null, bn = b is null;
			if (an && bn) return true;
			if (bn) return a.destroyed;
			if (an) return b.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		internal Object CloneRaw() { Object o = (Object)MemberwiseClone(); o.id = ++lastId; o.destroyed = false; return o; }

		public static void Destroy(Object obj) => Engine.DestroyLater(obj, 0f);
		public static void DestroyObject(Object obj, float t = 0f) => Engine.DestroyLater(obj, t);
		/// <summary>
		/// This does nothing in this stub. In Unity the target object is kept alive when a new
		/// scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) { Object[] a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> r = new List<Object>();
			if (typeof(GameObject).IsAssignableFrom(type)) { foreach (GameObject g in Engine.objects) if (!g.destroyed && g.activeInHierarchy) r.Add(g); }
			else foreach (Component c in Engine.components) if (!c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy) r.Add(c);
			return r.ToArray();
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent);
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) { this.name = name; Engine.objects.Add(this); tr = new Transform(); Attach(tr); }
		public Transform transform => tr;
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (tr.parent is null || tr.parent.go.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.RefreshTree(tr);
		}

		internal void Attach(Component c) { c.go = this; comps.Add(c); Engine.components.Add(c); }
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(tr is RectTransform)) Engine.ReplaceTransform(this);
				return tr;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && GetComponent(rc.m_Type0) is null && !rc.m_Type0.IsAbstract) AddComponent(rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Refresh(c);
			return c;
		}
		public T GetComponent<T>() { foreach (Component c in comps) if (c is T t) return t; return default(T); }
		public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() { List<T> r = new List<T>(); foreach (Component c in comps) if (c is T t) r.Add(t); return r.ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { T[] a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default(T); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { List<T> r = new List<T>(); Collect(tr, includeInactive, r); return r.ToArray(); }
		static void Collect<T>(Transform t, bool inactive, List<T> r)
		{
			if (!inactive && !t.go.activeInHierarchy) return;
			foreach (Component c in t.go.comps) if (c is T x) r.Add(x);
			foreach (Transform ch in t.children) Collect(ch, inactive, r);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; !(t is null); t = t.parent) if (t.go.activeInHierarchy) { T c = t.go.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Message(this, methodName, value, false) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (g.destroyed || g.name != parts[0] || !g.activeInHierarchy || (name.StartsWith("/") && !(g.tr.parent is null))) continue;
				if (parts.Length == 1) return g;
				Transform t = g.tr.Find(parts[1]);
				if (!(t is null) && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, enableSent;
		public GameObject gameObject => go;
		public Transform transform => go?.tr;
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
		public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
		internal virtual void OnEngineEnable() { }
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { if (m_Enabled == value) return; m_Enabled = value; Engine.Refresh(this); } }
		public bool isActiveAndEnabled => enableSent;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) Engine.Stop(routine); }
		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	/// <summary>
	/// These attributes throw away their constructor arguments in this stub. Unity's
	/// TooltipAttribute, HeaderAttribute and SpaceAttribute keep them in public fields (tooltip,
	/// header, height), so code that reads those fields by reflection finds nothing here.
	/// </summary>
	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.All)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
