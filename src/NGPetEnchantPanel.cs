using UnityEngine;

/// <summary>
/// 펫 강화 패널: the pet being enchanted, composed or given a new option; in Compose the pet picked
/// next is its partner.
/// </summary>
public class NGPetEnchantPanel : MonoBehaviour
{
	[System.NonSerialized] public NGPet ngPetSrc;
	[System.NonSerialized] public NGPet ngPetPartner;
	public ePetMenu enchantState = ePetMenu.Enchant;
	public UILabel labelName;

	/// <summary>옵션 변경은 강화된 펫만.</summary>
	public bool IsOptionChange()
	{
		NGPet ngPet = UIManager.Inst.ngPetPanel.ngPetSelect;
		return ngPet != null && ngPet.nEnchant > 0;
	}

	public void ChangeEnchantState(ePetMenu state)
	{
		enchantState = state;
		ngPetSrc = null;
		ngPetPartner = null;
	}

	public void SetSelectPetData(NGPet ngPet)
	{
		if (enchantState == ePetMenu.Compose && ngPetSrc != null && ngPet != ngPetSrc)
		{
			ngPetPartner = ngPet;
			return;
		}
		ngPetSrc = ngPet;
		labelName.text = ngPet.szName;
	}

	public void funcEnchant()
	{
		UIManager.Inst.ngPetPanel.SetResultSrcPet(ngPetSrc);
		// 옵션 변경 상태: the option change goes out instead of an upgrade.
		if (enchantState == ePetMenu.OptionChange)
			Managers.Packet.sendItemChangeOption(ngPetSrc.wSlot, ngPetSrc.dwIndex, ngPetSrc.byStorageType, ngPetSrc.wSlot, ngPetSrc.dwIndex, ngPetSrc.byStorageType);
		else
			Managers.Packet.sendItemPetUpgrade(ngPetSrc.byStorageType, ngPetSrc.wSlot, 0);
	}

	public void funcCompose()
	{
		if (ngPetPartner == null) return;
		UIManager.Inst.ngPetPanel.SetResultSrcPet(ngPetSrc);
		Managers.Packet.sendItemPetCompose(ngPetSrc.byStorageType, ngPetSrc.wSlot, ngPetPartner.wSlot);
	}
}
