using System.Linq;
using UnityEngine;
using Xunit;
using P = IG.NETWORK.Packet;

namespace Game.Tests
{
	/// <summary>Pet jobs D1-D5: the pet panel, the feeding bubbles, hatching and results, placing a pet, asking friends for help.</summary>
	[Collection("game")]
	public class PetTests
	{
		const string Panel = "UI Root/Camera/NGPetPanel", Rows = Panel + "/listPanelObject/grid";

		static GameRun WithPetPanel(float seconds = 0.2f)
		{
			var game = GameRun.InRoom(seconds);
			game.Run("call " + Panel + " NGPetPanel.InitPet", "wait 0.6");
			return game;
		}

		static NGPet Row(short slot)
		{
			return UIManager.Inst.ngPetPanel.GetNGPet(slot);
		}

		[Fact]
		public void PetPanelListsTheEggAndPetsAndEquipsSellsAndAddsSlots()
		{
			var game = WithPetPanel();
			var server = GameServerStandIn.GameServer.Start();
			NGPetPanel panel = UIManager.Inst.ngPetPanel;
			Assert.Equal(new[] { "Pet9999", "Pet0", "Pet1", "Pet2", "Pet3", "Pet4", "Pet5" }, panel.listPanelObject.GetComponentsInChildren<NGPet>().Select(r => r.name));
			Assert.Equal("Lv.5", Row(NGPetPanel.EGG_SLOT).uiLabelLevel.text);
			Assert.Equal("Lv.5 +2", Row(2).uiLabelLevel.text);
			Assert.Equal(2, Row(5).byGrade);
			Assert.Equal("6/7", panel.uiLabelPetCount.text);
			// 데리고 있는 펫 (slot 0) is marked; the panel opens on it, which cannot be sold.
			Assert.True(Row(0).uiToggle.value);
			Assert.False(panel.uiButtonSell.isEnabled);

			game.Run("click " + Rows + "/Pet4", "click " + Panel + "/btnTooltip");
			Assert.True(panel.ngPetTooltip.gameObject.activeSelf);
			Assert.Equal(new[] { Ability.GetAbilityString(2), Ability.GetAbilityString(7), "" }, panel.ngPetTooltip.labelOption.Select(l => l.text));

			game.Run("click " + Rows + "/Pet4/uiToggle", "wait 0.3");
			Assert.Equal(4, Managers.FamilyData.byEquipPetSlot);
			Assert.True(Row(4).uiToggle.value && !Row(0).uiToggle.value);
			Assert.Equal(4, EntityMgr.Instance.GetEntityPet().wSlot);
			game.Run("click " + Rows + "/Pet4/uiToggle", "wait 0.3");
			Assert.Equal(100, Managers.FamilyData.byEquipPetSlot);
			Assert.Null(EntityMgr.Instance.GetEntityPet());
			Assert.Equal(100, server.world.accounts["000tester01"].equipPetSlot);

			// 팔기: a pet out gathering food is refused; another is asked with its price and goes.
			game.Run("click " + Rows + "/Pet3", "click " + Panel + "/uiButtonSell");
			Assert.Equal(StringDefine.Get(1426), NGMessageBox.Inst.labelText.text);
			// 밖에 나간 펫: its state instead of the start button.
			Assert.False(panel.petPanelEat.goStart.activeSelf);
			Assert.True(panel.petPanelEat.labelState.gameObject.activeSelf);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "click " + Rows + "/Pet1", "click " + Panel + "/uiButtonSell");
			Assert.Equal("하늘치를 300골드에 파시겠어요?", NGMessageBox.Inst.labelText.text);
			int gold = Managers.FamilyData.gold;
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.3");
			Assert.Null(Row(1));
			Assert.Equal(gold + 300, Managers.FamilyData.gold);

