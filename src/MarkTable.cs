using UnityEngine;

/// <summary>
/// One row of the guild mark table: the mark sprite, the edge sprite and a colour code. Guild marks point at rows by position (1-based).
/// </summary>
[System.Serializable]
public class MarkTable 
{
	#region Const_Member

	public const byte iMark = 0;
	public const byte iEdge = 1;
	public const byte iColorCode = 2;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private string					_mark;
	[SerializeField]
	private string					_edge;
	[SerializeField]
	private string					_colorCode;
	#endregion // Variable_Member

	#region Property

	
	public string mark 
	{
		get
		{
			return _mark;
		}
		
		set
		{
			_mark = value;
		}
	}
	
	public string edge 
	{
		get
		{
			return _edge;
		}
		
		set
		{
			_edge = value;
		}
	}
	
	public string colorCode 
	{
		get
		{
			return _colorCode;
		}
		
		set
		{
			_colorCode = value;
		}
	}
	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 2 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public  void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		
		mark = reader.GetField<string>(0);
		edge = reader.GetField<string>(1);
		colorCode = reader.GetField<string>(2);
		
	}
	
	/// <summary>
	/// Column numbers outside 0 to 2 return null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		
		switch(index)
		{
		case 0:
			return mark;
		case 1:
			return edge;
		case 2:
			return colorCode;
		default:
			return null;
		}
	}
}
