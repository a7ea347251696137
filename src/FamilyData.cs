using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 가족 정보: the player's family, money, progress flags and the raised child.
/// </summary>
public class FamilyData
{
	public string Userid = string.Empty;
	public string szName = string.Empty;
	public string Url = string.Empty;
	public string FamilyName { get { return szName; } }
	public byte Sex;
	public byte Prefer;
	public byte byOSType = (byte)(Application.platform == RuntimePlatform.IPhonePlayer ? 1 : Application.platform == RuntimePlatform.Android ? 2 : 0);	//0:None, 1:Ios, 2:Android
	/// <summary>받은 VIP 등급 (-1: none yet this session).</summary>
	public int nVIPLevel = -1;
	public byte FamilyRank = 1;
	public float familyPoint;
	public float sociality;
	public int gold;
	public int ruby;
	public short rulletCoin;
	public Option option = new Option();
	public ChildData child = new ChildData();

	public int dwEndingIndex;
	public int dwSchedule1;
	public int dwSchedule2;
	public int dwSchedule3;
	public int nTutorialStep;
	public int nAlbumItemCount;
	public short sEndingSlotCount = 3;
	public bool AlbumSlotCheck;
	public byte maxPetInvenSlot = 4;
	public byte byEquipPetSlot = 100;
	public byte byMaxArea = 1;
	public byte byStage1;
	public byte byStage2;
	public byte byStage3;
	public byte byStage4;
	public byte byStage5;

	public string szPresentAccount = string.Empty;
	public string szPresentUserName = string.Empty;
	public bool bPresentPay;
	public bool bPresentTiaraPay;

	public bool bFirstCharLoad;
	public bool bFirstGameConnect = true;
	public bool bFirstLogin = true;
	public bool bCharacterLeave;
	public bool bCommonTutorial;
	public bool bEndingMode;
	public bool bFestivalMonth;
	public bool bIsEndDirect;
	public bool bIsTempEnding;
	public bool bMainQuestIC;
	public bool bSwapChar;
	public bool bTutorialRest;
	public bool bUpdateMainQuestReq = true;
	public bool MonthlyRewardBox;

	/// <summary>끝내지 않은 튜토리얼 단계 (bits of the tutorial flags).</summary>
	public long lTutorialFlag;

	public bool IsTutorial(int nStep)
	{
		return nStep >= 0 && nStep < 64 && (lTutorialFlag & (1L << nStep)) != 0;
	}

	/// <summary>가문 등급에 따른 벽 위치.</summary>
	public float GetWallPos(byte byRank)
	{
		return byRank * 0.5f;
	}

	/// <summary>행사 달이면 행사 대화를 한 번 띄운다.</summary>
	public bool SetFestivalDialog()
	{
		if (!bFestivalMonth)
			return false;
		bFestivalMonth = false;
		return true;
	}

	/// <summary>메인 퀘스트 요청.</summary>
	public void MainQuestReq()
	{
		bUpdateMainQuestReq = false;
		Managers.Packet.sendMainQuestReq();
	}
}
