/*
 * Keeps skill overlap rows for the configured language, with the Korean asset as fallback, and
 * rebuilds them after each language update through OnUnload. Rows are keyed by skill group and
 * equip level. The two-argument GetData needs both keys to match, while the one-argument form
 * takes the first row of a group. The cache methods replace the rows with a JSON copy stored under
 * a fixed name.
 */
using UnityEngine;
using System;

[System.SerializableAttribute]
public class SkillOverlapTableManager: ScriptableObject {
	private static SkillOverlapTableManager _instance;
	
	public SkillOverlapTable[] data { get { return this._data; } }
	[SerializeField]
	private SkillOverlapTable[] _data = new SkillOverlapTable[0];
	
	public static SkillOverlapTableManager instance { get { return LoadInstance(); } }
	
	#region Helper functions
    /// <summary>
    /// Both groupId and equipLevel must match. Returns null when the group has no row for that
    /// level.
    /// </summary>
    internal static SkillOverlapTable GetData(int skillGroupId, int level)
    {
        foreach(SkillOverlapTable temp in instance.data)
            if(temp.groupId == skillGroupId && temp.equipLevel == level)
                return temp;
        return null;
    }
		
#endregion
#region Create/Load

	private static SkillOverlapTableManager LoadInstance() {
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
	/// For non-Korean languages, the enum name is lowercased and appended to the base file name.
	/// </summary>
	private static SkillOverlapTableManager CreateInstanceWithLanguage(VALRITOLanguage language) {
		string fileName = language == VALRITOLanguage.Korean ? "skilloverlaptable" : "skilloverlaptable" + language.ToString().ToLower();
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName);
		return ResourceManager.LoadResourceFromAssetBundle<SkillOverlapTableManager>(path, fileName);
	}
	
	/// <summary>
	/// Matches groupId alone, so when a group has several level rows it returns whichever comes
	/// first in table order.
	/// </summary>
	public static SkillOverlapTable GetData(int id) {
		foreach(SkillOverlapTable t in instance.data) {
			if(t.groupId == id)
				return t;
		}
		
		return null;
	}
	
	public static SkillOverlapTable GetDataAtIndex(int index) {
		if(index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		
		return null;
	}
	
	public static SkillOverlapTable GetDataWithValue(int fieldNo, object value) {

		foreach(SkillOverlapTable t in instance.data) {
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
	/// Detaches from the language event before dropping the singleton, so each loaded object stays
	/// subscribed at most once. It then reloads for the new language.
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
	/// When no cache entry exists, the loaded rows are kept.
	/// </summary>
	public void LoadDataCache() {
		string filename = GetCacheFileName();

		if ( ES2.Exists(filename) == false ) {
			return;
		}

		string jsonString = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<SkillOverlapTable[]>(jsonString);
	}

	public bool IsHaveDataCache() {
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName() {
		string filename = "SkillOverlapTableJapan";
		return filename;
	}
	#endregion
#endregion
}
