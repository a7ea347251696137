using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 엔딩 연출 패널.
/// </summary>
public class NGEndDirect : MonoBehaviour
{
	public bool bNurture;

	/// <summary>육성 화면으로 돌아간다.</summary>
	public void Nurture()
	{
		bNurture = true;
		Managers.FamilyData.bIsEndDirect = false;
		gameObject.SetActive(false);
	}

	public void funcEnd()
	{
		Managers.FamilyData.bIsEndDirect = false;
		gameObject.SetActive(false);
	}
}
