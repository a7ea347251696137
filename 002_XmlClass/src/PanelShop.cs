using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 상점 탭: the tab toggles; choosing one fills the item list.
/// </summary>
public class PanelShop : MonoBehaviour
{
	public PanelShopItem panelShopItem;
	public List<ShopToggleInfo> listToggleInfo = new List<ShopToggleInfo>();
	public NGShop.eShopTab curTab;

	public void AddToggleInfo(ShopToggleInfo info)
	{
		listToggleInfo.Add(info);
	}

	public void SetTab(NGShop.eShopTab tab)
	{
		curTab = tab;
		foreach (ShopToggleInfo info in listToggleInfo)
			if (info.toggle) info.toggle.value = info.tabType == tab;
		List<GameTableStruct.STORE_TABLE> list = new List<GameTableStruct.STORE_TABLE>();
		foreach (GameTableStruct.STORE_TABLE store in Managers.table.m_tbl_Store.Values)
			if (store.bItemTapType == (byte)tab) list.Add(store);
		panelShopItem.SetItemList(list);
	}

	/// <summary>지금 탭을 다시 채운다.</summary>
	public void curSetTab()
	{
		SetTab(curTab);
	}
}
