/// <summary>
/// 패킷 번호: main and sub ids in one list, each cast to byte where it is sent. Where a name matches
/// PacketID.cs or PACKET_SUBID.cs the value is taken from there; the rest have values of their own
/// that no other sub id of the same main id uses.
/// </summary>
namespace IG.NETWORK
{
	/// <summary>
	/// Main ids and sub ids share one int enum, so names from different groups can hold the same
	/// number. A value means something only together with the main id it is sent under. A value
	/// above 255 would not keep its number through the byte cast.
	/// </summary>
	public enum Packet
	{
		// main ids
		SESSION = PacketID.SessionLogin,
		CHARACTER = PacketID.Character,
		/// <summary>
		/// CREATE and FAMILY are literal main ids, not taken from PacketID. CREATE equals
		/// CREATE_CHECKNICKNAME (2) and FAMILY equals CREATE_CHARACTER (3), so Enum.GetName or
		/// ToString on those numbers may give either name.
		/// </summary>
		CREATE = 2,
		FAMILY = 3,
		GAMESTART = PacketID.GameStart,
		MYINFO = PacketID.MyInfo,
		UPDATECHARACTER = PacketID.UpdateCharacter,
		SCHEDULE = PacketID.Schedule,
		ENDING = PacketID.Ending,
		ENDINGBROWSE = PacketID.EndingBrowse,
		FRIENDS = PacketID.Friend,
		FRIENDS2 = PacketID.Friend2,
		EVENT = PacketID.EventId,
		ITEM = PacketID.Item,
		RANK = PacketID.Rank,
		LOGOUT = PacketID.LogOut,
		/// <summary>
		/// STORE and TRAN_STORE are one number, so a comparison with either matches the same
		/// packets. A switch over Packet can carry only one of them as a case label.
		/// </summary>
		STORE = PacketID.StoreTran,
		TRAN_STORE = PacketID.StoreTran,
		QUEST = PacketID.Quest,
		SYSTEM = PacketID.System,
		/// <summary>
		/// FIELD and WIZARD are literal main ids. Their single sub ids are both 1, the same number
		/// as CREATE_CHECKNAME and FAMILY_CHECKNAME.
		/// </summary>
		FIELD = 120,
		WIZARD = 121,

		// SESSION
		SESSION_USERINFO = SessionLoginSubID.UserInfo,
		SESSION_SERVERLIST = SessionLoginSubID.Serverlist,
		SESSION_GAMESERVER = SessionLoginSubID.Gameserver,
		SESSION_GUESTLOGIN = SessionLoginSubID.GuestLogin,
		SESSION_SERVERGROUP = SessionLoginSubID.ServerGroup,

		// CHARACTER (the same main id as SESSION, so its sub ids stay clear of SESSION's)
		CHARACTER_LEAVE = 10,
		/// <summary>
		/// These are plain literals 10 through 14, so their distance from the SessionLoginSubID
		/// values is kept by hand; nothing ties the two sets together.
		/// </summary>
		CHARACTER_RE_CREATE = 11,
		CHARACTER_STATUSUPDATE = 12,
		CHARACTER_FAMILYPOINT = 13,
		CHARACTER_LOAD = 14,

		// CREATE
		CREATE_CHECKNAME = 1,
		/// <summary>
		/// CREATE's sub ids restart at 1, so CREATE_CHECKNICKNAME is the same number as the CREATE
		/// main id, and a switch listing both as cases would not compile.
		/// </summary>
		CREATE_CHECKNICKNAME = 2,
		CREATE_CHARACTER = 3,

		// FAMILY
		FAMILY_CHECKNAME = 1,

		// MYINFO
		MYINFO_CHARACTER = MyInfoSubID.Character,
		MYINFO_PETINVENTORY = MyInfoSubID.PetInventory,
		MYINFO_INVENTORY = MyInfoSubID.Inventory,
		MYINFO_STATE = MyInfoSubID.State,
		MYINFO_PLAYTIME = MyInfoSubID.PlayTime,
		MYINFO_VIPLEVEL = MyInfoSubID.VIPLevel,
		MYINFO_BUFF = MyInfoSubID.Buff,
		MYINFO_POSX = MyInfoSubID.CharacterPosX,

		// UPDATECHARACTER
		UPDATE_BLOCKACCOUNT = UpdateCharacterSubID.BlockAccount,
		UPDATE_OPENACCOUNT = UpdateCharacterSubID.OpenAccount,

