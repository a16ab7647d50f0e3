/*
 * Holds one row of a CSV data table for an infinity-dungeon stage: a stage id, a map name, a
 * minimap number and two text fields. ReadData fills the row from a CsvHelper reader by column
 * position. GetValueAtIndex exposes the same columns by number for generic lookups, and CopyTo
 * copies every field onto another row. The i-prefixed constants, the ReadData positions and the
 * GetValueAtIndex cases all use the same column numbers, so a column change must update all three
 * together.
 */
using UnityEngine;

[System.Serializable]
public class InfinityDungeonData
{
	public const byte iStageId = 0; //스테이지ID	
	[UnityEngine.SerializeField]
	private int _stageId = default(int);	
	public int stageId
	{
		get
		{
			return _stageId;
		}
		set
		{
			_stageId = value;
		}
	}
	
	public const byte iMapPrefeb = 1; //맵썸네일	
	[UnityEngine.SerializeField]
	private string _mapPrefeb = default(string);	
	public string mapPrefeb
	{
		get
		{
			return _mapPrefeb;
		}
		set
		{
			_mapPrefeb = value;
		}
	}
	
	public const byte iMiNo = 2; //미니맵번호	
	[UnityEngine.SerializeField]
	private byte _miNo = default(byte);	
	public byte miNo
	{
		get
		{
			return _miNo;
		}
		set
		{
			_miNo = value;
		}
	}
	
	public const byte iMainDesc = 3; //대표도감	
	[UnityEngine.SerializeField]
	private string _mainDesc = default(string);	
	public string mainDesc
	{
		get
		{
			return _mainDesc;
		}
		set
		{
			_mainDesc = value;
		}
	}
	
	public const byte iDungeonTip = 4; //무한던전팁	
	[UnityEngine.SerializeField]
	private string _dungeonTip = default(string);	
	public string dungeonTip
	{
		get
		{
			return _dungeonTip;
		}
		set
		{
			_dungeonTip = value;
		}
	}
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		stageId = DataFunc.ConvertHexU32(reader.GetField(0));
		mapPrefeb = reader.GetField<string>(1);
		miNo = reader.GetField<byte>(2);
		mainDesc = reader.GetField<string>(3);
		dungeonTip = reader.GetField<string>(4);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case 0 : return stageId;
		case 1 : return mapPrefeb;
		case 2 : return miNo;
		case 3 : return mainDesc;
		case 4 : return dungeonTip;
		default : return null;
		}
	}
	
	public void CopyTo(InfinityDungeonData other)
	{
		other.stageId = this.stageId;	
		other.mapPrefeb = this.mapPrefeb;	
		other.miNo = this.miNo;	
		other.mainDesc = this.mainDesc;	
		other.dungeonTip = this.dungeonTip;	
	}
}
