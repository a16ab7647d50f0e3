// Stands in for NGUI's HUDText: floating texts that rise and fade over a while; it keeps which texts are still showing.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	class Entry
	{
		public string text;
		public Color color;
		public float until;
	}

	/// <summary>How long a text shows beyond its own stay time.</summary>
	public float fadeTime = 1f;

	List<Entry> mLive = new List<Entry>();

	public void Add(object obj, Color c, float stayDuration)
	{
		if (obj == null) return;
		Entry entry = new Entry();
		entry.text = obj.ToString();
		entry.color = c;
		entry.until = Time.time + stayDuration + fadeTime;
		mLive.Add(entry);
	}

	/// <summary>True while a text equal to str is still showing.</summary>
	public bool isContainStringInLive(string str)
	{
		float now = Time.time;
		for (int i = 0; i < mLive.Count; ++i)
			if (mLive[i].until > now && mLive[i].text == str) return true;
		return false;
	}

	void Update()
	{
		float now = Time.time;
		mLive.RemoveAll(e => e.until <= now);
	}
}
