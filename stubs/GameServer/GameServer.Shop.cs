// Game-server stand-in: roulette, roulette coins and the store (ruby or gold at the table prices).
using System;
using System.Collections.Generic;
using System.Linq;
using P = IG.NETWORK.Packet;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		static void SendCoins(Conn c, Account acc)
		{
			Send(c, P.ITEM, P.ITEM_ROULETTE_COIN, new revPck_RulletCoin { sRulletCoin = acc.character.sRulletCoin });
		}

		/// <summary>Pays the item table's price of one item (cost type 1 ruby, 2 gold); false when there is not enough.</summary>
		static bool PayItem(Account acc, GameTableStruct.ITEM_TABLE item, int nCount)
		{
			int price = item.dwBuyPrice * nCount;
			if (item.bCostType == 1 && acc.character.nRuby >= price) { acc.character.nRuby -= price; return true; }
			if (item.bCostType == 2 && acc.character.nGold >= price) { acc.character.nGold -= price; return true; }
			return false;
		}

		static void AddItem(Account acc, int dwItemID, int nCount)
		{
			EquipItem item = acc.items.FirstOrDefault(i => i.dwItemID == dwItemID);
			if (item != null) { item.sItemCount += (short)nCount; return; }
			short slot = 0;
			while (acc.items.Any(i => i.sSlot == slot)) slot++;
			acc.items.Add(new EquipItem { sSlot = slot, dwItemID = dwItemID, sItemCount = (short)nCount });
		}

		void RegisterShopHandlers()
		{
			// 룰렛: a coin for a random slot of the roulette table, whose reward the account gets.
			On(P.ITEM, P.ITEM_ROULETTE, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				if (acc.character.sRulletCoin <= 0) return;
				acc.character.sRulletCoin--;
				// The coin count goes out before the reward: the client adds the reward itself when the wheel stops.
				SendCoins(c, acc);
				List<int> slots = Managers.table.m_tbl_Rullet.Keys.ToList();
				GameTableStruct.RULLET_TABLE row = Managers.table.m_tbl_Rullet[slots[random.Next(slots.Count)]];
				switch (row.bDlRewardType)
				{
					case eRullet.GOLD: acc.character.nGold += row.dDlRewardCount; break;
					case eRullet.ITEM: AddItem(acc, row.dDlReward, row.dDlRewardCount); break;
					// 룰렛 코인 칸은 루비 주머니, 티켓은 코인 (as the client shows them)
					case eRullet.ROULETTECOIN: acc.character.nRuby += row.dDlRewardCount; break;
					case eRullet.ROULETTETICKET: acc.character.sRulletCoin += (short)row.dDlRewardCount; break;
					case eRullet.SOCIALITY: acc.character.fSociality += row.dDlRewardCount; break;
					case eRullet.ACTION: acc.character.sActingPower += (short)row.dDlRewardCount; break;
				}
				Send(c, P.ITEM, P.ITEM_ROULETTE, new revPck_Roulette { byResult = row.bDolimID });
			});
			// 코인 충전: one coin at the refill price, more at the bundle price.
			On(P.ITEM, P.ITEM_BUY_ROULETTE_COIN, (c, p) =>
			{
				byte count = Read<sendPck_ItemBuyRulletCoin>(p).byCount;
				Account acc = GetAccount(c.account);
				if (!SpendRuby(c, acc, count == 1 ? (int)PriceTable.Row.RouletteRefill : (int)PriceTable.Row.RouletteRefillSlash)) return;
				acc.character.sRulletCoin += count;
				SendCoins(c, acc);
			});
			// 가방 칸: five more slots for the ruby of price row 41.
			On(P.ITEM, P.ITEM_BUY_ADD_INVEN_MAXSLOT, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				if (SpendRuby(c, acc, 41)) acc.maxInvenSlot += 5;
				Send(c, P.ITEM, P.ITEM_BUY_ADD_INVEN_MAXSLOT, new sendPck_Int { dwValue = acc.maxInvenSlot });
			});
			// 상점 구매: cost type 1 is ruby, 2 gold, at the item table's price; 1 bought, 0 refused.
			On(P.TRAN_STORE, P.TRAN_STORE_TYPE_BUY, (c, p) =>
			{
				sendPck_StoreTranBuy buy = Read<sendPck_StoreTranBuy>(p);
				Account acc = GetAccount(c.account);
				GameTableStruct.ITEM_TABLE item;
				byte result = 0;
				int nCount = Math.Max(1, (int)buy.wCount);
				if (Managers.table.m_tbl_Item.TryGetValue(buy.dwItemID, out item))
				{
					if (PayItem(acc, item, nCount))
					{
						result = 1;
						// 골드 탭: a gold pouch's gold goes to the family's gold, not into the bag.
						if (buy.byStoreType == (byte)NGShop.eShopTab.Gold) acc.character.nGold += item.dwSupplyCount * nCount;
						else AddItem(acc, item.dwID, nCount);
						SendMoney(c, acc);
						Send(c, P.MYINFO, P.MYINFO_INVENTORY, Inventory(acc));
					}
				}
				Send(c, P.TRAN_STORE, P.TRAN_STORE_TYPE_BUY, new revdPck_StoreBuyResult { byResult = result });
			});
			// 결제 확인: an order not paid yet gives the Pay row's ruby to the buyer or to the friend it names; each order is answered.
			On(P.ITEM, P.ITEM_PURCHASEDATA, (c, p) =>
			{
				sendPck_PurchaseData data = Read<sendPck_PurchaseData>(p);
				Account acc = GetAccount(c.account);
				GameTableStruct.PAY_AOS_TABLE pay = Managers.table.m_tbl_Pay.Values.FirstOrDefault(r => r.sProductID == data.szProductID);
				Account to;
				if (!world.accounts.TryGetValue(data.szAccount, out to)) to = acc;
				if (pay != null && world.paidOrders.Add(data.szOrderID)) to.character.nRuby += pay.dPayCount;
				SendMoney(c, acc);
				Send(c, P.ITEM, P.ITEM_PURCHASEDATA);
			});
			// 매장 정보: the world's limited sale rows.
			On(P.STORE, P.STORE_OPEN, (c, p) => Send(c, P.STORE, P.STORE_OPEN, new revPck_StoreTranOpen { listEventItem = world.storeEvents }));
			// 선물: the item is paid for and goes to the friend's bag; 1 sent, 0 not.
			On(P.STORE, P.STORE_PRESENT, (c, p) =>
			{
				p.ReadBYTE();
				string friend = p.ReadString();
				p.ReadBYTE();
				int dwItemID = p.ReadDWORD();
				Account acc = GetAccount(c.account);
				GameTableStruct.ITEM_TABLE item;
				byte result = (byte)(world.accounts.ContainsKey(friend) && Managers.table.m_tbl_Item.TryGetValue(dwItemID, out item) && PayItem(acc, item, 1) ? 1 : 0);
				if (result == 1) { AddItem(world.accounts[friend], dwItemID, 1); SendMoney(c, acc); }
				// The client reads the result, then the result class (one byte more).
				var answer = new sendPacket((byte)P.STORE, (byte)P.STORE_PRESENT);
				answer.InsertBYTE(result);
				answer.InsertBYTE(result);
				Send(c, answer);
			});
			// 랜덤 박스: paid at the box's price, it gives one of the item table's other items.
			On(P.STORE, P.STORE_BUYRANDOMBOX, (c, p) =>
			{
				int dwItemID = p.ReadDWORD();
				Account acc = GetAccount(c.account);
				GameTableStruct.ITEM_TABLE box;
				int got = 0;
				if (Managers.table.m_tbl_Item.TryGetValue(dwItemID, out box) && PayItem(acc, box, 1))
				{
					List<int> ids = Managers.table.m_tbl_Item.Keys.Where(id => id != dwItemID).ToList();
					got = ids[random.Next(ids.Count)];
					AddItem(acc, got, 1);
					SendMoney(c, acc);
					Send(c, P.MYINFO, P.MYINFO_INVENTORY, Inventory(acc));
				}
				var answer = new sendPacket((byte)P.STORE, (byte)P.STORE_BUYRANDOMBOX);
				answer.InsertDWORD(dwItemID);
				answer.InsertBYTE((byte)(got != 0 ? 1 : 0));
				answer.InsertDWORD(1);
				answer.InsertDWORD(got);
				Send(c, answer);
			});
			// 모습 바꾸기: the design goes on its worn slot (a wall pattern on the wall) for the ruby of price row 100 + slot.
			On(P.ITEM, P.ITEM_DESIGNCHANGE, (c, p) =>
			{
				sendPck_AccountName buy = Read<sendPck_AccountName>(p);
				Account acc = GetAccount(c.account);
				GameTableStruct.DESIGNCHANGE_TABLE design;
				if (!Managers.table.m_tbl_DesignChange.TryGetValue(int.Parse(buy.szAccount), out design)) return;
				short sSlot = design.bItemGroup == 30 ? (short)UIIconType.WallSlot : design.bItemGroup;
				EquipItem worn = acc.equips.FirstOrDefault(i => i.sSlot == sSlot);
				if (worn == null || !SpendRuby(c, acc, 100 + sSlot)) return;
				worn.dwExp = design.dwID;
				Send(c, P.ITEM, P.ITEM_EQUIP, Equips(acc));
			});
			// 상점 판매: each listed slot (of the bag or the pet bag) at the item table's sell price in gold.
			On(P.TRAN_STORE, P.TRAN_STORE_TYPE_SELL, (c, p) =>
			{
				sendPck_StoreTranSell sell = Read<sendPck_StoreTranSell>(p);
				Account acc = GetAccount(c.account);
				foreach (StoreSellItem s in sell.storeSellList)
				{
					List<EquipItem> from = s.byStorageType == (byte)EquipType.Pet ? acc.pets : acc.items;
					EquipItem item = from.FirstOrDefault(i => i.sSlot == s.byIndex);
					GameTableStruct.ITEM_TABLE tbl;
					if (item == null || !Managers.table.m_tbl_Item.TryGetValue(item.dwItemID, out tbl)) continue;
					acc.character.nGold += tbl.dwSellPrice * Math.Max(1, (int)s.wCount);
					from.Remove(item);
				}
				SendMoney(c, acc);
				Send(c, P.MYINFO, P.MYINFO_INVENTORY, Inventory(acc));
				Send(c, P.MYINFO, P.MYINFO_PETINVENTORY, Pets(acc));
				Send(c, P.TRAN_STORE, P.TRAN_STORE_TYPE_SELL, new sendPck_Byte { byValue = 1 });
			});
		}
	}
}
