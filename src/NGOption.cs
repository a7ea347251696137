/*
 * Runs the options panel. Awake wires the click handlers, copies the saved
 * Managers.FamilyData.option into the working copy curOption and fills in the user id and version
 * label. Start pushes curOption into the sliders and toggles and starts a one-second check that
 * hides the panel once the procedure leaves GameRoom or GameHouse. Handlers edit only curOption,
 * though volumes also reach the audio manager at once. Show(false) sends the private-profile
 * setting and writes curOption back into the saved option. Logout goes through a confirm dialog
 * whose kind OpenDialog stores and funcOk acts on.
 */
using UnityEngine;

public class NGOption : MonoBehaviour
{
	public GameObject 	goButton1;
	public GameObject 	goButton2;
	public GameObject 	goButton3;
	public GameObject 	goButton4;
	public GameObject 	goButton5;
	public GameObject 	goButton6;	
	public GameObject	goButtonClose;
	public GameObject	goButtonLogout;
	public GameObject	goButtonCancel;
	public GameObject	goButtonOk;
	
	public UILabel kakaoid;
	public GameObject goMsgRev;
	public GameObject goMessenger;
	
	public GameObject		dlg;
	public UILabel			dlgText;
	
	public UIToggle[]		toggle = new UIToggle[5];
	public UISlider[]		slider = new UISlider[2];
	public UILabel			labelVersion;
	
	
	/// <summary>
	/// Kind of action the confirm dialog is showing; set by OpenDialog and read by funcOk when OK
	/// is pressed.
	/// </summary>
	private int				nDlgType;
	/// <summary>
	/// Working copy of the options; nothing reaches the saved option until Accept runs on
	/// Show(false).
	/// </summary>
	private Option			curOption = new Option();
	
	void Awake()
	{
		UIEventListener.Get(goMessenger).onClick 	= funcInquire;	//메신저
		UIEventListener.Get(goButton1).onClick 		= funcInquire;	//유저센터
		UIEventListener.Get(goButton2).onClick 		= funcDropout; 	//프라이버시
		UIEventListener.Get(goButton3).onClick 		= funcTips;    	//팁
		UIEventListener.Get(goButton4).onClick		= funcCoupon;   //쿠폰
		UIEventListener.Get(goButton5).onClick		= funcMenual;   //메뉴얼
		UIEventListener.Get(goButton6).onClick		= funcStaff;   	//스텝롤
		
		UIEventListener.Get(goButtonClose).onClick 	= funcClose;
		UIEventListener.Get(goButtonLogout).onClick = funcLogout;
		UIEventListener.Get(goButtonCancel).onClick = funcCancel;
		UIEventListener.Get(goButtonOk).onClick 	= funcOk;
		UIEventListener.Get(toggle[0].gameObject).onClick = funcHighQulity;
		UIEventListener.Get(toggle[1].gameObject).onClick = funcLowQulity;
		UIEventListener.Get(toggle[2].gameObject).onClick = funcHaloEffect;
		// toggle[3] gets no handler of its own; the private-profile setting is flipped through
		// clicks on goMsgRev instead.
		UIEventListener.Get(toggle[4].gameObject).onClick = funcShowChatMsg;
		UIEventListener.Get(goMsgRev).onClick = funcMsgToggle;
		
		kakaoid.text = Managers.FamilyData.Userid;
	
		curOption.Copy(Managers.FamilyData.option);
		
		if(KakaoManager.szCurAppVersion == string.Empty)
			KakaoManager.SetCurAppVersion();
		
		labelVersion.text =  StringDefine.Get(158) +": "+ KakaoManager.szCurAppVersion;
		
		// Outside the Apple store these buttons are shown, but their colliders follow the manager
		// flags, so a button can be visible yet not clickable.
		if(SectManager.eStoreID != STORE_ID.eSI_IOS_AppleStore)
		{
			goButton1.SetActive(true);
			goButton4.SetActive(true);
			goButton5.SetActive(true);
			
			goButton1.GetComponent<BoxCollider>().enabled = Managers.bUserCenter;
			goButton5.GetComponent<BoxCollider>().enabled = Managers.bBBS;
		}
	}
	
