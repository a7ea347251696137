using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Pet jobs: D5, asking friends for help.</summary>
	[Collection("game")]
	public class PetTests
	{
		[Fact]
		public void HelpListShowsFriendsNotYetAskedAndAskingOneRemovesIt()
		{
			var game = GameRun.InRoom();
			var server = GameServerStandIn.GameServer.Start();
			const string List = "UI Root/Camera/NGPetHelpList";
			game.Run("call " + List + " NGPetHelpList.ActiveHelpList");
			NGPetHelpList helpList = UIManager.Inst.ngPetHelpList;
			// Lily was asked today already.
			Assert.Equal(new[] { "Rose", "Ivy" }, helpList.uiGrid.GetComponentsInChildren<NGPetHelpItem>().Select(r => r.name));

			game.Run("click " + List + "/uiGrid/Rose/listenerFriend");
			Assert.Equal(string.Format(StringDefine.Get(1420), "Rose"), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.5");
			Assert.False(helpList.gameObject.activeSelf);
			Assert.Contains(server.world.accounts["000tester01"].petHelpRequests, r => r.szAccountID == "000tester02");
			game.Run("call " + List + " NGPetHelpList.ActiveHelpList");
			Assert.Equal(new[] { "Ivy" }, helpList.uiGrid.GetComponentsInChildren<NGPetHelpItem>().Select(r => r.name));
		}
	}
}
