/*
 * Counts a label's number toward queued targets one at a time. AddCount queues a target and calls
 * ResetToBeginning, which starts a run from the current value to the next dequeued target.
 * OnUpdate interpolates each frame and writes the label through the value setter. When a run ends,
 * it calls ResetToBeginning again so queued targets chain. An optional one-shot event fires the
 * first time the value reaches the threshold given to SetSpecificCount.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tween a displayed count.
/// </summary>

[AddComponentMenu("NGUI/Tween/Count")]
public class TweenCount : UITweener {

	/// <summary>
	/// Threshold for the one-shot event; isCallHandler keeps it from firing again until Init clears
	/// it.
	/// </summary>
	float specificCount = 0;
	bool isCallHandler = false;
	bool isSetSpecificCount = false;

	public UILabel uiText;
	public float from = 0f;
	public float to = 0f;

    private float _value; 
    protected Queue<int> scoreQueue = new Queue<int>();
    protected bool isFinish = true;

	public delegate void OnSpecificCountHandler();
	public event OnSpecificCountHandler OnSpecificCountEvent;

	public void SetSpecificCount(float count) {
		specificCount = count;
		isSetSpecificCount = true;
	}

    public float value 
    { 
        get { return _value; }
        set 
        { 
            if (uiText != null)
            {
                // The label shows the truncated integer, so 12.7 displays as 12.
                uiText.text = string.Format(StringTableManager.GetString(UIText.StatInteger), (int)value);
            }
            _value = value; 
        }
    }

    /// <summary>
    /// Seconds of the current run already played.
    /// </summary>
    public float flowTime
    {
        // With duration 2 and factor 0.25 this gives 0.5 seconds already played.
        get { return duration * Mathf.Clamp01(tweenFactor); }
    }

    public void Init()
    {
        this.from = 0f;
        this.to = 0f;
        this.value = 0f;
        this.isFinish = true;
        this.isCallHandler = false;
        this.isSetSpecificCount = false;
        scoreQueue.Clear();
    }

    public override void ResetToBeginning()
    {
        from = value;

        // With an empty queue, from and to both equal the current value, so further sampling
        // leaves the count unchanged.
        if( scoreQueue.Count > 0 )
        {
            to = scoreQueue.Dequeue();
            base.ResetToBeginning();
            this.enabled = true;
        }
        else
        {
            to = value;
        }
    }

	public override void Reset()
	{

		Init();

		base.Reset();
	}

    public virtual void AddCount( int count )
    {
        scoreQueue.Enqueue( count );

        if( isFinish )
        {
            ResetToBeginning();
        }
    }

    protected override void OnUpdate (float factor, bool isFinished)
	{
        value = from * (1f - factor) + to * factor;

		// Uses >=, so a count that starts above the threshold fires on its first sample.
		if (isSetSpecificCount && !isCallHandler && value >= specificCount) {
			isCallHandler = true;
			if( OnSpecificCountEvent!= null )
				OnSpecificCountEvent();	
		}

        if (isFinished)
        {
            this.isFinish = isFinished;
            ResetToBeginning();
        }
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenCount Begin (GameObject go, float duration)
	{
		TweenCount comp = UITweener.Begin<TweenCount>(go, duration);

		// A zero or negative duration jumps straight to the end value and stops.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
