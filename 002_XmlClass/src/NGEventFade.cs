using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 장면 전환 페이드.
/// </summary>
public class NGEventFade : MonoBehaviour
{
	public int nSceneChange;

	public void SceneChangeStart()
	{
		nSceneChange++;
	}
}
