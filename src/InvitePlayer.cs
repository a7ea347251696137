using UnityEngine;

/// <summary>
/// 초대 손님 모델.
/// </summary>
public class InvitePlayer
{
}
