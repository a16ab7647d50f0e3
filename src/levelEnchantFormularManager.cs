/*
 * Holds the level enchant formula table, loaded lazily from an asset bundle on first access and
 * cached in a static field. It answers lookups by success type, index or field value, and its rows
 * can be saved to and restored from an ES2 JSON cache.
 */
using UnityEngine;

public class levelEnchantFormularManager : ScriptableObject {

	/// <summary>
	/// Compares each row's success field with the enum's integer value and returns the first match,
	/// or null if no row has that value.
	/// </summary>
	public static levelEnchantFormular GetLevelEnchantFormular(EXPSuccessType succesType)
	{
		foreach (levelEnchantFormular levelData in levelEnchantFormularManager.instance.data)
		{
			if(levelData.success == (int)succesType)
				return levelData;
		}

		return null;
	}
    
	private static levelEnchantFormularManager _instance = null;

	[SerializeField]
	private levelEnchantFormular[] _data = new levelEnchantFormular[0];
	public levelEnchantFormular[] data { get { return _data; } }

	public static levelEnchantFormularManager instance
	{
		get
		{
			return levelEnchantFormularManager.LoadInstance();
		}
	}

	/// <summary>
	/// A null load leaves _instance null, so the next access tries the asset bundle again.
	/// </summary>
	private static levelEnchantFormularManager LoadInstance()
	{
		if (_instance == null)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "levelenchantformular");
			_instance = ResourceManager.LoadResourceFromAssetBundle<levelEnchantFormularManager>(assetPath, "levelenchantformular");
		}
		
		return _instance;
	}

	/// <summary>
	/// Returns null for an index outside 0 to Length - 1 instead of throwing.
	/// </summary>
	public static levelEnchantFormular GetDataAtIndex(int index)
	{
		if (index >= 0 && index < levelEnchantFormularManager.instance.data.Length)
			return levelEnchantFormularManager.instance.data[index];

		return null;
	}

	/// <summary>
	/// Compares string forms, so an int 3 finds a row whose field holds 3 or "3"; the first such
	/// row wins, otherwise null.
	/// </summary>
	public static levelEnchantFormular GetDataWithValue(int fieldNo, object value)
	{
		foreach (levelEnchantFormular crs in levelEnchantFormularManager.instance.data)
		{
			object currentData = crs.GetValueAtIndex(fieldNo);
			if (currentData.ToString() == value.ToString())
				return crs;
		}
		
		return null;
	}

	/// <summary>
	/// Skips null rows and returns -1 when no row's field, compared as a string, equals the string
	/// form of value.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		levelEnchantFormular[] instancedata = levelEnchantFormularManager.instance.data;
		for (int i = 0; i < instancedata.Length; i++)
		{
			if (instancedata[i] == null) continue;
			object currentData = instancedata[i].GetValueAtIndex(fieldNo);
			if (currentData.ToString() == value.ToString())
				return i;
		}
		
		return -1;
	}

	public void SaveDataCache()
	{
		string jsonData = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(jsonData, fileName);
	}

	/// <summary>
	/// Without a saved cache, the asset-bundle rows stay; otherwise the cached rows replace them.
	/// </summary>
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (!ES2.Exists(fileName)) return;

		string jsonData = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<levelEnchantFormular[]>(jsonData);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	/// <summary>
	/// A constant key, so this table has a single cache slot.
	/// </summary>
	private string GetCacheFileName()
	{
		string fileName = "levelEnchantFormularJapan";
		return fileName;
	}
}
