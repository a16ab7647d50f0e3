// Stands in for Easy Save 2's ES2: saves, loads, checks and deletes values by identifier ("file" or "file?tag=name").
using System.IO;

public static class ES2
{
	/// <summary>Saves the value; without a tag the file holds this value alone.</summary>
	public static void Save<T>(T data, string identifier)
	{
		string path, tag;
		ES2File.Parse(identifier, out path, out tag);
		ES2File file;
		if (tag == null)
		{
			file = new ES2File();
			file.sequence.Add(ES2File.ToToken(data));
		}
		else
		{
			file = ES2File.Read(path);
			file.tags[tag] = ES2File.ToToken(data);
		}
		file.Write(path);
	}

	/// <summary>Loads the value saved under the identifier; the default value when there is none.</summary>
	public static T Load<T>(string identifier)
	{
		string path, tag;
		ES2File.Parse(identifier, out path, out tag);
		ES2File file = ES2File.Read(path);
		if (tag != null)
			return file.tags.ContainsKey(tag) ? ES2File.FromToken<T>(file.tags[tag]) : default(T);
		return file.sequence.Count > 0 ? ES2File.FromToken<T>(file.sequence[0]) : default(T);
	}

	/// <summary>True when the file exists and, where a tag is named, holds that tag.</summary>
	public static bool Exists(string identifier)
	{
		string path, tag;
		ES2File.Parse(identifier, out path, out tag);
		if (!File.Exists(path)) return false;
		return tag == null || ES2File.Read(path).tags.ContainsKey(tag);
	}

	/// <summary>Deletes the tag, or the whole file when no tag is named.</summary>
	public static void Delete(string identifier)
	{
		string path, tag;
		ES2File.Parse(identifier, out path, out tag);
		if (!File.Exists(path)) return;
		if (tag == null)
		{
			File.Delete(path);
			return;
		}
		ES2File file = ES2File.Read(path);
		if (file.tags.Remove(tag)) file.Write(path);
	}
}
