/*
 * Loads the dungeon table from an asset bundle in the configured language, falling back to Korean,
 * and serves static lookups over its rows. The instance property loads the table on first use and
 * caches it. A language-change event drops and reloads the table, and the cache methods save and
 * restore the row array as JSON through ES2.
 */
using UnityEngine;
using System.Xml.Serialization;

public class DungeonDataManager : ScriptableObject {
	private static DungeonDataManager _instance;

	[SerializeField] private DungeonData[] _data = new DungeonData[0];

	/// <summary>
	/// Uses string Equals, so the map prefab name must match exactly, including case; the first
	/// match wins.
	/// </summary>
	public static DungeonData GetDataAsMapPrefeb(string name)
	{
		foreach (DungeonData item in instance.data)
		{
			if (item.mapPrefeb.Equals(name))
			{
				return item;
			}
		}
		
		return null;
	}
	
	#region Property

	public DungeonData[] data {
		get { return _data; }
	}

	public static DungeonDataManager instance {
		get { return LoadInstance(); }
	}

	#endregion // Property

	private static DungeonDataManager LoadInstance() {
		if (_instance == null) {
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null)
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			if (_instance != null) {
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}

		return _instance;
	}
	
	private static DungeonDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		string resourceName = (language == VALRITOLanguage.Korean) ? "dungeondata" : "dungeondata" + language.ToString();
		string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", resourceName, false);
		return ResourceManager.LoadResourceFromAssetBundle<DungeonDataManager>(assetPath, resourceName, false, false);
	}

	public static DungeonData GetData(int id) {
		foreach (DungeonData data in instance.data) {
			if (data.dgId == id) {
				return data;
			}
		}
		return null;
	}

	public static DungeonData GetDataAtIndex(int index) {
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	/// <summary>
	/// Reads field fieldNo from each row and compares its text form, so an int 3 and a string "3"
	/// both match a field holding 3; the first match wins.
	/// </summary>
	public static DungeonData GetDataWithValue(int fieldNo, object value) {
		foreach (DungeonData data in instance.data) {
			object tmpValue = data.GetValueAtIndex(fieldNo);
			if (tmpValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// Skips null rows and returns the array position of the first match, or -1 when none matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value) {
		for (int i = 0; i < instance.data.Length; i++) {
			DungeonData data = instance.data[i];
			if (data == null) continue;
			object tmpValue = data.GetValueAtIndex(fieldNo);
			if (tmpValue.ToString() == value.ToString()) {
				return i;
			}
		}
		return -1;
	}

	private void OnUnload()
	{
		if (_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;

			Resources.UnloadUnusedAssets();
		}

		LoadInstance();
	}

	
	#region DataCache


	/// <summary>
	/// Serializes the whole row array to JSON and stores it under the fixed cache name, overwriting
	/// any earlier entry.
	/// </summary>
	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);
		string cacheFileName = GetCacheFileName();
		ES2.Save(json, cacheFileName);
	}

	/// <summary>
	/// Leaves the current rows untouched when no cache entry exists; otherwise the deserialized
	/// array replaces them.
	/// </summary>
	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		
		if( !ES2.Exists( cacheFileName ) ) 
			return;

		string strJson = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<DungeonData[]>(strJson);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	private string GetCacheFileName()
	{
		string cacheName = "DungeonDataJapan";
		return cacheName;
	}

	
	#endregion //DataCache =============================================================================
}
