/*
 * Holds the two ids of one table row. ReadData fills them from a CSV record, GetValueAtIndex
 * returns them by column number, and CopyTo writes both into another row.
 */
using UnityEngine;

/// <summary>
/// One row of the sub-scene line table: a line of a sub scenario.
/// </summary>
[System.Serializable]
public class SSLineData
{
	#region Const_Member

	public const byte iSsLineId = 0;
	public const byte iSubsceneId = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_ssLineId;
	[SerializeField]
	private int					_subsceneId;
	#endregion // Variable_Member

	#region Property

	public int ssLineId
	{
		get { return _ssLineId; }
		set { _ssLineId = value; }
	}

	public int subsceneId
	{
		get { return _subsceneId; }
		set { _subsceneId = value; }
	}

	#endregion // Property

	/// <summary>
	/// A null reader or an empty record returns before any assignment, so the row keeps its earlier
	/// ids.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		ssLineId = DataFunc.ConvertHexU32(reader.GetField(0));
		subsceneId = DataFunc.ConvertHexU32(reader.GetField(1));
	}

	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return ssLineId;
		case 1:
			return subsceneId;
		// Case numbers match the i* constants; any other index yields null.
		default:
			return null;
		}
	}

	/// <summary>
	/// Overwrites both fields of other; a null other throws NullReferenceException at the first
	/// assignment.
	/// </summary>
	public void CopyTo(SSLineData other)
	{
		other.ssLineId = ssLineId;
		other.subsceneId = subsceneId;
	}
}
