/*
 * Reads a CSV record into grade and bonus, hands them back boxed by column number, and copies them
 * into another row.
 */
using UnityEngine;

/// <summary>
/// One row of the score bonus table: the bonus rate of a score grade.
/// </summary>
[System.Serializable]
public class ScoreBonus
{
	#region Const_Member

	public const byte iGrade = 0;
	public const byte iBonus = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_grade;
	[SerializeField]
	private float					_bonus;
	#endregion // Variable_Member

	#region Property

	public int grade
	{
		get { return _grade; }
		set { _grade = value; }
	}

	public float bonus
	{
		get { return _bonus; }
		set { _bonus = value; }
	}

	#endregion // Property

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves both fields at their previous values.
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		grade = reader.GetField<int>(0);
		bonus = reader.GetField<float>(1);
	}

	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return grade;
		case 1:
			return bonus;
		// Any index other than 0 or 1, negative ones included, gives null.
		default:
			return null;
		}
	}

	public void CopyTo(ScoreBonus other)
	{
		// Both fields are value types, so the target keeps no link to this row afterwards.
		other.grade = grade;
		other.bonus = bonus;
	}
}
