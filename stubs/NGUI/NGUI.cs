// Stand-in for the NGUI kit (3.x): widgets keep their values, clicks arrive through UICamera.Notify
// (UIEventListener, UIButton, UIToggle, UIButtonMessage and any OnClick method react), tweens advance in
// Update and fire onFinished, grids place their children. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Imitates NGUI's core classes without drawing anything. Widgets only hold their values.
/// UICamera.HostClick turns a host click into OnPress true, OnPress false and OnClick messages sent
/// with SendMessage, and UIEventListener, UIButton, UIToggle, UIButtonMessage and UIButtonActivate
/// answer those messages. Buttons, toggles and progress bars run their EventDelegate lists while a
/// static current field names the sender. Every enabled toggle sits in a static list, so switching
/// one on switches off the others in its group.
/// </summary>
public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer = new T[8];
	public int size;
	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }
	public void Add(T item) { if (size == buffer.Length) Array.Resize(ref buffer, size * 2); buffer[size++] = item; }
	public void Clear() { size = 0; }
	public bool Contains(T item) { return Array.IndexOf(buffer, item, 0, size) >= 0; }
	public bool Remove(T item)
	{
		int i = Array.IndexOf(buffer, item, 0, size);
		if (i < 0) return false;
		RemoveAt(i);
		return true;
	}
	public void RemoveAt(int i) { size--; Array.Copy(buffer, i + 1, buffer, i, size - i); buffer[size] = default(T); }
	public T[] ToArray() { return buffer.Take(size).ToArray(); }
	public IEnumerator<T> GetEnumerator() { for (int i = 0; i < size; i++) yield return buffer[i]; }
	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}

public static class RealTime
{
	public static float time { get { return Time.unscaledTime; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

[Serializable]
public class EventDelegate
{
	public delegate void Callback();
	public MonoBehaviour target;
	public string methodName;
	Callback m_callback;
	public bool oneShot;

	public EventDelegate() { }
	public EventDelegate(Callback call) { m_callback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public bool Execute()
	{
		if (m_callback != null) { m_callback(); return true; }
		if (target != null && !string.IsNullOrEmpty(methodName)) { Engine.Call(target, methodName, null, out bool found, true); return found; }
		return false;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray())
		{
			d.Execute();
			if (d.oneShot) list.Remove(d);
		}
	}
	public static EventDelegate Add(List<EventDelegate> list, Callback call) { return Add(list, call, false); }
	public static EventDelegate Add(List<EventDelegate> list, Callback call, bool oneShot)
	{
		var d = new EventDelegate(call) { oneShot = oneShot };
		list.Add(d);
		return d;
	}
	public static void Add(List<EventDelegate> list, EventDelegate d) { list.Add(d); }
	public static void Set(List<EventDelegate> list, Callback call) { list.Clear(); list.Add(new EventDelegate(call)); }
	public static void Set(List<EventDelegate> list, EventDelegate d) { list.Clear(); list.Add(d); }
	public static bool Remove(List<EventDelegate> list, Callback call) { return list.RemoveAll(d => d.m_callback == call) > 0; }
}

/// <summary>The UI camera: delivers the host's clicks as NGUI notifications.</summary>
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch { public GameObject current, pressed; public Vector2 pos, delta; public int clickCount; }
	public static UICamera current;
	public static GameObject hoveredObject, selectedObject;
	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -1;

	public Camera cachedCamera { get { Camera c = GetComponent<Camera>(); if (c == null) c = gameObject.AddComponent<Camera>(); return c; } }
	public static bool IsHighlighted(GameObject go) { return hoveredObject != null && hoveredObject == go; }

	/// <summary>Sends an NGUI notification (OnClick, OnPress, OnHover...) to the object's scripts.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Host: a click on the object, as a touch would give it (nothing when its collider or its button is off).</summary>
	public static bool HostClick(GameObject go)
	{
		if (!go.activeInHierarchy) return false;
		Collider c = go.GetComponent<Collider>();
		if (c != null && !c.enabled) return false;
		// 꺼진 버튼 (or the cover the prefab lays over it) takes no touch.
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return false;
		currentTouch = new MouseOrTouch { current = go, pressed = go, clickCount = 1 };
		currentTouchID = -1;
		hoveredObject = selectedObject = go;
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		currentTouch = null;
		return true;
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent)
	{
		var go = new GameObject("GameObject");
		if (parent != null) { go.transform.parent = parent.transform; go.transform.localPosition = Vector3.zero; go.transform.localScale = Vector3.one; go.layer = parent.layer; }
		return go;
	}
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = prefab.transform.localPosition;
			go.transform.localRotation = prefab.transform.localRotation;
			go.transform.localScale = prefab.transform.localScale;
			go.layer = parent.layer;
		}
		return go;
	}
	public static T AddChild<T>(GameObject parent) where T : Component { return AddChild(parent).AddComponent<T>(); }
	public static void SetActive(GameObject go, bool state) { if (go) go.SetActive(state); }
	public static void SetActive(GameObject go, bool state, bool compatibilityMode) { SetActive(go, state); }
	public static bool GetActive(GameObject go) { return go && go.activeInHierarchy; }
	public static bool GetActive(Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }
	public static T FindInParents<T>(GameObject go) where T : Component { return go == null ? null : go.GetComponentInParent<T>(); }
	public static T FindInParents<T>(Transform t) where T : Component { return t == null ? null : t.GetComponentInParent<T>(); }
	public static void SetLayer(GameObject go, int layer) { go.layer = layer; foreach (Transform t in go.transform) SetLayer(t.gameObject, layer); }
	public static void Destroy(UnityEngine.Object o) { if (o) UnityEngine.Object.Destroy(o); }
	public static void DestroyImmediate(UnityEngine.Object o) { if (o) UnityEngine.Object.DestroyImmediate(o); }
	/// <summary>
	/// Both overloads play nothing and return null in this stub, unlike NGUI, which plays the clip
	/// through an AudioSource and returns that source.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip) { return null; }
	public static AudioSource PlaySound(AudioClip clip, float volume) { return null; }
}

