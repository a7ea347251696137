/*
 * Fills one ranking row from a FriendData and turns its four buttons into requests sent through
 * Managers.Packet. SetData must run before any click, because every handler reads friendData.
 * Start wires the listeners to the handlers. A tiara click stamps btnTiaraClickTime and disables
 * the button, and Update re-enables it five seconds later. SetData decides each button's state
 * using the btnEnable field as scratch, resetting it to true after each button.
 */
using NSPacketStruct;
using NSPlayFabAPI;
using UnityEngine;

public class NGRankingItem : MonoBehaviour
{
	public UILabel		labelRank;
	public UITexture    texImage;
	public UILabel		labelFamilyName;
	public UILabel		labelGrade;
	public UILabel		labelScore;

    public GameObject   tiaraOnObj;
    public GameObject   tiaraOffObj;

    public UIImageButton btnTiara;
    public UIImageButton btnBestFriend;
    public UIImageButton btnFriendRoom;
    public UIImageButton btnMessage;
    public UIEventListener listenerTiara;
    public UIEventListener listenerBestFriend;
    public UIEventListener listenerFriendRoom;
    public UIEventListener listenerMessage;

    /// <summary>
    /// One-based rank set by SetData; idx 0 becomes rank 1 and the object name "Item 1".
    /// </summary>
    private int index = 0;

    private FriendData			friendData = null;

    /// <summary>
    /// Zero means no re-enable is pending, so Update leaves a button that SetData disabled
    /// untouched.
    /// </summary>
    private float btnTiaraClickTime = 0f;

    /// <summary>
    /// Must be true when each button section of SetData starts; a leftover false would wrongly
    /// disable the next button.
    /// </summary>
    private bool btnEnable = true;

    void Start()
    {
        listenerTiara.onClick 		= OnClickTiara;
        listenerBestFriend.onClick 	= OnClickBestFriend;
        listenerFriendRoom.onClick 	= OnClickFriendRoom;
        listenerMessage.onClick 	= OnClickMessage;
    }

    void Update()
    {
        // The tiara button stays off for 5 seconds after a send: clicked at 12.0s, it comes back
        // on the first frame after 17.0s. One that SetData turned off stays off.
        if (!btnTiara.isEnabled && btnTiaraClickTime > 0f)
        {
            if (Time.time > btnTiaraClickTime + 5f)
            {
                UIManager.SetBtnEnable(btnTiara, true);
                btnTiaraClickTime = 0f;
            }
        }
    }

    private void OnClickTiara(GameObject o)
	{
        Managers.Audio.PushButtonSnd();
        // On the player's own row the click toggles byTiaraFlag and sends the new value. On
        // another row it asks for confirmation and then sends a tiara to that user.
        if (IsMyData(friendData.szUserID))
        {
            //내 랭킹의 경우는 byTiaraFlag 값 토글
            if(friendData.byTiaraFlag == 0)
            {
                friendData.byTiaraFlag = 1;
            }
            else
            {
                friendData.byTiaraFlag = 0;
                // Turning the flag off while bBlockMsg is set asks first. The flag is already 0,
                // so cancel puts it back to 1. The return skips the time stamp, the disable and
                // the icon update below, so OK flips the icons itself.
                if (friendData.bBlockMsg)
                {
                    NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(20051), NGMessageBox.eMessageBoxType.okeycancel, (param) =>
                    {
                        if (param == NGMessageBox.eMessageBoxType.okey)
                        {
                            Managers.Packet.sendTiaraFlag(0);
                            tiaraOnObj.SetActive(true);
                            tiaraOffObj.SetActive(false);
                        }
                        else
                        {
                            friendData.byTiaraFlag = 1;
                        }
                    });
                    // 끄기는 고른 뒤에 보낸다.
                    return;
                }
            }
            btnTiaraClickTime = Time.time;
            UIManager.SetBtnEnable(btnTiara, false);
            Managers.Packet.sendTiaraFlag(friendData.byTiaraFlag);
        }
        else
        {
            // friendType 1 uses text 15014; any other value uses 200210.
            NGMessageBox.Inst.Open(string.Empty, string.Format(StringDefine.Get((friendData.friendType == 1 ? 15014 : 200210)), friendData.familyName), NGMessageBox.eMessageBoxType.okeycancel, (param) =>
            {
                if (param == NGMessageBox.eMessageBoxType.okey)
                {
                    btnTiaraClickTime = Time.time;
                    UIManager.SetBtnEnable(btnTiara, false);
                    Managers.Packet.sendSendTiara(friendData.szUserID);
                }
            });
        }

