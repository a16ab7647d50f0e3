/*
 * Serves set-item rows for the current language and turns a set group, an equipped part count and
 * a bonus slot into a skill description. GetSetBonusString finds the row for the group and count,
 * picks one of four skill id columns by index, and passes that skill to SkillStringManager; each
 * failed step returns an empty string. GetSetKindCount counts distinct set groups of equipType 1
 * that EquipHideTable does not flag as collection. The instance loads with a Korean fallback,
 * reloads through OnUnload on a language change, and caches _data in ES2 as JSON.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetItemTableManager : ScriptableObject
{
	[SerializeField] SetItemTable[] _data = new SetItemTable[0];

	public SetItemTable GetDataByIdAndCount(int setGroupId, int setPartsCount)
    {
        // Requires an exact part count, so a row for 4 parts is not found when 5 are given;
        // returns null when nothing matches.
        return System.Array.Find(data, e => e.setgroupid == setGroupId && e.setitemNum == setPartsCount);
    }
    
    public string GetSetBonusString(int setEquipGroupID, int setPartsCount, int setBonusIndex)
	{
        if (Global.IsInvalidValue(setEquipGroupID))
            return string.Empty;

        // Looks the row up on the singleton, not on this object.
        SetItemTable table = instance.GetDataByIdAndCount(setEquipGroupID, setPartsCount);
        if (table == null)
            return string.Empty;
            
        int skillId = -1;
        // Only indices 0 to 3 select a column; any other index keeps -1, and the method returns an
        // empty string.
        switch (setBonusIndex)
        {
        case 0:
            skillId = table.setSkillid01;            
            break;
        case 1:
            skillId = table.setSkillid02;
            break;
        case 2:
            skillId = table.setSkillid03;
            break;
        case 3:
            skillId = table.setSkillid04;
            break;
        }
        
        if (skillId == -1)
            return string.Empty;
            
        // A skill id that SkillDataManager does not know also gives an empty string.
        SkillData skillData = SkillDataManager.GetData(skillId);
        if (skillData == null)
            return string.Empty;
		
        string output = SkillStringManager.SkillString(skillData, -1, (byte)1);
        return output;
    }
	
    public static int GetSetKindCount()
    {
        // Each qualifying group id is added once, because Contains keeps duplicates out, so the
        // count is of distinct groups.
        List<int> idList = new List<int>();

        for (int i = 0; i < instance.data.Length; ++i)
        {
            SetItemTable data = instance.data[i];
            if (Global.IsInvalidValue(data.setgroupid))
                continue;
            // Only rows with equipType 1 are counted.
            if (data.equipType != 1)
                continue;

            // Field 0 of the hide table is compared as text with the group id after
            // ConverHexToDec; groups flagged collection 1 are skipped.
            EquipHideTable equipHideData = EquipHideTableManager.GetDataWithValue(0, DataFunc.ConverHexToDec(data.setgroupid));
            if (equipHideData != null && equipHideData.collection == 1)
                continue;

            if (idList.Contains(data.setgroupid) == false)
            {
                idList.Add(data.setgroupid);
            }
        }

        int count = idList.Count;
        idList.Clear();

        return count;
    }
        
	public SetItemTable[] data
	{
		get
		{
			return _data;
		}
	}

	#region Singleton
	static SetItemTableManager _instance;

	public static SetItemTableManager instance
	{
		get
		{
            return LoadInstance();
		}
	}

	static SetItemTableManager LoadInstance()
	{
        if (_instance == null)
        {
            // The configured language is tried first; if that load returns null, the Korean table
            // is loaded instead.
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if(_instance == null)
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
        
            if (_instance != null)
			    EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
        }
		return _instance;
	}
    
    
    static SetItemTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
        // This manager lower-cases the language suffix, so a language value X gives "setitemtable"
        // followed by x in lower case.
        string fileName = language == VALRITOLanguage.Korean ? "setitemtable" : "setitemtable" + language.ToString().ToLower();
        string fullPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName, false);
        return ResourceManager.LoadResourceFromAssetBundle<SetItemTableManager>(fullPath, fileName, false, false);
	}
	#endregion

	#region Singleton Load Method
    public static SetItemTable GetDataAtIndex(int index)
	{
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
	}

	public static SetItemTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (SetItemTable a in instance.data) {
			object reValue = a.GetValueAtIndex(fieldNo);
			if (reValue.ToString() == value.ToString())
				return a;
		}
		
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
        SetItemTable[] orgTables = instance.data;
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
			// Unsubscribing before the reload keeps the handler from being registered twice.
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		// Reloads at once, so later lookups read the new language's rows.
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

        string jsonText = ES2.Load<string>(filename);
        // 로드
        _data = UtilFunc.JsonDeserialize<SetItemTable[]>(jsonText);
    }

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName()
	{
        string filename = "SetItemTableJapan";
        return filename;
	}
	#endregion
}
