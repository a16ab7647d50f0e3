using UnityEngine;

/// <summary>
/// One row of the PVP grade guide: grade id (hex), title, icon, the attack count the grade needs and its requirement text.
/// </summary>
[System.Serializable]
public class PvPGradeGuide 
{
	#region Const_Member

	public const byte iGradeId = 0;
	public const byte iGradeTitle = 1;
	public const byte iGradeIcon = 2;
	public const byte iNeedAttackCount = 3;
	public const byte iGradeRequirment = 4;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_gradeId;
	[SerializeField]
	private string					_gradeTitle;
	[SerializeField]
	private string					_gradeIcon;
	[SerializeField]
	private int					_needAttackCount;
	[SerializeField]
	private string					_gradeRequirment;
	#endregion // Variable_Member

	#region Property

	
	public int gradeId 
	{
		get
		{
			return _gradeId;
		}
		
		set
		{
			_gradeId = value;
		}
	}
	
	public string gradeTitle 
	{
		get
		{
			return _gradeTitle;
		}
		
		set
		{
			_gradeTitle = value;
		}
	}
	
	public string gradeIcon 
	{
		get
		{
			return _gradeIcon;
		}
		
		set
		{
			_gradeIcon = value;
		}
	}
	
	public int needAttackCount 
	{
		get
		{
			return _needAttackCount;
		}
		
		set
		{
			_needAttackCount = value;
		}
	}
	
	public string gradeRequirment 
	{
		get
		{
			return _gradeRequirment;
		}
		
		set
		{
			_gradeRequirment = value;
		}
	}
	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 4 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public  void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		
		gradeId = DataFunc.ConvertHexU32(reader.GetField(0));
		gradeTitle = reader.GetField<string>(1);
		gradeIcon = reader.GetField<string>(2);
		needAttackCount = reader.GetField<int>(3);
		gradeRequirment = reader.GetField<string>(4);
		
	}
	
	/// <summary>
	/// Column numbers outside 0 to 4 return null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		
		switch(index)
		{
		case 0:
			return gradeId;
		case 1:
			return gradeTitle;
		case 2:
			return gradeIcon;
		case 3:
			return needAttackCount;
		case 4:
			return gradeRequirment;
		default:
			return null;
		}
	}
}
