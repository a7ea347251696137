using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 만든 사람들 패널.
/// </summary>
public class NGCredit : MonoBehaviour
{
	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
	}
}
