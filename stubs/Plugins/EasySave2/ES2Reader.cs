// Stands in for Easy Save 2's ES2Reader: reads the values of one file, in the order they were written or by tag.
using System;

public class ES2Reader : IDisposable
{
	readonly ES2File file;
	int position = 0;

	ES2Reader(string identifier)
	{
		string path, tag;
		ES2File.Parse(identifier, out path, out tag);
		file = ES2File.Read(path);
	}

	public static ES2Reader Create(string identifier)
	{
		return new ES2Reader(identifier);
	}

	/// <summary>The next untagged value.</summary>
	public T Read<T>()
	{
		if (position >= file.sequence.Count) throw new System.IO.EndOfStreamException("No more values to read.");
		return ES2File.FromToken<T>(file.sequence[position++]);
	}

	public T Read<T>(string tag)
	{
		if (!file.tags.ContainsKey(tag)) throw new System.Collections.Generic.KeyNotFoundException("Tag " + tag + " not found.");
		return ES2File.FromToken<T>(file.tags[tag]);
	}

	public bool TagExists(string tag)
	{
		return tag != null && file.tags.ContainsKey(tag);
	}

	public void Dispose() { }
}
