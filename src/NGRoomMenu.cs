using UnityEngine;
using System;

/// <summary>
/// 방 메뉴: the room's menu buttons, each with its "new" badge.
/// </summary>
public class NGRoomMenu : MonoBehaviour
{
	[Serializable]
	public class MenuData
	{
		public GameObject go;
		public GameObject goNew;
	}

	public MenuData menuQuest = new MenuData();
	public MenuData menuAlbum = new MenuData();
	public MenuData menuShop = new MenuData();

	public static void ActiveNew(MenuData menu, bool bActive)
	{
		if (menu != null && menu.goNew) menu.goNew.SetActive(bActive);
	}

	public void OnMenuAlbum()
	{
		UIManager.Inst.ngAlbum.Show(true);
	}

	public void OnMenuShop()
	{
		UIManager.Inst.ngShop.Show(NGShop.eShopTab.Consumption);
	}
}
