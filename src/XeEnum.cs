#region Common
// 봄 여름 가을 겨울 순서 조심
public enum VacanceSubType : int { MountainSpring = 1, MountainSummer, MountainAutumn, MountainWinter, SeaSpring, SeaSummer, SeaAutumn, SeaWinter }
public enum WatchSubType : int { Watch = 1 }
/// <summary>
/// Numbered 1 to 7 from Arbeit, like WatchSubType, DietType, HipType and several others here that
/// start at 1, so a zero value such as default(ScheduleType) names no member.
/// </summary>
public enum ScheduleType { Arbeit = 1, Education, Rest, Festival, BattleTraining, Sanatorium, Other }
public enum ModelType { eHair, eBody, eFace }
/// <summary>
/// Select = 240 stands apart from the 0 to 4 run, so the values cannot be treated as one contiguous
/// range when iterating or bounds-checking.
/// </summary>
public enum FestivalType : int { NONE = 0, BATTLE, PICTURE, DANCE, COOKING, Select = 240 }
public enum FestivalSubType : int { None = 0, Select }
public enum MenuNewShift : int { Ending1 = 1, Ending2, ManTalk }
public enum MonthlyStatType : int { Stamina = 1, Blood, ManConnection }
/// <summary>
/// Start is 0, so a default-initialised LoadState reads as Start, not None, which is 2.
/// </summary>
public enum LoadState : int { Start, LoadDone, None }
public enum EduSubType
{
    None = 0,
    Science = 1,        // 조언
    Poem = 2,           // 철학
    Theology = 3,       // 신학 
    Army = 4,           // 군사
    Fencing = 5,        // 검술
    Fighter = 6,        // 격투
    Magic = 7,          // 마나
    Manner = 8,         // 예절 
    Picture = 9,        // 회화
    Dance = 10,         // 무용
}

public enum NATION_ID
{
    eNI_Korea = 0,
    eNI_China = 1,
    eNI_Taiwan = 2,
}

/// <summary>
/// Android store values run from 0 to 30 and iOS ones from 31 to 37 without gaps, so any value
/// below 31 lies in the eSI_AOS block.
/// </summary>
public enum STORE_ID
{
    eSI_AOS_360 = 0,
    eSI_AOS_baidu = 1,
    eSI_AOS_oppo = 2,
    eSI_AOS_lenovo = 3,
    eSI_AOS_uc = 4,
    eSI_AOS_wandoujia = 5,
    eSI_AOS_xiaomi = 6,
    eSI_AOS_anzhi = 7,
    eSI_AOS_yyb = 8,
    eSI_AOS_meizu = 9,
    eSI_AOS_jl = 10,
    eSI_AOS_sogou = 11,
    eSI_AOS_coolpad = 12,
    eSI_AOS_vivo = 13,
    eSI_AOS_huawei = 14,
    eSI_AOS_youku = 15,
    eSI_AOS_PPS = 16,
    eSI_AOS_dl = 17,
    eSI_AOS_kg = 18,
    eSI_AOS_4399 = 19,
    eSI_AOS_yyh = 20,
    eSI_AOS_kdbs = 21,
    eSI_AOS_mumayi = 22,
    eSI_AOS_jifeng = 23,
    eSI_AOS_muzhiwan = 24,
    eSI_AOS_bdqb = 25,
    eSI_AOS_duowan = 26,
    eSI_AOS_xunlei = 27,
    eSI_AOS_baofeng = 28,
    eSI_AOS_sikai = 29,
    eSI_AOS_qixiazi = 30,

    eSI_IOS_AppleStore = 31,
    eSI_IOSJB_KY = 32,
    eSI_IOSJB_PP = 33,
    eSI_IOSJB_91 = 34,
    eSI_IOSJB_TBT = 35,
    eSI_IOSJB_XY = 36,
    eSI_IOSJB_AS = 37,
}

