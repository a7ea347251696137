using UnityEngine;

/// <summary>
/// 왕국 축제 순위 패널.
/// </summary>
public class UIKFRanking : MonoBehaviour
{
	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
	}
}