// ---- widgets ----

public class UIRect : MonoBehaviour
{
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
	public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100, mHeight = 100, mDepth;
	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && mColor.a > 0.001f; } }
	public virtual Vector3[] localCorners { get { float w = mWidth / 2f, h = mHeight / 2f; return new[] { new Vector3(-w, -h), new Vector3(-w, h), new Vector3(w, h), new Vector3(w, -h) }; } }
	public Vector3[] worldCorners { get { return localCorners.Select(c => transform.TransformPoint(c)).ToArray(); } }
	public UIPanel panel { get { return GetComponentInParent<UIPanel>(); } }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	[SerializeField] string mText = "";
	public int fontSize = 16;
	public Color effectColor = Color.black;
	public int spacingX;
	public string text { get { return mText; } set { mText = value ?? ""; } }
}

[Serializable]
public class UISpriteData
{
	public string name = "";
	public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public Material spriteMaterial;
	public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }
	public UISpriteData GetSprite(string name) { return spriteList.FirstOrDefault(s => s.name == name) ?? new UISpriteData { name = name }; }
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
	[SerializeField] string mSpriteName = "";
	public UIAtlas atlas;
	public Type type;
	public float fillAmount = 1f;
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Material material;
	public Shader shader;
	public Rect uvRect = new Rect(0, 0, 1, 1);
}

public class UI2DSprite : UIWidget { }

