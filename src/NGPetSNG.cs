/*
 * Drives the floating status badge over one pet: it counts down the remaining time, picks the icon
 * and background by state, and turns clicks into help requests, food collection, helper checks or
 * the pet menu. SetData sets the first state from exp and an end time; Update ticks the countdown
 * and switches to Complete at zero. Update also runs the one-second slider animations started by
 * FriendHelpEffect and FriendCheckEffect. Every change goes through SetState, which keeps
 * savedState as the last non-Menu state so the menu can close back to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class NGPetSNG : MonoBehaviour
{
	#region Constants

	private const float ONE_SECOND = 1.0f;
	private const float EFFECT_TIME = 1.0f;
    private const int PET_FOOD_INDEX_1 = 2005004;
    private const int PET_FOOD_INDEX_2 = 2005005;
    private const int FRIEND_HELP_REWARD = 2005002;

	#endregion

	#region Members

	/// <summary>
	/// Base badge scale. Awake multiplies it once by a screen-width factor, and SetPosition applies
	/// the result.
	/// </summary>
	private Vector3 vInitScale = new Vector3(0.005f, 0.005f, 0.005f);

    private Color ING_COLOR = new Color(150.0f / 255.0f, 150.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
    private Color COMPLETE_COLOR = new Color(240.0f / 255.0f, 180.0f / 255.0f, 75.0f / 255.0f, 255.0f / 255.0f);
    private Color FRIENDHELP_COLOR = new Color(150.0f / 255.0f, 150.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
    private Color DEFAULT_COLOR = Color.white;


	public UIProgressBar uiProgressBar;

	public UISprite uiSpriteIcon;
    public UISprite uiSpriteBack;

	public UILabel uiLabelRemain;
	public GameObject goRemainCount;
	
	public UISprite uiSpriteArrow;
	
	public UISlider uiSliderExp;
	public UILabel uiLabelDelta;
	
	/// <summary>
	/// Remaining time. Update counts only while it is positive, and AddSecond adds addTimeSpan,
	/// which Awake sets to minus one second.
	/// </summary>
	public TimeSpan timeSpan;
	
	private TimeSpan addTimeSpan;
	
	
	/// <summary>
	/// Frame time gathered toward the next one-second tick.
	/// </summary>
	private float fDelta;	
	
	[HideInInspector]
	public short sPetSlot;
	
	[HideInInspector]
	public int nExp;

    /// <summary>
    /// Shared timer for both slider animations. FriendHelpEffect and FriendCheckEffect reset it to
    /// zero when they start.
    /// </summary>
    private float fDeltaEffect = 0.0f;
    private bool bFriendCheckEffect = false;
    private bool bFriendHelpEffect = false;
    private bool bFriendHelpSuccess = false;

    /// <summary>
    /// Current state. savedState holds the last state other than Menu, and funcClose and the pet
    /// menu rely on it.
    /// </summary>
    private ePetState state;
    [HideInInspector]
    public ePetState savedState;
		
	private Vector3 vParentPos;
	
	private bool bFlyingPet = false;
	
	public UITexture uiTextureFriend;
	public UISprite uiSpriteFriendGender;
	public UISprite uiSpriteBestFriend;
	
	/// <summary>
	/// Helper account IDs in arrival order. The front entry is the one displayed and the one
	/// SendPetHelpCheck sends next.
	/// </summary>
	private List<string> listHelpFriend = new List<string>();

	public GameObject goFriend;

	#endregion
	
	#region MonoBehaviour
	
	void Awake()
	{
		addTimeSpan = new TimeSpan(0,0,-1);
		listHelpFriend.Clear();
		
		float fRate = 0;
		// Widths under 1280 use (width + 400) / 1280, so 720 gives 0.875 and 880 gives 1.0. Wider
		// screens use 1280 / width, so 1920 gives about 0.667 and a base scale of about 0.0033.
		if( Screen.width < 1280 )
		{
			fRate = (Screen.width+400) / 1280.0f;
		}				
		else
		{
			fRate = 1280.0f/Screen.width;
		}
		
		vInitScale *= fRate;
	}
	
	void Update()
	{
		if(timeSpan.TotalSeconds > 0)
		{
			fDelta += Time.deltaTime;
			// Each time gathered frame time passes one second, one second comes off timeSpan and
			// the accumulator restarts from zero.
			if(fDelta > ONE_SECOND)
			{
				AddSecond();
				fDelta = 0;
			}
			
			// At zero the badge becomes Complete. SetData then reruns with no remaining time and
			// the exp read from the inventory, so zero exp turns it Hungry instead. Finally the
			// eat panel is told the pet is Complete.
			if(timeSpan.TotalSeconds <= 0)
			{
				SetState(ePetState.Complete);
				SetData(sPetSlot, 0, GetPetExp());
				UIManager.Inst.ngPetPanel.petPanelEat.SetState(ePetState.Complete, this);
			}
		}

        // The help animation fills the slider over one second, then success or failure handling
        // runs once and the flag is cleared.
        if (bFriendHelpEffect == true)
        {
            fDeltaEffect += Time.deltaTime;
            SliderEffect(fDeltaEffect, 1.0f);
            if (fDeltaEffect > 1.0f)
            {
                fDeltaEffect = 0.0f;
                bFriendHelpEffect = false;

                if (bFriendHelpSuccess == true)
                {
                    FriendHelpSuccess();
                }
                else
                {
                    FriendHelpFail();
                }
            }
        }

        // The check animation works the same way and shares fDeltaEffect with the help animation.
        if (bFriendCheckEffect == true)
        {
            fDeltaEffect += Time.deltaTime;
            SliderEffect(fDeltaEffect, 1.0f);
            if (fDeltaEffect > 1.0f)
            {
                fDeltaEffect = 0.0f;
                bFriendCheckEffect = false;

                FriendCheckEffectEnd();
            }
        }
    }
	#endregion
	
	#region Functions
	
	void AddSecond()
	{
		timeSpan = timeSpan.Add(addTimeSpan);
		
		if( uiLabelRemain != null )
		uiLabelRemain.text = string.Format("{0:00}:{1:00}", timeSpan.Hours, timeSpan.Minutes);
	}
	
	public void SetPosition(Vector3 rootPos)
	{		
		// Stored so PetMenuActive can place the menu relative to the pet.
		vParentPos = rootPos;
		
        gameObject.transform.position = GetSNGPosition(rootPos);
		gameObject.transform.localScale = vInitScale;
    }
	
	private Vector3 GetSNGPosition(Vector3 rootPos)
	{
		Vector3 pos = rootPos;
		float x = 0;
		// The badge sits 0.9 above the pet, 0.4 more for a flying pet, capped at 1.6, and x is
		// pushed away from the player by 0.3 of their x distance. Example: root (2, 0.5, 0),
		// flying, player at x 0 gives y 1.8, capped to 1.6. The x offset is (0 - 2) * -0.3 = 0.6,
		// so the result is (2.6, 1.6, 0.9).
		float y = pos.y + 0.9f;
        if (bFlyingPet == true)
        {
            y += 0.4f;
        }
		if(y > 1.6f)
		{
			y = 1.6f;
		}
		
		EntityMyself player = EntityMgr.Instance.GetEntityMySelf();
		if( player != null )
		{
			x = (player.entityGO.transform.position - rootPos).x * -0.3f;
		}			
		
		pos = new Vector3(pos.x + x, y, pos.z + 0.9f);
		
		return pos;
	}
	#endregion

	#region Pet State

    // ---------------------------------------------
    // Update Icon
    // << 처리 순서 >>
    // 1. state 체크
    // 2. savedState 체크
    // 3. UI 상태 갱신
    public ePetState GetState()
    {
        return state;
    }

    public void SetState(ePetState newState)
    {
        state = newState;

		// In a friend's room a Complete badge is hidden; every other case shows it.
		if(Managers.FriendRoomData.bIsFrienRoom == true && state == ePetState.Complete)        
			gameObject.SetActive(false);
		else
        	gameObject.SetActive(true);
		
        // Menu never becomes savedState, so closing the menu returns to the state it was opened
        // from.
        if (state != ePetState.Menu)
            savedState = state;
		
		if(uiSpriteArrow)
			uiSpriteArrow.gameObject.SetActive(state == ePetState.Menu);

        if (uiProgressBar)
            uiProgressBar.gameObject.SetActive(false);
		
		if(uiLabelDelta)
			uiLabelDelta.gameObject.SetActive(false);

		if( goFriend )
			goFriend.gameObject.SetActive(state == ePetState.FriendHelp );
		
		SetIcon( state );
		SetBackground();
		
		
		// Checking savedState keeps the countdown visible while the menu is open over a pet that
		// is still Ing.
		if( state == ePetState.Ing || savedState == ePetState.Ing )
			ActiveRemainTime(true);
		else
			ActiveRemainTime(false);
		
		
		if( state == ePetState.Menu )
			PetMenuActive();
    }

    private void SetIcon(ePetState state)
    {
        string icon_name = string.Empty;
        // Normal, Menu and FriendHelp get no name here; Menu borrows savedState's icon below.
        switch (state)
        {
            case ePetState.Hungry:
                icon_name = "MUI_helpicon12";
                break;
            case ePetState.Ing:
                icon_name = Managers.FriendRoomData.bIsFrienRoom ? "MUI_helpicon15" : "MUI_helpicon13";
                break;
            case ePetState.Eat:
                icon_name = "MUI_helpicon13";
                break;
            case ePetState.Complete:
                icon_name = "MUI_helpicon14";
                break;
        }

        if (uiSpriteIcon != null)
        {
            if (state == ePetState.Normal)
            {
                uiSpriteIcon.gameObject.SetActive(false);
            }
            else
            {
                uiSpriteIcon.gameObject.SetActive(true);
            }

            if (state == ePetState.Menu)
            {
                // The recursion stops after one level because savedState is never Menu.
                SetIcon(savedState);

                uiSpriteIcon.gameObject.SetActive(true);
            }
            else
            {
                uiSpriteIcon.spriteName = icon_name;
            }
        }
    }

    private void SetBackground()
    {
        if (uiSpriteBack != null)
        {
            // The background follows the icon's visibility, which SetIcon has just set.
            uiSpriteBack.gameObject.SetActive(uiSpriteIcon.gameObject.activeSelf);

            if (uiSpriteBack.gameObject.activeSelf)
            {
                Color bg_color;
                switch (state)
                {
                    default:
                        bg_color = DEFAULT_COLOR;
                        break;
                    case ePetState.FriendHelp:
                        bg_color = FRIENDHELP_COLOR;
                        break;
                    case ePetState.Ing:
                    case ePetState.Eat:
                        bg_color = ING_COLOR;
                        break;
                    case ePetState.Complete:
                        bg_color = COMPLETE_COLOR;
                        break;
                    case ePetState.Menu:
                        // Menu keeps the color the background already has, which is that of the
                        // state the menu was opened from.
                        bg_color = uiSpriteBack.color;
                        break;
                }

                uiSpriteBack.color = bg_color;
            }
        }
    }
    #endregion
	
	public void SetFriendIcon(string szAccount, bool bAdd)
	{
		if( bAdd == true )
			listHelpFriend.Add( szAccount );
		
		// Requests queue in arrival order, and only the first one's picture, gender and
		// best-friend mark are shown. The lookup runs when the first request is queued or the next
		// one is brought up (bAdd false), and account IDs match ignoring case.
		if( listHelpFriend.Count == 1 || bAdd == false )
		{
			if( uiTextureFriend )
				uiTextureFriend.gameObject.SetActive(true);
			foreach( var friendData in Managers.FriendsData.dicAppFriendData.Values )
			{
				if( friendData.szUserID.ToLower() == szAccount.ToLower() )
				{
					SetFriendIcon(friendData);
                    SetGender(friendData);
                    SetBestFriend(friendData);
					break;
				}
			}
		}
		
		// Whether it adds a helper or advances to the next one, the call leaves the badge in
		// FriendHelp.
		SetState( ePetState.FriendHelp );
	}

    private void SetFriendIcon(FriendData _data)
    {
		// friendType 2 takes a table image chosen by byPrefer. Other friends use the cached
		// profile image, or a placeholder until the asynchronous fetch returns a non-null image.
		if( _data.friendType == 2 )
        {
			uiTextureFriend.mainTexture = TableHelper.GetProfileImgPrefer(_data.byPrefer);
		}
		else
        {
			if(KakaoManager.Instance.dicProfileImg.ContainsKey(_data.szUserID))
            {
				uiTextureFriend.mainTexture = KakaoManager.Instance.GetProfileImg(_data.szUserID);
			}
			else
            {
                //적당한 이미지 적용 (getimg 하는순간 출력 안되는컷발생)
                uiTextureFriend.mainTexture = KakaoManager.Instance.tempImg;
				KakaoManager.Instance.GetProfileImg(_data.szUserID, (param  =>
					{
						Texture2D img = KakaoManager.Instance.GetProfileImg(param);
						if(img != null)
							uiTextureFriend.mainTexture = img;
					}));
			}
		}
    }

    private void SetGender(FriendData _data)
    {
        if (uiSpriteFriendGender)
            uiSpriteFriendGender.spriteName = string.Format("MUI_rankfriend{0:D2}", _data.bySex);
    }

    private void SetBestFriend(FriendData _data)
    {
        if (uiSpriteBestFriend)
        {
            // Both flags set gives one sprite and sendBF alone another. revBF alone, or neither
            // flag, hides the sprite.
            if (_data.revBF == true && _data.sendBF == true)
            {
                uiSpriteBestFriend.spriteName = "MUI_rankfriend04";
                uiSpriteBestFriend.gameObject.SetActive(true);
            }
            else if (_data.sendBF == true)
            {
                uiSpriteBestFriend.spriteName = "MUI_rankfriend03";
                uiSpriteBestFriend.gameObject.SetActive(true);
            }
            else
            {
                uiSpriteBestFriend.spriteName = null;
                uiSpriteBestFriend.gameObject.SetActive(false);
            }
        }
    }
	
	public void ClearListHelpFriend()
	{
		if( listHelpFriend != null )
			listHelpFriend.Clear();
	}
	
	#region Friend Room Pet
	
	// 초기 Data Setting
	public void SetData(short slot, int remainTime, int exp)
	{
		// Zero exp means Hungry whatever the time. Otherwise a remainTime of zero, or an end time
		// already past, gives Complete, and a later time gives Ing.
		sPetSlot = slot;
		nExp = exp;
		
		if(nExp == 0)
		{
			SetState(ePetState.Hungry);
		}
		else
		{
			if(remainTime > 0)
				timeSpan = GetTimeSpan(remainTime);
			
			if(remainTime == 0 || timeSpan.TotalSeconds < 0)
				SetState(ePetState.Complete);
			else
				SetState(ePetState.Ing);
		}
		
		SetRemainTime(state, remainTime);
	}	
	
	TimeSpan GetTimeSpan(int remainTime)
	{
		// Treats remainTime as seconds since the Unix epoch in UTC, converts that to local time
		// and subtracts the local now. A value 90 minutes ahead gives 01:30:00, and a past value
		// gives a negative span.
		var now = DateTime.Now;
		
		var unix = new DateTime(1970, 1, 1, 0, 0, 0); // UNIX형 시간 시작시간
        unix = unix.AddSeconds(remainTime);  //s단위
        var utc = DateTime.SpecifyKind(unix, DateTimeKind.Utc);
        var timespan = utc.ToLocalTime() - now;
		return timespan;
	}
	
	private void SetRemainTime(ePetState state, int remainTime)
	{
		if( state == ePetState.Ing )
		{
			// In a friend's room the countdown stays hidden even while Ing.
			if(Managers.FriendRoomData.bIsFrienRoom == true)
			{
				ActiveRemainTime(false);
			}
			else
			{
				ActiveRemainTime(true);
				
				if( uiLabelRemain != null )
				uiLabelRemain.text = string.Format("{0:00}:{1:00}", timeSpan.Hours, timeSpan.Minutes);
				
			}
		}
		else
		{
			ActiveRemainTime(false);
		}
	}
	
	
	private void ActiveRemainTime(bool bActive)
	{
		if(goRemainCount)
			goRemainCount.SetActive(bActive);
		
		if(uiLabelRemain)
			uiLabelRemain.gameObject.SetActive(bActive);
	}
	#endregion

	#region Friend Room	

	// 현재 펫의 exp 가져옴	
	private int GetPetExp()
	{
		// Returns the exp of the inventory pet in this slot, or 0 when the slot is missing or
		// null; SetData turns 0 into Hungry.
		if(EntityMgr.Instance.playerInventory.PetItemList.ContainsKey(sPetSlot))
		{
			EquipItem equipItem = EntityMgr.Instance.playerInventory.PetItemList[sPetSlot];
			if( equipItem != null )
			{
				return equipItem.dwExp;
			}
		}				
		return 0;
	}
	
	private void funcPetClick(GameObject go)
	{
		// Clicks are ignored while room input is pressed, a dialog or the pet menu is open, a
		// slider animation runs, or a player is selected.
		if(UIManager.Inst.ngRoomInput.bInputPressed == true || Managers.uiDialog.active == true)
			return;
		
		//Pet Menu UI가 열려 있을 경우, 클릭 금지
		if(UIManager.Inst.ngPetSNGMenu)
		{
			if(UIManager.Inst.ngPetSNGMenu.gameObject.activeSelf == true)
				return;
		}
		
		//펫 성공요청 이펙트가 끝나지 않은 경우 클릭 금지
		if(bFriendHelpEffect == true || bFriendCheckEffect == true)
			return;

        if (GameRoom.Inst.GetSelectPlayer() != null)
            return;

		if(Managers.FriendRoomData.bIsFrienRoom == true)
		{									
			// In a friend's room the only action is a help request for an Ing pet, sent with the
			// room's user ID and this slot.
			if(state == ePetState.Ing)
				Managers.Packet.SendPetHelp(Managers.FriendRoomData.szUserSid, (byte)sPetSlot);
		}
		else
		{			
			
			if(EntityMgr.Instance.petContainer != null)
				EntityMgr.Instance.petContainer.SetPetStatus(sPetSlot);
			
			
			// A Complete state or savedState collects the food. FriendHelp checks the next queued
			// helper, or becomes Complete if none remain. Any other state opens the menu.
			if(state == ePetState.Complete || savedState == ePetState.Complete)
			{
				Managers.Packet.SendPetFoodGet((byte)sPetSlot, 0);
			}
			else if(state == ePetState.FriendHelp)
			{
                if (listHelpFriend == null || listHelpFriend.Count == 0)
                {
                    SetState(ePetState.Complete);
                }
                else
                {
                    SendPetHelpCheck();
                }
            }
            else
            {
				SetState(ePetState.Menu);
			}
			
		}
	}

	public void SendPetHelpCheck()
	{
		if(listHelpFriend == null || listHelpFriend.Count == 0)
        {
            SetState(ePetState.Complete);
            return;
        }
		
		// Sends the front account, then removes it. Remove drops the first equal string, which is
		// that same front entry.
		Managers.Packet.SendPetHelpCheck((byte)sPetSlot, listHelpFriend[0]);
		listHelpFriend.Remove(listHelpFriend[0]);
    }
	
	// Pet Menu Close
	public void funcClose(GameObject go)
	{
		// Restores the state from before the menu opened, which also reruns the icon, background
		// and countdown setup.
		SetState(savedState);		
	}
	
	public void PetMenuActive()
	{	
		if(UIManager.Inst.ngPetSNGMenu)
		{		
			UIManager.Inst.ngPetSNGMenu.SetSlot(sPetSlot);
			UIManager.Inst.ngPetSNGMenu.SetPosition(vParentPos, gameObject.transform.position, bFlyingPet);
			// This runs from SetState while state is Menu, so the menu is set up from savedState.
			UIManager.Inst.ngPetSNGMenu.SetMenuState(savedState);
		}
	}
	
	public bool IsPetFood()
	{
		// Any saved state except Hungry counts as having food.
		if(savedState == ePetState.Hungry)
			return false;
		else
			return true;
	}
	
	public void SetFlyingPet(bool bFly)
	{
		bFlyingPet = bFly;
	}
	
	public void FriendHelpEffect(byte bySuccess)
	{
		bFriendHelpEffect = true;
        // Only 1 counts as success. The icon is hidden, and Update fills the slider over one
        // second before FriendHelpSuccess or FriendHelpFail runs.
        bFriendHelpSuccess = (bySuccess == 1) ? true : false;
        fDeltaEffect = 0.0f;

		if(uiSpriteIcon)
			uiSpriteIcon.gameObject.SetActive(false);

		if(uiSliderExp)
			uiSliderExp.gameObject.SetActive(true);
	}
	
	private void FriendHelpSuccess()
	{	
		if( uiSpriteIcon )
			uiSpriteIcon.gameObject.SetActive(true);
		
		if( uiSliderExp )
			uiSliderExp.gameObject.SetActive(false);

        FriendHelpRewardEffect();
	}
	
	private void FriendHelpFail()
	{
        NGMessageBox.Inst.Open(StringDefine.Get(1406), StringDefine.Get(1407), NGMessageBox.eMessageBoxType.okey, (NGMessageBox.eMessageBoxType param) =>
        {
            // Only the okey result of the message box hides the badge.
            if (param == NGMessageBox.eMessageBoxType.okey)
            {
                ActiveFalse();
            }
        });
	}
	
	private void SliderEffect(float value, float max)
	{
		if(uiSliderExp)
			uiSliderExp.value = Mathf.Clamp(value/max, 0.0f, 1.0f);
	}

    public void FriendHelpRewardEffect()
    {
		SetFriendHelpReward();
        // ActiveFalse is handed to the reward window as its callback; it hides the badge.
        UIManager.Inst.ngReward.ShowReward(StringDefine.Get(1408), ActiveFalse);		
    }

    private void ActiveFalse()
    {
        gameObject.SetActive(false);
    }
	
	private void SetFriendHelpReward()
	{
		GameTableStruct.ITEM_TABLE item = null;
		Dictionary<int, GameTableStruct.ITEM_TABLE> tempDic = Managers.table.m_tbl_Item;
		
		// An nExp of exactly 1000 picks the first food item and any other value the second. The
		// reward gets IBasicOptionValue02 added bBasicOptionType02 times, and nothing if the item
		// is missing from the table.
		var petIndex = (nExp == 1000) ? PET_FOOD_INDEX_1 : PET_FOOD_INDEX_2;
		if(tempDic.TryGetValue(petIndex, out item))
		{
			for(int i = 0 ; i < item.bBasicOptionType02; i++)
			{
				UIManager.Inst.ngReward.AddItem(item.IBasicOptionValue02);
			}
		}		
	}
	
	public void FriendCheckEffect(byte byResult)
	{
		// Hides the friend picture and starts the one-second slider, which ends in
		// FriendCheckEffectEnd; the eat panel is told as well.
		if(uiTextureFriend)
			uiTextureFriend.gameObject.SetActive(false);

		if(uiSliderExp)
			uiSliderExp.gameObject.SetActive(true);

        bFriendCheckEffect = true;	
		fDeltaEffect = 0.0f;

        UIManager.Inst.ngPetPanel.petPanelEat.FriendCheckEffect();
	}

    private void FriendCheckEffectEnd()
    {
		if(uiSliderExp)
			uiSliderExp.gameObject.SetActive(false);
        
        // With the queue empty, the badge returns to Ing if time remains, else Complete, and the
        // eat panel is set to match. Otherwise the next helper is shown through SetFriendIcon with
        // bAdd false, which repeats the friend lookup.
        if (listHelpFriend == null || listHelpFriend.Count == 0)
        {
            if (timeSpan.TotalSeconds > 0)
            {
                SetState(ePetState.Ing);
                UIManager.Inst.ngPetPanel.petPanelEat.SetState(ePetState.Ing, this);
            }
            else
            {
                SetState(ePetState.Complete);
                UIManager.Inst.ngPetPanel.petPanelEat.SetState(ePetState.Complete, this);
            }
        }
        else if (listHelpFriend.Count > 0)
        {
            SetState(ePetState.FriendHelp);
            SetFriendIcon(listHelpFriend[0], false);
            UIManager.Inst.ngPetPanel.petPanelEat.SetFriendTexture();
        }
        else
        {
            if (timeSpan.TotalSeconds > 0)
            {
                SetState(ePetState.Ing);
                UIManager.Inst.ngPetPanel.petPanelEat.SetState(ePetState.Ing, this);
            }
            else
            {
                SetState(ePetState.Complete);
                UIManager.Inst.ngPetPanel.petPanelEat.SetState(ePetState.Complete, this);
            }   
        }
    }
	
	public void FoodGetEffect()
	{
		UIManager.Inst.ngReward.AddExp(nExp);
		UIManager.Inst.ngReward.ShowReward(StringDefine.Get(1409), null);
		// nExp is zeroed only after AddExp has read it.
		nExp = 0;
	}
	
	
	#endregion
}
