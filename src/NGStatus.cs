/*
 * Drives a top-of-screen status panel whose content depends on the current game state: calendar,
 * currency and acting-power counters, a column of up to seven stat bars, and a pair of
 * required-ability sliders. SetState is called on each state change; it shows or hides sub-panels
 * and clears row labels. Update then refreshes the calendar labels every frame and calls
 * UpdateStats on a 0.3 or 0.5 second (timeScale-adjusted) timer, which rebuilds the bars through
 * UpdateMyStats and the AddOtherData family. Schedule and rest flows hand in UIAbility lists that
 * DailyAccrue and DailyAccureRest advance one step per tick. Button handlers share the same guards
 * on input, tutorial and state before opening other UI.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The component is reached both through its own fields and through UIManager.Inst.ngStatus.
/// Several members are static and shared by every instance: s_bInitStatus, s_bRestMode, heightGap,
/// the acting-power values and the name tables.
/// </summary>
public class NGStatus : MonoBehaviour {
    /// <summary>
    /// False while a fresh data set is being shown for the first time. AddOtherData only animates a
    /// changed value with a delta popup once this is true. UpdateMyStats sets it at the end of each
    /// pass, and SetScheduleData and StartRestEvent clear it.
    /// </summary>
    public static bool s_bInitStatus = false;
    /// <summary>
    /// Set by SetRestData. While true, the GameRoom branch of UpdateMyStats hides the back button,
    /// and it returns early when no rest days are running.
    /// </summary>
    public static bool s_bRestMode = false;

	public const int MaxSec = 300;

	/// <summary>
	/// Each member indexes the uiLabel array, and Max sizes it. New entries must go before Max, and
	/// the inspector array must be filled in the same order.
	/// </summary>
	public enum Label
	{
		CalendarAge = 0,			// 플레이어 나이
		CalendarMonthNum,			// 월숫자
		CalendarDay,
		CalendarWeek,
		StatusRank_name,
		StatusRank_userName,
		StatusStar_name,
		StatusGold_text,
		StatusRuby_text,
		StatusTiarra_count,
		OtherBodyText,
		OtherBodyTypeLabel,
		OtherBodyTypeText,
		FieldName,
		FieldZone,
		CalendarMonth,
        CalendarAgeMonth,
		Max,
	}

    [System.Serializable]
    public class OtherData
    {
        public GameObject go;
        public UISlider bar;
        public UISlider mark;
        public UILabel delta;
        public UILabel label;
        public UILabel value;
    }
	
	/// <summary>
	/// Indexed by the Label enum. SetCalendar also uses the raw indices 0 and 1, which are
	/// CalendarAge and CalendarMonthNum.
	/// </summary>
	public UILabel[] uiLabel = new UILabel[(int)Label.Max];
	public UILabel labelTiarraTime;
    public UISprite uiGrade;
    public UISprite spriteSeason;

	/// <summary>
	/// Computed in SetState as the panel's local y minus 360.
	/// </summary>
	public static float heightGap = 0f;
    /// <summary>
    /// Indexed by DayOfWeek cast to int, where Sunday is 0, so the order must start with Sunday.
    /// </summary>
    public static string[] strDayOfWeek = new string[]{"Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat"};		//길이 7
	/// <summary>
	/// Indexed by month minus one, so January maps to element 0.
	/// </summary>
	public static string[] strMonthEng = new string[]{"Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"};
	public static string strVIPLevel = "MUI_vipIcon0";
    public GameObject goRoomInfo;
    public GameObject goStatus2;
    public GameObject goOther2;
    public GameObject goFieldInfo;
	public TweenScale dayScale;
	public GameObject goMail;
	public GameObject goMailOn;
	public GameObject goBack;
    public GameObject goLeftButtons;
	public PanelConversation conversationBubble;

    public GameObject goStatusFriend;
    public GameObject goStatusMy;

    /// <summary>
    /// Inspector templates only. Awake clones them into copyReqAbility and hides these originals,
    /// and all later code talks to the clones.
    /// </summary>
    public StatusSliderInfo[] reqAbility = new StatusSliderInfo[2];			// 좌상단 요구 능력치 상태
    /// <summary>
    /// Number of rest days still to play. While it is above zero, UpdateMyStats draws the rest list
    /// and CalendarButton does nothing. DailyAccureRest counts it down.
    /// </summary>
    int restDay = 0;
	/// <summary>
	/// Holds the count from SetRestData until StartRestEvent copies it into restDay.
	/// </summary>
	int savedRestDay = 0;
	/// <summary>
	/// Gold accumulator set by SetScheduleData. DailyAccrue adds its daily delta to the family
	/// gold.
	/// </summary>
	UIAbility Gold;
    /// <summary>
    /// The fields hold references to the lists passed to SetScheduleData and SetRestData, not
    /// copies, so ClearRestData empties the caller's lists too.
    /// </summary>
    List<UIAbility> listAbility = new List<UIAbility>();
    List<UIAbility> savedListAbility = new List<UIAbility>();

    public UnityEngine.GameObject CalendarObj;
    public UnityEngine.GameObject InfinityObj;
    /// <summary>
    /// Set true by AddOtherData when a value changes with animation. The GameSchedule branch resets
    /// it each pass, and it is needed before a "Max" popup is shown.
    /// </summary>
    bool bStatModify = false;

    public GameObject goVIP;
    public GameObject goVIPFx;
    int nVIPLevel = 0;

    public int nRubyConsume = 0;        // vip 계산을 얻은 값
    public int nRubyPayment = 0;        // vip 계산을 얻은 값

	/// <summary>
	/// Each template is cloned under the same parent at the same local position, then hidden, so
	/// the clone appears in its place. The 2-second repeat of InvokeActiveFullMode starts 5 seconds
	/// after Awake.
	/// </summary>
	void Awake()
	{
        if (reqAbility[0])
        {
            copyReqAbility[0] = Instantiate(reqAbility[0]) as StatusSliderInfo;
            copyReqAbility[0].transform.parent = reqAbility[0].transform.parent;
            copyReqAbility[0].transform.localPosition = reqAbility[0].transform.localPosition;
            reqAbility[0].gameObject.SetActive(false);
        }
        if (reqAbility[1])
        {
            copyReqAbility[1] = Instantiate(reqAbility[1]) as StatusSliderInfo;
            copyReqAbility[1].transform.parent = reqAbility[1].transform.parent;
            copyReqAbility[1].transform.localPosition = reqAbility[1].transform.localPosition;
            reqAbility[1].gameObject.SetActive(false);
        }

        // Uses a string name, so renaming InvokeActiveFullMode silently stops the repeat.
        InvokeRepeating("InvokeActiveFullMode", 5f, 2f);
	}

	/// <summary>
	/// The panel is shown only for these seven state types; any other type hides it and returns.
	/// Sub-panels are reset to hidden first and then turned on per state, so no state leaves an
	/// earlier state's panel visible.
	/// </summary>
	public void SetState(Type newState)
	{
		if (newState != typeof(GameRoom)
			&& newState != typeof(GameBattle)
			&& newState != typeof(GameFestival)
			&& newState != typeof(GameField)
			&& newState != typeof(GameFieldBattle)
			&& newState != typeof(GameHouse)
			&& newState != typeof(GameSchedule))
		{
			gameObject.SetActive(false);
		    return;
		}
		gameObject.SetActive(true);
        
		goRoomInfo.SetActive(false);
		goFieldInfo.SetActive(false);
        goStatusFriend.gameObject.SetActive(false);
        goStatusMy.gameObject.SetActive(true);
        // copyReqAbility is filled in Awake, so SetState must run after Awake.
        copyReqAbility[0].gameObject.SetActive(false);
        copyReqAbility[1].gameObject.SetActive(false);
        if (newState == typeof(GameRoom))
        {
            goRoomInfo.SetActive(true);
        }

		if (newState == typeof(GameField))
		{
			goFieldInfo.SetActive(true);
		}
		
		if (newState == typeof(GameRoom))
		{
            // goMailOn is only switched on here. Turning it off is left to the mail count check in
            // UpdateMyStats.
            goMail.SetActive(true);
            if (UIManager.Inst.ngMail != null)
            {
                if (UIManager.Inst.ngMail.mailCount > 0)
                {
                    goMailOn.SetActive(true);
                }
            }
            conversationBubble.Show(true);
            if (UIManager.Inst.ngHelpOut)
            {
                UIManager.Inst.ngHelpOut.gameObject.SetActive(true);
                UIManager.Inst.ngHelpOut.SetFriendRoom(false);
            }
        }
		else
		{
			goMail.SetActive(false);
			conversationBubble.Show(false);
            if (UIManager.Inst.ngHelpOut)
            {
                UIManager.Inst.ngHelpOut.gameObject.SetActive(false);
            }
        }
        // Battle, field and field-battle states set the buff panel's armor flag, and all other
        // shown states clear it, before the buff panel refreshes.
        if (newState == typeof(GameBattle) || newState == typeof(GameField) || newState == typeof(GameFieldBattle))
        {
            UIManager.Inst.ngBuff.bIsArmor = true;
        }
        else
        {
            UIManager.Inst.ngBuff.bIsArmor = false;
        }
        UIManager.Inst.ngBuff.Refresh();   
		
		if (newState != typeof(GameRoom))
		{
			goBack.SetActive(false);
		}
		
		// The SwitchActive component is added only once, on the first SetState call. Later calls
		// find it and keep its first target.
		if (goBack.GetComponent<SwitchActive>() == null)
		{
			SwitchActive switchActive = goBack.AddComponent<SwitchActive>();
			switchActive.goDeactivate = UIManager.Inst.ngRoomMenu.menuQuest.go;
		}
        if (UIManager.Inst.ngChatting)
        {
            UIManager.Inst.ngChatting.SetState(newState);
        }
        // Clearing each row label makes the label comparison in AddOtherData fail on the next
        // pass. That forces the label and value to be rewritten for the new state instead of
        // keeping a stale row.
        foreach (OtherData od in otherData)
        {
            od.label.text = string.Empty;
        }
        SetScheduleClear();                 //아이가 바뀌었으니 왼쪽 상태창을 다시 그리야 한다.
        SetCalendar();

        // Reassigned on every SetState, so the click handler is replaced, not stacked.
        UIEventListener.Get(CalendarObj).onClick = CalendarButton;

        heightGap = UIManager.Inst.ngStatus.gameObject.transform.localPosition.y - 360;       // 상태 보드가 짝일때와 안짝일때 차이는 1080기준 360 일때
    }

	/// <summary>
	/// Called from UpdateStats on each timer tick. It refreshes the rank, name and currencies, then
	/// fills stat rows from index 0 according to the state name. Any rows left unused are hidden at
	/// the end, so the column never shows leftovers from an earlier pass.
	/// </summary>
	public void UpdateMyStats()
	{
		string gradeSpriteName = "MUI_markfamily0" + (int)Managers.FamilyData.FamilyRank;
        if (uiGrade != null)
        {
            if (uiGrade.spriteName != gradeSpriteName)
            {
                uiGrade.spriteName = gradeSpriteName;
            }
        }
		uiLabel[(int)Label.StatusRank_name].text = Managers.FriendsData.GetStringGrade(Managers.FamilyData.FamilyRank);
		
		uiLabel[(int)Label.StatusRank_userName].text = Managers.FamilyData.child.name;
		uiLabel[(int)Label.StatusStar_name].text = Managers.FamilyData.child.HoroscopeName();
		
		// The custom format groups thousands and keeps a single zero, so 1234567 becomes
		// "1,234,567" and 0 becomes "0". Comparing with the text first means the scale pulse plays
		// only when the value changes.
		string temp = string.Format("{0:###,###,##0}", Managers.FamilyData.gold);
		if (uiLabel[(int)Label.StatusGold_text].text != temp)
		{
			uiLabel[(int)Label.StatusGold_text].text = temp;
			PlayScale(uiLabel[(int)Label.StatusGold_text].gameObject);
		}

		temp = string.Format("{0:###,###,##0}", Managers.FamilyData.ruby);
		if (uiLabel[(int)Label.StatusRuby_text].text != temp)
		{
			uiLabel[(int)Label.StatusRuby_text].text = temp;
			PlayScale(uiLabel[(int)Label.StatusRuby_text].gameObject);
		}

		UpdateActingPower(uiLabel[(int)Label.StatusTiarra_count], labelTiarraTime);
        int nIndex = 0;

        // The switch matches on the state's name string, while SetState compares types, so the
        // case labels must match the state object names exactly.
        string strName = Managers.Procedure.CurrentState.name;
        switch (strName)
        {
            case ("GameRoom"):                  // 하우스
                if (UIManager.Inst.ngMail)
                {
                    int mailCount = UIManager.Inst.ngMail.mailCount;
                    if (mailCount == 0)
                    {
                        goMailOn.SetActive(false);
                    }
                    else
                    {
                        if (!goMailOn.activeSelf)
                        {
                            goMailOn.SetActive(true);
                        }
                    }
                }
                if (!s_bRestMode)
                {
                    // The back button shows only once an ending index is set and rest mode is off.
                    goBack.SetActive(Managers.FamilyData.dwEndingIndex > 0);
                }
                else
                {
                    goBack.SetActive(false);
                }

				// Ability 73 is scaled by 0.01 and ability 74 by 0.001, and both are truncated to
				// whole numbers for the "Cm" and "Kg" text. A missing ability counts as 0.
				float fHeigth = (Managers.FamilyData.child.ability.GetAbility(73) ?? 0) * 0.01f;
				float fWeigth = (Managers.FamilyData.child.ability.GetAbility(74) ?? 0) * 0.001f;
				uiLabel[(int)Label.OtherBodyText].text = (int)fHeigth + "Cm ";
				uiLabel[(int)Label.OtherBodyText].text += (int)fWeigth + "Kg";

				string ret = Managers.FamilyData.child.BodyType();
				// Color, loop style and pulse change only when the body-type text changes. The
				// style is Loop for string 215 and Once otherwise, so that label keeps pulsing.
				if (uiLabel[(int)Label.OtherBodyTypeLabel].text != ret)
				{
					uiLabel[(int)Label.OtherBodyTypeLabel].text = ret;
					if (ret == StringDefine.Get(213)) // "마름"
					{
						uiLabel[(int)Label.OtherBodyTypeLabel].color = UICommon.Color(255, 247, 0, 255);
					}
					else if (ret == StringDefine.Get(215)) // "비만"
					{
						uiLabel[(int)Label.OtherBodyTypeLabel].color = UICommon.Color(255, 0, 0, 255);
					}
					else
					{
						uiLabel[(int)Label.OtherBodyTypeLabel].color = Color.white;
					}
					TweenerStyle(uiLabel[(int)Label.OtherBodyTypeLabel].gameObject, ret == StringDefine.Get(215) ? UITweener.Style.Loop : UITweener.Style.Once); // "비만")
					PlayScale(uiLabel[(int)Label.OtherBodyTypeLabel].gameObject);
				}
				
				uiLabel[(int)Label.OtherBodyTypeText].text = Managers.FamilyData.child.GetDietType();
				
                // During rest days the saved rest list is drawn instead of the normal rows.
                // Ability 74 is forced to its live scaled value with a zero delta, rather than the
                // accumulated step value.
                if (restDay > 0)		// 휴식모드일 경우에 
				{
					foreach (UIAbility uiability in listAbility)
					{
						if (uiability.byAbilityType == 74)
						{
							uiability.value = (Managers.FamilyData.child.ability.GetAbility(74) ?? 0) * 0.001f;
							uiability.delta = 0;
						}
                        AddOtherAbilityData(ref nIndex, uiability.name, (int)(uiability.value + uiability.delta), uiability.byAbilityType, UICommon.Color(218, 67, 72, 255));
					}
				}
				// When rest days have finished but s_bRestMode is still true, this returns before
				// the loop that hides unused rows, so s_bInitStatus is not set on that pass
				// either.
				if (restDay == 0)									// 쉴때는 계산할 필요가 없다.
				{
                    if (s_bRestMode)
                    {
                        return;
                    }
					// 질병, 습관 등
					
					if (Managers.FamilyData.child.ability.GetAbility(10) != null)
					{
						short n = (short)(Managers.FamilyData.child.ability.GetAbility(10) ?? 0);
						AddOtherAbilityData(ref nIndex, StringDefine.Get(10010), n, 10, UICommon.Color(255, 139, 82, 255));

						short sLimitMaxHP = (short)(Managers.FamilyData.child.ability.GetAbility(1) ?? 0);		// 최대 체력
						AddOtherData(ref nIndex, StringDefine.Get(10001), sLimitMaxHP, sLimitMaxHP * 0.001f, UICommon.Color(255, 139, 82, 255));  // "HP : %d"
						if (Managers.FamilyData.child.curDate.Day == 1)
						{
							short nHPRec = (short)(Managers.FamilyData.child.ability.GetAbility(75) ?? 0);		// 체력회복
							AddOtherData(ref nIndex, StringDefine.Get(233), nHPRec, nHPRec * 0.001f, UICommon.Color(255, 139, 82, 255));		// "체력회복 : %d"
							short nMedicine = (short)(Managers.FamilyData.child.ability.GetAbility(28) ?? 0);		// 약효과
							AddOtherData(ref nIndex, StringDefine.Get(219), nMedicine, nMedicine * 0.001f, UICommon.Color(255, 139, 82, 255));	// "약효과 : %d"
						}
					}
					// Disease, misdeed and love rows appear only for non-zero values, so the
					// number of rows varies from pass to pass.
					int n2 = Managers.FamilyData.child.Disease;									// 질병
					if (n2 != 0)
					{
						AddOtherData(ref nIndex, StringDefine.Get(216), n2, n2 * 0.001f, UICommon.Color(255, 139, 82, 255));	// "질병 : %d"
					}
					int n3 = Managers.FamilyData.child.Misdeed;									// 나쁜습관
					if (n3 != 0)
					{
						AddOtherData(ref nIndex, StringDefine.Get(217), n3, n3 * 0.001f, UICommon.Color(255, 139, 82, 255));	// "나쁜습관 : %d"
					}
					int n4 = Managers.FamilyData.child.Love;									// 사랑의 고통
					if (n4 != 0)
					{
						AddOtherData(ref nIndex, StringDefine.Get(221), n4, n4 * .001f, UICommon.Color(255, 139, 82, 255));	// "사랑의고통 : %d"
					}
				}
                break;

			case ("GameField") :				// 필드
				GameTableStruct.ZONE_TABLE zone;
				// If the current zone is missing from the table, the field name labels keep their
				// previous text.
				if (Managers.table.m_tbl_Zone.TryGetValue(Managers.Procedure.sCurZoneID, out zone))
				{
					uiLabel[(int)Label.FieldName].text = zone.szMapMini;
					uiLabel[(int)Label.FieldZone].text = zone.szLoadingImage;
				}
				// The fill is the current value over the larger of the maximum and the current
				// value, with negatives clamped to 0. For example, 30 of 120 gives 0.25, and 150
				// of 120 gives 1.0.
				AddOtherData(ref nIndex, "HP", Managers.FamilyData.child.dwHP, 
                    Mathf.Max(0f, Managers.FamilyData.child.dwHP) / Mathf.Max((float)Managers.FamilyData.child.dwMaxHP, Managers.FamilyData.child.dwHP), 
                    UICommon.Color(218, 67, 72, 255));
				AddOtherData(ref nIndex, "MP", Managers.FamilyData.child.dwMP, 
                    Mathf.Max(0f, Managers.FamilyData.child.dwMP) / Mathf.Max((float)Managers.FamilyData.child.dwMaxMP, Managers.FamilyData.child.dwMP), 
                    UICommon.Color(38, 137, 193, 255));
				// The row value is an empty string, so the integer parse in AddOtherData fails and
				// no delta popup plays for this row.
				AddOtherData(ref nIndex, string.Format(StringDefine.Get(142), Managers.evnMgr.RemainDate),
                    string.Empty, Managers.evnMgr._curRemainTime / Managers.evnMgr.MxaTime, UICommon.Color(255, 139, 82, 255), false);
				if (Managers.FamilyData.child.ability.GetAbility(8) != null)
				{
					short n = (short)(Managers.FamilyData.child.ability.GetAbility(8) ?? 0);
					AddOtherData(ref nIndex, StringDefine.Get(10008), n, n * 0.001f, UICommon.Color(255, 139, 82, 255));
				}
                break;

            case ("GameBattle"):                        // 아레나
            case ("GameFieldBattle"):
                // DrawBattleHP_MP restarts at row 0 and fills all seven rows.
                DrawBattleHP_MP(ref nIndex);
                    break;

            // Each schedule stat is drawn as a row. Its current value (value plus delta) is also
            // pushed to whichever required-ability slider tracks the same ability type. A slider
            // that matched no stat in the list is refreshed through UpdataAbility instead.
            case ("GameSchedule"):                      // 스케줄
                copyReqAbility[0].bUpdata = false;
                copyReqAbility[1].bUpdata = false;
                foreach (UIAbility udata in listAbility)
                {
                    AddOtherAbilityData(ref nIndex, udata.name, (int)(udata.value + udata.delta), udata.byAbilityType, UICommon.Color(218, 67, 72, 255));
                    
                    if (copyReqAbility[0].nAbilityType == udata.byAbilityType)
                    {
                        copyReqAbility[0].UpdataValue((int)(udata.value + udata.delta));
                        copyReqAbility[0].bUpdata = true;
                    }
                    if (copyReqAbility[1].nAbilityType == udata.byAbilityType)
                    {
                        copyReqAbility[1].UpdataValue((int)(udata.value + udata.delta));
                        copyReqAbility[1].bUpdata = true;
                    }
                }
                // Reset after the loop so a "Max" popup needs a fresh change on a later pass.
                bStatModify = false;
                if (!copyReqAbility[0].bUpdata)
                {
                    copyReqAbility[0].UpdataAbility();
                }
                if (!copyReqAbility[1].bUpdata)
                {
                    copyReqAbility[1].UpdataAbility();
                }
                break;
            case ("GameFestival"):                      // 페스티벌
                // Battle bars are drawn during a festival only while a scene object named
                // "GameBattle" exists.
                if (GameObject.Find("GameBattle") != null)
                {
                    DrawBattleHP_MP(ref nIndex);
                }
                break;
        }
        s_bInitStatus = true;
        // Hides every row from the first unused index up to the fixed count of seven that matches
        // otherData.
        for (int i = nIndex; i < 7; i++)
        {
            otherData[i].go.SetActive(false);
        }

    }

    /// <summary>
    /// Fills the player's HP, MP and FP rows, a blank row, then the monster's three rows, seven
    /// rows in all. The ref index is reset to 0 so these rows always start at the top. It returns
    /// without drawing when either side's data is missing, or when the player's view HP and max HP
    /// are both 0.
    /// </summary>
    void DrawBattleHP_MP(ref int i)
    {
        if (NGBattle.Inst.userData[NGBattle.PLAYER] == null || NGBattle.Inst.userData[NGBattle.MONSTER] == null)
        {
            return;
        }
        // 체력, 마나 중 하나라도 선언이 되지 않았으면 NGBattle 화면이 아니므로, 그리지 않는다.
        if (NGBattle.Inst.userData[NGBattle.PLAYER].viewHP == 0 && NGBattle.Inst.userData[NGBattle.PLAYER].maxHP == 0)
        {
            return;
        }
        i = 0;
        AddOtherData(ref i, "HP", NGBattle.Inst.userData[NGBattle.PLAYER].viewHP,
                 Mathf.Max(0f, NGBattle.Inst.userData[NGBattle.PLAYER].viewHP) / Mathf.Max((float)NGBattle.Inst.userData[NGBattle.PLAYER].maxHP, NGBattle.Inst.userData[NGBattle.PLAYER].viewHP),
                 UICommon.Color(218, 67, 72, 255));
        AddOtherData(ref i, "MP", NGBattle.Inst.userData[NGBattle.PLAYER].viewMP,
                 Mathf.Max(0f, NGBattle.Inst.userData[NGBattle.PLAYER].viewMP) / Mathf.Max((float)NGBattle.Inst.userData[NGBattle.PLAYER].maxMP, NGBattle.Inst.userData[NGBattle.PLAYER].viewMP),
                 UICommon.Color(38, 137, 193, 255));
        AddOtherData(ref i, "FP", NGBattle.Inst.userData[NGBattle.PLAYER].viewFighting,
                 Mathf.Max(0f, NGBattle.Inst.userData[NGBattle.PLAYER].viewFighting) / Mathf.Max((float)NGBattle.Inst.userData[NGBattle.PLAYER].viewFighting, NGBattle.Inst.userData[NGBattle.PLAYER].viewFighting),
                 UICommon.Color(255, 139, 82, 255));

        // An empty label makes AddOtherData hide this row and advance, which leaves a gap between
        // the two groups.
        AddOtherData(ref i, string.Empty, 0, 0, Color.white);
        AddOtherData(ref i, "HP", NGBattle.Inst.userData[NGBattle.MONSTER].viewHP,
                 Mathf.Max(0f, NGBattle.Inst.userData[NGBattle.MONSTER].viewHP) / Mathf.Max((float)NGBattle.Inst.userData[NGBattle.MONSTER].maxHP, NGBattle.Inst.userData[NGBattle.MONSTER].viewHP),
                 UICommon.Color(218, 67, 72, 255));
        AddOtherData(ref i, "MP", NGBattle.Inst.userData[NGBattle.MONSTER].viewMP,
                 Mathf.Max(0f, NGBattle.Inst.userData[NGBattle.MONSTER].viewMP) / Mathf.Max((float)NGBattle.Inst.userData[NGBattle.MONSTER].maxMP, NGBattle.Inst.userData[NGBattle.MONSTER].viewMP),
                 UICommon.Color(38, 137, 193, 255));
        AddOtherData(ref i, "FP", NGBattle.Inst.userData[NGBattle.MONSTER].viewFighting,
                 Mathf.Max(0f, NGBattle.Inst.userData[NGBattle.MONSTER].viewFighting) / Mathf.Max((float)NGBattle.Inst.userData[NGBattle.MONSTER].viewFighting, NGBattle.Inst.userData[NGBattle.MONSTER].viewFighting),
                 UICommon.Color(255, 139, 82, 255));

    }

    /// <summary>
    /// Only ability types 11 through 26 are checked. Such a stat counts as maxed when its base
    /// value reaches the family rank's ability maximum plus that ability's limit. It returns false
    /// when the rank has no family table entry.
    /// </summary>
    bool IsMaxStat(int abilityType)
    {
        GameTableStruct.PMO_FAMILY_TABLE familyTable;
        if (abilityType >= 11 && abilityType <= 26)
        {
            if (Managers.table.m_tbl_Family.TryGetValue(Managers.FamilyData.FamilyRank, out familyTable))
            {
                short value = (short)Managers.FamilyData.child.abilityBase.GetAbility(abilityType);
                if (value >= (familyTable.wFamilyAbilityMax + Ability.GetAbilityLimit(abilityType)))
                {
                    return true;
                }
            }
        }
        return false;

    }

    /// <summary>
    /// The bar fill is the value over the maximum from NGEstimate.AbilityMax, so 150 against a
    /// maximum of 300 fills half the bar. The max-stat flag only lets a "Max" popup appear later in
    /// AddOtherData.
    /// </summary>
    void AddOtherAbilityData(ref int i, string label, int nValue, int abilityType, Color clrBar)
    {
        int max, min;
        NGEstimate.AbilityMax(abilityType, out max, out min);
        if (IsMaxStat(abilityType))
        {
            AddOtherData(ref i, label, nValue.ToString(), (float)nValue / max, clrBar, true);
        }
        else
        {
            AddOtherData(ref i, label, nValue.ToString(), (float)nValue / max, clrBar, false);
        }
    }

    void AddOtherData(ref int i, string label, int nValue, float value, Color clrBar)
    {
        AddOtherData(ref i, label, nValue.ToString(), value, clrBar, false);
    }

    /// <summary>
    /// Writes row i and advances i. It returns without advancing once i passes the array end, and
    /// in GameRoom for indices above 4, so rooms show at most five rows. An empty label hides the
    /// row and still advances, which makes a gap.
    /// </summary>
    void AddOtherData(ref int i, string label, string strValue, float value, Color clrBar, bool bMaxStat)
    {
        if (i >= otherData.Length)
        {
            return;
        }
        if (i > 4)
        {
            if (Managers.Procedure.CurrentState.name == "GameRoom")
            {
                return;
            }
        }

        if (string.IsNullOrEmpty(label))
        {
            otherData[i].go.SetActive(false);
            i++;
            return;
        }

        if (!otherData[i].go.activeSelf)
        {
            otherData[i].go.SetActive(true);
        }

        if (otherData[i].label.text != label)
        {
            otherData[i].label.text = label;
            otherData[i].value.text = strValue;
            // Labels longer than three characters get tighter letter spacing (-5 instead of -2).
            if (label.Length > 3)
            {
                otherData[i].label.spacingX = -5;
            }
            else
            {
                otherData[i].label.spacingX = -2;
            }
        }
        // A maxed stat shows "Max" in the delta popup only after some value has changed with
        // animation, as bStatModify records.
        if (bMaxStat && bStatModify)
        {
            otherData[i].value.text = strValue;
            otherData[i].delta.text = "Max";
            otherData[i].delta.fontSize = 32;
            PlayPosition(otherData[i].delta.gameObject);
        }
        else if (otherData[i].value.text != strValue && s_bInitStatus)                  // 첫 로딩이 아닌경우에만 효과를 넣어줌.
        {
            int nValue, nCurValue;
            if (int.TryParse(strValue, out nValue))
            {
                if (int.TryParse(otherData[i].value.text, out nCurValue))
                {
                    otherData[i].delta.fontSize = 35;
                    otherData[i].delta.text = string.Format("{0:+0;-0; 0}", (nValue - nCurValue));
                    PlayPosition(otherData[i].delta.gameObject);
                }
            }

            otherData[i].value.text = strValue;
            PlayScale(otherData[i].value.gameObject);
            bStatModify = true;
        }
        else
        {
            otherData[i].value.text = strValue;
        }

        otherData[i].bar.value = value;
        otherData[i].bar.foregroundWidget.gameObject.GetComponent<UISprite>().color = clrBar;

        i++;
    }

    /// <summary>
    /// Does nothing when the object has no UITweener.
    /// </summary>
    void TweenerStyle(GameObject go, UITweener.Style style)
    {
        UITweener tweener = go.GetComponent<UITweener>();

        if (tweener != null)
        {
            tweener.style = style;
        }
    }

    public static void PlayScale(GameObject go)
    {
        PlayScale(go, true);
    }

    /// <summary>
    /// With bPlay the scale tween restarts from its beginning. Without it, the tween is disabled
    /// and the scale snapped back to one, so a looping pulse stops at its rest size.
    /// </summary>
    public static void PlayScale(GameObject go, bool bPlay)
    {
        TweenScale temp = go.GetComponent<TweenScale>();
        if (temp != null)
        {
            if (bPlay)
            {
                temp.ResetToBeginning();
                temp.PlayForward();
            }
            else
            {
                temp.enabled = false;
                go.transform.localScale = Vector3.one; 
            }
        }
    }

    void PlayPosition(GameObject go)
    {
        PlayPosition(go, true);
    }

    /// <summary>
    /// The delta object is activated before its tween restarts. FinishedPosition hides it again.
    /// </summary>
    void PlayPosition(GameObject go, bool bPlay)
    {
        go.SetActive(true);
        TweenPosition temp = go.GetComponent<TweenPosition>();
        if (temp != null)
        {
            if (bPlay)
            {
                temp.ResetToBeginning();
                temp.PlayForward();
            }
            else
            {
                temp.enabled = false;
            }
        }
    }
    
    /// <summary>
    /// Hides the object of UITweener.current, which NGUI sets while it runs a tween's finished
    /// notification.
    /// </summary>
    public void FinishedPosition()
    {
        UITweener.current.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads and writes the acting power stored on the family child, so the value is shared with
    /// that data.
    /// </summary>
    public static short ActingPower
    {
        get
        {
            return Managers.FamilyData.child.actingPower;
        }
        set
        {
            Managers.FamilyData.child.actingPower = value;
        }
    }
    public static short MaxActingPower = 0;
	public static float RemainSec = 0;
	/// <summary>
	/// The remaining seconds are stored as a float, so UpdateActingPower can show them as minutes
	/// and seconds.
	/// </summary>
	public static void SetActingPower(short _actingpower, short _maxpower, short _remainsec)
	{
		MaxActingPower = _maxpower;
		RemainSec = _remainsec;
		ActingPower = _actingpower;
	}

	/// <summary>
	/// The counter shows current over maximum and pulses only when the text changes. Below the
	/// maximum, the time shows minutes and seconds, so 125 seconds reads "02:05". When RemainSec is
	/// 0 or less, the previous text stays. At or above the maximum it reads "MAX".
	/// </summary>
	public static void UpdateActingPower(UILabel labelCount, UILabel labelTime)
	{
		if (labelCount != null)
		{
			string temp = string.Format("{0}/{1}", ActingPower, MaxActingPower);
			if (labelCount.text != temp)
			{
				labelCount.text = temp;
				PlayScale(labelCount.gameObject);
			}
		}
		
		if (labelTime != null)
		{
			if (ActingPower < MaxActingPower)
			{
				if (RemainSec > 0)
					labelTime.text = string.Format("{0:0#}:{1:0#}", (int)RemainSec / 60, (int)RemainSec % 60);
			}
			else
			{
				labelTime.text = "MAX";
			}
		}
	}
	
	public void CalendarButton(GameObject obj)
	{
		CalendarButton();
	}

	/// <summary>
	/// Checks run in order, and the first to match stops the click: guest account, pressed room
	/// input, not in GameRoom, rest days running, the pray prompt, game addiction, ending mode and
	/// a pending festival dialog. Only a click that passes all of them opens the monthly schedule.
	/// </summary>
	public void CalendarButton()
	{
        if(KakaoManager.bGuest)
        {
            NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(200214), NGMessageBox.eMessageBoxType.okey);            
            return;
        }
		               
        if (UIManager.Inst.ngRoomInput.bInputPressed)
        {
            return;
        }

		if (Managers.Procedure.CurrentState.name != "GameRoom")
		{
			return;
		}

        if (restDay != 0)
        {
            return;
        }

        if (NGPray.bPray)
        {
            // bCalendarButton is cleared before the prompt opens. Choosing cancel calls
            // CalendarButton again, and because the flag is now false, that call skips the prompt
            // and goes on to the remaining checks.
            if (Managers.FamilyData.child.curDate.Month == 1 && NGPray.bCalendarButton && !Managers.FamilyData.bEndingMode && NGContentOpen.IsOpenByType(NGContentOpen.OpenType.ChangeDressUp))
            {
                NGPray.bCalendarButton = false;
                NGMessageBox.Inst.Open(StringDefine.Get(3609), StringDefine.Get(3610),
                   (param) => {
                       if (param == NGMessageBox.eMessageBoxType.okey)
                       {
                           UIManager.Inst.ngRoomMenu.OnMenuAlbum();
                       }
                       else
                       {
                           CalendarButton();
                       }
                   }, NGMessageBox.eMessageBoxType.okeycancel, new string[] { StringDefine.Get(3611), StringDefine.Get(72) });
                return;
            }



        }

		if(Managers.Procedure.GetGameAddiction())
		{
			return;
		}
		
		if (Managers.FamilyData.bEndingMode)
		{
			NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(1404), NGMessageBox.eMessageBoxType.okey, null);
			return;
		}
		
		if (Managers.Audio != null)
		{
			Managers.Audio.PushButtonSnd();
		}

		if (Managers.FamilyData.SetFestivalDialog())
		{
			return;
		}

        NGAchievement.EventButtonClick(AchievementUIType.Calendar);

        UIManager.Inst.ngMonthlySchedule.Init();        
	}


    public void ChatButton()
    {
        if (Managers.FamilyData.IsTutorial(10))
        {
            return;
        }

        if (Managers.Audio != null)
        {
            Managers.Audio.PushButtonSnd();
        }

        NGAchievement.EventButtonClick(AchievementUIType.Chatting);

        UIManager.Inst.ngChatting.SetVisibleChat(true);
    }
    
    /// <summary>
    /// Plays the sound, records the click and opens mail only in GameRoom and only when room input
    /// is not pressed.
    /// </summary>
    public void MailButton()
	{
        if (UIManager.Inst.ngRoomInput.bInputPressed)
        {
            return;
        }
        
        if (Managers.Procedure.CurrentState.name == "GameRoom")
		{
			if (Managers.Audio != null)
			{
				Managers.Audio.PushButtonSnd();
			}

            NGAchievement.EventButtonClick(AchievementUIType.Mail);

            UIManager.Inst.ngMail.Show(true);
		}
	}

	public void SystemButton()
	{
        if (Managers.FamilyData.IsTutorial(10))
        {
            return;
        }

        if (UIManager.Inst.ngRoomInput.bInputPressed)
        {
            return;
        }

        if ((Managers.Procedure.CurrentState.name == "GameRoom") || (Managers.Procedure.CurrentState.name == "GameHouse"))
		{
			if (Managers.Audio != null)
			{
				Managers.Audio.PushButtonSnd();
			}
			
			UIManager.Inst.ngOption.Show(true);
		}
	}

	/// <summary>
	/// A pending monthly reward box takes priority over leaving. Otherwise, in GameRoom, the swap
	/// request is sent and the album opened, and the letter load follows one second later.
	/// </summary>
	public void BackButton()
	{
        if (UIManager.Inst.ngRoomInput.bInputPressed)
        {
            return;
        }
		if( Managers.FamilyData.MonthlyRewardBox )
		{
			EventMgr.ExcuteAfterScheduleNoticeDialog();
			return;
		}
        if (Managers.Procedure.CurrentState.name == "GameRoom")
		{
			if (Managers.Audio != null)
			{
				Managers.Audio.PushButtonSnd();
			}
			
			Managers.Packet.SendSwapGrowing();
			UIManager.Inst.ngAlbum.GameAlbum();
            // Invoked by method name, so InvokesendLoadLetter must keep that exact name.
            Invoke("InvokesendLoadLetter", 1f);
		}
	}

    public void InvokesendLoadLetter()
    {
        Managers.Packet.sendLoadLetter();
    }

	public void TiarraButton()
	{
        if (UIManager.Inst.ngRoomInput.bInputPressed)
        {
            return;
        }

        if (Managers.FamilyData.IsTutorial(10))
        {
            return;
        }

        if (Managers.Procedure.CurrentState.name == "GameField" || Managers.Procedure.CurrentState.name == "GameRoom" || Managers.Procedure.CurrentState.name == "GameHouse")
		{
			if (Managers.Audio != null)
			{
				Managers.Audio.PushButtonSnd();
			}
			
			UIManager.Inst.ngShop.Show(NGShop.eShopTab.Consumption);
		}
	}
	
	public void RubyButton()
	{
        if (UIManager.Inst.ngRoomInput.bInputPressed)
        {
            return;
        }

        if (Managers.FamilyData.IsTutorial(10))
        {
            return;
        }

        if (Managers.Procedure.CurrentState.name == "GameField" || Managers.Procedure.CurrentState.name == "GameRoom" || Managers.Procedure.CurrentState.name == "GameHouse")
		{
			if (Managers.Audio != null)
			{
				Managers.Audio.PushButtonSnd();
			}
			
			UIManager.Inst.ngShop.Show(NGShop.eShopTab.Ruby);
		}
	}
	
	public void GoldButton()
	{
        if (UIManager.Inst.ngRoomInput.bInputPressed)
        {
            return;
        }

        if (Managers.FamilyData.IsTutorial(10))
        {
            return;
        }

        if (Managers.Procedure.CurrentState.name == "GameField" || Managers.Procedure.CurrentState.name == "GameRoom" || Managers.Procedure.CurrentState.name == "GameHouse")
		{
			if (Managers.Audio != null)
			{
				Managers.Audio.PushButtonSnd();
			}
			
			UIManager.Inst.ngShop.Show(NGShop.eShopTab.Gold);
		}
	}

	public void FamilyButton()
	{
        if (UIManager.Inst.ngRoomInput.bInputPressed)
        {
            return;
        }

        if (Managers.FamilyData.IsTutorial(10))
        {
            return;
        }

        if( Managers.FamilyData.bEndingMode )
        {
			NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(1404), NGMessageBox.eMessageBoxType.okey, null);
			return;
		}
        // With no family name set, the info panel never opens. A message box appears only when the
        // profile family name is also empty.
        if (Managers.FamilyData.szName == string.Empty)
		{
			if(Managers.mProfile.familyName == string.Empty)
			{
				NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(16000), NGMessageBox.eMessageBoxType.okey, null);
			}
			return;
		}
		
		if (Managers.Procedure.CurrentState.name == "GameField" || Managers.Procedure.CurrentState.name == "GameRoom")
		{
			if (Managers.Audio != null)
			{
				Managers.Audio.PushButtonSnd();
			}

            NGAchievement.EventButtonClick(AchievementUIType.FamilyIInfo);
			
            UIManager.Inst.LoadFamilyInfo(true);
		}
	}
	
	public void DetailButton()
	{
        if (UIManager.Inst.ngRoomInput.bInputPressed)
        {
            return;
        }

        if (Managers.FamilyData.IsTutorial(10))
        {
            return;
        }

        if (Managers.Procedure.CurrentState.name == "GameField" || Managers.Procedure.CurrentState.name == "GameRoom")
		{
			if (Managers.Audio != null)
			{
				Managers.Audio.PushButtonSnd();
			}

            NGAchievement.EventButtonClick(AchievementUIType.StatusDetail);
            UIManager.Inst.LoadStatusDetail(true);
		}
	}
	
	/// <summary>
	/// In GameRoom with no dialog active, this opens one of two dialogs by key. Which one depends
	/// on whether the current day is the first of the month.
	/// </summary>
	public void BodyTypeButton()
	{
        if (Managers.FamilyData.IsTutorial(10))
        {
            return;
        }

        if (UIManager.Inst.ngRoomInput.bInputPressed)
        {
            return;
        }

        if (Managers.Procedure.CurrentState.name != "GameRoom")
		{
			return;
		}
        if (Managers.uiDialog.active)
        {
            return;
        }

        if (Managers.Audio != null)
		{
			Managers.Audio.PushButtonSnd();
		}

        Managers.uiDialog.SetDialogEndFunc(null);

		if (Managers.FamilyData.child.curDate.Day != 1)
		{
			Managers.uiDialog.SetDialog("CuveDiet_error");
		}
		else
		{
			Managers.uiDialog.SetDialog("CuveSubject_diet");
		}
    }


	public void OtherBar1Button()
	{
		OtherBarButton(0);
	}

	public void OtherBar2Button()
	{
		OtherBarButton(1);
	}

	public void OtherBar3Button()
	{
		OtherBarButton(2);
	}

	public void OtherBar4Button()
	{
		OtherBarButton(3);
	}
	
	public void OtherBar5Button()
	{
		OtherBarButton(4);
	}

	public void OtherBar6Button()
	{
		OtherBarButton(5);
	}

	void OtherBarButton(int nBtn)
	{
	}

	public void FieldMapButton()
	{
        if (UIManager.Inst.ngRoomInput.bInputPressed)
        {
            return;
        }

        if (Managers.FamilyData.IsTutorial(10))
        {
            return;
        }
		
		if(Managers.eventMgr.IsEventMode())
		{
			return;
		}
        if (Managers.Audio != null)
        {
            Managers.Audio.PushButtonSnd();
        }
            // Clearing entity input before the minimap opens.
            EntityMgr.Instance.ClearInput();

        if (UIManager.Inst.ngMinimap == null)
        {
            // Integer division by 1000 gives the zone group, so zone 10234 is group 10. The
            // minimap loads only for groups 10 and 11, and isLoading keeps repeated taps from
            // starting a second load.
            int ZoneGroup = (Managers.Procedure.sCurZoneID / 1000);
            if ((ZoneGroup == 10) || (ZoneGroup == 11))
            {               
                if (NGMinimap.isLoading == false)
                {
                    NGMinimap.isLoading = true;
                    UIManager.Inst.LoadFromPreLoad("Minimap");
                }
            }
        }
        else
        {
            UIManager.Inst.ngMinimap.Show(true);   
        }
	}

    
    //1. 누적값의 일일 증가치 활성화(쉼 이후 21시 경과 시)
    public void DailyAccrue()
    {
        // Advances every schedule ability one daily step. The gold delta is cast to int before it
        // is added, so any fractional part is dropped.
        foreach (UIAbility uiability in listAbility)
        {
            if (uiability != null)
            {
                uiability.OneStep();
            }
        }
		if (Gold != null)
		{
			Gold.OneStep();
			Managers.FamilyData.gold += (int)Gold.curDailyDelta;
		}
	}

	/// <summary>
	/// Clearing s_bInitStatus makes the next UpdateMyStats pass write the new values without delta
	/// popups.
	/// </summary>
	public void SetScheduleData(List<UIAbility> listAbil, UIAbility gold)
    {
        s_bInitStatus = false;
        listAbility = listAbil;
		Gold = gold;
    }

    // 일시정지 모드로 들어갔을 때 2틱짜리 statData 들어옴
    public void SetScheduleClear()
    {
        // Clears the daily values of the current list and gold. SetState calls this whenever it
        // runs.
        foreach (UIAbility abil in listAbility)
        {
            if (abil != null)
            {
                abil.ClearDailyValue();
            }
        }

        if (Gold != null)
        {
            Gold.ClearDailyValue();
        }
    }

    [HideInInspector]
    public StatusSliderInfo[] copyReqAbility = new StatusSliderInfo[2];

    /// <summary>
    /// Both sliders get the same color; each takes its own ability type and required value.
    /// </summary>
    public void SetReqability(int byreqability1, int wreqvalue1, int byreqability2, int wreqvalue2)
    {
        copyReqAbility[0].SetAbility(byreqability1, wreqvalue1, UICommon.Color(10, 190, 10, 255));

        copyReqAbility[1].SetAbility(byreqability2, wreqvalue2, UICommon.Color(10, 190, 10, 255));
    }

    /// <summary>
    /// Only stores the data. Nothing moves until StartRestEvent runs, but UpdateMyStats already
    /// hides the back button because of the flag set here.
    /// </summary>
    public void SetRestData(int restDay, List<UIAbility> AbilList)
    {
        s_bRestMode = true;
        savedRestDay = restDay;
        savedListAbility = AbilList;    
    }

    public void ClearRestData()
    {
        restDay = 0;
        listAbility.Clear();
        savedListAbility.Clear();
    }

    /// <summary>
    /// Does nothing unless SetRestData stored a non-zero day count. In tutorial step 10 it raises
    /// the tutorial rest flag and advances the dialog before the first step is scheduled.
    /// </summary>
    public void StartRestEvent()
    {
        if (savedRestDay != 0)
        {
            s_bInitStatus = false;
            restDay = savedRestDay;
            listAbility = savedListAbility;

            if (Managers.FamilyData.IsTutorial(10))
            {
                Managers.FamilyData.bTutorialRest = true;
                Managers.uiDialog.NextData();
            }

            // The delay is 0.3 seconds in fast mode and 0.5 otherwise, divided by timeScale so the
            // real-time pace follows game speed. At timeScale 2, fast mode gives 0.15 seconds.
            Invoke("DailyAccureRest", (bFastUpdateStat) ? 0.3f / Time.timeScale : 0.5f / Time.timeScale);
        }
    }

    /// <summary>
    /// One rest day per call: it advances the date, steps every ability and decrements restDay,
    /// then schedules itself again while days remain. For example, 3 saved days give three calls.
    /// After the last one, the dialog image is cleared, the dialog resumes, fast mode ends and the
    /// schedule notice closes.
    /// </summary>
    void DailyAccureRest()
    {
        // While the tutorial rest flag is set, the step is postponed by one second and checked
        // again. Something outside this method has to clear the flag before rest days advance.
        if (Managers.FamilyData.bTutorialRest)
        {
            Invoke("DailyAccureRest", 1f);
            return;
        }

        Managers.FamilyData.bTutorialRest = false;
        Managers.FamilyData.child.AddDate();

        foreach (UIAbility uiability in listAbility)
        {
            uiability.OneStep();
        }
        restDay--;

        if (restDay > 0)
        {
            Invoke("DailyAccureRest", (bFastUpdateStat) ? 0.3f / Time.timeScale : 0.5f / Time.timeScale);
        }
        else
        {
            restDay = 0;
            UIManager.Inst.ngDialog.SetTexImage(null);
            Managers.uiDialog.dialogPause = false;
            Managers.uiDialog.NextData();
            bFastUpdateStat = false;
            if (UIManager.Inst.ngScheduleNotice != null)
            {
                UIManager.Inst.ngScheduleNotice.EndNotice();
            }
        }
    }

    #region Init_Param
    /// <summary>
    /// Seven rows, matching the fixed count of seven in UpdateMyStats and DrawBattleHP_MP. Every
    /// element and its sub-widgets must be assigned, because Start and the row code use them
    /// without null checks.
    /// </summary>
    public OtherData[] otherData = new OtherData[7];			// 기타 상태 합 7줄
    #endregion
    
    bool bFastUpdateStat = false;
	/// <summary>
	/// Starts at one second, so the first stat refresh happens about a second after resources load.
	/// </summary>
	float fUpdateTime = 1f;

    /// <summary>
    /// Delta popups start hidden, and PlayPosition shows them only on change. The VIP button starts
    /// at level 0.
    /// </summary>
    void Start()
    {
        foreach (OtherData od in otherData)
        {
            od.delta.gameObject.SetActive(false);
        }
        SetVIP(0);
    }

    public void SetFastUpdateStat(bool bFast)
    {
        bFastUpdateStat = bFast;
    }
    /// <summary>
    /// Resets the countdown only when a state exists. With no current state it returns first, and
    /// Update retries on the next frame. In GameRoom it also makes sure the status and other
    /// sub-panels are shown and resumes the conversation bubble while no dialog is active.
    /// </summary>
    void UpdateStats()
    {
        if (Managers.Procedure.CurrentState == null)
        {
            return;
        }
        fUpdateTime = (bFastUpdateStat) ? 0.3f / Time.timeScale : 0.5f / Time.timeScale;
        if (Managers.Procedure.CurrentState.name == "GameRoom")
        {
            if (goStatus2.activeSelf == false)
            {
                goStatus2.SetActive(true);
            }
            if (goOther2.activeSelf == false)
            {
                goOther2.SetActive(true);
            }
            if (Managers.uiDialog != null && Managers.uiDialog.active == false)
            {
                if (conversationBubble.gameObject.activeSelf == false)
                {
                    conversationBubble.Continue();
                }
            }
            UpdateMyStats();

        }
        else
        {
            UpdateMyStats();
        }
    }

    public bool bEndingChar = false;
    #region Unity_Based
    /// <summary>
    /// Nothing runs until UI resources are loaded. The stat refresh is timer-driven, while the
    /// calendar labels are compared every frame and rewritten only when the text changes.
    /// </summary>
    void Update()
	{
        if (UIManager.Inst.bUIResourceLoaded == false)
        {
            return;
        }
        fUpdateTime -= Time.deltaTime;
		if (fUpdateTime < 0)
		{
			UpdateStats();
		}
		string temp = bEndingChar ? string.Empty : Managers.FamilyData.child.age + StringDefine.Get(16);
		if (uiLabel[(int)Label.CalendarAge].text != temp)
		{
			uiLabel[(int)Label.CalendarAge].text = temp;
		}
		
		// A month change updates the English month name, the age-month label and the season
		// sprite, and resets the conversation bubble outside field states. Months 3–5, 6–8, 9–11
		// and 12–2 each map to one of the four season sprites.
		temp = Managers.FamilyData.child.curDate.Month + StringDefine.Get(3);
		if (uiLabel[(int)Label.CalendarMonthNum].text != temp)
		{
            uiLabel[(int)Label.CalendarMonthNum].text = temp;
        
			uiLabel[(int)Label.CalendarMonth].text = strMonthEng[Managers.FamilyData.child.curDate.Month - 1];
            UpdateAgeMonth();
            switch (Managers.FamilyData.child.curDate.Month)
            {
                case 3:
                case 4:
                case 5:
                    spriteSeason.spriteName = "Season1";
                    break;
                case 6:
                case 7:
                case 8:
                    spriteSeason.spriteName = "Season2";
                    break;
                case 9:
                case 10:
                case 11:
                    spriteSeason.spriteName = "Season3";
                    break;

                case 1:
                case 2:
                case 12:
                    spriteSeason.spriteName = "Season4";
                    break;
            }
            if (Managers.Procedure.CurrentState.name != "GameField" && Managers.Procedure.CurrentState.name != "GameFieldBattle")
            {
                conversationBubble.Reset();
            }
		}

		// A day change also updates the weekday label and the age-month label. Sundays turn red
		// with a dark red outline, other days dark grey, and the day label's scale tween restarts.
		temp = Managers.FamilyData.child.curDate.Day.ToString();
		if (uiLabel[(int)Label.CalendarDay].text != temp)
		{
			uiLabel[(int)Label.CalendarDay].text = temp;
			uiLabel[(int)Label.CalendarWeek].text = strDayOfWeek[(int)Managers.FamilyData.child.curDate.DayOfWeek];
            UpdateAgeMonth();
            if (Managers.FamilyData.child.curDate.DayOfWeek == DayOfWeek.Sunday)
			{
                uiLabel[(int)Label.CalendarDay].color = uiLabel[(int)Label.CalendarWeek].color
                    = new Color(1.0f, 0.0f, 0.0f, 1.0f);
                uiLabel[(int)Label.CalendarDay].effectColor = new Color(0.5f, 0.0f, 0.0f, 1);
            }
			else
			{
                uiLabel[(int)Label.CalendarDay].color = uiLabel[(int)Label.CalendarWeek].color
                    = new Color(0.10f, 0.10f, 0.10f, 1.0f);
                uiLabel[(int)Label.CalendarDay].effectColor = new Color(0.25f, 0.25f, 0.25f, 1); 
            }
			
			dayScale.ResetToBeginning();
			dayScale.PlayForward();
		}
	}
    #endregion

	/// <summary>
	/// With an ending index set, the month labels are hidden, the day label moves to x 0, the frame
	/// sprite changes and the ending name goes on the infinity label. Otherwise the normal layout
	/// is restored. Either way bEndingChar is updated before UpdateAgeMonth reads it.
	/// </summary>
	void SetCalendar()
	{
		if (Managers.FamilyData.dwEndingIndex > 0)
		{
			GameTableStruct.PMO_ENDING_TABLE endingInfo;
			Managers.table.m_tbl_Ending.TryGetValue(Managers.FamilyData.dwEndingIndex, out endingInfo);
			
			InfinityObj.SetActive(true);
			uiLabel[0].text = string.Empty;
			uiLabel[1].text = string.Empty;
			uiLabel[(int)Label.CalendarMonth].gameObject.SetActive(false);
			
			uiLabel[(int)Label.CalendarMonthNum].gameObject.SetActive(false);
			uiLabel[(int)Label.CalendarDay].transform.localPosition = new Vector3(0, 2.25f, 0);
			CalendarObj.GetComponent<UISprite>().spriteName = "MUI_Calendar01_Frnd";
			InfinityObj.GetComponent<UILabel>().text = endingInfo.szName;
            bEndingChar = true;
        }
        else
        {
            uiLabel[(int)Label.CalendarMonth].gameObject.SetActive(true);
            uiLabel[(int)Label.CalendarMonthNum].gameObject.SetActive(true);
            uiLabel[(int)Label.CalendarDay].transform.localPosition = new Vector3(25.5f, 2.25f, 0);

            CalendarObj.GetComponent<UISprite>().spriteName = "MUI_Calendar01";                     // 기존 상태
            InfinityObj.SetActive(false);
            bEndingChar = false;
        }
        UpdateAgeMonth();
    }

    /// <summary>
    /// The tick difference between the current date and the birthday is read as a DateTime counted
    /// from year 1, and its month field is shown. For example, 400 days is 5 February of year 2, so
    /// the label shows 2. A zero or negative difference clears the label.
    /// </summary>
    void UpdateAgeMonth()
    {
        if (bEndingChar)
        {
            uiLabel[(int)Label.CalendarAgeMonth].text = string.Empty;
            return;
        }
        long time = Managers.FamilyData.child.curDate.Ticks - Managers.FamilyData.child.birthday.Ticks;
		if (time > 0)
		{
		    DateTime dt = new DateTime(time);
		    uiLabel[(int)Label.CalendarAgeMonth].text = dt.Month.ToString();
		}
		else
		{
			uiLabel[(int)Label.CalendarAgeMonth].text = string.Empty;
		}
    }
    
    public void SetLeftButtonsDown(bool bDown)
    {
        if (goLeftButtons)
        {
            goLeftButtons.transform.localPosition = new Vector3(0, bDown ? -140 : 0, 0);
        }
    }
    /// <summary>
    /// Switches between the friend and own status groups. Entering a friend room stops the
    /// body-type pulse at normal scale. Returning restores the body-type label with the same
    /// coloring and pulse rules as UpdateMyStats.
    /// </summary>
    public void SetFriendRoom(bool bFrienRoom)
    {
        if(bFrienRoom)
        {
            goStatusFriend.gameObject.SetActive(true);
            goStatusMy.gameObject.SetActive(false);
            PlayScale(uiLabel[(int)Label.OtherBodyTypeLabel].gameObject, false);
            uiLabel[(int)Label.OtherBodyTypeLabel].transform.localScale = Vector3.one;
        }
        else
        {
            goStatusFriend.gameObject.SetActive(false);
            goStatusMy.gameObject.SetActive(true);
          
            string ret = Managers.FamilyData.child.BodyType();
            if (uiLabel[(int)Label.OtherBodyTypeLabel].text != ret)
            {
                uiLabel[(int)Label.OtherBodyTypeLabel].text = ret;
                if (ret == StringDefine.Get(213)) // "마름"
                {
                    uiLabel[(int)Label.OtherBodyTypeLabel].color = UICommon.Color(255, 247, 0, 255);
                }
                else if (ret == StringDefine.Get(215)) // "비만"
                {
                    uiLabel[(int)Label.OtherBodyTypeLabel].color = UICommon.Color(255, 0, 0, 255);
                }
                else
                {
                    uiLabel[(int)Label.OtherBodyTypeLabel].color = Color.white;
                }
                TweenerStyle(uiLabel[(int)Label.OtherBodyTypeLabel].gameObject, ret == StringDefine.Get(215) ? UITweener.Style.Loop : UITweener.Style.Once); // "비만")
                PlayScale(uiLabel[(int)Label.OtherBodyTypeLabel].gameObject);
            }
        }
        if (UIManager.Inst.ngHelpOut)
        {
            UIManager.Inst.ngHelpOut.SetFriendRoom(bFrienRoom);
        }
	
    }

	/// <summary>
	/// Emptying these labels makes the comparisons in Update fail, so the next frame rewrites the
	/// month and day and replays their effects.
	/// </summary>
	public void InitDays()
	{
        uiLabel[(int)Label.CalendarMonthNum].text = string.Empty;
		uiLabel[(int)Label.CalendarDay].text = string.Empty;
	}

    /// <summary>
    /// Runs every 2 seconds from Awake. It acts only while the panel is inactive and the current
    /// state is one of the seven that SetState shows. It turns the panel back on unless one of
    /// several overlay windows is open, full mode is switched off for the status panel, or tutorial
    /// step 9 is running.
    /// </summary>
    void InvokeActiveFullMode()
    {
        if (gameObject.activeSelf == true)
        {
            return;
        }
        if (Managers.Procedure.CurrentStateType == typeof(GameRoom) || Managers.Procedure.CurrentStateType == typeof(GameBattle) ||
            Managers.Procedure.CurrentStateType == typeof(GameFestival) || Managers.Procedure.CurrentStateType == typeof(GameField) ||
            Managers.Procedure.CurrentStateType == typeof(GameFieldBattle) || Managers.Procedure.CurrentStateType == typeof(GameHouse)  ||
            Managers.Procedure.CurrentStateType == typeof(GameSchedule))
        {
            if (UIManager.Inst.ngEmotion.gameObject.activeSelf == true)
            {
                return;
            }
            if (UIManager.Inst.ngChangingAppearance.ChangeWnd.activeSelf == true)
            {
                return;
            }
            if (UIManager.Inst.ngChangingAppearance.FurnitureInfo.activeSelf == true)
            {
                return;
            }
            if (UIManager.Inst.ngSendButton.gameObject.activeSelf == true)
            {
                return;
            }                
            if (UIManager.Inst.ngPetSNGMenu.gameObject.activeSelf == true)
            {
                return;
            }
            if (UIManager.Inst.ngAlbum.gameObject.activeSelf == true)
            {
                return;
            }

            if (UIManager.Inst.isFullModeDeactive(UIManager.NGType.Status) || Managers.FamilyData.nTutorialStep == 9)
            {
                return;
            }
            gameObject.SetActive(true);
        }
    }
	
	/// <summary>
	/// Levels above 8 are ignored and the previous level is kept. The button's sprite name is the
	/// prefix with the level number appended, so level 3 gives "MUI_vipIcon03".
	/// </summary>
	public void SetVIP(int level)
	{
        if (level > 8)
            return;
        nVIPLevel = level;

        UIButton button = goVIP.GetComponent<UIButton>();
        if (button != null)
        {
            button.normalSprite = strVIPLevel + nVIPLevel.ToString();
        }
    }

    /// <summary>
    /// Opens the VIP info box at the level last stored by SetVIP.
    /// </summary>
    public void OnVIPInfo()
    {
        UIManager.Inst.ngMessageBoxVIP.Open(NGMessageBoxVIP.eVIPMessageType.info, nVIPLevel);
    }
}
