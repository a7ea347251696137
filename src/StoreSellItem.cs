using UnityEngine;

/// <summary>
/// 팔 물건 한 칸.
/// </summary>
public class StoreSellItem
{
	public byte byStorageType;
	public byte byIndex;
	public short wCount;
}