	// Use this for initialization
	void Start()
	{
		slider[0].value = curOption.musicVolume;
		slider[1].value = curOption.effectVolume;
		toggle[0].value = curOption.texQuality;
		// Both quality toggles map onto the single texQuality flag; the low-quality toggle shows
		// its inverse.
		toggle[1].value = !curOption.texQuality;
		toggle[2].value = curOption.haloEffect;
		toggle[3].value = curOption.privateProfile;
		toggle[4].value = curOption.chatmsg;

		Invoke("UpdateActive", 1F);
	}
	
	/// <summary>
	/// Reschedules itself each second while the state is GameRoom or GameHouse; with no current
	/// state it returns without rescheduling and the checks stop.
	/// </summary>
	void UpdateActive()
	{
		if(Managers.Procedure.CurrentState == null) return;
		
		if(Managers.Procedure.CurrentState.name == "GameRoom" || Managers.Procedure.CurrentState.name == "GameHouse")
		{
			Invoke("UpdateActive", 1F);
		}
		else
		{
			// Deactivates directly rather than through Show(false), so options are not sent or
			// saved on this path.
			this.gameObject.SetActive(false);
		}
	}	
	
	/// <summary>
	/// Closes one layer per press: the confirm dialog first, then the credit panel, and the options
	/// panel only when neither is open.
	/// </summary>
	public void	EscClose()
	{
		if(dlg)
		{
			if(dlg.activeSelf)
			{
				funcCancel(null);
				return;
			}
		}
		
		if(UIManager.Inst.ngCredit)
		{
			if(UIManager.Inst.ngCredit.gameObject.activeSelf) 
			{
				UIManager.Inst.ngCredit.Show(false);
				return;
			}
		}
		
		Show(false);
	}	
	
	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
		UIManager.Inst.SetEscClose(UIManager.NGType.Option, (bShow == true), EscClose);
		
