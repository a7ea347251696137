/*
 * Forwards every NGUI hover, press, click and double-click message to a delegate as a Trigger
 * value, with no filtering, so one handler can react to all of them.
 */
using UnityEngine;

/// <summary>
/// Sends every button event to a delegate with the kind of event.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button DelegateEx")]
public class UIButtonDelegateEx : UnityEngine.MonoBehaviour
{
	public ButtonDelegate buttonDelegate = null;
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	public delegate void ButtonDelegate( Trigger tri );

	bool mStarted = false;
	bool mHighlighted = false;

  	void Start () { mStarted = true; }
		
	void OnEnable () {  if (mStarted && mHighlighted)	OnHover(UICamera.IsHighlighted(gameObject)); }
	   
	void OnHover (bool isOver)
	{
		if (enabled)
		{
			// Each hover change sends exactly one of OnMouseOver or OnMouseOut.
			if (isOver) Send( Trigger.OnMouseOver);
			else Send( Trigger.OnMouseOut);
			mHighlighted = isOver;
		}
	}
	
	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			// Both edges of a press are sent: OnPress on down and OnRelease on up.
			if (isPressed) Send(Trigger.OnPress);
			else Send( Trigger.OnRelease);
		}
	}
	
	void OnClick ()
	{
		if (enabled)	Send( Trigger.OnClick );
	}	

	void OnDoubleClick ()
	{
		if (enabled)	Send( Trigger.OnDoubleClick );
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
	 
	void Send(Trigger tri)
	{
		if (buttonDelegate != null) 
		{
			buttonDelegate( tri );
		}
	}
}
