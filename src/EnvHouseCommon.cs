using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 집 꾸미기 공용: the house slots' objects, the wall and its colour, and what each slot wears.
/// </summary>
public static class EnvHouseCommon
{
	public const string endingPicture_AtlasName = "EndingPicture";
	public static int nWallIndex;
	public static GameObject HouseWall;
	public static Color cColorPatt = Color.white;
	public static GameObject[] EquipHouseSlots = new GameObject[32];
	public static Dictionary<UIIconType, int> dicSlotItem = new Dictionary<UIIconType, int>();

	/// <summary>가구 칸 (the wall slot and those after it).</summary>
	public static bool IsFurnitureInventory(short sSlot)
	{
		return sSlot >= (short)UIIconType.WallSlot;
	}

	/// <summary>집 칸 번호 (slot objects are kept from the wall slot on).</summary>
	public static int ConvertHouseSlot(UIIconType type)
	{
		return Mathf.Clamp((int)type - (int)UIIconType.WallSlot, 0, EquipHouseSlots.Length - 1);
	}

	public static void EquipSlotItem(UIIconType type, int nItemID)
	{
		dicSlotItem[type] = nItemID;
	}

	public static void EquipSlotItem(UIIconType type, int nItemID, byte byValue, byte byLevel, int dwPosEnchant, int dwWallColor)
	{
		dicSlotItem[type] = nItemID;
		if (type == UIIconType.WallSlot)
		{
			nWallIndex = nItemID;
			cColorPatt = new Color(((dwWallColor >> 16) & 0xff) / 255f, ((dwWallColor >> 8) & 0xff) / 255f, (dwWallColor & 0xff) / 255f);
		}
	}
}
