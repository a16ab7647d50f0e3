// Stands in for NGUI's NGUIText: text helpers; here the removal of [..] markup from label text.
using System;
using System.Text;

public static class NGUIText
{
	/// <summary>Removes colour codes ([ff0000], [-]), style tags ([b], [/b], [i], [u], [s], [sub], [sup], [c]) and links ([url=..], [/url]).</summary>
	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text)) return text;
		StringBuilder sb = new StringBuilder(text.Length);
		int i = 0;
		while (i < text.Length)
		{
			if (text[i] == '[')
			{
				int close = text.IndexOf(']', i + 1);
				if (close > i && IsSymbol(text.Substring(i + 1, close - i - 1)))
				{
					i = close + 1;
					continue;
				}
			}
			sb.Append(text[i]);
			++i;
		}
		return sb.ToString();
	}

	static bool IsSymbol(string inner)
	{
		if (inner == "-") return true;
		string tag = inner.StartsWith("/") ? inner.Substring(1) : inner;
		switch (tag)
		{
			case "b": case "i": case "u": case "s": case "c": case "sub": case "sup": case "url":
				return true;
		}
		if (inner.StartsWith("url=")) return true;
		if (inner.Length == 6 || inner.Length == 8)
		{
			foreach (char ch in inner)
				if (!Uri.IsHexDigit(ch)) return false;
			return true;
		}
		return false;
	}
}
