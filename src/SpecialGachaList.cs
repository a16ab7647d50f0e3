/*
 * Holds one special gacha list entry of list number, set number and equipment category, read by
 * CSV column position. GetValueAtIndex exposes the same three fields by position for
 * SpecialGachaListManager's column searches, and CopyTo copies them onto another entry.
 */
using UnityEngine;

[System.Serializable]
public class SpecialGachaList
{
	public	const	byte	iListNo	= 0		;
	public	const	byte	iSetNo	= 1		;
	public	const	byte	iEquipCategory	= 2		;

	[UnityEngine.SerializeField] private int _listNo;
	[UnityEngine.SerializeField] private int _setNo;
	[UnityEngine.SerializeField] private byte _equipCategory;

	public int listNo
	{
		get { return _listNo; }
		set { _listNo = value; }
	}

	public int setNo
	{
		get { return _setNo; }
		set { _setNo = value; }
	}

	public byte equipCategory
	{
		get { return _equipCategory; }
		set { _equipCategory = value; }
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
			return;

		listNo = reader.GetField<int>(iListNo);
		setNo = reader.GetField<int>(iSetNo);
		// The category is read as a byte, so the cell must hold 0 to 255.
		equipCategory = reader.GetField<byte>(iEquipCategory);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case	iListNo:		return(listNo);
			case	iSetNo:		return(setNo);
			case	iEquipCategory:		return(equipCategory);
		}

		return(null);
	}

	public void CopyTo (SpecialGachaList other)
	{
		other.listNo = listNo;
		other.setNo = setNo;
		other.equipCategory = equipCategory;
	}
}
