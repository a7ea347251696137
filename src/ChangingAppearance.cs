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

	/// <summary>모습 바꾸기 창을 연다: the window for the clicked slot (a worn item or a piece of furniture).</summary>
	public void ShowChangeWnd(FurnitureData fd, bool bCloth, bool bClothWindow)
	{
		gameObject.SetActive(true);
		ChangeWnd.SetActive(true);
		ChangeWnd.GetComponent<CAWindow>().SetData(fd, bCloth, bClothWindow);
	}

	public void ShowFurniture(bool bShow)
	{
		FurnitureInfo.SetActive(bShow);
	}
}
