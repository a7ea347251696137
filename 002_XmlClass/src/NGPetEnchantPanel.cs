using UnityEngine;

/// <summary>
/// 펫 강화 패널: the pet being enchanted, composed or given a new option.
/// </summary>
public class NGPetEnchantPanel : MonoBehaviour
{
	public NGPet ngPetSrc;
	public ePetMenu enchantState = ePetMenu.Enchant;
	public UILabel labelName;

	public bool IsOptionChange()
	{
		return enchantState == ePetMenu.OptionChange;
	}

	public void ChangeEnchantState(ePetMenu state)
	{
		enchantState = state;
	}

	public void SetSelectPetData(NGPet ngPet)
	{
		ngPetSrc = ngPet;
		labelName.text = ngPet.szName;
	}
}
