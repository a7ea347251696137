using UnityEngine;

/// <summary>
/// 엔딩 순위 한 줄: a friend, the ending score and the rank.
/// </summary>
public class ERCardItem : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelXP;
	public UILabel labelRank;
	public FriendData friendData;
	public int nRanking;

	public void SetData(FriendData data)
	{
		friendData = data;
		labelName.text = data.familyName;
		labelXP.text = string.Format("{0:N0}", data.dwEndingScore);
	}

	public void SetRanking(int nRank)
	{
		nRanking = nRank;
		labelRank.text = nRank.ToString();
	}
}
