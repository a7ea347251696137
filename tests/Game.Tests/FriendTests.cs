using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs E1-E3: the friends list and its rows, a visit to a friend's room and back, pester.</summary>
	[Collection("game")]
	public class FriendTests
	{
		const string Rows = "UI Root/Camera/NGRanking/panelRanking/grid";

		static GameRun InFriendRoom()
		{
			var game = GameRun.InRoom();
			game.Run("call UI Root UIManager.LoadFriendInfo true", "wait 0.1", "click " + Rows + "/Item 2/btnFriendRoom", "click UI Root/Camera/NGMessageBox/listenerOK");
			Assert.True(game.WaitUntil(() => UIManager.Inst.ngFriendMenu.gameObject.activeSelf, 3f));
			return game;
		}

		[Fact]
		public void FriendsListShowsRowsByScoreAndATiaraLocksTheButtonForFiveSeconds()
		{
			var game = GameRun.InRoom();
			var server = GameServerStandIn.GameServer.Start();
			game.Run("call UI Root UIManager.LoadFriendInfo true", "wait 0.1");
			NGRankingItem[] rows = UIManager.Inst.ngFriendInfo.panelRanking.grid.GetComponentsInChildren<NGRankingItem>();
			Assert.Equal(new[] { "Ivy", "Rose", "Olive", "Lily" }, rows.Select(r => r.labelFamilyName.text));
			Assert.Equal(new[] { "3,100", "2,300", "1,500", "900" }, rows.Select(r => r.labelScore.text));
			Assert.Equal(StringDefine.Get(50002), rows[1].labelGrade.text);
			// 친구 사진: the phone handed on its friends at the sign-in, so each phone friend's row shows her own (Ivy plays the game only).
			Assert.True(game.WaitUntil(() => new[] { 1, 3 }.All(i => rows[i].texImage.mainTexture != KakaoManager.Instance.tempImg), 3f));
			Assert.Same(KakaoManager.Instance.tempImg, rows[0].texImage.mainTexture);
			// 내 줄: no best friend, visit or message.
			Assert.False(rows[2].btnFriendRoom.isEnabled);

			game.Run("click " + Rows + "/Item 2/btnTiara");
			Assert.Equal(string.Format(StringDefine.Get(15014), "Rose"), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.3");
			Assert.False(rows[1].btnTiara.isEnabled);
			// 꺼진 버튼은 누를 수 없다 (the tiara sent, my own row's visit).
			game.Run("click " + Rows + "/Item 2/btnTiara", "click " + Rows + "/Item 3/btnFriendRoom");
			Assert.False(NGMessageBox.Inst.gameObject.activeSelf);
			Assert.True(server.world.accounts["000tester01"].friends.Single(f => f.szUserID == "000tester02").bSendTiara);
			game.Run("wait 5");
			Assert.True(rows[1].btnTiara.isEnabled);
			// Lily's tiara flag is on: her button stays off.
			Assert.False(rows[3].btnTiara.isEnabled);
			// 내 티아라 받기 끄기, 메시지를 막아 두었으니 묻는다: Cancel keeps it on and sends nothing.
			Managers.FriendsData.myData.byTiaraFlag = 1;
			Managers.FriendsData.myData.bBlockMsg = true;
			game.Run("click " + Rows + "/Item 3/btnTiara");
			Assert.Equal(StringDefine.Get(20051), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerCancel", "wait 0.3");
			Assert.Equal(1, Managers.FriendsData.myData.byTiaraFlag);
			Assert.DoesNotContain((byte)IG.NETWORK.Packet.FRIENDS + "/" + (byte)IG.NETWORK.Packet.FRIENDS_TIARAFLAG, server.Log);

			// 베스트 프렌드 해제: asked, sent, and the list comes back with the mark gone.
			game.Run("click " + Rows + "/Item 2/btnBestFriend");
			Assert.Equal(string.Format(StringDefine.Get(15015), "Rose"), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.3");
			Assert.False(Managers.FriendsData.dicFriendData["000tester02"].sendBF);
			game.Run("click " + Rows + "/Item 2/btnBestFriend");
			Assert.Equal(string.Format(StringDefine.Get(15002), "Rose"), NGMessageBox.Inst.labelText.text);
		}

		[Fact]
		public void VisitShowsTheFriendMenuAndGoingHomeReturns()
		{
			var game = InFriendRoom();
			Assert.Equal("000tester02", Managers.FriendRoomData.data.strAccount);
			Assert.False(UIManager.Inst.ngRoomMenu.gameObject.activeSelf);
			Assert.False(UIManager.Inst.ngFriendInfo.gameObject.activeSelf);
			// 앱 친구의 방: pester and gift, no invite.
			Assert.True(UIManager.Inst.ngFriendMenu.goButtonPester.activeSelf);
			Assert.False(UIManager.Inst.ngFriendMenu.goButtonInvite.activeSelf);
			// 친구 방에서 친구 방으로: the menu acts for Lily, and my daughter stands in her room too; the gift is hers,
			// as the phone's friend of her family name, while she is not in my friends list.
			Managers.FriendsData.dicFriendData.Remove("000tester03");
			game.Run("call Managers PacketHandler.sendFriendVisit 000tester03", "wait 1", "send UI Root/Camera/NGFriendMenu OnButtonGift", "click UI Root/Camera/NGShop/btnClose");
			Assert.Equal("000tester03", Managers.FamilyData.szPresentAccount);
			Assert.Same(GameRoom.Inst.transform, EntityMgr.Instance.GetEntityMySelf().entityGO.transform.parent);

			game.Run("click UI Root/Camera/NGFriendMenu/goButtonGoHome", "wait 0.3");
			Assert.False(Managers.FriendRoomData.bIsFrienRoom);
			Assert.True(UIManager.Inst.ngRoomMenu.gameObject.activeSelf);
			Assert.False(UIManager.Inst.ngFriendMenu.gameObject.activeSelf);

			// 없는 계정: the visit is refused and the player stays home.
			game.Run("call Managers PacketHandler.sendFriendVisit nobody", "wait 0.5");
			Assert.False(Managers.FriendRoomData.bIsFrienRoom);
		}

		[Fact]
		public void PesterAsksAndSendsTheRequestOnce()
		{
			var game = InFriendRoom();
			var server = GameServerStandIn.GameServer.Start();
			game.Run("click UI Root/Camera/NGFriendMenu/goButtonPester", "click UI Root/Camera/NGPester/btnPesterRuby");
			Assert.Equal(string.Format(StringDefine.Get(15024), "Rose"), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.3");
			Assert.False(Managers.FriendsData.dicFriendData["000tester02"].bPesterRuby);
			Assert.False(UIManager.Inst.ngPester.btnPesterRuby.GetComponent<BoxCollider>().enabled);
			Assert.True(UIManager.Inst.ngPester.btnPesterTiara.GetComponent<BoxCollider>().enabled);
			Assert.False(server.world.accounts["000tester01"].friends.Single(f => f.szUserID == "000tester02").bPesterRuby);
		}
	
		[Fact]
		public void GuestsArriveAndOneIsSentAwayAnotherLeadsToHerRoom()
		{
			var game = GameRun.InRoom();
			var server = GameServerStandIn.GameServer.Start();
			InvitedDaughters guests = Managers.FamilyData.child.roomInvite;
			Assert.True(game.WaitUntil(() => guests.GetDaughterFeature(10) != null, 3f));
			Assert.True(guests.IsInvitedDaughter("000tester01", "Clara"));
			Assert.Equal(new[] { 0, 10 }, EntityMgr.Instance.dicInviteChar.Keys.OrderBy(k => k));
			Assert.Equal(1, guests.GetEmptyInviteNum(true));
			Assert.Equal("Clara", EntityMgr.Instance.dicInviteChar[0].m_strName);
			// 쳐다보기: a guest turns toward a point as seen from where she stands.
			Entity guest = EntityMgr.Instance.dicInviteChar[0];
			guest.RotateTo(guest.entityGO.transform.position + Vector3.right, true);
			float right = guest.m_fYaw2D;
			guest.RotateTo(guest.entityGO.transform.position + Vector3.left, true);
			Assert.Equal(Constant.PI, Mathf.Abs(right - guest.m_fYaw2D), 3);

			game.Run("call Managers/GameRoom GameRoom.SelectInvite 0");
			Assert.True(UIManager.Inst.ngSendButton.gameObject.activeSelf);
			Assert.True(UIManager.Inst.ngSendButton.toggle_Active.value);
			game.Run("wait 0.5", "click UI Root/Camera/NGSendButton/toggle_Active", "wait 0.3", "call Managers/GameRoom GameRoom.SelectInvite 0");
			Assert.Equal(0, server.world.accounts["000tester01"].invites.Single(i => i.strDaughter == "Clara").byPlayAni);
			game.Run("click UI Root/Camera/NGSendButton/bt_Send", "click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.3");
			Assert.False(guests.IsInvitedDaughter("000tester01", "Clara"));
			Assert.False(EntityMgr.Instance.dicInviteChar.ContainsKey(0));
			Assert.False(UIManager.Inst.ngSendButton.gameObject.activeSelf);
			Assert.DoesNotContain(server.world.accounts["000tester01"].invites, i => i.strDaughter == "Clara");

			// 친구의 딸: her room is visited, and at home again the guest stands there anew.
			game.Run("call Managers/GameRoom GameRoom.SelectInvite 10", "click UI Root/Camera/NGSendButton/bt_Room");
			Assert.True(game.WaitUntil(() => UIManager.Inst.ngFriendMenu.gameObject.activeSelf, 3f));
			game.Run("click UI Root/Camera/NGFriendMenu/goButtonGoHome", "wait 0.3");
			Assert.True(EntityMgr.Instance.dicInviteChar[10].entityGO != null);
			Assert.True(EntityMgr.Instance.GetEntityMySelf().entityGO != null);

			// 앨범에서 초대: she lands inside the room beside the player, so no place update follows.
			string update = (byte)IG.NETWORK.Packet.FRIENDS2 + "/" + (byte)IG.NETWORK.Packet.FRIENDS2_INVITEUPDATE;
			int updates = server.Log.Count(l => l == update);
			game.Run("send UI Root/Camera/NGRoomMenu OnMenuAlbum", "wait 0.3", "click UI Root/Camera/NGAlbum/goToAlbum");
			game.Run("click UI Root/Camera/NGAlbum/goBtnNext", "click UI Root/Camera/NGAlbum/goBtnNext", "click UI Root/Camera/NGAlbum/goBtnNext", "click UI Root/Camera/NGAlbum/goInvite", "wait 1");
			Assert.Equal((30.4f, 32.4f), server.world.accounts["000tester01"].invites.Where(i => i.strDaughter == "Clara").Select(i => (i.fPoint1, i.fPoint2)).Single());
			Assert.Equal(updates, server.Log.Count(l => l == update));
		}
	
		[Fact]
		public void HelperPickerChecksOneFriendAndAHelpedFriendCountsDown()
		{
			var game = GameRun.InRoom();
			game.Run("add UI Root/Camera/FriendSelect NGFriendSelect", "call UI Root/Camera/FriendSelect NGFriendSelect.InitFriend");
			NGFriend[] rows = GameObject.Find("UI Root/Camera/FriendSelect").GetComponentsInChildren<NGFriend>();
			// 도움 받은 친구는 맨 뒤: by grade, then the helped one.
			Assert.Equal(new[] { "Ivy", "Rose", "Lily" }, rows.Select(r => r.szFamilyName));
			Assert.False(rows[2].uiButtonSelect.isEnabled);
			Assert.Matches("^00:00:(0[1-9]|1[0-2])$", rows[2].uiLabelRemainTime.text);

			game.Run("click UI Root/Camera/FriendSelect/Friend1");
			game.Run("click UI Root/Camera/FriendSelect/Friend0", "click UI Root/Camera/FriendSelect/Friend2");
			Assert.Equal(new[] { true, false, false }, rows.Select(r => r.bChecked));
			Assert.True(Managers.FriendsData.dicAppFriendData["000tester04"].bAssistor);
			Assert.False(Managers.FriendsData.dicAppFriendData["000tester02"].bAssistor);

			Assert.True(game.WaitUntil(() => rows[2].uiButtonSelect.isEnabled, 12f));
			Assert.Empty(Managers.FriendsData.listScheduleHelped);
		}
	
		[Fact]
		public void LastWeekFestivalRankingShowsTheRanksAndClaimsTheReward()
		{
			var game = GameRun.InRoom();
			var server = GameServerStandIn.GameServer.Start();
			int ruby = Managers.FamilyData.ruby;
			// 전체 8위로 보면 3-13위를 받는다.
			Managers.FriendsData.myData.dwKF_LastTotalRank = 8;
			game.Run("add UI Root/Camera/KFRanking UIKFLastWeek", "wait 0.1", "call UI Root/Camera/KFRanking UIKFLastWeek.Show true");
			UIKFLastWeek lastWeek = GameObject.Find("UI Root/Camera/KFRanking").GetComponent<UIKFLastWeek>();
			// 3위: my row found, the reward of "up to 3" (wID 2) claimed.
			Assert.True(game.WaitUntil(() => lastWeek.totalRanking.listItem.Count == 11, 3f));
			Assert.Equal("3. Olive", lastWeek.totalSorter.myItem.labelRank.text);
			Assert.Equal(string.Format(StringDefine.Get(182), "Maria"), lastWeek.txt_RewardMessage.text);
			Assert.True(game.WaitUntil(() => Managers.FamilyData.ruby == ruby + 20, 3f));
			Assert.Equal(0, server.world.accounts["000tester01"].kfLastRank.nRewardCount);
			Assert.True(game.WaitUntil(() => Managers.kingdomFestival.nLastRewardCount == 0, 2f));
			// 끌어 올리면 아래 순위 (14-15), 끌어 내리면 위 순위 (1-2)를 더 받아 순위 차례로 선다.
			game.Run("drag UI Root/Camera/KFRanking/totalList 0 300", "wait 0.3", "drag UI Root/Camera/KFRanking/totalList 0 -600", "wait 0.3");
			Assert.Equal(Enumerable.Range(1, 15).Select(r => r.ToString("0000")), lastWeek.totalRanking.listItem.OrderBy(i => i.transform.localPosition.x).Select(i => i.name));

			// 게임별: the friends by that game's score (all: both games), with their best daughter.
			game.Run("click UI Root/Camera/KFRanking/tabGame1");
			Assert.True(lastWeek.kfRankPangPang.gameObject.activeSelf);
			Assert.False(lastWeek.totalRanking.transform.parent.gameObject.activeSelf);
			Assert.Equal(new[] { "1. Ivy Jade", "2. Rose Sophie", "3. Lily Hana" }, lastWeek.kfRankPangPang.grid.GetComponentsInChildren<KFScoreItem>().Select(i => i.labelRank.text));
			game.Run("click UI Root/Camera/KFRanking/tabGameAll");
			Assert.Equal(new[] { "1. Lily Mina", "2. Ivy Jade", "3. Rose Sophie" }, lastWeek.kfRankSum.grid.GetComponentsInChildren<KFScoreItem>().Select(i => i.labelRank.text));
			game.Run("click UI Root/Camera/KFRanking/buttonOk");
			Assert.False(lastWeek.GetPanel().gameObject.activeSelf);
			Assert.True(lastWeek.GetComponent<UIKFRanking>().gameObject.activeSelf);
		}
	
		[Fact]
		public void TabsShowPesterRowsAndNearbyFamiliesToInvite()
		{
			var game = GameRun.InRoom();
			var server = GameServerStandIn.GameServer.Start();
			game.Run("call UI Root UIManager.LoadFriendInfo true", "wait 0.1");
			NGRanking info = UIManager.Inst.ngFriendInfo;
			Assert.True(info.panelRanking.gameObject.activeSelf && !info.panelPester.gameObject.activeSelf && !info.panelRecommendFriend.gameObject.activeSelf);
			game.Run("click UI Root/Camera/NGRanking/tabPester", "click UI Root/Camera/NGRanking/tabPester", "wait 0.1");
			Assert.True(info.panelPester.gameObject.activeSelf);
			Assert.False(info.panelRanking.gameObject.activeSelf);
			PesterItem lily = info.panelPester.grid.GetComponentsInChildren<PesterItem>().Single(r => r.labelFamilyName.text == "Lily");
			Assert.True(lily.btnPesterTiara.isEnabled);
			Assert.False(lily.btnPesterRuby.isEnabled);

			// 가까운 가족: GPS on, the family in the same district (not a friend) can be invited.
			game.Run("click UI Root/Camera/NGRanking/tabRecommend", "click UI Root/Camera/NGRanking/panelRecommendFriend/toggleGPS");
			Assert.True(game.WaitUntil(() => info.panelRecommendFriend.grid.transform.childCount > 0, 5f));
			RecommendFriendItem willow = info.panelRecommendFriend.grid.GetComponentInChildren<RecommendFriendItem>();
			Assert.Equal("Willow", willow.labelFamilyName.text);
			Assert.Single(info.panelRecommendFriend.grid.GetComponentsInChildren<RecommendFriendItem>());
			game.Run("click UI Root/Camera/NGRanking/panelRecommendFriend/grid/Item Willow/listenerFriendInvite", "click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.3");
			Assert.Contains("000tester01", server.world.accounts["000tester05"].invitedBy);
			// 받은 초대: the friend menu's new mark lights.
			server.Push("000tester01", IG.NETWORK.Packet.FRIENDS, IG.NETWORK.Packet.FRIENDS_INVITATIONCOUNT, new sendPck_Int { dwValue = 1 });
			game.Run("wait 0.2");
			Assert.True(Managers.FriendsData.IsNewInviteByMe);
			game.Run("click UI Root/Camera/NGRanking/btnClose");
			Assert.False(info.gameObject.activeSelf);
			game.Run("call UI Root UIManager.LoadFriendInfo true", "key Escape");
			Assert.False(info.gameObject.activeSelf);
		}
	
		[Fact]
		public void HelpOutMarkersReceiveAHelperAndHelpAFriendsSlotOnce()
		{
			var game = GameRun.InRoom(1f);
			var server = GameServerStandIn.GameServer.Start();
			const string Markers = "UI Root/Camera/NGHelpOut";
			// 내 방: Rose helped at the bed; receiving it fills the bar, then shows the rewards.
			HelpOutItem bed = GameObject.Find(Markers + "/Bed").GetComponent<HelpOutItem>();
			Assert.True(bed.texImage.gameObject.activeSelf);
			float point = Managers.FamilyData.familyPoint;
			game.Run("click " + Markers + "/Bed/texImage", "wait 2.5");
			Assert.Equal("+1", bed.labelFamilyPoint.text);
			Assert.False(bed.pbWork.gameObject.activeSelf);
			Assert.Equal(point + 1, Managers.FamilyData.familyPoint);
			Assert.Empty(server.world.accounts["000tester01"].helps);

			// 친구 방: every slot not helped yet can be helped; a helped slot has no marker on the next visit.
			// (its help list comes a second after the visit, and the markers are set again by it)
			game.Run("call Managers PacketHandler.sendFriendVisit 000tester02", "wait 1.5");
			Assert.Equal(new[] { "Bed", "Fireplace", "Sofa" }, GameObject.Find(Markers).GetComponentsInChildren<HelpOutItem>().Select(m => m.name));
			game.Run("click " + Markers + "/Fireplace/spriteWork", "wait 2.5");
			Assert.Equal("+1", GameObject.Find(Markers + "/Fireplace").GetComponent<HelpOutItem>().labelTiara.text);
			Assert.Contains(server.world.accounts["000tester02"].helps, h => h.szAccount == "000tester01" && h.bySlot == 17);
			game.Run("click UI Root/Camera/NGFriendMenu/goButtonGoHome", "wait 0.5", "call Managers PacketHandler.sendFriendVisit 000tester02", "wait 1.5");
			Assert.Equal(new[] { "Bed", "Sofa" }, GameObject.Find(Markers).GetComponentsInChildren<HelpOutItem>().Select(m => m.name));
		}
	}
}
