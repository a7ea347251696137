using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using GameTableStruct;

/// <summary>
/// 테이블 관리자: each table is one tab-separated file in Resources "Table/&lt;name&gt;" whose header row
/// names the row class's fields; the first column is the key. A table without a file is empty.
/// </summary>
public class TableManager
{
	public Dictionary<int, ITEM_TABLE> m_tbl_Item;
	public Dictionary<int, PMO_ENDING_TABLE> m_tbl_Ending;
	public Dictionary<int, PMO_FAMILY_TABLE> m_tbl_Family;
	public Dictionary<int, QUESTCONDITION_TABLE> m_tbl_QuestCondition;
	public Dictionary<int, STORE_TABLE> m_tbl_Store;
	public Dictionary<int, OPENSYS_TABLE> m_tbl_OpenSys;
	public Dictionary<int, RULLET_TABLE> m_tbl_Rullet;
	public Dictionary<int, PET_TABLE> m_tbl_Pet;
	public Dictionary<int, PETUPGRADE_TABLE> m_tbl_PetUpgrade;
	public Dictionary<int, PETCOMPOSE_TABLE> m_tbl_PetCompose;
	public Dictionary<int, PET_POS_TABLE> m_tbl_PetPos;
	public Dictionary<int, PAY_AOS_TABLE> m_tbl_Pay;
	public Dictionary<int, NORMALEVENT_TABLE> m_tbl_NormalEvent;
	public Dictionary<int, FURNITUREINFOPOS_TABLE> m_tbl_FurnitureInfoPos;
	public Dictionary<int, ATTEND_GIFT_TABLE> m_tbl_AttendGift;
	public Dictionary<int, List<ACHIEVEMENT_TABLE>> m_tbl_Achievement;
	public Dictionary<int, ZONE_TABLE> m_tbl_Zone;
	public Dictionary<int, SCHEDULE_TABLE> m_tbl_Schedule;
	public Dictionary<int, PREFER_TABLE> m_tbl_Prefer;
	public Dictionary<int, HOUSECAMERA_TABLE> m_tbl_HouseCamera;
	public Dictionary<int, HELPER_TABLE> m_tbl_Helper;
	public Dictionary<int, DESIGNCHANGE_TABLE> m_tbl_DesignChange;
	public Dictionary<int, CALENDAR_TABLE> m_tbl_Calendar;

	public void LoadAll()
	{
		m_tbl_Item = Load<ITEM_TABLE>("Item");
		m_tbl_Ending = Load<PMO_ENDING_TABLE>("Ending");
		m_tbl_Family = Load<PMO_FAMILY_TABLE>("Family");
		m_tbl_QuestCondition = Load<QUESTCONDITION_TABLE>("QuestCondition");
		m_tbl_Store = Load<STORE_TABLE>("Store");
		m_tbl_OpenSys = Load<OPENSYS_TABLE>("OpenSys");
		m_tbl_Rullet = Load<RULLET_TABLE>("Rullet");
		m_tbl_Pet = Load<PET_TABLE>("Pet");
		m_tbl_PetUpgrade = Load<PETUPGRADE_TABLE>("PetUpgrade");
		m_tbl_PetCompose = Load<PETCOMPOSE_TABLE>("PetCompose");
		m_tbl_PetPos = Load<PET_POS_TABLE>("PetPos");
		m_tbl_Pay = Load<PAY_AOS_TABLE>("Pay");
		m_tbl_NormalEvent = Load<NORMALEVENT_TABLE>("NormalEvent");
		m_tbl_FurnitureInfoPos = Load<FURNITUREINFOPOS_TABLE>("FurnitureInfoPos");
		m_tbl_AttendGift = Load<ATTEND_GIFT_TABLE>("AttendGift");
		m_tbl_Zone = Load<ZONE_TABLE>("Zone");
		m_tbl_Schedule = Load<SCHEDULE_TABLE>("Schedule");
		m_tbl_Prefer = Load<PREFER_TABLE>("Prefer");
		m_tbl_HouseCamera = Load<HOUSECAMERA_TABLE>("HouseCamera");
		m_tbl_Helper = Load<HELPER_TABLE>("Helper");
		m_tbl_DesignChange = Load<DESIGNCHANGE_TABLE>("DesignChange");
		m_tbl_Calendar = Load<CALENDAR_TABLE>("Calendar");

		// 업적은 번호마다 단계별 행이 여러 개다.
		m_tbl_Achievement = new Dictionary<int, List<ACHIEVEMENT_TABLE>>();
		foreach (KeyValuePair<int, ACHIEVEMENT_TABLE> row in Rows<ACHIEVEMENT_TABLE>("Achievement"))
		{
			if (!m_tbl_Achievement.ContainsKey(row.Key)) m_tbl_Achievement[row.Key] = new List<ACHIEVEMENT_TABLE>();
			m_tbl_Achievement[row.Key].Add(row.Value);
		}
	}

	public static Dictionary<int, T> Load<T>(string szName) where T : new()
	{
		Dictionary<int, T> dic = new Dictionary<int, T>();
		foreach (KeyValuePair<int, T> row in Rows<T>(szName))
			dic[row.Key] = row.Value;
		return dic;
	}

	/// <summary>The rows of one table file, each with the key of its first column.</summary>
	public static List<KeyValuePair<int, T>> Rows<T>(string szName) where T : new()
	{
		List<KeyValuePair<int, T>> rows = new List<KeyValuePair<int, T>>();
		TextAsset text = Resources.Load("Table/" + szName) as TextAsset;
		if (text == null)
			return rows;

		string[] lines = text.text.Replace("\r", string.Empty).Split('\n');
		string[] header = lines[0].Split('\t');
		FieldInfo[] fields = new FieldInfo[header.Length];
		for (int i = 0; i < header.Length; i++)
		{
			fields[i] = typeof(T).GetField(header[i].Trim());
			if (fields[i] == null)
				throw new FormatException("Table/" + szName + ": no field " + header[i]);
		}

		for (int l = 1; l < lines.Length; l++)
		{
			if (lines[l].Trim().Length == 0 || lines[l].StartsWith("#"))
				continue;
			string[] cols = lines[l].Split('\t');
			object row = new T();
			for (int i = 0; i < fields.Length && i < cols.Length; i++)
				fields[i].SetValue(row, Parse(cols[i], fields[i].FieldType));
			rows.Add(new KeyValuePair<int, T>(Convert.ToInt32(fields[0].GetValue(row)), (T)row));
		}
		return rows;
	}

	static object Parse(string szValue, Type type)
	{
		if (type == typeof(string))
			return szValue.Replace("\\n", "\n");
		if (szValue.Length == 0)
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		if (type.IsEnum)
			return Enum.Parse(type, szValue);
		if (type == typeof(bool))
			return szValue == "1" || szValue.ToLower() == "true";
		return Convert.ChangeType(szValue, type, CultureInfo.InvariantCulture);
	}
}
