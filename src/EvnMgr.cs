using UnityEngine;
using System.Collections.Generic;

public enum EVENT_FLAG
{
	PET_TUTORIAL = 1,
}

/// <summary>
/// 환경 관리자: the day's remaining time, the days left, flags of seen events and the room objects.
/// </summary>
public class EvnMgr
{
	public float _curRemainTime = 60f;
	public float MxaTime = 60f;
	public int RemainDate = 30;
	public HashSet<EVENT_FLAG> setFlag = new HashSet<EVENT_FLAG>();
	public int nRoomSetting;

	public bool FlagCheck(EVENT_FLAG flag)
	{
		return setFlag.Contains(flag);
	}

	/// <summary>방의 가구를 현재 상태대로 놓는다.</summary>
	public void SettingRoomObject()
	{
		nRoomSetting++;
	}
}
