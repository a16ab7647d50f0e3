using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Conversions of table and packet values. Table and server codes are written as hex text
/// ("T00C0001" style codes hold only hex digits), so most ids go through ConvertHexU32.
/// </summary>
public static class DataFunc
{
	#region Hex

	/// <summary>
	/// Parses hex text into an int. Empty or unreadable text gives -1, the invalid id.
	/// </summary>
	public static int ConvertHexU32(string hex)
	{
		if (string.IsNullOrEmpty(hex))
			return -1;

		uint value;
		if (uint.TryParse(TrimHexPrefix(hex), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value) == false)
			return -1;

		return unchecked((int)value);
	}

	/// <summary>
	/// Parses hex text into a long. Empty or unreadable text gives -1.
	/// </summary>
	public static long ConvertHexU64(string hex)
	{
		if (string.IsNullOrEmpty(hex))
			return -1L;

		ulong value;
		if (ulong.TryParse(TrimHexPrefix(hex), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value) == false)
			return -1L;

		return unchecked((long)value);
	}

	/// <summary>
	/// Reads the decimal digits of a number as hex digits: 1000 gives 0x1000 (4096).
	/// Digits that do not make a number give -1.
	/// </summary>
	public static int ConverHexToDec(int value)
	{
		return ConverHexToDec(value.ToString(CultureInfo.InvariantCulture));
	}

	public static int ConverHexToDec(string value)
	{
		return ConvertHexU32(value);
	}

	/// <summary>
	/// Writes a number in hex and reads those digits as decimal: 0x1000 (4096) gives 1000.
	/// A value whose hex form holds a letter cannot be read and gives -1.
	/// </summary>
	public static int ConvertDecToHex(int value)
	{
		int result;
		if (int.TryParse(value.ToString("X"), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) == false)
			return -1;

		return result;
	}

	private static string TrimHexPrefix(string hex)
	{
		hex = hex.Trim();
		if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			hex = hex.Substring(2);
		return hex;
	}

	#endregion // Hex

	#region Decimal

	/// <summary>
	/// Parses decimal text into an int. Empty or unreadable text gives -1.
	/// </summary>
	public static int ConvertU32(string text)
	{
		if (string.IsNullOrEmpty(text))
			return -1;

		int value;
		if (int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) == false)
			return -1;

		return value;
	}

	/// <summary>
	/// Parses decimal text into a long. Empty or unreadable text gives -1.
	/// </summary>
	public static long ConvertU64(string text)
	{
		if (string.IsNullOrEmpty(text))
			return -1L;

		long value;
		if (long.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) == false)
			return -1L;

		return value;
	}

	/// <summary>
	/// Parses a table number with the invariant culture; empty or unreadable text gives 0.
	/// </summary>
	public static double ConvertDouble(string text)
	{
		if (string.IsNullOrEmpty(text))
			return 0.0;

		double value;
		if (double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) == false)
			return 0.0;

		return value;
	}

	#endregion // Decimal

	#region Display

	/// <summary>
	/// Gives the RRGGBB text of a colour, as NGUI colour tags take it ("[RRGGBB]").
	/// </summary>
	public static string ConvertColorToHex(Color color)
	{
		int r = ToByte(color.r);
		int g = ToByte(color.g);
		int b = ToByte(color.b);
		return string.Format("{0:X2}{1:X2}{2:X2}", r, g, b);
	}

	private static int ToByte(float channel)
	{
		int value = (int)Math.Round(channel * 255f);
		if (value < 0)
			return 0;
		if (value > 255)
			return 255;
		return value;
	}

	/// <summary>
	/// Text of an equipment stat in the slot order of EquipmentBaseStat.GetValueAtIndex: hp, ap and
	/// mastery (0 to 2) are whole numbers, the rates (3 to 8) are shown as percents.
	/// </summary>
	public static string ConvertEquipStatToString(int index, float value)
	{
		if (index <= 2)
		{
			return ((int)value).ToString(CultureInfo.InvariantCulture);
		}

		return value.ToString("0.##", CultureInfo.InvariantCulture) + "%";
	}

	#endregion // Display
}
