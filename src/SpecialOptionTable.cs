/*
 * Holds one special option row linking a random option id to a skill id and level, read from a CSV
 * record by column position. Both ids go through DataFunc.ConvertHexU32, while the level is a
 * typed byte read. GetValueAtIndex returns fields by the same positions, and CopyTo copies all
 * three.
 */
using UnityEngine;

[System.Serializable]
public class SpecialOptionTable
{
	public	const	byte	iRandoptionId	= 0		;
	public	const	byte	iSkillId	= 1		;
	public	const	byte	iLevel	= 2		;

	[UnityEngine.SerializeField] private int _randoptionId;
	[UnityEngine.SerializeField] private int _skillId;
	[UnityEngine.SerializeField] private byte _level;

	public int randoptionId
	{
		get { return _randoptionId; }
		set { _randoptionId = value; }
	}

	public int skillId
	{
		get { return _skillId; }
		set { _skillId = value; }
	}

	public byte level
	{
		get { return _level; }
		set { _level = value; }
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
			return;

		randoptionId = DataFunc.ConvertHexU32(reader.GetField(iRandoptionId));
		skillId = DataFunc.ConvertHexU32(reader.GetField(iSkillId));
		level = reader.GetField<byte>(iLevel);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case	iRandoptionId:		return(randoptionId);
			case	iSkillId:		return(skillId);
			// The level comes back boxed as a byte.
			case	iLevel:		return(level);
		}

		return(null);
	}

	public void CopyTo (SpecialOptionTable other)
	{
		other.randoptionId = randoptionId;
		other.skillId = skillId;
		other.level = level;
	}
}
