/*
 * Loads the enchant table from a single asset bundle resource, with no language variant and no
 * reload on language change, and serves static lookups over its rows. The instance property loads
 * the table on the first access and keeps it afterwards. The cache methods save and restore the
 * row array as JSON through ES2.
 */
using UnityEngine;
using System.Xml.Serialization;

public class EnchantDataManager : ScriptableObject {
	private static EnchantDataManager _instance;

	[SerializeField] private EnchantData[] _data = new EnchantData[0];

	public static EnchantData GetDataAsKind(byte equipKind, int enchantCount, int equipGrade)
	{
		// Counts above 10 are clamped, so enchantCount 13 searches for enchantNum 10; counts of 10
		// or less are used unchanged.
		int refinedCount = (enchantCount > 10) ? 10 : enchantCount;
		
		foreach (EnchantData itemData in instance.data) {
			if (itemData.weaponKind != equipKind)
			{
				continue;
			}
			
			if (itemData.grade != equipGrade)
			{
				continue;
			}
			
			if (itemData.enchantNum == refinedCount)
			{
				return itemData;
			}
		}
		
		return null;
	}

	#region Property

	public EnchantData[] data {
		get { return _data; }
	}

	public static EnchantDataManager instance {
		get { return LoadInstance(); }
	}

	#endregion // Property

	/// <summary>
	/// Uses one resource name for every language, and nothing here clears _instance, so the table
	/// stays loaded once it is found.
	/// </summary>
	private static EnchantDataManager LoadInstance() {
		if (_instance == null) {
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "enchantdata", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<EnchantDataManager>(assetPath, "enchantdata", false, false);
		}

		return _instance;
	}

	/// <summary>
	/// Returns null for a negative or too-large index instead of throwing.
	/// </summary>
	public static EnchantData GetDataAtIndex(int index) {
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	public static EnchantData GetDataWithValue(int fieldNo, object value) {
		foreach (EnchantData data in instance.data) {
			object tmpValue = data.GetValueAtIndex(fieldNo);
			if (tmpValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value) {
		for (int i = 0; i < instance.data.Length; i++) {
			EnchantData data = instance.data[i];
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
		_data = UtilFunc.JsonDeserialize<EnchantData[]>(strJson);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	private string GetCacheFileName()
	{
		string cacheName = "EnchantDataJapan";
		return cacheName;
	}

	
	#endregion //DataCache =============================================================================
}
