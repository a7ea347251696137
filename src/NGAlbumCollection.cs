/*
 * Builds one card for each ending-table entry of job rank 1 and marks on it the collected endings
 * of the same job type. It also fills a three-slot view with the ranks of one job. SetTables reads
 * NGAlbum.pckReadCollection and UpdateAlbumIcon reads NGAlbum.pckEndingReadAlbum, so each needs
 * its reply to have arrived. nCurCard indexes listCard and wraps around in both directions.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 앨범 컬렉션: one card a job (its first-rank ending) with the endings collected for it, and the
/// job-rank view of one job's three ranks.
/// </summary>
public class NGAlbumCollection : MonoBehaviour
{
	public GameObject goCollection;
	public GameObject goJobRank;
	public UIScrollView scroll_Collection;
	public UIGrid gridCollection;
	public AlbumCardItem baseCard;
	public AlbumCardItem[] jobRanks = new AlbumCardItem[3];
	public List<AlbumCardItem> listCard = new List<AlbumCardItem>();
	public int nCurCard;

	public void SetTables()
	{
		// Clearing first makes a repeated SetTables replace the cards instead of adding a second
		// set.
		Clear();
		foreach (KeyValuePair<int, GameTableStruct.PMO_ENDING_TABLE> kv in Managers.table.m_tbl_Ending)
		{
			if (kv.Value.bJobRank != 1) continue;
			AlbumCardItem card = (AlbumCardItem)Instantiate(baseCard);
			card.name = string.Format("Card{0:000}", kv.Key);
			card.cardType = NGAlbum.CardType.Collection;
			card.transform.parent = gridCollection.transform;
			card.gameObject.SetActive(true);
			card.SetTable(kv.Key);
			UIEventListener.Get(card.gameObject).onClick = UIManager.Inst.ngAlbum.OnCollectionCardClick;
			// A collected ending whose index is not in the table is skipped; every other collected
			// ending with this card's job type is passed to SetLearnInfo, once per match.
			foreach (revPck_ReadCollection.Collection c in NGAlbum.pckReadCollection.listCollection)
			{
				GameTableStruct.PMO_ENDING_TABLE data;
				if (Managers.table.m_tbl_Ending.TryGetValue(c.dwEndingIndex, out data) && data.bJobType == kv.Value.bJobType)
					card.SetLearnInfo(c.szName, c.dwEndingIndex, true);
			}
			listCard.Add(card);
		}
		Reposition(false);
	}

	public void Clear()
	{
		foreach (AlbumCardItem card in listCard)
			if (card) Destroy(card.gameObject);
		listCard.Clear();
		nCurCard = 0;
	}

	public void SetActive_JobRank(bool bActive)
	{
		goJobRank.SetActive(bActive);
		goCollection.SetActive(!bActive);
	}

	public void Reposition(bool bImmediate)
	{
		gridCollection.Reposition();
	}

	/// <summary>앨범 표시: cards whose job has a daughter in the album.</summary>
	public void UpdateAlbumIcon()
	{
		foreach (AlbumCardItem card in listCard)
		{
			bool bInAlbum = false;
			GameTableStruct.PMO_ENDING_TABLE data;
			foreach (revPck_EndingReadAlbum.AlbumInfo info in NGAlbum.pckEndingReadAlbum.albumList)
				if (Managers.table.m_tbl_Ending.TryGetValue(info.endingId, out data) && data.bJobType == card.bJobType) bInAlbum = true;
			if (card.objAlbumIcon) card.objAlbumIcon.SetActive(bInAlbum);
		}
	}

	/// <summary>모은 엔딩이 있는 카드만 직업 순위로 넘어간다.</summary>
	public bool OnCardClick(GameObject obj)
	{
		AlbumCardItem card = obj.GetComponent<AlbumCardItem>();
		if (card == null || card.count == 0)
			return false;
		// Storing the clicked card's place lets PreviousCard and NextCard step on from it.
		nCurCard = listCard.IndexOf(card);
		ShowJobCollection(card.endingId);
		return true;
	}

	public void PreviousCard()
	{
		if (listCard.Count == 0) return;
		// Adding Count before the modulo keeps the index non-negative: with 5 cards, index 0
		// becomes (0 + 5 - 1) % 5 = 4, the last card.
		nCurCard = (nCurCard + listCard.Count - 1) % listCard.Count;
		ShowJobCollection(listCard[nCurCard].endingId);
	}

	public void NextCard()
	{
		if (listCard.Count == 0) return;
		// With 5 cards, index 4 wraps to (4 + 1) % 5 = 0.
		nCurCard = (nCurCard + 1) % listCard.Count;
		ShowJobCollection(listCard[nCurCard].endingId);
	}

	/// <summary>그 엔딩의 직업: its three ranks, each learned when collected.</summary>
	public void ShowJobCollection(int nEndingID)
	{
		GameTableStruct.PMO_ENDING_TABLE ending;
		// An unknown ending id leaves the view as it was, without switching to the rank view.
		if (!Managers.table.m_tbl_Ending.TryGetValue(nEndingID, out ending))
			return;
		for (int i = 0; i < jobRanks.Length; i++)
		{
			jobRanks[i].cardType = NGAlbum.CardType.JobRank;
			jobRanks[i].SetTable(0);
			// 그 등급이 없는 직업이면 칸은 비운다.
			jobRanks[i].gameObject.SetActive(false);
			// Slot i shows the job's rank i + 1 entry. The whole table is scanned for each slot,
			// so if two entries share that job and rank, the later one in enumeration order ends
			// up shown.
			foreach (KeyValuePair<int, GameTableStruct.PMO_ENDING_TABLE> kv in Managers.table.m_tbl_Ending)
			{
				if (kv.Value.bJobType != ending.bJobType || kv.Value.bJobRank != i + 1) continue;
				jobRanks[i].gameObject.SetActive(true);
				jobRanks[i].SetTable(kv.Key);
				foreach (revPck_ReadCollection.Collection c in NGAlbum.pckReadCollection.listCollection)
					if (c.dwEndingIndex == kv.Key) jobRanks[i].SetLearnInfo(c.szName, c.dwEndingIndex, false);
			}
		}
		SetActive_JobRank(true);
	}
}
