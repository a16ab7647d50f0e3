/*
 * Runs the inherited slider tween as a series of sweeps. The first sweep goes from the start value
 * to the range edge, which is 1, or 0 when reducing. Middle sweeps cover the whole range. A last
 * sweep runs from the opposite edge to the end value. SliderLoop chooses the sweep from `count`.
 * OnCompleteSlider is subscribed before each sweep except the last, and it advances `count` and
 * starts the next sweep.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/SliderWithLoop")]
public class TweenSliderWithLoop : TweenSlider
{
    int count;
    int endCount;
    float startValue;
    float endValue;
    bool isReduce;
    
    public override void Reset()
    {
        base.Reset();
        count = 0;
        startValue = 0;
        endValue = 0;
    }

    public override void ResetToBeginning()
    {
        base.ResetToBeginning();
    }

    public void UpdateSliderWithLoop(float start, float end, int loopCount, bool isReduce = false)
    {
        // Drops any handler left from an earlier call, so an old sequence cannot advance the new
        // one.
        OnCompleteEvent -= OnCompleteSlider;
        ResetToBeginning();
        count = 0;
        this.endCount = loopCount;
        this.startValue = start;
        this.endValue = end;
        this.isReduce = isReduce;
        SliderLoop();
    }

    void SliderLoop()
    {
        // Example with loopCount 2, start 0.3, end 0.6 and no reducing: count 0 runs 0.3→1, count
        // 1 runs 0→1, count 2 runs 0→0.6. With loopCount 0 the slider goes directly from start to
        // end.
        if (count == endCount)
        {
            if(endCount == 0)
                UpdateSlider(startValue, endValue);
            else if(isReduce)
                UpdateSlider(1f, endValue);
            else
                UpdateSlider(0f, endValue);
        }
        else if (count == 0)
        {
            OnCompleteEvent += OnCompleteSlider;
            if(isReduce)
                UpdateSlider(startValue, 0f);
            else
                UpdateSlider(startValue, 1f);
        }
        else if (count < endCount )
        {
            OnCompleteEvent += OnCompleteSlider;
            if(isReduce)
                UpdateSlider(1f, 0f);
            else
                UpdateSlider(0f, 1f);
        }
        
    }
    
    void OnCompleteSlider()
    {
        // Unsubscribes before SliderLoop subscribes again, so only one handler stays attached.
        OnCompleteEvent -= OnCompleteSlider;
        ResetToBeginning();
        count++;
        SliderLoop();
    }
}
