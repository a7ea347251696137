/*
 * Review panel that appears only after EnableReview has set a saved flag, then sends review
 * packets and refreshes letters.
 */
using UnityEngine;
using System;
using GameTableStruct;
using UICommonEnumStruct;
using NGCommunication;

public class MEventReview : MonoBehaviour
{
	public bool IsEnabled
	{
		get
		{
			return eventFirst ? eventActive : false;
		}
	}

	public static bool eventFirst = true;
	public static bool eventActive;
	public static DateTime startDate;
	public static DateTime endDate;

	public static void SetEvent( DateTime _startDate, DateTime _endDate )
	{
	}

	// Use this for initialization
	void Start ()
	{
	}

	public bool CheckActive( bool bShow )
	{
		if ( bShow && IsEnabled )
		{
			gameObject.SetActive( true );
			eventFirst = false;
			return true;
		}

		gameObject.SetActive( false );
		return false;
	}

	public bool Show( bool bShow )
	{
		if ( !CheckActive( bShow ) )
			return false;

		// Show needs the saved flag and at least one whole day between startDate and endDate
		// before it sends the open-review packet.
		int bReview = PlayerPrefs.GetInt( "PMMReview_enabled", 0 );

		if ( bReview == 0 )
			return false;

		int nDuration = (endDate - startDate).Days;

		if ( nDuration < 1 )
			return false;

		Managers.Packet.sendEventOpenReview();

		return true;
	}

	public void OnAppStore()
	{
		Managers.Packet.sendEventReview();

		URLData.OpenURL( eURLData.urlReview, null );

		Invoke( "InvokesendLoadLetter", 1f );
	}

	public void EnableReview()
	{
		int bReview = PlayerPrefs.GetInt( "PMMReview_enabled", 0 );

		if ( bReview == 0 )
		{
			PlayerPrefs.SetInt( "PMMReview_enabled", 1 );
			PlayerPrefs.Save();

			// The flag is set only once; InvokeShow runs five seconds later.
			Invoke( "InvokeShow", 5f );
		}
	}

	private void InvokeShow()
	{
		// Retries every second while a dialog is open, then resets both static flags so Show can
		// pass CheckActive.
		if ( Managers.uiDialog.active )
		{
			Invoke( "InvokeShow", 1f );
		}
		else
		{
			eventFirst = true;
			eventActive = true;

			UIManager.Inst.ngMarketingEvent.gameObject.SetActive( true );

			Show( true );
		}
	}

	/// <summary>
	/// On resume, letters are requested again one second later.
	/// </summary>
	private void OnApplicationPause( bool pause )
	{
		if ( !pause )
		{
			Invoke( "InvokesendLoadLetter", 1f );
		}
	}

	public void InvokesendLoadLetter()
	{
		Managers.Packet.sendLoadLetter();
	}
}
