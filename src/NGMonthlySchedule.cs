using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 월간 스케줄 패널: the row prefabs its lists are built from.
/// </summary>
public class NGMonthlySchedule : MonoBehaviour
{
	public GameObject schedulePrefab;
	public GameObject scheduleRestPrefab;
	public GameObject scheduleFieldPrefab;
	public NGMonthlyQuest monthlyQuest;
	public bool bInit;

	/// <summary>이번 달 스케줄을 연다: the month's quests are listed.</summary>
	public void Init()
	{
		bInit = true;
		// 다시 열면 전의 줄은 지운다 (NGMonthlyQuest clears its rows when it is hidden).
		gameObject.SetActive(false);
		gameObject.SetActive(true);
		monthlyQuest.SetQuest();
	}
}
