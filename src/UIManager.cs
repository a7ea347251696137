/*
 * Gives other code one static instance, set in Awake, through which it reaches the panel fields.
 * In Awake it walks its own public fields by reflection and creates, inactive, each ng-prefixed
 * panel field that is still empty and is not one of the names left to the Load methods. Those Load
 * methods create a panel on first use and afterwards only switch it on or off. Panels register
 * Escape handlers with SetEscClose and report full-screen visibility with ShowUI, and Update reads
 * that stack on each Escape press. SetState is a coroutine that switches the state menus and the
 * HUD after a state change.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// UI 관리자: sits on the UI root. Each ngXxx field is a panel made from Resources "UI/&lt;Type&gt;";
/// panels without a Load method are created inactive at start. It keeps the Escape stack and which
/// panels are open.
/// </summary>
public class UIManager : MonoBehaviour
{
	/// <summary>
	/// The values order panel depths, because SetPanelDepth multiplies the value by 10: Status (0)
	/// gets depth 0 and Dialog (4) gets depth 40. TYPE_END equals the count of the values before
	/// it, 16.
	/// </summary>
	public enum NGType
	{
		Status,
		Option,
		Album,
		ChangingAppearance,
		Dialog,
		FieldMenu,
		FriendMenu,
		Helper,
		Pester,
		Pet,
		PetHelpList,
		PetPanel,
		Roulette,
		SendButton,
		Shop,
		Mail,
		TYPE_END,
	}

	static UIManager inst;
	/// <summary>
	/// Awake sets it, and OnDestroy clears it only if it still points at this manager. It is null
	/// before any manager wakes.
	/// </summary>
	public static UIManager Inst { get { return inst; } }

	public UICamera uiCamera;
	public Transform camTransform;
	public bool bUIResourceLoaded;
	public bool bEndingSequences;
	public int nToggleGroup = 100;

	// 로드 함수로 만드는 패널
	public NGLogin ngLogin;
	public NGIntro ngIntro;
	public NGVersionCheck ngVersionCheck;

	// 시작할 때 꺼진 채로 만드는 패널
	public NGStatus ngStatus;
	public NGOption ngOption;
	public NGAlbum ngAlbum;
	public NGBuff ngBuff;
	public ChangingAppearance ngChangingAppearance;
	public NGChatting ngChatting;
	public NGConnect ngConnect;
	public NGContentOpen ngContentOpen;
	public NGCoupon ngCoupon;
	public NGCreate ngCreate;
	public NGCreateHopeGuide ngCreateHopeGuide;
	public NGHope ngHope;
	public NGCredit ngCredit;
	public NGDialog ngDialog;
	public NGEmotion ngEmotion;
	public NGEndDirect ngEndDirect;
	public NGEndingRank ngEndingRank;
	public NGEndingResult ngEndingResult;
	public NGEndingSeq ngEndingSeq;
	public NGEventFade ngEventFade;
	public NGFamilyChange ngFamilyChange;
	public NGFieldMenu ngFieldMenu;
	public NGFieldPanel ngFieldPanel;
	public NGFriend ngFriend;
	public NGRanking ngFriendInfo;
	public NGFriendMenu ngFriendMenu;
	public NGHouseMenu ngHouseMenu;
	public NGHelpOut ngHelpOut;
	public NGHelper ngHelper;
	public NGHopeGuide ngHopeGuide;
	public NGInlineWeb ngInlineWeb;
	public NGIntroMarketing ngIntroMarketing;
	public NGMail ngMail;
	public NGMailSend ngMailSend;
	public NGMarketingEvent ngMarketingEvent;
	public NGMessageBox ngMessageBox;
	public NGMessageBoxVIP ngMessageBoxVIP;
	public NGMinimap ngMinimap;
	public NGMonthlyResult ngMonthlyResult;
	public NGMonthlySchedule ngMonthlySchedule;
	public NGPester ngPester;
	public NGPetHelpList ngPetHelpList;
	public NGPet ngPetItem;
	public NGPetPanel ngPetPanel;
	public NGPetPosition ngPetPosition;
	public NGPetSNGMenu ngPetSNGMenu;
	public NGPray ngPray;
	public NGQuest ngQuest;
	public NGReward ngReward;
	public NGRewardBox ngRewardBox;
	public NGRoomInput ngRoomInput;
	public NGRoomMenu ngRoomMenu;
	public NGRoulette ngRoulette;
	public NGScheduleNotice ngScheduleNotice;
	public NGSendButton ngSendButton;
	public NGServerGroup ngServerGroup;
	public NGShop ngShop;
	public NGStatusDetail ngStatusDetail;
	public NGStorage ngStorage;
	public NGTownRestaurant ngTownRestaurant;
	public NGTutorial ngTutorial;

	/// <summary>
	/// There is one entry per panel type, because SetEscClose drops an earlier entry of the same
	/// type before adding. Re-adding a type moves it to the end, where Update looks first.
	/// </summary>
	class EscEntry
	{
		public NGType type;
		public Action callback;
	}
	List<EscEntry> listEsc = new List<EscEntry>();
	/// <summary>
	/// Panel types reported open through ShowUI. Because it is a set, repeated shows of one type
	/// need only one hide.
	/// </summary>
	HashSet<NGType> setShowUI = new HashSet<NGType>();

	/// <summary>
	/// Awake skips fields with these names, so no panel is created for them at start.
	/// </summary>
	static readonly string[] szLoadedPanels = { "ngLogin", "ngIntro", "ngVersionCheck", "ngEndingSeq" };

	void Awake()
	{
		inst = this;
		// With no camera assigned, one is built under the manager. An orthographic size of 360
		// gives a view 720 units tall.
		if (uiCamera == null)
		{
			GameObject goCamera = new GameObject("Camera");
			goCamera.transform.parent = transform;
			goCamera.AddComponent<Camera>().orthographicSize = 360;
			uiCamera = goCamera.AddComponent<UICamera>();
		}
		camTransform = uiCamera.transform;
		foreach (FieldInfo f in GetType().GetFields())
		{
			// GetFields with no flags returns public fields only. Of those, only ones named ng...
			// whose type derives from MonoBehaviour are considered.
			if (!f.Name.StartsWith("ng") || !typeof(MonoBehaviour).IsAssignableFrom(f.FieldType)) continue;
			// Unity's bool conversion treats a destroyed object like null, so only fields already
			// holding a live panel are skipped.
			if (Array.IndexOf(szLoadedPanels, f.Name) >= 0 || f.GetValue(this) as MonoBehaviour) continue;
			// A panel with no prefab under Resources comes back null and leaves the field empty,
			// which is why callers test a field before using it.
			f.SetValue(this, CreatePanel(f.FieldType, false));
		}
		bUIResourceLoaded = true;
	}

	void OnDestroy()
	{
		if (inst == this) inst = null;
	}

	/// <summary>Escape answers an open message box, else closes the coupon page, else calls the panel that was opened last
	/// (the panels keep their own entries); with none, the friend info or the login's terms page.</summary>
	void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape))
			return;
		// 꺼진 패널이 남긴 항목은 버린다
		listEsc.RemoveAll(e => e.callback != null && e.callback.Target is MonoBehaviour mb && !mb.gameObject.activeInHierarchy);
		// A message box takes Escape ahead of any stack entry, so a box opened over a panel closes
		// first.
		if (NGMessageBox.Inst && NGMessageBox.Inst.gameObject.activeSelf)
		{
			NGMessageBox.Inst.Close();
		}
		else if (ngCoupon && ngCoupon.gameObject.activeSelf)
		{
			ngCoupon.KeyDownEscape();
		}
		else if (listEsc.Count > 0)
		{
			// The last entry is called but left in the list. Its panel can remove it through
			// SetEscClose. If its callback belongs to a MonoBehaviour, the entry is also dropped
			// at a later press once that object is inactive in the hierarchy.
			EscEntry entry = listEsc[listEsc.Count - 1];
			if (entry.callback != null) entry.callback();
		}
		else if (ngFriendInfo && ngFriendInfo.gameObject.activeSelf)
		{
			LoadFriendInfo(false);
		}
		else if (ngLogin && ngLogin.gameObject.activeSelf && ngLogin.bOpenWeb)
		{
			ngLogin.KeyDownEscape();
		}
	}

	/// <summary>Resources "UI/&lt;Type&gt;" made as a child of the camera, active or not.</summary>
	Component CreatePanel(Type type, bool bActive)
	{
		// The prefab's name must equal the component's type name, and it must carry that
		// component, or the result is null.
		GameObject prefab = Resources.Load("UI/" + type.Name) as GameObject;
		if (prefab == null) return null;
		// 꺼진 채로 만든 패널은 켜질 때 Awake 한다.
		prefab.SetActive(bActive);
		GameObject go = (GameObject)Instantiate(prefab);
		// Instantiate names the copy with a "(Clone)" suffix, and renaming it to the type name
		// drops that suffix.
		go.name = type.Name;
		go.transform.parent = camTransform;
		// Setting the parent keeps the world scale, so the local scale is reset to one after the
		// panel is placed under the camera.
		go.transform.localScale = Vector3.one;
		return go.GetComponent(type);
	}

	T Load<T>(ref T panel, bool bShow) where T : MonoBehaviour
	{
		// A missing or destroyed panel is created already in the wanted state. A live one is only
		// switched on or off, so no second copy is made while the field holds a live panel.
		if (panel == null) panel = (T)CreatePanel(typeof(T), bShow);
		else panel.gameObject.SetActive(bShow);
		return panel;
	}

	public bool LoadLogin()
	{
		// Returns true only if the panel exists afterwards, that is, if its prefab loaded.
		return Load(ref ngLogin, true) != null;
	}

	public bool LoadIntro()
	{
		return Load(ref ngIntro, false) != null;
	}

	public void LoadVersionCheck(int nType)
	{
		Load(ref ngVersionCheck, true).SetType(nType);
	}

	public void DestroyVersionCheck()
	{
		// Destroy takes effect at the end of the frame. The field is cleared at once so that a
		// following LoadVersionCheck builds a fresh panel.
		if (ngVersionCheck) Destroy(ngVersionCheck.gameObject);
		ngVersionCheck = null;
	}

	/// <summary>다시 시작할 때: the login and intro panels are made again.</summary>
	public void restartLoadUI()
	{
		if (ngLogin) Destroy(ngLogin.gameObject);
		ngLogin = null;
		// Escape entries and open-panel records are emptied, so nothing registered before the
		// restart is answered.
		listEsc.Clear();
		setShowUI.Clear();
	}

	public void LoadFamilyInfo(bool bShow)
	{
		Load(ref ngStatusDetail, bShow);
	}

	public void LoadStatusDetail(bool bShow)
	{
		Load(ref ngStatusDetail, bShow);
	}

	public void LoadCredit(bool bShow)
	{
		Load(ref ngCredit, bShow);
	}

	public void LoadGuestBook(bool bShow)
	{
		Load(ref ngMail, bShow);
	}

	public void LoadFriendInfo(bool bShow)
	{
		Load(ref ngFriendInfo, bShow);
	}

	public bool LoadPrologueManager()
	{
		// Only checks that the resource exists; nothing is instantiated.
		return Resources.Load("UI/PrologueManager") != null;
	}

	public void LoadShopPopup(bool bShow)
	{
		Load(ref ngShop, bShow);
		// 팝업 상점도 탭의 목록으로 연다.
		if (bShow) ngShop.Show(ngShop.curTab);
	}

	/// <summary>Resources "UI/PreLoad/&lt;name&gt;" made under the UI camera, keeping the "(Clone)" name.</summary>
	public void LoadFromPreLoad(string szName)
	{
		// FindChild looks only at the camera's direct children, which is where the copy is placed,
		// so a prefab of a given name is made once while its copy lives.
		if (camTransform.FindChild(szName + "(Clone)") != null) return;
		UnityEngine.Object prefab = Resources.Load("UI/PreLoad/" + szName, typeof(GameObject));
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = camTransform;
	}

	public void InlineWebViewShow(string szUrl, int nLeft, int nTop, int nRight, int nBottom)
	{
		Load(ref ngInlineWeb, true);
		ngInlineWeb.szUrl = szUrl;
		ngInlineWeb.bOpenWeb = true;
		// The native call gets the address and then the left, top, right and bottom values, in
		// that order.
		KakaoManager.CallActivityFunction("CallInlineWebView", szUrl, nLeft, nTop, nRight, nBottom);
	}

	public void InlineWebViewClose()
	{
		// Returns early unless a view is open, so the native close is sent once for each open.
		if (ngInlineWeb == null || !ngInlineWeb.bOpenWeb) return;
		ngInlineWeb.bOpenWeb = false;
		ngInlineWeb.Show(false);
		KakaoManager.CallActivityFunction("CallInlineWebViewClose");
	}

	public void ShowUI(NGType type, bool bShow)
	{
		if (bShow) setShowUI.Add(type);
		else setShowUI.Remove(type);
	}

	/// <summary>A full-screen panel other than this one is open.</summary>
	public bool isFullModeDeactive(NGType type)
	{
		// Given Shop with {Shop, Mail} open, the answer is true. Given Shop with {Shop} open, or
		// with nothing open, the answer is false.
		foreach (NGType t in setShowUI)
			if (t != type) return true;
		return false;
	}

	public void SetEscClose(NGType type, bool bAdd, Action callback = null)
	{
		// If Shop, then Mail, then Shop again are added, the list ends as Mail, Shop, so Escape
		// goes to Shop.
		listEsc.RemoveAll(e => e.type == type);
		if (bAdd) listEsc.Add(new EscEntry { type = type, callback = callback });
	}

	/// <summary>상태가 바뀔 때: the HUD, chat and the state's menu (room, field, house) follow the new state one frame later.</summary>
	public IEnumerator SetState(Type newStateType)
	{
		yield return null;
		if (ngChatting) ngChatting.SetState(newStateType);
		// 친구 방에서는 방 메뉴 대신 친구 방 메뉴.
		bool bFriendRoom = Managers.FriendRoomData.bIsFrienRoom;
		// In GameRoom exactly one of the room menu and the friend menu is shown, chosen by
		// bFriendRoom. In every other state both are hidden.
		if (ngRoomMenu) ngRoomMenu.gameObject.SetActive(newStateType == typeof(GameRoom) && !bFriendRoom);
		// 친구 방에서 친구 방으로: the menu already shown (no OnEnable) is set to the new friend.
		if (ngFriendMenu && ngFriendMenu.gameObject.activeSelf && newStateType == typeof(GameRoom) && bFriendRoom) ngFriendMenu.SetFriendInfo();
		if (ngFriendMenu) ngFriendMenu.gameObject.SetActive(newStateType == typeof(GameRoom) && bFriendRoom);
		if (ngFieldMenu) ngFieldMenu.gameObject.SetActive(newStateType == typeof(GameField));
		if (ngHouseMenu) ngHouseMenu.gameObject.SetActive(newStateType == typeof(GameHouse));
		// 방에 처음 들어오면 이벤트 팝업 차례.
		if (newStateType == typeof(GameRoom) && NGMarketingEvent.eventFirst && ngMarketingEvent)
			ngMarketingEvent.Show(true);
		if (ngStatus)
		{
			// The status HUD is hidden only in SessionLogin, and it gets the new state only while
			// shown.
			bool bShow = newStateType != typeof(SessionLogin);
			ngStatus.gameObject.SetActive(bShow);
			if (bShow) ngStatus.SetState(newStateType);
			if (newStateType == typeof(GameRoom)) ngStatus.SetFriendRoom(bFriendRoom);
		}
	}

	public static void SetBtnEnable(UIButton button, bool bEnable)
	{
		// Unity's null check, so a missing or destroyed button is ignored.
		if (button) button.isEnabled = bEnable;
	}

	public static void SetBtnEnable(UIButton button, bool bEnable, bool bChildColor)
	{
		SetBtnEnable(button, bEnable);
		// Every widget under the button, including inactive ones and the button's own, turns white
		// when enabled and gray when disabled.
		if (bChildColor && button)
			foreach (UIWidget w in button.GetComponentsInChildren<UIWidget>())
				w.color = bEnable ? Color.white : Color.gray;
	}

	public static void SetBtnEnable(UIImageButton button, bool bEnable)
	{
		if (button) button.isEnabled = bEnable;
	}

	public static void SetPanelDepth(GameObject go, NGType type)
	{
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel) panel.depth = (int)type * 10;
	}

	public static void ShowActivityView(bool bShow)
	{
		KakaoManager.CallActivityFunction(bShow ? "ShowActivityView" : "HideActivityView");
	}

	public static void GetComponentsInChildren(GameObject go, Type type, Action<Component> callback)
	{
		if (go == null) return;
		// Includes inactive children.
		foreach (Component c in go.GetComponentsInChildren(type, true))
			callback(c);
	}

	public static void GetComponent(GameObject go, Type type, Action<Component> callback)
	{
		if (go == null) return;
		Component c = go.GetComponent(type);
		if (c != null) callback(c);
	}
}
