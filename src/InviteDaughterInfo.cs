using UnityEngine;

/// <summary>
/// 방 손님: one guest of the room's slots (whose daughter, where she stands).
/// </summary>
public class InviteDaughterInfo
{
	public byte byInviteNum;
	public byte byMyDaughter;
	public string strAccount;
	public string strFamilyName;
	public string strDaughter;
	public float fPoint1;
	public float fPoint2;
	public byte byPlayAni;
}
