using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 마케팅 이벤트: the event pop-ups (its children) shown once a session, one after another.
/// </summary>
public class NGMarketingEvent : MonoBehaviour
{
	public static bool eventFirst;
	public List<GameObject> listEvent = new List<GameObject>();
	public int nCurEvent = -1;
	HashSet<string> setShown = new HashSet<string>();

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
		if (bShow && nCurEvent < 0) Next();
	}

	/// <summary>다음 팝업: the next one not shown this session, else the panel closes.</summary>
	public void Next()
	{
		if (nCurEvent >= 0 && nCurEvent < listEvent.Count) listEvent[nCurEvent].SetActive(false);
		for (nCurEvent++; nCurEvent < listEvent.Count; nCurEvent++)
		{
			GameObject go = listEvent[nCurEvent];
			if (go == null || setShown.Contains(go.name)) continue;
			setShown.Add(go.name);
			go.SetActive(true);
			return;
		}
		nCurEvent = -1;
		gameObject.SetActive(false);
	}
}
