using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 도와주기 패널: help-out markers over the room's furniture slots. In a friend's room each slot can
/// be helped; in my room the friends who helped wait to be received.
/// </summary>
public class NGHelpOut : MonoBehaviour
{
	public bool bFriendRoom;
	public HelpOutItem helpOutItem;

	List<revPck_HelpList.HelpInfo> listHelp = new List<revPck_HelpList.HelpInfo>();
	/// <summary>친구 방에서 이미 도움 받은 칸 (no marker there).</summary>
	List<revPck_HelpList.HelpInfo> listFriendHelped = new List<revPck_HelpList.HelpInfo>();
	Dictionary<int, HelpOutItem> dicItem = new Dictionary<int, HelpOutItem>();

	void Awake()
	{
		HelpOutItem.funcHelpOutStart = type => Managers.Packet.SendHelpOut(Managers.FriendRoomData.data.strAccount, type);
		HelpOutItem.funcBeHelpStart = (account, slot) => Managers.Packet.SendBeHelp(account, slot);
	}

	public void SetFriendRoom(bool bFriend)
	{
		bFriendRoom = bFriend;
		foreach (HelpOutItem item in dicItem.Values)
			if (item) Destroy(item.gameObject);
		dicItem.Clear();

		GameTableStruct.FURNITUREINFOPOS_TABLE tbl;
		FriendData friendData;
		if (bFriend)
		{
			foreach (GameTableStruct.FURNITUREINFOPOS_TABLE pos in Managers.table.m_tbl_FurnitureInfoPos.Values)
				if (!listFriendHelped.Exists(help => help.bySlot == pos.dwID))
					NewItem(pos.dwID).SetData(pos);
		}
		else
		{
			foreach (revPck_HelpList.HelpInfo help in listHelp)
				if (Managers.table.m_tbl_FurnitureInfoPos.TryGetValue(help.bySlot, out tbl) && Managers.FriendsData.dicFriendData.TryGetValue(help.szAccount, out friendData))
					NewItem(help.bySlot).SetData(tbl, help.szAccount, help.bySlot, friendData);
		}
	}

	HelpOutItem NewItem(int nSlot)
	{
		HelpOutItem item = NGUITools.AddChild(gameObject, helpOutItem.gameObject).GetComponent<HelpOutItem>();
		dicItem[nSlot] = item;
		return item;
	}

	public void SetHelpList(List<revPck_HelpList.HelpInfo> list)
	{
		listHelp = list;
		if (gameObject.activeInHierarchy && !bFriendRoom)
			SetFriendRoom(false);
	}

	/// <summary>친구 방의 도움 목록: its helped slots take no marker.</summary>
	public void SetFriendHelped(List<revPck_HelpList.HelpInfo> list)
	{
		listFriendHelped = list;
		if (gameObject.activeInHierarchy && bFriendRoom)
			SetFriendRoom(true);
	}

	/// <summary>결과: the marker fills its bar and shows the rewards; a received help leaves the list.</summary>
	public void HelpResult(revPck_HelpResult pck)
	{
		HelpOutItem item;
		if (dicItem.TryGetValue(pck.bySlot, out item) && item)
			item.SetResult(pck.byFamilyPoint, pck.byTiara);
		if (!bFriendRoom)
			listHelp.RemoveAll(help => help.bySlot == pck.bySlot);
	}
}
