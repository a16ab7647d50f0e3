/*
 * Turns a creature's stats into display strings. The value methods ask StatContainer for totals,
 * the Max methods format those totals, and the Plus methods subtract StatContainer's base value at
 * the creature's level and show only a positive difference. Every public method accepts a null
 * container and then formats zero or returns an empty string instead of calling StatContainer. All
 * output goes through the four private format helpers at the end, so a change of number format
 * there reaches every public method.
 */
using UnityEngine;

/// <summary>
/// Texts of creature stats for the hero windows. Max* is the whole stat with every bonus, Plus*
/// the part above the creature's own value at its level. Rates (DR, DGR, CR, HR, CAR, CADR,
/// mastery) are stored as fractions and shown as percent when isPercent is true.
/// </summary>
public static class StatStringManager
{
	#region Value

	public static int MaxHP(ICharDataContainer data)
	{
		// Null gives 0 rather than throwing, and the Max and Plus string methods rely on that.
		if (data == null)
			return 0;

		return StatContainer.CalculateMaxHp(data);
	}

	/// <summary>
	/// As MaxHP; the log object is the caller's, for reporting a value out of range.
	/// </summary>
	public static int MaxHP(ICharDataContainer data, GameLogObject logObject)
	{
		return MaxHP(data);
	}

	public static int MaxMP(ICharDataContainer data)
	{
		if (data == null)
			return 0;

		return StatContainer.CalculateMaxMp(data);
	}
	#endregion // Value

	#region Max

	public static string MaxHPString(ICharDataContainer data)
	{
		return IntString(MaxHP(data));
	}

	public static string MaxMPString(ICharDataContainer data)
	{
		return IntString(MaxMP(data));
	}

	public static string MaxAPString(ICharDataContainer data)
	{
		// AP comes back as a float and is rounded to the nearest int before formatting.
		return data == null ? IntString(0) : IntString(Mathf.RoundToInt(StatContainer.CalculateAP(data)));
	}

	public static string MaxMovingRangeString(ICharDataContainer data)
	{
		// Moving range is read straight from the container, with no StatContainer calculation.
		return data == null ? IntString(0) : IntString(data.movingRange);
	}

	public static string MaxDRString(ICharDataContainer data, bool isPercent = true)
	{
		return data == null ? RateString(0f, isPercent) : RateString(StatContainer.CalculateDR(data), isPercent);
	}

	public static string MaxDGRString(ICharDataContainer data, bool isPercent = true)
	{
		// DGR shows StatContainer's base value at level; CADR below does the same.
		return data == null ? RateString(0f, isPercent) : RateString(StatContainer.GetBaseDGRAtLevel(data, null), isPercent);
	}

	public static string MaxCRString(ICharDataContainer data, bool isPercent = true)
	{
		return data == null ? RateString(0f, isPercent) : RateString(StatContainer.CalculateCR(data), isPercent);
	}

	public static string MaxHrString(ICharDataContainer data, bool isPercent = true)
	{
		return data == null ? RateString(0f, isPercent) : RateString(StatContainer.CalculateHR(data), isPercent);
	}

	public static string MaxCarString(ICharDataContainer data, bool isPercent = true)
	{
		return data == null ? RateString(0f, isPercent) : RateString(StatContainer.CalculateCAR(data), isPercent);
	}

	public static string MaxCadrString(ICharDataContainer data, bool isPercent = true)
	{
		return data == null ? RateString(0f, isPercent) : RateString(StatContainer.GetBaseCADRAtLevel(data, null), isPercent);
	}

	public static string MaxMasteryString(ICharDataContainer data, bool isPercent = true)
	{
		return data == null ? RateString(0f, isPercent) : RateString(StatContainer.CalculateMastery(data), isPercent);
	}

	/// <summary>
	/// Growth type name of the creature.
	/// </summary>
	public static string MaxGrowthString(CreatureData data)
	{
		if (data == null)
			return string.Empty;

		// levelType is cast to GrowthType and looked up in the string table.
		return StringTableManager.GetString((GrowthType)data.levelType);
	}

	/// <summary>
	/// Cooperation grade of the creature.
	/// </summary>
	public static string MaxCoopPowerString(CreatureData data)
	{
		if (data == null)
			return string.Empty;

		return IntString(data.cooperationGrade);
	}
	#endregion // Max

	#region Plus

	public static string PlusHPString(ICharDataContainer data)
	{
		if (data == null)
			return PlusIntString(0);

		// Total HP is already an int; the base is rounded before subtracting, so 1500 -
		// round(1234.6) = 1500 - 1235 = 265, shown as "+265".
		return PlusIntString(MaxHP(data) - Mathf.RoundToInt(StatContainer.GetBaseMaxHPAtLevel(data, null)));
	}

