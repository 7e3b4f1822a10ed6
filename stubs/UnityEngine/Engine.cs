// Stand-in for the Unity engine's player loop: frames, messages, coroutines, Invoke, Destroy, Instantiate, Time, Debug (not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame { }

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done, eof, timed;
		internal int frame;
		internal double resumeAt;
		internal WWW www;
		internal Coroutine child;
	}

	internal sealed class Invocation { internal MonoBehaviour owner; internal string method; internal double due; internal int frame; }

	public static class Engine
	{
		/// <summary>
		/// Each frame advances time by exactly this step. In Unity, frame time follows the real
		/// duration of each frame.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		internal static List<GameObject> objects = new List<GameObject>();
		public static IEnumerable<GameObject> Objects => objects;
		public static event Action EndOfFrame; // for the plug-in stand-ins: runs once at the end of each frame
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<(Object obj, double due)> pendingDestroy = new List<(Object, double)>();
		static bool loading;
		static GameObject downHit, overHit;
		const double Eps = 1e-5;

		public static void LoadScene(Action build)
		{
			bool was = loading;
			loading = true;
			try { build(); } finally { loading = was; }
			if (was) return;
			foreach (Component c in components.ToArray()) Refresh(c);
		}

		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			PointerEvents();
			Component[] all = components.ToArray();
			foreach (Component c in all)
				if (c is MonoBehaviour && c.enableSent && !c.started && !c.destroyed) { c.started = true; Send(c, "Start", null, true); }
			// FixedUpdate runs exactly once per frame here. Unity runs it on its own fixed
			// timestep, which can be zero or several times per frame.
			Call(all, "FixedUpdate");
			Call(all, "Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.eof || co.child != null || co.frame >= Time.frameCount) continue;
				if (co.www != null) co.www.Wait();
				if (co.timed && Time.timeD + Eps < co.resumeAt) continue;
				Step(co);
			}
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || i.frame >= Time.frameCount || Time.timeD + Eps < i.due) continue;
				invokes.Remove(i);
				if (!i.owner.destroyed) Send(i.owner, i.method, null, false);
			}
			all = components.ToArray();
			Call(all, "LateUpdate");
			// OnGUI is sent once per frame here, while Unity can send it several times per frame,
			// once for each GUI event.
			Call(all, "OnGUI");
			foreach (Coroutine co in coroutines.ToArray()) if (co.eof && !co.done) Step(co);
			foreach (var d in pendingDestroy.ToArray())
				if (Time.timeD + Eps >= d.due) { pendingDestroy.Remove(d); DestroyNow(d.obj); }
			coroutines.RemoveAll(c => c.done);
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
			EndOfFrame?.Invoke();
		}

		public static void Run(float seconds) { int n = (int)Math.Ceiling(seconds / FrameTime - 1e-3); for (int i = 0; i < n; i++) Frame(); }
		public static void SetPointer(Vector3 screenPos, bool pressed) { Input.pendingPos = screenPos; Input.pendingPressed = pressed; }
		public static void PressKey(KeyCode key) => Input.pendingKeys.Add(key);
		public static void LevelLoaded(int level) => Broadcast("OnLevelWasLoaded", level);
		public static void Quit() => Broadcast("OnApplicationQuit", null);
		public static void Reset()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
			downHit = overHit = null; loading = false; EndOfFrame = null;
			Time.Reset(); Input.Clear(); AudioSource.Reset();
		}

		static void Broadcast(string msg, object arg)
		{
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour && !c.destroyed && c.go.activeInHierarchy && ((Behaviour)c).enabled) Send(c, msg, arg, true);
		}
		static void Call(Component[] all, string msg)
		{
			foreach (Component c in all) if (c is MonoBehaviour && c.started && c.enableSent && !c.destroyed) Send(c, msg, null, true);
		}

		// ---- activation ----
		internal static void Refresh(Component c)
		{
			if (loading || c.destroyed || c.go is null || c is Transform) return;
			bool act = c.go.activeInHierarchy;
			if (act && !c.awoken) { c.awoken = true; Send(c, "Awake", null, true); if (c.destroyed) return; act = c.go.activeInHierarchy; }
			bool en = act && c.awoken && (!(c is Behaviour b) || b.enabled);
			if (en && !c.enableSent) { c.enableSent = true; c.OnEngineEnable(); Send(c, "OnEnable", null, true); }
			else if (!en && c.enableSent) { c.enableSent = false; Send(c, "OnDisable", null, true); }
			if (!c.go.activeInHierarchy) foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true;
		}
		internal static void RefreshTree(Transform t)
		{
			foreach (Component c in t.go.comps.ToArray()) Refresh(c);
			foreach (Transform ch in t.children.ToArray()) RefreshTree(ch);
		}
		internal static void ReplaceTransform(GameObject g)
		{
			Transform old = g.tr; RectTransform rt = new RectTransform();
			rt.m_Pos = old.m_Pos; rt.m_Rot = old.m_Rot; rt.m_Scale = old.m_Scale; rt.m_Parent = old.m_Parent; rt.children = old.children;
			foreach (Transform ch in rt.children) ch.m_Parent = rt;
			if (!(old.m_Parent is null)) old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = rt;
			rt.go = g; g.tr = rt; g.comps[0] = rt;
			components[components.IndexOf(old)] = rt;
			old.destroyed = true;
		}

		// ---- messages ----
		static Dictionary<(Type, string), (MethodInfo m, Type p)[]> cache = new Dictionary<(Type, string), (MethodInfo, Type)[]>();
		static (MethodInfo m, Type p)[] Methods(Type t, string name)
		{
			if (cache.TryGetValue((t, name), out var l)) return l;
			List<(MethodInfo, Type)> r = new List<(MethodInfo, Type)>();
			for (Type k = t; k != null && k != typeof(Object); k = k.BaseType)
				foreach (MethodInfo x in k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					ParameterInfo[] ps = x.GetParameters();
					if (x.Name == name && ps.Length < 2 && !x.ContainsGenericParameters) r.Add((x, ps.Length == 0 ? null : ps[0].ParameterType));
				}
			return cache[(t, name)] = r.ToArray();
		}
		internal static MethodInfo FindMethod(Type t, string name, int argc) { foreach (var x in Methods(t, name)) if ((x.p == null) == (argc == 0)) return x.m; return null; }
		internal static bool Send(Component c, string msg, object arg, bool coroutine)
		{
			MethodInfo m = null; object[] args = null;
			if (arg != null)
				foreach (var x in Methods(c.GetType(), msg))
				{
					object v = x.p == null ? null : Convert(arg, x.p);
					if (v != null) { m = x.m; args = new[] { v }; break; }
				}
			if (m == null) m = FindMethod(c.GetType(), msg, 0);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, args);
				if (coroutine && r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}
		static object Convert(object v, Type t)
		{
			if (t.IsInstanceOfType(v)) return v;
			try { if (v is IConvertible && (t.IsPrimitive || t == typeof(string))) return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture); } catch (Exception) { }
			return null;
		}
		internal static bool Message(GameObject g, string msg, object arg, bool coroutine)
		{
			if (g is null || g.destroyed || !g.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) any |= Send(c, msg, arg, coroutine);
			return any;
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!"); return null; }
			Coroutine co = new Coroutine { owner = mb, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}
		static void Step(Coroutine co)
		{
			object y;
			co.eof = co.timed = false; co.www = null; co.child = null; co.frame = Time.frameCount;
			try
			{
				if (!co.routine.MoveNext()) { Finish(co); return; }
				y = co.routine.Current;
			}
			catch (Exception e) { Debug.LogException(e); Finish(co); return; }
			if (co.done) return;
			if (y is WaitForSeconds w) { co.timed = true; co.resumeAt = Time.timeD + w.seconds; }
			else if (y is WaitForEndOfFrame) co.eof = true;
			else if (y is WWW www) co.www = www;
			else if (y is Coroutine c) { if (!c.done) co.child = c; }
			else if (y is IEnumerator e) { Coroutine n = StartCoroutine(co.owner, e); if (n != null && !n.done) co.child = n; }
		}
		static void Finish(Coroutine co)
		{
			co.done = true;
			foreach (Coroutine p in coroutines.ToArray()) if (p.child == co && !p.done) Step(p);
		}
		internal static void Stop(Coroutine co) { co.done = true; }
		internal static void AddInvoke(MonoBehaviour mb, string method, float time)
		{
			if (FindMethod(mb.GetType(), method, 0) == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called."); return; }
			invokes.Add(new Invocation { owner = mb, method = method, due = Time.timeD + time, frame = Time.frameCount });
		}

		// ---- pointer ----
		static void PointerEvents()
		{
			Camera cam = Camera.main;
			GameObject hit = cam is null ? null : Physics2D.Pick(cam.ScreenToWorldPoint(Input.mousePosition));
			if (Input.GetMouseButtonDown(0)) { if (hit != null) { downHit = hit; Message(hit, "OnMouseDown", null, true); } }
			else if (Input.GetMouseButtonUp(0))
			{
				if (downHit != null) { if (hit == downHit) Message(downHit, "OnMouseUpAsButton", null, true); Message(downHit, "OnMouseUp", null, true); }
				downHit = null;
			}
			else if (Input.GetMouseButton(0) && downHit != null) Message(downHit, "OnMouseDrag", null, true);
			if (hit == overHit) { if (hit != null) Message(hit, "OnMouseOver", null, true); }
			else
			{
				if (overHit != null) Message(overHit, "OnMouseExit", null, true);
				if (hit != null) { Message(hit, "OnMouseEnter", null, true); Message(hit, "OnMouseOver", null, true); }
			}
			overHit = hit;
		}

		// ---- destroy ----
		internal static void DestroyLater(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			pendingDestroy.Add((obj, Time.timeD + t));
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject g) { KillTree(g.tr); g.tr.m_Parent?.children.Remove(g.tr); }
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c) { Kill(c); c.go.comps.Remove(c); }
			else obj.destroyed = true;
		}
		static void KillTree(Transform t)
		{
			foreach (Component c in t.go.comps.ToArray()) Kill(c);
			foreach (Transform ch in t.children.ToArray()) KillTree(ch);
			t.go.destroyed = true;
		}
		static void Kill(Component c)
		{
			if (c.destroyed) return;
			if (c.enableSent) { c.enableSent = false; Send(c, "OnDisable", null, false); }
			if (c.awoken) Send(c, "OnDestroy", null, false);
			c.destroyed = true;
			foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true;
			invokes.RemoveAll(i => i.owner == c);
		}

		// ---- instantiate ----
		internal static Object Clone(Object original, Transform parent)
		{
			if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src is null) { Object o = original is Material mat ? new Material(mat) : original.CloneRaw(); o.name = original.name + "(Clone)"; return o; }
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Object> made = new List<Object>();
			bool was = loading; loading = true;
			try
			{
				CloneTree(src.tr, map, made);
				foreach (Object o in made) Repoint(o, map);
				GameObject root = (GameObject)map[src];
				root.name = src.name + "(Clone)";
				Transform rt = root.tr;
				rt.m_Parent = null;
				if (parent is null) { rt.m_Pos = src.tr.position; rt.m_Rot = src.tr.rotation; }
				else rt.SetParent(parent, false);
			}
			finally { loading = was; }
			foreach (Object o in made) if (o is Component c) Refresh(c);
			return map[original];
		}
		static void CloneTree(Transform t, Dictionary<Object, Object> map, List<Object> made)
		{
			GameObject g = (GameObject)t.go.CloneRaw();
			map[t.go] = g; made.Add(g); objects.Add(g);
			foreach (Component c in t.go.comps)
			{
				if (c.destroyed) continue;
				Component n = (Component)c.CloneRaw();
				n.awoken = n.started = n.enableSent = false;
				map[c] = n; made.Add(n); components.Add(n);
				n.OnCloned();
			}
			foreach (Transform ch in t.children) CloneTree(ch, map, made);
		}
		static void Repoint(object o, Dictionary<Object, Object> map)
		{
			for (Type k = o.GetType(); k != null && k != typeof(object); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.FieldType.IsPrimitive || f.FieldType == typeof(string) || f.IsInitOnly && f.FieldType.IsValueType) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) { f.SetValue(o, null); continue; }
					object v = f.GetValue(o), n = Copy(v, map);
					if (!ReferenceEquals(v, n)) f.SetValue(o, n);
				}
		}
		static object Copy(object v, Dictionary<Object, Object> map)
		{
			if (v is Object u) return map.TryGetValue(u, out Object m) ? m : v;
			if (v is Events.UnityEventBase ev) return ev.Copy();
			if (v is Array a && a.Rank == 1 && !a.GetType().GetElementType().IsPrimitive)
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Copy(b.GetValue(i), map), i);
				return b;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList c = (IList)Activator.CreateInstance(v.GetType(), l.Count);
				foreach (object x in l) c.Add(Copy(x, map));
				return c;
			}
			return v;
		}
	}

	public static class Time
	{
		internal static double timeD, unscaled;
		public static float time => (float)timeD;
		/// <summary>
		/// This is simulated frames times the fixed step, so 60 frames read as 1 second. Unity's
		/// value is real elapsed time.
		/// </summary>
		public static float realtimeSinceStartup => (float)unscaled;
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Advance()
		{
			frameCount++; deltaTime = Engine.FrameTime;
			unscaled = frameCount * (double)Engine.FrameTime; timeD += deltaTime;
		}
		internal static void Reset() { timeD = unscaled = 0; deltaTime = 0; frameCount = 0; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message?.ToString() ?? "Null");
		/// <summary>
		/// Writes to standard output like Log, whereas Unity records it as an error entry.
		/// </summary>
		public static void LogError(object message) => Log(message);
		public static void LogException(Exception e) { Log(e.GetType().Name + ": " + e.Message); Console.Error.WriteLine(e); }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		/// <summary>
		/// Draws nothing, unlike Unity, which draws in the Scene view while gizmos are shown.
		/// </summary>
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
