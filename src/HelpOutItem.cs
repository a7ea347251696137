/*
 * Drives one helper slot drawn over a piece of room furniture. It has two display modes: the
 * table-row SetData shows a work icon and builds a chat message for when the work is done, and the
 * friend SetData shows the friend's profile picture with gender and best-friend sprites. Clicks go
 * out through the static delegates, carrying type and, in friend mode, strAccount. SetResult fills
 * the reward labels and starts the fWork countdown. Update ticks that countdown down, moves the
 * progress bar and calls SetReward at zero, and SetReward reveals the rewards and hides the item
 * three seconds later through InvokeHide.
 */
using System;
using UnityEngine;

public class HelpOutItem : MonoBehaviour
{
	/// <summary>
	/// Signature of the friend-mode click handler, which receives the stored account and slot.
	/// </summary>
	public delegate void BeHelpFunction(string userAccount, int id);

	public delegate void HelpOutFunction(int id);

	public const float MAXTIME = 2f;

	/// <summary>
	/// This is static, so one handler serves every HelpOutItem, and OnWho does nothing while it is
	/// null.
	/// </summary>
	public static HelpOutItem.BeHelpFunction funcBeHelpStart;

	public UISprite spriteWork;

	public UIProgressBar pbWork;

	public UITexture texImage;

	public UISprite sprBestFriend;

	public UISprite sprGender;

	public UILabel labelFamilyPoint;

	public UILabel labelTiara;

	[HideInInspector]
	public int type;

	[HideInInspector]
	public string strAccount;

	[HideInInspector]
	public float fWork;

	/// <summary>
	/// Built in the icon-mode SetData. SetReward posts it to chat only while spriteWork is still
	/// active.
	/// </summary>
	private string strDoneMessage = string.Empty;

	private string strEffect = string.Empty;

	/// <summary>
	/// Seconds left before goEffect is destroyed; zero means no countdown is running.
	/// </summary>
	private float fTimeEffect;

	private GameObject goEffect;

	public static HelpOutItem.HelpOutFunction funcHelpOutStart = null;

	public void SetData(GameTableStruct.FURNITUREINFOPOS_TABLE tbl)
	{
		base.gameObject.SetActive(true);
		base.gameObject.name = tbl.szName;
		base.transform.localPosition = new Vector3(tbl.fX, tbl.fY, tbl.fZ);
		base.transform.localScale = new Vector3(tbl.fScale, tbl.fScale, 0f);
		this.spriteWork.gameObject.SetActive(true);
		this.spriteWork.spriteName = tbl.szHelpOutIcon;
		this.texImage.gameObject.SetActive(false);
		this.strEffect = tbl.szHelpOutEffect;
		// The row's dwID is stored as type and is also read as the UIIconType that picks the
		// done-message format.
		this.type = tbl.dwID;
		// Any dwID outside the listed slots leaves this empty, so strDoneMessage also ends up
		// empty.
		string strDoneFormat = string.Empty;
		switch ((UIIconType)tbl.dwID)
		{
		case UIIconType.BedSlot:
			strDoneFormat = StringDefine.Get(17002);
			break;
		case UIIconType.FireplaceSlot:
			strDoneFormat = StringDefine.Get(17001);
			break;
		case UIIconType.TeaTableSlot:
			strDoneFormat = StringDefine.Get(17004);
			break;
		case UIIconType.EntranceSlot:
			strDoneFormat = StringDefine.Get(17005);
			break;
		case UIIconType.SofaSlot:
			strDoneFormat = StringDefine.Get(17006);
			break;
		case UIIconType.BookshelfSlot:
			strDoneFormat = StringDefine.Get(17003);
			break;
		case UIIconType.FlowerpotSlot:
			strDoneFormat = StringDefine.Get(17009);
			break;
		case UIIconType.TableSlot:
			strDoneFormat = StringDefine.Get(17010);
			break;
		case UIIconType.Window01Slot:
			strDoneFormat = StringDefine.Get(17008);
			break;
		case UIIconType.SinkSlot:
			strDoneFormat = StringDefine.Get(17007);
			break;
		}
		UIButton buttonWork = this.spriteWork.gameObject.GetComponent<UIButton>();
		// Points the button's normal sprite at the new icon, so its state changes fall back to
		// that icon.
		buttonWork.normalSprite = this.spriteWork.spriteName;
		// The format receives the room owner's name as {0}.
		this.strDoneMessage = string.Format(strDoneFormat, Managers.FriendRoomData.data.strName);
	}

