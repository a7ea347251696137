using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 방 입력 처리: whether a touch on the room is being held.
/// </summary>
public class NGRoomInput : MonoBehaviour
{
	public static bool roomInput;
	public bool bInputPressed;
}
