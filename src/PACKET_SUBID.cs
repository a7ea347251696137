/*
 * Groups one-byte sub-identifiers into internal static classes, one per area such as login,
 * schedule, friends, items and quests, all as compile-time constants. The same byte value recurs
 * in many classes: 1 alone stands for UserInfo, Character, NpcIn, Move and others, so a value by
 * itself does not tell which constant it came from. Values inside a class are often not declared
 * in numeric order and leave gaps, so a new constant must be checked against every existing value
 * in its class, not just the last line. Being const, each value is copied into the using code at
 * compile time.
 */
#region Packet

#region SessionLogin

/// <summary>
/// Values run from 1 to 5 with no gaps, and UserInfo shares the value 1 with MyInfoSubID.Character
/// and many others.
/// </summary>
internal static class SessionLoginSubID
{
    public const byte UserInfo = 1;
    public const byte Serverlist = 2;
    public const byte Gameserver = 3;
    public const byte GuestLogin = 4;
    public const byte ServerGroup = 5;
}

#endregion //SessionLogin

#region MyInfo

/// <summary>
/// Values 1 to 8 run without gaps and then jump to 11, 40, 41 and 48, so a byte such as 9 matches
/// no constant here.
/// </summary>
internal static class MyInfoSubID
{
    public const byte Character = 1;
    public const byte PetInventory = 2;
    public const byte Inventory = 3;
    public const byte State = 4;
    public const byte PlayTime = 5;
    public const byte VIPLevel = 6;
    public const byte AchievementValue = 7;
    public const byte AchievementLevel = 8;
    public const byte DFlag = 11;
    public const byte Buff = 40;
    public const byte GroupDance = 41;
    public const byte CharacterPosX = 48;
}

#endregion //MyInfo

#region UpdateCharacter

/// <summary>
/// Only 27, 28 and 41 are defined, and ReuseDaughterName shares 41 with ScheduleSubID.BodyUp,
/// FriendSubID.RevTiaraList and ItemSubID.GPSCoin.
/// </summary>
internal static class UpdateCharacterSubID
{
    public const byte BlockAccount = 27;
    public const byte OpenAccount = 28;
    public const byte ReuseDaughterName = 41;
}

#endregion //UpdateCharacter

#region Schedule

/// <summary>
/// Values run from 1 to 72 with gaps, among them 4 to 10, 14, 15, 30, 31, 45 to 47, 62 and 63, and
/// declaration order breaks once, at MonthlyStamina.
/// </summary>
internal static class ScheduleSubID
{
    public const byte ScheduleProgress = 1;
    public const byte ActingPower = 2;
    public const byte DayIndex = 3;
    public const byte UpdateAbility = 11;
    public const byte UpdateAge = 12;
    public const byte EnterManConnection = 13;
    /// <summary>
    /// The value jumps from EnterManConnection = 13 to 16, so the two connection constants are not
    /// adjacent.
    /// </summary>
    public const byte TalkManConnection = 16;
    public const byte Cure = 17;
    public const byte Diet = 18;
    public const byte PocketMoney = 19;
    public const byte Preaching = 20;
    public const byte Talk = 21;
    public const byte MonsterKillCount = 22;
    public const byte BattleTrainingState = 23; // 이 값이 1 일때만 바트르 메뉴 보여 준다.
    public const byte BattleTrainingMenu = 24;
    public const byte FirstTalk = 25;
    public const byte Tent = 26;
    public const byte TentReturn = 27;
    public const byte Love = 28;
    /// <summary>
    /// Battle-training constants are spread over 23, 24, 29, 33, 34 and 67 instead of sitting in
    /// one block, so they cannot be recognised by a single range test such as 29 &lt;= id &lt;= 34.
    /// </summary>
    public const byte BattleTrainingStart = 29;
    public const byte ScheduleProgressCheck = 32;
    public const byte BattleTrainingEnd = 33;
    public const byte BattleTrainingReady = 34;  // 상대캐릭 세팅 정보 요청
    public const byte ForcedDayIndex = 35; // DayIndex 센드시 리시브 했는지 체크, 스킵 일때만 사용.
    public const byte RestMenu = 36; // 요양원 메뉴
    public const byte PierroCount = 37; // 앵무새 사육 이벤트
    /// <summary>
    /// Shares its name with MyInfoSubID.State, which is 4, so only the class prefix tells the two
    /// apart.
    /// </summary>
    public const byte State = 38; // 스케쥴 막힘
    public const byte Prince = 39; // 왕자
    public const byte Salary = 40; // 급여 모든 스케쥴에서 갱신
    public const byte BodyUp = 41; // 몸관리
    public const byte End = 42;
    public const byte SpeedUp = 43;
    public const byte ResultMiniGame = 44; //2015-08-26 토끼타기 이벤트
    public const byte ScheduleWarp = 48; //2015-12-28 스케줄 시작시 지역이동
    public const byte ScheduleContribution = 49;   //2016-07-04 기여도 검사
    public const byte FamilyRank = 50;  // 가문 등급 갱신
    public const byte ProgressReq = 52;            // 2016-10-08 진행 상황 요청
    /// <summary>
    /// Declared ahead of 53, 54 and 55 even though its value is higher; since 56 is used nowhere
    /// else in the class, the order has no effect on any value.
    /// </summary>
    public const byte MonthlyStamina = 56;    // 요일별 정기 이벤트
    /// <summary>
    /// ScheduleAuto, ScheduleAutoDataLoad and ScheduleAutoDataGet take 53 to 55 in a row, filling
    /// the numbers between ProgressReq = 52 and MonthlyStamina = 56.
    /// </summary>
    public const byte ScheduleAuto = 53;
    public const byte ScheduleAutoDataLoad = 54;
    public const byte ScheduleAutoDataGet = 55;
    public const byte LoveResult = 57;
    public const byte EndingGradeCount = 59;
    public const byte SchedulObject = 60;
    public const byte SchedulMeetMonster = 61;
    /// <summary>
    /// MonthlySchedule, DoNextSchedule and MonthlyScheduleResult take 64 to 66, and 62 and 63
    /// before them are unused.
    /// </summary>
    public const byte MonthlySchedule = 64;
    public const byte DoNextSchedule = 65;
    public const byte MonthlyScheduleResult = 66;
    public const byte ScheduleBattleTrainingFlag = 67;
    public const byte GameRoomState = 68;
    public const byte GameRoomEnter = 69;
    public const byte GameRoomReward = 70;
    public const byte RubySchedule = 71;//2017-08-09 루비스케줄
    public const byte BreakAgeLimit = 72;//2018-03-09 결혼가능 나이 제한

}

