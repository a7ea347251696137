/*
 * Keeps the spawned quest row objects so they can all be destroyed together.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 퀘스트 패널.
/// </summary>
public class NGQuest : MonoBehaviour
{
	public List<GameObject> listQuestItem = new List<GameObject>();

	public void DeleteQuestItemAll()
	{
		foreach (GameObject go in listQuestItem)
			Destroy(go);
		// Clearing drops the destroyed entries, so a later pass does not touch them again.
		listQuestItem.Clear();
	}
}
