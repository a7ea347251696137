using UnityEngine;

/// <summary>
/// 지난주 축제 보상표: rewards by game rank and total rank.
/// </summary>
public class KfLastRewardTable : MonoBehaviour
{
	// 프리팹의 보상표: total rank 1, up to 3, up to 10.
	public _LastRewardInfo[] rewardList = new _LastRewardInfo[]
	{
		new _LastRewardInfo { wID = 3, nMaxTotalRank = 1 },
		new _LastRewardInfo { wID = 2, nMaxTotalRank = 3 },
		new _LastRewardInfo { wID = 1, nMaxTotalRank = 10 },
	};

	/// <summary>순위에 맞는 보상: the first row whose ranks cover both (rank 0 gets nothing).</summary>
	public _LastRewardInfo GetReward(int nGameRank, int nTotalRank)
	{
		foreach (_LastRewardInfo info in rewardList)
			if (info != null && nTotalRank > 0 && nTotalRank <= info.nMaxTotalRank && (nGameRank <= info.nMaxGameRank || info.nMaxGameRank == 0))
				return info;
		return null;
	}
}
