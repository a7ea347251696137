using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 인트로 마케팅 웹 페이지.
/// </summary>
public class NGIntroMarketing : MonoBehaviour
{
	public bool bOpenWeb;

	public void OnApplicationResume()
	{
		bOpenWeb = false;
	}

	public void DestroyIM()
	{
		Destroy(gameObject);
	}
}
