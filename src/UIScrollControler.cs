/*
 * Builds one score row per entry of a total-ranking packet by cloning a template row under the
 * grid. It records each row's score for the sorter, and hands the row whose account matches the
 * player's to the UIKFRankingSorter found below this object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 축제 순위 스크롤: one row a ranked family.
/// </summary>
public class UIScrollControler : MonoBehaviour
{
	public KFScoreItem itemPrefab;
	public UIGrid grid;
	public List<KFScoreItem> listItem = new List<KFScoreItem>();

	public void MakeLastTotalRanking(revPck_KFGameTotalRank pck)
	{
		foreach (revPck_KFGameTotalRank.KFTotalRanking rank in pck.KFTotalRankingList)
		{
			KFScoreItem item = (KFScoreItem)Instantiate(itemPrefab);
			item.transform.parent = grid.transform;
			item.gameObject.SetActive(true);
			// Padding keeps the name order the same as the rank order: rank 7 becomes "0007",
			// which sorts before "0012".
			item.name = string.Format("{0:0000}", rank.dwRealRank);
			item.nScore = rank.dwScore;
			item.labelRank.text = rank.dwRealRank + ". " + rank.szFamilyName;
			if (rank.szAccount == Managers.FamilyData.Userid) GetComponentInChildren<UIKFRankingSorter>(true).myItem = item;
			listItem.Add(item);
		}
		// The grid is laid out once, after all rows are added.
		grid.Reposition();
	}
}
