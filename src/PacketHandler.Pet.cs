using UnityEngine;
using System;
using System.Collections.Generic;
using P = IG.NETWORK.Packet;

/// <summary>
/// 펫 패킷: the pet bag, the egg, summon, slots and results go to the pet panel; the food and help of
/// the pets placed outside go to their feeding bubbles.
/// </summary>
public partial class PacketHandler : MonoBehaviour
{
	void RegisterPetParsers()
	{
		Register(P.MYINFO, P.MYINFO_PETINVENTORY, ParserPetInventory);
		Register(P.ITEM, P.ITEM_EGG, ParserEgg);
		Register(P.ITEM, P.ITEM_PET_SUMMON, ParserPetSummon);
		Register(P.ITEM, P.ITEM_ADD_PET_SLOT, ParserAddPetSlot);
		Register(P.ITEM, P.ITEM_PET_UPGRADE, ParserPetUpgrade);
		Register(P.ITEM, P.ITEM_PET_COMPOSE, ParserPetCompose);
		Register(P.ITEM, P.ITEM_CHANGEOPTION, ParserPetChangeOption);
		Register(P.FRIENDS2, P.FRIENDS2_LOADPETFOOD, ParserLoadPetFood);
		Register(P.FRIENDS2, P.FRIENDS2_LOADPETHELP, ParserLoadPetHelp);
		Register(P.FRIENDS2, P.FRIENDS2_PETHELP, ParserPetHelp);
		Register(P.FRIENDS2, P.FRIENDS2_PETHELPCHECK, ParserPetHelpCheck);
		Register(P.FRIENDS2, P.FRIENDS2_PETFOODGET, ParserPetFoodGet);
	}

	/// <summary>펫 가방: the pets by slot; an open panel updates each slot that changed, a closed one rebuilds its list.</summary>
	public void ParserPetInventory(revPacket packet)
	{
		revPck_Inventory pck = new revPck_Inventory();
		packet.makeClass(pck);
		Dictionary<short, EquipItem> pets = EntityMgr.Instance.playerInventory.PetItemList;
		Dictionary<short, EquipItem> old = new Dictionary<short, EquipItem>(pets);
		List<short> changed = new List<short>();
		pets.Clear();
		foreach (EquipItem item in pck.EquipList)
		{
			EquipItem was;
			pets[item.sSlot] = item;
			if (!old.TryGetValue(item.sSlot, out was) || was.dwItemID != item.dwItemID || was.byLevel != item.byLevel || was.dwExp != item.dwExp || was.dwPosEnchant != item.dwPosEnchant)
				changed.Add(item.sSlot);
			old.Remove(item.sSlot);
		}
		changed.AddRange(old.Keys);
		NGPetPanel panel = UIManager.Inst.ngPetPanel;
		if (!panel.gameObject.activeSelf)
			panel.InitPetData();
		else
			foreach (short slot in changed) panel.UpdatePetData((byte)EquipType.Pet, slot);
	}

	/// <summary>알: with a pet id it has hatched (the old egg breaks on the panel, the new one takes its place).</summary>
	public void ParserEgg(revPacket packet)
	{
		revPck_Egg pck = new revPck_Egg();
		packet.makeClass(pck);
		NGPetPanel panel = UIManager.Inst.ngPetPanel;
		if (pck.dwPetID != 0) panel.SetHatchingPet(pck.dwPetID);
		panel.AddEggData(pck.byLevel, pck.dwExp);
		if (pck.dwPetID != 0) panel.ShowHatching();
	}

	/// <summary>펫 소환: the slot of the pet with the child (100: none).</summary>
	public void ParserPetSummon(revPacket packet)
	{
		sendPck_ItemPetSummon pck = new sendPck_ItemPetSummon();
		packet.makeClass(pck);
		Managers.FamilyData.byEquipPetSlot = pck.bySlot;
		EntityMgr.Instance.SummonPet(pck.bySlot);
		if (UIManager.Inst.ngPetPanel.gameObject.activeSelf) UIManager.Inst.ngPetPanel.UpdateSummonPetInfo();
	}

