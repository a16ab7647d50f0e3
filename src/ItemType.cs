using UnityEngine;

/// <summary>
/// Maps an item id to a system type and a float value.
/// </summary>
[System.Serializable]
public class ItemType
{
	/// <summary>
	/// Column numbers for GetValueAtIndex.
	/// </summary>
	public enum ColumnName
	{
		Id = iItemid,
		Type = iType,
		Value = iValue,
	}

	/// <summary>
	/// The column an item is looked up by.
	/// </summary>
	public enum TypeChecker
	{
		Code = iItemid,
	}

	/// <summary>
	/// Values of the system item type column, the same numbers as ItemFunctionType.
	/// </summary>
	public enum Type
	{
		SmeltMaterial = (int)ItemFunctionType.SmeltMaterial,
		Gene = (int)ItemFunctionType.UnknownGene,
	}

	/// <summary>
	/// Lookup columns by what is searched for; a smelt grade is found from the item id.
	/// </summary>
	public static class TypeName
	{
		public const int SMELT_GRADE = iItemid;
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
	
	public const byte iType = 1; //System_Item_Type	
	[UnityEngine.SerializeField]
	private int _type = default(int);	
	public int type
	{
		get
		{
			return _type;
		}
		set
		{
			_type = value;
		}
	}
	
	public const byte iValue = 2; //Item_value	
	[UnityEngine.SerializeField]
	private float _value = default(float);	
	public float value
	{
		get
		{
			return _value;
		}
		set
		{
			_value = value;
		}
	}
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
		// Only the id column is hex; type is decimal int and value is a float.
		itemid = DataFunc.ConvertHexU32(reader.GetField(0));
		type = reader.GetField<int>(1);
		value = reader.GetField<float>(2);
	}
	
	/// <summary>
	/// Boxes value as float, so matching by text compares float.ToString output, e.g. "1.5".
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case 0 : return itemid;
		case 1 : return type;
		case 2 : return value;
		default : return null;
		}
	}
	
	public void CopyTo(ItemType other)
	{
		other.itemid = this.itemid;	
		other.type = this.type;	
		other.value = this.value;	
	}
}
