using UnityEngine;

/// <summary>
/// 초대 손님 모델: the guest's shape once loaded.
/// </summary>
public class InvitePlayer
{
	public GameObject goModel;
}
