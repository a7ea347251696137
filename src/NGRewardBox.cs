using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 보상 상자 패널.
/// </summary>
public class NGRewardBox : MonoBehaviour
{
}
