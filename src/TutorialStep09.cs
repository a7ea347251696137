/*
 * Drives the click targets of a tutorial. Awake registers an NGUI onClick handler for each
 * highlighted object. Most handlers hide the pointing cursor and the object clicked, do the real
 * UI action (opening the shop, inventory or pet window and so on), then call
 * Managers.uiDialog.NextData to advance the dialog. Clicking the background collider finishes the
 * current speech instead. CursorMove and CursorMoveDelay tween the cursor to the next target and
 * start a looping hand animation when it arrives.
 */
using UnityEngine;

public class TutorialStep09 : MonoBehaviour {

    /// <summary>
    /// Clicks on this go to SpeechPass. CursorMove enables it, and CursorMoveDelay sets it from its
    /// bCollider argument.
    /// </summary>
    public BoxCollider  collider;
    public GameObject   objHopeGuide;
    public GameObject   objEnding;
    public GameObject   objPet;
    public GameObject   objClosePetWnd;
    public GameObject   objResult;
    public GameObject   objCard;
    public GameObject   objAlbum;
	
	public GameObject	objCursor;
	public GameObject	objOkBtn;
	public GameObject	clickSprite;
	
	public GameObject	objHopeClose;
	
	// 인벤 추가 퀘스트
	public GameObject	objInventoryClick;
	public GameObject	objInventoryClose;
	public GameObject	objItemClick;
	public GameObject	objItemEquip;
	///// 상점 튜토리얼 ///////////
	public GameObject store_click;
	public GameObject itemtab_click;
	public GameObject weaponbox_click;
	public GameObject option_click;
	public GameObject buy_click;
	public GameObject ItemInfoclose_click;
	public GameObject storeclose_click;
	
    /// <summary>
    /// Hand animation on clickSprite. It is reused if already present, and destroyed when the
    /// collider is turned off or a delayed move runs without the collider.
    /// </summary>
    private UISpriteAnimation SAClick;
    private GameObject PreObject;
    /// <summary>
    /// Holds the target between CursorMoveDelay and the DelayMove call it schedules.
    /// </summary>
    private Vector3 vTempPos;

    /// <summary>
    /// UIEventListener.Get adds a listener component when the object has none. Because each onClick
    /// is assigned with "=", these handlers replace any earlier ones.
    /// </summary>
    void Awake(){
        UIEventListener.Get(objHopeGuide).onClick       = this.funcHopeGuideClick;
        UIEventListener.Get(objEnding).onClick          = this.funcEndingClick;
        UIEventListener.Get(objPet).onClick             = this.funcPetClick;
        UIEventListener.Get(objClosePetWnd).onClick     = this.funcClosePetWnd;
        UIEventListener.Get(collider.gameObject).onClick= this.SpeechPass;
        UIEventListener.Get(objResult).onClick          = this.funcResultClick;
        UIEventListener.Get(objCard).onClick            = this.funcCardClick;
        UIEventListener.Get(objAlbum).onClick           = this.funcAlbumClick;
        UIEventListener.Get(objOkBtn).onClick           = this.funcOkBtn;
		
		UIEventListener.Get(objHopeClose).onClick		= this.funcHopeCloseClick;
		
		UIEventListener.Get(store_click).onClick		= funcstore_click; 
		UIEventListener.Get(itemtab_click).onClick		= funcitemtab_click; 
		UIEventListener.Get(weaponbox_click).onClick	= funcweaponbox_click; 
		UIEventListener.Get(option_click).onClick		= funcoption_click;
		UIEventListener.Get(buy_click).onClick			= funcbuy_click; 
		UIEventListener.Get(ItemInfoclose_click).onClick= funcItemInfoclose_click; 
		UIEventListener.Get(storeclose_click).onClick	= funcstoreclose_click; 
		
		UIEventListener.Get(objInventoryClick).onClick	= funcInventoryClick;
		UIEventListener.Get(objInventoryClose).onClick	= funcInventoryCloseClick;
		UIEventListener.Get(objItemClick).onClick		= funcItemClick;
		UIEventListener.Get(objItemEquip).onClick		= funcItemEquipClick;
    }
	
	void funcstore_click(GameObject obj)
	{
		// Raises the dialog panel to Helper depth for the shop part; funcstoreclose_click puts it
		// back at Dialog depth.
		UIManager.SetPanelDepth (UIManager.Inst.ngDialog.gameObject, UIManager.NGType.Helper);
		objCursor.SetActive(false);
		obj.SetActive(false);
				
		UIManager.Inst.ngRoomMenu.OnMenuShop();
		Managers.uiDialog.NextData();
	}
	
	void funcitemtab_click(GameObject obj)
	{
		objCursor.SetActive(false);
		obj.SetActive(false);

		UIManager.Inst.ngShop.Show(NGShop.eShopTab.Dress);
		Managers.uiDialog.NextData();
	}
	
