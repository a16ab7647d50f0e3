/*
 * One row of a laboratory table keyed by work index and level, holding an experience value, an
 * image name, a reward, a cool-down time and a cash count. ReadData fills it from a CSV record by
 * column position, and GetValueAtIndex returns a column by number. CopyTo copies all seven fields
 * onto another row. LaboratoryCount has the same first five columns in the same order, so indexes
 * 0–4 mean the same thing in both.
 */
using UnityEngine;

[System.Serializable]
public class LaboratoryCooltime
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
	/// cooltime is column 5 here, but in LaboratoryCount column 5 is the weight index, so column
	/// numbers past 4 are not shared.
	/// </summary>
	public const byte iCooltime = 5; //PP_Work_Cool_Time	
	[UnityEngine.SerializeField]
	private int _cooltime = default(int);	
	public int cooltime
	{
		get
		{
			return _cooltime;
		}
		set
		{
			_cooltime = value;
		}
	}
	
	public const byte iCashCount = 6; //PP_CashCnt	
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
		// A null reader or an empty record leaves every field at its previous value.
		if (reader == null || reader.IsRecordEmpty())
			return;
		workIdx = reader.GetField<byte>(0);
		level = reader.GetField<byte>(1);
		exp = reader.GetField<int>(2);
		img = reader.GetField<string>(3);
		reward = reader.GetField<int>(4);
		cooltime = reader.GetField<int>(5);
		cashCount = reader.GetField<byte>(6);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case 0 : return workIdx;
		case 1 : return level;
		case 2 : return exp;
		case 3 : return img;
		case 4 : return reward;
		case 5 : return cooltime;
		case 6 : return cashCount;
		default : return null;
		}
	}
	
	public void CopyTo(LaboratoryCooltime other)
	{
		other.workIdx = this.workIdx;	
		other.level = this.level;	
		other.exp = this.exp;	
		other.img = this.img;	
		other.reward = this.reward;	
		other.cooltime = this.cooltime;	
		other.cashCount = this.cashCount;	
	}
}
