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

	/// <summary>상태를 따라: the chat shows in every state past the login (unless hidden).</summary>
	public void SetState(System.Type state)
	{
		curState = state;
		gameObject.SetActive(bVisibleChat && state != typeof(SessionLogin));
	}

	public void SetVisibleChat(bool bVisible)
	{
		bVisibleChat = bVisible;
		gameObject.SetActive(bVisible);
	}

	public void SysMessage(string szMessage)
	{
		listMessage.Add(szMessage);
		Debug.Log("[Chat] " + szMessage);
		if (labelChat) labelChat.text = szMessage;
	}
}
