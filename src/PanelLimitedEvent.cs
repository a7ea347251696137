using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 기간 한정 상점: the store items that have event stock left.
/// </summary>
public class PanelLimitedEvent : MonoBehaviour
{
	public PanelShopItem panelShopItem;

	public void ReloadTabel()
	{
		List<GameTableStruct.STORE_TABLE> list = new List<GameTableStruct.STORE_TABLE>();
		foreach (GameTableStruct.STORE_TABLE store in Managers.table.m_tbl_Store.Values)
			if (store.IsEventRemains()) list.Add(store);
		panelShopItem.SetItemList(list);
	}
}
