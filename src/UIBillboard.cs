/*
 * Each frame copies the target camera's forward direction onto this object so both face the same
 * way; nothing happens while target is null.
 */
using UnityEngine;

public class UIBillboard : MonoBehaviour {
	public Camera target;
	
	void Update () {
		if( target != null )
		{
			if( gameObject.transform.forward != target.transform.forward )
				gameObject.transform.forward = target.transform.forward;
		}
	}
}
