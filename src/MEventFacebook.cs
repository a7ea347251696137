/*
 * Facebook marketing panel whose static flags let it appear once after SetEvent, while Update
 * keeps asking the marketing event to advance. Show activates the panel through CheckActive but
 * returns false either way.
 */
using UnityEngine;
using System;
using GameTableStruct;
using UICommonEnumStruct;
using NGCommunication;

public class MEventFacebook : MonoBehaviour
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

	GameObject go;

	public static void SetEvent( DateTime _startDate, DateTime _endDate )
	{
		eventActive = true;
		startDate = _startDate;
		endDate = _endDate;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		// Unlike the ending panel, ngMarketingEvent is used without a presence check, so it must
		// exist whenever this component updates.
		if ( go == null )
		{
			UIManager.Inst.ngMarketingEvent.Next();
		}
		else if ( !go.activeSelf )
		{
			UIManager.Inst.ngMarketingEvent.Next();
		}
	}

	public bool CheckActive( bool bShow )
	{
		if ( bShow )
		{
			if ( IsEnabled )
			{
				gameObject.SetActive( true );				
				eventFirst = false;
				return true;				
			}
		}

		gameObject.SetActive( false );
		return false;
	}

	public bool Show( bool bShow )
	{
		if ( !CheckActive( bShow ) )
			return false;

		return false;
	}


	/// <summary>
	/// Hides the panel by running Show with false, which deactivates the game object.
	/// </summary>
	public void OnClose()
	{
		Show( false );
	}
}
