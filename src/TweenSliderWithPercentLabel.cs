/*
 * Animates a UISlider and a percent label together through a queue of target values. AddCount adds
 * a target and, while isFinish is set, calls ResetToBeginning. When a tween finishes, OnUpdate
 * calls ResetToBeginning again. ResetToBeginning starts the next segment from the current value to
 * the next queued target, capped at 1. If the queue is empty, it holds at the current value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[AddComponentMenu("NGUI/Tween/SliderWithPercentLabel")]
public class TweenSliderWithPercentLabel : UITweener
{
    public UILabel uiPercent;
    public UISlider uiSlider;

    public float from;
    public float to;

    private float _value;

    public float value
    {
        get 
        { 
            return _value; 
        }
        set 
        {
            if (uiPercent != null)
            {
                // The percentage is truncated, not rounded. For example, 0.456 shows as "45%".
                uiPercent.text = string.Format("{0}%", (int)(value * 100));
            }

            if (uiSlider != null)
            {
                uiSlider.value = value;
            }

            _value = value; 
        }
    } 

    protected Queue<float> percentQueue = new Queue<float>();
    protected bool isFinish = true;


    public void Init()
    {
        from = 0f;
        to = 0f;
        value = 0f;
        isFinish = true;
        percentQueue.Clear();
    }

    public override void ResetToBeginning()
    {
        // Starting from the current value lets each segment continue from where the last one
        // stopped.
        from = value;
        if (percentQueue.Count > 0) 
        {        
            to = percentQueue.Dequeue();
            // Only the upper bound is capped, so targets below zero pass through unchanged.
            if(to >= 1f)     
                to = 1f;               
            
            base.ResetToBeginning();
            base.enabled = true;
        }
        else 
        {
             // With nothing queued, from and to are equal, so further samples keep the value where
             // it is.
             to = value;
        }    
    }    
    
    public override void Reset()
    {
        Init();
        base.Reset();
    }

    public virtual void AddCount(float count)
    {
        percentQueue.Enqueue(count);
        if (isFinish)
        {
            ResetToBeginning();
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;

        if (isFinished)
        {
            isFinish = isFinished;
            ResetToBeginning();
            
        }        
    }

    static public TweenSliderWithPercentLabel Begin(GameObject go, float duration)
    {
        TweenSliderWithPercentLabel comp = UITweener.Begin<TweenSliderWithPercentLabel>(go, duration);
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        
        return comp;
    } 

}
