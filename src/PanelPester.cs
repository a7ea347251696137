using UnityEngine;

/// <summary>
/// 조르기 패널: a PesterItem row for each game friend.
/// </summary>
public class PanelPester : MonoBehaviour
{
	public UIGrid grid;
	public PesterItem pesterItem;

	void OnEnable()
	{
		for (int i = grid.transform.childCount - 1; i >= 0; --i)
			Destroy(grid.transform.GetChild(i).gameObject);
		foreach (FriendData fd in Managers.FriendsData.dicFriendData.Values)
			NGUITools.AddChild(grid.gameObject, pesterItem.gameObject).GetComponent<PesterItem>().SetData(fd);
		grid.Reposition();
	}
}
