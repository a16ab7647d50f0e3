/*
 * Holds one row of the skill learning table: a grade and a level plus five bool flags. ReadData
 * fills it from a CSV record by position, GetValueAtIndex returns fields by the same positions,
 * and CopyTo duplicates a row. The Index enum maps onto the i-constants, so casting an Index
 * member to int gives the number GetValueAtIndex expects.
 */
using UnityEngine;
using System;

// -------------------------------------------------------------------------------------
// LearnSkillTable.csv
// -------------------------------------------------------------------------------------
[Serializable]
public class LearnSkillTable
{
	/// <summary>
	/// Field numbers in GetValueAtIndex order; c2 to c4 are the unlock columns of skills 1 to 3.
	/// </summary>
	public enum Index
	{
		Grade = iGrade,
		Level = iLevel,
		c2 = iSkill1,
		c3 = iSkill2,
		c4 = iSkill3,
		loveC2 = iLoveC2,
		loveC3 = iLoveC3,
	}

	// "Grade"
	public const byte iGrade = 0;
	// "Level"
	public const byte iLevel = 1;
	// "Skill1"
	public const byte iSkill1 = 2;
	// "Skill2"
	public const byte iSkill2 = 3;
	// "Skill3"
	public const byte iSkill3 = 4;
	// "LoveC2"
	public const byte iLoveC2 = 5;
	// "LoveC3"
	public const byte iLoveC3 = 6;

	// "Grade"
	[SerializeField]
	private byte _grade = (byte)0;
	// "Level"
	[SerializeField]
	private byte _level = (byte)0;
	// "Skill1"
	[SerializeField]
	private bool _skill1 = false;
	// "Skill2"
	[SerializeField]
	private bool _skill2 = false;
	// "Skill3"
	[SerializeField]
	private bool _skill3 = false;
	// "LoveC2"
	[SerializeField]
	private bool _loveC2 = false;
	// "LoveC3"
	[SerializeField]
	private bool _loveC3 = false;


	// "Grade"
	public byte grade
	{
		get { return _grade;  }
		set { _grade = value;  }
	}

	// "Level"
	public byte level
	{
		get { return _level;  }
		set { _level = value;  }
	}

	// "Skill1"
	public bool skill1
	{
		get { return _skill1;  }
		set { _skill1 = value;  }
	}

	// "Skill2"
	public bool skill2
	{
		get { return _skill2;  }
		set { _skill2 = value;  }
	}

	// "Skill3"
	public bool skill3
	{
		get { return _skill3;  }
		set { _skill3 = value;  }
	}

	// "LoveC2"
	public bool loveC2
	{
		get { return _loveC2;  }
		set { _loveC2 = value;  }
	}

	// "LoveC3"
	public bool loveC3
	{
		get { return _loveC3;  }
		set { _loveC3 = value;  }
	}


	public void ReadData( CsvHelper.CsvReader reader )
	{
		if ( reader == null || reader.IsRecordEmpty() )
			return;

		this.grade = reader.GetField<byte>( 0 );
		this.level = reader.GetField<byte>( 1 );
		// Columns 2 to 6 are read as bool, so their cells must hold text that the reader can
		// convert to true or false.
		this.skill1 = reader.GetField<bool>( 2 );
		this.skill2 = reader.GetField<bool>( 3 );
		this.skill3 = reader.GetField<bool>( 4 );
		this.loveC2 = reader.GetField<bool>( 5 );
		this.loveC3 = reader.GetField<bool>( 6 );
	}


	/// <summary>
	/// Bool fields come back boxed and print as "True" or "False", so a text match needs that
	/// casing. For example, the string "true" would not equal a boxed true.
	/// </summary>
	public object GetValueAtIndex( int index )
	{
		switch (index)
		{
		case 0:
			return grade;
		case 1:
			return level;
		case 2:
			return skill1;
		case 3:
			return skill2;
		case 4:
			return skill3;
		case 5:
			return loveC2;
		case 6:
			return loveC3;
		}

		return null;
	}


	/// <summary>
	/// Copies all seven fields, so grade and level travel together with their flags.
	/// </summary>
	public void CopyTo( LearnSkillTable other )
	{
		other.grade = this.grade;
		other.level = this.level;
		other.skill1 = this.skill1;
		other.skill2 = this.skill2;
		other.skill3 = this.skill3;
		other.loveC2 = this.loveC2;
		other.loveC3 = this.loveC3;
	}
}
