/*
 * House-view menu. OnMenu1 leaves through ZoneChange(2, 0) and stops the player's movement; in a
 * friend's room it also sends a visit packet with the owner's account. OnMenu2 and OnMenu3 step
 * zoomState by one within ZoomInDeep to ZoomOut and pass it to the house camera, and enabling the
 * menu resets it to Normal.
 */
using UnityEngine;

public class NGHouseMenu : MonoBehaviour
{
	private eHouseZoomState zoomState = eHouseZoomState.Normal;

	private void OnEnable()
	{
		this.zoomState = eHouseZoomState.Normal;
	}

	public void OnMenu1()
	{
		if (!Managers.Packet.ConnectedSocket())
		{
			return;
		}
		if (Managers.FriendRoomData.bIsFrienRoom)
		{
			Managers.Procedure.ZoneChange(2, 0);
			if (Managers.FriendRoomData.friendMyself != null)
			{
				Managers.FriendRoomData.friendMyself.StopMove();
			}
			if (Managers.FriendRoomData.data != null)
			{
				Managers.Packet.sendFriendVisit(Managers.FriendRoomData.data.strAccount);
			}
		}
		else
		{
			if (UIManager.Inst.ngRoomInput)
			{
				UIManager.Inst.ngRoomInput.gameObject.SetActive(true);
			}
			Managers.Procedure.ZoneChange(2, 0);
			EntityMyself entityMySelf = EntityMgr.Instance.GetEntityMySelf();
			if (entityMySelf != null)
			{
				entityMySelf.StopMove();
			}
		}
	}

	public void OnMenu2()
	{
		Managers.Audio.PushButtonSnd();
		int nZoomState = (int)this.zoomState;
		// Plus one moves toward ZoomOut, the clamp's upper bound, so repeated presses stop there
		// and resend the same state. The camera gets false here and true for the minus-one step.
		nZoomState = Mathf.Clamp(nZoomState + 1, (int)eHouseZoomState.ZoomInDeep, (int)eHouseZoomState.ZoomOut);
		this.zoomState = (eHouseZoomState)nZoomState;
		if (GameHouse.Inst.GetGameHouseCamera() != null)
		{
			GameHouse.Inst.GetGameHouseCamera().HouseZoom((byte)this.zoomState, false);
		}
	}

	public void OnMenu3()
	{
		Managers.Audio.PushButtonSnd();
		int nZoomState = (int)this.zoomState;
		// Minus one moves toward ZoomInDeep and stops at that lower bound.
		nZoomState = Mathf.Clamp(nZoomState - 1, (int)eHouseZoomState.ZoomInDeep, (int)eHouseZoomState.ZoomOut);
		this.zoomState = (eHouseZoomState)nZoomState;
		if (GameHouse.Inst.GetGameHouseCamera() != null)
		{
			GameHouse.Inst.GetGameHouseCamera().HouseZoom((byte)this.zoomState, true);
		}
	}

	public void OnMenu4()
	{
		Managers.Audio.PushButtonSnd();
	}
}