#endregion

#region Ending

/// <summary>
/// Values run from 1 to 6 with no gaps; Start here is 1, unlike EventSubID.Start, which is 8.
/// </summary>
internal static class EndingSubID
{
    public const byte Start = 1; // 엔딩 보기 시작
    public const byte Scene = 2; // 화면번호
    public const byte Schedule = 3; // 스케줄 번호
    public const byte ImeEnding = 4; // 엔딩 강제 보기
    public const byte TempEnding_Start = 5; // 버즈버튼(GM) 임시 엔딩 보기 시작
    public const byte TutorialSkip = 6; // 엔딩 이후, 투토리얼 스킵 보내기

}
#endregion

#region NpcInOut

internal static class NpcInOutSubID
{
    public const byte NpcIn = 1;
    public const byte NpcOut = 2;
}

#endregion

#region UserINOUT

/// <summary>
/// Unlike NpcInOutSubID, which stops at 2, this class skips 3 and gives INPACKAGE the value 4, so 3
/// matches none of its constants.
/// </summary>
internal static class UserInOutSubID
{
    public const byte IN = 1;
    public const byte OUT = 2;
    public const byte INPACKAGE = 4;
}

#endregion

#region Friend

/// <summary>
/// Values start at 41 and rise in declaration order up to 126, skipping 46, 47, 58 to 63, 120, 121,
/// 125 and others; Friend2SubID lies wholly below 41, so the two classes share no value.
/// </summary>
internal static class FriendSubID
{
    public const byte RevTiaraList = 41;
    public const byte SendTiaraList = 42;
    public const byte RevHelpList = 43;
    public const byte SendHelpList = 44;
    public const byte RevInvite = 45;
    public const byte BF = 48;
    public const byte SendTiara = 49;
    public const byte RevTiara = 50;
    public const byte SendHelp = 51;
    public const byte RevHelp = 52;
    public const byte AddBF = 53;
    public const byte RemoveBF = 54;
    public const byte SendLetter = 55;
    public const byte LoadLetter = 56;
    public const byte DeleteLetter = 57;
    public const byte GetPoint = 64;
    public const byte KakaoFriendClear = 65;
    public const byte KakaoAppFriend = 66;
    public const byte FriendVisit = 67;
    public const byte FriendInvitation = 68;
    public const byte GpsUpdate = 69;
    public const byte GpsLoad = 70;
    public const byte GiftRequest = 71;
    public const byte GpsFlag = 74;
    public const byte TiaraFlag = 75;
    public const byte MsgBroadcasting = 76;
    public const byte UrlInfo = 81;
    public const byte GpsSearch = 82;
    public const byte DebugLog = 83;
    public const byte Request = 84;
    public const byte InvitationCount = 87;
    public const byte ScheduleHelpList = 88;
    public const byte ScheduleHelpInfo = 89;
    public const byte FriendWriteMessage = 90;
    public const byte FriendWriteLoad = 91;
    public const byte FriendDeleteMessage = 92;
    public const byte FriendDeleteMessageAll = 93;
    public const byte Invite = 96;
    public const byte InviteBroad = 97;
    public const byte Accept = 98;
    public const byte AcceptBroad = 99;
    public const byte Delete = 100;
    public const byte DeleteBroad = 101;
    public const byte InviteList = 102;
    public const byte FriendList = 103;
    public const byte KFGameReq = 106;
    public const byte KFGameRecord = 107;
    public const byte KFGameTotalRank = 108;
    public const byte KFLastRank = 109;
    public const byte KFGameReward_Give = 113;
    public const byte KFGameMaxPointReward = 114;
    public const byte KFGameLastTotalRank = 115;
    public const byte FriendMyVisitCount = 116;
    public const byte FriendWriteMessageBroad = 117;
    public const byte FriendWriteMeesageNotice = 118;
    public const byte KFFriendFeature = 119;
    public const byte ResetHelp = 122;
    public const byte PetHelpRequestList = 123;
    public const byte PetHelpRequest = 124;
    public const byte SendHelpBroad = 126;
}

