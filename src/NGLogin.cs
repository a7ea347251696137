/*
 * Runs the login screen: one child object per login state, a terms agreement check box, and an
 * inline web page showing the terms. Awake wires the click listeners and hides the screen. Show
 * then activates only the child matching the requested state and applies setup for that state.
 * Both login buttons need the agreement box ticked; they then store the agreement in PlayerPrefs
 * and hand off to the login manager, and otherwise show an alert.
 */
using System.Xml.Serialization;
using System.Xml.Schema;
using UnityEngine;

public class NGLogin : MonoBehaviour 
{
	public GameObject[] goLoginState = null;
	public GameObject goLoginMenu;
	public GameObject goAgreeWeb;
	public UIButton btnGuestLogin;
	public UISprite sprAgreeCheck;
	public UISprite sprWebTitleBar;
	public UIEventListener listenerAgreeCheck;
	public UIEventListener listenerAgreeText;
	public UIEventListener listenerKokaoLogin = null;
	public UIEventListener listenerGuestLogin = null;
	public UIEventListener listenerWebBtnClose = null;
	public bool bOpenWeb = false;
	public enum eLoginState
	{
		eKakaoLogo = 0,
		eJalberixLogo,
		eKakaoLogin,
		eAdictionWarrning,
		eLoginStateMax
	};

	/// <summary>
	/// eLoginStateMax stands for no state, so Show with the default argument activates no state
	/// child.
	/// </summary>
	eLoginState eCurState = eLoginState.eLoginStateMax;
	bool bCurActive = false;
	bool bAgreeCheck = false;
	int iBlankX = 0;
	int iBlankY = 0;
	int iScrHeight = 0;
	int iBarHeight = 0;

	void Awake()
	{
		listenerAgreeCheck.onClick = OnClickAgreeCheck;
		listenerAgreeText.onClick = OnClickAgreeText;
		listenerKokaoLogin.onClick = OnClickKakaoLogin;
		listenerGuestLogin.onClick = OnClickGuestLogin;
		listenerWebBtnClose.onClick = OnClickWebBtnClose;

		eCurState = eLoginState.eLoginStateMax;

		SetInlineWebPos();

		bOpenWeb = false;
		gameObject.SetActive( false );
	}

	public void StartLogin()
	{
		gameObject.SetActive( true );

	}

	/// <summary>
	/// Scales the title bar height from a 720-pixel-high layout to the screen and rounds up. A
	/// 60-pixel bar on a 1000-pixel screen gives 83.33 + 0.99, stored as 84, and this value is
	/// passed to the inline web view.
	/// </summary>
	void SetInlineWebPos()
	{
		// 바는 720 기준
		iBarHeight = (int)(sprWebTitleBar.height * Screen.height / 720f + 0.99f);

	}
	
	void OpenURLPageInlineWeb()
	{
		UIManager.Inst.InlineWebViewShow( URLData.urlAgreement, iBarHeight, 0, 0, 0);
	}


	void OpenURLPageFullWeb()
	{
	}

	// 여기는 처음 로그인 창이 켜질 때마다 호출됩니다.
	public void Show( bool bActive, eLoginState eState = eLoginState.eLoginStateMax )
	{
		// 변화가 없으면 그냥 리턴한다.
		if( bCurActive == bActive && eCurState == eState )
			return;

		// Remembered so that a repeated call with the same arguments returns early without
		// touching the children.
		bCurActive = bActive;
		eCurState = eState;

		if( bActive == true )
		{
			gameObject.SetActive( true );
			for( int i = 0 ; i < (int)eLoginState.eLoginStateMax ; i++ )
			{
				if( i == (int)eState )
				{
					goLoginState[i].SetActive( true );
				}
				else
				{
					goLoginState[i].SetActive( false );
				}
			}
			SetState();
		}
		else
		{
			// Hiding resets the state to none, so a later default Show(false) matches and returns
			// early.
			eCurState = eLoginState.eLoginStateMax;
			gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Shows only the login-state child with its menu hidden. It marks the screen active with no
	/// state, so a following Show(true, state) is not skipped as a repeat.
	/// </summary>
	public void DrawOnlyBG()
	{
		gameObject.SetActive( true );
		bCurActive = true;
		eCurState = eLoginState.eLoginStateMax;
		for( int i = 0 ; i < (int)eLoginState.eLoginStateMax ; i++ )
		{
			goLoginState[i].SetActive( false );
		}
		goLoginState[(int)eLoginState.eKakaoLogin].SetActive( true );
		goLoginMenu.SetActive( false );
	}

	void SetState()
	{
		switch( eCurState )
		{
		case eLoginState.eKakaoLogo:
			break;
		case eLoginState.eJalberixLogo:
			break;
		case eLoginState.eKakaoLogin:
			// The guest login button is offered only on the iOS player.
			if( Application.platform == RuntimePlatform.IPhonePlayer )
			{
				btnGuestLogin.gameObject.SetActive( true );
			}
			else
			{
				btnGuestLogin.gameObject.SetActive( false );
			}
			break;
		}
	}

	void OnClickAgreeCheck(GameObject go)
	{
		// Each click flips the flag, and the check mark sprite follows it.
		bAgreeCheck = !bAgreeCheck;
		sprAgreeCheck.gameObject.SetActive(bAgreeCheck);
	}

	void OnClickAgreeText(GameObject go)
	{
		// Stays true until the page is closed by the close button or Escape.
		bOpenWeb = true;
		goAgreeWeb.SetActive( true );
		OpenURLPageInlineWeb();
	}


	void OnClickKakaoLogin(GameObject go)
	{
		// Agreement is saved to PlayerPrefs only when the box is ticked and a login actually
		// starts.
		if (bAgreeCheck == true)
		{
			PlayerPrefs.SetString( "Agreement", "true" );
			PlayerPrefs.SetString( "GpsAgreement", "true" );
			KakaoManager.Instance.CallLogin ();
		}
		else
		{
			KakaoManager.Instance.CallResponseAlter (StringDefine.Get (63), "AlterClose");
		}
	}

	void OnClickGuestLogin(GameObject go)
	{
		if (bAgreeCheck == true)
		{
			PlayerPrefs.SetString( "Agreement", "true" );
			PlayerPrefs.SetString( "GpsAgreement", "true" );
			KakaoManager.Instance.CallAlterGuestLogin ();
		}
		else
		{
			KakaoManager.Instance.CallResponseAlter (StringDefine.Get (63), "AlterClose");
		}
	}

	
	/// <summary>
	/// Escape closes the terms page as the close button does.
	/// </summary>
	public void KeyDownEscape()
	{
		bOpenWeb = false;	
		UIManager.Inst.InlineWebViewClose();
		goAgreeWeb.SetActive( false );
	}

	void OnClickWebBtnClose( GameObject go )
	{
		bOpenWeb = false;
		UIManager.Inst.InlineWebViewClose();
		goAgreeWeb.SetActive( false );
	}

	/// <summary>
	/// Invoke looks the method up by name, so renaming OpenURLPageInlineWeb silently stops the page
	/// from reopening 0.2 s after resume.
	/// </summary>
	public void OnApplicationResume()
	{
		gameObject.SetActive( true );
		Invoke( "OpenURLPageInlineWeb", 0.2f );
	}


	public void LoginSuccess()
	{
		goLoginMenu.SetActive(false);
	}
}
