/*
 * Shows or hides the inline web panel; OnApplicationResume only sets bOpenWeb back to false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 인라인 웹뷰 패널.
/// </summary>
public class NGInlineWeb : MonoBehaviour
{
	public bool bOpenWeb;
	public string szUrl;

	public void OnApplicationResume()
	{
		bOpenWeb = false;
	}

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
	}
}
