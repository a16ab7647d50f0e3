/*
 * Represents one two-column row pairing a creature id with a hero value. Both are read from the
 * raw CSV text through DataFunc.ConvertHexU32 rather than through GetField<int>.
 */
using System;
using UnityEngine;
using CsvHelper;

/*
	경험치 얻기 제한 소재
*/

[Serializable]
public class LimitedExpComposeTable
{
	public const byte iCreatureId = 0;
	public const byte iHero = 1;

	[SerializeField]
	int _creatureId;
	[SerializeField]
	int _hero;

	public int creatureId { get { return _creatureId; } set { _creatureId = value; } }
	public int hero { get { return _hero; } set { _hero = value; } }

	public void ReadData(CsvReader reader)
	{
		if( reader == null || reader.IsRecordEmpty() )
			return;

		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		hero = DataFunc.ConvertHexU32(reader.GetField(1));
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return creatureId;
			case 1: return hero;
		}
		return null;
	}

	/// <summary>
	/// Overwrites both fields of other, which must not be null.
	/// </summary>
	public void CopyTo(LimitedExpComposeTable other)
	{
		other.creatureId = creatureId;
		other.hero = hero;
	}
}
