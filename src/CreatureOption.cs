/// <summary>
/// The player's display options for one hero: which of its two soul gear slots are shown on the
/// model. Saved on the device by CreatureOptionManager.
/// </summary>
[System.Serializable]
public class CreatureOption
{
	public const int SoulGearSlotCount = 2;

	public int baseCreatureID = -1;

	/// <summary>
	/// One entry per soul gear slot; every slot is shown until the player hides it.
	/// </summary>
	public bool[] isShowSoulGear = new bool[SoulGearSlotCount] { true, true };

	public CreatureOption()
	{
	}

	public CreatureOption(int creatureID)
	{
		baseCreatureID = creatureID;
	}

	/// <summary>
	/// Text form kept on the device: one 1/0 per slot, for example "10".
	/// </summary>
	public string Serialize()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		for (int i = 0; i < isShowSoulGear.Length; ++i)
		{
			builder.Append(isShowSoulGear[i] ? '1' : '0');
		}
		return builder.ToString();
	}

	/// <summary>
	/// Reads the text of Serialize. Missing or unknown characters leave a slot shown.
	/// </summary>
	public void Deserialize(string text)
	{
		for (int i = 0; i < isShowSoulGear.Length; ++i)
		{
			isShowSoulGear[i] = (text == null || i >= text.Length || text[i] != '0');
		}
	}
}
