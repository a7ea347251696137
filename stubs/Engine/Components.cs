// Stand-in for the Unity engine's built-in components (UnityEngine): camera, colliders, rigidbody,
// renderers and materials (properties kept), text mesh, particle system, legacy Animation, audio.
// Nothing is drawn, simulated or played: each keeps the state the game reads back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// Unity gives null when no camera is tagged MainCamera; this stub falls back to any camera
		/// it finds.
		/// </summary>
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera") ?? FindObjectOfType<Camera>(); } }
		/// <summary>
		/// Unity gives the camera that is rendering now, often null outside rendering; this stub
		/// always gives main.
		/// </summary>
		public static Camera current { get { return main; } }
		public bool orthographic;
		public float orthographicSize = 1f;
		public float farClipPlane = 1000f;
		public float depth;
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);
		/// <summary>
		/// This ignores the camera's position, rotation and projection, unlike Unity: it only
		/// shifts by half the screen. A point (0, 0) on an 800×600 screen gives (400, 300).
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Unity gives the world-space box around the collider's shape; this stub gives a zero-size
		/// box at the transform's position.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider : Collider { public Vector3 center; public Vector3 size = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f; public float height = 2f; public int direction = 1; }
	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Unity gives null for a shader name it cannot find; this stub makes a new shader for any
		/// name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
		public Shader shader;
		public int renderQueue = 2000;
		public Material(Shader s) { shader = s; }
		public Material(Material m) { shader = m.shader; renderQueue = m.renderQueue; foreach (var kv in m.m_props) m_props[kv.Key] = kv.Value; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string n, Color c) { m_props[n] = c; }
		public Color GetColor(string n) { return m_props.TryGetValue(n, out object v) ? (Color)v : Color.white; }
		public void SetFloat(string n, float f) { m_props[n] = f; }
		public float GetFloat(string n) { return m_props.TryGetValue(n, out object v) ? (float)v : 0f; }
		public void SetTexture(string n, Texture t) { m_props[n] = t; }
		public Texture GetTexture(string n) { return m_props.TryGetValue(n, out object v) ? (Texture)v : null; }
	}

	public class Renderer : Component
	{
		Material[] m_materials = { new Material((Shader)null) };
		public bool enabled = true;
		public int sortingOrder;
		public Material material { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { m_materials = new[] { value }; } }
		public Material[] materials { get { return m_materials; } set { m_materials = value; } }
		/// <summary>
		/// This stub gives a unit box at the transform's position, not the box around the mesh as
		/// Unity does.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }
	public class LineRenderer : Renderer { }

	public class Font : Object
	{
		public int fontSize = 16;
		public Material material;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
		public int fontSize;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	public class ParticleSystem : Component
	{
		bool m_playing;
		public bool loop = true;
		public float duration = 1f;
		public bool playOnAwake = true;
		public bool isPlaying { get { return m_playing; } }
		public void Play() { m_playing = true; }
		public void Play(bool children) { Play(); }
		public void Stop() { m_playing = false; }
		public void Stop(bool children) { Stop(); }
		public void Clear() { }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1f, time, normalizedTime, weight;
		public WrapMode wrapMode;
		public bool enabled;
		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	/// <summary>Legacy animation: keeps its clips and which one plays; a non-looping clip stops after its length.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		string m_playing;
		float m_started;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public AnimationState this[string name] { get { return m_states.TryGetValue(name, out AnimationState s) ? s : null; } }
		public IEnumerator GetEnumerator() { return m_states.Values.ToList().GetEnumerator(); }
		public void AddClip(AnimationClip c, string name)
		{
			m_states[name] = new AnimationState { clip = c, name = name, wrapMode = c != null ? c.wrapMode : WrapMode.Default };
			if (clip == null) clip = c;
		}
		public AnimationClip GetClip(string name) { return m_states.TryGetValue(name, out AnimationState s) ? s.clip : null; }
		public bool Play() { return clip != null && Play(clip.name ?? ""); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
		{
			if (!m_states.ContainsKey(name) && clip != null && clip.name == name) AddClip(clip, name);
			if (!m_states.ContainsKey(name)) return false;
			m_playing = name; m_started = Time.time;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float t) { Play(name); }
		public void Stop() { m_playing = null; }
		public void Stop(string name) { if (m_playing == name) m_playing = null; }
		public void Sample() { }
		public bool isPlaying
		{
			get
			{
				if (m_playing == null) return false;
				AnimationState s = m_states[m_playing];
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
				return Time.time - m_started < s.length;
			}
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		bool m_playing;
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		public float time;
		public bool isPlaying { get { return m_playing; } }
		public void Play() { m_playing = clip != null; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { m_playing = false; }
		public void Pause() { m_playing = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float v) { }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}
}
