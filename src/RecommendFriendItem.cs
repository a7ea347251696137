/*
 * Shows one recommended user with name, grade label, gender sprite and preferred picture, and
 * sends a friend invite once the user confirms. Clicking the row highlights it through a static
 * selection shared by all rows of this class, separate from the one in RankingItem. A visit prompt
 * follows the highlight only while Managers.bDevelop is set.
 */
using UnityEngine;

public class RecommendFriendItem : MonoBehaviour {
	/// <summary>
	/// Last clicked row's button across every instance; its normal sprite is switched back when
	/// another row is clicked.
	/// </summary>
	static UIButton btnSelectedItem = null;
	
	public UILabel labelGrade;
	public UILabel labelFamilyName;
	public UITexture texImage;
	public UIEventListener listenerItem;
	public UIEventListener listenerFriendInvite;
	public UISprite sprGender;

	public FriendData friendData;
	UIButton btnBackground = null;
	
	string m_szKey = null;
	
	void Awake()
	{
		listenerItem.onClick = OnClickItem;
        listenerFriendInvite.onClick = OnClickFriendInvite;
        btnBackground = GetComponent<UIButton>();
	}
	void OnClickItem( GameObject o )
	{		
		// 선택된 아이템이 있다면 방위
		if(btnSelectedItem != null)
			btnSelectedItem.normalSprite = "Mui_rankarea02";
		
		btnSelectedItem = btnBackground;
		
		// 선택된 Item
		if(btnSelectedItem != null)
			btnSelectedItem.normalSprite = "Mui_rankarea01";

        // Without this flag, a click changes only the highlight.
        if (Managers.bDevelop)
        {
            NGMessageBox.Inst.Open(string.Empty, string.Format(StringDefine.Get(15000), friendData.familyName), NGMessageBox.eMessageBoxType.okeycancel, delegate(NGMessageBox.eMessageBoxType param)
            {
                if (param == NGMessageBox.eMessageBoxType.okey)
                {
                    NGRanking.szVisitButtonID = friendData.szUserID;
                    Managers.Packet.sendFriendVisit(friendData.szUserID);
                }
            });
        }
	}
    void OnClickFriendInvite(GameObject o)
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
	
	public void SetData( string szKey, FriendData fd )
	{
		m_szKey = szKey;
		friendData = fd;
		gameObject.name = "Item " + friendData.familyName;

		// 일단 구멍 이미지로 넣어 놓고~ 새로 가지고 온다.
		texImage.mainTexture = KakaoManager.Instance.tempImg;
		
		labelFamilyName.text = friendData.familyName;
        labelGrade.text = friendData.szGrade;
        // D2 pads bySex to two digits, so 1 gives MUI_rankfriend01.
        sprGender.spriteName = string.Format("MUI_rankfriend{0:D2}", friendData.bySex);

        // The byPrefer picture replaces the placeholder in this same call, so it is the image that
        // ends up shown.
        texImage.mainTexture = TableHelper.GetProfileImgPrefer(friendData.byPrefer);
    }
	
}
