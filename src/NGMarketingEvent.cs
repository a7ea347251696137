using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 마케팅 이벤트: after entering the room, the event pop-ups (attendance, banners, review, help,
/// ending, facebook, friend invite, sales promotion) each get their turn once; a pop-up that has
/// nothing to show passes it on, and a closed one moves to the next (Next).
/// </summary>
public class NGMarketingEvent : MonoBehaviour
{
	/// <summary>차례가 남았다 (set again by MEventHelp).</summary>
	public static bool eventFirst = true;

	public MEventAttendance attendance;
	public MEventPathImage pathImage;
	public MEventReview review;
	public MEventHelp help;
	public MEventEnding ending;
	public MEventFacebook facebook;
	public MEventFriendInvite friendInvite;
	public MEventSalesPromotion salesPromotion;
	public int nCurEvent = -1;
	bool bLoading;

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
		if (bShow && nCurEvent < 0 && !bLoading)
		{
			bLoading = true;
			StartCoroutine(Run());
		}
	}

	/// <summary>배너를 받은 뒤 첫 팝업부터.</summary>
	IEnumerator Run()
	{
		yield return StartCoroutine(MEventPathImage.LoadEvent());
		foreach (EventBanner banner in MEventPathImage.eventBanner10)
			yield return StartCoroutine(banner.LoadImage(null));
		bLoading = false;
		Next();
	}

	bool ShowPopup(int nIndex)
	{
		switch (nIndex)
		{
			case 0: return attendance.Show(true);
			case 1: return pathImage.Show(true);
			case 2: return review.Show(true);
			case 3: return help.Show(true);
			case 4: return ending.Show(true);
			case 5: return facebook.Show(true);
			case 6: return friendInvite.Show(true);
			case 7: return salesPromotion.Show(true);
		}
		return false;
	}

	MonoBehaviour[] popups;
	MonoBehaviour[] Popups { get { return popups ?? (popups = new MonoBehaviour[] { attendance, pathImage, review, help, ending, facebook, friendInvite, salesPromotion }); } }

	/// <summary>보이던 팝업이 (그 닫기 버튼으로) 닫히면 다음 차례.</summary>
	void Update()
	{
		if (nCurEvent >= 0 && nCurEvent < 8 && !Popups[nCurEvent].gameObject.activeSelf)
			Next();
	}

	/// <summary>다음 팝업: the one shown is closed, the next with something to show opens; after the last the panel closes.</summary>
	public void Next()
	{
		foreach (MonoBehaviour popup in Popups)
			popup.gameObject.SetActive(false);
		for (nCurEvent++; nCurEvent < 8; nCurEvent++)
			if (ShowPopup(nCurEvent))
				return;
		nCurEvent = -1;
		eventFirst = false;
		gameObject.SetActive(false);
	}
}
