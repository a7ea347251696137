using UnityEngine;

/// <summary>
/// 방 상태: the daughter's room; makes her entity and keeps which character is selected.
/// </summary>
public class GameRoom : MonoBehaviour
{
	public static GameRoom Inst;
	EntityMyself selectPlayer;
	public bool bEndingStart;

	void Awake()
	{
		Inst = this;
		// 딸이 이 방에 없으면 만든다 (the previous room's goes with that room).
		EntityMyself old = EntityMgr.Instance.GetEntityMySelf();
		if (old == null || old.entityGO == null || old.entityGO.transform.parent != transform)
		{
			EntityMyself myself = new EntityMyself();
			myself.m_dwSocketID = EntityMgr.Instance.MySocketID;
			myself.m_strName = Managers.FamilyData.child.name;
			myself.m_strAccount = Managers.FamilyData.Userid;
			myself.entityGO = new GameObject("Myself");
			myself.entityGO.AddComponent<CapsuleCollider>();
			myself.entityGO.transform.parent = transform;
			// 방 안 (손님이 서는 x 벽-34, z 31-33 의 한가운데)
			myself.entityGO.transform.localPosition = new Vector3(30f, 0f, 32f);
			myself.m_vPos = myself.entityGO.transform.position;
			EntityMgr.Instance.SetEntityMySelf(myself);
		}
		// 집에 돌아오면 손님들과 장착한 펫을 다시 세운다.
		if (!Managers.FriendRoomData.bIsFrienRoom)
		{
			Managers.FamilyData.child.roomInvite.ReCreateInviteFriends();
			EntityMgr.Instance.SummonPet(Managers.FamilyData.byEquipPetSlot);
		}
	}

	/// <summary>밖에 나간 펫들은 방이 다 읽힌 뒤에 다시 세운다 (the level load would take them away).</summary>
	void OnLevelWasLoaded(int nLevel)
	{
		if (!Managers.FriendRoomData.bIsFrienRoom)
			EntityMgr.Instance.petContainer.ReCreateMyPets();
	}

	void OnDestroy()
	{
		if (Inst == this) Inst = null;
	}

	public EntityMyself GetSelectPlayer()
	{
		return selectPlayer;
	}

	/// <summary>캐릭터 선택: the send buttons show for a selected character and go with the selection.</summary>
	public void SetSelectPlayer(EntityMyself player)
	{
		selectPlayer = player;
		UIManager.Inst.ngSendButton.ShowButton(player != null, player != null && player.AniRepeat);
	}

	/// <summary>손님 클릭: the guest in the slot is selected.</summary>
	public void SelectInvite(int nInviteNum)
	{
		EntityMyself player;
		EntityMgr.Instance.dicInviteChar.TryGetValue(nInviteNum, out player);
		SetSelectPlayer(player);
	}

	/// <summary>엔딩 시작: 엔딩 연출이 열리고 엔딩 결과를 청한다.</summary>
	public void EndingStart()
	{
		bEndingStart = true;
		Managers.FamilyData.bEndingMode = true;
		UIManager.Inst.ngEndDirect.gameObject.SetActive(true);
		Managers.Packet.sendEndingStart();
	}
}
