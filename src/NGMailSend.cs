/*
 * Write stores the recipient's name, account and message text, then activates the letter-writing
 * panel with those values in place.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 편지 쓰기 패널.
/// </summary>
public class NGMailSend : MonoBehaviour
{
	public string szToName;
	public string szToAccount;
	public string szText;

	public void Write(string szName, string szAccount, string szMessage)
	{
		szToName = szName;
		szToAccount = szAccount;
		szText = szMessage;
		gameObject.SetActive(true);
	}
}
