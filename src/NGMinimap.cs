/*
 * Minimap panel whose isLoading flag is static, so it is shared by every instance; UnSelectAllIcon
 * only clears bIconSelect.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 미니맵 패널.
/// </summary>
public class NGMinimap : MonoBehaviour
{
	public static bool isLoading;
	public bool bIconSelect;

	public void UnSelectAllIcon()
	{
		bIconSelect = false;
	}

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
	}
}
