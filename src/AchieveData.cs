/*
 * Holds one achievement row from a CSV table and hands it out both through typed properties and by
 * column number. ReadData fills the fields from a CsvHelper record. GetValueAtIndex returns the
 * same fields boxed under the same column numbers. The i* constants, ReadData and GetValueAtIndex
 * therefore share one column order and must change together.
 */
using UnityEngine;

/// <summary>
/// One achievement: its tab, kind and order in a chain, the count that completes it, the menu it leads to and its reward.
/// </summary>
[System.Serializable]
public class AchieveData
{
	#region Const_Member

	/// <summary>
	/// ReadData and GetValueAtIndex do not use these constants; they use matching literal numbers,
	/// so renumbering a constant changes neither method.
	/// </summary>
	public const byte iAchieveNumber = 0;
	public const byte iAchieveTap = 1;
	public const byte iAchieveType = 2;
	public const byte iAchieveOrder = 3;
	public const byte iAchieveName = 4;
	public const byte iAchieveDisc = 5;
	public const byte iAchieveCondition = 6;
	public const byte iAchievePoint = 7;
	public const byte iPlace = 8;
	public const byte iAchieveUnique = 9;
	public const byte iResourceType = 10;
	public const byte iId = 11;
	public const byte iResourceCount = 12;
	#endregion // Const_Member

	#region Variable_Member

	/// <summary>
	/// Private serialized fields let Unity store the table asset, while the public properties read
	/// and write them without any checks.
	/// </summary>
	[SerializeField]
	private int					_achieveNumber;
	[SerializeField]
	private int					_achieveTap;
	[SerializeField]
	private int					_achieveType;
	[SerializeField]
	private int					_achieveOrder;
	[SerializeField]
	private string					_achieveName;
	[SerializeField]
	private string					_achieveDisc;
	[SerializeField]
	private int					_achieveCondition;
	[SerializeField]
	private int					_achievePoint;
	[SerializeField]
	private int					_place;
	[SerializeField]
	private int					_achieveUnique;
	[SerializeField]
	private int					_resourceType;
	[SerializeField]
	private int					_id;
	[SerializeField]
	private int					_resourceCount;
	#endregion // Variable_Member

	#region Property

	public int achieveNumber
	{
		get { return _achieveNumber; }
		set { _achieveNumber = value; }
	}

	public int achieveTap
	{
		get { return _achieveTap; }
		set { _achieveTap = value; }
	}

	public int achieveType
	{
		get { return _achieveType; }
		set { _achieveType = value; }
	}

	public int achieveOrder
	{
		get { return _achieveOrder; }
		set { _achieveOrder = value; }
	}

	public string achieveName
	{
		get { return _achieveName; }
		set { _achieveName = value; }
	}

	public string achieveDisc
	{
		get { return _achieveDisc; }
		set { _achieveDisc = value; }
	}

	public int achieveCondition
	{
		get { return _achieveCondition; }
		set { _achieveCondition = value; }
	}

	public int achievePoint
	{
		get { return _achievePoint; }
		set { _achievePoint = value; }
	}

	public int place
	{
		get { return _place; }
		set { _place = value; }
	}

	public int achieveUnique
	{
		get { return _achieveUnique; }
		set { _achieveUnique = value; }
	}

	public int resourceType
	{
		get { return _resourceType; }
		set { _resourceType = value; }
	}

	public int id
	{
		get { return _id; }
		set { _id = value; }
	}

	public int resourceCount
	{
		get { return _resourceCount; }
		set { _resourceCount = value; }
	}

	#endregion // Property

	/// <summary>
	/// Reads the columns in the order of the i* constants; an empty record leaves the row as it is.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader is treated like an empty record, so no field is touched.
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// Columns 0, 8, 9 and 11 are passed as raw text to DataFunc.ConvertHexU32, while the other
		// numeric columns are converted to int by CsvHelper; moving a column from one group to the
		// other changes how its text is read.
		achieveNumber = DataFunc.ConvertHexU32(reader.GetField(0));
		achieveTap = reader.GetField<int>(1);
		achieveType = reader.GetField<int>(2);
		achieveOrder = reader.GetField<int>(3);
		achieveName = reader.GetField(4);
		achieveDisc = reader.GetField(5);
		achieveCondition = reader.GetField<int>(6);
		achievePoint = reader.GetField<int>(7);
		place = DataFunc.ConvertHexU32(reader.GetField(8));
		achieveUnique = DataFunc.ConvertHexU32(reader.GetField(9));
		resourceType = reader.GetField<int>(10);
		id = DataFunc.ConvertHexU32(reader.GetField(11));
		resourceCount = reader.GetField<int>(12);
	}

	/// <summary>
	/// Returns the field of a column, boxed: strings for columns 4 and 5 and ints for the others.
	/// Any number outside 0 to 12 gives null rather than an exception.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return achieveNumber;
		case 1:
			return achieveTap;
		case 2:
			return achieveType;
		case 3:
			return achieveOrder;
		case 4:
			return achieveName;
		case 5:
			return achieveDisc;
		case 6:
			return achieveCondition;
		case 7:
			return achievePoint;
		case 8:
			return place;
		case 9:
			return achieveUnique;
		case 10:
			return resourceType;
		case 11:
			return id;
		case 12:
			return resourceCount;
		default:
			return null;
		}
	}
}
