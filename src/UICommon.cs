using UnityEngine;
using System;

/// <summary>
/// UI 공용 함수: colours from 0-255 values, the big IMGUI font, scroll amounts, saved days.
/// </summary>
public static class UICommon
{
	public static Font fontBig = new Font();

	public static Color Color(int r, int g, int b, int a)
	{
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	/// <summary>스크롤 위치 (0..1 of the content); the panel springs there.</summary>
	public static void SetDragAmount(UIScrollView scrollView, float x, float y)
	{
		if (scrollView == null) return;
		scrollView.ResetPosition();
		scrollView.SetDragAmount(x, y, false);
	}

	/// <summary>저장된 날짜와 그날부터 지난 날 수; with none saved, the days are int.MaxValue.</summary>
	public static int GetDay(string szKey, out DateTime day)
	{
		day = default(DateTime);
		string value = PlayerPrefs.GetString(szKey, string.Empty);
		long ticks;
		if (value.Length == 0 || !long.TryParse(value, out ticks))
			return int.MaxValue;
		day = new DateTime(ticks);
		return (DateTime.Now.Date - day.Date).Days;
	}

	public static void SetDay(string szKey, DateTime day)
	{
		PlayerPrefs.SetString(szKey, day.Ticks.ToString());
		PlayerPrefs.Save();
	}

	public static void DeleteDay(string szKey)
	{
		PlayerPrefs.DeleteKey(szKey);
		PlayerPrefs.Save();
	}
}
