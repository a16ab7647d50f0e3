// Stands in for NGUI's UITextList: a label showing the latest paragraphs added, with a scroll position.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	public UIProgressBar scrollBar;
	public int paragraphHistory = 100;

	/// <summary>Set when the label belongs to an input line rather than a plain text box.</summary>
	public bool isUIinputLabel = false;

	List<string> mParagraphs = new List<string>();
	float mScroll = 0f;

	public float scrollValue
	{
		get { return mScroll; }
		set
		{
			mScroll = Mathf.Clamp01(value);
			if (scrollBar != null) scrollBar.value = mScroll;
		}
	}

	public void Add(string text)
	{
		mParagraphs.Add(text ?? "");
		while (mParagraphs.Count > paragraphHistory) mParagraphs.RemoveAt(0);
		Rebuild();
	}

	public void Clear()
	{
		mParagraphs.Clear();
		mScroll = 0f;
		Rebuild();
	}

	void Rebuild()
	{
		if (textLabel != null) textLabel.text = string.Join("\n", mParagraphs);
	}
}
