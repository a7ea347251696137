/*
 * Drives a reconnect dialog in which objConnectPanel[0] is the retry window and objConnectPanel[1]
 * is the waiting image. The retry button calls Managers.reStart and then hides both panels.
 */
using UnityEngine;

public class NGConnect : MonoBehaviour {
	public GameObject objBtnClick;

	public UILabel labelTitle;
	public UILabel labelMessage;
	public UILabel labelBtn;

	public GameObject[] objConnectPanel = new GameObject[2];
	bool bUpdateCheck;
	bool bWaittingImg;
	/// <summary>
	/// While this is true, ShowWaittingImg is ignored, so only ShowForceWaittingImg can change the
	/// waiting image.
	/// </summary>
	bool bForce;
	void Awake()
	{
		UIEventListener.Get(objBtnClick).onClick = OnBtnClick;
		
		labelTitle.text = StringDefine.Get(314);    // "재연결"
		labelMessage.text = StringDefine.Get(315);  // "서버 연결을 재시도 합니다."
		labelBtn.text = StringDefine.Get(14);       // "재시도" 
	}
	
	void OnBtnClick(GameObject obj)
	{
		Managers.reStart(); // 게임을 다시 시작한다.
		ShowExitWindow(false);
	}

	public void ShowWaittingImg(bool bActive)
	{
		if(bForce)
			return;
		objConnectPanel[1].SetActive(bActive);	
	}

	public void ShowExitWindow(bool bActive)
	{
		// Showing or hiding the window hides the waiting image first, even a forced one, but
		// leaves bForce set.
		objConnectPanel[1].SetActive(false);	
		objConnectPanel[0].SetActive(bActive);
		
		if(bActive) UIManager.ShowActivityView(false);   // Activity Indicator를 사라지게합니다.
	}

	public void ShowForceWaittingImg(bool bActive)
	{
		bForce = bActive;
		objConnectPanel[1].SetActive(bActive);	
	}
}
