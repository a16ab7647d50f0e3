/*
 * Holds one row of the rebirth table as serialisable fields and moves it between three forms.
 * ReadData fills the fields from a CSV record, GetValueAtIndex hands one back by column number,
 * and CopyTo writes all eleven into another row. The column numbers tie the three methods
 * together, so a new column must be added to each of them at the same position.
 */
using UnityEngine;

/// <summary>
/// One rebirth step of a creature: the grade it starts from, the required level, gold and up to three material monsters, and the creature it becomes.
/// </summary>
[System.Serializable]
public class CreatureRebirth
{
	#region Const_Member

	/// <summary>
	/// ReadData and GetValueAtIndex use these column numbers as literals, not through the
	/// constants, so any renumbering here has to be repeated in both methods.
	/// </summary>
	public const byte iCreatureId = 0;
	public const byte iGrade = 1;
	public const byte iLevel = 2;
	public const byte iCreatureId2 = 3;
	public const byte iGold = 4;
	/// <summary>
	/// Three material slots, each an id column directly followed by its count column.
	/// </summary>
	public const byte iMonsterId1 = 5;
	public const byte iMonsterCount1 = 6;
	public const byte iMonsterId2 = 7;
	public const byte iMonsterCount2 = 8;
	public const byte iMonsterId3 = 9;
	public const byte iMonsterCount3 = 10;
	#endregion // Const_Member

	#region Variable_Member

	/// <summary>
	/// Ids are parsed as unsigned hex and then stored as int, so a code above 0x7FFFFFFF becomes
	/// negative, and an empty cell becomes -1.
	/// </summary>
	[SerializeField]
	private int					_creatureId;
	/// <summary>
	/// Stored as a byte and read with GetField&lt;byte&gt;, so the column has to fit 0 to 255.
	/// </summary>
	[SerializeField]
	private byte					_grade;
	[SerializeField]
	private int					_level;
	[SerializeField]
	private int					_creatureId2;
	[SerializeField]
	private int					_gold;
	[SerializeField]
	private int					_monsterId1;
	[SerializeField]
	private int					_monsterCount1;
	[SerializeField]
	private int					_monsterId2;
	[SerializeField]
	private int					_monsterCount2;
	[SerializeField]
	private int					_monsterId3;
	[SerializeField]
	private int					_monsterCount3;
	#endregion // Variable_Member

	#region Property

	public int creatureId
	{
		get
		{
			return _creatureId;
		}
		
		set
		{
			_creatureId = value;
		}
	}

	public byte grade
	{
		get
		{
			return _grade;
		}
		
		set
		{
			_grade = value;
		}
	}

	public int level
	{
		get
		{
			return _level;
		}
		
		set
		{
			_level = value;
		}
	}

	public int creatureId2
	{
		get
		{
			return _creatureId2;
		}
		
		set
		{
			_creatureId2 = value;
		}
	}

	public int gold
	{
		get
		{
			return _gold;
		}
		
		set
		{
			_gold = value;
		}
	}

	public int monsterId1
	{
		get
		{
			return _monsterId1;
		}
		
		set
		{
			_monsterId1 = value;
		}
	}

	public int monsterCount1
	{
		get
		{
			return _monsterCount1;
		}
		
		set
		{
			_monsterCount1 = value;
		}
	}

	public int monsterId2
	{
		get
		{
			return _monsterId2;
		}
		
		set
		{
			_monsterId2 = value;
		}
	}

	public int monsterCount2
	{
		get
		{
			return _monsterCount2;
		}
		
		set
		{
			_monsterCount2 = value;
		}
	}

	public int monsterId3
	{
		get
		{
			return _monsterId3;
		}
		
		set
		{
			_monsterId3 = value;
		}
	}

	public int monsterCount3
	{
		get
		{
			return _monsterCount3;
		}
		
		set
		{
			_monsterCount3 = value;
		}
	}

	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 10 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// Id columns hold hex text: "1A" gives 26, and an empty or unreadable cell gives -1
		// instead of an error.
		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		// Grade, level, gold and counts are parsed by the reader itself as decimal numbers.
		grade = reader.GetField<byte>(1);
		level = reader.GetField<int>(2);
		creatureId2 = DataFunc.ConvertHexU32(reader.GetField(3));
		gold = reader.GetField<int>(4);
		// An unused material slot with an empty id cell ends up as -1 here.
		monsterId1 = DataFunc.ConvertHexU32(reader.GetField(5));
		monsterCount1 = reader.GetField<int>(6);
		monsterId2 = DataFunc.ConvertHexU32(reader.GetField(7));
		monsterCount2 = reader.GetField<int>(8);
		monsterId3 = DataFunc.ConvertHexU32(reader.GetField(9));
		monsterCount3 = reader.GetField<int>(10);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 10 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		// Each field comes back boxed, so callers should compare results by value or text, not by
		// reference.
		switch(index)
		{
		case 0:
			return creatureId;
		case 1:
			return grade;
		case 2:
			return level;
		case 3:
			return creatureId2;
		case 4:
			return gold;
		case 5:
			return monsterId1;
		case 6:
			return monsterCount1;
		case 7:
			return monsterId2;
		case 8:
			return monsterCount2;
		case 9:
			return monsterId3;
		case 10:
			return monsterCount3;
		default:
			return null;
		}
	}

	/// <summary>
	/// Overwrites every field of other, which must not be null. All fields are value types, so the
	/// two rows share nothing afterwards.
	/// </summary>
	public void CopyTo(CreatureRebirth other)
	{
		other.creatureId = creatureId;
		other.grade = grade;
		other.level = level;
		other.creatureId2 = creatureId2;
		other.gold = gold;
		other.monsterId1 = monsterId1;
		other.monsterCount1 = monsterCount1;
		other.monsterId2 = monsterId2;
		other.monsterCount2 = monsterCount2;
		other.monsterId3 = monsterId3;
		other.monsterCount3 = monsterCount3;
	}
}
