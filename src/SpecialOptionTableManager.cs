/*
 * Serves the special option rows through a lazily loaded singleton asset from the datatable asset
 * bundle. Besides the position and generic column lookups, it has GetData, a direct search on
 * randoptionId. The instance methods keep a JSON copy of the rows under a fixed cache key and can
 * restore it over the bundle data.
 */
using UnityEngine;

public class SpecialOptionTableManager : ScriptableObject
{
	public	SpecialOptionTable[] data
	{
		get { return _data; }
	}

	public	static SpecialOptionTableManager instance
	{
		get { return LoadInstance(); }
	}

	private	static SpecialOptionTableManager _instance;

	[UnityEngine.SerializeField] private SpecialOptionTable[] _data = new SpecialOptionTable[0];

	private	static SpecialOptionTableManager LoadInstance()
	{
		if(_instance == null)
		{
			string	assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "specialoptiontable");
			_instance = ResourceManager.LoadResourceFromAssetBundle<SpecialOptionTableManager>(assetPath, "specialoptiontable");
		}

		return(_instance);
	}

	/// <summary>
	/// Compares ints directly, so unlike GetDataWithValue it needs no string conversion. Returns
	/// the first row with that id, or null.
	/// </summary>
	public	static SpecialOptionTable GetData(int id)
	{
		foreach(SpecialOptionTable	t in instance.data)
		{
			if(t.randoptionId == id)
				return (t);
		}

		return (null);
	}

	public	static SpecialOptionTable GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return (instance.data[index]);

		return (null);
	}

	public	static SpecialOptionTable GetDataWithValue(int fieldNo, object value)
	{
		foreach(SpecialOptionTable	t in instance.data)
		{
			object	obj = t.GetValueAtIndex(fieldNo);
			if(obj.ToString() == value.ToString())
				return (t);
		}

		return (null);
	}

	public	static int GetIndexWithValue(int fieldNo, object value)
	{
		SpecialOptionTable[]	tA = instance.data;

		// Null slots are skipped but still counted, so the returned value is a true array
		// position, usable with GetDataAtIndex.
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
		// _data is replaced by the deserialized array, so row references taken before this call
		// belong to the old array.
		_data = UtilFunc.JsonDeserialize<SpecialOptionTable[]>(recvJson);
	}

	public bool IsHaveDataCache()
	{
		string	cacheFileName = GetCacheFileName();
		return (ES2.Exists(cacheFileName));
	}

	private string GetCacheFileName()
	{
		string	cacheFileName = "SpecialOptionTableJapan";

		return cacheFileName;
	}
}
