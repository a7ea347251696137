using UnityEngine;
using System.Linq;

/// <summary>
/// 축제 순위 목록 (one game's): the friends by their last-week score in that game (Sum: both games), a row each
/// with her family and best daughter.
/// </summary>
public class KFRankManager : MonoBehaviour
{
	public eKFGameType gameType;
	public KFScoreItem itemPrefab;
	public UIGrid grid;

	void OnEnable()
	{
		foreach (KFScoreItem old in grid.GetComponentsInChildren<KFScoreItem>(true))
			Destroy(old.gameObject);
		int nRank = 0;
		foreach (FriendData fd in Managers.FriendsData.dicFriendData.Values.OrderByDescending(f => f.GetKFScore(gameType)))
		{
			KFScoreItem item = (KFScoreItem)Instantiate(itemPrefab);
			item.transform.parent = grid.transform;
			item.gameObject.SetActive(true);
			item.nScore = fd.GetKFScore(gameType);
			item.labelRank.text = ++nRank + ". " + fd.familyName + " " + fd.GetKFBestGirl(gameType);
		}
		grid.Reposition();
	}
}
