using System;
using System.Globalization;

/// <summary>
/// Reads and writes the fields of stage event scripts (triggers and actions). A script line is
/// its fields, each followed by Separator; the reading side takes the split fields by index and
/// gives a default for a field that is missing or does not parse.
/// </summary>
public static class GameEventParser
{
	public const char Separator = '|';

	/// <summary>
	/// One field ready to be written: the text followed by the separator.
	/// </summary>
	public static string StrdataSpliter(string data)
	{
		return (data ?? string.Empty) + Separator;
	}

	/// <summary>
	/// Splits a script line into its fields.
	/// </summary>
	public static string[] Split(string line)
	{
		if (string.IsNullOrEmpty(line))
		{
			return new string[0];
		}
		return line.TrimEnd(Separator).Split(Separator);
	}

	/// <summary>
	/// The field at index, trimmed; null when there is no such field or it is empty.
	/// </summary>
	public static string GetStrDataCheck(string[] datas, int index)
	{
		if (datas == null || index < 0 || index >= datas.Length)
		{
			return null;
		}
		string value = datas[index];
		if (string.IsNullOrEmpty(value))
		{
			return null;
		}
		value = value.Trim();
		return value.Length == 0 ? null : value;
	}

	/// <summary>
	/// Like GetStrDataCheck, but a missing field reads as an empty string.
	/// </summary>
	public static string GetStrDataCheckWithEmpty(string[] datas, int index)
	{
		return GetStrDataCheck(datas, index) ?? string.Empty;
	}

	public static int GetStrTypeInt(string[] datas, int index, int defaultValue = 0)
	{
		string value = GetStrDataCheck(datas, index);
		int result;
		if (value != null && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		return defaultValue;
	}

	public static byte GetStrTypeByte(string[] datas, int index, byte defaultValue = 0)
	{
		string value = GetStrDataCheck(datas, index);
		byte result;
		if (value != null && byte.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		return defaultValue;
	}

	/// <summary>
	/// "true"/"false" in any case, or a number (0 is false).
	/// </summary>
	public static bool GetStrTypeBool(string[] datas, int index, bool defaultValue = false)
	{
		string value = GetStrDataCheck(datas, index);
		if (value == null)
		{
			return defaultValue;
		}

		bool result;
		if (bool.TryParse(value, out result))
		{
			return result;
		}

		int number;
		if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
		{
			return number != 0;
		}
		return defaultValue;
	}

	private static T GetEnum<T>(string value, T defaultValue) where T : struct
	{
		if (string.IsNullOrEmpty(value))
		{
			return defaultValue;
		}

		T result;
		if (Enum.TryParse<T>(value.Trim(), true, out result))
		{
			return result;
		}
		return defaultValue;
	}

	/// <summary>
	/// A stage object type by name or number; None when it is not one.
	/// </summary>
	public static StageObjectType GetStageObjectType(string value)
	{
		return GetEnum<StageObjectType>(value, StageObjectType.None);
	}

	public static GameTurnQueryType GetGameTurnQueryType(string value)
	{
		return GetEnum<GameTurnQueryType>(value, default(GameTurnQueryType));
	}

	public static SpecificObjectType GetSpecificObjectType(string value)
	{
		return GetEnum<SpecificObjectType>(value, default(SpecificObjectType));
	}
}
