using UnityEngine;

/// <summary>
/// One dungeon on a region map: its order in the region, the dungeon that opens it and its place on the map.
/// </summary>
[System.Serializable]
public class RouteData
{
	#region Const_Member

	public const byte iRouteId = 0;
	public const byte iDgId = 1;
	public const byte iRegionId = 2;
	public const byte iPredgId = 3;
	public const byte iDgX = 4;
	public const byte iDgY = 5;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private byte					_routeId;
	[SerializeField]
	private int					_dgId;
	[SerializeField]
	private int					_regionId;
	[SerializeField]
	private int					_predgId;
	[SerializeField]
	private float					_dgX;
	[SerializeField]
	private float					_dgY;
	#endregion // Variable_Member

	#region Property

	public byte routeId
	{
		get { return _routeId; }
		set { _routeId = value; }
	}

	public int dgId
	{
		get { return _dgId; }
		set { _dgId = value; }
	}

	public int regionId
	{
		get { return _regionId; }
		set { _regionId = value; }
	}

	public int predgId
	{
		get { return _predgId; }
		set { _predgId = value; }
	}

	public float dgX
	{
		get { return _dgX; }
		set { _dgX = value; }
	}

	public float dgY
	{
		get { return _dgY; }
		set { _dgY = value; }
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

		routeId = reader.GetField<byte>(0);
		dgId = DataFunc.ConvertHexU32(reader.GetField(1));
		regionId = DataFunc.ConvertHexU32(reader.GetField(2));
		predgId = DataFunc.ConvertHexU32(reader.GetField(3));
		dgX = reader.GetField<float>(4);
		dgY = reader.GetField<float>(5);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return routeId;
		case 1:
			return dgId;
		case 2:
			return regionId;
		case 3:
			return predgId;
		case 4:
			return dgX;
		case 5:
			return dgY;
		default:
			return null;
		}
	}
}
