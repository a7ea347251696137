using UnityEngine;
using System.Collections;
#if NGUI_GAME
using GameData;
#endif

public class GameProcedure : MonoBehaviour 
{
	private GameObject currentState = null;
	public System.Type CurrentStateType = null;
	public System.Type PreStateType = null;
	
	public short wZoneID = 0;				// loading Scene 에서 사용하기 위해.
	public short wRoomID = 0;				// loading Scene 에서 사용하기 위해.
	public short sCurZoneID = 0;			// Zone ID
	public byte byZoneFloorID = 0;			// Zone Floor ID(던전같은경우 1층 2층....)
	public byte byCurZoneFloorID = 0;		// Zone Floor ID(던전같은경우 1층 2층....)
	public bool bDontClear = false;			// 같은 Zone에서 ID (즉 던전 1번에서 1층 2층 이동시 true)
	


	// 게임 중독 시간
	public float fGameAddictionTime;
	float fAddAddictionTime;


	public GameObject CurrentState
	{
		get
		{
			return currentState;
		}
	}
	
	
	public Component CurrentComponent
	{
		get
		{
			if( CurrentState == null )
			{
				return null;
			}
			
			return CurrentState.GetComponent(CurrentStateType);
		}
	}
	
	public void StartPMO()
	{
		SetState(typeof(SessionLogin));
		KakaoManager.nSessionLevel = 1;
	}
	
	/// <summary>
	/// Set next procedure state
	/// </summary>
	/// <param name="newStateType">Type of the state we want to enter</param>
	public Component SetState(System.Type newStateType)
	{
		// 게임이 끝 나면 모든걸 리셋
		if(newStateType == typeof(GameRoom))
		{
			EntityMyself oMyself = EntityMgr.Instance.GetEntityMySelf();
			
			if(oMyself != null)
			{
				if(oMyself.entityGO != null)
				{
					Event_Script oScript = oMyself.entityGO.GetComponentInChildren<Event_Script>();
					
					if(oScript)
					{
						oScript.bFireFX = true;
					}
				}
			}
			
			
		}
		StartCoroutine(UIManager.Inst.SetState( newStateType ));

        	NGStatus.s_bInitStatus = false;
        

		// 지워지지 않는 UIRoot일때만 체크하게
		if( newStateType == typeof(GameField) )
		{
			// 같은 타입이면 인스턴스 생성 스킵하지만 변수마다 초기화(GameField::Awake) 시킬 부분은 처리.
			if( currentState != null && CurrentStateType == newStateType )
			{
				GameField comp = currentState.GetComponent<GameField>();
				if( comp != null)
				{
					comp.Awake();
					GameField.bGameBattleSceneChange = false;
					GameFieldBattle.bGameBattleCameraMove = true;
					Managers.bCheckFieldArea = false;
				}

				return comp;
			}
			else
			{
				if(currentState != null)
					Destroy(currentState);
				
				PreStateType = CurrentStateType;
				CurrentStateType = newStateType;
				currentState = new GameObject(newStateType.ToString());
				currentState.transform.parent = this.gameObject.transform;
				Component newState = currentState.AddComponent(newStateType);		
				return newState;
			}
		} 
		else 
		{		
			if(currentState != null)
				Destroy(currentState);
			
			PreStateType = CurrentStateType;
			CurrentStateType = newStateType;
			currentState = new GameObject(newStateType.ToString());
			currentState.transform.parent = this.gameObject.transform;
			Component newState = currentState.AddComponent(newStateType);		
			return newState;
		}		
	}
	
