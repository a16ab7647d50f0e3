/*
 * Defines a serializable two-column row that pairs an int index with an atlas string, filled from
 * a CSV record in that column order and readable by column number.
 */
using UnityEngine;

[System.Serializable]
public class AtlasTable 
{
	#region Const_Member

	public const byte iIndex = 0;
	public const byte iAtlas = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_index;
	[SerializeField]
	private string				_atlas;
	#endregion // Variable_Member

	#region Property

	
	public int index 
	{
		get
		{
			return _index;
		}
		
		set
		{
			_index = value;
		}
	}
	
	public string atlas 
	{
		get
		{
			return _atlas;
		}
		
		set
		{
			_atlas = value;
		}
	}
	#endregion // Property

	public  void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves both fields unchanged.
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		
		index = reader.GetField<int>(0);
		atlas = reader.GetField<string>(1);
		
	}
	
	public object GetValueAtIndex(int index)
	{
		
		switch(index)
		{
		case 0:
			// this.index is needed because the parameter named index hides the property inside
			// this method.
			return this.index;
		case 1:
			return atlas;
		default:
			return null;
		}
	}
	
	public void CopyTo(AtlasTable other)
	{
		other.index = index;
		other.atlas = atlas;
	}
}