		// SCHEDULE
		REQ_SCH_PROGRESS = ScheduleSubID.ScheduleProgress,
		ACTING_POWER = ScheduleSubID.ActingPower,
		DAY_IDX = ScheduleSubID.DayIndex,
		UPDATE_AGE = ScheduleSubID.UpdateAge,
		SCH_PROGRESS_CHECK = ScheduleSubID.ScheduleProgressCheck,

		// ENDING
		ENDING_START = EndingSubID.Start,
		ENDING_SCENE = EndingSubID.Scene,
		ENDING_SCHEDULE = EndingSubID.Schedule,
		ENDING_IME = EndingSubID.ImeEnding,
		ENDING_TEMP_START = EndingSubID.TempEnding_Start,

		// ENDINGBROWSE
		ENDING_READBROWSE = EndingBrowseSubID.ReadBrowse,
		ENDING_READBROWSE2 = EndingBrowseSubID.ReadBrowse2,
		ENDING_READALBUM = EndingBrowseSubID.ReadAlbum,
		ENDING_READSINGLE = EndingBrowseSubID.ReadSingleEnding,
		ENDING_UPDATEREADFLAG = EndingBrowseSubID.UpdateReadFlag,
		ENDING_READCOLLECTION = EndingBrowseSubID.ReadCollection,
		ENDING_SWAPGROWING = EndingBrowseSubID.SwapGrowing,
		ENDING_CLOSESLOT = EndingBrowseSubID.CloseEndingSlot,

		// FRIENDS
		FRIENDS_BF = FriendSubID.BF,
		FRIENDS_SENDTIARA = FriendSubID.SendTiara,
		FRIENDS_REVHELPLIST = FriendSubID.RevHelpList,
		FRIENDS_SENDHELP = FriendSubID.SendHelp,
		FRIENDS_REVHELP = FriendSubID.RevHelp,
		FRIENDS_PETHELPREQUESTLIST = FriendSubID.PetHelpRequestList,
		FRIENDS_ADDBF = FriendSubID.AddBF,
		FRIENDS_REMOVEBF = FriendSubID.RemoveBF,
		FRIENDS_LOADLETTER = FriendSubID.LoadLetter,
		FRIENDS_VISIT = FriendSubID.FriendVisit,
		FRIENDS_INVITATION = FriendSubID.FriendInvitation,
		FRIENDS_INVITATIONCOUNT = FriendSubID.InvitationCount,
		FRIENDS_GPSUPDATE = FriendSubID.GpsUpdate,
		FRIENDS_GPSLOAD = FriendSubID.GpsLoad,
		FRIENDS_GIFTREQUEST = FriendSubID.GiftRequest,
		FRIENDS_APPFRIEND = FriendSubID.KakaoAppFriend,
		FRIENDS_FRIENDLIST = FriendSubID.FriendList,
		FRIENDS_SCHEDULEHELPLIST = FriendSubID.ScheduleHelpList,
		FRIENDS_KFLASTRANK = FriendSubID.KFLastRank,
		/// <summary>
		/// These three literals sit beside the FriendSubID values but are not tied to them.
		/// Renumbering FriendSubID leaves them where they are, and a new FriendSubID member has to
		/// keep off 75, 80 and 81.
		/// </summary>
		FRIENDS_TIARAFLAG = 75,
		FRIENDS_WARPREQUEST = 80,
		FRIENDS_PRIVATEPROFILE = 81,

		// FRIENDS2
		FRIENDS2_LOADPETFOOD = Friend2SubID.LoadPetFood,
		FRIENDS2_LOADPETHELP = Friend2SubID.LoadPetHelp,
		FRIENDS2_PETHELP = Friend2SubID.PetHelp,
		FRIENDS2_PETFOODGET = Friend2SubID.PetFoodGet,
		FRIENDS2_PETHELPCHECK = Friend2SubID.PetHelpCheck,
		/// <summary>
		/// A literal placed among Friend2SubID values; Friend2SubID members have to keep clear of
		/// 9.
		/// </summary>
		FRIENDS2_PETHELPREQUEST = 9,
		FRIENDS2_KAKAOMSGSET = Friend2SubID.KakaoMsgSet,
		FRIENDS2_DBINFO_ALL = Friend2SubID.FriendDBInfo_All,
		FRIENDS2_INVITELIST = Friend2SubID.InviteRoomList,
		FRIENDS2_INVITEUPDATE = Friend2SubID.InviteRoomListUpdate,
		FRIENDS2_INVITEDELETE = Friend2SubID.InviteRoomListDelete,
		FRIENDS2_INVITEFEATURE = Friend2SubID.InviteRoomListFeature,
		FRIENDS2_INVITEINSERT = Friend2SubID.InviteRoomListInsert,

