/*
 * Shows one friend row: name, tooltip, profile image and best-friend badge. If the friend appears
 * in listScheduleHelped, it also shows a disabled overlay and a countdown. timeSpan stays zero, so
 * Update does nothing until SetTime sets it. SetTime only runs after SetRemainTime has stored the
 * friendData that ResetFriend later reads. Update then counts down in real seconds and calls
 * ResetFriend at zero, which makes the row selectable again and removes the friend from
 * listScheduleHelped. Clicks are passed to the owning NGFriendSelect, which SetParentPanel
 * supplies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NGFriend : NGFriendSelect
{
	public const int FRIEND_HELP_TIME = 43200;	//12 * 3600
	
	public GameObject checkObj;
	public UISprite uiBFsprite;

	private	NGFriendSelect	ngFriendSelect;
	public	GameObject disableObj;
	public	UILabel	uiLabelRemainTime;
	public	UIButton uiButtonSelect;
	private TimeSpan timeSpan;
	private TimeSpan addTimeSpan;
	private FriendData friendData;
	private float fDelta;
	public bool bChecked;
	public string szFamilyName = string.Empty;

	const float ONE_SECOND = 1.0f;
	
	// Use this for initialization
	void Awake ()
	{
		// The row starts hidden and InitFriendData shows it again. addTimeSpan is the negative
		// one-second step that AddSecond applies.
		gameObject.SetActive(false);
		addTimeSpan = new TimeSpan(0, 0, -1);
		
		// Clicks on the select button go to funcSelectFriend.
		if ( uiButtonSelect )
			UIEventListener.Get( uiButtonSelect.gameObject ).onClick = funcSelectFriend;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(timeSpan.TotalSeconds > 0)
		{
			// Frame time builds up in fDelta. Each time it passes one second, one second is taken
			// off and the remainder is carried, so at most one second is subtracted per frame.
			fDelta += Time.deltaTime;
			if(fDelta > ONE_SECOND)
			{
				AddSecond();
				fDelta -= ONE_SECOND;
			}
			// When the countdown reaches zero the row is made selectable again straight away, in
			// the same frame.
			if(timeSpan.TotalSeconds <= 0)
				ResetFriend();
		}
		else if(timeSpan.TotalSeconds < 0)
			ResetFriend();
	}
	
	void ResetFriend()
	{
		if (disableObj)
			disableObj.SetActive(false);
		
		if ( uiButtonSelect )
		{
			uiButtonSelect.enabled = true;
			UIManager.SetBtnEnable( uiButtonSelect, true, true );
		}

		for(int i = 0; i < Managers.FriendsData.listScheduleHelped.Count; i++)
		{
			// User IDs are matched to the helped entry's fname without regard to case.
			if(Managers.FriendsData.listScheduleHelped[i].fname.ToLower() == friendData.szUserID.ToLower())
				Managers.FriendsData.listScheduleHelped.Remove(Managers.FriendsData.listScheduleHelped[i]);
		}
	}
	
	public void InitFriendData(FriendData data)
	{
		gameObject.SetActive(true);
		if(data != null)
		{
			// The checkbox follows bAssistor, so a friend already chosen as assistant shows as
			// checked.
			ActiveCheckBox(data.bAssistor);
			SetFriendData(data);
			SetRemainTime(data);
		}
	}

	public void SetParentPanel(GameObject go)
	{
		if(go)
			ngFriendSelect = go.GetComponent<NGFriendSelect>();
	}

	public void ActiveCheckBox(bool bActive)
	{
		if(checkObj)
			checkObj.SetActive(bActive);
		bChecked = bActive;
	}
	
	public void SetFriendData(FriendData friendData)
	{
		szFamilyName = friendData.familyName;
		// Labels are found by GameObject name: "Name" gets the family name, "Tooltip" gets the
		// success-count text, and all other labels are left alone.
		UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
		for(int i = 0; i < labels.Length; i++)
		{
			if(labels[i] != null)
			{
				switch(labels[i].name)
				{
				case "Name":
					labels[i].text = szFamilyName;
					break;

				case "Tooltip":
					labels[i].text = GetTooltip(friendData);
					break;
				}
			}
		}
		UITexture texImage = gameObject.GetComponentInChildren<UITexture>();
		// friendType 2 always uses the image from the preference table. A cached profile image is
		// used unless it is the placeholder, in which case the preference image is used instead.
		// Otherwise the placeholder is shown and a fetch starts, and its callback swaps in the
		// downloaded texture, or the preference image if the result is the placeholder.
		if(friendData.friendType == 2 ){
			texImage.mainTexture = TableHelper.GetProfileImgPrefer( friendData.byPrefer );
		}
		else if( KakaoManager.Instance.dicProfileImg.ContainsKey( friendData.szUserID ) ){
			texImage.mainTexture = KakaoManager.Instance.GetProfileImg( friendData.szUserID );
			if( texImage.mainTexture == KakaoManager.Instance.tempImg )
				texImage.mainTexture = TableHelper.GetProfileImgPrefer( friendData.byPrefer );
		}
		else{
			texImage.mainTexture = KakaoManager.Instance.tempImg;
			KakaoManager.Instance.GetProfileImg( friendData.szUserID ,
				delegate( string param ) {
				
					Texture2D profileTex = KakaoManager.Instance.GetProfileImg( param );
					if( profileTex != null ){
						if( profileTex == KakaoManager.Instance.tempImg )
							texImage.mainTexture = TableHelper.GetProfileImgPrefer( friendData.byPrefer );
						else
							texImage.mainTexture = profileTex;
					}
				}
				);
		}
		
		SetBestFriend( friendData );
	}
	
	public string GetTooltip(FriendData friendData)
	{
		// StringDefine entry 1120 is a format string, and the grade's cooperation success count
		// fills its {0}.
		return string.Format(StringDefine.Get(1120), GetScheduleSuccessCount(friendData.byGrade));
	}
	
	public static byte GetScheduleSuccessCount(byte byGrade)
	{
		byte success = 0;
		GameTableStruct.PMO_FAMILY_TABLE tableValue = null;
		// Grades missing from the family table give 0.
		if( Managers.table.m_tbl_Family.TryGetValue( byGrade, out tableValue ) == true )
			success = tableValue.bSuccessCooperationStats;

		return success;
	}
	
	public static byte GetScheduleFriendSuccessCount()
	{		
		// Returns the success count of the first friend, in dictionary order, who is the chosen
		// assistor or whose ID matches curHelpFriendId without regard to case. Returns 0 if there
		// is none.
		foreach(FriendData friendData in Managers.FriendsData.dicAppFriendData.Values)
		{
			if(friendData == null)
				continue;

			if(friendData.bAssistor || friendData.szUserID.ToLower() == Managers.FriendsData.curHelpFriendId.ToLower())
				return  NGFriend.GetScheduleSuccessCount(friendData.byGrade);
		}
		return 0;
	}
	
	private void SetBestFriend(FriendData friendData)
	{
		if(uiBFsprite != null)
		{
			// Both sendBF and revBF show rankfriend04, and sendBF alone shows rankfriend03. revBF
			// alone hides the badge, and with neither flag set the badge stays as it was.
			if(friendData.sendBF || friendData.revBF)
			{
				if(friendData.sendBF)
				{
					// 주인이 추가한 베프
					if(friendData.revBF)
					{
						uiBFsprite.gameObject.SetActive(true);
						uiBFsprite.spriteName = "MUI_rankfriend04";
						return;
					}
				}
				
				if(friendData.sendBF)
				{
					// 주인이 추가만 한 베프
					uiBFsprite.gameObject.SetActive(true);
					uiBFsprite.spriteName = "MUI_rankfriend03";
				}
				else
				{
					uiBFsprite.gameObject.SetActive(false);
				}
			}
		}
	}

	private void SetRemainTime(FriendData data)
	{
		bool bServeredFriend = false;
		friendData = data;
		revPck_SchedlueFriendHelpList.FriendInfo friend = null;
		// Finds the first helped entry for this user. If one exists, the overlay is shown, the
		// countdown starts and the select button component is disabled.
		for(int i = 0; i < Managers.FriendsData.listScheduleHelped.Count; i++)
		{
			if(Managers.FriendsData.listScheduleHelped[i].fname.ToLower() == data.szUserID.ToLower())
			{
				friend = Managers.FriendsData.listScheduleHelped[i];
				bServeredFriend = true;
				break;
			}
		}
		if(disableObj)
			disableObj.SetActive(bServeredFriend);
		if(friend != null)
		{
			SetTime(friend.dwTime);
			if(uiButtonSelect)
				uiButtonSelect.enabled = false;
		}
	}

	void SetTime(int time)
	{
		if(uiLabelRemainTime != null)
		{
			timeSpan = GetTimeSpan(time);
			uiLabelRemainTime.text = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		}
	}

	TimeSpan GetTimeSpan(int t)
	{
		// dwTime is read as a point on the Time.realtimeSinceStartup clock, so the remaining time
		// is dwTime minus the whole seconds elapsed. For example, dwTime 8200 at 4600 s gives 3600
		// s, shown as 01:00:00.
		TimeSpan ts = TimeSpan.FromSeconds(t - (int)Time.realtimeSinceStartup);
		return ts;
	}

	void AddSecond()
	{
		timeSpan = timeSpan.Add(addTimeSpan);

		if(uiLabelRemainTime != null)
			uiLabelRemainTime.text = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
	}
	
	public void 		funcSelectFriend( GameObject go ) // OnClick
	{
		Managers.Audio.PushButtonSnd();
		if(ngFriendSelect != null)
			ngFriendSelect.funcSelect( go );
	}
}
