// Game-server stand-in: items, names, days and schedules (the senders of the packet handler).
using System;
using System.Collections.Generic;
using System.Linq;
using P = IG.NETWORK.Packet;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		static revPck_Inventory Inventory(Account acc)
		{
			return new revPck_Inventory { sItemCount = (short)acc.items.Count, EquipList = acc.items };
		}

		static revPck_Inventory Equips(Account acc)
		{
			return new revPck_Inventory { sItemCount = (short)acc.equips.Count, EquipList = acc.equips };
		}

		/// <summary>Sends a packet to the account's game connection, as the server does on its own.</summary>
		public void Push(string account, P main, P sub, object data)
		{
			lock (this)
				lock (clients)
					foreach (Conn c in conns.Where(x => x.game && x.account == account)) Send(c, main, sub, data);
		}

		bool NameTaken(string name)
		{
			return world.accounts.Values.Any(a => a.character.szChildName == name || a.character.szFamilyName == name);
		}

		static string ReadName(revPacket p)
		{
			p.ReadBYTE();
			return p.ReadString();
		}

		void RegisterItemHandlers()
		{
			// 아이템: a move changes the slot, a break takes the count away, a use spends one and applies option 1.
			On(P.ITEM, P.ITEM_MOVE, (c, p) =>
			{
				sendPck_ItemMove move = Read<sendPck_ItemMove>(p);
				Account acc = GetAccount(c.account);
				EquipItem item = acc.items.FirstOrDefault(i => i.sSlot == move.fromSlot && i.dwItemID == move.fromItemID);
				if (item != null && !acc.items.Any(i => i.sSlot == move.toSlot && i != item)) item.sSlot = move.toSlot;
				Send(c, P.MYINFO, P.MYINFO_INVENTORY, Inventory(acc));
			});
			On(P.ITEM, P.ITEM_DESTORY, (c, p) =>
			{
				sendPck_ItemBreak brk = Read<sendPck_ItemBreak>(p);
				Account acc = GetAccount(c.account);
				EquipItem item = acc.items.FirstOrDefault(i => i.sSlot == brk.sSlot && i.dwItemID == brk.nItemID);
				if (item != null && (item.sItemCount -= brk.sCount) <= 0) acc.items.Remove(item);
				Send(c, P.MYINFO, P.MYINFO_INVENTORY, Inventory(acc));
			});
			On(P.ITEM, P.ITEM_USE, (c, p) =>
			{
				sendPck_ItemUse use = Read<sendPck_ItemUse>(p);
				Account acc = GetAccount(c.account);
				EquipItem item = acc.items.FirstOrDefault(i => i.sSlot == use.sSlot && i.dwItemID == use.nItemID);
				GameTableStruct.ITEM_TABLE tbl;
				if (item == null || !Managers.table.m_tbl_Item.TryGetValue(item.dwItemID, out tbl)) return;
				if (--item.sItemCount <= 0) acc.items.Remove(item);
				foreach (revPck_MyInfoState.AbilityValue a in acc.state.listAbility)
					if (a.byType == tbl.bBasicOptionType01) a.nValue += tbl.IBasicOptionValue01;
				Send(c, P.MYINFO, P.MYINFO_INVENTORY, Inventory(acc));
				Send(c, P.MYINFO, P.MYINFO_STATE, acc.state);
			});

			// 이름 확인: 0 free, 1 taken.
			On(P.CREATE, P.CREATE_CHECKNAME, (c, p) => Send(c, P.CREATE, P.CREATE_CHECKNAME, new sendPck_Byte { byValue = (byte)(NameTaken(ReadName(p)) ? 1 : 0) }));
			On(P.CREATE, P.CREATE_CHECKNICKNAME, (c, p) => Send(c, P.CREATE, P.CREATE_CHECKNICKNAME, new sendPck_Byte { byValue = (byte)(NameTaken(ReadName(p)) ? 1 : 0) }));
			On(P.FAMILY, P.FAMILY_CHECKNAME, (c, p) => Send(c, P.FAMILY, P.FAMILY_CHECKNAME, new sendPck_Byte { byValue = (byte)(NameTaken(ReadName(p)) ? 1 : 0) }));

			// 날짜: the day index moves one day on.
			On(P.SCHEDULE, P.DAY_IDX, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				acc.dayIndex = Read<sendPck_DayIndex>(p).dwDayIndex + 1;
				// 그날의 날짜: the character sent later (the birthday's age update) carries it.
				GameTableStruct.CALENDAR_TABLE day;
				if (Managers.table.m_tbl_Calendar.TryGetValue(acc.dayIndex, out day)) (acc.character.wYear, acc.character.byMonth, acc.character.byDay) = (day.wYear, day.byMonth, day.byDay);
				Send(c, P.SCHEDULE, P.DAY_IDX, new revPck_DayIndex { dwDayIndex = acc.dayIndex });
			});

			// 스케줄: its cost (gold, negative) comes back.
			On(P.SCHEDULE, P.REQ_SCH_PROGRESS, (c, p) =>
			{
				sendPck_ProgressReq req = Read<sendPck_ProgressReq>(p);
				Account acc = GetAccount(c.account);
				int cost = -50 * Math.Max(1, (int)req.byKind);
				acc.character.nGold += cost;
				Send(c, P.SCHEDULE, P.REQ_SCH_PROGRESS, new revPck_ScheduleProgress { byType = req.byType, byKind = req.byKind, byKind2 = req.byKind2, nCost = cost });
			});
			On(P.MYINFO, P.MYINFO_STATE, (c, p) => Send(c, P.MYINFO, P.MYINFO_STATE, GetAccount(c.account).state));
		}
	}
}
