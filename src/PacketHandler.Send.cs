/*
 * Builds and sends the client's requests. Each method fills a request object, or none, and calls
 * Send with its own name as a label, the main and sub ids, and the data. Strings go with a length
 * from Managers.StrLength cast to byte, so a count above 255 wraps. AccountName and Help are
 * shared builders, and several requests carry numbers as decimal text in those string fields. The
 * login senders read SessionLogin's static fields and nGameSID, which the session parsers set
 * before calling them.
 */
using UnityEngine;
using System;
using P = IG.NETWORK.Packet;

/// <summary>
/// 보내는 패킷 (the senders that the other pieces of PacketHandler do not hold).
/// </summary>
public partial class PacketHandler : MonoBehaviour
{
	#region Session
	/// <summary>서버 그룹 요청 (the login id).</summary>
	public void SendCheckServerGroup(string szID)
	{
		Send("SendCheckServerGroup", P.SESSION, P.SESSION_SERVERGROUP, Account(szID));
	}

	/// <summary>로그인과 서버 목록 요청.</summary>
	public void sendSessionLoginServerlist()
	{
		sendPck_SessionLogin data = new sendPck_SessionLogin();
		data.szID = SessionLogin.ID;
		data.byIDLen = (byte)Managers.StrLength(data.szID);
		data.szPW = SessionLogin.Password;
		data.byPWLen = (byte)Managers.StrLength(data.szPW);
		data.dwGameVer = SessionLogin.gamever;
		// sergroup is the byte stored by OnSelectServerGroup just before this request.
		data.bySerGroup = SessionLogin.sergroup;
		Send("sendSessionLoginServerlist", P.SESSION, P.SESSION_SERVERLIST, data);
	}

	/// <summary>고른 서버의 게임서버 주소 요청.</summary>
	public void sendSessionLoginGameserver(int nServer)
	{
		sendPck_Int data = new sendPck_Int();
		// nServer is a server's nIndex taken from the list reply.
		data.dwValue = nServer;
		Send("sendSessionLoginGameserver", P.SESSION, P.SESSION_GAMESERVER, data);
	}

	public void SendReqGuestLogin()
	{
		// The request has no body. ParserGuestLogin receives the account that comes back.
		Send("SendReqGuestLogin", P.SESSION, P.SESSION_GUESTLOGIN);
	}

	public void sendGameStart()
	{
		sendPck_GameStart data = new sendPck_GameStart();
		data.szAccount = SessionLogin.ID;
		data.byLen = (byte)Managers.StrLength(data.szAccount);
		// nGameSID comes from the game-server reply. The token is whatever the SDK manager holds
		// when this runs.
		data.dwSID = nGameSID;
		data.szToken = KakaoManager.Instance.szToken;
		Send("sendGameStart", P.GAMESTART, 0, data);
	}

	public void sendCreateCharacter(string szName, byte byHoroscope, ushort wHope)
	{
		sendPck_CreateCharacter data = new sendPck_CreateCharacter();
		data.szName = szName;
		// The name length is measured on szName itself.
		data.byNameLen = (byte)Managers.StrLength(szName);
		data.byHoroscope = byHoroscope;
		data.wHope = wHope;
		Send("sendCreateCharacter", P.CREATE, P.CREATE_CHARACTER, data);
	}

	public void sendCharacterLoad()
	{
		Send("sendCharacterLoad", P.CHARACTER, P.CHARACTER_LOAD);
	}
	#endregion

	#region MyInfo
	public void sendMyInfoStateReq()
	{
		Send("sendMyInfoStateReq", P.MYINFO, P.MYINFO_STATE);
	}

	/// <summary>방 안의 내 위치 (x).</summary>
	public void SendUserRoomPosX()
	{
		EntityMyself myself = EntityMgr.Instance.GetEntityMySelf();
		sendPck_Int data = new sendPck_Int();
		// x is sent in hundredths and truncated toward zero: 1.237 sends 123 and -0.5 sends -50.
		// With no own entity or no game object, 0 is sent.
		data.dwValue = myself != null && myself.entityGO ? (int)(myself.entityGO.transform.position.x * 100) : 0;
		Send("SendUserRoomPosX", P.MYINFO, P.MYINFO_POSX, data);
	}

