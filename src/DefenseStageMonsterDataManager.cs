/*
 * Holds the defense stage monster rows, each tagged with a monster group id and a stage number.
 * They are kept as a singleton loaded once from a single data table, with no language variant and
 * no reload on language change. GetMonsterList gathers the monsters placed at one stage of a
 * group. GetLastExistStage gives the highest stage defined for a group, which
 * DefenseStageInfoManager uses to wrap higher stages. Rows can be replaced from a JSON cache saved
 * through ES2.
 */
using System.Collections.Generic;
using UnityEngine;

public class DefenseStageMonsterDataManager : ScriptableObject
{
	private static DefenseStageMonsterDataManager _instance = null;

	[SerializeField]
	private DefenseStageMonsterData[] _data = new DefenseStageMonsterData[0];
		
	public DefenseStageMonsterData[] data
	{
		get { return _data; }
	}

	public static DefenseStageMonsterDataManager instance
	{
		get
		{
			return LoadInstance();
		}
	}
	
	/// <summary>
	/// Returns a new list of every row matching both group and stage, in table order; the list is
	/// empty when none match.
	/// </summary>
	public List<DefenseStageMonsterData> GetMonsterList(int mgId, int stage)
	{
		List<DefenseStageMonsterData> monsterList = new List<DefenseStageMonsterData>();
		
		for (int i = 0; i < _data.Length; i++)
		{
			if (_data[i].monsterGroupId == mgId && _data[i].stageNo == stage)
			{
				monsterList.Add(_data[i]);
			}
		}
		
		return monsterList;
	}

	/// <summary>
	/// Scans for the largest stageNo in the group and returns -1 when the group has no rows.
	/// Example: stages 1, 3 and 2 give 3.
	/// </summary>
	public int GetLastExistStage(int mgId)
	{
		int lastExistStage = -1;

		for (int i = 0; i < _data.Length; i++)
		{
			if (_data[i].monsterGroupId == mgId && _data[i].stageNo > lastExistStage)
			{
				lastExistStage = _data[i].stageNo;
			}
		}

		return lastExistStage;
	}
	
	#region ScriptableObject Manager
	/// <summary>
	/// Loads only while no instance exists; a failed load returns null and is retried on the next
	/// call.
	/// </summary>
	private static DefenseStageMonsterDataManager LoadInstance()
	{
		if (_instance == null)
		{
			string assetBundleFilePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "defensestagemonsterdata");
			_instance = (DefenseStageMonsterDataManager)ResourceManager.LoadResourceFromAssetBundle<DefenseStageMonsterDataManager>(assetBundleFilePath, "defensestagemonsterdata", false, false);
		}
		return _instance;
	}
	
	/// <summary>
	/// Returns the first row of the group, whatever its stage.
	/// </summary>
	public static DefenseStageMonsterData GetData(int id)
	{
		foreach (DefenseStageMonsterData data in instance.data)
		{
			if (data.monsterGroupId == id)
				return data;
		}
		return null;
	}
	
	public static DefenseStageMonsterData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	public static DefenseStageMonsterData GetDataWithValue(int fieldNo, object value)
	{
		foreach (DefenseStageMonsterData data in instance.data)
		{
			object index = data.GetValueAtIndex(fieldNo);
			if (index.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; i++)
		{
			if (instance.data[i] == null)
				continue;
			
			object index = instance.data[i].GetValueAtIndex(fieldNo);
			if (index.ToString() == value.ToString())
				return i;
		}
		return -1;
	}
	#endregion

	#region DataTable Cache
	public void SaveDataCache()
	{
		// json으로 변환하여 데이터 저장
		string serialized_Data = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save<string>(serialized_Data, fileName);
	}

	public void LoadDataCache()
	{
		string cachefileName = GetCacheFileName();
		if (ES2.Exists(cachefileName))
		{
			string serializedData = ES2.Load<string>(cachefileName);
			// Replaces _data only when the cache entry exists.
			_data = UtilFunc.JsonDeserialize<DefenseStageMonsterData[]>(serializedData);
		}
	}
	
	public bool IsHaveDataCache()
	{
		string cachefileName = GetCacheFileName();
		return ES2.Exists(cachefileName);
	}
	
	private string GetCacheFileName()
	{
		string fileName = "DefenseStageMonsterDataJapan";
		return fileName;
	}
	#endregion
}
