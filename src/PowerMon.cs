/*
 * Holds one monster immunity record of eleven columns: a monster id read as hexadecimal text and
 * ten byte immunity slots. ReadData fills the fields from the current CsvHelper record,
 * GetValueAtIndex returns them by the same column numbers the i* constants give, and CopyTo writes
 * every field into another row. The properties are plain pass-throughs, so nothing checks the
 * values after reading.
 */
using UnityEngine;

/// <summary>
/// One row of the monster immunity table: the status effects a monster is immune to (0xff for none).
/// </summary>
[System.Serializable]
public class PowerMon
{
	#region Const_Member

	/// <summary>
	/// Each constant equals the column number that ReadData passes to GetField and that
	/// GetValueAtIndex switches on. Both use literal numbers, so moving a column means changing all
	/// three places.
	/// </summary>
	public const byte iMonsterId = 0;
	public const byte iEffectImmune1 = 1;
	public const byte iEffectImmune2 = 2;
	public const byte iEffectImmune3 = 3;
	public const byte iEffectImmune4 = 4;
	public const byte iEffectImmune5 = 5;
	public const byte iEffectImmune6 = 6;
	public const byte iEffectImmune7 = 7;
	public const byte iEffectImmune8 = 8;
	public const byte iEffectImmune9 = 9;
	public const byte iEffectImmune10 = 10;
	#endregion // Const_Member

	#region Variable_Member

	/// <summary>
	/// Unity serializes these private fields with the asset; the public properties only read and
	/// write them.
	/// </summary>
	[SerializeField]
	private int					_monsterId;
	[SerializeField]
	private byte					_effectImmune1;
	[SerializeField]
	private byte					_effectImmune2;
	[SerializeField]
	private byte					_effectImmune3;
	[SerializeField]
	private byte					_effectImmune4;
	[SerializeField]
	private byte					_effectImmune5;
	[SerializeField]
	private byte					_effectImmune6;
	[SerializeField]
	private byte					_effectImmune7;
	[SerializeField]
	private byte					_effectImmune8;
	[SerializeField]
	private byte					_effectImmune9;
	[SerializeField]
	private byte					_effectImmune10;
	#endregion // Variable_Member

	#region Property

	public int monsterId
	{
		get { return _monsterId; }
		set { _monsterId = value; }
	}

	public byte effectImmune1
	{
		get { return _effectImmune1; }
		set { _effectImmune1 = value; }
	}

	public byte effectImmune2
	{
		get { return _effectImmune2; }
		set { _effectImmune2 = value; }
	}

	public byte effectImmune3
	{
		get { return _effectImmune3; }
		set { _effectImmune3 = value; }
	}

	public byte effectImmune4
	{
		get { return _effectImmune4; }
		set { _effectImmune4 = value; }
	}

	public byte effectImmune5
	{
		get { return _effectImmune5; }
		set { _effectImmune5 = value; }
	}

	public byte effectImmune6
	{
		get { return _effectImmune6; }
		set { _effectImmune6 = value; }
	}

	public byte effectImmune7
	{
		get { return _effectImmune7; }
		set { _effectImmune7 = value; }
	}

	public byte effectImmune8
	{
		get { return _effectImmune8; }
		set { _effectImmune8 = value; }
	}

	public byte effectImmune9
	{
		get { return _effectImmune9; }
		set { _effectImmune9 = value; }
	}

	public byte effectImmune10
	{
		get { return _effectImmune10; }
		set { _effectImmune10 = value; }
	}

	#endregion // Property

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// With no reader or an empty record the method returns before any assignment, so a reused
		// row keeps all its earlier values.
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		monsterId = DataFunc.ConvertHexU32(reader.GetField(0));
		// CsvHelper converts the slots straight to byte, so a cell holding text or a number
		// outside 0 to 255 cannot be read into them.
		effectImmune1 = reader.GetField<byte>(1);
		effectImmune2 = reader.GetField<byte>(2);
		effectImmune3 = reader.GetField<byte>(3);
		effectImmune4 = reader.GetField<byte>(4);
		effectImmune5 = reader.GetField<byte>(5);
		effectImmune6 = reader.GetField<byte>(6);
		effectImmune7 = reader.GetField<byte>(7);
		effectImmune8 = reader.GetField<byte>(8);
		effectImmune9 = reader.GetField<byte>(9);
		effectImmune10 = reader.GetField<byte>(10);
	}

	/// <summary>
	/// Index 0 comes back as a boxed int and 1 to 10 as boxed bytes, so object Equals against an
	/// int matches only the id; any index outside 0 to 10 gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return monsterId;
		case 1:
			return effectImmune1;
		case 2:
			return effectImmune2;
		case 3:
			return effectImmune3;
		case 4:
			return effectImmune4;
		case 5:
			return effectImmune5;
		case 6:
			return effectImmune6;
		case 7:
			return effectImmune7;
		case 8:
			return effectImmune8;
		case 9:
			return effectImmune9;
		case 10:
			return effectImmune10;
		default:
			return null;
		}
	}

	/// <summary>
	/// Copies field by field into an existing instance; a null target throws on the first
	/// assignment.
	/// </summary>
	public void CopyTo(PowerMon other)
	{
		other.monsterId = monsterId;
		other.effectImmune1 = effectImmune1;
		other.effectImmune2 = effectImmune2;
		other.effectImmune3 = effectImmune3;
		other.effectImmune4 = effectImmune4;
		other.effectImmune5 = effectImmune5;
		other.effectImmune6 = effectImmune6;
		other.effectImmune7 = effectImmune7;
		other.effectImmune8 = effectImmune8;
		other.effectImmune9 = effectImmune9;
		other.effectImmune10 = effectImmune10;
	}
}
