using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 희망 직업 안내 패널.
/// </summary>
public class NGHopeGuide : MonoBehaviour
{
	public void OpenHopeGuide()
	{
		gameObject.SetActive(true);
	}

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
	}
}
