/*
 * Reward lines pile up in listReward until ShowReward joins them under a title; OK empties the
 * list, hides the window and runs the stored callback once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 보상 창: the rewards gathered with AddXxx are shown with a title; OK closes it and runs the callback.
/// </summary>
public class NGReward : MonoBehaviour
{
	public UILabel labelTitle;
	public UILabel labelReward;
	public UIEventListener listenerOk;
	public List<string> listReward = new List<string>();
	Action funcClose;

	void Awake()
	{
		listenerOk.onClick = OnClickOk;
	}

	/// <summary>
	/// Example: AddGold(30) adds the string for ID 11001 followed by " x30".
	/// </summary>
	void Add(int nStringID, int nCount)
	{
		listReward.Add(StringDefine.Get(nStringID) + " x" + nCount);
	}

	public void AddTiara(int nCount) { Add(11000, nCount); }
	public void AddGold(int nCount) { Add(11001, nCount); }
	public void AddRuby(int nCount) { Add(11002, nCount); }
	public void AddSociality(int nCount) { Add(11003, nCount); }
	public void AddRouletteCoin(int nCount) { Add(11004, nCount); }
	public void AddExp(int nCount) { Add(11006, nCount); }

	public void AddItem(int dwItemID)
	{
		GameTableStruct.ITEM_TABLE item;
		// An item ID missing from the table falls back to the number itself, e.g. 501 shows as
		// "501".
		listReward.Add(Managers.table.m_tbl_Item.TryGetValue(dwItemID, out item) ? item.szName : dwItemID.ToString());
	}

	public void ShowReward(string szTitle, Action func)
	{
		funcClose = func;
		labelTitle.text = szTitle;
		labelReward.text = string.Join("\n", listReward.ToArray());
		gameObject.SetActive(true);
	}

	void OnClickOk(GameObject go)
	{
		listReward.Clear();
		gameObject.SetActive(false);
		// The field is cleared before the call, so a callback that reopens the window with a new
		// callback keeps it.
		Action func = funcClose;
		funcClose = null;
		if (func != null) func();
	}
}
