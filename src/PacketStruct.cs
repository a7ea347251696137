/*
 * Plain data classes for packet payloads: receive shapes (revPck_, revdPck_) and send shapes
 * (sendPck_), holding only public fields, some with nested element classes. Field order is the
 * wire order, so adding, removing or reordering a field changes the bytes of every packet that
 * uses the class. A send class carrying a string usually puts a length field just before it;
 * PacketHandler.Account fills such a pair for sendPck_Account. Lists and arrays are created with
 * each instance, so a new object starts with empty lists or zeroed arrays rather than null.
 */
using System;
using System.Collections.Generic;

// 패킷 구조체: the payload classes that sendPacket.InsertClass writes and revPacket.makeClass reads,
// fields in declaration order.

#region MyInfo
public class revPck_Inventory
{
	public short sItemCount;
	/// <summary>
	/// Starts empty. No shown code ties sItemCount to EquipList.Count, so a maintainer should not
	/// assume they match.
	/// </summary>
	public List<EquipItem> EquipList = new List<EquipItem>();
}

public class revPck_MyInfoBuff
{
	public byte byType;
	public byte byCnt;
	public int dwBuffID;
}
#endregion

#region Character
public class revPck_CharacterStatusUpdate
{
	public int dwSID;
	public int dwBreast;
	public int dwHip;
	public int dwHeight;
	public int dwWeight;
	public short sStress;
	public byte bySick;
	public byte byBad;
	public byte byLove;
}

public class revPck_CharacterFamilyPoint
{
	/// <summary>
	/// Family point and sociality are floats, while the rank beside them is a single byte (0–255).
	/// </summary>
	public float fFamilyPoint;
	public float fSociality;
	public byte byFamilyRank;
}

public class revPck_CharacterLeave
{
	public byte byResult;
}

public class revPck_CharacterReCreate
{
	public int dwUcid;
}

public class sendPck_CharacterReCreate
{
	public byte byNameLen;
	public string szName;
}
#endregion

#region Ending
public class revPck_Ending
{
	public short wEndingId;
	public short wWeddingId;
	public int nBasicScore;
	public int nWeddingScore;
	public int nJobScore;
	public int nSuccessScore;
	public int nTotalScore;
	public int nFirstEndingScore;
	public int nDaughterScore;
	public int nItemScore;
	/// <summary>
	/// Always allocated with 18 slots, all zero, before any data is read into it.
	/// </summary>
	public int[] DetailScore = new int[18];
}

public class revPck_EndingReadAlbum
{
	public class AlbumInfo
	{
		public int endingId;
		public string daughterName;
	}
	/// <summary>
	/// albumCount is a separate field from albumList. A new instance has albumCount 0 and an empty
	/// list, and nothing shown keeps the two in step.
	/// </summary>
	public int albumCount;
	public List<AlbumInfo> albumList = new List<AlbumInfo>();
}

public class revPck_ReadCollection
{
	public class Collection
	{
		public int dwEndingIndex;
		public string szName;
	}
	public List<Collection> listCollection = new List<Collection>();
}

public class EndingRank
{
	public string szAccount;
	public int dwScore;
}

public class revPck_EndingRank
{
	public byte byLast;
	public List<EndingRank> listEndingRank = new List<EndingRank>();
}

public class revPck_EndingBrowse
{
	/// <summary>
	/// Fixed at 8 ints from construction; replacing the array can change that length.
	/// </summary>
	public int[] dwEnding = new int[8];
}

public class revPck_AddEndingSlot
{
	public short sEndingSlotCount;
}

public class revPck_AppFriendList
{
	public class FriendInfo
	{
		public string szUserID;
		public string szFamilyName;
		public byte byGrade;
		public byte friendType;
		public byte bySex;
		public byte byPrefer;
		public int dwWeeklyScore;
		public byte byTiaraFlag;
		public bool bSendTiara;
		public bool sendBF;
		/// <summary>
		/// The two pester flags start as true, unlike the other bools, which start false.
		/// </summary>
		public bool bPesterTiara = true;
		public bool bPesterRuby = true;
		/// <summary>
		/// Both per-friend festival arrays start with three slots: scores at 0 and names at null.
		/// </summary>
		public int[] dwKF_Score = { 0, 0, 0 };
		public string[] strKF_BestGirlName = { null, null, null };
		public string szImgUrl;
	}
	public List<FriendInfo> listFriend = new List<FriendInfo>();
}

