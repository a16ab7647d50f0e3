/*
 * One row of a schedule table for infinity dungeons: a month, a dungeon id, a stage id, an end
 * turn and three monster adjustments. ReadData fills it from a CSV record by column position.
 * GetValueAtIndex returns a column by number, with null for any number outside 0–6, and CopyTo
 * copies all seven fields onto another row.
 */
using UnityEngine;

[System.Serializable]
public class InfinityDungeonSchedule
{
	public const byte iStageMonth = 0; //STAGE_월	
	[UnityEngine.SerializeField]
	private byte _stageMonth = default(byte);	
	public byte stageMonth
	{
		get
		{
			return _stageMonth;
		}
		set
		{
			_stageMonth = value;
		}
	}
	
	/// <summary>
	/// Shares its column label with InfinityDungeonReward.dgId, which
	/// InfinityDungeonRewardManager.GetData searches by.
	/// </summary>
	public const byte iDgId = 1; //던전ID	
	[UnityEngine.SerializeField]
	private int _dgId = default(int);	
	public int dgId
	{
		get
		{
			return _dgId;
		}
		set
		{
			_dgId = value;
		}
	}
	
	/// <summary>
	/// Its column label reads as a map id, although the property is named stageId.
	/// </summary>
	public const byte iStageId = 2; //맵Id	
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
	
	public const byte iEndTurn = 3; //던전내종료턴	
	[UnityEngine.SerializeField]
	private byte _endTurn = default(byte);	
	public byte endTurn
	{
		get
		{
			return _endTurn;
		}
		set
		{
			_endTurn = value;
		}
	}
	
	public const byte iExtraLevel = 4; //몬스터추가레벨	
	[UnityEngine.SerializeField]
	private int _extraLevel = default(int);	
	public int extraLevel
	{
		get
		{
			return _extraLevel;
		}
		set
		{
			_extraLevel = value;
		}
	}
	
	public const byte iExtraSkillLevel = 5; //몬스터추가스킬레벨	
	[UnityEngine.SerializeField]
	private byte _extraSkillLevel = default(byte);	
	public byte extraSkillLevel
	{
		get
		{
			return _extraSkillLevel;
		}
		set
		{
			_extraSkillLevel = value;
		}
	}
	
	public const byte iMonsterFirstTurn = 6; //몬스터선제수	
	[UnityEngine.SerializeField]
	private byte _monsterFirstTurn = default(byte);	
	public byte monsterFirstTurn
	{
		get
		{
			return _monsterFirstTurn;
		}
		set
		{
			_monsterFirstTurn = value;
		}
	}
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns before any assignment, so the row keeps its
		// previous values rather than being reset.
		if (reader == null || reader.IsRecordEmpty())
			return;
		stageMonth = reader.GetField<byte>(0);
		dgId = DataFunc.ConvertHexU32(reader.GetField(1));
		stageId = DataFunc.ConvertHexU32(reader.GetField(2));
		endTurn = reader.GetField<byte>(3);
		// extraLevel is an int column, while the other count columns are bytes. GetField<byte>
		// rejects values outside 0–255 instead of wrapping.
		extraLevel = reader.GetField<int>(4);
		extraSkillLevel = reader.GetField<byte>(5);
		monsterFirstTurn = reader.GetField<byte>(6);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case 0 : return stageMonth;
		case 1 : return dgId;
		case 2 : return stageId;
		case 3 : return endTurn;
		case 4 : return extraLevel;
		case 5 : return extraSkillLevel;
		case 6 : return monsterFirstTurn;
		default : return null;
		}
	}
	
	public void CopyTo(InfinityDungeonSchedule other)
	{
		other.stageMonth = this.stageMonth;	
		other.dgId = this.dgId;	
		other.stageId = this.stageId;	
		other.endTurn = this.endTurn;	
		other.extraLevel = this.extraLevel;	
		other.extraSkillLevel = this.extraSkillLevel;	
		other.monsterFirstTurn = this.monsterFirstTurn;	
	}
}
