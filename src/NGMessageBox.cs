/*
 * Shows one reusable dialog and reports which button ended it through a callback. Open clears the
 * hooks, lays out and labels the buttons, then starts a coroutine that checks btnChoice once per
 * frame. The click handlers, Close and TutorialBtnOk end the wait by setting btnChoice to
 * something other than none. Open resets CheckBtnOK and UpdateBtnOK each time, so callers must
 * assign them after calling Open.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using ProjectCommon;

public class NGMessageBox : MonoBehaviour
{
	#region Part 1 - Open&Close At Game Messages 
	/// <summary>
	/// Bit flags: okeycancel is okey|cancel, which is 3. Open has a layout only for okey, cancel
	/// and okeycancel, so none and notice leave both buttons hidden.
	/// </summary>
	public enum eMessageBoxType
	{
		none = 0,
		okey = 1,
		cancel = 2,
		notice = 4,
		okeycancel = okey|cancel,
		
	}
	#endregion
	//---------------------------------------------------------------
	#region Part 2 - Variable 
	Transform myTransform;
	static NGMessageBox instance = null;

	public UILabel labelTitle;
	public UILabel labelText;
	public UILabel labelOK;
	public UILabel labelCancel;
	public UIEventListener listenerOK;
	public UIEventListener listenerCancel;
	/// <summary>
	/// Stays none while the box waits; any other value ends the OpenMessageBox loop and is passed
	/// to the callback.
	/// </summary>
	eMessageBoxType btnChoice;

	public delegate eMessageBoxType CheckFunction();

	/// <summary>
	/// The OK button's absolute x in the prefab, read at Awake before any Open can move OK to x=0
	/// or ±nGap.
	/// </summary>
	int nGap;
	
	//추가적인 기능을 세팅하기 위한 델리게이트 입니다.
	//기존 방식 대신 델리게이트로 작업하면 확장에 자유로우며 각 클래스의 Function에서의 응집성이 높아집니다. [2014.08.07]
	//외부의 조건확인 함수 Setter & Getter
	public CheckFunction CheckBtnOK;
	//버튼의 텍스트 & 컬러 변화 입니다. [14. 09. 05]
	public Action<UIEventListener> UpdateBtnOK;

	/// <summary>
	/// Fetched from UIManager on first use and cached; this is null until UIManager or
	/// funcLinkScript supplies an instance.
	/// </summary>
	public static NGMessageBox Inst
	{
		get
		{
			if (instance == null)
			{
				if (UIManager.Inst.ngMessageBox != null)
				{
					instance = UIManager.Inst.ngMessageBox;
				}
			}
			return instance;
		}
	}

	void Awake()
	{
		myTransform = transform;
		
		listenerOK.onClick = OnClickOK;
		listenerCancel.onClick = OnClickCancel;

		DontDestroyOnLoad(this);

		nGap = Mathf.Abs((int)listenerOK.transform.localPosition.x);
	}

	void OnClickOK(GameObject o)
	{
		//외부 조건을 확인 합니다.[14. 08. 07]
		if (CheckBtnOK != null)
		{
                        
			// If the check returns none, the box stays open and OK can be pressed again; any other
			// value, even cancel, closes the box with that value.
			btnChoice = CheckBtnOK();
		} 
		//외부 조건이 없을때에는 기존에 동작 합니다.[14. 08. 07]
		else
		{
			btnChoice = eMessageBoxType.okey;
		}
	}

	void OnClickCancel(GameObject o)
	{
		btnChoice = eMessageBoxType.cancel;
	}

	//========================================================
	public void Open(string title, string message, eMessageBoxType type, Action<eMessageBoxType> callback = null)
	{
		Open(title, message, callback, type, new string[]{});
	}

	//버튼의 텍스트를 바꿉니다.[14. 08. 05]
	public void Open(string title, string message, Action<eMessageBoxType> callback, eMessageBoxType type, params string[] btnName)
	{
		if (UIManager.Inst.ngIntroMarketing) UIManager.Inst.ngIntroMarketing.DestroyIM();
		if (UIManager.Inst.ngInlineWeb) UIManager.Inst.ngInlineWeb.Show(false);

		//변경되지 않은 값이 유실되지 않도록 초기화 합니다.[14. 09. 05]
		UpdateBtnOK = null;
		//이전 이벤트를 무효화 시킵니다.[14. 09. 05]
		CheckBtnOK  = null;

		gameObject.SetActive(true);
		btnChoice = eMessageBoxType.none;
		labelTitle.text = title;
		labelText.text = UICore.Postposition(message);
		//신규 두개가 이상 들어올 경우 입니다.[14. 08. 05]
		if (btnName.Length == 2)
		{
			// Exactly two names override type, and any other count, including one or three, falls
			// back to the type layout.
			Vector3 v;
			v = listenerOK.gameObject.transform.localPosition;
			listenerOK.gameObject.transform.localPosition = new Vector3(nGap, v.y, v.z);
			listenerOK.gameObject.SetActive(true);
			
			// Cancel copies the OK button's y and z, so both sit on one row; with nGap 120, OK
			// goes to x=120 and Cancel to x=-120.
			v = listenerOK.gameObject.transform.localPosition;
			listenerCancel.gameObject.transform.localPosition = new Vector3(-nGap, v.y, v.z);
			listenerCancel.gameObject.SetActive(true);

			labelOK.text = btnName[0];
			labelCancel.text = btnName[1];
		}
		//기존 방식 입니다.[14. 08. 05]
		else
		{
			listenerOK.gameObject.SetActive(false);
			listenerCancel.gameObject.SetActive(false);

			switch(type)
			{
			case eMessageBoxType.okey:
			{
				Vector3 v;
				v = listenerOK.gameObject.transform.localPosition;
				listenerOK.gameObject.transform.localPosition = new Vector3(0f, v.y, v.z);
				
				listenerOK.gameObject.SetActive(true);
				listenerCancel.gameObject.SetActive(false);
				labelOK.text = StringDefine.Get(14);
			}
				break;
			case eMessageBoxType.cancel:
			{
				Vector3 v;
				v = listenerCancel.gameObject.transform.localPosition;
				listenerCancel.gameObject.transform.localPosition = new Vector3(0f, v.y, v.z);
				
				listenerOK.gameObject.SetActive(false);
				listenerCancel.gameObject.SetActive(true);
				labelCancel.text = StringDefine.Get(72);
			}
				break;
			case eMessageBoxType.okeycancel:
			{
				Vector3 v;
				v = listenerOK.gameObject.transform.localPosition;
				listenerOK.gameObject.transform.localPosition = new Vector3(nGap, v.y, v.z);
				
				listenerOK.gameObject.SetActive(true);
				
				v = listenerOK.gameObject.transform.localPosition;
				listenerCancel.gameObject.transform.localPosition = new Vector3(-nGap, v.y, v.z);
				
				listenerCancel.gameObject.SetActive(true);
				labelOK.text = StringDefine.Get(14);
				labelCancel.text = StringDefine.Get(72);
			}
				break;
			}
		}

		//btn Text 자간 Setting
		if(labelOK.text.Length == 2)
		{
			// Labels exactly two characters long get spacingX 30; every other length is reset to 0
			// because the labels carry over from the previous box.
			labelOK.spacingX = 30;
		}
		else
		{
			labelOK.spacingX = 0;
		}
		if(labelCancel.text.Length == 2)
		{
			labelCancel.spacingX = 30;
		}
		else
		{
			labelCancel.spacingX = 0;
		}

		// 새 상자가 앞의 상자를 대신한다: the earlier box's wait ends without its callback.
		StopAllCoroutines();
		StartCoroutine(OpenMessageBox(callback));
	}

	public void Close()
	{
		// Ends the box as if the visible choice were pressed: cancel while Cancel shows, otherwise
		// okey, without running CheckBtnOK.
		if (listenerCancel.gameObject.activeSelf)
		{
			btnChoice = eMessageBoxType.cancel;
		}
		else
		{
			btnChoice = eMessageBoxType.okey;
		}
	}

	/// <summary>
	/// While waiting it calls UpdateBtnOK every frame; after a choice it waits one more frame,
	/// hides the box, then passes the choice to the callback.
	/// </summary>
	IEnumerator OpenMessageBox(Action<eMessageBoxType> callback)
	{
		for (; ; )
		{
			if (btnChoice != eMessageBoxType.none)
				break;
			//버튼의 텍스트 & 컬러 변화 입니다. [14. 09. 05]
			if (UpdateBtnOK != null)
			{
				UpdateBtnOK(listenerOK);
			}
			yield return null;
		}
		yield return null;

		gameObject.SetActive(false);

		if (callback != null)
		{
			callback(btnChoice);
		}
	}

	public static void funcLinkScript(GameObject go)
	{
		// Sets the instance directly, skipping the lookup in Inst, and starts the box hidden.
		instance = go.GetComponent<NGMessageBox>();
		go.SetActive(false);
	}

	public void TutorialBtnOk()
	{		
		btnChoice = eMessageBoxType.okey;
	}
	#endregion
}
