/*
 * Keeps the object's world height tied to the UI camera's orthographic size, recomputing only when
 * that size changes. Anchor shifts the start height by the size's distance from 360, away from
 * zero. Rate scales the height in proportion to the size.
 */
using System;
using UnityEngine;

public class PositionStretch : MonoBehaviour
{
	float fSize;
	float fSign = 1;
	Vector3 origin = Vector3.zero;

	public enum Type : int
	{
		None = 0,
		Anchor = 1,
		Rate = 2,
	}
	
	public Type type = Type.None;
	
	void Start()
	{
		origin = transform.position;
		fSign = origin.y < 0 ? -1 : 1;
	}

	// Update is called once per frame
	void Update ()
	{
		if (type == Type.None)
			return;
		
		if (fSize != UIManager.Inst.uiCamera.cachedCamera.orthographicSize)
		{
			fSize = UIManager.Inst.uiCamera.cachedCamera.orthographicSize;
			
			if (type == Type.Anchor)
			{
				// For example, origin.y -200 with size 400 gives -200 + 40 × -1 = -240.
				transform.position = new Vector3(origin.x, origin.y + (fSize - 360) * fSign, origin.z);
			}
			else if (type == Type.Rate)
			{
				transform.position = new Vector3(origin.x, Mathf.Lerp(0, fSize*fSign, Mathf.Abs(origin.y)/360), origin.z);
			}
		}
	}

	public void SetPosition(Vector3 position)
	{
		origin = position;
		fSign = origin.y < 0 ? -1 : 1;
		// Zeroing fSize forces the next Update to reposition even if the camera size is unchanged.
		fSize = 0;
	}
}
