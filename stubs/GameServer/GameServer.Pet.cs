// Game-server stand-in: pets (the bag, the egg, summon, placing outside, slots, sell, enchant, merge)
// and the food and help of the pets placed outside.
using System;
using System.Collections.Generic;
using System.Linq;
using P = IG.NETWORK.Packet;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		/// <summary>A placed pet brings its food after this many seconds; the egg grows a level each EggLevelExp.</summary>
		const int PetFoodSeconds = 600, EggLevelExp = 1000, MaxEggLevel = 5, MaxPetEnchant = 5, MaxPetLevel = 20;

		static int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

		static revPck_Inventory Pets(Account acc)
		{
			return new revPck_Inventory { sItemCount = (short)acc.pets.Count, EquipList = acc.pets };
		}

		/// <summary>The bag, the egg, the pet with the child and the open slots; sent at the start.</summary>
		static void SendPets(Conn c, Account acc)
		{
			Send(c, P.ITEM, P.ITEM_EGG, acc.egg);
			Send(c, P.MYINFO, P.MYINFO_PETINVENTORY, Pets(acc));
			Send(c, P.ITEM, P.ITEM_PET_SUMMON, new sendPck_ItemPetSummon { bySlot = acc.equipPetSlot });
			Send(c, P.ITEM, P.ITEM_ADD_PET_SLOT, new sendPck_Byte { byValue = acc.maxPetSlot });
		}

		/// <summary>The pets outside with their food, and the friends who helped them; sent once the room is up.</summary>
		static void SendPetFood(Conn c, Account acc)
		{
			Send(c, P.FRIENDS2, P.FRIENDS2_LOADPETFOOD, new revPck_LoadPetFood { listFood = acc.petFoods });
			Send(c, P.FRIENDS2, P.FRIENDS2_LOADPETHELP, new revPck_LoadPetHelp { listHelp = acc.petHelps });
		}

		static int Enchant(EquipItem pet)
		{
			return pet.dwPosEnchant % 100;
		}

		void RegisterPetHandlers()
		{
			// 소환: the pet goes with the child (item 0: none).
			On(P.ITEM, P.ITEM_PET_SUMMON, (c, p) =>
			{
				sendPck_ItemPetSummon summon = Read<sendPck_ItemPetSummon>(p);
				Account acc = GetAccount(c.account);
				acc.equipPetSlot = summon.dwItem != 0 && acc.pets.Any(x => x.sSlot == summon.bySlot) ? summon.bySlot : (byte)100;
				Send(c, P.ITEM, P.ITEM_PET_SUMMON, new sendPck_ItemPetSummon { dwItem = summon.dwItem, bySlot = acc.equipPetSlot });
			});
			// 배치: 0,0 takes the pet in; any other place puts it out, and its food is ready after PetFoodSeconds.
			On(P.ITEM, P.ITEM_PET_POSITION, (c, p) =>
			{
				sendPck_ItemPetPosition pos = Read<sendPck_ItemPetPosition>(p);
				Account acc = GetAccount(c.account);
				acc.petFoods.RemoveAll(f => f.bySlot == pos.bySlot);
				if (pos.nPosX == 0 && pos.nPosY == 0) return;
				// 먹이의 경험치는 가방의 그 펫의 경험치 (which the client reads again when the food is ready).
				EquipItem pet = acc.pets.FirstOrDefault(x => x.sSlot == pos.bySlot);
				var food = new revPck_LoadPetFood.PetFood { bySlot = pos.bySlot, nPosX = pos.nPosX, nPosY = pos.nPosY, nEndTime = Now + PetFoodSeconds, nExp = pet != null ? pet.dwExp : EggLevelExp };
				acc.petFoods.Add(food);
				Send(c, P.FRIENDS2, P.FRIENDS2_LOADPETFOOD, new revPck_LoadPetFood { listFood = new List<revPck_LoadPetFood.PetFood> { food } });
			});
			// 펫 칸: one more slot for the ruby of the price table.
			On(P.ITEM, P.ITEM_ADD_PET_SLOT, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				if (SpendRuby(c, acc, CONTENTS_DEFINE.INTERNAL_PET_SLOT_ADD)) acc.maxPetSlot++;
				Send(c, P.ITEM, P.ITEM_ADD_PET_SLOT, new sendPck_Byte { byValue = acc.maxPetSlot });
			});
			// 강화: one enchant more, up to the most.
			On(P.ITEM, P.ITEM_PET_UPGRADE, (c, p) =>
			{
				sendPck_ItemPetUpgrade up = Read<sendPck_ItemPetUpgrade>(p);
				Account acc = GetAccount(c.account);
				EquipItem pet = acc.pets.FirstOrDefault(x => x.sSlot == up.wSlot);
				byte success = (byte)(pet != null && Enchant(pet) < MaxPetEnchant ? 1 : 0);
				if (success == 1) pet.dwPosEnchant++;
				Send(c, P.MYINFO, P.MYINFO_PETINVENTORY, Pets(acc));
				Send(c, P.ITEM, P.ITEM_PET_UPGRADE, new revPck_PetResult { bySuccess = success, wSlot = up.wSlot });
			});
			// 합성: two pets at the most level and enchant that the compose table pairs become its pet, from level 1.
			On(P.ITEM, P.ITEM_PET_COMPOSE, (c, p) =>
			{
				sendPck_ItemPetCompose com = Read<sendPck_ItemPetCompose>(p);
				Account acc = GetAccount(c.account);
				EquipItem src = acc.pets.FirstOrDefault(x => x.sSlot == com.wSlot), partner = acc.pets.FirstOrDefault(x => x.sSlot == com.wSlot2);
				GameTableStruct.PETCOMPOSE_TABLE row = src == null || partner == null || src == partner ? null
					: Managers.table.m_tbl_PetCompose.Values.FirstOrDefault(r => r.dcomposepet1 == src.dwItemID && r.dcomposepet2 == partner.dwItemID);
				bool unequip = false;
				if (row != null && new[] { src, partner }.All(x => x.byLevel >= MaxPetLevel && Enchant(x) >= MaxPetEnchant))
				{
					acc.pets.Remove(partner);
					unequip = acc.equipPetSlot == partner.sSlot || acc.equipPetSlot == src.sSlot;
					if (unequip) acc.equipPetSlot = 100;
					src.dwItemID = row.dwIndex;
					src.byLevel = 1;
					src.dwExp = 0;
					src.dwPosEnchant = 0;
				}
				else row = null;
				Send(c, P.MYINFO, P.MYINFO_PETINVENTORY, Pets(acc));
				// 합성된 펫이 데리고 있던 펫이면: the summon sync comes before the result.
				if (unequip) Send(c, P.ITEM, P.ITEM_PET_SUMMON, new sendPck_ItemPetSummon { bySlot = 100 });
				Send(c, P.ITEM, P.ITEM_PET_COMPOSE, new revPck_PetResult { bySuccess = (byte)(row != null ? 1 : 0), wSlot = com.wSlot });
			});
			// 옵션 변경: an enchanted pet's option is changed (its options come from the tables).
			On(P.ITEM, P.ITEM_CHANGEOPTION, (c, p) =>
			{
				sendPck_ItemChangeOption change = Read<sendPck_ItemChangeOption>(p);
				EquipItem pet = GetAccount(c.account).pets.FirstOrDefault(x => x.sSlot == change.toSlot);
				Send(c, P.ITEM, P.ITEM_CHANGEOPTION, new revPck_PetResult { bySuccess = (byte)(pet != null && Enchant(pet) > 0 ? 1 : 0), wSlot = change.toSlot });
			});
			// 먹이 받기: ready food goes to the egg and the pet goes on gathering; a full egg hatches into the egg's pet.
			On(P.FRIENDS2, P.FRIENDS2_PETFOODGET, (c, p) =>
			{
				sendPck_PetFoodGet get = Read<sendPck_PetFoodGet>(p);
				Account acc = GetAccount(c.account);
				revPck_LoadPetFood.PetFood food = acc.petFoods.FirstOrDefault(f => f.bySlot == get.bySlot && f.nEndTime <= Now);
				Send(c, P.FRIENDS2, P.FRIENDS2_PETFOODGET, new revPck_PetResult { bySuccess = (byte)(food != null ? 1 : 0), wSlot = get.bySlot });
				if (food == null) return;
				food.nEndTime = Now + PetFoodSeconds;
				acc.egg.dwExp += food.nExp;
				acc.egg.dwPetID = 0;
				if (acc.egg.dwExp >= EggLevelExp * MaxEggLevel)
				{
					short slot = (short)Enumerable.Range(0, 30).First(s => acc.pets.All(x => x.sSlot != s));
					acc.pets.Add(new EquipItem { sSlot = slot, dwItemID = acc.eggPet, sItemCount = 1, byLevel = 1 });
					acc.egg = new revPck_Egg { byLevel = 1, dwPetID = acc.eggPet };
					Send(c, P.MYINFO, P.MYINFO_PETINVENTORY, Pets(acc));
				}
				acc.egg.byLevel = (byte)Math.Min(MaxEggLevel, 1 + acc.egg.dwExp / EggLevelExp);
				Send(c, P.ITEM, P.ITEM_EGG, acc.egg);
				Send(c, P.FRIENDS2, P.FRIENDS2_LOADPETFOOD, new revPck_LoadPetFood { listFood = new List<revPck_LoadPetFood.PetFood> { food } });
			});
			// 친구 펫 도와주기: once a visitor, while the friend's pet is gathering; the helper gets what its food
			// (1000 exp the first kind, else the second) holds, as the client shows it.
			On(P.FRIENDS2, P.FRIENDS2_PETHELP, (c, p) =>
			{
				sendPck_PetHelp help = Read<sendPck_PetHelp>(p);
				Account owner = GetAccount(help.szAccount), helper = GetAccount(c.account);
				revPck_LoadPetFood.PetFood food = owner.petFoods.FirstOrDefault(f => f.bySlot == help.bySlot && f.nEndTime > Now);
				bool ok = food != null && !owner.petHelps.Any(h => h.bySlot == help.bySlot && h.szAccount == c.account);
				if (ok)
				{
					owner.petHelps.Add(new revPck_HelpList.HelpInfo { szAccount = c.account, bySlot = help.bySlot });
					GameTableStruct.ITEM_TABLE reward = Managers.table.m_tbl_Item[food.nExp == 1000 ? 2005004 : 2005005];
					AddItem(helper, reward.IBasicOptionValue02, reward.bBasicOptionType02);
					Send(c, P.MYINFO, P.MYINFO_INVENTORY, Inventory(helper));
				}
				Send(c, P.FRIENDS2, P.FRIENDS2_PETHELP, new revPck_PetResult { bySuccess = (byte)(ok ? 1 : 0), wSlot = help.bySlot });
			});
			// 도움 확인: the friend's help is taken (once).
			On(P.FRIENDS2, P.FRIENDS2_PETHELPCHECK, (c, p) =>
			{
				sendPck_PetHelp check = Read<sendPck_PetHelp>(p);
				int n = GetAccount(c.account).petHelps.RemoveAll(h => h.bySlot == check.bySlot && h.szAccount == check.szAccount);
				Send(c, P.FRIENDS2, P.FRIENDS2_PETHELPCHECK, new revPck_PetResult { bySuccess = (byte)(n > 0 ? 1 : 0), wSlot = check.bySlot });
			});
		}
	}
}
