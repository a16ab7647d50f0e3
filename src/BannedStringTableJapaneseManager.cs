/*
 * Loads the Japanese banned-string table from an asset bundle the first time instance is read and
 * caches it in a static field shared by all lookups. Rows are returned by array position, or as
 * the first row, or its position, whose chosen column matches a value when both are turned into
 * strings.
 */
using UnityEngine;

public class BannedStringTableJapaneseManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private BannedStringTableJapanese[]	_data = new BannedStringTableJapanese[0];

	public BannedStringTableJapanese[] data {
		get {
			return _data;
		}
	}

	private static BannedStringTableJapaneseManager		_instance = null;
	
	public static BannedStringTableJapaneseManager instance {
		get {
			return LoadInstance();
		}
	}

	#endregion // Property

	#region Function

	private static BannedStringTableJapaneseManager LoadInstance()
	{
		// Unity's null test also treats a destroyed asset as null, so the bundle is loaded again;
		// if the load yields null, the next access retries.
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "bannedstringtablejapanese", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<BannedStringTableJapaneseManager>(assetPath, "bannedstringtablejapanese");
		}
		return _instance;
	}

	public static BannedStringTableJapanese GetDataAtIndex(int index)
	{
		// Positions below 0 or at or past Length give null.
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
	                          
		return null;
	}

	public static BannedStringTableJapanese GetDataWithValue(int fieldNo, object value)
	{	
		 foreach(BannedStringTableJapanese data in instance.data)
		 {
			object cmp = data.GetValueAtIndex(fieldNo);
			// Matching is by ToString, so an int id of 10 matches the value "10"; the first row in
			// array order wins.
			if(cmp.ToString() == value.ToString())
			{
				return data;
			}
		 }
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		BannedStringTableJapanese[] dataArr = instance.data;
		for (int i = 0; i < dataArr.Length; ++i)
		{
			// Null rows are skipped, and -1 is returned when nothing matches.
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
}
