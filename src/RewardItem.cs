using UnityEngine;

/// <summary>
/// 보상 아이템 한 칸.
/// </summary>
public class RewardItem : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelCount;
	public int nItemID;
	public int nCount;

	public void Set(int id, int count)
	{
		nItemID = id;
		nCount = count;
		GameTableStruct.ITEM_TABLE item;
		labelName.text = Managers.table.m_tbl_Item.TryGetValue(id, out item) ? item.szName : id.ToString();
		labelCount.text = "x" + count;
	}
}