/// <summary>주간 점수: a score for each account, mine included.</summary>
public class revPck_RankScore
{
	public class Score
	{
		public string szUserID;
		public int dwWeeklyScore;
	}
	public List<Score> listScore = new List<Score>();
}

/// <summary>도와주기 결과: the furniture slot and the rewards.</summary>
public class revPck_HelpResult
{
	public byte bySlot;
	public byte byFamilyPoint;
	public byte byTiara;
}

/// <summary>나를 도와준 친구: who helped at which furniture slot, not yet received.</summary>
public class revPck_HelpList
{
	public class HelpInfo
	{
		public string szAccount;
		public byte bySlot;
	}
	public List<HelpInfo> listHelp = new List<HelpInfo>();
}

/// <summary>오늘 펫 도움을 요청한 친구들.</summary>
public class revPck_PetHelpRequestList
{
	public List<PetHelpRequest> listRequest = new List<PetHelpRequest>();
}

/// <summary>친구 방 방문: whose room it is.</summary>
public class revPck_FriendVisit
{
	public byte byResult;
	public string szAccount;
	public string szFamilyName;
	public string szDaughterName;
	public byte byFamilyRank;
}
#endregion

#region Invite
public class revPck_InviteDaughterList
{
	public List<InviteDaughterInfo> InviteList = new List<InviteDaughterInfo>();
}

public class revPck_InviteDaughterFeature
{
	public List<InviteDaughterFeature> InviteList = new List<InviteDaughterFeature>();
}
#endregion

#region Festival
public class revPck_KFGameTotalRank
{
	public class KFTotalRanking
	{
		public int dwRealRank;
		public string szAccount;
		public string szFamilyName;
		public int dwScore;
	}
	/// <summary>
	/// The list starts empty. Each entry pairs an account and a family name with its score and
	/// rank.
	/// </summary>
	public List<KFTotalRanking> KFTotalRankingList = new List<KFTotalRanking>();
}

/// <summary>지난주 내 축제 순위와 남은 보상.</summary>
public class revPck_KFLastRank
{
	public int dwGameRank;
	public int dwTotalRank;
	/// <summary>
	/// The date arrives as a string, not as a number of ticks or seconds.
	/// </summary>
	public string szDate;
	public int nRewardCount;
}
#endregion

#region Event
public class revPck_Pray
{
	public class PrayStat
	{
		public byte byStatType;
		public int nStatValue;
	}
	public List<PrayStat> listPrayStat = new List<PrayStat>();
}

public class revPck_EventChoice
{
	public byte byChoice;
}

public class revPck_BattleTrainingMenu
{
	public byte byMenu;
}
#endregion

#region Schedule
public class revPck_ScheduleActPower
{
	public short wActingPower;
	public short wMaxActingPower;
	/// <summary>
	/// Acting power and its maximum are shorts, so each ranges from -32768 to 32767. wRemainSec is
	/// likewise a short count of seconds.
	/// </summary>
	public short wRemainSec;
}

public class revPck_DayIndex
{
	public int dwDayIndex;
}

public class revPck_ScheduleProgress
{
	public byte byType;
	public byte byKind;
	public byte byKind2;
	public int nCost;
}

public class revPck_ScheduleProgressCheck
{
	public byte byResult;
	public byte byType;
	public byte byKind;
	public byte byKind2;
}

/// <summary>
/// The class name is spelled Schedlue; code that uses it must use that spelling.
/// </summary>
public class revPck_SchedlueFriendHelpList
{
	public class FriendInfo
	{
		public string fname;
		public int dwTime;
	}
	public List<FriendInfo> listFriend = new List<FriendInfo>();
}

public class sendPck_ProgressReq
{
	public byte byType;
	public byte byKind;
	public byte byKind2;
}

public class sendPck_DayIndex
{
	public int dwDayIndex;
}
#endregion

#region Store
public class revPck_StoreTranOpen
{
	public class EventItem
	{
		public int dwIndex;
		public int dwEventRemains;
	}
	public List<EventItem> listEventItem = new List<EventItem>();
}

