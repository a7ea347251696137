using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 퀘스트 관리: the quests of the month and the ending flag.
/// </summary>
public class QuestManager
{
	public class QuestData
	{
		public int dwTargetIndex;
	}

	static QuestManager instans = new QuestManager();
	public static QuestManager Instans { get { return instans; } }

	public List<QuestData> questData = new List<QuestData>();
	public bool IsEnding;
}
