using UnityEngine;

/// <summary>
/// 전투 패널: the player's and the monster's gauges.
/// </summary>
public class NGBattle : MonoBehaviour
{
	public const int PLAYER = 0;
	public const int MONSTER = 1;

	public class UserData
	{
		public int viewHP;
		public int maxHP;
		public int viewMP;
		public int maxMP;
		public int viewFighting;
	}

	public static NGBattle Inst;
	public UserData[] userData = new UserData[2];

	void Awake()
	{
		Inst = this;
	}

	void OnDestroy()
	{
		if (Inst == this) Inst = null;
	}
}
