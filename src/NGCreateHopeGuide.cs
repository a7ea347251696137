using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 생성 화면의 희망 직업 안내.
/// </summary>
public class NGCreateHopeGuide : MonoBehaviour
{
	public int nHopeIndex;

	public void OpenHopeGuide(int nIndex)
	{
		nHopeIndex = nIndex;
		gameObject.SetActive(true);
	}

	/// <summary>확인: the guide closes and the career's dialog starts (its end sends the choice).</summary>
	public void funcOk()
	{
		gameObject.SetActive(false);
		UIManager.Inst.ngHope.PetAcquireEvent();
	}
}