		if(!bShow)
		{
			// Closing is where changes are committed: the private-profile setting is sent, then
			// Accept writes curOption back.
			Managers.Packet.SendPrivateProfile();
			Accept();
		}
	}
	
	void funcClose(GameObject	go)
	{
		Show(false);
	}
	
	void funcInquire(GameObject	go)
	{
		KakaoManager.Instance.CallUserCenter();
	}

	void funcDropout(GameObject	go)
	{
		URLData.OpenURL(eURLData.urlPrivacy);
	}
		
	void funcLogout(GameObject	go)
	{
		// Guest accounts only get a message box; other accounts must confirm logout through dialog
		// type 1.
		if(KakaoManager.bGuest)
		{
			NGMessageBox.Inst.Open("", StringDefine.Get(200214), NGMessageBox.eMessageBoxType.okey);
		}
		else
		{
			OpenDialog(1);			
		}
	}		
	
	void funcProlog(GameObject go)
	{
		Managers.FamilyData.bFirstGameConnect = false;
		
		UIManager.Inst.LoadPrologueManager();
		
	}
	
	void funcTips(GameObject	go)
	{
		URLData.OpenURL(eURLData.urlTips);
	}
	
	void funcStaff(GameObject	go)
	{
		UIManager.Inst.LoadCredit(true);
	}				
	
	void funcHighQulity(GameObject go)
	{
		curOption.texQuality = toggle[0].value;
	}
	
	void funcLowQulity(GameObject go)
	{
		curOption.texQuality = !toggle[1].value;
	}
	
	void funcHaloEffect(GameObject go)
	{
		curOption.haloEffect = toggle[2].value;
	}
	
	void funcMsgToggle(GameObject go)
	{
		if(Managers.mProfile != null)
		{
			// While messages are blocked the setting cannot change; the message is shown and the
			// toggle keeps its value.
			if(Managers.mProfile.bBlockMsg) 
			{
				NGMessageBox.Inst.Open("", StringDefine.Get(68), NGMessageBox.eMessageBoxType.okey);
				return;
			}
		}
		
		// The new value is the inverse of the toggle's current state, written back so toggle and
		// option agree.
		curOption.privateProfile = !toggle[3].value;
		toggle[3].value = curOption.privateProfile;
		
		//수신가능 0 , 수신차단 1
		Managers.Packet.SendKakaoMsgRevSet((byte)((toggle[3].value == true) ? 0 : 1));
	}

	
	/// <summary>
	/// Takes whether messages may be received: false marks the profile blocked, forces the
	/// private-profile option off and sends 1; true restores the toggle to the stored preference
	/// and resends it. Expects Managers.mProfile to be set.
	/// </summary>
	public void MsgToggle(bool value)
	{
		Managers.mProfile.bBlockMsg = !value;
		
		if(value)
		{
			toggle[3].value = curOption.privateProfile;
			Managers.Packet.SendKakaoMsgRevSet((byte)((curOption.privateProfile == true) ? 0 : 1));
		}
		else
		{
			curOption.privateProfile = false;
			toggle[3].value = false;
			
			Managers.Packet.SendKakaoMsgRevSet(1);
		}
	}
	
	void OnEnable()
	{
		kakaoid.text = Managers.FamilyData.Userid;
	}

	
	void funcShowChatMsg(GameObject go)
	{
		curOption.chatmsg = toggle[4].value;
	}
	
	
	public void funcMusicVolume()
	{
		curOption.musicVolume  = slider[0].value;
		Managers.Audio._BGVolume = slider[0].value;
	}
	
	public void funcEffectVolume()
	{
		curOption.effectVolume = slider[1].value;
		
		Managers.Audio._effectVolume = slider[1].value;
		// The effect slider also drives voice volume, so both follow one saved value.
		Managers.Audio.mVoiceVolume = slider[1].value;
	}
	
	void funcCancel(GameObject go)
	{
		dlg.SetActive(false);
	}
	
	void funcOk(GameObject go)
	{
		// Hidden directly, so Accept does not run when a confirmed action closes the panel.
		gameObject.SetActive(false);
		
		if(nDlgType == 0)                       //가족정보 초기화
		{
			Managers.Packet.sendBlockAccount();
			
			if(EntityMgr.Instance != null)
				EntityMgr.Instance.RemoveEntityAll();
				
			if(EntityMgr.Instance != null && EntityMgr.Instance.petContainer != null)
				EntityMgr.Instance.petContainer.ClearAllPetObjs();
		}
		else if(nDlgType == 1)					//로그아웃
		{
			// The platform logout call is skipped when the store name is "uc"; the local steps
			// below run either way, ending with Managers.reStart.
			if(SectManager.szStoreName != "uc")
				KakaoManager.Instance.CallLogout();
			
			Managers.bLogout = true;
			if(EntityMgr.Instance != null)
				EntityMgr.Instance.RemoveEntityAll();
			
			if(EntityMgr.Instance != null && EntityMgr.Instance.petContainer != null)
				EntityMgr.Instance.petContainer.ClearAllPetObjs();
			
			Managers.reStart();
		}
		
		dlg.SetActive(false);
	}
	
	void funcCoupon(GameObject	go)
	{
		UIManager.Inst.ngCoupon.Show(true);
	}
	
	void funcMenual(GameObject	go)
	{
		KakaoManager.Instance.CallBBS();
	}
	
	void OpenDialog(int nType)
	{
		// Types other than 0 and 1 keep the previous dialog text.
		nDlgType = nType;
		
		if(nDlgType == 0)
		{
			dlgText.text = StringDefine.Get(132);
		}		
		else if(nDlgType == 1)
		{
			dlgText.text = StringDefine.Get(122);
		}
		
		dlg.SetActive(true);
	}
	
	/// <summary>
	/// The working copy is copied in first so Save and Accept act on the edited values.
	/// </summary>
	void Accept()
	{
		Managers.FamilyData.option.Copy(curOption);
		Managers.FamilyData.option.Save();
		Managers.FamilyData.option.Accept();
	}
	
	////////////////////////////////////////////////////////////
	public void ClearLastSchedlue()
	{
		// Overwrites three stored keys with empty strings; PlayerPrefs.Save then writes them out.
		PlayerPrefs.SetString("LastEdu", string.Empty);
		PlayerPrefs.SetString("LastAlba", string.Empty);
		
		PlayerPrefs.SetString("Cook_NoMoney", string.Empty);
		
		PlayerPrefs.Save();
	}

}
