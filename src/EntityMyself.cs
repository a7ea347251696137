/*
 * Holds a daughter character's room state: equipped item ids by slot, the idle animation name, the
 * animations queued to repeat and the movement flags. InviteCharBuild makes a guest's GameObject
 * from a packet. The guest list must already hold that invite number.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 내 딸 (and, as EntityInvitePlayer, a guest daughter): what she wears, her idle animation, the
/// animations she repeats and her place in the room.
/// </summary>
public class EntityMyself : EntityPlayer
{
	public static bool bAutoSchedule;

	public class CharGenerator
	{
		public Dictionary<short, int> dicEquip = new Dictionary<short, int>();

		public void EquipItem(short sSlot, int nItemID)
		{
			dicEquip[sSlot] = nItemID;
		}
	}

	public CharGenerator gen = new CharGenerator();
	public string szIdleAni = CharacterCommon.szPlayerIdleAnimation;
	public bool AniRepeat;
	public bool GroupDance;
	public int m_nInviteNum;
	public string m_strAccount = string.Empty;
	public string m_strFamilyName = string.Empty;
	public PlayerLoadState mLoadState;
	public GameHouseCamera commonCamera;
	public MouseRClickFx mouseFx;
	public SelectUserFx selectUserFx;
	public List<byte> listAniRepeat = new List<byte>();
	public bool bMove;

	public void AddAniRepeat(byte byAni)
	{
		listAniRepeat.Add(byAni);
	}

	/// <summary>손님 캐릭터를 방에 만든다.</summary>
	public bool InviteCharBuild(InviteDaughterFeature pck)
	{
		m_nInviteNum = pck.byInviteNum;
		// 손님의 자리와 이름 (딸의 이름)은 손님 목록에서
		InviteDaughterInfo info = Managers.FamilyData.child.roomInvite.GetInvitedDaughter(pck.byInviteNum);
		m_strAccount = pck.strAccount;
		m_strName = info.strDaughter;
		entityGO = new GameObject("Invite" + pck.byInviteNum);
		entityGO.AddComponent<CapsuleCollider>();
		if (GameRoom.Inst) entityGO.transform.parent = GameRoom.Inst.transform;
		// The stored points are local x and z under the room, with y at 0; m_vPos keeps the world
		// position that results.
		entityGO.transform.localPosition = new Vector3(info.fPoint1, 0f, info.fPoint2);
		m_vPos = entityGO.transform.position;
		// Registering here lets EntityMgr.Update call this entity's Update every frame.
		EntityMgr.Instance.dicInviteChar[pck.byInviteNum] = this;
		mLoadState = PlayerLoadState.LoadDone;
		return true;
	}

	public override void ActionChange(string szActionName)
	{
		szIdleAni = szActionName;
	}

	public void StopMove()
	{
		bMove = false;
		m_bRun = false;
	}

	public void AutoScheduleEnd()
	{
		// The flag is static, so clearing it ends auto scheduling for every instance.
		bAutoSchedule = false;
		StopMove();
	}
}
