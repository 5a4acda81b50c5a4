// Stand-in for NGUI (outside library): UITweener, the base of NGUI's tweens. An enabled tween
// moves its factor from 0 to 1 (or back) over `duration` seconds after `delay`, one step per
// frame in Update, samples its value through the easing `method`, and when a Once tween ends it
// switches itself off and runs its onFinished list.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }

    // The tween whose onFinished list is running, else null.
    static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    /// <summary>When set, the tween steps by unscaled frame time (it keeps running at timeScale 0).</summary>
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    // Play state: not carried over to a copy made by Instantiate.
    [NonSerialized] bool mStarted;
    [NonSerialized] float mWait;
    [NonSerialized] float mDuration;
    [NonSerialized] float mAmountPerDelta = 1000f;
    [NonSerialized] float mFactor;

    /// <summary>Factor change per second, negative when playing in reverse.</summary>
    float amountPerDelta
    {
        get
        {
            if (duration == 0f) return mAmountPerDelta < 0f ? -1000f : 1000f;
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Math.Abs(1f / duration) * Math.Sign(mAmountPerDelta == 0f ? 1f : mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    protected virtual void Start()
    {
        Step(0f);
    }

    protected virtual void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        Step(dt);
    }

    void Step(float delta)
    {
        if (!mStarted)
        {
            mStarted = true;
            mWait = delay;
            delta = 0f;
        }
        if (mWait > 0f)
        {
            mWait -= delta;
            if (mWait > 0f) return;
            delta = -mWait;
            mWait = 0f;
        }

        float apd = amountPerDelta;
        mFactor += duration == 0f ? (apd > 0f ? 2f : -2f) : apd * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= (float)Math.Floor(mFactor);
            else if (mFactor < 0f) mFactor -= (float)Math.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - (float)Math.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= (float)Math.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 1f : (mFactor < 0f ? 0f : mFactor);
            Sample(mFactor, true);
            enabled = false;
            Finish();
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    void Finish()
    {
        if (current == this) return;
        UITweener before = current;
        current = this;
        try
        {
            // Entries added while the list runs wait for the next finish.
            List<EventDelegate> running = onFinished;
            onFinished = new List<EventDelegate>();
            EventDelegate.Execute(running);
            List<EventDelegate> addedMeanwhile = onFinished;
            onFinished = new List<EventDelegate>();
            foreach (EventDelegate ed in running)
                if (ed != null && !ed.oneShot) onFinished.Add(ed);
            foreach (EventDelegate ed in addedMeanwhile)
                if (ed != null && !onFinished.Contains(ed)) onFinished.Add(ed);
        }
        finally
        {
            current = before;
        }
    }

    /// <summary>Adds a callback that runs once, at the next finish.</summary>
    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del, true); }

    /// <summary>Applies the value at the given factor, eased by `method`.</summary>
    protected void Sample(float factor, bool isFinished)
    {
        float val = factor < 0f ? 0f : (factor > 1f ? 1f : factor);
        const float halfPi = (float)(Math.PI * 0.5);
        const float twoPi = (float)(Math.PI * 2.0);
        switch (method)
        {
            case Method.EaseIn:
                val = 1f - (float)Math.Sin(halfPi * (1f - val));
                break;
            case Method.EaseOut:
                val = (float)Math.Sin(halfPi * val);
                break;
            case Method.EaseInOut:
                val = val - (float)Math.Sin(val * twoPi) / twoPi;
                break;
            case Method.BounceIn:
                val = 1f - BounceOut(1f - val);
                break;
            case Method.BounceOut:
                val = BounceOut(val);
                break;
        }
        OnUpdate(val, isFinished);
    }

    static float BounceOut(float t)
    {
        const float n = 7.5625f;
        if (t < 1f / 2.75f) return n * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return n * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return n * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return n * t * t + 0.984375f;
    }

    /// <summary>Plays forward.</summary>
    public void Play() { Play(true); }

    public void Play(bool forward)
    {
        float apd = Math.Abs(amountPerDelta);
        mAmountPerDelta = forward ? apd : -apd;
        if (duration == 0f) mAmountPerDelta = forward ? 1000f : -1000f;
        enabled = true;
        Step(0f);
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    /// <summary>Goes back to the start of the current direction (and its delay) and samples it.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}
