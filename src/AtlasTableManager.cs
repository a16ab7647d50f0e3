/*
 * Holds the atlas table as an array of AtlasTable rows in one ScriptableObject that is loaded
 * lazily from an asset bundle. Every static lookup reads the instance property, so any of them can
 * trigger the load, and each returns the first matching row, or null or -1 when nothing matches.
 * The cache methods write the row array to ES2 as a JSON string and can later replace the array
 * with it.
 */
using UnityEngine;

public class AtlasTableManager : ScriptableObject
{
	/// <summary>
	/// Name of the bundle asset the atlas rows come from.
	/// </summary>
	public const string tableName = "atlastable";

	private static AtlasTableManager _instance;

	[SerializeField]
	private AtlasTable[] _data = new AtlasTable[0];

	/// <summary>
	/// Scans the rows in order and returns the first one whose index field equals indexValue. This
	/// matches a field value, not an array position as GetDataAtIndex does.
	/// </summary>
	public static AtlasTable GetAtlasTableAtIndexValue(int indexValue)
	{
		foreach (AtlasTable aData in instance.data)
		{
			if (aData.index == indexValue)
				return aData;
		}

		return null;
	}

	public AtlasTable[] data
	{
		get { return _data; }
	}
	public static AtlasTableManager instance
	{
		get { return LoadInstance(); }
	}
	
	/// <summary>
	/// If the bundle load returns null, _instance stays null and the next access tries the load
	/// again.
	/// </summary>
	private static AtlasTableManager LoadInstance()
	{
		if( _instance == null )
		{
			string pathAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable", "atlastable");
			_instance = ResourceManager.LoadResourceFromAssetBundle<AtlasTableManager>(pathAsset, "atlastable");
		}
		return _instance;
	}


	public static AtlasTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		else
			return null;
	}

	/// <summary>
	/// Compares the ToString forms, so an int 7 and a string "7" match.
	/// </summary>
	public static AtlasTable GetDataWithValue(int fieldNo, object value)
	{
		foreach(AtlasTable aData in instance.data)
		{
			object itemValue = aData.GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return aData;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		AtlasTable[] array = instance.data;
		for(int i = 0; i < array.Length; ++i)
		{
			if(array[i] == null)	continue;
			object itemValue = array[i].GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return i;
		}

		return -1;
	}

	#region Save Data Cache
	public void SaveDataCache()
	{
		string dataString = UtilFunc.JsonSerialize(this._data);
		string filename = GetCacheFileName();
		ES2.Save(dataString, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		
		if (!ES2.Exists(filename))
			return;
		
		string dataString = ES2.Load<string>(filename);
		this._data = UtilFunc.JsonDeserialize<AtlasTable[]>(dataString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	/// <summary>
	/// The key is a fixed literal, so every save overwrites the same ES2 entry.
	/// </summary>
	private string GetCacheFileName()
	{
		string filename = "AtlasTableJapan";
		return filename;
	}
	#endregion
}
