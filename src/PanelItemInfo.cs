using UnityEngine;

/// <summary>
/// 아이템 정보: an item's name, price and options, with the buy button.
/// </summary>
public class PanelItemInfo : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelPrice;
	public UILabel labelExplanation;
	public UIEventListener listenerClose;
	public UIEventListener listenerBuy;
	public GameTableStruct.ITEM_TABLE tblItem;
	public bool bOptionOpen;

	void Awake()
	{
		listenerClose.onClick = OnClickClose;
		listenerBuy.onClick = OnClickBuy;
	}

	/// <summary>할인가: the buy price less the event discount rate (none here).</summary>
	public static uint GetDiscountPrice(GameTableStruct.ITEM_TABLE item, out float fRate)
	{
		fRate = 0f;
		return (uint)item.dwBuyPrice;
	}

	public void SetItemInfo(GameTableStruct.ITEM_TABLE item)
	{
		tblItem = item;
		float fRate;
		labelName.text = item.szName;
		labelPrice.text = GetDiscountPrice(item, out fRate).ToString();
		labelExplanation.text = item.szExplanation;
		gameObject.SetActive(true);
	}

	public void TutorialOptionClick()
	{
		bOptionOpen = !bOptionOpen;
	}

	public void TutorialBuyClick()
	{
		OnClickBuy(null);
	}

	void OnClickBuy(GameObject go)
	{
		if (tblItem == null || UIManager.Inst.ngShop.CheckShopBuying())
			return;
		// 현금 구매 (cost type 3): the billing of the Pay product that the item names, on the gift tab for the friend.
		if (tblItem.bCostType == 3)
		{
			Managers.FamilyData.bPresentPay = UIManager.Inst.ngShop.curTab == NGShop.eShopTab.GiftRuby;
			KakaoManager.Instance.CallTWPurchseItem(tblItem.szItemModelName);
			return;
		}
		UIManager.Inst.ngShop.ShopBuyStart();
		Managers.Packet.SendStoreBuy((byte)UIManager.Inst.ngShop.curTab, tblItem.dwID, 1);
	}

	public void OnClickClose(GameObject go)
	{
		gameObject.SetActive(false);
	}
}
