/*
 * Loads the creature comment table as a ScriptableObject from an asset bundle and answers static
 * lookups over its row array. Each lookup reads the instance property. That property loads the
 * asset on first use, in the configured language or else Korean, and reloads it when the
 * language-change event fires. The cache methods copy the same row array to and from ES2 storage
 * as JSON.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class CommentManager : ScriptableObject {
	private static CommentManager _instance;

	[SerializeField] private Comment[] _data = new Comment[0];

	/// <summary>
	/// Returns the first row that matches both creatureNo and creatureFace, or null when no row
	/// matches both.
	/// </summary>
	public static Comment GetDataAtid( int id, int faceIndex = 1 )
	{
		for (int i = 0; i < instance.data.Length; i++) {
			Comment data = instance.data[i];
			
			if( data.creatureNo == id )
			if( data.creatureFace == faceIndex )
				return data;
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Collects rows by creatureNo alone, in table order; an unmatched id yields an empty list
	/// rather than null.
	/// </summary>
	public static List<Comment> GetDataListAdId( int id, int faceIndex = 1 ) {

		List<Comment> dataList = new List<Comment>();

		for (int i = 0; i < instance.data.Length; i++) {
			Comment data = instance.data[i];
			
			if( data.creatureNo == id )
			{
				dataList.Add (data);
			}
		}
		
		return dataList;
	}
	
	#region Property

	public Comment[] data {
		get { return _data; }
	}

	public static CommentManager instance {
		get { return LoadInstance(); }
	}

	#endregion // Property

	/// <summary>
	/// Falls back to Korean only when the configured-language load returns null. The change handler
	/// is attached only after a successful load, so a failed load is tried again on the next
	/// access.
	/// </summary>
	private static CommentManager LoadInstance() {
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
	/// Korean uses the bare name "comment"; any other language appends its enum name to it.
	/// </summary>
	private static CommentManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		string resourceName = (language == VALRITOLanguage.Korean) ? "comment" : "comment" + language.ToString();
		string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", resourceName, false);
		return ResourceManager.LoadResourceFromAssetBundle<CommentManager>(assetPath, resourceName, false, false);
	}

	public static Comment GetDataAtIndex(int index) {
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	public static Comment GetDataWithValue(int fieldNo, object value) {
		foreach (Comment data in instance.data) {
			object tmpValue = data.GetValueAtIndex(fieldNo);
			if (tmpValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value) {
		for (int i = 0; i < instance.data.Length; i++) {
			Comment data = instance.data[i];
			if (data == null) continue;
			object tmpValue = data.GetValueAtIndex(fieldNo);
			if (tmpValue.ToString() == value.ToString()) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Detaches itself before clearing _instance, because the detach reads _instance. It then frees
	/// unused assets and loads the table again for the language now configured.
	/// </summary>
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
		_data = UtilFunc.JsonDeserialize<Comment[]>(strJson);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	private string GetCacheFileName()
	{
		string cacheName = "CommentJapan";
		return cacheName;
	}

	
	#endregion //DataCache =============================================================================
}
