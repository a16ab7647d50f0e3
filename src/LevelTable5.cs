/*
 * Holds one LevelTable5 row of level, needed and total experience. The row is filled from a CSV
 * record, read back by column number, or copied field by field.
 */
using System;
using UnityEngine;
using CsvHelper;

/*
	경험치 누적표
*/

[Serializable]
public class LevelTable5
{
	public const byte iLevel = 0;
	public const byte iNeedExp = 1;
	public const byte iTotalExp = 2;

	[SerializeField]
	byte _level;
	[SerializeField]
	int _needExp;
	[SerializeField]
	int _totalExp;

	public byte level { get { return _level; } set { _level = value; } }
	public int needExp { get { return _needExp; } set { _needExp = value; } }
	public int totalExp { get { return _totalExp; } set { _totalExp = value; } }

	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record leaves every field at its previous value rather than
		// clearing it.
		if( reader == null || reader.IsRecordEmpty() )
			return;

		level = reader.GetField<byte>(0);
		needExp = reader.GetField<int>(1);
		totalExp = reader.GetField<int>(2);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return level;
			case 1: return needExp;
			case 2: return totalExp;
		}
		// Any index outside 0 to 2 returns null.
		return null;
	}

	public void CopyTo(LevelTable5 other)
	{
		other.level = level;
		other.needExp = needExp;
		other.totalExp = totalExp;
	}
}
