/*
 * Keeps three in-memory text logs (main, secondary, error) in a lazily created singleton component
 * and draws a chosen one as a draggable scroll window. Each log call stamps the text with the time
 * and a shared counter, splits it into lines and appends them. The main list has a parallel list
 * of colour codes that is read by the same index.
 */
using UnityEngine;  
using System;  
using System.Collections;  
 

public class ClayLog : MonoBehaviour 
{      
	public bool bDebugWnd = false;
	public int count = 0;

	private ArrayList[] lstLog;

	ArrayList lstColor;

		Rect[] rtWindow;
	bool[] bCheck ;			// 창 출력 여부 체크
	
	private int listItemHeight = 21;
	Vector2[] scrollPosition;

	GUIStyle style_g = new GUIStyle();
	GUIStyle style_y = new GUIStyle();
	string[] logName;
	bool bChat=false;
	public string stringToEdit = string.Empty;
	
	private static int logsCount = 3;

	private static ClayLog instance;
	/// <summary>
	/// Adds the component to the GameObject named Singleton, or to a new one, and runs Init, so all
	/// the arrays exist before any Log call.
	/// </summary>
	public static ClayLog Inst
	{  
		get
		{  
			if (instance == null)  
			{  
				GameObject go = GameObject.Find("Singleton");
				if( go )
				{
					instance = go.AddComponent<ClayLog>();
				}
				else
					instance = new GameObject("Singleton").AddComponent<ClayLog>();  
				instance.Init();  
			}
			
			return instance;  
		}  
	}  
	
	public void OnApplicationQuit()  
	{  
		instance = null;  
	}  
	
	void Start () 
	{
	}
	
	void Update () 
	{
		if (!bChat)
		{
			if(Input.GetKey(KeyCode.LeftControl) && Input.GetKeyUp(KeyCode.Return))
			{
				bChat = !bChat;
			}
		}
	}
	
	private void Init()  
	{  
		lstColor = new ArrayList();
		lstLog = new ArrayList[ logsCount];
		rtWindow = new Rect[ logsCount];
		bCheck = new bool[logsCount];
		scrollPosition = new Vector2[ logsCount ];
		logName = new string[ logsCount ];
		
		for (int i = 0; i < logsCount; i++ )
		{
			lstLog[ i ] = new ArrayList();
			// Windows are staggered 50 pixels apart, and each is 800 by 600.
			rtWindow[ i ] = new Rect( i*50, 50+ i*50 , 800, 600 );
			bCheck[ i ] = false;
			scrollPosition[ i ] = Vector2.zero ;
			logName[ i] = "Log"+ i.ToString();
		}
		
		bCheck[ 0 ] = true;
		logName[ 0] = "Log";
		logName[ 1] = "Log2";
		logName[ 2] = "Error";
		style_g.normal.textColor = Color.green;
		style_y.normal.textColor = Color.yellow;
	}
	
	// 특정 한 개의 창만 열어서 보기.
	void Window0( int windowID )  
	{
		// Window IDs are 1000 plus the list index, so ID 1002 draws the error list.
		int listIndex = windowID - 1000;

		ArrayList lst = lstLog[ listIndex ];

		scrollPosition[ listIndex ] = GUI.BeginScrollView(new Rect(0, 30, rtWindow[ listIndex ].width, rtWindow[ listIndex ].height - 30), 
		                                                  scrollPosition[ listIndex ], 
		                                                  new Rect(0, 0, 1000, (listItemHeight)*lst.Count ) );
		
		int i = 0;  
		while( i < lst.Count )  
		{  
			// Only list 0 has colour codes. Every line added there also adds one code, which keeps
			// the two lists index-matched.
			int colorIndex = 0;
			if( listIndex == 0)
				colorIndex = ( int)lstColor[ i];
			
			// Draws only rows near the scroll offset: with scroll y at 210 and 21-pixel rows, rows
			// 9 to 40 are drawn.
			if( i * listItemHeight < scrollPosition[ listIndex ].y  - listItemHeight)  
			{
			}
			else if( (i-30)* listItemHeight > scrollPosition[ listIndex ].y )  
			{
			}
			else  
			{  
				if( colorIndex == 2 )
					GUI.Label(new Rect (10, i * listItemHeight, 1000, listItemHeight ),
					          ( ( string)lst[ i ]), style_y ) ;  
				else if( colorIndex == 1 )
					GUI.Label(new Rect (10, i * listItemHeight, 1000, listItemHeight),
					          ( ( string)lst[ i ]), style_g ) ;  
				else
					GUI.Label(new Rect (10, i * listItemHeight, 1000, listItemHeight),
					          ( ( string)lst[ i ])) ;  
			}  
			
			i++;  
		}  
		GUI.EndScrollView();
		#region Drag Window
		GUI.DragWindow();  
		#endregion
	}
	
	public void Log1( string str )  
	{  
		// count is shared by all three logs, so the numbers within one list can skip values.
		string log = "[" + DateTime.Now + "-" + count + "] ";  
		log += str+"\n";  
		
		// The appended newline leaves an empty last entry after Split, so each call also adds a
		// blank line.
		string[] text = log.Split( '\n' );
		foreach( string v in text)
			lstLog[ 1].Add( v);
		count++;
	}
	
	public void Log( string str, int colorIndex )
	{
		string log = "[" + DateTime.Now + "-" + count + "] ";
		log += str+"\n";

		string[] text = log.Split( '\n' );
		foreach( string v in text)
		{
			lstLog[ 0].Add( v);
			lstColor.Add( colorIndex);
		}
		
		count++;
	}
	
	public void Log_Error( string str )  
	{  
		string log = "[" + DateTime.Now + "-" + count + "] ";
		log += str+"\n";  
		
		string[] text = log.Split( '\n' );
		foreach( string v in text)
		{
			lstLog[ 2].Add( v);
			// Each error line is also copied into the main log with an [error] prefix and colour
			// code 0.
			lstLog[ 0].Add("[error]"+v);
			lstColor.Add( 0);
		}
		
		count++;
		
		// 에러 창 출력.
		if( Application.platform == RuntimePlatform.WindowsEditor)
		{
			// An error turns on the debug flag and the error window's display flag only in the
			// Windows editor.
			bDebugWnd = true;
			bCheck[ 2] = true;
		}
	}

	void OnDestory()  
	{  
		instance = null;  
	}  
} 
