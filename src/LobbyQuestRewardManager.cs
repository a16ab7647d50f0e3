/*
 * Serves LobbyQuestReward rows from a ScriptableObject loaded lazily out of the lobbyquestreward
 * asset bundle. It offers static lookups by questSubId, position or any column, and an ES2-backed
 * JSON cache of the same array. Every static method first reads instance, so none of them can
 * answer before the bundle loads.
 */
using UnityEngine;
using CsvHelper;


public class LobbyQuestRewardManager : ScriptableObject
{
	static LobbyQuestRewardManager _instance;

	[SerializeField]
	LobbyQuestReward[] _data = new LobbyQuestReward[]{};
	public LobbyQuestReward[] data { get { return _data; } }


	public static LobbyQuestRewardManager instance
	{
		get { return LoadInstance(); }
	}

	static LobbyQuestRewardManager LoadInstance() 
	{
		if( _instance == null )
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "lobbyquestreward" );
			_instance = ResourceManager.LoadResourceFromAssetBundle<LobbyQuestRewardManager>(assetBundlePath, "lobbyquestreward" );
		}
		return _instance;
	}

	/// <summary>
	/// Matches on questSubId, not questId. Rows sharing a questId are reached with
	/// GetDataWithValue(LobbyQuestReward.iQuestId, id), which also stops at the first match.
	/// </summary>
	public static LobbyQuestReward GetData(int id)
	{
		foreach (var item in instance.data)
		{
			if( item.questSubId == id )
				return item;
		}
		return null;
	}

	public static LobbyQuestReward GetDataAtIndex(int index)
	{
		if( index >= 0 && index < instance.data.Length )
			return instance.data[index];
		return null;
	}

	public static LobbyQuestReward GetDataWithValue(int fieldNo, object value)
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
	/// Example: fieldNo iRewardType with value 3 compares "3" to each row's rewardType text. It
	/// returns the index of the first equal row, or -1 if none matches.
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
		_data = UtilFunc.JsonDeserialize<LobbyQuestReward[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	string GetCacheFileName()
	{
		string cacheName = "LobbyQuestRewardJapan";
		return cacheName;
	}

}
