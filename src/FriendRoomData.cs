using UnityEngine;

/// <summary>
/// 친구 방 방문: whose room the player is visiting.
/// </summary>
public class FriendRoomData
{
	public class RoomOwner
	{
		public string strAccount = string.Empty;
		public string strName = string.Empty;
		public byte byFamilyRank;
	}

	public bool bIsFrienRoom;
	public bool bEndingChildVisitInAlbum;
	public string szUserSid = string.Empty;
	public string szFamilyName = string.Empty;
	public string szDaughterName = string.Empty;
	public RoomOwner data = new RoomOwner();
	public EntityMyself friendMyself;
	public int nFade;

	/// <summary>방 이동 페이드: 1 goes home.</summary>
	public void StartFade(int nType)
	{
		nFade = nType;
		if (UIManager.Inst.ngEventFade) UIManager.Inst.ngEventFade.SceneChangeStart();
		if (nType == 1)
		{
			bIsFrienRoom = false;
			Managers.Procedure.ZoneChange(2, 0);
		}
	}
}
