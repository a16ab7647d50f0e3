using UnityEngine;

/// <summary>
/// One row of the score turn table: the share of the dungeon's turns that a score grade allows.
/// </summary>
[System.Serializable]
public class ScoreTurnTable
{
	#region Const_Member

	public const byte iGrade = 0;
	public const byte iPer = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_grade;
	[SerializeField]
	private float					_per;
	#endregion // Variable_Member

	#region Property

	public int grade
	{
		get { return _grade; }
		set { _grade = value; }
	}

	public float per
	{
		get { return _per; }
		set { _per = value; }
	}

	#endregion // Property

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		grade = reader.GetField<int>(0);
		per = reader.GetField<float>(1);
	}

	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return grade;
		case 1:
			return per;
		default:
			return null;
		}
	}

	public void CopyTo(ScoreTurnTable other)
	{
		other.grade = grade;
		other.per = per;
	}
}
