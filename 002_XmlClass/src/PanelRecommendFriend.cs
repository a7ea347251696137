using UnityEngine;

/// <summary>
/// 추천 친구 패널: friends nearby by GPS.
/// </summary>
public class PanelRecommendFriend : MonoBehaviour
{
	public UIToggle toggleGPS;
}
