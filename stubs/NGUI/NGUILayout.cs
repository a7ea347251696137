// Stand-in for the NGUI kit (3.x): tweens, grid, panel, scroll view, spring panel, sprite animation,
// drag and drop. Positions and values are kept; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Moves values over time in Update without drawing anything. UITweener turns unscaled or scaled
/// time into a factor, eases it and hands it to each subclass's OnUpdate, which writes alpha,
/// colour, scale, position or rotation. UIGrid places children by cell size. UIScrollView and
/// SpringPanel shift a panel's clip offset opposite to the movement of its object.
/// UIDragDropItem.HostDrag plays a whole drag and drop in one call.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }
	public static UITweener current;
	public Method method;
	public Style style;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor, mAmountPerDelta = 1000f, mStartTime = -1f;
	bool mStarted;

	public float amountPerDelta { get { if (duration == 0f) return 1000f; return Mathf.Abs(mAmountPerDelta) == 1000f || Mathf.Abs(mAmountPerDelta) != 1f / duration ? Math.Sign(mAmountPerDelta) * (1f / duration) : mAmountPerDelta; } }
	public int direction { get { return amountPerDelta < 0f ? -1 : 1; } }

	void Reset() { mStarted = false; }
	void Start() { Update(); }

	void Update()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? RealTime.time : Time.time;
		if (!mStarted) { mStarted = true; mStartTime = time + delay; }
		if (time < mStartTime) return;
		mAmountPerDelta = Math.Sign(mAmountPerDelta == 0f ? 1f : mAmountPerDelta) * (duration > 0f ? 1f / duration : 1000f);
		mFactor += mAmountPerDelta * delta;
		if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor); }
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (current == null)
			{
				current = this;
				EventDelegate.Execute(onFinished);
				if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
				current = null;
			}
		}
		else Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		// BounceIn and BounceOut fall through as linear in this stub, unlike NGUI, which applies a
		// bounce curve for them.
		if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
		else if (method == Method.EaseInOut) val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
	}

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
		Update();
	}
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}
	public void Toggle() { mAmountPerDelta = mFactor > 0f ? -amountPerDelta : Mathf.Abs(amountPerDelta); enabled = true; }

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	UIRect mRect;
	float mValue = 1f;
	UIRect Rect { get { if (mRect == null) mRect = GetComponent<UIRect>(); return mRect; } }
	/// <summary>The widget's alpha; without a widget the tween keeps the value itself.</summary>
	public float value { get { return Rect != null ? Rect.alpha : mValue; } set { if (Rect != null) Rect.alpha = value; else mValue = value; } }
	protected override void OnUpdate(float f, bool fin) { value = Mathf.Lerp(from, to, f); }
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha c = Begin<TweenAlpha>(go, duration);
		c.from = c.value; c.to = alpha;
		if (duration <= 0f) { c.Sample(1f, true); c.enabled = false; }
		return c;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	public Color value
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : Color.white; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}
	protected override void OnUpdate(float f, bool fin) { value = Color.Lerp(from, to, f); }
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor c = Begin<TweenColor>(go, duration);
		c.from = c.value; c.to = color;
		if (duration <= 0f) { c.Sample(1f, true); c.enabled = false; }
		return c;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f, bool fin) { value = from * (1f - f) + to * f; }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale c = Begin<TweenScale>(go, duration);
		c.from = c.value; c.to = scale;
		if (duration <= 0f) { c.Sample(1f, true); c.enabled = false; }
		return c;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public bool worldSpace;
	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}
	protected override void OnUpdate(float f, bool fin) { value = from * (1f - f) + to * f; }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition c = Begin<TweenPosition>(go, duration);
		c.from = c.value; c.to = pos;
		if (duration <= 0f) { c.Sample(1f, true); c.enabled = false; }
		return c;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
	protected override void OnUpdate(float f, bool fin) { value = Quaternion.Euler(from * (1f - f) + to * f); }
}

