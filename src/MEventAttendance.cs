/*
 * Builds a 25-day attendance board from static event data, stamps the days up to the day-of-month
 * of startDate, and then shows a message box describing the reward. SetEvent fills the static
 * fields that every instance shares. Show runs CheckActive, rebuilds the grid from the baseItem
 * template and passes one gift row to SetReword. SetReword fills strMessage and starts
 * funcMessageBox, which shows it once any inline web view has closed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameTableStruct;
using UICommonEnumStruct;
using NGCommunication;

public class MEventAttendance : MonoBehaviour
{
	/// <summary>
	/// True only while the event is active and not yet shown; CheckActive clears eventFirst after
	/// the first successful show, so later calls hide the panel.
	/// </summary>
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
	public static byte byRemainDay;

	public UIGrid gridItem = null;
	public UILabel labelRemain = null;

	public MEventAttendanceItem baseItem;

	public static void SetEvent( DateTime _startDate, DateTime _endDate, byte _byRemainDay )
	{
		eventActive = true;
		startDate = _startDate;
		endDate = _endDate;
		byRemainDay = _byRemainDay;
	}

	// Use this for initialization
	void Start ()
	{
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

		// Walks backwards because destroying a child shifts later indices; only active children
		// go, so an inactive template child survives.
		for ( int i = gridItem.transform.childCount - 1; i >= 0; i-- )
			if ( gridItem.transform.GetChild( i ).gameObject.activeSelf )
				DestroyImmediate( gridItem.transform.GetChild( i ).gameObject );

		for ( int i = 0; i < 25; i++ )
		{
			MEventAttendanceItem item = ( MEventAttendanceItem )Instantiate( baseItem );
			item.gameObject.SetActive( true );
			item.transform.parent = gridItem.transform;
			item.labelDay.text = (i + 1).ToString();

			// Integer Random.Range excludes its upper bound, so the stamp tilts between -30 and 29
			// degrees.
			item.spriteSuccess.gameObject.transform.localRotation = Quaternion.Euler( new Vector3( 0f, 0f, UnityEngine.Random.Range( -30, 30 ) ) );

			ATTEND_GIFT_TABLE tblGift;
			// Cell i (day i+1) reads gift key i+2; a missing row or type 0 keeps the template's
			// icon and name.
			if ( Managers.table.m_tbl_AttendGift.TryGetValue( i + 2, out tblGift ) )
			{
				if ( tblGift.byCheckItemType != 0 )
				{
					item.spriteItem.spriteName = tblGift.dwCheckIcon.ToString();
					item.labelName.text = tblGift.sCheckExplanation;
				}
			}

			// With startDate.Day = 3, cells 0 and 1 get a still stamp, cell 2 plays the scale
			// tween, and cells 3 to 24 show none.
			if ( i < startDate.Day - 1 )
			{
				item.spriteSuccess.gameObject.SetActive( true );
				item.tweenSuccessScale.enabled = false;
				item.tweenSuccessAlpha.enabled = false;
			}
			else if ( i == startDate.Day - 1 )
			{
				item.spriteSuccess.gameObject.SetActive( true );
				item.tweenSuccessScale.enabled = false;
				item.tweenSuccessScale.ResetToBeginning();
				item.tweenSuccessScale.PlayForward();
			}
			else
			{
				item.spriteSuccess.gameObject.SetActive( false );
			}
		}

		gridItem.repositionNow = true;

		ATTEND_GIFT_TABLE tbl;
		// Today's reward uses key startDate.Day + 1, falling back to key 1 when that row has type
		// 0; if the first key is missing, no message appears.
		if ( Managers.table.m_tbl_AttendGift.TryGetValue( startDate.Day + 1, out tbl ) )
		{
			if ( tbl.byCheckItemType != 0 )
			{
				SetReword( tbl.byCheckItemType, tbl.dwItemIndex, tbl.dwCheckItemCount );
			}
			else
			{
				if ( Managers.table.m_tbl_AttendGift.TryGetValue( 1, out tbl ) )
				{
					SetReword( tbl.byCheckItemType, tbl.dwItemIndex, tbl.dwCheckItemCount );
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Types outside the switch, and ITEM rows absent from the item table, leave the reward text
	/// empty.
	/// </summary>
	private void SetReword( int byCheckItemType, int dwItemIndex, int dwCheckItemCount )
	{
		string strMessageReword = string.Empty;

		switch ( byCheckItemType )
		{
			case ( int )eATTENDGIFTTYPE.GOLD:
				strMessageReword = string.Format( StringDefine.Get( 222 ), dwCheckItemCount );
				break;

			case ( int )eATTENDGIFTTYPE.STAR:
				strMessageReword = string.Format( StringDefine.Get( 223 ), dwCheckItemCount );
				break;

			case ( int )eATTENDGIFTTYPE.ABILITY:
				strMessageReword = string.Format( "{0} {1}", Ability.GetAbilityString( dwItemIndex ), dwCheckItemCount );
				break;

			case ( int )eATTENDGIFTTYPE.GACHA:
				strMessageReword = string.Format( StringDefine.Get( 224 ), dwCheckItemCount );
				break;

			case ( int )eATTENDGIFTTYPE.ITEM:
				ITEM_TABLE table;

				if ( Managers.table.m_tbl_Item.TryGetValue( dwItemIndex, out table ) )
				{
					strMessageReword = string.Format( StringDefine.Get( 225 ), table.szName, dwCheckItemCount );
				}
				break;

			case ( int )eATTENDGIFTTYPE.NONE:
			case ( int )eATTENDGIFTTYPE.STAMINA:
				strMessageReword = string.Format( StringDefine.Get( 226 ), dwCheckItemCount );
				break;
		}

		strMessage = string.Format( StringDefine.Get( 92 ), startDate.Day, strMessageReword );
		labelRemain.text = string.Format( StringDefine.Get( 255 ), byRemainDay );

		StartCoroutine( funcMessageBox() );
	}

	string strMessage = string.Empty;

	/// <summary>
	/// Polls each frame until the inline web view is missing or inactive, then waits one second
	/// more.
	/// </summary>
	private IEnumerator funcMessageBox()
	{
		while ( UIManager.Inst.ngInlineWeb && UIManager.Inst.ngInlineWeb.gameObject.activeSelf )
			yield return null;

		yield return new WaitForSeconds( 1f );

		NGMessageBox.Inst.Open( string.Empty, strMessage, NGMessageBox.eMessageBoxType.okey );
	}
}
