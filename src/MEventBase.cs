/*
 * Activates or hides the panel and returns the requested state.
 */
using UnityEngine;
using GameTableStruct;
using UICommonEnumStruct;
using NGCommunication;

public class MEventBase : MonoBehaviour
{
	public virtual bool Show(bool bShow)
	{
		gameObject.SetActive( bShow );
		return bShow;
	}
}
