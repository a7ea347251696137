using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 상점 아이템 목록: one ShopItem row a store item, in a grid.
/// </summary>
public class PanelShopItem : MonoBehaviour
{
	public ShopItem shopItemPrefab;
	public UIGrid grid;
	public List<ShopItem> listItem = new List<ShopItem>();

	public void SetItemList(List<GameTableStruct.STORE_TABLE> list)
	{
		SetTapListRandom(list, null);
	}

	/// <summary>목록을 새로 만든다; a click on a row calls onClick when given, else opens its info.</summary>
	public void SetTapListRandom(List<GameTableStruct.STORE_TABLE> list, UIEventListener.VoidDelegate onClick)
	{
		foreach (ShopItem item in listItem)
			Destroy(item.gameObject);
		listItem.Clear();
		foreach (GameTableStruct.STORE_TABLE store in list)
		{
			ShopItem item = (ShopItem)Instantiate(shopItemPrefab);
			item.name = "ShopItem" + store.dwItemIndex;
			item.transform.parent = grid.transform;
			item.gameObject.SetActive(true);
			item.SetItem(store);
			if (onClick != null)
				item.listenerOnClickItem.onClick = onClick;
			listItem.Add(item);
		}
		grid.Reposition();
	}
}
