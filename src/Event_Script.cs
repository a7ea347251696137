using UnityEngine;

/// <summary>
/// 이벤트 스크립트: the event script on a character (its fire effect) and the field's event dialog.
/// </summary>
public class Event_Script : MonoBehaviour
{
	public static int nDialogStart;
	public bool bFireFX;

	/// <summary>대화 시작: input on the field stops while the dialog is up.</summary>
	public static void DialogStart()
	{
		nDialogStart++;
		EntityMgr.Instance.ClearInput();
	}

	public void Dispose()
	{
		bFireFX = false;
		Destroy(this);
	}
}
