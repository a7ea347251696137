/*
 * Ending marketing panel that shows once while its static flags allow and clears a stored ending
 * timestamp when shown.
 */
using UnityEngine;
using System;
using GameTableStruct;
using UICommonEnumStruct;
using NGCommunication;

public class MEventEnding : MonoBehaviour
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

	// Use this for initialization
	void Start ()
	{
	}

	GameObject go;

	// Update is called once per frame
	void Update ()
	{
		// While go is null or inactive, each frame asks the marketing event, if present, to
		// advance.
		if ( go == null || go && !go.activeSelf )
		{
			if ( UIManager.Inst.ngMarketingEvent )
				UIManager.Inst.ngMarketingEvent.Next();
		}
	}

	public static void SetEvent()
	{
		eventActive = true;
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

		DateTime Day;

		UICommon.GetDay( "PMMEnding_lastTime", out Day );

		// A default DateTime has year 1, so another year means a timestamp was stored.
		if ( Day.Year != 1 )
		{
			UICommon.DeleteDay( "PMMEnding_lastTime" );
		}

		return false;
	}
}
