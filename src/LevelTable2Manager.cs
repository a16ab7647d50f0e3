/*
 * Exposes level table 2 as a singleton asset loaded from an asset bundle on the first read of
 * instance. It supports lookups by position and by a column's text value, plus JSON caching of the
 * rows under a fixed name. With no GetData(id), rows are found with
 * GetDataWithValue(LevelTable2.iLevel, level).
 */
using UnityEngine;


// -------------------------------------------------------------------------------------
// LevelTable2.csv
// -------------------------------------------------------------------------------------
public class LevelTable2Manager : ScriptableObject
{
	private static LevelTable2Manager _instance = null;


	[SerializeField]
	private LevelTable2[] _data = new LevelTable2[0];


	public LevelTable2[] data
	{
		get { return _data; }
	}


	public static LevelTable2Manager instance
	{
		get { return LoadInstance(); }
	}


	static LevelTable2Manager LoadInstance()
	{
		// Loads only while no instance is held; a failed load is retried on the next access.
		if (_instance == null)
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath( "/Resources/datatable", "leveltable2" );
			_instance = ResourceManager.LoadResourceFromAssetBundle<LevelTable2Manager>( assetBundlePath, "leveltable2" );
		}

		return _instance;
	}


	public static LevelTable2 GetDataAtIndex( int index )
	{
		if (index >= 0 &&
			index < instance.data.Length )
			return instance.data[index];

		return null;
	}


	public static LevelTable2 GetDataWithValue( int fieldNo, object value )
	{
		foreach (LevelTable2 data in instance.data)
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

			// Matching compares printed text, so passing 20 finds the first row whose chosen
			// column prints "20"; a null row is skipped.
			if (field.ToString() == value.ToString())
			{
				return n;
			}
		}

		return -1;
	}


	public void SaveDataCache()
	{
		string dataString = UtilFunc.JsonSerialize( _data );
		string fileName = this.GetCacheFileName();
		ES2.Save<string>( dataString, fileName );
	}

	public void LoadDataCache()
	{
		string fileName = this.GetCacheFileName();

		// If no cache exists, the rows loaded from the asset stay in use.
		if (ES2.Exists( fileName ) == false)
			return;

		string dataString = ES2.Load<string>( fileName );
		_data = UtilFunc.JsonDeserialize<LevelTable2[]>( dataString );
	}

	public bool IsHaveDataCache()
	{
		string fileName = this.GetCacheFileName();
		return ES2.Exists( fileName );
	}

	string GetCacheFileName()
	{
		string path = "LevelTable2Japan";
		return path;
	}
}
