using UnityEngine;

/// <summary>
/// 플레이어 캐릭터: a user's daughter with her body values.
/// </summary>
public class EntityPlayer : Entity
{
	public int nBreastType;
	public int nHipType;
	public int nHeight;
	public int nWeight;
	public bool bSaveStatusUpdate;
	public string szCharacterState = string.Empty;
	public int nStateChanged;

	/// <summary>몸 상태 이름: from the child's disease and misdeed.</summary>
	public void SetCharacterState()
	{
		if (Managers.FamilyData.child.Disease > 0) szCharacterState = "sick";
		else if (Managers.FamilyData.child.Misdeed > 0) szCharacterState = "bad";
		else szCharacterState = "normal";
	}

	public void OnCharacterStateChanged()
	{
		nStateChanged++;
		if (entityGO) ActionChange(szCharacterState == "sick" ? "sick" : "idle");
	}
}
