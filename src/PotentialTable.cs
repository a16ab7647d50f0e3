/*
 * Holds one 21-column row of a potential table as a Unity-serializable object. ReadData fills it
 * from a CsvHelper record by column position, GetValueAtIndex returns any field by the same
 * position as a boxed object, and CopyTo overwrites another row. PotentialTableManager keeps an
 * array of these rows and finds them by potentialId or by the text of any column through
 * GetValueAtIndex.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class PotentialTable
{
	/// <summary>
	/// These column positions match ReadData and GetValueAtIndex: the four leading columns are 0 to
	/// 3, the fifteen slot weights run 4 to 18 in slot-major order, and the two trailing columns
	/// are 19 and 20.
	/// </summary>
	public const byte iPotentialId = 0;
	public const byte iPotentialtype = 1;
	public const byte iValueType = 2;
	public const byte iPotentialpower = 3;
	/// <summary>
	/// Slot n, weight m sits at position 4 + 3*(n-1) + (m-1); for example, slot 3 weight 2 gives 4
	/// + 6 + 1 = 11, which is iSlot3Weight2.
	/// </summary>
	public const byte iSlot1Weight1 = 4;
	public const byte iSlot1Weight2 = 5;
	public const byte iSlot1Weight3 = 6;
	public const byte iSlot2Weight1 = 7;
	public const byte iSlot2Weight2 = 8;
	public const byte iSlot2Weight3 = 9;
	public const byte iSlot3Weight1 = 10;
	public const byte iSlot3Weight2 = 11;
	public const byte iSlot3Weight3 = 12;
	public const byte iSlot4Weight1 = 13;
	public const byte iSlot4Weight2 = 14;
	public const byte iSlot4Weight3 = 15;
	public const byte iSlot5Weight1 = 16;
	public const byte iSlot5Weight2 = 17;
	public const byte iSlot5Weight3 = 18;
	public const byte iPotentialgrade = 19;
	public const byte iCombatpower = 20;
	
	#pragma warning disable 0219 // variable assigned but not used.
	
	[SerializeField] int _potentialId;
	public int potentialId { get { return _potentialId; } set { _potentialId = value; } }
	
	/// <summary>
	/// potentialtype and valueType are byte columns, so they hold only 0 to 255.
	/// </summary>
	[SerializeField] byte _potentialtype;
	public byte potentialtype { get { return _potentialtype; } set { _potentialtype = value; } }
	
	[SerializeField] byte _valueType;
	public byte valueType { get { return _valueType; } set { _valueType = value; } }
	
	/// <summary>
	/// potentialpower is the only float column; the other numeric columns are int or byte.
	/// </summary>
	[SerializeField] float _potentialpower;
	public float potentialpower { get { return _potentialpower; } set { _potentialpower = value; } }
	
	/// <summary>
	/// The slot weights are ints taken straight from the record, and nothing here checks their sign
	/// or their sum.
	/// </summary>
	[SerializeField] int _slot1Weight1;
	public int slot1Weight1 { get { return _slot1Weight1; } set { _slot1Weight1 = value; } }
	
	[SerializeField] int _slot1Weight2;
	public int slot1Weight2 { get { return _slot1Weight2; } set { _slot1Weight2 = value; } }
	
	[SerializeField] int _slot1Weight3;
	public int slot1Weight3 { get { return _slot1Weight3; } set { _slot1Weight3 = value; } }
	
	[SerializeField] int _slot2Weight1;
	public int slot2Weight1 { get { return _slot2Weight1; } set { _slot2Weight1 = value; } }
	
	[SerializeField] int _slot2Weight2;
	public int slot2Weight2 { get { return _slot2Weight2; } set { _slot2Weight2 = value; } }
	
	[SerializeField] int _slot2Weight3;
	public int slot2Weight3 { get { return _slot2Weight3; } set { _slot2Weight3 = value; } }
	
	[SerializeField] int _slot3Weight1;
	public int slot3Weight1 { get { return _slot3Weight1; } set { _slot3Weight1 = value; } }
	
	[SerializeField] int _slot3Weight2;
	public int slot3Weight2 { get { return _slot3Weight2; } set { _slot3Weight2 = value; } }
	
	[SerializeField] int _slot3Weight3;
	public int slot3Weight3 { get { return _slot3Weight3; } set { _slot3Weight3 = value; } }
	
	[SerializeField] int _slot4Weight1;
	public int slot4Weight1 { get { return _slot4Weight1; } set { _slot4Weight1 = value; } }
	
	[SerializeField] int _slot4Weight2;
	public int slot4Weight2 { get { return _slot4Weight2; } set { _slot4Weight2 = value; } }
	
	[SerializeField] int _slot4Weight3;
	public int slot4Weight3 { get { return _slot4Weight3; } set { _slot4Weight3 = value; } }
	
	[SerializeField] int _slot5Weight1;
	public int slot5Weight1 { get { return _slot5Weight1; } set { _slot5Weight1 = value; } }
	
	[SerializeField] int _slot5Weight2;
	public int slot5Weight2 { get { return _slot5Weight2; } set { _slot5Weight2 = value; } }
	
	[SerializeField] int _slot5Weight3;
	public int slot5Weight3 { get { return _slot5Weight3; } set { _slot5Weight3 = value; } }
	
	[SerializeField] byte _potentialgrade;
	public byte potentialgrade { get { return _potentialgrade; } set { _potentialgrade = value; } }
	
	[SerializeField] int _combatpower;
	public int combatpower { get { return _combatpower; } set { _combatpower = value; } }
	
	
	/// <summary>
	/// Reads all 21 columns of the current record in order; a null reader or an empty record leaves
	/// every field unchanged.
	/// </summary>
	public void ReadData (CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		
		this.potentialId = reader.GetField<int>(0);
		this.potentialtype = reader.GetField<byte>(1);
		this.valueType = reader.GetField<byte>(2);
		// Column 3 is converted to float, so fractional text keeps its fraction.
		this.potentialpower = reader.GetField<float>(3);
		this.slot1Weight1 = reader.GetField<int>(4);
		this.slot1Weight2 = reader.GetField<int>(5);
		this.slot1Weight3 = reader.GetField<int>(6);
		this.slot2Weight1 = reader.GetField<int>(7);
		this.slot2Weight2 = reader.GetField<int>(8);
		this.slot2Weight3 = reader.GetField<int>(9);
		this.slot3Weight1 = reader.GetField<int>(10);
		this.slot3Weight2 = reader.GetField<int>(11);
		this.slot3Weight3 = reader.GetField<int>(12);
		this.slot4Weight1 = reader.GetField<int>(13);
		this.slot4Weight2 = reader.GetField<int>(14);
		this.slot4Weight3 = reader.GetField<int>(15);
		this.slot5Weight1 = reader.GetField<int>(16);
		this.slot5Weight2 = reader.GetField<int>(17);
		this.slot5Weight3 = reader.GetField<int>(18);
		// Column 19 narrows to byte, while column 20 is read as an int.
		this.potentialgrade = reader.GetField<byte>(19);
		this.combatpower = reader.GetField<int>(20);
	}
	
	/// <summary>
	/// Returns the field at a column position, boxed with its own type; for example, index 11 gives
	/// slot3Weight2 as an int and index 3 gives potentialpower as a float. Positions outside 0 to
	/// 20 give null.
	/// </summary>
	public object GetValueAtIndex (int index)
	{
		switch (index) {
		default: return null;
		case 0:	return potentialId;
		case 1:	return potentialtype;
		case 2:	return valueType;
		case 3:	return potentialpower;
		case 4:	return slot1Weight1;
		case 5:	return slot1Weight2;
		case 6:	return slot1Weight3;
		case 7:	return slot2Weight1;
		case 8:	return slot2Weight2;
		case 9:	return slot2Weight3;
		case 10:	return slot3Weight1;
		case 11:	return slot3Weight2;
		case 12:	return slot3Weight3;
		case 13:	return slot4Weight1;
		case 14:	return slot4Weight2;
		case 15:	return slot4Weight3;
		case 16:	return slot5Weight1;
		case 17:	return slot5Weight2;
		case 18:	return slot5Weight3;
		case 19:	return potentialgrade;
		case 20:	return combatpower;
		}
	}
	
	/// <summary>
	/// Copies all 21 fields onto other and overwrites its previous values; other must not be null.
	/// </summary>
	public void CopyTo (PotentialTable other)
	{
		other.potentialId = this.potentialId;
		other.potentialtype = this.potentialtype;
		other.valueType = this.valueType;
		other.potentialpower = this.potentialpower;
		other.slot1Weight1 = this.slot1Weight1;
		other.slot1Weight2 = this.slot1Weight2;
		other.slot1Weight3 = this.slot1Weight3;
		other.slot2Weight1 = this.slot2Weight1;
		other.slot2Weight2 = this.slot2Weight2;
		other.slot2Weight3 = this.slot2Weight3;
		other.slot3Weight1 = this.slot3Weight1;
		other.slot3Weight2 = this.slot3Weight2;
		other.slot3Weight3 = this.slot3Weight3;
		other.slot4Weight1 = this.slot4Weight1;
		other.slot4Weight2 = this.slot4Weight2;
		other.slot4Weight3 = this.slot4Weight3;
		other.slot5Weight1 = this.slot5Weight1;
		other.slot5Weight2 = this.slot5Weight2;
		other.slot5Weight3 = this.slot5Weight3;
		other.potentialgrade = this.potentialgrade;
		other.combatpower = this.combatpower;
	}
}
