/*
 * Tweens a UISlider found on the same GameObject from `from` to `to`. The slider is looked up on
 * first use and cached. UpdateSlider enables the tween, sets new endpoints and moves the slider to
 * the start value. OnUpdate then writes the blended value to the slider.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Slider")]
public class TweenSlider : UITweener
{
	public float to;
	public float from;

	private UISlider _slider;

	public float value
	{
		get
		{
			return this.slider.value;
		}
		set
		{
			slider.value = value;
		}
	}

	private UISlider slider
	{
		get
		{
			// The lookup runs again on each access until a UISlider is found.
			if (_slider == null)
			{
				_slider = base.gameObject.GetComponent<UISlider>();
			}
	
			return _slider;
		}
	}

	public override void Reset()
	{
       	base.Reset();
        to = 0f;
        from = 0f;
        value = 0;
    }

    public void UpdateSlider(float fromValue, float toValue)
    {
        this.enabled = true;
        this.from = fromValue;
        this.to = toValue;
        this.slider.value = fromValue;
    }


    /// <summary>
    /// Zeroes `to` and the slider value but keeps `from`.
    /// </summary>
    public override void ResetToBeginning()
    {
        base.ResetToBeginning();
        to = 0f;
        value = 0f;
    }
    
    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Linear blend clamped at zero. For example, from 0.2, to 0.8 and factor 0.5 give 0.5.
        slider.value = Mathf.Max(0f, (this.from * (1f - factor)) + (this.to * factor));
    }
    
    static public TweenSlider Begin(GameObject go, float duration, float sliderVal)
    {
    	TweenSlider comp = UITweener.Begin<TweenSlider>(go, duration);
    	comp.to = sliderVal;

    	// A non-positive duration jumps straight to the end and disables the tween.
    	if (duration <= 0f)
    	{
    		comp.Sample(1f, true);
    		comp.enabled = false;
    	}

    	return comp;
    }


}
