// Stands in for Easy Save 2's file handling: an identifier "name?tag=x" names a file under
// Application.persistentDataPath (or a rooted path) and a tag in it. A file holds its tagged values
// and a run of untagged values written in order, each kept as JSON.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

internal class ES2File
{
	public readonly Dictionary<string, JToken> tags = new Dictionary<string, JToken>();
	public readonly List<JToken> sequence = new List<JToken>();

	/// <summary>Splits an identifier into its file path and tag (null when there is no tag).</summary>
	public static void Parse(string identifier, out string path, out string tag)
	{
		identifier = identifier ?? "";
		tag = null;
		int mark = identifier.IndexOf('?');
		string file = identifier;
		if (mark >= 0)
		{
			file = identifier.Substring(0, mark);
			string query = identifier.Substring(mark + 1);
			foreach (string part in query.Split('&'))
				if (part.StartsWith("tag=")) tag = part.Substring(4);
		}
		if (string.IsNullOrEmpty(file)) file = "defaultFile.txt";
		path = Path.IsPathRooted(file) ? file : Path.Combine(Application.persistentDataPath, file);
	}

	public static ES2File Read(string path)
	{
		ES2File data = new ES2File();
		if (!File.Exists(path)) return data;
		string text = File.ReadAllText(path);
		if (string.IsNullOrWhiteSpace(text)) return data;
		JObject root;
		try { root = JObject.Parse(text); }
		catch (JsonException) { return data; }
		JObject tagged = root["tags"] as JObject;
		if (tagged != null)
			foreach (KeyValuePair<string, JToken> pair in tagged) data.tags[pair.Key] = pair.Value;
		JArray run = root["sequence"] as JArray;
		if (run != null)
			foreach (JToken item in run) data.sequence.Add(item);
		return data;
	}

	public void Write(string path)
	{
		string folder = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
		JObject tagged = new JObject();
		foreach (KeyValuePair<string, JToken> pair in tags) tagged[pair.Key] = pair.Value;
		JObject root = new JObject();
		root["tags"] = tagged;
		root["sequence"] = new JArray(sequence.ToArray());
		File.WriteAllText(path, root.ToString(Formatting.None));
	}

	public static JToken ToToken<T>(T value)
	{
		return value == null ? JValue.CreateNull() : JToken.FromObject(value);
	}

	public static T FromToken<T>(JToken token)
	{
		if (token == null || token.Type == JTokenType.Null) return default(T);
		return token.ToObject<T>();
	}
}
