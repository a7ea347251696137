using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 엔딩 시퀀스 패널.
/// </summary>
public class NGEndingSeq : MonoBehaviour
{
	public bool bReady;

	public void EndingReady()
	{
		bReady = true;
		UIManager.Inst.bEndingSequences = true;
		gameObject.SetActive(true);
	}
}
