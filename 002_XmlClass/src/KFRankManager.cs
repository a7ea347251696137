using UnityEngine;

/// <summary>
/// 축제 순위 목록 (one game's).
/// </summary>
public class KFRankManager : MonoBehaviour
{
	public eKFGameType gameType;
}
