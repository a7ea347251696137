using UnityEngine;

/// <summary>
/// 보관함: the inventory panel with the selected item and its info.
/// </summary>
public class NGStorage : MonoBehaviour
{
	public StorageSelectItem selectItem;
	public PanelInven panelInven;
	public eSlotType selectSlotType;
	public int nUpdateInfo;

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
		if (bShow) panelInven.InitItems();
	}

	public void SetSelectItem_EquipItem(eSlotType slotType, EquipItem item)
	{
		selectSlotType = slotType;
		// 백업 사본은 갱신된 인벤의 같은 아이템으로 (없으면 선택 없음)
		if (item != null && !EntityMgr.Instance.playerInventory.InvenList.Contains(item))
			item = EntityMgr.Instance.playerInventory.InvenList.Find(i => i.sSlot == item.sSlot && i.dwItemID == item.dwItemID);
		selectItem.SetEquipItem(item);
	}

	public void UpdateInfo()
	{
		nUpdateInfo++;
		panelInven.InitItems();
	}

	/// <summary>튜토리얼: the first inventory item is selected.</summary>
	public void TutoSelectItem()
	{
		foreach (EquipItem item in EntityMgr.Instance.playerInventory.InvenList)
		{
			SetSelectItem_EquipItem(eSlotType.invenType, item);
			return;
		}
	}

	/// <summary>튜토리얼: the selected item is put on.</summary>
	public void TutoEquipItem()
	{
		EquipItem item = selectItem.GetEquipItem();
		if (item != null)
			Managers.Packet.SendItemPckMove((byte)eSlotType.invenType, item.sSlot, item.dwItemID, (byte)eSlotType.equipType, item.sSlot, item.dwItemID);
	}
}
