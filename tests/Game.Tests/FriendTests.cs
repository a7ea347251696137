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
			game.Run("call UI Root UIManager.LoadFriendInfo true", "wait 0.1", "click " + Rows + "/Item 2/listenerFriendRoom", "click UI Root/Camera/NGMessageBox/listenerOK");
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
			// 내 줄: no best friend, visit or message.
			Assert.False(rows[2].btnFriendRoom.isEnabled);

			game.Run("click " + Rows + "/Item 2/listenerTiara");
			Assert.Equal(string.Format(StringDefine.Get(15014), "Rose"), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.3");
			Assert.False(rows[1].btnTiara.isEnabled);
			Assert.True(server.world.accounts["000tester01"].friends.Single(f => f.szUserID == "000tester02").bSendTiara);
			game.Run("wait 5");
			Assert.True(rows[1].btnTiara.isEnabled);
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
	}
}
