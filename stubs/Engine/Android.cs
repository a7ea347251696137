// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaRunnable).
// Each call is handed to the native-plugin stand-in set in AndroidJavaObject.Plugin; without one it is
// logged and answers the type's default. runOnUiThread runs its runnable, as the Android UI thread would.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		/// <summary>The native side: (class name, method, arguments) -> answer.</summary>
		public static Func<string, string, object[], object> Plugin;
		protected readonly string m_class;

		public AndroidJavaObject(string className, params object[] args) { m_class = className; }

		object Native(string method, object[] args)
		{
			if (method == "runOnUiThread" && args.Length == 1 && args[0] is AndroidJavaRunnable r) { r(); return null; }
			if (Plugin != null) return Plugin(m_class, method, args);
			Debug.Log("[Android] " + m_class + "." + method + "(" + string.Join(", ", args) + ")");
			return null;
		}

		public void Call(string method, params object[] args) { Native(method, args); }
		public T Call<T>(string method, params object[] args)
		{
			object r = Native(method, args);
			if (r == null) return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
			return r is T t ? t : (T)Convert.ChangeType(r, typeof(T));
		}
		public void CallStatic(string method, params object[] args) { Native(method, args); }
		public T CallStatic<T>(string method, params object[] args) { return Call<T>(method, args); }
		public T GetStatic<T>(string field)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_class + "." + field);
			return Call<T>("get:" + field);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
