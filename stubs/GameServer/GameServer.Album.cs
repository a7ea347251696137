// Game-server stand-in: the album, the ending collection and the ending ranking.
using System;
using System.Collections.Generic;
using System.Linq;
using P = IG.NETWORK.Packet;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		static revPck_EndingReadAlbum Album(Account acc)
		{
			return new revPck_EndingReadAlbum { albumCount = acc.album.Count, albumList = acc.album };
		}

		/// <summary>판매 가격: the album's sell rows by the ending's grade (C, B, A, else the job rank's).</summary>
		static int SellPrice(int endingId)
		{
			GameTableStruct.PMO_ENDING_TABLE ending;
			byte grade = Managers.table.m_tbl_Ending.TryGetValue(endingId, out ending) ? ending.bEndingGradeType : (byte)0;
			return PriceTable.Get(grade >= 1 && grade <= 3 ? (int)UIWidgetBuyCount.CellRow.ALBUM_SELL_C + grade - 1 : (int)UIWidgetBuyCount.CellRow.ALBUM_SELL_JOB);
		}

		/// <summary>이룬 엔딩 (the collection's) as the client's bit fields: ids 1-256 last word first, then 257 on.</summary>
		static revPck_EndingBrowse EndingBits(Account acc, bool bSecond)
		{
			revPck_EndingBrowse bits = new revPck_EndingBrowse();
			foreach (revPck_ReadCollection.Collection c in acc.collection)
			{
				int n = c.dwEndingIndex - (bSecond ? 0x101 : 1);
				if (n >= 0 && n < 256) bits.dwEnding[bSecond ? n / 32 : 7 - n / 32] |= 1 << (n % 32);
			}
			return bits;
		}

		/// <summary>엔딩 평가: the abilities (1-18) are the detail scores and their sum the score; the chosen career's
		/// ending at the rank that sum reaches (500 a rank), else the first ending.</summary>
		static revPck_Ending Ending(Account acc)
		{
			revPck_Ending e = new revPck_Ending();
			foreach (revPck_MyInfoState.AbilityValue a in acc.state.listAbility.Where(a => a.byType >= 1 && a.byType <= 18))
			{
				e.DetailScore[a.byType - 1] = a.nValue;
				e.nBasicScore += a.nValue;
			}
			e.nTotalScore = e.nBasicScore;
			int rank = 1 + Math.Min(2, e.nTotalScore / 500);
			GameTableStruct.PMO_ENDING_TABLE job = Managers.table.m_tbl_Ending.Values.Where(t => t.EGroup == acc.jobType && t.bJobRank <= rank).OrderBy(t => t.bJobRank).LastOrDefault();
			e.wEndingId = (short)(job ?? Managers.table.m_tbl_Ending.Values.First()).dwIndex;
			return e;
		}

		/// <summary>끝난 딸을 앨범에: while she waits and a slot is free.</summary>
		static void SaveEnded(Account acc)
		{
			if (acc.ended != null && !acc.album.Contains(acc.ended) && acc.album.Count < acc.character.sEndingSlotCount)
				acc.album.Add(acc.ended);
		}

		void RegisterAlbumHandlers()
		{
			// 희망 직업: the ending follows it.
			On(P.QUEST, P.QUEST_PURPOSETYPE, (c, p) => GetAccount(c.account).jobType = Read<sendPck_Byte>(p).byValue);
			// 나이: a year more at each birthday, up to the ending's 18, where the ending's schedule starts.
			On(P.SCHEDULE, P.UPDATE_AGE, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				bool bEnding = acc.character.byAge == 17;
				acc.character.byAge = (byte)Math.Min(18, acc.character.byAge + 1);
				Send(c, P.MYINFO, P.MYINFO_CHARACTER, acc.character);
				if (bEnding) Send(c, P.ENDING, P.ENDING_SCHEDULE, new sendPck_Byte());
			});
			// 엔딩: the evaluation, then the ending itself (the daughter into the collection, and into the album
			// when a slot is free, else she waits for one), then its scene.
			On(P.ENDING, P.ENDING_TEMP_START, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				acc.ending = Ending(acc);
				Send(c, P.ENDING, P.ENDING_TEMP_START, acc.ending);
			});
			On(P.ENDING, P.ENDING_START, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				if (acc.ending == null) return;
				acc.ended = new revPck_EndingReadAlbum.AlbumInfo { endingId = acc.ending.wEndingId, daughterName = acc.character.szChildName };
				if (!acc.collection.Any(x => x.dwEndingIndex == acc.ended.endingId))
					acc.collection.Add(new revPck_ReadCollection.Collection { dwEndingIndex = acc.ended.endingId, szName = acc.ended.daughterName });
				SaveEnded(acc);
				Send(c, P.ENDING, P.ENDING_START, new sendPck_Byte());
			});
			On(P.ENDING, P.ENDING_SCENE, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				acc.ending = null;
				acc.ended = null;
				Send(c, P.ENDING, P.ENDING_SCENE, new sendPck_Byte());
			});
			// 앨범과 컬렉션: of the account asked for (a friend's in a friend's room).
			On(P.ENDINGBROWSE, P.ENDING_READALBUM, (c, p) => Send(c, P.ENDINGBROWSE, P.ENDING_READALBUM, Album(GetAccount(Read<sendPck_Account>(p).szAccount))));
			On(P.ENDINGBROWSE, P.ENDING_READCOLLECTION, (c, p) =>
				Send(c, P.ENDINGBROWSE, P.ENDING_READCOLLECTION, new revPck_ReadCollection { listCollection = GetAccount(Read<sendPck_Account>(p).szAccount).collection }));

			// 카드 판매: the daughter leaves the album and the card's ruby price is paid.
			On(P.ENDINGBROWSE, P.ENDING_CLOSESLOT, (c, p) =>
			{
				string daughter = Read<sendPck_Account>(p).szAccount;
				Account acc = GetAccount(c.account);
				revPck_EndingReadAlbum.AlbumInfo card = acc.album.FirstOrDefault(a => a.daughterName == daughter);
				if (card == null || daughter == acc.character.szChildName) return;
				acc.album.Remove(card);
				acc.character.nRuby += SellPrice(card.endingId);
				SendMoney(c, acc);
				Send(c, P.ENDINGBROWSE, P.ENDING_CLOSESLOT, new sendPck_Byte { byValue = 1 });
			});
			// 엔딩 후 칸 비우기: the daughter's card is sold (its ruby paid) for the child just ended, who takes the slot.
			On(P.ENDINGBROWSE, P.ENDING_UPDATEREADFLAG, (c, p) =>
			{
				sendPck_AccountName flag = Read<sendPck_AccountName>(p);
				Account acc = GetAccount(c.account);
				revPck_EndingReadAlbum.AlbumInfo card = acc.album.FirstOrDefault(a => a.daughterName == flag.szAccount);
				if (card == null) return;
				acc.album.Remove(card);
				acc.character.nRuby += SellPrice(card.endingId);
				SendMoney(c, acc);
				SaveEnded(acc);
				Send(c, P.ENDINGBROWSE, P.ENDING_UPDATEREADFLAG, new sendPck_Byte { byValue = 1 });
			});
			// 다시 키우기: the album's daughter becomes the child, and the child (with her own ending) goes into her card unless she has her own;
			// each keeps her own abilities (one never raised here starts with the new account's).
			On(P.ENDINGBROWSE, P.ENDING_SWAPGROWING, (c, p) =>
			{
				string daughter = Read<sendPck_Account>(p).szAccount;
				Account acc = GetAccount(c.account);
				revPck_EndingReadAlbum.AlbumInfo card = acc.album.FirstOrDefault(a => a.daughterName == daughter);
				if (card == null) return;
				int ending = card.endingId;
				if (acc.album.All(a => a.daughterName != acc.character.szChildName))
				{
					card.daughterName = acc.character.szChildName;
					card.endingId = acc.childEnding;
				}
				acc.childEnding = ending;
				acc.states[acc.character.szChildName] = acc.state;
				if (!acc.states.Remove(daughter, out acc.state)) acc.state = NewState();
				acc.character.szChildName = daughter;
				// 그 딸로 방에: her character, the guests without her, her ending (she has ended), then what the guests wear
				// (the new room builds them).
				acc.invites.RemoveAll(i => i.strAccount == c.account && i.strDaughter == daughter);
				acc.inviteFeatures.RemoveAll(f => acc.invites.All(i => i.byInviteNum != f.byInviteNum));
				Send(c, P.MYINFO, P.MYINFO_CHARACTER, acc.character);
				Send(c, P.MYINFO, P.MYINFO_STATE, acc.state);
				Send(c, P.FRIENDS2, P.FRIENDS2_INVITELIST, new revPck_InviteDaughterList { InviteList = acc.invites });
				Send(c, P.ENDINGBROWSE, P.ENDING_SWAPGROWING, new sendPck_Int { dwValue = ending });
				Send(c, P.FRIENDS2, P.FRIENDS2_INVITEFEATURE, new revPck_InviteDaughterFeature { InviteList = acc.inviteFeatures });
			});
			// 앨범 칸 구매: one more slot for the price row's ruby (1: the child just ended takes it); the count comes back either way.
			On(P.ITEM, P.ITEM_BUY_ADD_ENDING_MAXSLOT, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				if (SpendRuby(c, acc, (int)UIWidgetBuyCount.CellRow.ALBUM_MAX)) acc.character.sEndingSlotCount++;
				if (Read<sendPck_ItemBuyAddMaxEndingSlot>(p).byAddAlbum == 1) SaveEnded(acc);
				Send(c, P.ITEM, P.ITEM_BUY_ADD_ENDING_MAXSLOT, new revPck_AddEndingSlot { sEndingSlotCount = acc.character.sEndingSlotCount });
			});
			// 엔딩 순위: the group's scores, two a packet, byLast on the last.
			On(P.RANK, P.RANK_ENDING, (c, p) =>
			{
				byte group = Read<sendPck_Byte>(p).byValue;
				List<EndingRank> ranks;
				if (!GetAccount(c.account).endingRanks.TryGetValue(group, out ranks)) ranks = new List<EndingRank>();
				for (int i = 0; i == 0 || i < ranks.Count; i += 2)
					Send(c, P.RANK, P.RANK_ENDING, new revPck_EndingRank { byLast = (byte)(i + 2 >= ranks.Count ? 1 : 0), listEndingRank = ranks.Skip(i).Take(2).ToList() });
			});
		}
	}
}
