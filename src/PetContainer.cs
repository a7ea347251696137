using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 펫 보관: the pets placed in the room by slot, each with its feeding bubble.
/// </summary>
public class PetContainer
{
	public Dictionary<short, GameObject> dicPetObj = new Dictionary<short, GameObject>();
	public Dictionary<short, ePetType> dicPetType = new Dictionary<short, ePetType>();
	public Dictionary<short, int> dicPetStatus = new Dictionary<short, int>();
	/// <summary>내 밖에 나간 펫 (the last word of each), to stand them again when the player comes home.</summary>
	public Dictionary<short, revPck_LoadPetFood.PetFood> dicMyPetFood = new Dictionary<short, revPck_LoadPetFood.PetFood>();
	/// <summary>내 펫을 도와준 친구들 (kept with the food for coming home; a checked help leaves).</summary>
	public List<revPck_HelpList.HelpInfo> listMyPetHelp = new List<revPck_HelpList.HelpInfo>();

	public void AddPetObj(short wSlot, GameObject go, ePetType type)
	{
		RemovePet(wSlot);
		dicPetObj[wSlot] = go;
		dicPetType[wSlot] = type;
	}

	/// <summary>밖에 나간 펫: it stands at its place with its bubble, counted from the server's time.</summary>
	public void SetPetFood(revPck_LoadPetFood.PetFood food)
	{
		NGPetSNG sng = GetPetSNG(food.bySlot) ?? AddPetSNG(food.bySlot, new Vector3(food.nPosX / 100f, food.nPosY / 100f, 33f));
		sng.SetData(food.bySlot, food.nEndTime, food.nExp);
	}

	public void ReCreateMyPets()
	{
		foreach (revPck_LoadPetFood.PetFood food in dicMyPetFood.Values) SetPetFood(food);
		foreach (revPck_HelpList.HelpInfo help in listMyPetHelp) SetPetHelp(help);
	}

	/// <summary>펫을 도와준 친구: queued on that pet's bubble.</summary>
	public void SetPetHelp(revPck_HelpList.HelpInfo help)
	{
		NGPetSNG sng = GetPetSNG(help.bySlot);
		if (sng != null) sng.SetFriendIcon(help.szAccount, true);
	}

	/// <summary>밖에 나간 펫의 말풍선: the pet stands at its place (made if it is not out yet) with its bubble over it.</summary>
	public NGPetSNG AddPetSNG(short wSlot, Vector3 vPos)
	{
		GameObject go;
		if (!dicPetObj.TryGetValue(wSlot, out go) || !go)
		{
			go = new GameObject("Pet" + wSlot);
			go.transform.position = vPos;
			AddPetObj(wSlot, go, PetType(wSlot));
		}
		GameObject bubble = (GameObject)Object.Instantiate(Resources.Load("UI/NGPetSNG"));
		bubble.transform.parent = go.transform;
		NGPetSNG sng = bubble.GetComponent<NGPetSNG>();
		sng.SetFlyingPet(dicPetType[wSlot] == ePetType.FlyPet);
		sng.SetPosition(go.transform.position);
		return sng;
	}

	/// <summary>나는 펫 (the item table's kind) or one that walks.</summary>
	static ePetType PetType(short wSlot)
	{
		EquipItem item;
		GameTableStruct.ITEM_TABLE tbl;
		if (EntityMgr.Instance.playerInventory.PetItemList.TryGetValue(wSlot, out item) && Managers.table.m_tbl_Item.TryGetValue(item.dwItemID, out tbl) && tbl.byItemType == (byte)ePetType.FlyPet)
			return ePetType.FlyPet;
		return ePetType.LandPet;
	}

	public bool Contains(short wSlot)
	{
		return dicPetObj.ContainsKey(wSlot);
	}

	public NGPetSNG GetPetSNG(short wSlot)
	{
		GameObject go;
		return dicPetObj.TryGetValue(wSlot, out go) && go ? go.GetComponentInChildren<NGPetSNG>(true) : null;
	}

	public void SetPetStatus(short wSlot)
	{
		int n;
		dicPetStatus.TryGetValue(wSlot, out n);
		dicPetStatus[wSlot] = n + 1;
	}

	public void RemovePet(short wSlot)
	{
		GameObject go;
		if (dicPetObj.TryGetValue(wSlot, out go) && go) Object.Destroy(go);
		dicPetObj.Remove(wSlot);
		dicPetType.Remove(wSlot);
	}

	/// <summary>지금 바로 지운다 (the object is gone in this frame; the pet is no longer out).</summary>
	public void ForceRemovePet(short wSlot)
	{
		GameObject go;
		if (dicPetObj.TryGetValue(wSlot, out go) && go) Object.DestroyImmediate(go);
		dicPetObj.Remove(wSlot);
		dicPetType.Remove(wSlot);
		dicMyPetFood.Remove(wSlot);
	}

	public void ClearAllPetObjs()
	{
		foreach (short slot in new List<short>(dicPetObj.Keys)) RemovePet(slot);
	}
}
