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
		if (EntityMgr.Instance.GetEntityMySelf() == null)
		{
			EntityMyself myself = new EntityMyself();
			myself.m_dwSocketID = EntityMgr.Instance.MySocketID;
			myself.m_strName = Managers.FamilyData.child.name;
			myself.m_strAccount = Managers.FamilyData.Userid;
			myself.entityGO = new GameObject("Myself");
			myself.entityGO.transform.parent = transform;
			EntityMgr.Instance.SetEntityMySelf(myself);
		}
	}

	void OnDestroy()
	{
		if (Inst == this) Inst = null;
	}

	public EntityMyself GetSelectPlayer()
	{
		return selectPlayer;
	}

	public void SetSelectPlayer(EntityMyself player)
	{
		selectPlayer = player;
	}

	/// <summary>엔딩 시작.</summary>
	public void EndingStart()
	{
		bEndingStart = true;
		Managers.FamilyData.bEndingMode = true;
	}
}
