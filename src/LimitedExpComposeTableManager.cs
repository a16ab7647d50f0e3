/*
 * Lazily loads the limited experience compose table from an asset bundle into a singleton and
 * looks rows up by creature id. One creature may appear in several rows: GetHeroIdsAtMonsterID
 * gathers the hero of each of them, while GetData stops at the first. The remaining lookups and
 * the ES2 JSON cache follow the same pattern as the other table managers.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitedExpComposeTableManager : ScriptableObject
{
	private static LimitedExpComposeTableManager _instance;

	[SerializeField]
	private LimitedExpComposeTable[] _data = new LimitedExpComposeTable[0];

	/// <summary>
	/// Always returns a new list, which is empty when the creature has no rows. Hero values keep
	/// table order and duplicates are kept; for example, rows (7, 1), (7, 3), (7, 1) give [1, 3, 1]
	/// for creature 7.
	/// </summary>
	public static List<int> GetHeroIdsAtMonsterID(int creatureID)
	{
		List<int> ids = new List<int>();
		foreach (LimitedExpComposeTable data in instance.data)
		{
			if (data.creatureId == creatureID)
			{
				ids.Add(data.hero);
			}
		}
		return ids;
	}
		
	public LimitedExpComposeTable[] data
	{
		get { return _data; }
	}
	public static LimitedExpComposeTableManager instance
	{
		get { return LoadInstance(); }
	}
	
	private static LimitedExpComposeTableManager LoadInstance()
	{
		if( _instance == null )
		{
			string pathAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable", "limitedexpcomposetable");
			_instance = ResourceManager.LoadResourceFromAssetBundle<LimitedExpComposeTableManager>(pathAsset, "limitedexpcomposetable");
		}
		return _instance;
	}
	
	/// <summary>
	/// Only the first row for the creature id is returned, so a caller that needs every hero uses
	/// GetHeroIdsAtMonsterID.
	/// </summary>
	public static LimitedExpComposeTable GetData(int id)
	{
		foreach(LimitedExpComposeTable aData in instance.data)
		{
			if(aData.creatureId == id)	return aData;
		}

		return null;
	}
	
	public static LimitedExpComposeTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		else
			return null;
	}
	
	public static LimitedExpComposeTable GetDataWithValue(int fieldNo, object value)
	{
		foreach(LimitedExpComposeTable aData in instance.data)
		{
			object itemValue = aData.GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return aData;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		LimitedExpComposeTable[] array = instance.data;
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
		this._data = UtilFunc.JsonDeserialize<LimitedExpComposeTable[]>(dataString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	/// <summary>
	/// The key is fixed and shared by every save.
	/// </summary>
	private string GetCacheFileName()
	{
		string filename = "LimitedExpComposeTableJapan";
		return filename;
	}
	#endregion
}
