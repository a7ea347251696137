// Stand-in for the phone's native plugin (the Android activity behind AndroidJavaObject and the
// sign-in, billing and system SDKs it wraps). Each call is printed; the SDK answers the game as the
// real one would, through UnitySendMessage to the named object: sign-in starts with nobody signed in
// and, when asked, logs in the test user of the settings (or a guest), hands on that user's friends of the
// game-server stand-in's world and gives its token, billing is
// never paid, alerts and notices wait for the user's answer ("send").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class NativePlugin
{
	/// <summary>The alerts and dialogs shown so far (message texts), newest last.</summary>
	public static readonly List<string> Shown = new List<string>();

	static string Setting(string key, string def)
	{
		string file = Path.Combine(Resources.Root, "Config", "Settings.txt");
		if (File.Exists(file))
			foreach (string line in File.ReadAllLines(file))
				if (line.StartsWith(key + "=")) return line.Substring(key.Length + 1).Trim();
		return def;
	}

	/// <summary>Seconds the SDK's own sign-in screen takes before it answers.</summary>
	public static float SignInSeconds = 3f;

	/// <summary>UnitySendMessage: delivered on a later frame, as from the phone's thread.</summary>
	public static void UnitySendMessage(string obj, string method, string arg, float delay = 0f)
	{
		Engine.PostAfter(delay, () =>
		{
			GameObject go = GameObject.Find(obj);
			if (go != null) go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		});
	}

	static void Show(string kind, string text, string answer)
	{
		Shown.Add(text);
		Console.WriteLine("[Phone] " + kind + ": " + text + (answer != null ? "   (answer: " + answer + ")" : ""));
	}

	/// <summary>친구 목록: after the sign-in, the user's phone friends in the game-server stand-in's world (under the
	/// game's ids, channel 0's), each with her picture.</summary>
	static void SendFriends(string account)
	{
		string file = Path.Combine(AppContext.BaseDirectory, "GameServer", "world.json");
		if (!File.Exists(file)) return;
		UnitySendMessage("KakaoManager", "ClearFriends", "appFriends", SignInSeconds);
		using (JsonDocument world = JsonDocument.Parse(File.ReadAllText(file)))
		{
			JsonElement acc, friends;
			if (!world.RootElement.GetProperty("accounts").TryGetProperty(account, out acc) || !acc.TryGetProperty("friends", out friends)) return;
			// 폰 친구만 (friendType 1); a game-only friend is not in the phone's list.
			foreach (JsonElement f in friends.EnumerateArray())
				if (f.GetProperty("friendType").GetInt32() == 1) UnitySendMessage("KakaoManager", "AddAppFriends", string.Join(",", f.GetProperty("szUserID").GetString(), f.GetProperty("szFamilyName").GetString(), f.GetProperty("szImgUrl").GetString(), "0"), SignInSeconds);
		}
	}

	public static object Call(string cls, string method, object[] args)
	{
		string a0 = args.Length > 0 ? Convert.ToString(args[0]) : "";
		string a1 = args.Length > 1 ? Convert.ToString(args[1]) : "";
		switch (method)
		{
			case "CallTWInit":
				// 아직 아무도 로그인하지 않았다: the game shows its login menu.
				Console.WriteLine("[Phone] sign-in: ready, nobody signed in");
				UnitySendMessage("KakaoManager", "authentication", "ready");
				return null;
			case "CallTWLogin":
			{
				Console.WriteLine("[Phone] sign-in: " + method);
				string user = Setting("SdkTestUser", "tester01");
				UnitySendMessage("KakaoManager", "response_login", "{\"code\":\"01\",\"userId\":\"" + user + "\"}", SignInSeconds);
				SendFriends("000" + user);
				return null;
			}
			case "CallTWGuestLogin":
				Console.WriteLine("[Phone] sign-in: guest");
				UnitySendMessage("KakaoManager", "funGuest", null, SignInSeconds);
				return null;
			case "CallTokenCheck":
				Console.WriteLine("[Phone] sign-in: token");
				UnitySendMessage("KakaoManager", "TokenCheck", "token-" + Setting("SdkTestUser", "tester01") + ",1,1.0");
				return null;
			case "CallTWLogout":
				Console.WriteLine("[Phone] sign-out");
				UnitySendMessage("KakaoManager", "response_logout_aos", "{\"code\":\"01\"}");
				return null;
			case "CallDeviceID":
				return "device-" + Setting("SdkTestUser", "tester01");
			case "CallTWPurchseItem":
				Console.WriteLine("[Phone] billing: order " + a0 + " not paid");
				UnitySendMessage("KakaoManager", "response_purchase", "{\"code\":\"03\",\"orderId\":\"" + a0 + "\"}");
				return null;
			case "CallCheckGps":
				// 위치 설정: on unless the settings turn it off, then the phone asks the game to show its GPS-off box.
				UnitySendMessage("KakaoManager", "GpsCheckService", Setting("PhoneGps", "on") == "on" ? "true" : "check");
				return null;
			case "CallQuitAlter":
				Show("quit alert", a0, "send KakaoManager ResponseAlterOK QUIT");
				return null;
			case "CallResponseAlter":
				Show("alert", a0, "send KakaoManager ResponseAlter " + a1);
				return null;
			case "CallResponseAlterOK":
				Show("alert", a0, "send KakaoManager ResponseAlterOK " + a1);
				return null;
			case "CallNoticeMsgAlter":
				Show("notice", a0, "send KakaoManager onCheckNoticeDlg 0|1");
				return null;
			case "CallInlineWebView":
				Show("web view", a0, null);
				return null;
			default:
				Console.WriteLine("[Phone] " + method + "(" + string.Join(", ", args.Select(x => Convert.ToString(x))) + ")");
				return null;
		}
	}
}
