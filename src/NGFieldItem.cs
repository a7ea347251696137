using UnityEngine;

/// <summary>
/// 필드 한 칸: a field of a region with its boss mark, icon and name.
/// </summary>
public class NGFieldItem : MonoBehaviour
{
	public NGFieldPanel.BT selectedBT;
	public UISprite bossState;
	public UISprite sprIcon;
	public UILabel labelName;
	public UIButton button;
	public int nSubType;
	public int nStage;
	public int nIndex;
	public bool bEnable;
	public bool bSelect;

	public void SetBossIcon(int stage)
	{
		nStage = stage;
	}

	/// <summary>아이콘: region and stage.</summary>
	public void SetFieldIcon()
	{
		sprIcon.spriteName = string.Format("field_{0}_{1}", (int)selectedBT, nStage);
	}

	/// <summary>이름 (string ids 7000 + region * 10 + stage).</summary>
	public void SetFieldName()
	{
		labelName.text = StringDefine.Get(7000 + (int)selectedBT * 10 + nStage);
	}

	public void SetData(int index)
	{
		nIndex = index;
		labelName.text = StringDefine.Get(7000 + index);
	}

	public void FieldEnable(bool bOn)
	{
		bEnable = bOn;
		UIManager.SetBtnEnable(button, bOn);
	}

	public void SetSelect(bool bOn)
	{
		bSelect = bOn;
	}
}
