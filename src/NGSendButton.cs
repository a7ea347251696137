/*
 * Backs the buttons shown for a selected character in the GameRoom or GameHouse state: the toggle
 * sets whether the character repeats its animation, release clears the selection, send removes an
 * invited character, and room either visits the owner's room or swaps to one's own album
 * character. ShowButton opens the panel so the toggle shows the character's value without firing
 * funcActive.
 */
using UnityEngine;

public class NGSendButton : MonoBehaviour
{
	public UIToggle toggle_Active;
	public GameObject bt_Release;
	public GameObject bt_Send;
	public GameObject bt_Room;

	EntityMyself			player;

	void Awake()
	{
		EventDelegate.Set(toggle_Active.onChange, funcActive);
		UIEventListener.Get(bt_Release).onClick = funcRelease;
		UIEventListener.Get(bt_Send).onClick = funcSend;
		UIEventListener.Get(bt_Room).onClick = funcRoom;
	}

	public void funcActive()
	{
		if (Managers.Procedure.CurrentState.name == "GameRoom")
		{
			EntityMyself player = GameRoom.Inst.GetSelectPlayer();
			if (player != null)
			{
				player.AniRepeat = UIToggle.current.value;
				// 손님의 반복 연출은 서버의 손님 목록에 남긴다.
				Vector3 pos = player.entityGO.transform.localPosition;
				Managers.FamilyData.child.roomInvite.UpdateInvitedAniRepeat(player.m_nInviteNum, pos.x, pos.z, player.AniRepeat);
			}
		}
		else if (Managers.Procedure.CurrentState.name == "GameHouse")
		{
			EntityMyself player = GameHouse.Inst.GetSelectPlayer();
			if (player != null)
				player.AniRepeat = UIToggle.current.value;
		}
	}

	public void funcRelease(GameObject obj)
	{
		if (Managers.Procedure.CurrentState.name == "GameRoom")
		{
			GameRoom.Inst.SetSelectPlayer(null);
		}
		else if (Managers.Procedure.CurrentState.name == "GameHouse")
		{
            GameHouse.Inst.SetSelectPlayer(null);
		}
	}

	public void funcSend(GameObject obj)
	{
		// During the common tutorial removal skips the confirmation, and with nobody selected the
		// tutorial ends instead.
		if (Managers.FamilyData.bCommonTutorial)
		{
			
			player = GameRoom.Inst.GetSelectPlayer();
			
			if (player != null)
			{
				GameRoom.Inst.SetSelectPlayer(null);
				// The invite number is read before DelInviteChar so the invite list entry can
				// still be deleted.
				int no = player.m_nInviteNum;
				EntityMgr.Instance.DelInviteChar(player);
				Managers.FamilyData.child.roomInvite.DeleteInvitedDaughter(no);
				
			}
			else
				UIManager.Inst.ngTutorial.CommonTutorialEnd();

			return;
		}

		NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(1432), NGMessageBox.eMessageBoxType.okeycancel, (NGMessageBox.eMessageBoxType param) =>
		{
			if (param == NGMessageBox.eMessageBoxType.okey)
			{
				if (GameRoom.Inst != null)
				{
					player = GameRoom.Inst.GetSelectPlayer();
					
					if (player == null)	return;
					
					GameRoom.Inst.SetSelectPlayer(null);
					int no = player.m_nInviteNum;
					EntityMgr.Instance.DelInviteChar(player);
					Managers.FamilyData.child.roomInvite.DeleteInvitedDaughter(no);
				}
			}
		});
	}

	public void funcRoom(GameObject obj)
	{
		if (Managers.FamilyData.bEndingMode)
		{
			NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(1404), NGMessageBox.eMessageBoxType.okey);
			return;
		}

		EntityMyself player = null;

		if (Managers.Procedure.CurrentStateType == typeof(GameRoom))
		{
			player = GameRoom.Inst.GetSelectPlayer();

			if (player == null) return;

			// Another user's character sends a friend visit; one's own character is swapped in the
			// album, and the selection is cleared before either request.
			if (Managers.FamilyData.Userid != player.m_strAccount)
			{
				string account = player.m_strAccount;
				GameRoom.Inst.SetSelectPlayer(null);
				Managers.Packet.sendFriendVisit(account);
			}
			else
			{
				string name = player.m_strName;
				GameRoom.Inst.SetSelectPlayer(null);
				Managers.Packet.SendSwapAlbumCharacter(name);
				UIManager.Inst.ngAlbum.GameAlbum();
			}
		}
	}
	public void EscClose()
	{
		funcRelease(null);
	}

	public void ShowButton(bool bShow, bool bAniRepeat)
	{
		gameObject.SetActive(bShow);
		UIManager.Inst.SetEscClose(UIManager.NGType.SendButton, bShow, EscClose);
		// Handlers are detached while the value is set so opening the panel does not run
		// funcActive and write the flag back.
		toggle_Active.onChange.Clear();

		toggle_Active.value = bAniRepeat;
		EventDelegate.Set(toggle_Active.onChange, funcActive);

	}
}
