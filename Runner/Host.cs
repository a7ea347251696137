// The host example: plays the engine's part around the game. It creates the first scene, runs frames and
// takes the commands of DESIGN.md ("wait", "click", "send", "call", "key", "gui", "add", "show", "quit").
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Runner
{
	public class Host
	{
		/// <summary>The objects of the first scene, each with the component of its name (when the game holds it).</summary>
		public static readonly string[] FirstScene = { "Managers", "KakaoManager" };
		public const float FrameTime = 1f / 30f;
		public bool Quit { get { return Engine.QuitRequested; } }
		readonly Stopwatch m_clock = new Stopwatch();
		double m_simulated;

		/// <param name="bFirstScene">false: an empty scene, for components tried on their own.</param>
		public Host(RuntimePlatform platform, bool bServer = true, bool bFirstScene = true)
		{
			if (bServer) GameServerStandIn.GameServer.Start();
			AndroidJavaObject.Plugin = NativePlugin.Call;
			Engine.Reset();
			PlayerPrefs.Reload();
			Application.platform = platform;
			Assembly game = typeof(RandQueue).Assembly;
			foreach (string name in bFirstScene ? FirstScene : new string[0])
			{
				Type t = game.GetType(name);
				if (t != null) new GameObject(name).AddComponent(t);
			}
			m_clock.Start();
		}

		/// <summary>Runs frames for the given seconds, not faster than real time.</summary>
		public void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames && !Quit; i++) Frame();
		}

		public void Frame()
		{
			Engine.Step(FrameTime);
			m_simulated += FrameTime;
			double ahead = m_simulated - m_clock.Elapsed.TotalSeconds;
			if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
			else m_simulated -= ahead;		// a slow frame is not made up by faster ones after it
		}

		static GameObject Find(string path)
		{
			GameObject go = Engine.FindAny(path);
			if (go == null) throw new ArgumentException("no object at " + path);
			return go;
		}

		/// <summary>Runs one command line; returns what it prints (show), or null.</summary>
		public string Run(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return null;
			string[] w = line.Split(' ', 2);
			string rest = w.Length > 1 ? w[1].Trim() : "";
			switch (w[0])
			{
				case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); return null;
				case "click": Click(Find(rest)); Frame(); return null;
				case "send":
				{
					GameObject go = FindPrefix(rest, out string after);
					string[] a = Split(after, 2);
					go.SendMessage(a[0], a.Length > 1 ? a[1] : null, SendMessageOptions.RequireReceiver);
					Frame();
					return null;
				}
				case "drag":
				{
					// "drag PATH DX DY": an NGUI drag of the item by (DX, DY), dropped where it ends; a scroll view's content moves and is let go.
					GameObject go = FindPrefix(rest, out string after);
					float[] d = Split(after, 2).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
					UIScrollView scroll = go.GetComponent<UIScrollView>();
					if (scroll != null) { scroll.MoveRelative(new Vector3(d[0], d[1], 0f)); scroll.Press(false); }
					else go.GetComponent<UIDragDropItem>().HostDrag(new Vector3(d[0], d[1], 0f), null);
					Frame();
					return null;
				}
				case "call": CallMethod(rest); Frame(); return null;
				case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Frame(); return null;
				case "gui":
				{
					string[] a = rest.Split(' ', 2);
					string arg = a.Length > 1 ? a[1] : "";
					if (a[0] == "focus") GUI.HostFocus(arg);
					else if (a[0] == "type") GUI.HostType(arg);
					else if (a[0] == "click") GUI.HostClick(arg);
					else if (a[0] == "key") GUI.HostKey(arg);
					else throw new ArgumentException("gui focus|type|click|key");
					Frame();
					return null;
				}
				case "add":
				{
					int sp = rest.LastIndexOf(' ');
					string type = rest.Substring(sp + 1);
					Type t = Engine.FindType(type) ?? throw new ArgumentException("no type " + type);
					Placeholder.AddFilled(Create(rest.Substring(0, sp)), t);
					return null;
				}
				case "show": return Show(rest);
				case "quit": Application.Quit(); return null;
				default: throw new ArgumentException("unknown command " + w[0]);
			}
		}

		static string[] Split(string s, int n) { return s.Split(' ', n, StringSplitOptions.RemoveEmptyEntries); }

		/// <summary>The object named by the longest leading words of s (paths may hold spaces); after is the rest.</summary>
		static GameObject FindPrefix(string s, out string after)
		{
			string[] w = s.Split(' ');
			for (int n = w.Length; n > 0; n--)
			{
				GameObject go = Engine.FindAny(string.Join(" ", w, 0, n));
				if (go == null) continue;
				after = string.Join(" ", w, n, w.Length - n);
				return go;
			}
			throw new ArgumentException("no object at " + s);
		}

		/// <summary>A click as the UI camera delivers it (NGUI's OnClick notification).</summary>
		public static void Click(GameObject go)
		{
			if (!UICamera.HostClick(go)) Console.WriteLine("(" + go.name + " takes no click)");
		}

		static GameObject Create(string path)
		{
			string[] parts = path.Split('/');
			GameObject cur = Engine.Roots().FirstOrDefault(r => r.name == parts[0]) ?? new GameObject(parts[0]);
			for (int i = 1; i < parts.Length; i++)
			{
				Transform next = cur.transform.Find(parts[i]);
				if (next == null) { var go = new GameObject(parts[i]); go.transform.parent = cur.transform; next = go.transform; }
				cur = next.gameObject;
			}
			return cur;
		}

		void CallMethod(string rest)
		{
			GameObject go = FindPrefix(rest, out string after);
			string[] a = after.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string[] cm = a[0].Split('.');
			Component c = go.GetComponent(cm[0]) ?? throw new ArgumentException("no component " + cm[0]);
			string[] args = a.Skip(1).ToArray();
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == cm[1] && x.GetParameters().Length == args.Length) ?? throw new ArgumentException("no method " + a[0]);
			object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
			object r = m.Invoke(c, values);
			if (r is System.Collections.IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
		}

		static object Convert(string s, Type t)
		{
			if (t == typeof(string)) return s;
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			if (t.IsClass && t.GetConstructor(Type.EmptyTypes) != null)
			{
				// A data class: its public fields in order, comma-separated ("8,1,2").
				object o = Activator.CreateInstance(t);
				string[] v = s.Split(',');
				FieldInfo[] fs = t.GetFields();
				for (int i = 0; i < v.Length && i < fs.Length; i++) fs[i].SetValue(o, Convert(v[i], fs[i].FieldType));
				return o;
			}
			return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}

		// ---- show ----
		static readonly string[] s_shown = { "text", "spriteName", "value", "isEnabled" };

		public static string Show(string path)
		{
			var sb = new StringBuilder();
			if (path.Length > 0) Describe(Find(path), 0, sb);
			else foreach (GameObject r in Engine.Roots()) Describe(r, 0, sb);
			if (GUI.Drawn.Count > 0)
			{
				sb.AppendLine("GUI:");
				foreach (string d in GUI.Drawn) sb.AppendLine("  " + d);
			}
			return sb.ToString();
		}

		static void Describe(GameObject go, int depth, StringBuilder sb)
		{
			sb.Append(new string(' ', depth * 2)).Append(go.name);
			if (!go.activeSelf) { sb.AppendLine(" (inactive)"); return; }
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is Transform) continue;
				var props = new List<string>();
				foreach (string p in s_shown)
				{
					PropertyInfo pi = c.GetType().GetProperty(p, BindingFlags.Public | BindingFlags.Instance);
					FieldInfo fi = pi == null ? c.GetType().GetField(p, BindingFlags.Public | BindingFlags.Instance) : null;
					if (c.GetType().Assembly != typeof(Engine).Assembly || (pi == null && fi == null)) continue;
					object v = pi != null ? pi.GetValue(c) : fi.GetValue(c);
					props.Add(p + "=" + (v is float f ? f.ToString("0.##", CultureInfo.InvariantCulture) : "\"" + v + "\""));
				}
				string off = c is Behaviour b && !b.enabled ? " off" : "";
				sb.Append(" [").Append(c.GetType().Name).Append(off).Append(props.Count > 0 ? " " + string.Join(" ", props) : "").Append(']');
			}
			sb.AppendLine();
			for (int i = 0; i < go.transform.childCount; i++) Describe(go.transform.GetChild(i).gameObject, depth + 1, sb);
		}
	}
}
