using UnityEngine;

/// <summary>
/// Lord look by gender (the row index is LordGender): the icon and the model prefab of that lord.
/// </summary>
[System.Serializable]
public class LordGenderData
{
	#region Const_Member

	public const byte iCreatureIcon = 0;
	public const byte iGraphicPrefeb = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private string					_creatureIcon;
	[SerializeField]
	private string					_graphicPrefeb;
	#endregion // Variable_Member

	#region Property

	public string creatureIcon
	{
		get
		{
			return _creatureIcon;
		}
		
		set
		{
			_creatureIcon = value;
		}
	}

	public string graphicPrefeb
	{
		get
		{
			return _graphicPrefeb;
		}
		
		set
		{
			_graphicPrefeb = value;
		}
	}

	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 1 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		creatureIcon = reader.GetField(0);
		graphicPrefeb = reader.GetField(1);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 1 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return creatureIcon;
		case 1:
			return graphicPrefeb;
		default:
			return null;
		}
	}

	public void CopyTo(LordGenderData other)
	{
		other.creatureIcon = creatureIcon;
		other.graphicPrefeb = graphicPrefeb;
	}
}
