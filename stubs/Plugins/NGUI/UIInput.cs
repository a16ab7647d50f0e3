// Stands in for NGUI's UIInput: an editable text field that shows its value (or the default text) on its label.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	/// <summary>The field whose callbacks are running.</summary>
	public static UIInput current;

	public UILabel label;

	/// <summary>The hint shown while the field is empty.</summary>
	public string mDefaultText = "";

	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onDeselect = new List<EventDelegate>();

	[SerializeField] string mValue = "";
	bool mSelected = false;

	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			mDefaultText = value ?? "";
			UpdateLabel();
		}
	}

	public string value
	{
		get { return mValue; }
		set
		{
			string next = value ?? "";
			if (mValue == next) return;
			mValue = next;
			UpdateLabel();
			Run(onChange);
		}
	}

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}

	public bool isSelected
	{
		get { return mSelected; }
		set { mSelected = value; }
	}

	/// <summary>Shows the value on the label, or the default text while the value is empty.</summary>
	public void UpdateLabel()
	{
		if (label == null) return;
		label.text = string.IsNullOrEmpty(mValue) && !mSelected ? mDefaultText : mValue;
	}

	/// <summary>Ends editing: the field loses focus and its onDeselect callbacks run.</summary>
	public void OnDeselectEvent()
	{
		mSelected = false;
		UpdateLabel();
		Run(onDeselect);
	}

	/// <summary>Confirms the entry, as the return key does.</summary>
	public void Submit()
	{
		Run(onSubmit);
	}

	void Run(List<EventDelegate> list)
	{
		UIInput previous = current;
		current = this;
		try { EventDelegate.Execute(list); }
		finally { current = previous; }
	}

	void OnSelect(bool selected)
	{
		if (selected)
		{
			mSelected = true;
			UpdateLabel();
		}
		else if (mSelected)
		{
			OnDeselectEvent();
		}
	}
}
