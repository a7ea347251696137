/*
 * Boots the game from its first scene and checks each step up to the room and beyond: the logo and
 * music, the downloaded list info and notices, the terms tick, the sign-in callbacks, desktop and
 * guest login, a lost connection, version checks, logout and zone changes. Most tests build a new
 * GameRun and then either wait through the boot or call LoginToRoom. The commands passed to Run
 * replay phone callbacks, clicks, keys and IMGUI input. Native dialogs and IMGUI windows are
 * checked through NativePlugin.Shown and GUI.Drawn, and WithWebFile changes one file the test
 * server reads for the length of a test.
 */
using System;
using System.IO;
using System.Linq;
using Runner;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs A1-A10: from the first scene through login to the room.</summary>
	[Collection("game")]
	public class StartTests
	{
		[Fact]
		public void BootShowsTheLogoThenPlaysTheOpeningMusicAndTicksTheRankTimers()
		{
			// A new GameRun starts from the first scene. One second later the login window is on
			// its logo step and the shader flag is set.
			var game = new GameRun();
			game.Run("wait 1");
			Assert.True(UIManager.Inst.ngLogin.gameObject.activeSelf);
			Assert.True(UIManager.Inst.ngLogin.goLoginState[(int)NGLogin.eLoginState.eJalberixLogo].activeSelf);
			Assert.True(Managers.bShaderInit);
			Assert.True(game.WaitUntil(() => Managers.Audio._curBgAudioSrc.isPlaying, 3f));
			Assert.Equal("BG_OPENING", Managers.Audio._curBgAudioSrc.clip.name);
			// Clearing the flag and cutting the rank timer to 0.1 s lets it run out within the 0.3
			// s wait, which sets bRankUpdate. The timer is then set back to 600 s.
			KakaoManager.bRankUpdate = false;
			KakaoManager.fRankTimer = 0.1f;
			game.Run("wait 0.3");
			Assert.True(KakaoManager.bRankUpdate);
			KakaoManager.fRankTimer = 600f;
		}

		[Fact]
		public void ListInfoIsReadAndAPastNoticeLeadsToTheLoginWhoseButtonSignsIn()
		{
			var game = new GameRun();
			// After the boot wait the list info has set the three values to 1, 0 and 3, and no
			// profile exists before the login click.
			game.Run("wait 4");
			Assert.Equal((1, 0, 3), (KakaoManager.Instance.iClientMinVersion, KakaoManager.Instance.iMarketReviewSrv, KakaoManager.Instance.iResourceVersion));
			Assert.Null(Managers.mProfile);
			// The agree tick has to come before the login click. The sign-in then fills the
			// profile with the test account's ID.
			game.Run("click UI Root/Camera/NGLogin/listenerAgreeCheck", "click UI Root/Camera/NGLogin/listenerKokaoLogin");
			Assert.True(game.WaitUntil(() => Managers.mProfile != null, 5f));
			Assert.Equal("000tester01", Managers.mProfile.szUserID);
		}

		/// <summary>
		/// Changes a file in the test server's web folder for the length of run. The old text is
		/// read first, and a null text deletes the file. The finally block writes the old text back
		/// even when run throws or the file was deleted. A missing file makes ReadAllText throw
		/// before anything is changed.
		/// </summary>
		static void WithWebFile(string name, string text, Action run)
		{
			string file = Path.Combine(GameServerStandIn.GameServer.Dir, "web", name);
			string keep = File.ReadAllText(file);
			if (text == null) File.Delete(file); else File.WriteAllText(file, text);
			try { run(); }
			finally { File.WriteAllText(file, keep); }
		}

		[Fact]
		public void ACurrentNoticeWaitsForThePlayerAndItsLinkOpens()
		{
			// The notice runs from a day ago to a day ahead, written as yyyyMMddHHmm, so the
			// current time always falls inside it.
			string now = DateTime.Now.AddDays(-1).ToString("yyyyMMddHHmm"), end = DateTime.Now.AddDays(1).ToString("yyyyMMddHHmm");
			WithWebFile("notice.xml", "<ROOT><NOTICE><FLAG>1</FLAG><TYPE>0</TYPE><DATESTART>" + now + "</DATESTART><DATEEND>" + end
				+ "</DATEEND><MESSAGE>Closed today</MESSAGE><LINK>http://web.game.example/news.html</LINK></NOTICE></ROOT>", () =>
			{
				var game = new GameRun();
				// The notice message opens as a native dialog and the game waits for the player:
				// one second later there is still no profile.
				Assert.True(game.WaitUntil(() => NativePlugin.Shown.LastOrDefault() == "Closed today", 5f));
				game.Run("wait 1");
				Assert.Null(Managers.mProfile);
				// Answer 1 opens the notice's link, and answer 0 ends the program.
				game.Run("send KakaoManager onCheckNoticeDlg 1");
				Assert.Equal("http://web.game.example/news.html", Application.OpenedUrls.Last());
				game.Run("send KakaoManager onCheckNoticeDlg 0");
				Assert.True(game.Host.Quit);
			});
		}

		[Fact]
		public void AListInfoThatCannotBeDownloadedRaisesTheQuitAlert()
		{
			// Deleting the list info bundle makes its download fail, which raises the quit alert
			// and leaves the download flag false.
			WithWebFile("listInfo_xml.assetbundle", null, () =>
			{
				var game = new GameRun();
				Assert.True(game.WaitUntil(() => NativePlugin.Shown.LastOrDefault() == StringDefine.PreString(4), 5f));
				Assert.False(KakaoManager.Instance.bDownloadListinfoXml);
			});
		}

		[Fact]
		public void LoginScreenNeedsTheAgreeTickAndOpensAndClosesTheTermsPage()
		{
			var game = new GameRun();
			game.Run("wait 0.1");
			string login = "UI Root/Camera/NGLogin/";
			// Without the tick the login click only shows a native message and stores no
			// agreement. After the tick the same click stores "true".
			game.Run("click " + login + "listenerKokaoLogin");
			Assert.Equal(StringDefine.Get(63), NativePlugin.Shown.Last());
			Assert.Equal("", PlayerPrefs.GetString("Agreement"));
			game.Run("click " + login + "listenerAgreeCheck");
			Assert.True(UIManager.Inst.ngLogin.sprAgreeCheck.gameObject.activeSelf);
			game.Run("click " + login + "listenerKokaoLogin");
			Assert.Equal("true", PlayerPrefs.GetString("Agreement"));

			// The terms text opens the terms page, and its URL is passed to the native side.
			game.Run("click " + login + "listenerAgreeText");
			Assert.True(UIManager.Inst.ngLogin.bOpenWeb && UIManager.Inst.ngLogin.goAgreeWeb.activeSelf);
			Assert.Equal(URLData.urlAgreement, NativePlugin.Shown.Last());
			// Escape closes the page and clears both web flags. The close button does the same for
			// the inline view.
			game.Run("key Escape");
			Assert.False(UIManager.Inst.ngLogin.bOpenWeb || UIManager.Inst.ngLogin.goAgreeWeb.activeSelf || UIManager.Inst.ngInlineWeb.bOpenWeb);
			game.Run("click " + login + "listenerAgreeText", "click " + login + "listenerWebBtnClose");
			Assert.False(UIManager.Inst.ngInlineWeb.bOpenWeb);

			// Shown is cleared so that the assertion sees only what the resume showed, which is
			// the terms page again.
			NativePlugin.Shown.Clear();
			UIManager.Inst.ngLogin.OnApplicationResume();
			game.Run("wait 0.3");
			Assert.Equal(URLData.urlAgreement, NativePlugin.Shown.Last());
			UIManager.Inst.ngLogin.LoginSuccess();
			Assert.False(UIManager.Inst.ngLogin.goLoginMenu.activeSelf);
			// 감춘 뒤 배경만 다시 그린 로그인 화면도 감출 수 있다.
			UIManager.Inst.ngLogin.Show(false);
			UIManager.Inst.ngLogin.DrawOnlyBG();
			UIManager.Inst.ngLogin.Show(false);
			Assert.False(UIManager.Inst.ngLogin.gameObject.activeSelf);
		}

		[Fact]
		public void SignInCallbacksFillTheProfileAndTheTokenStartsTheGame()
		{
			var game = new GameRun();
			var server = GameServerStandIn.GameServer.Start();
			// Game starts already in the log are counted first, so the last check sees exactly one
			// new start whatever earlier tests sent to the same server.
			int starts = server.Log.Count(l => l == (byte)IG.NETWORK.Packet.GAMESTART + "/0");
			game.LoginToRoom();
			game.Run("wait 0.5");
			// These messages replay the sign-in callbacks as comma-separated fields. MyInfo gives
			// ID, name and image URL, and SetRetinaDisplay gives the flag, the width and the
			// height.
			game.Run("send KakaoManager MyInfo u77,Olive,http://img.example/u77.png", "send KakaoManager SetChannelID 7",
				"send KakaoManager SetRetinaDisplay 1,640,960", "send KakaoManager UserCenter true", "send KakaoManager BBS true",
				"send KakaoManager ClearFriends appFriends", "send KakaoManager AddAppFriends f1,Ann,http://img.example/f1.png,1");
			Assert.Equal(("u77", "Olive", "http://img.example/u77.png"), (Managers.FamilyData.Userid, Managers.FamilyData.szName, Managers.FamilyData.Url));
			// Channel ID 7 is stored padded to three digits as "007".
			Assert.Equal("007", Managers.szTWChannelID);
			Assert.True(Managers.bRetinaDisplay && Managers.bUserCenter && Managers.bBBS);
			Assert.Equal((640f, 960f), (Managers.deviceWidthPoint, Managers.deviceHeightPoint));
			Assert.Equal("Ann", KakaoManager.Instance.dicAppFriends["f1"].szKakaoProfileName);
			// 한 번의 게임 시작: sent with the SDK's token once the game server is connected.
			Assert.Equal("token-tester01", KakaoManager.Instance.szToken);
			Assert.Equal(starts + 1, server.Log.Count(l => l == (byte)IG.NETWORK.Packet.GAMESTART + "/0"));
		}

		[Fact]
		public void DesktopLoginRefusesListedCharactersNeedsAPasswordAndReachesTheRoom()
		{
			var game = new GameRun(RuntimePlatform.WindowsPlayer);
			// On the desktop platform a login answer with code 01 brings up IMGUI window 20001.
			game.Run("wait 0.5", "send KakaoManager response_login {\"code\":\"01\",\"userId\":\"tester01\"}");
			Assert.True(game.WaitUntil(() => GUI.Drawn.Contains("[Window 20001] ")));
			// The text ab@c is refused as a whole and leaves the ID empty, while mira is accepted.
			game.Run("gui focus id", "gui type ab@c");
			Assert.Equal("", SessionLogin.ID);
			game.Run("gui type mira");
			Assert.Equal("mira", SessionLogin.ID);

			// The last effect is cleared so that a null afterwards shows that OK with an empty
			// password played no sound.
			Managers.Audio.szLastEffect = null;
			SessionLogin.Password = string.Empty;
			game.Run("gui click OK", "wait 0.3");
			Assert.Null(Managers.Audio.szLastEffect);

			// Return in the password field submits the login, and the server group list then
			// appears.
			game.Run("gui focus pw", "gui type pw1", "gui key return", "wait 0.5");
			Assert.Equal("pw1", SessionLogin.Password);
			Assert.True(game.WaitUntil(() => GameObject.Find("UI Root/Camera/NGServerGroup/grid/ServerGroup2") != null));
			// Choosing group 2 and then the toggle for server 2 enters the room, after which
			// nServerSelect reads 1.
			game.Run("click UI Root/Camera/NGServerGroup/grid/ServerGroup2", "send UI Root/Camera/NGServerGroup OnSelect");
			Assert.Equal(2, SessionLogin.sergroup);
			Assert.True(game.WaitUntil(() => GUI.Drawn.Contains("[Toggle] Server 2 = off")));
			game.Run("gui click Server 2");
			Assert.True(game.WaitUntil(() => Managers.Procedure.CurrentStateType == typeof(GameRoom)));
			Assert.Equal(1, Managers.nServerSelect);
			Assert.Equal("Anne", Managers.FamilyData.child.name);
		}

		[Fact]
		public void GuestButtonCreatesAnAccountKeepsItAndReachesTheRoom()
		{
			var game = new GameRun();
			// The guest button creates an account name that starts with guest, saves it in
			// PlayerPrefs under GuestAccount and signs in with it.
			game.Run("wait 3", "click UI Root/Camera/NGLogin/listenerAgreeCheck", "click UI Root/Camera/NGLogin/listenerGuestLogin");
			Assert.True(game.WaitUntil(() => PlayerPrefs.GetString("GuestAccount") != ""));
			string guest = PlayerPrefs.GetString("GuestAccount");
			Assert.StartsWith("guest", guest);
			Assert.Equal(guest, Managers.mProfile.szUserID);
			Assert.True(KakaoManager.bGuest);
			Assert.True(game.WaitUntil(() => GameObject.Find("UI Root/Camera/NGServerGroup/grid/ServerGroup1") != null));
			game.Run("click UI Root/Camera/NGServerGroup/grid/ServerGroup1", "send UI Root/Camera/NGServerGroup OnSelect");
			Assert.True(game.WaitUntil(() => Managers.Procedure.CurrentStateType == typeof(GameRoom)));
			Assert.Equal("Anne", Managers.FamilyData.child.name);
		}

		[Fact]
		public void ALostConnectionShowsTheExitWindowWhoseButtonRestarts()
		{
			var game = new GameRun();
			game.LoginToRoom();
			// Dropping the clients on the server side makes the client show element 0 of
			// objConnectPanel, the exit panel.
			GameServerStandIn.GameServer.Start().DropClients();
			Assert.True(game.WaitUntil(() => UIManager.Inst.ngConnect.gameObject.activeSelf && UIManager.Inst.ngConnect.objConnectPanel[0].activeSelf, 3f));
			// The instance is kept so the restart can be seen as a new instance replacing it.
			KakaoManager before = KakaoManager.Instance;
			game.Run("click UI Root/Camera/NGConnect/objBtnClick", "wait 0.1");
			Assert.False(UIManager.Inst.ngStatus.gameObject.activeSelf || UIManager.Inst.ngRoomMenu.gameObject.activeSelf);
			Assert.True(Managers.bIsReStart);
			Assert.False(UIManager.Inst.ngConnect.objConnectPanel[0].activeSelf);
			Assert.True(game.WaitUntil(() => KakaoManager.Instance != before));
			game.LoginToRoom();
			// 기다림 표시: a request shows the wait image until its answer.
			Managers.FamilyData.MainQuestReq();
			Assert.True(UIManager.Inst.ngConnect.objConnectPanel[1].activeSelf);
			game.Run("wait 0.3");
			Assert.False(UIManager.Inst.ngConnect.objConnectPanel[1].activeSelf);
			Managers.Packet.SendUserRoomPosX();
			Assert.False(UIManager.Inst.ngConnect.objConnectPanel[1].activeSelf);
			Managers.Packet.sendUserWarp();
			Managers.Packet.sendEndingReadSingleEnding("000tester01", "Anna");
			game.Run("wait 0.3");
			Assert.False(UIManager.Inst.ngConnect.objConnectPanel[1].activeSelf);
		}

		[Fact]
		public void VersionCheckShowsByCodeAndUpdateClosesIt()
		{
			var game = new GameRun();
			// Version code 04 selects type 1 and its message, and code 01 selects type 0. The
			// update call with 1 removes the window, which leaves the field null.
			game.Run("wait 0.2", "send KakaoManager CheckVersion 04");
			Assert.Equal(1, UIManager.Inst.ngVersionCheck.nType);
			Assert.Equal(StringDefine.Get(200221), UIManager.Inst.ngVersionCheck.labelMessage.text);
			game.Run("send KakaoManager CheckVersion 01");
			Assert.Equal(0, UIManager.Inst.ngVersionCheck.nType);
			game.Run("send KakaoManager CallUpdateAPP 1");
			Assert.Null(UIManager.Inst.ngVersionCheck);
		}

		[Fact]
		public void LogoutSignsOutAndLogsInAgainAndQuitEndsTheProgram()
		{
			var game = new GameRun();
			game.LoginToRoom();
			// Logout first asks for confirmation. Its OK sets both flags and clears the child's
			// ending ID.
			UIManager.Inst.ngOption.Show(true);
			game.Run("click UI Root/Camera/NGOption/goButtonLogout");
			Assert.Equal(StringDefine.Get(122), UIManager.Inst.ngOption.dlgText.text);
			game.Run("click UI Root/Camera/NGOption/goButtonOk");
			Assert.True(Managers.bLogout && Managers.bIsReStart);
			Assert.Equal(0, Managers.FamilyData.child.endingid);
			// After 2.5 s the room UI is gone and the procedure returns to SessionLogin, so the
			// same account can log in again.
			game.Run("wait 2.5");
			Assert.False(UIManager.Inst.ngStatus.gameObject.activeSelf);
			Assert.True(game.WaitUntil(() => Managers.Procedure.CurrentStateType == typeof(SessionLogin), 10f));
			game.LoginToRoom();
			// Answering the QUIT alert with OK ends the program.
			game.Run("send KakaoManager ResponseAlterOK QUIT");
			Assert.True(game.Host.Quit);
		}

		[Fact]
		public void ZoneChangeLoadsTheZoneSceneAndStateAndPlayTimeWarns()
		{
			var game = new GameRun();
			game.LoginToRoom();
			Assert.Equal("MyRoom", Application.loadedLevelName);
			Assert.Equal(2, Managers.Procedure.sCurZoneID);
			// Zone 3 floor 0 switches to the GameHouse state and its scene. Changing only the
			// floor to 1 keeps the state: bDontClear is set and the GameHouse component is still
			// present.
			Managers.Procedure.ZoneChange(3, 0);
			game.Run("wait 0.1");
			Assert.Equal(typeof(GameHouse), Managers.Procedure.CurrentStateType);
			Assert.Equal("PMO_House", Application.loadedLevelName);
			Managers.Procedure.ZoneChange(3, 1);
			Assert.True(Managers.Procedure.bDontClear);
			Assert.Equal(1, Managers.Procedure.byCurZoneFloorID);
			Assert.NotNull(Managers.Procedure.getComponent("GameHouse"));

			Assert.True(UIManager.Inst.ngChatting.gameObject.activeSelf);
			// SetGameAddiction sets the seconds played. 3600 + 3599 is 1:59:59, so the 1.2 s wait
			// crosses two hours and posts the first warning. 2:59:59 crosses three hours and posts
			// the second.
			Managers.Procedure.SetGameAddiction(3600 + 3599);
			game.Run("wait 1.2");
			Assert.Equal(StringDefine.Get(298), UIManager.Inst.ngChatting.listMessage.Last());
			Managers.Procedure.SetGameAddiction(3600 * 2 + 3599);
			game.Run("wait 1.2");
			Assert.Equal(StringDefine.Get(299), UIManager.Inst.ngChatting.listMessage.Last());
			// GetGameAddiction stays false until fGameAddictionTime is set to 5.
			Assert.False(Managers.Procedure.GetGameAddiction());
			Managers.Procedure.fGameAddictionTime = 5;
			Assert.True(Managers.Procedure.GetGameAddiction());
			// 4:59:59: the half hours played count, and 5:00 brings the last message.
			Managers.Procedure.SetGameAddiction(3600 * 4 + 3599);
			game.Run("wait 1.2");
			Assert.Equal((StringDefine.Get(301), 5f), (UIManager.Inst.ngChatting.listMessage.Last(), Managers.Procedure.fGameAddictionTime));
		}
	}
}