	public void SetData(GameTableStruct.FURNITUREINFOPOS_TABLE tblPos, string strAccount, int slot, FriendData friendData)
	{
		this.strAccount = strAccount;
		base.gameObject.SetActive(true);
		base.gameObject.name = tblPos.szName;
		// bySex is padded to two digits, so a value of 1 gives "MUI_rankfriend01".
		this.sprGender.spriteName = string.Format("MUI_rankfriend{0:D2}", friendData.bySex);
		base.transform.localPosition = new Vector3(tblPos.fX, tblPos.fY, tblPos.fZ);
		base.transform.localScale = new Vector3(tblPos.fScale, tblPos.fScale, 0f);
		this.spriteWork.gameObject.SetActive(false);
		this.texImage.gameObject.SetActive(true);
		// In friend mode type holds the slot number rather than a table ID, and OnWho passes that
		// slot on.
		this.type = slot;
		// A friendType of 2 takes an image from byPrefer. Otherwise a cached profile image is used
		// if there is one; if not, the placeholder is shown and the async callback replaces it
		// only when it gets a non-null texture.
		if (friendData.friendType == 2)
		{
			this.texImage.mainTexture = TableHelper.GetProfileImgPrefer(friendData.byPrefer);
		}
		else if (KakaoManager.Instance.dicProfileImg.ContainsKey(friendData.szUserID))
		{
			this.texImage.mainTexture = KakaoManager.Instance.GetProfileImg(friendData.szUserID);
		}
		else
		{
			this.texImage.mainTexture = KakaoManager.Instance.tempImg;
			KakaoManager.Instance.GetProfileImg(friendData.szUserID, delegate(string param)
			{
				Texture2D profileImg = KakaoManager.Instance.GetProfileImg(param);
				if (profileImg != null)
				{
					this.texImage.mainTexture = profileImg;
				}
			});
		}
		// Both flags set picks sprite 04 and sendBF alone picks 03. Any other combination clears
		// and hides the sprite.
		if (friendData.revBF && friendData.sendBF)
		{
			this.sprBestFriend.spriteName = "MUI_rankfriend04";
			this.sprBestFriend.gameObject.SetActive(true);
			return;
		}
		if (friendData.sendBF)
		{
			this.sprBestFriend.spriteName = "MUI_rankfriend03";
			this.sprBestFriend.gameObject.SetActive(true);
			return;
		}
		this.sprBestFriend.spriteName = null;
		this.sprBestFriend.gameObject.SetActive(false);
	}

	private void Update()
	{
		if (this.fWork > 0f)
		{
			// The clamp makes the value land exactly on 0, so SetReward fires once: after that the
			// outer check fails. For example, fWork 2 with deltaTime 0.5 becomes 1.5 and the bar
			// shows 0.25.
			this.fWork = Mathf.Clamp(this.fWork - Time.deltaTime, 0f, 2f);
			this.pbWork.value = 1f - this.fWork / 2f;
			if (this.fWork == 0f)
			{
				this.SetReward();
			}
		}
		if (this.fTimeEffect > 0f)
		{
			// The upper bound of 10 also caps longer timers. An effect lasting 12 seconds is given
			// 13, which this clamp cuts to 10 minus deltaTime on the first tick.
			this.fTimeEffect = Mathf.Clamp(this.fTimeEffect - Time.deltaTime, 0f, 10f);
			if (this.fTimeEffect == 0f)
			{
				UnityEngine.Object.Destroy(this.goEffect);
			}
		}
	}

	public void InvokeHide()
	{
		base.gameObject.SetActive(false);
	}

	public void OnWork()
	{
		if (HelpOutItem.funcHelpOutStart != null)
		{
			HelpOutItem.funcHelpOutStart(this.type);
		}
	}

	public void OnWho()
	{
		if (HelpOutItem.funcBeHelpStart != null)
		{
			HelpOutItem.funcBeHelpStart(this.strAccount, this.type);
		}
	}

	public void SetResult(byte byFamilyPoint, byte byTiara)
	{
		// The default of 2 matches the divisor used in Update, so the bar fills from 0 to 1.
		this.SetResult(byFamilyPoint, byTiara, 2f);
	}

	public void SetResult(byte byFamilyPoint, byte byTiara, float fWork)
	{
		// A byte 5 shows as "+5". A zero leaves the label empty, and SetReward then keeps that
		// label hidden.
		if (byFamilyPoint != 0)
		{
			this.labelFamilyPoint.text = "+" + byFamilyPoint;
		}
		else
		{
			this.labelFamilyPoint.text = string.Empty;
		}
		if (byTiara != 0)
		{
			this.labelTiara.text = "+" + byTiara;
		}
		else
		{
			this.labelTiara.text = string.Empty;
		}
		// A positive fWork starts the timed bar, zero rewards at once, and a negative value only
		// sets the labels.
		if (fWork > 0f)
		{
			this.fWork = fWork;
			this.pbWork.gameObject.SetActive(true);
			if (this.strEffect != string.Empty)
			{
				// The load is asynchronous. The callback moves the instance to the house slot that
				// matches type and sets its lifetime to the particle duration plus one second.
				AssetBundleManager.ObjectLoader.LoadObject(this.strEffect, delegate(object res, object param2)
				{
					if (res != null)
					{
						this.goEffect = (UnityEngine.Object.Instantiate((UnityEngine.Object)res) as GameObject);
						GameObject goSlot = EnvHouseCommon.EquipHouseSlots[EnvHouseCommon.ConvertHouseSlot((UIIconType)this.type)];
						if (goSlot)
						{
							if (this.goEffect)
							{
								this.goEffect.transform.position = goSlot.transform.position;
							}
						}
						this.fTimeEffect = this.goEffect.renderer.particleSystem.duration + 1f;
					}
				}, null);
			}
		}
		else if (fWork == 0f)
		{
			this.SetReward();
		}
	}

	private void SetReward()
	{
		// Friend-mode SetData deactivates spriteWork, so only icon-mode items post the done
		// message.
		if (this.spriteWork.gameObject.activeSelf)
		{
			UIManager.Inst.ngChatting.SysMessage(this.strDoneMessage);
		}
		this.pbWork.gameObject.SetActive(false);
		this.spriteWork.gameObject.SetActive(false);
		this.texImage.gameObject.SetActive(false);
		if (this.labelFamilyPoint.text != string.Empty)
		{
			this.labelFamilyPoint.gameObject.SetActive(true);
		}
		if (this.labelTiara.text != string.Empty)
		{
			this.labelTiara.gameObject.SetActive(true);
		}
		// Invoke looks the method up by name, so renaming InvokeHide would break the hide.
		base.Invoke("InvokeHide", 3f);
	}
}
