/*
 * Serves dungeon list rows for the current game language and derives each dungeon's reward icon
 * name, reward monster id and reward category from whichever reward column is set. The instance
 * loads lazily from a language-specific asset bundle, falls back to the Korean bundle, and
 * subscribes OnUnload to the language-change event. On a language change, OnUnload unsubscribes,
 * drops the instance, unloads unused assets and reloads at once, so later lookups read the new
 * language's rows. The cache methods save _data to ES2 as JSON and restore it from there.
 */
using UnityEngine;

public class DungeonListTableManager : ScriptableObject
{
	[SerializeField] DungeonListTable[] _data = new DungeonListTable[0];

	/// <summary>
	/// Checks the reward columns in a fixed priority order and returns the first valid one. A table
	/// whose first valid column is Cucu or Gene yields an empty name, because GetRewardMonsterID
	/// reads those two columns as monster ids.
	/// </summary>
	public string GetRewardSpriteName(DungeonListTable table)
	{
		if (Global.IsValidValue(table.rewardiconGold))
			return table.rewardiconGold;
		
		if (Global.IsValidValue(table.rewardiconManastone))
			return table.rewardiconManastone;
		
		if (Global.IsValidValue(table.rewardiconMonster))
			return table.rewardiconMonster;

		if (Global.IsValidValue(table.rewardiconCucu))
			return string.Empty;

		if (Global.IsValidValue(table.rewardiconGene))
			return string.Empty;

		if (Global.IsValidValue(table.rewardiconOri))
			return table.rewardiconOri;

		if (Global.IsValidValue(table.rewardiconAda))
			return table.rewardiconAda;

		if (Global.IsValidValue(table.rewardiconMth))
			return table.rewardiconMth;

		if (Global.IsValidValue(table.rewardiconSphinx))
			return table.rewardiconSphinx;

		return string.Empty;
	}
    
	public int GetRewardMonsterID(DungeonListTable table)
	{
		// Only the Cucu and Gene columns are read as monster ids; a table with only
		// rewardiconMonster set still returns -1.
		if (table == null)
			return -1;

		if (Global.IsValidValue(table.rewardiconCucu))
			return table.rewardiconCucu;

		if (Global.IsValidValue(table.rewardiconGene))
			return table.rewardiconGene;

		return -1;
	}

	/// <summary>
	/// Uses the same priority order as GetRewardSpriteName, so both pick the same column. Cucu maps
	/// to Monster, and the Ori, Ada, Mth and Sphinx columns all map to SmeltMaterial.
	/// </summary>
	public RewardType GetRewardType(DungeonListTable table)
	{
		if (Global.IsValidValue(table.rewardiconGold))
			return RewardType.Gold;
		
		if (Global.IsValidValue(table.rewardiconManastone))
			return RewardType.ManaStone;
		
		if (Global.IsValidValue(table.rewardiconMonster))
			return RewardType.Monster;

		if (Global.IsValidValue(table.rewardiconCucu))
			return RewardType.Monster;

		if (Global.IsValidValue(table.rewardiconGene))
			return RewardType.Gene;

		if (Global.IsValidValue(table.rewardiconOri))
			return RewardType.SmeltMaterial;

		if (Global.IsValidValue(table.rewardiconAda))
			return RewardType.SmeltMaterial;

		if (Global.IsValidValue(table.rewardiconMth))
			return RewardType.SmeltMaterial;

		if (Global.IsValidValue(table.rewardiconSphinx))
			return RewardType.SmeltMaterial;

		return RewardType.None;
	}
    
	public DungeonListTable[] data
	{
		get
		{
			return _data;
		}
	}

	#region Singleton
	static DungeonListTableManager _instance;

	public static DungeonListTableManager instance
	{
		get
		{
            return LoadInstance();
		}
	}

	static DungeonListTableManager LoadInstance()
	{
        if (_instance == null)
        {
            // The configured language is tried first; if that load returns null, the Korean table
            // is loaded instead.
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if(_instance == null)
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
        
            // Subscribing only when a table loaded lets OnUnload swap tables when the language
            // changes.
            if (_instance != null)
			    EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
        }
		return _instance;
	}
    
    
    static DungeonListTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
        // Korean uses the bare name, and other languages append the enum name, so a language value
        // X gives "dungeonlisttableX".
        string fileName = language == VALRITOLanguage.Korean ? "dungeonlisttable" : "dungeonlisttable" + language.ToString();
        string fullPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName, false);
        return ResourceManager.LoadResourceFromAssetBundle<DungeonListTableManager>(fullPath, fileName, false, false);
	}
	#endregion

	#region Singleton Load Method
    public static DungeonListTable GetData(int id)  
	{
        // Returns the first row whose dgId equals id, or null.
        foreach (DungeonListTable a in instance.data)
        {
            if (a.dgId == id)
            {
                return a;
            }
        }
        return null;
	}
    public static DungeonListTable GetDataAtIndex(int index)
	{
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
	}

	public static DungeonListTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (DungeonListTable a in instance.data) {
			object reValue = a.GetValueAtIndex(fieldNo);
			if (reValue.ToString() == value.ToString())
				return a;
		}
		
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
        DungeonListTable[] orgTables = instance.data;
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

	void OnUnload()
	{
		if (_instance != null)
		{
			// Unsubscribing before the reload keeps the handler from being registered twice once
			// LoadInstance subscribes the new instance.
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			// Releases the old table asset now that the static reference is gone.
			Resources.UnloadUnusedAssets();
		}
		// Reloads with the new language right away, so the next access to instance finds the new
		// table ready.
		LoadInstance();
	}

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
		if (ES2.Exists(filename) == false)
			return;

        // The cached JSON replaces the rows that came from the bundle.
        string jsonText = ES2.Load<string>(filename);
        // 로드
        _data = UtilFunc.JsonDeserialize<DungeonListTable[]>(jsonText);
    }

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName()
	{
        string filename = "DungeonListTableJapan";
        return filename;
	}
	#endregion
}
