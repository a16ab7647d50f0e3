using UnityEngine;

/// <summary>
/// Skill level row. Column 0 is the skill id and column 1 the highest level; columns 2 to 25 give
/// the genes needed to raise the skill from level 1 to 24 upwards, and columns 26 to 49 the extra
/// MP cast cost at levels 1 to 25 onwards.
/// </summary>
[System.Serializable]
public class SkillLevelTable
{
	#region Const_Member

	public const byte iSkillId = 0;
	public const byte iMaxLevel = 1;
	public const byte iNeedGene = 2;
	public const byte iExtraCost = 26;
	public const byte LEVEL_COUNT = 24;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_skillId;
	[SerializeField]
	private byte				_maxLevel;
	[SerializeField]
	private int[]				_needGene = new int[LEVEL_COUNT];
	[SerializeField]
	private byte[]				_extraCost = new byte[LEVEL_COUNT];
	#endregion // Variable_Member

	#region Property

	public int skillId
	{
		get
		{
			return _skillId;
		}
		
		set
		{
			_skillId = value;
		}
	}

	public byte maxLevel
	{
		get
		{
			return _maxLevel;
		}
		
		set
		{
			_maxLevel = value;
		}
	}

	public int[] needGene
	{
		get
		{
			return _needGene;
		}
	}

	public byte[] extraCost
	{
		get
		{
			return _extraCost;
		}
	}
	#endregion // Property

	/// <summary>
	/// Reads the skill id (hex), the highest level, then the gene and extra cost columns. An empty
	/// record or a null reader leaves every field at its previous value.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		skillId = DataFunc.ConvertHexU32(reader.GetField(iSkillId));
		maxLevel = reader.GetField<byte>(iMaxLevel);

		_needGene = new int[LEVEL_COUNT];
		_extraCost = new byte[LEVEL_COUNT];
		for (int i = 0; i < LEVEL_COUNT; ++i)
		{
			_needGene[i] = reader.GetField<int>(iNeedGene + i);
			_extraCost[i] = reader.GetField<byte>(iExtraCost + i);
		}
	}

	/// <summary>
	/// Column 0 gives the skill id, 1 the highest level, 2 to 25 a boxed int gene count and 26 to
	/// 49 a boxed byte extra cost; any other column gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		if (index == iSkillId)
			return skillId;

		if (index == iMaxLevel)
			return maxLevel;

		if (index >= iNeedGene && index < iNeedGene + LEVEL_COUNT)
			return (_needGene != null && _needGene.Length > index - iNeedGene) ? _needGene[index - iNeedGene] : 0;

		if (index >= iExtraCost && index < iExtraCost + LEVEL_COUNT)
			return (_extraCost != null && _extraCost.Length > index - iExtraCost) ? _extraCost[index - iExtraCost] : (byte)0;

		return null;
	}

	public void CopyTo(SkillLevelTable other)
	{
		other.skillId = skillId;
		other.maxLevel = maxLevel;
		other._needGene = (int[])_needGene.Clone();
		other._extraCost = (byte[])_extraCost.Clone();
	}
}
