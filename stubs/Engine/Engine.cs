// Stand-in for the Unity engine's player loop: the scene, the frame (Awake, OnEnable, Start, Update,
// coroutines, Invoke, LateUpdate, OnGUI, destruction), messages, cloning and level loads.
// Engine.Step is the host's part: Runner and tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the scene one Step at a time and calls lifecycle messages by reflection. Unlike
	/// Unity's player loop, it never sends FixedUpdate, and it calls OnGUI once per frame rather
	/// than once per event.
	/// </summary>
	public static class Engine
	{
		static readonly List<GameObject> s_roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_destroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo[]> s_methods = new Dictionary<string, MethodInfo[]>();
		static readonly Queue<Action> s_mainThread = new Queue<Action>();
		static string s_pendingLevel;
		public static bool QuitRequested;
		public static event Action<string> OnQuit;

		class InvokeEntry { public MonoBehaviour mb; public string method; public float at, rate; }

		/// <summary>Forgets the whole world: every object, coroutine and invoke (a new run of the player).</summary>
		public static void Reset()
		{
			foreach (GameObject r in s_roots.ToArray()) DestroyNow(r);
			s_roots.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroy.Clear();
			lock (s_mainThread) s_mainThread.Clear();
			lock (s_later) s_later.Clear();
			s_pendingLevel = null; QuitRequested = false;
			Time.Reset(); Input.Reset(); GUI.Reset();
			Application.loadedLevelName = ""; Application.loadedLevel = 0;
		}

		/// <summary>Runs an action on the frame loop (for answers that arrive from other threads).</summary>
		public static void Post(Action a) { lock (s_mainThread) s_mainThread.Enqueue(a); }

		static readonly List<KeyValuePair<float, Action>> s_later = new List<KeyValuePair<float, Action>>();
		/// <summary>Runs an action on the frame loop once the given seconds of game time have passed.</summary>
		public static void PostAfter(float seconds, Action a) { lock (s_later) s_later.Add(new KeyValuePair<float, Action>(Time.unscaledTime + seconds, a)); }

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Step(float dt)
		{
			Time.Advance(dt);
			lock (s_later)
				foreach (var l in s_later.ToArray())
					if (l.Key <= Time.unscaledTime) { s_later.Remove(l); Post(l.Value); }
			while (true)
			{
				Action a;
				lock (s_mainThread) { if (s_mainThread.Count == 0) break; a = s_mainThread.Dequeue(); }
				a();
			}
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.m_started || !mb.m_awoken || !mb.isActiveAndEnabled || mb.m_destroyed) continue;
				mb.m_started = true;
				Call(mb, "Start", null, out _, true);
			}
			Broadcast("Update");
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (!s_invokes.Contains(e) || e.at > Time.time) continue;
				if (e.mb.m_destroyed) { s_invokes.Remove(e); continue; }
				if (e.rate < 0f) s_invokes.Remove(e); else e.at += Math.Max(e.rate, 0.0001f);
				Call(e.mb, e.method, null, out _, true);
			}
			foreach (Coroutine c in s_coroutines.ToArray()) if (s_coroutines.Contains(c)) c.Resume();
			s_coroutines.RemoveAll(c => c.m_done || c.m_stopped);
			Broadcast("LateUpdate");
			GUI.BeginFrame();
			// Unity calls OnGUI several times a frame: a layout pass, a repaint, and once per
			// input event. Here it runs once, against the single Event that GUI.BeginFrame set.
			Broadcast("OnGUI");
			GUI.EndFrame();
			Input.EndFrame();
			foreach (var d in s_destroy.ToArray())
			{
				if (d.Value > Time.time) continue;
				s_destroy.Remove(d);
				DestroyNow(d.Key);
			}
			if (s_pendingLevel != null) DoLoadLevel();
		}

		static void Broadcast(string method)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.m_started && mb.isActiveAndEnabled && !mb.m_destroyed) Call(mb, method, null, out _, true);
		}

		/// <summary>Sends a message to every live behaviour (OnApplicationPause, OnApplicationQuit, ...).</summary>
		public static void SendToAll(string method, object value)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.m_awoken && !mb.m_destroyed && mb.gameObject.activeInHierarchy) Call(mb, method, value, out _, true);
		}

		internal static void RequestQuit(string why)
		{
			if (QuitRequested) return;
			QuitRequested = true;
			SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
			OnQuit?.Invoke(why);
		}

		// ---- scene ----
		internal static void AddRoot(GameObject go) { if (!s_roots.Contains(go)) s_roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { s_roots.Remove(go); }
		public static IEnumerable<GameObject> Roots() { return s_roots.ToArray(); }
		public static IEnumerable<GameObject> AllObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject r in s_roots.ToArray()) Walk(r.transform, list);
			return list;
		}
		static void Walk(Transform t, List<GameObject> list) { list.Add(t.gameObject); foreach (Transform c in t.m_children) Walk(c, list); }

		/// <summary>Finds an object by a name path: from start itself (first segment names it) or below it.</summary>
		public static GameObject FindPath(GameObject start, string path, bool firstIsStart, bool includeInactive = true)
		{
			string[] parts = path.Split('/');
			int i = 0;
			if (firstIsStart)
			{
				if (start.name != parts[0]) return null;
				i = 1;
			}
			Transform cur = start.transform;
			for (; i < parts.Length; i++)
			{
				Transform next = null;
				foreach (Transform c in cur.m_children)
					if (c.gameObject.name == parts[i] && (includeInactive || c.gameObject.m_activeSelf)) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur.gameObject;
		}

		/// <summary>Finds a live object by its path from a root ("UI Root/NGLogin/button"), active or not.</summary>
		public static GameObject FindAny(string path)
		{
			foreach (GameObject r in s_roots.ToArray())
			{
				GameObject go = FindPath(r, path, true);
				if (go != null) return go;
			}
			return null;
		}

		public static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false) ?? a.GetType("UnityEngine." + name, false);
				if (t != null) return t;
			}
			return null;
		}

		// ---- lifecycle ----
		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				s_behaviours.Add(mb);
				if (c.gameObject.activeInHierarchy) Wake(mb);
			}
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				Call(mb, "Awake", null, out _, true);
			}
			if (mb.m_enabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null, out _, true);
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			var list = new List<MonoBehaviour>();
			CollectActive(go.transform, list, true);
			foreach (MonoBehaviour mb in list)
			{
				if (mb.m_destroyed) continue;
				if (active) Wake(mb);
				else
				{
					if (mb.m_enabled && mb.m_awoken) Call(mb, "OnDisable", null, out _, true);
					StopCoroutines(mb, null);
				}
			}
		}
		static void CollectActive(Transform t, List<MonoBehaviour> list, bool top)
		{
			if (!top && !t.gameObject.m_activeSelf) return;
			foreach (Component c in t.gameObject.m_components.ToArray()) if (c is MonoBehaviour mb) list.Add(mb);
			foreach (Transform ch in t.m_children.ToArray()) CollectActive(ch, list, false);
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			if (b is MonoBehaviour mb)
			{
				if (enabled) Wake(mb);
				else Call(mb, "OnDisable", null, out _, true);
			}
		}

		internal static void QueueDestroy(Object o, float t) { s_destroy.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

		internal static void DestroyNow(Object o)
		{
			if (o.m_destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform c in go.transform.m_children.ToArray()) DestroyNow(c.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.m_components.ToArray()) DestroyComponent(c, active);
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				s_roots.Remove(go);
				go.m_destroyed = true;
			}
			else if (o is Transform t) DestroyNow(t.gameObject);
			else if (o is Component c)
			{
				DestroyComponent(c, c.gameObject != null && c.gameObject.activeInHierarchy);
				c.gameObject?.m_components.Remove(c);
			}
			else o.m_destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c is MonoBehaviour mb)
			{
				if (active && mb.m_enabled && mb.m_awoken) Call(mb, "OnDisable", null, out _, true);
				if (mb.m_awoken) Call(mb, "OnDestroy", null, out _, true);
				StopCoroutines(mb, null);
				s_invokes.RemoveAll(e => e.mb == mb);
				s_behaviours.Remove(mb);
			}
			c.m_destroyed = true;
		}

		internal static void LoadLevel(string name) { s_pendingLevel = name; }
		static void DoLoadLevel()
		{
			string name = s_pendingLevel;
			s_pendingLevel = null;
			foreach (GameObject r in s_roots.ToArray()) if (!r.m_keep) DestroyNow(r);
			Application.loadedLevelName = name;
			Application.loadedLevel++;
			Debug.Log("[Engine] level loaded: " + name);
			SendToAll("OnLevelWasLoaded", Application.loadedLevel);
		}

		// ---- messages ----
		static MethodInfo[] Methods(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			if (!s_methods.TryGetValue(key, out MethodInfo[] ms))
			{
				var list = new List<MethodInfo>();
				for (Type x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
					foreach (MethodInfo m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
				s_methods[key] = ms = list.ToArray();
			}
			return ms;
		}

		/// <summary>Calls a message method on one behaviour (0 or 1 parameter); an IEnumerator result starts a coroutine when asked.</summary>
		public static object Call(MonoBehaviour mb, string method, object value, out bool found, bool runCoroutine = false)
		{
			found = false;
			MethodInfo[] ms = Methods(mb.GetType(), method);
			if (ms.Length == 0) return null;
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? ms[0];
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				object v = value;
				if (v is string s && pt != typeof(string) && pt != typeof(object))
					v = pt.IsEnum ? Enum.Parse(pt, s) : Convert.ChangeType(s, pt, System.Globalization.CultureInfo.InvariantCulture);
				else if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
				else if (v != null && !pt.IsInstanceOfType(v) && v is IConvertible) v = Convert.ChangeType(v, pt, System.Globalization.CultureInfo.InvariantCulture);
				args = new[] { v };
			}
			found = true;
			object r;
			try { r = m.Invoke(mb, args); }
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException);
				return null;
			}
			if (runCoroutine && r is IEnumerator e) { StartCoroutine(mb, e, method); return null; }
			return r;
		}

		internal static bool Send(GameObject go, string method, object value)
		{
			bool any = false;
			if (!go.activeInHierarchy) return false;
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.m_destroyed)
				{
					Call(mb, method, value, out bool found, true);
					any |= found;
				}
			}
			return any;
		}

		// ---- coroutines and invokes ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string name)
		{
			var c = new Coroutine(mb, e, name);
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				c.m_done = true;
				return c;
			}
			s_coroutines.Add(c);
			c.Resume();
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour mb, string name)
		{
			foreach (Coroutine c in s_coroutines) if (c.m_owner == mb && (name == null || c.m_name == name)) c.m_stopped = true;
		}
		internal static void StopCoroutine(MonoBehaviour mb, IEnumerator e)
		{
			foreach (Coroutine c in s_coroutines) if (c.m_owner == mb && c.m_root == e) c.m_stopped = true;
		}
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			s_invokes.Add(new InvokeEntry { mb = mb, method = method, at = Time.time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method) { s_invokes.RemoveAll(e => e.mb == mb && (method == null || e.method == method)); }
		internal static bool IsInvoking(MonoBehaviour mb, string method) { return s_invokes.Any(e => e.mb == mb && (method == null || e.method == method)); }

		// ---- cloning ----
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				typeof(Object).GetField("m_id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, NewId());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneShell(src, null, map);
			foreach (var kv in map.ToArray())
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, c.GetType(), map);
			root.name = src.name + "(Clone)";
			if (pos.HasValue) root.transform.position = pos.Value;
			if (rot.HasValue) root.transform.rotation = rot.Value;
			AddRoot(root);
			var all = new List<MonoBehaviour>();
			foreach (var kv in map) if (kv.Value is MonoBehaviour mb) { s_behaviours.Add(mb); all.Add(mb); }
			foreach (MonoBehaviour mb in all) if (!mb.m_destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
			return map[original];
		}
		static int NewId() { return new Object().GetInstanceID(); }

		static GameObject CloneShell(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, true);
			go.m_activeSelf = src.m_activeSelf; go.layer = src.layer; go.tag = src.tag;
			Transform t = go.transform, st = src.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[src] = go; map[st] = t;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_gameObject = go;
				if (c is Behaviour b) ((Behaviour)nc).m_enabled = b.m_enabled;
				go.m_components.Add(nc);
				map[c] = nc;
			}
			if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			foreach (Transform ch in st.m_children) CloneShell(ch.gameObject, t, map);
			go.m_asset = false;
			return go;
		}

		static bool Serialized(FieldInfo f, bool stub)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			if (f.DeclaringType == typeof(Object) || f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(MonoBehaviour)) return false;
			if (stub) return true;
			if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() != typeof(List<>)) return false;
			// 직렬화하지 않는 클래스 (또는 그 배열, 리스트): the clone keeps the fresh value its own constructor gave it.
			Type et = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
			if (et.IsClass && et != typeof(string) && !typeof(Object).IsAssignableFrom(et) && !et.IsSerializable) return false;
			return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth = 0)
		{
			for (Type x = type; x != null && x != typeof(object); x = x.BaseType)
			{
				bool stub = x.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f, stub)) f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
			}
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (depth > 6) return v;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(CloneValue(e, map, depth + 1));
				return nl;
			}
			if (t.IsSerializable && !t.IsValueType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object n = Activator.CreateInstance(t, true);
				CopyFields(v, n, t, map, depth + 1);
				return n;
			}
			return v;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_root;
		internal readonly string m_name;
		readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done, m_stopped;
		float m_waitUntil = -1f;
		object m_waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator e, string name) { m_owner = owner; m_root = e; m_name = name; m_stack.Push(e); }

		internal void Resume()
		{
			if (m_done || m_stopped) return;
			if (m_owner.m_destroyed) { m_stopped = true; return; }
			if (m_waitUntil >= 0f) { if (Time.time < m_waitUntil) return; m_waitUntil = -1f; }
			if (m_waitFor != null)
			{
				if (m_waitFor is Coroutine c && !(c.m_done || c.m_stopped)) return;
				if (m_waitFor is CustomYieldInstruction y && y.keepWaiting) return;
				m_waitFor = null;
			}
			while (m_stack.Count > 0)
			{
				IEnumerator top = m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); m_done = true; return; }
				if (m_stopped) return;
				if (!more) { m_stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is WaitForSeconds w) { m_waitUntil = Time.time + w.m_seconds; return; }
				if (cur is IEnumerator ie) { m_stack.Push(ie); continue; }
				if (cur is Coroutine || cur is CustomYieldInstruction) { m_waitFor = cur; return; }
				// WaitForEndOfFrame and WaitForFixedUpdate reach this line like yield null, so
				// they resume next frame after Update. In Unity they resume at the end of this
				// frame or after a physics step.
				return;
			}
			m_done = true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction { internal float m_seconds; public WaitForSeconds(float s) { m_seconds = s; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	/// <summary>Anything a coroutine waits on until it is done (WWW, AsyncOperation).</summary>
	public abstract class CustomYieldInstruction : YieldInstruction
	{
		/// <summary>
		/// Unlike Unity's CustomYieldInstruction, this one does not implement IEnumerator, so it
		/// makes a coroutine wait only through the keepWaiting check in Coroutine.Resume.
		/// </summary>
		public abstract bool keepWaiting { get; }
	}
}
