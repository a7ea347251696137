using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 업적: levels, progress and completion by achievement, and the UI buttons that count towards them.
/// </summary>
public class NGAchievement : MonoBehaviour
{
	public static Dictionary<int, int> achieveLevel = new Dictionary<int, int>();
	public static Dictionary<int, float> achieveRate = new Dictionary<int, float>();
	public static Dictionary<int, int> achieveData = new Dictionary<int, int>();
	public static HashSet<int> setComplete = new HashSet<int>();
	public static Dictionary<AchievementUIType, int> dicButtonClick = new Dictionary<AchievementUIType, int>();

	public static bool IsComplete(int nID)
	{
		return setComplete.Contains(nID);
	}

	public static void EventButtonClick(AchievementUIType type)
	{
		int n;
		dicButtonClick.TryGetValue(type, out n);
		dicButtonClick[type] = n + 1;
	}
}
