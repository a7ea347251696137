/*
 * Fills this GameObject with one row for each entry in QuestManager.Instans.questData. The
 * schedule table's bytype for each entry decides whether a schedule, rest or field prefab is used.
 * When FamilyData.bUpdateMainQuestReq is set, SetQuest only sends the request and builds no rows.
 * Rows stack downward by nItemIndex, which SetQuest resets to 0 and each Add method raises by one.
 * Disabling the component destroys every row created.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGMonthlyQuest : MonoBehaviour
{
	private int	nItemIndex;
	private List<GameObject> questObjList = new List<GameObject>();
	
	private void OnDisable()
	{
		ClearQuestData();
	}
	
	private void ClearQuestData()
	{
		if(questObjList != null)
		{
			// Destroyed entries stay in the list. Unity's bool test on a destroyed object is
			// false, so later passes skip them.
			for(int i = 0; i < questObjList.Count; i++)
				if(questObjList[i])
					Destroy(questObjList[i]);
		}
	}
	
	public	void SetQuest()
	{
		nItemIndex = 0;
		
		// While an update is pending, the request goes out and no rows are built. CreateQuestItem
		// is public, so rows can also be added one at a time.
		if(Managers.FamilyData.bUpdateMainQuestReq)
		{
			Managers.FamilyData.MainQuestReq();
		}
		else
		{
			for(int i = 0; i < QuestManager.Instans.questData.Count; i++)
			{		
				if(QuestManager.Instans.questData[i] == null)
					continue;
				
				CreateQuestItem(QuestManager.Instans.questData[i].dwTargetIndex);
			}
		}
	}
	
	public void CreateQuestItem(int index)
	{
		GameTableStruct.SCHEDULE_TABLE tableData = null;	
		if( Managers.table.m_tbl_Schedule.TryGetValue( index, out tableData ) == true )
		{
			// bytype 1 and 2 use the schedule prefab, 3 the rest prefab and 5 the field prefab.
			// Any other type, or an index missing from the table, adds nothing and leaves
			// nItemIndex unchanged.
			switch(tableData.bytype)
			{
			case 1: case 2: // 훈련
				CreateSchedulePrefab(index);
				break;
			case 3: // 휴식
				CreateRestPrefab(index);
				break;
			case 5: // 필드
				CreateFieldPrefab(index);
				break;
			}
		}
	}
	
	private GameObject CreatePrefab(GameObject prefab)
	{
		GameObject questObj = (GameObject)GameObject.Instantiate(prefab);
		questObj.transform.parent = gameObject.transform;			
		// Each row sits 115 units below the one before it, relative to the prefab's position:
		// nItemIndex 0 is at +15 and 1 is at −100.
		questObj.transform.position += new Vector3(90, 15 + -115*nItemIndex, 0);
		questObj.SetActive(true);

		// The child objects "Disable" and "Count" are hidden on every new row, if present.
		Transform disableObj = questObj.transform.FindChild("Disable");
		if(disableObj != null)
			disableObj.gameObject.SetActive(false);
		
		Transform countObj = questObj.transform.FindChild("Count");
		if(countObj != null)
			countObj.gameObject.SetActive(false);

		return questObj;
	}
	
	private void AddScheduleItem(GameObject questObj, int index)
	{
		NGScheduleItem scheduleItem = questObj.GetComponent<NGScheduleItem>();
		
		if(scheduleItem != null)
			scheduleItem.SetData(index);
		
		questObjList.Add(questObj);
		nItemIndex++;
	}
	
	private void AddFieldItem(GameObject questObj, int index)
	{
		NGFieldItem fieldItem = questObj.GetComponent<NGFieldItem>();
		
		if(fieldItem != null)
		{
			fieldItem.SetData(index);
			// Field rows are always enabled here, with no stage check like the one in
			// NGFieldPanel.
			fieldItem.FieldEnable(true);
		}
		
		questObjList.Add(questObj);
		nItemIndex++;
	}
	
	private void CreateSchedulePrefab(int index)
	{
		if(UIManager.Inst.ngMonthlySchedule != null)
		{
			if(UIManager.Inst.ngMonthlySchedule.schedulePrefab)
			{
				GameObject questObj = CreatePrefab(UIManager.Inst.ngMonthlySchedule.schedulePrefab);
				if(questObj)
				{
					AddScheduleItem(questObj, index);
				}
			}
		}
	}
	
	private void CreateRestPrefab(int index)
	{
		if(UIManager.Inst.ngMonthlySchedule != null)
		{
			if(UIManager.Inst.ngMonthlySchedule.scheduleRestPrefab)
			{
				GameObject questObj = CreatePrefab(UIManager.Inst.ngMonthlySchedule.scheduleRestPrefab);
				if(questObj)
				{
					AddScheduleItem(questObj, index);
				}
			}
		}
	}

	private void CreateFieldPrefab(int index)
	{
		if(UIManager.Inst.ngMonthlySchedule != null)
		{
			if(UIManager.Inst.ngMonthlySchedule.scheduleFieldPrefab)
			{
				GameObject questObj = CreatePrefab(UIManager.Inst.ngMonthlySchedule.scheduleFieldPrefab);
				if(questObj)
				{
					AddFieldItem(questObj, index);
				}
			}
		}
	}

	private int GetFieldGrade(byte fieldType)
	{
		// Maps fieldType 0..3 to byStage1..4 when byMaxArea reaches fieldType+1, and otherwise
		// returns 0. For example, fieldType 2 with byMaxArea 2 gives 0.
		int fieldGrade = 0;
		switch(fieldType)
		{
		case 0: // 동부
			if(Managers.FamilyData.byMaxArea >= 1)
				fieldGrade = Managers.FamilyData.byStage1;
			break;
		case 1:
			if(Managers.FamilyData.byMaxArea >= 2)
				fieldGrade = Managers.FamilyData.byStage2;
			break;
		case 2:
			if(Managers.FamilyData.byMaxArea >= 3)
				fieldGrade = Managers.FamilyData.byStage3;
			break;
		case 3:
			if(Managers.FamilyData.byMaxArea >= 4)
				fieldGrade = Managers.FamilyData.byStage4;
			break;
		}

		return fieldGrade;
	}
}