public class revdPck_StoreBuyResult
{
	public byte byResult;
}

public class revdPck_StoreTranPresent
{
	public byte byResult;
}

public class sendPck_StoreTranBuy
{
	public byte byStoreType;
	public int dwItemID;
	/// <summary>
	/// Count is a short, so up to 32767 per request; dwItemID is a full int.
	/// </summary>
	public short wCount;
}

public class sendPck_StoreTranSell
{
	/// <summary>
	/// byCount is set separately from storeSellList, so a byte count above 255 cannot describe a
	/// longer list.
	/// </summary>
	public byte byCount;
	public List<StoreSellItem> storeSellList = new List<StoreSellItem>();
}

public class sendPck_PurchaseData
{
	public int dwIndex;
	/// <summary>
	/// Short ids get a byte length, and the long texts (order id, receipt, key, signature, JSON)
	/// get a short length. A 300-character receipt fits in wHere-length fields like
	/// wBase64EncodedReceiptLength, but the same value cast to a byte would wrap to 44.
	/// </summary>
	public byte byProductIDLength;
	public string szProductID;
	public byte byActionType;
	public byte byAccountLength;
	public string szAccount;
	public byte byDeviceType;
	public short wOrderIDLength;
	public string szOrderID;
	public int dwPurchaseTime;
	public short wBase64EncodedReceiptLength;
	public string szBase64EncodedReceipt;
	public short wPublickeyLength;
	public string szPublickey;
	public short wSignatureLength;
	public string szSignature;
	public short wOriginalJsonLength;
	public string szOriginalJson;
}
#endregion

#region User
public class sendPck_userRegion
{
	/// <summary>
	/// The region is a short, not the byte used by most of the small codes here.
	/// </summary>
	public short sRegion;
}

public class sendPck_userMove
{
	public float fX;
	public float fY;
	public float fZ;
}

public class sendPck_warpRequest
{
	/// <summary>
	/// Same layout as sendPck_Account: a byte length, then the account.
	/// </summary>
	public byte byLen;
	public string szAccount;
}

public class sendPck_chatCommand
{
	public byte byOption;
}

public class sendPck_GpsUpdate
{
	public byte byNameLen;
	public string szName;
	public byte byUrlLen;
	public string szUrl;
	public byte byAddrLen;
	public string szAddr;
	public float fx;
	public float fy;
}
#endregion

#region Item
public class sendPck_ItemMove
{
	public byte fromType;
	public short fromSlot;
	public int fromItemID;
	public byte toType;
	public short toSlot;
	public int toItemID;
}

public class sendPck_ItemBreak
{
	public short sSlot;
	public int nItemID;
	public short sCount;
	public byte byType;
}

public class sendPck_ItemUse
{
	public short sSlot;
	public int nItemID;
	public byte byInvenType;
}

public class sendPck_ItemGamble
{
	public byte byGambleType;
	public byte byLevel;
}

/// <summary>
/// Has no fields, so it carries no data beyond what the packet's own ids give.
/// </summary>
public class sendPck_ItemRullet
{
}

public class sendPck_ItemChangeFace
{
	public byte byHairType;
	public byte byHairColor;
	public byte byEyeColor;
	public byte bySkinColor;
	public byte byTatooType;
	/// <summary>
	/// The custom face parts are full ints, while hair, eye, skin and tattoo choices are bytes.
	/// </summary>
	public int nCustomEyeShadow;
	public int nCustomEyelashes;
	public int nCustomBrush;
	public int nCustomLib;
	public int nFaceType;
}

public class sendPck_ItemChangeOption
{
	public short fromSlot;
	public int fromItemID;
	public byte toType;
	public short toSlot;
	public int toItemID;
	public byte byInvenType;
}

/// <summary>
/// Has no fields, like sendPck_ItemRullet and sendPck_ItemAddPetSlot.
/// </summary>
public class sendPck_ItemBuyGambleCoin
{
}

public class sendPck_ItemBuyRulletCoin
{
	public byte byCount;
}

public class sendPck_ItemBuyAddMaxInvenSlot
{
	public byte byType;
}

