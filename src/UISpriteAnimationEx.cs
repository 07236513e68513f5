/*
 * Extends the sprite-frame animation with a delay, in seconds, before the first frame advances and
 * again before each loop repeat, and with an option to advance frames in unscaled time.
 * ResetToBeginning shows frame 0 and starts the delay. Update waits out the delay and then steps
 * frames. ResetToTime jumps to a frame chosen from a position on a 60-step scale.
 */
using UnityEngine;
using System;

public class UISpriteAnimationEx : UISpriteAnimation
{
    [HideInInspector][SerializeField] protected bool mIgnoreTimeScale = false;
    /// <summary>
    /// Seconds to wait before frames advance; ResetToBeginning and each wrap to frame 0 copy it
    /// into _remainInterval.
    /// </summary>
    [HideInInspector][SerializeField] protected float mDelay = 0.0f;

    private float _remainInterval = 0.0f;   // 剩余延迟时间


    /// <summary>
    /// Restart the animation from the beginning.
    /// </summary>
    public void ResetToBeginning()
    {
        mActive = true;
        frameIndex = 0;

        if (mSprite != null && mSpriteNames.Count > 0)
        {
            mSprite.spriteName = mSpriteNames[frameIndex];
            if (mSnap) mSprite.MakePixelPerfect();
        }

        _remainInterval = mDelay;
    }

    /// <summary>
    /// Advance the sprite animation process.
    /// </summary>
    protected override void Update()
    {
        if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0)
        {
            // The delay counts down with scaled Time.deltaTime, and the call that brings it to
            // zero or below still returns without advancing.
            if (_remainInterval > 0.0f)
            {
                _remainInterval -= Time.deltaTime;
                return;
            }

            if (mIgnoreTimeScale)
                mDelta += Mathf.Min(1f, RealTime.deltaTime);
            else mDelta += Mathf.Min(1f, Time.deltaTime);
            float rate = 1f / mFPS;

            // Advances one frame for each whole frame period held in mDelta and keeps the
            // remainder: at mFPS 10 the period is 0.1, so an mDelta of 0.25 steps two frames and
            // leaves 0.05.
            while (rate < mDelta)
            {
                mDelta = (rate > 0f) ? mDelta - rate : 0f;

                if (++frameIndex >= mSpriteNames.Count)
                {
                    frameIndex = 0;
                    // Without looping, mActive becomes false, so the sprite assignment below is
                    // skipped and the last frame shown stays on screen.
                    mActive = mLoop;
                    _remainInterval = mDelay;
                }

                if (mActive)
                {
                    mSprite.spriteName = mSpriteNames[frameIndex];
                    if (mSnap) mSprite.MakePixelPerfect();
                }
            }
        }
    }

    /// <summary>
    /// 回到指定的帧数
    /// </summary>
    public void ResetToTime(int frameCount)
    {
        // Maps a position on the 60-step scale to a frame: with 12 frames, frameCount 75 wraps to
        // 15, and 15 * 12/60 gives frame 3.
        frameCount = frameCount % 60;
        float rate = frames / 60.0f;
        frameIndex = (int)(frameCount * rate);
        mActive = true;
        mDelta = 0;

        if (mSprite != null && mSpriteNames.Count > frameIndex)
        {
            mSprite.spriteName = mSpriteNames[frameIndex];
            if (mSnap) mSprite.MakePixelPerfect();
        }
    }
}
