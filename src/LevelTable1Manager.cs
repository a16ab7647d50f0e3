/*
 * Exposes level table 1 as a singleton asset loaded from an asset bundle when instance is first
 * read. It offers lookups by position and by any column's text value, and caches the rows as JSON
 * under a fixed name. There is no GetData(id), so a level row is found with
 * GetDataWithValue(LevelTable1.iLevel, level).
 */
using UnityEngine;


// -------------------------------------------------------------------------------------
// LevelTable1.csv
// -------------------------------------------------------------------------------------
public class LevelTable1Manager : ScriptableObject
{
	private static LevelTable1Manager _instance = null;


	[SerializeField]
	private LevelTable1[] _data = new LevelTable1[0];


	public LevelTable1[] data
	{
		get { return _data; }
	}


	public static LevelTable1Manager instance
	{
		get { return LoadInstance(); }
	}


	static LevelTable1Manager LoadInstance()
	{
		// Loaded once and then reused; a null result is retried on the next access.
		if (_instance == null)
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath( "/Resources/datatable", "leveltable1" );
			_instance = ResourceManager.LoadResourceFromAssetBundle<LevelTable1Manager>( assetBundlePath, "leveltable1" );
		}

		return _instance;
	}


	public static LevelTable1 GetDataAtIndex( int index )
	{
		if (index >= 0 &&
			index < instance.data.Length )
			return instance.data[index];

		return null;
	}


	public static LevelTable1 GetDataWithValue( int fieldNo, object value )
	{
		foreach (LevelTable1 data in instance.data)
		{
			object field = data.GetValueAtIndex( fieldNo );

			// Text comparison lets GetDataWithValue(LevelTable1.iLevel, 10) match the row whose
			// byte level is 10, since both print as "10".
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
		string dataString = UtilFunc.JsonSerialize( _data );
		string fileName = this.GetCacheFileName();
		ES2.Save<string>( dataString, fileName );
	}

	public void LoadDataCache()
	{
		string fileName = this.GetCacheFileName();

		// A missing cache leaves the asset's rows in place.
		if (ES2.Exists( fileName ) == false)
			return;

		string dataString = ES2.Load<string>( fileName );
		_data = UtilFunc.JsonDeserialize<LevelTable1[]>( dataString );
	}

	public bool IsHaveDataCache()
	{
		string fileName = this.GetCacheFileName();
		return ES2.Exists( fileName );
	}

	string GetCacheFileName()
	{
		string path = "LevelTable1Japan";
		return path;
	}
}
