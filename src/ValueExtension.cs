using System;

/// <summary>
/// Value checks and hex conversions written as calls on the value itself.
/// They hand on to Global and DataFunc so that each keeps one meaning.
/// </summary>
public static class ValueExtension
{
	#region Valid

	public static bool IsValidValue(this int value)
	{
		return Global.IsValidValue(value);
	}

	public static bool IsValidValue(this long value)
	{
		return Global.IsValidValue(value);
	}

	public static bool IsValidValue(this float value)
	{
		return Global.IsValidValue(value);
	}

	public static bool IsValidValue(this double value)
	{
		return Global.IsValidValue(value);
	}

	public static bool IsValidValue(this string value)
	{
		return Global.IsValidValue(value);
	}

	// A byte holds the invalid -1 as 0xFF.
	public static bool IsValidValue(this byte value)
	{
		return Global.IsValidValue((int)unchecked((sbyte)value));
	}

	public static bool IsInvalidValue(this int value)
	{
		return Global.IsInvalidValue(value);
	}

	public static bool IsInvalidValue(this long value)
	{
		return Global.IsInvalidValue(value);
	}

	public static bool IsInvalidValue(this float value)
	{
		return Global.IsInvalidValue(value);
	}

	public static bool IsInvalidValue(this double value)
	{
		return Global.IsInvalidValue(value);
	}

	public static bool IsInvalidValue(this string value)
	{
		return Global.IsInvalidValue(value);
	}

	public static bool IsInvalidValue(this byte value)
	{
		return IsValidValue(value) == false;
	}

	#endregion // Valid

	#region Hex

	public static int ConvertHexU32(this string hex)
	{
		return DataFunc.ConvertHexU32(hex);
	}

	public static int ConverHexToDec(this int value)
	{
		return DataFunc.ConverHexToDec(value);
	}

	public static int ConverHexToDec(this string value)
	{
		return DataFunc.ConverHexToDec(value);
	}

	#endregion // Hex
}
