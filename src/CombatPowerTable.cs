/*
 * Holds one row of a combat power data table: twelve base values, a stat value, a skill value,
 * nine potential values and twenty-five random-option values, 48 columns in all. ReadData fills
 * the row from the current CsvHelper record by fixed column position, GetValueAtIndex returns the
 * value at the same positions as boxed objects, and CopyTo copies the row into another instance.
 * The i-prefixed constants name those positions, so one number means the same column in the CSV,
 * in the switch and in lookups by field number such as CombatPowerTableManager.GetDataWithValue.
 * The class is Serializable and its private fields carry SerializeField, so Unity can store rows
 * inside the manager asset's array.
 */
using UnityEngine;
using System;

[Serializable]
public class CombatPowerTable
{
	/// <summary>
	/// Column positions 0 to 47, shared by ReadData's GetField calls, GetValueAtIndex's switch
	/// cases and callers that pass a field number. Adding or reordering a column means changing all
	/// three places together, or a lookup will read a different value than its constant names. Each
	/// constant is a byte, which converts implicitly to the int fieldNo parameter of the manager's
	/// lookup methods.
	/// </summary>
	public const byte iHp = 0;
	public const byte iMp = 1;
	public const byte iMpRegen = 2;
	public const byte iAttackPoint = 3;
	public const byte iMovePoint = 4;
	public const byte iDr = 5;
	public const byte iCr = 6;
	public const byte iDgrf = 7;
	public const byte iHr = 8;
	public const byte iCar = 9;
	public const byte iCadr = 10;
	public const byte iMastery = 11;
	/// <summary>
	/// Position 12 is the only byte column and position 13 is the single skill value. Both sit
	/// between the twelve base columns and the nine potential columns.
	/// </summary>
	public const byte iStatCombatpower = 12;
	public const byte iSkillCombatpower = 13;
	/// <summary>
	/// The nine potential columns take positions 14 to 22 in order, so potentialCombatpowerN is at
	/// 13 + N; for example, potentialCombatpower5 is at 18.
	/// </summary>
	public const byte iPotentialCombatpower1 = 14;
	public const byte iPotentialCombatpower2 = 15;
	public const byte iPotentialCombatpower3 = 16;
	public const byte iPotentialCombatpower4 = 17;
	public const byte iPotentialCombatpower5 = 18;
	public const byte iPotentialCombatpower6 = 19;
	public const byte iPotentialCombatpower7 = 20;
	public const byte iPotentialCombatpower8 = 21;
	public const byte iPotentialCombatpower9 = 22;
	/// <summary>
	/// The twenty-five random-option columns follow at positions 23 to 47, so
	/// randoptionCombatpowerN is at 22 + N. For example, randoptionCombatpower25 is at 47, the last
	/// column ReadData reads.
	/// </summary>
	public const byte iRandoptionCombatpower1 = 23;
	public const byte iRandoptionCombatpower2 = 24;
	public const byte iRandoptionCombatpower3 = 25;
	public const byte iRandoptionCombatpower4 = 26;
	public const byte iRandoptionCombatpower5 = 27;
	public const byte iRandoptionCombatpower6 = 28;
	public const byte iRandoptionCombatpower7 = 29;
	public const byte iRandoptionCombatpower8 = 30;
	public const byte iRandoptionCombatpower9 = 31;
	public const byte iRandoptionCombatpower10 = 32;
	public const byte iRandoptionCombatpower11 = 33;
	public const byte iRandoptionCombatpower12 = 34;
	public const byte iRandoptionCombatpower13 = 35;
	public const byte iRandoptionCombatpower14 = 36;
	public const byte iRandoptionCombatpower15 = 37;
	public const byte iRandoptionCombatpower16 = 38;
	public const byte iRandoptionCombatpower17 = 39;
	public const byte iRandoptionCombatpower18 = 40;
	public const byte iRandoptionCombatpower19 = 41;
	public const byte iRandoptionCombatpower20 = 42;
	public const byte iRandoptionCombatpower21 = 43;
	public const byte iRandoptionCombatpower22 = 44;
	public const byte iRandoptionCombatpower23 = 45;
	public const byte iRandoptionCombatpower24 = 46;
	public const byte iRandoptionCombatpower25 = 47;
	
