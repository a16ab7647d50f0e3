/*
 * Holds one row of a convert table: an int id, a byte grade and four byte option hold counts.
 * ReadData fills them from CSV by position, GetValueAtIndex returns them as boxed values by field
 * number, and CopyTo copies them field by field.
 */
using UnityEngine;
using System;

[Serializable]
public class ConvertTable
{
	public const byte iConvertId = 0;
	public const byte iGrade = 1;
	public const byte iOptionHoldCount0 = 2;
	public const byte iOptionHoldCount1 = 3;
	public const byte iOptionHoldCount2 = 4;
	public const byte iOptionHoldCount3 = 5;
	
	[SerializeField]	private int _convertId;
	[SerializeField]	private byte _grade;
	[SerializeField]	private byte _optionHoldCount0;
	[SerializeField]	private byte _optionHoldCount1;
	[SerializeField]	private byte _optionHoldCount2;
	[SerializeField]	private byte _optionHoldCount3;
	
	public int convertId { get { return _convertId; } set { _convertId = value; } }
	public byte grade { get { return _grade; } set { _grade = value; } }
	public byte optionHoldCount0 { get { return _optionHoldCount0; } set { _optionHoldCount0 = value; } }
	public byte optionHoldCount1 { get { return _optionHoldCount1; } set { _optionHoldCount1 = value; } }
	public byte optionHoldCount2 { get { return _optionHoldCount2; } set { _optionHoldCount2 = value; } }
	public byte optionHoldCount3 { get { return _optionHoldCount3; } set { _optionHoldCount3 = value; } }

	
	public void ReadData(CsvHelper.CsvReader reader){
		if(reader == null || reader.IsRecordEmpty()) return;

		// Column 0 goes through DataFunc.ConvertHexU32, as ConsecutiveBuff's skill id does, rather
		// than being read with GetField<int>.
		convertId = DataFunc.ConvertHexU32(reader.GetField(0));
		grade = reader.GetField<byte>(1);
		// Columns 2 to 5 map to optionHoldCount0 to optionHoldCount3, so the count for option k is
		// at position k + 2. Each value must fit in a byte, 0 to 255.
		optionHoldCount0 = reader.GetField<byte>(2);
		optionHoldCount1 = reader.GetField<byte>(3);
		optionHoldCount2 = reader.GetField<byte>(4);
		optionHoldCount3 = reader.GetField<byte>(5);
	}

	/// <summary>
	/// Returns a boxed int for position 0 and a boxed byte for 1 to 5. The manager-style lookups
	/// compare through ToString, so both types match the same number.
	/// </summary>
	public object GetValueAtIndex(int index){
		switch(index){
			case 0: return convertId;
			case 1: return grade;
			case 2: return optionHoldCount0;
			case 3: return optionHoldCount1;
			case 4: return optionHoldCount2;
			case 5: return optionHoldCount3;
		}
		return null;
	}
	
	public void CopyTo(ConvertTable other){
		other.convertId = convertId;
		other.grade = grade;
		other.optionHoldCount0 = optionHoldCount0;
		other.optionHoldCount1 = optionHoldCount1;
		other.optionHoldCount2 = optionHoldCount2;
		other.optionHoldCount3 = optionHoldCount3;
	}
	
}
