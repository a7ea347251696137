using UnityEngine;

/// <summary>
/// 요구 능력치 막대: a required ability with its value.
/// </summary>
public class StatusSliderInfo : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelValue;
	public UISlider slider;
	public bool bUpdata;
	public int nAbilityType;
	public int nReqValue;
	public int nValue;

	public void SetAbility(int nType, int nReq, Color color)
	{
		nAbilityType = nType;
		nReqValue = nReq;
		labelName.text = Ability.GetAbilityString(nType);
		labelName.color = color;
		UpdataAbility();
	}

	public void UpdataValue(int value)
	{
		nValue = value;
		labelValue.text = nValue + "/" + nReqValue;
		slider.value = nReqValue > 0 ? Mathf.Clamp01((float)nValue / nReqValue) : 1f;
	}

	/// <summary>아이의 현재 능력치로.</summary>
	public void UpdataAbility()
	{
		UpdataValue(Managers.FamilyData.child.ability.GetAbility(nAbilityType) ?? 0);
	}
}