public class sendPck_ItemBuyAddMaxEndingSlot
{
	public byte byAddAlbum;
}

public class sendPck_ItemPetUpgrade
{
	public byte byStorageType;
	public byte byRuby;
	public short wSlot;
}

public class sendPck_ItemPetCompose
{
	public byte byStorageType;
	public short wSlot;
	public short wSlot2;
}

public class sendPck_ItemPetPosition
{
	public byte bySlot;
	public int nPosX;
	public int nPosY;
}

public class sendPck_ItemAddPetSlot
{
}

public class sendPck_ItemPetSummon
{
	public int dwItem;
	public byte bySlot;
}

public class sendPck_ItemUseAll
{
	public byte byType;
}
#endregion

#region Common
/// <summary>계정 하나 (visit, tiara, best friend, help...).</summary>
public class sendPck_Account
{
	/// <summary>
	/// PacketHandler.Account turns a null account into an empty string and stores
	/// Managers.StrLength of it as a byte. The cast wraps above 255, so a length of 300 becomes 44.
	/// </summary>
	public byte byLen;
	public string szAccount;
}

/// <summary>도와주기: whose furniture slot.</summary>
public class sendPck_Help
{
	/// <summary>
	/// The slot follows the account here. In sendPck_PetHelp it comes first, so the two classes are
	/// not interchangeable.
	/// </summary>
	public byte byLen;
	public string szAccount;
	public byte bySlot;
}

/// <summary>계정과 이름.</summary>
public class sendPck_AccountName
{
	/// <summary>
	/// Two length and string pairs. Each length must be set for its own string.
	/// </summary>
	public byte byLen;
	public string szAccount;
	public byte byNameLen;
	public string szName;
}

/// <summary>
/// A generic single-byte payload; sendPck_Int is the same for one int.
/// </summary>
public class sendPck_Byte
{
	public byte byValue;
}

public class sendPck_Int
{
	public int dwValue;
}
#endregion

#region Session
public class sendPck_SessionLogin
{
	/// <summary>
	/// ID and password each carry a byte length. The game version and server are ints, and the
	/// server group is a byte.
	/// </summary>
	public byte byIDLen;
	public string szID;
	public byte byPWLen;
	public string szPW;
	public int dwGameVer;
	public byte bySerGroup;
	public int dwServer;
}

public class revPck_ServerGroup
{
	public List<ServerGroupData> listGroup = new List<ServerGroupData>();
}

public class revPck_ServerList
{
	public class ServerInfo
	{
		public int nIndex;
		public string szName;
	}
	public List<ServerInfo> listServer = new List<ServerInfo>();
}

public class revPck_GameServer
{
	public string szIP;
	public int nPort;
	public int dwSID;
}

public class revPck_GuestLogin
{
	public string szAccount;
}

public class sendPck_GameStart
{
	public byte byLen;
	public string szAccount;
	public int dwSID;
	/// <summary>
	/// szToken has no length field before it, unlike szAccount above it.
	/// </summary>
	public string szToken;
}

public class sendPck_CreateCharacter
{
	public byte byNameLen;
	public string szName;
	public byte byHoroscope;
	/// <summary>
	/// wHope is the one ushort in these classes, so it ranges from 0 to 65535, not -32768 to 32767.
	/// </summary>
	public ushort wHope;
}
#endregion

#region Invite
public class sendPck_InviteInsert
{
	public int nInviteNum;
	public byte byMyDaughter;
	/// <summary>
	/// These strings have no length fields, unlike most send classes.
	/// </summary>
	public string strAccount;
	public string strFamilyName;
	public string strDaughter;
	public float fPoint1;
	public float fPoint2;
	public int nPlayAni;
}

public class sendPck_InviteDelete
{
	public int nInviteNum;
	public string strAccount;
	public string strDaughter;
}
#endregion

#region Pet
public class sendPck_PetHelp
{
	/// <summary>
	/// The slot comes before the length and account, the reverse of sendPck_Help.
	/// </summary>
	public byte bySlot;
	public byte byLen;
	public string szAccount;
}

public class sendPck_PetFoodGet
{
	public byte bySlot;
	/// <summary>
	/// The food type is an int, while the slot is a byte.
	/// </summary>
	public int nType;
}

