/*
 * Maps how many times a stage rematch has been used to a shop product id, using a table loaded
 * lazily from one asset bundle. GetRematchingProductId clamps the count to the largest
 * stagerematchingNo in the table and returns the shopId of the matching row. GetData also looks
 * rows up by shopId. The ES2 cache methods save _data as JSON and replace it from there.
 */
using UnityEngine;

public class StagerematchingDataManager : ScriptableObject
{
	[SerializeField] StagerematchingData[] _data = new StagerematchingData[0];

	public int GetRematchingProductId(int rematchingCount)
	{
		// maxNo starts at 0, so an empty table clamps every count to 0.
		int maxNo = 0;
		for (int i = 0; i < data.Length; ++i)
		{
			if (data[i].stagerematchingNo > maxNo)
				maxNo = data[i].stagerematchingNo;
		}

		// Counts past the last defined row reuse it: with rows 1 to 3, a count of 7 looks up row
		// 3. Counts below the table's range are not raised, so a count the table lacks returns -1.
		if (rematchingCount > maxNo)
			rematchingCount = maxNo;

		for (int i = 0; i < data.Length; ++i)
		{
			if (data[i].stagerematchingNo == rematchingCount)
				return data[i].shopId;
		}
		return -1;
	}

	public StagerematchingData[] data
	{
		get
		{
			return _data;
		}
	}

	#region Singleton
	static StagerematchingDataManager _instance;

	public static StagerematchingDataManager instance
	{
		get
		{
            return LoadInstance();
		}
	}

	static StagerematchingDataManager LoadInstance()
	{
        if (_instance == null)
        {
			// The bundle is loaded on first access only.
			string fullPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "stagerematchingdata", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<StagerematchingDataManager>(fullPath, "stagerematchingdata", false, false);
        }
		return _instance;
	}
	#endregion

	#region Singleton Load Method
    public static StagerematchingData GetData(int id)  
	{
        foreach (StagerematchingData a in instance.data)
        {
            // Keyed on shopId, and the first row with that id is returned.
            if (a.shopId == id)
            {
                return a;
            }
        }
        return null;
	}
    public static StagerematchingData GetDataAtIndex(int index)
	{
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
	}

	public static StagerematchingData GetDataWithValue(int fieldNo, object value)
	{
		foreach (StagerematchingData a in instance.data) {
			object reValue = a.GetValueAtIndex(fieldNo);
			if (reValue.ToString() == value.ToString())
				return a;
		}
		
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
        StagerematchingData[] orgTables = instance.data;
        for (int i = 0; i < orgTables.Length; ++i)
        {
            if (orgTables[i] == null)
                continue;

			object reValue = orgTables[i].GetValueAtIndex(fieldNo);
			if (reValue.ToString() == value.ToString())
				return i;
        }
        
        return -1;
	}
	#endregion

	#region cache
	public void SaveDataCache()
	{
		string jsonText = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(jsonText, filename);
	}

	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		// With no saved entry, _data keeps the rows from the bundle.
		if (ES2.Exists(filename) == false)
			return;

        string jsonText = ES2.Load<string>(filename);
        // 로드
        _data = UtilFunc.JsonDeserialize<StagerematchingData[]>(jsonText);
    }

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName()
	{
        string filename = "StagerematchingDataJapan";
        return filename;
	}
	#endregion
}
