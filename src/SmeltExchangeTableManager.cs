/*
 * Finds the smelting exchange row for a base metal and a compose type, from a table loaded lazily
 * from one asset bundle on first access. GetItem, like the generic lookups, scans instance.data in
 * order and returns the first match or null. The cache methods write _data to ES2 as JSON and,
 * when a saved entry exists, replace _data with it.
 */
using UnityEngine;

public class SmeltExchangeTableManager : ScriptableObject
{
	[SerializeField] SmeltExchangeTable[] _data = new SmeltExchangeTable[0];

	public static SmeltExchangeTable GetItem(int baseMetalID, SmeltMaterialComposeType type)
	{
		foreach (SmeltExchangeTable table in instance.data) {
			// The exchange column is compared with the compose type's integer value, and the first
			// row whose two fields both match wins.
			if (table.exchange != (int)type)
				continue;

			if (table.baseMetal == baseMetalID)
				return table;
		}
		return null;
	}
    
	public SmeltExchangeTable[] data
	{
		get
		{
			return _data;
		}
	}

	#region Singleton
	static SmeltExchangeTableManager _instance;

	public static SmeltExchangeTableManager instance
	{
		get
		{
            return LoadInstance();
		}
	}

	static SmeltExchangeTableManager LoadInstance()
	{
        // The bundle is loaded on first access only; if the load returns null, the next access
        // tries again.
        if (_instance == null)
        {
			string fullPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "smeltexchangetable", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<SmeltExchangeTableManager>(fullPath, "smeltexchangetable", false, false);
        }
		return _instance;
	}
	#endregion

	#region Singleton Load Method
    public static SmeltExchangeTable GetDataAtIndex(int index)
	{
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
	}

	public static SmeltExchangeTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (SmeltExchangeTable a in instance.data) {
			object reValue = a.GetValueAtIndex(fieldNo);
			if (reValue.ToString() == value.ToString())
				return a;
		}
		
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
        SmeltExchangeTable[] orgTables = instance.data;
        for (int i = 0; i < orgTables.Length; ++i)
        {
            // This index search skips null rows; it returns -1 when no row's field matches.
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
        _data = UtilFunc.JsonDeserialize<SmeltExchangeTable[]>(jsonText);
    }

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName()
	{
        string filename = "SmeltExchangeTableJapan";
        return filename;
	}
	#endregion
}
