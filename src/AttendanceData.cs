/*
 * Holds one attendance day's reward row from a CSV table and exposes each column both as a
 * property and by column number. ReadData fills the fields from a CsvHelper record.
 * GetValueAtIndex returns them boxed under the same numbers that the i* constants list, so all
 * three must change together.
 */
using UnityEngine;

/// <summary>
/// The reward of one attendance day. attendanceYear holds year and month as hex digits (0x00YYYYMM).
/// </summary>
[System.Serializable]
public class AttendanceData
{
	#region Const_Member

	/// <summary>
	/// ReadData and GetValueAtIndex do not use these constants; they use matching literal column
	/// numbers.
	/// </summary>
	public const byte iAttendanceNo = 0;
	public const byte iAttendanceYear = 1;
	public const byte iAttendanceDate = 2;
	public const byte iAttendanceGold = 3;
	public const byte iAttendanceCash = 4;
	public const byte iAttendanceManastone = 5;
	public const byte iAttendanceGene = 6;
	public const byte iGeneCount = 7;
	public const byte iAttendanceMonster = 8;
	public const byte iMonsterLevel = 9;
	public const byte iAttendanceWp = 10;
	public const byte iAttendanceEquip = 11;
	public const byte iAttendanceItem = 12;
	public const byte iItemCount = 13;
	public const byte iAttendanceCapsule = 14;
	#endregion // Const_Member

	#region Variable_Member

	/// <summary>
	/// The day number and the day of month are stored as byte and so range from 0 to 255; every
	/// other field is an int.
	/// </summary>
	[SerializeField]
	private byte					_attendanceNo;
	[SerializeField]
	private int					_attendanceYear;
	[SerializeField]
	private byte					_attendanceDate;
	[SerializeField]
	private int					_attendanceGold;
	[SerializeField]
	private int					_attendanceCash;
	[SerializeField]
	private int					_attendanceManastone;
	[SerializeField]
	private int					_attendanceGene;
	[SerializeField]
	private int					_geneCount;
	[SerializeField]
	private int					_attendanceMonster;
	[SerializeField]
	private int					_monsterLevel;
	[SerializeField]
	private int					_attendanceWp;
	[SerializeField]
	private int					_attendanceEquip;
	[SerializeField]
	private int					_attendanceItem;
	[SerializeField]
	private int					_itemCount;
	[SerializeField]
	private int					_attendanceCapsule;
	#endregion // Variable_Member

	#region Property

	public byte attendanceNo
	{
		get { return _attendanceNo; }
		set { _attendanceNo = value; }
	}

	public int attendanceYear
	{
		get { return _attendanceYear; }
		set { _attendanceYear = value; }
	}

	public byte attendanceDate
	{
		get { return _attendanceDate; }
		set { _attendanceDate = value; }
	}

	public int attendanceGold
	{
		get { return _attendanceGold; }
		set { _attendanceGold = value; }
	}

	public int attendanceCash
	{
		get { return _attendanceCash; }
		set { _attendanceCash = value; }
	}

	public int attendanceManastone
	{
		get { return _attendanceManastone; }
		set { _attendanceManastone = value; }
	}

	public int attendanceGene
	{
		get { return _attendanceGene; }
		set { _attendanceGene = value; }
	}

	public int geneCount
	{
		get { return _geneCount; }
		set { _geneCount = value; }
	}

	public int attendanceMonster
	{
		get { return _attendanceMonster; }
		set { _attendanceMonster = value; }
	}

	public int monsterLevel
	{
		get { return _monsterLevel; }
		set { _monsterLevel = value; }
	}

	public int attendanceWp
	{
		get { return _attendanceWp; }
		set { _attendanceWp = value; }
	}

	public int attendanceEquip
	{
		get { return _attendanceEquip; }
		set { _attendanceEquip = value; }
	}

	public int attendanceItem
	{
		get { return _attendanceItem; }
		set { _attendanceItem = value; }
	}

	public int itemCount
	{
		get { return _itemCount; }
		set { _itemCount = value; }
	}

	public int attendanceCapsule
	{
		get { return _attendanceCapsule; }
		set { _attendanceCapsule = value; }
	}

	#endregion // Property

	/// <summary>
	/// Reads the columns in the order of the i* constants; an empty record leaves the row as it is.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader returns early like an empty record, and every field keeps its value.
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// Columns 0 and 2 are converted by CsvHelper to byte, so a cell holding a negative number
		// or a value above 255 cannot be converted into these fields.
		attendanceNo = reader.GetField<byte>(0);
		// Columns 1, 6, 8, 11, 12 and 14 are passed as raw text to DataFunc.ConvertHexU32, while
		// the remaining numeric columns are parsed by CsvHelper as int.
		attendanceYear = DataFunc.ConvertHexU32(reader.GetField(1));
		attendanceDate = reader.GetField<byte>(2);
		attendanceGold = reader.GetField<int>(3);
		attendanceCash = reader.GetField<int>(4);
		attendanceManastone = reader.GetField<int>(5);
		attendanceGene = DataFunc.ConvertHexU32(reader.GetField(6));
		geneCount = reader.GetField<int>(7);
		attendanceMonster = DataFunc.ConvertHexU32(reader.GetField(8));
		monsterLevel = reader.GetField<int>(9);
		attendanceWp = reader.GetField<int>(10);
		attendanceEquip = DataFunc.ConvertHexU32(reader.GetField(11));
		attendanceItem = DataFunc.ConvertHexU32(reader.GetField(12));
		itemCount = reader.GetField<int>(13);
		attendanceCapsule = DataFunc.ConvertHexU32(reader.GetField(14));
	}

	/// <summary>
	/// Returns the field of a column, boxed, or null for a number outside 0 to 14. Columns 0 and 2
	/// come back as boxed byte, so a caller must unbox them as byte before widening; casting that
	/// object straight to int throws InvalidCastException.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return attendanceNo;
		case 1:
			return attendanceYear;
		case 2:
			return attendanceDate;
		case 3:
			return attendanceGold;
		case 4:
			return attendanceCash;
		case 5:
			return attendanceManastone;
		case 6:
			return attendanceGene;
		case 7:
			return geneCount;
		case 8:
			return attendanceMonster;
		case 9:
			return monsterLevel;
		case 10:
			return attendanceWp;
		case 11:
			return attendanceEquip;
		case 12:
			return attendanceItem;
		case 13:
			return itemCount;
		case 14:
			return attendanceCapsule;
		default:
			return null;
		}
	}
}
