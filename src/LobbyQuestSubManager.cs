using UnityEngine;
using CsvHelper;


/// <summary>
/// Singleton for the "lobbyquestsub" bundle, the steps of the guide quests. It adds a sub quest id
/// lookup to the shared search and cache methods.
/// </summary>
public class LobbyQuestSubManager : ScriptableObject
{
	static LobbyQuestSubManager _instance;

	[SerializeField]
	LobbyQuestSub[] _data = new LobbyQuestSub[]{};
	public LobbyQuestSub[] data { get { return _data; } }


	public static LobbyQuestSubManager instance
	{
		get { return LoadInstance(); }
	}

	static LobbyQuestSubManager LoadInstance() 
	{
		// Nothing is remembered after a failed load, so each access retries it.
		if( _instance == null )
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "lobbyquestsub" );
			_instance = ResourceManager.LoadResourceFromAssetBundle<LobbyQuestSubManager>(assetBundlePath, "lobbyquestsub" );
		}
		return _instance;
	}

	/// <summary>
	/// A linear scan by questSubId that returns the first match; duplicate ids make later rows
	/// unreachable. Null rows would throw here.
	/// </summary>
	public static LobbyQuestSub GetData(int id)
	{
		foreach (var item in instance.data)
		{
			if( item.questSubId == id )
				return item;
		}
		return null;
	}

	public static LobbyQuestSub GetDataAtIndex(int index)
	{
		// Out-of-range indexes give null.
		if( index >= 0 && index < instance.data.Length )
			return instance.data[index];
		return null;
	}

	public static LobbyQuestSub GetDataWithValue(int fieldNo, object value)
	{
		foreach (var item in instance.data)
		{
			// Compares ToString text, so for example an int 3 and the string "3" match.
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
			// Null rows are skipped, so -1 means no non-null row matched.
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


	/// <summary>
	/// Serializes all rows to one JSON string under the fixed key.
	/// </summary>
	public void SaveDataCache()
	{	
		string json = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(json, fileName);
	}

	public void LoadDataCache()
	{
		// A missing cache keeps the bundle rows; a cache that is present replaces them whole.
		string fileName = GetCacheFileName();
		if( !ES2.Exists(fileName) )
			return;
		string json = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<LobbyQuestSub[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	string GetCacheFileName()
	{
		// Fixed key shared by save, load and the existence check.
		string cacheName = "LobbyQuestSubJapan";
		return cacheName;
	}

}
