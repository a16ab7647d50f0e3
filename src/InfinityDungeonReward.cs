/*
 * One row of a reward table for infinity dungeons: a clear level, a slot number, a condition text
 * and a dungeon id. ReadData fills a row from a CSV record, and GetValueAtIndex reads a column
 * back by number. Rows are stored in InfinityDungeonRewardManager's array, whose GetData matches
 * on dgId.
 */
using UnityEngine;

[System.Serializable]
public class InfinityDungeonReward
{
	public const byte iRewardLevel = 0; //격파레벨	
	[UnityEngine.SerializeField]
	private byte _rewardLevel = default(byte);	
	public byte rewardLevel
	{
		get
		{
			return _rewardLevel;
		}
		set
		{
			_rewardLevel = value;
		}
	}
	
	public const byte iIdx = 1; //슬롯번호	
	[UnityEngine.SerializeField]
	private byte _idx = default(byte);	
	public byte idx
	{
		get
		{
			return _idx;
		}
		set
		{
			_idx = value;
		}
	}
	
	public const byte iRewardTitle = 2; //보상조건문	
	[UnityEngine.SerializeField]
	private string _rewardTitle = default(string);	
	public string rewardTitle
	{
		get
		{
			return _rewardTitle;
		}
		set
		{
			_rewardTitle = value;
		}
	}
	
	public const byte iDgId = 3; //던전ID	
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
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		rewardLevel = reader.GetField<byte>(0);
		idx = reader.GetField<byte>(1);
		rewardTitle = reader.GetField<string>(2);
		// The dungeon id is read as raw text and converted by DataFunc.ConvertHexU32, unlike the
		// byte columns above, which CsvHelper converts directly.
		dgId = DataFunc.ConvertHexU32(reader.GetField(3));
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case 0 : return rewardLevel;
		case 1 : return idx;
		case 2 : return rewardTitle;
		case 3 : return dgId;
		default : return null;
		}
	}
	
	public void CopyTo(InfinityDungeonReward other)
	{
		other.rewardLevel = this.rewardLevel;	
		other.idx = this.idx;	
		other.rewardTitle = this.rewardTitle;	
		other.dgId = this.dgId;	
	}
}
