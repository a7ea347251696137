using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 스케줄 알림 패널.
/// </summary>
public class NGScheduleNotice : MonoBehaviour
{
	public void EndNotice()
	{
		gameObject.SetActive(false);
	}
}
