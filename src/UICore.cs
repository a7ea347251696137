using UnityEngine;
using System.Text;

/// <summary>
/// UI 문자열 처리: Korean particles written "을(를)" are chosen by whether the word before them ends
/// with a final consonant.
/// </summary>
public static class UICore
{
	static readonly string[][] szParticle =
	{
		new string[] { "을(를)", "을", "를" },
		new string[] { "이(가)", "이", "가" },
		new string[] { "은(는)", "은", "는" },
		new string[] { "과(와)", "과", "와" },
		new string[] { "아(야)", "아", "야" },
		new string[] { "으로(로)", "으로", "로" },
	};

	public static string Postposition(string str)
	{
		if (string.IsNullOrEmpty(str)) return str;
		StringBuilder sb = new StringBuilder();
		int i = 0;
		while (i < str.Length)
		{
			string[] found = null;
			foreach (string[] p in szParticle)
				if (string.CompareOrdinal(str, i, p[0], 0, p[0].Length) == 0) { found = p; break; }
			if (found == null)
			{
				sb.Append(str[i++]);
				continue;
			}
			char last = sb.Length > 0 ? sb[sb.Length - 1] : ' ';
			bool bFinal = last >= 0xAC00 && last <= 0xD7A3 && (last - 0xAC00) % 28 != 0;
			// "로" also follows a final ㄹ.
			if (found[0] == "으로(로)" && bFinal && (last - 0xAC00) % 28 == 8) bFinal = false;
			sb.Append(bFinal ? found[1] : found[2]);
			i += found[0].Length;
		}
		return sb.ToString();
	}

	/// <summary>The curve's value is a fraction of the range (a roulette turn of -0.15 of 5 turns is -270 degrees).</summary>
	public static float ClampRate(float fValue, int nMin, int nMax)
	{
		return nMin + fValue * (nMax - nMin);
	}
}
