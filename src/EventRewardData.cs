/*
 * Holds one row of the event reward table. ReadData fills it from a CSV record by column position,
 * GetValueAtIndex exposes the same columns by number for the manager's lookups, and CopyTo copies
 * a row into another instance. The i-constants, ReadData and GetValueAtIndex use the same column
 * order.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class EventRewardData
{
	[SerializeField] private int _eventCode;
	[SerializeField] private int _eventType;
	[SerializeField] private int _regionId;
	[SerializeField] private int _dungeonId;
	[SerializeField] private int _rewardRate;
	[SerializeField] private int _rewardMax;
	[SerializeField] private int _rewardMin;
	
	public const byte iEventCode = 0;
	public const byte iEventType = 1;
	public const byte iRegionId = 2;
	public const byte iDungeonId = 3;
	public const byte iRewardRate = 4;
	public const byte iRewardMax = 5;
	public const byte iRewardMin = 6;
	
	public int eventCode { get { return _eventCode; } set { _eventCode = value; } }
	public int eventType { get { return _eventType; } set { _eventType = value; } }
	public int regionId { get { return _regionId; } set { _regionId = value; } }
	public int dungeonId { get { return _dungeonId; } set { _dungeonId = value; } }
	public int rewardRate { get { return _rewardRate; } set { _rewardRate = value; } }
	public int rewardMax { get { return _rewardMax; } set { _rewardMax = value; } }
	public int rewardMin { get { return _rewardMin; } set { _rewardMin = value; } }
	
	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record leaves every field unchanged.
		if(reader == null || reader.IsRecordEmpty())
			return;
		
		eventCode = reader.GetField<int>(0);
		eventType = reader.GetField<int>(1);
		// Region and dungeon ids are taken as raw field text and converted by
		// DataFunc.ConvertHexU32 instead of GetField<int>. These two columns therefore follow that
		// function's format rather than the plain integer parsing used for the others.
		regionId = DataFunc.ConvertHexU32(reader.GetField(2));
		dungeonId = DataFunc.ConvertHexU32(reader.GetField(3));
		rewardRate = reader.GetField<int>(4);
		rewardMax = reader.GetField<int>(5);
		rewardMin = reader.GetField<int>(6);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return eventCode;
		case 1:
			return eventType;
		case 2:
			return regionId;
		case 3:
			return dungeonId;
		case 4:
			return rewardRate;
		case 5:
			return rewardMax;
		case 6:
			return rewardMin;
		}
		
		// Indices outside 0 to 6 give null.
		return null;
	}
	
	public void CopyTo(EventRewardData other)
	{
		other.eventCode = eventCode;
		other.eventType = eventType;
		other.regionId = regionId;
		other.dungeonId = dungeonId;
		other.rewardRate = rewardRate;
		other.rewardMax = rewardMax;
		other.rewardMin = rewardMin;
	}
}
