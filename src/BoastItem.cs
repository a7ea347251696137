using UnityEngine;

/// <summary>
/// 엔딩 자랑 한 줄: a friend's ending score.
/// </summary>
public class BoastItem : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelScore;
	public FriendData friendData;

	public void SetData(FriendData data)
	{
		friendData = data;
		labelName.text = data.familyName;
		labelScore.text = data.dwEndingScore.ToString();
	}
}
