// Stands in for NGUI's UIToggle: an on/off control that runs its onChange callbacks when its value changes.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>The toggle whose onChange callbacks are running.</summary>
	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>Toggles sharing a non-zero group turn each other off.</summary>
	public int group = 0;

	[SerializeField] bool mIsActive = false;

	public bool value
	{
		get { return mIsActive; }
		set { Set(value); }
	}

	void Set(bool state)
	{
		if (mIsActive == state) return;
		if (state && group != 0 && transform.parent != null)
		{
			foreach (UIToggle other in transform.parent.GetComponentsInChildren<UIToggle>())
				if (other != this && other.group == group && other.mIsActive) other.Set(false);
		}
		mIsActive = state;
		UIToggle previous = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = previous; }
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}
}
