/*
 * Presents one store entry. SetItem looks up the item table row for the entry's item index and
 * fills name, icon, grade frame, lock, count, option text and price. UpdateGoldPrice can be called
 * again later to refresh only the price and event badges. A click hands the item to the restaurant
 * panel when that panel is open; otherwise it shows a lock message or opens the shop's item-info
 * panel. If the index is missing from the item table, _tblItem stays null, the row shows the index
 * in red, and clicks and price updates do nothing.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {
    private GameTableStruct.STORE_TABLE _storeItem = null;
    private GameTableStruct.ITEM_TABLE _tblItem = null;
    
    public UISprite sprImage;
    public UILabel  labelItemCount;
    public UISprite sprGrade;
    public UISprite sprPrice;
    public UISprite sprLock;
    public UILabel  labelItemName;
    public UILabel  labelOption;
    public UILabel  labelPrice;
    
    public UIEventListener  listenerOnClickItem;
    
    /// <summary>
    /// Refreshed with the world position every frame by Update.
    /// </summary>
    public Vector3          pos;
    public Transform        myTransform;

    public GameObject goEvent;
    public GameObject goSale;
    public GameObject goSoldOut;

    public GameTableStruct.ITEM_TABLE tblItem { get { return _tblItem; } }

    void Awake()
    {
        myTransform = gameObject.transform;
    }

    void Start()
    {
        // The handler is assigned only if none is set yet, so one assigned elsewhere before Start
        // is kept.
        if (listenerOnClickItem.onClick == null)
            listenerOnClickItem.onClick = OnClickItem;
    }

    void Update()
    {
        pos = transform.position;
    }

    void OnClickItem(GameObject go)
    {
        // An entry with no store data or with item index 0 does nothing when clicked.
        if (_storeItem == null || _storeItem.dwItemIndex == 0)
            return;

        if (_tblItem == null)
            return;

        // While the restaurant panel is active, clicks go to it and skip the rank and lock checks.
        if (UIManager.Inst.ngTownRestaurant != null)
        {
            if (UIManager.Inst.ngTownRestaurant.gameObject.activeSelf)
            {
                UIManager.Inst.ngTownRestaurant.SetItemInfo(_tblItem);
                return;
            }
        }

        // bOpenRankType 0 means no requirement. Otherwise it must not exceed
        // NGHope.completeJobClassType; for example, 3 against a completed 2 shows the message.
        if (_storeItem.bOpenRankType != 0 && _storeItem.bOpenRankType > NGHope.completeJobClassType)
        {
            NGMessageBox.Inst.Open(StringDefine.Get(3500), StringDefine.Get(3608), NGMessageBox.eMessageBoxType.okey, null);
        }
        else
        {
            if (sprLock != null)
            {
                // The lock sprite's visibility, set in SetItem, serves as the lock test, so it
                // also covers trial items above the family rank.
                if (sprLock.gameObject.activeSelf)
                {
                    NGMessageBox.Inst.Open(StringDefine.Get(3500), StringDefine.Get(4122), NGMessageBox.eMessageBoxType.okey, null);
                    return;
                }
            }

            UIManager.Inst.ngShop.panelItemInfo.SetItemInfo(_tblItem);
        }
    }
    /// <summary>
    /// 스토어 아이템으로 세팅
    /// </summary>
    /// <param name="item"></param>
    public void SetItem(GameTableStruct.STORE_TABLE storeItem)
    {
        _storeItem = storeItem;

        // If the lookup fails, TryGetValue leaves _tblItem null, which the later null checks rely
        // on.
        if(!Managers.table.m_tbl_Item.TryGetValue(storeItem.dwItemIndex, out _tblItem))
        {
            labelPrice.text = labelItemName.text = labelItemCount.text = string.Empty;
            labelOption.text = "[ff0000]" + storeItem.dwItemIndex;

            if (goEvent) goEvent.SetActive(false);
            if (goSale) goSale.SetActive(false);
            if (goSoldOut) goSoldOut.SetActive(false);
            return;
        }

		labelItemName.text = _tblItem.szName;
		sprImage.spriteName = _tblItem.dwIconNumber.ToString();
        
        // bItemRate 1 to 4 maps to itemgrade00 to itemgrade03; any other value clears the frame.
        switch (_tblItem.bItemRate)
        {
            default: sprGrade.spriteName = null; break;
            case 1: sprGrade.spriteName = "MUI_itemgrade00"; break;
            case 2: sprGrade.spriteName = "MUI_itemgrade01"; break;
            case 3: sprGrade.spriteName = "MUI_itemgrade02"; break;
            case 4: sprGrade.spriteName = "MUI_itemgrade03"; break;
        }
        
        // 체험 아이템에 대한 레벨 체크
        bool bTryItem = false;
        // Only the first store entry with this item's ID decides the trial flag; the break ignores
        // any later duplicates.
        foreach (GameTableStruct.STORE_TABLE tblStore in Managers.table.m_tbl_Store.Values)
        {
            if (tblStore.dwItemIndex == _tblItem.dwID)
            {
                if (tblStore.bItemTapType == 5)
                    bTryItem = true;
                break;
            }
        }

        if(sprLock != null)
        {
            // Hiding the lock first means a row set again does not keep the previous item's lock.
            sprLock.gameObject.SetActive(false);
            if (bTryItem)
            {
                GameTableStruct.PMO_FAMILY_TABLE tblFamilyTable = null;
                // A trial item locks only if bFamilyIndex has a family table entry and exceeds
                // Managers.FamilyData.FamilyRank.
                if (Managers.table.m_tbl_Family.TryGetValue(_tblItem.bFamilyIndex, out tblFamilyTable))
                {
                    // 체험권의 레벨이 보다 현재 레벨 보다 높을때...
                    if (_tblItem.bFamilyIndex > Managers.FamilyData.FamilyRank)
                        sprLock.gameObject.SetActive(true);
                }
            }
            
            if (_storeItem.bOpenRankType != 0 && _storeItem.bOpenRankType > NGHope.completeJobClassType)
                sprLock.gameObject.SetActive(true);
        }

        // Counts of 0 or 1 show no number.
        if (_storeItem.dwItemCount > 1)
            labelItemCount.text = _storeItem.dwItemCount.ToString();
        else
            labelItemCount.text = null;
        
        ShowOption();
        UpdateGoldPrice();
    }

    public void UpdateGoldPrice()
    {
        if (_tblItem == null) return;
        // bCostType 1 shows the discounted price from PanelItemInfo.GetDiscountPrice without
        // separators, and 2 shows the table price with separators. Type 3 shows
        // TableHelper.GetCashPrice's string. Any other type shows "Free", with "x" and the
        // remaining count when dwEventRemains is nonzero, for example "Freex3".
        switch (_tblItem.bCostType)
        {
            case 1:
                sprPrice.spriteName = "MUI_shopicon01";
                
                float fRate;
                uint dwPrice = PanelItemInfo.GetDiscountPrice(_tblItem, out fRate);

                labelPrice.text = dwPrice.ToString();
                break;
            case 2:
                sprPrice.spriteName = "MUI_shopicon02";
                labelPrice.text = string.Format("{0:N0}", _tblItem.dwBuyPrice);
                break;
            case 3:
                sprPrice.spriteName = "MUI_shopicon03";
                labelPrice.text = TableHelper.GetCashPrice(_tblItem.dwBuyPrice);
                break;
            default:
                sprPrice.spriteName = null;
                labelPrice.text = null;
                if(_storeItem != null)
                    labelPrice.text = "Free" + (_storeItem.dwEventRemains != 0 ? "x" + _storeItem.dwEventRemains : string.Empty);
                break;
        }

        // Badges change only when all three objects are assigned. They are then reset, the event
        // badge shows for any event type, and sold out is added once IsEventRemains returns false.
        if(goEvent && goSale)
        {
            if (goSoldOut)
            {
                goEvent.SetActive(false);
                goSale.SetActive(false);
                goSoldOut.SetActive(false);
                
                if (_storeItem != null && _storeItem.eventType != StoreEventType.None)
                {
                    goEvent.SetActive(true);
                    if (_storeItem.IsEventRemains() == false)
                        goSoldOut.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 옵션 보여주기
    /// </summary>
    void ShowOption()
    {
        string szOption = string.Empty;
        string sign = string.Empty;

        labelOption.text = null;
        // Types 66 and the listed types get no stat lines. Every other item adds
        // "[FFFFFF]name+value " for each option with a non-empty name, and only non-negative
        // values get a "+".
        if (_tblItem.byItemType != 66)
        {
            if (_tblItem.byItemType != 69 && _tblItem.byItemType != 74 && _tblItem.byItemType != 32 &&
                _tblItem.byItemType != 83 && _tblItem.byItemType != 87 && _tblItem.byItemType != 78 &&
                _tblItem.byItemType != 65)
            {
                if (_tblItem.OptionName(_tblItem.bBasicOptionType01) != string.Empty)
                {
                    sign = _tblItem.IBasicOptionValue01 >= 0 ? "+" : string.Empty;
                    szOption += string.Format("[FFFFFF]{0}{1}{2} ", _tblItem.OptionName(_tblItem.bBasicOptionType01), sign, GetBaseOptionString(_tblItem.bBasicOptionType01, _tblItem.IBasicOptionValue01));
                }

                if (_tblItem.OptionName(_tblItem.bBasicOptionType02) != string.Empty)
                {
                    sign = _tblItem.IBasicOptionValue02 >= 0 ? "+" : string.Empty;
                    szOption += string.Format("[FFFFFF]{0}{1}{2} ", _tblItem.OptionName(_tblItem.bBasicOptionType02), sign, GetBaseOptionString(_tblItem.bBasicOptionType02, _tblItem.IBasicOptionValue02));
                }

                if (_tblItem.OptionName(_tblItem.bBasicOptionType03) != string.Empty)
                {
                    sign = _tblItem.IBasicOptionValue03 >= 0 ? "+" : string.Empty;
                    szOption += string.Format("[FFFFFF]{0}{1}{2} ", _tblItem.OptionName(_tblItem.bBasicOptionType03), sign, GetBaseOptionString(_tblItem.bBasicOptionType03, _tblItem.IBasicOptionValue03));
                }

                if (_tblItem.OptionName(_tblItem.bBasicOptionType04) != string.Empty)
                {
                    sign = _tblItem.IBasicOptionValue04 >= 0 ? "+" : string.Empty;
                    szOption += string.Format("[FFFFFF]{0}{1}{2} ", _tblItem.OptionName(_tblItem.bBasicOptionType04), sign, GetBaseOptionString(_tblItem.bBasicOptionType04, _tblItem.IBasicOptionValue04));
                }

                if (szOption.Length > 0)
                    labelOption.text += szOption;
            }
        }
        // The explanation is appended for every item; the bracketed hex codes are colour tags read
        // by the label.
        labelOption.text += "[FFFFFF]" + _tblItem.szExplanation + "\n";

        // 선착순 표시중...
        if(_storeItem.IsEventType(StoreEventType.Quantify))
            labelOption.text += "[FF0000]" + StringDefine.Get(21004) + "\n";

        // 기간제 표시중...
        if (_storeItem.IsEventType(StoreEventType.Period))
            labelOption.text += "[FF0000]" + StringDefine.Get(21003) + "\n";
    }

    /// <summary>
    /// MAGNITUDE is scaled by 0.01 with "cm" and CAPACITY_WEIGHT by 0.001 with "kg", so 1500 gives
    /// "15cm " or "1.5kg ". Other kinds print the raw integer.
    /// </summary>
    string GetBaseOptionString( int abType, int optionValue )
    {
        string szStrOption = string.Empty;
		switch( abType)
		{
			case (int)Common.AbKind.MAGNITUDE:
				szStrOption = string.Format("{0}cm ",optionValue * 0.01f);
				break;
			case (int)Common.AbKind.CAPACITY_WEIGHT: // 수용무게
				szStrOption = string.Format("{0}kg ",optionValue * 0.001f);
				break;
			default:
				szStrOption = optionValue.ToString();
				break;
		}
        return szStrOption;
    }
}
