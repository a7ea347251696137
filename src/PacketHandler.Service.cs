/*
 * Turns server packets into client state and turns client actions into outgoing packets. Parsers
 * fill a typed packet object with makeClass, or read fields one by one, and then write the values
 * into shared singletons: EntityMgr, Managers.FamilyData and the UIManager panels. Senders either
 * fill a typed packet and pass it to SendPacket with a label, a main id and an optional sub id, or
 * build a raw sendPacket field by field and pass its Data to SendPck. Several shop senders start
 * the shop wait UI right after sending, and ShopBuyEnd is called only when the present reply
 * arrives. ParserDayIndex sets the child's calendar date, recomputes the monthly flags and then
 * calls AgeCheck, which may send an age-update request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Security.Cryptography;

//============================================================
//packetHandler 
//============================================================
/*!
 * \brief packetHandler class
 * 서비스에 관련된 패킷만 정리한다
 * 
 * 서비스에 대한 PacketHandler Class임
 */

public partial class PacketHandler : MonoBehaviour
{
    #region parser & sender

    /// <summary>
    /// Rebuilds the whole inventory from one snapshot, and the order of steps matters. It backs up
    /// the selected item, clears the list, sets the count, clears the item slots, adds the new
    /// entries, re-initialises the panel and restores the selection from the backup. If nothing is
    /// selected, backup_item stays null and null is passed to the selection call.
    /// </summary>
    public void parserMyInfoInventory(revPacket packet)
    {
        Managers.DebugLog("parserMyInfoInventory");

        revPck_Inventory pck = new revPck_Inventory();
        // makeClass fills the fields of pck from the packet body; every field used below comes
        // from this call.
        packet.makeClass(pck);

        // 저장할 아이템 인벤토리가 갱신되기전에 먼저 백업을 받음.
        EquipItem backup_item = null;
        // The copy has to happen before InvenList is cleared below. After the clear, the selected
        // slot would point at data that has already been replaced.
        if (UIManager.Inst.ngStorage.selectItem && UIManager.Inst.ngStorage.selectItem.GetEquipItem() != null)
            UIManager.Inst.ngStorage.selectItem.GetEquipItem().Copy(out backup_item);
        
        // Clearing first keeps entries from the previous snapshot from surviving next to the new
        // ones.
        EntityMgr.Instance.playerInventory.InvenList.Clear();
        // The count is taken from the packet's sItemCount field rather than counted from the slots
        // added below, so it can differ from the number of non-null entries.
        EntityMgr.Instance.playerInventory.InvenCount = pck.sItemCount;

        // The slots are cleared using the incoming list, before any new entry is added.
        MenuMgr.ClearItemSlots(pck.EquipList);

        // 인벤에 저장
        for (int i = 0; i < pck.EquipList.Count; ++i)
        {
            // Null entries are skipped. Each remaining entry is added with 0 as its first
            // argument, in list order.
            if(pck.EquipList[i] != null)
                EntityMgr.Instance.playerInventory.AddSlot(0, pck.EquipList[i]);
        }

        // UpdateItem은 바뀌는 부분만 갱신하므로 강제로 InitItem을 해줌. 
        UIManager.Inst.ngStorage.panelInven.InitItems();

        // Restores the selection in the inventory slot type from the copy taken before the
        // refresh.
        UIManager.Inst.ngStorage.SetSelectItem_EquipItem(eSlotType.invenType, backup_item);
    }
    /// <summary>
    /// byType picks the action: 1 adds, 2 refreshes the count of an existing buff, and 3 removes
    /// it. Any other value does nothing. Add does not look up the ID first, so receiving type 1
    /// twice for one buff ID leaves two entries.
    /// </summary>
    public void parserMyInfoBuff(revPacket packet)
    {
        Managers.DebugLog("parserMyInfoBuff");

        revPck_MyInfoBuff pck = new revPck_MyInfoBuff();
        packet.makeClass(pck);

        // 기존 리스트에 없는 버프는 생성한다.
        if (pck.byType == 1) // add 
        {
            buffData addData = new buffData(pck.byCnt, pck.dwBuffID);
            Managers.FamilyData.child.buffList.Add(addData);
            // The list is re-sorted after every add, so its order always follows BuffIconComparer
            // and not the arrival order.
            Managers.FamilyData.child.buffList.Sort(new BuffIconComparer());
        }
        else if (pck.byType == 2) // refresh
        {      
            // Find returns the first buff whose buffID matches, or null when none does.
            buffData oldData = Managers.FamilyData.child.buffList.Find(delegate(buffData temp) 
            {
                return temp.buffID == pck.dwBuffID;
            });

            // When no buff matches, the refresh is dropped without any message.
            if (oldData != null)
                oldData.data = pck.byCnt;
        }
        else if (pck.byType == 3) // delete
        {
            buffData oldData = Managers.FamilyData.child.buffList.Find(delegate(buffData temp)
            {
                return temp.buffID == pck.dwBuffID;
            });

            if (oldData != null)
            {
                // Remove drops only this first match; any other entry with the same ID stays in
                // the list.
                Managers.FamilyData.child.buffList.Remove(oldData);
            }
        }
    }
    /// <summary>
    /// Only logs. The packet body is not read.
    /// </summary>
    public void parserUserWarp(revPacket packet)
    {
        Managers.DebugLog("parserUserWarp");
    }

    #endregion

    #region send packet functions
    #region send UserWarp
    public void sendUserWarp()
    {
        // Sends only the main id, with no sub id and no body.
        SendPacket("sendUserWarp", (byte)User.Packet.USER_WARP);
    }
    #endregion
    #region send UserRegion
    public void sendUserRegion(sendPck_userRegion data)
    {
        // Sub id 0 is passed with the body.
        SendPacket("sendUserRegion", (byte)User.Packet.USER_REGION, 0, data);
    }
    #endregion
    #region send User Move
    public void sendUserMove(sendPck_userMove data)
    {
        // Passes an empty label where the other senders pass their own name.
        SendPacket("", (byte)User.Packet.USER_MOVE, 0, data);
    }
    #endregion
    #region sendWarpRequest
    public void sendWarpRequest(sendPck_warpRequest data)
    {
        SendPacket("sendWarpRequest", (byte)IG.NETWORK.Packet.FRIENDS, (byte)IG.NETWORK.Packet.FRIENDS_WARPREQUEST, data);
    }
    #endregion

