/*
 * Holds one row of the smelt data: equipment category, quality and grade as bytes, plus metal,
 * count and gold as ints. ReadData fills a row from a CSV record by column position, and
 * GetValueAtIndex returns a field by that same position so the manager can search on any column.
 * CopyTo copies every field into another row.
 */
using UnityEngine;

[System.Serializable]
public class SmeltTable
{
	/// <summary>
	/// Column positions in the CSV record. ReadData and GetValueAtIndex both key on them, so
	/// reordering one breaks both.
	/// </summary>
	public	const	byte	iEquipCategory	= 0		;
	public	const	byte	iQuality		= 1		;
	public	const	byte	iEquipGrade		= 2		;
	public	const	byte	iMetal			= 3		;
	public	const	byte	iCount			= 4		;
	public	const	byte	iGold			= 5		;

	[UnityEngine.SerializeField] private byte _equipCategory;
	[UnityEngine.SerializeField] private byte _quality;
	[UnityEngine.SerializeField] private byte _equipGrade;
	[UnityEngine.SerializeField] private int _metal;
	[UnityEngine.SerializeField] private int _count;
	[UnityEngine.SerializeField] private int _gold;

	public byte equipCategory
	{
		get { return _equipCategory; }
		set { _equipCategory = value; }
	}

	public byte quality
	{
		get { return _quality; }
		set { _quality = value; }
	}

	public byte equipGrade
	{
		get { return _equipGrade; }
		set { _equipGrade = value; }
	}

	public int metal
	{
		get { return _metal; }
		set { _metal = value; }
	}

	public int count
	{
		get { return _count; }
		set { _count = value; }
	}

	public int gold
	{
		get { return _gold; }
		set { _gold = value; }
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// Leaves all fields unchanged when the reader is null or the record is empty.
		if(reader == null || reader.IsRecordEmpty())
			return;

		equipCategory = reader.GetField<byte>(iEquipCategory);
		quality = reader.GetField<byte>(iQuality);
		equipGrade = reader.GetField<byte>(iEquipGrade);
		// The metal column goes through DataFunc.ConvertHexU32 on the raw cell text, unlike the
		// other columns, which use a typed GetField.
		metal = DataFunc.ConvertHexU32(reader.GetField(iMetal));
		count = reader.GetField<int>(iCount);
		gold = reader.GetField<int>(iGold);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case	iEquipCategory:		return(equipCategory);
			case	iQuality:		return(quality);
			case	iEquipGrade:		return(equipGrade);
			case	iMetal:		return(metal);
			case	iCount:		return(count);
			case	iGold:		return(gold);
		}

		// Any index outside 0 to 5 gives null.
		return(null);
	}

	public void CopyTo (SmeltTable other)
	{
		other.equipCategory = equipCategory;
		other.quality = quality;
		other.equipGrade = equipGrade;
		other.metal = metal;
		other.count = count;
		other.gold = gold;
	}
}
