/*
 * Shows or hides the assigned target from click handlers and ignores a missing target.
 */
using UnityEngine;

public class ClickActive : MonoBehaviour {
	public GameObject target;
	
	public void OnClickActive(){
		if (target)  target.SetActive(true);	
	}
	public void OnClickDeactive(){
		if (target)  target.SetActive(false);	
	}
}
