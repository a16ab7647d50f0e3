/*
 * One row of a laboratory table keyed by work index and level, holding experience, an image name,
 * a reward, a weight index, a use count and a cash count. ReadData fills it from a CSV record by
 * column position. GetValueAtIndex returns a column by number, with null outside 0–7, and CopyTo
 * copies all eight fields onto another row.
 */
using UnityEngine;

[System.Serializable]
public class LaboratoryCount
{
	public const byte iWorkIdx = 0; //PM_Work_Idx	
	[UnityEngine.SerializeField]
	private byte _workIdx = default(byte);	
	public byte workIdx
	{
		get
		{
			return _workIdx;
		}
		set
		{
			_workIdx = value;
		}
	}
	
	public const byte iLevel = 1; //PP_LV	
	[UnityEngine.SerializeField]
	private byte _level = default(byte);	
	public byte level
	{
		get
		{
			return _level;
		}
		set
		{
			_level = value;
		}
	}
	
	public const byte iExp = 2; //PP_Exp	
	[UnityEngine.SerializeField]
	private int _exp = default(int);	
	public int exp
	{
		get
		{
			return _exp;
		}
		set
		{
			_exp = value;
		}
	}
	
	public const byte iImg = 3; //PP_IMG	
	[UnityEngine.SerializeField]
	private string _img = default(string);	
	public string img
	{
		get
		{
			return _img;
		}
		set
		{
			_img = value;
		}
	}
	
	public const byte iReward = 4; //PP_Reward	
	[UnityEngine.SerializeField]
	private int _reward = default(int);	
	public int reward
	{
		get
		{
			return _reward;
		}
		set
		{
			_reward = value;
		}
	}
	
	/// <summary>
	/// Shares its column label with LaboratoryCountWeight.weightIdx, the key
	/// LaboratoryCountWeightManager.GetData searches by. Both are bytes, so values run 0–255.
	/// </summary>
	public const byte iWeightIdx = 5; //PP_CntRate_ID	
	[UnityEngine.SerializeField]
	private byte _weightIdx = default(byte);	
	public byte weightIdx
	{
		get
		{
			return _weightIdx;
		}
		set
		{
			_weightIdx = value;
		}
	}
	
	public const byte iUseCount = 6; //PP_GM_Cont	
	[UnityEngine.SerializeField]
	private int _useCount = default(int);	
	public int useCount
	{
		get
		{
			return _useCount;
		}
		set
		{
			_useCount = value;
		}
	}
	
	public const byte iCashCount = 7; //PP_CashCnt	
	[UnityEngine.SerializeField]
	private byte _cashCount = default(byte);	
	public byte cashCount
	{
		get
		{
			return _cashCount;
		}
		set
		{
			_cashCount = value;
		}
	}
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		// The byte columns (work index, level, weight index, cash count) fail the read when the
		// cell holds a number outside 0–255. The int columns take the full int range.
		workIdx = reader.GetField<byte>(0);
		level = reader.GetField<byte>(1);
		exp = reader.GetField<int>(2);
		img = reader.GetField<string>(3);
		reward = reader.GetField<int>(4);
		weightIdx = reader.GetField<byte>(5);
		useCount = reader.GetField<int>(6);
		cashCount = reader.GetField<byte>(7);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case 0 : return workIdx;
		case 1 : return level;
		case 2 : return exp;
		case 3 : return img;
		case 4 : return reward;
		case 5 : return weightIdx;
		case 6 : return useCount;
		case 7 : return cashCount;
		default : return null;
		}
	}
	
	/// <summary>
	/// other must not be null, and every field, including the string img, is assigned directly.
	/// </summary>
	public void CopyTo(LaboratoryCount other)
	{
		other.workIdx = this.workIdx;	
		other.level = this.level;	
		other.exp = this.exp;	
		other.img = this.img;	
		other.reward = this.reward;	
		other.weightIdx = this.weightIdx;	
		other.useCount = this.useCount;	
		other.cashCount = this.cashCount;	
	}
}
