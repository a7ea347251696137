/// <summary>
/// 장비 종류.
/// </summary>
public enum EquipType
{
	Item = 0,
	Pet = 2,
}

/// <summary>
/// 능력치 종류.
/// </summary>
public enum eABILITYTYPE
{
	STRESS = 5,
}

/// <summary>
/// 직업 종류 (PMO_ENDING_TABLE.bJobType).
/// </summary>
public static class JobType
{
	public const byte PAMAKER = 1;
	public const byte POLICE = 2;
	public const byte DOCTOR = 3;
	public const byte CRIMINAL = 4;
	public const byte HACKER = 5;
	public const byte MILITARY = 6;
}

/// <summary>
/// 출석 선물 종류 (ATTEND_GIFT_TABLE.byCheckItemType).
/// </summary>
public enum eATTENDGIFTTYPE
{
	NONE = 0,
	GOLD,
	STAR,
	ABILITY,
	GACHA,
	ITEM,
	STAMINA,
}

/// <summary>
/// 친구 종류 (FriendData.friendType).
/// </summary>
public enum FRIEND_TYPE
{
	APP_FRIEND = FriendData.Kakao,
	GAME_FRIEND = FriendData.Game,
}

/// <summary>
/// 업적 버튼.
/// </summary>
public enum AchievementUIType
{
	Calendar = 1,
	Chatting,
	Mail,
	FamilyIInfo,
	StatusDetail,
	Album_Invite,
	Shop_Use,
}

/// <summary>
/// 업적 종류.
/// </summary>
public enum eAchievementType
{
	Daughter = 1,
}

/// <summary>
/// 튜토리얼 번호.
/// </summary>
public static class TUTO
{
	public const int PET = 15;
}

/// <summary>
/// 캐릭터 로드 상태.
/// </summary>
public enum PlayerLoadState
{
	None,
	StartLoad,
	LoadDone,
}

public static class Common
{
	/// <summary>
	/// 능력치 종류 (ITEM_TABLE option types).
	/// </summary>
	public enum AbKind
	{
		MAGNITUDE = 60,
		CAPACITY_WEIGHT = 61,
	}
}

/// <summary>
/// 캐릭터 공용 이름.
/// </summary>
public static class CharacterCommon
{
	public const string szPlayerIdleAnimation = "idle";
	public const string szPlayerIdleAnimationDress = "idle_dress";
}
