using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs G1-G3: the event pop-ups after logging in.</summary>
	[Collection("game")]
	public class EventTests
	{
		/// <summary>
		/// Root path of the event window; child windows are reached by appending "/attendance",
		/// "/pathImage" and so on.
		/// </summary>
		const string Events = "UI Root/Camera/NGMarketingEvent";

		/// <summary>
		/// Unlike GameRun.InRoom, this passes true to LoginToRoom, so eventFirst stays set and the
		/// pop-ups actually show. It fails if attendance is not active within 5 seconds.
		/// </summary>
		static GameRun InRoom()
		{
			var game = new GameRun();
			game.LoginToRoom(true);
			Assert.True(game.WaitUntil(() => UIManager.Inst.ngMarketingEvent.attendance.gameObject.activeSelf, 5f));
			return game;
		}

		[Fact]
		public void AttendanceStampsTheDaysAttendedAndTellsTodaysGift()
		{
			var game = InRoom();
			MEventAttendance attendance = UIManager.Inst.ngMarketingEvent.attendance;
			// Inactive cells in the grid are left out, so the count and the indexes below refer
			// only to the visible days.
			var cells = attendance.gridItem.GetComponentsInChildren<MEventAttendanceItem>().Where(c => c.gameObject.activeSelf).ToList();
			Assert.Equal(25, cells.Count);
			// Cells 1 and 2 are stamped and cell 3 is not, the boundary between days attended and
			// days to come.
			Assert.True(cells[1].spriteSuccess.gameObject.activeSelf && cells[2].spriteSuccess.gameObject.activeSelf);
			Assert.False(cells[3].spriteSuccess.gameObject.activeSelf);
			Assert.Equal("1일째 선물", cells[0].labelName.text);
			// The gift message box appears only some time after the window opens, so the test
			// polls for up to 2 seconds.
			Assert.True(game.WaitUntil(() => NGMessageBox.Inst.gameObject.activeSelf, 2f));
			Assert.Equal("3일 출석 선물: 지능 2", NGMessageBox.Inst.labelText.text);
			Assert.Equal("출석 이벤트가 25일 남았습니다.", attendance.labelRemain.text);
		}

		[Fact]
		public void BannersInsideTheirWindowCycleAreCachedAndOpenTheirLink()
		{
			var game = InRoom();
			// "Next" closes attendance and moves on to the banner window.
			game.Run("send " + Events + " Next");
			MEventPathImage banners = UIManager.Inst.ngMarketingEvent.pathImage;
			Assert.True(banners.gameObject.activeSelf);
			Assert.Equal(2, MEventPathImage.eventBanner10.Count);
			Assert.Equal("banner1.png", banners.uiTexture.mainTexture.name);
			Assert.Equal(2, banners.uiTexture.mainTexture.width);
			// Two "next" presses go banner1 → banner2 → banner1, showing the cycle wraps around at
			// the end of the list.
			game.Run("send " + Events + "/pathImage OnNextButton");
			Assert.Equal("banner2.png", banners.uiTexture.mainTexture.name);
			game.Run("send " + Events + "/pathImage OnNextButton");
			Assert.Equal("banner1.png", banners.uiTexture.mainTexture.name);
			// "Previous" steps back from banner1 to banner2, so the click opens banner2's link.
			game.Run("send " + Events + "/pathImage OnPreButton", "send " + Events + "/pathImage OnImageClick");
			Assert.Equal("http://web.game.example/sale.html", Application.OpenedUrls.Last());
			// The downloaded banner is stored as a temp file with the same bytes as the server's
			// web copy.
			Assert.True(TempFile.Read("banner2.png", out byte[] cached));
			Assert.Equal(File.ReadAllBytes(Path.Combine(GameServerStandIn.GameServer.Dir, "web", "banner2.png")), cached);

			// Clearing every cached Image and reloading must not add a banner request to the
			// server log. This shows LoadImage reads from the temp file instead of fetching again.
			var server = GameServerStandIn.GameServer.Start();
			int before = server.Log.Count(l => l.Contains("banner"));
			MEventPathImage.eventBanner10.ForEach(b => b.Image = null);
			UIManager.Inst.StartCoroutine(MEventPathImage.eventBanner10[0].LoadImage(null));
			game.Run("wait 0.2");
			Assert.NotNull(MEventPathImage.eventBanner10[0].Image);
			Assert.Equal(before, server.Log.Count(l => l.Contains("banner")));
		}

		[Fact]
		public void PopupsShowOnceASessionInTurn()
		{
			var game = InRoom();
			NGMarketingEvent events = UIManager.Inst.ngMarketingEvent;
			// Closing attendance opens the banner window next, and closing that opens the sales
			// promotion, one after another.
			game.Run("click " + Events + "/attendance/btnClose", "wait 0.1");
			Assert.True(events.pathImage.gameObject.activeSelf);
			game.Run("click " + Events + "/pathImage/btnClose", "wait 0.2");
			Assert.True(events.salesPromotion.gameObject.activeSelf);
			Assert.False(events.attendance.gameObject.activeSelf || events.pathImage.gameObject.activeSelf);
			// Yields null when the promotion table is missing, so the check fails instead of
			// throwing.
			Assert.Equal("체력 물약", MEventSalesPromotion.tbl != null ? Managers.table.m_tbl_Item[MEventSalesPromotion.tbl.dEReword1].szName : null);
			game.Run("send " + Events + " Next");
			Assert.False(events.gameObject.activeSelf);
			// Once the chain is done, the static flag is cleared and Show(true) refuses both
			// windows, limiting the pop-ups to once per session.
			Assert.False(NGMarketingEvent.eventFirst);
			Assert.False(events.attendance.Show(true));
			Assert.False(events.pathImage.Show(true));
		}
	}
}
