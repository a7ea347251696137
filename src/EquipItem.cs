using UnityEngine;

/// <summary>
/// 아이템 한 칸: an item in a slot with its count, level and enchant; a pet's exp is dwExp.
/// </summary>
public class EquipItem
{
	public short sSlot;
	public int dwItemID;
	public short sItemCount;
	public int dwExp;
	public byte byValue;
	public byte byLevel;
	public int dwPosEnchant;
	public int dwWallColor;

	public void Copy(out EquipItem item)
	{
		item = (EquipItem)MemberwiseClone();
	}
}
