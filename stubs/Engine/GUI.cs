// Stand-in for the Unity engine's immediate-mode GUI (UnityEngine.GUI): controls answer input queued by
// the host (focus, typing, a click on a label, the return key) and are recorded each frame for `show`.
// Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Records each immediate-mode control as a line of text and answers it from host input instead
	/// of mouse or keyboard events. Nothing is laid out or drawn, and most rectangle and style
	/// arguments are ignored.
	/// </summary>
	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int l, int r, int t, int b) { left = l; right = r; top = t; bottom = b; }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIContent
	{
		public string text;
		public Texture image;
		public string tooltip;
		public GUIContent() { }
		public GUIContent(string t) { text = t; }
		public GUIContent(Texture i) { image = i; }
		public GUIContent(string t, Texture i) { text = t; image = i; }
		public static GUIContent none { get { return new GUIContent(""); } }
	}

	public class GUIStyle
	{
		public string name = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public bool wordWrap, richText, stretchWidth;
		public TextAnchor alignment;
		public float fixedWidth, fixedHeight;
		public RectOffset padding = new RectOffset(), margin = new RectOffset(), border = new RectOffset(), overflow = new RectOffset();
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public GUIStyle() { }
		/// <summary>
		/// Copies only some fields: stretchWidth, border, overflow and the hover, active and
		/// focused states keep fresh defaults. Unity's copy constructor copies the whole style.
		/// </summary>
		public GUIStyle(GUIStyle o)
		{
			name = o.name; font = o.font; fontSize = o.fontSize; fontStyle = o.fontStyle; wordWrap = o.wordWrap; richText = o.richText;
			alignment = o.alignment; fixedWidth = o.fixedWidth; fixedHeight = o.fixedHeight;
			padding = new RectOffset(o.padding.left, o.padding.right, o.padding.top, o.padding.bottom);
			margin = new RectOffset(o.margin.left, o.margin.right, o.margin.top, o.margin.bottom);
			normal = new GUIStyleState { textColor = o.normal.textColor, background = o.normal.background };
		}
		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
		public static GUIStyle none { get { return new GUIStyle(); } }
		float Size { get { return fontSize > 0 ? fontSize : font != null ? font.fontSize : 16; } }
		/// <summary>A fixed-width text measure: half the font size a character, one line per text line.</summary>
		public Vector2 CalcSize(GUIContent c)
		{
			string[] lines = (c.text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Math.Max(longest, l.Length);
			return new Vector2(longest * Size * 0.5f + padding.horizontal, lines.Length * Size * 1.2f + padding.vertical);
		}
		public float CalcHeight(GUIContent c, float width)
		{
			float inner = Math.Max(width - padding.horizontal, 1f);
			int lines = 0;
			foreach (string l in (c.text ?? "").Split('\n'))
				lines += wordWrap ? Math.Max(1, (int)Math.Ceiling(l.Length * Size * 0.5f / inner)) : 1;
			return lines * Size * 1.2f + padding.vertical;
		}
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = new GUIStyle { name = "box" }, label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" },
			toggle = new GUIStyle { name = "toggle" }, textField = new GUIStyle { name = "textfield" }, textArea = new GUIStyle { name = "textarea" },
			window = new GUIStyle { name = "window" };
	}

	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Ignore = 11, Used = 12 }
	public enum EventModifiers { None = 0, Shift = 1, Control = 2, Alt = 4 }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public KeyCode keyCode;
		public char character;
		public Vector2 mousePosition;
		public static Event current { get; internal set; } = new Event();
		public void Use() { type = EventType.Used; }
		/// <summary>A key-down event from a key name ("return", "escape", "a").</summary>
		public static Event KeyboardEvent(string key)
		{
			var e = new Event { type = EventType.KeyDown };
			string k = key.ToLowerInvariant();
			if (k == "return" || k == "enter") e.keyCode = KeyCode.Return;
			else if (k == "escape") e.keyCode = KeyCode.Escape;
			else if (k == "tab") e.keyCode = KeyCode.Tab;
			else if (k == "backspace") e.keyCode = KeyCode.Backspace;
			else if (k.Length == 1) { e.keyCode = (KeyCode)k[0]; e.character = k[0]; }
			return e;
		}
		public override bool Equals(object o) { return o is Event e && e.type == type && e.keyCode == keyCode; }
		public override int GetHashCode() { return (int)type * 1000 + (int)keyCode; }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		static GUISkin s_skin = new GUISkin();
		static string s_nextName = "", s_focused = "", s_typed, s_click;
		static Event s_key;
		/// <summary>The controls drawn in the last frame, one line each.</summary>
		public static readonly List<string> Drawn = new List<string>();
		static readonly List<string> s_current = new List<string>();
		public static bool changed;
		public static bool enabled = true;
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static int depth;

		public static GUISkin skin { get { return s_skin; } set { s_skin = value ?? new GUISkin(); } }

		internal static void Reset() { s_skin = new GUISkin(); s_focused = s_nextName = ""; s_typed = s_click = null; s_key = null; Drawn.Clear(); s_current.Clear(); }
		/// <summary>Host input for the next frame's OnGUI.</summary>
		public static void HostFocus(string name) { s_focused = name; }
		public static void HostType(string text) { s_typed = (s_typed ?? "") + text; }
		public static void HostClick(string label) { s_click = label; }
		public static void HostKey(string key) { s_key = Event.KeyboardEvent(key); }

		internal static void BeginFrame()
		{
			s_current.Clear();
			Event.current = s_key ?? new Event { type = EventType.Repaint };
		}
		internal static void EndFrame()
		{
			bool hadGui = s_current.Count > 0;
			Drawn.Clear(); Drawn.AddRange(s_current);
			if (hadGui) { s_key = null; s_click = null; s_typed = null; }
			Event.current = new Event();
		}

		static string TakeName() { string n = s_nextName; s_nextName = ""; return n; }
		public static void SetNextControlName(string name) { s_nextName = name; }
		public static string GetNameOfFocusedControl() { return s_focused; }
		public static void FocusControl(string name) { s_focused = name; }

		public static void Label(Rect r, string text) { TakeName(); s_current.Add("[Label] " + text); }
		public static void Label(Rect r, string text, GUIStyle style) { Label(r, text); }
		public static void Label(Rect r, Texture image) { TakeName(); s_current.Add("[Label] <" + (image != null ? image.name : "null") + ">"); }
		public static void Label(Rect r, GUIContent c) { Label(r, c.text); }
		public static void Label(Rect r, GUIContent c, GUIStyle style) { Label(r, c.text); }
		public static void Box(Rect r, string text) { TakeName(); s_current.Add("[Box] " + text); }

		static bool Clicked(string text)
		{
			if (s_click == null || s_click != text || !enabled) return false;
			s_click = null;
			changed = true;
			return true;
		}
		public static bool Button(Rect r, string text) { TakeName(); s_current.Add("[Button] " + text); return Clicked(text); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, text); }
		public static bool Button(Rect r, GUIContent c) { return Button(r, c.text); }
		public static bool Toggle(Rect r, bool value, string text) { return Toggle(r, value, text, null); }
		public static bool Toggle(Rect r, bool value, string text, GUIStyle style)
		{
			TakeName();
			bool v = Clicked(text) ? !value : value;
			s_current.Add("[Toggle] " + text + " = " + (v ? "on" : "off"));
			return v;
		}

		static string Field(string kind, string text, bool password)
		{
			string name = TakeName();
			// Every text control clears GUI.changed, so a click flagged by an earlier control is
			// lost once a field follows it. Unity only ever sets GUI.changed and leaves clearing
			// it to the caller.
			changed = false;
			if (s_typed != null && name == s_focused && enabled)
			{
				text = (text ?? "") + s_typed;
				s_typed = null;
				changed = true;
			}
			s_current.Add("[" + kind + (name != "" ? " " + name : "") + (name != "" && name == s_focused ? " *focused*" : "") + "] " + (password ? new string('*', (text ?? "").Length) : text));
			return text;
		}
		public static string TextField(Rect r, string text) { return Field("TextField", text, false); }
		/// <summary>
		/// The length limit is ignored here, while Unity's TextField cuts the text to max
		/// characters.
		/// </summary>
		public static string TextField(Rect r, string text, int max) { return Field("TextField", text, false); }
		public static string TextField(Rect r, string text, GUIStyle style) { return Field("TextField", text, false); }
		public static string TextArea(Rect r, string text) { return Field("TextArea", text, false); }
		public static string PasswordField(Rect r, string text, char mask) { return Field("PasswordField", text, true); }
		public static string PasswordField(Rect r, string text, char mask, int max) { return Field("PasswordField", text, true); }

		public static Rect Window(int id, Rect r, WindowFunction func, string title)
		{
			s_current.Add("[Window " + id + "] " + title);
			func(id);
			return r;
		}
		public static Rect Window(int id, Rect r, WindowFunction func, string title, GUIStyle style) { return Window(id, r, func, title); }
		public static void DragWindow() { }
		public static void DragWindow(Rect r) { }
		/// <summary>
		/// Returns the scroll position unchanged, so the view never scrolls.
		/// </summary>
		public static Vector2 BeginScrollView(Rect pos, Vector2 scroll, Rect view) { return scroll; }
		public static Vector2 BeginScrollView(Rect pos, Vector2 scroll, Rect view, bool h, bool v) { return scroll; }
		public static void EndScrollView() { }
	}
}