/// <summary>
/// Non-zero members are distinct powers of two, so they can be OR-combined, e.g. Free | OneDay =
/// 33; without a [Flags] attribute, ToString on that combination prints 33 rather than member
/// names.
/// </summary>
public enum StoreEventType : int
{
    None = 0,
    Free = 1,
    Period = 2,
    Quantify = 4,
    Private = 8,
    Sever = 16,
    OneDay = 32,
}

public enum UIIconType
{
    Unknown = 0,
    Weapon = 1,
    Armor = 2,
    Cap = 3,
    Glasses = 4,
    Necklace = 5,
    Earring = 6,
    Underwear = 7,
    Dress = 8,
    Bag = 9,
    Pet = 10,

    WallSlot = 11,      // 벽
    FloorSlot = 12,     // 바닥
    BedSlot = 13,       // 침대
    BedsidSlot = 14,    // 협탁
    DressingTableSlot = 15,    // 화장대
    ChairSlot = 16,     // 의자
    FireplaceSlot = 17, // 화로
    TeaTableSlot = 18,  // 티테이블
    EntranceSlot = 19,  // 입구
    CarpetSlot = 20, 	// 러그
    SofaSlot = 21,      // 소파
    BookshelfSlot = 22, // 책장
    Bedsid2Slot = 23, // 협탁2
    FlowerpotSlot = 24, // 화분
    TableSlot = 25, // 테이블
    Window01Slot = 26,      // 창문(벽걸이)
    SinkSlot = 27,      // 세면대
    Window02Slot = 28,      // 창문(누수 포함)
    FurnitureBuff1 = 29,
    FurnitureBuff2 = 30,
    BasicDress = 32, // 기본드레스

    Gold = 51,
    Ruby = 52,
    Tiarra = 53,
    Buff = 60,
    OptionChange = 61,
    BodyChangeAll = 62,
    RunAway = 63,
    Talk = 64,
    Status = 65,
    Gacha = 66,     // 휴먼 뽑기 스킬 - 약초지식
    BrestUp = 68,   // 깔끔해진 가슴
    AutoSchedule = 69,

    HairChange = 70,    // 헤어 스킬 - 미용사
    HairColorChange = 71,
    EyeColorChange = 72,
    SkinColorChange = 73,
    BundleItem = 74,// 번들 아이템
    Package =75, // 번들 패키지 , All 쓰지말고 Package 쓸것
    
    /// <summary>
    /// All and EggPotion_1 share 76, so Enum.ToString or GetName on 76 may return either name, and
    /// a switch cannot list both as case labels.
    /// </summary>
    All = 76,

    EggPotion_1 = 76, // 포션 타입 별 아이컨 1번째
    EnchantStone = 77,
    PetFood = 78,
    Consumption = 79,
    Event = 80,
    Bomb = 81,
    Potion = 82,

	/// <summary>
	/// Declared ahead of StoreRandomBox = 83; the values from 83 to 92 are not in declaration order
	/// and leave 84, 86 and 89 unused.
	/// </summary>
	MPPotion = 85,
    StoreRandomBox = 83,
    StoreRandomBoxFree = 87,
	EggPotion_2 = 88, // 포션 타입 별 아이콘 2번째
	StoreRandomBoxHideType = 90, // 히든 아이템 젬타입
    FamilyChange = 91, // 가문 스킬 - 가문 변경 아이콘.
	Inherit = 92, // 상속
}

public enum DietType { Normal = 1, Healthy, Elegance, Diet }
public enum RotationState { eLeft, eLeftStand, eLeftReturn, eRight, eRightStand, eRightReturn } // 왼쪽 시계, 오른쪽 카운터클락
/// <summary>
/// ALL, FILM_KF and COSMETIC_KF alias 0, 1 and 2, so ToString on 1 may print PangPang or FILM_KF.
/// </summary>
public enum eKFGameType { Sum = 0, PangPang = 1, SeSeSe = 2, ALL = Sum, FILM_KF = PangPang, COSMETIC_KF = SeSeSe }
public enum eFeverAni { NORMAL, ALERTGAGE, FEVERSTART, FEVERTIME, SLEEP }

