using UnityEngine;

/// <summary>
/// 집 카메라: the zoom step (eHouseZoomState).
/// </summary>
public class GameHouseCamera : MonoBehaviour
{
	public byte byZoom = (byte)eHouseZoomState.Normal;
	public bool bSmooth;

	public void HouseZoom(byte byState, bool bSmoothMove)
	{
		byZoom = byState;
		bSmooth = bSmoothMove;
	}
}
