using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 채팅 패널: system messages and the chat state that follows the game state.
/// </summary>
public class NGChatting : MonoBehaviour
{
	public UILabel labelChat;
	public List<string> listMessage = new List<string>();
	public System.Type curState;
	public bool bVisibleChat = true;

	public void SetState(System.Type state)
	{
		curState = state;
	}

	public void SetVisibleChat(bool bVisible)
	{
		bVisibleChat = bVisible;
	}

	public void SysMessage(string szMessage)
	{
		listMessage.Add(szMessage);
		Debug.Log("[Chat] " + szMessage);
		if (labelChat) labelChat.text = szMessage;
	}
}
