// Stands in for NGUI's UILabel: a text widget. The text is kept as set; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; }
	}

	/// <summary>The text as shown: the [..] markup (colours, [b], [url=..]) left out.</summary>
	public string processedText
	{
		get { return NGUIText.StripSymbols(mText); }
	}

	/// <summary>The link under a screen point. Labels are not laid out, so no point falls on a link.</summary>
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		return null;
	}
}
