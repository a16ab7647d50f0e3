/*
 * A serializable row of the map object table, filled from one CSV record by ReadData. The eight i*
 * constants give the column numbers, and GetValueAtIndex hands the same columns back as boxed
 * values for lookups by field. MapObject and MapItem read lifeSkill, attacked and getitem from it.
 */
using UnityEngine;

/// <summary>
/// One row of the map object table: the objects and items placed on a battle map.
/// </summary>
[System.Serializable]
public class MapObjectData
{
	#region Const_Member

	public const byte iObjectId = 0;
	public const byte iObjectName = 1;
	public const byte iObjectGroup = 2;
	public const byte iSummonRate = 3;
	public const byte iLifeSkill = 4;
	public const byte iAttacked = 5;
	public const byte iMovable = 6;
	public const byte iGetitem = 7;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_objectId;
	[SerializeField]
	private string					_objectName;
	[SerializeField]
	private int					_objectGroup;
	[SerializeField]
	private float					_summonRate;
	/// <summary>
	/// Skill id of the object or item. A value of 0 means it has none: MapObject then skips its
	/// turns, and MapItem casts no skill.
	/// </summary>
	[SerializeField]
	private int					_lifeSkill;
	/// <summary>
	/// Cast to MapObjectPropertyType by MapObject.IsEnableEffectable; a value other than All,
	/// Player or Monster lets no camp affect the object.
	/// </summary>
	[SerializeField]
	private byte					_attacked;
	[SerializeField]
	private int					_movable;
	/// <summary>
	/// Cast to ItemAquireType by MapItem.IsTakableBy; OnlyPlayer limits taking the item to player
	/// characters.
	/// </summary>
	[SerializeField]
	private byte					_getitem;
	#endregion // Variable_Member

	#region Property

	public int objectId
	{
		get { return _objectId; }
		set { _objectId = value; }
	}

	public string objectName
	{
		get { return _objectName; }
		set { _objectName = value; }
	}

	public int objectGroup
	{
		get { return _objectGroup; }
		set { _objectGroup = value; }
	}

	public float summonRate
	{
		get { return _summonRate; }
		set { _summonRate = value; }
	}

	public int lifeSkill
	{
		get { return _lifeSkill; }
		set { _lifeSkill = value; }
	}

	public byte attacked
	{
		get { return _attacked; }
		set { _attacked = value; }
	}

	public int movable
	{
		get { return _movable; }
		set { _movable = value; }
	}

	public byte getitem
	{
		get { return _getitem; }
		set { _getitem = value; }
	}

	#endregion // Property

	/// <summary>
	/// Reads the columns in the order of the i* constants; an empty record leaves the row as it is.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// The id and skill columns are text converted through DataFunc.ConvertHexU32; the other
		// columns use CsvHelper's typed conversion.
		objectId = DataFunc.ConvertHexU32(reader.GetField(0));
		objectName = reader.GetField(1);
		objectGroup = reader.GetField<int>(2);
		summonRate = reader.GetField<float>(3);
		lifeSkill = DataFunc.ConvertHexU32(reader.GetField(4));
		attacked = reader.GetField<byte>(5);
		movable = reader.GetField<int>(6);
		getitem = reader.GetField<byte>(7);
	}

	/// <summary>
	/// The index matches the i* constants; any other index returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return objectId;
		case 1:
			return objectName;
		case 2:
			return objectGroup;
		case 3:
			return summonRate;
		case 4:
			return lifeSkill;
		case 5:
			return attacked;
		case 6:
			return movable;
		case 7:
			return getitem;
		default:
			return null;
		}
	}
}
