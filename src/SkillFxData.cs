using UnityEngine;

/// <summary>
/// One row of the skill effect table: a creature and the prefab whose skill effects it uses.
/// </summary>
[System.Serializable]
public class SkillFxData
{
	#region Const_Member

	public const byte iCreatureId = 0;
	public const byte iCreaturePrefeb = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_creatureId;
	[SerializeField]
	private string					_creaturePrefeb;
	#endregion // Variable_Member

	#region Property

	public int creatureId
	{
		get { return _creatureId; }
		set { _creatureId = value; }
	}

	public string creaturePrefeb
	{
		get { return _creaturePrefeb; }
		set { _creaturePrefeb = value; }
	}

	#endregion // Property

	/// <summary>
	/// Reads the columns in the order of the i* constants; an empty record leaves the row as it is.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		creaturePrefeb = reader.GetField(1);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return creatureId;
		case 1:
			return creaturePrefeb;
		default:
			return null;
		}
	}
}
