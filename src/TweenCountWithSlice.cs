using UnityEngine;

/// <summary>
/// Tween a displayed count at a fixed speed.
/// </summary>

[AddComponentMenu("NGUI/Tween/CountWithSlice")]
public class TweenCountWithSlice : TweenCount {

	private bool isAddedCount = false;
	private float gap = 400f;//渐变数字增加速度
	private const int slowValue = 3;
	private int valueOfSlowTime = slowValue;

	public override void ResetToBeginning ()
	{
		// Runs first so that `to` already holds the new target when the duration is computed.
		base.ResetToBeginning();
		// Fixed speed of 400 per second toward the target: a distance of 800 takes 2 seconds.
		base.duration = Mathf.Abs(to - from) / gap;
	}

	public override void AddCount (int count )
	{
		scoreQueue.Enqueue( count );

		if( isFinish )
		{
			ResetToBeginning();
		}
	}

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Unlike the base class, this never raises the threshold event.
        value = from * (1f - factor) + to * factor;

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
		TweenCount comp = UITweener.Begin<TweenCountWithSlice>(go, duration);
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
