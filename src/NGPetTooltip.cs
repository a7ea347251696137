using UnityEngine;

/// <summary>
/// 펫 옵션 설명: up to three option lines; -1 clears a line.
/// </summary>
public class NGPetTooltip : MonoBehaviour
{
	public UILabel[] labelOption = new UILabel[3];

	public void SetTooltip(int nOptionType, int nLine)
	{
		labelOption[nLine].text = nOptionType < 0 ? string.Empty : Ability.GetAbilityString(nOptionType);
		gameObject.SetActive(true);
	}

	public void funcReturn()
	{
		gameObject.SetActive(false);
	}
}
