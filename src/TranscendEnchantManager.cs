/*
 * Keeps transcend enchant rows, loaded through ResourceManager the first time instance is read,
 * and finds the row for a piece of equipment at a given enchant count. GetEnchant takes the kind,
 * grade, type and secret grade from an equip table row and needs all four, plus the enchant count,
 * to match. The cache methods replace the rows with a JSON copy stored under a fixed name.
 */
using UnityEngine;
using System;

[System.SerializableAttribute]
public class TranscendEnchantManager: ScriptableObject {
	private static TranscendEnchantManager _instance;
	
	public TranscendEnchant[] data { get { return this._data; } }
	[SerializeField]
	private TranscendEnchant[] _data = new TranscendEnchant[0];
	
	public static TranscendEnchantManager instance { get { return LoadInstance(); } }

	#region Helper functions
	/// <summary>
	/// Returns null before any scan when the count is 10 or below, so only counts from 11 up reach
	/// the table. For example, count 12 returns the first row whose four equipment keys match and
	/// whose enchantNum is 12.
	/// </summary>
	public TranscendEnchant GetEnchant(EquipTable equipTable, int enchantCount)
	{
		int myEquipKind = equipTable.equipKind;
		int myGrade = equipTable.equipGrade;
		int myEquipType = equipTable.equipType;
        int mySecretGrade = equipTable.secretegrade;
		if(Global.IsInvalidValue(enchantCount) || 10 >= enchantCount)
			return null;

		foreach (TranscendEnchant t in instance.data) {
			if(t.weaponKind != myEquipKind)
				continue;
			if(t.grade != myGrade)
				continue;
			if(t.equipType != myEquipType)
				continue;
			if(t.secretgrade != mySecretGrade)
				continue;
			if(t.enchantNum != (byte)enchantCount)
				continue;
			return t;
		}

		return null;
	}
	#endregion
	
	#region Create/Load

	private static TranscendEnchantManager LoadInstance() {
		if(_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "transcendenchant");
			_instance = ResourceManager.LoadResourceFromAssetBundle<TranscendEnchantManager>(path, "transcendenchant");
		}
		return _instance;
	}
	
	public static TranscendEnchant GetDataAtIndex(int index) {
		if(index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		
		return null;
	}
	
	/// <summary>
	/// Compares the string forms of the field and of value, and returns the first match in table
	/// order.
	/// </summary>
	public static TranscendEnchant GetDataWithValue(int fieldNo, object value) {

		foreach(TranscendEnchant t in instance.data) {
			object fieldValue = t.GetValueAtIndex(fieldNo);
			if( fieldValue.ToString() == value.ToString() ) {
				return t;
			}
		}
		
		return null;
	}
		
	/// <summary>
	/// Skips null rows, and -1 means no row's field string equals value's string.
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
		_data = UtilFunc.JsonDeserialize<TranscendEnchant[]>(jsonString);
	}

	public bool IsHaveDataCache() {
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName() {
		string filename = "TranscendEnchantJapan";
		return filename;
	}
	#endregion
	#endregion
}
