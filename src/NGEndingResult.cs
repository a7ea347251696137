using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 엔딩 결과 패널.
/// </summary>
public class NGEndingResult : MonoBehaviour
{
	public bool bRecvEndStart;
	/// <summary>결과를 닫고 앨범을 기다리는 중 (저장 확인).</summary>
	public bool bAlbumCheck;

	public void RecvEndStart()
	{
		bRecvEndStart = true;
		gameObject.SetActive(true);
	}

	/// <summary>엔딩이면 앨범을 받아 저장 확인으로.</summary>
	public void funcClose(GameObject go)
	{
		gameObject.SetActive(false);
		bAlbumCheck = Managers.FamilyData.bIsEndDirect;
		if (bAlbumCheck)
			Managers.Packet.sendEndingReadAlbum(Managers.FamilyData.Userid);
	}

	/// <summary>앨범이 오면: 가득 차 딸이 저장되지 못했으면 칸 구매부터 (칸을 비우는 중), 아니면 그 직업의 컬렉션.</summary>
	public void AlbumCheck(revPck_EndingReadAlbum album)
	{
		bAlbumCheck = false;
		if (album.albumCount >= Managers.FamilyData.sEndingSlotCount && !album.albumList.Exists(a => a.daughterName == Managers.FamilyData.child.name))
		{
			Managers.FamilyData.AlbumSlotCheck = true;
			UIManager.Inst.ngAlbum.AlbumSaveCheckShow(album);
		}
		else
			UIManager.Inst.ngAlbum.EndingJobCollectionShow();
	}
}
