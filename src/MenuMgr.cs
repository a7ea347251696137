using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 메뉴 관리: the monthly talk flags and the item slots cleared before an inventory update.
/// </summary>
public static class MenuMgr
{
	public static bool bManTalk;
	public static bool b2MonthManTalk;

	/// <summary>인벤토리 갱신 전에: the worn slots of the player are emptied of the items now carried.</summary>
	public static void ClearItemSlots(List<EquipItem> list)
	{
		Dictionary<short, EquipItem> worn = EntityMgr.Instance.playerInventory.EquipItemList;
		foreach (short sSlot in new List<short>(worn.Keys))
			if (list.Exists(item => item != null && item.dwItemID == worn[sSlot].dwItemID)) worn.Remove(sSlot);
	}

	/// <summary>매달 1일: the man's talk is offered again.</summary>
	public static void SetManTalkFlag()
	{
		bManTalk = true;
	}

	public static void Check2MonthManTalkFlag()
	{
		b2MonthManTalk = Managers.FamilyData.child.curDate.Day == 2;
	}
}