/// <summary>
/// Defines 1 to 26, with 9, 14 to 16, 24 and 25 unused.
/// </summary>
internal static class Friend2SubID
{
    public const byte LoadPetFood = 1;
    public const byte LoadPetHelp = 2;
    public const byte PetHelp = 3;
    public const byte PetFoodGet = 4;
    public const byte PetFoodDelete = 5;
    public const byte PetAddPetFood = 6;
    public const byte FriendListStart = 7;
    public const byte PetHelpCheck = 8;
    public const byte KakaoMsgSet = 10;
    public const byte KakaoMsgCheck = 11;
    public const byte FriendNewLetterCheck = 12;
    public const byte FriendDBInfo_All = 13;
    public const byte FriendAwakeList = 17;
    public const byte FriendAwakeSend = 18;
    public const byte InviteRoomList = 19;
    public const byte InviteRoomListUpdate = 20;
    public const byte InviteRoomListDelete = 21;
    public const byte InviteRoomListFeature = 22;
    public const byte InviteRoomListInsert = 23;
    public const byte FriendReqTitle = 26;
}

#endregion

#region Item

/// <summary>
/// All values are distinct but not in numeric order: Money = 91 is declared before Break = 4, and
/// the closing ChangeStress, CacheInfo and FamilyChange run 92, 94, 93, so a new value must be
/// checked against the whole list.
/// </summary>
internal static class ItemSubID
{
    public const byte Move = 1;
    public const byte Use = 2;
    public const byte Equip = 3;
    public const byte Update = 5;
    public const byte Inherit = 6;
    public const byte Money = 91;
    public const byte DropResult = 18;
    public const byte Break = 4;
    public const byte GambleCoin = 21;
    public const byte Gamble = 19;
    public const byte RulletCoin = 22;
    public const byte Rullet = 23;
    public const byte Ruby = 24;
    public const byte MaxInven = 25;
    public const byte AutoUse = 26;
    public const byte ChangeFace = 27;
    public const byte ChangeOption = 28;
    public const byte BuyGambleCoin = 29;
    public const byte BuyRulletCoin = 32;
    public const byte MaxEndingSlot = 35;
    public const byte AddMaxInvenSlot = 36;
    public const byte AddMaxEndingSlot = 37;
    public const byte BuyItemPay = 38;
    public const byte Gacha = 39;
    public const byte Present = 40;
    public const byte GPSCoin = 41;
    /// <summary>
    /// The numbered pairs are not adjacent: UseRuby1 = 42 but UseRuby2 = 45, and UseTiara1 = 43 but
    /// UseTiara2 = 48, so the second of a pair cannot be found by adding one to the first.
    /// </summary>
    public const byte UseRuby1 = 42;
    public const byte UseRuby2 = 45;
    public const byte UseTiara1 = 43;
    public const byte UseTiara2 = 48;
    public const byte Sociality = 44;
    public const byte ChestUP = 33;
    public const byte AutoImSchedule = 49;
    public const byte AutoRollBack = 50;
    public const byte PurchaseData = 52;
    public const byte RewardList = 53;
    /// <summary>
    /// RewardSelect1 and RewardSelect2 are 54 and 55, but RewardSelect3 is 75 and RewardResult = 56
    /// follows 55, so a select ID built as 53 + n works only for n = 1 and 2.
    /// </summary>
    public const byte RewardSelect1 = 54;
    public const byte RewardSelect2 = 55;
    public const byte RewardSelect3 = 75;
    public const byte RewardResult = 56;
    public const byte Egg = 57;
    public const byte PetUpgrade = 58;
    public const byte PetCompose = 59;
    public const byte PetAcquirement = 60;
    public const byte PetPosition = 64;
    public const byte AddMaxPetSlot = 65;
    public const byte SingleRandomResult = 66;
    public const byte PetSummon = 67;
    public const byte UseAll = 68;
    public const byte FBuffList = 69;
    public const byte FBuffAdd = 70;
    public const byte FBuffRemove = 71;
    public const byte ChangeAppearance = 72;
    public const byte Sort = 73;
    public const byte ChangeAppearanceWall = 76;
    public const byte SpecialPurchase = 77;
    public const byte AniRepeatSlot = 78;
    public const byte AniRepeatSet = 80;
    public const byte MonthlyReward = 81;
    public const byte AniRepeatPlay = 82;
    public const byte ChangeStress = 92;
    public const byte CacheInfo = 94;
    public const byte FamilyChange = 93;
    public const byte RubyConsume = 96;
    public const byte RubyPayment = 97;
}