/// <summary>알: its level and exp; a pet id once it has hatched.</summary>
public class revPck_Egg
{
	public byte byLevel;
	public int dwExp;
	public int dwPetID;
}

/// <summary>펫 결과 (강화, 합성, 먹이, 도움): which slot and whether it worked (1).</summary>
public class revPck_PetResult
{
	public byte bySuccess;
	public short wSlot;
}

/// <summary>밖에 나간 펫: its place (hundredths), when its food is ready (unix seconds) and the exp it brings.</summary>
public class revPck_LoadPetFood
{
	public class PetFood
	{
		public byte bySlot;
		/// <summary>
		/// Positions are in hundredths, so nPosX 1250 stands for 12.5.
		/// </summary>
		public int nPosX;
		public int nPosY;
		/// <summary>
		/// nEndTime is in unix seconds, so the food is ready once the current unix time reaches it.
		/// </summary>
		public int nEndTime;
		public int nExp;
	}
	public List<PetFood> listFood = new List<PetFood>();
}

/// <summary>내 펫을 도와준 친구들.</summary>
public class revPck_LoadPetHelp
{
	/// <summary>
	/// Reuses revPck_HelpList.HelpInfo, so changing that nested class changes both packets.
	/// </summary>
	public List<revPck_HelpList.HelpInfo> listHelp = new List<revPck_HelpList.HelpInfo>();
}
#endregion

#region GameStart
public class revPck_GameStart
{
	public byte byResult;
}

public class revPck_MyInfoCharacter
{
	public string szAccount;
	public int dwSID;
	public int ucid;
	public string szFamilyName;
	public string szChildName;
	public byte byAge;
	public short wBirthYear;
	public byte byBirthMonth;
	public byte byBirthDay;
	public short wYear;
	public byte byMonth;
	public byte byDay;
	public int nGold;
	public int nRuby;
	public short sRulletCoin;
	public float fFamilyPoint;
	public float fSociality;
	public byte byFamilyRank;
	public short sActingPower;
	public short sEndingSlotCount;
	public byte byMaxArea;
	/// <summary>
	/// lTutorialFlag is a long, so it holds up to 64 bits.
	/// </summary>
	public long lTutorialFlag;
	public byte byHoroscope;
	public byte byBodyType;
	public byte byDiet;
}

public class revPck_PlayTime
{
	public int dwPlayTime;
}

public class revPck_VIPLevel
{
	public byte byVIPLevel;
	public int nRubyPayment;
}
#endregion

#region MyInfo state and event
public class revPck_MyInfoState
{
	public class AbilityValue
	{
		public byte byType;
		public int nValue;
	}
	public int dwHP;
	public int dwMaxHP;
	public int dwMP;
	public int dwMaxMP;
	/// <summary>
	/// The list starts empty; each entry pairs an ability type byte with an int value.
	/// </summary>
	public List<AbilityValue> listAbility = new List<AbilityValue>();
}

public class sendPck_Pray
{
	public byte byType;
	public short wEndingIndex;
}
#endregion

#region Quest
public class revPck_MainQuest
{
	public List<int> listTarget = new List<int>();
}
#endregion

#region Event start
/// <summary>이벤트 시작: 1 attendance, 2 banners, 3 review, 4 sales promotion, 5 facebook, 6 friend invite, 7 ending, 8 help.</summary>
public class revPck_EventStart
{
	public byte byType;
	/// <summary>
	/// The start and end of the event are longs of ticks; byRemainDay is a byte.
	/// </summary>
	public long lStartTicks;
	public long lEndTicks;
	public byte byRemainDay;
	public int dwNormalEvent;
}
#endregion

#region Roulette and money
public class revPck_Roulette
{
	public byte byResult;
}

public class revPck_RulletCoin
{
	/// <summary>
	/// A short, matching sRulletCoin in revPck_MyInfoCharacter.
	/// </summary>
	public short sRulletCoin;
}

public class revPck_Ruby
{
	/// <summary>
	/// Ruby comes before gold here, the reverse of their order in revPck_MyInfoCharacter.
	/// </summary>
	public int nRuby;
	public int nGold;
}
#endregion