		// EVENT
		EVENT_REVIEW = EventSubID.EventReview,
		EVENT_OPENREVIEW = EventSubID.EventOpenReview,
		/// <summary>
		/// The prayer sub ids are literals 30 and 31, and EVENT_START from EventSubID has to differ
		/// from both.
		/// </summary>
		EVENT_PRAY = 30,
		EVENT_PRAYRESULT = 31,
		EVENT_START = EventSubID.Start,

		// ITEM
		ITEM_MOVE = ItemSubID.Move,
		ITEM_USE = ItemSubID.Use,
		ITEM_EQUIP = ItemSubID.Equip,
		ITEM_DESTORY = ItemSubID.Break,
		ITEM_GAMBLE = ItemSubID.Gamble,
		ITEM_ROULETTE = ItemSubID.Rullet,
		ITEM_CHANGEFACE = ItemSubID.ChangeFace,
		ITEM_CHANGEOPTION = ItemSubID.ChangeOption,
		ITEM_BUY_GAMBLE_COIN = ItemSubID.BuyGambleCoin,
		ITEM_BUY_ROULETTE_COIN = ItemSubID.BuyRulletCoin,
		ITEM_BUY_ADD_INVEN_MAXSLOT = ItemSubID.AddMaxInvenSlot,
		ITEM_BUY_ADD_ENDING_MAXSLOT = ItemSubID.AddMaxEndingSlot,
		ITEM_MONEY = ItemSubID.Money,
		ITEM_ROULETTE_COIN = ItemSubID.RulletCoin,
		ITEM_RUBY = ItemSubID.Ruby,
		ITEM_EGG = ItemSubID.Egg,
		ITEM_PET_UPGRADE = ItemSubID.PetUpgrade,
		ITEM_PET_COMPOSE = ItemSubID.PetCompose,
		ITEM_PET_POSITION = ItemSubID.PetPosition,
		ITEM_ADD_PET_SLOT = ItemSubID.AddMaxPetSlot,
		ITEM_PET_SUMMON = ItemSubID.PetSummon,
		ITEM_PURCHASEDATA = ItemSubID.PurchaseData,
		/// <summary>
		/// Literals 55 and 56, held apart from every ItemSubID value by hand.
		/// </summary>
		ITEM_USEALL = 55,
		ITEM_DESIGNCHANGE = 56,

		// RANK
		RANK_REQSCORE = RankdSubID.ReqRankScore,
		RANK_SCORE = RankdSubID.RankScore,
		RANK_LASTWEEK = RankdSubID.LastWeekPoint,
		RANK_LASTWEEKREWORD = RankdSubID.LastWeekReword,
		RANK_ENDING = RankdSubID.EndingRank,

		// STORE / TRAN_STORE
		STORE_OPEN = StoreTranSubID.Open,
		/// <summary>
		/// The STORE_ and TRAN_STORE_ sub ids all come from StoreTranSubID, matching the single
		/// main id that the two store names share.
		/// </summary>
		TRAN_STORE_TYPE_BUY = StoreTranSubID.Buy,
		TRAN_STORE_TYPE_SELL = StoreTranSubID.Sell,
		STORE_PRESENT = StoreTranSubID.Present,
		STORE_BUYRANDOMBOX = StoreTranSubID.BuyRandomBox,

		// QUEST
		QUEST_COMPLETE_TUTORIAL_STEP = QuestSubID.CompleteTutorialStep,
		QUEST_MAINREQ = QuestSubID.MainReq,
		QUEST_PURPOSETYPE = QuestSubID.PurposeType,

		// SYSTEM
		SYSTEM_MESSAGEBOX = SystemSubID.MessageBox,

		// FIELD
		NOTRECOGNIZGAME = 1,

		// WIZARD
		WIZARD_CHATTINGOPTION = 1,
	}
}

namespace IG
{
	/// <summary>튜토리얼 단계 번호 (FamilyData.IsTutorial).</summary>
	public static class TUTORIAL
	{
		public const int SKIP_TUTORIAL = 20;
		public const int ENDING_SEQ = 21;
	}
}

namespace User
{
	/// <summary>
	/// A second enum named Packet, in namespace User. A file that imports both User and IG.NETWORK
	/// must qualify the name, or the reference is ambiguous.
	/// </summary>
	public enum Packet
	{
		/// <summary>
		/// Each member takes its number straight from PacketID, and no sub ids are listed here.
		/// </summary>
		USER_IN = PacketID.ReqUserIN,
		USER_MOVE = PacketID.UserMove,
		USER_WARP = PacketID.UserWarp,
		USER_REGION = PacketID.UserRegion,
	}
}
