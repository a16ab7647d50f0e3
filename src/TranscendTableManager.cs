/*
 * Keeps transcend limit rows, loaded through ResourceManager the first time instance is read, and
 * reports the transcend maximum for an equipment type. The cache methods replace the rows with a
 * JSON copy stored under a fixed name.
 */
using UnityEngine;
using System;

[System.SerializableAttribute]
public class TranscendTableManager: ScriptableObject {
	private static TranscendTableManager _instance;
	
	public TranscendTable[] data { get { return this._data; } }
	[SerializeField]
	private TranscendTable[] _data = new TranscendTable[0];
	
	public static TranscendTableManager instance { get { return LoadInstance(); } }
	
	#region Helper functions
    /// <summary>
    /// Returns transcendMax from the first row whose equipType matches. For Set, the row's
    /// secretGrade must also match, so a Set with secret grade 2 skips Set rows of grade 0 and
    /// takes the first row of grade 2. Returns 0 when no row fits. It reads this object's data, not
    /// the singleton's.
    /// </summary>
    public int GetTranscendMax(EquipType equipType, int secretGrade = 0)
    {
        int ret = 0;
        for(int i = 0; i < data.Length; ++i)
            if(data[i].equipType == (byte)equipType)
             if(equipType == EquipType.Set)
             {
                 if(data[i].secretGrade == secretGrade)
                    return data[i].transcendMax;
             }
             else
                return data[i].transcendMax;
        return ret;
    }
		
#endregion
#region Create/Load
	private static TranscendTableManager LoadInstance() {
		if(_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "transcendtable");
			_instance = ResourceManager.LoadResourceFromAssetBundle<TranscendTableManager>(path, "transcendtable");
		}
		return _instance;
	}
	
	/// <summary>
	/// Indexes out of range, negatives included, give null instead of throwing.
	/// </summary>
	public static TranscendTable GetDataAtIndex(int index) {
		if(index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		
		return null;
	}
	
	public static TranscendTable GetDataWithValue(int fieldNo, object value) {

		foreach(TranscendTable t in instance.data) {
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

	#region Cache
	public void SaveDataCache() {
		string jsonString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();

		ES2.Save(jsonString, filename);
	}

	/// <summary>
	/// When no cache entry exists, the current rows stay in place.
	/// </summary>
	public void LoadDataCache() {
		string filename = GetCacheFileName();

		if ( ES2.Exists(filename) == false ) {
			return;
		}

		string jsonString = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<TranscendTable[]>(jsonString);
	}

	public bool IsHaveDataCache() {
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName() {
		string filename = "TranscendTableJapan";
		return filename;
	}
	#endregion
#endregion
}
