/*
 * Lazily loads the ScriptableObject that holds every DungeonTitleReward row from an asset bundle,
 * keeps it in the static _instance, and runs linear lookups over its data array. All static
 * lookups go through instance, so the first call pays for the load. SaveDataCache writes the whole
 * array through ES2, and LoadDataCache replaces it from there, both under the fixed name from
 * GetCacheFileName.
 */
using UnityEngine;

public class DungeonTitleRewardManager : ScriptableObject
{
    private static DungeonTitleRewardManager _instance;

    [SerializeField] private DungeonTitleReward[] _data = new DungeonTitleReward[0];

    public DungeonTitleReward[] data
    {
        get { return _data; }
    }

    public static DungeonTitleRewardManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static DungeonTitleRewardManager LoadInstance()
    {
        if (_instance == null)
        {
            string path = ResourceManager.GetAssetBundlePath ("/Resources/datatable", "dungeontitlereward", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<DungeonTitleRewardManager> (path, "dungeontitlereward", false, false);

        }

        return _instance;
    }

    public static DungeonTitleReward GetData(int id)
    {
        foreach (DungeonTitleReward v in instance.data)
        {
            if (v.dgId == id)
                return v;
        }

        return null;
    }

    public static DungeonTitleReward GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];

        return null;
    }

    /// <summary>
    /// Matches by text: the field and value are both turned into strings through ToString. So an
    /// int 3 finds a row whose category is 3, and the string field mainTitleIcon2 matches only on
    /// exact, case-sensitive text.
    /// </summary>
    public static DungeonTitleReward GetDataWithValue(int fieldNo, object value)
    {
        foreach (DungeonTitleReward v in instance.data)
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

        foreach (DungeonTitleReward v in instance.data)
        {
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

		// When nothing is stored under the cache name, _data keeps whatever the asset bundle
		// supplied.
		if (ES2.Exists (filename) == false)
			return;
		
		string jsonData = ES2.Load<string> (filename);

		_data  = UtilFunc.JsonDeserialize<DungeonTitleReward[]> (jsonData);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName ();

		return ES2.Exists (filename);
	}

	private string GetCacheFileName()
	{
		// The name never varies, so every save overwrites the same stored entry and every load
		// reads it back.
		string filename = "DungeonTitleRewardJapan";
		return filename;
	}
}
