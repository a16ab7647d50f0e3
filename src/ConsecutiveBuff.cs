/*
 * Holds one row of a buff table: a byte type, a byte consecutive number and a skill id. ReadData
 * fills them from CSV by position, and GetValueAtIndex returns them by field number for lookups.
 */
using UnityEngine;
using System;

[Serializable]
public class ConsecutiveBuff
{
	public const byte iBuffType = 0;
	public const byte iConsecutiveNo = 1;
	public const byte iSkillId = 2;
	
	[SerializeField]	private byte _buffType;
	[SerializeField]	private byte _consecutiveNo;
	[SerializeField]	private int _skillId;
	
	public byte buffType { get { return _buffType; } set { _buffType = value; } }
	public byte consecutiveNo { get { return _consecutiveNo; } set { _consecutiveNo = value; } }
	public int skillId { get { return _skillId; } set { _skillId = value; } }

	
	public void ReadData(CsvHelper.CsvReader reader){
		if(reader == null || reader.IsRecordEmpty()) return;

		buffType = reader.GetField<byte>(0);
		consecutiveNo = reader.GetField<byte>(1);
		// Column 2 is fetched as raw text and passed to DataFunc.ConvertHexU32, and its int result
		// is stored instead of being parsed by GetField<int>.
		skillId = DataFunc.ConvertHexU32(reader.GetField(2));
	}

	public object GetValueAtIndex(int index){
		switch(index){
			case 0: return buffType;
			case 1: return consecutiveNo;
			case 2: return skillId;
		}
		return null;
	}
	
	public void CopyTo(ConsecutiveBuff other){
		other.buffType = buffType;
		other.consecutiveNo = consecutiveNo;
		other.skillId = skillId;
	}
	
}
