/*
 * Reads one model's shape values from a tab-separated text asset, loaded from Resources on each
 * call. The outputs start at 0.4, 1, 5 and 2, so a missing asset or model keeps those values. A
 * row needs five columns and the model in its first column, and when several rows match, the last
 * one wins.
 */
using UnityEngine;

/// <summary>
/// 몬스터 모양 값: radius, attack offset, run speed and height by model (Resources \"Table/MonsterData\").
/// </summary>
public static class MonsterData
{
	public static void GetEntityProperty(string szModel, out float fRadius, out float fAttOffset, out float fRunSpeed, out float fHeight)
	{
		fRadius = 0.4f;
		fAttOffset = 1f;
		fRunSpeed = 5f;
		fHeight = 2f;
		TextAsset text = Resources.Load("Table/MonsterData") as TextAsset;
		if (text == null) return;
		foreach (string line in text.text.Split('\n'))
		{
			string[] col = line.Trim().Split('\t');
			if (col.Length < 5 || col[0] != szModel) continue;
			// A cell that fails to parse sets its output to 0 rather than to its default, because
			// TryParse writes 0 on failure.
			float.TryParse(col[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fRadius);
			float.TryParse(col[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fAttOffset);
			float.TryParse(col[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fRunSpeed);
			float.TryParse(col[4], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fHeight);
		}
	}
}
