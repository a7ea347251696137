using UnityEngine;
using System;
using GameTableStruct;

/// <summary>
/// 테이블 도우미: lookups the UI makes in the tables.
/// </summary>
public static class TableHelper
{
	public static int GetUseRuby(int nID)
	{
		return PriceTable.Get(nID);
	}

	public static int GetUseRuby(PriceTable.Row row)
	{
		return PriceTable.Get((int)row);
	}

	public static int GetUseRuby(UIWidgetBuyCount.CellRow row)
	{
		return PriceTable.Get((int)row);
	}

	/// <summary>현금 가격 표시.</summary>
	public static string GetCashPrice(int nPrice)
	{
		return string.Format("\u20a9{0:N0}", nPrice);
	}

	public static STORE_TABLE GetStoreItemIndex(int nIndex)
	{
		STORE_TABLE store;
		return Managers.table.m_tbl_Store.TryGetValue(nIndex, out store) ? store : null;
	}

	/// <summary>옷 종류 (item types 10-19), else 0.</summary>
	public static int GetItemDressType(int nItemID)
	{
		ITEM_TABLE item;
		if (Managers.table.m_tbl_Item.TryGetValue(nItemID, out item) && item.byItemType >= 10 && item.byItemType < 20)
			return item.byItemType;
		return 0;
	}

	public static Texture GetProfileImgPrefer(byte byPrefer)
	{
		return Resources.Load("Data/Face/Prefer_" + byPrefer, typeof(Texture2D)) as Texture;
	}

	public static string GetSceneName(short sZoneID)
	{
		ZONE_TABLE zone;
		return Managers.table.m_tbl_Zone.TryGetValue(sZoneID, out zone) ? zone.szScene : string.Empty;
	}

	public static Type GetZoneClassType(short sZoneID)
	{
		ZONE_TABLE zone;
		if (!Managers.table.m_tbl_Zone.TryGetValue(sZoneID, out zone))
			return null;
		return typeof(GameProcedure).Assembly.GetType(zone.szClassType);
	}

	/// <summary>그림 이름 "Atlas_index": the atlas is the part before the last '_'.</summary>
	public static string GetAtlasName(string szEl)
	{
		int n = szEl.LastIndexOf('_');
		return n > 0 ? szEl.Substring(0, n) : szEl;
	}

	/// <summary>그림의 UV: cell "index" of a 4x4 atlas (8x8 for small pictures).</summary>
	public static Rect GetAtlasInfo(string szEl, bool bSmall)
	{
		int n = szEl.LastIndexOf('_');
		int index;
		if (n < 0 || !int.TryParse(szEl.Substring(n + 1), out index))
			return new Rect(0, 0, 1, 1);
		int cells = bSmall ? 8 : 4;
		float size = 1f / cells;
		return new Rect((index % cells) * size, 1f - (index / cells + 1) * size, size, size);
	}

	/// <summary>이벤트 상점 재고: the counts the server sent.</summary>
	public static void SetEventItem(revPck_StoreTranOpen pck)
	{
		foreach (revPck_StoreTranOpen.EventItem item in pck.listEventItem)
		{
			STORE_TABLE store;
			if (Managers.table.m_tbl_Store.TryGetValue(item.dwIndex, out store))
				store.dwEventRemains = item.dwEventRemains;
		}
	}
}
