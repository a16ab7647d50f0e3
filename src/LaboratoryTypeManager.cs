/*
 * Exposes the laboratory type table as a singleton asset loaded from an asset bundle the first
 * time instance is read. Lookups scan data in order and return the first hit. The cache methods
 * write or restore data as JSON under one fixed name.
 */
using UnityEngine;


// -------------------------------------------------------------------------------------
// Laboratory.csv
// -------------------------------------------------------------------------------------
public class LaboratoryTypeManager : ScriptableObject
{
	private static LaboratoryTypeManager _instance = null;


	[SerializeField]
	private LaboratoryType[] _data = new LaboratoryType[0];


	public LaboratoryType[] data
	{
		get { return _data; }
	}


	public static LaboratoryTypeManager instance
	{
		get { return LoadInstance(); }
	}


	static LaboratoryTypeManager LoadInstance()
	{
		if (_instance == null)
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath( "/Resources/datatable", "laboratorytype" );
			_instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryTypeManager>( assetBundlePath, "laboratorytype" );
		}

		return _instance;
	}


	public static LaboratoryType GetData( int id )
	{
		// 검색해서 찾기
		foreach (LaboratoryType data in instance.data)
		{
			// Matches on workIdx, not on position; if several rows share a workIdx, the one
			// earliest in data wins.
			if (data.workIdx == id)
				return data;
		}

		return null;
	}


	public static LaboratoryType GetDataAtIndex( int index )
	{
		// Checks both bounds, so -1 or Length returns null instead of throwing.
		if (index >= 0 &&
			index < instance.data.Length )
			return instance.data[index];

		return null;
	}


	public static LaboratoryType GetDataWithValue( int fieldNo, object value )
	{
		foreach (LaboratoryType data in instance.data)
		{
			object field = data.GetValueAtIndex( fieldNo );

			if (field.ToString() == value.ToString())
			{
				return data;
			}
		}

		return null;
	}


	public static int GetIndexWithValue( int fieldNo, object value )
	{
		for (int n = 0; n < instance.data.Length; ++n)
		{
			if (instance.data[n] == null)
				continue;

			object field = instance.data[n].GetValueAtIndex( fieldNo );

			if (field.ToString() == value.ToString())
			{
				return n;
			}
		}

		return -1;
	}


	public void SaveDataCache()
	{
		// Serialises the current _data, including any array restored earlier by LoadDataCache.
		string dataString = UtilFunc.JsonSerialize( _data );
		string fileName = this.GetCacheFileName();
		ES2.Save<string>( dataString, fileName );
	}

	public void LoadDataCache()
	{
		string fileName = this.GetCacheFileName();

		if (ES2.Exists( fileName ) == false)
			return;

		string dataString = ES2.Load<string>( fileName );
		_data = UtilFunc.JsonDeserialize<LaboratoryType[]>( dataString );
	}

	/// <summary>
	/// Lets a caller check for a cache before calling LoadDataCache, which otherwise silently does
	/// nothing.
	/// </summary>
	public bool IsHaveDataCache()
	{
		string fileName = this.GetCacheFileName();
		return ES2.Exists( fileName );
	}

	string GetCacheFileName()
	{
		string path = "LaboratoryTypeJapan";
		return path;
	}
}
