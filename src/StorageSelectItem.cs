using UnityEngine;

/// <summary>
/// 보관함의 선택 아이템.
/// </summary>
public class StorageSelectItem : MonoBehaviour
{
	public UILabel labelName;
	EquipItem equipItem;

	public EquipItem GetEquipItem()
	{
		return equipItem;
	}

	public void SetEquipItem(EquipItem item)
	{
		equipItem = item;
		GameTableStruct.ITEM_TABLE tbl;
		if (labelName) labelName.text = item != null && Managers.table.m_tbl_Item.TryGetValue(item.dwItemID, out tbl) ? tbl.szName : string.Empty;
	}
}
