using UnityEngine;

/// <summary>
/// 기도 결과 능력치 한 줄: before, change and after.
/// </summary>
public class RewardAbility : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelValue;
	public int nType;
	public int nAbility;
	public int nDelta;

	public void Set(int type, int ability, int delta)
	{
		nType = type;
		nAbility = ability;
		nDelta = delta;
		labelName.text = Ability.GetAbilityString(type);
		labelValue.text = ability + (delta >= 0 ? " +" : " ") + delta;
	}
}
