using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 엔딩 연출 패널.
/// </summary>
public class NGEndDirect : MonoBehaviour
{
	public bool bNurture;

	/// <summary>육성 화면으로 돌아간다: 엔딩 중이면 장면이 바뀌어 처음부터.</summary>
	public void Nurture()
	{
		bNurture = true;
		Managers.FamilyData.bIsEndDirect = false;
		gameObject.SetActive(false);
		if (Managers.FamilyData.bEndingMode)
			UIManager.Inst.ngEventFade.SceneChangeStart();
	}

	public void funcEnd()
	{
		Managers.FamilyData.bIsEndDirect = false;
		gameObject.SetActive(false);
	}
}
