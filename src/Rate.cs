using UnityEngine;

/// <summary>
/// IMGUI 배율: the GUI is laid out for 1280x720.
/// </summary>
public static class Rate
{
	public static float fRate = 1f;

	public static void ScaleGUI()
	{
		fRate = Screen.width / 1280f;
	}
}
