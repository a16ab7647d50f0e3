/*
 * Defines two CSV-backed row types for equipment transcendence tables. Each class reads one record
 * by fixed column position in ReadData, exposes the same columns by number through GetValueAtIndex
 * for generic table lookups, and copies every field with CopyTo. The i-prefixed constants hold
 * those column numbers, and the fields are serialized by Unity so rows can be stored in assets.
 */
using UnityEngine;

[System.Serializable]
public class TranscendEnchant
{
	/// <summary>
	/// Column positions shared by ReadData and GetValueAtIndex. Adding a column means updating both
	/// methods and CopyTo in the same order.
	/// </summary>
	public const byte iWeaponKind = (byte)0;
	public const byte iGrade = (byte)1;
	public const byte iEquipType = (byte)2;
	public const byte iSecretgrade = (byte)3;
	public const byte iEnchantNum = (byte)4;
	public const byte iAp = (byte)5;
	public const byte iMastery = (byte)6;
	public const byte iCr = (byte)7;
	public const byte iDr = (byte)8;
	public const byte iHp = (byte)9;
	public const byte iDgr = (byte)10;
	public const byte iHr = (byte)11;
	public const byte iCar = (byte)12;
	public const byte iCadr = (byte)13;
	public const byte iCp = (byte)14;

	[SerializeField]
	private byte	_weaponKind;
	public byte weaponKind
	{
		get { return _weaponKind; }
		set { _weaponKind = value; }
	}

	[SerializeField]
	private byte	_grade;
	public byte grade
	{
		get { return _grade; }
		set { _grade = value; }
	}

	[SerializeField]
	private byte	_equipType;
	public byte equipType
	{
		get { return _equipType; }
		set { _equipType = value; }
	}

	[SerializeField]
	private byte	_secretgrade;
	public byte secretgrade
	{
		get { return _secretgrade; }
		set { _secretgrade = value; }
	}

	[SerializeField]
	private byte	_enchantNum;
	public byte enchantNum
	{
		get { return _enchantNum; }
		set { _enchantNum = value; }
	}

	[SerializeField]
	private int	_ap;
	public int ap
	{
		get { return _ap; }
		set { _ap = value; }
	}

	[SerializeField]
	private float	_mastery;
	public float mastery
	{
		get { return _mastery; }
		set { _mastery = value; }
	}

	[SerializeField]
	private float	_cr;
	public float cr
	{
		get { return _cr; }
		set { _cr = value; }
	}

	[SerializeField]
	private float	_dr;
	public float dr
	{
		get { return _dr; }
		set { _dr = value; }
	}

	[SerializeField]
	private int	_hp;
	public int hp
	{
		get { return _hp; }
		set { _hp = value; }
	}

	[SerializeField]
	private float	_dgr;
	public float dgr
	{
		get { return _dgr; }
		set { _dgr = value; }
	}

	[SerializeField]
	private float	_hr;
	public float hr
	{
		get { return _hr; }
		set { _hr = value; }
	}

	[SerializeField]
	private float	_car;
	public float car
	{
		get { return _car; }
		set { _car = value; }
	}

	[SerializeField]
	private float	_cadr;
	public float cadr
	{
		get { return _cadr; }
		set { _cadr = value; }
	}

	[SerializeField]
	private int	_cp;
	public int cp
	{
		get { return _cp; }
		set { _cp = value; }
	}

	/// <summary>
	/// A null reader or an empty record leaves every field at its previous value. GetField parses
	/// each column as the target type, so the column order must match the constants above.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		weaponKind = (byte)reader.GetField<byte>(0);
		grade = (byte)reader.GetField<byte>(1);
		equipType = (byte)reader.GetField<byte>(2);
		secretgrade = (byte)reader.GetField<byte>(3);
		enchantNum = (byte)reader.GetField<byte>(4);
		ap = (int)reader.GetField<int>(5);
		mastery = (float)reader.GetField<float>(6);
		cr = (float)reader.GetField<float>(7);
		dr = (float)reader.GetField<float>(8);
		hp = (int)reader.GetField<int>(9);
		dgr = (float)reader.GetField<float>(10);
		hr = (float)reader.GetField<float>(11);
		car = (float)reader.GetField<float>(12);
		cadr = (float)reader.GetField<float>(13);
		cp = (int)reader.GetField<int>(14);
	}

	/// <summary>
	/// Returns the field boxed as object, keeping its own type (byte, int or float); any index
	/// outside 0 to 14 yields null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch ((int)index)
		{
			case 0: return weaponKind;
			case 1: return grade;
			case 2: return equipType;
			case 3: return secretgrade;
			case 4: return enchantNum;
			case 5: return ap;
			case 6: return mastery;
			case 7: return cr;
			case 8: return dr;
			case 9: return hp;
			case 10: return dgr;
			case 11: return hr;
			case 12: return car;
			case 13: return cadr;
			case 14: return cp;
			default: return null;
		}
	}

	/// <summary>
	/// Field-by-field copy into an existing instance; other must not be null.
	/// </summary>
	public void CopyTo(TranscendEnchant other)
	{
		other.weaponKind = this.weaponKind;
		other.grade = this.grade;
		other.equipType = this.equipType;
		other.secretgrade = this.secretgrade;
		other.enchantNum = this.enchantNum;
		other.ap = this.ap;
		other.mastery = this.mastery;
		other.cr = this.cr;
		other.dr = this.dr;
		other.hp = this.hp;
		other.dgr = this.dgr;
		other.hr = this.hr;
		other.car = this.car;
		other.cadr = this.cadr;
		other.cp = this.cp;
	}
}

[System.Serializable]
public class TranscendTable
{
	/// <summary>
	/// Columns for equipment type, secret grade and transcendence max, read in this order.
	/// </summary>
	public const byte iEquipType = (byte)0;
	public const byte iSecretGrade = (byte)1;
	public const byte iTranscendMax = (byte)2;

	[SerializeField]
	private byte	_equipType;
	public byte equipType
	{
		get { return _equipType; }
		set { _equipType = value; }
	}

	[SerializeField]
	private byte	_secretGrade;
	public byte secretGrade
	{
		get { return _secretGrade; }
		set { _secretGrade = value; }
	}

	[SerializeField]
	private byte	_transcendMax;
	public byte transcendMax
	{
		get { return _transcendMax; }
		set { _transcendMax = value; }
	}

	/// <summary>
	/// A null reader or an empty record leaves the previous values unchanged.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		equipType = (byte)reader.GetField<byte>(0);
		secretGrade = (byte)reader.GetField<byte>(1);
		transcendMax = (byte)reader.GetField<byte>(2);
	}

	/// <summary>
	/// Boxed column value for 0 to 2, and null for any other number.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch ((int)index)
		{
			case 0: return equipType;
			case 1: return secretGrade;
			case 2: return transcendMax;
			default: return null;
		}
	}

	/// <summary>
	/// Overwrites all three fields of an existing instance; other must not be null.
	/// </summary>
	public void CopyTo(TranscendTable other)
	{
		other.equipType = this.equipType;
		other.secretGrade = this.secretGrade;
		other.transcendMax = this.transcendMax;
	}
}