	void funcweaponbox_click(GameObject obj)
	{
		objCursor.SetActive(false);
		obj.SetActive(false);
	
		GameTableStruct.ITEM_TABLE _item;
	
		// Shows the item-info panel for table entry 6200200.
		Managers.table.m_tbl_Item.TryGetValue(6200200, out _item);
		UIManager.Inst.ngShop.panelItemInfo.SetItemInfo(_item);
		
		Managers.uiDialog.NextData();
	}
	
	void funcoption_click(GameObject obj)
	{
		objCursor.SetActive(false);
		obj.SetActive(false);
	
		UIManager.Inst.ngShop.panelItemInfo.TutorialOptionClick();
		Managers.uiDialog.NextData();
	}
		
	void funcbuy_click(GameObject obj)
	{
		objCursor.SetActive(false);
		obj.SetActive(false);
	
		UIManager.Inst.ngShop.panelItemInfo.TutorialBuyClick();
		Managers.uiDialog.NextData();
 	}
	void funcItemInfoclose_click(GameObject obj)
	{
		objCursor.SetActive(false);
		obj.SetActive(false);
	
		UIManager.Inst.ngShop.panelItemInfo.OnClickClose(null);
		Managers.uiDialog.NextData();
	}
	void funcstoreclose_click(GameObject obj)
	{
		objCursor.SetActive(false);
		obj.SetActive(false);
		
		UIManager.Inst.ngShop.Show(false);
		Managers.uiDialog.NextData();
		UIManager.SetPanelDepth (UIManager.Inst.ngDialog.gameObject, UIManager.NGType.Dialog);
	}
	
	void funcHopeCloseClick(GameObject obj)
	{
		objCursor.SetActive(false);
		obj.SetActive(false);
	
		UIManager.Inst.ngHopeGuide.Show(false);
		Managers.uiDialog.NextData();
	}
	
	void funcInventoryClick(GameObject obj)
	{
		// Raises the dialog panel to TYPE_END depth while storage is open; funcInventoryCloseClick
		// returns it to Dialog.
		UIManager.SetPanelDepth(UIManager.Inst.ngDialog.gameObject, UIManager.NGType.TYPE_END);
		objCursor.SetActive(false);
		obj.SetActive(false);
		
		UIManager.Inst.ngStorage.Show(true);
		Managers.uiDialog.NextData();
	}
	
	void funcInventoryCloseClick(GameObject obj)
	{
		UIManager.SetPanelDepth(UIManager.Inst.ngDialog.gameObject, UIManager.NGType.Dialog);
		objCursor.SetActive(false);
		obj.SetActive(false);
	
		UIManager.Inst.ngStorage.Show(false);
		Managers.uiDialog.NextData();
	}
	
	void funcItemClick(GameObject obj)
	{
		objCursor.SetActive(false);
		obj.SetActive(false);
	
		UIManager.Inst.ngStorage.TutoSelectItem();
		Managers.uiDialog.NextData();
	}
	
	void funcItemEquipClick(GameObject obj)
	{
		objCursor.SetActive(false);
		obj.SetActive(false);
		
		UIManager.Inst.ngStorage.TutoEquipItem();
		Managers.uiDialog.NextData();
	}
	
    /// <summary>
    /// A background click finishes the current talk without moving on to the next step.
    /// </summary>
    void SpeechPass(GameObject obj){
        Managers.uiDialog.CompleteTalk();
    }
	
	void funcOkBtn(GameObject obj){
		objCursor.SetActive(false);
		objOkBtn.SetActive(false);
		
		NGMessageBox.Inst.TutorialBtnOk();
		Managers.uiDialog.NextData();
	}
	
	/// <summary>
	/// A first click while the status detail is open only closes that detail. The next click closes
	/// the status and ending result, raises the tutorial panel by 10000, and reports tutorial step
	/// 9 complete. funcClosePetWnd later subtracts the same 10000.
	/// </summary>
	void funcResultClick(GameObject obj){
		if(UIManager.Inst.ngStatusDetail.gameObject.activeSelf)
		{
			UIManager.Inst.ngStatusDetail.gameObject.SetActive(false);
			return;
		}
		UIManager.Inst.ngStatus.gameObject.SetActive(false);
		objCursor.SetActive(false);
		objResult.SetActive(false);
		UIManager.Inst.ngEndingResult.funcClose(null);
		UIManager.Inst.ngTutorial.GetComponent<UIPanel>().depth += 10000;
		Managers.Packet.CompleteTutorialStep(9);
	}
	
	void funcCardClick(GameObject obj){
		objCursor.SetActive(false);
		objCard.SetActive(false);
		
		UIManager.Inst.ngAlbum.OnTutorialCardClose();
		Managers.uiDialog.NextData();
	}
	
