using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 친구 목록: app friends (who play) and game friends, by account, with my own entry.
/// </summary>
public class FriendsData
{
	public FriendData myData = new FriendData();
	public Dictionary<string, FriendData> dicAppFriendData = new Dictionary<string, FriendData>();
	public Dictionary<string, FriendData> dicFriendData = new Dictionary<string, FriendData>();
	public List<revPck_SchedlueFriendHelpList.FriendInfo> listScheduleHelped = new List<revPck_SchedlueFriendHelpList.FriendInfo>();
	public bool IsNewInviteByMe;
	public string curHelpFriendId = string.Empty;

	/// <summary>내 전체 순위 요청.</summary>
	public void ReqMyTotalRank()
	{
		Managers.Packet.sendReqRankScore();
	}

	public string GetFriendName(string szAccount)
	{
		FriendData data;
		if (dicAppFriendData.TryGetValue(szAccount, out data) || dicFriendData.TryGetValue(szAccount, out data))
			return data.familyName;
		return szAccount;
	}

	/// <summary>가문 등급 이름 (string ids 50000 + grade).</summary>
	public string GetStringGrade(byte byGrade)
	{
		return StringDefine.Get(50000 + byGrade);
	}
}
