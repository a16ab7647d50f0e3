/*
 * Loads the sub-scene line table in the configured language, or else Korean, and serves lookups
 * over its rows. Lines for one sub-scene are gathered as one block of consecutive rows. The
 * instance property loads the table on first use, and the language-change event reloads it. The
 * cache methods save and restore the row array as JSON through ES2.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class SSLineDataManager : ScriptableObject {
	private static SSLineDataManager _instance;

	[SerializeField] private SSLineData[] _data = new SSLineData[0];

	/// <summary>
	/// Reads the loaded table through the static instance, not this object's own rows. Returns the
	/// first run of consecutive rows whose subsceneId equals elementID, in table order.
	/// </summary>
	public SSLineData[] GetSubSceneLineData( int elementID ) {


		bool start = false;

		List<SSLineData> resultList = new List<SSLineData>();

		foreach( SSLineData tmpData in instance.data ) {
			
			if( tmpData.subsceneId == elementID ) {

				start = true;
				resultList.Add(tmpData);
			}

			// After a match, the first row that does not match ends the scan. For example, with
			// subsceneIds 1, 2, 2, 3, 2 and elementID 2, only the second and third rows are
			// returned.
			if( start == true && tmpData.subsceneId != elementID ) {

				break;
			}
		}

		// When no row matches, the result is an empty array, not null.
		SSLineData[] retData = resultList.ToArray();

		return retData;
	}

	#region Property

	public SSLineData[] data {
		get { return _data; }
	}

	public static SSLineDataManager instance {
		get { return LoadInstance(); }
	}

	#endregion // Property

	private static SSLineDataManager LoadInstance() {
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
	
	/// <summary>
	/// Korean uses "sslinedata"; any other language appends its enum name.
	/// </summary>
	private static SSLineDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		string resourceName = (language == VALRITOLanguage.Korean) ? "sslinedata" : "sslinedata" + language.ToString();
		string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", resourceName, false);
		return ResourceManager.LoadResourceFromAssetBundle<SSLineDataManager>(assetPath, resourceName, false, false);
	}

	public static SSLineData GetData(int id) {
		foreach (SSLineData data in instance.data) {
			if (data.ssLineId == id) {
				return data;
			}
		}
		return null;
	}

	public static SSLineData GetDataAtIndex(int index) {
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	public static SSLineData GetDataWithValue(int fieldNo, object value) {
		foreach (SSLineData data in instance.data) {
			object tmpValue = data.GetValueAtIndex(fieldNo);
			if (tmpValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value) {
		for (int i = 0; i < instance.data.Length; i++) {
			SSLineData data = instance.data[i];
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
		_data = UtilFunc.JsonDeserialize<SSLineData[]>(strJson);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	private string GetCacheFileName()
	{
		string cacheName = "SSLineDataJapan";
		return cacheName;
	}

	
	#endregion //DataCache =============================================================================
}
