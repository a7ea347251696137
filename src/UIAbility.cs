using UnityEngine;

/// <summary>
/// 스케줄 능력치 변화: an ability's value, its change today and the change a step adds.
/// </summary>
public class UIAbility
{
	public byte byAbilityType;
	public string name = string.Empty;
	public float value;
	public float delta;
	public float curDailyDelta;
	public float stepDelta;

	/// <summary>하루 한 걸음: the day's change grows by a step.</summary>
	public void OneStep()
	{
		curDailyDelta += stepDelta;
		delta += stepDelta;
	}

	public void ClearDailyValue()
	{
		curDailyDelta = 0f;
	}
}
