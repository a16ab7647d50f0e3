/*
 * Provides the special gacha list rows through a singleton asset loaded from the datatable asset
 * bundle on first access to instance. Lookups search the rows by position or by a column's string
 * form. SaveDataCache and LoadDataCache store the array as JSON under a key built from the current
 * language, so each language keeps a separate cache.
 */
using UnityEngine;

public class SpecialGachaListManager : ScriptableObject
{
	public	SpecialGachaList[] data
	{
		get { return _data; }
	}

	public	static SpecialGachaListManager instance
	{
		get { return LoadInstance(); }
	}

	private	static SpecialGachaListManager _instance;

	[UnityEngine.SerializeField] private SpecialGachaList[] _data = new SpecialGachaList[0];

	private	static SpecialGachaListManager LoadInstance()
	{
		if(_instance == null)
		{
			string	assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "specialgachalist");
			_instance = ResourceManager.LoadResourceFromAssetBundle<SpecialGachaListManager>(assetPath, "specialgachalist");
		}

		return(_instance);
	}

	public	static SpecialGachaList GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return (instance.data[index]);

		return (null);
	}

	public	static SpecialGachaList GetDataWithValue(int fieldNo, object value)
	{
		foreach(SpecialGachaList	t in instance.data)
		{
			object	obj = t.GetValueAtIndex(fieldNo);
			// The first row whose field text equals value's text wins. For example, searching
			// iSetNo with the string "2" or the int 2 finds the same row.
			if(obj.ToString() == value.ToString())
				return (t);
		}

		return (null);
	}

	public	static int GetIndexWithValue(int fieldNo, object value)
	{
		SpecialGachaList[]	tA = instance.data;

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
		_data = UtilFunc.JsonDeserialize<SpecialGachaList[]>(recvJson);
	}

	public bool IsHaveDataCache()
	{
		string	cacheFileName = GetCacheFileName();
		return (ES2.Exists(cacheFileName));
	}

	private string GetCacheFileName()
	{
		// The key is SpecialGachaList followed by the ToString of GameConfig.instance.language,
		// read on every call. Switching language therefore points save, load and existence checks
		// at a different entry.
		string	cacheFileName = string.Format("SpecialGachaList{0}", GameConfig.instance.language.ToString());

		return cacheFileName;
	}
}
