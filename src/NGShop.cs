/*
 * Opens the shop on a tab, listing every store table entry whose tab byte equals that tab's enum
 * value, and reports purchase results. ShopBuyStart sets a busy flag that CheckShopBuying reports,
 * and both result parsers clear it before storing the result byte. Every hide through Show(false),
 * including the Escape binding registered with UIManager, fires callbackShopClose.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 상점: tabs of store items (STORE_TABLE by tab), item info and buying.
/// </summary>
public class NGShop : MonoBehaviour
{
	public enum eGroupType
	{
		home,
		dress,
		cash,
	}

	public enum eShopTab
	{
		/// <summary>
		/// Values start at 1 and are compared with bItemTapType as bytes, so Ruby is 2 and
		/// tab_home_convenient is 6; reordering changes what each tab lists.
		/// </summary>
		Consumption = 1,
		Ruby,
		Gold,
		Dress,
		GiftRuby,
		tab_home_convenient,
	}

	public PanelShop panelShop;
	public PanelShopItem panelShopItem;
	public PanelItemInfo panelItemInfo;
	public PanelLimitedEvent panelLimitedEvent;
	public eShopTab curTab = eShopTab.Consumption;
	public Action callbackShopClose;
	public Action<int> callbackStoreItemBuyUse;
	public byte byLastResult;
	bool bShopBuying;

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
		UIManager.Inst.SetEscClose(UIManager.NGType.Shop, bShow, OnClose);
		// Fires on every hide, even when the panel was already hidden.
		if (!bShow && callbackShopClose != null) callbackShopClose();
	}

	public void OnClose()
	{
		Show(false);
	}

	/// <summary>탭을 연다: its store items (STORE_TABLE by tab) fill the list.</summary>
	public void Show(eShopTab tab)
	{
		curTab = tab;
		Show(true);
		panelShop.SetTab(tab);
		List<GameTableStruct.STORE_TABLE> list = new List<GameTableStruct.STORE_TABLE>();
		foreach (GameTableStruct.STORE_TABLE store in Managers.table.m_tbl_Store.Values)
			if (store.bItemTapType == (byte)tab) list.Add(store);
		panelShopItem.SetItemList(list);
	}

	/// <summary>구매 응답을 기다리는 중.</summary>
	public bool CheckShopBuying()
	{
		return bShopBuying;
	}

	public void ShopBuyStart()
	{
		bShopBuying = true;
	}

	public void ShopBuyEnd()
	{
		bShopBuying = false;
	}

	/// <summary>구매 결과: 0 refused (as with selling), anything else bought.</summary>
	public void ParserStoreTranBuy(byte byResult)
	{
		ShopBuyEnd();
		byLastResult = byResult;
		NGMessageBox.Inst.Open(StringDefine.Get(3500), StringDefine.Get(byResult != 0 ? 3620 : 3621), NGMessageBox.eMessageBoxType.okey);
	}

	public void ParserStoreTranBuyRandomBox(byte byResult, int dwItemID, int nCount)
	{
		ShopBuyEnd();
		byLastResult = byResult;
		// A zero result shows no reward; only the busy flag and byLastResult change.
		if (byResult != 0)
		{
			UIManager.Inst.ngReward.AddItem(dwItemID);
			UIManager.Inst.ngReward.ShowReward(StringDefine.Get(115), null);
		}
	}
}
