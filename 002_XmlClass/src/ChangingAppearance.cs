using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 모습 바꾸기 패널: the change-appearance window and its furniture info.
/// </summary>
public class ChangingAppearance : MonoBehaviour
{
	public class FurnitureData
	{
		public byte bySlot;
		public bool bLeft;
		public byte byGrade;
	}

	public GameObject ChangeWnd;
	public GameObject FurnitureInfo;

	public void ShowFurniture(bool bShow)
	{
		FurnitureInfo.SetActive(bShow);
	}
}
