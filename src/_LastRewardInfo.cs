using UnityEngine;

/// <summary>
/// 지난주 보상 한 줄.
/// </summary>
[System.Serializable]
public class _LastRewardInfo
{
	public short wID;
	public int nMaxGameRank;
	public int nMaxTotalRank;
}
