/*
 * Field-screen menu bar. Each OnMenuN handler plays the click sound and then returns early for
 * blocking states such as auto schedule, event mode, tutorial 10 or an active tent. The goMenus
 * slots are addressed by index: 0, 1, 2, 4 and 6 appear in manual play and 5 in auto play, and
 * slot 1 is also switched by the tent state. Start sets the auto-play layout if needed and begins
 * a repeating check that shows the bar again while it is hidden.
 */
using UnityEngine;

public class NGFieldMenu : MonoBehaviour
{
	[HideInInspector]
	public bool bReConnect;

	/// <summary>
	/// SetIcon_AutoPlay and TentToggle use fixed indices, so the inspector order of these seven
	/// objects matters.
	/// </summary>
	public GameObject[] goMenus = new GameObject[7];

	private void Start()
	{
		if (EntityMyself.bAutoSchedule)
		{
			UIManager.Inst.ngFieldMenu.SetIcon_AutoPlay(true);
		}
		// The check first runs after 5 seconds and then every 2 seconds. It returns at once while
		// the bar is active.
		base.InvokeRepeating("InvokeActiveFullMode", 5f, 2f);
	}

	public void OnMenu1()
	{
		Managers.Audio.PushButtonSnd();
		if (EntityMyself.bAutoSchedule || Managers.eventMgr.IsEventMode())
		{
			return;
		}
		if (EntityMgr.Instance.TargetEntity != null)
		{
			return;
		}
		if (Managers.FamilyData.IsTutorial(10))
		{
			return;
		}
		if (Managers.eventMgr.FieldEventCheck())
		{
			return;
		}
		if (GameField.IsTentActive)
		{
			return;
		}
		// A tent is offered only when _curRemainTime is above 24 and RemainDate is positive, for
		// example 30 and 1. Confirming runs GameField.funcMakeTent; otherwise informational boxes
		// are opened instead.
		if (Managers.evnMgr._curRemainTime > 24f && Managers.evnMgr.RemainDate > 0)
		{
			Event_Script.DialogStart();
			GameField.EnableActionState(0);
			UIManager.Inst.ngMessageBox.Open(string.Empty, StringDefine.Get(3002), NGMessageBox.eMessageBoxType.okeycancel, GameField.funcMakeTent);
			return;
		}
		UIManager.Inst.ngMessageBox.Open(string.Empty, StringDefine.Get(3003), NGMessageBox.eMessageBoxType.okey, null);
		UIManager.Inst.ngMessageBox.Open(string.Empty, StringDefine.Get(93), NGMessageBox.eMessageBoxType.okey, null);
	}

	public void OnMenu2()
	{
		Managers.Audio.PushButtonSnd();
		if (GameField.IsTentActive)
		{
			return;
		}
		if (Managers.eventMgr.IsEventMode() || EntityMyself.bAutoSchedule)
		{
			return;
		}
		if (Managers.FamilyData.IsTutorial(10))
		{
			return;
		}
		GameField.ReturnHomeMessage();
	}

	public void OnMenu3()
	{
		Managers.Audio.PushButtonSnd();
		if (Managers.eventMgr.IsEventMode())
		{
			return;
		}
		if (Managers.FamilyData.IsTutorial(10))
		{
			return;
		}
		UIManager.Inst.ngStorage.Show(true);
	}

	public void OnMenu4()
	{
		Managers.Audio.PushButtonSnd();
		if (GameField.IsTentActive)
		{
			// Clears the tent flag, then syncs menu slot 1's button with it.
			GameField.IsTentActive = false;
		}
		this.TentToggle(GameField.IsTentActive);
	}

	public void OnMenu5()
	{
		Managers.Audio.PushButtonSnd();
		if (this.bReConnect)
		{
			return;
		}
		if (Managers.FamilyData.IsTutorial(10))
		{
			return;
		}
		if (Managers.eventMgr.IsEventMode())
		{
			return;
		}
		if (GameField.IsTentActive)
		{
			return;
		}
		EntityMgr.Instance.ClearInput();
		if (UIManager.Inst.ngMinimap == null)
		{
			// Integer division keeps the zone group, so 10234 gives 10. Only groups 10 and 11 load
			// a minimap, and the press that starts the load does not show it.
			int nZoneGroup = Managers.Procedure.sCurZoneID / 1000;
			if (nZoneGroup == 10 || nZoneGroup == 11)
			{
				// isLoading stops repeated presses from queuing a second load while the first is
				// still pending.
				if (!NGMinimap.isLoading)
				{
					NGMinimap.isLoading = true;
					UIManager.Inst.LoadFromPreLoad("Minimap");
				}
			}
			return;
		}
		UIManager.Inst.ngMinimap.Show(true);
	}

	public void OnMenu6()
	{
		Managers.Audio.PushButtonSnd();
		// Leaving auto play has no gate checks. It restores the manual layout, ends the schedule
		// and clears any minimap selection.
		UIManager.Inst.ngFieldMenu.SetIcon_AutoPlay(false);
		EntityMyself entityMySelf = EntityMgr.Instance.GetEntityMySelf();
		if (entityMySelf != null)
		{
			entityMySelf.AutoScheduleEnd();
		}
		if (UIManager.Inst.ngMinimap != null)
		{
			UIManager.Inst.ngMinimap.UnSelectAllIcon();
		}
	}

	public void OnMenu7()
	{
		Managers.Audio.PushButtonSnd();
		UIManager.Inst.ngHelper.ShowHelp(Managers.Procedure.sCurZoneID);
	}

	public void TentToggle(bool bTent)
	{
		if (this.goMenus[1])
		{
			UIButton component = this.goMenus[1].GetComponent<UIButton>();
			if (component)
			{
				// Menu slot 1's button is disabled while bTent is true.
				UIManager.SetBtnEnable(component, !bTent, true);
			}
		}
	}

	public void SetIcon_AutoPlay(bool bAuto)
	{
		this.goMenus[0].SetActive(!bAuto);
		this.goMenus[1].SetActive(!bAuto);
		this.goMenus[2].SetActive(!bAuto);
		this.goMenus[4].SetActive(!bAuto);
		this.goMenus[6].SetActive(!bAuto);
		this.goMenus[5].SetActive(bAuto);
	}

	private void InvokeActiveFullMode()
	{
		if (base.gameObject.activeSelf)
		{
			return;
		}
		// The bar reappears only in the GameField state, with no dialog open, the send button
		// hidden and full mode not deactivating the FieldMenu.
		if (!(Managers.Procedure.CurrentStateType == typeof(GameField)) || Managers.uiDialog.active)
		{
			return;
		}
		if (UIManager.Inst.ngSendButton.gameObject.activeSelf)
		{
			return;
		}
		if (UIManager.Inst.isFullModeDeactive(UIManager.NGType.FieldMenu))
		{
			return;
		}
		base.gameObject.SetActive(true);
	}
}
