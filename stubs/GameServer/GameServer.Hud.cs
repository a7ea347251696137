// Game-server stand-in: the HUD's and common panels' requests (acting power, family point, options,
// pray).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using P = IG.NETWORK.Packet;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		readonly Random random = new Random();

		/// <summary>행동력: below the maximum a point comes back each refill period; the refill time sent is kept until then, when the next power goes to the account's game connections.</summary>
		void SendActingPower(Conn c, Account acc)
		{
			if (acc.character.sActingPower < acc.maxActingPower && acc.actingRefillAt == 0)
			{
				acc.actingRefillAt = Now + world.actingRefillSec;
				string account = c.account;
				timers.Add(new Timer(_ =>
				{
					lock (this)
					{
						acc.actingRefillAt = 0;
						acc.character.sActingPower++;
						lock (clients)
							foreach (Conn x in conns.Where(x => x.game && x.account == account).ToList())
								try { SendActingPower(x, acc); } catch (Exception) { }
					}
				}, null, world.actingRefillSec * 1000, Timeout.Infinite));
			}
			Send(c, P.SCHEDULE, P.ACTING_POWER, new revPck_ScheduleActPower { wActingPower = acc.character.sActingPower, wMaxActingPower = acc.maxActingPower, wRemainSec = (short)(acc.actingRefillAt == 0 ? 0 : acc.actingRefillAt - Now) });
		}

		static void SendFamilyPoint(Conn c, Account acc)
		{
			Send(c, P.CHARACTER, P.CHARACTER_FAMILYPOINT, new revPck_CharacterFamilyPoint { fFamilyPoint = acc.character.fFamilyPoint, fSociality = acc.character.fSociality, byFamilyRank = acc.character.byFamilyRank });
		}

		/// <summary>Pushes the account's family point to its game connection (as the server does when it changes).</summary>
		public void SetFamilyPoint(string account, float fPoint)
		{
			lock (this)
			{
				Account acc = GetAccount(account);
				acc.character.fFamilyPoint = fPoint;
				lock (clients)
					foreach (Conn c in conns.Where(x => x.game && x.account == account)) SendFamilyPoint(c, acc);
			}
		}

		static void SendMoney(Conn c, Account acc)
		{
			Send(c, P.ITEM, P.ITEM_RUBY, new revPck_Ruby { nRuby = acc.character.nRuby, nGold = acc.character.nGold });
		}

		/// <summary>Spends ruby at the price table's price; false when there is not enough.</summary>
		bool SpendRuby(Conn c, Account acc, int nPriceID)
		{
			int price = PriceTable.Get(nPriceID);
			if (acc.character.nRuby < price) return false;
			acc.character.nRuby -= price;
			SendMoney(c, acc);
			return true;
		}

		void RegisterHudHandlers()
		{
			On(P.FRIENDS, P.FRIENDS_PRIVATEPROFILE, (c, p) => GetAccount(c.account).privateProfile = Read<sendPck_Byte>(p).byValue == 1);
			On(P.FRIENDS, P.FRIENDS_GPSUPDATE, (c, p) => GetAccount(c.account).gps = Read<sendPck_GpsUpdate>(p));
			On(P.FRIENDS2, P.FRIENDS2_KAKAOMSGSET, (c, p) => GetAccount(c.account).kakaoMsg = Read<sendPck_Byte>(p).byValue);

			// 워프: answered, the client only notes it.
			On((P)User.Packet.USER_WARP, 0, (c, p) => Send(c, (P)User.Packet.USER_WARP, 0));

			On(P.QUEST, P.QUEST_MAINREQ, (c, p) => Send(c, P.QUEST, P.QUEST_MAINREQ, new revPck_MainQuest { listTarget = GetAccount(c.account).quests }));

			// 기도: the first roll is free, a roll again costs ruby (price 17); three abilities move.
			On(P.EVENT, P.EVENT_PRAY, (c, p) =>
			{
				sendPck_Pray pray = Read<sendPck_Pray>(p);
				Account acc = GetAccount(c.account);
				if (pray.byType == 1 && !SpendRuby(c, acc, 17)) return;
				// 기도가 보여 주는 능력치 (1-10, 키와 몸무게는 아니다) 중 셋
				var types = acc.state.listAbility.Select(a => a.byType).Where(t => t >= 1 && t <= 10).OrderBy(t => random.Next()).Take(3);
				acc.pray = types.Select(t => new revPck_Pray.PrayStat { byStatType = t, nStatValue = random.Next(1, 11) * (random.Next(3) == 0 ? -1 : 1) }).ToList();
				Send(c, P.EVENT, P.EVENT_PRAY, new revPck_Pray { listPrayStat = acc.pray });
			});
			On(P.EVENT, P.EVENT_PRAYRESULT, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				if (acc.pray == null) return;
				foreach (revPck_Pray.PrayStat stat in acc.pray)
					foreach (revPck_MyInfoState.AbilityValue a in acc.state.listAbility)
						if (a.byType == stat.byStatType) a.nValue += stat.nStatValue;
				acc.pray = null;
				Send(c, P.MYINFO, P.MYINFO_STATE, acc.state);
			});
		}
	}
}
