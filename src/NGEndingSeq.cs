using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 엔딩 시퀀스 패널.
/// </summary>
public class NGEndingSeq : MonoBehaviour
{
	public bool bReady;

	/// <summary>PreLoad 에서 읽혀 UIManager 의 엔딩 시퀀스가 된다.</summary>
	void Awake()
	{
		UIManager.Inst.ngEndingSeq = this;
	}

	public void EndingReady()
	{
		bReady = true;
		UIManager.Inst.bEndingSequences = true;
		gameObject.SetActive(true);
	}
}
