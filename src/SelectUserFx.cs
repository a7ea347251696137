using UnityEngine;

/// <summary>
/// 선택 표시 이펙트.
/// </summary>
public class SelectUserFx : MonoBehaviour
{
	public bool bSelectFx;
	public bool bBigFx;

	public void LoadSelectFx(bool bSelect, bool bBig)
	{
		bSelectFx = bSelect;
		bBigFx = bBig;
	}
}
