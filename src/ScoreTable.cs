/*
 * Stores one scoring row of ten values: nine int scores and a float turn rate. ReadData,
 * GetValueAtIndex and CopyTo all follow the column order of the i* constants, so a field's
 * constant, GetField column and switch case must change together. ScoreTableManager keeps an array
 * of these rows and matches them through GetValueAtIndex.
 */
using UnityEngine;

/// <summary>
/// One row of the score table: points for kills, tactics and the lord, and the rate per remaining turn.
/// </summary>
[System.Serializable]
public class ScoreTable
{
	#region Const_Member

	public const byte iStandard = 0;
	public const byte iKillScore = 1;
	public const byte iOverkillScore = 2;
	public const byte iOnekillScore = 3;
	public const byte iLordScore = 4;
	public const byte iTactics1Score = 5;
	public const byte iTactics2Score = 6;
	public const byte iTactics3Score = 7;
	public const byte iTactics4Score = 8;
	public const byte iTurn = 9;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_standard;
	[SerializeField]
	private int					_killScore;
	[SerializeField]
	private int					_overkillScore;
	[SerializeField]
	private int					_onekillScore;
	[SerializeField]
	private int					_lordScore;
	[SerializeField]
	private int					_tactics1Score;
	[SerializeField]
	private int					_tactics2Score;
	[SerializeField]
	private int					_tactics3Score;
	[SerializeField]
	private int					_tactics4Score;
	/// <summary>
	/// The only float field. It is read with GetField&lt;float&gt; and boxed as a float, so its
	/// float ToString form is what a value lookup compares.
	/// </summary>
	[SerializeField]
	private float					_turn;
	#endregion // Variable_Member

	#region Property

	public int standard
	{
		get { return _standard; }
		set { _standard = value; }
	}

	public int killScore
	{
		get { return _killScore; }
		set { _killScore = value; }
	}

	public int overkillScore
	{
		get { return _overkillScore; }
		set { _overkillScore = value; }
	}

	public int onekillScore
	{
		get { return _onekillScore; }
		set { _onekillScore = value; }
	}

	public int lordScore
	{
		get { return _lordScore; }
		set { _lordScore = value; }
	}

	public int tactics1Score
	{
		get { return _tactics1Score; }
		set { _tactics1Score = value; }
	}

	public int tactics2Score
	{
		get { return _tactics2Score; }
		set { _tactics2Score = value; }
	}

	public int tactics3Score
	{
		get { return _tactics3Score; }
		set { _tactics3Score = value; }
	}

	public int tactics4Score
	{
		get { return _tactics4Score; }
		set { _tactics4Score = value; }
	}

	public float turn
	{
		get { return _turn; }
		set { _turn = value; }
	}

	#endregion // Property

	/// <summary>
	/// A null reader or an empty record returns before any assignment and leaves all ten fields
	/// unchanged. Otherwise columns 0 to 9 are read in order. A column whose text does not convert
	/// makes GetField throw partway, after the earlier fields were already set.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		standard = reader.GetField<int>(0);
		killScore = reader.GetField<int>(1);
		overkillScore = reader.GetField<int>(2);
		onekillScore = reader.GetField<int>(3);
		lordScore = reader.GetField<int>(4);
		tactics1Score = reader.GetField<int>(5);
		tactics2Score = reader.GetField<int>(6);
		tactics3Score = reader.GetField<int>(7);
		tactics4Score = reader.GetField<int>(8);
		turn = reader.GetField<float>(9);
	}

	/// <summary>
	/// Boxes the field at a column number. An index of -1, 10 or anything else out of range yields
	/// null, and ScoreTableManager's lookups skip null as no match.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return standard;
		case 1:
			return killScore;
		case 2:
			return overkillScore;
		case 3:
			return onekillScore;
		case 4:
			return lordScore;
		case 5:
			return tactics1Score;
		case 6:
			return tactics2Score;
		case 7:
			return tactics3Score;
		case 8:
			return tactics4Score;
		case 9:
			return turn;
		default:
			return null;
		}
	}

	/// <summary>
	/// Copies all ten values into other, field by field; other must not be null.
	/// </summary>
	public void CopyTo(ScoreTable other)
	{
		other.standard = standard;
		other.killScore = killScore;
		other.overkillScore = overkillScore;
		other.onekillScore = onekillScore;
		other.lordScore = lordScore;
		other.tactics1Score = tactics1Score;
		other.tactics2Score = tactics2Score;
		other.tactics3Score = tactics3Score;
		other.tactics4Score = tactics4Score;
		other.turn = turn;
	}
}
