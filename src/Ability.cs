using UnityEngine;

/// <summary>
/// 능력치 이름과 한계.
/// </summary>
public static class Ability
{
	/// <summary>능력치 이름 (string ids 10100 + type).</summary>
	public static string GetAbilityString(int nType)
	{
		return StringDefine.Get(10100 + nType);
	}

	/// <summary>가문 등급 위로 더해지는 한계 (Resources "Table/Price" row 10000 + type).</summary>
	public static int GetAbilityLimit(int nType)
	{
		return PriceTable.Get(10000 + nType);
	}
}
