using UnityEngine;

/// <summary>
/// 연타 방지: a button ignores presses until its time is up.
/// </summary>
public class SafeTime : MonoBehaviour
{
	public float fSafeUntil;

	public static void SetEnabled(SafeTime safe, float fTime)
	{
		if (safe) safe.fSafeUntil = Time.time + fTime;
	}

	/// <summary>눌러도 되는가 (no guard counts as safe).</summary>
	public static bool Safe(SafeTime safe)
	{
		return safe == null || Time.time >= safe.fSafeUntil;
	}
}