// ---- interaction ----
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void FloatDelegate(GameObject go, float delta);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public delegate void ObjectDelegate(GameObject go, GameObject obj);
	public delegate void KeyCodeDelegate(GameObject go, KeyCode key);
	public object parameter;
	public VoidDelegate onSubmit, onClick, onDoubleClick;
	public BoolDelegate onHover, onPress, onSelect;
	public FloatDelegate onScroll;
	public VectorDelegate onDrag;
	public ObjectDelegate onDrop;
	public KeyCodeDelegate onKey;

	void OnSubmit() { onSubmit?.Invoke(gameObject); }
	void OnClick() { onClick?.Invoke(gameObject); }
	void OnDoubleClick() { onDoubleClick?.Invoke(gameObject); }
	void OnHover(bool isOver) { onHover?.Invoke(gameObject, isOver); }
	void OnPress(bool isPressed) { onPress?.Invoke(gameObject, isPressed); }
	void OnSelect(bool selected) { onSelect?.Invoke(gameObject, selected); }
	void OnScroll(float delta) { onScroll?.Invoke(gameObject, delta); }
	void OnDrag(Vector2 delta) { onDrag?.Invoke(gameObject, delta); }
	void OnDrop(GameObject go) { onDrop?.Invoke(gameObject, go); }
	void OnKey(KeyCode key) { onKey?.Invoke(gameObject, key); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
	public Color hover = Color.white, pressed = Color.gray, disabledColor = Color.gray;
	public float duration = 0.2f;
	protected State mState;
	public State state { get { return mState; } set { SetState(value, false); } }
	/// <summary>
	/// Only the state is stored in this stub, unlike NGUI, which also tweens the target widget's
	/// colour toward the colour for that state.
	/// </summary>
	public virtual void SetState(State s, bool instant) { mState = s; }
	public Color defaultColor { get; set; } = Color.white;
}

public class UIButton : UIButtonColor
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;

	/// <summary>NGUI's rule: a button is enabled when it and its collider are.</summary>
	public virtual bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, true);
		}
	}

	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
	public bool isEnabled
	{
		get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); }
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value; else enabled = value;
			if (target != null) target.spriteName = value ? normalSprite : disabledSprite;
		}
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	void OnDoubleClick() { if (trigger == Trigger.OnDoubleClick) Send(); }
	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject t = target != null ? target : gameObject;
		if (includeChildren) t.BroadcastMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		else t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIToggle : MonoBehaviour
{
	public static BetterList<UIToggle> list = new BetterList<UIToggle>();
	public static UIToggle current;
	public int group;
	public UIWidget activeSprite;
	public bool startsActive;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] bool mIsActive = true;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone || !mStarted) Set(value);
		}
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
	void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}
	void OnClick() { if (enabled) value = !value; }

	void Set(bool state)
	{
		if (!mStarted) { mIsActive = state; startsActive = state; if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f; return; }
		if (mIsActive == state) return;
		if (group != 0 && state)
			foreach (UIToggle t in list.ToArray()) if (t != this && t.group == group) t.Set(false);
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		if (current == null)
		{
			UIToggle prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}
}

public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;
	public UIWidget foregroundWidget;
	public UIWidget thumb;
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected float mValue = 1f;
	public float value
	{
		get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			// Only a filled sprite's fill amount follows the value in this stub; NGUI also resizes
			// other foreground widgets and moves the thumb.
			if (foregroundWidget is UISprite s && s.type == UISprite.Type.Filled) s.fillAmount = v;
			if (current == null) { current = this; EventDelegate.Execute(onChange); current = null; }
		}
	}
	public float alpha { get { return foregroundWidget != null ? foregroundWidget.alpha : 1f; } set { if (foregroundWidget != null) foregroundWidget.alpha = value; } }
}

public class UISlider : UIProgressBar
{
}

public class UIWidgetContainer : MonoBehaviour { }

/// <summary>A button that turns its target on or off (state) when clicked, as a close button uses.</summary>
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick()
	{
		if (target != null) target.SetActive(state);
	}
}

/// <summary>Objects a toggle turns on with it (activate) or off with it (deactivate), as tab panels use.</summary>
public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();
	public List<GameObject> deactivate = new List<GameObject>();

	void Awake()
	{
		EventDelegate.Add(GetComponent<UIToggle>().onChange, Toggle);
	}

	public void Toggle()
	{
		bool val = UIToggle.current.value;
		if (!enabled) return;
		foreach (GameObject go in activate) if (go) go.SetActive(val);
		foreach (GameObject go in deactivate) if (go) go.SetActive(!val);
	}
}
