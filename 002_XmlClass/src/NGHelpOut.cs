using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 도와주기 패널: help-out markers in a friend's room.
/// </summary>
public class NGHelpOut : MonoBehaviour
{
	public bool bFriendRoom;

	public void SetFriendRoom(bool bFriend)
	{
		bFriendRoom = bFriend;
	}
}
