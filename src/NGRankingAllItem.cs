using UnityEngine;

/// <summary>
/// Fills one ranking row: the zero-based index becomes the shown rank and the object name, the
/// cached or placeholder profile image is shown, the score is formatted and the message button is
/// disabled on the player's own row.
/// </summary>
public class NGRankingAllItem : MonoBehaviour
{
	public UILabel labelRank ;
	public UITexture texImage ;
	public UILabel labelScore;
	public UIImageButton btnMessage;
	public UIEventListener listenerMessage;

	int index ;
	FriendData friendData ;
	bool btnEnable = true;

	// Use this for initialization
	void Start()
	{
		listenerMessage.onClick = OnClickMessage;
		
	}

	void OnClickMessage(GameObject o)
	{
		Managers.Audio.PushButtonSnd();
	}

	public void SetData(int idx, FriendData fd)
	{
		index = idx+1 ;
		friendData = fd ;
		
		name = "Item " + index ;
		labelRank.text = index.ToString() ;
		
		if(KakaoManager.Instance.dicProfileImg.ContainsKey(friendData.szUserID))
			texImage.mainTexture = KakaoManager.Instance.GetProfileImg(friendData.szUserID) ;
		else
		{
			texImage.mainTexture = KakaoManager.Instance.tempImg;
			// The callback receives the user id and reads the image from the cache once it has
			// loaded.
			KakaoManager.Instance.GetProfileImg(friendData.szUserID, param=> {texImage.mainTexture = KakaoManager.Instance.GetProfileImg(param);});
		}
   
		gameObject.SetActive(true) ;
		
		// Adds group separators and shows at least one digit: 1234567 becomes "1,234,567" and 0
		// becomes "0".
		labelScore.text = string.Format("{0:###,###,##0}", fd.dwAccrueScore);
		
		
		btnEnable = !IsMyData(friendData.szUserID);
		UIManager.SetBtnEnable(btnMessage, btnEnable);
	}
	
	public static bool IsMyData(string sid)
	{
		return Managers.FamilyData.Userid == sid ;
	}

}
