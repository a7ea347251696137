using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 펫 목록 한 칸: a pet's data and its row (icon, level, toggle, button).
/// </summary>
public class NGPet : MonoBehaviour
{
	public int dwIndex;
	public short wSlot;
	public byte byLevel;
	public int nEnchant;
	public byte byGrade;
	public string szName = string.Empty;
	public string szTooltip = string.Empty;
	public ePetType petType = ePetType.Normal;
	public byte byStorageType;
	public bool bSelect;
	public PetData petData;
	public UIToggle uiToggle;
	public UIButton uiButtonPet;
	public UISprite uiSpriteIcon;
	public UISprite uiSpriteBack;
	public UILabel uiLabelLevel;

	/// <summary>펫 정보를 받는다 (name, kind and grade from the item table).</summary>
	public void SetPetInfo(PetData data)
	{
		petData = data;
		dwIndex = data.dwIndex;
		wSlot = data.wSlot;
		byLevel = data.byLevel;
		nEnchant = data.nEnchant;
		byStorageType = data.byStorageType;
		GameTableStruct.ITEM_TABLE item;
		if (Managers.table.m_tbl_Item.TryGetValue(dwIndex, out item))
		{
			szName = item.szName;
			byGrade = item.bItemRate;
			petType = item.byItemType == (byte)ePetType.FlyPet ? ePetType.FlyPet : ePetType.LandPet;
		}
		else
		{
			petType = ePetType.Egg;
		}
		szTooltip = Tooltip();
		UpdateInfo();
		SetState(byStorageType, petType);
	}

	/// <summary>능력치: the options at its level and the upgrade's at its enchant, the lines the panel's tooltip shows.</summary>
	string Tooltip()
	{
		List<string> lines = new List<string>();
		foreach (GameTableStruct.PET_TABLE pet in Managers.table.m_tbl_Pet.Values)
			if (pet.dwPetID == dwIndex && pet.bPetLv == byLevel)
			{
				lines.Add(Ability.GetAbilityString(pet.wBasicOptionType1));
				lines.Add(Ability.GetAbilityString(pet.wBasicOptionType2));
			}
		foreach (GameTableStruct.PETUPGRADE_TABLE up in Managers.table.m_tbl_PetUpgrade.Values)
			if (up.dwPetID == dwIndex && up.bUpgradeValue == nEnchant)
				lines.Add(Ability.GetAbilityString(up.wUpOptionType));
		return string.Join("\n", lines);
	}

	public void UpdateInfo()
	{
		if (petData != null) byLevel = petData.byLevel;
		uiSpriteIcon.spriteName = petData != null ? petData.szIconName : string.Empty;
		uiLabelLevel.text = "Lv." + byLevel + (nEnchant > 0 ? " +" + nEnchant : string.Empty);
	}

	/// <summary>장착 표시: the toggle is on for the pet with the child.</summary>
	public void SetState(byte byType, ePetType type)
	{
		byStorageType = byType;
		petType = type;
		uiToggle.value = dwIndex != 0 && wSlot == Managers.FamilyData.byEquipPetSlot;
	}

	public void SetBackground(bool bSelected)
	{
		uiSpriteBack.spriteName = bSelected ? "pet_back_select" : "pet_back";
	}

	public void SetToggleActive(bool bActive)
	{
		uiToggle.gameObject.SetActive(bActive);
	}

	public void SetColliderActive(bool bActive)
	{
		Collider c = GetComponent<Collider>();
		if (c != null) c.enabled = bActive;
	}
}
