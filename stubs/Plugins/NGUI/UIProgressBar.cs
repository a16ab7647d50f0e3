// Stands in for NGUI's UIProgressBar: a 0..1 value with onChange callbacks; base of sliders and scroll bars.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose onChange callbacks are running.</summary>
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected float mAlpha = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float clamped = Mathf.Clamp01(value);
			if (mValue == clamped) return;
			mValue = clamped;
			UIProgressBar previous = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = previous; }
		}
	}

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}
