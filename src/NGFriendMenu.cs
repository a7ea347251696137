/*
 * Menu shown while visiting another family's room. Each time it is enabled, SetFriendInfo finds
 * the owner in the friend list and checks whether an app friend shares the owner's family name,
 * then shows Invite or Pester and Gift accordingly. Start caches the SafeTime component and sets
 * up two pollers: one refreshes the new-invite badge every second, and one shows the menu again
 * when it is hidden. The button handlers open album, shop, mail, guest book and friend-info
 * windows, send an invite, or leave the room, and most of them read the owner from
 * Managers.FriendRoomData.data.
 */
using UnityEngine;

public class NGFriendMenu : MonoBehaviour
{
	public NGRoomMenu.MenuData menuFriend;

	public GameObject goButtonAlbum;

	public GameObject goButtonInvite;

	public GameObject goButtonMessage;

	public GameObject goButtonGuestBook;

	public GameObject goButtonPester;

	public GameObject goButtonGift;

	public GameObject goButtonHouse;

	public GameObject goButtonGoHome;

	/// <summary>
	/// Stays null when the owner's account is not a key of dicFriendData. Pester and GoHome's visit
	/// packet then do nothing.
	/// </summary>
	private FriendData friendData;

	private bool bMyFriend;

	/// <summary>
	/// Cached in Start. OnButtonFriend passes it to SafeTime.Safe and does nothing when that
	/// returns false.
	/// </summary>
	private SafeTime safeTime;

	private void Start()
	{
		this.menuFriend.goNew.SetActive(false);
		this.safeTime = base.gameObject.GetComponent<SafeTime>();
		base.InvokeRepeating("InvokeUpdate", 1f, 1f);
		base.InvokeRepeating("InvokeActiveFullMode", 5f, 2f);
	}

	private void OnEnable()
	{
		this.SetFriendInfo();
	}

	public void SetFriendInfo()
	{
		// Returns before touching any button, so the buttons keep whatever state they had last.
		if (Managers.FriendRoomData == null)
		{
			return;
		}
		if (Managers.FriendRoomData.data.strAccount == null)
		{
			return;
		}
		if (Managers.FriendsData.dicFriendData.ContainsKey(Managers.FriendRoomData.data.strAccount))
		{
			this.friendData = Managers.FriendsData.dicFriendData[Managers.FriendRoomData.data.strAccount];
		}
		else
		{
			this.friendData = null;
		}
		this.bMyFriend = false;
		// Matches on family name, not account, and stops at the first match.
		foreach (FriendData appFriend in Managers.FriendsData.dicAppFriendData.Values)
		{
			if (Managers.FriendRoomData.data.strName == appFriend.familyName)
			{
				this.bMyFriend = true;
				break;
			}
		}
		if (this.bMyFriend)
		{
			this.goButtonInvite.SetActive(false);
			this.goButtonPester.SetActive(true);
			this.goButtonGift.SetActive(true);
		}
		else
		{
			this.goButtonInvite.SetActive(true);
			this.goButtonPester.SetActive(false);
			this.goButtonGift.SetActive(false);
		}
		// An owner whose name equals StringDefine.Get(1) never gets Pester, even as a friend.
		if (Managers.FriendRoomData.data.strName == StringDefine.Get(1))
		{
			this.goButtonPester.SetActive(false);
		}
		SafeTime.SetEnabled(base.gameObject.GetComponent<SafeTime>(), 1f);
	}

	private void OnDisable()
	{
	}

	private void InvokeUpdate()
	{
		if (Managers.FriendsData.IsNewInviteByMe)
		{
			// InvokeUpdate runs every second, so the badge can lag behind IsNewInviteByMe by up to
			// one second.
			NGRoomMenu.ActiveNew(this.menuFriend, true);
		}
		else
		{
			NGRoomMenu.ActiveNew(this.menuFriend, false);
		}
	}

	public void OnButtonAlbum()
	{
		if(Managers.Audio != null)
			Managers.Audio.PushButtonSnd();
		UIManager.Inst.ngAlbum.Show(true);
	}

	public void OnButtonGift()
	{
		if(Managers.Audio != null)
			Managers.Audio.PushButtonSnd();
		// 선물은 방 주인에게 (an app friend of the same family name need not be in the friend list).
		Managers.FamilyData.szPresentAccount = Managers.FriendRoomData.data.strAccount;
		Managers.FamilyData.szPresentUserName = Managers.FriendRoomData.data.strName;
		UIManager.Inst.ngShop.callbackShopClose = null;
		UIManager.Inst.ngShop.callbackStoreItemBuyUse = null;
		UIManager.Inst.ngShop.Show(NGShop.eShopTab.GiftRuby);
	}

	public void OnButtonGoHome()
	{
		// This is cleared before the socket check, so it is reset even when the method then
		// returns without leaving.
		Managers.FriendRoomData.bEndingChildVisitInAlbum = false;
		if (!Managers.Packet.ConnectedSocket())
		{
			return;
		}
		if (Managers.Audio != null)
		{
			Managers.Audio.PushButtonSnd();
		}
		if (UIManager.Inst.ngEmotion != null)
		{
			UIManager.Inst.ngEmotion.InitAndHide();
		}
		// From the house state the zone changes with arguments 2 and 0, and a visit packet is sent
		// only if friendData was found; any other state uses StartFade(1) instead.
		if (Managers.Procedure.CurrentStateType == typeof(GameHouse))
		{
			Managers.Procedure.ZoneChange(2, 0);
			if (this.friendData != null)
			{
				Managers.Packet.sendFriendVisit(this.friendData.szUserID);
			}
		}
		else
		{
			Managers.FriendRoomData.StartFade(1);
		}
	}