	public static string PlusMPString(ICharDataContainer data)
	{
		if (data == null)
			return PlusIntString(0);

		return PlusIntString(MaxMP(data) - Mathf.RoundToInt(StatContainer.GetBaseMaxMPAtLevel(data, null)));
	}

	public static string PlusAPString(ICharDataContainer data)
	{
		if (data == null)
			return PlusIntString(0);

		// Here the float difference is rounded once, so 100.4 - 99.8 = 0.6 rounds to 1 and shows
		// "+1".
		return PlusIntString(Mathf.RoundToInt(StatContainer.CalculateAP(data) - StatContainer.GetBaseAPAtLevel(data, null)));
	}

	public static string PlusMovingRangeString(ICharDataContainer data)
	{
		if (data == null)
			return PlusIntString(0);

		// Integer range minus the float base, rounded to the nearest int; a range at or below the
		// base yields an empty string.
		return PlusIntString(Mathf.RoundToInt(data.movingRange - StatContainer.GetBaseMovingRange(data, null)));
	}

	public static string PlusDRString(ICharDataContainer data, bool isPercent = true)
	{
		if (data == null)
			return PlusRateString(0f, isPercent);

		// This is a difference of floats; PlusRateString hides anything at or below 0.00001, so
		// rounding noise from subtracting near-equal values shows nothing.
		return PlusRateString(StatContainer.CalculateDR(data) - StatContainer.GetBaseDRAtLevel(data, null), isPercent);
	}

	public static string PlusDGRString(ICharDataContainer data, bool isPercent = true)
	{
		if (data == null)
			return PlusRateString(0f, isPercent);

		return PlusRateString(0f, isPercent);
	}

	public static string PlusCRString(ICharDataContainer data, bool isPercent = true)
	{
		if (data == null)
			return PlusRateString(0f, isPercent);

		return PlusRateString(StatContainer.CalculateCR(data) - StatContainer.GetBaseCRAtLevel(data, null), isPercent);
	}

	public static string PlusHrString(ICharDataContainer data, bool isPercent = true)
	{
		if (data == null)
			return PlusRateString(0f, isPercent);

		return PlusRateString(StatContainer.CalculateHR(data) - StatContainer.GetBaseHRAtLevel(data, null), isPercent);
	}

	public static string PlusCarString(ICharDataContainer data, bool isPercent = true)
	{
		if (data == null)
			return PlusRateString(0f, isPercent);

		return PlusRateString(StatContainer.CalculateCAR(data) - StatContainer.GetBaseCARAtLevel(data, null), isPercent);
	}

	public static string PlusCadrString(ICharDataContainer data, bool isPercent = true)
	{
		if (data == null)
			return PlusRateString(0f, isPercent);

		return PlusRateString(0f, isPercent);
	}

	public static string PlusMasteryString(ICharDataContainer data, bool isPercent = true)
	{
		if (data == null)
			return PlusRateString(0f, isPercent);

		// Mastery subtracts GetBaseMastery rather than an AtLevel variant like the other rates.
		return PlusRateString(StatContainer.CalculateMastery(data) - StatContainer.GetBaseMastery(data, null), isPercent);
	}
	#endregion // Plus

	#region Format

	private static string IntString(int value)
	{
		// The number format comes from the string table entry UIText.StatInteger, with the value
		// as argument {0}.
		return string.Format(StringTableManager.GetString(UIText.StatInteger), value);
	}

	private static string RateString(float value, bool isPercent)
	{
		// Percent mode multiplies by 100 and keeps up to two decimals, so 0.1234 gives "12.34%"
		// and 0.5 gives "50%"; otherwise up to three decimals are kept, so 0.12345 gives "0.123".
		if (isPercent)
			return string.Format("{0:0.##}%", value * 100f);

		return string.Format("{0:0.###}", value);
	}

	/// <summary>
	/// "+n"; nothing for zero or less.
	/// </summary>
	private static string PlusIntString(int value)
	{
		// Zero and negative differences both give an empty string, so -5 gives "" and 120 gives
		// "+120".
		if (value <= 0)
			return string.Empty;

		return string.Format("+{0}", value);
	}

	private static string PlusRateString(float value, bool isPercent)
	{
		// The threshold is used instead of zero so tiny positive float errors are hidden too;
		// above it a plus sign goes in front of RateString's text, so 0.05 in percent mode gives
		// "+5%".
		if (value <= 0.00001f)
			return string.Empty;

		return "+" + RateString(value, isPercent);
	}
	#endregion // Format
}
