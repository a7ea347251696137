using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 엔티티 관리자: the entities of the current room (me, pets, guests by slot), their frames, and the
/// player's inventory and pets.
/// </summary>
public class EntityMgr : MonoBehaviour
{
	static EntityMgr inst;
	public static EntityMgr Instance
	{
		get
		{
			if (inst == null) inst = Managers.Inst.gameObject.AddComponent<EntityMgr>();
			return inst;
		}
	}

	public Dictionary<int, Entity> Mgr = new Dictionary<int, Entity>();
	public Dictionary<int, EntityMyself> dicInviteChar = new Dictionary<int, EntityMyself>();
	public PlayerInventory playerInventory = new PlayerInventory();
	public PetContainer petContainer = new PetContainer();
	public int MySocketID;
	public Entity TargetEntity;
	public int nClearInput;
	EntityMyself entityMyself;
	EntityPet entityPet;

	void Update()
	{
		foreach (Entity e in new List<Entity>(Mgr.Values)) e.Update();
		foreach (EntityMyself e in new List<EntityMyself>(dicInviteChar.Values)) if (e != null) e.Update();
	}

	void FixedUpdate()
	{
		foreach (Entity e in new List<Entity>(Mgr.Values)) e.FixedUpdate();
	}

	public EntityMyself GetEntityMySelf()
	{
		return entityMyself;
	}

	/// <summary>내 캐릭터 (the socket id the game server gave).</summary>
	public void SetEntityMySelf(EntityMyself myself)
	{
		entityMyself = myself;
		MySocketID = myself.m_dwSocketID;
		Mgr[myself.m_dwSocketID] = myself;
	}

	public EntityPet GetEntityPet()
	{
		return entityPet;
	}

	/// <summary>장착한 펫: the pet of the slot stands beside the daughter (the one before goes); no pet in the slot, none.</summary>
	public void SummonPet(short wSlot)
	{
		if (entityPet != null) entityPet.Dispose();
		entityPet = null;
		EquipItem item;
		if (!playerInventory.PetItemList.TryGetValue(wSlot, out item) || entityMyself == null || !entityMyself.entityGO) return;
		entityPet = new EntityPet { wSlot = wSlot, m_strName = "Pet" + item.dwItemID };
		entityPet.entityGO = new GameObject("MyPet");
		entityPet.entityGO.transform.parent = entityMyself.entityGO.transform.parent;
		entityPet.entityGO.transform.localPosition = entityMyself.entityGO.transform.localPosition + new Vector3(0.5f, 0f, 0f);
		entityPet.m_vPos = entityPet.entityGO.transform.position;
	}

	public Entity FindSocketID(int dwSID)
	{
		Entity e;
		return Mgr.TryGetValue(dwSID, out e) ? e : null;
	}

	public void InsertInviteChar(int nInviteNum, EntityMyself entity)
	{
		if (dicInviteChar.ContainsKey(nInviteNum) && dicInviteChar[nInviteNum] != null)
			dicInviteChar[nInviteNum].Dispose();
		dicInviteChar[nInviteNum] = entity;
	}

	public void DelInviteChar(EntityMyself entity)
	{
		foreach (KeyValuePair<int, EntityMyself> kv in new List<KeyValuePair<int, EntityMyself>>(dicInviteChar))
		{
			if (kv.Value != entity) continue;
			dicInviteChar.Remove(kv.Key);
			if (entity != null) entity.Dispose();
		}
	}

	/// <summary>방을 나갈 때: every entity but my own data goes.</summary>
	public void RemoveEntityAll()
	{
		foreach (Entity e in Mgr.Values) e.Dispose();
		Mgr.Clear();
		foreach (EntityMyself e in dicInviteChar.Values) if (e != null) e.Dispose();
		dicInviteChar.Clear();
		entityMyself = null;
		TargetEntity = null;
	}

	/// <summary>입력 상태를 지운다 (the target and the room's held touch).</summary>
	public void ClearInput()
	{
		nClearInput++;
		TargetEntity = null;
		if (UIManager.Inst.ngRoomInput) UIManager.Inst.ngRoomInput.bInputPressed = false;
	}
}
