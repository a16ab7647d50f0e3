/*
 * Loads the grade reward table from one asset bundle resource, with no language variant, and
 * serves static lookups over its rows. The instance property loads the table on first use and
 * keeps it afterwards. Rows can be found by creature and grade together, by grade alone through a
 * field index, or by position. The cache methods save and restore the row array as JSON through
 * ES2.
 */
using UnityEngine;
using System.Xml.Serialization;

public class GradeRewardManager : ScriptableObject {
	private static GradeRewardManager _instance;

	[SerializeField] private GradeReward[] _data = new GradeReward[0];

	/// <summary>
	/// Delegates to the generic field match on field index 1, so it returns the first row whose
	/// field 1 has the same text as grade.
	/// </summary>
	public static GradeReward GetDataAsGrade(int grade) {
		return GetDataWithValue(1, grade);
	}

	/// <summary>
	/// Both the creature id and the grade must match; the first such row is returned, or null.
	/// </summary>
	public static GradeReward GetGradeReward(int creatureID, int grade)
	{
		foreach (GradeReward itemData in instance.data)
		{
			if (itemData.creatureId != creatureID)
			{
				continue;
			}

			if (itemData.creatureGrade != grade)
			{
				continue;
			}

			return itemData;
		}

		return null;
	}

	#region Property

	public GradeReward[] data {
		get { return _data; }
	}

	public static GradeRewardManager instance {
		get { return LoadInstance(); }
	}

	#endregion // Property

	/// <summary>
	/// Unlike the language-aware managers, this one loads a single resource and registers no reload
	/// handler.
	/// </summary>
	private static GradeRewardManager LoadInstance() {
		if (_instance == null) {
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "gradereward", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<GradeRewardManager>(assetPath, "gradereward", false, false);
		}
		
		return _instance;
	}

	/// <summary>
	/// Matches on creatureId only, so when a creature has rows for several grades, the first row in
	/// table order is returned.
	/// </summary>
	public static GradeReward GetData(int id) {
		foreach (GradeReward data in instance.data) {
			if (data.creatureId == id) {
				return data;
			}
		}
		return null;
	}
	
	public static GradeReward GetDataAtIndex(int index) {
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	public static GradeReward GetDataWithValue(int fieldNo, object value) {
		foreach (GradeReward data in instance.data) {
			object tmpValue = data.GetValueAtIndex(fieldNo);
			if (tmpValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value) {
		for (int i = 0; i < instance.data.Length; i++) {
			GradeReward data = instance.data[i];
			if (data == null) continue;
			object tmpValue = data.GetValueAtIndex(fieldNo);
			if (tmpValue.ToString() == value.ToString()) {
				return i;
			}
		}
		return -1;
	}
	
	#region DataCache


	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);
		string cacheFileName = GetCacheFileName();
		ES2.Save(json, cacheFileName);
	}
	
	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		
		if( !ES2.Exists( cacheFileName ) ) 
			return;
		
		string strJson = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<GradeReward[]>(strJson);
	}
	
	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}
	
	private string GetCacheFileName()
	{
		string cacheName = "GradeRewardJapan";
		return cacheName;
	}
	
	
	#endregion //DataCache =============================================================================
}