	/// <summary>
	/// SerializeField makes Unity's serializer store these private fields. The public properties
	/// below pass values straight through with no range checks, so any int or float is accepted.
	/// </summary>
	[SerializeField]	private int _hp;
	[SerializeField]	private int _mp;
	[SerializeField]	private int _mpRegen;
	[SerializeField]	private int _attackPoint;
	/// <summary>
	/// movePoint through mastery, positions 4 to 11, are floats. Every other column except
	/// statCombatpower is an int.
	/// </summary>
	[SerializeField]	private float _movePoint;
	[SerializeField]	private float _dr;
	[SerializeField]	private float _cr;
	[SerializeField]	private float _dgrf;
	[SerializeField]	private float _hr;
	[SerializeField]	private float _car;
	[SerializeField]	private float _cadr;
	[SerializeField]	private float _mastery;
	/// <summary>
	/// Unlike the other combat power fields, this one is a byte, so it holds only 0 to 255.
	/// ReadData reads column 12 with GetField&lt;byte&gt;, and a CSV value such as 300 cannot
	/// convert to this type.
	/// </summary>
	[SerializeField]	private byte _statCombatpower;
	[SerializeField]	private int _skillCombatpower;
	[SerializeField]	private int _potentialCombatpower1;
	[SerializeField]	private int _potentialCombatpower2;
	[SerializeField]	private int _potentialCombatpower3;
	[SerializeField]	private int _potentialCombatpower4;
	[SerializeField]	private int _potentialCombatpower5;
	[SerializeField]	private int _potentialCombatpower6;
	[SerializeField]	private int _potentialCombatpower7;
	[SerializeField]	private int _potentialCombatpower8;
	[SerializeField]	private int _potentialCombatpower9;
	[SerializeField]	private int _randoptionCombatpower1;
	[SerializeField]	private int _randoptionCombatpower2;
	[SerializeField]	private int _randoptionCombatpower3;
	[SerializeField]	private int _randoptionCombatpower4;
	[SerializeField]	private int _randoptionCombatpower5;
	[SerializeField]	private int _randoptionCombatpower6;
	[SerializeField]	private int _randoptionCombatpower7;
	[SerializeField]	private int _randoptionCombatpower8;
	[SerializeField]	private int _randoptionCombatpower9;
	[SerializeField]	private int _randoptionCombatpower10;
	[SerializeField]	private int _randoptionCombatpower11;
	[SerializeField]	private int _randoptionCombatpower12;
	[SerializeField]	private int _randoptionCombatpower13;
	[SerializeField]	private int _randoptionCombatpower14;
	[SerializeField]	private int _randoptionCombatpower15;
	[SerializeField]	private int _randoptionCombatpower16;
	[SerializeField]	private int _randoptionCombatpower17;
	[SerializeField]	private int _randoptionCombatpower18;
	[SerializeField]	private int _randoptionCombatpower19;
	[SerializeField]	private int _randoptionCombatpower20;
	[SerializeField]	private int _randoptionCombatpower21;
	[SerializeField]	private int _randoptionCombatpower22;
	[SerializeField]	private int _randoptionCombatpower23;
	[SerializeField]	private int _randoptionCombatpower24;
	[SerializeField]	private int _randoptionCombatpower25;
	
