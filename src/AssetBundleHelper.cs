using UnityEngine;

/// <summary>
/// 에셋 번들 경로.
/// </summary>
public static class AssetBundleHelper
{
	public static string persistentDataPath { get { return Application.persistentDataPath; } }
}