internal static class ItemState
{
    public const byte BLOCK = 8;
}

#endregion

#region StoreTran

/// <summary>
/// Defines 1, 2, 3, 5 and 6, with 4 unused; its Present = 5 differs from ItemSubID.Present = 40, so
/// the class prefix decides which is meant.
/// </summary>
internal static class StoreTranSubID
{
    public const byte Open = 1;
    public const byte Buy = 2;
    public const byte Sell = 3;
    public const byte Present = 5;
    public const byte BuyRandomBox = 6;
}

#endregion

#region System

/// <summary>
/// Values are not in numeric order: SystemEventLoadComplete = 42 and SystemEventComplete = 40 are
/// declared after SystemEventEnd = 45.
/// </summary>
internal static class SystemSubID
{
    public const byte MessageBox = 3;
    public const byte SystemAlive = 8;
    public const byte pckPing = 36;
    public const byte pckState = 37;
    public const byte SystemEventList = 41;
    public const byte SystemEventNew = 44;
    public const byte SystemEventEnd = 45;
    public const byte SystemEventLoadComplete = 42;
    public const byte SystemEventComplete = 40;
    public const byte SystemCheckPacket = 48;
    public const byte EventAttendInfo = 52;
    public const byte EventAttendReword = 53;
    public const byte EventAttendInfoNew = 57;
    public const byte ApplicationQuit = 59;
    public const byte DisConnect = 60;
    public const byte ServerDisConnectCode = 80;
}

#endregion

#region Rank

/// <summary>
/// Defines values from 16 to 37 with gaps, and nothing below 16 exists in this class.
/// </summary>
internal static class RankdSubID
{
    public const byte ReqRankScore = 16;
    public const byte RankScore = 18;
    public const byte InitWeekPoint = 19;
    public const byte MyPoint = 20;
    public const byte LastWeekPoint = 23;
    public const byte LastWeekReword = 24;
    public const byte LastWeekPointEnd = 25;
    public const byte ReqTotalMyinfo = 26;
    public const byte ReqTotalUserInfo = 27;
    public const byte ReqKFSeseseHistorySave = 32;
    public const byte KFSeseseHistory = 33;
    public const byte EndingRank = 37;
}

#endregion

#region Festival

