using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-hero display options of the local player. An option is made on first request with every
/// soul gear shown, and is written to PlayerPrefs only when SaveCreatureOption is called.
/// </summary>
public class CreatureOptionManager
{
	// singleton
	private static readonly CreatureOptionManager _instance = new CreatureOptionManager();

	public static CreatureOptionManager instance
	{
		get { return _instance; }
	}

	private Dictionary<int, CreatureOption> _options = new Dictionary<int, CreatureOption>();

	private const string SaveKeyFormat = "CreatureOption_{0:X}";

	private CreatureOptionManager()
	{
	}

	/// <summary>
	/// Never null: an option not seen before is loaded from PlayerPrefs, or made with the defaults.
	/// The same object is returned on later calls, so changes to it stay until the game ends.
	/// </summary>
	public CreatureOption GetCreatureOption(int creatureID)
	{
		CreatureOption option;
		if (_options.TryGetValue(creatureID, out option))
			return option;

		option = new CreatureOption(creatureID);
		string key = GetSaveKey(creatureID);
		if (PlayerPrefs.HasKey(key))
		{
			option.Deserialize(PlayerPrefs.GetString(key));
		}
		_options.Add(creatureID, option);
		return option;
	}

	/// <summary>
	/// Writes the option of a hero to PlayerPrefs. Does nothing for a hero whose option was never
	/// requested.
	/// </summary>
	public void SaveCreatureOption(int creatureID)
	{
		CreatureOption option;
		if (_options.TryGetValue(creatureID, out option) == false)
			return;

		PlayerPrefs.SetString(GetSaveKey(creatureID), option.Serialize());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Forgets the options held in memory, for example on logout; saved ones stay on the device.
	/// </summary>
	public void Clear()
	{
		_options.Clear();
	}

	private string GetSaveKey(int creatureID)
	{
		return string.Format(SaveKeyFormat, creatureID);
	}
}
