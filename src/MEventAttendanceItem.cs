/*
 * Holds the inspector references for one day cell of the attendance board.
 */
using UnityEngine;
using GameTableStruct;

public class MEventAttendanceItem : MonoBehaviour
{
	public UILabel labelDay;
	public UILabel labelName;
	public UISprite spriteItem;

	public UISprite spriteSuccess;
	public TweenAlpha tweenSuccessAlpha;
	public TweenScale tweenSuccessScale;
}