	/// <summary>
	/// Closes the album but, unlike the other step handlers, does not call NextData.
	/// </summary>
	void funcAlbumClick(GameObject obj){
		objCursor.SetActive(false);
		objAlbum.SetActive(false);
		
		UIManager.Inst.ngAlbum.OnClose();
	}
	
	void funcHopeGuideClick(GameObject obj){
		objCursor.SetActive(false);
		objHopeGuide.SetActive(false);
		
		UIManager.Inst.ngHopeGuide.OpenHopeGuide();
		Managers.uiDialog.NextData();
	}
	
	void funcEndingClick(GameObject obj){
		objEnding.SetActive(false);
		objCursor.SetActive(false);
		
		// A child under 18 triggers SendImeEnding, and 18 or older triggers sendTempEnding_Start;
		// for example, age 17 takes the first branch and age 18 the second.
		if(Managers.FamilyData.child.age < 18)
            Managers.Packet.SendImeEnding();
        else
            Managers.Packet.sendTempEnding_Start();
		
		UIManager.Inst.ngHopeGuide.Show(false);
		Managers.uiDialog.NextData();
	}
	
	void funcPetClick(GameObject obj){
        objPet.SetActive(false);
        objCursor.SetActive(false);
        UIManager.Inst.ngPetPanel.funcTutoEquipPet();
		Managers.uiDialog.NextData();
    }
	
	void funcClosePetWnd(GameObject obj){
        // Starts a scene fade, closes the pet window, advances the dialog and drops the tutorial
        // panel back by 10000.
        UIManager.Inst.ngEventFade.SceneChangeStart();
        objClosePetWnd.SetActive(false);
        objCursor.SetActive(false);
        UIManager.Inst.ngPetPanel.funcClose();
        Managers.uiDialog.NextData();
        UIManager.Inst.ngTutorial.GetComponent<UIPanel>().depth -= 10000;
    }
	
	/// <summary>
	/// Turns the collider and cursor on, then tweens the cursor over 0.3 s from Vector3.zero to the
	/// target. The target's z is not kept as depth but adds z times NGStatus.heightGap to y, so
	/// (100, 40, 2) ends at (100, 40 + 2 × heightGap, 0).
	/// </summary>
	public void CursorMove(Vector3 vTo){
		ColliderBGSet(true);
		
		TweenPosition tp = objCursor.AddComponent<TweenPosition>();
		tp.duration = 0.3f;
		tp.from = Vector3.zero;
		tp.to = new Vector3( vTo.x, vTo.y + ( vTo.z * NGStatus.heightGap ), 0 );
		tp.onFinished.Add( new EventDelegate( this, "funcCursorMoveEnd" ) );
	}
    /// <summary>
    /// Turning off also removes the hand animation; turning on leaves starting it to
    /// funcCursorMoveEnd.
    /// </summary>
    private void ColliderBGSet(bool bEnable)
    {
        collider.enabled = bEnable;
        objCursor.SetActive(bEnable);

        if (!bEnable)
        {
            if (SAClick != null)
                Destroy(SAClick);

        }
    }
	
	/// <summary>
	/// Runs when a move tween finishes. It removes the tween so it does not stay on the cursor,
	/// then reuses or adds the sprite animation and loops the Tutor_Hand frames at 5 fps.
	/// </summary>
	void funcCursorMoveEnd(){
		if(objCursor.GetComponent<TweenPosition>() != null)
			Destroy( objCursor.GetComponent<TweenPosition>() );
		
        SAClick = clickSprite.GetComponent<UISpriteAnimation>();
		if(SAClick == null)
            SAClick = clickSprite.AddComponent<UISpriteAnimation>();
		
		SAClick.framesPerSecond = 5;
        SAClick.namePrefix = "Tutor_Hand";
		SAClick.loop = true;
	}
	
	
    /// <summary>
    /// Hides the cursor now and moves it after fTime seconds. CancelInvoke drops any pending move,
    /// so only the latest target is used. With bCollider false, the hand animation is removed and
    /// background clicks are off.
    /// </summary>
    public void CursorMoveDelay(Vector3 vTo, bool bCollider, float fTime)
    {
		vTempPos = vTo;
		
		if(!bCollider)
			if(SAClick != null)
				Destroy(SAClick);
		
		collider.enabled = bCollider;
        objCursor.SetActive(false);
		
        CancelInvoke("DelayMove");
        Invoke("DelayMove", fTime);
    }
	
	/// <summary>
	/// Same tween as CursorMove, but it leaves the collider as CursorMoveDelay set it.
	/// </summary>
	private void DelayMove()
    {
		objCursor.SetActive(true);
		
		TweenPosition tp = objCursor.AddComponent<TweenPosition>();
		tp.duration = 0.3f;
		tp.from = Vector3.zero;
		tp.to = new Vector3( vTempPos.x, vTempPos.y + ( vTempPos.z * NGStatus.heightGap ), 0 );
		tp.onFinished.Add( new EventDelegate( this, "funcCursorMoveEnd" ) );
    }
}
