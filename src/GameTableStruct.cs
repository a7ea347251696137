/*
 * Plain data rows for the game's lookup tables: each row holds public fields, and only ITEM_TABLE
 * and STORE_TABLE add helpers. ITEM_TABLE turns a type byte into display text by adding a fixed
 * base to it and passing the sum to StringDefine.Get. STORE_TABLE's helpers answer yes-or-no
 * questions about its event fields. OPENSYS_TABLE is the only struct, so each copy of it is a
 * separate value, while the class rows are shared by reference.
 */
using System;

/// <summary>
/// 테이블 행. Each class is one row of a tab-separated table file in Resources/Table (header = field
/// names); the first field is the row's key. TableManager fills them.
/// </summary>
namespace GameTableStruct
{
	public class ITEM_TABLE
	{
		public int dwID;
		public string szName;
		public int dwIconNumber;
		public byte bItemRate;
		public byte bFamilyIndex;
		public byte bCostType;
		public int dwBuyPrice;
		public int dwSellPrice;
		public byte byItemType;
		/// <summary>
		/// The four option slots go in pairs by suffix, so a change to one type field should be
		/// matched in the value field with the same number.
		/// </summary>
		public byte bBasicOptionType01;
		public int IBasicOptionValue01;
		public byte bBasicOptionType02;
		public int IBasicOptionValue02;
		public byte bBasicOptionType03;
		public int IBasicOptionValue03;
		public byte bBasicOptionType04;
		public int IBasicOptionValue04;
		public string szExplanation;
		public string szItemModelName;
		public byte bReqAge;
		public byte bReqBody;
		public int dwSupplyCount;

		/// <summary>아이템 종류 이름 (string ids 40000 + type).</summary>
		public static string TypeName(byte byType)
		{
			// The byte is added to the base, so byType 3 reads string id 40003, and the ids can
			// only run from 40000 to 40255.
			return StringDefine.Get(40000 + byType);
		}

		/// <summary>능력치 이름 (string ids 41000 + option type).</summary>
		public string OptionName(byte byOptionType)
		{
			// Same scheme with base 41000, so option type 60 reads 41060; it reads no field of the
			// row, so any instance gives the same text for the same byte.
			return StringDefine.Get(41000 + byOptionType);
		}
	}

	public class PMO_ENDING_TABLE
	{
		public int dwIndex;
		public string szName;
		public byte EGroup;
		public byte bJobRank;
		public byte bJobType;
		public byte bEndingGradeType;
		public string szEl;
	}

	public class PMO_FAMILY_TABLE
	{
		public int bFamilyRank;
		public short wFamilyAbilityMax;
		public byte bBestFriend;
		public byte bSuccessCooperationStats;
	}

	public class QUESTCONDITION_TABLE
	{
		public int dwIndex;
		public string szName;
		/// <summary>
		/// HopeItem.sendJobSelect casts this to ushort for character creation, so a negative value
		/// wraps, and -1 is sent as 65535.
		/// </summary>
		public short wEndIndex;
		public short wReEndIndex01;
		public short wReEndIndex02;
		public short wReEndIndex03;
		public short wReEndIndex04;
		public short wReEndIndex05;
		public byte byJobClassType;
		/// <summary>
		/// HopeItem.sendJobSelect sends this byte as the hope purpose type, whether or not
		/// character creation is open.
		/// </summary>
		public byte byJobType;
		public byte bActiveType;
	}

	public class STORE_TABLE
	{
		public int dwIndex;
		public int dwItemIndex;
		public byte bItemTapType;
		public byte bOpenRankType;
		public int dwItemCount;
		public int dwEventRemains;
		public StoreEventType eventType;

		public bool IsEventRemains()
		{
			// Only a positive count means the event still has stock; both zero and a negative
			// count return false.
			return dwEventRemains > 0;
		}

		public bool IsEventType(StoreEventType type)
		{
			// A plain enum equality, so the row matches exactly one StoreEventType value and never
			// a group of them.
			return eventType == type;
		}
	}

	public struct OPENSYS_TABLE
	{
		public int dwIndex;
		public string szPath;
		public string szOpenName;
		public string szOpenString;
		public int dwFamilyResult;
		public byte bOpenType;
		public byte bOpenIndex;
	}

	public class RULLET_TABLE
	{
		public byte bDolimID;
		public eRullet bDlRewardType;
		public int dDlReward;
		public int dDlRewardCount;
		public string sDlRewardName;
	}

	public class PET_TABLE
	{
		public int dwIndex;
		public int dwPetID;
		public byte bPetLv;
		public short wBasicOptionType1;
		public short wBasicOptionType2;
		public string szPetIconNumber;
		public string sPetAtlasType;
	}

	public class PETUPGRADE_TABLE
	{
		public int dwIndex;
		public int dwPetID;
		public byte bUpgradeValue;
		public short wUpOptionType;
	}

	public class PETCOMPOSE_TABLE
	{
		public int dwIndex;
		public int dcomposepet1;
		public int dcomposepet2;
	}

	public class PET_POS_TABLE
	{
		public int dwID;
		public string szScene;
		public float fScale;
	}

	public class PAY_AOS_TABLE
	{
		public short wPayID;
		public string sProductID;
		public int dPayCount;
	}

	public class NORMALEVENT_TABLE
	{
		public int dwIndex;
		public int dEReword1;
	}

	public class FURNITUREINFOPOS_TABLE
	{
		public int dwID;
		public string szName;
		public float fX;
		public float fY;
		public float fZ;
		public float fScale;
		public string szHelpOutIcon;
		public string szHelpOutEffect;
	}

	public class ATTEND_GIFT_TABLE
	{
		public int dwIndex;
		public byte byCheckItemType;
		public int dwCheckIcon;
		public string sCheckExplanation;
		public int dwItemIndex;
		public int dwCheckItemCount;
	}

	public class ACHIEVEMENT_TABLE
	{
		public int dwIndex;
		public byte byAchievementType;
		public int dwAchievementSubType;
		public string szAchievementName;
		public string szAchievementInfo;
		public int Reward;
		public byte byRewardType;
		public int nGoal;
	}

	public class ZONE_TABLE
	{
		public short sZoneID;
		public string szScene;
		public string szClassType;
		public string szMapMini;
		public string szLoadingImage;
	}

	public class SCHEDULE_TABLE
	{
		public int dwIndex;
		public byte bytype;
	}

	public class PREFER_TABLE
	{
		public int dwIndex;
		public string szName;
		public string szExplain;
		public byte bySex;
		public byte bySubIndex;
		public string szTexture;
	}

	public class HOUSECAMERA_TABLE
	{
		public int dwIndex;
		public string szScene;
	}

	public class HELPER_TABLE
	{
		public int dwIndex;
		public string szText;
	}

	public class PRICE_TABLE
	{
		public int dwID;
		public int dwRuby;
	}

	public class DESIGNCHANGE_TABLE
	{
		public int dwID;
		public byte bItemGroup;
		public string szMDName;
		public byte bItemRate;
		public int dwIconNumber;
	}

	public class CALENDAR_TABLE
	{
		public int dwIndex;
		public short wYear;
		public byte byMonth;
		public byte byDay;
	}
}
