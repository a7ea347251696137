using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 가문 이름 변경 패널.
/// </summary>
public class NGFamilyChange : MonoBehaviour
{
	public enum eCreateType
	{
		FamilyName,
	}

	public eCreateType eState;

	public void SetState(eCreateType eType)
	{
		eState = eType;
	}
}
