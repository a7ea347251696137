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

	static Dictionary<int, int> dicPrice;

	public static int Get(int nID)
	{
		if (dicPrice == null)
		{
			dicPrice = new Dictionary<int, int>();
			TextAsset text = Resources.Load("Table/Price") as TextAsset;
			if (text != null)
				foreach (string line in text.text.Split('\n'))
				{
					string[] col = line.Trim().Split('\t');
					int id, ruby;
					if (col.Length >= 2 && int.TryParse(col[0], out id) && int.TryParse(col[1], out ruby)) dicPrice[id] = ruby;
				}
		}
		int price;
		return dicPrice.TryGetValue(nID, out price) ? price : 0;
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
