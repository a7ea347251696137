/*
 * Drives a Unity UI window that lets the player restyle one equipment slot, either a clothing
 * piece, a furniture piece or the house wall, by previewing design variants or browsing a
 * recommended shop item. SetData or SetSelectBuyData opens the window for a slot: it fills the
 * icon grid, stores the slot in tmpSlot and feeds a single store entry to the shop panel through
 * SetDataSelect. The two tabs switch curType between its Change and Random variants through
 * SetTypeAndButton, which decides which buttons and side tabs appear. Purchases go through
 * ruby-checked confirmation dialogs. DeleteItem reverts the preview to the equipped item, clears
 * the grid and hides the window.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using GameDefine;
using GameTableStruct;
using GameDefineCommon;
using GameDefineCommon.Define;

public class CAWindow : MonoBehaviour
{
	public GameObject objCancel;
	public GameObject objChcngeCloth;
	public GameObject objChcngeFurniture;
	public GameObject objPurchaseRandom;
	public GameObject objPurchaseWall;
	public GameObject objRandom;

	public GameObject	objItem;
	public GameObject	objGrid;

	public UIToggle[] toggleTab = new UIToggle[5];

	public UILabel 		labelGoods;
	public UILabel 		labelPrice;
	public UILabel 		labelPriceRandom;

	public PanelShopItem panelShopItem;
	public PanelItemInfo panelItemInfo;
		
	/// <summary>
	/// Grid icon currently selected and previewed; funcPurchase sends the purchase through it, and
	/// a null value makes funcPurchase close the window instead.
	/// </summary>
	private GameObject objSelectItem;
	[HideInInspector] public GameObject objSelectWallPatt;

	/// <summary>
	/// Taken from the last clicked icon of item group 30 and sent with nDesignChangePattID when a
	/// purchase is confirmed.
	/// </summary>
	private int nDesignChangeTableID;
	public int nDesignChangePattID;

	private bool bClothWnd;

	private Type curType = Type.ChangeCloth;

	/// <summary>
	/// Flag values: the low bits pick the category and the 0x10/0x20 bits pick the mode, so code
	/// tests the category with a bitwise AND, e.g. ChangeWall (0x14) &amp; Wall (0x04) == Wall.
	/// </summary>
	public enum Type
	{
		Cloth					= 0x01, //:1
		Furniture				= 0x02, //:2
		Wall					= 0x04, //:4

		Change					= 0x10,
		Random					= 0x20,

		ChangeCloth				= Change	| Cloth,
		ChangeFurniture			= Change	| Furniture,
		ChangeWall				= Change	| Wall,

		RandomCloth				= Random	| Cloth,
		RandomFurniture			= Random	| Furniture,
		RandomWall				= Random	| Wall,
	}

	/// <summary>
	/// Slot the window was opened for; -1 means no slot is open, and DeleteItem resets it to -1 so
	/// a second close does not revert the equipment again.
	/// </summary>
	private short tmpSlot = -1;
	
	private void Awake()
	{
		UIEventListener.Get(objCancel).onClick = funcCancel;
		UIEventListener.Get(objChcngeCloth).onClick = funcPurchase;
		UIEventListener.Get(objChcngeFurniture).onClick = funcPurchase;
		UIEventListener.Get(objPurchaseRandom).onClick = OnClickItem;
		UIEventListener.Get(objPurchaseWall).onClick = funcPurchase;
		// The wall purchase button runs both handlers; funcPurchase returns early while the shop
		// panel is visible, and OnClickItem returns early while it is hidden, so only one of them
		// acts on a given click.
		UIEventListener.Get(objPurchaseWall).onClick += OnClickItem;
		UIEventListener.Get(objRandom).onClick = OnBtRandom;
		labelPrice.text = string.Empty;
		labelPriceRandom.text = string.Empty;

		// Post-increment gives each window instance its own toggle group number, so its tabs
		// behave as a radio set separate from other toggles.
		int toggleGroup = UIManager.Inst.nToggleGroup++;
		
		for(int i=0; i<5; ++i)
		{
			if (toggleTab[i] != null) {
				toggleTab[i].group = toggleGroup;
			}
		}
	}

	private GameObject objTutoItem;
	
	public void funcCancel(GameObject obj)
	{
		DeleteItem();
	}

	private GameTableStruct.ITEM_TABLE tblItemTmp;
	public void funcPurchase(GameObject obj)
	{
		if (panelShopItem.gameObject.activeSelf)
			return;

		// The ruby cost is keyed by 100 plus the slot number, e.g. slot 5 reads key 105, the same
		// key SetData uses for the price label.
		int ruby = TableHelper.GetUseRuby(100 + tmpSlot);
		if(Managers.FamilyData.ruby < ruby)
		{
			CautionMessage();
			return;
		}

		if (objSelectItem != null)
		{
			string Intro = string.Empty;
			switch(tmpSlot)
			{
			case (short)UIIconType.Dress:			//복장
				Intro = string.Format(StringDefine.Get(33001),ruby);
				break;
			case (short)UIIconType.Cap:			//복장
				Intro = string.Format(StringDefine.Get(33002),ruby);
				break;
			case (short)UIIconType.Underwear:			//복장
				Intro = string.Format(StringDefine.Get(33003),ruby);
				break;
			case (short)UIIconType.Glasses:			//복장
				Intro = string.Format(StringDefine.Get(33004),ruby);
				break;
			// Slots without a dedicated message use a generic text filled with the slot's type
			// name and the cost, then passed through UICore.Postposition.
			default:
			{
				string itemType = GameTableStruct.ITEM_TABLE.TypeName((byte)tmpSlot);
				Intro = string.Format(StringDefine.Get(33009),itemType, ruby);
				Intro = UICore.Postposition(Intro);
				break;
			}
			}

			NGMessageBox.Inst.Open( string.Empty, Intro,
		       NGMessageBox.eMessageBoxType.okeycancel, (NGMessageBox.eMessageBoxType param) =>
				{
					if(param == NGMessageBox.eMessageBoxType.okey)
					{
						// The balance is checked again inside the callback because it can change
						// while the dialog stays open.
						if(Managers.FamilyData.ruby < ruby)
						{
							Invoke("CautionMessage",0.5f);
							return;
						}

						bool bChk = objSelectItem.GetComponent<CAItemIcon>().SendPurchase(nDesignChangeTableID, nDesignChangePattID);
					}
				});
		}
		else
		{
			DeleteItem(true);
		}
	}

	public void CautionMessage()
	{
		// Offers to open the ruby tab of the shop when the player confirms the not-enough-ruby
		// message.
		NGMessageBox.Inst.Open( string.Empty, StringDefine.Get(1059),
		    NGMessageBox.eMessageBoxType.okeycancel, (NGMessageBox.eMessageBoxType param) =>
		{
			if(param == NGMessageBox.eMessageBoxType.okey)
			{
				UIManager.Inst.ngShop.Show(NGShop.eShopTab.Ruby);
			}
		});
	}

	public void SetData(ChangingAppearance.FurnitureData fd, bool bCloth, bool bClothWindow)
	{
		// More than one grid child means the window is already filled, so a second call is ignored
		// until DeleteItem clears the grid.
		if(objGrid.transform.childCount > 1)
		{
			return;
		}

		if(fd.bySlot == (byte)UIIconType.WallSlot)
		{
			GameObject pannelWallPatt = transform.FindChild("Panel_WallPatt").gameObject;
			if(pannelWallPatt != null)
			{
				pannelWallPatt.GetComponent<PanelWallPatt>().SetData();
			}

			// curType must be set before the loop below, because the loop reads its Wall bit to
			// decide whether group-30 entries are listed.
			SetTypeAndButton(Type.ChangeWall);
		}
		else
		{
			if (bCloth)
				SetTypeAndButton(Type.ChangeCloth);
			else
				SetTypeAndButton(Type.ChangeFurniture);
		}

		toggleTab[0].collider.enabled = true;
		toggleTab[0].value = true;

		labelPrice.text = "x" + TableHelper.GetUseRuby(100 + fd.bySlot);
		labelGoods.text = ITEM_TABLE.TypeName(fd.bySlot);


		// The window is placed on the side opposite the object, at x = 400 or x = -400.
		transform.gameObject.transform.localPosition = new Vector3(fd.bLeft ? 400 : -400 ,0,0);
		
		EquipItem equipItem = EntityMgr.Instance.playerInventory.EquipItemList[fd.bySlot];

		GameObject go;
		int ColorNum = 0;
		foreach(GameTableStruct.DESIGNCHANGE_TABLE data in Managers.table.m_tbl_DesignChange.Values)
		{
			// An entry is kept when its group matches the slot, or when the window is in a wall
			// mode and the entry belongs to group 30.
			if (!((data.bItemGroup == fd.bySlot) || ((curType & Type.Wall) == Type.Wall && data.bItemGroup == 30)))
				continue;

			go = Instantiate(objItem, new Vector3(0,0,0), Quaternion.identity) as GameObject;
			if (data.bItemGroup == 30)
			{
				// Group-30 icons are named by their MD name; funcItemClick later passes
				// objSelectWallPatt.name to ChangeTexture.
				go.name = data.szMDName;
			}
			else
			{
				go.name = data.dwID.ToString();
			}
			go.SetActive(true);
			go.GetComponent<CAItemIcon>().SetIcon(data.bItemRate, data.dwIconNumber, data.bItemGroup, data.dwID, CheckItem(data.dwIconNumber, fd.byGrade, equipItem));
			go.transform.parent = objGrid.transform;
			UIEventListener.Get(go).onClick = funcItemClick;


			// Group-30 entries with icon number 0 get a running number label, so the first one
			// shows "1", the next "2", and so on.
			if (data.bItemGroup == 30 && data.dwIconNumber == 0)
			{
				go.transform.FindChild("Label").gameObject.SetActive(true);
				go.transform.FindChild("Label").GetComponent<UILabel>().text = (++ColorNum).ToString();
				go.transform.FindChild("BG").gameObject.SetActive(true);
			}

			// The entry matching the current wall index is selected and previewed at once.
			if((long)data.dwID == EnvHouseCommon.nWallIndex)
				funcItemClick(go);

			if(Managers.FamilyData.bCommonTutorial)
			{
				if(data.bItemGroup == 13 && data.dwID == 700)
				{
					objTutoItem = go;
				}
				else if(data.bItemGroup == (byte)UIIconType.Dress && data.dwID == 400)
				{
					objTutoItem = go;
				}
			}
		}
		

		// tmpSlot is stored only after the grid is built; DeleteItem uses it to know which slot to
		// revert.
		tmpSlot = fd.bySlot;

		objGrid.GetComponent<UIGrid>().Reposition();
		objGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();

		SetDataSelect((UIIconType)fd.bySlot);

		// bClothWnd must be set before ShowClothWnd, which reads it to decide whether to hide the
		// other HUD panels.
		bClothWnd = bClothWindow;
		ShowClothWnd(true);
	}

	public void SetOff()
	{
		// Hides the window after 0.2 seconds through Invoke, which calls off by name.
		Invoke("off", 0.2f);
	}

	void off()
	{
		ShowClothWnd(false);
	}

	/// <summary>
	/// Hides every action button, lays out the tabs for the category, then shows only the buttons
	/// that match the exact type.
	/// </summary>
	private void SetTypeAndButton(Type type)
	{
		curType = type;

		objChcngeCloth.SetActive(false);
		objChcngeFurniture.SetActive(false);
		objPurchaseRandom.SetActive(false);
		objPurchaseWall.SetActive(false);
		objRandom.SetActive(false);

		if((curType & Type.Wall) == Type.Wall)
		{
			// For walls, tab 1 is moved off screen and tab 0 is narrowed to 0.75 width while its
			// label is stretched by 1.4 to make up for it (0.75 × 1.4 ≈ 1.05).
			toggleTab[1].transform.localPosition = new Vector3(-2000, 0, 0);
			toggleTab[0].transform.localPosition = new Vector3(-20, 0, 0);
			toggleTab[0].transform.localScale = new Vector3(0.75f,1,1);
			toggleTab[0].GetComponentInChildren<UILabel>().transform.localScale = new Vector3(1.4f,1,1);

			// The side tabs 2–4 stay visible in both wall modes but accept clicks only in Change
			// mode.
			if((curType & Type.Random) == Type.Random)
			{
				SetToggleTab(toggleTab[2], true, false);
				SetToggleTab(toggleTab[3], true, false);
				SetToggleTab(toggleTab[4], true, false);
			}
			else
			{
				SetToggleTab(toggleTab[2], true, true);
				SetToggleTab(toggleTab[3], true, true);
				SetToggleTab(toggleTab[4], true, true);
			}
		}
		else
		{
			toggleTab[1].transform.localPosition = new Vector3(140, 0, 0);
			toggleTab[0].transform.localPosition = new Vector3(0, 0, 0);
			toggleTab[0].transform.localScale = new Vector3(1,1,1);
			toggleTab[0].GetComponentInChildren<UILabel>().transform.localScale = new Vector3(1,1,1);

			SetToggleTab(toggleTab[2], false, true);
			SetToggleTab(toggleTab[3], false, true);
			SetToggleTab(toggleTab[4], false, true);
		}

		switch(type)
		{
		case Type.ChangeCloth:
			{
				objChcngeCloth.SetActive(true);
			}break;
		case Type.ChangeFurniture:
			{
				objChcngeFurniture.SetActive(true);
			}break;
		case Type.ChangeWall:
			{
				objPurchaseWall.SetActive(true);
				objRandom.SetActive(true);
			}break;

		case Type.RandomCloth:
			{
				objPurchaseRandom.SetActive(true);
			}break;
		case Type.RandomFurniture:
			{
				objPurchaseRandom.SetActive(true);
			}break;
		case Type.RandomWall:
			{
				objPurchaseWall.SetActive(true);
				objRandom.SetActive(true);
			}break;
		}
	}

	/// <summary>
	/// The label turns white when the tab can be clicked and black when it cannot, so the look
	/// follows the collider state.
	/// </summary>
	void SetToggleTab(UIToggle uiToggle, bool bActive, bool bColliderEnable)
	{
		uiToggle.gameObject.SetActive(bActive);

		if (uiToggle.collider)
		{
			uiToggle.collider.enabled = bColliderEnable;
		}

		{
			UILabel uiLabel = uiToggle.GetComponentInChildren<UILabel>();
			if (uiLabel)
			{
				uiLabel.color = bColliderEnable ? Color.white : Color.black;
			}
		}
	}

	/// <summary>
	/// Looks up the item's rate and pushes it to every active grid icon; an item ID missing from
	/// the table leaves the grid unchanged.
	/// </summary>
	public void RefreshRateIcon(int nItemID)
	{
		ITEM_TABLE tbl = null;
		if (Managers.table.m_tbl_Item.TryGetValue(nItemID, out tbl))
		{
			GameObject go;
			for (int i = 0; i < objGrid.transform.childCount; ++i)
			{
				go = objGrid.transform.GetChild(i).gameObject;
				if (go.activeSelf)
				{
					go.GetComponent<CAItemIcon>().RefreshRateIcon(tbl.bItemRate, nItemID);
				}
			}
		}
	}

	/// <summary>
	/// Opens the window directly on the recommendation tab at x = 400, with the design tab's
	/// collider turned off.
	/// </summary>
	public void SetSelectBuyData(string strTabName, short slot)
	{

		if(objGrid.transform.childCount > 1)
		{
			return;
		}

		labelGoods.text = strTabName;
		toggleTab[0].collider.enabled = false;

		toggleTab[1].value = true;
		transform.gameObject.transform.localPosition = new Vector3(400,0,0);

		SetDataSelect((UIIconType)slot);
	}

	/// <summary>
	/// Maps the slot to one fixed store item ID and shows that single entry in the shop panel; a
	/// slot that is not listed leaves the ID at 0, so the panel gets an empty list.
	/// </summary>
	void SetDataSelect(UIIconType slot)
	{
		List<int> list = new List<int>();
		int FirstItemIndex = 0;
		switch(slot)
		{
		case UIIconType.Cap:
			 FirstItemIndex = 6200202;
			break;
		case UIIconType.Glasses: 
			 FirstItemIndex = 6200203;
			break;
		case UIIconType.Underwear: 
			 FirstItemIndex = 6200138;
			break;
		case UIIconType.Dress: 
			 FirstItemIndex = 6200018;
			break;
		case UIIconType.BedSlot: 
			 FirstItemIndex = 6200119;
			break;
		case UIIconType.BedsidSlot: 
			 FirstItemIndex = 6200120;
			break;
		case UIIconType.DressingTableSlot: 
			 FirstItemIndex = 6200121;
			break;
		case UIIconType.ChairSlot: 
			 FirstItemIndex = 6200122;
			break;
		case UIIconType.WallSlot: 
			 FirstItemIndex = 6200123;
			break;
		case UIIconType.FloorSlot: 
			 FirstItemIndex = 6200124;
			break;
		case UIIconType.FireplaceSlot: 
			 FirstItemIndex = 6200125;
			break;
		case UIIconType.TeaTableSlot: //찻상
			 FirstItemIndex = 6200126;
			break;
		case UIIconType.EntranceSlot: //정문
			 FirstItemIndex = 6200127;
			break;
		case UIIconType.CarpetSlot: //카펫
			 FirstItemIndex = 6200128;
			break;
		case UIIconType.SofaSlot: 
			 FirstItemIndex = 6200129;
			break;
		case UIIconType.BookshelfSlot: 
			 FirstItemIndex = 6200130;
			break;
		case UIIconType.Bedsid2Slot: 
			 FirstItemIndex = 6200131;
			break;
		case UIIconType.FlowerpotSlot: 
			 FirstItemIndex = 6200132;
			break;
		case UIIconType.TableSlot: //탁자
			 FirstItemIndex = 6200133;
			break;
		case UIIconType.Window01Slot: //우측창문
			 FirstItemIndex = 6200134;
			break;
		case UIIconType.SinkSlot: //싱크대
			 FirstItemIndex = 6200135;
			break;
		case UIIconType.Window02Slot: //정좌창문
			 FirstItemIndex = 6200136;
			break;
		}
		if(FirstItemIndex > 0)
			list.Add(FirstItemIndex);
		
		List<GameTableStruct.STORE_TABLE> storelist = new List<STORE_TABLE>();
		foreach(int index in list)
		{
			STORE_TABLE tbl = TableHelper.GetStoreItemIndex(index);
			if(tbl != null)
				storelist.Add(tbl);
		}

		//선택가구추천
		panelShopItem.SetTapListRandom(storelist, OnClickItem);
		
		// tblItemTmp is kept for OnClickItem as a fallback; when the lookup fails it comes back
		// null and the price label keeps its previous text.
		Managers.table.m_tbl_Item.TryGetValue(FirstItemIndex, out tblItemTmp);
		if(tblItemTmp != null)
			labelPriceRandom.text = "x" + tblItemTmp.dwBuyPrice.ToString();
	}

	/// <summary>
	/// The category is tested in the order Cloth, Wall, Furniture, and the Change variant of that
	/// category is restored.
	/// </summary>
	public void OnTabGoods()
	{
		objGrid.SetActive(toggleTab[0].value);
		
		if((curType & Type.Cloth) == Type.Cloth)
		{
			SetTypeAndButton(Type.ChangeCloth);
		}
		else if((curType & Type.Wall) == Type.Wall)
		{
			SetTypeAndButton(Type.ChangeWall);
		}
		else
		{
			SetTypeAndButton(Type.ChangeFurniture);
		}
	}

	/// <summary>
	/// Uses the same category order as OnTabGoods but switches to the Random variant.
	/// </summary>
	public void OnTabRandom()
	{
		panelShopItem.gameObject.SetActive(toggleTab[1].value);

		if((curType & Type.Cloth) == Type.Cloth)
		{
			SetTypeAndButton(Type.RandomCloth);
		}
		else if((curType & Type.Wall) == Type.Wall)
		{
			SetTypeAndButton(Type.RandomWall);
		}
		else
		{
			SetTypeAndButton(Type.RandomFurniture);
		}
	}
	
	/// <summary>
	/// Shows item details only while the recommendation panel is visible, using the clicked shop
	/// entry's item or else tblItemTmp.
	/// </summary>
	private void OnClickItem(GameObject go)
	{
		if (panelShopItem.gameObject.activeSelf == false)
			return;

		UIManager.Inst.ngShop.panelShop.curSetTab();

		ShopItem shopItem = go.GetComponent<ShopItem>();
		if (shopItem)
		{
			panelItemInfo.SetItemInfo(shopItem.tblItem);
		}
		else
		{
			if(tblItemTmp != null)
				panelItemInfo.SetItemInfo(tblItemTmp);
		}
	}

	/// <summary>
	/// Returns the first check that fails: 1 when the child is too young, 2 when a body type is
	/// required and differs, 3 when the rate is above the grade, 4 when the item is the one
	/// equipped. It returns 0 when all checks pass or the ID is not in the table.
	/// </summary>
	public static int CheckItem(int nItemID, byte byGrade, EquipItem equipItem)
	{
		GameTableStruct.ITEM_TABLE tbl;
		if (Managers.table.m_tbl_Item.TryGetValue(nItemID, out tbl))
		{
			if (tbl.bReqAge > Managers.FamilyData.child.age)			return 1;
			if (tbl.bReqBody != 0 && tbl.bReqBody != Managers.FamilyData.child.byBodyType)	return 2;
			if (tbl.bItemRate > byGrade)	return 3;

			if (equipItem != null)
			{
				// && binds tighter than ||, so the item counts as equipped when dwExp equals the
				// ID, or when dwExp is 0 and dwItemID equals it; e.g. dwExp 0 with dwItemID 700
				// matches ID 700.
				if (equipItem.dwExp == nItemID || equipItem.dwExp == 0 && equipItem.dwItemID == nItemID)
				{
					return 4;
				}
			}
		}

		return 0;
	}

	public void TutoItemClick()
	{
		funcItemClick(objTutoItem);
	}

	/// <summary>
	/// Previews the clicked icon and moves the selection highlight from the old icon to the new
	/// one.
	/// </summary>
	public void funcItemClick(GameObject obj)
	{
		obj.GetComponent<CAItemIcon>().PreView();

		if(objSelectItem != null)
			objSelectItem.GetComponent<CAItemIcon>().SelectIcon(false);
		
		obj.GetComponent<CAItemIcon>().SelectIcon(true);
		objSelectItem = obj;

		// For wall-pattern icons, the previous pattern selection is redrawn, the new icon is
		// handed to PanelWallPatt, and its design table ID is kept for the purchase.
		if(obj.GetComponent<CAItemIcon>().GetSlot() == 30)
		{
			if (objSelectWallPatt != null)
			{
				objSelectWallPatt.GetComponent<CAItemIcon>().ChangeTexture(EnvHouseCommon.HouseWall, EnvHouseCommon.HouseWall, objSelectWallPatt.name, EnvHouseCommon.cColorPatt, 6);
			}

			GetComponentInChildren<PanelWallPatt>().objWallBGSel = obj;

			nDesignChangeTableID = obj.GetComponent<CAItemIcon>().nDesignChangeTableID;

		}
	}

	public void DeleteItem(bool bRevert = true)
	{
		if(tmpSlot != -1 && bRevert)
		{
			// Reverts the preview: furniture slots re-equip the item in dwExp when it is above 0,
			// the wall slot re-equips dwItemID with its extra fields, and other furniture slots
			// re-equip dwItemID alone.
			if (EnvHouseCommon.IsFurnitureInventory(tmpSlot))
			{
				if (EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].dwExp > 0)
				{
					EnvHouseCommon.EquipSlotItem((UIIconType)tmpSlot, EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].dwExp, 
					                             EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].byValue, EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].byLevel, 
					                             EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].dwPosEnchant, 
					                             EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].dwWallColor);
				}
				else if (tmpSlot == (short)UIIconType.WallSlot)
				{
					EnvHouseCommon.EquipSlotItem((UIIconType)tmpSlot, EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].dwItemID, 
					                             EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].byValue, EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].byLevel, 
					                             EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].dwPosEnchant, 
					                             EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].dwWallColor);
				}
				else
				{
					EnvHouseCommon.EquipSlotItem((UIIconType)tmpSlot, EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].dwItemID);
				}
			}
			else
			{
				// Character slots use the same rule, dwExp when above 0 and otherwise dwItemID,
				// and apply it to the player's own entity.
				int nItemID;
				if (EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].dwExp > 0)
				{
					nItemID = EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].dwExp;
				}
				else
				{
					nItemID = EntityMgr.Instance.playerInventory.EquipItemList[tmpSlot].dwItemID;
				}

				EntityMgr.Instance.GetEntityMySelf().gen.EquipItem(tmpSlot, nItemID);

				// A restored dress also resets the idle animation, choosing the dress variant when
				// the item has a nonzero dress type.
				if (tmpSlot == (short)UIIconType.Dress)
				{
					string strAni;
					if (TableHelper.GetItemDressType(nItemID) != 0)
						strAni = CharacterCommon.szPlayerIdleAnimationDress;
					else
						strAni = CharacterCommon.szPlayerIdleAnimation;
					
					EntityMgr.Instance.GetEntityMySelf().szIdleAni = strAni;
					EntityMgr.Instance.GetEntityMySelf().ActionChange(strAni);
				}   	
			}
		}

		// Only active children are destroyed; Destroy in Unity is deferred to the end of the
		// frame, so childCount does not shrink during this loop.
		for(int i = 0; i < objGrid.transform.childCount; ++i)
		{
			if(objGrid.transform.GetChild(i).gameObject.activeSelf)
				Destroy(objGrid.transform.GetChild(i).gameObject);
		}

		// tmpSlot is still set here, so the wall-pattern panel is cleared only when a wall slot
		// was open.
		if(tmpSlot == (short)UIIconType.WallSlot)
		{
			GameObject pannelWallPatt = transform.FindChild("Panel_WallPatt").gameObject;
			if(pannelWallPatt != null)
			{
				pannelWallPatt.GetComponent<PanelWallPatt>().DeleteItem();
			}
		}

		ShowClothWnd(false);

		//벽지 무늬 , 가구 배치 창이 있으면 보이지 않도록
		UIManager.Inst.ngChangingAppearance.ShowFurniture(false);

		tmpSlot = -1;
	}

	/// <summary>
	/// Escape first closes the item info panel if it is open, and only on a later press cancels the
	/// whole window.
	/// </summary>
	public void EscClose()
	{
		if(panelItemInfo)
		{
			if(panelItemInfo.gameObject.activeSelf)
			{
				panelItemInfo.listenerClose.onClick(null);
				return;
			}
		}

		funcCancel(null);
	}

	public void ShowClothWnd(bool bShow)
	{
		gameObject.SetActive(bShow);
		// The escape handler is registered on every call, whether the window is being shown or
		// hidden.
		UIManager.Inst.SetEscClose(UIManager.NGType.ChangingAppearance, true, EscClose);
		
		// Only windows opened with bClothWindow hide the other HUD panels while shown and bring
		// them back when hidden.
		if (!bClothWnd)
			return;
		
		//===============================
		if (UIManager.Inst.ngEmotion != null)
		{
			UIManager.Inst.ngEmotion.InitAndHide();
		}
		
		if (UIManager.Inst.ngStatus != null)
		{
			UIManager.Inst.ngStatus.gameObject.SetActive(bShow == false);
		}
		
		// In a friend's room the friend menu is toggled; otherwise the player's own room menu is
		// toggled.
		if (Managers.FriendRoomData.bIsFrienRoom)
		{
			if (UIManager.Inst.ngFriendMenu != null)
			{
				UIManager.Inst.ngFriendMenu.gameObject.SetActive(bShow == false);
			}
		}
		else
		{
			if (UIManager.Inst.ngRoomMenu != null)
			{
				UIManager.Inst.ngRoomMenu.gameObject.SetActive(bShow == false);
			}
		}
		
		if (UIManager.Inst.ngChatting != null)
		{
			UIManager.Inst.ngChatting.gameObject.SetActive(bShow == false);
		}
	}
	
	/// <summary>
	/// The first press switches to the recommendation tab in RandomWall mode; later presses show
	/// details for the item at ID 6200123, the same ID SetDataSelect uses for the wall slot.
	/// </summary>
	public void OnBtRandom(GameObject obj)
	{
		if (panelShopItem.gameObject.activeSelf == false)
		{
			toggleTab[1].value = true;
			SetTypeAndButton(Type.RandomWall);
		}
		else
		{
			Managers.table.m_tbl_Item.TryGetValue(6200123, out tblItemTmp);
			panelItemInfo.SetItemInfo(tblItemTmp);
		}

		// Side tabs 2–4 are disabled again after either branch, in line with the Random wall
		// layout.
		SetToggleTab(toggleTab[2], true, false);
		SetToggleTab(toggleTab[3], true, false);
		SetToggleTab(toggleTab[4], true, false);
	}
}
