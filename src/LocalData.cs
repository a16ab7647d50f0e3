using System.IO;
using UnityEngine;

/// <summary>
/// Options kept in small JSON files on the device, outside the save slots.
/// </summary>
public static class LocalData
{
	/// <summary>
	/// Reads an option file. A missing or unreadable file gives a new option with its defaults.
	/// </summary>
	public static T LoadOption<T>(string filePath) where T : new()
	{
		T option = default(T);
		try
		{
			if (File.Exists(filePath) == true)
			{
				option = UtilFunc.JsonDeserialize<T>(File.ReadAllText(filePath));
			}
		}
		catch (System.Exception e)
		{
			Debug.LogWarning("LocalData.LoadOption failed : " + filePath + " " + e.Message);
		}

		if (option == null)
		{
			option = new T();
		}

		ILocalOption localOption = option as ILocalOption;
		if (localOption != null)
		{
			localOption.filePath = filePath;
		}
		return option;
	}

	public static bool SaveOption<T>(T option, string filePath)
	{
		if (option == null || string.IsNullOrEmpty(filePath))
			return false;

		try
		{
			string directory = Path.GetDirectoryName(filePath);
			if (string.IsNullOrEmpty(directory) == false && Directory.Exists(directory) == false)
			{
				Directory.CreateDirectory(directory);
			}
			File.WriteAllText(filePath, UtilFunc.JsonSerialize(option));
			return true;
		}
		catch (System.Exception e)
		{
			Debug.LogWarning("LocalData.SaveOption failed : " + filePath + " " + e.Message);
			return false;
		}
	}
}

/// <summary>
/// An option that knows the file it was loaded from, so that it can save itself when changed.
/// </summary>
public interface ILocalOption
{
	string filePath { get; set; }
}
