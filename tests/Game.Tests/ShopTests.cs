/*
 * Drives the running game through scripted UI commands and direct packet sends to check the
 * roulette, the shop lists, buying and selling, paid appearance changes, ruby bought with money,
 * and store events and presents. Each test starts from GameRun.InRoom and pushes "call", "click",
 * "send" and "wait" commands through game.Run. Many tests compare the client's family data with
 * the account records the test game server keeps. The tests read and change static singletons such
 * as Managers and UIManager.Inst, and xUnit's Collection attribute keeps the tests of the "game"
 * collection from running in parallel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs F1-F5: roulette, shop items, change of appearance, real-money purchase and store packets.</summary>
	[Collection("game")]
	public class ShopTests
	{
		[Fact]
		public void RouletteSpinsForACoinAndPaysTheSlotsReward()
		{
			// InRoom gives a game that is already logged in and standing in the room, so the
			// starting balances asserted below come from that account.
			var game = GameRun.InRoom();
			NGRoulette roulette = UIManager.Inst.ngRoulette;
			// The short wait lets the shown window fill its labels before they are read.
			game.Run("call UI Root/Camera/NGRoulette NGRoulette.Show true", "wait 0.1");
			Assert.Equal("3", roulette.labelRouletteCoin.text);
			Assert.Equal("골드 500", roulette.itemName[0].text);
			// Coins are read before the spin so that a decrease of exactly one can be checked once
			// the server answers.
			int coins = Managers.FamilyData.rulletCoin;
			game.Run("call UI Root/Camera/NGRoulette NGRoulette.OnStart");
			// The start button is disabled as soon as the spin starts, and it is enabled again
			// only after the reward window's OK at the end of the test.
			Assert.False(roulette.uiButtonStart.isEnabled);
			// WaitUntil polls the condition for up to the given seconds and returns whether it
			// became true, so a timeout fails the assertion instead of hanging the test.
			Assert.True(game.WaitUntil(() => Managers.FamilyData.rulletCoin == coins - 1, 1f));
			// The reward window opens only after the board has spun, which is why this wait is
			// longer.
			Assert.True(game.WaitUntil(() => UIManager.Inst.ngReward.gameObject.activeSelf, 4f));
			Assert.Equal(StringDefine.Get(115), UIManager.Inst.ngReward.labelTitle.text);
			// 보상 줄: only a reward that was set shows, and the template stays off.
			Assert.DoesNotContain(roulette.gridItem.GetComponentsInChildren<RewardItem>(), r => r.nItemID == 0);
			Assert.False(roulette.baseRewardItem.gameObject.activeSelf);
			// A nonzero z rotation shows that the board actually turned.
			Assert.NotEqual(0f, roulette.goBoard.transform.localEulerAngles.z);
			// 룰렛 보상: the stand-in credits what the client shows.
			var character = GameServerStandIn.GameServer.Current.world.accounts["000tester01"].character;
			// The tuple compares gold, ruby and coins at once, so the client must match what the
			// server credited for the slot.
			Assert.Equal((character.nGold, character.nRuby, character.sRulletCoin), (Managers.FamilyData.gold, Managers.FamilyData.ruby, Managers.FamilyData.rulletCoin));
			game.Run("click UI Root/Camera/NGReward/listenerOk");
			Assert.True(roulette.uiButtonStart.isEnabled);
		}

		[Fact]
		public void CoinsAreBoughtWithRubyAndTooLittleRubyGoesToTheShop()
		{
			var game = GameRun.InRoom();
			NGRoulette roulette = UIManager.Inst.ngRoulette;
			game.Run("call UI Root/Camera/NGRoulette NGRoulette.Show true", "wait 0.1");
			roulette.goCharge.SetActive(true);
			roulette.uiChargeType1.value = true;
			roulette.uiChargeType2.value = false;
			int ruby = Managers.FamilyData.ruby, coins = Managers.FamilyData.rulletCoin;
			// With the first charge toggle on and the second off, the confirm pays in ruby. The
			// ruby drops by the table's refill price and one coin is added.
			game.Run("call UI Root/Camera/NGRoulette NGRoulette.OnRouletteCoinOk", "wait 0.3");
			Assert.Equal(ruby - TableHelper.GetUseRuby(PriceTable.Row.RouletteRefill), Managers.FamilyData.ruby);
			Assert.Equal(coins + 1, Managers.FamilyData.rulletCoin);
			// A second confirm from the same state adds another coin, so the count reaches coins +
			// 2.
			roulette.goCharge.SetActive(true);
			game.Run("call UI Root/Camera/NGRoulette NGRoulette.OnRouletteCoinOk", "wait 0.3");
			Assert.Equal(coins + 2, Managers.FamilyData.rulletCoin);

			// With no ruby the purchase is refused and a message opens. Its OK opens the shop on
			// the ruby tab and closes the roulette.
			Managers.FamilyData.ruby = 0;
			roulette.goCharge.SetActive(true);
			game.Run("call UI Root/Camera/NGRoulette NGRoulette.OnRouletteCoinOk");
			Assert.Equal(StringDefine.Get(3027), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.1");
			Assert.Equal(NGShop.eShopTab.Ruby, UIManager.Inst.ngShop.curTab);
			Assert.False(roulette.gameObject.activeSelf);
		}

		[Fact]
		public void ShopTabListsItsItemsWithPricesLocksAndOpensItemInfo()
		{
			var game = GameRun.InRoom();
			// Sending the status bar's button message opens the shop on a list that holds these
			// two items in this order.
			game.Run("send UI Root/Camera/NGStatus TiarraButton", "wait 0.1");
			var items = UIManager.Inst.ngShop.panelShopItem.listItem;
			Assert.Equal(new[] { 5010017, 6200200 }, items.Select(i => i.tblItem.dwID));
			Assert.Equal("300", items[0].labelPrice.text);
			// The label shows the table price, and the sprite name picks the currency icon.
			Assert.Equal("MUI_shopicon02", items[0].sprPrice.spriteName);
			Assert.True(items[1].sprLock.gameObject.activeSelf);
			Assert.False(items[0].sprLock.gameObject.activeSelf);
			game.Run("click UI Root/Camera/NGShop/panelShopItem/grid/ShopItem5010017/listenerOnClickItem");
			Assert.Equal("체력 물약", UIManager.Inst.ngShop.panelItemInfo.labelName.text);
			// Switching to the dress tab turns off the consumption toggle and rebuilds the list
			// without the consumption item.
			game.Run("click UI Root/Camera/NGShop/panelShop/tabDress");
			Assert.Equal(NGShop.eShopTab.Dress, UIManager.Inst.ngShop.curTab);
			Assert.False(UIManager.Inst.ngShop.panelShop.listToggleInfo.Single(t => t.tabType == NGShop.eShopTab.Consumption).toggle.value);
			Assert.DoesNotContain(UIManager.Inst.ngShop.panelShopItem.listItem, i => i.tblItem.dwID == 5010017);
			game.Run("click UI Root/Camera/NGShop/panelShop/tabConsumption");
			// Hiding the shop and loading the popup again must list the same two items in the same
			// order.
			UIManager.Inst.ngShop.Show(false);
			UIManager.Inst.LoadShopPopup(true);
			Assert.Equal(new[] { 5010017, 6200200 }, UIManager.Inst.ngShop.panelShopItem.listItem.Select(i => i.tblItem.dwID));
		}

		[Fact]
		public void BuyingSpendsAtTheTablePriceAndIsRefusedWithoutEnough()
		{
			var game = GameRun.InRoom();
			int gold = Managers.FamilyData.gold;
			// Buying two of the item labelled 300 costs 2 × 300 = 600 gold. After the answer the
			// inventory holds 5 of it and the purchase message shows.
			Managers.Packet.SendStoreBuy(1, 5010017, 2);
			game.Run("wait 0.3");
			Assert.Equal(gold - 600, Managers.FamilyData.gold);
			Assert.Equal(5, EntityMgr.Instance.playerInventory.InvenList.First(i => i.dwItemID == 5010017).sItemCount);
			Assert.Equal(StringDefine.Get(3620), NGMessageBox.Inst.labelText.text);
			// CheckShopBuying returns false once the answer has arrived, so the shop has left its
			// buying state.
			Assert.False(UIManager.Inst.ngShop.CheckShopBuying());
			// This purchase is refused with a different message, and the ruby stays at 150.
			Managers.Packet.SendStoreBuy(4, 6300100, 10);
			game.Run("wait 0.3");
			Assert.Equal(StringDefine.Get(3621), NGMessageBox.Inst.labelText.text);
			Assert.Equal(150, Managers.FamilyData.ruby);

			// Selling one from index 1 pays 400 gold and removes item 6200200. The gold becomes
			// gold - 600 + 400, which is gold - 200.
			Managers.Packet.sendStoreTranSell(new System.Collections.Generic.List<StoreSellItem> { new StoreSellItem { byIndex = 1, wCount = 1 } });
			game.Run("wait 0.3");
			Assert.Equal(gold - 600 + 400, Managers.FamilyData.gold);
			Assert.DoesNotContain(EntityMgr.Instance.playerInventory.InvenList, i => i.dwItemID == 6200200);
			// 골드 탭: the gold pouch's gold goes to the family's gold.
			Managers.Packet.SendStoreBuy(3, 5010018, 1);
			game.Run("wait 0.3");
			Assert.Equal((gold - 200 + 1000, 140), (Managers.FamilyData.gold, Managers.FamilyData.ruby));
			Assert.DoesNotContain(EntityMgr.Instance.playerInventory.InvenList, i => i.dwItemID == 5010018);
		}

		/// <summary>
		/// Path of the appearance window. The tests find its grid and buttons by name under this
		/// path.
		/// </summary>
		const string ChangeWnd = "UI Root/Camera/ChangingAppearance/ChangeWnd";

		[Fact]
		public void ChangeOfAppearanceListsTheSlotsDesignsAndBuysOneWithRuby()
		{
			var game = GameRun.InRoom();
			game.Run("call UI Root/Camera/ChangingAppearance ChangingAppearance.ShowChangeWnd 8,1,1 1 1", "wait 0.1");
			CAWindow wnd = UIManager.Inst.ngChangingAppearance.ChangeWnd.GetComponent<CAWindow>();
			CAItemIcon[] icons = wnd.objGrid.GetComponentsInChildren<CAItemIcon>();
			// Each icon is named by its design table ID, and the click paths below use those
			// names.
			Assert.Equal(new[] { 400, 401 }, icons.Select(i => i.nDesignChangeTableID));
			// 401 asks for grade 2, above the daughter's grade 1.
			Assert.Equal(new[] { 0, 3 }, icons.Select(i => i.nState));
			// The price label shows the ruby cost as x5, and the status bar is hidden while the
			// window is open.
			Assert.Equal("x5", wnd.labelPrice.text);
			Assert.False(UIManager.Inst.ngStatus.gameObject.activeSelf);

			// Selecting design 401 and pressing the change button asks for confirmation, with the
			// price 5 filled into the message.
			game.Run("click " + ChangeWnd + "/objGrid/401", "click " + ChangeWnd + "/objChcngeCloth");
			Assert.Equal(string.Format(StringDefine.Get(33001), 5), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.3");
			// After the OK the ruby drops from 150 to 145, and the dress slot's dwExp holds the
			// chosen design ID 401.
			Assert.Equal(145, Managers.FamilyData.ruby);
			Assert.Equal(401, EntityMgr.Instance.playerInventory.EquipItemList[(short)UIIconType.Dress].dwExp);
		}

		[Fact]
		public void ChangeOfAppearanceWithoutRubyGoesToTheShopAndCancelRestoresTheFurniture()
		{
			var game = GameRun.InRoom();
			game.Run("call UI Root/Camera/ChangingAppearance ChangingAppearance.ShowChangeWnd 13,0,1 0 0", "wait 0.1");
			// Clicking a design previews it at once: the bed slot entry becomes 700 before
			// anything is paid.
			game.Run("click " + ChangeWnd + "/objGrid/700");
			Assert.Equal(700, EnvHouseCommon.dicSlotItem[UIIconType.BedSlot]);
			// With only 2 ruby the change is refused. The message's OK opens the shop on the ruby
			// tab, and the change window stays open behind it.
			Managers.FamilyData.ruby = 2;
			game.Run("click " + ChangeWnd + "/objChcngeFurniture");
			Assert.Equal(StringDefine.Get(1059), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.1");
			Assert.Equal(NGShop.eShopTab.Ruby, UIManager.Inst.ngShop.curTab);

			// Cancel puts back the item the bed slot held before the preview and closes the
			// window.
			game.Run("click " + ChangeWnd + "/objCancel", "wait 0.1");
			Assert.Equal(6200311, EnvHouseCommon.dicSlotItem[UIIconType.BedSlot]);
			Assert.False(UIManager.Inst.ngChangingAppearance.ChangeWnd.activeSelf);
		}

		[Fact]
		public void AWallPatternCanBeChosenAndBoughtTwice()
		{
			var game = GameRun.InRoom();
			// Each pass opens the window again, selects the second pattern and buys it, so the
			// second pass shows that a bought pattern can be bought again.
			for (int i = 0; i < 2; i++)
			{
				game.Run("call UI Root/Camera/ChangingAppearance ChangingAppearance.ShowChangeWnd 11,0,1 0 0", "wait 0.1");
				game.Run("click " + ChangeWnd + "/objGrid/patt02");
				// Selecting one pattern shows its selection mark and clears the other's.
				Assert.True(GameObject.Find(ChangeWnd + "/objGrid/patt02").GetComponent<CAItemIcon>().goSelect.activeSelf);
				Assert.False(GameObject.Find(ChangeWnd + "/objGrid/patt01").GetComponent<CAItemIcon>().goSelect.activeSelf);
				game.Run("click " + ChangeWnd + "/objPurchaseWall", "click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.3");
			}
			// Both purchases are charged at the price stored at 100 plus the wall slot's enum
			// value. For a price p, 150 ruby leaves 150 - 2p.
			Assert.Equal(150 - 2 * PriceTable.Get(100 + (int)UIIconType.WallSlot), Managers.FamilyData.ruby);
		}

		[Fact]
		public void TheRecommendTabShowsTheSlotsStoreItemWithoutOpeningTheShop()
		{
			var game = GameRun.InRoom();
			game.Run("call UI Root/Camera/ChangingAppearance ChangingAppearance.ShowChangeWnd 11,0,1 0 0", "wait 0.1");
			CAWindow wnd = UIManager.Inst.ngChangingAppearance.ChangeWnd.GetComponent<CAWindow>();
			// The first click lists the slot's store item in the window's own shop panel, priced
			// x15. The second click shows that item's info.
			game.Run("click " + ChangeWnd + "/objRandom");
			Assert.Equal(new[] { 6200123 }, wnd.panelShopItem.listItem.Select(i => i.tblItem.dwID));
			Assert.Equal("x15", wnd.labelPriceRandom.text);
			game.Run("click " + ChangeWnd + "/objRandom");
			Assert.Equal("꽃무늬 벽지", wnd.panelItemInfo.labelName.text);
			// Clicking the listed item opens the info panel inside the window, and the main shop
			// stays closed.
			game.Run("click " + ChangeWnd + "/panelShopItem/grid/ShopItem6200123/listenerOnClickItem");
			Assert.True(wnd.panelItemInfo.gameObject.activeSelf);
			Assert.False(UIManager.Inst.ngShop.gameObject.activeSelf);
		}

		[Fact]
		public void RubyIsBoughtWithMoneyForOneselfOrAsAGiftAndEachOrderPaysOnce()
		{
			// Replace fills in the order ID because string.Format would throw on the template's
			// literal JSON braces.
			const string Grid = "click UI Root/Camera/NGShop/panelShopItem/grid/", Paid = "send KakaoManager response_purchase {\"code\":\"01\",\"orderId\":\"{0}\",\"goodId\":\"ruby_55\"}";
			var game = GameRun.InRoom();
			// Buying with money first shows a confirmation, and the ruby stays at 150 until a paid
			// answer arrives.
			game.Run("send UI Root/Camera/NGStatus RubyButton", Grid + "ShopItem5000055/listenerOnClickItem", "click UI Root/Camera/NGShop/panelItemInfo/listenerBuy", "wait 0.2");
			Assert.Equal(StringDefine.Get(316), NGMessageBox.Inst.labelText.text);
			Assert.Equal(150, Managers.FamilyData.ruby);
			// 결제된 답 (the tests' own): the pay table's ruby, once an order, and the saved order is gone.
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.1", Paid.Replace("{0}", "o2"), "wait 0.3", Paid.Replace("{0}", "o2"), "wait 0.3");
			Assert.Equal(205, Managers.FamilyData.ruby);
			Assert.False(PlayerPrefs.HasKey("Save_data"));

			// Visiting the second account and pressing its gift button makes the next purchase a
			// gift.
			game.Run("call Managers PacketHandler.sendFriendVisit 000tester02", "wait 1", "send UI Root/Camera/NGFriendMenu OnButtonGift");
			game.Run(Grid + "ShopItem5000055/listenerOnClickItem", "click UI Root/Camera/NGShop/panelItemInfo/listenerBuy", "wait 0.2", "click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.1", Paid.Replace("{0}", "o3"), "wait 0.3");
			Assert.Equal(string.Format(StringDefine.Get(15003), "Rose", 550), NGMessageBox.Inst.labelText.text);
			// For a gift the buyer keeps 205 ruby, and the 55 ruby go to the friend's account on
			// the server.
			Assert.Equal(205, Managers.FamilyData.ruby);
			Assert.Equal(150 + 55, GameServerStandIn.GameServer.Current.world.accounts["000tester02"].character.nRuby);
		}

		[Fact]
		public void StoreOpenPresentAndRandomBoxAreAnswered()
		{
			var game = GameRun.InRoom();
			var server = GameServerStandIn.GameServer.Current;
			// The server gets a store event before the open request, so its answer carries the
			// remaining count 7 into row 1 of the client's store table.
			server.world.storeEvents.Add(new revPck_StoreTranOpen.EventItem { dwIndex = 1, dwEventRemains = 7 });
			Managers.Packet.sendStoreTranOpen();
			// The present shows the sent message and adds item 5010017 to the second account on
			// the server.
			Managers.Packet.sendStoreTranPresent("000tester02", 1, 5010017);
			game.Run("wait 0.3");
			Assert.Equal(7, Managers.table.m_tbl_Store[1].dwEventRemains);
			Assert.Equal(StringDefine.Get(1081), NGMessageBox.Inst.labelText.text);
			Assert.Contains(server.world.accounts["000tester02"].items, i => i.dwItemID == 5010017);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK");
			// A random-box purchase clears the buying state and opens the reward window.
			Managers.Packet.sendStoreTranBuyRandomBox(5020004, 1, 0);
			game.Run("wait 0.3");
			Assert.False(UIManager.Inst.ngShop.CheckShopBuying());
			Assert.True(UIManager.Inst.ngReward.gameObject.activeSelf);
		}
	}
}
