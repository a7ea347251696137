/*
 * Help panel that SetEvent turns on at once; when shown it loads helper text and then requests
 * letters.
 */
using UnityEngine;
using GameTableStruct;
using UICommonEnumStruct;
using NGCommunication;

public class MEventHelp : MonoBehaviour
{
	public UILabel uiLabel;

	public static bool eventActive = false;

	public static void SetEvent()
	{
		eventActive = true;
		// Resets the marketing event's first-show flag so the following Show(true) displays the
		// marketing panel again.
		NGMarketingEvent.eventFirst = true;
		UIManager.Inst.ngMarketingEvent.Show( true );
	}

	// Use this for initialization
	void Start()
	{
	}

	public bool CheckActive( bool bShow )
	{
		if ( bShow && eventActive )
		{
			gameObject.SetActive( true );
			return true;
		}

		gameObject.SetActive( false );
		return false;
	}

	public bool Show( bool bShow )
	{
		if ( !CheckActive( bShow ) )
			return false;

		HELPER_TABLE tblHelper = null;

		// Helper row 2 supplies the text; without it the label is emptied.
		if ( Managers.table.m_tbl_Helper.TryGetValue( 2, out tblHelper ) )
		{
			uiLabel.text = tblHelper.szText;
		}
		else
		{
			uiLabel.text = string.Empty;
		}

		// The letter request runs one second later through Invoke by method name.
		Invoke( "InvokesendLoadLetter", 1f );
		return true;
	}

	public void InvokesendLoadLetter()
	{
		Managers.Packet.sendLoadLetter();
	}
}
