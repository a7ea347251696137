/*
 * Drives the pet screen: it keeps pet data by inventory slot in dicPetData, with the single egg
 * under the out-of-range key EGG_SLOT, and keeps matching list-item components in dicNGPet under
 * the same keys. Data comes from the player's pet inventory (InitPetData, UpdatePetData,
 * SetEquipedPet) and from AddEggData. UpdatePetObject then turns every dicPetData entry into a
 * reused or cloned list item, so the data must be stored before the list is redrawn. ChangeState
 * sets the menu state first, and SetPetData, UpdatePetList and the eat panel then act on that
 * state, showing the select, enchant or result sub-panel. Equip, sell, release and slot purchase
 * send packets, a timed hatching countdown runs in Update, and currency labels are polled every
 * half second.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class NGPetPanel : MonoBehaviour 
{
	/// <summary>
	/// Limits checked by EnchantPanelChange, MergePanelChange, funcSelectPet and the compose
	/// filter: a pet must be at level 20 and enchant 5 to be composed, and grade 4 blocks further
	/// composing.
	/// </summary>
	public const int	MAX_PET_LEVEL = 20;
	public const int	MAX_PET_ENCHANT = 5;
	public const int	MAX_PET_GRADE = 4;
	public const byte	MAX_EGG_LEVEL = 5;
	
	/// <summary>
	/// A pet entry whose dwIndex equals this value is treated as the egg: CreatePetObject files it
	/// under EGG_SLOT, and UpdateButtonState disables option change, sell and position for it.
	/// UnEquipPet also sends it as the pet ID.
	/// </summary>
	private const int 	DEFAULT_PET_ID = 0;
	/// <summary>
	/// Sent by UnEquipPet and written to byEquipPetSlot after an equipped pet is composed; at 100
	/// it lies above every list slot (0 to 29), so no list entry matches it.
	/// </summary>
	private const byte	DEFAULT_PET_SLOT = 100;
	/// <summary>
	/// Seconds loaded into fDelta when SetPetData enters the Hatching state.
	/// </summary>
	private const float HATCHING_TIME = 8.0f;

	/// <summary>
	/// Only inventory slots 0 to 29 are listed or counted; items at slot 30 or above are skipped
	/// everywhere here.
	/// </summary>
	private const byte	MAX_PET_SLOT_COUNT = 30;
	/// <summary>
	/// funcAddPetSlot compares the player's rubies with this constant, while the prompt in
	/// PetCountButton shows the price read from the table.
	/// </summary>
	private const byte	ADD_PET_SLOT_RUBY = 5;
	
	public NGPetSelectPanel ngSelectPanel;
	public NGPetEnchantPanel ngEnchantPanel;
	public NGPetResultPanel ngResultPanel;
	
	public GameObject listPanelObject;
	
	public UILabel uiLabelGold;
	public UILabel uiLabelRuby;
	public UILabel uiLabelTiarra;
	public UILabel uiLabelPetCount;

	public UILabel uiLabelPosition;
	public UIButton uiButtonOptionChange;
	public UIButton uiButtonSell;
	public UIButton uiButtonPosition;
	/// <summary>
	/// Current menu. It changes only in ChangeState, and SetPetData, UpdatePetData, SetPetEat,
	/// funcTooltip and funcClose all branch on it.
	/// </summary>
	private ePetMenu state;
	public NGPetPanelEat petPanelEat;
	
	/// <summary>
	/// The pet whose details are shown. SetEquipedPet and ShowHatching point it at ngPetResult, and
	/// list clicks point it at a list item.
	/// </summary>
	[HideInInspector]
	public NGPet ngPetSelect;
	/// <summary>
	/// A standalone NGPet that holds the equipped pet, the egg or the last selection, so those
	/// details can be shown without a list item.
	/// </summary>
	public NGPet ngPetResult;
	
	/// <summary>
	/// Pet data keyed by inventory slot (0 to 29) plus EGG_SLOT for the egg. A key whose value is
	/// null can exist: InitPetData stores eggData even before the egg is created.
	/// </summary>
	public Dictionary<short, PetData> dicPetData = new Dictionary<short, PetData>();
	/// <summary>
	/// List-item components under the same keys as dicPetData. RemoveNGPetList and ClearPetObjects
	/// destroy the items as they remove them.
	/// </summary>
	public Dictionary<short, NGPet> dicNGPet = new Dictionary<short, NGPet>();
	/// <summary>
	/// When true, SetEquipedPet reloads the equipped pet (or the egg) into ngPetSelect. funcClose
	/// sets it false before InitPet so the previous selection stays on screen, and OnDisable resets
	/// it.
	/// </summary>
	private bool bEquipedPet = true;
	/// <summary>
	/// The egg record. AddEggData creates it on the first call and updates it on later calls.
	/// InitPetData puts it back under EGG_SLOT after clearing the dictionary.
	/// </summary>
	private PetData eggData;
	
	public NGPetTooltip ngPetTooltip;
	public NGPetHatching ngPetHatching;
	
	public static string YELLOW_FONT_COLOR = "[fec771]";
	public static string BULE_FONT_COLOR = "[54f8e4]";
	
	/// <summary>
	/// Number of dicPetData entries visited by the last UpdatePetObject.
	/// </summary>
	private int nPetCnt = 0;

	/// <summary>
	/// 9999 lies far outside the 0 to 29 slot range, so the egg's key never collides with an
	/// inventory slot.
	/// </summary>
	public static short EGG_SLOT = 9999;

	private int nHatchingPetID;
	
	/// <summary>
	/// True while the enchant panel is active. In that mode SetEquipedPet leaves the shown details
	/// alone.
	/// </summary>
	public bool bEnchantMode = false;
	/// <summary>
	/// While true, Update counts fDelta down from HATCHING_TIME and finishes the hatch when it
	/// reaches zero.
	/// </summary>
	public bool bHatchingMode = false;
	private float fDelta = 0;
	
	/// <summary>
	/// Static cache of pet atlases by name, shared by every instance and filled lazily by GetAtlas.
	/// </summary>
	public static Dictionary<string, UIAtlas> dicAtlasPet = new Dictionary<string, UIAtlas>();
	
	public  static string strDefultAtlasType = "NGPetIcons";
	
	void OnEnable()
	{
		UIManager.Inst.ShowUI(UIManager.NGType.PetPanel , true);
	}
	
	void OnDisable()
	{
		// Reset here so the next InitPet reloads the equipped pet from the inventory.
		bEquipedPet = true;
		UIManager.Inst.ShowUI(UIManager.NGType.PetPanel , false);
		UIManager.Inst.SetEscClose(UIManager.NGType.PetPanel , false , null);
	}
	
	void Start ()
	{
		// Starts the stat refresh, which keeps re-scheduling itself with Invoke.
		UpdateMyStats();
	}
	
	void Update()
	{
		if(bHatchingMode == true)
		{			
			// For example, with fDelta at 8 and 60 frames per second, funcHatching runs after
			// about 480 frames.
			fDelta -= Time.deltaTime;
			if(fDelta <= 0.0f)
			{
				funcHatching();
				bHatchingMode = false;
			}
		}
	}
	
	public void EscClose()
	{
		funcClose();
	}
	
	#region init
	/// <summary>
	/// Resets the view to the Select list. SetEquipedPet runs while state still holds the previous
	/// menu, which lets its Compose branch keep the enchant panel's source pet. The list is rebuilt
	/// next, and ChangeState comes last so the sub-panels match the new list.
	/// </summary>
	public void InitPet()
	{
		ngPetSelect = null;

		gameObject.SetActive(true);
		UIManager.Inst.SetEscClose(UIManager.NGType.Pet , true , EscClose);
		
		if(ngPetTooltip != null)
		{
			ngPetTooltip.gameObject.SetActive(false);
		}
		
		if(ngPetHatching != null)
		{
			ngPetHatching.gameObject.SetActive(false);
		}

		// Destroy only takes effect at the end of the frame, so the children are also detached at
		// once; otherwise UpdatePetObject would find the doomed items by name and reuse them.
		if(Managers.evnMgr.FlagCheck(EVENT_FLAG.PET_TUTORIAL))
		{
			ClearPetObjects();
	
			listPanelObject.transform.GetChild(0).DetachChildren();
		}
		
		SetEquipedPet();

		UpdatePetObject();
		
		ChangeState(ePetMenu.Select);
	}
	
	/// <summary>
	/// Creates or refreshes one list item per dicPetData entry, then asks the grid to lay the items
	/// out again. Slots no longer in dicPetData are not touched here; RemovePetData destroys their
	/// items.
	/// </summary>
	private void UpdatePetObject()
	{
		nPetCnt = 0;
		foreach(KeyValuePair<short , PetData> kp in dicPetData)
		{
			CreatePetObject(nPetCnt , kp.Key , kp.Value);
			nPetCnt++;
		}
		
		if(listPanelObject)
		{
			UIGrid uiGrid = listPanelObject.GetComponentInChildren<UIGrid>();
			if(uiGrid)
			{
				uiGrid.repositionNow = true;
			}
		}
	}

	/// <summary>
	/// Looks for an existing child named "Pet" plus the key under the list's first child and reuses
	/// it, or clones UIManager's pet item template. For example, key 9999 gives "Pet9999". The
	/// index argument does not affect the result.
	/// </summary>
	private void CreatePetObject(int index , short key , PetData data)
	{
		if(UIManager.Inst.ngPetItem.gameObject == null)
			return;
		
		if(listPanelObject == null) return;

		bool bAlready = false;
		Transform listPanelParent = listPanelObject.transform.GetChild(0);

		GameObject findPetObject = null;
		Transform findChild = null;
		
		findChild = listPanelParent.FindChild("Pet" + key.ToString());
		if(findChild != null)
		{
			findPetObject = findChild.gameObject;
			bAlready = true;
		}
		else
		{
			findPetObject = Instantiate(UIManager.Inst.ngPetItem.gameObject) as GameObject;
		}

		if(findPetObject)
		{
			if(!bAlready)
			{
				findPetObject.name = "Pet" + key.ToString();
				
				if(listPanelParent)
				{
					findPetObject.transform.parent = listPanelParent;
				}
				
				// New items have every button message, including those on inactive children, aimed
				// at this panel, so clicks reach its handlers.
				UIButtonMessage[] uiButtonMessage = findPetObject.GetComponentsInChildren<UIButtonMessage>(true);
				
				foreach(UIButtonMessage uiButton in uiButtonMessage)
				{
					if(uiButton != null)
					{
						uiButton.target = gameObject;
					}
				}
			}

			NGPet[] ngPets = findPetObject.GetComponentsInChildren<NGPet>(true);
						
			foreach(NGPet ngPet in ngPets)
			{
				if(ngPet != null)
				{
					if(data != null)
					{
						// Egg data gets its icon from its level and is registered under EGG_SLOT
						// whatever key it came with. With null data the item is still shown, but
						// it is not registered in dicNGPet.
						if(data.dwIndex == DEFAULT_PET_ID)
						{
							data.szIconName = data.GetEggIcon(data.byLevel);
							ngPet.SetPetInfo(data);
							AddNGPetList(EGG_SLOT, ngPet);
						}
						else
						{
							ngPet.SetPetInfo(data);
							AddNGPetList(key, ngPet);
						}
					}
				}
			}

			findPetObject.SetActive(true);
		}
	}
	#endregion
		
	/// <summary>
	/// Rebuilds dicPetData from the inventory: first the egg, then every pet in slots 0 to 29
	/// except the equipped slot, which SetEquipedPet adds instead. The list objects are not redrawn
	/// here.
	/// </summary>
	public void InitPetData()
	{
		ClearListPetData();
		
		AddPetData(EGG_SLOT, eggData);
		
		foreach(KeyValuePair<short, EquipItem> kp in EntityMgr.Instance.playerInventory.PetItemList)
		{
			if(kp.Value == null) continue;
			if( kp.Value.sSlot > MAX_PET_SLOT_COUNT - 1) continue;
			if(kp.Key !=Managers.FamilyData.byEquipPetSlot)
			{
				PetData petData = CreatePetData(kp.Value, (byte)EquipType.Pet);
				
				if(petData != null)
				{
					AddPetData(kp.Key, petData);
				}
			}
		}
	}
	
	/// <summary>
	/// Splits the packed dwPosEnchant value. For example, 12345678 gives nFullEnchant 12345600,
	/// nEnchant 78, nEnchantType 12300000, fEnchantType 1.23 and fEnchant (12345600 - 12300000) /
	/// 10000 = 4.56. So the low two digits give nEnchant, the digits from 10^5 up give fEnchantType
	/// divided by 10^7, and the three digits between give fEnchant divided by 100.
	/// </summary>
	private PetData CreatePetData(EquipItem item , byte byStorageType)
	{
		int nFullEnchant = item.dwPosEnchant/100*100;
		int nEnchantType = nFullEnchant / 100000 * 100000;
		int nEnchant = item.dwPosEnchant - nFullEnchant;

		float fEnchantType = (float)nEnchantType / 10000000;
		float fEnchant = (float)(nFullEnchant - fEnchantType*10000000)/10000;

		PetData createPetData = new PetData(item , nEnchant , fEnchantType , fEnchant , byStorageType);

		return createPetData;
	}
	
	/// <summary>
	/// The first call only creates and stores the egg. Later calls play the level-up effect when
	/// the level differs, then store the new level and exp, put the egg back under EGG_SLOT and
	/// redraw the list. Either way the selected pet's details are refreshed afterwards.
	/// </summary>
	public void AddEggData(byte level , int exp)
	{
		if(eggData == null)
		{
			eggData = new PetData(level , exp);
			
			AddPetData(EGG_SLOT, eggData);
		}
		else
		{
			if( eggData.byLevel != level )
			{
				//레벨업 이펙트
				LevelUpEffect();
						
				eggData.szIconName = eggData.GetEggIcon(eggData.byLevel);
			}
			
			eggData.byLevel = level;
			eggData.dwExp = exp;
			
			AddPetData(EGG_SLOT , eggData);
			UpdatePetObject();
		}
		
		if(ngPetSelect != null)
		{
			SetPetData(ngPetSelect);
		}
	}

	private void LevelUpEffect()
	{
		if(ngSelectPanel)
		{
			ngSelectPanel.StartLevelUpEffect();
		}
	}
	
	/// <summary>
	/// Inserts, or replaces the existing value for the slot.
	/// </summary>
	public void AddPetData(short slot , PetData data)
	{
		if(!dicPetData.ContainsKey(slot))
		{
			dicPetData.Add(slot, data);
		}
		else
		{
			dicPetData[slot] = data;
		}
	}
	
	/// <summary>
	/// Removes both the data and the list item for the slot, and destroys the item's GameObject.
	/// </summary>
	public void RemovePetData(short slot)
	{
		if(dicPetData != null)
		{
			dicPetData.Remove(slot);
		}
		
		RemoveNGPetList(slot);
	}
	
	/// <summary>
	/// Returns null when the slot has no entry, and also when the entry itself is null.
	/// </summary>
	private PetData GetPetData(short slot)
	{
		if(dicPetData.ContainsKey(slot))
		{
			return dicPetData[slot];
		}
		
		return null;
	}
	
	/// <summary>
	/// A null component is logged and not stored. An existing entry for the slot is replaced.
	/// </summary>
	private void AddNGPetList(short slot , NGPet ngPet)
	{
		if(ngPet == null)
		{
			TDebug.LogWarning("petQlot: " +slot+" ngPet == null");
		}
		if(dicNGPet != null)
		{
			if(ngPet != null)
			{
				if(!dicNGPet.ContainsKey(slot))
				{
					dicNGPet.Add(slot , ngPet);
				}
				else
				{					
					dicNGPet[slot] = ngPet;
				}
			}
		}
	}
	
	private void RemoveNGPetList(short slot)
	{
		if(dicNGPet != null)
		{
			if(dicNGPet.ContainsKey(slot))
			{
				if(dicNGPet[slot] != null)
				{
					// DestroyImmediate takes the item out of the hierarchy at once, so a
					// CreatePetObject for the same slot later in the frame cannot find it by name
					// and reuse it.
					DestroyImmediate(dicNGPet[slot].gameObject);
				}
				
				dicNGPet.Remove(slot);
			}
		}
	}
	
	public NGPet GetNGPet(short slot)
	{
		if((dicNGPet != null) && (dicNGPet.ContainsKey(slot)))
		{
			return dicNGPet[slot];
		}
		
		return null;
	}
		
	#region Update
	/// <summary>
	/// Syncs one inventory slot after it changes. For a listed pet slot it removes, re-reads or
	/// rebuilds the data (the equipped slot goes through SetEquipedPet) and redraws the list. It
	/// then refreshes whatever the current menu shows for that slot.
	/// </summary>
	public void UpdatePetData(byte byType , short slot)
	{
		if(byType == (byte)EquipType.Pet)
		{
			if(slot < MAX_PET_SLOT_COUNT)
			{
				if(EntityMgr.Instance.playerInventory.PetItemList.ContainsKey(slot))
				{
					EquipItem plItem = EntityMgr.Instance.playerInventory.PetItemList[slot];

					// A count of zero or less means the pet has left the inventory, so its entry
					// is dropped and the equipped display is rebuilt.
					if( plItem.sItemCount <= 0)
					{
						RemovePetData(slot);
						
						SetEquipedPet();
					}
					else if(slot == Managers.FamilyData.byEquipPetSlot)
					{
						SetEquipedPet();
					}
					else
					{					
						PetData petData = CreatePetData(EntityMgr.Instance.playerInventory.PetItemList[slot] , (byte)EquipType.Pet);
						
						if(petData != null)
						{
							AddPetData(slot, petData);
						}
					}
				}
				else
				{
					RemovePetData(slot);
					SetEquipedPet();
				}
		
				UpdatePetObject();
			}
		}
		
		switch(state)
		{
			// This refresh runs for any byType, because it only looks the slot up in dicNGPet.
			case ePetMenu.Select :
			{
				ngSelectPanel.UpdatePotion();
				NGPet ngPet = GetNGPet(slot);
				if(ngPet != null)
				{
					ngSelectPanel.SetInfo(ngPet);
				}
			}
			break;
			
			case ePetMenu.Result :
			{
				if(byType == (byte)EquipType.Pet)
				{
					if(slot < MAX_PET_SLOT_COUNT)
					{
						PetData petData = GetPetData(slot);
						if(petData != null)
						{
							if(ngPetResult != null)
							{
								ngPetResult.SetPetInfo(petData);
								ngResultPanel.SetResultData(ngPetResult);
							}
						}
					}
				}
			}
			break;
			
			case ePetMenu.Enchant :
			case ePetMenu.Compose :
			case ePetMenu.OptionChange :
			{
						
			}
			break;
		}
	}
	
	/// <summary>
	/// Points ngPetSelect at ngPetResult, then loads the equipped pet into it from the inventory.
	/// When nothing is equipped it loads the egg instead and drops any stale entry at the equipped
	/// slot. It then refreshes the list item states, the buttons, the details (unless the enchant
	/// panel is active) and the eat panel.
	/// </summary>
	public void SetEquipedPet()
	{
		ngPetSelect = ngPetResult;

		if(bEquipedPet == true)
		{
			if(EntityMgr.Instance.playerInventory.PetItemList.ContainsKey(Managers.FamilyData.byEquipPetSlot))
			{
				EquipItem plItem = EntityMgr.Instance.playerInventory.PetItemList[Managers.FamilyData.byEquipPetSlot];
				
				if(plItem != null)
				{
					// Only a count of exactly zero removes the entry here; UpdatePetData removes
					// at zero or less.
					if(plItem.sItemCount == 0)
					{
						RemovePetData(Managers.FamilyData.byEquipPetSlot);
					}
					else
					{
						PetData petData = CreatePetData(plItem , (byte)EquipType.Pet);

						if(ngPetSelect != null && petData != null)
						{
							ngPetSelect.SetPetInfo(petData);
							AddPetData(petData.wSlot , petData);
						}
					}
				}
			}
			else
			{
				PetData petData = GetPetData(EGG_SLOT);
				
				if(petData != null)
				{			
					if(ngPetSelect != null)
					{
						ngPetSelect.SetPetInfo(petData);
						AddPetData(EGG_SLOT , petData);
					}
				}
				
				RemovePetData(Managers.FamilyData.byEquipPetSlot);
			}
		}
		else
		{
			// When the reload is skipped during Compose, the enchant panel's source pet stays
			// selected.
			if(state == ePetMenu.Compose)
			{
				ngPetSelect = ngEnchantPanel.ngPetSrc;
			}
		}
		
		UpdatePetEquip();
		
		UpdateButtonState(ngPetSelect);
		if(!bEnchantMode)
			SetPetData(ngPetSelect);
		
		SetPetEat();
	}
	#endregion
	
	#region func
	/// <summary>
	/// Closing behaves differently by situation. In the tutorial the panel closes and the tutorial
	/// ending takes over. In Select the panel closes and its list is destroyed. In Hatching the
	/// hatch finishes at once. From any other menu the panel returns to the Select list and keeps
	/// the current pet shown through ngPetResult.
	/// </summary>
	public void funcClose()
	{
		if(Managers.FamilyData.IsTutorial(TUTO.PET))
		{
			gameObject.SetActive(false);
			ClearPetObjects();

			UIManager.Inst.ngEndDirect.funcEnd();
			return;
		}
		
		
		if(state == ePetMenu.Select)
		{
			SetPetData(null);
	
			gameObject.SetActive(false);
			ClearPetObjects();
		}
		else if(state == ePetMenu.Hatching)
		{
			// Closing during hatching skips the rest of the countdown and finishes at once; the
			// finished hatch leaves the hatching mode, as its effect's end does, and its effect's pending calls end.
			funcHatching();
			bHatchingMode = false;
			if (ngPetHatching) ngPetHatching.CancelInvoke();
			ChangeState(ePetMenu.Select);
		}
		else
		{
			if(ngPetResult != null)
			{	
				if(ngPetSelect != null)
				{
					ngPetResult.SetPetInfo(ngPetSelect.petData);
				}
			}

			// Stops InitPet's SetEquipedPet from replacing the pet just copied into ngPetResult.
			bEquipedPet = false;
			InitPet();
		}
	}
	
	/// <summary>
	/// Destroys every registered list item and then any remaining children of the list. Destroy is
	/// deferred, so childCount stays the same during the loop and indexing by i reaches every
	/// child.
	/// </summary>
	private void ClearPetObjects()
	{
		if(dicNGPet != null)
		{
			foreach(NGPet ngPet in dicNGPet.Values)
			{
				if(ngPet != null)
				{
					Destroy(ngPet.gameObject);
				}
			}
			
			dicNGPet.Clear();
		}
		
		if(listPanelObject)
		{
			Transform listItemPanel = listPanelObject.transform.GetChild(0);
			for(int i = 0 ; i < listItemPanel.transform.childCount ; i++)
			{
				Transform child = listItemPanel.transform.GetChild(i);
				
				if(child != null)
				{
					Destroy(child.gameObject);
				}
			}
		}
	}

	private void ClearListPetData()
	{
		if(dicPetData != null)
		{
			dicPetData.Clear();
		}
	}
	
	/// <summary>
	/// Each call schedules the next one half a second later, so one call from Start keeps the
	/// labels current.
	/// </summary>
	private void UpdateMyStats()
	{
		UpdateGold();
		UpdateRuby();
		UpdateTiarra();
		UpdatePetCount();
		Invoke("UpdateMyStats", 0.5f);
	}
	
	private void UpdateGold()
	{
		if(uiLabelGold != null)
		{
			// The format adds group separators and keeps at least one digit: 1234567 gives
			// "1,234,567" and 0 gives "0". The label is rewritten and pulsed only when the text
			// changes.
			string strGold = string.Format("{0:###,###,##0}" , Managers.FamilyData.gold);

			if(uiLabelGold.text != strGold)
			{
				uiLabelGold.text = strGold;
				PlayScale(uiLabelGold.gameObject);
			}
		}
	}

	private void UpdateRuby()
	{
		if(uiLabelRuby != null)
		{
			string strRuby = string.Format("{0:###,###,##0}" , Managers.FamilyData.ruby);

			if(uiLabelRuby.text != strRuby)
			{
				uiLabelRuby.text = strRuby;
				PlayScale(uiLabelRuby.gameObject);
			}
		}
	}
	
	private void UpdateTiarra()
	{
		if(uiLabelTiarra != null)
		{
			string strTiarra = string.Format("{0:###,###,##0}" , NGStatus.ActingPower);

			if(uiLabelTiarra.text != strTiarra)
			{
				uiLabelTiarra.text = strTiarra;
				PlayScale(uiLabelTiarra.gameObject);	
			}
		}
	}

	/// <summary>
	/// Counts the pets in slots 0 to 29, the equipped one included, against maxPetInvenSlot + 1.
	/// For example, 7 pets with maxPetInvenSlot 14 give "7/15".
	/// </summary>
	public void UpdatePetCount()
	{	
		if(uiLabelPetCount != null)
		{
			int nCurCount = 0;
			int nMaxCount = 0;
			
			foreach(EquipItem equip in EntityMgr.Instance.playerInventory.PetItemList.Values)
			{
				if(equip != null)
				{
					if(equip.sSlot < MAX_PET_SLOT_COUNT)
					{
						nCurCount++;
					}
				}
			}

			nMaxCount = Managers.FamilyData.maxPetInvenSlot + 1;
			
			string strPetCount = string.Format("{0}/{1}" , nCurCount , nMaxCount );

			if(uiLabelPetCount.text != strPetCount)
			{
				uiLabelPetCount.text = strPetCount;
				PlayScale(uiLabelPetCount.gameObject);	
			}
		}	
	}

	private void PlayScale(GameObject go)
	{
		// Restarts the label's scale tween from the beginning, if the label has one.
		TweenScale ts = go.GetComponent<TweenScale>();
		
		if(ts != null)
		{
			ts.ResetToBeginning();
			ts.PlayForward();
		}
	}
	
	public void TiarraButton()
	{
		UIManager.Inst.ngShop.Show(NGShop.eShopTab.Consumption);
	}
	
	public void RubyButton()
	{
		UIManager.Inst.ngShop.Show(NGShop.eShopTab.Ruby);
	}
	
	public void GoldButton()
	{
		UIManager.Inst.ngShop.Show(NGShop.eShopTab.Gold);
	}
	
	/// <summary>
	/// Does nothing while a shop purchase is in progress. Once the capacity reaches 30 it only
	/// shows a notice; otherwise it asks for confirmation, showing the table's price, and
	/// funcAddPetSlot receives the answer.
	/// </summary>
	public void PetCountButton()
	{
		if(UIManager.Inst.ngShop.CheckShopBuying())
			return;
		
		if(Managers.FamilyData.maxPetInvenSlot+1 >=30 )
		{
			NGMessageBox.Inst.Open(string.Empty , StringDefine.Get(1116) , NGMessageBox.eMessageBoxType.okey , null);
		}
		else
		{
			int nAddInterPetSlotUseRuby = TableHelper.GetUseRuby(CONTENTS_DEFINE.INTERNAL_PET_SLOT_ADD);
			NGMessageBox.Inst.Open(string.Empty , string.Format(StringDefine.Get(1220) , nAddInterPetSlotUseRuby) , NGMessageBox.eMessageBoxType.okeycancel , funcAddPetSlot);
		}
	}
	
	/// <summary>
	/// Acts only on OK. With too few rubies it shows a message whose close opens the ruby shop;
	/// otherwise it sends the slot request. The count label picks up the change through the polling
	/// loop.
	/// </summary>
	private void funcAddPetSlot(NGMessageBox.eMessageBoxType type)
	{
		if(type == NGMessageBox.eMessageBoxType.okey)
		{
			if(Managers.FamilyData.ruby < ADD_PET_SLOT_RUBY)
			{
				NGMessageBox.Inst.Open(string.Empty , StringDefine.Get(3027) , NGMessageBox.eMessageBoxType.okey, (_msgBoxType) => {
					UIManager.Inst.ngShop.Show(NGShop.eShopTab.Ruby);
				});
			}
			else
			{
				if(Managers.Packet != null)
				{
					Managers.Packet.sendItemAddPetSlot();
				}
			}
		}
	}
	
	/// <summary>
	/// Works only in Select with a pet chosen. The first pet table row matching the pet's ID and
	/// level fills tooltip rows 0 and 1 and hides the other panels; with no such row, they stay
	/// visible. Row 2 shows the upgrade option for the current enchant, or is cleared with -1 when
	/// no upgrade row matches.
	/// </summary>
	public void funcTooltip()
	{
		if(state != ePetMenu.Select)
			return;
			
		if(ngPetTooltip)
		{
			if(ngPetSelect != null)
			{
				foreach(GameTableStruct.PET_TABLE petTable in Managers.table.m_tbl_Pet.Values)
				{
					if(petTable.dwPetID == ngPetSelect.dwIndex && petTable.bPetLv == ngPetSelect.byLevel)
					{
						ngPetTooltip.SetTooltip(petTable.wBasicOptionType1 , 0);
						ngPetTooltip.SetTooltip(petTable.wBasicOptionType2 , 1);
						if(ngSelectPanel)
						{
							ngSelectPanel.gameObject.SetActive(false);
						}
						if(ngEnchantPanel)
						{
							ngEnchantPanel.gameObject.SetActive(false);
						}
						if(ngResultPanel)
						{
							ngResultPanel.gameObject.SetActive(false);
						}
						if(petPanelEat != null)
						{
							petPanelEat.gameObject.SetActive(false);
						}
						break;
					}
				}
				
				bool bEffect = false;
		
				foreach(GameTableStruct.PETUPGRADE_TABLE upgradeTable in Managers.table.m_tbl_PetUpgrade.Values)
				{
					if(upgradeTable.dwPetID == ngPetSelect.dwIndex)
					{
						if(upgradeTable.bUpgradeValue == ngPetSelect.nEnchant)
						{
							ngPetTooltip.SetTooltip(upgradeTable.wUpOptionType , 2);
							bEffect = true;
							break;
						}
					}
				}
				
				if(!bEffect)
				{
					ngPetTooltip.SetTooltip(-1 , 2);
				}
			}
		}
	}
	
	/// <summary>
	/// Requires a selection, and enters OptionChange only if the enchant panel allows it.
	/// </summary>
	public void funcOptionChange(GameObject go)
	{
		if(ngPetSelect == null)
		{
			NGMessageBox.Inst.Open(string.Empty , StringDefine.Get(1222) , NGMessageBox.eMessageBoxType.okey , null);
			return;
		}
		
		if(ngEnchantPanel != null)
		{
			if(ngEnchantPanel.IsOptionChange())
				ChangeState(ePetMenu.OptionChange);
		}
	}
	
	/// <summary>
	/// Requires a selection and refuses while the pet is in an eating state. It then asks for
	/// confirmation, showing the pet's name and sell price, and funcSellPet receives the answer.
	/// </summary>
	public void funcSell()
	{
		if(ngPetSelect == null)
		{
			NGMessageBox.Inst.Open(string.Empty , StringDefine.Get(1222) , NGMessageBox.eMessageBoxType.okey , null);
			return;
		}
		
		if(IsEatingPet(ngPetSelect.wSlot))
		{
			NGMessageBox.Inst.Open( StringDefine.Get(3500) , StringDefine.Get(1426), NGMessageBox.eMessageBoxType.okey);
			return;
		}

		
		if(ngPetSelect != null)
		{
			NGMessageBox.Inst.Open(string.Empty , string.Format(StringDefine.Get(1221) , ngPetSelect.szName , GetSellPrice(ngPetSelect)),  
					NGMessageBox.eMessageBoxType.okeycancel , funcSellPet);
		}
	}
	
	/// <summary>
	/// Price comes from the item table under the pet's dwIndex; it is 0 when there is no selection
	/// or no row.
	/// </summary>
	private int GetSellPrice(NGPet ngPet)
	{
		int nPrice = 0;
		
		if(ngPet != null)
		{
			GameTableStruct.ITEM_TABLE itemTable = null;
			if(Managers.table.m_tbl_Item.TryGetValue(ngPet.dwIndex , out itemTable))
			{
				nPrice = itemTable.dwSellPrice;
			}
		}
		
		return nPrice;
	}
	
	/// <summary>
	/// On OK, sends a sale of one item for the selected pet's slot. The slot fits in a byte because
	/// listed slots are 0 to 29.
	/// </summary>
	private void funcSellPet(NGMessageBox.eMessageBoxType type)
	{
		if(type == NGMessageBox.eMessageBoxType.okey)
		{
			if(ngPetSelect != null)
			{
				StoreSellItem sellItem = new StoreSellItem();
		
				sellItem.byStorageType = (byte)EquipType.Pet;
				sellItem.byIndex = (byte)ngPetSelect.wSlot;
				sellItem.wCount = 1;
				
				List<StoreSellItem> sellList = new List<StoreSellItem>();
				
				sellList.Add(sellItem);
		
				Managers.Packet.sendStoreTranSell(sellList);				
			}
		}
	}
	
	/// <summary>
	/// Sends position (0, 0) for the selected pet and removes it from the pet container. It then
	/// resets the eat panel to its start button for non-normal pets and turns the position button
	/// back into the storage action, as UpdateButtonState does.
	/// </summary>
	public void funcRelease(GameObject go)
	{
		if(ngPetSelect != null)
		{
			if(IsEatingPet(ngPetSelect.wSlot))
			{
				NGMessageBox.Inst.Open( StringDefine.Get(3500) , StringDefine.Get(1426), NGMessageBox.eMessageBoxType.okey);
				return;
			}
			
			Managers.Packet.sendItemPetPosition((byte)ngPetSelect.wSlot , 0 , 0);
		
			if(EntityMgr.Instance.petContainer != null)
			{
				EntityMgr.Instance.petContainer.ForceRemovePet(ngPetSelect.wSlot);
			}
		
			if(ngPetSelect.petType != ePetType.Normal)
			{
				if(petPanelEat != null)
				{
					petPanelEat.Init(true);		// 출발 버튼
				}
			}
			
			if(uiLabelPosition != null)
			{
				uiLabelPosition.text = StringDefine.Get(290);		// 봉밀보관
			
				if(uiButtonPosition != null)
				{
					UIEventListener.Get(uiButtonPosition.gameObject).onClick = funcSetPosition;
				}
			}
		}
	}
	
	/// <summary>
	/// Hides this panel and hands the selected pet to the position UI, after which the pet leaves
	/// the container.
	/// </summary>
	public void funcSetPosition(GameObject go)
	{				
		if(ngPetSelect != null)
		{
			gameObject.SetActive(false);
		
			if(UIManager.Inst.ngPetPosition != null)
			{
				UIManager.Inst.ngPetPosition.SetPetData(ngPetSelect);
			}
		
			EntityMgr.Instance.petContainer.RemovePet(ngPetSelect.wSlot);
		}
		else
		{
			NGMessageBox.Inst.Open(string.Empty , StringDefine.Get(1222) , NGMessageBox.eMessageBoxType.okey , null);
		}
	}
	
	/// <summary>
	/// Handles a list click in Select or Compose. In Compose only a pet at full level and enchant
	/// is accepted. The clicked item becomes the only selected one before the details, buttons and
	/// eat panel refresh. With the tooltip open, choosing the egg resets the view through InitPet;
	/// any other pet refreshes the tooltip.
	/// </summary>
	public void funcSelectPet(GameObject go)
	{
		if(state == ePetMenu.Select || state == ePetMenu.Compose)
		{
			if(go)
			{
				ngPetSelect = go.GetComponent<NGPet>();
		
				if(ngPetSelect)
				{
					if(state == ePetMenu.Compose)
					{
						if(ngPetSelect.byLevel < MAX_PET_LEVEL || ngPetSelect.nEnchant < MAX_PET_ENCHANT)
						{
							NGMessageBox.Inst.Open(string.Empty , StringDefine.Get(1226) , NGMessageBox.eMessageBoxType.okey , null);
							return;
						}
					}
					
					
					DisableAllSelect();
			
					ngPetSelect.bSelect = true;
					UpdatePetSelect();
					UpdateButtonState(ngPetSelect);
				}
				
				SetPetData(ngPetSelect);
				SetPetEat();
				
				if(ngPetTooltip.gameObject.activeSelf)
				{
					if(ngPetSelect != null && ngPetSelect.dwIndex == DEFAULT_PET_ID)
					{
						InitPet();	
					}
					else
						funcTooltip();
				}
			}
		}
	}
	
	/// <summary>
	/// Only in Select with a selection. With the tooltip open the eat panel is reset. A pet the
	/// container tracks shows its live state, another non-normal pet gets the start button, and
	/// anything else gets the reset view.
	/// </summary>
	public void SetPetEat()
	{
		if(petPanelEat == null || ngPetSelect == null)
			return;
			
		if(state != ePetMenu.Select)
			return;
			
		if(ngPetTooltip.gameObject.activeSelf)
		{
			petPanelEat.Init(false);
			return;
		}
		
		NGPetSNG ngPetSNG = EntityMgr.Instance.petContainer.GetPetSNG(ngPetSelect.wSlot);
		
		if(ngPetSNG != null)
		{
			petPanelEat.SetState(ngPetSNG.GetState() , ngPetSelect , ngPetSNG);	
		}
		else if(ngPetSelect != null && ngPetSelect.petType != ePetType.Normal)
		{	//출발버튼
			petPanelEat.Init(true);
		}
		else
		{
			petPanelEat.Init(false);
		}
	}
	
	private void UpdatePetEquip()
	{
		// Re-applies every list item's state from its own storage type and pet type, for example
		// after the equipped pet changes.
		foreach(NGPet ngPet in dicNGPet.Values)
		{
			if(ngPet != null)
			{
				ngPet.SetState(ngPet.byStorageType , ngPet.petType);
			}
		}
	}
	
	private void UpdatePetSelect()
	{
		foreach(NGPet ngPet in dicNGPet.Values)
		{
			if(ngPet != null)
			{
				ngPet.SetBackground(ngPet.bSelect);
			}
		}	
	}
	
	private void DisableAllSelect()
	{
		foreach(NGPet ngPet in dicNGPet.Values)
		{
			if(ngPet != null)
			{
				ngPet.bSelect = false;
			}
		}	
	}
	
	/// <summary>
	/// Option change is disabled only for the egg. Sell and position are disabled for the egg and
	/// for the equipped pet, and enabled when nothing is selected. The position button's handler
	/// switches between funcRelease (pet in the container) and funcSetPosition, with the label
	/// changing to match.
	/// </summary>
	private void UpdateButtonState(NGPet ngPet)
	{
		// OptionChange Button
		if(uiButtonOptionChange != null)
		{
			if(ngPet != null && ngPet.dwIndex == DEFAULT_PET_ID)
			{
				UIManager.SetBtnEnable(uiButtonOptionChange, false);	
			}
			else
			{
				UIManager.SetBtnEnable(uiButtonOptionChange, true);
			}
		}
		
		if(uiButtonSell != null)
		{
			if(ngPet != null)
			{
				if(ngPet.dwIndex == DEFAULT_PET_ID || ngPet.wSlot == Managers.FamilyData.byEquipPetSlot)
				{
				UIManager.SetBtnEnable(uiButtonSell, false);
				}
				else
				{
					UIManager.SetBtnEnable(uiButtonSell, true);
				}
			}
			else
			{
				UIManager.SetBtnEnable(uiButtonSell, true);
			}
		}
		
		if(uiButtonPosition != null)
		{
			if(ngPet != null)
			{
				if(ngPet.dwIndex == DEFAULT_PET_ID || ngPet.wSlot == Managers.FamilyData.byEquipPetSlot)
				{
				UIManager.SetBtnEnable(uiButtonPosition, false);
				}
				else
				{
					UIManager.SetBtnEnable(uiButtonPosition, true);
				}
			}
			else
			{
				UIManager.SetBtnEnable(uiButtonPosition, true);
			}
		}
		
		if(uiLabelPosition != null)
		{
			if(ngPet != null)
			{
				if(EntityMgr.Instance.petContainer.Contains(ngPet.wSlot) && ngPet.dwIndex != DEFAULT_PET_ID)
				{
					uiLabelPosition.text = StringDefine.Get(161);		// 야외 보내기
					if(uiButtonPosition != null)
					{
						UIEventListener.Get(uiButtonPosition.gameObject).onClick = funcRelease;
					}
				}
				else
				{
					uiLabelPosition.text = StringDefine.Get(290);		// 봉밀보관
					if(uiButtonPosition != null)
					{
						UIEventListener.Get(uiButtonPosition.gameObject).onClick = funcSetPosition;
					}
				}
			}
			else
			{
				uiLabelPosition.text = StringDefine.Get(290);		// 봉밀보관
				if(uiButtonPosition != null)
				{
					UIEventListener.Get(uiButtonPosition.gameObject).onClick = funcSetPosition;
				}
			}
		}
	}
	#endregion
	
	#region event
	/// <summary>
	/// Receives a child of a list item, for example its toggle; the NGPet sits on the parent. Only
	/// in Select. A pet in an eating state is refused: its toggle is unchecked and the previous
	/// selection restored. Otherwise clicking the equipped pet unequips it, clicking any other pet
	/// equips it, and the selection is copied into ngPetResult.
	/// </summary>
	public void funcEquipPet (GameObject go)
	{
		if(state != ePetMenu.Select)
			return;
			
		if(go)
		{
	
			if(go.transform.parent != null)
			{
				GameObject goParent = go.transform.parent.gameObject;
			
				
				if(goParent)
				{
					NGPet prevPet = ngPetSelect;
					ngPetSelect = goParent.GetComponent<NGPet>();
			
					if(ngPetSelect != null)
					{
						if(IsEatingPet(ngPetSelect.wSlot))
						{
							NGMessageBox.Inst.Open(StringDefine.Get(3500) , StringDefine.Get(1426), NGMessageBox.eMessageBoxType.okey);
							if(ngPetSelect.uiToggle)
							{
								ngPetSelect.uiToggle.value = false;
							}
							ngPetSelect = prevPet;
							return;
						}
						SetPetData(ngPetSelect);
						UpdateButtonState(ngPetSelect);
				
				
						if(ngPetSelect.wSlot == Managers.FamilyData.byEquipPetSlot)
						{
							UnEquipPet();
						}
						else
						{
							EquipPet(goParent);
						}
				
				
						if(ngPetResult != null)
						{
							if(ngPetSelect != null)
							{
								ngPetResult.SetPetInfo(ngPetSelect.petData);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sends the summon and position (0, 0) requests, then removes the pet from the container.
	/// </summary>
	public void EquipPet(GameObject go)
	{
		if(go)
		{
			NGPet ngPet = go.GetComponent<NGPet>();
		
			if(ngPet != null)
			{
				Managers.Packet.sendItemPetSummon(ngPet.dwIndex , (byte)ngPet.wSlot);
				Managers.Packet.sendItemPetPosition((byte)ngPet.wSlot , 0 , 0);
				
				if(EntityMgr.Instance.petContainer != null)
				{
					EntityMgr.Instance.petContainer.ForceRemovePet(ngPet.wSlot);
				}
			}
		}
	}

	/// <summary>
	/// While the pet's menu is open, the state saved before the menu is checked instead. The Ing,
	/// FriendHelp and Complete states count as eating. The local state hides the panel's field of
	/// the same name, which stays unchanged.
	/// </summary>
	private bool IsEatingPet(short slot)
	{
		if(EntityMgr.Instance.petContainer != null)
		{
			NGPetSNG ngPetSNG = EntityMgr.Instance.petContainer.GetPetSNG(slot);
			
			if(ngPetSNG != null)
			{
				ePetState state = ngPetSNG.GetState();
				
				if(state == ePetState.Menu)
					state = ngPetSNG.savedState;
				
				if(state == ePetState.Ing || state == ePetState.FriendHelp || state == ePetState.Complete)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Asks the server to summon pet ID 0 at slot 100, which stands for no equipped pet.
	/// </summary>
	private void UnEquipPet()
	{
		Managers.Packet.sendItemPetSummon(DEFAULT_PET_ID , DEFAULT_PET_SLOT);
	}
	
	/// <summary>
	/// Runs after a summon change: rebuilds the equipped display when something is selected and
	/// closes an open tooltip.
	/// </summary>
	public void UpdateSummonPetInfo()
	{
		if(ngPetSelect != null)
		{
			SetEquipedPet();
			UpdateButtonState(ngPetSelect);
		}
		
		if(ngPetTooltip != null)
		{
			if(ngPetTooltip.gameObject.activeSelf)
			{
				ngPetTooltip.funcReturn();
			}
		}
	}
	
	/// <summary>
	/// Blocks entry once enchant reaches 5.
	/// </summary>
	public void EnchantPanelChange()
	{
		if(ngPetSelect == null)
			return;
		
		if(ngPetSelect.nEnchant >= MAX_PET_ENCHANT)
		{
			NGMessageBox.Inst.Open(string.Empty , StringDefine.Get(1238) , NGMessageBox.eMessageBoxType.okey , null);
		}
		else
		{
			ChangeState(ePetMenu.Enchant);
		}
	}
	
	/// <summary>
	/// The grade cap is checked first, then the level and enchant requirement. For example, a pet
	/// at level 20 with enchant 4 gets message 1226.
	/// </summary>
	public void MergePanelChange()
	{
		if(ngPetSelect == null)
			return;
		
		if(ngPetSelect.byGrade >= MAX_PET_GRADE)
		{
			NGMessageBox.Inst.Open(string.Empty , StringDefine.Get(1241) , NGMessageBox.eMessageBoxType.okey , null);
		}
		else if(ngPetSelect.byLevel < MAX_PET_LEVEL || ngPetSelect.nEnchant < MAX_PET_ENCHANT)
		{
			NGMessageBox.Inst.Open(string.Empty , StringDefine.Get(1226) , NGMessageBox.eMessageBoxType.okey , null);
		}
		else
		{
			ChangeState(ePetMenu.Compose);
		}
	}
	
	public void ResultPanelChange()
	{
		ChangeState(ePetMenu.Result);
	}
	
	/// <summary>
	/// The select panel shows for Select, Result and Hatching, and the enchant panel for Enchant,
	/// Compose and OptionChange, which also sets bEnchantMode. SetPetData and UpdatePetList read
	/// the new state, so it must be stored first. The eat panel is hidden for Compose, Enchant and
	/// Hatching; in Select it is shown only for non-normal pets; other menus leave it as it was.
	/// </summary>
	public void ChangeState(ePetMenu pState)
	{	
		state = pState;

		bEnchantMode = false;

		if(ngSelectPanel.gameObject)
		{
			ngSelectPanel.gameObject.SetActive((
			state == ePetMenu.Select || state == ePetMenu.Result || state == ePetMenu.Hatching));
		}
		
		if(ngEnchantPanel.gameObject)
		{
			ngEnchantPanel.gameObject.SetActive((state == ePetMenu.Enchant || state == ePetMenu.Compose || state == ePetMenu.OptionChange));
		
			if(ngEnchantPanel.gameObject.activeSelf)
			{
				ngEnchantPanel.ChangeEnchantState(state);
				bEnchantMode = true;
			}
		}
		
		SetPetData(ngPetSelect);
		UpdatePetList(state);
		
		if(pState == ePetMenu.Compose || state == ePetMenu.Enchant || state == ePetMenu.Hatching)
		{
			if(petPanelEat != null)
			{
				petPanelEat.gameObject.SetActive(false);
			}
		}
		else if(pState == ePetMenu.Select)
		{
			if(petPanelEat != null)
			{
				if(ngPetSelect != null && ngPetSelect.petType != ePetType.Normal)
				{
					petPanelEat.gameObject.SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Pushes the pet into whichever sub-panel the current state shows. Entering Hatching also
	/// starts the hatching effect and the 8-second countdown.
	/// </summary>
	public void SetPetData(NGPet data)
	{
		switch(state)
		{
			case ePetMenu.Select :
			{
				if(ngResultPanel)
				{
					ngResultPanel.DeActiveAllObjects();
				}
				
				if(ngSelectPanel)
				{
					ngSelectPanel.SetSelectPetData(data , false);
				}
			}
			break;
				
			
			case ePetMenu.Result :
			{
				if(ngSelectPanel)
				{
					ngSelectPanel.DeActiveAllObjects();
				}
				
			}
			break;
			
			case ePetMenu.Hatching :
			{
			    if(ngResultPanel)
				{
					ngResultPanel.DeActiveAllObjects();
				}
				
				if(ngSelectPanel)
				{
					ngSelectPanel.SetSelectPetData(data , true);
				}
				
				if(ngPetHatching)
				{
					bHatchingMode = true;

					// In the pet tutorial no countdown runs, and the effect plays only once,
					// guarded by the tutorial's flag.
					if(Managers.FamilyData.IsTutorial(TUTO.PET))
					{
						bHatchingMode = false;
						if(UIManager.Inst.ngTutorial.bHatchingEffect == false)
						{
							UIManager.Inst.ngTutorial.bHatchingEffect = true;
							ngPetHatching.StartEffect();
						}
						return;
					}
					
					ngPetHatching.StartEffect();
					
					fDelta = HATCHING_TIME;
				}
			}
			break;
			
			case ePetMenu.Enchant :
			case ePetMenu.Compose :
			case ePetMenu.OptionChange :
			{
				if(ngEnchantPanel)
				{
					ngEnchantPanel.SetSelectPetData(data);
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Sets which list items can be clicked. Select, OptionChange and Hatching enable all items but
	/// hide the egg's toggle; Enchant and Result disable all. Compose enables only valid partners,
	/// and changes nothing when no pet is selected.
	/// </summary>
	private void UpdatePetList(ePetMenu menuState)
	{
		if(dicNGPet != null)
		{
			switch(menuState)
			{
				case ePetMenu.Select:
				case ePetMenu.OptionChange :
				case ePetMenu.Hatching :
				{
					foreach(NGPet ngPet in dicNGPet.Values)
					{
						if(ngPet != null)
						{
							if(ngPet.uiButtonPet)
							{
								UIManager.SetBtnEnable(ngPet.uiButtonPet , true , true);
							}
							ngPet.SetToggleActive(ngPet.dwIndex != DEFAULT_PET_ID && true);
							ngPet.SetColliderActive(true);
						}
					}
				}
				break;

				case ePetMenu.Enchant :
				case ePetMenu.Result :
				{
					foreach(NGPet ngPet in dicNGPet.Values)
					{
						if(ngPet != null)
						{
							if(ngPet.uiButtonPet)
							{
								UIManager.SetBtnEnable(ngPet.uiButtonPet , false , true);
							}
							ngPet.SetToggleActive(false);
							ngPet.SetColliderActive(false);
						}
					}
				}
				break;
					
				case ePetMenu.Compose :
				{
					foreach(NGPet ngPet in dicNGPet.Values)
					{
						if(ngPet != null && ngPet.uiButtonPet)
						{
							if(ngPetSelect != null)
							{
								bool bActive = false;

								if(ngPetSelect != ngPet)
								{
									// A partner must be a different pet at level 20 and enchant 5,
									// and a compose row must pair the selected pet's ID as first
									// with this pet's ID as second.
									if(ngPet.byLevel == MAX_PET_LEVEL && ngPet.nEnchant == MAX_PET_ENCHANT)
									{
												
										foreach(GameTableStruct.PETCOMPOSE_TABLE composeTable in Managers.table.m_tbl_PetCompose.Values)
										{
											if(composeTable.dcomposepet1 == ngPetSelect.dwIndex)
											{
												if(composeTable.dcomposepet2 == ngPet.dwIndex)
												{
													bActive = true;
													break;
												}
											}
										}
									}
								}
								
								UIManager.SetBtnEnable(ngPet.uiButtonPet , bActive , true);
								ngPet.SetToggleActive(false);
								ngPet.SetColliderActive(bActive);
							}
						}
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Switches to Result first so the result panel is active before it receives the outcome.
	/// </summary>
	public void EnchantResult(byte bySuccess)
	{
		ChangeState(ePetMenu.Result);
		
		if(ngResultPanel != null)
		{
			ngResultPanel.SetResult(bySuccess , ePetResult.Enchant);
		}
	}

	public void ComposeResult(byte bySuccess)
	{
		if(ngPetSelect != null)
		{
			// Only a success (1) on the equipped pet drops its entry, marks slot 100 as equipped
			// and disposes the pet entity.
			if(bySuccess == 1 && ngPetSelect.wSlot == Managers.FamilyData.byEquipPetSlot)
			{
				RemovePetData(Managers.FamilyData.byEquipPetSlot);
				Managers.FamilyData.byEquipPetSlot = DEFAULT_PET_SLOT;
				
				// 합성에 성공한 펫을 장착중인 펫으로 설정했을 경우, 합성결과가 넘어오기 직전에 펫 동기화신호가 와서 펫이 다시 장착되는 문제가 있음.
				// 좋은 방법이 떠오르지 않아서 일단 합성결과가 나오기 직전에 펫을 삭제 처리하도록 함
				EntityPet pet = EntityMgr.Instance.GetEntityPet();
				if(pet != null)
				{
					pet.Dispose();
				}
			}
		}
		
		ChangeState(ePetMenu.Result);
		
		if(ngResultPanel != null)
		{
			ngResultPanel.SetResult(bySuccess , ePetResult.Merge);
		}
	}
	#endregion

	public void SetResultSrcPet(NGPet ngPet)
	{
		if(ngResultPanel != null)
		{
			ngResultPanel.SetResultSrcPet(ngPet);
		}
	}
	
	/// <summary>
	/// Shows the slot's current data in the result panel; nothing happens if the slot has no data.
	/// </summary>
	public void SetResultPet(byte byType , short slot)
	{
		bEnchantMode = false;
		if(ngResultPanel != null)
		{
			PetData petData = GetPetData(slot);
			if(petData != null)
			{
				if(ngPetResult != null)
				{
					ngPetResult.SetPetInfo(petData);
					ngResultPanel.SetResultData(ngPetResult);
				}
			}
		}	
	}

	/// <summary>
	/// Passes the egg's level and the new pet ID to the hatching effect; nothing is passed when no
	/// egg data is stored.
	/// </summary>
	public void SetHatchingPet(int petID)
	{
		nHatchingPetID = petID;
		
		if(ngPetHatching)
		{
			PetData petData = GetPetData(EGG_SLOT);

			if(petData != null )
			{
				ngPetHatching.SetData(petData.byLevel , petID);
			}
		}
	}
	
	/// <summary>
	/// Opens the panel on the egg: it is loaded into ngPetResult and selected, and the list is
	/// rebuilt. ChangeState comes last because entering Hatching starts the effect and the
	/// countdown.
	/// </summary>
	public void ShowHatching()
	{
		gameObject.SetActive(true);
		
		if(ngPetTooltip)
		{
			ngPetTooltip.gameObject.SetActive(false);
		}
		
		if(ngPetHatching)
		{
			ngPetHatching.gameObject.SetActive(true);
		}
		
		ngPetSelect = ngPetResult;
		
		
		PetData petData = GetPetData(EGG_SLOT);
		
		if(petData != null)
		{
			if(ngPetSelect != null)
			{
				ngPetSelect.SetPetInfo(petData);
				AddPetData(EGG_SLOT , petData);
			}
		}

		UpdateButtonState(ngPetSelect);

		UpdatePetObject();	
		
		ChangeState(ePetMenu.Hatching);
	}
	
	/// <summary>
	/// Ends the hatch by closing the panel and destroying its list. It is called when the countdown
	/// ends or when the panel is closed during hatching. Afterwards the tutorial ending or the
	/// ending dialog and scene change follow, when their flags are set.
	/// </summary>
	public void funcHatching()
	{
		gameObject.SetActive(false);
		ClearPetObjects();
				
		if(Managers.FamilyData.IsTutorial(TUTO.PET))
		{
			UIManager.Inst.ngEndDirect.funcEnd();
		}
		else if(Managers.FamilyData.bEndingMode)
		{
			Managers.uiDialog.SetDialog("EndingEnd_ment");
			UIManager.Inst.ngEventFade.SceneChangeStart();
		}
	}
	
	/// <summary>
	/// On a cache miss, the atlas is preloaded and found under the UI camera by Unity's clone name,
	/// for example "NGPetIcons(Clone)". It is then cached and deactivated. If it is not found, null
	/// is returned and nothing is cached, so the next call tries again.
	/// </summary>
	public static UIAtlas GetAtlas(string strAtlas)
	{
		if(strAtlas == null)
			return null;
		
		UIAtlas uiAtlas = null;
		if(dicAtlasPet.ContainsKey(strAtlas))
		{	
			dicAtlasPet.TryGetValue(strAtlas , out uiAtlas);
		}
		else
		{
			UIManager.Inst.LoadFromPreLoad(strAtlas);
			
			Transform loadedAtlas = UIManager.Inst.camTransform.FindChild(strAtlas + "(Clone)");
			
			if(loadedAtlas != null)
			{
				uiAtlas = loadedAtlas.GetComponent<UIAtlas>();
				dicAtlasPet.Add(strAtlas , uiAtlas);
				uiAtlas.gameObject.SetActive(false);
			}
		}	
		return uiAtlas;
	}
	
	/// <summary>
	/// Returns the icon of the first pet table row with this ID and switches the sprite to that
	/// row's atlas. The egg ID 0 returns an empty string and leaves the sprite alone.
	/// </summary>
	public static string GetBigIcon(int index , UISprite uiSpr)
	{
		string strIcon = string.Empty;
		
		if(index != DEFAULT_PET_ID)
		{//펫도 체크
		
			foreach(GameTableStruct.PET_TABLE petTable in Managers.table.m_tbl_Pet.Values)
			{
				if(petTable.dwPetID == index)
				{
					strIcon = petTable.szPetIconNumber;
					
					UIAtlas uiAtlas = GetAtlas(petTable.sPetAtlasType);
					if(uiAtlas != null)
					{
						uiSpr.atlas = uiAtlas;
					}
					
					break;
				}
			}
		}
		
		return strIcon;
	}
	
	/// <summary>
	/// Always switches the sprite to the default atlas. Levels 1 to 5 pick their own icon, and any
	/// other level, such as 0 or 6, falls back to the level-1 icon.
	/// </summary>
	public static string GetBigIconEgg(byte level , UISprite uiSpr)
	{
		UIAtlas uiAtlas = GetAtlas(strDefultAtlasType);
		if(uiAtlas != null)
		{
			uiSpr.atlas = uiAtlas;
		}
		
		string strIcon = string.Empty;
		switch(level)
		{
			case 1 :
			{
				strIcon = "MUI_petegg01";
			}
			break;
			
			case 2 :
			{
				strIcon = "MUI_petegg02";
			}
			break;
			
			case 3 :
			{
				strIcon = "MUI_petegg03";
			}
			break;
			
			case 4 :
			{
				strIcon = "MUI_petegg04";
			}
			break;
			
			case 5 :
			{
				strIcon = "MUI_petegg05";
			}
			break;
			
			default :
			{
				strIcon = "MUI_petegg01";
			}
			break;
		}
		
		return strIcon;
	}
	
	public static void PlayAllTweeners(GameObject go)
	{
		if(go)
		{
			// Inactive children are included, so their tweens are played as well.
			UITweener[] uiTween = go.GetComponentsInChildren<UITweener>(true);
	
			foreach(UITweener uiTweener in uiTween)
			{
				if(uiTweener != null)
				{
					uiTweener.PlayForward();
				}
			}
		}
	}
	
	public static void ResetAllTweeners(GameObject go)
	{
		if(go)
		{
			UITweener[] uiTween = go.GetComponentsInChildren<UITweener>(true);
	
			foreach(UITweener uiTweener in uiTween)
			{
				if(uiTweener != null)
				{
					uiTweener.ResetToBeginning();
				}
			}	
		}
	}
	
	
	/// <summary>
	/// dicNGPet is keyed by slot, so this looks up the item in slot 0, not the egg, which lives
	/// under EGG_SLOT. It selects and equips that pet, returns to Select and hides the hatching
	/// score.
	/// </summary>
	public void funcTutoEquipPet()
	{
		if(!dicNGPet.ContainsKey(DEFAULT_PET_ID))
		{
			return;		
		}
		
		if(dicNGPet[DEFAULT_PET_ID].gameObject)
		{
			ngPetSelect = dicNGPet[DEFAULT_PET_ID].gameObject.GetComponent<NGPet>();
		
			if(ngPetSelect != null)
			{
				SetPetData(ngPetSelect);
				UpdateButtonState(ngPetSelect);

				EquipPet(dicNGPet[DEFAULT_PET_ID].gameObject);
			
				ChangeState(ePetMenu.Select);

				ngPetHatching.goScore.SetActive(false);
			}

		}
	}
	
	public void funcTutoSelectPet(bool egg)
	{
		// The egg is looked up under EGG_SLOT and any other pet under slot 0. The selection steps
		// match funcSelectPet but skip its state check; the eat panel is then hidden for the egg
		// and shown otherwise.
		int key = (egg ? EGG_SLOT : DEFAULT_PET_ID);

		if(!dicNGPet.ContainsKey((short)key))
		{
			return;		
		}
		
		var go = dicNGPet[(short)key].gameObject;
		if(go)
		{
			ngPetSelect = go.GetComponent<NGPet>();
			
			if(ngPetSelect)
			{		
				DisableAllSelect();
		
				ngPetSelect.bSelect = true;
				UpdatePetSelect();
				UpdateButtonState(ngPetSelect);
			}
			
			SetPetData(ngPetSelect);	
			if(ngPetTooltip.gameObject.activeSelf)
			{
				if(ngPetSelect != null && ngPetSelect.dwIndex == DEFAULT_PET_ID)
				{
					InitPet();	
				}
				else
					funcTooltip();
			}
			
			if(egg)
			{
				if(petPanelEat != null)
				{
					petPanelEat.gameObject.SetActive(false);
				}
			}
			else if(petPanelEat != null)
			{
				petPanelEat.gameObject.SetActive(true);
			}
		}
	}
}
