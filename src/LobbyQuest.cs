/*
 * Models one row of the lobby quest table: an id, integer name and popup fields, a precondition
 * stage, kind and value, start and end date strings, a type, a cooldown and a reward goal.
 * ReadData parses an eleven-column CSV record into these fields. GetValueAtIndex returns them by
 * the same column numbers used by LobbyQuestManager's value lookups, and CopyTo clones one row
 * into another.
 */
using System;
using UnityEngine;
using CsvHelper;

/*
  로비 미션
*/

[Serializable]
public class LobbyQuest
{
  /// <summary>
  /// These indexes are the fieldNo arguments for LobbyQuestManager.GetDataWithValue and
  /// GetIndexWithValue. For example, passing iQuestType with 2 finds the first quest whose
  /// questType is 2.
  /// </summary>
  public const byte iQuestId = 0;
  public const byte iQuestName = 1;
  public const byte iPreconStage = 2;
  public const byte iQuestPrecon = 3;
  public const byte iPreconValue = 4;
  public const byte iStartDate = 5;
  public const byte iEndDate = 6;
  public const byte iQuestType = 7;
  public const byte iQuestCooltime = 8;
  public const byte iRewardGoal = 9;
  public const byte iQuestPopup = 10;

	[SerializeField]
	int _questId;
	[SerializeField]
	int _questName;
	[SerializeField]
	int _preconStage;
	[SerializeField]
	byte _questPrecon;
	[SerializeField]
	int _preconValue;
	[SerializeField]
	string _startDate;
	[SerializeField]
	string _endDate;
	[SerializeField]
	int _questType;
	[SerializeField]
	int _questCooltime;
	[SerializeField]
	int _rewardGoal;
	[SerializeField]
	int _questPopup;

	public int questId { get { return _questId; } set { _questId = value; } }
	public int questName { get { return _questName; } set { _questName = value; } }
	public int preconStage { get { return _preconStage; } set { _preconStage = value; } }
	public byte questPrecon { get { return _questPrecon; } set { _questPrecon = value; } }
	public int preconValue { get { return _preconValue; } set { _preconValue = value; } }
	public string startDate { get { return _startDate; } set { _startDate = value; } }
	public string endDate { get { return _endDate; } set { _endDate = value; } }
	public int questType { get { return _questType; } set { _questType = value; } }
	public int questCooltime { get { return _questCooltime; } set { _questCooltime = value; } }
	public int rewardGoal { get { return _rewardGoal; } set { _rewardGoal = value; } }
	public int questPopup { get { return _questPopup; } set { _questPopup = value; } }

	public void ReadData(CsvReader reader)
	{
		if( reader == null || reader.IsRecordEmpty() )
			return;

		questId = reader.GetField<int>(0);
		// questName, preconStage, preconValue and questPopup go through DataFunc.ConvertHexU32,
		// while questId and the other numbers use GetField<int>. Each column must stay in the
		// format its reader expects.
		questName = DataFunc.ConvertHexU32(reader.GetField(1));
		preconStage = DataFunc.ConvertHexU32(reader.GetField(2));
		// questPrecon is a byte, which limits that column to 0 to 255.
		questPrecon = reader.GetField<byte>(3);
		preconValue = DataFunc.ConvertHexU32(reader.GetField(4));
		// The dates stay as raw strings and are not parsed or validated here, so callers must
		// parse them themselves.
		startDate = reader.GetField<string>(5);
		endDate = reader.GetField<string>(6);
		questType = reader.GetField<int>(7);
		questCooltime = reader.GetField<int>(8);
		rewardGoal = reader.GetField<int>(9);
		questPopup = DataFunc.ConvertHexU32(reader.GetField(10));
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return questId;
			case 1: return questName;
			case 2: return preconStage;
			case 3: return questPrecon;
			case 4: return preconValue;
			case 5: return startDate;
			case 6: return endDate;
			case 7: return questType;
			case 8: return questCooltime;
			case 9: return rewardGoal;
			case 10: return questPopup;
		}
		return null;
	}

	public void CopyTo(LobbyQuest other)
	{
		other.questId = questId;
		other.questName = questName;
		other.preconStage = preconStage;
		other.questPrecon = questPrecon;
		other.preconValue = preconValue;
		other.startDate = startDate;
		other.endDate = endDate;
		other.questType = questType;
		other.questCooltime = questCooltime;
		other.rewardGoal = rewardGoal;
		other.questPopup = questPopup;
	}
}
