/*
 * Loads the guild mark table once, on first use of instance, from the "marktable" bundle and keeps
 * it in a static field. GetDataAtIndex reads a row by position. GetDataWithValue and
 * GetIndexWithValue scan for the first row whose column, turned to text, equals the value's text.
 * The cache methods save the rows to a local ES2 file and reload them from it.
 */
using UnityEngine;

/// <summary>
/// Holds the guild mark rows from the "marktable" bundle asset and offers index and field-value
/// lookups over them.
/// </summary>
public class MarkTableManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private MarkTable[]	_data = new MarkTable[0];

	public MarkTable[] data {
		get {
			return _data;
		}
	}

	private static MarkTableManager		_instance = null;
	
	public static MarkTableManager instance {
		get {
			return LoadInstance();
		}
	}

	#endregion // Property

	#region Function

	private static MarkTableManager LoadInstance()
	{
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "marktable", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<MarkTableManager>(assetPath, "marktable");
		}
		return _instance;
	}

	public static MarkTable GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
	                          
		return null;
	}

	public static MarkTable GetDataWithValue(int fieldNo, object value)
	{	
		 foreach(MarkTable data in instance.data)
		 {
			object cmp = data.GetValueAtIndex(fieldNo);
			// The comparison is by text, so the int 3 and the string "3" match the same row.
			if(cmp.ToString() == value.ToString())
			{
				return data;
			}
		 }
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		MarkTable[] dataArr = instance.data;
		for (int i = 0; i < dataArr.Length; ++i)
		{
			if(dataArr[i] == null)
				continue;
			
			object cmp = dataArr[i].GetValueAtIndex(fieldNo);
			if(cmp.ToString() == value.ToString())
			{
				// Returns the array position, counted from 0; -1 means no row matched.
				return i;
			}
		}
		
		return -1;
	}

	#endregion // Function

	#region CachedData

	public void SaveDataCache()
	{
		string serializedObj = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(serializedObj, fileName);
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (ES2.Exists(fileName) == false)
			return;
		
		string serializedObj = ES2.Load<string>(fileName);
		// A cache file that is found replaces the rows loaded from the bundle for every later
		// lookup; with no file the rows stay unchanged.
		_data = UtilFunc.JsonDeserialize<MarkTable[]>(serializedObj);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		string fileName = "MarkTableJapan";
		return fileName;
	}

	#endregion // CachedData
}