	public void OnButtonGuestBook()
	{
		if(Managers.Audio != null)
			Managers.Audio.PushButtonSnd();
		UIManager.Inst.LoadGuestBook(true);
	}

	public void OnButtonHouse()
	{
		if(Managers.Audio != null)
			Managers.Audio.PushButtonSnd();
		NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(186), NGMessageBox.eMessageBoxType.okey, null);
	}

	public void OnButtonAchievement()
	{
		if(Managers.Audio != null)
			Managers.Audio.PushButtonSnd();
	}

	/// <summary>
	/// Uses the "MyHouse_01" scene unless the camera table has a row for the owner's byFamilyRank.
	/// </summary>
	private void LoadFriendRankHouse()
	{
		string szScene = "MyHouse_01";
		if (Managers.FriendRoomData.data != null)
		{
			GameTableStruct.HOUSECAMERA_TABLE houseCameraTable = null;
			if (Managers.table.m_tbl_HouseCamera.TryGetValue(Managers.FriendRoomData.data.byFamilyRank, out houseCameraTable))
			{
				szScene = houseCameraTable.szScene;
			}
		}
		AssetBundleManager.Instance.LoadScene(szScene);
	}

	public void OnButtonInvite()
	{
		if(Managers.Audio != null)
			Managers.Audio.PushButtonSnd();
		NGMessageBox.Inst.Open(string.Empty, string.Format(StringDefine.Get(20062), Managers.FriendRoomData.data.strName), NGMessageBox.eMessageBoxType.okeycancel, delegate(NGMessageBox.eMessageBoxType param)
		{
			// The invite is sent only when the reply is okey; cancel does nothing.
			if (param == NGMessageBox.eMessageBoxType.okey)
			{
				Managers.Packet.SendFriendInvite(Managers.FriendRoomData.data.strAccount, Managers.FriendRoomData.data.strName);
			}
		});
	}

	public void OnButtonMessage()
	{
		if(Managers.Audio != null)
			Managers.Audio.PushButtonSnd();
		UIManager.Inst.ngMailSend.Write(Managers.FriendRoomData.data.strName, Managers.FriendRoomData.data.strAccount, string.Empty);
	}

	public void OnButtonPester()
	{
		if(Managers.Audio != null)
			Managers.Audio.PushButtonSnd();
		if (this.friendData != null)
		{
			UIManager.Inst.ngPester.SetData(this.friendData);
		}
	}

	public void OnButtonFriend()
	{
		// The checks run in order: SafeTime, a pressed room input, guest mode, ending mode, then
		// an empty family name. The last case shows a message only when the profile family name is
		// also empty.
		if (!SafeTime.Safe(this.safeTime))
		{
			return;
		}
		if (UIManager.Inst.ngRoomInput.bInputPressed)
		{
			return;
		}
		if (KakaoManager.bGuest)
		{
			NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(200214), NGMessageBox.eMessageBoxType.okey, null);
			return;
		}
		if (Managers.Audio != null)
		{
			Managers.Audio.PushButtonSnd();
		}
		if (Managers.FamilyData.bEndingMode)
		{
			NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(1404), NGMessageBox.eMessageBoxType.okey, null);
			return;
		}
		if (KakaoManager.bGuest)
		{
			NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(256), NGMessageBox.eMessageBoxType.okey, null);
			return;
		}
		if (Managers.FamilyData.szName == string.Empty)
		{
			if (Managers.mProfile.familyName == string.Empty)
			{
				NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(16000), NGMessageBox.eMessageBoxType.okey, null);
			}
			return;
		}
		// Consumes the rank-refresh flag and sets fRankTimer to 600 after requesting rank scores,
		// so the next press skips the request until the flag is set again.
		if (KakaoManager.bRankUpdate)
		{
			Managers.Packet.sendReqRankScore();
			KakaoManager.bRankUpdate = false;
			KakaoManager.fRankTimer = 600f;
		}
		// Shows the window if it is already loaded; otherwise it is loaded.
		if (UIManager.Inst.ngFriendInfo != null)
		{
			UIManager.Inst.ngFriendInfo.Show(true);
		}
		else
		{
			UIManager.Inst.LoadFriendInfo(true);
		}
	}

	private void InvokeActiveFullMode()
	{
		if (base.gameObject.activeSelf)
		{
			return;
		}
		// The menu comes back only in GameRoom during a friend visit and only while no emotion,
		// appearance, album, send-button or dialog window is open.
		if (!(Managers.Procedure.CurrentStateType == typeof(GameRoom)) || !Managers.FriendRoomData.bIsFrienRoom)
		{
			return;
		}
		if (UIManager.Inst.ngEmotion.gameObject.activeSelf)
		{
			return;
		}
		if (UIManager.Inst.ngChangingAppearance.ChangeWnd.activeSelf)
		{
			return;
		}
		if (UIManager.Inst.ngChangingAppearance.FurnitureInfo.activeSelf || UIManager.Inst.ngAlbum.gameObject.activeSelf)
		{
			return;
		}
		if (UIManager.Inst.ngSendButton.gameObject.activeSelf)
		{
			return;
		}
		if (!Managers.uiDialog.active)
		{
			if (!UIManager.Inst.isFullModeDeactive(UIManager.NGType.FriendMenu))
			{
				base.gameObject.SetActive(true);
			}
		}
	}
}
