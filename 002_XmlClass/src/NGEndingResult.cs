using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 엔딩 결과 패널.
/// </summary>
public class NGEndingResult : MonoBehaviour
{
	public bool bRecvEndStart;

	public void RecvEndStart()
	{
		bRecvEndStart = true;
		gameObject.SetActive(true);
	}

	public void funcClose(GameObject go)
	{
		gameObject.SetActive(false);
	}
}
