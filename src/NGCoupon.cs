/*
 * Shows a coupon page in an inline web view beneath a title bar. Show(true) opens the URL with the
 * user id and OS type as query parameters. Show(false) is reached from the close button or Escape;
 * it closes the web view and clears bNew.
 */
using UnityEngine;

public class NGCoupon : MonoBehaviour {
	public bool bNew = true;

	public UISprite sprWebTitleBar;
	
	public UIEventListener listenerWebBtnClose;
	
	public bool bOpenWeb = false;
	
	private string szRIURL;						//문자열이 실제 출력된 url
	
	private int iBarHeight;						//문자열이 출력될 영역
	
	void Awake()
	{
		listenerWebBtnClose.onClick = OnClickWebBtnClose;
		
		SetInlineWebPos();
		bOpenWeb = false;
	}	
		
	public void KeyDownEscape()
	{
		Show(false);
	}
	
	void OnClickWebBtnClose(GameObject go)
	{
		Show(false);
	}
	
	void SetInlineWebPos()					//화면에 출력할 영역을 설정
	{
		// Scales the bar's height from a 720-pixel-tall layout to the current screen; for example,
		// a 60-high bar on a 1080 screen gives 60*1080/720 = 90.
		iBarHeight = (int)(sprWebTitleBar.height * Screen.height / 720 + 0.99f);
	}
		
	void OpenURLPage()
	{
		// The scaled bar height is passed as the first offset, with zero for the other three.
		UIManager.Inst.InlineWebViewShow(URLData.urlCoupon + string.Format("?uaid={0}&ostype={1}",
							Managers.FamilyData.Userid,
							Managers.FamilyData.byOSType), iBarHeight, 0, 0, 0);
	}
	
	public void Show(bool bActive)		//활성과 비활성 제어
	{
		gameObject.SetActive(bActive);
		
		if(bActive)
		{
			bOpenWeb = true;
			OpenURLPage();
		}
		else 
		{
			bNew = false;
			bOpenWeb = false;
			UIManager.Inst.InlineWebViewClose();
		}
	}
}
