/*
 * Carries one row of line data: integer ids for the line and its bundle, an order byte, and desc,
 * stargeNo and lineKr strings. It also holds camp and position bytes, a creature id, a face
 * number, and photo and voice names. ReadData fills it from a twelve-column CSV record,
 * GetValueAtIndex reads it back by the same column numbers, and CopyTo duplicates it into another
 * instance.
 */
using System;
using UnityEngine;
using CsvHelper;

/*
	시나리오 스크립트
*/

[Serializable]
public class LineData
{
	/// <summary>
	/// Column numbers 0 to 11 match the GetField positions in ReadData and the switch in
	/// GetValueAtIndex. Adding a column means extending all three places plus CopyTo.
	/// </summary>
	public const byte iLineId = 0;
	public const byte iLineBundle = 1;
	public const byte iLineOrder = 2;
	public const byte iDesc = 3;
	public const byte iStargeNo = 4;
	public const byte iCamp = 5;
	public const byte iPosition = 6;
	public const byte iCreature = 7;
	public const byte iLineKr = 8;
	public const byte iCreaturePhoto = 9;
	public const byte iCreatureFace = 10;
	public const byte iScenarioVoice = 11;

	[SerializeField]
	int _lineId;
	[SerializeField]
	int _lineBundle;
	[SerializeField]
	byte _lineOrder;
	[SerializeField]
	string _desc;
	[SerializeField]
	string _stargeNo;
	[SerializeField]
	byte _camp;
	[SerializeField]
	byte _position;
	[SerializeField]
	int _creature;
	[SerializeField]
	string _lineKr;
	[SerializeField]
	string _creaturePhoto;
	[SerializeField]
	int _creatureFace;
	[SerializeField]
	string _scenarioVoice;

	public int lineId { get { return _lineId; } set { _lineId = value; } }
	public int lineBundle { get { return _lineBundle; } set { _lineBundle = value; } }
	public byte lineOrder { get { return _lineOrder; } set { _lineOrder = value; } }
	public string desc { get { return _desc; } set { _desc = value; } }
	public string stargeNo { get { return _stargeNo; } set { _stargeNo = value; } }
	public byte camp { get { return _camp; } set { _camp = value; } }
	public byte position { get { return _position; } set { _position = value; } }
	public int creature { get { return _creature; } set { _creature = value; } }
	public string lineKr { get { return _lineKr; } set { _lineKr = value; } }
	public string creaturePhoto { get { return _creaturePhoto; } set { _creaturePhoto = value; } }
	public int creatureFace { get { return _creatureFace; } set { _creatureFace = value; } }
	public string scenarioVoice { get { return _scenarioVoice; } set { _scenarioVoice = value; } }

	public void ReadData(CsvReader reader)
	{
		if( reader == null || reader.IsRecordEmpty() )
			return;

		// Only lineId and creature go through DataFunc.ConvertHexU32. Every other numeric column
		// uses GetField with its declared type.
		lineId = DataFunc.ConvertHexU32(reader.GetField(0));
		lineBundle = reader.GetField<int>(1);
		lineOrder = reader.GetField<byte>(2);
		desc = reader.GetField<string>(3);
		stargeNo = reader.GetField<string>(4);
		camp = reader.GetField<byte>(5);
		position = reader.GetField<byte>(6);
		creature = DataFunc.ConvertHexU32(reader.GetField(7));
		lineKr = reader.GetField<string>(8);
		creaturePhoto = reader.GetField<string>(9);
		creatureFace = reader.GetField<int>(10);
		scenarioVoice = reader.GetField<string>(11);
	}

	/// <summary>
	/// Value-type fields come back boxed. Callers comparing results should use Equals or ToString
	/// rather than reference ==.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return lineId;
			case 1: return lineBundle;
			case 2: return lineOrder;
			case 3: return desc;
			case 4: return stargeNo;
			case 5: return camp;
			case 6: return position;
			case 7: return creature;
			case 8: return lineKr;
			case 9: return creaturePhoto;
			case 10: return creatureFace;
			case 11: return scenarioVoice;
		}
		return null;
	}

	/// <summary>
	/// Strings are assigned by reference, which is harmless because .NET strings are immutable.
	/// other must already exist.
	/// </summary>
	public void CopyTo(LineData other)
	{
		other.lineId = lineId;
		other.lineBundle = lineBundle;
		other.lineOrder = lineOrder;
		other.desc = desc;
		other.stargeNo = stargeNo;
		other.camp = camp;
		other.position = position;
		other.creature = creature;
		other.lineKr = lineKr;
		other.creaturePhoto = creaturePhoto;
		other.creatureFace = creatureFace;
		other.scenarioVoice = scenarioVoice;
	}
}
