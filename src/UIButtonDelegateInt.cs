/*
 * Listens for NGUI's hover, press, click and double-click messages. Only for the event chosen in
 * trigger, it calls a delegate with the stored integer param, so several buttons can share one
 * handler and still tell themselves apart.
 */
using UnityEngine;

/// <summary>
/// Sends the chosen button event to a delegate with an integer parameter.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button DelegateInt")]
public class UIButtonDelegateInt : UnityEngine.MonoBehaviour
{
	public ButtonDelegate buttonDelegate = null;
	/// <summary>
	/// The value every handler receives, editable in the Inspector or set by SetInputDelegate.
	/// </summary>
	public int param; 
	
	public delegate void ButtonDelegate(int param) ;

	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}
	
	public Trigger trigger = Trigger.OnClick;
	
	bool mStarted = false;
	bool mHighlighted = false;
	
  	void Start () { mStarted = true; }
		
	/// <summary>
	/// Re-enabling after Start re-sends the hover state if the button was highlighted.
	/// </summary>
	void OnEnable () {  if (mStarted && mHighlighted)	OnHover(UICamera.IsHighlighted(gameObject)); }
	   
	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if (((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send( );
			mHighlighted = isOver;
		}
	}
	
	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if ((isPressed && trigger == Trigger.OnPress) ||
			    (!isPressed && trigger == Trigger.OnRelease)) 
				Send(); 
		}
	}
	
	void OnClick ()
	{
		if (enabled)
		{
			if (trigger == Trigger.OnClick)
			{
				Send( );
			}
		}
	}	
	
	void OnDoubleClick ()
	{
		if (enabled)
		{
			if (trigger == Trigger.OnDoubleClick)
			{
				Send( );
			}
		}
	}
	
	public void SetInputDelegate(ButtonDelegate del, int _Param)
	{
		// Only Set stores a new param, so handlers added later receive the same value.
		param = _Param;
		buttonDelegate = del;
	} 
	
	public void AddInputDelegate(ButtonDelegate del)
	{
		buttonDelegate += del;
	}
	
	public void RemoveInputDelegate(ButtonDelegate del)
	{
		buttonDelegate -= del;
	}
	
	void Send()
	{
		if (buttonDelegate != null) 
		{
			buttonDelegate(param);
		}
	}
	
	/// <summary>
	/// Calls the handlers directly, ignoring trigger and enabled.
	/// </summary>
	public void ExecuteDelegate()
	{
		Send();
	}
}
