using UnityEngine;

public enum Fade
{
	None,
	In,
	Out,
}

/// <summary>
/// IMGUI 창: a window placed by its anchor on the screen; subclasses draw its inside.
/// </summary>
public class UIWindow
{
	public bool active;
	public Fade fade;
	public int id;
	public Rect oriRc;
	public Rect rc;
	public WindowAnchor anchor;

	/// <summary>원래 크기를 화면에 맞춰 놓는다: Right keeps the gap to the right edge of 1280.</summary>
	public virtual void Rerect()
	{
		rc = oriRc;
		if (anchor == WindowAnchor.Right)
			rc.x = Screen.width - (1280 - oriRc.x);
		else if (anchor == WindowAnchor.Center)
			rc.x = (Screen.width - oriRc.width) / 2;
		else if (anchor == WindowAnchor.Fill)
			rc = new Rect(0, 0, Screen.width, Screen.height);
	}

	public void Draw()
	{
		if (active)
			GUI.Window(id, rc, SubDraw, string.Empty);
	}

	public virtual void SubDraw(int id)
	{
	}
}
