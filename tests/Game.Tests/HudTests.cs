/*
 * Checks the HUD status panel and the panels reached from it after a login, by driving a GameRun
 * with text commands ("show", "send", "click", "key", "wait") and then reading UIManager,
 * Managers, PlayerPrefs and server state. Each test builds its own run, mostly through
 * GameRun.InRoom. The tests share singletons such as UIManager.Inst, NGMessageBox.Inst and the
 * current GameServer, so the order of steps inside a test matters. The xUnit "game" collection
 * keeps these tests from running in parallel with others in that collection.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs B1-B12: the HUD, options and common panels, after logging in.</summary>
	[Collection("game")]
	public class HudTests
	{
		/// <summary>
		/// Scene path of the status panel, used as a prefix for clicks on its children and as the
		/// target of "send" commands, which name the path and then a member to invoke.
		/// </summary>
		const string Status = "UI Root/Camera/NGStatus";

		[Fact]
		public void HudShowsTheWorldsFamilyDateMoneyAndStats()
		{
			var game = GameRun.InRoom(1.2f);
			// The "show" command returns a text dump of the object tree under the path, with label
			// texts in double quotes.
			string shown = game.Run("show " + Status);
			foreach (string s in new[] { "12살", "3월", "Maria", "5,200", "150", "30/40", "145Cm 38Kg", "기사", "Mar" })
				Assert.Contains("\"" + s + "\"", shown);
			// Matching the object name and component together pins the stat name to that
			// particular label, not merely somewhere in the dump.
			Assert.Contains("otherData0_label [UILabel text=\"기력\"]", shown);
			// One tuple comparison checks three derived values against string table entries 604,
			// 215 and 642, so a failure reports all three at once.
			Assert.Equal((StringDefine.Get(604), StringDefine.Get(215), StringDefine.Get(642)), (Managers.FamilyData.child.HoroscopeName(), Managers.FamilyData.child.BodyType(), Managers.FamilyData.child.GetDietType()));
			// The login leaves VIP level 1, which shows as the sprite ending in 01; SetVIP(0)
			// swaps it to the 00 sprite directly, without a server round trip.
			Assert.Equal("MUI_vipIcon01", UIManager.Inst.ngStatus.goVIP.GetComponent<UIButton>().normalSprite);
			UIManager.Inst.ngStatus.SetVIP(0);
			Assert.Equal("MUI_vipIcon00", UIManager.Inst.ngStatus.goVIP.GetComponent<UIButton>().normalSprite);
		}

		[Fact]
		public void ActingPowerBelowTheMaximumCountsDownAndThenAPointComesBack()
		{
			// The run is created without logging in, so the world's refill period can be set
			// before the login reads it.
			var game = new GameRun();
			GameServerStandIn.GameServer.Current.world.actingRefillSec = 5;
			game.LoginToRoom();
			// The account starts below its maximum, which is what starts the countdown.
			Assert.Equal((30, 40), (NGStatus.ActingPower, NGStatus.MaxActingPower));
			float remain = NGStatus.RemainSec;
			// Right after login the remaining time must already be within one 5-second period.
			Assert.InRange(remain, 0.5f, 5f);
			game.Run("wait 0.5");
			// After a 0.5 s wait the countdown must have dropped by at least 0.3 s; the 0.2 s gap
			// leaves slack for frame timing.
			Assert.InRange(NGStatus.RemainSec, 0f, remain - 0.3f);
			// Waits up to 6 s, just over one period, for the point to come back.
			Assert.True(game.WaitUntil(() => NGStatus.ActingPower == 31, 6f));
			// At 31 of 40 the count is still below the maximum, so the countdown restarts near the
			// full 5 s.
			Assert.InRange(NGStatus.RemainSec, 4f, 5f);
		}

		[Fact]
		public void StatusButtonsOpenTheirPanelsAndCalendarIsClosedToGuests()
		{
			var game = GameRun.InRoom(1.2f);
			game.Run("send " + Status + " SystemButton");
			Assert.True(UIManager.Inst.ngOption.gameObject.activeSelf);
			game.Run("send " + Status + " RubyButton");
			Assert.True(UIManager.Inst.ngShop.gameObject.activeSelf);
			Assert.Equal(NGShop.eShopTab.Ruby, UIManager.Inst.ngShop.curTab);
			bool bClosed = false;
			// The close callback records that Escape closed the shop through its normal close
			// path, not just by hiding the object.
			UIManager.Inst.ngShop.callbackShopClose = () => bClosed = true;
			game.Run("key Escape");
			Assert.True(bClosed && !UIManager.Inst.ngShop.gameObject.activeSelf);
			game.Run("send " + Status + " GoldButton");
			// The gold button opens the shop with exactly one listed item, identified by its table
			// id.
			Assert.Equal(new[] { 5010018 }, UIManager.Inst.ngShop.panelShopItem.listItem.Select(i => i.tblItem.dwID));
			game.Run("click UI Root/Camera/NGShop/btnClose");
			Assert.False(UIManager.Inst.ngShop.gameObject.activeSelf);
			// The shop is a shared singleton, so the callback is cleared to keep later closes from
			// writing to this test's local.
			UIManager.Inst.ngShop.callbackShopClose = null;
			game.Run("click " + Status + "/goMail");
			Assert.True(UIManager.Inst.ngMail.gameObject.activeSelf);
			game.Run("key Escape");
			Assert.False(UIManager.Inst.ngMail.gameObject.activeSelf);
			// Run accepts several commands and executes them in order.
			game.Run("click " + Status + "/goMail", "click UI Root/Camera/NGMail/btnClose");
			Assert.False(UIManager.Inst.ngMail.gameObject.activeSelf);
			// Chat is hidden first, so the following check can only pass if ChatButton shows it.
			UIManager.Inst.ngChatting.SetVisibleChat(false);
			game.Run("send " + Status + " ChatButton");
			Assert.True(UIManager.Inst.ngChatting.gameObject.activeSelf);
			game.Run("send " + Status + " CalendarButton");
			Assert.True(UIManager.Inst.ngMonthlySchedule.gameObject.activeSelf);
			game.Run("send " + Status + " OnVIPInfo");
			Assert.True(UIManager.Inst.ngMessageBoxVIP.goVIPInfo.activeSelf);
			// The VIP info grid must be built with 9 entries.
			Assert.Equal(9, UIManager.Inst.ngMessageBoxVIP.Grid.transform.childCount);

			// With the guest flag set, the calendar button shows a message box with string 200214
			// instead of opening the schedule.
			KakaoManager.bGuest = true;
			game.Run("send " + Status + " CalendarButton");
			Assert.Equal(StringDefine.Get(200214), NGMessageBox.Inst.labelText.text);
			Assert.True(NGMessageBox.Inst.gameObject.activeSelf);
		}

		[Fact]
		public void OptionsKeepTheirTogglesAndSlidersAfterClosingAndReopening()
		{
			var game = GameRun.InRoom(1.2f);
			game.Run("send " + Status + " SystemButton");
			Assert.Equal("버전: v2.1.4", UIManager.Inst.ngOption.labelVersion.text);
			game.Run("click UI Root/Camera/NGOption/toggle2", "click UI Root/Camera/NGOption/toggle1");
			// After the two clicks, the first toggle must read off.
			Assert.False(UIManager.Inst.ngOption.toggle[0].value);
			// The slider value is set in code, and funcMusicVolume is sent afterwards to apply it
			// to the options.
			UIManager.Inst.ngOption.slider[0].value = 0.25f;
			game.Run("send UI Root/Camera/NGOption funcMusicVolume", "key Escape");
			Assert.False(UIManager.Inst.ngOption.gameObject.activeSelf);
			Assert.False(Managers.FamilyData.option.haloEffect);
			Assert.Equal(0.25f, Managers.FamilyData.option.musicVolume);
			// The volume is written both to the option data and to the "musicVolume" PlayerPrefs
			// key.
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("musicVolume"));
			// Reopening the options must show the stored toggle and slider values again.
			game.Run("send " + Status + " SystemButton");
			Assert.False(UIManager.Inst.ngOption.toggle[2].value);
			Assert.Equal(0.25f, UIManager.Inst.ngOption.slider[0].value);
		}

		[Fact]
		public void OptionButtonsOpenTheirPagesAndTheMessageToggleReachesTheServer()
		{
			var game = GameRun.InRoom(1.2f);
			game.Run("send " + Status + " SystemButton");
			string o = "UI Root/Camera/NGOption/";
			game.Run("click " + o + "goButton3");
			// Application.OpenedUrls records each URL opened; Last() is the one the click just
			// opened.
			Assert.Equal(URLData.urlTips, Application.OpenedUrls.Last());
			game.Run("click " + o + "goButton2");
			Assert.Equal(URLData.urlPrivacy, Application.OpenedUrls.Last());
			game.Run("click " + o + "goButton6");
			Assert.True(UIManager.Inst.ngCredit.gameObject.activeSelf);
			// Escape closes only the topmost page: the credits close first, the options stay open,
			// and a second Escape closes the options.
			game.Run("key Escape");
			Assert.False(UIManager.Inst.ngCredit.gameObject.activeSelf);
			Assert.True(UIManager.Inst.ngOption.gameObject.activeSelf);
			game.Run("key Escape");
			Assert.False(UIManager.Inst.ngOption.gameObject.activeSelf);
			game.Run("send " + Status + " SystemButton");
			// Start returns the server handle used to read account state.
			var server = GameServerStandIn.GameServer.Start();
			// The wait lets the toggle's request reach the server before the account is read.
			game.Run("click " + o + "goMsgRev", "wait 0.3");
			Assert.Equal(0, server.GetAccount("000tester01").kakaoMsg);
			PlayerPrefs.SetString("LastEdu", "3");
			// ClearLastSchedlue empties the "LastEdu" key rather than deleting it, so reading it
			// back gives "".
			UIManager.Inst.ngOption.ClearLastSchedlue();
			Assert.Equal("", PlayerPrefs.GetString("LastEdu"));
		}

		[Fact]
		public void MessageBoxCallsBackWithTheButtonPressed()
		{
			var game = GameRun.InRoom(1.2f);
			NGMessageBox.eMessageBoxType? got = null;
			NGMessageBox.Inst.Open("T", "question", NGMessageBox.eMessageBoxType.okeycancel, t => got = t);
			// The wait lets the box open before its label is read.
			game.Run("wait 0.1");
			Assert.Equal("question", NGMessageBox.Inst.labelText.text);
			// The cancel listener reports cancel to the callback and closes the box.
			game.Run("click UI Root/Camera/NGMessageBox/listenerCancel", "wait 0.1");
			Assert.Equal(NGMessageBox.eMessageBoxType.cancel, got);
			Assert.False(NGMessageBox.Inst.gameObject.activeSelf);
			// 앞의 상자가 답을 기다리는 중에 새 상자: the answer is the new box's alone.
			NGMessageBox.eMessageBoxType? first = null;
			NGMessageBox.Inst.Open("T", "question", NGMessageBox.eMessageBoxType.okeycancel, t => first = t);
			// This overload takes the callback before the type and adds custom button texts;
			// opening it replaces the pending callback, so only "got" is set and "first" stays
			// null.
			NGMessageBox.Inst.Open("T", "sure", t => got = t, NGMessageBox.eMessageBoxType.okeycancel, "Yes", "No");
			game.Run("wait 0.1");
			Assert.Equal("Yes", NGMessageBox.Inst.labelOK.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.1");
			Assert.Equal(NGMessageBox.eMessageBoxType.okey, got);
			Assert.Null(first);
		}

		[Fact]
		public void VipLevelUpShowsTheMessageWithFireworks()
		{
			var game = GameRun.InRoom();
			// After login the VIP level reaches 1 within 3 s.
			Assert.True(game.WaitUntil(() => Managers.FamilyData.nVIPLevel == 1, 3f));
			Assert.False(UIManager.Inst.ngMessageBoxVIP.gameObject.activeSelf);
			// Clicking the VIP icon object does not open the VIP box; only the OnVIPInfo message
			// does.
			game.Run("click " + Status + "/goVIP");
			Assert.False(UIManager.Inst.ngMessageBoxVIP.gameObject.activeSelf);
			game.Run("send " + Status + " OnVIPInfo");
			// The ruby line is string 2007008 formatted with 1200.
			Assert.Equal(string.Format(StringDefine.Get(2007008), 1200), UIManager.Inst.ngMessageBoxVIP.labelRuby.text);
			game.Run("click UI Root/Camera/NGMessageBoxVIP/listenerOK");
			// The server pushes a VIP level-up to level 3; the one-second wait lets the client
			// handle it and build the message.
			GameServerStandIn.GameServer.Current.Push("000tester01", IG.NETWORK.Packet.MYINFO, IG.NETWORK.Packet.MYINFO_VIPLEVEL, new revPck_VIPLevel { byVIPLevel = 3, nRubyPayment = 5000 });
			game.Run("wait 1");
			Assert.Equal(StringDefine.Get(2007013), UIManager.Inst.ngMessageBoxVIP.labelText2.text);
			// The true argument also counts inactive children, so all four firework animations are
			// found.
			Assert.Equal(4, UIManager.Inst.ngMessageBoxVIP.GetComponentsInChildren<UISpriteAnimationEx>(true).Length);
			Assert.True(UIManager.Inst.ngMessageBoxVIP.goVIPMsgBox.activeSelf);
			game.Run("click UI Root/Camera/NGMessageBoxVIP/listenerOK");
			Assert.False(UIManager.Inst.ngMessageBoxVIP.gameObject.activeSelf);
		}

		[Fact]
		public void EscapeAnswersTheBoxThenClosesTheCouponPageThenTheOptions()
		{
			var game = GameRun.InRoom(1.2f);
			game.Run("send " + Status + " SystemButton");
			UIManager.Inst.ngCoupon.Show(true);
			game.Run("wait 0.1");
			// The coupon page is shown through the native plugin with the account id and an ostype
			// in the query.
			Assert.StartsWith(URLData.urlCoupon + "?uaid=000tester01&ostype=2", NativePlugin.Shown.Last());
			game.Run("key Escape");
			Assert.False(UIManager.Inst.ngCoupon.gameObject.activeSelf);
			Assert.True(UIManager.Inst.ngOption.gameObject.activeSelf);
			NGMessageBox.eMessageBoxType? got = null;
			NGMessageBox.Inst.Open("T", "question", NGMessageBox.eMessageBoxType.okeycancel, t => got = t);
			// With a message box open, Escape answers it as cancel and leaves the options open
			// below it.
			game.Run("wait 0.1", "key Escape", "wait 0.1");
			Assert.Equal(NGMessageBox.eMessageBoxType.cancel, got);
			Assert.True(UIManager.Inst.ngOption.gameObject.activeSelf);
			game.Run("key Escape");
			Assert.False(UIManager.Inst.ngOption.gameObject.activeSelf);
		}

		[Fact]
		public void FamilyPointPastAThresholdLiftsTheLockAndShowsContentOpened()
		{
			var game = GameRun.InRoom(1.2f);
			Assert.False(NGContentOpen.IsOpenByType(NGContentOpen.OpenType.ChangeDressUp));
			// GameObject.Find returns only active objects, so this finds the calendar's lock while
			// it is shown.
			Assert.NotNull(GameObject.Find(Status + "/CalendarObj/Lock (2_200)"));
			game.Run("click " + Status + "/CalendarObj");
			// While locked, clicking the calendar does not open the schedule.
			Assert.False(UIManager.Inst.ngMonthlySchedule.gameObject.activeSelf);
			// Setting the family point to 250 on the server must pass the lock, as the checks
			// below show.
			GameServerStandIn.GameServer.Start().SetFamilyPoint("000tester01", 250f);
			// Waits up to 6 s for the content-open notice to arrive and show.
			Assert.True(game.WaitUntil(() => UIManager.Inst.ngContentOpen.gameObject.activeSelf, 6f));
			Assert.Equal("Dress up", UIManager.Inst.ngContentOpen.labelMessage.text);
			Assert.True(NGContentOpen.IsOpenByType(NGContentOpen.OpenType.ChangeDressUp));
			// 보이는 잠금이 사라지고 달력이 열린다.
			Assert.True(game.WaitUntil(() => GameObject.Find(Status + "/CalendarObj/Lock (2_200)") == null, 3f));
			game.Run("click " + Status + "/CalendarObj");
			Assert.True(UIManager.Inst.ngMonthlySchedule.gameObject.activeSelf);
		}

		[Fact]
		public void PrayRollsFreeThenAskedForRubyGoesToTheShop()
		{
			var game = GameRun.InRoom(1.2f);
			NGPray pray = UIManager.Inst.ngPray;
			pray.wEndingIndex = 3;
			// With wEndingIndex set to 3, the first try is free and fills the grid with three
			// rewards.
			pray.OnClickTryAgain();
			Assert.True(game.WaitUntil(() => pray.gameObject.activeSelf && pray.grid.transform.childCount == 3, 3f));
			// Each reward's name carries a number from character 11 onward, which must be in
			// 1..10.
			Assert.All(pray.grid.GetComponentsInChildren<RewardAbility>(), r => Assert.InRange(int.Parse(r.name.Substring(11)), 1, 10));
			// After 1.2 s the result view shows.
			game.Run("wait 1.2");
			Assert.True(pray.goResult.activeSelf);
			// A second try asks for ruby with string 1082; OK goes to the ruby shop tab and closes
			// the prayer panel.
			pray.OnClickTryAgain();
			Assert.Equal(StringDefine.Get(1082), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.1");
			Assert.Equal(NGShop.eShopTab.Ruby, UIManager.Inst.ngShop.curTab);
			Assert.True(UIManager.Inst.ngShop.gameObject.activeSelf);
			Assert.False(pray.gameObject.activeSelf);
		}
	}
}
