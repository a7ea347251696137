using UnityEngine;

/// <summary>
/// 엔딩 평가 등급 이름.
/// </summary>
public static class NGEndingEstimateDetail
{
	static readonly string[] szGrade = { "D", "C", "B", "A", "S" };

	public static string GetGradeType(byte byGrade)
	{
		return byGrade < szGrade.Length ? szGrade[byGrade] : szGrade[szGrade.Length - 1];
	}
}
