using UnityEngine;

/// <summary>
/// 벽지 무늬 목록: the chosen wall pattern.
/// </summary>
public class PanelWallPatt : MonoBehaviour
{
	public GameObject objWallBGSel;
	public int nPattCount;

	public void SetData()
	{
		nPattCount = 0;
		foreach (GameTableStruct.DESIGNCHANGE_TABLE tbl in Managers.table.m_tbl_DesignChange.Values)
			if (tbl.bItemGroup == (byte)UIIconType.WallSlot) nPattCount++;
		gameObject.SetActive(true);
	}

	public void DeleteItem()
	{
		objWallBGSel = null;
	}
}
