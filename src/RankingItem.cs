/*
 * Fills one ranking row from a FriendData and lets the user ask to visit that friend's room.
 * SetData chooses the object name, background, picture, labels and rank badge. SetRanking can
 * later replace the badge and name with a rank supplied by the caller. The static selection is
 * shared by every row, so clicking one row restores the previous row's background before
 * highlighting the new one. The local user's own row ignores visit clicks.
 */
using UnityEngine;

public class RankingItem : MonoBehaviour {
	
	/// <summary>
	/// Holds the background button of the last clicked row, across all instances.
	/// </summary>
	static UIButton btnSelectedItem = null;
	
	public UILabel	labelRanking;
	public UILabel	labelGrade;
	public UILabel	labelFamilyName;
	public UILabel	labelXP;
	public UILabel	labelXPAccure;
	public UITexture	texImage;
	public UISprite	sprBackground;
	public UISprite	sprGender;
	public UISprite     sprRankingBG;
	public UISprite     sprFamilyGrade;

	public UIEventListener listenerFriendRoom;

	public FriendData	friendData = null;

	bool isMyData = false;
	public bool IsMyData
	{
		get
		{
			return isMyData;
		}
	}
	UIButton btnBackground = null;
	
	void Awake()
	{
		listenerFriendRoom.onClick = OnClickFriendRoom;
        btnBackground = GetComponent<UIButton>();

    }

    void OnClickFriendInvite(GameObject go)
    {
		Managers.Audio.PushButtonSnd();
		
        NGMessageBox.Inst.Open(string.Empty, string.Format(StringDefine.Get(20062), friendData.familyName), NGMessageBox.eMessageBoxType.okeycancel, delegate(NGMessageBox.eMessageBoxType param)
        {
            if (param == NGMessageBox.eMessageBoxType.okey)
            {
                Managers.Packet.SendFriendInvite(friendData.szUserID, friendData.familyName);
            }
        });
    }
	void OnClickFriendRoom( GameObject o )
	{
		Managers.Audio.PushButtonSnd();
		// The click sound plays before this check, so the own row still sounds but opens no
		// prompt.
		if(isMyData) return;

        if (btnSelectedItem != null)
            btnSelectedItem.normalSprite = "Mui_rankarea02";
        
		btnSelectedItem = btnBackground;
		
		// 선택된 Item
		if(btnSelectedItem != null)
			btnSelectedItem.normalSprite = "Mui_rankarea01";
		
		NGMessageBox.Inst.Open(  string.Empty, string.Format(StringDefine.Get(15000), friendData.familyName), NGMessageBox.eMessageBoxType.okeycancel, delegate(NGMessageBox.eMessageBoxType param)
		                 {
			if(param == NGMessageBox.eMessageBoxType.okey)
			{
				// The visited ID is stored on NGRanking before the visit packet is sent.
				NGRanking.szVisitButtonID = friendData.szUserID;
				Managers.Packet.sendFriendVisit(friendData.szUserID);
			}
		});
	}
	
