/*
 * Lazily loads one table asset holding every DivertQuality row and offers static lookups over it,
 * by position or by field value. The row array can also be written to and reloaded from a JSON
 * save file, and reloading replaces the array that every static lookup reads.
 */
using UnityEngine;

public class DivertQualityManager :ScriptableObject
{

	[SerializeField]
	private DivertQuality[] _data = new DivertQuality[]{ };

	private static DivertQualityManager _instance;

	public DivertQuality[] data
	{
		get { return this._data; }
	}

	public static DivertQualityManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static DivertQualityManager LoadInstance()
	{
		// Unity's overloaded equality also treats a destroyed asset as null, so in that case the
		// asset is loaded again.
		if (_instance == null)
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "divertquality", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<DivertQualityManager>(assetBundlePath, "divertquality", false, false);
		}
		return _instance;
	}

	public static DivertQuality GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}

	public static DivertQuality GetDataWithValue(int fieldNo, object value)
	{
		foreach (DivertQuality item in instance.data)
		{
			var tt = item.GetValueAtIndex(fieldNo);
			// Compares text forms, so a byte field holding 3 matches an int 3 or the string "3";
			// the first matching row wins.
			if (tt.ToString() == value.ToString())
			{
				return item;
			}
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		DivertQuality[] chk = instance.data;
		for(int i = 0 ; i <  chk.Length ; i++){
			if(chk[i] == null) continue;
			var tt = chk[i].GetValueAtIndex(fieldNo);
			if (tt.ToString() == value.ToString())
			{
				return i;
			}
		}
		return -1;
	}

	public void SaveDataCache()
	{
		var json = UtilFunc.JsonSerialize(this._data);
		var filename = GetCacheFileName();
		ES2.Save(json, filename);
	}

	public void LoadDataCache()
	{
		var filename = GetCacheFileName();
		// With no save file the current array is kept unchanged.
		if (ES2.Exists(filename) == false) return;
		var json = ES2.Load<string>(filename);
		this._data = UtilFunc.JsonDeserialize<DivertQuality[]>(json);
	}

	public bool IsHaveDataCache()
	{
		var filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	private string GetCacheFileName()
	{
		var filename = "DivertQualityJapan";
		return filename;
	}
}
