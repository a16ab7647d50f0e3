// Stands in for Easy Save 2's ES2Writer: collects values for one file and writes them on Save.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ES2Writer : IDisposable
{
	readonly string path;
	readonly List<JToken> sequence = new List<JToken>();
	readonly Dictionary<string, JToken> tags = new Dictionary<string, JToken>();

	ES2Writer(string identifier)
	{
		string tag;
		ES2File.Parse(identifier, out path, out tag);
	}

	public static ES2Writer Create(string identifier)
	{
		return new ES2Writer(identifier);
	}

	/// <summary>Adds an untagged value; values are read back in this order.</summary>
	public void Write<T>(T data)
	{
		sequence.Add(ES2File.ToToken(data));
	}

	public void Write<T>(T data, string tag)
	{
		tags[tag] = ES2File.ToToken(data);
	}

	/// <summary>Writes the file. Untagged values replace the file's run of values; tagged values replace those tags and keep the others.</summary>
	public void Save()
	{
		Save(true);
	}

	public void Save(bool checkForOverwrite)
	{
		ES2File file = ES2File.Read(path);
		if (sequence.Count > 0)
		{
			file.sequence.Clear();
			file.sequence.AddRange(sequence);
		}
		foreach (KeyValuePair<string, JToken> pair in tags) file.tags[pair.Key] = pair.Value;
		file.Write(path);
	}

	public void Dispose() { }
}
