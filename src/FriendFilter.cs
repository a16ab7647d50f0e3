/*
 * Holds one CSV row of two byte columns, filterDate1 and filterDate2. ReadData reads them by
 * position, GetValueAtIndex returns them by the same position (null beyond 0 and 1), and CopyTo
 * copies them to another instance.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class FriendFilter
{
	public const byte iFilterDate1 = 0;
	public const byte iFilterDate2 = 1;

	[SerializeField]
	private byte _filterDate1;

	[SerializeField]
	private byte _filterDate2;

	public byte filterDate1
	{
		get { return _filterDate1; }
		set { _filterDate1 = value; }
	}

	public byte filterDate2
	{
		get { return _filterDate2; }
		set { _filterDate2 = value; }
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}

		// Each cell must be a whole number from 0 to 255 to convert to byte.
		filterDate1 = reader.GetField<byte>(iFilterDate1);
		filterDate2 = reader.GetField<byte>(iFilterDate2);
	}

	public object GetValueAtIndex(int index)
	{
		switch (index) {
			case iFilterDate1: return filterDate1;
			case iFilterDate2: return filterDate2;
			default: return null;
		}
	}

	public void CopyTo(FriendFilter other)
	{
		other.filterDate1 = filterDate1;
		other.filterDate2 = filterDate2;
	}
}
