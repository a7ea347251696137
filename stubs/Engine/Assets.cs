// Stand-in for the Unity engine's assets (UnityEngine): Resources (files under Resources,
// placeholder prefabs), TextAsset, Texture2D, AudioClip, WWW (real HTTP through HTTP_PROXY, and file://),
// AssetBundle, AsyncOperation. Missing art is a blank placeholder; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset(byte[] bytes) { m_bytes = bytes; }
		public TextAsset(string text) { m_bytes = System.Text.Encoding.UTF8.GetBytes(text); }
		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, PVRTC_RGBA4 = 33, ETC_RGB4 = 34 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		Color[] m_pixels;
		byte[] m_encoded;
		public TextureFormat format = TextureFormat.RGBA32;
		public Texture2D(int w, int h) : this(w, h, TextureFormat.RGBA32, false) { }
		public Texture2D(int w, int h, TextureFormat f, bool mipmap) { width = w; height = h; format = f; m_pixels = new Color[Math.Max(w * h, 0)]; }
		public Color[] GetPixels() { return (Color[])m_pixels.Clone(); }
		public Color[] GetPixels(int mip) { return GetPixels(); }
		public void SetPixels(Color[] c) { m_pixels = (Color[])c.Clone(); m_encoded = null; }
		public void SetPixels(Color[] c, int mip) { SetPixels(c); }
		public Color GetPixel(int x, int y) { return width == 0 || height == 0 ? Color.clear : m_pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * (width - 1) + 0.5f), (int)(v * (height - 1) + 0.5f)); }
		public void Apply() { }
		public void Apply(bool mip) { }
		public bool Resize(int w, int h) { width = w; height = h; m_pixels = new Color[w * h]; m_encoded = null; return true; }
		/// <summary>Takes the size from a PNG header and keeps the bytes (no decoding).</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			m_pixels = new Color[width * height];
			m_encoded = data;
			return true;
		}
		public byte[] EncodeToPNG() { return m_encoded ?? Png.Encode(width, height, m_pixels); }
	}

	/// <summary>A minimal PNG writer (RGBA, no filter) for screenshots and textures made in code.</summary>
	static class Png
	{
		public static byte[] Encode(int w, int h, Color[] px)
		{
			var raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < w; x++) { Color32 c = px[y * w + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var o = new MemoryStream();
			o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new MemoryStream();
			Be(ihdr, w); Be(ihdr, h); ihdr.Write(new byte[] { 8, 6, 0, 0, 0 });
			Chunk(o, "IHDR", ihdr.ToArray()); Chunk(o, "IDAT", z.ToArray()); Chunk(o, "IEND", new byte[0]);
			return o.ToArray();
		}
		static void Be(Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
		static void Chunk(Stream s, string type, byte[] data)
		{
			Be(s, data.Length);
			byte[] td = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(td);
			Be(s, (int)Crc(td));
		}
		static uint Crc(byte[] d)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in d) { c ^= b; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
			return ~c;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AsyncOperation : CustomYieldInstruction
	{
		public virtual bool isDone { get { return true; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public override bool keepWaiting { get { return !isDone; } }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		static string s_root;
		/// <summary>The Resources folder: the project's Resources copied beside the program, or GAME_RESOURCES.</summary>
		public static string Root
		{
			get
			{
				if (s_root == null)
				{
					s_root = Environment.GetEnvironmentVariable("GAME_RESOURCES");
					if (string.IsNullOrEmpty(s_root)) s_root = Path.Combine(AppContext.BaseDirectory, "Resources");
				}
				return s_root;
			}
			set { s_root = value; }
		}

		static string FindFile(string path)
		{
			string full = Path.Combine(Root, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			return Directory.GetFiles(dir, name + ".*").Where(f => !f.EndsWith(".prefab.txt") && Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f).FirstOrDefault();
		}

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string file = FindFile(path);
			if (file != null)
			{
				string ext = Path.GetExtension(file).ToLowerInvariant();
				Object o;
				if (ext == ".png" || ext == ".jpg") { var t = new Texture2D(1, 1); t.LoadImage(File.ReadAllBytes(file)); o = t; }
				else if (ext == ".wav" || ext == ".ogg" || ext == ".mp3") o = new AudioClip();
				else o = new TextAsset(File.ReadAllBytes(file));
				o.name = Path.GetFileName(path);
				return type == null || type.IsInstanceOfType(o) ? o : null;
			}
			string last = Path.GetFileName(path);
			Type mb = Engine.FindType(last);
			if (mb != null && typeof(MonoBehaviour).IsAssignableFrom(mb) && (type == null || type == typeof(GameObject) || type == typeof(Object)))
				return Placeholder.Prefab(path, mb);
			if (type == null) return null;
			Object blank;
			if (type == typeof(GameObject) || type == typeof(Object)) blank = Placeholder.Prefab(path, null);
			else if (typeof(Texture).IsAssignableFrom(type)) blank = new Texture2D(4, 4);
			else if (typeof(Component).IsAssignableFrom(type)) blank = Placeholder.Prefab(path, type).GetComponent(type);
			else blank = (Object)Activator.CreateInstance(type, true);
			if (blank != null) blank.name = last;
			return blank;
		}
		public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { asset = Load(path) }; }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { asset = Load<T>(path) }; }
		public static ResourceRequest LoadAsync(string path, Type t) { return new ResourceRequest { asset = Load(path, t) }; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		public static void UnloadAsset(Object o) { }
	}

	/// <summary>Placeholder prefabs: a GameObject with the component, its object fields filled with blank children.</summary>
	public static class Placeholder
	{
		const int MaxDepth = 4;

		internal static GameObject Prefab(string path, Type type)
		{
			var go = new GameObject(Path.GetFileName(path), true);
			var created = new List<Component>();
			if (type != null)
			{
				Component c = AddRaw(go, type, created);
				Fill(c, 0, new HashSet<Type> { type }, created);
				ApplyNote(path, go, c, created);
			}
			else ApplyNote(path, go, null, created);
			return go;
		}

		/// <summary>Adds a component filled like a placeholder prefab to a live object (the editor's part).</summary>
		public static Component AddFilled(GameObject go, Type type)
		{
			var created = new List<Component>();
			Component c = AddRaw(go, type, created);
			Fill(c, 0, new HashSet<Type> { type }, created);
			ApplyNote("UI/" + type.Name, go, c, created);
			foreach (Component x in created) Engine.ComponentAdded(x);
			return c;
		}

		static Component AddRaw(GameObject go, Type t, List<Component> created)
		{
			if (t == typeof(Transform)) return go.transform;
			var existing = go.GetComponent(t);
			if (existing != null && !(existing is Transform)) return existing;
			var c = (Component)Activator.CreateInstance(t, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			created.Add(c);
			return c;
		}

		/// <summary>"child/path" and "Type.member": the component of that type on the child (null when either is missing), and the member's name.</summary>
		static Component ChildComponent(GameObject go, string path, string typeMember, out string member)
		{
			GameObject on = path == "." ? go : Engine.FindPath(go, path, false);
			member = typeMember.Split('.')[1];
			return on != null ? on.GetComponent(Engine.FindType(typeMember.Split('.')[0])) : null;
		}

		/// <summary>The object at the path below go, made part by part where missing.</summary>
		static GameObject FindOrMake(GameObject go, string path)
		{
			foreach (string part in path.Split('/'))
				go = Engine.FindPath(go, part, false) ?? Child(go, part);
			return go;
		}

		static GameObject Child(GameObject parent, string name)
		{
			var go = new GameObject(name, true);
			go.m_asset = parent.m_asset;
			go.transform.m_parent = parent.transform;
			parent.transform.m_children.Add(go.transform);
			return go;
		}

		static Type Concrete(Type t)
		{
			if (t == typeof(UIWidget)) return typeof(UISprite);
			if (!t.IsAbstract) return t;
			if (t == typeof(Collider)) return typeof(BoxCollider);
			if (t == typeof(Renderer)) return typeof(MeshRenderer);
			return null;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type x = type; x != null && x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component) && x != typeof(object); x = x.BaseType)
				foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)) yield return f;
		}

		static object Make(Type t, GameObject owner, string name, int depth, HashSet<Type> chain, List<Component> created)
		{
			if (t == typeof(GameObject)) return Child(owner, name);
			if (typeof(Component).IsAssignableFrom(t))
			{
				Type ct = Concrete(t);
				if (ct == null || chain.Contains(ct) || depth >= MaxDepth) return null;
				Component c = AddRaw(Child(owner, name), ct, created);
				var next = new HashSet<Type>(chain) { ct };
				Fill(c, depth + 1, next, created);
				return c;
			}
			if (typeof(Texture).IsAssignableFrom(t)) return new Texture2D(4, 4) { name = name };
			if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(t);
			return null;
		}

		static void Fill(object target, int depth, HashSet<Type> chain, List<Component> created)
		{
			GameObject owner = (target as Component)?.gameObject;
			FillFields(target, owner, depth, chain, created, "");
		}

		static void FillFields(object target, GameObject owner, int depth, HashSet<Type> chain, List<Component> created, string prefix)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(target);
				if (typeof(Object).IsAssignableFrom(t))
				{
					// A reference hidden from the inspector is one the prefab cannot set: the code fills it.
					if ((v as Object) == null && f.GetCustomAttribute<HideInInspector>() == null) f.SetValue(target, Make(t, owner, prefix + f.Name, depth, chain, created));
				}
				else if (t == typeof(AnimationCurve))
				{
					// A curve the prefab would have drawn: a plain rise over two seconds.
					if (v == null || ((AnimationCurve)v).length == 0) f.SetValue(target, AnimationCurve.Linear(0f, 0f, 2f, 1f));
				}
				else if (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()) && v is Array a)
				{
					for (int i = 0; i < a.Length; i++)
						if ((a.GetValue(i) as Object) == null) a.SetValue(Make(t.GetElementType(), owner, prefix + f.Name + i, depth, chain, created), i);
				}
				else if (t.IsArray && v is Array pa && t.GetElementType().IsClass && t.GetElementType().IsSerializable && t.GetElementType() != typeof(string) && depth < MaxDepth)
				{
					for (int i = 0; i < pa.Length; i++)
					{
						if (pa.GetValue(i) == null && t.GetElementType().GetConstructor(Type.EmptyTypes) != null) pa.SetValue(Activator.CreateInstance(t.GetElementType()), i);
						if (pa.GetValue(i) != null) FillFields(pa.GetValue(i), owner, depth + 1, chain, created, prefix + f.Name + i + "_");
					}
				}
				else if (t.IsClass && t.IsSerializable && t != typeof(string) && !t.IsArray && !t.IsGenericType && t.Assembly != typeof(object).Assembly && depth < MaxDepth)
				{
					if (v == null && t.GetConstructor(Type.EmptyTypes) != null) { v = Activator.CreateInstance(t); f.SetValue(target, v); }
					if (v != null) FillFields(v, owner, depth + 1, chain, created, prefix + f.Name + "_");
				}
			}
		}

		/// <summary>The note beside the data: "field length" for arrays the code leaves null, "component Type [child]" for what the prefab carries, "inactive child" for a child it keeps off, "onclick child [Type.]Method" for a button bound to the prefab's script (or to the named script above the child), "empty field" (or "empty child Type.field") for a reference left unset, "ref field [child]" for a reference to the component on the root or a child ("ref child Type.field target" for one of a child's component), "onchange child Method" for a toggle bound to the prefab's script, "activate|deactivate toggle target" for a tab, "close child [target]" for a button that turns the prefab (or the target) off, "set child Type.member value" for a value of a component, "onfinished child Type.Method" for a tween's end, "message child Function" for a row's UIButtonMessage.</summary>
		static void ApplyNote(string path, GameObject go, Component main, List<Component> created)
		{
			string note = Path.Combine(Resources.Root, path + ".prefab.txt");
			if (!File.Exists(note)) return;
			foreach (string raw in File.ReadAllLines(note))
			{
				string[] p = raw.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (p.Length < 2 || p[0].StartsWith("#")) continue;
				if (p[0] == "inactive")
				{
					// "inactive child path": a child the prefab keeps switched off.
					GameObject off = Engine.FindPath(go, p[1], false);
					if (off != null) off.m_activeSelf = false;
				}
				else if (p[0] == "component")
				{
					// "component Type [child path]": on the root, or on the named child.
					Type t = Engine.FindType(p[1]);
					GameObject on = p.Length > 2 ? FindOrMake(go, p[2]) : go;
					if (t != null && on != null) { Component c = AddRaw(on, t, created); Fill(c, 1, new HashSet<Type> { t }, created); }
				}
				else if (p[0] == "empty" && p.Length > 2)
				{
					// "empty child/path Type.field": a reference of the child's component that the prefab leaves unset.
					Component c = ChildComponent(go, p[1], p[2], out string field);
					c?.GetType().GetField(field)?.SetValue(c, null);
				}
				else if (p[0] == "empty" && main != null)
				{
					// "empty field": a reference the prefab leaves unset.
					Fields(main.GetType()).FirstOrDefault(x => x.Name == p[1])?.SetValue(main, null);
				}
				else if (p[0] == "ref" && p.Length > 3)
				{
					// "ref child/path Type.field target/path": the child's component refers to the component on the target.
					GameObject to = Engine.FindPath(go, p[3], false);
					Component c = ChildComponent(go, p[1], p[2], out string field);
					FieldInfo f = c != null ? c.GetType().GetField(field) : null;
					if (f != null && to != null) f.SetValue(c, to.GetComponent(f.FieldType) ?? AddRaw(to, f.FieldType, created));
				}
				else if (p[0] == "ref" && main != null)
				{
					// "ref field [child path]": the reference is the component on the root, or on the named child.
					FieldInfo f = Fields(main.GetType()).FirstOrDefault(x => x.Name == p[1]);
					GameObject on = p.Length > 2 ? Engine.FindPath(go, p[2], false) : go;
					if (f != null && on != null) f.SetValue(main, on.GetComponent(f.FieldType) ?? AddRaw(on, f.FieldType, created));
				}
				else if ((p[0] == "activate" || p[0] == "deactivate") && p.Length > 2)
				{
					// "activate|deactivate toggle/path target/path": a tab toggle turns the target on (or off) with it.
					GameObject on = FindOrMake(go, p[1]), target = Engine.FindPath(go, p[2], false);
					AddRaw(on, typeof(UIToggle), created);
					UIToggledObjects t = (UIToggledObjects)AddRaw(on, typeof(UIToggledObjects), created);
					(p[0] == "activate" ? t.activate : t.deactivate).Add(target);
				}
				else if (p[0] == "close")
				{
					// "close child/path [target/path]": the child's button turns the prefab (or the target) off (NGUI's UIButtonActivate).
					GameObject on = FindOrMake(go, p[1]);
					UIButtonActivate b = (UIButtonActivate)AddRaw(on, typeof(UIButtonActivate), created);
					b.target = p.Length > 2 ? Engine.FindPath(go, p[2], false) : go;
					b.state = false;
				}
				else if (p[0] == "set" && p.Length > 3)
				{
					// "set child/path Type.member value": a number or flag the prefab gives the component on the child.
					Component c = ChildComponent(go, p[1], p[2], out string member);
					FieldInfo f = c != null ? c.GetType().GetField(member) : null;
					PropertyInfo pi = c != null && f == null ? c.GetType().GetProperty(member) : null;
					Type vt = f != null ? f.FieldType : pi != null ? pi.PropertyType : null;
					if (vt != null) (f != null ? (Action<object, object>)f.SetValue : pi.SetValue)(c, vt.IsEnum ? Enum.Parse(vt, p[3]) : Convert.ChangeType(p[3], vt, System.Globalization.CultureInfo.InvariantCulture));
				}
				else if (p[0] == "onfinished" && p.Length > 2)
				{
					// "onfinished child/path Type.Method": the child's tween calls that script on the child when it ends.
					GameObject on = Engine.FindPath(go, p[1], false);
					string[] tm = p[2].Split('.');
					if (on != null) on.GetComponent<UITweener>().onFinished.Add(new EventDelegate(on.GetComponent(Engine.FindType(tm[0])) as MonoBehaviour, tm[1]));
				}
				else if (p[0] == "message" && p.Length > 2)
				{
					// "message child/path Function" (. for the root): a UIButtonMessage that sends Function on a click; the code sets its target.
					GameObject on = p[1] == "." ? go : Engine.FindPath(go, p[1], false);
					if (on != null) ((UIButtonMessage)AddRaw(on, typeof(UIButtonMessage), created)).functionName = p[2];
				}
				else if (p[0] == "onchange" && p.Length > 2 && main is MonoBehaviour mbc)
				{
					// "onchange child/path Method": the child's toggle calls the prefab's script.
					GameObject on = Engine.FindPath(go, p[1], false);
					if (on != null) ((UIToggle)AddRaw(on, typeof(UIToggle), created)).onChange.Add(new EventDelegate(mbc, p[2]));
				}
				else if (p[0] == "onclick" && p.Length > 2 && main is MonoBehaviour mb)
				{
					// "onclick child/path Method" (. for the root): the child's button calls the prefab's script.
					GameObject on = p[1] == "." ? go : Engine.FindPath(go, p[1], false);
					// "Type.Method" calls the script of that type on the child or above it.
					MonoBehaviour target = mb;
					string method = p[2];
					if (method.Contains("."))
					{
						Type t = Engine.FindType(method.Split('.')[0]);
						method = method.Split('.')[1];
						for (Transform up = on != null ? on.transform : null; up != null && target == mb; up = up.parent)
							target = up.gameObject.GetComponent(t) as MonoBehaviour ?? mb;
					}
					if (on != null) ((UIButton)AddRaw(on, typeof(UIButton), created)).onClick.Add(new EventDelegate(target, method));
				}
				else if (main != null)
				{
					FieldInfo f = Fields(main.GetType()).FirstOrDefault(x => x.Name == p[0]);
					if (f != null && f.FieldType.IsArray)
					{
						Type et = f.FieldType.GetElementType();
						Array a = Array.CreateInstance(et, int.Parse(p[1]));
						for (int i = 0; i < a.Length; i++)
						{
							object e = typeof(Object).IsAssignableFrom(et) ? Make(et, go, f.Name + i, 1, new HashSet<Type> { main.GetType() }, created)
								: et.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(et) : null;
							if (e != null && !typeof(Object).IsAssignableFrom(et) && !et.IsValueType) FillFields(e, go, 1, new HashSet<Type> { main.GetType() }, created, f.Name + i + "_");
							if (e != null) a.SetValue(e, i);
						}
						f.SetValue(main, a);
					}
				}
			}
		}
	}

	public class AssetBundle : Object
	{
		public Object mainAsset { get; internal set; }
		public void Unload(bool all) { }
		public Object Load(string name) { return mainAsset; }
	}

	/// <summary>Real HTTP (the system proxy, HTTP_PROXY, is used) or file://, done on a worker thread.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static HttpClient s_http;
		static string s_proxy;
		/// <summary>The client for the proxy named in HTTP_PROXY now (none: direct).</summary>
		static HttpClient Client()
		{
			string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
			if (s_http == null || proxy != s_proxy)
			{
				s_proxy = proxy;
				var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
				if (handler.UseProxy) handler.Proxy = new System.Net.WebProxy(proxy);
				s_http = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) };
			}
			return s_http;
		}
		readonly Task m_task;
		byte[] m_bytes;
		Texture2D m_texture;
		public string url { get; private set; }
		public string error { get; private set; }

		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, WWWForm form) : this(url, form?.data) { }
		public WWW(string url, byte[] post)
		{
			this.url = url;
			HttpClient http = Client();
			m_task = Task.Run(async () =>
			{
				try
				{
					if (url.StartsWith("file://")) { m_bytes = File.ReadAllBytes(url.Substring(7)); return; }
					HttpResponseMessage r = post == null ? await http.GetAsync(url) : await http.PostAsync(url, new ByteArrayContent(post));
					m_bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; m_bytes = new byte[0]; }
			});
		}
		public bool isDone { get { return m_task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public override bool keepWaiting { get { return !isDone; } }
		public byte[] bytes { get { m_task.Wait(); return m_bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes ?? new byte[0]).TrimStart('\uFEFF'); } }
		public Texture2D texture
		{
			get
			{
				if (m_texture == null) { m_texture = new Texture2D(8, 8); m_texture.LoadImage(bytes); }
				return m_texture;
			}
		}
		public AssetBundle assetBundle { get { return new AssetBundle { mainAsset = new TextAsset(bytes ?? new byte[0]) }; } }
		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly List<string> m_fields = new List<string>();
		public void AddField(string k, string v) { m_fields.Add(Uri.EscapeDataString(k) + "=" + Uri.EscapeDataString(v)); }
		public void AddField(string k, int v) { AddField(k, v.ToString()); }
		public byte[] data { get { return System.Text.Encoding.UTF8.GetBytes(string.Join("&", m_fields)); } }
	}
}
