// Stands in for NGUI's UIButton: a clickable control with click callbacks and the caption of its label.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>The button being clicked while its onClick callbacks run.</summary>
	public static UIButton current;

	[SerializeField] bool mEnabled = true;

	public bool isEnabled
	{
		get { return enabled && mEnabled; }
		set { mEnabled = value; }
	}

	/// <summary>The caption: the text of the first label under the button.</summary>
	public string titleText
	{
		get
		{
			UILabel label = GetComponentInChildren<UILabel>();
			return label != null ? label.text : string.Empty;
		}
		set
		{
			UILabel label = GetComponentInChildren<UILabel>();
			if (label != null) label.text = value;
		}
	}

	void OnClick()
	{
		if (!isEnabled) return;
		UIButton previous = current;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = previous; }
	}
}