			// 펫 칸 늘리기: for the table's ruby; too little ruby goes to the ruby shop.
			int ruby = Managers.FamilyData.ruby;
			game.Run("click " + Panel + "/btnPetCount");
			Assert.Equal(string.Format(StringDefine.Get(1220), 5), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.8");
			Assert.Equal(ruby - 5, Managers.FamilyData.ruby);
			Assert.Equal("5/8", panel.uiLabelPetCount.text);
			Managers.FamilyData.ruby = 3;
			game.Run("click " + Panel + "/btnPetCount", "click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.1");
			Assert.Equal(StringDefine.Get(3027), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.1");
			Assert.True(UIManager.Inst.ngShop.gameObject.activeSelf);
			Assert.Equal(NGShop.eShopTab.Ruby, UIManager.Inst.ngShop.curTab);
		}

		[Fact]
		public void FeedingBubbleCountsDownToCompleteAndAClickCollectsTheFood()
		{
			var game = GameRun.InRoom();
			var server = GameServerStandIn.GameServer.Current;
			Assert.True(game.WaitUntil(() => EntityMgr.Instance.petContainer.GetPetSNG(2) != null, 3f));
			NGPetSNG sng = EntityMgr.Instance.petContainer.GetPetSNG(2);
			Assert.Equal(ePetState.Ing, sng.GetState());
			Assert.True(sng.uiLabelRemain.gameObject.activeSelf);
			Assert.True(game.WaitUntil(() => sng.GetState() == ePetState.Complete, 13f));
			Assert.Equal("MUI_helpicon14", sng.uiSpriteIcon.spriteName);

			int egg = server.world.accounts["000tester01"].egg.dwExp;
			game.Run("click Pet2/NGPetSNG(Clone)/uiSpriteIcon", "wait 0.5");
			Assert.Equal(StringDefine.Get(1409), UIManager.Inst.ngReward.labelTitle.text);
			// 먹이의 경험치: the bag's, shown and added to the egg alike.
			Assert.Equal(StringDefine.Get(11006) + " x300", UIManager.Inst.ngReward.labelReward.text);
			Assert.Equal(egg + 300, server.world.accounts["000tester01"].egg.dwExp);
			// 다시 모으기: the pet gathers again.
			Assert.Equal(ePetState.Ing, sng.GetState());

			// 친구의 도움 (Rose helped slot 3, then Ivy and Lily): a click checks Rose's and Ivy's own picture comes up;
			// the clicks check theirs, the effect ends back at the countdown.
			NGPetSNG helped = EntityMgr.Instance.petContainer.GetPetSNG(3);
			Assert.Equal(ePetState.FriendHelp, helped.GetState());
			EntityMgr.Instance.petContainer.SetPetHelp(new revPck_HelpList.HelpInfo { szAccount = "000tester04", bySlot = 3 });
			EntityMgr.Instance.petContainer.SetPetHelp(new revPck_HelpList.HelpInfo { szAccount = "000tester03", bySlot = 3 });
			Texture rose = helped.uiTextureFriend.mainTexture;
			game.Run("click Pet3/NGPetSNG(Clone)/uiSpriteIcon", "wait 1.5");
			Assert.Equal(ePetState.FriendHelp, helped.GetState());
			Assert.True(helped.uiTextureFriend.gameObject.activeSelf);
			Assert.NotSame(rose, helped.uiTextureFriend.mainTexture);
			game.Run("click Pet3/NGPetSNG(Clone)/uiSpriteIcon", "wait 1.5", "click Pet3/NGPetSNG(Clone)/uiSpriteIcon", "wait 1.5");
			Assert.Empty(server.world.accounts["000tester01"].petHelps);
			Assert.Equal(ePetState.Ing, helped.GetState());
			// 메뉴: a gathering pet opens its menu; closing it goes back to gathering.
			game.Run("click Pet3/NGPetSNG(Clone)/uiSpriteIcon");
			Assert.Equal(ePetState.Menu, helped.GetState());
			Assert.True(UIManager.Inst.ngPetSNGMenu.gameObject.activeSelf);
			game.Run("click UI Root/Camera/NGPetSNGMenu/btnClose");
			Assert.Equal(ePetState.Ing, helped.GetState());
		}

		[Fact]
		public void InAFriendsRoomHerGatheringPetCanBeHelpedAndMyPetsStandAgainAtHome()
		{
			var game = GameRun.InRoom(1.5f);
			var server = GameServerStandIn.GameServer.Current;
			game.Run("call UI Root UIManager.LoadFriendInfo true", "wait 0.1", "click UI Root/Camera/NGRanking/panelRanking/grid/Item 2/btnFriendRoom", "click UI Root/Camera/NGMessageBox/listenerOK");
			Assert.True(game.WaitUntil(() => Managers.FriendRoomData.bIsFrienRoom && EntityMgr.Instance.petContainer.GetPetSNG(0) != null, 5f));
			Assert.Null(EntityMgr.Instance.petContainer.GetPetSNG(2));
			Assert.Equal("MUI_helpicon15", EntityMgr.Instance.petContainer.GetPetSNG(0).uiSpriteIcon.spriteName);

			int tiaras = server.world.accounts["000tester01"].items.Where(i => i.dwItemID == 5020004).Sum(i => i.sItemCount);
			game.Run("click Pet0/NGPetSNG(Clone)/uiSpriteIcon", "wait 1.5");
			Assert.Equal(StringDefine.Get(1408), UIManager.Inst.ngReward.labelTitle.text);
			Assert.Contains(server.world.accounts["000tester02"].petHelps, h => h.szAccount == "000tester01" && h.bySlot == 0);
			// 보상: the tiara the reward shows (Rose's food is of the second kind) lands in the bag.
			Assert.Equal(new[] { "티아라" }, UIManager.Inst.ngReward.listReward);
			Assert.Equal(tiaras + 1, EntityMgr.Instance.playerInventory.InvenList.Where(i => i.dwItemID == 5020004).Sum(i => i.sItemCount));

			game.Run("click UI Root/Camera/NGReward/listenerOk", "click UI Root/Camera/NGFriendMenu/goButtonGoHome", "wait 1");
			// 집: my pets stand again, Rose's help still waiting on slot 3.
			Assert.Equal(ePetState.FriendHelp, EntityMgr.Instance.petContainer.GetPetSNG(3).GetState());
		}

		[Fact]
		public void EnchantAndMergeShowTheResultAndAHatchedEggShowsTheHatching()
		{
			var game = WithPetPanel();
			var server = GameServerStandIn.GameServer.Start();
			NGPetPanel panel = UIManager.Inst.ngPetPanel;
			game.Run("click " + Rows + "/Pet4", "click " + Panel + "/btnEnchant", "click " + Panel + "/ngEnchantPanel/btnEnchant", "wait 0.3");
			Assert.True(panel.ngResultPanel.successObj.activeSelf);
			Assert.Equal("+1", panel.ngResultPanel.uiLabelEnchant.text);
			Assert.Equal("Lv.1 +1", Row(4).uiLabelLevel.text);
			Assert.NotEqual(panel.ngResultPanel.uiLabelSrcStat.text, panel.ngResultPanel.uiLabelAfterStat.text);
			// 확인: below the most enchant, back to enchanting.
			game.Run("click " + Panel + "/ngResultPanel/btnConfirm");
			Assert.True(panel.ngEnchantPanel.gameObject.activeSelf);

			// 옵션 변경: the enchanted pet's option change is sent and shown as its result; the enchant stays.
			game.Run("click " + Panel + "/btnClose", "click " + Rows + "/Pet2", "click " + Panel + "/uiButtonOptionChange", "click " + Panel + "/ngEnchantPanel/btnEnchant", "wait 0.3");
			Assert.Contains((byte)P.ITEM + "/" + (byte)P.ITEM_CHANGEOPTION, server.Log);
			Assert.True(panel.ngResultPanel.gameObject.activeSelf);
			Assert.Equal("Lv.5 +2", Row(2).uiLabelLevel.text);
			game.Run("click " + Panel + "/ngResultPanel/btnConfirm");

			// 합성: only a partner the compose table pairs can be picked.
			game.Run("click " + Panel + "/btnClose", "click " + Rows + "/Pet1", "click " + Panel + "/btnMerge");
			Assert.False(Row(2).uiButtonPet.isEnabled);
			game.Run("click " + Rows + "/Pet0", "click " + Panel + "/ngEnchantPanel/btnCompose", "wait 0.3");
			Assert.Equal(string.Format(StringDefine.Get(1211), "황금 하늘치"), panel.ngResultPanel.uiLabelResult.text);
			Assert.Null(Row(0));
			Assert.Equal(100, Managers.FamilyData.byEquipPetSlot);

			// 부화: the server's egg comes with its pet; the panel shows the hatching and closes after it.
			game.Run("click " + Panel + "/btnClose", "click " + Panel + "/btnClose");
			server.Push("000tester01", P.ITEM, P.ITEM_EGG, new revPck_Egg { byLevel = 1, dwPetID = 7100004 });
			game.Run("wait 0.3");
			Assert.True(panel.ngPetHatching.gameObject.activeSelf);
			Assert.Equal("pet_dragon", panel.ngPetHatching.uiSpriteEffectHatchTemp.spriteName);
			Assert.Equal("MUI_petegg05", panel.ngPetHatching.uiSpriteEffectHatch.spriteName);
			game.Run("wait 8.3");
			Assert.False(panel.gameObject.activeSelf);
			// 닫으면 바로 부화가 끝나고, 다시 연 패널은 강화 중에도 그대로다.
			server.Push("000tester01", P.ITEM, P.ITEM_EGG, new revPck_Egg { byLevel = 1, dwPetID = 7100004 });
			game.Run("wait 0.3");
			Assert.True(panel.ngPetHatching.gameObject.activeSelf && panel.bHatchingMode);
			game.Run("click " + Panel + "/btnClose");
			Assert.False(panel.gameObject.activeSelf || panel.bHatchingMode);
			game.Run("call " + Panel + " NGPetPanel.InitPet", "click " + Rows + "/Pet4", "click " + Panel + "/btnEnchant", "wait 8.3");
			Assert.True(panel.gameObject.activeSelf && panel.ngEnchantPanel.gameObject.activeSelf);
		}

		[Fact]
		public void APetDroppedOutsideSendsItsPlaceAndGathersFood()
		{
			var game = WithPetPanel();
			var server = GameServerStandIn.GameServer.Start();
			NGPetPanelEat eat = UIManager.Inst.ngPetPanel.petPanelEat;
			// 출발: not for the egg nor the equipped pet, as with the position button.
			game.Run("click " + Rows + "/Pet9999");
			Assert.False(eat.goStart.activeSelf);
			game.Run("click " + Rows + "/Pet" + Managers.FamilyData.byEquipPetSlot);
			Assert.False(eat.goStart.activeSelf);
			// 고른 펫만: another pet's food coming due leaves the chosen one's start button.
			game.Run("click " + Rows + "/Pet4");
			Assert.True(eat.goStart.activeSelf);
			Assert.True(game.WaitUntil(() => EntityMgr.Instance.petContainer.GetPetSNG(2) != null, 3f));
			eat.SetState(ePetState.Complete, EntityMgr.Instance.petContainer.GetPetSNG(2));
			Assert.True(eat.goStart.activeSelf);
			game.Run("click " + Panel + "/uiButtonPosition", "wait 0.2");
			Assert.False(UIManager.Inst.ngPetPanel.gameObject.activeSelf);
			Assert.True(UIManager.Inst.ngPetPosition.bEnable);
			game.Run("drag UI Root/Camera/NGPetPosition/positionItem 1 0.5", "wait 1");
			Assert.False(UIManager.Inst.ngPetPosition.gameObject.activeSelf);
			revPck_LoadPetFood.PetFood food = server.world.accounts["000tester01"].petFoods.Single(f => f.bySlot == 4);
			Assert.Equal((int)(UIManager.Inst.ngPetPosition.positionItem.petModel.transform.position.x * 100), food.nPosX);
			Assert.Equal(ePetState.Ing, EntityMgr.Instance.petContainer.GetPetSNG(4).GetState());
		}
		[Fact]
		public void HelpListShowsFriendsNotYetAskedAndAskingOneRemovesIt()
		{
			GameServerStandIn.GameServer.Start().Log.Clear();
			var game = GameRun.InRoom();
			var server = GameServerStandIn.GameServer.Start();
			const string List = "UI Root/Camera/NGPetHelpList";
			game.Run("call " + List + " NGPetHelpList.ActiveHelpList");
			NGPetHelpList helpList = UIManager.Inst.ngPetHelpList;
			// Lily was asked today already.
			Assert.Equal(new[] { "Rose", "Ivy" }, helpList.uiGrid.GetComponentsInChildren<NGPetHelpItem>().Select(r => r.name));
			// 사진: each her own file, fetched once a friend (Rose's when the phone hands on its friends at the sign-in).
			Assert.True(game.WaitUntil(() => helpList.uiGrid.GetComponentsInChildren<NGPetHelpItem>().All(r => r.uiTextureImage.mainTexture != KakaoManager.Instance.tempImg), 3f));
			Assert.Single(server.Log, l => l.Contains("000tester02.png"));
			Assert.Single(server.Log, l => l.Contains("000tester04.png"));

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