// ---- layout ----
public class UIDrawCall : MonoBehaviour
{
	public int renderQueue = 3000;
}

public class UIPanel : UIRect
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
	public static BetterList<UIPanel> list = new BetterList<UIPanel>();
	public int depth;
	public int startingRenderQueue = 3000;
	public int sortingOrder;
	public Clipping clipping;
	public Vector4 baseClipRegion = new Vector4(0, 0, 300, 200);
	[SerializeField] Vector2 mClipOffset;
	/// <summary>One draw call for the panel, at its starting render queue.</summary>
	public BetterList<UIDrawCall> drawCalls = new BetterList<UIDrawCall>();
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
	public Vector4 finalClipRegion { get { return new Vector4(baseClipRegion.x + mClipOffset.x, baseClipRegion.y + mClipOffset.y, baseClipRegion.z, baseClipRegion.w); } }
	public Vector3[] worldCorners
	{
		get
		{
			Vector4 r = finalClipRegion; float x0 = r.x - r.z / 2, x1 = r.x + r.z / 2, y0 = r.y - r.w / 2, y1 = r.y + r.w / 2;
			return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) }.Select(c => transform.TransformPoint(c)).ToArray();
		}
	}
	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
	void LateUpdate()
	{
		if (drawCalls.size == 0 && GetComponentsInChildren<UIWidget>().Length > 0)
			drawCalls.Add(new UIDrawCall { renderQueue = startingRenderQueue });
	}
	/// <summary>
	/// Empty in this stub, unlike NGUI, where Refresh rebuilds the panel's draw calls.
	/// </summary>
	public void Refresh() { }
	/// <summary>How far the bounds min..max must move to lie inside the clip region.</summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 r = finalClipRegion;
		float cx0 = r.x - r.z / 2, cx1 = r.x + r.z / 2, cy0 = r.y - r.w / 2, cy1 = r.y + r.w / 2;
		return new Vector3(Constrain(min.x, max.x, cx0, cx1), Constrain(min.y, max.y, cy0, cy1), 0f);
	}
	static float Constrain(float min, float max, float c0, float c1)
	{
		if (max - min > c1 - c0) return min > c0 ? c0 - min : max < c1 ? c1 - max : 0f;
		return min < c0 ? c0 - min : max > c1 ? c1 - max : 0f;
	}
}

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }
	public delegate void OnReposition();
	public Arrangement arrangement;
	public Sorting sorting;
	public int maxPerLine;
	public float cellWidth = 200f, cellHeight = 200f;
	public bool animateSmoothly, hideInactive = true, keepWithinPanel;
	public bool sorted { get { return sorting == Sorting.Alphabetic; } set { sorting = value ? Sorting.Alphabetic : Sorting.None; } }
	public OnReposition onReposition;
	public bool repositionNow;

	void Start() { Reposition(); }
	void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	public List<Transform> GetChildList()
	{
		var l = new List<Transform>();
		foreach (Transform t in transform) if (!hideInactive || t.gameObject.activeSelf) l.Add(t);
		if (sorting == Sorting.Alphabetic) l.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return l;
	}

	/// <summary>Places the children in rows or columns of the cell size, then fires onReposition.</summary>
	public virtual void Reposition()
	{
		// animateSmoothly and keepWithinPanel are ignored in this stub; NGUI springs the children
		// into place and keeps the grid inside its panel.
		int x = 0, y = 0;
		foreach (Transform t in GetChildList())
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, depth) : new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		onReposition?.Invoke();
	}
}

