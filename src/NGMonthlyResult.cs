using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 월간 결과 패널.
/// </summary>
public class NGMonthlyResult : MonoBehaviour
{
}
