/*
 * Serves PvP grade guide rows from a language-specific singleton table with a Korean fallback,
 * reloaded when EventGenerator reports a language change. Rows can be fetched by position counted
 * from either end, by an exact required attack count, or as the first row needing more attacks
 * than a given count. The table can be saved to or replaced from a JSON cache through ES2.
 */
using System;
using UnityEngine;

public class PvPGradeGuideManager : ScriptableObject
{
	private static PvPGradeGuideManager _instance = null;

	[SerializeField]
	private PvPGradeGuide[] _data = new PvPGradeGuide[0];

	public PvPGradeGuide[] data
	{
		get { return _data; }
	}

	public static PvPGradeGuideManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	/// <summary>
	/// Counts positions while walking the array; the descending order counts from the end, so index
	/// 0 gives the last row. Example with 5 rows: descending index 0 returns data[4], and ascending
	/// index 0 returns data[0]. An index outside 0 to 4 returns null.
	/// </summary>
	public PvPGradeGuide GetDataByIndex(int index, bool isDescending = false)
	{
		int inputIndex = 0;
		
		// 내림차순인 경우 첫 번째 것을 가장 높은 등급으로 설정
		if (isDescending)
		{
			inputIndex = data.Length - 1;
		}

		foreach (PvPGradeGuide gradeGuide in data)
		{
			if (inputIndex == index)
			{
				return gradeGuide;
			}

			if (isDescending)
			{
				--inputIndex;
			}
			else
			{
				++inputIndex;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Matches needAttackCount exactly; returns null when no row has that count.
	/// </summary>
	public PvPGradeGuide GetDataByAttackCount(int needAttackCount)
	{
		int dataLength = data.Length;
		for (int i = 0; i < dataLength; ++i)
		{
			if (data[i].needAttackCount == needAttackCount)
			{
				return data[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the first row in array order whose needAttackCount exceeds the input, so it is the
	/// next threshold only when rows are sorted ascending. Example: with counts 10, 20 and 30,
	/// input 15 gives the row with 20, and input 30 gives null.
	/// </summary>
	public PvPGradeGuide GetNextDataByAttackCount(int needAttackCount)
	{
		int dataLength = data.Length;
		for (int i = 0; i < dataLength; ++i)
		{
			if (data[i].needAttackCount > needAttackCount)
			{
				return data[i];
			}
		}

		return null;
	}

	#region ScriptableObject Manager
	/// <summary>
	/// Loads once, falls back to Korean on a null result, and subscribes OnUnload so a language
	/// change reloads the table.
	/// </summary>
	private static PvPGradeGuideManager LoadInstance()
	{
		if (_instance == null)
		{
			_instance = (PvPGradeGuideManager)CreateInstanceWithLanguage(GameConfig.instance.language);
			// use Safety
			if (_instance == null)
			{
				_instance = (PvPGradeGuideManager)CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			}
			
			if (_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
			}
		}
		return _instance;
	}

	private static PvPGradeGuideManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		string resourceName = (language == VALRITOLanguage.Korean ? "pvpgradeguide" : "pvpgradeguide" + language.ToString().ToLower());

		string assetBundleFilePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", resourceName);
		return ResourceManager.LoadResourceFromAssetBundle<PvPGradeGuideManager>(assetBundleFilePath, resourceName, false, false);
	}

	/// <summary>
	/// Matches on gradeId and returns the first such row.
	/// </summary>
	public static PvPGradeGuide GetData(int id)
	{
		foreach (PvPGradeGuide data in instance.data)
		{
			if (data.gradeId == id)
				return data;
		}
		return null;
	}
	
	public static PvPGradeGuide GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	public static PvPGradeGuide GetDataWithValue(int fieldNo, object value)
	{
		foreach (PvPGradeGuide data in instance.data)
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

	/// <summary>
	/// Unsubscribes, clears the instance and unused assets, then reloads at once for the current
	/// language.
	/// </summary>
	private void OnUnload()
	{
		if (_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		
		// for reload
		LoadInstance();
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
			_data = UtilFunc.JsonDeserialize<PvPGradeGuide[]>(serializedData);
		}
	}
	
	public bool IsHaveDataCache()
	{
		string cachefileName = GetCacheFileName();
		return ES2.Exists(cachefileName);
	}
	
	private string GetCacheFileName()
	{
		// Fixed cache name shared by all languages.
		string fileName = "PvPGradeGuideJapan";
		return fileName;
	}
	#endregion
}
