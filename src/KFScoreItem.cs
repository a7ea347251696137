using UnityEngine;

/// <summary>
/// 축제 순위 한 줄.
/// </summary>
public class KFScoreItem : MonoBehaviour
{
	public int SortIndex;
	public int nScore;
	public UILabel labelRank;
}
