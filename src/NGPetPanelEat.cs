using UnityEngine;

/// <summary>
/// 펫 먹이 패널: the feeding state of the chosen pet, with the start button and a friend's help.
/// </summary>
public class NGPetPanelEat : MonoBehaviour
{
	public ePetState state = ePetState.Normal;
	[System.NonSerialized] public NGPet ngPet;
	[System.NonSerialized] public NGPetSNG ngPetSNG;
	public GameObject goStart;
	public GameObject goFriendEffect;
	public UITexture uiTextureFriend;
	public UILabel labelState;

	/// <summary>true shows the start button (where the pet can be placed, as for the position button), false the state.</summary>
	public void Init(bool bStart)
	{
		gameObject.SetActive(true);
		goStart.SetActive(bStart && UIManager.Inst.ngPetPanel.uiButtonPosition.isEnabled);
		labelState.gameObject.SetActive(!bStart);
	}

	public void SetState(ePetState petState, NGPet pet, NGPetSNG sng)
	{
		ngPet = pet;
		SetState(petState, sng);
	}

	public void SetState(ePetState petState, NGPetSNG sng)
	{
		// 고른 펫의 상태만: another pet's food coming due leaves the panel as it is.
		NGPet select = UIManager.Inst.ngPetPanel.ngPetSelect;
		if (select == null || select.wSlot != sng.sPetSlot) return;
		state = petState;
		ngPetSNG = sng;
		// 밖에 나간 펫: its state instead of the start button.
		goStart.SetActive(false);
		labelState.gameObject.SetActive(true);
		labelState.text = StringDefine.Get(14100 + (int)petState);
	}

	public void FriendCheckEffect()
	{
		goFriendEffect.SetActive(true);
	}

	/// <summary>도와준 친구의 사진.</summary>
	public void SetFriendTexture()
	{
		FriendData friend;
		if (Managers.FriendsData.dicAppFriendData.TryGetValue(Managers.FriendsData.curHelpFriendId, out friend))
			uiTextureFriend.mainTexture = TableHelper.GetProfileImgPrefer(friend.byPrefer);
	}
}
