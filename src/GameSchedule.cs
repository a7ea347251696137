using UnityEngine;

/// <summary>
/// 스케줄 진행 상태.
/// </summary>
public class GameSchedule : MonoBehaviour
{
}
