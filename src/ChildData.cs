using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 딸 정보: the raised child's dates, state, scores and abilities.
/// </summary>
public class ChildData
{
	public int ucid;
	public string name = string.Empty;
	public int age = 10;
	public DateTime birthday = new DateTime(1200, 5, 1);
	public DateTime curDate = new DateTime(1210, 1, 1);
	public byte byHoroscope;
	public byte byBodyType;
	public DietType dietType = DietType.Normal;

	public int Disease;
	public int Misdeed;
	public int Love;
	public int dwHP;
	public int dwMaxHP;
	public int dwMP;
	public int dwMaxMP;
	public short actingPower;
	public bool bRouletteMode;

	public ChildAbility ability = new ChildAbility();
	public ChildAbility abilityBase = new ChildAbility();
	public List<buffData> buffList = new List<buffData>();
	public Dictionary<int, int> monthlyStatContainer = new Dictionary<int, int>();
	public MonthData monthData = new MonthData();
	public InvitedDaughters roomInvite = new InvitedDaughters();

	public DateTime communicationDate;
	public DateTime moneyDate;
	public DateTime preachingDate;
	public DateTime manConnectionDate;
	public bool bCommunication;
	public bool bPocketMoney;
	public bool bPreaching;
	public bool bManConnection;

	public int endingid;
	public int weddingid;
	public int nBasicScore;
	public int nWeddingScore;
	public int nJobScore;
	public int nSuccessScore;
	public int nTotalScore;
	public int nFirstEndingScore;
	public int nDaughterScore;
	public int nItemEndingScore;
	public int[] nDetailscore = new int[18];

	/// <summary>별자리 이름 (string ids 600 + horoscope).</summary>
	public string HoroscopeName()
	{
		return StringDefine.Get(600 + byHoroscope);
	}

	/// <summary>체형 이름: body type 1 thin, 2 normal, 3 obese (string ids 213-215, as NGStatus colours them).</summary>
	public string BodyType()
	{
		return StringDefine.Get(212 + byBodyType);
	}

	/// <summary>식단 이름 (string ids 640 + diet).</summary>
	public string GetDietType()
	{
		return StringDefine.Get(640 + (int)dietType);
	}

	/// <summary>하루가 지난다.</summary>
	public void AddDate()
	{
		curDate = curDate.AddDays(1);
	}
}

/// <summary>
/// 능력치: ability values by type; a type never set has none.
/// </summary>
public class ChildAbility
{
	Dictionary<int, int> dicAbility = new Dictionary<int, int>();

	public int? GetAbility(int nType)
	{
		int value;
		if (dicAbility.TryGetValue(nType, out value))
			return value;
		return null;
	}

	public void SetAbility(uint nType, int nValue)
	{
		dicAbility[(int)nType] = nValue;
	}
}

/// <summary>
/// 버프: a buff id and its count.
/// </summary>
public class buffData
{
	public int data;
	public int buffID;

	public buffData(int data, int buffID)
	{
		this.data = data;
		this.buffID = buffID;
	}
}

/// <summary>
/// 버프 아이콘 순서: by buff id.
/// </summary>
public class BuffIconComparer : IComparer<buffData>
{
	public int Compare(buffData a, buffData b)
	{
		return a.buffID.CompareTo(b.buffID);
	}
}

/// <summary>
/// 이번 달 기록: the month's gold.
/// </summary>
public class MonthData
{
	public int nGold;

	public static void Clear(ref MonthData data)
	{
		data = new MonthData();
	}
}
