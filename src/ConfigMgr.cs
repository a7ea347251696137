/*
 * Reads key=value settings into static fields. Each Read method parses the whole file again
 * through ReadSettings, so they work in any order and each sets only its own fields.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 설정: Resources "Config/Settings" (key=value lines): the forced session server, the admin session
/// and whether the web notice is skipped. This is the setting that points the game at a server.
/// </summary>
public static class ConfigMgr
{
	public static bool bAdminSession;
	public static bool bForcedServerLogin;
	public static string szForcedSessionServIP = string.Empty;
	public static int iForcedSessionServPort;
	public static bool bIgnoreWebNotice;
	public static string szPersistentDataPath = string.Empty;

	public static Dictionary<string, string> ReadSettings()
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		TextAsset text = Resources.Load("Config/Settings") as TextAsset;
		if (text != null)
			foreach (string line in text.text.Split('\n'))
			{
				// eq > 0 also skips lines that start with '='. A later duplicate key wins, and
				// Trim drops '\r', so "Port = 9000\r" gives key "Port" and value "9000".
				int eq = line.IndexOf('=');
				if (eq > 0 && !line.StartsWith("#")) dic[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
		return dic;
	}

	public static void ReadAdminSession()
	{
		Dictionary<string, string> dic = ReadSettings();
		string value;
		// A flag is true only for the exact value "1", so "true" or a missing key leaves it false.
		bAdminSession = dic.TryGetValue("AdminSession", out value) && value == "1";
		bIgnoreWebNotice = dic.TryGetValue("IgnoreWebNotice", out value) && value == "1";
	}

	public static void ReadForcedServerLogin()
	{
		Dictionary<string, string> dic = ReadSettings();
		string value;
		bForcedServerLogin = dic.TryGetValue("ForcedServerLogin", out value) && value == "1";
		if (dic.TryGetValue("ForcedSessionServIP", out value)) szForcedSessionServIP = value;
		// A value that doesn't parse sets the port to 0; a missing key keeps the old port.
		if (dic.TryGetValue("ForcedSessionServPort", out value)) int.TryParse(value, out iForcedSessionServPort);
	}

	public static void SetPersistentDataPath(string szPath)
	{
		szPersistentDataPath = szPath;
	}
}
