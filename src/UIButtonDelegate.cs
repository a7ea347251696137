/*
 * Listens for NGUI's hover, press, click and double-click messages. It calls a delegate with this
 * GameObject only for the event kind chosen in trigger.
 */
using UnityEngine;

/// <summary>
/// Sends the chosen button event to a delegate with the button's GameObject.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Delegate")]
public class UIButtonDelegate : UnityEngine.MonoBehaviour
{
	public ButtonDelegate buttonDelegate = null;
	
	public delegate void ButtonDelegate(GameObject obj) ;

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
	/// Re-enabling after Start re-sends the current hover state if the button was highlighted, so a
	/// mouse-out that happened while disabled is still reported.
	/// </summary>
	void OnEnable () {  if (mStarted && mHighlighted)	OnHover(UICamera.IsHighlighted(gameObject)); }
	   
	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if (((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send( );
			 // The highlight is recorded only while enabled, and OnEnable relies on it.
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

	public void SetInputDelegate(ButtonDelegate del)
	{
		// Set replaces all handlers, while Add and Remove combine with them.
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
			buttonDelegate( gameObject );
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
