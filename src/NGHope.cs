/*
 * Drives the job (hope) selection panel. It holds six scrollable grids of HopeItem slots, one per
 * job class tier, and shows two adjacent grids at a time. Completed endings arrive as packet
 * bitfields through the static ParserEnding methods, which fill completeList. LoadEndingList then
 * maps those ending ids to quest-condition indexes in EndingList, which decides whether each item
 * is completed and unlocked. Awake builds the slots from the quest-condition table, so that table
 * must be loaded first, and ItemSetting fills them. Choosing an item by name fills the next tier's
 * grid, and the pet or tutorial dialog paths finish the choice when the dialog ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class NGHope : MonoBehaviour
 {
    /// <summary>
    /// True while a pet or tutorial dialog started here is running; the dialog end callbacks set it
    /// back to false.
    /// </summary>
    public static bool        s_bPetAcquireDialog = false;
    /// <summary>
    /// Quest-condition indexes (EGroup values) of completed endings, rebuilt from completeList by
    /// LoadEndingList; read by CNonSelectItem and when filling slots.
    /// </summary>
    public static List<int>   EndingList = new List<int>();

    /// <summary>
    /// Highest job class type among decoded completed endings; InsertCompletedEnding only raises
    /// it, and ParserEnding does not reset it.
    /// </summary>
    public static int completeJobClassType = 0;

    /// <summary>
    /// Job class types of completed endings whose group has a quest-condition row.
    /// </summary>
    private static List<int> completeEnding = new List<int>();
    /// <summary>
    /// Decoded ending ids that exist in the ending table.
    /// </summary>
    private static List<int> completeList = new List<int>();
    /// <summary>
    /// Next ending id to decode; ParserEnding starts it at 1 and ParserEnding2 at 0x101 (257).
    /// </summary>
    private static int endingIdx = 1;

    public GameObject           hopeItem;
    /// <summary>
    /// Maps a prerequisite index to the rows that require it, each with a completed flag captured
    /// when LoadData runs; funcJobSelect reads it.
    /// </summary>
    private Dictionary<int, System.Collections.Generic.List<CheckEndItem>>   ClickItem = new Dictionary<int, List<CheckEndItem>>();
    /// <summary>
    /// Row name to its index and job class type; Add in LoadData throws on a repeated name, so
    /// names must be unique and LoadData must run once per instance.
    /// </summary>
    private Dictionary<string, FindName> dicFindName = new Dictionary<string, FindName>();
    /// <summary>
    /// End index to row name, filled alongside dicFindName; InitNonSelectItem uses its keys to pick
    /// rows that LoadData accepted.
    /// </summary>
    public Dictionary<int, string>      dicIndexToName = new Dictionary<int, string>();
    private List<CNonSelectItem> listNonSelectItems = new List<CNonSelectItem>();
    // 버튼
    public GameObject btnLeft = null;
    public GameObject btnRight = null;
    public GameObject btnSelect = null;
    /// <summary>
    /// Index of the left visible grid, kept in 0..4 so nShowPos + 1 stays within the six grids.
    /// </summary>
    private int     nShowPos = 0;
    public GameObject   selObject;

    /// <summary>
    /// Six scroll panels, one per grid, indexed by grid number in UpdateGrid, EnableMove and
    /// ResetGridPos.
    /// </summary>
    public GameObject[]     List = new GameObject[6];
    public GameObject[]     grid = new GameObject[6];
    public UILabel[] label = new UILabel[2];
    /// <summary>
    /// Slot objects by GetName key, such as "1_03" for grid 1, slot 3; filled once by InitItem.
    /// </summary>
    private Dictionary<string, GameObject> dicItemid = new Dictionary<string, GameObject>();

    /// <summary>
    /// Slots per grid: the number of active rows whose job class type is grid + 1.
    /// </summary>
    private int[] itemCount = new int[6];

    public class CheckEndItem
    {
        public int nIndex;
        public bool bComplete;
        public CheckEndItem(int index, bool complete)
        {
            nIndex = index;
            bComplete = complete;
        }
    }

    public class FindName
    {
        public int nIndex;
        public int nGrade;
        public FindName(int index, int grade)
        {
            nIndex = index;
            nGrade = grade;
        }
    }

    /// <summary>
    /// An item for a tier past the first, placed without a selection; the constructor reads
    /// EndingList, so LoadEndingList must run first.
    /// </summary>
    public class CNonSelectItem
    {
        public int      nIndex = 0;
        public int      nGrade = 0;
        public bool     bEnable = false;
        public bool     bComplete = false;
        public byte     byJobType;
        /// <summary>
        /// Slot index within its grid, assigned by InitNonSelectItem.
        /// </summary>
        public int      y = 0;

        public CNonSelectItem(int index)
        {
            nIndex = index;
            bComplete = EndingList.Contains(index);
            GameTableStruct.QUESTCONDITION_TABLE t_data;
            if (Managers.table.m_tbl_QuestCondition.TryGetValue(index, out t_data))
            {
                // Every prerequisite must be completed; an index of 0 names none.
                bEnable = EndingList.Contains(t_data.wReEndIndex01) && (t_data.wReEndIndex02 == 0 || EndingList.Contains(t_data.wReEndIndex02)) && (t_data.wReEndIndex03 == 0 || EndingList.Contains(t_data.wReEndIndex03)) && (t_data.wReEndIndex04 == 0 || EndingList.Contains(t_data.wReEndIndex04)) && (t_data.wReEndIndex05 == 0 || EndingList.Contains(t_data.wReEndIndex05));
                // Grid index, so class type 2 lands in grid 1.
                nGrade = t_data.byJobClassType - 1;
                byJobType = t_data.byJobType;
            }
        }
    }

    /// <summary>
    /// True when the selected item's class type is B_MAGICIAN or higher; false with no selection.
    /// </summary>
    public bool ShowMessage()
    {
        if (selObject == null)
            return false;

        if (selObject.GetComponent<HopeItem>().byJobClassType >= (int)(GameDefine.eJOB_GRADE.B_MAGICIAN))
        {
            return true;
        }

        return false;
    }

    void    Awake()
    {
        UIEventListener.Get(btnLeft).onClick = OnClickLeft;
        UIEventListener.Get(btnRight).onClick = OnClickRight;
        UIEventListener.Get(btnSelect).onClick = OnClickSelect;

        InitItem();
    }

    /// <summary>
    /// Scrolls one step right only when pos is the grid just past the right visible one; with
    /// nShowPos 1 the visible grids are 1 and 2, so pos 3 scrolls.
    /// </summary>
    public void AutoMove(int pos)
    {
        if (nShowPos + 2 == pos)
        {
            OnClickRight(null);
        }
    }

    void    OnClickLeft(GameObject obj)
    {
        // Ignored while any panel's SpringPanel is still animating, so the visible pair can't
        // change mid-spring.
        if (!EnableMove())
            return ;

        Managers.Audio.PushButtonSnd();

        if (nShowPos > 0)
        {
            nShowPos--;
            UpdateLabel();
            UpdateGrid();
        }
    }
    void    OnClickRight(GameObject obj)
    {
        if (!EnableMove())
            return ;

        Managers.Audio.PushButtonSnd();

        if (nShowPos < 4)
        {
            nShowPos++;
            UpdateLabel();
            UpdateGrid();
        }
    }
    bool    EnableMove()
    {
        for (int i = 0; i < 6; i++)
        {
            SpringPanel springPanel = List[i].GetComponent<SpringPanel>();
            if (springPanel)
            {
                if (springPanel.enabled)
                {
                    return false;
                }
            }
        }
        return true;
    }
    void    UpdateLabel()
    {
        // Labels are 1-based: nShowPos 0 shows 1 and 2.
        label[0].text = string.Format(StringDefine.Get(501), (nShowPos + 1));
        label[1].text = string.Format(StringDefine.Get(501), (nShowPos + 2));
    }
    void    UpdateGrid()
    {
        for (int i = 0; i < 6; i++)
        {
            List[i].SetActive(false);
        }
        // Only the pair at nShowPos and nShowPos + 1 stays active, placed at world x -154 and 154
        // with their y kept.
        List[nShowPos].SetActive(true);
        List[nShowPos].transform.position = new Vector3(-154, List[nShowPos].transform.position.y);
        List[nShowPos+1].SetActive(true);
        List[nShowPos+1].transform.position = new Vector3(154, List[nShowPos+1].transform.position.y);
    }
    void    OnClickSelect(GameObject obj)
    {
        Managers.Audio.PushButtonSnd();

        if (selObject == null)
            return;

        UIManager.Inst.ngCreateHopeGuide.OpenHopeGuide(selObject.GetComponent<HopeItem>().nSelJobIndex);
    }

    public void Show(bool bShow)
    {
        gameObject.SetActive(bShow);
    }

    /// <summary>
    /// Registers cIndex as a row depending on prerequisite index, creating the list on first use; a
    /// row with several prerequisites appears under each.
    /// </summary>
    private void AddItemData(int index, int cIndex)
    {
        if (!ClickItem.ContainsKey(index))
        {
            ClickItem.Add(index, new List<CheckEndItem>());
        }

        ClickItem[index].Add(new CheckEndItem(cIndex, EndingList.Contains(cIndex)));
    }

    private void LoadData()
    {
        // gameOver용 데이타 가져와서 저장한다
        LoadEndingList();

        int cnt = 0;
        // Walks every quest-condition row once, in table order, which also fixes the slot order in
        // grid 0.
        foreach (GameTableStruct.QUESTCONDITION_TABLE index in Managers.table.m_tbl_QuestCondition.Values)
        {
            // In tutorial mode the tutorial row is left out of all lookups; TutorialSet shows it
            // instead.
            if (Managers.FamilyData.IsTutorial((int)GlobalFunc.eGLOBAL_OPTION.SZ_MANDATORY_JOB))
            {
              switch ((GameDefine.eOUT_GAME_TYPE) index.wEndIndex)
              {
                  case GameDefine.eOUT_GAME_TYPE.CHAPTER11_CHOICE_GOOD2:
                    continue;
              }
            }
            if (index.bActiveType != 1)
                continue;

            if (index.wReEndIndex01 > 0)
                AddItemData(index.wReEndIndex01, index.wEndIndex);
            if (index.wReEndIndex02 > 0)
                AddItemData(index.wReEndIndex02, index.wEndIndex);
            if (index.wReEndIndex03 > 0)
                AddItemData(index.wReEndIndex03, index.wEndIndex);
            if (index.wReEndIndex04 > 0)
                AddItemData(index.wReEndIndex04, index.wEndIndex);
            if (index.wReEndIndex05 > 0)
                AddItemData(index.wReEndIndex05, index.wEndIndex);

            // Rows of this class go straight into grid 0; deeper tiers wait for a selection or
            // InitNonSelectItem.
            if (index.byJobClassType == (int)(GameDefine.eJOB_GRADE.A_MAGICIAN))
            {
                setItem(0, cnt, index.szName, EndingList.Contains(index.wEndIndex), index.wEndIndex, index.byJobType);
                cnt++;
            }
            // Every accepted row, of any class, gets both name lookups.
            dicFindName.Add(index.szName, new FindName(index.wEndIndex, index.byJobClassType));
            dicIndexToName.Add(index.wEndIndex, index.szName);
        }

        TutorialSet();
    }
    /// <summary>
    /// Replaces grid 0's first slot with the tutorial row and preselects it, so the next
    /// ItemSetting takes its refresh path. Does nothing outside tutorial mode or if the row is
    /// missing.
    /// </summary>
    private void TutorialSet()
    {
        if (!Managers.FamilyData.IsTutorial((int)GlobalFunc.eGLOBAL_OPTION.SZ_MANDATORY_JOB))
            return ;

        GameTableStruct.QUESTCONDITION_TABLE t_data;
        if (Managers.table.m_tbl_QuestCondition.TryGetValue((int)GameDefine.eOUT_GAME_TYPE.CHAPTER11_CHOICE_GOOD2, out t_data))
        {
            dicItemid[GetName(0, 0)].GetComponent<HopeItem>().ChaneButton(t_data.szName, false, true);
            selObject = dicItemid[GetName(0, 0)];
        }
    }

    public void InitNonSelectItem()
    {
        listNonSelectItems.Clear();

        int[] arrIndex = new int[6];   // JobClassType별 grid 내 y값

        foreach (GameTableStruct.QUESTCONDITION_TABLE index in Managers.table.m_tbl_QuestCondition.Values)
        {
            // Only rows LoadData named (active, and not the tutorial's own) have a name and a slot.
            if (index.byJobClassType >= (int)(GameDefine.eJOB_GRADE.B_MAGICIAN) && dicIndexToName.ContainsKey(index.wEndIndex))
            {
                CNonSelectItem item = new CNonSelectItem(index.wEndIndex);
                // Only rows already completed, or with every prerequisite completed, are shown.
                if (!item.bEnable && !item.bComplete)
                    continue;
                listNonSelectItems.Add(item);
                // y counts per class: two shown rows of class 2 get slots 0 and 1 in grid 1.
                item.y = arrIndex[index.byJobClassType - 1];
                arrIndex[index.byJobClassType - 1]++;
            }
        }
    }

    public void SetNonSelectItem()
    {
        // With nothing to show, grids 1 to 5 are emptied; otherwise rows are written over their
        // slots without clearing first.
        if (listNonSelectItems.Count == 0)
            ClearGridItem(1);

        foreach (var item in listNonSelectItems)
        {
            setItem(item.nGrade, item.y, dicIndexToName[item.nIndex], item.bComplete, item.nIndex, item.byJobType);
        }
    }

    /// <summary>
    /// Rebuilds EndingList from completeList, swapping each ending id for its EGroup; ids missing
    /// from the ending table are dropped.
    /// </summary>
    private void    LoadEndingList()
    {
        EndingList.Clear();
        foreach( int item in completeList )
        {
            GameTableStruct.PMO_ENDING_TABLE  pmo_ending_data;
            if (Managers.table.m_tbl_Ending.TryGetValue(item, out pmo_ending_data))
            {
                EndingList.Add(pmo_ending_data.EGroup);
            }
        }
    }

    /// <summary>
    /// The first call, with nothing selected, runs LoadData. Later calls reload endings, hide the
    /// selection marker, reset grid 0, empty grids 1 to 5 and refill grid 0. Both paths then place
    /// the unlocked deeper-tier rows and redraw the visible pair.
    /// </summary>
    public void ItemSetting()
    {
        int cnt = 0;
        if (selObject != null)
        {
            LoadEndingList();

            selObject.GetComponent<HopeItem>().Select.SetActive(false);
            ResetGridPos(0);
            ClearGridItem(1);

            foreach (GameTableStruct.QUESTCONDITION_TABLE index in Managers.table.m_tbl_QuestCondition.Values)
            {
                if (index.bActiveType != 1)
                    continue;

                if (index.byJobClassType == (int)(GameDefine.eJOB_GRADE.A_MAGICIAN))
                {
                    setItem(0, cnt, index.szName, EndingList.Contains(index.wEndIndex), index.wEndIndex, index.byJobType);
                    cnt++;
                }
            }
        }
        else
            LoadData();

        InitNonSelectItem();
        SetNonSelectItem();
        UpdateGrid();
        UpdateLabel();
    }

    /// <summary>
    /// Creates one HopeItem per slot under each grid, named by GetName and registered in dicItemid;
    /// setItem and ClearGridItem look slots up by these names, so every slot they touch must exist
    /// here.
    /// </summary>
    private void    InitItem()
    {
        gridItemCount();
        for (int y = 0; y < 6; y++)
        {
            for (int i = 0; i < itemCount[y]; i++)
            {
                GameObject obj = (GameObject)Instantiate(hopeItem, new Vector3(0, 0, 0), Quaternion.identity);
                obj.SetActive(true);
                obj.transform.parent = grid[y].gameObject.transform;
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.localPosition = new Vector3(0, 0, 0);
                obj.name = GetName(y, i);
                dicItemid.Add(obj.name, obj);
            }
            // Asks UIGrid to lay out the new children.
            grid[y].GetComponent<UIGrid>().repositionNow = true;
        }
    }

    private void gridItemCount()
    {
        foreach (GameTableStruct.QUESTCONDITION_TABLE index in Managers.table.m_tbl_QuestCondition.Values)
        {
            if (index.bActiveType != 1)
                continue;

            // Class type c counts toward grid c - 1.
            itemCount[index.byJobClassType - 1]++;
        }
    }

    /// <summary>
    /// Slot key, padded to two digits: GetName(1, 3) gives "1_03".
    /// </summary>
    private string GetName(int x, int y)
    {
        return x.ToString() + "_" + string.Format("{0:00}", y);
    }

    private void    setItem(int grid, int gindex, string szName, bool complete, int seljob, byte jobtype)
    {
        string objname = GetName(grid, gindex);
        dicItemid[objname].GetComponent<HopeItem>().setItem(szName, complete, seljob, jobtype);
    }

    /// <summary>
    /// An unknown name empties grids 1 to 5. Otherwise grids from the named row's class type onward
    /// are emptied, and its dependents fill that grid from slot 0. That grid is the one right of
    /// the row's own, so a class 1 row in grid 0 fills grid 1.
    /// </summary>
    public void funcJobSelect(string szName)
    {
        if (!dicFindName.ContainsKey(szName))
        {
            ClearGridItem(1);
            return;
        }

        ClearGridItem(dicFindName[szName].nGrade);

        if (!ClickItem.ContainsKey(dicFindName[szName].nIndex))
            return;

        int cnt = 0;

        foreach (CheckEndItem item in ClickItem[dicFindName[szName].nIndex])
        {
            GameTableStruct.QUESTCONDITION_TABLE t_data;
            if (Managers.table.m_tbl_QuestCondition.TryGetValue(item.nIndex, out t_data))
            {
                // Inactive dependents are skipped without taking a slot.
                if (t_data.bActiveType != 1)
                    continue;

                setItem(dicFindName[szName].nGrade, cnt, t_data.szName, item.bComplete, t_data.wEndIndex, t_data.byJobType);
                cnt++;
            }
        }
    }

    /// <summary>
    /// Empties every slot from grid through grid 5 and scrolls each panel back to its start.
    /// </summary>
    private void ClearGridItem(int grid)
    {
        for (int y = grid; y < 6; y++)
        {
            ResetGridPos(y);
            for (int i = 0; i < itemCount[y]; i++)
            {
                string objname = GetName(y, i);
                dicItemid[objname].GetComponent<HopeItem>().delItem();
            }
        }
    }

    private void ResetGridPos(int grid)
    {
        // The panel's y and its clip offset are set together so the clipped view lines up with the
        // top of the grid.
        List[grid].transform.position = new Vector3(List[grid].transform.position.x, 205, 0.0f);
        List[grid].GetComponent<UIPanel>().clipOffset = new Vector2(0, -205);
    }

    /// <summary>
    /// Hides the panel, stores the new child's name and plays the pet event dialog for the new
    /// horoscope, or 1 without a creator; when it ends, sendJobSelect passes the choice on through
    /// the selected item.
    /// </summary>
    public void PetAcquireEvent()
    {
        // 전직 dialog를 실행한다.
        gameObject.SetActive(false);
        s_bPetAcquireDialog = true;

        SetTempData();
        string strPath = "PetEvent_";
        if (UIManager.Inst.ngCreate != null)
            strPath += UIManager.Inst.ngCreate.GetNewHoroscope().ToString();
        else
            strPath += "1";
        Managers.uiDialog.SetDialog(strPath);
        Managers.uiDialog.SetDialogEndFunc(sendJobSelect);
    }
    private void    SetTempData()
    {
        if (UIManager.Inst.ngCreate != null)
        {
            Managers.FamilyData.child.name = UIManager.Inst.ngCreate.GetNewChildName();
        }
    }

    private void    sendJobSelect()
    {
        // Needs a selected item, set before PetAcquireEvent runs.
        selObject.GetComponent<HopeItem>().sendJobSelect();
        NGHope.s_bPetAcquireDialog = false;
    }

    /// <summary>
    /// Like PetAcquireEvent, but advances the dialog first and ends with TutorialJobSel.
    /// </summary>
    public void TutorialJobSelect()
    {
        gameObject.SetActive(false);
        s_bPetAcquireDialog = true;
        SetTempData();
        Managers.uiDialog.NextData();
        string strPath = "PetEvent_";
        if (UIManager.Inst.ngCreate != null)
            strPath += UIManager.Inst.ngCreate.GetNewHoroscope().ToString();
        else
            strPath += "1";
        Managers.uiDialog.SetDialog(strPath);
        Managers.uiDialog.SetDialogEndFunc(TutorialJobSel);
    }

    /// <summary>
    /// Sends the tutorial row's end index to create the character and its job type as the hope
    /// purpose; the flag stays set if the row is missing.
    /// </summary>
    private void    TutorialJobSel()
    {
        GameTableStruct.QUESTCONDITION_TABLE t_data;
        if (Managers.table.m_tbl_QuestCondition.TryGetValue((int)GameDefine.eOUT_GAME_TYPE.CHAPTER11_CHOICE_GOOD2, out t_data))
        {
            UIManager.Inst.ngCreate.SendPckCreateCharacter((ushort)t_data.wEndIndex);
            Managers.Packet.SendHopePurposeType(t_data.byJobType);
            NGHope.s_bPetAcquireDialog = false;
        }
    }

    /// <summary>
    /// Prerequisite text for class types 2 to 4; any other class yields an empty string.
    /// </summary>
    private string GetPrerequisite(int nJobType, int nClassType)
    {
        switch (nClassType)
        {
            case 2: return StringDefine.Get(200300);
            case 3: return StringDefine.Get(200301);
            case 4: return StringDefine.Get(200302);
        }
        return string.Empty;
    }

    /// <summary>
    /// 엔딩정보를 파싱하는 함수
    /// </summary>
    public static void ParserEnding(int[] ending)
    {
        // Clears both completed lists and restarts ids at 1, so call it before ParserEnding2,
        // which appends.
        completeEnding.Clear();
        completeList.Clear();
        endingIdx = 1;

        /* 패킷에 의해 갱신된 엔딩 */
        for (int i = 7; i >= 0; i--)
        {
            // Words are read from ending[7] down to ending[0], each covering 32 consecutive ids:
            // ending[7] holds ids 1 to 32, ending[6] ids 33 to 64.
            InsertCompletedEnding(ref endingIdx, ending[i]);
        }
    }

    public static void ParserEnding2(int[] ending)
    {
        // The second block starts at 0x101 and reads ending[0] first, so ending[0] covers ids 257
        // to 288.
        endingIdx = 0x101;
        for (int i = 0; i < 8; i++)
        {
            InsertCompletedEnding(ref endingIdx, ending[i]);
        }
    }

    /// <summary>
    /// Bit i marks id endingId + i as complete, and endingId advances by 32 either way. For the
    /// word 5, bits 0 and 2 are set, so with endingId 1 ids 1 and 3 are checked and endingId ends
    /// at 33.
    /// </summary>
    static void InsertCompletedEnding(ref int endingId, int dwBitField)
    {
        if( dwBitField == 0 )
        {
            endingId += 32; // 비트가 모두 0이면 32개중 모두 불필요한 것
            return;
        }

        for (int i = 0; i < 32; i++)
        {
            if ((dwBitField & (1 << i)) != 0)
            {
                GameTableStruct.PMO_ENDING_TABLE t_pmo_ending;
                GameTableStruct.QUESTCONDITION_TABLE t_quest_data;

                // Set bits whose id is not in the ending table are ignored.
                if (Managers.table.m_tbl_Ending.TryGetValue(endingId, out t_pmo_ending))
                {
                    if (Managers.table.m_tbl_QuestCondition.TryGetValue(t_pmo_ending.EGroup, out t_quest_data))
                    {
                        // 최고전직 등급 변경
                        completeEnding.Add(t_quest_data.byJobClassType);
                        completeJobClassType = completeJobClassType >= t_quest_data.byJobClassType ? completeJobClassType : t_quest_data.byJobClassType;
                    }
                    // Recorded even when its group has no quest-condition row.
                    completeList.Add(endingId);
                }
            }

            // Advances for clear bits too, keeping ids aligned with bit positions.
            endingId += 1;
        }
    }
}