	public void SendPrivateProfile()
	{
		sendPck_Byte data = new sendPck_Byte();
		// A private profile sends 1, an open one sends 0.
		data.byValue = (byte)(Managers.FamilyData.option.privateProfile ? 1 : 0);
		Send("SendPrivateProfile", P.FRIENDS, P.FRIENDS_PRIVATEPROFILE, data);
	}

	public void SendKakaoMsgRevSet(byte byReceive)
	{
		sendPck_Byte data = new sendPck_Byte();
		data.byValue = byReceive;
		Send("SendKakaoMsgRevSet", P.FRIENDS2, P.FRIENDS2_KAKAOMSGSET, data);
	}

	public void sendBlockAccount()
	{
		Send("sendBlockAccount", P.UPDATECHARACTER, P.UPDATE_BLOCKACCOUNT);
	}
	#endregion

	#region Schedule
	public void sendScheduleUpdateAge()
	{
		Send("sendScheduleUpdateAge", P.SCHEDULE, P.UPDATE_AGE);
	}
	#endregion

	#region Ending
	public void sendEndingReadAlbum(string szAccount)
	{
		Send("sendEndingReadAlbum", P.ENDINGBROWSE, P.ENDING_READALBUM, Account(szAccount));
	}

	public void SendReadCollection(string szAccount)
	{
		Send("SendReadCollection", P.ENDINGBROWSE, P.ENDING_READCOLLECTION, Account(szAccount));
	}

	public void sendEndingReadSingleEnding(string szAccount, string szDaughter)
	{
		Send("sendEndingReadSingleEnding", P.ENDINGBROWSE, P.ENDING_READSINGLE, AccountName(szAccount, szDaughter));
	}

	public void sendEndingUpdateReadFlag(string szDaughter, string szChild)
	{
		Send("sendEndingUpdateReadFlag", P.ENDINGBROWSE, P.ENDING_UPDATEREADFLAG, AccountName(szDaughter, szChild));
	}

	public void sendCloseEndingSlot(string szDaughter)
	{
		Send("sendCloseEndingSlot", P.ENDINGBROWSE, P.ENDING_CLOSESLOT, Account(szDaughter));
	}

	public void SendSwapAlbumCharacter(string szDaughter)
	{
		// Both this method and SendSwapGrowing use ENDING_SWAPGROWING. This one names a daughter,
		// while the other sends the current child's name. ParserSwapGrowing handles the reply to
		// either.
		Send("SendSwapAlbumCharacter", P.ENDINGBROWSE, P.ENDING_SWAPGROWING, Account(szDaughter));
	}

	public void SendSwapGrowing()
	{
		Send("SendSwapGrowing", P.ENDINGBROWSE, P.ENDING_SWAPGROWING, Account(Managers.FamilyData.child.name));
	}

	public void SendImeEnding()
	{
		Send("SendImeEnding", P.ENDING, P.ENDING_IME);
	}

	public void SendEndingRank(byte byEndGroup)
	{
		sendPck_Byte data = new sendPck_Byte();
		data.byValue = byEndGroup;
		Send("SendEndingRank", P.RANK, P.RANK_ENDING, data);
	}
	#endregion

	#region Friend
	public void sendLoadLetter()
	{
		Send("sendLoadLetter", P.FRIENDS, P.FRIENDS_LOADLETTER);
	}

	public void sendTiaraFlag(byte byFlag)
	{
		sendPck_Byte data = new sendPck_Byte();
		data.byValue = byFlag;
		Send("sendTiaraFlag", P.FRIENDS, P.FRIENDS_TIARAFLAG, data);
	}

	public void sendSendTiara(string szAccount)
	{
		Send("sendSendTiara", P.FRIENDS, P.FRIENDS_SENDTIARA, Account(szAccount));
	}

	public void sendAddBF(string szAccount)
	{
		Send("sendAddBF", P.FRIENDS, P.FRIENDS_ADDBF, Account(szAccount));
	}

	public void sendRemoveBF(string szAccount)
	{
		Send("sendRemoveBF", P.FRIENDS, P.FRIENDS_REMOVEBF, Account(szAccount));
	}

	/// <summary>친구 방 가구 돕기.</summary>
	public void SendHelpOut(string szAccount, int nSlot)
	{
		// The reply comes to ParserHelpResult, the same parser used for SendBeHelp.
		Send("SendHelpOut", P.FRIENDS, P.FRIENDS_SENDHELP, Help(szAccount, nSlot));
	}

