/*
 * Sends last week's festival rank request and the reward claim through Managers.Packet, and passes
 * each rank reply to whatever callback is set in OnRecv_GameLastTotalRank. Nothing in the class
 * sets the last-rank fields; GetLastRank copies them into its out parameters and returns
 * bLastRank. After LastRankingClear, replies reach no one until a callback is set again.
 */
using UnityEngine;

/// <summary>
/// 왕국 축제: last week's total ranking requests and the reward of my rank.
/// </summary>
public class KingdomFestival
{
	public delegate void RecvGameLastTotalRank(revPck_KFGameTotalRank pck);
	public RecvGameLastTotalRank OnRecv_GameLastTotalRank;

	public int nLastGameRank;
	public int nLastTotalRank;
	public string szLastDate = string.Empty;
	public int nLastRewardCount;
	public bool bLastRank;

	public void Send_KFGameLastTotalRank(int nMin, int nMax)
	{
		Managers.Packet.SendKFGameLastTotalRank(nMin, nMax);
	}

	/// <summary>순위 응답: handed to whoever asked.</summary>
	public void Recv_GameLastTotalRank(revPck_KFGameTotalRank pck)
	{
		if (OnRecv_GameLastTotalRank != null)
			OnRecv_GameLastTotalRank(pck);
	}

	public bool GetLastRank(out int nGameRank, out int nTotalRank, out string szDate, out int nCount)
	{
		nGameRank = nLastGameRank;
		nTotalRank = nLastTotalRank;
		szDate = szLastDate;
		nCount = nLastRewardCount;
		return bLastRank;
	}

	public void Send_GameRewardGive(short wID, string szDate)
	{
		Managers.Packet.SendKFGameRewardGive(wID, szDate);
	}

	public void LastRankingClear()
	{
		OnRecv_GameLastTotalRank = null;
	}
}
