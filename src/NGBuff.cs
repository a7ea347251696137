using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 버프 아이콘 패널: the child's buffs as shown icons.
/// </summary>
public class NGBuff : MonoBehaviour
{
	public bool bIsArmor;
	public UILabel labelBuff;
	public int nBuffCount;

	public void Refresh()
	{
		nBuffCount = Managers.FamilyData.child.buffList.Count;
		if (labelBuff) labelBuff.text = nBuffCount.ToString();
	}
}
