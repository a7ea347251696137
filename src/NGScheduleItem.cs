using UnityEngine;

/// <summary>
/// 월간 스케줄 한 줄: a schedule's name.
/// </summary>
public class NGScheduleItem : MonoBehaviour
{
	public UILabel labelName;
	public int nIndex;

	public void SetData(int index)
	{
		nIndex = index;
		labelName.text = StringDefine.Get(5000 + index);
	}
}
