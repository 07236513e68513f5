// Stand-in for the NGUI widget kit: NGUITools helpers and UISpriteAnimation.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	/// <summary>Volume for UI sounds; kept, though sound output is silent.</summary>
	public static float soundVolume = 1f;

	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) { return null; }

	/// <summary>The colour as the shader wants it; the project renders in gamma space, so unchanged.</summary>
	public static Color GammaToLinearSpace(Color c) { return c; }

	/// <summary>The first T on the transform or one of its parents.</summary>
	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (; trans != null; trans = trans.parent)
		{
			T comp = trans.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}

/// <summary>Cycles a sprite through the atlas sprites whose names start with the prefix, at mFPS frames a second.</summary>
[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected bool mLoop = true;
	[SerializeField] protected bool mSnap = true;
	[NonSerialized] protected UISprite mSprite;
	[NonSerialized] protected float mDelta;
	[NonSerialized] protected int mIndex;
	[NonSerialized] protected bool mActive = true;
	[NonSerialized] protected List<string> mSpriteNames = new List<string>();

	public int frames { get { return mSpriteNames.Count; } }
	public int frameIndex { get { return mIndex; } set { mIndex = value; } }

	protected virtual void Start() { RebuildSpriteList(); }

	protected virtual void Update()
	{
		if (!mActive || mSpriteNames.Count < 2 || !Application.isPlaying || mFPS <= 0) return;
		mDelta += Mathf.Min(1f, RealTime.deltaTime);
		float rate = 1f / mFPS;
		while (rate < mDelta)
		{
			mDelta = rate > 0f ? mDelta - rate : 0f;
			if (++mIndex >= mSpriteNames.Count) { mIndex = 0; mActive = mLoop; }
			if (mActive)
			{
				mSprite.spriteName = mSpriteNames[mIndex];
				if (mSnap) mSprite.MakePixelPerfect();
			}
		}
	}

	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (UISpriteData sd in mSprite.atlas.spriteList)
			if (sd != null && (string.IsNullOrEmpty(mPrefix) || sd.name.StartsWith(mPrefix, StringComparison.Ordinal))) mSpriteNames.Add(sd.name);
		mSpriteNames.Sort(StringComparer.Ordinal);
	}
}