public class UITable : UIWidgetContainer
{
	public int columns;
	public bool hideInactive = true;
	public bool repositionNow;
	/// <summary>
	/// Empty in this stub, unlike NGUI, where Reposition lays the children out in table cells.
	/// </summary>
	public void Reposition() { }
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public delegate void OnDragFinished();
	public Movement movement = Movement.Horizontal;
	public bool disableDragIfFits;
	public Vector3 currentMomentum;
	public OnDragFinished onDragFinished;
	public UIProgressBar horizontalScrollBar;
	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }
	/// <summary>The widgets' bounds in the panel's space.</summary>
	public Bounds bounds
	{
		get
		{
			UIWidget[] ws = GetComponentsInChildren<UIWidget>();
			if (ws.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
			var b = new Bounds(transform.InverseTransformPoint(ws[0].transform.position), Vector3.zero);
			foreach (UIWidget w in ws) foreach (Vector3 c in w.worldCorners) b.Encapsulate(transform.InverseTransformPoint(c));
			return b;
		}
	}
	public void ResetPosition()
	{
		UIPanel p = panel;
		transform.localPosition = Vector3.zero;
		if (p != null) p.clipOffset = Vector2.zero;
		currentMomentum = Vector3.zero;
	}
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
	}
	/// <summary>
	/// SetDragAmount, UpdateScrollbars and Drag do nothing in this stub, unlike NGUI, where they
	/// move the content and update the scroll bars.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars) { }
	public void UpdateScrollbars() { }
	public void UpdateScrollbars(bool recalc) { }
	public void Drag() { }
	public void Press(bool pressed) { if (!pressed) onDragFinished?.Invoke(); }
}

/// <summary>Moves a panel's object to a target position over time, keeping the clip offset in step.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
	public static SpringPanel current;
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Vector3 before = transform.localPosition;
		float t = 1f - (float)Math.Exp(-strength * RealTime.deltaTime);
		Vector3 after = Vector3.Lerp(before, target, t);
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		transform.localPosition = after;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) { Vector3 off = after - before; p.clipOffset = new Vector2(p.clipOffset.x - off.x, p.clipOffset.y - off.y); }
		if (done)
		{
			enabled = false;
			if (onFinished != null) { current = this; onFinished(); current = null; }
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIDragDropItem : MonoBehaviour
{
	public enum Restriction { None, Horizontal, Vertical, PressAndHold }
	protected Transform mTrans;
	protected virtual void Start() { mTrans = transform; }
	protected virtual void OnDragDropStart() { }
	protected virtual void OnDragDropMove(Vector3 delta) { mTrans.localPosition += delta; }
	protected virtual void OnDragDropRelease(GameObject surface) { }
	/// <summary>Host: a drag of the item by delta, dropped on surface (none: on the item itself), which gets OnDrop as from the UI camera.</summary>
	public void HostDrag(Vector3 delta, GameObject surface)
	{
		if (mTrans == null) mTrans = transform;
		OnDragDropStart();
		OnDragDropMove(delta);
		OnDragDropRelease(surface);
		UICamera.Notify(surface ?? gameObject, "OnDrop", gameObject);
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected bool mLoop = true;
	protected UISprite mSprite;
	protected float mDelta;
	protected int mIndex;
	protected bool mActive = true;
	protected List<string> mSpriteNames = new List<string>();
	public int frames { get { return mSpriteNames.Count; } }
	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }
	public bool loop { get { return mLoop; } set { mLoop = value; } }
	public bool isPlaying { get { return mActive; } }

	protected virtual void Start() { RebuildSpriteList(); }
	protected virtual void Update()
	{
		if (!mActive || mSpriteNames.Count < 2 || mFPS <= 0) return;
		mDelta += RealTime.deltaTime;
		float rate = 1f / mFPS;
		while (rate < mDelta)
		{
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count) { mIndex = 0; mActive = mLoop; }
			if (mActive) mSprite.spriteName = mSpriteNames[mIndex];
		}
	}
	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite != null && mSprite.atlas != null)
			foreach (UISpriteData s in mSprite.atlas.spriteList)
				if (string.IsNullOrEmpty(mPrefix) || s.name.StartsWith(mPrefix)) mSpriteNames.Add(s.name);
		mSpriteNames.Sort();
	}
	public void Play() { mActive = true; }
	public void Pause() { mActive = false; }
	public void ResetToBeginning()
	{
		mActive = true; mIndex = 0;
		if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
	}
}
