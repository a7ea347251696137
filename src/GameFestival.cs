using UnityEngine;

/// <summary>
/// 축제 상태.
/// </summary>
public class GameFestival : MonoBehaviour
{
}
