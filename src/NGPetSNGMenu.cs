using UnityEngine;

/// <summary>
/// 펫 말풍선 메뉴: the menu beside a pet's feeding bubble.
/// </summary>
public class NGPetSNGMenu : MonoBehaviour
{
	public short sPetSlot;
	public ePetState menuState;
	public bool bFlyingPet;

	public void SetSlot(short sSlot)
	{
		sPetSlot = sSlot;
	}

	/// <summary>펫 위치 옆에 놓는다 (flying pets higher).</summary>
	public void SetPosition(Vector3 vParentPos, Vector3 vPetPos, bool bFlying)
	{
		bFlyingPet = bFlying;
		transform.position = vPetPos + new Vector3(0f, bFlying ? 1f : 0.5f, 0f);
		gameObject.SetActive(true);
	}

	public void SetMenuState(ePetState state)
	{
		menuState = state;
	}

	/// <summary>닫기: the bubble goes back to the state under the menu.</summary>
	public void funcClose()
	{
		gameObject.SetActive(false);
		NGPetSNG sng = EntityMgr.Instance.petContainer.GetPetSNG(sPetSlot);
		if (sng != null) sng.funcClose(gameObject);
	}
}
