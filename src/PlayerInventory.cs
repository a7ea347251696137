using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 인벤토리: carried items, worn items by slot and pets by slot.
/// </summary>
public class PlayerInventory
{
	public List<EquipItem> InvenList = new List<EquipItem>();
	public Dictionary<short, EquipItem> EquipItemList = new Dictionary<short, EquipItem>();
	public Dictionary<short, EquipItem> PetItemList = new Dictionary<short, EquipItem>();
	public int InvenCount;
	public int nMaxSlot = 30;

	/// <summary>0 is the carried inventory; other types are worn slots.</summary>
	public void AddSlot(int nType, EquipItem item)
	{
		if (nType == 0) InvenList.Add(item);
		else EquipItemList[item.sSlot] = item;
	}

	public int GetEmptySlotCount()
	{
		return nMaxSlot - InvenCount;
	}
}
