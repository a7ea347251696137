/*
 * Binds each received (main, sub) packet id to a parser and holds those parsers. Most parsers
 * build their reply class, fill it from the packet with makeClass, and then either write the
 * values into shared game state (FamilyData, FriendsData, FriendRoomData, the EntityMgr
 * inventories) or hand the reply to a panel through UIManager.Inst. RegisterParsers must run
 * before packets of these ids are handled, and it registers the pet parsers at its end. The
 * session parsers form a chain: the server-group reply leads to the login and server-list request,
 * the list leads to the game-server request, and that reply connects and then starts the game.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using P = IG.NETWORK.Packet;

/// <summary>
/// 받는 패킷: which parser takes each (main, sub) id.
/// </summary>
public partial class PacketHandler : MonoBehaviour
{
	/// <summary>
	/// Each Register call ties one (main, sub) pair to one parser. ParserHelpResult is bound twice,
	/// to the send-help and the receive-help replies, so both outcomes go through the same panel
	/// call. Keep each pair on a single line so a packet has one clear parser.
	/// </summary>
	void RegisterParsers()
	{
		Register(P.SESSION, P.SESSION_SERVERGROUP, ParserServerGroup);
		Register(P.SESSION, P.SESSION_SERVERLIST, ParserServerList);
		Register(P.SESSION, P.SESSION_GAMESERVER, ParserGameServer);
		Register(P.SESSION, P.SESSION_GUESTLOGIN, ParserGuestLogin);
		// Packets without a sub id are registered with 0, as the warp below is.
		Register(P.GAMESTART, 0, ParserGameStart);
		Register(P.MYINFO, P.MYINFO_CHARACTER, ParserMyInfoCharacter);
		Register(P.MYINFO, P.MYINFO_PLAYTIME, ParserPlayTime);
		Register(P.MYINFO, P.MYINFO_VIPLEVEL, ParserVIPLevel);
		Register(P.MYINFO, P.MYINFO_STATE, ParserMyInfoState);
		Register(P.EVENT, P.EVENT_PRAY, ParserPray);
		Register(P.QUEST, P.QUEST_MAINREQ, ParserMainQuest);
		Register(P.EVENT, P.EVENT_START, ParserEventStart);
		Register(P.ITEM, P.ITEM_ROULETTE, ParserRoulette);
		Register(P.ITEM, P.ITEM_ROULETTE_COIN, ParserRulletCoin);
		Register(P.ITEM, P.ITEM_RUBY, ParserRuby);
		Register(P.ITEM, P.ITEM_PURCHASEDATA, ParserPurchaseData);
		Register(P.ITEM, P.ITEM_BUY_ADD_INVEN_MAXSLOT, ParserAddInvenSlot);
		Register(P.MYINFO, P.MYINFO_INVENTORY, parserMyInfoInventory);
		Register(P.ITEM, P.ITEM_EQUIP, ParserItemEquip);
		Register(P.ENDINGBROWSE, P.ENDING_READBROWSE, ParserEndingBrowse);
		Register(P.ENDINGBROWSE, P.ENDING_READBROWSE2, ParserEndingBrowse2);
		Register(P.ENDINGBROWSE, P.ENDING_READALBUM, ParserEndingReadAlbum);
		Register(P.ENDINGBROWSE, P.ENDING_READCOLLECTION, ParserReadCollection);
		Register(P.ENDINGBROWSE, P.ENDING_CLOSESLOT, ParserCloseEndingSlot);
		Register(P.ENDINGBROWSE, P.ENDING_UPDATEREADFLAG, ParserUpdateReadFlag);
		Register(P.ITEM, P.ITEM_BUY_ADD_ENDING_MAXSLOT, ParserAddEndingSlot);
		Register(P.ENDINGBROWSE, P.ENDING_SWAPGROWING, ParserSwapGrowing);
		Register(P.RANK, P.RANK_ENDING, ParserEndingRank);
		Register(P.FRIENDS, P.FRIENDS_APPFRIEND, ParserAppFriendList);
		Register(P.FRIENDS, P.FRIENDS_FRIENDLIST, ParserFriendList);
		Register(P.RANK, P.RANK_SCORE, ParserRankScore);
		Register(P.FRIENDS, P.FRIENDS_VISIT, ParserFriendVisit);
		Register(P.FRIENDS, P.FRIENDS_SCHEDULEHELPLIST, ParserScheduleHelpList);
		Register(P.FRIENDS, P.FRIENDS_KFLASTRANK, ParserKFLastRank);
		Register(P.FRIENDS, P.FRIENDS_GPSLOAD, ParserGpsLoad);
		Register(P.FRIENDS, P.FRIENDS_INVITATIONCOUNT, ParserInvitationCount);
		Register(P.FRIENDS, P.FRIENDS_REVHELPLIST, ParserHelpList);
		Register(P.FRIENDS, P.FRIENDS_PETHELPREQUESTLIST, ParserPetHelpRequestList);
		Register(P.FRIENDS2, P.FRIENDS2_PETHELPREQUEST, ParserPetHelpRequest);
		Register(P.FRIENDS, P.FRIENDS_SENDHELP, ParserHelpResult);
		Register(P.FRIENDS, P.FRIENDS_REVHELP, ParserHelpResult);
		Register(P.RANK, P.RANK_LASTWEEK, ParserKFGameLastTotalRank);
		Register(P.FRIENDS2, P.FRIENDS2_INVITELIST, ParserInviteRoomList);
		Register(P.FRIENDS2, P.FRIENDS2_INVITEFEATURE, ParserInviteRoomListFeature);
		Register(P.MYINFO, P.MYINFO_BUFF, parserMyInfoBuff);
		// The warp id comes from the User.Packet enum and is cast to P so that it fits the same
		// table.
		Register((P)User.Packet.USER_WARP, 0, parserUserWarp);
		Register(P.CREATE, P.CREATE_CHECKNAME, ParserCharacterDupcheck);
		Register(P.CREATE, P.CREATE_CHECKNICKNAME, ParserCharacterNameCheck);
		Register(P.CHARACTER, P.CHARACTER_STATUSUPDATE, ParserCharacterStatusUpdate);
		Register(P.CHARACTER, P.CHARACTER_FAMILYPOINT, ParserCharacterFamilyPoint);
		Register(P.CHARACTER, P.CHARACTER_LEAVE, ParserCharacterLeave);
		Register(P.CHARACTER, P.CHARACTER_RE_CREATE, ParserCharacterReCreate);
		Register(P.FAMILY, P.FAMILY_CHECKNAME, ParserFamilyDupCheck);
		Register(P.ENDING, P.ENDING_START, ParserEnding);
		Register(P.ENDING, P.ENDING_SCENE, ParserEndingScene);
		Register(P.ENDING, P.ENDING_SCHEDULE, ParserEndingSchedule);
		Register(P.ENDING, P.ENDING_TEMP_START, ParserTempEndingStart);
		Register(P.STORE, P.STORE_OPEN, ParserStoreTranOpen);
		Register(P.TRAN_STORE, P.TRAN_STORE_TYPE_BUY, ParserStoreTranBuy);
		Register(P.TRAN_STORE, P.TRAN_STORE_TYPE_SELL, ParserStoreTranSell);
		Register(P.STORE, P.STORE_PRESENT, ParserStoreTranPresent);
		Register(P.STORE, P.STORE_BUYRANDOMBOX, ParserStoreTranBuyRandomBox);
		Register(P.SCHEDULE, P.ACTING_POWER, ParserActingPower);
		Register(P.SCHEDULE, P.DAY_IDX, ParserDayIndex);
		Register(P.SCHEDULE, P.REQ_SCH_PROGRESS, ParserScheduleProgress);
		Register(P.SCHEDULE, P.SCH_PROGRESS_CHECK, ParserScheduleProgressCheck);
		// The pet ids are registered last, by the pet part of this class.
		RegisterPetParsers();
	}

	#region Session
	/// <summary>서버 그룹: the player picks one; then the login and server list are asked for.</summary>
	public void ParserServerGroup(revPacket packet)
	{
		revPck_ServerGroup pck = new revPck_ServerGroup();
		packet.makeClass(pck);
		// The panel gets the group list and OnSelectServerGroup as its callback. Nothing else is
		// sent until the player picks a group.
		NGServerGroup.Set(pck.listGroup, OnSelectServerGroup);
		UIManager.Inst.ngServerGroup.Show(true);
	}

	/// <summary>
	/// The picked index is stored as a byte, so an index of 256 would become 0. It must be in
	/// SessionLogin.sergroup before the send, because sendSessionLoginServerlist copies that field
	/// into its request. Sending first would ask with the old group.
	/// </summary>
	void OnSelectServerGroup(int nIndex)
	{
		SessionLogin.sergroup = (byte)nIndex;
		sendSessionLoginServerlist();
	}

	/// <summary>서버 목록: on the phone the first server, on desktop the one picked in the server window.</summary>
	public void ParserServerList(revPacket packet)
	{
		revPck_ServerList pck = new revPck_ServerList();
		packet.makeClass(pck);
		SessionLogin login = Managers.Procedure.CurrentComponent as SessionLogin;
		// Android, iPhone, or any moment when the current procedure is not the login screen takes
		// the automatic path. Only a non-phone platform showing the login screen lets the player
		// choose.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || login == null)
		{
			// An empty list falls back to 0. For servers with nIndex 7 and 9 in that order, 7 is
			// chosen. The value is sent as the server's nIndex, not as its position in the list.
			Managers.nServerSelect = pck.listServer.Count > 0 ? pck.listServer[0].nIndex : 0;
			sendSessionLoginGameserver(Managers.nServerSelect);
		}
		else
		{
			// The choice is left to the login screen, so no request is sent here.
			login.SetServerList(pck.listServer);
		}
	}

	/// <summary>게임서버 주소: the game server is connected; the game starts with the SDK's token (TokenCheck), on desktop without one.</summary>
	public void ParserGameServer(revPacket packet)
	{
		revPck_GameServer pck = new revPck_GameServer();
		packet.makeClass(pck);
		// nGameSID is kept before connecting because sendGameStart copies it into the game-start
		// request.
		nGameSID = pck.dwSID;
		// Only Android runs CallTokenCheck after connecting. Every other platform, iPhone
		// included, calls sendGameStart directly as the connect callback.
		ServerConnect(pck.szIP, pck.nPort, 1, Application.platform == RuntimePlatform.Android ? KakaoManager.Instance.CallTokenCheck : sendGameStart);
	}

	public void ParserGuestLogin(revPacket packet)
	{
		revPck_GuestLogin pck = new revPck_GuestLogin();
		packet.makeClass(pck);
		SessionLogin login = Managers.Procedure.CurrentComponent as SessionLogin;
		// The guest account reaches the login screen only while it is the current procedure.
		// Otherwise the reply is dropped.
		if (login != null)
			login.ParseGuestLogin(pck.szAccount);
	}
	#endregion

	#region GameStart
	/// <summary>게임 시작: 0 enters the room.</summary>
	public void ParserGameStart(revPacket packet)
	{
		revPck_GameStart pck = new revPck_GameStart();
		packet.makeClass(pck);
		// Any nonzero result shows message 3622 with an OK button and returns, so the intro and
		// login panels stay as they are.
		if (pck.byResult != 0)
		{
			NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(3622), NGMessageBox.eMessageBoxType.okey);
			return;
		}
		// Unity's bool test on each panel skips any that is missing or destroyed before hiding it.
		if (UIManager.Inst.ngIntro) UIManager.Inst.ngIntro.Show(false, NGIntro.eIntroState.eLoading);
		if (UIManager.Inst.ngLogin) UIManager.Inst.ngLogin.Show(false);
		// This is the same zone change that a friend visit and a daughter swap use.
		Managers.Procedure.ZoneChange(2, 0);
	}

	/// <summary>스케줄을 도운 친구: the seconds left become the end time on the realtimeSinceStartup clock, as NGFriend reads it.</summary>
	public void ParserScheduleHelpList(revPacket packet)
	{
		revPck_SchedlueFriendHelpList pck = new revPck_SchedlueFriendHelpList();
		packet.makeClass(pck);
		foreach (revPck_SchedlueFriendHelpList.FriendInfo info in pck.listFriend)
			info.dwTime += (int)Time.realtimeSinceStartup;
		Managers.FriendsData.listScheduleHelped = pck.listFriend;
	}

	/// <summary>지난주 축제: my ranks and the reward left to claim.</summary>
	public void ParserKFLastRank(revPacket packet)
	{
		revPck_KFLastRank pck = new revPck_KFLastRank();
		packet.makeClass(pck);
		KingdomFestival kf = Managers.kingdomFestival;
		kf.nLastGameRank = pck.dwGameRank;
		kf.nLastTotalRank = pck.dwTotalRank;
		kf.szLastDate = pck.szDate;
		kf.nLastRewardCount = pck.nRewardCount;
		// A total rank of 0 means no rank last week, so bLastRank is true only for a rank above
		// zero.
		kf.bLastRank = pck.dwTotalRank > 0;
		Managers.FriendsData.myData.dwKF_LastTotalRank = pck.dwTotalRank;
	}

	public void ParserKFGameLastTotalRank(revPacket packet)
	{
		revPck_KFGameTotalRank pck = new revPck_KFGameTotalRank();
		packet.makeClass(pck);
		Managers.kingdomFestival.Recv_GameLastTotalRank(pck);
	}

	/// <summary>나를 도와준 친구들: markers in my room.</summary>
	public void ParserHelpList(revPacket packet)
	{
		revPck_HelpList pck = new revPck_HelpList();
		packet.makeClass(pck);
		// 친구 방에서는 그 친구가 받은 도움 (its helped slots), 내 방에서는 나를 도와준 친구들.
		if (Managers.FriendRoomData.bIsFrienRoom)
			UIManager.Inst.ngHelpOut.SetFriendHelped(pck.listHelp);
		else
			UIManager.Inst.ngHelpOut.SetHelpList(pck.listHelp);
	}

	/// <summary>도와주기, 도움 받기 결과: the slot's marker shows the rewards.</summary>
	public void ParserHelpResult(revPacket packet)
	{
		revPck_HelpResult pck = new revPck_HelpResult();
		packet.makeClass(pck);
		// The whole reply goes to the help panel, which places the rewards on the slot's marker.
		UIManager.Inst.ngHelpOut.HelpResult(pck);
	}

	/// <summary>펫 도움 요청: today's asked friends, then each new one as it is asked.</summary>
	public void ParserPetHelpRequestList(revPacket packet)
	{
		revPck_PetHelpRequestList pck = new revPck_PetHelpRequestList();
		packet.makeClass(pck);
		UIManager.Inst.ngPetHelpList.SetHelpList(pck.listRequest);
	}

	public void ParserPetHelpRequest(revPacket packet)
	{
		PetHelpRequest pck = new PetHelpRequest();
		packet.makeClass(pck);
		// Only the account id of the friend just asked is passed on.
		UIManager.Inst.ngPetHelpList.HelpRequestResult(pck.szAccountID);
	}

	/// <summary>방 손님 목록: the slots, then (next packet) what each guest wears.</summary>
	public void ParserInviteRoomList(revPacket packet)
	{
		revPck_InviteDaughterList pck = new revPck_InviteDaughterList();
		packet.makeClass(pck);
		// The slot list and the guests' features (below) come as two packets. Both go to the same
		// roomInvite object in arrival order.
		Managers.FamilyData.child.roomInvite.RecvInviteRoomList(pck);
	}

	/// <summary>딸 바꾸기: the chosen daughter (her ending, 0 while growing) comes into the room anew.</summary>
	public void ParserSwapGrowing(revPacket packet)
	{
		sendPck_Int pck = new sendPck_Int();
		// The reply is read with the one-int sendPck_Int layout.
		packet.makeClass(pck);
		Managers.FamilyData.dwEndingIndex = pck.dwValue;
		// The ending index is stored on every reply. The room reloads only when bSwapChar was set,
		// and the flag is cleared first, so a second reply does not reload the room again.
		if (!Managers.FamilyData.bSwapChar) return;
		Managers.FamilyData.bSwapChar = false;
		Managers.Procedure.ZoneChange(2, 0);
	}

	/// <summary>받은 친구 초대 수: any lights the friend menu's new mark.</summary>
	public void ParserInvitationCount(revPacket packet)
	{
		// One DWORD is read directly from the packet. A count of 0 clears the mark and any other
		// count sets it.
		Managers.FriendsData.IsNewInviteByMe = packet.ReadDWORD() > 0;
	}

	public void ParserInviteRoomListFeature(revPacket packet)
	{
		revPck_InviteDaughterFeature pck = new revPck_InviteDaughterFeature();
		packet.makeClass(pck);
		Managers.FamilyData.child.roomInvite.RecvInviteRoomListFeature(pck);
	}

	public void ParserMyInfoCharacter(revPacket packet)
	{
		revPck_MyInfoCharacter pck = new revPck_MyInfoCharacter();
		packet.makeClass(pck);
		FamilyData family = Managers.FamilyData;
		// The socket id from this reply is the one EntityMgr uses as mine.
		EntityMgr.Instance.MySocketID = pck.dwSID;
		family.Userid = pck.szAccount;
		family.szName = pck.szFamilyName;
		family.child.ucid = pck.ucid;
		family.child.name = pck.szChildName;
		family.child.age = pck.byAge;
		// DateTime throws on a month or day that does not exist, for example month 0. In that case
		// the fields after this line keep their old values.
		family.child.birthday = new DateTime(pck.wBirthYear, pck.byBirthMonth, pck.byBirthDay);
		family.child.curDate = new DateTime(pck.wYear, pck.byMonth, pck.byDay);
		family.gold = pck.nGold;
		family.ruby = pck.nRuby;
		family.rulletCoin = pck.sRulletCoin;
		family.familyPoint = pck.fFamilyPoint;
		family.sociality = pck.fSociality;
		family.FamilyRank = pck.byFamilyRank;
		family.child.actingPower = pck.sActingPower;
		family.sEndingSlotCount = pck.sEndingSlotCount;
		family.byMaxArea = pck.byMaxArea;
		family.lTutorialFlag = pck.lTutorialFlag;
		family.child.byHoroscope = pck.byHoroscope;
		family.child.byBodyType = pck.byBodyType;
		family.child.dietType = (DietType)pck.byDiet;
		// My own entry in the friends data is filled from the same reply, so that rankings can
		// show my id, family name and grade text.
		Managers.FriendsData.myData.szUserID = family.Userid;
		Managers.FriendsData.myData.familyName = family.szName;
		Managers.FriendsData.myData.szGrade = Managers.FriendsData.GetStringGrade(pck.byFamilyRank);
	}

	/// <summary>오늘 논 시간 (seconds): the play-time warnings follow it.</summary>
	public void ParserPlayTime(revPacket packet)
	{
		revPck_PlayTime pck = new revPck_PlayTime();
		packet.makeClass(pck);
		Managers.Procedure.SetGameAddiction(pck.dwPlayTime);
	}

	public void ParserVIPLevel(revPacket packet)
	{
		revPck_VIPLevel pck = new revPck_VIPLevel();
		packet.makeClass(pck);
		// 등급이 오르면 (접속 때 받은 첫 등급이 아니라) 축하 메시지와 폭죽.
		if (Managers.FamilyData.nVIPLevel >= 0 && pck.byVIPLevel > Managers.FamilyData.nVIPLevel)
			UIManager.Inst.ngMessageBoxVIP.Open(NGMessageBoxVIP.eVIPMessageType.get, pck.byVIPLevel);
		Managers.FamilyData.nVIPLevel = pck.byVIPLevel;
		// Without a status panel, the level is kept only in FamilyData.
		if (UIManager.Inst.ngStatus)
		{
			UIManager.Inst.ngStatus.nRubyPayment = pck.nRubyPayment;
			UIManager.Inst.ngStatus.SetVIP(pck.byVIPLevel);
		}
	}
	#endregion

	#region State and event
	/// <summary>딸의 상태: hit points and the abilities.</summary>
	public void ParserMyInfoState(revPacket packet)
	{
		revPck_MyInfoState pck = new revPck_MyInfoState();
		packet.makeClass(pck);
		ChildData child = Managers.FamilyData.child;
		child.dwHP = pck.dwHP;
		child.dwMaxHP = pck.dwMaxHP;
		child.dwMP = pck.dwMP;
		child.dwMaxMP = pck.dwMaxMP;
		// Each listed ability is written to both ability and abilityBase with the same value.
		// Abilities missing from the list keep their earlier values.
		foreach (revPck_MyInfoState.AbilityValue ability in pck.listAbility)
		{
			child.ability.SetAbility(ability.byType, ability.nValue);
			child.abilityBase.SetAbility(ability.byType, ability.nValue);
		}
	}

	/// <summary>기도 결과: the stats it gave.</summary>
	public void ParserPray(revPacket packet)
	{
		revPck_Pray pck = new revPck_Pray();
		packet.makeClass(pck);
		UIManager.Inst.ngPray.ParserPray(pck);
	}
	#endregion

	#region Quest
	/// <summary>이번 달 퀘스트: the monthly schedule lists them when it is open.</summary>
	public void ParserMainQuest(revPacket packet)
	{
		revPck_MainQuest pck = new revPck_MainQuest();
		packet.makeClass(pck);
		// The quest list is cleared first, so an empty reply leaves no quests.
		QuestManager.Instans.questData.Clear();
		foreach (int target in pck.listTarget)
		{
			QuestManager.QuestData quest = new QuestManager.QuestData();
			quest.dwTargetIndex = target;
			QuestManager.Instans.questData.Add(quest);
		}
		// bUpdateMainQuestReq is cleared whether or not the schedule is open.
		Managers.FamilyData.bUpdateMainQuestReq = false;
		// Only an open monthly schedule is redrawn here.
		if (UIManager.Inst.ngMonthlySchedule.gameObject.activeSelf)
			UIManager.Inst.ngMonthlySchedule.monthlyQuest.SetQuest();
	}
	#endregion

	#region Event start
	/// <summary>로그인 때의 이벤트: each pop-up is told its event is on.</summary>
	public void ParserEventStart(revPacket packet)
	{
		revPck_EventStart pck = new revPck_EventStart();
		packet.makeClass(pck);
		// Start and end arrive as DateTime ticks (100-nanosecond units), which is the form the
		// DateTime(long) constructor takes.
		DateTime start = new DateTime(pck.lStartTicks);
		DateTime end = new DateTime(pck.lEndTicks);
		// Unknown types fall through with nothing set. Types 7 and 8 ignore the dates.
		switch (pck.byType)
		{
			case 1: MEventAttendance.SetEvent(start, end, pck.byRemainDay); break;
			case 2: MEventPathImage.SetEvent(start, end); break;
			case 3: MEventReview.SetEvent(start, end); break;
			case 4:
				GameTableStruct.NORMALEVENT_TABLE tbl;
				// Type 4 needs its row in the normal-event table. If dwNormalEvent has no row, the
				// event is dropped.
				if (Managers.table.m_tbl_NormalEvent.TryGetValue(pck.dwNormalEvent, out tbl))
					MEventSalesPromotion.SetEvent(start, end, tbl);
				break;
			case 5: MEventFacebook.SetEvent(start, end); break;
			case 6: MEventFriendInvite.SetEvent(start, end); break;
			case 7: MEventEnding.SetEvent(); break;
			case 8: MEventHelp.SetEvent(); break;
		}
	}
	#endregion

	#region Roulette and money
	/// <summary>룰렛 결과: the slot the wheel stops on.</summary>
	public void ParserRoulette(revPacket packet)
	{
		revPck_Roulette pck = new revPck_Roulette();
		packet.makeClass(pck);
		if (UIManager.Inst.ngRoulette) UIManager.Inst.ngRoulette.SetResult(pck.byResult);
	}

	public void ParserRulletCoin(revPacket packet)
	{
		revPck_RulletCoin pck = new revPck_RulletCoin();
		packet.makeClass(pck);
		Managers.FamilyData.rulletCoin = pck.sRulletCoin;
		// ShopBuyEnd closes the purchase after the new coin count is stored. The bag-slot and
		// pet-slot replies do the same.
		UIManager.Inst.ngShop.ShopBuyEnd();
	}

	/// <summary>가방 칸: the bag's slots now.</summary>
	public void ParserAddInvenSlot(revPacket packet)
	{
		// The bag size is read directly as one DWORD, with no reply class.
		EntityMgr.Instance.playerInventory.nMaxSlot = packet.ReadDWORD();
		UIManager.Inst.ngShop.ShopBuyEnd();
	}

	/// <summary>루비와 골드 (after the server spent them).</summary>
	public void ParserRuby(revPacket packet)
	{
		revPck_Ruby pck = new revPck_Ruby();
		packet.makeClass(pck);
		Managers.FamilyData.ruby = pck.nRuby;
		Managers.FamilyData.gold = pck.nGold;
	}

	/// <summary>결제 확인: the server has the order, so the saved one is not sent again.</summary>
	public void ParserPurchaseData(revPacket packet)
	{
		// No packet data is read. The reply alone is taken as the confirmation.
		KakaoManager.Instance.delete_SaveFile();
	}

	/// <summary>착용 아이템: what each worn slot holds; dwExp is the design it shows when changed.</summary>
	public void ParserItemEquip(revPacket packet)
	{
		revPck_Inventory pck = new revPck_Inventory();
		packet.makeClass(pck);
		// The worn list is cleared first, so a slot missing from the reply ends up empty. Each
		// item is added with the equip slot type.
		EntityMgr.Instance.playerInventory.EquipItemList.Clear();
		foreach (EquipItem item in pck.EquipList)
			EntityMgr.Instance.playerInventory.AddSlot((int)eSlotType.equipType, item);
	}
	#endregion

	#region Album
	/// <summary>이룬 엔딩 (bit fields): ids 1-256, then from 257 on.</summary>
	public void ParserEndingBrowse(revPacket packet)
	{
		revPck_EndingBrowse pck = new revPck_EndingBrowse();
		packet.makeClass(pck);
		NGHope.ParserEnding(pck.dwEnding);
	}

	public void ParserEndingBrowse2(revPacket packet)
	{
		revPck_EndingBrowse pck = new revPck_EndingBrowse();
		packet.makeClass(pck);
		NGHope.ParserEnding2(pck.dwEnding);
	}

	/// <summary>앨범: the daughters kept, then the album's own reply handling.</summary>
	public void ParserEndingReadAlbum(revPacket packet)
	{
		revPck_EndingReadAlbum pck = new revPck_EndingReadAlbum();
		packet.makeClass(pck);
		// In a friend's room the album count belongs to the friend, so it is stored only at home.
		// The album data itself is still handed on below.
		if (!Managers.FriendRoomData.bIsFrienRoom)
			Managers.FamilyData.nAlbumItemCount = pck.albumCount;
		// When the ending result screen asked for the album (bAlbumCheck), only that screen gets
		// the reply, and the album panel is not updated.
		if (UIManager.Inst.ngEndingResult.bAlbumCheck)
		{
			UIManager.Inst.ngEndingResult.AlbumCheck(pck);
			return;
		}
		NGAlbum.SetAlbumData(pck);
		UIManager.Inst.ngAlbum.ReceiveReadAlbum();
	}

	public void ParserReadCollection(revPacket packet)
	{
		revPck_ReadCollection pck = new revPck_ReadCollection();
		packet.makeClass(pck);
		NGAlbum.SetCollectionData(pck);
		UIManager.Inst.ngAlbum.ReceiveReadCollection();
	}

	public void ParserCloseEndingSlot(revPacket packet)
	{
		UIManager.Inst.ngAlbum.ParserCloseEndingSlot();
	}

	public void ParserUpdateReadFlag(revPacket packet)
	{
		UIManager.Inst.ngAlbum.ParserUpdateReadFlag();
	}

	/// <summary>앨범 칸 구매: the new slot count.</summary>
	public void ParserAddEndingSlot(revPacket packet)
	{
		revPck_AddEndingSlot pck = new revPck_AddEndingSlot();
		packet.makeClass(pck);
		UIManager.Inst.ngShop.ShopBuyEnd();
		Managers.FamilyData.sEndingSlotCount = pck.sEndingSlotCount;
		UIManager.Inst.ngAlbum.ParserAddSlot();
	}

	public void ParserEndingRank(revPacket packet)
	{
		revPck_EndingRank pck = new revPck_EndingRank();
		packet.makeClass(pck);
		UIManager.Inst.ngEndingRank.ParserEndingRank(pck);
	}

	/// <summary>게임을 하는 친구 목록.</summary>
	public void ParserAppFriendList(revPacket packet)
	{
		SetFriendList(packet, Managers.FriendsData.dicAppFriendData);
	}

	/// <summary>게임 친구 목록: grades, weekly scores, tiara and pester flags; an open ranking shows them again.</summary>
	public void ParserFriendList(revPacket packet)
	{
		SetFriendList(packet, Managers.FriendsData.dicFriendData);
		// activeInHierarchy means the ranking redraws only when it and all its parents are shown.
		if (UIManager.Inst.ngFriendInfo && UIManager.Inst.ngFriendInfo.panelRanking.gameObject.activeInHierarchy)
			UIManager.Inst.ngFriendInfo.panelRanking.SetList();
	}

	/// <summary>
	/// Both friend lists share one reply layout. The target dictionary is cleared and refilled by
	/// user id, so an empty reply empties it and a repeated id keeps the last entry.
	/// </summary>
	void SetFriendList(revPacket packet, Dictionary<string, FriendData> dic)
	{
		revPck_AppFriendList pck = new revPck_AppFriendList();
		packet.makeClass(pck);
		dic.Clear();
		foreach (revPck_AppFriendList.FriendInfo info in pck.listFriend)
			dic[info.szUserID] = MakeFriendData(info);
	}

	/// <summary>가까운 친구: the nearby families go to the friend-info panel's suggestions.</summary>
	public void ParserGpsLoad(revPacket packet)
	{
		revPck_AppFriendList pck = new revPck_AppFriendList();
		packet.makeClass(pck);
		List<FriendData> list = new List<FriendData>();
		foreach (revPck_AppFriendList.FriendInfo info in pck.listFriend)
			list.Add(MakeFriendData(info));
		// The list is built even when the panel is missing, and is then simply dropped.
		if (UIManager.Inst.ngFriendInfo)
			UIManager.Inst.ngFriendInfo.panelRecommendFriend.SetList(list);
	}

	/// <summary>
	/// Copies the reply fields one to one and adds the grade text derived from byGrade.
	/// </summary>
	static FriendData MakeFriendData(revPck_AppFriendList.FriendInfo info)
	{
		FriendData fd = new FriendData();
		fd.szUserID = info.szUserID;
		fd.familyName = info.szFamilyName;
		fd.byGrade = info.byGrade;
		fd.szGrade = Managers.FriendsData.GetStringGrade(info.byGrade);
		fd.friendType = info.friendType;
		fd.bySex = info.bySex;
		fd.byPrefer = info.byPrefer;
		fd.dwWeeklyScore = info.dwWeeklyScore;
		fd.byTiaraFlag = info.byTiaraFlag;
		fd.bSendTiara = info.bSendTiara;
		fd.sendBF = info.sendBF;
		fd.bPesterTiara = info.bPesterTiara;
		fd.bPesterRuby = info.bPesterRuby;
		fd.dwKF_Score = info.dwKF_Score;
		fd.strKF_BestGirlName = info.strKF_BestGirlName;
		fd.szImgUrl = info.szImgUrl;
		return fd;
	}

	/// <summary>주간 점수: the friends' and mine; an open ranking shows them again.</summary>
	public void ParserRankScore(revPacket packet)
	{
		revPck_RankScore pck = new revPck_RankScore();
		packet.makeClass(pck);
		FriendsData friends = Managers.FriendsData;
		foreach (revPck_RankScore.Score score in pck.listScore)
		{
			FriendData fd;
			// My own id is checked first, so my score never lands in dicFriendData. Ids that are
			// neither mine nor in that dictionary are skipped.
			if (score.szUserID == friends.myData.szUserID)
				friends.myData.dwWeeklyScore = score.dwWeeklyScore;
			else if (friends.dicFriendData.TryGetValue(score.szUserID, out fd))
				fd.dwWeeklyScore = score.dwWeeklyScore;
		}
		if (UIManager.Inst.ngFriendInfo && UIManager.Inst.ngFriendInfo.panelRanking.gameObject.activeInHierarchy)
			UIManager.Inst.ngFriendInfo.panelRanking.SetList();
	}

	/// <summary>친구 방 방문: the owner is kept and the room is entered as the friend's.</summary>
	public void ParserFriendVisit(revPacket packet)
	{
		revPck_FriendVisit pck = new revPck_FriendVisit();
		packet.makeClass(pck);
		// Any nonzero result returns with no room state changed.
		if (pck.byResult != 0) return;
		FriendRoomData room = Managers.FriendRoomData;
		room.data.strAccount = pck.szAccount;
		room.data.strName = pck.szFamilyName;
		room.data.byFamilyRank = pck.byFamilyRank;
		room.szUserSid = pck.szAccount;
		room.szFamilyName = pck.szFamilyName;
		room.szDaughterName = pck.szDaughterName;
		// bIsFrienRoom is set before the zone change. The help list, album and pet-food parsers
		// then treat the room as the friend's.
		room.bIsFrienRoom = true;
		if (UIManager.Inst.ngFriendInfo) UIManager.Inst.ngFriendInfo.Show(false);
		// The album is hidden only if it exists and is active.
		if (UIManager.Inst.ngAlbum && UIManager.Inst.ngAlbum.gameObject.activeSelf) UIManager.Inst.ngAlbum.Show(false);
		Managers.Procedure.ZoneChange(2, 0);
	}
	#endregion
}
