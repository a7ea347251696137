using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 추천 친구 패널: friends nearby by GPS, a RecommendFriendItem row each.
/// </summary>
public class PanelRecommendFriend : MonoBehaviour
{
	public UIToggle toggleGPS;
	public UIGrid grid;
	public RecommendFriendItem recommendItem;

	void Awake()
	{
		EventDelegate.Add(toggleGPS.onChange, OnToggleGPS);
	}

	/// <summary>GPS 켜기: turning the toggle on checks the phone's GPS, which starts the location and the nearby list.</summary>
	void OnToggleGPS()
	{
		if (UIToggle.current.value) KakaoManager.Instance.CallCheckGps();
	}

	public void SetList(List<FriendData> list)
	{
		for (int i = grid.transform.childCount - 1; i >= 0; --i)
			Destroy(grid.transform.GetChild(i).gameObject);
		foreach (FriendData fd in list)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, recommendItem.gameObject);
			go.SetActive(true);
			go.GetComponent<RecommendFriendItem>().SetData(fd.szUserID, fd);
		}
		grid.Reposition();
	}
}