/// <summary>
/// None is 5, not 0, so default(RestSubType) is Free.
/// </summary>
public enum RestSubType : int
{
    Free = 0,
    Vacance,
    Watch,
    Rest,
    Cure,
    None = 5
}

public enum FreeRestSubType : int
{
    Father = 1,
    Cuve
}

public enum FreeSubType : int
{
    Money = 1,
    NoMoney
}

/// <summary>
/// GoodsSubTypeMaxCount takes the next implicit value, 16, which equals the number of members
/// before it because None to EventCloth2 cover 0 to 15 without gaps; a member inserted before it
/// raises the count too.
/// </summary>
public enum GoodsSubType : int
{
    None = 0,
    Armor = 1,
    Dress = 2,
    Acc = 3,
    Use = 4,
    Furniture = 5,
    Interior = 6,
    Tiarra = 7,
    Gold = 8,
    Ruby = 9,
    CashUse = 10,
    Cook = 11,
    NormalEvent = 12,
    EventStore = 13,
    EventCloth1 = 14,
    EventCloth2 = 15,
    GoodsSubTypeMaxCount
}

public enum HipType : int
{
    Big = 1,
    Normal = 2,
    Small = 3
}

public enum GPUType : int
{
    eTegra = 0,
    eAdreno = 1,
    eMali = 2,
    ePowerVR = 3,
}

public enum eBuff
{
    UNKNOWN,
    SHIELD,
    CURE,
    FLASH,
    SMALLAIMED,
    BOMB
}


#endregion

#region Estimate

public enum eEstimateRank { Rank_S = 0, Rank_A, Rank_B, Rank_C, Rank_D }
public enum eEstimateType { Job = 0, Wedding, Daughter , Item , Horoscope }

#endregion

/// <summary>
/// Members are implicitly 0 to 10, and ROUNDCLEAR_1 to ROUNDCLEAR_4 are 2 to 5, so ROUNDCLEAR_n
/// equals ROUNDCLEAR_1 + (n - 1): for n = 3 that gives 4, which is ROUNDCLEAR_3.
/// </summary>
public enum eClayStage
{
    WAIT,
    CLEARSTAGE,
    ROUNDCLEAR_1,
    ROUNDCLEAR_2,
    ROUNDCLEAR_3,
    ROUNDCLEAR_4,
    NEXTSTAGECHECK,
    CONGRATULATION,
    STARTCOUNT,
    STARTCOUNTING,
    STAGEPLAY,
}

/// <summary>
/// 사냥게임 발사처리.
/// </summary>
public enum _ClayShooter
{
    LEFT_SHOOTER,
    RIGHT_SHOOTER,
}

public enum eKFGAME
{
    UNKNOWN,
    PANGPANG,
    SESESE,
    MYROOM,
    LOBBY,
}

public enum eHouseZoomState
{
    ZoomInDeep,
    ZoomIn,
    Normal,
    ZoomOut,
}

/// <summary>
/// 랭킹 계급.
/// </summary>
public enum eFamilyRank
{
    Common = 1,
    Baron = 2,
    Viscount = 3,
    Count = 4,
    Marquis = 5,
    Duke = 6,
    ArchDuke = 7
}

/// <summary>
/// Miss is 0, so a default eHit is Miss.
/// </summary>
public enum eHit
{
    Miss,
    Normal,
    Good,
    Great,
    Perfect
}

/// <summary>
/// UNKNOWN is last, at 6, unlike eBuff.UNKNOWN, which is 0, so a default eClayType is barrel.
/// </summary>
public enum eClayType
{
    barrel,
    bottle,
    Boom,
    Bullet,
    Life,
    Poison,
    UNKNOWN,
}
