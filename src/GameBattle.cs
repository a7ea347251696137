using UnityEngine;

/// <summary>
/// 전투 상태.
/// </summary>
public class GameBattle : MonoBehaviour
{
}
