using UnityEngine;

/// <summary>
/// 플랫폼 프로필: a user as the sign-in SDK knows them.
/// </summary>
public class KakaoProfile
{
	public string szUserID;
	public string szKakaoProfileName;
	public string szImgUrl;
	public string familyName = string.Empty;
	public bool bBlockMsg;
	public bool bMessageAllowed;

	public KakaoProfile(string szUserID, string szKakaoProfileName, string szImgUrl, bool bBlockMsg, bool bMessageAllowed)
	{
		this.szUserID = szUserID;
		this.szKakaoProfileName = szKakaoProfileName;
		this.szImgUrl = szImgUrl;
		this.bBlockMsg = bBlockMsg;
		this.bMessageAllowed = bMessageAllowed;
	}
}
