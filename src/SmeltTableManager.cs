/*
 * Serves the smelt rows as a lazily loaded singleton asset. The first read of instance loads the
 * asset from the datatable asset bundle, and the static lookups then search its data array by
 * position or by any column value. SaveDataCache and LoadDataCache write and read the array as
 * JSON under a fixed key, so a cached copy can replace what the bundle supplied.
 */
using UnityEngine;

public class SmeltTableManager : ScriptableObject
{
	public	SmeltTable[] data
	{
		get { return _data; }
	}

	public	static SmeltTableManager instance
	{
		get { return LoadInstance(); }
	}

	private	static SmeltTableManager _instance;

	[UnityEngine.SerializeField] private SmeltTable[] _data = new SmeltTable[0];

	private	static SmeltTableManager LoadInstance()
	{
		// If the load yields null, _instance stays null and the next access tries again.
		if(_instance == null)
		{
			string	assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "smelttable");
			_instance = ResourceManager.LoadResourceFromAssetBundle<SmeltTableManager>(assetPath, "smelttable");
		}

		return(_instance);
	}

	public	static SmeltTable GetDataAtIndex(int index)
	{
		// Example: with 3 rows, indexes 0 to 2 return a row, while -1 or 3 return null.
		if(index >= 0 && index < instance.data.Length)
			return (instance.data[index]);

		return (null);
	}

	public	static SmeltTable GetDataWithValue(int fieldNo, object value)
	{
		foreach(SmeltTable	t in instance.data)
		{
			object	obj = t.GetValueAtIndex(fieldNo);
			// Matches by string form, so an int 5 passed in matches a byte field holding 5. The
			// first match wins.
			if(obj.ToString() == value.ToString())
				return (t);
		}

		return (null);
	}

	public	static int GetIndexWithValue(int fieldNo, object value)
	{
		SmeltTable[]	tA = instance.data;

		for(int ii = 0; ii < tA.Length; ii++)
		{
			var	t = tA[ii];
			if(t == null)
				continue;

			object	obj = t.GetValueAtIndex(fieldNo);
			if(obj.ToString() == value.ToString())
				return (ii);
		}

		return (-1);
	}

	public void SaveDataCache()
	{
		string	strJson = UtilFunc.JsonSerialize(_data);
		string	cacheFileName = GetCacheFileName();

		ES2.Save(strJson, cacheFileName);
	}

	public void LoadDataCache()
	{
		string	cacheFileName = GetCacheFileName();
		if(!ES2.Exists(cacheFileName))
			return;

		string	recvJson = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<SmeltTable[]>(recvJson);
	}

	public bool IsHaveDataCache()
	{
		string	cacheFileName = GetCacheFileName();
		return (ES2.Exists(cacheFileName));
	}

	private string GetCacheFileName()
	{
		string	cacheFileName = "SmeltTableJapan";

		return cacheFileName;
	}
}
