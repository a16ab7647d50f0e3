/*
 * Exposes LevelTable5 rows as a lazily loaded asset-bundle singleton with static search helpers,
 * plus a JSON round trip through ES2 for the same array. SaveDataCache writes the current rows.
 * When the key exists, LoadDataCache replaces them, so later lookups see the cached rows instead
 * of the bundle's.
 */
using UnityEngine;
using CsvHelper;


public class LevelTable5Manager : ScriptableObject
{
	static LevelTable5Manager _instance;

	[SerializeField]
	LevelTable5[] _data = new LevelTable5[]{};
	public LevelTable5[] data { get { return _data; } }


	public static LevelTable5Manager instance
	{
		get { return LoadInstance(); }
	}

	static LevelTable5Manager LoadInstance() 
	{
		if( _instance == null )
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "leveltable5" );
			_instance = ResourceManager.LoadResourceFromAssetBundle<LevelTable5Manager>(assetBundlePath, "leveltable5" );
		}
		return _instance;
	}

	public static LevelTable5 GetDataAtIndex(int index)
	{
		if( index >= 0 && index < instance.data.Length )
			return instance.data[index];
		return null;
	}

	/// <summary>
	/// fieldNo must be a column that LevelTable5.GetValueAtIndex knows, 0 to 2. Other numbers give
	/// null, and the result is converted with ToString.
	/// </summary>
	public static LevelTable5 GetDataWithValue(int fieldNo, object value)
	{
		foreach (var item in instance.data)
		{
			var otherValue = item.GetValueAtIndex(fieldNo);
			if( otherValue.ToString() == value.ToString() )
			{
				return item; 
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var data = instance.data;
		for (int i = 0; i < data.Length; i++)
		{
			if( data[i] == null )
				continue;

			var otherValue = data[i].GetValueAtIndex(fieldNo);
			if( otherValue.ToString() == value.ToString() )
			{
				return i; 
			}
		}
		return -1;
	}


	public void SaveDataCache()
	{	
		string json = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(json, fileName);
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if( !ES2.Exists(fileName) )
			return;
		string json = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<LevelTable5[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	/// <summary>
	/// SaveDataCache, LoadDataCache and IsHaveDataCache all use this one key, so they always
	/// address the same stored entry.
	/// </summary>
	string GetCacheFileName()
	{
		string cacheName = "LevelTable5Japan";
		return cacheName;
	}

}
