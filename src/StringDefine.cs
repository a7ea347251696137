using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 문자열 테이블: Resources "Table/String" (id, tab, text). The pre-strings, needed before the tables
/// load (download and quit alerts), are Resources "Table/PreString".
/// </summary>
public static class StringDefine
{
	static Dictionary<int, string> dicString;
	static Dictionary<int, string> dicPreString;

	static Dictionary<int, string> Load(string szName)
	{
		Dictionary<int, string> dic = new Dictionary<int, string>();
		TextAsset text = Resources.Load("Table/" + szName) as TextAsset;
		if (text == null)
			return dic;
		foreach (string line in text.text.Split('\n'))
		{
			int tab = line.IndexOf('\t');
			int id;
			if (tab > 0 && int.TryParse(line.Substring(0, tab), out id))
				dic[id] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
		}
		return dic;
	}

	public static void LoadPreString()
	{
		dicPreString = Load("PreString");
	}

	public static string PreString(int nID)
	{
		if (dicPreString == null) LoadPreString();
		string str;
		return dicPreString.TryGetValue(nID, out str) ? str : "#" + nID;
	}

	/// <summary>An id missing from the table reads "#id".</summary>
	public static string Get(int nID)
	{
		if (dicString == null) dicString = Load("String");
		string str;
		return dicString.TryGetValue(nID, out str) ? str : "#" + nID;
	}
}
