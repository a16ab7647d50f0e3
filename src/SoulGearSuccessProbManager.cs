/*
 * Gives access to the soul gear success rows through a lazily loaded singleton asset, read from
 * the datatable asset bundle on first use of instance. Static lookups search the row array by
 * position or by the string form of any column. The instance methods persist that array as JSON
 * under a fixed cache key and can load it back in its place.
 */
using UnityEngine;

public class SoulGearSuccessProbManager : ScriptableObject
{
	public	SoulGearSuccessProb[] data
	{
		get { return _data; }
	}

	public	static SoulGearSuccessProbManager instance
	{
		get { return LoadInstance(); }
	}

	private	static SoulGearSuccessProbManager _instance;

	[UnityEngine.SerializeField] private SoulGearSuccessProb[] _data = new SoulGearSuccessProb[0];

	private	static SoulGearSuccessProbManager LoadInstance()
	{
		if(_instance == null)
		{
			string	assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "soulgearsuccessprob");
			_instance = ResourceManager.LoadResourceFromAssetBundle<SoulGearSuccessProbManager>(assetPath, "soulgearsuccessprob");
		}

		return(_instance);
	}

	public	static SoulGearSuccessProb GetDataAtIndex(int index)
	{
		// Returns null for negative indexes or for ones at or past the row count.
		if(index >= 0 && index < instance.data.Length)
			return (instance.data[index]);

		return (null);
	}

	public	static SoulGearSuccessProb GetDataWithValue(int fieldNo, object value)
	{
		foreach(SoulGearSuccessProb	t in instance.data)
		{
			object	obj = t.GetValueAtIndex(fieldNo);
			if(obj.ToString() == value.ToString())
				return (t);
		}

		return (null);
	}

	public	static int GetIndexWithValue(int fieldNo, object value)
	{
		SoulGearSuccessProb[]	tA = instance.data;

		for(int ii = 0; ii < tA.Length; ii++)
		{
			var	t = tA[ii];
			if(t == null)
				continue;

			object	obj = t.GetValueAtIndex(fieldNo);
			// Returns the array position, not the row, so skipped null slots still count; -1 means
			// no match.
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
		// Without a cached entry, the bundle's rows stay in place.
		if(!ES2.Exists(cacheFileName))
			return;

		string	recvJson = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<SoulGearSuccessProb[]>(recvJson);
	}

	public bool IsHaveDataCache()
	{
		string	cacheFileName = GetCacheFileName();
		return (ES2.Exists(cacheFileName));
	}

	private string GetCacheFileName()
	{
		string	cacheFileName = "SoulGearSuccessProbJapan";

		return cacheFileName;
	}
}