	// NONCLEARZONELIST 테이블 참조하여, 클리어 할때는 클리어 안하게 하기.
	public void ZoneChange(short sZoneID, byte byZoneFloorID)
	{
		System.Type t = TableHelper.GetZoneClassType(sZoneID);

		if(t != null)
		{
			if(sCurZoneID == sZoneID)
			{
				bDontClear = true;
				
				if(byCurZoneFloorID != byZoneFloorID)
				{
					byCurZoneFloorID = byZoneFloorID;
				}
			}
			else
			{
				bDontClear = false;
				
				sCurZoneID = sZoneID;
				byCurZoneFloorID = byZoneFloorID;
				
				if(t == typeof(GameField))
				{
					// 클리어
					Managers.ClearGameFieldAreaObjLists();
				}
			}
			
			#region 비석 시나리오 (@@)
			if(sZoneID == 2)		// PMO_Home_Cemetery
			{
				if(Managers.eventMgr.m_Excuter.m_ExcuteEvent != null)
				{
					if(Managers.eventMgr.m_Excuter.m_ExcuteEvent.m_EventInfo != null)
					{
						if(Managers.eventMgr.m_Excuter.m_ExcuteEvent.m_EventInfo.dwEventIndex == 1)
						{
							if(EventMgr.AfterEventFlush != null)		// 시나리오 스톱
							{
								AssetBundleManager.Instance.LoadScene("PMO_AR_Grave");
								SetState(typeof(GameSchedule));
								return;
							}
						}
					}
				}
			}
			#endregion
			
			string strValue = TableHelper.GetSceneName(sZoneID);
			
			if(strValue != string.Empty)
			{
				if(strValue == "MyRoom")
				{
					// 이미 어딘가에서 마이룸 불러와서 Empty씬으로 Scene불러오는걸로 처리.
					if(AssetBundleManager.Instance.gameRoom != null)
					{
						AssetBundleManager.Instance.LoadScene("Empty");
						AssetBundleManager.Instance.curScene = "MyRoom";	// 리셋
					}
					else
						AssetBundleManager.Instance.LoadScene(strValue);
				}
				else
					AssetBundleManager.Instance.LoadScene(strValue);
				
				SetState(t);	
			}
		}
	}

	
	/// <summary>
	/// Return the procedure component of the specified state.
	/// </summary>
	/// <param name="szStateName">szStateName of the stae we want to get</param>
	public Component getComponent(string szStateName)
	{		
			if (CurrentState != null)
			{				
				if (CurrentState.name == szStateName )
				{
					return CurrentComponent;
				}	
			}					
		return null;
	}
	/// <summary>
	/// Called on Mono.Destroy()
	/// Destroy current state
	/// </summary>
	public void OnDestroy()
	{
		Destroy(currentState);
	}
	
	
	////////////////////////////////////////게임 중독///////////////////////////////////
	public void SetGameAddiction(int time)
	{
		StopCoroutine("AddictionMessage");
		int hour = time / 3600;
		int sec = time % 3600;
		int nStep = 3600;
		
		// 3시간부터는 30분마다: 이미 논 30분들을 세고 다음 30분까지 기다린다.
		if(hour >= 3)
		{
			nStep = 1800;
			fGameAddictionTime = hour + (sec / nStep) * .5f;
			sec %= nStep;
		}
		else if((hour - fGameAddictionTime >= 1) || (hour - fGameAddictionTime <= -1))
		{
			fGameAddictionTime = hour;
		}
		
		if(fGameAddictionTime < 3)
		{
			fAddAddictionTime = 1;
		}
		else if(fGameAddictionTime > 5)
		{
			fAddAddictionTime = .25f;
		}
		else
		{
			fAddAddictionTime = .5f;
		}
		
		StartCoroutine("AddictionMessage", nStep-sec);
	}


	// 정해준 시간마다 메세지 보여주고 다음 메세지 보여주는 시간 체크하는 코루틴
	private IEnumerator AddictionMessage(float time)
	{
		yield return new WaitForSeconds(time);
		
		fGameAddictionTime += fAddAddictionTime;
		
		if(fGameAddictionTime == 1)
		{
			if(UIManager.Inst.ngChatting != null)
				UIManager.Inst.ngChatting.SysMessage(StringDefine.Get(297));
			
			fAddAddictionTime = 1;
			StartCoroutine("AddictionMessage", 3600);
		}
		else if(fGameAddictionTime == 2)
		{
			if(UIManager.Inst.ngChatting != null)
				UIManager.Inst.ngChatting.SysMessage(StringDefine.Get(298));
			fAddAddictionTime = 1;
			StartCoroutine("AddictionMessage", 3600);
		}
		else if(fGameAddictionTime == 3)
		{
			if(UIManager.Inst.ngChatting != null)
				UIManager.Inst.ngChatting.SysMessage(StringDefine.Get(299));
			fAddAddictionTime = 0.5f;
			StartCoroutine("AddictionMessage", 1800);
		}
		else if(fGameAddictionTime < 5)
		{
			if(UIManager.Inst.ngChatting != null)
				UIManager.Inst.ngChatting.SysMessage(StringDefine.Get(300));
			fAddAddictionTime = 0.5f;
			StartCoroutine("AddictionMessage", 1800);
		}
		else if(fGameAddictionTime >= 5)
		{
			if(UIManager.Inst.ngChatting != null)
				UIManager.Inst.ngChatting.SysMessage(StringDefine.Get(301));
			fAddAddictionTime = .25f;
			StartCoroutine("AddictionMessage", 900);
		}
	}
	
	// 로그인할때 중독시간이면 로그아웃시킴
	public bool GetGameAddiction()
	{
		if(Managers.Procedure.fGameAddictionTime >= 5)
		{
			if(NGMessageBox.Inst != null)
			{
				// 닫기 만 나오게
				NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(303), NGMessageBox.eMessageBoxType.okey);
			}
			return true;
		}
		else if(Managers.Procedure.fGameAddictionTime >= 3)
		{
			if(NGMessageBox.Inst != null)
			{
				// 닫기 만 나오게
				NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(302), NGMessageBox.eMessageBoxType.okey);
			}
		}
		
		return false;
	}
}