	/// <summary>펫 칸: the last slot now open.</summary>
	public void ParserAddPetSlot(revPacket packet)
	{
		Managers.FamilyData.maxPetInvenSlot = packet.ReadBYTE();
		UIManager.Inst.ngShop.ShopBuyEnd();
	}

	public void ParserPetUpgrade(revPacket packet)
	{
		revPck_PetResult pck = new revPck_PetResult();
		packet.makeClass(pck);
		UIManager.Inst.ngPetPanel.EnchantResult(pck.bySuccess);
		UIManager.Inst.ngPetPanel.SetResultPet((byte)EquipType.Pet, pck.wSlot);
	}

	public void ParserPetCompose(revPacket packet)
	{
		revPck_PetResult pck = new revPck_PetResult();
		packet.makeClass(pck);
		UIManager.Inst.ngPetPanel.ComposeResult(pck.bySuccess);
		UIManager.Inst.ngPetPanel.SetResultPet((byte)EquipType.Pet, pck.wSlot);
	}

	/// <summary>옵션 변경 결과: the result panel as an option change.</summary>
	public void ParserPetChangeOption(revPacket packet)
	{
		revPck_PetResult pck = new revPck_PetResult();
		packet.makeClass(pck);
		UIManager.Inst.ngPetPanel.ChangeState(ePetMenu.Result);
		UIManager.Inst.ngPetPanel.ngResultPanel.SetResult(pck.bySuccess, ePetResult.OptionChange);
		UIManager.Inst.ngPetPanel.SetResultPet((byte)EquipType.Pet, pck.wSlot);
	}

	/// <summary>밖에 나간 펫 (mine are kept for coming home): each stands at its place with its feeding bubble.</summary>
	public void ParserLoadPetFood(revPacket packet)
	{
		revPck_LoadPetFood pck = new revPck_LoadPetFood();
		packet.makeClass(pck);
		PetContainer pets = EntityMgr.Instance.petContainer;
		foreach (revPck_LoadPetFood.PetFood food in pck.listFood)
		{
			if (!Managers.FriendRoomData.bIsFrienRoom) pets.dicMyPetFood[food.bySlot] = food;
			pets.SetPetFood(food);
		}
	}

	/// <summary>내 펫을 도와준 친구: queued on that pet's bubble.</summary>
	public void ParserLoadPetHelp(revPacket packet)
	{
		revPck_LoadPetHelp pck = new revPck_LoadPetHelp();
		packet.makeClass(pck);
		PetContainer pets = EntityMgr.Instance.petContainer;
		if (!Managers.FriendRoomData.bIsFrienRoom) pets.listMyPetHelp = new List<revPck_HelpList.HelpInfo>(pck.listHelp);
		foreach (revPck_HelpList.HelpInfo help in pck.listHelp) pets.SetPetHelp(help);
	}

	/// <summary>친구 펫 도와주기 결과.</summary>
	public void ParserPetHelp(revPacket packet)
	{
		revPck_PetResult pck = new revPck_PetResult();
		packet.makeClass(pck);
		NGPetSNG sng = EntityMgr.Instance.petContainer.GetPetSNG(pck.wSlot);
		if (sng != null) sng.FriendHelpEffect(pck.bySuccess);
	}

	/// <summary>도움 확인 결과.</summary>
	public void ParserPetHelpCheck(revPacket packet)
	{
		revPck_PetResult pck = new revPck_PetResult();
		packet.makeClass(pck);
		PetContainer pets = EntityMgr.Instance.petContainer;
		int nChecked = pets.listMyPetHelp.FindIndex(h => h.bySlot == pck.wSlot);
		if (pck.bySuccess == 1 && nChecked >= 0) pets.listMyPetHelp.RemoveAt(nChecked);
		NGPetSNG sng = pets.GetPetSNG(pck.wSlot);
		if (sng != null) sng.FriendCheckEffect(pck.bySuccess);
	}

	/// <summary>먹이 받기 결과.</summary>
	public void ParserPetFoodGet(revPacket packet)
	{
		revPck_PetResult pck = new revPck_PetResult();
		packet.makeClass(pck);
		NGPetSNG sng = EntityMgr.Instance.petContainer.GetPetSNG(pck.wSlot);
		if (sng != null && pck.bySuccess == 1) sng.FoodGetEffect();
	}
}
