/*
 * Tweens a colour on whichever of an NGUI widget, tk2d sprite, light or renderer material the
 * object has, writing to every one that is found.
 */
using UnityEngine;

/// <summary>
/// Tween the object's color.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Color Ex")]
public class TweenColorEx : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	
	Transform trans;
	UIWidget widget;
	tk2dSprite sprite;
	Material mat;
	Light lt;
	
	public Color color
	{
		get
		{
			// Reads in the order widget, sprite, light, material, and falls back to black.
			if (widget != null) return widget.color;
			if (sprite != null) return sprite.color;
			if (lt != null) return lt.color;
			if (mat != null) return mat.color;
			return Color.black;
		}
		set
		{
			if (widget != null)
				widget.color = value;
			
			if (sprite != null)
				sprite.color = value;
	
			if (mat != null) mat.color = value;
			
			if (lt != null)
			{
				lt.color = value;
				// The light is switched off when r+g+b is 0.01 or less.
				lt.enabled = (value.r + value.g + value.b) > 0.01f;
			}
		}
	}
	
	void Awake ()
	{
		widget = GetComponentInChildren<UIWidget>();
		sprite = GetComponent<tk2dSprite>();
		Renderer ren = GetComponent<Renderer>();
		if (ren != null) mat = ren.material;
		lt = GetComponent<Light>();
	}
	
	protected override void OnUpdate (float factor, bool isFinished) { color = Color.Lerp(from, to, factor); }

	/// <summary>
	/// Tween the value.
	/// </summary>
	
	static public TweenColorEx Begin (GameObject go, float duration, Color color)
	{
		TweenColorEx comp =	 UITweener.Begin<TweenColorEx>(go, duration);
		// Starts from the current colour. A duration of zero or less jumps straight to the end and
		// disables the tween.
		comp.from = comp.color;
		comp.to = color;
		
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
