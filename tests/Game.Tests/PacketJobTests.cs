/*
 * Drives the client's packet handlers against the in-process GameServer after login. Tests either
 * call senders on Managers.Packet (directly or through "call Managers PacketHandler..." commands)
 * or have the server Push a packet by main and sub code. Each step then waits briefly so the reply
 * is handled before inventory, family data, UI and server account state are checked.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using P = IG.NETWORK.Packet;

namespace Game.Tests
{
	/// <summary>Jobs H1-H4: the packet handler's parsers and senders against the stand-in.</summary>
	[Collection("game")]
	public class PacketJobTests
	{
		/// <summary>
		/// Returns the first inventory item in the slot, or null when the slot is empty, which the
		/// tests assert with Null.
		/// </summary>
		static EquipItem Slot(int slot)
		{
			return EntityMgr.Instance.playerInventory.InvenList.FirstOrDefault(i => i.sSlot == slot);
		}

		[Fact]
		public void InventoryArrivesAndAMoveBreakAndUseChangeIt()
		{
			var game = GameRun.InRoom();
			Assert.Equal(3, EntityMgr.Instance.playerInventory.InvenCount);
			Assert.Equal(6200200, Slot(1).dwItemID);
			NGStorage storage = UIManager.Inst.ngStorage;
			storage.SetSelectItem_EquipItem(eSlotType.invenType, Slot(1));
			// Moves item 6200200 from slot 1 to slot 7; the moved item must also drop out of the
			// storage selection.
			game.Run("call Managers PacketHandler.SendItemPckMove 0 1 6200200 0 7 6200200", "wait 0.3");
			Assert.Null(Slot(1));
			Assert.Null(storage.selectItem.GetEquipItem());
			Assert.Equal(6200200, Slot(7).dwItemID);
			// Slot 0 already holds another item, so this move is refused and the item stays in
			// slot 7.
			game.Run("call Managers PacketHandler.SendItemPckMove 0 7 6200200 0 0 6200200", "wait 0.3");
			Assert.Equal(6200200, Slot(7).dwItemID);

			// Breaking 2 of slot 2's stack must leave 3.
			Managers.Packet.sendItemBreak(new sendPck_ItemBreak { sSlot = 2, nItemID = 5020004, sCount = 2 });
			game.Run("wait 0.3");
			Assert.Equal(3, Slot(2).sItemCount);
			storage.SetSelectItem_EquipItem(eSlotType.invenType, Slot(0));
			// Using the stack in slot 0 lowers it to 2, keeps the same object selected and raises
			// ability 1 to 135.
			game.Run("call Managers PacketHandler.sendItemUse 0 5010017 0", "wait 0.3");
			Assert.Equal(2, Slot(0).sItemCount);
			Assert.Same(Slot(0), storage.selectItem.GetEquipItem());
			Assert.Equal(135, Managers.FamilyData.child.ability.GetAbility(1));
		}

		[Fact]
		public void BuffStatusFamilyPointLeaveAndReCreateUpdateTheFamily()
		{
			var game = GameRun.InRoom();
			var server = GameServerStandIn.GameServer.Start();
			// Type 1 adds buffs 9 and 4; the type-2 packet for buff 9 sets that buff's data to 5
			// instead of adding a third entry.
			server.Push("000tester01", P.MYINFO, P.MYINFO_BUFF, new revPck_MyInfoBuff { byType = 1, byCnt = 3, dwBuffID = 9 });
			server.Push("000tester01", P.MYINFO, P.MYINFO_BUFF, new revPck_MyInfoBuff { byType = 1, byCnt = 1, dwBuffID = 4 });
			server.Push("000tester01", P.MYINFO, P.MYINFO_BUFF, new revPck_MyInfoBuff { byType = 2, byCnt = 5, dwBuffID = 9 });
			// The status update carries this client's own socket id, so it applies to the player's
			// child.
			server.Push("000tester01", P.CHARACTER, P.CHARACTER_STATUSUPDATE, new revPck_CharacterStatusUpdate { dwSID = EntityMgr.Instance.MySocketID, dwHeight = 150, sStress = 7, bySick = 1, byBad = 2, byLove = 3 });
			game.Run("wait 0.3");
			Assert.Equal(new[] { 4, 9 }, Managers.FamilyData.child.buffList.Select(b => b.buffID));
			Assert.Equal(5, Managers.FamilyData.child.buffList[1].data);
			Assert.Equal((1, 2, 3), (Managers.FamilyData.child.Disease, Managers.FamilyData.child.Misdeed, Managers.FamilyData.child.Love));
			// Stress lands in ability 5, and the sick flag sets the character state to "sick".
			Assert.Equal(7, Managers.FamilyData.child.ability.GetAbility(5));
			Assert.Equal("sick", EntityMgr.Instance.GetEntityMySelf().szCharacterState);
			Managers.Packet.sendPckCharacterLeave();
			// byNameLen gives the name's length, 4 for "Zoey".
			Managers.Packet.sendPckCharacterReCreate(new sendPck_CharacterReCreate { byNameLen = 4, szName = "Zoey" });
			game.Run("wait 0.3");
			Assert.Contains("1/10", server.Log);
			// After re-creating, the child takes the server character's ucid, the new name and age
			// 10.
			Assert.Equal(GameServerStandIn.GameServer.Current.world.accounts["000tester01"].character.ucid, Managers.FamilyData.child.ucid);
			Assert.Equal(("Zoey", 10), (Managers.FamilyData.child.name, Managers.FamilyData.child.age));
		}

		[Fact]
		public void DayIndexMovesTheHudDateAndAScheduleCostsItsGold()
		{
			var game = GameRun.InRoom();
			// The day index counts days from January 2, 1210: day 72 is day-of-year 74, which
			// after January's 31 and February's 28 is March 15.
			Managers.Packet.sendDayIndex(new sendPck_DayIndex { dwDayIndex = 72 });
			game.Run("wait 1.5");
			Assert.Equal(new DateTime(1210, 3, 15), Managers.FamilyData.child.curDate);
			// The HUD's third label shows the day of the month.
			Assert.Equal("15", UIManager.Inst.ngStatus.uiLabel[2].text);
			// 생일: the age update's character carries the day's date.
			Managers.Packet.sendScheduleUpdateAge();
			game.Run("wait 0.3");
			Assert.Equal(new DateTime(1210, 3, 15), Managers.FamilyData.child.curDate);
			Managers.Packet.sendDayIndex(new sendPck_DayIndex { dwDayIndex = 0 });
			game.Run("wait 0.3");
			// Day 0 maps back to January 2.
			Assert.Equal(new DateTime(1210, 1, 2), Managers.FamilyData.child.curDate);
			// 12월에 한 대화: it counts all that December.
			Managers.FamilyData.child.communicationDate = new DateTime(1210, 12, 5);
			Managers.Packet.sendDayIndex(new sendPck_DayIndex { dwDayIndex = 351 });
			game.Run("wait 0.3");
			Assert.Equal(new DateTime(1210, 12, 19), Managers.FamilyData.child.curDate);
			Assert.True(Managers.FamilyData.child.bCommunication);

			int gold = Managers.FamilyData.gold;
			// The schedule request costs 100 gold, which is also recorded as a cost of -100.
			Managers.Packet.sendReqSchedule(new sendPck_ProgressReq { byType = 1, byKind = 2 });
			game.Run("wait 0.3");
			Assert.Equal(gold - 100, Managers.FamilyData.gold);
			Assert.Equal(-100, Managers.scheduleDialog.lastProgress.nCost);
			// The pushed progress check takes a further 50, for 150 in all.
			GameServerStandIn.GameServer.Start().Push("000tester01", P.SCHEDULE, P.SCH_PROGRESS_CHECK, new revPck_ScheduleProgressCheck { byResult = 1, byType = 2, byKind = 1 });
			game.Run("wait 0.3");
			Assert.Equal(gold - 150, Managers.FamilyData.gold);
		}

		[Fact]
		public void NameChecksAnswerTakenForAnExistingNameAndFreeForANewOne()
		{
			var game = GameRun.InRoom();
			// The first argument is the name's length; "Olive" already exists, so the result is 1
			// and string 1405 is shown.
			Managers.Packet.sendFamilyDupCheck(5, "Olive");
			game.Run("wait 0.3");
			Assert.Equal(1, UIManager.Inst.ngCreate.byNameResult);
			Assert.Equal(StringDefine.Get(1405), NGMessageBox.Inst.labelText.text);
			// "Zoey" is free, so the result is 0.
			Managers.Packet.sendCharacterDupcheck(4, "Zoey");
			game.Run("wait 0.3");
			Assert.Equal(0, UIManager.Inst.ngCreate.byNameResult);
		}

		[Fact]
		public void EndingPacketsStartTheEndingAndTheSceneGoesBackToTheStart()
		{
			var game = GameRun.InRoom();
			var server = GameServerStandIn.GameServer.Start();
			// 17살의 생일 다음 달 1일: 18살, 엔딩 스케줄.
			server.world.accounts["000tester01"].character.byAge = 17;
			Managers.FamilyData.child.curDate = new DateTime(1210, 6, 1);
			Managers.Packet.AgeCheck();
			// The temporary start carries ending 203 and score 700; the start that follows
			// switches to the final ending.
			server.Push("000tester01", P.ENDING, P.ENDING_TEMP_START, new revPck_Ending { wEndingId = 203, nTotalScore = 700 });
			server.Push("000tester01", P.ENDING, P.ENDING_START, new sendPck_Byte());
			game.Run("wait 0.3");
			Assert.Equal(18, Managers.FamilyData.child.age);
			Assert.Equal(203, Managers.FamilyData.child.endingid);
			Assert.Equal(700, Managers.FamilyData.child.nTotalScore);
			Assert.True(GameRoom.Inst.bEndingStart);
			Assert.True(UIManager.Inst.bEndingSequences);
			Assert.True(Managers.FamilyData.bIsEndDirect && !Managers.FamilyData.bIsTempEnding);
			Assert.True(UIManager.Inst.ngEndingResult.gameObject.activeSelf);

			// The scene packet ends ending mode and returns through the start scene to the room.
			server.Push("000tester01", P.ENDING, P.ENDING_SCENE, new sendPck_Byte());
			game.Run("wait 0.3");
			Assert.False(Managers.FamilyData.bEndingMode);
			// 시작 장면에서 방으로; 엔딩 시퀀스는 UIManager 의 하나뿐.
			Assert.True(game.WaitUntil(() => AssetBundleManager.Instance.curScene == "MyRoom" && Managers.Procedure.CurrentStateType == typeof(GameRoom), 2f));
			// The ending sequence is a single clone held by UIManager, with no copy under UI
			// Root/Camera.
			Assert.Equal("NGEndingSeq(Clone)", UIManager.Inst.ngEndingSeq.name);
			Assert.Null(GameObject.Find("UI Root/Camera/NGEndingSeq"));
		}
	}
}
