/*
 * Keeps the guild raid boss rows, loaded through ResourceManager under one fixed name the first
 * time instance is read, and reuses that object for later calls. Rows can be found by monster id,
 * by spawn group id, by array position or by any field's string value. The cache methods replace
 * the rows with a JSON copy stored under a fixed name.
 */
using UnityEngine;
using System;

[System.SerializableAttribute]
public class GuildRaidBossTableManager: ScriptableObject {
	private static GuildRaidBossTableManager _instance;
	
	public GuildRaidBossTable[] data { get { return this._data; } }
	[SerializeField]
	private GuildRaidBossTable[] _data = new GuildRaidBossTable[0];
	
	public static GuildRaidBossTableManager instance { get { return LoadInstance(); } }
	
	#region Helper functions
	/// <summary>
	/// Matches on monsterId, while GetData matches on spawnGroupId. Both stop at the first hit in
	/// table order and return null when nothing matches.
	/// </summary>
	public static GuildRaidBossTable GetDataWithCreatureID(int creatureID)
	{
		foreach (GuildRaidBossTable t in instance.data) {
			if (t.monsterId == creatureID) {
				return t;
			}
		}

		return null;
	}
	#endregion
	
	#region Create/Load

	private static GuildRaidBossTableManager LoadInstance() {
		if(_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "guildraidbosstable");
			_instance = ResourceManager.LoadResourceFromAssetBundle<GuildRaidBossTableManager>(path, "guildraidbosstable");
		}
		return _instance;
	}
	
	public static GuildRaidBossTable GetData(int id) {
		foreach(GuildRaidBossTable t in instance.data) {
			if(t.spawnGroupId == id)
				return t;
		}
		
		return null;
	}
	
	public static GuildRaidBossTable GetDataAtIndex(int index) {
		if(index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		
		return null;
	}
	
	/// <summary>
	/// Compares the string forms of the field and of value, so their types need not agree. The
	/// first row in table order wins.
	/// </summary>
	public static GuildRaidBossTable GetDataWithValue(int fieldNo, object value) {

		foreach(GuildRaidBossTable t in instance.data) {
			object fieldValue = t.GetValueAtIndex(fieldNo);
			if( fieldValue.ToString() == value.ToString() ) {
				return t;
			}
		}
		
		return null;
	}
		
	/// <summary>
	/// Skips null rows and returns -1 when no row's field string equals value's string.
	/// </summary>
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


	#region Cache
	public void SaveDataCache() {
		string jsonString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();

		ES2.Save(jsonString, filename);
	}

	/// <summary>
	/// When no stored cache entry exists, the loaded rows stay as they are.
	/// </summary>
	public void LoadDataCache() {
		string filename = GetCacheFileName();

		if ( ES2.Exists(filename) == false ) {
			return;
		}

		string jsonString = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<GuildRaidBossTable[]>(jsonString);
	}

	public bool IsHaveDataCache() {
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName() {
		string filename = "GuildRaidBossTableJapan";
		return filename;
	}
	#endregion
#endregion
}
