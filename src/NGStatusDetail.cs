using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 상세 능력치 패널.
/// </summary>
public class NGStatusDetail : MonoBehaviour
{
}
