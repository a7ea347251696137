/*
 * Deserializes popup and notice lists from server XML and downloads popup data. Load wraps the
 * items in the array element the serializer expects, then deserializes them. LoadPopupData fetches
 * a URL, parses it as PopupData, sorts the popups by No and passes the result to a callback. Each
 * Popup parses its start and end from fixed-width digit strings, and Check and CheckTime compare
 * them with the current local time.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Text;
using UnityEngine;

namespace XmlClass
{
	[Serializable]
	[XmlRoot("ROOT")]
	public class PopupData
	{
		/// <summary>
		/// The array attributes expect POPUP items inside a POPUPS element, and Load inserts that
		/// wrapper around everything inside ROOT.
		/// </summary>
		[XmlArrayItem("POPUP")]
		[XmlArray("POPUPS")]
		public List<Popup> listPopup { get; set; }
		
		public override string ToString()
		{
			string strResult = "Count:" + listPopup.Count + "\n";
			
			foreach( Popup p in listPopup )
				strResult += p.ToString() + "\n";
			
			return strResult;
		}
	}
	
	[Serializable]
	[XmlRoot("ROOT")]
	public class NoticeData
	{
		/// <summary>
		/// Same layout as PopupData, with NOTICE items inside NOTICES, which Load also inserts.
		/// </summary>
		[XmlArrayItem("NOTICE")]
		[XmlArray("NOTICES")]
		public List<Popup> listNotice { get; set; }
		
		public override string ToString()
		{
			string strResult = "Count:" + listNotice.Count + "\n";
			
			foreach( Popup p in listNotice )
				strResult += p.ToString() + "\n";
			
			return strResult;
		}
	}

	[Serializable]
	public class Popup
	{
		[XmlElement("VERSION")]
		public string Version { get; set; }

		[XmlElement("FLAG")]
		public int Flag { get; set; }

		[XmlElement("INDEX")]
		public int Index { get; set; }
		
		[XmlElement("TYPE")]
		public int Type { get; set; }

		[XmlElement("NO")]
		public int No { get; set; }
		
		// 공지 시작
		[XmlElement("DATESTART")]
		public string Datestart
		{
			// Returns the parsed DateTime formatted by the current culture, not the original digit
			// string.
			get
			{
				return _Datestart.ToString();
			}
			// Expects at least 12 digits: year (4), then month, day, hour and minute (2 each),
			// with seconds set to 0. A shorter or non-numeric string throws, which fails the whole
			// deserialization.
			set
			{
				// yyyyMMddhhmm
				var strValue = value;
				_Datestart = 
					new DateTime(	int.Parse( strValue.Substring(0, 4 ) ), 
					             	int.Parse( strValue.Substring(4, 2 ) ), 
					             	int.Parse( strValue.Substring(6, 2 ) ), 
					             	int.Parse( strValue.Substring(8, 2 ) ), 
					             	int.Parse( strValue.Substring(10, 2 ) ), 
					             	0);
			}
		}
		private DateTime _Datestart = new DateTime();
		
		// 공지 끝
		[XmlElement("DATEEND")]
		public string Dateend
		{
			get
			{
				return _Dateend.ToString();
			}
			set
			{
				// yyyyMMddhhmm
				var strValue = value;
				_Dateend = 
					new DateTime(	int.Parse( strValue.Substring(0, 4 ) ), 
					             	int.Parse( strValue.Substring(4, 2 ) ), 
					             	int.Parse( strValue.Substring(6, 2 ) ), 
					             	int.Parse( strValue.Substring(8, 2 ) ), 
					             	int.Parse( strValue.Substring(10, 2 ) ), 
					             	0);
			}
		}
		private DateTime _Dateend = new DateTime();
		
		// 팝업 이미지 URL
		[XmlElement("IMAGE")]
		public string Image { get; set; }
		
		// 팝업 제목
		public string TITLE;
		// 팝업 내용
		public string CONTEXT;
		
		// 팝업 메세지
		[XmlElement("CONTENTS")]
		public string Contents{ get; set; }
		
		// 팝업 메세지
		[XmlElement("MESSAGE")]
		public string Message{ get; set; }
		
		// 팝업 URL
		[XmlElement("LINK")]
		public string Link{ get; set; }

		/// <summary>
		/// The result is negative when a has the smaller No, giving ascending order; for example, 3
		/// and 5 give -2.
		/// </summary>
		public static int CompareNo( Popup a, Popup b )
		{
			return a.No - b.No;
		}

		/// <summary>
		/// True only strictly inside the start–end window and when Flag contains every bit of the
		/// build target value. For example, Flag 6 with target 2 gives 6 &amp; 2 = 2, so the popup
		/// shows.
		/// </summary>
		public bool Check()
		{
			// 공지 조건
			if( _Datestart < DateTime.Now && _Dateend > DateTime.Now )
			{
				// 빌드 타겟 플래그 체크
				if( ( Flag & (int)SectManager.eBuildTargetType ) == (int)SectManager.eBuildTargetType )
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Same window test as Check, without the build-target flag.
		/// </summary>
		public bool CheckTime()
		{
			// 공지 조건
			if( _Datestart < DateTime.Now && _Dateend > DateTime.Now )
			{
				return true;
			}
			
			return false;
		}

		public override string ToString()
		{
			return string.Format( "Version:{0}, Flag:{1}, Index:{2}, Type:{3}, Datestart:{4}, Dateend:{5}, Image:{6}, Message:{7}, Link:{8}"
			                     , Version, Flag, Index, Type, Datestart, Dateend, Image, Message, Link );
		}
	}
	
	public class Loader
	{
		public delegate void FunctionLoad( PopupData pd );
		
		public static T Load<T>(string strXml)
		{
			var strTypeName = typeof(T).Name;
			
			// Matched by type name only, so any other type gets its XML unchanged.
			if( strTypeName == "PopupData" )
			{
				strXml = strXml.Replace( "<ROOT>", "<ROOT><POPUPS>" );
				strXml = strXml.Replace( "</ROOT>", "</POPUPS></ROOT>" );
			}
			else if( strTypeName == "NoticeData" )
			{
				strXml = strXml.Replace( "<ROOT>", "<ROOT><NOTICES>" );
				strXml = strXml.Replace( "</ROOT>", "</NOTICES></ROOT>" );
			}
			
			XmlSerializer serializer = new XmlSerializer( typeof(T) );
			return (T)serializer.Deserialize( new MemoryStream( System.Text.Encoding.UTF8.GetBytes( strXml ) ) );
		}
		
		public static IEnumerator LoadPopupData( string url, FunctionLoad func )
		{
			// Runs as a coroutine, and yielding the WWW waits for the download to finish.
			WWW www = new WWW( url );
			yield return www;
			
			PopupData pd = null;
			try
			{
				pd = Load<PopupData>( Encoding.UTF8.GetString( www.bytes ) );
				pd.listPopup.Sort( Popup.CompareNo );
			}
			catch( Exception )
			{
				// Any parse failure, including one caused by a failed download, disposes the
				// request and ends without calling func, so the caller gets no notice.
				www.Dispose();
				yield break;
			}
			
			if( www != null )
				www.Dispose();
			
			if( func != null )
				func( pd );
		}
	}
}
