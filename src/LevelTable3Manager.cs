/*
 * Holds the LevelTable3 rows as a ScriptableObject loaded once from an asset bundle, and offers
 * static lookups by position or by column value over that shared array. Every lookup goes through
 * instance, which loads the asset on first use. The save and load cache methods write and replace
 * the same _data array under one fixed key.
 */
using UnityEngine;
using CsvHelper;


public class LevelTable3Manager : ScriptableObject
{
	/// <summary>
	/// Cached singleton. It stays null until the first access to instance. Unity's overloaded ==
	/// also reports a destroyed asset as null, which makes the next access reload it.
	/// </summary>
	static LevelTable3Manager _instance;

	[SerializeField]
	LevelTable3[] _data = new LevelTable3[]{};
	public LevelTable3[] data { get { return _data; } }


	public static LevelTable3Manager instance
	{
		get { return LoadInstance(); }
	}

	static LevelTable3Manager LoadInstance() 
	{
		if( _instance == null )
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "leveltable3" );
			_instance = ResourceManager.LoadResourceFromAssetBundle<LevelTable3Manager>(assetBundlePath, "leveltable3" );
		}
		return _instance;
	}

	public static LevelTable3 GetDataAtIndex(int index)
	{
		if( index >= 0 && index < instance.data.Length )
			return instance.data[index];
		return null;
	}

	/// <summary>
	/// Matching is by ToString, so an int 5 argument matches a stored byte 5 because both render as
	/// "5". The first matching row wins.
	/// </summary>
	public static LevelTable3 GetDataWithValue(int fieldNo, object value)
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
		_data = UtilFunc.JsonDeserialize<LevelTable3[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	string GetCacheFileName()
	{
		string cacheName = "LevelTable3Japan";
		return cacheName;
	}

}
