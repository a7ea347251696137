using UnityEngine;

/// <summary>
/// 방 손님 갱신: the guest slot and the guest it now holds.
/// </summary>
public class InviteDaughterUpdateInfo
{
	public string strMyAccount;
	public string strMyDaughter;
	public byte byInviteNum;
	public byte byMyDaughter;
	public string strAccount;
	public string strFamilyName;
	public string strDaughter;
	public float fPoint1;
	public float fPoint2;
	public byte byPlayAni;
}
