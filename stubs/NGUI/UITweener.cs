// Stand-in for the NGUI widget kit: UITweener and the tweens the game uses (alpha, colour, position, rotation, scale, width, height).
// Tweens advance in Update with the engine's game time.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves tweenFactor from 0 to 1 (or back) over duration seconds after delay, once, looping or ping-ponging,
/// applies the eased factor to its target and runs onFinished when a Once tween ends (then disables itself).
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;
	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	[NonSerialized] bool mStarted;
	[NonSerialized] float mStartTime, mDuration, mFactor;
	[NonSerialized] float mAmountPerDelta = 1000f;

	public float amountPerDelta
	{
		get
		{
			if (duration == 0f) return 1000f;
			if (mDuration != duration) { mDuration = duration; mAmountPerDelta = Math.Abs(1f / duration) * (mAmountPerDelta < 0f ? -1f : 1f); }
			return mAmountPerDelta;
		}
	}

	protected virtual void Start() { DoUpdate(); }
	protected virtual void Update() { DoUpdate(); }

	void DoUpdate()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? RealTime.time : Time.time;
		if (!mStarted) { delta = 0f; mStarted = true; mStartTime = time + delay; }
		if (time < mStartTime) return;
		mFactor += duration == 0f ? 1f : amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - (float)Math.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= (float)Math.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp(mFactor, 0f, 1f);
			Sample(mFactor, true);
			enabled = false;
			if (current != this)
			{
				UITweener before = current;
				current = this;
				// The callbacks run from the live onFinished list. NGUI first swaps in a fresh
				// list, runs the old one, then re-adds the delegates that are not one-shot.
				try { EventDelegate.Execute(onFinished); }
				finally { current = before; }
			}
		}
		else Sample(mFactor, false);
	}

	/// <summary>Applies the eased value of a 0..1 factor to the target.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp(factor, 0f, 1f);
		const float half = (float)(Math.PI * 0.5);
		switch (method)
		{
			case Method.EaseIn: val = 1f - (float)Math.Sin(half * (1f - val)); break;
			case Method.EaseOut: val = (float)Math.Sin(half * val); break;
			case Method.EaseInOut: val = val - (float)(Math.Sin(val * 2.0 * Math.PI) / (2.0 * Math.PI)); break;
			case Method.BounceIn: val = Bounce(val); break;
			case Method.BounceOut: val = 1f - Bounce(1f - val); break;
		}
		// NGUI passes the eased value through the tweener's animation curve before OnUpdate. This
		// stub has no curve and hands the eased value on directly.
		OnUpdate(val, isFinished);
	}

	static float Bounce(float v)
	{
		if (v < 0.363636f) return 7.5685f * v * v;
		if (v < 0.727272f) { v -= 0.545454f; return 7.5625f * v * v + 0.75f; }
		if (v < 0.90909f) { v -= 0.818181f; return 7.5625f * v * v + 0.9375f; }
		v -= 0.9545454f;
		return 7.5625f * v * v + 0.984375f;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play(bool forward)
	{
		mAmountPerDelta = Math.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		if (!enabled) { enabled = true; mStarted = false; }
		DoUpdate();
	}

	public void PlayForward() { Play(true); }

	/// <summary>Back to the start of the current direction, sampled there; the delay counts again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	/// <summary>Resets to the beginning of the given direction and plays from there.</summary>
	public void PlayWithReset(bool forward)
	{
		mAmountPerDelta = Math.Abs(amountPerDelta) * (forward ? 1f : -1f);
		ResetToBeginning();
		Play(forward);
	}

	/// <summary>Resets to the beginning and stops.</summary>
	public void ResetAndDisable()
	{
		ResetToBeginning();
		enabled = false;
	}

	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

	public virtual void SetStartToCurrentValue() { }
	public virtual void SetEndToCurrentValue() { }

	/// <summary>Finds or adds a T on go and starts it from the beginning, once, forward.</summary>
	public static T Begin<T>(GameObject go, float duration, float delay = 0f) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.delay = delay;
		comp.mAmountPerDelta = Math.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}

	protected static float Lerp(float a, float b, float f) { return a + (b - a) * f; }
	protected static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return new Vector3(Lerp(a.x, b.x, f), Lerp(a.y, b.y, f), Lerp(a.z, b.z, f)); }

	protected static T Finish<T>(T comp, float duration) where T : UITweener
	{
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

/// <summary>Tweens the alpha of the widget or panel on the object (or below it).</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	[NonSerialized] UIRect mRect;

	/// <summary>
	/// Only a UIRect is looked for, and without one value reads 1 and writes nothing. NGUI's
	/// TweenAlpha also falls back to a SpriteRenderer or the renderer's material.
	/// </summary>
	UIRect rect { get { if (mRect == null) { mRect = GetComponent<UIRect>(); if (mRect == null) mRect = GetComponentInChildren<UIRect>(true); } return mRect; } }
	public float value { get { return rect != null ? rect.alpha : 1f; } set { if (rect != null) rect.alpha = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = Lerp(from, to, factor); }
	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }
}

/// <summary>Tweens the colour of the widget on the object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	[NonSerialized] UIWidget mWidget;

	UIWidget widget { get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget; } }
	public Color value { get { return widget != null ? widget.color : Color.white; } set { if (widget != null) widget.color = value; } }

	protected override void OnUpdate(float f, bool isFinished) { value = new Color(Lerp(from.r, to.r, f), Lerp(from.g, to.g, f), Lerp(from.b, to.b, f), Lerp(from.a, to.a, f)); }
	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }
}

/// <summary>Tweens the local position.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = Lerp(from, to, factor); }
	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }
}

/// <summary>Tweens the local rotation through Euler angles.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { Vector3 e = Lerp(from, to, factor); value = Quaternion.Euler(e.x, e.y, e.z); }
	public override void SetStartToCurrentValue() { from = transform.localEulerAngles; }
	public override void SetEndToCurrentValue() { to = transform.localEulerAngles; }
}

/// <summary>Tweens the local scale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = Lerp(from, to, factor); }
	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }
}

/// <summary>Tweens a widget's width.</summary>
public class TweenWidth : UITweener
{
	public int from = 100;
	public int to = 100;
	[NonSerialized] UIWidget mWidget;

	UIWidget widget { get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget; } }
	public int value { get { return widget != null ? widget.width : 0; } set { if (widget != null) widget.width = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.RoundToInt(Lerp(from, to, factor)); }
	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }

	public static TweenWidth Begin(UIWidget widget, float duration, int width)
	{
		TweenWidth comp = Begin<TweenWidth>(widget.gameObject, duration);
		comp.from = widget.width;
		comp.to = width;
		return Finish(comp, duration);
	}
}

/// <summary>Tweens a widget's height.</summary>
public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;
	[NonSerialized] UIWidget mWidget;

	UIWidget widget { get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget; } }
	public int value { get { return widget != null ? widget.height : 0; } set { if (widget != null) widget.height = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.RoundToInt(Lerp(from, to, factor)); }
	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }

	public static TweenHeight Begin(UIWidget widget, float duration, int height)
	{
		TweenHeight comp = Begin<TweenHeight>(widget.gameObject, duration);
		comp.from = widget.height;
		comp.to = height;
		return Finish(comp, duration);
	}
}
