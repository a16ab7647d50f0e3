/*
 * Loads the item-type table as a ScriptableObject from a single asset bundle entry on first use
 * and keeps it in a static field. Lookups go through the instance property, so the first one
 * triggers that load. Rows can be found by position or by matching one column's value. The row
 * array can be saved to and restored from an ES2 cache.
 */
using UnityEngine;

public class ItemTypeManager : ScriptableObject
{
	/// <summary>
	/// Field numbers for GetDataWithValue.
	/// </summary>
	public static class InfoByType
	{
		/// <summary>
		/// Column 0, the item id, for use as the fieldNo argument of GetDataWithValue.
		/// </summary>
		public const int ID = ItemType.iItemid;
	}

	private static ItemTypeManager _instance = null;
	
	[UnityEngine.SerializeField]
	private ItemType[] _data = new ItemType[0];
	public ItemType[] data
	{
		get
		{
			return _data;
		}
	}
	
	public static ItemTypeManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static ItemTypeManager LoadInstance()
	{
		if(_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "itemtype");
			
			_instance = ResourceManager.LoadResourceFromAssetBundle<ItemTypeManager>(path, "itemtype");
		}

		return _instance;
	}
	
	public static ItemType GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}
	
	public static ItemType GetDataWithValue(int fieldNo, object value)
	{
		foreach(ItemType v in instance.data)
		{
		object rValue = v.GetValueAtIndex(fieldNo);
			// Values are compared as strings, so the argument's type need not match the column's:
			// int 5 matches a column holding 5 of any numeric type. fieldNo must name an existing
			// column.
			if(rValue.ToString() == value.ToString())
			{
				return v;
			}
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ItemType[] p = instance.data;
		for(int i=0; i<p.Length; i++)
		{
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
		_data = UtilFunc.JsonDeserialize<ItemType[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	string GetCacheFileName()
	{
		string fileName = "ItemTypeJapan";
		return fileName;
	}
}
