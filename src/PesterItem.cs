/*
 * Shows one friend row with two request buttons. Each button opens a confirmation box, and on OK
 * clears that friend's flag both on this row's FriendData and on the matching entry in
 * Managers.FriendsData.dicFriendData, then sends a message and a gift request for that user.
 * SetData must run before the first Update or click, because both read friendData. After that,
 * Update keeps each button's enabled state matched to its flag, so clearing a flag greys out the
 * button on the next frame.
 */
using UnityEngine;

public class PesterItem : MonoBehaviour {

	public UITexture		texImage;
	public UILabel			labelFamilyName;
	public UIImageButton	btnPesterTiara;
	public UIImageButton	btnPesterRuby;
	public UIEventListener	listenerPesterTiara;
	public UIEventListener	listenerPesterRuby;
	FriendData				friendData;

	void Start()
	{
		listenerPesterTiara.onClick = OnClickTiara;
		listenerPesterRuby.onClick = OnClickRuby;
	}
	
	void Update()
	{
		// Comparing first means SetBtnEnable runs only when the button and the flag disagree, not
		// every frame.
		if(btnPesterTiara.isEnabled != friendData.bPesterTiara)
			UIManager.SetBtnEnable(btnPesterTiara, friendData.bPesterTiara);

		if(btnPesterRuby.isEnabled != friendData.bPesterRuby)
			UIManager.SetBtnEnable(btnPesterRuby, friendData.bPesterRuby);
	}
	
	void OnClickTiara( GameObject o )
	{		
		string szContext = string.Empty;
		// friendType 1 picks a different prompt than every other type; the chosen format gets the
		// family name as {0}.
		if(friendData.friendType == 1)
			szContext = StringDefine.Get(15023);
		else
			szContext = StringDefine.Get(15059);
		
		NGMessageBox.Inst.Open(  string.Empty, string.Format(szContext, friendData.familyName), NGMessageBox.eMessageBoxType.okeycancel, delegate(NGMessageBox.eMessageBoxType param)
		{
			if(param == NGMessageBox.eMessageBoxType.okey)
			{
				friendData.bPesterTiara = false;
				// The dictionary entry is cleared as well as the row's own copy, so the shared
				// friend list shows the request as used too.
				Managers.FriendsData.dicFriendData[friendData.szUserID].bPesterTiara = false;
				KakaoManager.Instance.CallSendMessage(friendData.szUserID, string.Format(StringDefine.Get(15025),Managers.FamilyData.szName), 1);
				Managers.Packet.sendGiftRequest(friendData.szUserID, 7);
			}
		});
	}
	
	void OnClickRuby( GameObject o )
	{
		string szContext = string.Empty;
		if(friendData.friendType == 1)
			szContext = StringDefine.Get(15024);
		else
			szContext = StringDefine.Get(15060);
		
		NGMessageBox.Inst.Open(  string.Empty, string.Format(szContext, friendData.familyName), NGMessageBox.eMessageBoxType.okeycancel, delegate(NGMessageBox.eMessageBoxType param)
		{
			if(param == NGMessageBox.eMessageBoxType.okey)
			{
				friendData.bPesterRuby = false;
				Managers.FriendsData.dicFriendData[friendData.szUserID].bPesterRuby = false;
				KakaoManager.Instance.CallSendMessage(friendData.szUserID, string.Format(StringDefine.Get(15026),Managers.FamilyData.szName), 2);
				Managers.Packet.sendGiftRequest(friendData.szUserID, 6);
			}
		});
	}
	
	public void SetData( FriendData fd )
	{
		friendData = fd;
        transform.parent.parent.localPosition = new Vector3(transform.parent.parent.localPosition.x, transform.parent.parent.localPosition.y-1, transform.parent.parent.localPosition.z);
        transform.parent.parent.localPosition = new Vector3(transform.parent.parent.localPosition.x, transform.parent.parent.localPosition.y + 1, transform.parent.parent.localPosition.z);
        gameObject.name = "Item " + friendData.familyName;

		// 카카오톡 프로필이 열려있으면 로딩하고
		if(KakaoManager.Instance.dicProfileImg.ContainsKey(friendData.szUserID))
		{
			// A cached picture is shown at once; otherwise the placeholder stays until the
			// callback loads the picture for the user ID it reports.
			texImage.mainTexture = KakaoManager.Instance.GetProfileImg(friendData.szUserID);
		}
		else	
		{
			// 일단 구멍 이미지로 넣어 놓고~ 새로 가지고 온다.
			texImage.mainTexture = KakaoManager.Instance.tempImg;
			KakaoManager.Instance.GetProfileImg(friendData.szUserID,
				delegate(string param )
				{	
					texImage.mainTexture = KakaoManager.Instance.GetProfileImg(param);
				});
		}
		
		gameObject.SetActive(true);
		labelFamilyName.text = friendData.familyName;
		// Setting the buttons here makes the row correct before its first Update.
		UIManager.SetBtnEnable(btnPesterTiara, friendData.bPesterTiara);
		UIManager.SetBtnEnable(btnPesterRuby, friendData.bPesterRuby);
	}

}
