using UnityEngine;

/// <summary>
/// 필드 전투 상태.
/// </summary>
public class GameFieldBattle : MonoBehaviour
{
	public static bool bGameBattleCameraMove;
}
