/*
 * Loads a ScriptableObject that holds every DungeonReward row from an asset bundle on first use,
 * then answers lookups over that array. Each static lookup reads instance.data, and the instance
 * getter goes through LoadInstance, so the first lookup triggers the load and later ones reuse
 * _instance. SaveDataCache and LoadDataCache write and replace _data through ES2 under one fixed
 * name.
 */
using UnityEngine;

public class DungeonRewardManager : ScriptableObject
{
    private static DungeonRewardManager _instance;

    [SerializeField] private DungeonReward[] _data = new DungeonReward[0];

    public DungeonReward[] data
    {
        get { return _data; }
    }

    public static DungeonRewardManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static DungeonRewardManager LoadInstance()
    {
        // Unity's overloaded == also reports a destroyed or unloaded asset as null, so in that
        // case the asset is loaded again.
        if (_instance == null)
        {
            string path = ResourceManager.GetAssetBundlePath ("/Resources/datatable", "dungeonreward", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<DungeonRewardManager> (path, "dungeonreward", false, false);

        }

        return _instance;
    }

    /// <summary>
    /// Scans the rows in array order, so with duplicate dgId values the first row wins. When
    /// nothing matches, it returns null.
    /// </summary>
    public static DungeonReward GetData(int id)
    {
        foreach (DungeonReward v in instance.data)
        {
            if (v.dgId == id)
                return v;
        }

        return null;
    }

    public static DungeonReward GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];

        return null;
    }

    public static DungeonReward GetDataWithValue(int fieldNo, object value)
    {
        foreach (DungeonReward v in instance.data)
        {
            object o = v.GetValueAtIndex(fieldNo);
            if (o.ToString() == value.ToString())
                return v;
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        int index = -1;

        foreach (DungeonReward v in instance.data)
        {
            // Null entries are skipped but still advance index, so the returned number is the
            // array position that GetDataAtIndex accepts.
            index++;

            if (v == null)
                continue;

            object o = v.GetValueAtIndex(fieldNo);
            if (o.ToString() == value.ToString())
                return index;
        }

        return -1;
    }

	public void SaveDataCache()
	{
		string jsonData = UtilFunc.JsonSerialize (_data);
		string filename = GetCacheFileName ();
		ES2.Save (jsonData, filename);
	}

	public void LoadDataCache()
	{
		string filename = GetCacheFileName ();

		if (ES2.Exists (filename) == false)
			return;
		
		string jsonData = ES2.Load<string> (filename);

		_data  = UtilFunc.JsonDeserialize<DungeonReward[]> (jsonData);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName ();

		return ES2.Exists (filename);
	}

	private string GetCacheFileName()
	{
		string filename = "DungeonRewardJapan";
		return filename;
	}
}
