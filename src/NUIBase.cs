/*
 * Base for panels that open after an optional delay, count down an optional display time on a
 * slider and close themselves when it runs out. Show starts the cycle, Update drives it each frame
 * while bStart is set, and subclasses hook OnOpenEvent, OnCloseEvent and TimeOverClose.
 */
using UnityEngine;
using System.Collections;

public class NUIBase : MonoBehaviour
{
	public UIPanel[] panel;
	public UISlider prob_Time;

	protected UIPanel biPanel = null;
	
	protected bool bStart = false;
	private float showDelayTime;
    private float showTime;
    private float showLeftTime;

	public virtual void Start()
	{
		// Keeps a panel already chosen by SelectPanel; otherwise takes the first entry of panel.
		foreach( UIPanel v in panel)
		{
			if( biPanel == null)
				biPanel = v;
		}
	}
	
	public virtual void Update()
	{
		if( bStart)
		{
			// 로딩이 끝났다면.. 끝나고 3. 2. 1 펑! 이런 것 같은 것들을 싱크를 맞추어 주기 위해서  쓰는 코드.
			if ( biPanel != null && biPanel.gameObject.activeSelf)
			{ // 활성화 일때만 카운트
				
				// A display time of zero skips the countdown, so the panel stays until it is
				// closed.
				if( showLeftTime > 0)
				{
					showLeftTime -= Time.deltaTime;
					if( showLeftTime > 0)
					{	
						if( prob_Time != null )
						{
							// The slider runs from 1 down to 0; for example, 2.5 of 5 seconds left
							// gives 0.5.
							prob_Time.value = showLeftTime / showTime;
						}
					}
					else
					{
						// 타임 오버.
						TimeOverClose();
					}
				}
			}
			else
			{// 디스플레이 딜레이타임
				// The delay stays below zero after it expires. A panel deactivated elsewhere while
				// bStart is set is therefore re-activated on a later frame.
				showDelayTime -= Time.deltaTime;
				if( showDelayTime < 0)
				{
					if( biPanel != null)
					{
						NGUITools.SetActive( biPanel.gameObject, true);
						OnOpenEvent();
					}
				}	
			}
		}
	}

	public bool IsShow()
	{
		return bStart;
	}
	
	public void Show( bool bShow )
	{
		Show( bShow, 0.0f, 0.0f );
	}
	
	public void Show( bool bShow, float _showTime )
	{
		Show( bShow, _showTime, 0.0f );
	}
	
	public void Show( bool bShow, float _showTime, float _showDelayTime )
	{
		if( bShow )
		{
			bStart = true;
			if(  _showDelayTime == 0.0f)
			{
				if( biPanel != null)
				{
					NGUITools.SetActive( biPanel.gameObject, true);
					OnOpenEvent();
				}
				showLeftTime = showTime = _showTime;	
			}
			else
			{
				// Show(true, 5, 2) waits 2 seconds, then shows the panel for 5 seconds.
				showDelayTime = _showDelayTime;	
				showLeftTime = showTime = _showTime;
			}
		}
		else
		{
			// Close Panel
			bStart = false;
			if( biPanel != null)
			{
				NGUITools.SetActive( biPanel.gameObject, false);
			}
			OnCloseEvent();
		}
	}
	
	protected IEnumerator Load( UIPanel _biPanel)
	{
		yield return null;
		NGUITools.SetActive( _biPanel.gameObject, false);
		float posZ = _biPanel.transform.localPosition.z;
		_biPanel.transform.localPosition = new Vector3( 0, 0, posZ);
	}
	
	public virtual void TimeOverClose()
	{
		Show( false);
	}
	
	public virtual void OnOpenEvent()
	{
	}
	
	public virtual void OnCloseEvent()
	{
	}

	public UIPanel GetPanel()
	{
		return biPanel;
	}

	public void SelectPanel( int panelIndex)
	{
		UIPanel UPanel = panel[ panelIndex];
		if( UPanel != null)
			biPanel = UPanel;
	}

	void Test( GameObject obj)
	{
	}

	public void OnBaseClose()
	{
		Show( false);
	}
}
