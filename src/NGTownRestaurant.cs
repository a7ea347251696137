using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 마을 식당 패널.
/// </summary>
public class NGTownRestaurant : MonoBehaviour
{
	public GameTableStruct.ITEM_TABLE tblItem;

	public void SetItemInfo(GameTableStruct.ITEM_TABLE item)
	{
		tblItem = item;
	}
}
