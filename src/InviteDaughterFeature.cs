using UnityEngine;

/// <summary>
/// 방 손님의 모습: what the guest wears and the animations she repeats.
/// </summary>
public class InviteDaughterFeature
{
	public byte byInviteNum;
	public string strAccount;
	public int cap;
	public int glasses;
	public byte byAniRepeat1;
	public byte byAniRepeat2;
	public byte byAniRepeat3;
	public byte byAniRepeat4;
	public byte byAniRepeat5;
}
