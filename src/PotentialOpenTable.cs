/*
 * Holds one two-column row that pairs potentialnum with a manastone amount, filled from a
 * CsvHelper record and exposed by column position for PotentialOpenTableManager's lookups.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class PotentialOpenTable
{
	public const byte iPotentialnum = 0;
	public const byte iManastone = 1;
	
	#pragma warning disable 0219 // variable assigned but not used.
	
	[SerializeField] byte _potentialnum;
	public byte potentialnum { get { return _potentialnum; } set { _potentialnum = value; } }
	
	[SerializeField] int _manastone;
	public int manastone { get { return _manastone; } set { _manastone = value; } }
	
	
	public void ReadData (CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		
		this.potentialnum = reader.GetField<byte>(0);
		this.manastone = reader.GetField<int>(1);
	}
	
	/// <summary>
	/// Index 0 returns potentialnum boxed as a byte and index 1 returns manastone boxed as an int;
	/// any other index returns null.
	/// </summary>
	public object GetValueAtIndex (int index)
	{
		switch (index) {
		default: return null;
		case 0:	return potentialnum;
		case 1:	return manastone;
		}
	}
	
	public void CopyTo (PotentialOpenTable other)
	{
		other.potentialnum = this.potentialnum;
		other.manastone = this.manastone;
	}
}