        // Icons follow the flag right away, even while the other-user confirmation is still open;
        // flag 1 shows tiaraOffObj.
        if (friendData.byTiaraFlag == 1)
        {
            tiaraOnObj.SetActive(false);
            tiaraOffObj.SetActive(true);
        }
        else
        {
            tiaraOnObj.SetActive(true);
            tiaraOffObj.SetActive(false);
        }
    }

    private void OnClickBestFriend(GameObject o)
    {
        Managers.Audio.PushButtonSnd();
        //베스트 프랜드도 마버 리스트에 의존하지 않고 낙장이 가능하다
        //친구가 아니면 요청, 친구면 낙장. 이다.
        if (friendData.sendBF)
        {
            //낙장
            NGMessageBox.Inst.Open(string.Empty, string.Format(StringDefine.Get(15015), friendData.familyName), NGMessageBox.eMessageBoxType.okey, (param) =>
            {
                // sendBF is read again when OK is pressed, so the packet matches the state at that
                // moment rather than at the click. The same holds in the other branch.
                if (param == NGMessageBox.eMessageBoxType.okey)
                {
                    if (friendData.sendBF)
                        Managers.Packet.sendRemoveBF(friendData.szUserID);
                    else
                        Managers.Packet.sendAddBF(friendData.szUserID);
                }
            });
        }
        else
        {
            //요청
            NGMessageBox.Inst.Open(string.Empty, string.Format(StringDefine.Get(15002), friendData.familyName), NGMessageBox.eMessageBoxType.okey, (param) =>
            {
                if (param == NGMessageBox.eMessageBoxType.okey)
                {
                    if (friendData.sendBF)
                        Managers.Packet.sendRemoveBF(friendData.szUserID);
                    else
                        Managers.Packet.sendAddBF(friendData.szUserID);
                }
            });
        }
    }

    private void OnClickFriendRoom(GameObject o)
    {
        Managers.Audio.PushButtonSnd();
        NGMessageBox.Inst.Open("", string.Format(StringDefine.Get(15000), friendData.familyName), NGMessageBox.eMessageBoxType.okeycancel, (param) =>
        {
            if (param == NGMessageBox.eMessageBoxType.okey)
            {
                // Stored before the visit is sent; SetData disables the friend room button on the
                // row whose id matches.
                NGRanking.szVisitButtonID = friendData.szUserID;
                Managers.Packet.sendFriendVisit(friendData.szUserID);
            }
        });
    }

    private void OnClickMessage(GameObject o)
    {
        Managers.Audio.PushButtonSnd();
        UIManager.Inst.ngMailSend.Write(friendData.familyName, friendData.szUserID, string.Empty);
    }

    public void SetData(int idx, FriendData fd)
	{
        index = idx + 1;
		friendData = fd;

        name = "Item " + index;
        // 순위
        labelRank.text = index.ToString();

        // A cached image is used directly. Otherwise tempImg is shown until the callback swaps in
        // the image fetched for the id it returns.
        if (KakaoManager.Instance.dicProfileImg.ContainsKey(friendData.szUserID))
        {
            texImage.mainTexture = KakaoManager.Instance.GetProfileImg(friendData.szUserID);
        }
        else
        {
            texImage.mainTexture = KakaoManager.Instance.tempImg;
            KakaoManager.Instance.GetProfileImg(friendData.szUserID, (param) =>
                {
                    texImage.mainTexture = KakaoManager.Instance.GetProfileImg(param);
                });
        }

        // The score is formatted with group separators: 1234567 shows as 1,234,567, and 0 shows as
        // 0 because the last digit is 0.
        gameObject.SetActive(true);
		// 이름
		labelFamilyName.text = friendData.familyName;

        // 레벨
        labelGrade.text = friendData.szGrade;

        // 점수
        labelScore.text = string.Format("{0:###,###,##0}", friendData.dwWeeklyScore);


        //send tiara 버튼 상태
        if (friendData.bSendTiara)
        {
            // The tiara button is disabled if one was already sent to this row, or if this is
            // another user's row with flag 1.
            btnEnable = false;
        }

        //나에게 보낸 티아라가 있냐
        if(!IsMyData(friendData.szUserID) && friendData.byTiaraFlag == 1)
        {
            btnEnable = false;
        }
        //티아라 버튼 이미지
        if (friendData.byTiaraFlag == 1)
        {
            tiaraOnObj.SetActive(false);
            tiaraOffObj.SetActive(true);
        }
        else
        {
            tiaraOnObj.SetActive(true);
            tiaraOffObj.SetActive(false);
        }
        UIManager.SetBtnEnable(btnTiara, btnEnable);
        btnEnable = true;

        //베프
        btnEnable = !IsMyData(friendData.szUserID);
        // Best friend and message are disabled only on the player's own row.
        UIManager.SetBtnEnable(btnBestFriend, btnEnable);
        btnEnable = true;

        //친구방
        if (friendData.szUserID == NGRanking.szVisitButtonID || IsMyData(friendData.szUserID))
        {
            // Friend room is disabled on the player's own row, on the row last chosen for a visit,
            // and in ending mode.
            btnEnable = false;
        }
        //그로킹 일때는 친구방 이동 불가
        if (Managers.FamilyData.bEndingMode)
        {
            btnEnable = false;
        }
        UIManager.SetBtnEnable(btnFriendRoom, btnEnable);
        btnEnable = true;

        //메세지
        btnEnable = !IsMyData(friendData.szUserID);
        UIManager.SetBtnEnable(btnMessage, btnEnable);
        btnEnable = true;
    }

    //나
    public static bool IsMyData(string sid)
    {
        // A row is the player's own when its id equals the logged-in Userid.
        return Managers.FamilyData.Userid == sid;
    }
}
