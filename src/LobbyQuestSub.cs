/*
 * Describes one quest sub-entry: its own id, a questId byte, a flow step, and title, two
 * description and rewardString numbers. It also holds a reward icon name, a clear type with two
 * clear values, and a questMove number. ReadData fills it from a twelve-column CSV record,
 * GetValueAtIndex exposes the fields by the i-constants' column numbers, and CopyTo duplicates all
 * twelve into another object.
 */
using System;
using UnityEngine;
using CsvHelper;

/*
  미션
*/

[Serializable]
public class LobbyQuestSub
{
  public const byte iQuestSubId = 0;
  public const byte iQuestId = 1;
  public const byte iQuestFlow = 2;
  public const byte iQuestTitle = 3;
  public const byte iQuestDesc = 4;
  public const byte iQuestDesc2 = 5;
  public const byte iRewardIcon = 6;
  public const byte iRewardString = 7;
  public const byte iClearType = 8;
  public const byte iClearValue01 = 9;
  public const byte iClearValue02 = 10;
  public const byte iQuestMove = 11;

	[SerializeField]
	int _questSubId;
	/// <summary>
	/// This questId is a byte, unlike the int questId in LobbyQuest and LobbyQuestReward, so ids
	/// above 255 cannot be read here. Lookups in those managers still match across the types
	/// because they compare with ToString: byte 7 and int 7 both give "7".
	/// </summary>
	[SerializeField]
	byte _questId;
	[SerializeField]
	int _questFlow;
	[SerializeField]
	int _questTitle;
	[SerializeField]
	int _questDesc;
	[SerializeField]
	int _questDesc2;
	[SerializeField]
	string _rewardIcon;
	[SerializeField]
	int _rewardString;
	[SerializeField]
	int _clearType;
	[SerializeField]
	int _clearValue01;
	[SerializeField]
	int _clearValue02;
	[SerializeField]
	int _questMove;

	public int questSubId { get { return _questSubId; } set { _questSubId = value; } }
	public byte questId { get { return _questId; } set { _questId = value; } }
	public int questFlow { get { return _questFlow; } set { _questFlow = value; } }
	public int questTitle { get { return _questTitle; } set { _questTitle = value; } }
	public int questDesc { get { return _questDesc; } set { _questDesc = value; } }
	public int questDesc2 { get { return _questDesc2; } set { _questDesc2 = value; } }
	public string rewardIcon { get { return _rewardIcon; } set { _rewardIcon = value; } }
	public int rewardString { get { return _rewardString; } set { _rewardString = value; } }
	public int clearType { get { return _clearType; } set { _clearType = value; } }
	public int clearValue01 { get { return _clearValue01; } set { _clearValue01 = value; } }
	public int clearValue02 { get { return _clearValue02; } set { _clearValue02 = value; } }
	public int questMove { get { return _questMove; } set { _questMove = value; } }

	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record returns before any assignment, so a reused instance
		// keeps its previous row.
		if( reader == null || reader.IsRecordEmpty() )
			return;

		questSubId = reader.GetField<int>(0);
		questId = reader.GetField<byte>(1);
		questFlow = reader.GetField<int>(2);
		// questTitle, questDesc, questDesc2, rewardString and clearValue02 use
		// DataFunc.ConvertHexU32, whereas clearValue01 uses GetField<int>. Moving data between the
		// two clear columns needs the matching format.
		questTitle = DataFunc.ConvertHexU32(reader.GetField(3));
		questDesc = DataFunc.ConvertHexU32(reader.GetField(4));
		questDesc2 = DataFunc.ConvertHexU32(reader.GetField(5));
		rewardIcon = reader.GetField<string>(6);
		rewardString = DataFunc.ConvertHexU32(reader.GetField(7));
		clearType = reader.GetField<int>(8);
		clearValue01 = reader.GetField<int>(9);
		clearValue02 = DataFunc.ConvertHexU32(reader.GetField(10));
		questMove = reader.GetField<int>(11);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return questSubId;
			case 1: return questId;
			case 2: return questFlow;
			case 3: return questTitle;
			case 4: return questDesc;
			case 5: return questDesc2;
			case 6: return rewardIcon;
			case 7: return rewardString;
			case 8: return clearType;
			case 9: return clearValue01;
			case 10: return clearValue02;
			case 11: return questMove;
		}
		// Unknown indexes return null, so callers must check the result before calling ToString on
		// it.
		return null;
	}

	public void CopyTo(LobbyQuestSub other)
	{
		other.questSubId = questSubId;
		other.questId = questId;
		other.questFlow = questFlow;
		other.questTitle = questTitle;
		other.questDesc = questDesc;
		other.questDesc2 = questDesc2;
		other.rewardIcon = rewardIcon;
		other.rewardString = rewardString;
		other.clearType = clearType;
		other.clearValue01 = clearValue01;
		other.clearValue02 = clearValue02;
		other.questMove = questMove;
	}
}
