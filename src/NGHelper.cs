using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 도움말 패널: the helper text of a zone.
/// </summary>
public class NGHelper : MonoBehaviour
{
	public UILabel labelHelp;
	public short sZoneID;

	public void ShowHelp(short sZone)
	{
		sZoneID = sZone;
		GameTableStruct.HELPER_TABLE helper;
		if (labelHelp && Managers.table.m_tbl_Helper.TryGetValue(sZone, out helper))
			labelHelp.text = helper.szText;
		gameObject.SetActive(true);
	}
}
