using UnityEngine;

/// <summary>
/// Damage factors of a job against rock (melee), scissors (range) and paper (magic) targets; row n is job n + 1.
/// </summary>
[System.Serializable]
public class CreatureType
{
	#region Const_Member

	public const byte iMeleeAttack = 0;
	public const byte iRangeAttack = 1;
	public const byte iMagicAttack = 2;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private float					_meleeAttack;
	[SerializeField]
	private float					_rangeAttack;
	[SerializeField]
	private float					_magicAttack;
	#endregion // Variable_Member

	#region Property

	public float meleeAttack
	{
		get { return _meleeAttack; }
		set { _meleeAttack = value; }
	}

	public float rangeAttack
	{
		get { return _rangeAttack; }
		set { _rangeAttack = value; }
	}

	public float magicAttack
	{
		get { return _magicAttack; }
		set { _magicAttack = value; }
	}

	#endregion // Property

	/// <summary>
	/// Reads the columns in the order of the i* constants; an empty record leaves the row as it is.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		meleeAttack = reader.GetField<float>(0);
		rangeAttack = reader.GetField<float>(1);
		magicAttack = reader.GetField<float>(2);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return meleeAttack;
		case 1:
			return rangeAttack;
		case 2:
			return magicAttack;
		default:
			return null;
		}
	}
}
