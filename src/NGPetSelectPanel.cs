using UnityEngine;

/// <summary>
/// 펫 선택 패널: the chosen pet's info, potions and level-up effect.
/// </summary>
public class NGPetSelectPanel : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelInfo;
	public UILabel labelPotion;
	public GameObject goLevelUpEffect;
	[System.NonSerialized] public NGPet ngPetSelect;
	public bool bEquip;

	public void StartLevelUpEffect()
	{
		goLevelUpEffect.SetActive(true);
	}

	/// <summary>가진 물약 수 (the inventory items of type 30).</summary>
	public void UpdatePotion()
	{
		int nCount = 0;
		foreach (EquipItem item in EntityMgr.Instance.playerInventory.InvenList)
		{
			GameTableStruct.ITEM_TABLE tbl;
			if (Managers.table.m_tbl_Item.TryGetValue(item.dwItemID, out tbl) && tbl.byItemType == 30) nCount += item.sItemCount;
		}
		labelPotion.text = nCount.ToString();
	}

	public void SetInfo(NGPet ngPet)
	{
		ngPetSelect = ngPet;
		// 선택이 없으면 (패널을 닫을 때) 비운다.
		labelName.text = ngPet != null ? ngPet.szName : string.Empty;
		labelInfo.text = ngPet != null ? ngPet.szTooltip : string.Empty;
	}

	public void SetSelectPetData(NGPet ngPet, bool bEquiped)
	{
		bEquip = bEquiped;
		SetInfo(ngPet);
		gameObject.SetActive(true);
	}

	public void DeActiveAllObjects()
	{
		goLevelUpEffect.SetActive(false);
		ngPetSelect = null;
	}
}
