using UnityEngine;

/// <summary>
/// 저장: small values kept in PlayerPrefs under "Save_&lt;key&gt;".
/// </summary>
public static class Save
{
	public static void SaveData(string szKey, string szValue)
	{
		PlayerPrefs.SetString("Save_" + szKey, szValue);
		PlayerPrefs.Save();
	}

	public static bool LoadData(string szKey, ref string szValue)
	{
		if (!PlayerPrefs.HasKey("Save_" + szKey))
			return false;
		szValue = PlayerPrefs.GetString("Save_" + szKey);
		return true;
	}

	public static void DeleteData(string szKey, ref string szValue)
	{
		szValue = string.Empty;
		PlayerPrefs.DeleteKey("Save_" + szKey);
		PlayerPrefs.Save();
	}
}
