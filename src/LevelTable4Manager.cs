/*
 * Loads the LevelTable4 rows once from the leveltable4 asset bundle and serves them through static
 * lookups. A JSON cache under a fixed key can overwrite the loaded rows. All static methods reach
 * the array through instance, so the first call to any of them triggers the bundle load.
 */
using UnityEngine;
using CsvHelper;


public class LevelTable4Manager : ScriptableObject
{
	static LevelTable4Manager _instance;

	[SerializeField]
	LevelTable4[] _data = new LevelTable4[]{};
	public LevelTable4[] data { get { return _data; } }


	public static LevelTable4Manager instance
	{
		get { return LoadInstance(); }
	}

	static LevelTable4Manager LoadInstance() 
	{
		if( _instance == null )
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "leveltable4" );
			_instance = ResourceManager.LoadResourceFromAssetBundle<LevelTable4Manager>(assetBundlePath, "leveltable4" );
		}
		return _instance;
	}

	/// <summary>
	/// A negative index or one past the end yields null instead of throwing.
	/// </summary>
	public static LevelTable4 GetDataAtIndex(int index)
	{
		if( index >= 0 && index < instance.data.Length )
			return instance.data[index];
		return null;
	}

	public static LevelTable4 GetDataWithValue(int fieldNo, object value)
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

	/// <summary>
	/// Returns the position of the first row whose column fieldNo prints the same text as value,
	/// skipping null rows, or -1 if none matches. With fieldNo iNeedExp and value 10, it stops at
	/// the first row whose needExp is 10.
	/// </summary>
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
		_data = UtilFunc.JsonDeserialize<LevelTable4[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	string GetCacheFileName()
	{
		string cacheName = "LevelTable4Japan";
		return cacheName;
	}

}
