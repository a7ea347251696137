using UnityEngine;

/// <summary>
/// 클레이 게임 테이블 관리자 (on the "Singleton" object).
/// </summary>
public class ClayPP_TableManager : MonoBehaviour
{
	static ClayPP_TableManager inst;
	public static ClayPP_TableManager Inst
	{
		get
		{
			if (inst == null)
			{
				GameObject go = GameObject.Find("Singleton");
				if (go == null) go = new GameObject("Singleton");
				inst = go.AddComponent<ClayPP_TableManager>();
			}
			return inst;
		}
	}
}
