using UnityEngine;

/// <summary>
/// 모습 바꾸기 아이콘: one design of a slot; preview, select and buy.
/// </summary>
public class CAItemIcon : MonoBehaviour
{
	public UISprite sprIcon;
	public UISprite sprRate;
	public GameObject goSelect;
	public int nDesignChangeTableID;
	public int nIconNumber;
	public byte byGroup;
	public int nState;
	public bool bPreView;

	public void SetIcon(byte byRate, int nIcon, byte byItemGroup, int nID, int nCheck)
	{
		nIconNumber = nIcon;
		byGroup = byItemGroup;
		nDesignChangeTableID = nID;
		nState = nCheck;
		sprIcon.spriteName = nIcon.ToString();
		RefreshRateIcon(byRate, nID);
	}

	public void RefreshRateIcon(byte byRate, int nItemID)
	{
		sprRate.spriteName = "rate_" + byRate;
	}

	public void PreView()
	{
		bPreView = true;
		EnvHouseCommon.EquipSlotItem((UIIconType)GetSlot(), nDesignChangeTableID);
	}

	public void SelectIcon(bool bSelect)
	{
		goSelect.SetActive(bSelect);
	}

	/// <summary>칸 번호 (the design's item group).</summary>
	public int GetSlot()
	{
		return byGroup;
	}

	public void ChangeTexture(GameObject goWall, GameObject goWall2, string szName, Color color, int nCount)
	{
		EnvHouseCommon.cColorPatt = color;
		if (goWall) goWall.name = szName;
	}

	/// <summary>디자인 구매 (ruby at the price of its slot): the window's wall pattern, else this icon's design.</summary>
	public bool SendPurchase(int nDesignID, int nPattID)
	{
		if (!Managers.Packet.ConnectedSocket())
			return false;
		Managers.Packet.SendDesignChangeBuy(nDesignID != 0 ? nDesignID : nDesignChangeTableID, nPattID);
		return true;
	}
}
