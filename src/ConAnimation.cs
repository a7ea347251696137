using UnityEngine;

/// <summary>
/// 대화 애니메이션: the talk camera zoom.
/// </summary>
public static class ConAnimation
{
	public static int nZoom;
}
