using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 감정 표현 패널.
/// </summary>
public class NGEmotion : MonoBehaviour
{
	public void InitAndHide()
	{
		gameObject.SetActive(false);
	}
}
