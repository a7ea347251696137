using UnityEngine;

/// <summary>
/// 희망 직업 한 칸: a career of the hope picker; selecting it sends the career.
/// </summary>
public class HopeItem : MonoBehaviour
{
	public UILabel labelName;
	public GameObject Select;
	public GameObject goComplete;
	public byte byJobClassType;
	public byte byJobType;
	public int nSelJobIndex;
	public bool bComplete;
	public bool bEnable = true;

	public void setItem(string szName, bool complete, int seljob, byte jobtype)
	{
		labelName.text = szName;
		bComplete = complete;
		goComplete.SetActive(complete);
		nSelJobIndex = seljob;
		byJobClassType = jobtype;
		gameObject.SetActive(true);
	}

	/// <summary>버튼 글자와 상태 (enabled, selected).</summary>
	public void ChaneButton(string szName, bool bEnableButton, bool bSelect)
	{
		labelName.text = szName;
		bEnable = bEnableButton;
		Select.SetActive(bSelect);
	}

	public void delItem()
	{
		labelName.text = string.Empty;
		Select.SetActive(false);
		gameObject.SetActive(false);
	}

	/// <summary>클릭: this career becomes the picker's selection and its next careers fill the column beside it.</summary>
	void OnClick()
	{
		NGHope hope = NGUITools.FindInParents<NGHope>(gameObject);
		if (hope == null || !bEnable)
			return;
		if (hope.selObject != null)
			hope.selObject.GetComponent<HopeItem>().Select.SetActive(false);
		hope.selObject = gameObject;
		Select.SetActive(true);
		hope.funcJobSelect(labelName.text);
	}

	/// <summary>고른 직업을 보낸다.</summary>
	public void sendJobSelect()
	{
		GameTableStruct.QUESTCONDITION_TABLE t_data;
		if (!Managers.table.m_tbl_QuestCondition.TryGetValue(nSelJobIndex, out t_data))
			return;
		if (UIManager.Inst.ngCreate != null && UIManager.Inst.ngCreate.gameObject.activeSelf)
			UIManager.Inst.ngCreate.SendPckCreateCharacter((ushort)t_data.wEndIndex);
		Managers.Packet.SendHopePurposeType(t_data.byJobType);
	}
}
