/// <summary>
/// One potential slot of a hero or an equipment piece: which potential (dataID, from the
/// potential table), its kind and power, and how far it was raised (phase and level).
/// </summary>
[System.Serializable]
public class PotentialData
{
	public long instanceID = Global.INVALID_VALUE_LONG;
	public int number = 0;
	public int dataID = Global.INVALID_VALUE;
	public PotentialType type = PotentialType.None;
	public StatDisplayType statDisplayType = StatDisplayType.None;
	public float value = 0f;
	public int grade = 0;
	public int potentialPhase = 0;
	public int potentialLevel = 0;

	/// <summary>
	/// Empties the slot.
	/// </summary>
	public void Init()
	{
		instanceID = Global.INVALID_VALUE_LONG;
		number = 0;
		dataID = Global.INVALID_VALUE;
		type = PotentialType.None;
		statDisplayType = StatDisplayType.None;
		value = 0f;
		grade = 0;
		potentialPhase = 0;
		potentialLevel = 0;
	}

	public void DeepCopy(PotentialData other)
	{
		if (other == null)
		{
			Init();
			return;
		}

		instanceID = other.instanceID;
		number = other.number;
		dataID = other.dataID;
		type = other.type;
		statDisplayType = other.statDisplayType;
		value = other.value;
		grade = other.grade;
		potentialPhase = other.potentialPhase;
		potentialLevel = other.potentialLevel;
	}

	/// <summary>
	/// Takes the server's slot; kind, power and grade come from the potential table row.
	/// </summary>
	public void CopyPotential(PotentialInfo info)
	{
		if (info == null)
		{
			return;
		}

		instanceID = info.idx;
		number = info.pt_no;
		dataID = info.pt_code;
		potentialPhase = info.pt_phase;
		potentialLevel = info.pt_level;

		PotentialTable table = PotentialTableManager.GetData(dataID);
		if (table != null)
		{
			type = (PotentialType)table.potentialtype;
			statDisplayType = (StatDisplayType)table.valueType;
			value = table.potentialpower;
			grade = table.potentialgrade;
		}
		else
		{
			type = PotentialType.None;
			statDisplayType = StatDisplayType.None;
			value = 0f;
			grade = 0;
		}
	}

	public PotentialInfo ConvertToPotentialInfo()
	{
		PotentialInfo info = new PotentialInfo();
		info.idx = instanceID;
		info.pt_no = number;
		info.pt_code = dataID;
		info.pt_phase = potentialPhase;
		info.pt_level = potentialLevel;
		return info;
	}
}
