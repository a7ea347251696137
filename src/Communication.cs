using UnityEngine;

/// <summary>
/// 대화 이벤트: what runs after the ending's schedule notice.
/// </summary>
public static class Communication
{
	public static int nEndingAfterEvent;

	public static void EndingAfterEvent()
	{
		nEndingAfterEvent++;
		Managers.uiDialog.SetDialog("EndingAfter");
	}
}