    #region sendChatCommand
    public void sendChatCommand(sendPck_chatCommand data)
    {
        SendPacket("sendChatCommand", (byte)IG.NETWORK.Packet.WIZARD, (byte)IG.NETWORK.Packet.WIZARD_CHATTINGOPTION, data);
    }

    #endregion

    #region sendItemMoney
    public void sendItemMoney()
    {
        SendPacket("sendItemMoney", (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_MONEY);
    }
    #endregion

    #region sendItemMove
    /// <summary>
    /// Packs the six move arguments into a sendPck_ItemMove and sends it through
    /// Managers.Packet.sendItemMove rather than this instance. If Managers.Packet is null, nothing
    /// is sent.
    /// </summary>
    public void SendItemPckMove(byte fType, short fSlot, int fItemID, byte tType, short tSlot, int tItemID)
    {
        sendPck_ItemMove pck = new sendPck_ItemMove();
        pck.fromType = fType;
        pck.fromSlot = fSlot;
        pck.fromItemID = fItemID;
        pck.toType = tType;
        pck.toSlot = tSlot;
        pck.toItemID = tItemID;

        if (Managers.Packet != null)
        {
            Managers.Packet.sendItemMove(pck);
        }
    }
    
    public void sendItemMove(sendPck_ItemMove data)
    {
        // The label carries the from and to type, slot and item triples so that the move can be
        // read in the log.
        SendPacket("sendItemMove: From : " + data.fromType + "," + data.fromSlot + "," + data.fromItemID + " To : " + data.toType + "," + data.toSlot + "," + data.toItemID, (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_MOVE, data);
    }

    #endregion

    #region sendItemBreak     //! 아이템을 버린다
    ///*! \brief 아이템을 버린다
    // */
    public void sendItemBreak(sendPck_ItemBreak data)
    {
        // Builds the label from slot, item, count and type, and sends with the ITEM_DESTORY sub
        // id.
        SendPacket("sendItemBreaksSlot : " + data.sSlot + ", nItemID : " + data.nItemID + ", sCount : " + data.sCount +
            ", byType : " + data.byType, (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_DESTORY, data);        
    }
    #endregion

    #region sendItemUse
    ///*! \brief 아이템을 사용
    // *
    // *  아이템을 사용(로션 선택)
    // */
    public void sendItemUse(short slot, int itemID, byte byInvenType)
    {
        // Packs slot, item id and inventory type, then sends under ITEM_USE.
        sendPck_ItemUse data = new sendPck_ItemUse();
        data.sSlot = slot;
        data.nItemID = itemID;
        data.byInvenType = byInvenType;
        SendPacket("sendItemUse", (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_USE, data);
    }
    #endregion

    #region sendItemGamble
    public void sendItemGamble(byte byType, byte byLevel)
    {
        // Packs the gamble type and level into the body.
        sendPck_ItemGamble data = new sendPck_ItemGamble();
        data.byGambleType = byType;
        data.byLevel = byLevel;
        SendPacket("sendItemGamble", (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_GAMBLE, data);
    }
    #endregion

    #region sendItemRullet
    public void sendItemRullet()
    {
        // The body object is sent with no fields set.
        sendPck_ItemRullet data = new sendPck_ItemRullet();
        SendPacket("sendItemRullet", (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_ROULETTE, data);
    }
    #endregion

    #region sendItemChangeFace
    public void sendItemChangeFace(byte byHairType, byte byHairColor, byte byEyeColor, byte bySkinColor, byte byTatooType
        , int nCustomEyeShadow, int nCustomEyelashes, int nCustomBrush, int nCustomLib, int nFaceType)
    {
        // Copies all ten face arguments into the body, one field each.
        sendPck_ItemChangeFace data = new sendPck_ItemChangeFace();
        data.byHairType = byHairType;
        data.byHairColor = byHairColor;
        data.byEyeColor = byEyeColor;
        data.bySkinColor = bySkinColor;
        data.byTatooType = byTatooType;
        data.nCustomEyeShadow = nCustomEyeShadow;
        data.nCustomEyelashes = nCustomEyelashes;
        data.nCustomBrush = nCustomBrush;
        data.nCustomLib = nCustomLib;
        data.nFaceType = nFaceType;

        // The debug log below runs after this send call returns.
        SendPacket("sendItemChangeFace", (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_CHANGEFACE, data);

        Managers.DebugLog("[ChangeFace]" +
            "hairType : " + byHairType +
            ", hairColor : " + byHairColor + 
            ", eyeColor : " + byEyeColor + 
            ", skinColor : " + bySkinColor +
            ", nCustomEyeShadow : " + nCustomEyeShadow +
            ", nCustomEyelashes : " + nCustomEyelashes +
            ", nCustomBrush : " + nCustomBrush + 
            ", nCustomLib : " + nCustomLib + 
            ", nFaceType : " + nFaceType);
    }
    #endregion

    #region sendItemChangeOption
    public void sendItemChangeOption(short fromSlot, int fromItemID, byte toType, short toSlot, int toItemID, byte byInvenType)
    {
        // Fills the source slot and item, the target type, slot and item, and the inventory type.
        sendPck_ItemChangeOption data = new sendPck_ItemChangeOption();
        data.fromSlot   = fromSlot;
        data.fromItemID = fromItemID;

        data.toType     = toType;
        data.toSlot     = toSlot;
        data.toItemID   = toItemID;
        data.byInvenType = byInvenType;

        SendPacket("sendItemChangeOption"+"fromItem : " + fromSlot +", "+ fromItemID + " ToItem :" + toType +", "+ toSlot +", "+ toItemID, (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_CHANGEOPTION, data);
    }
    #endregion

    #region sendItemBuyGambleCoin
    public void sendItemBuyGambleCoin()
    {
        // The body object is sent with no fields set.
        sendPck_ItemBuyGambleCoin data = new sendPck_ItemBuyGambleCoin();
        SendPacket("sendItemBuyGambleCoin", (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_BUY_GAMBLE_COIN, data);
    }
    #endregion

    #region sendItemBuyRulletCoin
    public void sendItemBuyRulletCoin(byte byCount)
    {
        // After sending, the shop wait UI is started without waiting for a reply. An analytics
        // event follows, with code 401 when byCount is 1 and 402 otherwise; for example, byCount 5
        // gives 402.
        sendPck_ItemBuyRulletCoin data = new sendPck_ItemBuyRulletCoin();
        data.byCount = byCount;
        SendPacket("sendItemBuyRulletCoin", (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_BUY_ROULETTE_COIN, data);
        // 결과가 돌아오지 않아도 출력하도록 함.
        UIManager.Inst.ngShop.ShopBuyStart();

        KakaoManager.Instance.ADBrixGameItemBuying((byCount == 1) ? 401 : 402);
    }
    #endregion

    #region sendItemAddMaxInvenSlot
    public void sendItemAddMaxInvenSlot(byte type)
    {
        // Sends the slot-expansion type, then starts the shop wait UI right away.
        sendPck_ItemBuyAddMaxInvenSlot data = new sendPck_ItemBuyAddMaxInvenSlot();
        data.byType = type;
        SendPacket("sendItemAddMaxInvenSlot", (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_BUY_ADD_INVEN_MAXSLOT, data);
        // 결과가 돌아오지 않아도 출력하도록 함.
        UIManager.Inst.ngShop.ShopBuyStart();
    }
    #endregion

    #region sendItemAddMaxEndingSlot
    /// <summary>
    /// Called without an argument, byAddAlbum is 0. The shop wait UI starts right after the send.
    /// </summary>
    public void sendItemAddMaxEndingSlot(byte byAddAlbum = 0)
    {
        sendPck_ItemBuyAddMaxEndingSlot data = new sendPck_ItemBuyAddMaxEndingSlot();
        data.byAddAlbum = byAddAlbum;
        SendPacket("sendItemAddMaxEndingSlot", (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_BUY_ADD_ENDING_MAXSLOT, data);
        // 결과가 돌아오지 않아도 출력하도록 함.
        UIManager.Inst.ngShop.ShopBuyStart();
    }
    #endregion

    #region sendItemPetUpgrade
    public void sendItemPetUpgrade(byte byStorageType, short wSlot, byte byRuby)
    {
        // Fields are set in a different order from the parameters; only the field names decide
        // what goes where.
        sendPck_ItemPetUpgrade data = new sendPck_ItemPetUpgrade();
        data.byStorageType = byStorageType;
        data.byRuby = byRuby;
        data.wSlot = wSlot;
        SendPacket("sendItemPetUpgrade" + " : type " + byStorageType + ", slot " + wSlot,
            (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_PET_UPGRADE, data);
    }
    #endregion

    #region sendItemPetCompose
    public void sendItemPetCompose(byte byStorageType, short wSlot, short wSlot2)
    {
        // Sends the storage type and two slot numbers. The label logs all three.
        sendPck_ItemPetCompose data = new sendPck_ItemPetCompose();
        data.byStorageType = byStorageType;
        data.wSlot = wSlot;
        data.wSlot2 = wSlot2;
        SendPacket("sendItemPetCompose" + " : type " + byStorageType + ", slot " + wSlot + ", slot2 " + wSlot2,
            (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_PET_COMPOSE, data);
    }
    #endregion

    #region sendItemPetPosition
    public void sendItemPetPosition(byte bySlot, int nPosX, int nPosY)
    {
        // Packs the slot and the x and y positions, and logs them in the label.
        sendPck_ItemPetPosition data = new sendPck_ItemPetPosition();
        data.bySlot = bySlot;
        data.nPosX = nPosX;
        data.nPosY = nPosY;
        SendPacket("sendItemPetPosition" + " : slot " + bySlot + ", x " + nPosX + ", y " + nPosY,
            (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_PET_POSITION, data);
    }
    #endregion

    #region sendItemAddPetSlot
    public void sendItemAddPetSlot()
    {
        // Sends an empty body, then starts the shop wait UI right away.
        sendPck_ItemAddPetSlot data = new sendPck_ItemAddPetSlot();
        SendPacket("sendItemAddPetSlot", (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_ADD_PET_SLOT, data);
        // 결과가 돌아오지 않아도 출력하도록 함.
        UIManager.Inst.ngShop.ShopBuyStart();
    }
    #endregion

    #region sendItemPetSummon
    public void sendItemPetSummon(int item, byte slot)
    {
        // Packs the item id and slot for the summon request.
        sendPck_ItemPetSummon data = new sendPck_ItemPetSummon();
        data.dwItem = item;
        data.bySlot = slot;
        SendPacket("sendItemPetSummon", (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_PET_SUMMON, data);
    }
    #endregion
    #region sendItemUseAll
    public void sendItemUseAll(byte type)
    {
        // Sends a single type byte under ITEM_USEALL.
        sendPck_ItemUseAll data = new sendPck_ItemUseAll();
        data.byType = type;
        SendPacket("sendItemUseAll", (byte)IG.NETWORK.Packet.ITEM, (byte)IG.NETWORK.Packet.ITEM_USEALL, data);
    }
    #endregion
    
    #region sendReqUserIn

    /// <summary>
    /// Builds a raw packet with only the USER_IN main id and one DWORD socket id. It goes straight
    /// to SendPck, bypassing the SendPacket helper.
    /// </summary>
    public void sendReqUserIn(int sid)
    {
        Managers.DebugLog("sendReqUserIn: " + sid.ToString());

        sendPacket packet = new sendPacket((byte)User.Packet.USER_IN);
        packet.InsertDWORD(sid);

        this.SendPck(packet.Data);
    }
    #endregion
    #region sendCharacterDupcheck
    /// <summary>
    /// The caller supplies the length byte; it is not computed here. The body is the length byte
    /// followed by the name string.
    /// </summary>
    public void sendCharacterDupcheck(byte byLength, string name)
    {
        Managers.DebugLog("sendCharacterDupcheck");

        sendPacket packet = new sendPacket((byte)IG.NETWORK.Packet.CREATE, (byte)IG.NETWORK.Packet.CREATE_CHECKNAME);

        packet.InsertBYTE(byLength);
        packet.InsertString(name);

        this.SendPck(packet.Data);
    }
    #endregion
    #region ParserCharacterDupcheck
    /// <summary>
    /// Reads one result byte and passes it to the create screen. ParserFamilyDupCheck forwards to
    /// the same method.
    /// </summary>
    public void ParserCharacterDupcheck(revPacket packet)
    {
        Managers.DebugLog("ParserCharacterDupcheck");

        byte byResult = packet.ReadBYTE();
        UIManager.Inst.ngCreate.ParserNameDupCheck(byResult);
    }
    #endregion

    #region sendCharacterNameCheck
    /// <summary>
    /// Unlike sendCharacterDupcheck, the length is computed with Managers.StrLength. The cast to
    /// byte keeps only the low 8 bits, so a length of 300 would be sent as 44.
    /// </summary>
    public void sendCharacterNameCheck(string name)
    {
        Managers.DebugLog("sendCharacterNameCheck");

        sendPacket packet = new sendPacket((byte)IG.NETWORK.Packet.CREATE, (byte)IG.NETWORK.Packet.CREATE_CHECKNICKNAME);

        packet.InsertBYTE( (byte)Managers.StrLength(name));
        packet.InsertString(name);

        this.SendPck(packet.Data);
    }
    #endregion
    #region ParserCharacterNameCheck
    /// <summary>
    /// Reads the single result byte and discards it.
    /// </summary>
    public void ParserCharacterNameCheck(revPacket packet)
    {
        Managers.DebugLog("ParserCharacterNameCheck");

        packet.ReadBYTE();
    }
    #endregion
    #region ParserCharacterStatusUpdate
    /// <summary>
    /// Looks up the entity by socket id and copies the four body values onto it. The explicit cast
    /// throws if the entity found is not an EntityPlayer; a null lookup stays null. The family
    /// fields and the state refresh apply only when the socket id is the player's own.
    /// </summary>
    public void ParserCharacterStatusUpdate(revPacket packet)
    {
        revPck_CharacterStatusUpdate pck = new revPck_CharacterStatusUpdate();
        packet.makeClass(pck);

        EntityPlayer entityPlayer = (EntityPlayer)EntityMgr.Instance.FindSocketID(pck.dwSID);
        if (entityPlayer != null)
        {
            entityPlayer.nBreastType = pck.dwBreast;
            entityPlayer.nHipType = pck.dwHip;
            entityPlayer.nHeight = pck.dwHeight;
            entityPlayer.nWeight = pck.dwWeight;

            // Stress는 어느 시점이든 상관없으니 바로 갱신한다 (내 딸의 것만). 나머지는 우리가 생성한 캐릭일 때만 한다
            if (EntityMgr.Instance.MySocketID == pck.dwSID)
                Managers.FamilyData.child.ability.SetAbility((uint)eABILITYTYPE.STRESS, pck.sStress);
        }

        // This block runs for the player's own socket id even when no entity was found. In that
        // case only the disease, misdeed and love values are stored.
        if (EntityMgr.Instance.MySocketID == pck.dwSID)
        {
            Managers.FamilyData.child.Disease = pck.bySick;
            Managers.FamilyData.child.Misdeed = pck.byBad;
            Managers.FamilyData.child.Love = pck.byLove;

            // bSaveStatusUpdate is set by ParserScheduleProgressCheck for schedule type 3. While
            // it is true, the state refresh is skipped here.
            if (entityPlayer != null && !entityPlayer.bSaveStatusUpdate)
            {
                entityPlayer.SetCharacterState();
                entityPlayer.OnCharacterStateChanged();
            }
        }
    }
    #endregion

    #region ParserCharacterFamilyPoint
    /// <summary>
    /// Stores the family point, sociality and rank from the body.
    /// </summary>
    public void ParserCharacterFamilyPoint(revPacket packet)
    {
        revPck_CharacterFamilyPoint pck = new revPck_CharacterFamilyPoint();
        packet.makeClass(pck);
        // 가족포인트
        Managers.FamilyData.familyPoint = pck.fFamilyPoint;
        // 친밀도
        Managers.FamilyData.sociality = pck.fSociality;
        // 가족 순위 갱신
        Managers.FamilyData.FamilyRank = pck.byFamilyRank;

        // The content-open panel is refreshed only if it exists.
        if (UIManager.Inst.ngContentOpen)
        {
            // 컨텐츠 오픈 갱신
            UIManager.Inst.ngContentOpen.UpdateContent();
        }
    }
    #endregion

    #region ParserCharacterLeave
    /// <summary>
    /// Reads the body into pck but uses none of its values.
    /// </summary>
    public void ParserCharacterLeave(revPacket packet)
    {
        revPck_CharacterLeave pck = new revPck_CharacterLeave();
        packet.makeClass(pck);
    }
    #endregion
    #region ParserCharacterReCreate
    /// <summary>
    /// Stores the new ucid first, because sendCharacterLoad follows right after and the load
    /// request comes after the ID is set.
    /// </summary>
    public void ParserCharacterReCreate(revPacket packet)
    {
        revPck_CharacterReCreate pck = new revPck_CharacterReCreate();
        packet.makeClass(pck);

        Managers.DebugLog("Ucid : " + pck.dwUcid);
        Managers.FamilyData.child.ucid = pck.dwUcid;

        sendCharacterLoad();
    }
    #endregion

    #region sendPckCharacterLeave
    public void sendPckCharacterLeave()
    {
        // Sends main and sub id only, with no body.
        SendPacket("sendPckCharacterLeave", (byte)IG.NETWORK.Packet.CHARACTER, (byte)IG.NETWORK.Packet.CHARACTER_LEAVE);
    }
    #endregion
    #region sendPckCharacterReCreate
    public void sendPckCharacterReCreate(sendPck_CharacterReCreate data)
    {
        SendPacket("sendPckCharacterReCreate", (byte)IG.NETWORK.Packet.CHARACTER, (byte)IG.NETWORK.Packet.CHARACTER_RE_CREATE, data);
    }
    #endregion
    #region sendFamilyDupCheck
    /// <summary>
    /// Same layout as sendCharacterDupcheck under FAMILY_CHECKNAME. The caller supplies the length
    /// byte.
    /// </summary>
    public void sendFamilyDupCheck(byte byLength, string name)
    {
        Managers.DebugLog("sendFamilyDupCheck");

        sendPacket packet = new sendPacket((byte)IG.NETWORK.Packet.FAMILY, (byte)IG.NETWORK.Packet.FAMILY_CHECKNAME);

        packet.InsertBYTE(byLength);
        packet.InsertString(name);

        this.SendPck(packet.Data);
    }
    #endregion
    #region ParserFamilyDupCheck
    /// <summary>
    /// Forwards the result byte to the same name-check handler that ParserCharacterDupcheck uses.
    /// </summary>
    public void ParserFamilyDupCheck(revPacket packet)
    {
        Managers.DebugLog("ParserFamilyDupCheck");

        byte byResult = packet.ReadBYTE();
        UIManager.Inst.ngCreate.ParserNameDupCheck(byResult);
    }
    #endregion
    #region ParserEnding
    /// <summary>
    /// The body is not read. It sets the ending-direction flag, clears the temporary-ending flag
    /// and starts the ending result UI.
    /// </summary>
    public void ParserEnding(revPacket packet)
    {
        Managers.FamilyData.bIsEndDirect = true;
        Managers.FamilyData.bIsTempEnding = false;

        UIManager.Inst.ngEndingResult.RecvEndStart();
    }
    #endregion
    #region ParserEndingScene
    /// <summary>
    /// Resets the client after the ending scene. It sends NOTRECOGNIZGAME, clears the quest ending
    /// flag and month data, and destroys the player object and pet. It then clears the entity
    /// manager, loads the start scene and requests the character again.
    /// </summary>
    public void ParserEndingScene(revPacket packet)
    {
        Managers.evnMgr.SettingRoomObject();
        Managers.DebugLog("ParserEndingScene");

        sendPacket notRecognizeGame = new sendPacket((byte)IG.NETWORK.Packet.FIELD, (byte)IG.NETWORK.Packet.NOTRECOGNIZGAME);
        // This packet has main and sub id only and is sent before any local state is reset.
        SendPck(notRecognizeGame.Data);

        QuestManager.Instans.IsEnding = false;
        
        Managers.FamilyData.bFirstLogin = true;
        Managers.FamilyData.bEndingMode = false;

        MonthData.Clear(ref Managers.FamilyData.child.monthData);
        // The player entity and pet are fetched before Mgr.Clear below, while they can still be
        // looked up through the manager.
        EntityMyself my = EntityMgr.Instance.GetEntityMySelf();
        if (my != null)
        {
            if (my.entityGO != null)
                GameObject.Destroy(my.entityGO);
        }

        EntityPet pet = EntityMgr.Instance.GetEntityPet();
        if (pet != null)
            pet.Dispose();

        EntityMgr.Instance.Mgr.Clear();
        // 옵션창 날리기 , 설정된 스케줄 초기화
        if(UIManager.Inst.ngOption)
            UIManager.Inst.ngOption.ClearLastSchedlue();

        // The second-creation message flag is set only when SKIP_TUTORIAL is not marked.
        if (!Managers.FamilyData.IsTutorial(IG.TUTORIAL.SKIP_TUTORIAL))
            Managers.b2ndCreateMsg = true;

        // The scene load is started before the character load request is sent.
        AssetBundleManager.Instance.LoadScene("PMO_Start");
        sendCharacterLoad();

        // with GameField.
        ConAnimation.nZoom = 0;
        NGRoomInput.roomInput = false;
    }
    #endregion
    #region ParserEndingSchedule
    /// <summary>
    /// Returns at once when the ENDING_SEQ tutorial is marked. Otherwise it enters ending mode,
    /// loads the ending sequence UI, readies it if loaded, and sends the age-update request.
    /// </summary>
    public void ParserEndingSchedule(revPacket packet)
    {
        Managers.DebugLog("ParserEndingSchedule");

        
        if (Managers.FamilyData.IsTutorial(IG.TUTORIAL.ENDING_SEQ))
            return;
        
        Managers.FamilyData.bEndingMode = true;
        UIManager.Inst.LoadFromPreLoad("NGEndingSeq");

        // LoadFromPreLoad may leave ngEndingSeq unset, so it is tested before use.
        if (UIManager.Inst.ngEndingSeq)
            UIManager.Inst.ngEndingSeq.EndingReady();

        sendScheduleUpdateAge();
    }
    #endregion
    #region ParserTempEndingStart
    /// <summary>
    /// Copies every ending score into the child data. Only when the current state is GameRoom does
    /// it start the ending: at once if no events are waiting, otherwise through the after-event
    /// hook. In any other state only the data is stored.
    /// </summary>
    public void ParserTempEndingStart(revPacket packet)
    {
        Managers.DebugLog("ParserTempEndingStart");

        revPck_Ending pck = new revPck_Ending();
        packet.makeClass(pck);

        Managers.FamilyData.child.endingid      = pck.wEndingId;
        Managers.FamilyData.child.weddingid     = pck.wWeddingId;
        Managers.FamilyData.child.nBasicScore   = pck.nBasicScore;
        Managers.FamilyData.child.nWeddingScore = pck.nWeddingScore;
        Managers.FamilyData.child.nJobScore     = pck.nJobScore;
        Managers.FamilyData.child.nSuccessScore = pck.nSuccessScore;
        Managers.FamilyData.child.nTotalScore   = pck.nTotalScore;
        Managers.FamilyData.child.nFirstEndingScore = pck.nFirstEndingScore;
        Managers.FamilyData.child.nDaughterScore = pck.nDaughterScore;
        Managers.FamilyData.child.nItemEndingScore = pck.nItemScore;
        // Copies a fixed 18 detail scores, so both DetailScore and nDetailscore must hold at least
        // 18 entries.
        for (int i = 0; i < 18; i++)
        {
            Managers.FamilyData.child.nDetailscore[i] = pck.DetailScore[i];
        }

        QuestManager.Instans.IsEnding = true;
        if (Managers.Procedure.CurrentStateType == typeof(GameRoom))
        {
            // Any waiting event defers the ending by setting EndingAfterEvent as the flush
            // callback.
            if (Managers.eventMgr.GetEventReadyCount() != 0)
                EventMgr.AfterEventFlush = Communication.EndingAfterEvent;
            else
                ((GameRoom)Managers.Procedure.CurrentComponent).EndingStart();
        }
    }
    #endregion

    #region sendEndingStart
    public void sendEndingStart()
    {
        // Main and sub id only, with no body.
        SendPacket("sendEndingStart", (byte)IG.NETWORK.Packet.ENDING, (byte)IG.NETWORK.Packet.ENDING_START);
    }
    #endregion
    #region sendEndingScene
    public void sendEndingScene()
    {
        // Main and sub id only, with no body.
        SendPacket("sendEndingScene", (byte)IG.NETWORK.Packet.ENDING, (byte)IG.NETWORK.Packet.ENDING_SCENE);
    }
    #endregion
    #region sendTempEnding_Start
    public void sendTempEnding_Start()
    {
        // Main and sub id only, with no body.
        SendPacket("sendTempEnding_Start", (byte)IG.NETWORK.Packet.ENDING, (byte)IG.NETWORK.Packet.ENDING_TEMP_START);
    }
    #endregion

    //--------------------------------------------------------------------------
    //! ***** STORE 패킷보내기 ********
    //--------------------------------------------------------------------------    
    #region sendStoreTranBuy
    public void SendStoreBuy(byte byTabType, int dwItemID, short wCount)
    {
        // Builds the buy body, sends it, then starts the shop wait UI and records the shop-use
        // achievement. All of this happens without waiting for the reply.
        sendPck_StoreTranBuy pck = new sendPck_StoreTranBuy();
        pck.byStoreType = byTabType;
        pck.dwItemID = dwItemID;
        pck.wCount = wCount;

        sendStoreTranBuy(pck);

        UIManager.Inst.ngShop.ShopBuyStart();
        // 업적 처리
        NGAchievement.EventButtonClick(AchievementUIType.Shop_Use);
    }

    public void sendStoreTranBuy(sendPck_StoreTranBuy data)
    {
        // Sends under TRAN_STORE with the TRAN_STORE_TYPE_BUY sub id.
        SendPacket("sendStoreTranBuy", (byte)IG.NETWORK.Packet.TRAN_STORE, (byte)IG.NETWORK.Packet.TRAN_STORE_TYPE_BUY, data);
    }
    #endregion
    #region sendStoreTranOpen  매장에 들어갔을때 
    public void sendStoreTranOpen()
    {
        Managers.DebugLog("sendStoreTranOpen");

        // Raw packet with main and sub id only.
        sendPacket packet = new sendPacket((byte)IG.NETWORK.Packet.STORE, (byte)IG.NETWORK.Packet.STORE_OPEN);
        this.SendPck(packet.Data);
    }
    #endregion
    #region ParserStoreTranOpen 매장관련 상점 정보등이다
    /// <summary>
    /// Passes the whole body to TableHelper.SetEventItem. It reloads the limited-event panel only
    /// when the shop, the panel and its active GameObject are all present.
    /// </summary>
    public void ParserStoreTranOpen(revPacket packet)
    {
        Managers.DebugLog("ParserStoreTranOpen");

        revPck_StoreTranOpen pck = new revPck_StoreTranOpen();
        packet.makeClass(pck);

        TableHelper.SetEventItem(pck);

        // 이벤트 상점에서 판매 목록 갱신하는 부분
        if (UIManager.Inst.ngShop)
        {
            if (UIManager.Inst.ngShop.panelLimitedEvent)
                if (UIManager.Inst.ngShop.panelLimitedEvent.gameObject.activeSelf)
                    UIManager.Inst.ngShop.panelLimitedEvent.ReloadTabel();
        }
    }
    #endregion
    #region ParserStoreTranBuy
    public void ParserStoreTranBuy(revPacket packet)
    {
        Managers.DebugLog("ParserStoreTranBuy");

        revdPck_StoreBuyResult pck = new revdPck_StoreBuyResult();
        packet.makeClass(pck);

        // Only the result byte is used. The shop panel decides what to show for it.
        UIManager.Inst.ngShop.ParserStoreTranBuy(pck.byResult);    
    }
    #endregion

    #region sendStoreTranSell 아이템 판매
    /// <summary>
    /// A null list sends nothing. The count is cast to byte, so a list of 256 items would be sent
    /// with a count of 0.
    /// </summary>
    public void sendStoreTranSell(List<StoreSellItem> storeSellList)
    {
        sendPck_StoreTranSell pck = new sendPck_StoreTranSell();
        if (storeSellList != null)
        {
            pck.byCount = (byte)storeSellList.Count;
            pck.storeSellList = storeSellList;
            SendPacket("sendStoreTranSell", (byte)IG.NETWORK.Packet.TRAN_STORE, (byte)IG.NETWORK.Packet.TRAN_STORE_TYPE_SELL, pck);
        }
    }
    public void ParserStoreTranSell(revPacket packet)
    {
        Managers.DebugLog("ParserStoreTranSell");
        byte byResult = packet.ReadBYTE();
        // Result 0 opens the failure message box. Any other value shows nothing.
        if (byResult == 0) // 실패
        {
            NGMessageBox.Inst.Open(StringDefine.Get(9002), StringDefine.Get(1078), NGMessageBox.eMessageBoxType.okey);
        }
    }
    #endregion

    #region sendStoreTranPresent
    public void sendStoreTranPresent(string szAccount, byte byStoreType, int dwItemID)
    {
        // Raw body layout: account length byte, account string, store type byte, DWORD item id,
        // and a count byte fixed at 1.
        sendPacket packet = new sendPacket((byte)IG.NETWORK.Packet.STORE, (byte)IG.NETWORK.Packet.STORE_PRESENT);
        packet.InsertBYTE((byte)Managers.StrLength(szAccount));
        packet.InsertString(szAccount);
        packet.InsertBYTE(byStoreType);
        packet.InsertDWORD(dwItemID);
        packet.InsertBYTE(1);       // 구매 갯수

        this.SendPck(packet.Data);

        // The account is stored only after the send call.
        Managers.FamilyData.szPresentAccount = szAccount;
    }
    #endregion
    #region ParserStoreTranPresent
    public void ParserStoreTranPresent(revPacket packet)
    {
        // The result byte is read before makeClass fills rev, and rev is not used afterward.
        // Result 0 shows message 1080; any other value shows 1081.
        byte byResult = packet.ReadBYTE();

        revdPck_StoreTranPresent rev = new revdPck_StoreTranPresent();
        packet.makeClass(rev);

        if (byResult == 0)
        {
            NGMessageBox.Inst.Open("", StringDefine.Get(1080), NGMessageBox.eMessageBoxType.okey);
        }
        else
        {
            NGMessageBox.Inst.Open("", StringDefine.Get(1081), NGMessageBox.eMessageBoxType.okey);
        }

        // Always ends the shop wait here, whatever the result.
        UIManager.Inst.ngShop.ShopBuyEnd();    // 서비스에서 상점에 대한 응답이 없을 경우 최대 처리 시간에 대한 타이머 처리
    }
    #endregion

    #region sendStoreTranBuyRandomBox
    public void sendStoreTranBuyRandomBox(int dwItemID, byte byPurchaseType, byte byAbilityType)
    {
        // Raw body: DWORD item id, purchase type byte, ability type byte.
        sendPacket packt = new sendPacket((byte)IG.NETWORK.Packet.STORE, (byte)IG.NETWORK.Packet.STORE_BUYRANDOMBOX);
        packt.InsertDWORD(dwItemID);
        packt.InsertBYTE(byPurchaseType);
        packt.InsertBYTE(byAbilityType);

        this.SendPck(packt.Data);
        UIManager.Inst.ngShop.ShopBuyStart();    // 서비스에서 상점에 대한 응답이 없을 경우 최대 처리 시간에 대한 타이머 처리
        // The analytics call receives the item id itself as its code.
        KakaoManager.Instance.ADBrixGameItemBuying(dwItemID);
        // 업적 처리 - 상점 진입
        NGAchievement.EventButtonClick(AchievementUIType.Shop_Use);
    }
    #endregion
    #region ParserStoreTranBuyRandomBox
    public void ParserStoreTranBuyRandomBox(revPacket packet)
    {
        // Read order is DWORD item id, result byte, then two DWORDs. dwData2 is passed before
        // dwData1 in the call below, and the item id is not used.
        int dwItemID = packet.ReadDWORD();
        byte byResult = packet.ReadBYTE();
        int dwData1 = packet.ReadDWORD();
        int dwData2 = packet.ReadDWORD();

        UIManager.Inst.ngShop.ParserStoreTranBuyRandomBox(byResult, dwData2, dwData1);

    }
    #endregion

    // form schedule.
    #region sendReqSchedule
    public void sendReqSchedule(sendPck_ProgressReq data)
    {
        // Sends under SCHEDULE with the REQ_SCH_PROGRESS sub id.
        SendPacket("sendReqSchedule", (byte)IG.NETWORK.Packet.SCHEDULE, (byte)IG.NETWORK.Packet.REQ_SCH_PROGRESS, data);
    }
    #endregion
    #region sendDayIndex
    public void sendDayIndex(sendPck_DayIndex data)
    {
        // Sends under SCHEDULE with the DAY_IDX sub id.
        SendPacket("sendDayIndex", (byte)IG.NETWORK.Packet.SCHEDULE, (byte)IG.NETWORK.Packet.DAY_IDX, data);
    }
    #endregion
    #region ParserActingPower
    /// <summary>
    /// The whole packet is ignored in roulette mode. Otherwise it overwrites the status bar and the
    /// child's acting power with the server values.
    /// </summary>
    public void ParserActingPower(revPacket packet)
    {
        revPck_ScheduleActPower pck = new revPck_ScheduleActPower();
        packet.makeClass(pck);

        if (!Managers.FamilyData.child.bRouletteMode)
        {
            {
                // SetActingPower를 각 스케쥴 성공/실패 시 바로 호출해주지 않고, 서버에서 온 정보로 강제 갱신 시킴.
                NGStatus.SetActingPower(pck.wActingPower, pck.wMaxActingPower, pck.wRemainSec);
                Managers.FamilyData.child.actingPower = pck.wActingPower;                    
                

                // The storage panel is refreshed only while its GameObject is active.
                if (UIManager.Inst.ngStorage.gameObject.activeSelf)
                    UIManager.Inst.ngStorage.UpdateInfo();
            }
        }
    }
    #endregion
    #region ParserDayIndex
    /// <summary>
    /// Sets curDate from the calendar table and then recomputes the monthly flags. bMainQuestIC is
    /// cleared even when the method returns early: while RemainDate is nonzero in GameField or
    /// GameFieldBattle, it returns before reading the packet.
    /// </summary>
    public void ParserDayIndex(revPacket packet) //년월일 정보가온다
    {
        Managers.FamilyData.bMainQuestIC = false;
        if (Managers.evnMgr.RemainDate != 0)
        {
            if (Managers.Procedure.CurrentStateType == typeof(GameField) || 
                Managers.Procedure.CurrentStateType == typeof(GameFieldBattle))
                return;
        }

        revPck_DayIndex pck = new revPck_DayIndex();
        packet.makeClass(pck);

        // 버그를 유발하기에 임시 저장을 해둔다.
        DateTime oldDate = Managers.FamilyData.child.curDate;

        GameTableStruct.CALENDAR_TABLE table = null;

        // ending             
        if (pck.dwDayIndex >= 10000 && pck.dwDayIndex < 10003)
        {
            // With no ending index, the date falls back to the birthday and no flags are
            // recomputed.
            if (Managers.FamilyData.dwEndingIndex == 0)
            {
                Managers.FamilyData.child.curDate = Managers.FamilyData.child.birthday;
                return;
            }

            // Indexes 10000 to 10002 map to the keys 3013, 3023 and 3033. For example, 10001 %
            // 10000 gives 1, and 3013 + 10 × 1 = 3023.
            int endingIndex = pck.dwDayIndex;
            endingIndex %= 10000;
            int key = 3013 + 10 * endingIndex;

            // A missing key leaves curDate unchanged. Either way the method returns before the
            // monthly flags and AgeCheck.
            if (Managers.table.m_tbl_Calendar.TryGetValue(key, out table))
            {
                Managers.FamilyData.child.curDate = new DateTime(table.wYear, table.byMonth, table.byDay);
            }

            return;
        }

        // Index 0 is treated as 1210-01-01.
        if (pck.dwDayIndex == 0)
            Managers.FamilyData.child.curDate = new DateTime(1210, 1, 1);
        else
        {
            // An index missing from the table leaves curDate at its previous value.
            if (Managers.table.m_tbl_Calendar.TryGetValue(pck.dwDayIndex, out table))
            {
                Managers.FamilyData.child.curDate = new DateTime(table.wYear, table.byMonth, table.byDay);
            }
        }

        // 1일 매뉴얼 처리
        if (Managers.FamilyData.child.curDate.Day == 1)
        {
            // The first day of any month sets the talk flag. The February check runs only on the
            // other February days, because this branch takes day 1.
            MenuMgr.SetManTalkFlag();
        }
        else if (Managers.FamilyData.child.curDate.Month == 2)
        {
            MenuMgr.Check2MonthManTalkFlag();
        }

        // communication, pocketmoney  처리
        DateTime curTime = Managers.FamilyData.child.communicationDate;
        DateTime date = curTime.AddMonths(1);
        // Each flag is false once the year has moved past the stored date or the current month has
        // reached the month after it. Example: stored 1212-03-10 gives date 1212-04-10. On
        // 1212-03-20 the flag is true (4 > 3). On 1212-04-01 it is false (4 <= 4). Stored in
        // December, the month after is in the next year, so the flag stays all that December.
        Managers.FamilyData.child.bCommunication = ((curTime.Year < Managers.FamilyData.child.curDate.Year)
            || (date.Year == Managers.FamilyData.child.curDate.Year && date.Month <= Managers.FamilyData.child.curDate.Month)) ? false : true;

        // Uses the same rule as the communication flag, applied to moneyDate.
        curTime = Managers.FamilyData.child.moneyDate;
        date = curTime.AddMonths(1);
        Managers.FamilyData.child.bPocketMoney = ((curTime.Year < Managers.FamilyData.child.curDate.Year)
            || (date.Year == Managers.FamilyData.child.curDate.Year && date.Month <= Managers.FamilyData.child.curDate.Month)) ? false : true;

        // Uses the same rule, applied to preachingDate.
        curTime = Managers.FamilyData.child.preachingDate;
        date = curTime.AddMonths(1);
        Managers.FamilyData.child.bPreaching = ((curTime.Year < Managers.FamilyData.child.curDate.Year)
            || (date.Year == Managers.FamilyData.child.curDate.Year && date.Month <= Managers.FamilyData.child.curDate.Month)) ? false : true;

        // Uses the same rule, applied to manConnectionDate.
        curTime = Managers.FamilyData.child.manConnectionDate;
        date = curTime.AddMonths(1);
        Managers.FamilyData.child.bManConnection = ((curTime.Year < Managers.FamilyData.child.curDate.Year)
            || (date.Year == Managers.FamilyData.child.curDate.Year && date.Month <= Managers.FamilyData.child.curDate.Month)) ? false : true;

        // 10월 1일이면서 아이가 10살이상일때 행사 공지
        if (Managers.FamilyData.child.curDate.Month == 10)
        {
            // Needs October 1 and an age strictly above 10, so age 10 does not qualify. The flag
            // is only ever set true here, never cleared.
            if( Managers.FamilyData.child.curDate.Day == 1 && Managers.FamilyData.child.age > 10)
            Managers.FamilyData.bFestivalMonth = true;
        }
        // 나이체크해서 10살이 되었으면 성장단계로 업데이트요청해서 렙업 시킨다.
        AgeCheck();
    }
    #endregion

    /// <summary>
    /// Sends the age-update request on the first day of the month after the birthday month. A
    /// December birthday wraps to January. Example: a March birthday sends on April 1. It needs a
    /// year of 1210 or later and age 10 or more, and it sends again each time the matching day
    /// index arrives.
    /// </summary>
    public void AgeCheck()
    {
        if (Managers.FamilyData.child.curDate.Year < 1210)
            return;

        if (Managers.FamilyData.child.age < 10)
            return;

        if (Managers.FamilyData.child.curDate.Day != 1)
            return;

        if (Managers.FamilyData.child.birthday.Month < 12)
        {
            if (Managers.FamilyData.child.curDate.Month == Managers.FamilyData.child.birthday.Month + 1)
                sendScheduleUpdateAge();
        }
        else
        {
            if (Managers.FamilyData.child.curDate.Month == 1)
                sendScheduleUpdateAge();
        }
    }

    #region ParserScheduleProgress
    /// <summary>
    /// Adds nCost to gold, so a negative cost lowers it. It then hands the packet to the schedule
    /// dialog and requests the player's state again.
    /// </summary>
    public void ParserScheduleProgress(revPacket packet)
    {
        revPck_ScheduleProgress pck = new revPck_ScheduleProgress();
        packet.makeClass(pck);
        Managers.FamilyData.gold += pck.nCost;

        // 가족스케줄창 갱신 필요
        Managers.scheduleDialog.parserScheduleSet(pck);

        Managers.Packet.sendMyInfoStateReq();

        // 월급 도착하면 초기화
        if (PlayerPrefs.GetInt("Ignore_MonthlyRewardBox") == 1)
        {
            PlayerPrefs.SetInt("Ignore_MonthlyRewardBox", 0);
            PlayerPrefs.Save();
        }
    }
    #endregion

    #region ParserScheduleProgressCheck
    /// <summary>
    /// Acts only on result 1: it clears the monthly stats and, if a current component exists, sends
    /// the schedule state request.
    /// </summary>
    public void ParserScheduleProgressCheck(revPacket packet)
    {
        Managers.DebugLog("ParserScheduleProgressCheck");

        revPck_ScheduleProgressCheck pck = new revPck_ScheduleProgressCheck();
        packet.makeClass(pck);

        if (pck.byResult == 1)
        {
            Managers.FamilyData.child.monthlyStatContainer.Clear();

            Component comp = Managers.Procedure.CurrentComponent;
            if (comp != null)
            {
                // 단순 스탯변경에 대한 스케줄일경우 서버에서 상태값을 다시 요구하도록 해서 갱신시켜준다.
                if (pck.byType == 3)
                {
                    // For type 3 the player's bSaveStatusUpdate is set, so the next own status
                    // update in ParserCharacterStatusUpdate skips SetCharacterState.
                    EntityMyself entityMgr = EntityMgr.Instance.GetEntityMySelf();
                    if (entityMgr != null)
                        entityMgr.bSaveStatusUpdate = true; // onCharacterStateChanged 에서 갱신하지 않도록 하기위해
                }

                // 스케줄 상태값 변경을 요구하고
                Managers.scheduleDialog.sendPckSchedule(pck.byType, pck.byKind, pck.byKind2);
            }
        }
    }
    #endregion

    #endregion
}
