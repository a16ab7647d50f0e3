/*
 * Keeps the raid cost rows, loaded through ResourceManager the first time instance is read. It
 * answers lookups by count, by array position or by any field's string value. The cache methods
 * replace the rows with a JSON copy stored under a fixed name when one exists.
 */
using UnityEngine;
using System;

[System.SerializableAttribute]
public class RaidcostManager: ScriptableObject {
	private static RaidcostManager _instance;
	
	public Raidcost[] data { get { return this._data; } }
	[SerializeField]
	private Raidcost[] _data = new Raidcost[0];
	
	public static RaidcostManager instance { get { return LoadInstance(); } }
	
	#region Helper functions
	/// <summary>
	/// Returns the first row whose count field equals the argument, or null when none does.
	/// </summary>
	public static Raidcost GetCost(int count)
	{
		foreach(Raidcost t in instance.data)
		{
			if(t.count == count)
				return t;
		}
		
		return null;
	}

	/// <summary>
	/// Counts the rows one by one, which gives the same number as data.Length.
	/// </summary>
	public static int MaxCount()
	{
		int index =0;
		foreach(Raidcost t in instance.data)
		{
			index++;
		}
		return index;
	}
	#endregion
	
	#region Create/Load

	private static RaidcostManager LoadInstance() {
		if(_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "raidcost");
			_instance = ResourceManager.LoadResourceFromAssetBundle<RaidcostManager>(path, "raidcost");
		}
		return _instance;
	}
	
	public static Raidcost GetDataAtIndex(int index) {
		if(index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		
		return null;
	}
	
	/// <summary>
	/// Compares the string forms of the field and of value, so an int argument matches a field of
	/// another numeric type with the same digits.
	/// </summary>
	public static Raidcost GetDataWithValue(int fieldNo, object value) {

		foreach(Raidcost t in instance.data) {
			object fieldValue = t.GetValueAtIndex(fieldNo);
			if( fieldValue.ToString() == value.ToString() ) {
				return t;
			}
		}
		
		return null;
	}
		
	/// <summary>
	/// Skips null rows and returns -1 when nothing matches.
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

	public void LoadDataCache() {
		string filename = GetCacheFileName();

		if ( ES2.Exists(filename) == false ) {
			return;
		}

		string jsonString = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<Raidcost[]>(jsonString);
	}

	public bool IsHaveDataCache() {
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName() {
		string filename = "RaidcostJapan";
		return filename;
	}
	#endregion
#endregion
}
