using UnityEngine;

/// <summary>
/// 서버 그룹 한 줄: clicking selects it.
/// </summary>
public class ServerGroupItem : MonoBehaviour
{
	public UILabel labelName;
	public UIToggle toggle;
	public byte nIndex;
	public bool bSelected;

	public void Set(byte byIndex, string szName)
	{
		nIndex = byIndex;
		name = "ServerGroup" + byIndex;
		labelName.text = szName;
		bSelected = false;
	}

	void OnClick()
	{
		foreach (ServerGroupItem item in transform.parent.GetComponentsInChildren<ServerGroupItem>())
			item.bSelected = item == this;
	}
}
