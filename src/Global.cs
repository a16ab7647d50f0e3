using UnityEngine;

/// <summary>
/// Values and save tags shared by the whole game. -1 is the invalid marker for every numeric id,
/// index and count; an empty or null string is the invalid marker for text codes.
/// </summary>
public static class Global
{
	#region Const_Member

	public const int INVALID_VALUE = -1;
	public const long INVALID_VALUE64 = -1L;
	public const long INVALID_VALUE_LONG = -1L;
	public const int InvalidValue = -1;

	// An index that no table reaches; used as "not chosen yet".
	public const int Infinite = int.MaxValue;

	// endFrame of an animation whose end has already been handled.
	public const float AniCompleteFrame = -1.0f;

	#endregion // Const_Member

	#region SaveTag

	public const string tagSave = "VALRITO_SAVE_PACKET";
	public const string tagCurrentVoiceLanguage = "VALRITO_CURRENT_VOICE_LANGUAGE";
	public const string tagGuildRaidNewSeason = "VALRITO_GUILDRAID_NEW_SEASON";
	public const string tagRegisteredAccountInfo = "VALRITO_REGISTERED_ACCOUNT_INFO";

	#endregion // SaveTag

	#region Property

	/// <summary>
	/// Folder for data files that the game writes itself (caches, saved packets).
	/// </summary>
	public static string defaultDataPath
	{
		get
		{
			return Application.persistentDataPath;
		}
	}

	#endregion // Property

	#region Function

	public static bool IsValidValue(int value)
	{
		return value != INVALID_VALUE;
	}

	public static bool IsValidValue(long value)
	{
		return value != INVALID_VALUE_LONG;
	}

	public static bool IsValidValue(float value)
	{
		return Mathf.Abs(value - (float)INVALID_VALUE) > 0.0001f;
	}

	public static bool IsValidValue(double value)
	{
		return System.Math.Abs(value - (double)INVALID_VALUE) > 0.0001;
	}

	public static bool IsValidValue(string value)
	{
		return string.IsNullOrEmpty(value) == false && value != INVALID_VALUE.ToString();
	}

	public static bool IsInvalidValue(int value)
	{
		return IsValidValue(value) == false;
	}

	public static bool IsInvalidValue(long value)
	{
		return IsValidValue(value) == false;
	}

	public static bool IsInvalidValue(float value)
	{
		return IsValidValue(value) == false;
	}

	public static bool IsInvalidValue(double value)
	{
		return IsValidValue(value) == false;
	}

	public static bool IsInvalidValue(string value)
	{
		return IsValidValue(value) == false;
	}

	/// <summary>
	/// Japan and Korea have their own server; the other Asian and Pacific countries (Australia to
	/// Vietnam in VALRITOCountry) go to Asia, the rest of the world to Global.
	/// </summary>
	public static VALRITOServerNode GetNodeFromCountry(VALRITOCountry country)
	{
		switch (country)
		{
		case VALRITOCountry.Japan:
			return VALRITOServerNode.Japan;
		case VALRITOCountry.Korea:
			return VALRITOServerNode.Korea;
		}

		if (country >= VALRITOCountry.Australia && country <= VALRITOCountry.Vietnam)
		{
			return VALRITOServerNode.Asia;
		}

		return VALRITOServerNode.Global;
	}

	#endregion // Function
}