	public void SetData( FriendData fd )
	{
		friendData = fd;
		
		isMyData = Managers.FamilyData.Userid == friendData.szUserID;
		
		if(isMyData)
		{
			gameObject.name = "Item";
            sprBackground.spriteName = "Mui_rankarea01";
        }
		else
		{
			// D7 pads the rank to seven digits, for example 42 gives "Item 0000042". The own row
			// keeps the plain name "Item", which SetRanking checks before renaming.
			gameObject.name = string.Format("Item {0:D7}", friendData.nTotalRank);
            sprBackground.spriteName = "Mui_rankarea02";
        }

		// 이미지 세팅
		// 앱프렌드냐?
		byte bFriendType = 0;
		FriendData appFriendData;
		// The picture source uses friendType from the app-friend dictionary, not from friendData;
		// users missing from that dictionary count as type 0.
		if( Managers.FriendsData.dicAppFriendData.TryGetValue(friendData.szUserID, out appFriendData) )
			bFriendType = appFriendData.friendType;

		if(bFriendType == 1 || isMyData)
		{
			// 카카오톡 프로필이 열려있으면 로딩하고
			if(KakaoManager.Instance.dicProfileImg.ContainsKey(friendData.szUserID))
			{
				texImage.mainTexture = KakaoManager.Instance.GetProfileImg(friendData.szUserID);
				// If the cache holds only the placeholder, the picture chosen by byPrefer is shown
				// instead.
				if(texImage.mainTexture == KakaoManager.Instance.tempImg)
				{
					texImage.mainTexture = TableHelper.GetProfileImgPrefer(friendData.byPrefer);
				}
			}
            else
			{
				// 일단 구멍 이미지로 넣어 놓고~ 새로 가지고 온다.
				texImage.mainTexture = KakaoManager.Instance.tempImg;
				KakaoManager.Instance.GetProfileImg(friendData.szUserID,OnCompleteGetProfile);
			}
		}
		else
		{
			texImage.mainTexture = TableHelper.GetProfileImgPrefer(friendData.byPrefer);
		}

		// 닉네임
		labelFamilyName.text = friendData.familyName;
		// The name suffix uses friendData's own friendType, unlike the picture choice above. The
		// own row falls back to the profile name from Managers.mProfile.
		if (friendData.friendType == 1 && !string.IsNullOrEmpty(friendData.szKakaoProfileName))
        {
			labelFamilyName.text += string.Format("({0})", friendData.szKakaoProfileName);
		}
        else
        {
			if(isMyData)
				labelFamilyName.text += string.Format("({0})", Managers.mProfile.szKakaoProfileName);
		}
        
		// 등급
		labelGrade.text = Managers.FriendsData.GetStringGrade(friendData.byGrade);
        sprFamilyGrade.spriteName = string.Format("MUI_markfamily{0:D2}", friendData.byGrade);

        //성별
		sprGender.spriteName = string.Format("MUI_rankfriend{0:D2}", friendData.bySex);
		//경험치		
		labelXP.text = string.Format("{0:N0}", friendData.dwWeeklyScore);
		labelXPAccure.text = string.Format(StringDefine.Get(199), friendData.dwAccrueScore);
		
		// 랭킹은 1~3이면 그림을 다르게
		if(friendData.nTotalRank > 0 && friendData.nTotalRank < 4)
		{
			sprRankingBG.spriteName = string.Format("MUI_f_rankmark{0:D2}",friendData.nTotalRank);
			labelRanking.text = null;
		}
		else // 나머지는 숫자 표시
		{
			sprRankingBG.spriteName = "MUI_f_rankmark04";
			labelRanking.text = (friendData.nTotalRank < 1) ? "-" : friendData.nTotalRank.ToString();
		}
	}

	public void SetRanking(int rank)
	{
		// A weekly score of zero shows "-" whatever rank is passed. Any other rank below 4 picks a
		// badge by number, for example 2 gives MUI_f_rankmark02.
		if(friendData.dwWeeklyScore == 0)
		{
			sprRankingBG.spriteName = "MUI_f_rankmark04";
			labelRanking.text = "-";
		}
		else if(rank < 4) 
		{
			sprRankingBG.spriteName = string.Format("MUI_f_rankmark{0:D2}",rank);
			labelRanking.text = null;
		}
		else 
		{
			sprRankingBG.spriteName = "MUI_f_rankmark04";
			labelRanking.text = rank.ToString();
		}

		// Only rows whose name is not exactly "Item" are renamed, so the own row keeps its name.
		if(string.Compare(gameObject.name, "Item") != 0)
			gameObject.name = string.Format("Item {0:D7}", rank);
	}

	
	void OnCompleteGetProfile( string szUserID )
	{
		Texture2D tempImg = KakaoManager.Instance.GetProfileImg(szUserID);
		
		// A null result leaves the current texture. A placeholder result falls back to the
		// byPrefer picture.
		if(tempImg != null)
		{
			if(tempImg == KakaoManager.Instance.tempImg)
				texImage.mainTexture = TableHelper.GetProfileImgPrefer(friendData.byPrefer);
			else
				texImage.mainTexture = tempImg;
		}
	}


}
