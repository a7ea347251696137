using UnityEngine;

/// <summary>
/// 가족 스케줄 창: the last schedule progress and the schedule requests.
/// </summary>
public class ScheduleDialog
{
	public revPck_ScheduleProgress lastProgress;

	public void parserScheduleSet(revPck_ScheduleProgress pck)
	{
		lastProgress = pck;
	}

	public void sendPckSchedule(byte byType, byte byKind, byte byKind2)
	{
		sendPck_ProgressReq data = new sendPck_ProgressReq();
		data.byType = byType;
		data.byKind = byKind;
		data.byKind2 = byKind2;
		Managers.Packet.sendReqSchedule(data);
	}
}
