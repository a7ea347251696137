using UnityEngine;

/// <summary>
/// 펫 정보: a pet (or the egg) from its inventory slot: id, level, exp, enchant and icon.
/// </summary>
public class PetData
{
	public int dwIndex;
	public short wSlot;
	public byte byLevel;
	public int dwExp;
	public int nEnchant;
	public float fEnchantType;
	public float fEnchant;
	public byte byStorageType;
	public string szIconName = string.Empty;

	public PetData(EquipItem item, int nEnchant, float fEnchantType, float fEnchant, byte byStorageType)
	{
		dwIndex = item.dwItemID;
		wSlot = item.sSlot;
		byLevel = item.byLevel;
		dwExp = item.dwExp;
		this.nEnchant = nEnchant;
		this.fEnchantType = fEnchantType;
		this.fEnchant = fEnchant;
		this.byStorageType = byStorageType;
		foreach (GameTableStruct.PET_TABLE pet in Managers.table.m_tbl_Pet.Values)
			if (pet.dwPetID == dwIndex) szIconName = pet.szPetIconNumber;
	}

	/// <summary>알 (the egg): its level and exp, in the egg's slot.</summary>
	public PetData(byte byLevel, int dwExp)
	{
		wSlot = NGPetPanel.EGG_SLOT;
		this.byLevel = byLevel;
		this.dwExp = dwExp;
		szIconName = GetEggIcon(byLevel);
	}

	/// <summary>알 아이콘: one picture a level.</summary>
	public string GetEggIcon(byte byEggLevel)
	{
		return "egg_" + byEggLevel;
	}
}
