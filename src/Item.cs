/*
 * One row of the item table: an id, a name, a description and an image name. ReadData fills it
 * from a CSV record, and GetValueAtIndex returns a column by number. The nested ColumnName enum
 * gives those numbers names by aliasing the i-prefixed constants.
 */
using UnityEngine;

[System.Serializable]
public class Item
{
	/// <summary>
	/// Column numbers for GetValueAtIndex.
	/// </summary>
	public enum ColumnName
	{
		/// <summary>
		/// Each member takes its value from the matching constant, so (int)ColumnName.Desc is 2 and
		/// GetValueAtIndex(2) returns desc.
		/// </summary>
		Id = iItemid,
		Name = iName,
		Desc = iDesc,
		ItemImage = iItemImage,
	}

	public const byte iItemid = 0; //ItemID	
	[UnityEngine.SerializeField]
	private int _itemid = default(int);	
	public int itemid
	{
		get
		{
			return _itemid;
		}
		set
		{
			_itemid = value;
		}
	}
	
	public const byte iName = 1; //Name	
	[UnityEngine.SerializeField]
	private string _name = default(string);	
	public string name
	{
		get
		{
			return _name;
		}
		set
		{
			_name = value;
		}
	}
	
	public const byte iDesc = 2; //Desc	
	[UnityEngine.SerializeField]
	private string _desc = default(string);	
	public string desc
	{
		get
		{
			return _desc;
		}
		set
		{
			_desc = value;
		}
	}
	
	public const byte iItemImage = 3; //ItemImage	
	[UnityEngine.SerializeField]
	private string _itemImage = default(string);	
	public string itemImage
	{
		get
		{
			return _itemImage;
		}
		set
		{
			_itemImage = value;
		}
	}
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		// The item id is converted from raw text by DataFunc.ConvertHexU32, and the three string
		// columns are read as they are.
		itemid = DataFunc.ConvertHexU32(reader.GetField(0));
		name = reader.GetField<string>(1);
		desc = reader.GetField<string>(2);
		itemImage = reader.GetField<string>(3);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case 0 : return itemid;
		case 1 : return name;
		case 2 : return desc;
		case 3 : return itemImage;
		default : return null;
		}
	}
	
	public void CopyTo(Item other)
	{
		other.itemid = this.itemid;	
		other.name = this.name;	
		other.desc = this.desc;	
		other.itemImage = this.itemImage;	
	}
}
