// Stand-in for the NGUI widget kit: buttons, toggles, progress bars/sliders, inputs, popup lists, UIPlaySound, UICamera.
// Input arrives only as messages a host sends (OnClick, OnPress(bool), OnDrag(Vector2)) or as property sets.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Tints the tween target's widget by state.</summary>
public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	[NonSerialized] protected State mState = State.Normal;
	[NonSerialized] protected Color mDefaultColor = Color.white;
	[NonSerialized] protected UIWidget mWidget;
	[NonSerialized] protected bool mInitDone;

	public virtual bool isEnabled { get { return enabled; } set { if (enabled != value) { enabled = value; SetState(value ? State.Normal : State.Disabled, false); } } }

	protected void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
		OnInit();
	}

	protected virtual void OnInit() { }

	public virtual void SetState(State state, bool instant)
	{
		Init();
		mState = state;
		if (mWidget == null) return;
		switch (state)
		{
			case State.Hover: mWidget.color = hover; break;
			case State.Pressed: mWidget.color = pressed; break;
			case State.Disabled: mWidget.color = disabledColor; break;
			default: mWidget.color = mDefaultColor; break;
		}
	}

	protected virtual void OnPress(bool isPressed) { if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false); }
}

/// <summary>A button: a host's OnClick message runs onClick while the button is enabled.</summary>
public class UIButton : UIButtonColor
{
	public static UIButton current;
	public string hoverSprite, pressedSprite, disabledSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	[NonSerialized] UISprite mSprite;
	[NonSerialized] string mNormalSprite;

	protected override void OnInit()
	{
		mSprite = mWidget as UISprite;
		if (mSprite != null) mNormalSprite = mSprite.spriteName;
	}

	public string normalSprite
	{
		get { Init(); return mNormalSprite; }
		set { Init(); mNormalSprite = value; if (mState == State.Normal && mSprite != null) mSprite.spriteName = value; }
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		if (mSprite == null) return;
		string name = state == State.Hover ? hoverSprite : state == State.Pressed ? pressedSprite : state == State.Disabled ? disabledSprite : mNormalSprite;
		if (!string.IsNullOrEmpty(name)) mSprite.spriteName = name;
	}

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

/// <summary>A check box or radio button; toggles sharing a non-zero group are exclusive.</summary>
public class UIToggle : MonoBehaviour
{
	public static BetterList<UIToggle> list = new BetterList<UIToggle>();
	public static UIToggle current;

	public int group;
	public UIWidget activeSprite;
	public bool startsActive;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[NonSerialized] bool mIsActive;
	[NonSerialized] bool mStarted;

	/// <summary>Before the toggle starts, a new value only becomes its starting state; it is told when the toggle starts.</summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set { if (!mStarted) Set(value); else if (group == 0 || value || optionCanBeNone) Set(value); }
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
	void OnClick() { if (enabled) value = !value; }

	void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	public void Set(bool state, bool notify = true)
	{
		if (!mStarted)
		{
			mIsActive = startsActive = state;
			if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
			return;
		}
		if (mIsActive == state) return;
		if (state && group != 0)
		{
			foreach (UIToggle t in list.ToArray()) if (t != this && t != null && t.group == group) t.Set(false, notify);
		}
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		if (notify && current == null)
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}
}

/// <summary>A 0..1 value (stepped when numberOfSteps > 1) that runs onChange when it starts and when it changes after that.</summary>
public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected float mValue = 1f;
	[NonSerialized] bool mStarted;

	public float value
	{
		get { return numberOfSteps > 1 ? Mathf.RoundToInt(mValue * (numberOfSteps - 1)) / (float)(numberOfSteps - 1) : mValue; }
		set { Set(value, true); }
	}

	protected void Set(float input, bool notify)
	{
		float before = value;
		mValue = Mathf.Clamp(input, 0f, 1f);
		if (mStarted && notify && before != value) Notify();
	}

	protected void Notify()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = null; }
	}

	protected virtual void Start() { mStarted = true; Notify(); }
}

public class UISlider : UIProgressBar { }

/// <summary>A text field. A host types by setting value.</summary>
public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public static UIInput selection;

	public UILabel label;
	public int characterLimit;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected string mValue = "";
	[SerializeField] protected string mDefaultText = "";

	public string text { get { return value; } set { this.value = value; } }

	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
			if (mValue == value) return;
			mValue = value;
			UpdateLabel();
			if (current == null)
			{
				current = this;
				try { EventDelegate.Execute(onChange); }
				finally { current = null; }
			}
		}
	}

	public bool isSelected
	{
		get { return selection == this; }
		set { if (value) selection = this; else if (selection == this) selection = null; }
	}

	void UpdateLabel() { if (label != null) label.text = string.IsNullOrEmpty(mValue) && selection != this ? mDefaultText : mValue; }
}

/// <summary>A drop-down choice; a host picks an item by setting value.</summary>
public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<object> itemData = new List<object>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (value == null || current != null) return;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	public void Clear() { items.Clear(); itemData.Clear(); }
	public void AddItem(string text) { AddItem(text, null); }
	public void AddItem(string text, object data) { items.Add(text); itemData.Add(data); }
}

/// <summary>Plays a clip on a UI event; silent here.</summary>
public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;
	public float pitch = 1f;

	public void Play() { NGUITools.PlaySound(audioClip, volume, pitch); }
}

/// <summary>The touch state of the UI. Nothing is raycast: a host fills these before sending a message.</summary>
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 delta;
	}

	public static MouseOrTouch currentTouch;
	public static Vector3 lastWorldPosition;
}
