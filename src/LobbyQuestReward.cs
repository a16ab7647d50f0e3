/*
 * Stores one reward row keyed by questSubId, with a questId, a flow step, a reward type byte and
 * three reward values. ReadData maps a seven-column CSV record onto them. GetValueAtIndex serves
 * them back by column number for LobbyQuestRewardManager's generic lookups, and CopyTo writes
 * every field into another instance.
 */
using System;
using UnityEngine;
using CsvHelper;

/*
  미션 보상
*/

[Serializable]
public class LobbyQuestReward
{
  /// <summary>
  /// These are the column numbers for GetValueAtIndex and the manager's fieldNo arguments. iQuestId
  /// lets GetDataWithValue find the first reward row for a given questId.
  /// </summary>
  public const byte iQuestSubId = 0;
  public const byte iQuestId = 1;
  public const byte iQuestFlow = 2;
  public const byte iRewardType = 3;
  public const byte iRewardValue = 4;
  public const byte iRewardValue2 = 5;
  public const byte iRewardValue3 = 6;

	[SerializeField]
	int _questSubId;
	[SerializeField]
	int _questId;
	[SerializeField]
	int _questFlow;
	[SerializeField]
	byte _rewardType;
	[SerializeField]
	int _rewardValue;
	[SerializeField]
	int _rewardValue2;
	[SerializeField]
	int _rewardValue3;

	public int questSubId { get { return _questSubId; } set { _questSubId = value; } }
	public int questId { get { return _questId; } set { _questId = value; } }
	public int questFlow { get { return _questFlow; } set { _questFlow = value; } }
	public byte rewardType { get { return _rewardType; } set { _rewardType = value; } }
	public int rewardValue { get { return _rewardValue; } set { _rewardValue = value; } }
	public int rewardValue2 { get { return _rewardValue2; } set { _rewardValue2 = value; } }
	public int rewardValue3 { get { return _rewardValue3; } set { _rewardValue3 = value; } }

	public void ReadData(CsvReader reader)
	{
		if( reader == null || reader.IsRecordEmpty() )
			return;

		questSubId = reader.GetField<int>(0);
		questId = reader.GetField<int>(1);
		questFlow = reader.GetField<int>(2);
		rewardType = reader.GetField<byte>(3);
		// Only rewardValue is read through DataFunc.ConvertHexU32. rewardValue2 and rewardValue3
		// use plain GetField<int>, so the three columns are not interchangeable in the CSV.
		rewardValue = DataFunc.ConvertHexU32(reader.GetField(4));
		rewardValue2 = reader.GetField<int>(5);
		rewardValue3 = reader.GetField<int>(6);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return questSubId;
			case 1: return questId;
			case 2: return questFlow;
			case 3: return rewardType;
			case 4: return rewardValue;
			case 5: return rewardValue2;
			case 6: return rewardValue3;
		}
		return null;
	}

	public void CopyTo(LobbyQuestReward other)
	{
		other.questSubId = questSubId;
		other.questId = questId;
		other.questFlow = questFlow;
		other.rewardType = rewardType;
		other.rewardValue = rewardValue;
		other.rewardValue2 = rewardValue2;
		other.rewardValue3 = rewardValue3;
	}
}
