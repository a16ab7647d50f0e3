using UnityEngine;

/// <summary>
/// How a creature is recruited: the dungeon that gives it, an event code, and the text that tells the player.
/// </summary>
[System.Serializable]
public class CreatureRecruit
{
	#region Const_Member

	public const byte iCreatureId = 0;
	public const byte iDungeon = 1;
	public const byte iEventCode = 2;
	public const byte iRecruit = 3;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_creatureId;
	[SerializeField]
	private int					_dungeon;
	[SerializeField]
	private string					_eventCode;
	[SerializeField]
	private string					_recruit;
	#endregion // Variable_Member

	#region Property

	public int creatureId
	{
		get
		{
			return _creatureId;
		}
		
		set
		{
			_creatureId = value;
		}
	}

	public int dungeon
	{
		get
		{
			return _dungeon;
		}
		
		set
		{
			_dungeon = value;
		}
	}

	public string eventCode
	{
		get
		{
			return _eventCode;
		}
		
		set
		{
			_eventCode = value;
		}
	}

	public string recruit
	{
		get
		{
			return _recruit;
		}
		
		set
		{
			_recruit = value;
		}
	}

	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 3 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		dungeon = DataFunc.ConvertHexU32(reader.GetField(1));
		eventCode = reader.GetField(2);
		recruit = reader.GetField(3);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 3 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return creatureId;
		case 1:
			return dungeon;
		case 2:
			return eventCode;
		case 3:
			return recruit;
		default:
			return null;
		}
	}

	public void CopyTo(CreatureRecruit other)
	{
		other.creatureId = creatureId;
		other.dungeon = dungeon;
		other.eventCode = eventCode;
		other.recruit = recruit;
	}
}
