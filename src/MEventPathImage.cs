/*
 * Fetches an XML list of event banners, keeps those whose time window passes CheckTime, and
 * displays them one at a time in a carousel. LoadEvent refills the static eventBanner10 list and
 * turns the event on when any banner remains. EventBanner.LoadImage fills a banner's texture from
 * a temp-file cache or by download, writing the download back to the cache. The panel shows banner
 * 0 first; the buttons step through the list with wraparound.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using GameTableStruct;
using UICommonEnumStruct;
using NGCommunication;



public class EventBanner
{
	public XmlClass.Popup popup;
	public Texture2D Image;

	/// <summary>
	/// Runs only when Image is null; the callback gets true even if neither the cache nor a
	/// download produced a texture.
	/// </summary>
	public IEnumerator LoadImage( Action<bool> callback )
	{
		if ( Image == null )
		{
			byte[] data;

			if ( TempFile.Read( popup.Image, out data ) )
			{
				// The 1x1 size is a placeholder; LoadImage replaces it with the decoded image
				// size.
				Texture2D tex = new Texture2D( 1, 1 );
				tex.LoadImage( data );
				tex.Apply();

				Image = tex;

				Image.name = Path.GetFileName( popup.Image );
			}
			else if ( popup.Image.ToLower().IndexOf( "http://" ) == 0 )
			{
				WWW www = new WWW( popup.Image );
				yield return www;

				// Each read of www.texture makes a new texture, so it is read once.
				Texture2D texDown = www.texture;
				if ( texDown != null )
				{
					// Stores the downloaded texture as PNG under the same key, so the next load
					// reads it from TempFile.
					TempFile.Write( popup.Image, texDown.EncodeToPNG() );

					Image = texDown;

					Image.name = Path.GetFileName( popup.Image );
				}

				if(www != null)
					www.Dispose();
			}

			if ( callback != null )
				callback( true );
		}
	}

	public void DestroyImage()
	{
		UnityEngine.Object.DestroyImmediate( Image );
	}

	public static void Set( out EventBanner eventData, XmlClass.Popup popup )
	{
		eventData = new EventBanner();
		eventData.popup = popup;
		eventData.Image = null;
	}
}

public class MEventPathImage : MonoBehaviour
{
	public bool IsEnabled
	{
		get
		{
			return eventFirst ? eventActive : false;
		}
	}

	public static bool eventFirst = true;
	public static bool eventActive = false;
	public static DateTime startDate;
	public static DateTime endDate;
	public static List<EventBanner> eventBanner10 = new List<EventBanner>();

	public static IEnumerator LoadEvent()
	{
		WWW www = new WWW( URLData.urlEvent );
		yield return www;

		XmlClass.PopupData xmlData = null;

		// A download or parse failure disposes the request and stops, leaving the previous banner
		// list unchanged.
		try
		{
			xmlData = XmlClass.Loader.Load<XmlClass.PopupData>( Encoding.UTF8.GetString( www.bytes ) );
			xmlData.listPopup.Sort( XmlClass.Popup.CompareNo );
		}
		catch ( Exception )
		{
			www.Dispose();
			yield break;
		}

		if(www != null)
			www.Dispose();


		if ( xmlData != null )
		{
			eventBanner10.Clear();

			foreach ( XmlClass.Popup popup in xmlData.listPopup )
			{
				// Popups failing CheckTime are skipped, so the list holds only banners whose
				// window currently passes.
				if(!popup.CheckTime())
					continue;

				EventBanner eventData = null;

				EventBanner.Set( out eventData, popup );

				if ( eventData != null )
				{
					eventBanner10.Add( eventData );
				}
			}
			
			// Turns the event on with default dates only when at least one banner remains.
			if ( eventBanner10.Count != 0 )
				SetEvent( default( DateTime ), default( DateTime ) );
		}
	}

	public static void SetEvent( DateTime _startDate, DateTime _endDate )
	{
		eventActive = true;
		startDate = _startDate;
		endDate = _endDate;
	}

	int nEvent;

	public UITexture uiTexture;

	public bool IsNew = true;

	void Start()
	{
	}

	public bool CheckActive( bool bShow )
	{
		if ( bShow )
		{
			if ( IsEnabled )
			{
				// An empty banner list keeps the panel hidden, which keeps index 0 valid in Show.
				if ( eventBanner10.Count != 0 )
				{
					gameObject.SetActive( true );
					eventFirst = false;
					return true;
				}
			}
		}

		gameObject.SetActive( false );
		return false;
	}

	public bool Show( bool bShow )
	{
		if ( !CheckActive( bShow ) )
			return false;

		nEvent = 0;

		// Shows whatever Image holds; it stays null until LoadImage has run for that banner.
		uiTexture.mainTexture = eventBanner10[ nEvent ].Image;

		return true;
	}

	public void OnPreButton()
	{
		Managers.Audio.PushButtonSnd();

		// With three banners, going back from 0 gives 2 and going forward from 2 gives 0.
		nEvent--;
		if ( nEvent < 0 )
		{
			nEvent = eventBanner10.Count - 1;
		}

		uiTexture.mainTexture = eventBanner10[ nEvent ].Image;
	}

	public void OnNextButton()
	{
		Managers.Audio.PushButtonSnd();

		nEvent++;
		if ( nEvent > eventBanner10.Count - 1 )
		{
			nEvent = 0;
		}

		uiTexture.mainTexture = eventBanner10[ nEvent ].Image;
	}

	public void OnImageClick()
	{
		Managers.Audio.PushButtonSnd();

		if ( eventBanner10[ nEvent ].popup.Link.ToLower().IndexOf( "http://" ) == 0 )
		{
			URLData.OpenURL( eURLData.urlCustom, eventBanner10[ nEvent ].popup.Link );
		}
	}
}
