/*
 * Holds one row of a nine-column phase table for Unity serialization. ReadData fills it from a
 * CsvHelper record, GetValueAtIndex reads it back by column position, and CopyTo copies it whole.
 * PhaseDataManager keeps an array of these rows and matches them through GetValueAtIndex.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class PhaseData
{
	public const byte iDgId = 0;
	public const byte iPhaseNo = 1;
	public const byte iKind = 2;
	public const byte iValue = 3;
	public const byte iCondition = 4;
	public const byte iPhaseBack = 5;
	public const byte iBossStats = 6;
	public const byte iIncreaseRate = 7;
	public const byte iShowString = 8;
	
	#pragma warning disable 0219 // variable assigned but not used.
	
	[SerializeField] int _dgId;
	public int dgId { get { return _dgId; } set { _dgId = value; } }
	
	[SerializeField] byte _phaseNo;
	public byte phaseNo { get { return _phaseNo; } set { _phaseNo = value; } }
	
	[SerializeField] byte _kind;
	public byte kind { get { return _kind; } set { _kind = value; } }
	
	/// <summary>
	/// Inside the setter, value is the incoming argument, not this property; elsewhere in the class
	/// a bare value means the property, as in GetValueAtIndex case 3, and ReadData writes
	/// this.value to reach the property.
	/// </summary>
	[SerializeField] byte _value;
	public byte value { get { return _value; } set { _value = value; } }
	
	[SerializeField] byte _condition;
	public byte condition { get { return _condition; } set { _condition = value; } }
	
	[SerializeField] byte _phaseBack;
	public byte phaseBack { get { return _phaseBack; } set { _phaseBack = value; } }
	
	[SerializeField] byte _bossStats;
	public byte bossStats { get { return _bossStats; } set { _bossStats = value; } }
	
	[SerializeField] float _increaseRate;
	public float increaseRate { get { return _increaseRate; } set { _increaseRate = value; } }
	
	[SerializeField] int _showString;
	public int showString { get { return _showString; } set { _showString = value; } }
	
	
	public void ReadData (CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		
		// Column 0 passes its raw field text to DataFunc.ConvertHexU32 instead of GetField<int>,
		// so that helper decides which text forms it accepts; column 8 is read the same way.
		this.dgId = DataFunc.ConvertHexU32(reader.GetField(0));
		this.phaseNo = reader.GetField<byte>(1);
		this.kind = reader.GetField<byte>(2);
		this.value = reader.GetField<byte>(3);
		this.condition = reader.GetField<byte>(4);
		this.phaseBack = reader.GetField<byte>(5);
		this.bossStats = reader.GetField<byte>(6);
		// Column 7 is the only fractional column and is converted to float.
		this.increaseRate = reader.GetField<float>(7);
		this.showString = DataFunc.ConvertHexU32(reader.GetField(8));
	}
	
	public object GetValueAtIndex (int index)
	{
		switch (index) {
		default: return null;
		case 0:	return dgId;
		case 1:	return phaseNo;
		case 2:	return kind;
		case 3:	return value;
		case 4:	return condition;
		case 5:	return phaseBack;
		case 6:	return bossStats;
		case 7:	return increaseRate;
		case 8:	return showString;
		}
	}
	
	public void CopyTo (PhaseData other)
	{
		other.dgId = this.dgId;
		other.phaseNo = this.phaseNo;
		other.kind = this.kind;
		other.value = this.value;
		other.condition = this.condition;
		other.phaseBack = this.phaseBack;
		other.bossStats = this.bossStats;
		other.increaseRate = this.increaseRate;
		other.showString = this.showString;
	}
}
