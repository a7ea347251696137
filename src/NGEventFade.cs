using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 장면 전환 페이드.
/// </summary>
public class NGEventFade : MonoBehaviour
{
	public int nSceneChange;

	/// <summary>장면 전환: 엔딩의 끝이면 엔딩 장면을 청한다 (시작 장면으로).</summary>
	public void SceneChangeStart()
	{
		nSceneChange++;
		if (QuestManager.Instans.IsEnding)
			Managers.Packet.sendEndingScene();
	}
}
