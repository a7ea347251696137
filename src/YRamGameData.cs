/*
 * Keeps the invited-daughter slots of a room, their appearance data and a friend's profile and
 * score record. Slots are list indexes 0 to 14 and match each entry's byInviteNum. Slots 0 to 9
 * hold the player's own daughters and slots from 10 hold friends' daughters. RecvInviteRoomList
 * must fill the info slots before RecvInviteRoomListFeature, which builds characters only for
 * slots that have info. ReCreateInviteFriends later rebuilds characters from both lists. Methods
 * that send packets act only when this instance is the current child's roomInvite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvitedDaughters
{
	/// <summary>
	/// Set to true only at the end of RecvInviteRoomList and reset by Clear.
	/// </summary>
	public bool bRecvData;
	private List<InviteDaughterInfo> lstRoomInvite;
	private List<InviteDaughterFeature> lstRoomFeature;
	
	public InvitedDaughters()
	{
		bRecvData = false;
		// Both lists are pre-filled with 15 nulls so that index-based setters can write any slot
		// from 0 to 14.
		lstRoomInvite = new List<InviteDaughterInfo>(15);
		lstRoomFeature = new List<InviteDaughterFeature>(15);

		for(int i = 0; i < 15; ++i){
			lstRoomInvite.Add(null);
			lstRoomFeature.Add(null);
		}
	}
	
	public void Clear()
	{
		bRecvData = false;
		for(int i = 0; i < lstRoomInvite.Count; ++i)
			lstRoomInvite[i] = null;
		
		for(int i = 0; i < lstRoomFeature.Count; ++i)
			lstRoomFeature[i] = null;
	}
	
	public int GetEmptyInviteNum(bool bMyDaughter)
	{
		// Returns -1 for an instance that is not the current child's invite set.
		if( Managers.FamilyData.child.roomInvite != this)
			return -1;
		
		if(bMyDaughter)
		{
			for(int i = 0; i < 10; ++i){
				if(lstRoomInvite[i] == null)
					return i;
			}
		}
		else
		{
			// Friend slots start at 10, so the default of 12 searches slots 10 and 11; with a
			// table row whose bBestFriend is 3, slots 10 to 12 are searched.
			int MaxFriendNum = 12;
			GameTableStruct.PMO_FAMILY_TABLE databuff = null;
			if(Managers.table.m_tbl_Family.TryGetValue(Managers.FamilyData.FamilyRank, out databuff))
				MaxFriendNum = 10 + databuff.bBestFriend;
			
			for(int i = 10; i < MaxFriendNum; ++i){
				if(lstRoomInvite[i] == null)
					return i;
			}
		}
		
		// -1 means every searched slot is taken.
		return -1;
	}
	
	public void SetInvite(int inviteIndex, InviteDaughterInfo info)
	{
		// An out-of-range index is ignored silently.
		if(inviteIndex < 0 || inviteIndex >= lstRoomInvite.Count)
			return;
		
		lstRoomInvite[inviteIndex] = info;
	}
	
	public InviteDaughterInfo GetInvitedDaughter(int inviteIndex)
	{
		// Unlike SetInvite, the index is not checked, so a value outside 0 to 14 throws.
		return lstRoomInvite[inviteIndex];
	}
	
	public InviteDaughterInfo GetInvitedDaughter(string account, string name)
	{
		// Both account and daughter name must match, and the first matching slot wins.
		for(int i = 0; i < lstRoomInvite.Count; ++i){
			if(lstRoomInvite[i] != null){
				if(lstRoomInvite[i].strAccount == account){
					if(lstRoomInvite[i].strDaughter == name)
						return lstRoomInvite[i];
				}
			}
		}
		return null;
	}
	
	public bool IsInvitedDaughter(string account, string name)
	{
		for(int i = 0; i < lstRoomInvite.Count; ++i){
			if(lstRoomInvite[i] != null){
				if(lstRoomInvite[i].strAccount == account){
					if(lstRoomInvite[i].strDaughter == name)
						return true;
				}
			}
		}
		return false;
	}
	
	public void DeleteInvitedDaughter(int inviteNum)
	{
		if( Managers.FamilyData.child.roomInvite != this)
			return;
		
		// The server is told before the local slots are cleared, and both the info slot and the
		// feature slot are emptied.
		PacketHandler.Instance.SendInviteRoomListDelete(inviteNum, Managers.FamilyData.Userid, Managers.FamilyData.child.name);
		
		lstRoomInvite[inviteNum] = null;
		lstRoomFeature[inviteNum] = null;
	}
	
	public void UpdateInvitedAniRepeat(int inviteNum, float fPoint1, float fPoint2, bool bPlayAni)
	{
		if( Managers.FamilyData.child.roomInvite != this)
			return;
		
		// An empty slot is left alone and no packet is sent.
		if(lstRoomInvite[inviteNum] != null)
		{
			lstRoomInvite[inviteNum].fPoint1 = fPoint1;
			lstRoomInvite[inviteNum].fPoint2 = fPoint2;
			lstRoomInvite[inviteNum].byPlayAni = (bPlayAni ? (byte)1 : (byte)0);
			
			SendInviteRoomListUpdate(inviteNum);
		}
	}
	
	public void SendInviteRoomListUpdate(int inviteNum)
	{
		if( Managers.FamilyData.child.roomInvite != this)
			return;
		
		// The packet carries the sender's account and child name plus a copy of the slot's info,
		// so the slot must not be null.
		InviteDaughterUpdateInfo pck = new InviteDaughterUpdateInfo();
		pck.strMyAccount = Managers.FamilyData.Userid;
		pck.strMyDaughter = Managers.FamilyData.child.name;
		pck.byInviteNum = lstRoomInvite[inviteNum].byInviteNum;
		pck.byMyDaughter = lstRoomInvite[inviteNum].byMyDaughter;
		pck.strAccount = lstRoomInvite[inviteNum].strAccount;
		pck.strFamilyName = lstRoomInvite[inviteNum].strFamilyName;
		pck.strDaughter = lstRoomInvite[inviteNum].strDaughter;
		pck.fPoint1 = lstRoomInvite[inviteNum].fPoint1;
		pck.fPoint2 = lstRoomInvite[inviteNum].fPoint2;
		pck.byPlayAni = lstRoomInvite[inviteNum].byPlayAni;
		PacketHandler.Instance.SendInviteRoomListUpdate(pck);
	}
	
	public InviteDaughterFeature GetDaughterFeature(int inviteIndex)
	{
		return lstRoomFeature[inviteIndex];
	}
	
	public void SetDaughterFeature(int inviteIndex, InviteDaughterFeature feature)
	{
		if(inviteIndex < 0 || inviteIndex >= lstRoomFeature.Count)
			return;
		
		lstRoomFeature[inviteIndex] = feature;
	}
	
	public void ReCreateInviteFriends()
  {      
		// Only slots with both info and feature get a character; the slot is reset to null in
		// EntityMgr before a new character is built from the feature.
		for(int i = 0; i < lstRoomFeature.Count; ++i){
			InviteDaughterInfo info = lstRoomInvite[i];
			InviteDaughterFeature feature = lstRoomFeature[i];
			if(info != null){
				if(feature != null){
					EntityMgr.Instance.InsertInviteChar(feature.byInviteNum, null);
					
					EntityInvitePlayer entityIV = new EntityInvitePlayer();
					
					entityIV.InviteCharBuild(feature);
					entityIV.AniRepeat = (info.byPlayAni == 1 ? true : false);
					entityIV.m_strFamilyName = info.strFamilyName; 
					// GroupDance comes from the friend-room self in a friend's room, otherwise
					// from the player's own entity.
					if(Managers.FriendRoomData.bIsFrienRoom)
						entityIV.GroupDance = Managers.FriendRoomData.friendMyself.GroupDance;
					else
						entityIV.GroupDance = EntityMgr.Instance.GetEntityMySelf().GroupDance; 
				}
			}
		}
	}
	
	public void RecvInviteRoomList(revPck_InviteDaughterList pck)
	{
		// Clearing first empties slots missing from the packet and drops old features, and
		// bRecvData stays false until the loop ends.
		Clear();
		
		// The wall position is the lowest allowed x.
		float wall = Managers.FamilyData.GetWallPos(Managers.FamilyData.FamilyRank);
		
		for(int i = 0; i < pck.InviteList.Count; ++i){
			int nInviteNum = pck.InviteList[i].byInviteNum;
			InviteDaughterInfo info = pck.InviteList[i];
			SetInvite(nInviteNum, info);
			
			if( Managers.FamilyData.child.roomInvite == this){
				// Positions outside x 34 down to the wall or z 31 to 33 are moved 0.4 right of and
				// in front of the player, and the correction is sent back; for example fPoint2 of
				// 30 is below 31 and gets replaced.
				if(info.fPoint1 > 34 || info.fPoint1 < wall || info.fPoint2 > 33 || info.fPoint2 < 31)
				{
					Vector3 myPos = EntityMgr.Instance.GetEntityMySelf().entityGO.transform.localPosition;
					info.fPoint1 = myPos.x + 0.4f;
					info.fPoint2 = myPos.z + 0.4f;
					SendInviteRoomListUpdate(nInviteNum);
				}
			}
		}
		
		bRecvData = true;
	}
	
	public void RecvInviteRoomListFeature(revPck_InviteDaughterFeature pck)
	{
		// Features whose slot has no info are skipped, so the info list must already be filled.
		for(int i = 0; i < pck.InviteList.Count; ++i){	
			InviteDaughterFeature feature = pck.InviteList[i];
			
			InviteDaughterInfo info = GetInvitedDaughter(feature.byInviteNum);
			if(info != null){
				
				EntityMgr.Instance.InsertInviteChar(info.byInviteNum, null);
				EntityInvitePlayer entityIV = new EntityInvitePlayer();
				entityIV.InviteCharBuild(feature);
				entityIV.AniRepeat = (info.byPlayAni == 1 ? true : false);
				entityIV.m_strFamilyName = info.strFamilyName; 
				if(Managers.FriendRoomData.bIsFrienRoom)
					entityIV.GroupDance = Managers.FriendRoomData.friendMyself.GroupDance;
				else
					entityIV.GroupDance = EntityMgr.Instance.GetEntityMySelf().GroupDance;
				
				// The feature is kept so ReCreateInviteFriends can rebuild the character later.
				SetDaughterFeature(feature.byInviteNum, feature);
			}
		}
	}
	
	public Vector3 GetEmptyPosition()
	{
    float MIN_GAP = 0.4f;
		Vector3 myPos = EntityMgr.Instance.GetEntityMySelf().entityGO.transform.localPosition;
		float x = myPos.x + 0.4f;
		List<EntityMyself> entitylist = new List<EntityMyself>();
	    // Only invited characters strictly right of the player are considered.
	    foreach(EntityMyself inviteTemp in EntityMgr.Instance.dicInviteChar.Values){
			if(inviteTemp == null)
				continue;
			
			Vector3 vpos = inviteTemp.entityGO.transform.localPosition;
			
			if(vpos.x <= myPos.x) 
				continue;
			
			entitylist.Add(inviteTemp);	
		}
		
		// Sorting by x lets the loop scan gaps from left to right.
		entitylist.Sort(delegate(EntityMyself lhs, EntityMyself rhs)
		{
			Vector3 vx = lhs.entityGO.transform.localPosition;
			Vector3 vy = rhs.entityGO.transform.localPosition;
			return vx.x.CompareTo(vy.x);
		});
		
		if(entitylist.Count > 0)
		{
			float prevPos = myPos.x;
			for(int i = 0; i < entitylist.Count; ++i)
			{
				Vector3 nextPos = entitylist[i].entityGO.transform.localPosition;
				// With the player at x 30 and characters at 30.3 and 31.5, the first gap is 0.3
				// and the second is 1.2, which is wider than 0.8, so x becomes 30.7. Without such
				// a gap x is the last character plus 0.4, and with no characters to the right it
				// stays at the player's x plus 0.4.
				if(nextPos.x-prevPos > MIN_GAP*2){
					x = prevPos + MIN_GAP;
					break;
				}else{
					if(i == entitylist.Count-1)
						x = nextPos.x + MIN_GAP;
				}
				
				prevPos = nextPos.x;
			}
		}
		
		// The result is capped at 33.8 on x.
		if(x > 33.8f)
			myPos.x = 33.8f;
		else
			myPos.x = x;
		
		myPos.z += 0.4f;
		
		return myPos;
	}
}


public class FriendData : KakaoProfile
{
	public const byte Kakao = 0x1;
	public const byte Game	= 0x2;
	
	public Texture2D image = null;
	
	public byte friendType;
	public string szGrade = string.Empty;
	public float fTiaraTime;

	public int nTotalOrder;
	public int nTotalRank;
	
	public bool bAssistor;
	public bool bInviteMsg;
	public bool sendBF;
	public bool revBF;

	public bool bSendTiara;
	
	// request data
	public byte bySex;
	public byte byGpsFlag;
	
	public int dwWeeklyScore = 0;
	public uint dwAccrueScore = 0;
	public byte byGrade = 0;
	public byte byTiaraFlag = 0;
	
	public int dwSendTiaraTime = 0;
	public bool bPesterTiara = true;
	public bool bPesterRuby = true;
	public byte byPrefer = 0;
	
	public int dwEndingScore = 0;
	
	public int dwWakeupTime = 0;
	public int dwLastPlayTime = 0;
	public byte byLoginState = 0;

	public int dwKF_DBTotalOrder = 0;
	public int dwKF_DBTotalRank = 0;
	public int dwKF_TotalRank = -1;
	
	/// <summary>
	/// Each array is indexed by an eKFGameType value cast to int, so it has three entries.
	/// </summary>
	public int[] dwKF_Score = { 0, 0, 0};
	public string[] strKF_BestGirlName = { null, null, null };
	public int[] dwKF_FriendRank = { 0, 0, 0 };
	public int dwKF_LastTotalRankIndex = 0;
	public int dwKF_LastTotalRank = 0;

	/// <summary>
	/// The base profile starts with empty strings and the two given flags.
	/// </summary>
	public FriendData() : base(string.Empty, string.Empty, string.Empty, false, true)
	{
		bPesterTiara = true;
		bPesterRuby = true;
	}

	public int GetKFScore(eKFGameType type)
	{
		// ALL adds the film and cosmetic scores, so 120 and 80 give 200; any other type indexes
		// the array directly.
		if (eKFGameType.ALL == type)
			return dwKF_Score[(int)eKFGameType.FILM_KF] + dwKF_Score[(int)eKFGameType.COSMETIC_KF];
		return dwKF_Score[(int)type];
	}
	
	public string GetKFBestGirl(eKFGameType type)
	{
		// For ALL, the girl from the higher-scoring game is returned, and a tie goes to film.
		if (eKFGameType.ALL == type)
			return (dwKF_Score[(int)eKFGameType.FILM_KF] >= dwKF_Score[(int)eKFGameType.COSMETIC_KF]) ? strKF_BestGirlName[(int)eKFGameType.FILM_KF] : strKF_BestGirlName[(int)eKFGameType.COSMETIC_KF];
		return strKF_BestGirlName[(int)type];
	}
	
	public void Set(KakaoProfile kp)
	{
        // Only these four profile fields are copied; all game and score fields keep their values.
        szUserID = kp.szUserID;
        szKakaoProfileName = kp.szKakaoProfileName;
		familyName = kp.familyName;
		bBlockMsg = kp.bBlockMsg;
	}
}
