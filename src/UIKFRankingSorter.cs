using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 축제 순위 정렬: the score rows sorted, with my own row.
/// </summary>
public class UIKFRankingSorter : MonoBehaviour
{
	public delegate void CompleteSortEvent(int nCount);
	public CompleteSortEvent OnCompleteSortEvent;
	[System.NonSerialized]
	public KFScoreItem myItem;
	List<KFScoreItem> listSort = new List<KFScoreItem>();

	public List<KFScoreItem> GetSortList()
	{
		return listSort;
	}

	/// <summary>목록을 모은다: the rows under this object.</summary>
	public void MakeSortList_Total()
	{
		listSort.Clear();
		listSort.AddRange(GetComponentsInChildren<KFScoreItem>());
	}

	public void SortLastTotalScore()
	{
		listSort.Sort((a, b) => b.nScore.CompareTo(a.nScore));
		for (int i = 0; i < listSort.Count; i++) listSort[i].SortIndex = i;
		if (OnCompleteSortEvent != null) OnCompleteSortEvent(listSort.Count);
	}
}
