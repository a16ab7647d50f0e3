/*
 * Keeps soul gear rows for the configured language, with the Korean asset as fallback, and reloads
 * them whenever a language update fires. Rows can be selected by part, base creature and set group
 * together, by creature alone, or by soul gear id. Each lookup scans the whole array in order. The
 * cache methods replace the rows with a JSON copy stored under a fixed name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.SerializableAttribute]
public class SoulGearTableManager: ScriptableObject {
	private static SoulGearTableManager _instance;
	
	public SoulGearTable[] data { get { return this._data; } }
	[SerializeField]
	private SoulGearTable[] _data = new SoulGearTable[0];
	
	public static SoulGearTableManager instance { get { return LoadInstance(); } }
	
	#region Helper functions
    /// <summary>
    /// A row must match all three keys, with the part compared through its byte value. Returns the
    /// first match in table order, or null.
    /// </summary>
    public SoulGearTable GetSoulGearTable(SoulGearParts parts, int baseCreatureID, int setGroupID)
    {
        foreach(SoulGearTable temp in instance.data)
        {
            if (temp.partsType != (byte)parts)
                continue;
            if (temp.creatureId != baseCreatureID)
                continue;
            if (temp.setgroupid != setGroupID)
                continue;
            return temp;
        }
        return null;
    }

	/// <summary>
	/// Collects every row for the creature in table order. The list is empty, not null, when
	/// nothing matches.
	/// </summary>
	public System.Collections.Generic.List<SoulGearTable> GetSoulGearTables(int baseCreatureID)
	{
		System.Collections.Generic.List<SoulGearTable> retTable = new System.Collections.Generic.List<SoulGearTable>();
		foreach (SoulGearTable table in instance.data)
		{
			if (table.creatureId != baseCreatureID) {
				continue;
			}
			retTable.Add(table);
		}
		return retTable;
	}


	#endregion
	
	#region Create/Load

	private static SoulGearTableManager LoadInstance() {
		if(_instance == null) {
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null) {
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			}
			if (_instance != null) {
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}
		return _instance;
	}

	/// <summary>
	/// For non-Korean languages, the enum name is appended to the file name as written, without
	/// lowercasing.
	/// </summary>
	private static SoulGearTableManager CreateInstanceWithLanguage(VALRITOLanguage language) {
		string fileName = language == VALRITOLanguage.Korean ? "soulgeartable" : "soulgeartable" + language.ToString();
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName);
		return ResourceManager.LoadResourceFromAssetBundle<SoulGearTableManager>(path, fileName);
	}
	
	/// <summary>
	/// Returns the first row with this soulgearId, or null.
	/// </summary>
	public static SoulGearTable GetData(int id) {
		foreach(SoulGearTable t in instance.data) {
			if(t.soulgearId == id)
				return t;
		}
		
		return null;
	}
	
	public static SoulGearTable GetDataAtIndex(int index) {
		if(index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		
		return null;
	}
	
	public static SoulGearTable GetDataWithValue(int fieldNo, object value) {

		foreach(SoulGearTable t in instance.data) {
			object fieldValue = t.GetValueAtIndex(fieldNo);
			if( fieldValue.ToString() == value.ToString() ) {
				return t;
			}
		}
		
		return null;
	}
		
	public static int GetIndexWithValue(int fieldNo, object value) {
		for(int i = 0; i < instance.data.Length; ++i) {
			if(instance.data[i] == null)
				continue;
			object fieldValue = instance.data[i].GetValueAtIndex(fieldNo);
			if( fieldValue.ToString() == value.ToString() ) {
				return i;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Unsubscribing first keeps the released object from getting later language events. After
	/// unused assets are freed, LoadInstance picks the file for the language that is now current.
	/// </summary>
	void OnUnload() {
		if (_instance != null) {
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		LoadInstance();
	}

	#region Cache
	public void SaveDataCache() {
		string jsonString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();

		ES2.Save(jsonString, filename);
	}

	/// <summary>
	/// When no cache entry exists, the loaded rows stay as they are.
	/// </summary>
	public void LoadDataCache() {
		string filename = GetCacheFileName();

		if ( ES2.Exists(filename) == false ) {
			return;
		}

		string jsonString = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<SoulGearTable[]>(jsonString);
	}

	public bool IsHaveDataCache() {
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName() {
		string filename = "SoulGearTableJapan";
		return filename;
	}
	#endregion
#endregion
}
