/*
 * Loads the laboratory weight table as a ScriptableObject from an asset bundle on first use and
 * keeps it in a static field. Every static lookup reaches the rows through the instance property.
 * Rows are found by key, by position or by column value. The array can be saved to and restored
 * from an ES2 cache under a fixed key.
 */
using UnityEngine;

public class LaboratoryCountWeightManager : ScriptableObject
{
	private static LaboratoryCountWeightManager _instance = null;
	
	[UnityEngine.SerializeField]
	private LaboratoryCountWeight[] _data = new LaboratoryCountWeight[0];
	public LaboratoryCountWeight[] data
	{
		get
		{
			return _data;
		}
	}
	
	public static LaboratoryCountWeightManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static LaboratoryCountWeightManager LoadInstance()
	{
		if(_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "laboratorycountweight");
			
			_instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryCountWeightManager>(path, "laboratorycountweight");
		}

		return _instance;
	}
	
	public static LaboratoryCountWeight GetData(int id)
	{
		foreach(LaboratoryCountWeight e in instance.data)
		{
			// weightIdx is a byte promoted to int for the comparison, so an id below 0 or above
			// 255 never matches and the method returns null.
			if(e.weightIdx == id)
			{
				return e;
			}
		}
		return null;
	}	
	
	public static LaboratoryCountWeight GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}
	
	public static LaboratoryCountWeight GetDataWithValue(int fieldNo, object value)
	{
		foreach(LaboratoryCountWeight v in instance.data)
		{
		object rValue = v.GetValueAtIndex(fieldNo);
			if(rValue.ToString() == value.ToString())
			{
				return v;
			}
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		LaboratoryCountWeight[] p = instance.data;
		for(int i=0; i<p.Length; i++)
		{
			// Null entries are skipped here, and the result is the position of the first match, or
			// -1 if none matches.
			if(p[i] == null)
			{
				continue;
			}
			object rValue = p[i].GetValueAtIndex(fieldNo);
			if(rValue.ToString() == value.ToString())
			{
				return i;
			}
		}
		return -1;
	}

	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);
		string key = GetCacheFileName();
		ES2.Save<string>(json, key);
	}

	public void LoadDataCache()
	{
		string key = GetCacheFileName();
		if(ES2.Exists(key) == false)
		{
			return;
		}

		string json = ES2.Load<string>(key);
		// When no cache exists, the current rows are left untouched. Otherwise the deserialized
		// array replaces them.
		_data = UtilFunc.JsonDeserialize<LaboratoryCountWeight[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	string GetCacheFileName()
	{
		string fileName = "LaboratoryCountWeightJapan";
		return fileName;
	}
}
