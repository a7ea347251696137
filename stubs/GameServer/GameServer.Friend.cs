// Game-server stand-in: friends (weekly scores, tiara, best friend, pester and pet-help requests,
// families nearby by GPS), room guests, help-out, last week's festival ranks and visits to a
// friend's room with the friend's pets outside.
using System.Collections.Generic;
using System.Linq;
using P = IG.NETWORK.Packet;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		static revPck_AppFriendList.FriendInfo Friend(Account acc, string id)
		{
			return acc.friends.FirstOrDefault(f => f.szUserID == id);
		}

		void RegisterFriendHandlers()
		{
			On(P.RANK, P.RANK_REQSCORE, (c, p) => SendRankScore(c, GetAccount(c.account)));
			On(P.FRIENDS, P.FRIENDS_TIARAFLAG, (c, p) => GetAccount(c.account).tiaraFlag = Read<sendPck_Byte>(p).byValue);
			On(P.FRIENDS, P.FRIENDS_SENDTIARA, (c, p) =>
			{
				revPck_AppFriendList.FriendInfo f = Friend(GetAccount(c.account), Read<sendPck_Account>(p).szAccount);
				if (f != null) f.bSendTiara = true;
			});
			// 베스트 프렌드: the mark changes and the friend list is sent again.
			On(P.FRIENDS, P.FRIENDS_ADDBF, (c, p) => SetBestFriend(c, Read<sendPck_Account>(p).szAccount, true));
			On(P.FRIENDS, P.FRIENDS_REMOVEBF, (c, p) => SetBestFriend(c, Read<sendPck_Account>(p).szAccount, false));
			// 조르기: 7 asks for a tiara, 6 for ruby; each once.
			On(P.FRIENDS, P.FRIENDS_GIFTREQUEST, (c, p) =>
			{
				sendPck_AccountName req = Read<sendPck_AccountName>(p);
				revPck_AppFriendList.FriendInfo f = Friend(GetAccount(c.account), req.szAccount);
				if (f == null) return;
				if (req.szName == "7") f.bPesterTiara = false;
				else f.bPesterRuby = false;
			});
			// 방 손님: insert, update (also a friend's daughter invited from her album), delete.
			On(P.FRIENDS2, P.FRIENDS2_INVITEINSERT, (c, p) =>
			{
				sendPck_InviteInsert ins = Read<sendPck_InviteInsert>(p);
				SetInvite(c, GetAccount(c.account), new InviteDaughterInfo { byInviteNum = (byte)ins.nInviteNum, byMyDaughter = ins.byMyDaughter, strAccount = ins.strAccount, strFamilyName = ins.strFamilyName, strDaughter = ins.strDaughter, fPoint1 = ins.fPoint1, fPoint2 = ins.fPoint2, byPlayAni = (byte)ins.nPlayAni });
			});
			On(P.FRIENDS2, P.FRIENDS2_INVITEUPDATE, (c, p) =>
			{
				InviteDaughterUpdateInfo up = Read<InviteDaughterUpdateInfo>(p);
				SetInvite(c, GetAccount(c.account), new InviteDaughterInfo { byInviteNum = up.byInviteNum, byMyDaughter = up.byMyDaughter, strAccount = up.strAccount, strFamilyName = up.strFamilyName, strDaughter = up.strDaughter, fPoint1 = up.fPoint1, fPoint2 = up.fPoint2, byPlayAni = up.byPlayAni });
			});
			On(P.FRIENDS2, P.FRIENDS2_INVITEDELETE, (c, p) =>
			{
				sendPck_InviteDelete del = Read<sendPck_InviteDelete>(p);
				Account acc = GetAccount(c.account);
				acc.invites.RemoveAll(i => i.byInviteNum == del.nInviteNum);
				acc.inviteFeatures.RemoveAll(f => f.byInviteNum == del.nInviteNum);
			});
			// 지난주 축제 순위: the ranks between the asked two; the reward is ruby, once.
			On(P.RANK, P.RANK_LASTWEEK, (c, p) =>
			{
				sendPck_AccountName range = Read<sendPck_AccountName>(p);
				int min = int.Parse(range.szAccount), max = int.Parse(range.szName);
				Send(c, P.RANK, P.RANK_LASTWEEK, new revPck_KFGameTotalRank { KFTotalRankingList = world.kfLastWeek.Where(r => r.dwRealRank >= min && r.dwRealRank <= max).OrderBy(r => r.dwRealRank).ToList() });
			});
			On(P.RANK, P.RANK_LASTWEEKREWORD, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				if (acc.kfLastRank.nRewardCount <= 0) return;
				acc.kfLastRank.nRewardCount--;
				acc.character.nRuby += 10 * int.Parse(Read<sendPck_AccountName>(p).szAccount);
				SendMoney(c, acc);
				// 남은 보상: my last rank again, with the count lowered.
				Send(c, P.FRIENDS, P.FRIENDS_KFLASTRANK, acc.kfLastRank);
			});
			// 가까운 가족: others whose GPS district is mine, not yet friends.
			On(P.FRIENDS, P.FRIENDS_GPSLOAD, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				if (Read<sendPck_Int>(p).dwValue != 1 || acc.gps == null) return;
				revPck_AppFriendList near = new revPck_AppFriendList();
				foreach (KeyValuePair<string, Account> kv in world.accounts)
					if (kv.Key != c.account && kv.Value.gps != null && kv.Value.gps.szAddr == acc.gps.szAddr && Friend(acc, kv.Key) == null)
						near.listFriend.Add(new revPck_AppFriendList.FriendInfo { szUserID = kv.Key, szFamilyName = kv.Value.character.szFamilyName, byGrade = kv.Value.character.byFamilyRank, friendType = FriendData.Game, bySex = 2, byPrefer = 1 });
				Send(c, P.FRIENDS, P.FRIENDS_GPSLOAD, near);
			});
			// 도와주기: a friend's slot takes one helper until its owner receives it; helping and
			// receiving each give a family point and a tiara.
			On(P.FRIENDS, P.FRIENDS_SENDHELP, (c, p) =>
			{
				sendPck_Help help = Read<sendPck_Help>(p);
				Account owner;
				if (!world.accounts.TryGetValue(help.szAccount, out owner)) return;
				bool bFree = owner.helps.All(h => h.bySlot != help.bySlot);
				if (bFree) owner.helps.Add(new revPck_HelpList.HelpInfo { szAccount = c.account, bySlot = help.bySlot });
				HelpReward(c, help.bySlot, bFree);
			});
			On(P.FRIENDS, P.FRIENDS_REVHELP, (c, p) =>
			{
				sendPck_Help help = Read<sendPck_Help>(p);
				HelpReward(c, help.bySlot, GetAccount(c.account).helps.RemoveAll(h => h.bySlot == help.bySlot && h.szAccount == help.szAccount) > 0);
			});
			// 펫 도움 요청: each friend once a day.
			On(P.FRIENDS2, P.FRIENDS2_PETHELPREQUEST, (c, p) =>
			{
				string id = Read<sendPck_Account>(p).szAccount;
				Account acc = GetAccount(c.account);
				if (acc.petHelpRequests.Any(r => r.szAccountID == id)) return;
				PetHelpRequest req = new PetHelpRequest { byLen = (byte)id.Length, szAccountID = id };
				acc.petHelpRequests.Add(req);
				Send(c, P.FRIENDS2, P.FRIENDS2_PETHELPREQUEST, req);
			});
			// 친구 초대: the family is told of the invitation (its count), now if it plays, else at its start.
			On(P.FRIENDS, P.FRIENDS_INVITATION, (c, p) =>
			{
				string id = Read<sendPck_AccountName>(p).szAccount;
				Account invited;
				if (!world.accounts.TryGetValue(id, out invited) || invited.invitedBy.Contains(c.account)) return;
				invited.invitedBy.Add(c.account);
				Push(id, P.FRIENDS, P.FRIENDS_INVITATIONCOUNT, new sendPck_Int { dwValue = invited.invitedBy.Count });
			});
			// 친구 방 방문: the owner's family and daughter; an unknown account is refused.
			On(P.FRIENDS, P.FRIENDS_VISIT, (c, p) => Visit(c, Read<sendPck_Account>(p).szAccount, null));
			// 친구 앨범의 딸: her room is visited as a friend's, with that daughter.
			On(P.FRIENDS2, P.FRIENDS2_DBINFO_ALL, (c, p) => { sendPck_AccountName who = Read<sendPck_AccountName>(p); Visit(c, who.szAccount, who.szName); });
		}

		void Visit(Conn c, string id, string szDaughter)
		{
			Account owner;
			if (!world.accounts.TryGetValue(id, out owner))
			{
				Send(c, P.FRIENDS, P.FRIENDS_VISIT, new revPck_FriendVisit { byResult = 1, szAccount = id, szFamilyName = string.Empty, szDaughterName = string.Empty });
				return;
			}
			Send(c, P.FRIENDS, P.FRIENDS_VISIT, new revPck_FriendVisit { szAccount = id, szFamilyName = owner.character.szFamilyName, szDaughterName = szDaughter ?? owner.character.szChildName, byFamilyRank = owner.character.byFamilyRank });
			// 친구의 밖에 나간 펫과 도움 받은 칸: once the friend's room is up.
			SendOnceRoomIsUp(() => { Send(c, P.FRIENDS2, P.FRIENDS2_LOADPETFOOD, new revPck_LoadPetFood { listFood = owner.petFoods }); Send(c, P.FRIENDS, P.FRIENDS_REVHELPLIST, new revPck_HelpList { listHelp = owner.helps }); });
		}

		/// <summary>주간 점수: each friend's and mine.</summary>
		static void SendRankScore(Conn c, Account acc)
		{
			revPck_RankScore score = new revPck_RankScore();
			score.listScore.Add(new revPck_RankScore.Score { szUserID = c.account, dwWeeklyScore = acc.weeklyScore });
			foreach (revPck_AppFriendList.FriendInfo f in acc.friends)
				score.listScore.Add(new revPck_RankScore.Score { szUserID = f.szUserID, dwWeeklyScore = f.dwWeeklyScore });
			Send(c, P.RANK, P.RANK_SCORE, score);
		}

		/// <summary>방 손님: the slots, then what each guest wears.</summary>
		static void SendInvites(Conn c, Account acc)
		{
			Send(c, P.FRIENDS2, P.FRIENDS2_INVITELIST, new revPck_InviteDaughterList { InviteList = acc.invites });
			Send(c, P.FRIENDS2, P.FRIENDS2_INVITEFEATURE, new revPck_InviteDaughterFeature { InviteList = acc.inviteFeatures });
		}

		/// <summary>A guest takes the slot (one she held before is given up); a new guest in the slot, and the room gets the
		/// list again (a guest's own update, of place or animation, is already in the room).</summary>
		void SetInvite(Conn c, Account acc, InviteDaughterInfo info)
		{
			bool bNew = !acc.invites.Any(i => i.byInviteNum == info.byInviteNum && i.strAccount == info.strAccount && i.strDaughter == info.strDaughter);
			acc.invites.RemoveAll(i => i.byInviteNum == info.byInviteNum || (i.strAccount == info.strAccount && i.strDaughter == info.strDaughter));
			acc.inviteFeatures.RemoveAll(f => acc.invites.All(i => i.byInviteNum != f.byInviteNum));
			acc.invites.Add(info);
			acc.inviteFeatures.Add(new InviteDaughterFeature { byInviteNum = info.byInviteNum, strAccount = info.strAccount });
			if (bNew) SendInvites(c, acc);
		}

		void HelpReward(Conn c, byte bySlot, bool bReward)
		{
			Account acc = GetAccount(c.account);
			if (bReward) acc.character.fFamilyPoint += 1;
			Send(c, P.FRIENDS, P.FRIENDS_SENDHELP, new revPck_HelpResult { bySlot = bySlot, byFamilyPoint = (byte)(bReward ? 1 : 0), byTiara = (byte)(bReward ? 1 : 0) });
			if (bReward) SendFamilyPoint(c, acc);
		}

		void SetBestFriend(Conn c, string id, bool bBest)
		{
			Account acc = GetAccount(c.account);
			revPck_AppFriendList.FriendInfo f = Friend(acc, id);
			if (f == null) return;
			f.sendBF = bBest;
			Send(c, P.FRIENDS, P.FRIENDS_FRIENDLIST, new revPck_AppFriendList { listFriend = acc.friends });
		}
	}
}
