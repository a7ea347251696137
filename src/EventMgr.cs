using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 이벤트 관리자: the story event being run and the events waiting to run.
/// </summary>
public class EventMgr
{
	public class EventInfo
	{
		public int dwEventIndex;
	}

	public class ExcuteEvent
	{
		public EventInfo m_EventInfo;
	}

	public class Excuter
	{
		public ExcuteEvent m_ExcuteEvent;
	}

	/// <summary>스케줄 알림이 끝난 뒤 실행할 이벤트.</summary>
	public static OnEventCallback AfterEventFlush;

	public Excuter m_Excuter = new Excuter();
	public List<int> listReadyEvent = new List<int>();
	public bool bFieldEvent;

	public static void ExcuteAfterScheduleNoticeDialog()
	{
		OnEventCallback func = AfterEventFlush;
		AfterEventFlush = null;
		if (func != null) func();
	}

	public bool IsEventMode()
	{
		return m_Excuter.m_ExcuteEvent != null;
	}

	public bool FieldEventCheck()
	{
		return bFieldEvent;
	}

	public int GetEventReadyCount()
	{
		return listReadyEvent.Count;
	}
}
