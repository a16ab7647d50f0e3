/*
 * Holds one two-column row that maps a grade to a manastone amount, read from a CsvHelper record
 * and exposed by column position through GetValueAtIndex.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class PotentialUpgradeTable
{
	public const byte iGrade = 0;
	public const byte iManastone = 1;

	/// <summary>
	/// Field numbers for GetValueAtIndex; the grade column holds the potential phase.
	/// </summary>
	public enum Index
	{
		/// <summary>
		/// Casting to int gives the column numbers, so GetValueAtIndex((int)Index.manastone)
		/// returns the manastone field as a boxed int.
		/// </summary>
		potentialPhase = iGrade,
		manastone = iManastone,
	}
	
	#pragma warning disable 0219 // variable assigned but not used.
	
	[SerializeField] byte _grade;
	public byte grade { get { return _grade; } set { _grade = value; } }
	
	[SerializeField] int _manastone;
	public int manastone { get { return _manastone; } set { _manastone = value; } }
	
	
	public void ReadData (CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		
		// Column 0 is read as a byte and column 1 as an int.
		this.grade = reader.GetField<byte>(0);
		this.manastone = reader.GetField<int>(1);
	}
	
	public object GetValueAtIndex (int index)
	{
		switch (index) {
		default: return null;
		case 0:	return grade;
		case 1:	return manastone;
		}
	}
	
	public void CopyTo (PotentialUpgradeTable other)
	{
		other.grade = this.grade;
		other.manastone = this.manastone;
	}
}
