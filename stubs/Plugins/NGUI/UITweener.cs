// Stands in for NGUI's UITweener: the base of the Tween* components, which run a value from 0 to 1 over
// their duration, frame by frame while enabled, and report the end through callbacks.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public delegate void OnCompleteHandler();
	public delegate void OnCompleteWithGOHandler(UITweener tween);

	/// <summary>Raised when a single run reaches its end.</summary>
	public event OnCompleteHandler OnCompleteEvent;

	/// <summary>Raised when a single run reaches its end, with the tween that ended.</summary>
	public event OnCompleteWithGOHandler OnCompleteWithGOEvent;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;

	/// <summary>Tweens on one object can be played together by group number.</summary>
	public int tweenGroup = 0;

	/// <summary>The tween whose callbacks are running.</summary>
	public static UITweener current;

	bool mStarted = false;
	float mDelayLeft = 0f;
	float mFactor = 0f;
	bool mForward = true;
	int mResetCount = 0;

	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	float amountPerDelta
	{
		get
		{
			float rate = duration > 0f ? 1f / duration : 1000f;
			return mForward ? rate : -rate;
		}
	}

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor += amountPerDelta * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			else if (mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mForward = false;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mForward = true;
			}
		}

		bool ended = style == Style.Once && (duration <= 0f || mFactor > 1f || mFactor < 0f);
		if (!ended)
		{
			Sample(mFactor, false);
			return;
		}

		mFactor = Mathf.Clamp01(mFactor);
		int stamp = mResetCount;
		Sample(mFactor, true);
		// A subclass that restarts itself at the end stays enabled.
		if (stamp == mResetCount) enabled = false;
		Finish();
	}

	void Finish()
	{
		UITweener previous = current;
		current = this;
		try
		{
			EventDelegate.Execute(onFinished);
			OnCompleteHandler complete = OnCompleteEvent;
			if (complete != null) complete();
			OnCompleteWithGOHandler completeWithGO = OnCompleteWithGOEvent;
			if (completeWithGO != null) completeWithGO(this);
		}
		finally
		{
			current = previous;
		}
	}

	/// <summary>Makes the callback the only one run when the tween finishes.</summary>
	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}

	/// <summary>Shows the tween at the factor (0 start, 1 end) through OnUpdate.</summary>
	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play(bool forward)
	{
		mForward = forward;
		if (style == Style.Once && (forward ? mFactor >= 1f : mFactor <= 0f))
			mFactor = forward ? 0f : 1f;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	/// <summary>Goes back to the start of the current direction and shows it; the delay counts again.</summary>
	public virtual void ResetToBeginning()
	{
		++mResetCount;
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		Sample(mFactor, false);
	}

	/// <summary>Jumps to the end of the current direction and shows it.</summary>
	public void ResetToFinish()
	{
		mStarted = false;
		mFactor = mForward ? 1f : 0f;
		Sample(mFactor, false);
	}

	/// <summary>Back to the start, forward, without showing it.</summary>
	public virtual void Reset()
	{
		++mResetCount;
		mStarted = false;
		mForward = true;
		mFactor = 0f;
	}

	/// <summary>Takes the start value from the object's current state.</summary>
	public virtual void SetStartToCurrentValue() { }

	/// <summary>The tween of type T on the object (added if missing), set to run forward from the start over the duration.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.style = Style.Once;
		comp.delay = 0f;
		comp.duration = duration;
		comp.mStarted = false;
		comp.mForward = true;
		comp.mFactor = 0f;
		++comp.mResetCount;
		comp.enabled = true;
		return comp;
	}
}
