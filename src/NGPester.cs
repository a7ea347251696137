/*
 * Shows a popup for asking one friend for either of two gifts. SetData stores the friend, sets
 * each button's collider from that friend's flags, registers Esc handling and shows the popup.
 * Each button asks for confirmation with text chosen by friend type; on OK the flag is cleared
 * locally and in Managers.FriendsData, a message is sent to the friend and a gift request packet
 * goes out with its own code.
 */
using UnityEngine;

public class NGPester : MonoBehaviour
{
	public UIButton btnPesterTiara;
	public UIButton btnPesterRuby;
	
	
	private FriendData friendData;
	
	public void OnClose()
	{
		gameObject.SetActive(false);
	}
	
	public void OnClickRuby()
	{
		string msg = string.Empty ;
		if(friendData.friendType == 1) msg = StringDefine.Get(15024);
		else msg = StringDefine.Get(15060);
					
		NGMessageBox.Inst.Open("", string.Format(msg, friendData.familyName), NGMessageBox.eMessageBoxType.okeycancel, param=>
		{ 
			if(param==NGMessageBox.eMessageBoxType.okey)
			{
				friendData.bPesterRuby = false ;
				SyncEnable(btnPesterRuby.gameObject, friendData.bPesterRuby) ;
				// Cleared in the shared friend list as well, so other views see the request as
				// used.
				Managers.FriendsData.dicFriendData[friendData.szUserID].bPesterRuby = false ;
	
				KakaoManager.Instance.CallSendMessage(friendData.szUserID, string.Format(StringDefine.Get(15026), Managers.FamilyData.szName), 2);
				
				Managers.Packet.sendGiftRequest(friendData.szUserID, 6) ;
			}
		});
	}
	
	public void OnClickTiara()
	{
		string msg = string.Empty ;
		if(friendData.friendType == 1) msg = StringDefine.Get(15023) ;
		else msg = StringDefine.Get(15059) ;
		
		NGMessageBox.Inst.Open("", string.Format(msg, friendData.familyName), NGMessageBox.eMessageBoxType.okeycancel, param=>
		{
			if(param==NGMessageBox.eMessageBoxType.okey)
			{
				friendData.bPesterTiara = false ;
				SyncEnable(btnPesterTiara.gameObject, friendData.bPesterTiara);
				Managers.FriendsData.dicFriendData[friendData.szUserID].bPesterTiara = false ;
	
				KakaoManager.Instance.CallSendMessage(friendData.szUserID, string.Format(StringDefine.Get(15025), Managers.FamilyData.szName), 1);
				
				Managers.Packet.sendGiftRequest(friendData.szUserID, 7) ;
			}
		});
	}
	
	public void EscClose()
	{
		OnClose();
	}
	
	public void SetData(FriendData fd)
	{
		friendData = fd ;
		
		SyncEnable(btnPesterTiara.gameObject, friendData.bPesterTiara);
		SyncEnable(btnPesterRuby.gameObject, friendData.bPesterRuby);
		UIManager.Inst.SetEscClose(UIManager.NGType.Pester, true, EscClose);
		gameObject.SetActive(true) ;
	}
	
	/// <summary>
	/// The parameter hides the component's own gameObject, so this acts on the button. Cycling it
	/// off and on runs its components' OnDisable and OnEnable so they pick up the new collider
	/// state.
	/// </summary>
	private void SyncEnable(GameObject gameObject, bool _enabled)
	{
		BoxCollider bc = gameObject.GetComponent<BoxCollider>();
		if(bc) bc.enabled = _enabled ;
		
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}
}
