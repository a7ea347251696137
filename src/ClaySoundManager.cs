/*
 * Adds a "Clay/" prefix to sound names and plays them through Managers.Audio; the instance is
 * created on first use.
 */
using UnityEngine;

/// <summary>
/// 클레이 게임 사운드.
/// </summary>
public class ClaySoundManager : MonoBehaviour
{
	static ClaySoundManager inst;
	public static ClaySoundManager Inst
	{
		get
		{
			if (inst == null) inst = Managers.Inst.gameObject.AddComponent<ClaySoundManager>();
			return inst;
		}
	}

	public void Play(string szName)
	{
		Managers.Audio.Play("Clay/" + szName);
	}
}
