using UnityEngine;

/// <summary>
/// 능력치 막대의 범위.
/// </summary>
public static class NGEstimate
{
	/// <summary>최대는 가문 등급 한계에 능력치 한계를 더한 값, 최소는 0.</summary>
	public static void AbilityMax(int nType, out int nMax, out int nMin)
	{
		nMin = 0;
		GameTableStruct.PMO_FAMILY_TABLE family;
		nMax = Managers.table.m_tbl_Family.TryGetValue(Managers.FamilyData.FamilyRank, out family) ? family.wFamilyAbilityMax : 0;
		nMax += Ability.GetAbilityLimit(nType);
		if (nMax <= 0) nMax = 1;
	}
}
