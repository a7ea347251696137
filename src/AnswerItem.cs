/*
 * Holds one answer's button and label for other scripts to fill.
 */
using UnityEngine;

public class AnswerItem : MonoBehaviour {
	public UIButton Button;
	public UILabel Text; 
}
