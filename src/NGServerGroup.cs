/*
 * Shows a server group picker: the static Set stores the list and callback, and each Show(true)
 * destroys old rows and builds one per entry, so Set must come first. OnSelect passes the first
 * selected row's nIndex to the callback and hides the picker.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NGServerGroup : MonoBehaviour
{
	public ServerGroupItem baseItem;
	public UIGrid grid;

	List<ServerGroupItem> listServerGroupItem = new List<ServerGroupItem>();
	static List<ServerGroupData> listServerGroupData = null;
	static System.Action<int> callback;

	void Start()
	{

	}

	public void Show(bool bActive)
	{
		gameObject.SetActive(bActive);

		if (bActive == false)
			return;

		// DestroyImmediate removes old rows before Reposition lays out the new ones.
		foreach (ServerGroupItem item in listServerGroupItem)
			DestroyImmediate(item.gameObject);

		listServerGroupItem.Clear();

		foreach (ServerGroupData listServer in listServerGroupData)
		{
			ServerGroupItem item = (ServerGroupItem)Instantiate(baseItem);
			item.gameObject.SetActive(true);
			item.transform.parent = grid.transform;
			item.Set(listServer.byIndex, listServer.szName);
			listServerGroupItem.Add(item);
		}

		grid.Reposition();
	}

	public static void Set(List<ServerGroupData> _listServerGroupData, System.Action<int> _callback)
	{
		listServerGroupData = _listServerGroupData;
		callback = _callback;
	}

	public void OnSelect()
	{
		foreach (ServerGroupItem item in listServerGroupItem)
		{
			if (item.bSelected == false)
				continue;

			if (callback != null)
				callback(item.nIndex);

			gameObject.SetActive(false);
			break;
		}
	}
}
