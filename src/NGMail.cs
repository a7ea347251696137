/*
 * Shows or hides the mailbox panel and ties Esc to OnClose, which hides it again through Show.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 우편함 패널.
/// </summary>
public class NGMail : MonoBehaviour
{
	public int mailCount;

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
		UIManager.Inst.SetEscClose(UIManager.NGType.Mail, bShow, OnClose);
	}

	public void OnClose()
	{
		Show(false);
	}
}
