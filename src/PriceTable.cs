using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 루비 가격표: Resources "Table/Price" (id, ruby). Rows named in code have ids of their own.
/// </summary>
public static class PriceTable
{
	public enum Row
	{
		RouletteRefill = 20,
		RouletteRefillSlash = 21,
	}

	static Dictionary<int, GameTableStruct.PRICE_TABLE> dicPrice;

	public static int Get(int nID)
	{
		if (dicPrice == null)
			dicPrice = TableManager.Load<GameTableStruct.PRICE_TABLE>("Price");
		GameTableStruct.PRICE_TABLE price;
		return dicPrice.TryGetValue(nID, out price) ? price.dwRuby : 0;
	}
}

/// <summary>
/// 구매 수량 행: prices of the album's sell and slot rows.
/// </summary>
public class UIWidgetBuyCount
{
	public enum CellRow
	{
		ALBUM_SELL_C = 30,
		ALBUM_SELL_B = 31,
		ALBUM_SELL_A = 32,
		ALBUM_SELL_JOB = 33,
		ALBUM_MAX = 34,
	}
}

/// <summary>
/// 컨텐츠 가격 번호.
/// </summary>
public static class CONTENTS_DEFINE
{
	public const int INTERNAL_PET_SLOT_ADD = 40;
}
