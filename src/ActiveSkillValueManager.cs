/*
 * Holds the active skill value table as a ScriptableObject that is loaded from an asset bundle on
 * first use and kept in a static field. Every static lookup reads the rows through instance, so
 * whichever lookup runs first triggers the load, and later calls reuse the same object. Lookups
 * scan the array linearly, matching either on lordskillId or on the string form of a column read
 * through GetValueAtIndex. The rows can also be written to an ES2 file as JSON and read back, and
 * reading them back replaces the array that later lookups see.
 */
using UnityEngine;

public class ActiveSkillValueManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private ActiveSkillValue[]	_data = new ActiveSkillValue[0];

	public ActiveSkillValue[] data {
		get {
			return _data;
		}
	}

	private static ActiveSkillValueManager		_instance = null;
	
	public static ActiveSkillValueManager instance {
		get {
			return LoadInstance();
		}
	}

	#endregion // Property

	#region Function

	private static ActiveSkillValueManager LoadInstance()
	{
		// Unity's overloaded null test also treats a destroyed asset as null, so the bundle is
		// loaded again in that case; if the load yields null, the next access tries again.
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "activeskillvalue", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ActiveSkillValueManager>(assetPath, "activeskillvalue");
		}
		return _instance;
	}

	/// <summary>
	/// Returns the first row whose lordskillId equals id, or null when none does; rows after the
	/// first match are never examined.
	/// </summary>
	public static ActiveSkillValue GetData(int id)
	{
		foreach (ActiveSkillValue data in instance.data)
		{
			if (data.lordskillId == id)
			{
				return data;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Out-of-range positions, including negatives and Length itself, give null instead of
	/// throwing.
	/// </summary>
	public static ActiveSkillValue GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
	                          
		return null;
	}

	public static ActiveSkillValue GetDataWithValue(int fieldNo, object value)
	{	
		 foreach(ActiveSkillValue data in instance.data)
		 {
			object cmp = data.GetValueAtIndex(fieldNo);
			// Both sides are compared by their ToString results, so a boxed byte 3 and an int 3
			// both become "3" and match; the first matching row in array order wins.
			if(cmp.ToString() == value.ToString())
			{
				return data;
			}
		 }
		
		return null;
	}

	/// <summary>
	/// Works like GetDataWithValue but returns the array position, skips null rows, and returns -1
	/// when nothing matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ActiveSkillValue[] dataArr = instance.data;
		for (int i = 0; i < dataArr.Length; ++i)
		{
			if(dataArr[i] == null)
				continue;
			
			object cmp = dataArr[i].GetValueAtIndex(fieldNo);
			if(cmp.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		return -1;
	}

	#endregion // Function

	#region CachedData

	public void SaveDataCache()
	{
		// Serializes the whole current row array, not just changed rows, and stores the JSON text
		// under the fixed cache name.
		string serializedObj = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(serializedObj, fileName);
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		// With no saved file, the method returns and the rows already in memory stay in use.
		if (ES2.Exists(fileName) == false)
			return;
		
		string serializedObj = ES2.Load<string>(fileName);
		// The deserialized array replaces _data on this object, which every later lookup through
		// instance reads.
		_data = UtilFunc.JsonDeserialize<ActiveSkillValue[]>(serializedObj);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		string fileName = "ActiveSkillValueJapan";
		return fileName;
	}

	#endregion // CachedData
}
