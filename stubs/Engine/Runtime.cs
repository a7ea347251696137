// Stand-in for the Unity engine's runtime services (UnityEngine): Time, Screen, Debug, Application,
// SystemInfo, Input (keys from the host, a location service with a fixed position), PlayerPrefs in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }
		/// <summary>
		/// Here this equals unscaledTime, so it moves only when the host advances a frame, while
		/// Unity's realtimeSinceStartup counts wall-clock time.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = unscaledTime = 0f; timeScale = 1f; frameCount = 0; }
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt; unscaledTime += dt;
			deltaTime = dt * timeScale; time += deltaTime;
			frameCount++;
		}
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static bool showCursor = true;
		public static bool fullScreen;
		public static ScreenOrientation orientation = ScreenOrientation.Landscape;
	}
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static event Action<string, LogType> OnLog;
		static void Write(LogType t, object m)
		{
			string s = t == LogType.Log ? Convert.ToString(m) : "[" + t + "] " + m;
			lock (typeof(Debug)) Console.WriteLine(s);
			OnLog?.Invoke(Convert.ToString(m), t);
		}
		public static void Log(object m) { Write(LogType.Log, m); }
		/// <summary>
		/// The context object is ignored in these overloads; in Unity it lets the Editor console
		/// highlight that object.
		/// </summary>
		public static void Log(object m, Object ctx) { Write(LogType.Log, m); }
		public static void LogWarning(object m) { Write(LogType.Warning, m); }
		public static void LogWarning(object m, Object ctx) { Write(LogType.Warning, m); }
		public static void LogError(object m) { Write(LogType.Error, m); }
		public static void LogError(object m, Object ctx) { Write(LogType.Error, m); }
		public static void LogException(Exception e) { Write(LogType.Exception, e); }
		/// <summary>
		/// Both overloads draw nothing here, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		/// <summary>
		/// Does nothing here, while Unity pauses the Editor.
		/// </summary>
		public static void Break() { }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17
	}

	public enum SystemLanguage { Korean, English, Chinese, Japanese, Unknown }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool runInBackground;
		public static bool isPlaying = true;
		public static string loadedLevelName = "";
		public static int loadedLevel;
		public static string version = "1.0.0";
		public static readonly List<string> OpenedUrls = new List<string>();
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH");
				p = Path.GetFullPath(string.IsNullOrEmpty(p) ? "persistent" : p);
				Directory.CreateDirectory(p);
				return p.Replace('\\', '/');
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		/// <summary>
		/// Loads a level named from the index here, while Unity loads the scene at that build
		/// index.
		/// </summary>
		public static void LoadLevel(int index) { Engine.LoadLevel("Level" + index); }
		public static void Quit() { Debug.Log("[Engine] Application.Quit"); Engine.RequestQuit("quit"); }
		/// <summary>
		/// The address is only recorded and logged here, while Unity hands it to the browser or
		/// handling app.
		/// </summary>
		public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("[Engine] OpenURL " + url); }
		public static void CaptureScreenshot(string file)
		{
			// On the phone the name is always taken inside the persistent data folder.
			bool bPhone = platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
			string path = Path.IsPathRooted(file) && !bPhone ? file : Path.Combine(persistentDataPath, file.TrimStart('/'));
			// The saved image is a new Texture2D an eighth of the screen size, not the rendered
			// frame that Unity captures.
			var tex = new Texture2D(Screen.width / 8, Screen.height / 8);
			File.WriteAllBytes(path, tex.EncodeToPNG());
			Debug.Log("[Engine] screenshot " + path);
		}
	}
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class SystemInfo
	{
		public static string graphicsDeviceName = "Stand-in GPU";
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2, Menu = 319
	}
	public enum IMECompositionMode { Auto, On, Off }
	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

	public struct LocationInfo
	{
		public float latitude, longitude, altitude, horizontalAccuracy;
		public double timestamp;
	}

	/// <summary>The phone's location service: starts at once with the position of the host's setting
	/// (GAME_LOCATION "lat,lon", else a fixed point), Failed when the host turns it off.</summary>
	public class LocationService
	{
		public bool isEnabledByUser = true;
		public LocationServiceStatus status { get; private set; }
		public LocationInfo lastData { get; private set; }
		public void Start() { Start(10f, 10f); }
		public void Start(float accuracy, float distance)
		{
			if (!isEnabledByUser) { status = LocationServiceStatus.Failed; return; }
			string s = Environment.GetEnvironmentVariable("GAME_LOCATION") ?? "37.5665,126.9780";
			string[] p = s.Split(',');
			lastData = new LocationInfo { latitude = float.Parse(p[0], System.Globalization.CultureInfo.InvariantCulture), longitude = float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture), horizontalAccuracy = accuracy, timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
			status = LocationServiceStatus.Running;
		}
		public void Stop() { status = LocationServiceStatus.Stopped; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_held = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
		static readonly HashSet<int> s_mouseDown = new HashSet<int>();
		public static Vector3 mousePosition;
		public static IMECompositionMode imeCompositionMode;
		public static LocationService location = new LocationService();
		public static string inputString = "";

		internal static void Reset() { s_down.Clear(); s_held.Clear(); s_up.Clear(); s_mouseDown.Clear(); location = new LocationService(); }
		/// <summary>Host: the key is pressed and released within the next frame.</summary>
		public static void PressKey(KeyCode k) { s_down.Add(k); s_held.Add(k); s_up.Add(k); }
		internal static void EndFrame() { s_down.Clear(); s_held.Clear(); s_up.Clear(); s_mouseDown.Clear(); inputString = ""; }

		public static bool GetKeyDown(KeyCode k) { return s_down.Contains(k); }
		public static bool GetKey(KeyCode k) { return s_held.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return s_up.Contains(k); }
		/// <summary>
		/// Matches enum member names, so "space" works, but Unity key names such as "up" or "left
		/// shift" find nothing here.
		/// </summary>
		public static bool GetKeyDown(string k) { return s_down.Any(x => x.ToString().Equals(k, StringComparison.OrdinalIgnoreCase)); }
	}

	/// <summary>Preferences kept in a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_data;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Data
		{
			get
			{
				if (s_data == null)
				{
					s_data = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int i = line.IndexOf('\t');
							if (i > 0) s_data[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
						}
				}
				return s_data;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
		/// <summary>Host: forget what is in memory (a new run of the player reads the file again).</summary>
		public static void Reload() { s_data = null; }
		public static void SetString(string k, string v) { Data[k] = "s" + v; }
		public static void SetInt(string k, int v) { Data[k] = "i" + v; }
		public static void SetFloat(string k, float v) { Data[k] = "f" + v.ToString(System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string k) { return GetString(k, ""); }
		public static string GetString(string k, string def) { return Data.TryGetValue(k, out string v) && v[0] == 's' ? v.Substring(1) : def; }
		public static int GetInt(string k) { return GetInt(k, 0); }
		public static int GetInt(string k, int def) { return Data.TryGetValue(k, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : def; }
		public static float GetFloat(string k) { return GetFloat(k, 0f); }
		public static float GetFloat(string k, float def) { return Data.TryGetValue(k, out string v) && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : def; }
		public static bool HasKey(string k) { return Data.ContainsKey(k); }
		public static void DeleteKey(string k) { Data.Remove(k); }
		public static void Save()
		{
			File.WriteAllLines(FilePath, Data.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
		}
	}
}
