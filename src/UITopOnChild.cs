using UnityEngine;

/// <summary>
/// 순위 목록의 내 줄 표시: kept at the top or bottom of the list.
/// </summary>
public class UITopOnChild : MonoBehaviour
{
	public Vector3 vTarget;
	public bool bTop;

	public void TopOn(Vector3 vPos)
	{
		vTarget = vPos;
		bTop = true;
		transform.position = vPos;
	}

	public void BottomOn(Vector3 vPos)
	{
		vTarget = vPos;
		bTop = false;
		transform.position = vPos;
	}
}
