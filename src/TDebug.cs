using UnityEngine;

/// <summary>
/// 디버그 로그.
/// </summary>
public static class TDebug
{
	public static void LogWarning(string szLog)
	{
		Debug.LogWarning(szLog);
	}
}
