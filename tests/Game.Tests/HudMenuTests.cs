using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs B8-B10 and B12: the field and house menus, the monthly quests, the tutorial's clicks.</summary>
	[Collection("game")]
	public class HudMenuTests
	{
		[Fact]
		public void FieldMenuPitchesTheTentShowsHelpAndReturnsHome()
		{
			var game = GameRun.InRoom();
			// Zone 10 is a field. The wait that follows gives the procedure time to swap the room
			// menu for the field menu.
			Managers.Procedure.ZoneChange(10, 0);
			game.Run("wait 0.2");
			Assert.True(UIManager.Inst.ngFieldMenu.gameObject.activeSelf);
			// Entering the field hides the room menu, and menu entry 5 stays hidden.
			Assert.False(UIManager.Inst.ngRoomMenu.gameObject.activeSelf || UIManager.Inst.ngFieldMenu.goMenus[5].activeSelf);
			// Entry 0 first asks with message 3002; only the OK press actually pitches the tent.
			game.Run("click UI Root/Camera/NGFieldMenu/goMenus0");
			Assert.Equal(StringDefine.Get(3002), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.1");
			Assert.True(GameField.IsTentActive);
			// While the tent is up, entry 1's button is disabled.
			Assert.False(UIManager.Inst.ngFieldMenu.goMenus[1].GetComponent<UIButton>().isEnabled);
			game.Run("click UI Root/Camera/NGFieldMenu/goMenus6");
			Assert.Equal("필드에서는 텐트를 치고 쉴 수 있습니다.", UIManager.Inst.ngHelper.labelHelp.text);
			// With the tent still up, OnMenu2 leaves the tent flag set. The flag is then cleared
			// by hand so the next OnMenu2 can ask, and OK returns to the room.
			game.Run("send UI Root/Camera/NGFieldMenu OnMenu2");
			Assert.True(GameField.IsTentActive);
			GameField.IsTentActive = false;
			game.Run("send UI Root/Camera/NGFieldMenu OnMenu2", "click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.3");
			Assert.Equal(typeof(GameRoom), Managers.Procedure.CurrentStateType);
		}

		[Fact]
		public void FieldPanelTabsEnableTheFieldsTheFamilyHasReached()
		{
			var game = GameRun.InRoom();
			NGFieldPanel panel = UIManager.Inst.ngFieldPanel;
			// With byStage1 at 3, the east tab enables items 0 and 1 but not item 3.
			Managers.FamilyData.byStage1 = 3;
			panel.SelectChanged(NGFieldPanel.BT.BT_EAST);
			Assert.True(panel.fieldItems[0].bEnable && panel.fieldItems[1].bEnable);
			Assert.False(panel.fieldItems[3].bEnable);
			Assert.Equal("MUI_schedulelmark02", panel.fieldItems[1].bossState.spriteName);
			// On the south tab item 0 is disabled, and its subtype is set from that tab's data to
			// 2.
			panel.SelectChanged(NGFieldPanel.BT.BT_SOUTH);
			Assert.False(panel.fieldItems[0].bEnable);
			Assert.Equal(2, panel.fieldItems[0].nSubType);
		}

		[Fact]
		public void HouseMenuZoomsAndGoesHome()
		{
			var game = GameRun.InRoom();
			// Zone 3 is the house, which shows the house menu instead of the room menu.
			Managers.Procedure.ZoneChange(3, 0);
			game.Run("wait 0.2");
			Assert.True(UIManager.Inst.ngHouseMenu.gameObject.activeSelf);
			game.Run("send UI Root/Camera/NGHouseMenu OnMenu2");
			Assert.Equal((byte)eHouseZoomState.ZoomOut, GameHouse.Inst.GetGameHouseCamera().byZoom);
			// OnMenu3 is sent twice, and the camera ends zoomed in.
			game.Run("send UI Root/Camera/NGHouseMenu OnMenu3", "send UI Root/Camera/NGHouseMenu OnMenu3");
			Assert.Equal((byte)eHouseZoomState.ZoomIn, GameHouse.Inst.GetGameHouseCamera().byZoom);
			// OnMenu1 leaves the house; the wait lets the state change back to GameRoom.
			game.Run("send UI Root/Camera/NGHouseMenu OnMenu1", "wait 0.2");
			Assert.Equal(typeof(GameRoom), Managers.Procedure.CurrentStateType);
		}

		[Fact]
		public void MonthlyScheduleListsTheMonthsQuestsByScheduleType()
		{
			var game = GameRun.InRoom();
			game.Run("send UI Root/Camera/NGStatus CalendarButton", "wait 0.5");
			// "show" prints each child with its component name in brackets and label text in
			// quotes. The checks below look for one schedule item, one rest item and one field
			// item.
			string shown = game.Run("show UI Root/Camera/NGMonthlySchedule/monthlyQuest");
			Assert.Contains("schedulePrefab(Clone) [NGScheduleItem]", shown);
			Assert.Contains("\"아르바이트\"", shown);
			Assert.Contains("scheduleRestPrefab(Clone) [NGScheduleItem]", shown);
			Assert.Contains("scheduleFieldPrefab(Clone) [NGFieldItem]", shown);
			Assert.Equal(3, UIManager.Inst.ngMonthlySchedule.monthlyQuest.transform.childCount);
			// After closing and reopening, the count is still 3, so reopening rebuilds the list
			// rather than adding to it.
			game.Run("click UI Root/Camera/NGMonthlySchedule/btnClose", "send UI Root/Camera/NGStatus CalendarButton", "wait 0.5");
			Assert.Equal(3, UIManager.Inst.ngMonthlySchedule.monthlyQuest.GetComponentsInChildren<NGScheduleItem>().Length + UIManager.Inst.ngMonthlySchedule.monthlyQuest.GetComponentsInChildren<NGFieldItem>().Length);
		}

		[Fact]
		public void TutorialClicksForwardToTheirPanels()
		{
			var game = GameRun.InRoom();
			// The tutorial step's child objects ending in "click" forward presses to the real
			// panels.
			game.Run("add UI Root/Camera/Tutorial TutorialStep09", "wait 0.1");
			string t = "UI Root/Camera/Tutorial/";
			game.Run("click " + t + "store_click");
			Assert.True(UIManager.Inst.ngShop.gameObject.activeSelf);
			// After use, the store click object can no longer be found, so it cannot be pressed a
			// second time.
			Assert.False(GameObject.Find("UI Root/Camera/Tutorial/store_click"));
			game.Run("click " + t + "itemtab_click");
			Assert.Equal(NGShop.eShopTab.Dress, UIManager.Inst.ngShop.curTab);
			game.Run("click " + t + "storeclose_click");
			Assert.False(UIManager.Inst.ngShop.gameObject.activeSelf);
			game.Run("click " + t + "objInventoryClick");
			Assert.True(UIManager.Inst.ngStorage.gameObject.activeSelf);
			game.Run("click " + t + "objInventoryClose");
			Assert.False(UIManager.Inst.ngStorage.gameObject.activeSelf);
			// The pet window is set up with InitPet first, so the tutorial's close click has an
			// open window to close.
			UIManager.Inst.ngPetPanel.InitPet();
			game.Run("click " + t + "objClosePetWnd");
			Assert.False(UIManager.Inst.ngPetPanel.gameObject.activeSelf);
			game.Run("click " + t + "objResult", "wait 0.3");
			// Server log entries are written as "main/sub" packet codes. Finishing the step must
			// send the tutorial-step completion packet.
			Assert.Contains((byte)IG.NETWORK.Packet.QUEST + "/" + (byte)IG.NETWORK.Packet.QUEST_COMPLETE_TUTORIAL_STEP, GameServerStandIn.GameServer.Current.Log);
		}
	}
}