	/// <summary>친구가 도와준 것 받기.</summary>
	public void SendBeHelp(string szAccount, int nSlot)
	{
		Send("SendBeHelp", P.FRIENDS, P.FRIENDS_REVHELP, Help(szAccount, nSlot));
	}

	/// <summary>
	/// Shared by SendHelpOut and SendBeHelp. The slot is cast to byte, so 256 becomes 0 and -1
	/// becomes 255.
	/// </summary>
	static sendPck_Help Help(string szAccount, int nSlot)
	{
		sendPck_Help data = new sendPck_Help();
		data.byLen = (byte)Managers.StrLength(szAccount);
		data.szAccount = szAccount;
		data.bySlot = (byte)nSlot;
		return data;
	}

	public void sendFriendVisit(string szAccount)
	{
		Send("sendFriendVisit", P.FRIENDS, P.FRIENDS_VISIT, Account(szAccount));
	}

	public void SendFriendInvite(string szAccount, string szFamilyName)
	{
		Send("SendFriendInvite", P.FRIENDS, P.FRIENDS_INVITATION, AccountName(szAccount, szFamilyName));
	}

	public void sendGiftRequest(string szAccount, int nType)
	{
		// The gift type travels as decimal text in the name field: 3 is sent as "3".
		sendPck_AccountName data = AccountName(szAccount, nType.ToString());
		Send("sendGiftRequest", P.FRIENDS, P.FRIENDS_GIFTREQUEST, data);
	}

	public void SendFriendDBInfoAll(string szAccount, string szDaughter)
	{
		Send("SendFriendDBInfoAll", P.FRIENDS2, P.FRIENDS2_DBINFO_ALL, AccountName(szAccount, szDaughter));
	}

	public void sendGpsLoad(int nType)
	{
		sendPck_Int data = new sendPck_Int();
		data.dwValue = nType;
		Send("sendGpsLoad", P.FRIENDS, P.FRIENDS_GPSLOAD, data);
	}

	public void sendGpsUpdate(sendPck_GpsUpdate data)
	{
		Send("sendGpsUpdate", P.FRIENDS, P.FRIENDS_GPSUPDATE, data);
	}

	public void sendReqRankScore()
	{
		Send("sendReqRankScore", P.RANK, P.RANK_REQSCORE);
	}

	public void SendKFGameLastTotalRank(int nMin, int nMax)
	{
		// The rank range goes as decimal text, min in the account field and max in the name field:
		// 1 and 50 become "1" and "50".
		sendPck_AccountName data = AccountName(nMin.ToString(), nMax.ToString());
		Send("SendKFGameLastTotalRank", P.RANK, P.RANK_LASTWEEK, data);
	}

	public void SendKFGameRewardGive(short wID, string szDate)
	{
		// The reward id goes as text in the account field and the date string in the name field.
		Send("SendKFGameRewardGive", P.RANK, P.RANK_LASTWEEKREWORD, AccountName(wID.ToString(), szDate));
	}

	public void SendInviteRoomListInsert(int nInviteNum, byte byMyDaughter, string strAccount, string strFamilyName, string strDaughter, float fPoint1, float fPoint2, int nPlayAni)
	{
		sendPck_InviteInsert data = new sendPck_InviteInsert();
		data.nInviteNum = nInviteNum;
		data.byMyDaughter = byMyDaughter;
		data.strAccount = strAccount;
		data.strFamilyName = strFamilyName;
		data.strDaughter = strDaughter;
		data.fPoint1 = fPoint1;
		data.fPoint2 = fPoint2;
		data.nPlayAni = nPlayAni;
		Send("SendInviteRoomListInsert", P.FRIENDS2, P.FRIENDS2_INVITEINSERT, data);
	}

	public void SendInviteRoomListUpdate(InviteDaughterUpdateInfo info)
	{
		Send("SendInviteRoomListUpdate", P.FRIENDS2, P.FRIENDS2_INVITEUPDATE, info);
	}

	public void SendInviteRoomListDelete(int nInviteNum, string strAccount, string strDaughter)
	{
		sendPck_InviteDelete data = new sendPck_InviteDelete();
		data.nInviteNum = nInviteNum;
		data.strAccount = strAccount;
		data.strDaughter = strDaughter;
		Send("SendInviteRoomListDelete", P.FRIENDS2, P.FRIENDS2_INVITEDELETE, data);
	}
	#endregion

