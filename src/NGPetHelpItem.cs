/*
 * One row in the list of friends who can be asked to help hatch an egg. SetData stores the
 * FriendData and fills the background, profile image, name, grade, family-grade and gender
 * widgets. A click, wired in Awake, opens a confirm box whose text depends on friendType.
 * Confirming sends a pet-help request for the friend's user ID and closes the whole list; friends
 * of type 1 also get a Kakao message.
 */
using UnityEngine;

public class NGPetHelpItem : MonoBehaviour {

    [SerializeField] public UILabel uiLabelGrade;
    [SerializeField] public UILabel uiLabelFamilyName;
    [SerializeField] public UITexture uiTextureImage;
    [SerializeField] public UISprite uiSpriteBackground;
    [SerializeField] public UISprite uiSpriteGender;
    [SerializeField] public UISprite uiSpriteFamilyGrade;

    public FriendData friendData;

    [SerializeField] public UIEventListener listenerFriend;

    void Awake()
    {
        if (listenerFriend)
        {
            listenerFriend.onClick = OnClickFriend;
        }
    }

	public void OnClickFriend(GameObject go)
    {
		// A click before SetData has stored a friend does nothing.
		if( friendData != null ) {
			if( friendData.friendType == 1 ) { // 앱 사용 중
				NGMessageBox.Inst.Open(
					string.Empty,
					string.Format(StringDefine.Get(1420), friendData.familyName), // "{0} 이 알 품기를 도와줬어요."
					NGMessageBox.eMessageBoxType.okeycancel,
					(param) => {
						if (Managers.Audio != null)
							Managers.Audio.PushButtonSnd();

						// Cancel, or any result other than okey, only plays the button sound.
						if (param == NGMessageBox.eMessageBoxType.okey)
						{
                            if (Managers.Packet != null)
                            {
                                // 펫도움 받기
                                Managers.Packet.SendPetHelpRequest(friendData.szUserID);
                            }

							// 도와줬어요
							KakaoManager.Instance.CallSendMessage(friendData.szUserID, string.Format(StringDefine.Get(1421), Managers.FamilyData.szName), 7);

							CloseList();
						}
					}
				);
			}
			else
			{
				NGMessageBox.Inst.Open(
					string.Empty,
					string.Format(StringDefine.Get(1422), friendData.familyName), // "{0} 가족에게 도움을 요청하시겠어요?"
					NGMessageBox.eMessageBoxType.okeycancel,
					(param) => {
						if (Managers.Audio != null)
							Managers.Audio.PushButtonSnd();

						if (param == NGMessageBox.eMessageBoxType.okey)
						{
                            if (Managers.Packet != null)
                            {
                                // 펫도움 받기
                                Managers.Packet.SendPetHelpRequest(friendData.szUserID);
                            }

							CloseList();
						}
					}
				);
			}
		}
	}

	void CloseList() {
		if( UIManager.Inst.ngPetHelpList != null ) {
			// funcClose hides the whole list and unregisters its Esc handler; it does not use the
			// row object passed in.
			UIManager.Inst.ngPetHelpList.funcClose(this.gameObject);
		}
	}

    public void SetData(FriendData fd)
    {
        // Null input is ignored, leaving the previous friend and widgets as they were.
        if (fd == null)
            return;

        friendData = fd;

		// 무조건 LIST 상태다.
		if( uiSpriteBackground )
		{
            uiSpriteBackground.spriteName = "Mui_rankarea02";
		}

        SetIcon(); // 이미지 Url 있으면 적용
        SetName();
        SetGrade();
        SetFamilyGrade();
        SetGender();
    }

    /// <summary>
    /// A cached profile image is applied straight away; otherwise the placeholder is shown and a
    /// callback swaps in the image once it is fetched.
    /// </summary>
    void SetIcon()
    {
		// KakaoImg
		if(KakaoManager.Instance.dicProfileImg.ContainsKey(friendData.szUserID))
		{
			if( uiTextureImage )
			{
				uiTextureImage.mainTexture = KakaoManager.Instance.GetProfileImg(friendData.szUserID);
			}
		}
		else
		{
			if( uiTextureImage )
			{
				uiTextureImage.mainTexture = KakaoManager.Instance.tempImg;
			}

			KakaoManager.Instance.GetProfileImg(friendData.szUserID, friendData.szImgUrl, (param) => {
				// Checked again because the callback can run later, after the row may have been
				// destroyed.
				if( uiTextureImage )
				{
					uiTextureImage.mainTexture = KakaoManager.Instance.GetProfileImg(param);
				}
			});
		}
    }

    void SetName()
    {
        if (uiLabelFamilyName)
        {
            uiLabelFamilyName.text = friendData.familyName;
        }
    }

    void SetGrade()
    {
        if (uiLabelGrade)
        {
            uiLabelGrade.text = Managers.FriendsData.GetStringGrade(friendData.byGrade);
        }
    }

    void SetFamilyGrade()
    {
        if (uiSpriteFamilyGrade)
        {
            // The byte is padded to two digits, so grade 3 gives "MUI_markfamily03"; the same
            // byGrade also picks the grade label text.
            uiSpriteFamilyGrade.spriteName = string.Format("MUI_markfamily{0:D2}", friendData.byGrade);
        }
    }

    void SetGender()
    {
        if (uiSpriteGender)
        {
            // bySex is padded the same way, so 1 gives "MUI_rankfriend01".
            uiSpriteGender.spriteName = string.Format("MUI_rankfriend{0:D2}", friendData.bySex);
        }
    }
}
