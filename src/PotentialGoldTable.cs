/*
 * Holds one three-column row of a potential gold table. ReadData fills it from a CsvHelper record
 * by column position, GetValueAtIndex returns fields by the same positions, and CopyTo copies it
 * field by field.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class PotentialGoldTable
{
	public const byte iPotentialNo = 0;
	public const byte iGold = 1;
	public const byte iManastone = 2;
	
	#pragma warning disable 0219 // variable assigned but not used.
	
	[SerializeField] byte _potentialNo;
	public byte potentialNo { get { return _potentialNo; } set { _potentialNo = value; } }
	
	[SerializeField] int _gold;
	public int gold { get { return _gold; } set { _gold = value; } }
	
	[SerializeField] byte _manastone;
	public byte manastone { get { return _manastone; } set { _manastone = value; } }
	
	
	public void ReadData (CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		
		// Columns 0 and 2 convert to byte and column 1 to int, matching the field types; a null
		// reader or an empty record returns before any field changes.
		this.potentialNo = reader.GetField<byte>(0);
		this.gold = reader.GetField<int>(1);
		this.manastone = reader.GetField<byte>(2);
	}
	
	public object GetValueAtIndex (int index)
	{
		switch (index) {
		default: return null;
		case 0:	return potentialNo;
		case 1:	return gold;
		case 2:	return manastone;
		}
	}
	
	public void CopyTo (PotentialGoldTable other)
	{
		other.potentialNo = this.potentialNo;
		other.gold = this.gold;
		other.manastone = this.manastone;
	}
}