	#region Pet
	public void SendPetHelp(string szAccount, byte bySlot)
	{
		sendPck_PetHelp data = new sendPck_PetHelp();
		data.bySlot = bySlot;
		data.szAccount = szAccount;
		data.byLen = (byte)Managers.StrLength(szAccount);
		Send("SendPetHelp", P.FRIENDS2, P.FRIENDS2_PETHELP, data);
	}

	public void SendPetHelpCheck(byte bySlot, string szAccount)
	{
		sendPck_PetHelp data = new sendPck_PetHelp();
		data.bySlot = bySlot;
		data.szAccount = szAccount;
		data.byLen = (byte)Managers.StrLength(szAccount);
		Send("SendPetHelpCheck", P.FRIENDS2, P.FRIENDS2_PETHELPCHECK, data);
	}

	public void SendPetFoodGet(byte bySlot, int nType)
	{
		sendPck_PetFoodGet data = new sendPck_PetFoodGet();
		data.bySlot = bySlot;
		data.nType = nType;
		Send("SendPetFoodGet", P.FRIENDS2, P.FRIENDS2_PETFOODGET, data);
	}

	public void SendPetHelpRequest(string szAccount)
	{
		Send("SendPetHelpRequest", P.FRIENDS2, P.FRIENDS2_PETHELPREQUEST, Account(szAccount));
	}
	#endregion

	#region Quest and event
	public void CompleteTutorialStep(int nStep)
	{
		sendPck_Int data = new sendPck_Int();
		data.dwValue = nStep;
		Send("CompleteTutorialStep", P.QUEST, P.QUEST_COMPLETE_TUTORIAL_STEP, data);
	}

	public void sendMainQuestReq()
	{
		Send("sendMainQuestReq", P.QUEST, P.QUEST_MAINREQ);
	}

	public void SendHopePurposeType(byte byJobType)
	{
		sendPck_Byte data = new sendPck_Byte();
		data.byValue = byJobType;
		Send("SendHopePurposeType", P.QUEST, P.QUEST_PURPOSETYPE, data);
	}

	public void SendAchievementLevelUpReward(short sID)
	{
		sendPck_Int data = new sendPck_Int();
		// The short id widens to int with its sign kept.
		data.dwValue = sID;
		Send("SendAchievementLevelUpReward", P.QUEST, P.QUEST_COMPLETE_TUTORIAL_STEP, data);
	}

	public void sendEventOpenReview()
	{
		Send("sendEventOpenReview", P.EVENT, P.EVENT_OPENREVIEW);
	}

	public void sendEventReview()
	{
		Send("sendEventReview", P.EVENT, P.EVENT_REVIEW);
	}

	public void sendPray(int nType, short wEndingIndex)
	{
		sendPck_Pray data = new sendPck_Pray();
		// nType is cut to a byte, so only its low 8 bits are sent.
		data.byType = (byte)nType;
		data.wEndingIndex = wEndingIndex;
		Send("sendPray", P.EVENT, P.EVENT_PRAY, data);
	}

	public void sendPrayResult()
	{
		Send("sendPrayResult", P.EVENT, P.EVENT_PRAYRESULT);
	}
	#endregion

	#region Store
	public void SendDesignChangeBuy(int nDesignID, int nPattID)
	{
		// The design and pattern ids travel as decimal text in the account and name fields.
		sendPck_AccountName data = AccountName(nDesignID.ToString(), nPattID.ToString());
		Send("SendDesignChangeBuy", P.ITEM, P.ITEM_DESIGNCHANGE, data);
	}

	public void SendPurchaseData(sendPck_PurchaseData data)
	{
		Send("SendPurchaseData", P.ITEM, P.ITEM_PURCHASEDATA, data);
	}
	#endregion

	/// <summary>
	/// Null strings become empty before they are measured, so StrLength never receives null from
	/// here. Each length is taken on the stored value.
	/// </summary>
	static sendPck_AccountName AccountName(string szAccount, string szName)
	{
		sendPck_AccountName data = new sendPck_AccountName();
		data.szAccount = szAccount ?? string.Empty;
		data.byLen = (byte)Managers.StrLength(data.szAccount);
		data.szName = szName ?? string.Empty;
		data.byNameLen = (byte)Managers.StrLength(data.szName);
		return data;
	}
}