/// <summary>
/// Declared out of order: start = 7 and selEvent = 5 come before fightStart = 1, and the values in
/// use are 1 to 5, 7 to 13 and 16 to 20.
/// </summary>
internal static class FestivalSubID
{
    public const byte start = 7;
    public const byte selEvent = 5;
    /// <summary>
    /// The four start values 1 to 4 line up with FestivalType BATTLE, PICTURE, DANCE and COOKING,
    /// but neither type refers to the other, so nothing keeps them aligned.
    /// </summary>
    public const byte fightStart = 1;
    public const byte artStart = 2;
    public const byte danceStart = 3;
    public const byte cookStart = 4;
    public const byte fightRun = 8;
    public const byte matchList = 9;
    public const byte rank = 10;
    public const byte end = 11;
    public const byte actStart = 12;//합주
    public const byte tgError = 13; // 일넘버 이상시
    public const byte rivalChoice = 16;//라이벌 선택
    public const byte TgReward = 17;  // 대회 보상 받기
    public const byte TgCheck = 18;  // 대회 예약 여부
    public const byte TgRivalType = 19;
	public const byte TgFightSimuation = 20; // 대전 시뮬레이션 요청
}

#endregion

#region ItemExchange

/// <summary>
/// Values run from 1 to 5 and then 7 and 8; 6 is unused, so Result is not Confirm + 1.
/// </summary>
internal static class ItemExchangeSubID
{
    public const byte Req = 1;
    public const byte Agree = 2;
    public const byte Cancel = 3;
    public const byte Update = 4;
    public const byte Confirm = 5;
    public const byte Result = 7;
    public const byte Check = 8;
}

#endregion

#region ObjectNpc

/// <summary>
/// Uses 1 and 2, the same values as NpcInOutSubID and LogOutSubID.
/// </summary>
internal static class ObjectNpcSubID
{
    public const byte Click_BoxNpc = 1;
    public const byte ObjectStatusChange = 2;
}

#endregion

#region Quest

/// <summary>
/// Two bands are split by the blank line: 1 to 19, declared out of order (ImmediateComplete = 6 and
/// CompleteTutorial = 1 follow Active_Req = 11), and 32 to 39.
/// </summary>
internal static class QuestSubID
{
    public const byte CurrQuest = 7;
    public const byte CompQuest = 8;
    public const byte Comfirm_Quest = 9;
    public const byte Comfirm_Reward = 10;
    public const byte Active_Req = 11;
    public const byte ImmediateComplete = 6;
    public const byte CompleteTutorial = 1;
    public const byte SkipTutorial = 13;
    public const byte CompleteTutorialStep = 18;
    public const byte TutorialReward = 19;

    public const byte MainEnding = 32;
    public const byte MainReq = 33;
    public const byte MainCompleteReward = 35;
    public const byte MainImmediateComplete = 36;
    public const byte MainQuestInfo = 37;
    public const byte PurposeType = 39;
}
#endregion

#region Event

/// <summary>
/// Values 8 to 18 follow declaration order with 14 and 15 skipped, then EventButtonClick sits at
/// 25, and nothing below 8 is defined.
/// </summary>
internal static class EventSubID
{
    public const byte Start = 8;
    public const byte End = 9;
    public const byte CHOICE = 10;
    public const byte EventFirstLogin = 11;
    public const byte EventPicture = 12;
    public const byte TutorialBattleStart = 13; // 전투중 보내는 버튼 선택지
    public const byte TutorialAfterEvent = 16; //  선택 후, 서버에게 호감도 알림.
    public const byte EventReview = 17;
    public const byte EventOpenReview = 18;    //서버에서 평가게시판 이벤트 발생시킨다.(씬전환용)

    public const byte EventButtonClick = 25;   // 이벤트 버튼 체크(클라 이벤트 처리 방식 변경에 따른 신규)
}

#endregion

#region EndingBrowse

/// <summary>
/// Values run from 1 to 11 with 5 unused; ReadBrowse2 = 7 is its own value, not an offset from
/// ReadBrowse = 1.
/// </summary>
internal static class EndingBrowseSubID
{
    public const byte ReadBrowse = 1;
    public const byte ReadAlbum = 2;
    public const byte ReadSingleEnding = 3;
    public const byte UpdateReadFlag = 4;
    public const byte AlbumItemCount = 6;
    public const byte ReadBrowse2 = 7;
    public const byte ReadCollection = 8;
    public const byte ReadNewAlbum = 9;
    public const byte SwapGrowing = 10;
    public const byte CloseEndingSlot = 11;
}

#endregion

#region LogOut

/// <summary>
/// Only 1 and 2 are defined, so any other value matches no constant of this class.
/// </summary>
internal static class LogOutSubID
{
    public const byte Exit = 1;
    public const byte CharSelect = 2;
}

#endregion

#endregion //Packet
