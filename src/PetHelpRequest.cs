using UnityEngine;

/// <summary>
/// 펫 도움 요청을 보낸 친구.
/// </summary>
public class PetHelpRequest
{
	public byte byLen;
	public string szAccountID;
}
