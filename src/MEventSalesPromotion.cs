/*
 * Sales-promotion panel that shows once per run when the stored-day check allows it, listing the
 * promotion period and a three-slot reward preview. SetEvent stores the dates and the event table
 * row in statics. CheckActive records the current time whenever it shows the panel. Show fills the
 * expiry label and the reward slots from the item in tbl.dEReword1. OnShop and OnClose hide the
 * panel; OnShop then opens the shop popup.
 */
using UnityEngine;
using System;
using GameTableStruct;
using UICommonEnumStruct;
using NGCommunication;

public class MEventSalesPromotion : MonoBehaviour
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
	public static NORMALEVENT_TABLE tbl;

	public UILabel labelExpiry;
	public UILabel labelMessage;
	public UISprite[] spriteItem = new UISprite[ 3 ];
	public UILabel[] labelCount = new UILabel[ 3 ];

	public static void SetEvent( DateTime _startDate, DateTime _endDate, NORMALEVENT_TABLE _tbl )
	{
		eventActive = true;
		startDate = _startDate;
		endDate = _endDate;
		tbl = _tbl;
	}

	// Use this for initialization
	void Start()
	{
	}

	public bool CheckActive( bool bShow )
	{
		if ( bShow )
		{
			DateTime Day;

			// Needs a positive count from GetDay; on success the stored time is overwritten with
			// now.
			int count = UICommon.GetDay( "PMMSalesPromotion_lastTime", out Day );

			if ( IsEnabled &&
				 count > 0 )
			{
				UICommon.SetDay( "PMMSalesPromotion_lastTime", DateTime.Now );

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

		// Equal dates empty the label. Otherwise the end date drops the fields it shares with the
		// start: in the same year and month but on a different day it shows only day and time.
		if ( startDate - endDate != TimeSpan.Zero )
		{
			if ( startDate.Year != endDate.Year )
			{
				labelExpiry.text = string.Format( "{0} ~ {1}",
													  startDate.ToString( "yyyy.MM.dd HH:mm" ),
													  endDate.ToString( "yyyy.MM.dd HH:mm" ) );
			}
			else if ( startDate.Month != endDate.Month )
			{
				labelExpiry.text = string.Format( "{0} ~ {1}",
													  startDate.ToString( "yyyy.MM.dd HH:mm" ),
													  endDate.ToString( "MM.dd HH:mm" ) );
			}
			else if ( startDate.Day != endDate.Day )
			{
				labelExpiry.text = string.Format( "{0} ~ {1}",
													  startDate.ToString( "yyyy.MM.dd HH:mm" ),
													  endDate.ToString( "dd HH:mm" ) );
			}
			else
			{
				labelExpiry.text = string.Format( "{0} ~ {1}",
													  startDate.ToString( "yyyy.MM.dd HH:mm" ),
													  endDate.ToString( "HH:mm" ) );
			}
		}
		else
		{
			labelExpiry.text = string.Empty;
		}

		// If the reward item is missing, the icons, counts and message keep their previous values.
		ITEM_TABLE tblItem;

		if ( Managers.table.m_tbl_Item.TryGetValue( tbl.dEReword1, out tblItem ) )
		{
			spriteItem[ 0 ].spriteName = tblItem.dwIconNumber.ToString();
			spriteItem[ 1 ].spriteName = tblItem.dwIconNumber.ToString();
			spriteItem[ 2 ].spriteName = tblItem.dwIconNumber.ToString();

			labelCount[ 0 ].text = tblItem.dwSupplyCount.ToString();
			labelCount[ 1 ].text = tblItem.dwSupplyCount.ToString();
			// The third slot shows double the supply count: a supply of 5 gives 5, 5 and 10.
			labelCount[ 2 ].text = ( tblItem.dwSupplyCount * 2 ).ToString();

			labelMessage.text = string.Format( StringDefine.Get( 230 ), tblItem.szName, tblItem.dwSupplyCount );
		}

		return true;
	}

	public void OnShop()
	{
		// Show(false) deactivates the panel before the shop popup opens.
		Show( false );

		UIManager.Inst.LoadShopPopup( true );
	}

	public void OnClose()
	{
		Show( false );
	}
}
