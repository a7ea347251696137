/*
 * Shows a VIP panel in one of two modes: an info grid that marks the player's progress through
 * every level, or a notice for a level reached, played with a looping sprite effect. Awake builds
 * the grid once from a template row. Open checks the level, registers the Esc handler with
 * UIManager and turns on the matching sub-panel. OK, the close button and Esc all hide the panel
 * and remove the Esc registration. Hiding the panel fires OnDisable, which stops the effect loop
 * and hides every effect sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using ProjectCommon;

public class NGMessageBoxVIP : MonoBehaviour
{
	#region Part 1 - Open&Close At Game Messages 
	public enum eVIPMessageType
	{
		info,
		get,
	}
	#endregion
	//---------------------------------------------------------------
	#region Part 2 - Variable 
	Transform myTransform;
	static NGMessageBoxVIP instance = null;
	
	//------------------------------
	public GameObject goVIPInfo;
	public GameObject goVIPMsgBox;
	//------------------------------
	public UILabel labelTitle;
	public UILabel labelText1;
	public UILabel labelText2;
	//------------------------------
	public UILabel labelOK;
	public UIEventListener listenerOK;
	public UIEventListener listenerClose;
	//------------------------------
	public UISpriteAnimationEx objFX;
	//------------------------------
	public UIGrid Grid;
	/// <summary>
	/// Three extra copies of objFX, created by the first OnBomb and kept for later opens.
	/// </summary>
	private UISpriteAnimationEx[] objFXCopy = new UISpriteAnimationEx[3];
	public UILabel labelRuby;

	//========================================================
	public static NGMessageBoxVIP Inst
	{
		get
		{
			if (instance == null)
			{
				if (UIManager.Inst.ngMessageBoxVIP != null)
				{
					instance = UIManager.Inst.ngMessageBoxVIP;
				}
			}
			return instance;
		}
	}

	void Awake()
	{
		myTransform = transform;
		
		listenerOK.onClick = OnClickOK;
		// The close button shares the OK handler, so both only hide the panel.
		listenerClose.onClick = OnClickOK;
		
		DontDestroyOnLoad(this);
		// Set once here because no other code in this class changes labelOK.
		labelOK.text = StringDefine.Get(14);

		SetVIPInfo();
	}

	//========================================================
	//노가다 성으로 중복되는 Title,Info 텍스트를 설정한다
	void SetVIPInfo()
	{
		//고향 CSV 수정 없이 할 수있는 짓거리를 했습니다.
 
		Transform child = Grid.transform.GetChild(0); //원본 찾기
		// The first grid child is only a template: it stays hidden, and eight clones named 1 to 8
		// are added after it. Clone i takes its title from id 2006999+i and its text from
		// 2007010+i, so clone 1 uses 2007000 and 2007011.
		child.gameObject.SetActive(false);	//원본 끄기

		//넘버링
		for (int i = 1; i <= 8; ++i)
		{
			GameObject clone;
			clone = Instantiate(child.gameObject, Vector3.zero, new Quaternion(0,0,0,1)) as GameObject;	//넘버링
			clone.name = i.ToString();
			clone.SetActive(true);
			clone.transform.parent = Grid.transform;
 
			NGMessageBoxVIPimage sc = clone.GetComponent<NGMessageBoxVIPimage>();

			if(sc != null)
			{
				sc.txtTitle.text = StringDefine.Get((2006999 + i));//"Title"
				sc.txtMsg.text = StringDefine.Get((2007010 + i));  //"Info"
			}
		}
		// Asks the grid to lay out the added children.
		Grid.repositionNow = true;
	}

	void OnDisable()
	{
		// Stops by name because OnBomb is started by name.
		StopCoroutine("OnBomb");
		if( objFX != null )
		{
			objFX.gameObject.SetActive(false);
		}

		for( int i = 0; i < objFXCopy.Length; i++ )
		{
			if(objFXCopy[i] != null)
			{
				objFXCopy[i].gameObject.SetActive(false);
			}
		}
	}

	//========================================================
	void OnClickOK(GameObject o)
	{
		gameObject.SetActive(false);
		goVIPInfo.gameObject.SetActive(false);
		goVIPMsgBox.gameObject.SetActive(false);
		
		// Passing false and null removes the Esc registration made in Open.
		UIManager.Inst.SetEscClose(UIManager.NGType.Helper, false, null);
	}

	public void EscClose()
	{
		OnClickOK(null);
	}

	//========================================================
	public void Open(eVIPMessageType type, int vipLevel)
	{
		// A level outside 0 to 8 returns with nothing shown.
		if (vipLevel < 0 || vipLevel > 8)
		{
			return;
		}

		if (type == eVIPMessageType.info)
		{
			UIManager.Inst.SetEscClose(UIManager.NGType.Helper, true, EscClose);

			gameObject.SetActive(true);
			goVIPInfo.gameObject.SetActive(true);
			goVIPMsgBox.gameObject.SetActive(false);

			labelRuby.text = string.Format(StringDefine.Get(2007008), UIManager.Inst.ngStatus.nRubyPayment);
 
			Transform child = null;
			NGMessageBoxVIPimage sc = null;
			// The inactive template at index 0 is skipped, so the clones pass their child indices
			// 1 to 8 as their level. With vipLevel 3, row 3 is white with the enabled mark; rows 1
			// and 2 are greyed and still marked; rows 4 to 8 are greyed and unmarked. Level 0
			// leaves every row greyed and unmarked.
			for(int i = 0; i < Grid.transform.childCount; i++)
			{
				child = Grid.transform.GetChild(i);
				if(child != null)
				{
					if( child.gameObject.activeSelf ) //Active 상태일때만 적용
					{
						sc = child.GetComponent<NGMessageBoxVIPimage>();
						if(sc != null)
						{
							sc.SetVIPComplete(i, vipLevel);
						}
					}
				}
			}
		}
		else if (type == eVIPMessageType.get)
		{
			UIManager.Inst.SetEscClose(UIManager.NGType.Helper, true, EscClose);

			gameObject.SetActive(true);
			goVIPInfo.gameObject.SetActive(false);
			goVIPMsgBox.gameObject.SetActive(true);

			labelTitle.text = StringDefine.Get(2007009);
			string str = string.Format(StringDefine.Get(2007022), vipLevel);
			labelText1.text = string.Format(StringDefine.Get(2007010), str);
			// The same id the grid uses for this level's row text.
			labelText2.text = StringDefine.Get(2007010 + vipLevel);
			
			// Stopping first means a second open does not leave two effect loops running.
			StopCoroutine("OnBomb");
			StartCoroutine("OnBomb");
		}
	}

	IEnumerator OnBomb()
	{
		//property 설정이 종료되고 FX 재생
		yield return null;

		if( objFXCopy[0] == null )
		{
			// Each copy is placed at a fixed position, then parented under this panel and given
			// its own tint.
			objFXCopy[0] = Instantiate(objFX, new Vector3( 280f, 120f, -1f ), Quaternion.Euler( 0, 0, 0 )) as UISpriteAnimationEx;
			objFXCopy[0].transform.parent = transform;
			objFXCopy[0].GetComponent<UISprite>().color = new Color( 0f, 0.68f, 0.36f );
			
		}
		
		if( objFXCopy[1] == null )
		{
			objFXCopy[1] = Instantiate(objFX, new Vector3(350, -220f, -1 ), Quaternion.Euler( 0, 0, 0 )) as UISpriteAnimationEx;
			objFXCopy[1].transform.parent = transform;
			objFXCopy[1].GetComponent<UISprite>().color = new Color( 1, 0.85f, 0.34f );
		}
		
		if( objFXCopy[2] == null )
		{
			objFXCopy[2] = Instantiate(objFX, new Vector3(-400, 170, -1 ), Quaternion.Euler( 0, 0, 0 )) as UISpriteAnimationEx;
			objFXCopy[2].transform.parent = transform;
			objFXCopy[2].GetComponent<UISprite>().color = new Color( 0.98f, 0.21f, 1 );
		}
		
		//FX
		//============
		while (true)
		{
			{
				// Plays the original, then each copy after 0.6, 0.4 and 0.4 seconds, and waits 0.5
				// seconds before repeating, so one round takes 1.9 seconds. The loop runs until
				// OnDisable or the next notice stops it. Reset restarts each animation, and
				// CompleteAniHide hides it when it finishes.
				objFX.gameObject.SetActive(true);
				objFX.Reset();
				objFX.OnComplete = CompleteAniHide;
			}
			yield return new WaitForSeconds(0.6f);

			{
				objFXCopy[0].gameObject.SetActive(true);
				objFXCopy[0].Reset();
				objFXCopy[0].OnComplete = CompleteAniHide;
			}
			yield return new WaitForSeconds(0.4f);

			{
				objFXCopy[1].gameObject.SetActive(true);
				objFXCopy[1].Reset();
				objFXCopy[1].OnComplete = CompleteAniHide;
			}
			yield return new WaitForSeconds(0.4f);

			{
				objFXCopy[2].gameObject.SetActive(true);
				objFXCopy[2].Reset();
				objFXCopy[2].OnComplete = CompleteAniHide;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	void CompleteAniHide(UISpriteAnimationEx ani)
	{
		ani.gameObject.SetActive(false);
	}
	
	#endregion
}
