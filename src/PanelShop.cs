using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 상점 탭: the tab toggles.
/// </summary>
public class PanelShop : MonoBehaviour
{
	public List<ShopToggleInfo> listToggleInfo = new List<ShopToggleInfo>();
	public NGShop.eShopTab curTab;

	public void AddToggleInfo(ShopToggleInfo info)
	{
		listToggleInfo.Add(info);
		// 탭을 고르면 그 탭의 목록.
		if (info.toggle) EventDelegate.Add(info.toggle.onChange, () => { if (UIToggle.current.value && curTab != info.tabType) UIManager.Inst.ngShop.Show(info.tabType); });
	}

	public void SetTab(NGShop.eShopTab tab)
	{
		curTab = tab;
		foreach (ShopToggleInfo info in listToggleInfo)
			if (info.toggle) info.toggle.value = info.tabType == tab;
	}

	/// <summary>지금 탭을 다시 채운다 (상점이 열려 있을 때만).</summary>
	public void curSetTab()
	{
		if (UIManager.Inst.ngShop.gameObject.activeSelf) UIManager.Inst.ngShop.Show(curTab);
	}
}