	/// <summary>
	/// Each property only reads and writes its backing field. ReadData, GetValueAtIndex and CopyTo
	/// all go through these properties rather than touching the fields directly.
	/// </summary>
	public int hp { get { return _hp; } set { _hp = value; } }
	public int mp { get { return _mp; } set { _mp = value; } }
	public int mpRegen { get { return _mpRegen; } set { _mpRegen = value; } }
	public int attackPoint { get { return _attackPoint; } set { _attackPoint = value; } }
	public float movePoint { get { return _movePoint; } set { _movePoint = value; } }
	public float dr { get { return _dr; } set { _dr = value; } }
	public float cr { get { return _cr; } set { _cr = value; } }
	public float dgrf { get { return _dgrf; } set { _dgrf = value; } }
	public float hr { get { return _hr; } set { _hr = value; } }
	public float car { get { return _car; } set { _car = value; } }
	public float cadr { get { return _cadr; } set { _cadr = value; } }
	public float mastery { get { return _mastery; } set { _mastery = value; } }
	public byte statCombatpower { get { return _statCombatpower; } set { _statCombatpower = value; } }
	public int skillCombatpower { get { return _skillCombatpower; } set { _skillCombatpower = value; } }
	public int potentialCombatpower1 { get { return _potentialCombatpower1; } set { _potentialCombatpower1 = value; } }
	public int potentialCombatpower2 { get { return _potentialCombatpower2; } set { _potentialCombatpower2 = value; } }
	public int potentialCombatpower3 { get { return _potentialCombatpower3; } set { _potentialCombatpower3 = value; } }
	public int potentialCombatpower4 { get { return _potentialCombatpower4; } set { _potentialCombatpower4 = value; } }
	public int potentialCombatpower5 { get { return _potentialCombatpower5; } set { _potentialCombatpower5 = value; } }
	public int potentialCombatpower6 { get { return _potentialCombatpower6; } set { _potentialCombatpower6 = value; } }
	public int potentialCombatpower7 { get { return _potentialCombatpower7; } set { _potentialCombatpower7 = value; } }
	public int potentialCombatpower8 { get { return _potentialCombatpower8; } set { _potentialCombatpower8 = value; } }
	public int potentialCombatpower9 { get { return _potentialCombatpower9; } set { _potentialCombatpower9 = value; } }
	public int randoptionCombatpower1 { get { return _randoptionCombatpower1; } set { _randoptionCombatpower1 = value; } }
	public int randoptionCombatpower2 { get { return _randoptionCombatpower2; } set { _randoptionCombatpower2 = value; } }
	public int randoptionCombatpower3 { get { return _randoptionCombatpower3; } set { _randoptionCombatpower3 = value; } }
	public int randoptionCombatpower4 { get { return _randoptionCombatpower4; } set { _randoptionCombatpower4 = value; } }
	public int randoptionCombatpower5 { get { return _randoptionCombatpower5; } set { _randoptionCombatpower5 = value; } }
	public int randoptionCombatpower6 { get { return _randoptionCombatpower6; } set { _randoptionCombatpower6 = value; } }
	public int randoptionCombatpower7 { get { return _randoptionCombatpower7; } set { _randoptionCombatpower7 = value; } }
	public int randoptionCombatpower8 { get { return _randoptionCombatpower8; } set { _randoptionCombatpower8 = value; } }
	public int randoptionCombatpower9 { get { return _randoptionCombatpower9; } set { _randoptionCombatpower9 = value; } }
	public int randoptionCombatpower10 { get { return _randoptionCombatpower10; } set { _randoptionCombatpower10 = value; } }
	public int randoptionCombatpower11 { get { return _randoptionCombatpower11; } set { _randoptionCombatpower11 = value; } }
	public int randoptionCombatpower12 { get { return _randoptionCombatpower12; } set { _randoptionCombatpower12 = value; } }
	public int randoptionCombatpower13 { get { return _randoptionCombatpower13; } set { _randoptionCombatpower13 = value; } }
	public int randoptionCombatpower14 { get { return _randoptionCombatpower14; } set { _randoptionCombatpower14 = value; } }
	public int randoptionCombatpower15 { get { return _randoptionCombatpower15; } set { _randoptionCombatpower15 = value; } }
	public int randoptionCombatpower16 { get { return _randoptionCombatpower16; } set { _randoptionCombatpower16 = value; } }
	public int randoptionCombatpower17 { get { return _randoptionCombatpower17; } set { _randoptionCombatpower17 = value; } }
	public int randoptionCombatpower18 { get { return _randoptionCombatpower18; } set { _randoptionCombatpower18 = value; } }
	public int randoptionCombatpower19 { get { return _randoptionCombatpower19; } set { _randoptionCombatpower19 = value; } }
	public int randoptionCombatpower20 { get { return _randoptionCombatpower20; } set { _randoptionCombatpower20 = value; } }
	public int randoptionCombatpower21 { get { return _randoptionCombatpower21; } set { _randoptionCombatpower21 = value; } }
	public int randoptionCombatpower22 { get { return _randoptionCombatpower22; } set { _randoptionCombatpower22 = value; } }
	public int randoptionCombatpower23 { get { return _randoptionCombatpower23; } set { _randoptionCombatpower23 = value; } }
	public int randoptionCombatpower24 { get { return _randoptionCombatpower24; } set { _randoptionCombatpower24 = value; } }
	public int randoptionCombatpower25 { get { return _randoptionCombatpower25; } set { _randoptionCombatpower25 = value; } }

	
	/// <summary>
	/// Overwrites every value from the reader's current record, reading columns by zero-based
	/// position rather than by header name, so the CSV column order must match the i-constants
	/// exactly. A null reader or an empty record returns early and leaves the existing values
	/// untouched, so an instance reused on an empty line keeps the previous row's data.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader){
		if(reader == null || reader.IsRecordEmpty()) return;

