using System;
using System.IO;
using Runner;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Boots the game as the Runner does, in a fresh persistent folder, and runs Runner commands.</summary>
	public class GameRun
	{
		public readonly Host Host;

		public GameRun(RuntimePlatform platform = RuntimePlatform.Android, bool bFirstScene = true)
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", dir);
			NewProcess();
			Host = new Host(platform, true, bFirstScene);
		}

		/// <summary>The game's once-a-run statics as a new process has them.</summary>
		static void NewProcess()
		{
			NGMarketingEvent.eventFirst = true;
			MEventAttendance.eventFirst = true; MEventAttendance.eventActive = false;
			MEventPathImage.eventFirst = true; MEventPathImage.eventActive = false; MEventPathImage.eventBanner10.Clear();
			MEventReview.eventFirst = true; MEventReview.eventActive = false;
			MEventEnding.eventFirst = true; MEventEnding.eventActive = false;
			MEventFacebook.eventFirst = true; MEventFacebook.eventActive = false;
			MEventFriendInvite.eventFirst = true; MEventFriendInvite.eventActive = false;
			MEventSalesPromotion.eventFirst = true; MEventSalesPromotion.eventActive = false;
			MEventHelp.eventActive = false;
			SessionLogin.ID = SessionLogin.Password = string.Empty;
			NGRanking.szVisitButtonID = string.Empty;
			QuestManager.Instans.IsEnding = false;
			// 로그인 SDK의 화면: half a second here, not the user's three.
			NativePlugin.SignInSeconds = 0.5f;
		}

		/// <summary>An empty scene, for a component tried on its own.</summary>
		public static GameRun Empty()
		{
			return new GameRun(RuntimePlatform.Android, false);
		}

		/// <summary>Runs frames until the condition holds (false when the time runs out first).</summary>
		public bool WaitUntil(Func<bool> condition, float seconds = 10f)
		{
			for (float t = 0; t < seconds; t += Host.FrameTime)
			{
				if (condition()) return true;
				Host.Frame();
			}
			return condition();
		}

		/// <summary>Logs in as the phone's user does (the terms ticked, then the login button; a restart signs in by
		/// itself) and picks the first server group: ends in the room. Unless asked for, the event pop-ups count as seen this session.</summary>
		public void LoginToRoom(bool bEvents = false)
		{
			if (!bEvents) NGMarketingEvent.eventFirst = false;
			if (!Managers.bIsReStart)
			{
				Assert.True(WaitUntil(() => Managers.Audio._curBgAudioSrc.clip != null && Managers.Audio._curBgAudioSrc.clip.name == "BG_OPENING"), "login screen");
				Run("wait 0.2", "click UI Root/Camera/NGLogin/listenerAgreeCheck", "click UI Root/Camera/NGLogin/listenerKokaoLogin");
			}
			Assert.True(WaitUntil(() => GameObject.Find("UI Root/Camera/NGServerGroup/grid/ServerGroup1") != null), "server groups shown");
			Run("click UI Root/Camera/NGServerGroup/grid/ServerGroup1", "send UI Root/Camera/NGServerGroup OnSelect");
			Assert.True(WaitUntil(() => Managers.Procedure.CurrentStateType == typeof(GameRoom)), "in the room");
		}

		/// <summary>A new run logged in and in the room, after the given seconds more.</summary>
		public static GameRun InRoom(float seconds = 0.2f)
		{
			var game = new GameRun();
			game.LoginToRoom();
			game.Host.Wait(seconds);
			return game;
		}

		/// <summary>Runs the command lines; returns what the last "show" printed.</summary>
		public string Run(params string[] lines)
		{
			string shown = null;
			foreach (string l in lines) shown = Host.Run(l) ?? shown;
			return shown;
		}
	}
}
