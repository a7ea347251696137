using UnityEngine;

/// <summary>
/// 보관함 목록: how many items the inventory holds.
/// </summary>
public class PanelInven : MonoBehaviour
{
	public UILabel labelCount;

	public void InitItems()
	{
		labelCount.text = EntityMgr.Instance.playerInventory.InvenCount + "/" + EntityMgr.Instance.playerInventory.nMaxSlot;
	}
}
