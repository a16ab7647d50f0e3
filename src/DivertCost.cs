using UnityEngine;

/// <summary>
/// Divert cost by equipment grade.
/// </summary>
[System.Serializable]
public class DivertCost
{
	#region Const_Member

	public const byte iEquipGrade = 0;
	public const byte iDivertCost = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_equipGrade;
	[SerializeField]
	private int					_divertCost;
	#endregion // Variable_Member

	#region Property

	public int equipGrade
	{
		get
		{
			return _equipGrade;
		}
		
		set
		{
			_equipGrade = value;
		}
	}

	public int divertCost
	{
		get
		{
			return _divertCost;
		}
		
		set
		{
			_divertCost = value;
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

		equipGrade = reader.GetField<int>(0);
		divertCost = reader.GetField<int>(1);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 1 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return equipGrade;
		case 1:
			return divertCost;
		default:
			return null;
		}
	}

	public void CopyTo(DivertCost other)
	{
		other.equipGrade = equipGrade;
		other.divertCost = divertCost;
	}
}
