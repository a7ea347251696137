using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 인트로 패널: the loading screen before the procedure starts.
/// </summary>
public class NGIntro : MonoBehaviour
{
	public enum eIntroState
	{
		eLogo,
		eLoading,
	}

	public eIntroState eState;

	public void Show(bool bShow, eIntroState state)
	{
		eState = state;
		gameObject.SetActive(bShow);
	}
}
