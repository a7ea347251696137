/*
 * Declares integer-backed enumerations for letter scoring, store markets, pets, inventory slots,
 * popups and link targets; it holds named constants only, with no behavior.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;
using UnityEngine;

using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;


public enum eLettersScore
{
	/// <summary>
	/// Numbering starts at 1, so 0 has no name here; later members count up, e.g. disease is 2 and
	/// Education is 3.
	/// </summary>
	destiny = 1,
	// 신분..
	disease,
	// 질병

	Education,
	EducationHumanity,
	EducationBattle,
	EducationSociety,
	// 교육

	ArbeitAll,
	ArbeitNormal,
	Arbeit3D,
	// 노동
	ArbeitNight,
	// 홍등가

	JobOfArt,
	JobOfDark,
	JobOfPowerful,
	JobOfWarrior,
	JobOfMagic,
	JobOfSociety,
	JobOfHouseWork,
	// 직업
}

// ========================================================================== //
public enum eMARKET
{
	/// <summary>
	/// Starting at 1 makes NAVERAPPSTORE 2 and leaves 0 unnamed.
	/// </summary>
	GOOGLE = 1,
	NAVERAPPSTORE,
}

public enum eMorphChar
{
	None = 0,
	MORPH_GIRL = 1,
	MORPH_CUVE,
}

public enum ePetState {
	Hungry = 0,//하늘치 배고파
	Ing,//칼로리 소비중 (활동중)
	Eat,//하늘치 의 하늘의 축복을 받아 먹는 중
	Complete,//하늘의 음식 받기
	Menu, // 펫메뉴
	FriendHelp,	// 길드원 도움
	Normal,
}

public enum ePetMenu {
	Select = 0,
	Enchant,
	Compose,
	OptionChange,
	Result,
	Hatching,
}

public enum ePetType {
	Egg = 0,	
	FlyPet,	// 드래곤
	LandPet,	// 펭귄
	Normal,
}

public enum ePetSNGMenu
{
	Select = 0,
	Food
}

public enum eSlotType
{
	invenType,
	petInvenType,	// 펫 가방인벤토리
	/// <summary>
	/// Explicit values leave gaps: invenType is 0, petInvenType 1, then 20, 30 and 100 to 106.
	/// </summary>
	equipType = 20,
	actingPowerType = 30,
	storeType = 100,
	furnitureType = 101,
	storageType = 102,
	friendItemType = 103,
	gambleType = 104,
	consumptionType = 105,	// 소비 4, 4, 4, 4 칸
	noneType = 106,
}

public enum eSelectPetMenu
{
	EggSelect = 0,
	EggConfirm,
	PetSelect
}

public enum eSchedulePopup
{
	Check = 0,
	Select,
	StatRequireFail,
	StateFail
}

public enum eURLData
{
	urlCoupon = 0,
	urlHomepage,
	urlNotice,
	urlFacebook,
	urlMenual,
	urlEvent,
	urlQnA,
	urlReview,
	urlCustom,
	urlPrivacy,
	urlTips,
	/// <summary>
	/// Counting from urlCoupon at 0, this member is 11.
	/// </summary>
	urlPetHelp
}

public enum ePetResult
{
	Enchant,
	Merge,
	OptionChange,
	LevelUp
}
