using UnityEngine;

/// <summary>
/// Attack bonus given by a number of equipped set pieces.
/// </summary>
[System.Serializable]
public class EquipSetBonusTable
{
	#region Const_Member

	public const byte iEquipCount = 0;
	public const byte iApBonus = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_equipCount;
	[SerializeField]
	private int					_apBonus;
	#endregion // Variable_Member

	#region Property

	public int equipCount
	{
		get
		{
			return _equipCount;
		}
		
		set
		{
			_equipCount = value;
		}
	}

	public int apBonus
	{
		get
		{
			return _apBonus;
		}
		
		set
		{
			_apBonus = value;
		}
	}

	#endregion // Property

	public enum KeyName
	{
		equipCount = 0,
		apBonus = 1,
	}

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

		equipCount = reader.GetField<int>(0);
		apBonus = reader.GetField<int>(1);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 1 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return equipCount;
		case 1:
			return apBonus;
		default:
			return null;
		}
	}

	public void CopyTo(EquipSetBonusTable other)
	{
		other.equipCount = equipCount;
		other.apBonus = apBonus;
	}
}