		// GetField<T> converts each column's text to the property's type. A column that fails to
		// convert, such as text in an int column, throws from CsvHelper and stops the read
		// partway, and the fields assigned before it have already been overwritten.
		hp = reader.GetField<int>(0);
		mp = reader.GetField<int>(1);
		mpRegen = reader.GetField<int>(2);
		attackPoint = reader.GetField<int>(3);
		// Columns 4 to 11 are parsed as float, so a value like 1.25 is accepted here but would
		// fail in the int columns on either side.
		movePoint = reader.GetField<float>(4);
		dr = reader.GetField<float>(5);
		cr = reader.GetField<float>(6);
		dgrf = reader.GetField<float>(7);
		hr = reader.GetField<float>(8);
		car = reader.GetField<float>(9);
		cadr = reader.GetField<float>(10);
		mastery = reader.GetField<float>(11);
		// Column 12 is read as byte to match _statCombatpower's type.
		statCombatpower = reader.GetField<byte>(12);
		skillCombatpower = reader.GetField<int>(13);
		// Columns 14 to 22 fill potentialCombatpower1 to potentialCombatpower9 in order.
		potentialCombatpower1 = reader.GetField<int>(14);
		potentialCombatpower2 = reader.GetField<int>(15);
		potentialCombatpower3 = reader.GetField<int>(16);
		potentialCombatpower4 = reader.GetField<int>(17);
		potentialCombatpower5 = reader.GetField<int>(18);
		potentialCombatpower6 = reader.GetField<int>(19);
		potentialCombatpower7 = reader.GetField<int>(20);
		potentialCombatpower8 = reader.GetField<int>(21);
		potentialCombatpower9 = reader.GetField<int>(22);
		// Columns 23 to 47 fill randoptionCombatpower1 to randoptionCombatpower25. A record needs
		// all 48 fields, since GetField(47) must find a 48th column.
		randoptionCombatpower1 = reader.GetField<int>(23);
		randoptionCombatpower2 = reader.GetField<int>(24);
		randoptionCombatpower3 = reader.GetField<int>(25);
		randoptionCombatpower4 = reader.GetField<int>(26);
		randoptionCombatpower5 = reader.GetField<int>(27);
		randoptionCombatpower6 = reader.GetField<int>(28);
		randoptionCombatpower7 = reader.GetField<int>(29);
		randoptionCombatpower8 = reader.GetField<int>(30);
		randoptionCombatpower9 = reader.GetField<int>(31);
		randoptionCombatpower10 = reader.GetField<int>(32);
		randoptionCombatpower11 = reader.GetField<int>(33);
		randoptionCombatpower12 = reader.GetField<int>(34);
		randoptionCombatpower13 = reader.GetField<int>(35);
		randoptionCombatpower14 = reader.GetField<int>(36);
		randoptionCombatpower15 = reader.GetField<int>(37);
		randoptionCombatpower16 = reader.GetField<int>(38);
		randoptionCombatpower17 = reader.GetField<int>(39);
		randoptionCombatpower18 = reader.GetField<int>(40);
		randoptionCombatpower19 = reader.GetField<int>(41);
		randoptionCombatpower20 = reader.GetField<int>(42);
		randoptionCombatpower21 = reader.GetField<int>(43);
		randoptionCombatpower22 = reader.GetField<int>(44);
		randoptionCombatpower23 = reader.GetField<int>(45);
		randoptionCombatpower24 = reader.GetField<int>(46);
		randoptionCombatpower25 = reader.GetField<int>(47);
	}

	/// <summary>
	/// Returns the column at a field position as a boxed object, using the same numbering as
	/// ReadData and the i-constants, so callers can compare or display a column chosen at run time.
	/// The boxed type follows the property: float for positions 4 to 11, byte for 12 and int for
	/// the rest. For example, GetValueAtIndex(CombatPowerTable.iCr) returns cr boxed as a float.
	/// </summary>
	public object GetValueAtIndex(int index){
		switch(index){
			case 0: return hp;
			case 1: return mp;
			case 2: return mpRegen;
			case 3: return attackPoint;
			case 4: return movePoint;
			case 5: return dr;
			case 6: return cr;
			case 7: return dgrf;
			case 8: return hr;
			case 9: return car;
			case 10: return cadr;
			case 11: return mastery;
			// This case boxes a byte, so the result must be unboxed with (byte). An (int) cast on
			// this object throws InvalidCastException.
			case 12: return statCombatpower;
			case 13: return skillCombatpower;
			case 14: return potentialCombatpower1;
			case 15: return potentialCombatpower2;
			case 16: return potentialCombatpower3;
			case 17: return potentialCombatpower4;
			case 18: return potentialCombatpower5;
			case 19: return potentialCombatpower6;
			case 20: return potentialCombatpower7;
			case 21: return potentialCombatpower8;
			case 22: return potentialCombatpower9;
			case 23: return randoptionCombatpower1;
			case 24: return randoptionCombatpower2;
			case 25: return randoptionCombatpower3;
			case 26: return randoptionCombatpower4;
			case 27: return randoptionCombatpower5;
			case 28: return randoptionCombatpower6;
			case 29: return randoptionCombatpower7;
			case 30: return randoptionCombatpower8;
			case 31: return randoptionCombatpower9;
			case 32: return randoptionCombatpower10;
			case 33: return randoptionCombatpower11;
			case 34: return randoptionCombatpower12;
			case 35: return randoptionCombatpower13;
			case 36: return randoptionCombatpower14;
			case 37: return randoptionCombatpower15;
			case 38: return randoptionCombatpower16;
			case 39: return randoptionCombatpower17;
			case 40: return randoptionCombatpower18;
			case 41: return randoptionCombatpower19;
			case 42: return randoptionCombatpower20;
			case 43: return randoptionCombatpower21;
			case 44: return randoptionCombatpower22;
			case 45: return randoptionCombatpower23;
			case 46: return randoptionCombatpower24;
			case 47: return randoptionCombatpower25;
		}
		// Any position outside 0 to 47, including negatives, falls through the switch and yields
		// null instead of throwing.
		return null;
	}
	
	/// <summary>
	/// Copies all 48 values into another instance through its setters, overwriting whatever it
	/// held. other must not be null, or the first assignment throws NullReferenceException. Every
	/// column is a value type, so afterwards the two rows share no state, and later changes to one
	/// do not affect the other.
	/// </summary>
	public void CopyTo(CombatPowerTable other){
		other.hp = hp;
		other.mp = mp;
		other.mpRegen = mpRegen;
		other.attackPoint = attackPoint;
		other.movePoint = movePoint;
		other.dr = dr;
		other.cr = cr;
		other.dgrf = dgrf;
		other.hr = hr;
		other.car = car;
		other.cadr = cadr;
		other.mastery = mastery;
		other.statCombatpower = statCombatpower;
		other.skillCombatpower = skillCombatpower;
		other.potentialCombatpower1 = potentialCombatpower1;
		other.potentialCombatpower2 = potentialCombatpower2;
		other.potentialCombatpower3 = potentialCombatpower3;
		other.potentialCombatpower4 = potentialCombatpower4;
		other.potentialCombatpower5 = potentialCombatpower5;
		other.potentialCombatpower6 = potentialCombatpower6;
		other.potentialCombatpower7 = potentialCombatpower7;
		other.potentialCombatpower8 = potentialCombatpower8;
		other.potentialCombatpower9 = potentialCombatpower9;
		other.randoptionCombatpower1 = randoptionCombatpower1;
		other.randoptionCombatpower2 = randoptionCombatpower2;
		other.randoptionCombatpower3 = randoptionCombatpower3;
		other.randoptionCombatpower4 = randoptionCombatpower4;
		other.randoptionCombatpower5 = randoptionCombatpower5;
		other.randoptionCombatpower6 = randoptionCombatpower6;
		other.randoptionCombatpower7 = randoptionCombatpower7;
		other.randoptionCombatpower8 = randoptionCombatpower8;
		other.randoptionCombatpower9 = randoptionCombatpower9;
		other.randoptionCombatpower10 = randoptionCombatpower10;
		other.randoptionCombatpower11 = randoptionCombatpower11;
		other.randoptionCombatpower12 = randoptionCombatpower12;
		other.randoptionCombatpower13 = randoptionCombatpower13;
		other.randoptionCombatpower14 = randoptionCombatpower14;
		other.randoptionCombatpower15 = randoptionCombatpower15;
		other.randoptionCombatpower16 = randoptionCombatpower16;
		other.randoptionCombatpower17 = randoptionCombatpower17;
		other.randoptionCombatpower18 = randoptionCombatpower18;
		other.randoptionCombatpower19 = randoptionCombatpower19;
		other.randoptionCombatpower20 = randoptionCombatpower20;
		other.randoptionCombatpower21 = randoptionCombatpower21;
		other.randoptionCombatpower22 = randoptionCombatpower22;
		other.randoptionCombatpower23 = randoptionCombatpower23;
		other.randoptionCombatpower24 = randoptionCombatpower24;
		// This last assignment covers position 47. A new column needs a line here as well as in
		// ReadData and GetValueAtIndex, or copies will not carry it.
		other.randoptionCombatpower25 = randoptionCombatpower25;
	}
	
}
