/*
 * Loads the equipment table in the configured language, or else Korean, and answers static lookups
 * over its rows. Each row is found by id, by its category, kind and grade, or by its set group,
 * category and quality. Other methods pick a stat for each kind and count rows by type. Set counts
 * consult EquipHideTableManager to leave out hidden groups. Loading, reloading on language change
 * and the ES2 JSON cache work as in the other table managers.
 */
using UnityEngine;
using System.Xml.Serialization;

public class EquipTableManager : ScriptableObject {
	private static EquipTableManager _instance;

	[SerializeField] private EquipTable[] _data = new EquipTable[0];

	/// <summary>
	/// Returns the first row that matches category, kind and grade together, or null.
	/// </summary>
	public static EquipTable GetDataAtKind(byte category, byte kind, byte grade) {
		for (int i = 0; i < instance.data.Length; i++) {
			EquipTable data = instance.data[i];
			if (data.equipCategory != category)
				continue;
			if (data.equipKind != kind)
				continue;
			if (data.equipGrade != grade)
				continue;
			return data;
		}
		return null;
	}

	/// <summary>
	/// Maps a display slot to a base stat for each equipment kind: most kinds have two slots, and
	/// Brooch and Amulet have three. For example, a Bow at index 1 gives baseCr and a Brooch at
	/// index 2 gives baseDgr. Hammer and Shield return -1 for slot 1.
	/// </summary>
	public static float GetStatValueAtIndex(int id, int index)
	{
		EquipTable data = GetData(id);
		EquipKind kind = (EquipKind)data.equipKind;

		if (kind == EquipKind.Sword)
		{
			if (index == 0)
				return data.baseAp;
			else if (index == 1)
				return data.baseMastery;
		}
		else if (kind == EquipKind.Hammer)
		{
			if (index == 0)
				return data.baseAp;
			else if (index == 1)
				return -1;
		}
		else if (kind == EquipKind.Bow)
		{
			if (index == 0)
				return data.baseAp;
			else if (index == 1)
				return data.baseCr;
		}
		else if (kind == EquipKind.Armor)
		{
			if (index == 0)
				return data.baseDr;
			else if (index == 1)
				return data.baseHp;
		}
		else if (kind == EquipKind.Shield)
		{
			if (index == 0)
				return data.baseDr;
			else if (index == 1)
				return -1;
		}
		else if (kind == EquipKind.Shoes)
		{
			if (index == 0)
				return data.baseDr;
			else if (index == 1)
				return data.baseDgr;
		}
		else if (kind == EquipKind.Brooch)
		{
			if (index == 0)
				return data.baseHp;
			else if (index == 1)
				return data.baseDr;
			else if (index == 2)
				return data.baseDgr;
		}
		else if (kind == EquipKind.Amulet)
		{
			if (index == 0)
				return data.baseAp;
			else if (index == 1)
				return data.baseCr;
			else if (index == 2)
				return data.baseMastery;
		}
		else if (kind == EquipKind.Ring)
		{
			if (index == 0)
				return data.baseAp;
			else if (index == 1)
				return data.baseDr;
		}

		// Any kind or index not listed above yields -1, which marks that the slot has no stat.
		return -1f;
	}



	/// <summary>
	/// The category enum is cast to int to compare with the stored field; the first row matching
	/// group, category and quality is returned.
	/// </summary>
	public static EquipTable GetSetItem(int groupID, EquipCategory category, int quality)
	{
		for (int i = 0; i < instance.data.Length; i++)
		{
			EquipTable table = instance.data[i];
			if (table.setgroupid != groupID) continue;
			if (table.equipCategory != (int)category) continue;
			if (table.quality == quality)
				return table;
		}
		return null;
	}

	/// <summary>
	/// Counts rows of the given type in the Weapon, Shield and Accessory categories and returns the
	/// largest count. For example, counts of 5, 3 and 7 give 7. Rows in any other category are
	/// ignored.
	/// </summary>
	public static int GetBiggerCountAsCategory(EquipType type)
	{
		int weaponCount = 0, shieldCount = 0, accessoryCount = 0;

		for (int i = 0; i < instance.data.Length; i++) {
			EquipTable data = instance.data[i];
			EquipCategory category = (EquipCategory)data.equipCategory;
			
			if (data.equipType != (byte)type)
				continue;
			
			if (category == EquipCategory.Weapon) {
				weaponCount++;
			} else if (category == EquipCategory.Shield) {
				shieldCount++;
			} else if (category == EquipCategory.Accessory) {
				accessoryCount++;
			}
		}
	
		int max = (weaponCount > shieldCount) ? weaponCount : shieldCount;
		max = (max > accessoryCount) ? max : accessoryCount;

		return max;
	}
	
	public static int GetTotalCount(EquipType type)
	{
		int count = 0;

		for (int i = 0; i < instance.data.Length; i++) {
			EquipTable data = instance.data[i];
			EquipType dataType = (EquipType)data.equipType;
			
			if (dataType != type) continue;

			// Set rows count only when their setgroupid passes Global.IsInvalidValue as valid. The
			// group id is converted with DataFunc.ConverHexToDec and looked up in field 0 of the
			// hide table, and a matching hide row with collection 1 removes the set from the
			// count.
			if (type == EquipType.Set)
			{
				if( Global.IsInvalidValue(data.setgroupid) )
					continue;

				EquipHideTable hideData = EquipHideTableManager.GetDataWithValue( 0, DataFunc.ConverHexToDec(data.setgroupid) );

				if( hideData != null && hideData.collection == 1 )
					continue;
			}
			
			count++;
		}
		
		return count;
	}

	/// <summary>
	/// Two rows match when their category, kind, grade, type and set group agree; quality is not
	/// compared. A null argument on either side returns false.
	/// </summary>
	public bool IsSameEquipExceptQuality(EquipTable table1, EquipTable table2)
	{
		if (table1 == null) return false;
		if (table2 == null) return false;
		if (table1.equipCategory != table2.equipCategory) return false;
		if (table1.equipKind != table2.equipKind) return false;
		if (table1.equipGrade != table2.equipGrade) return false;
		if (table1.equipType != table2.equipType) return false;
		if (table1.setgroupid != table2.setgroupid) return false;
		return true;
	}

	#region Property

	public EquipTable[] data {
		get { return _data; }
	}

	public static EquipTableManager instance {
		get { return LoadInstance(); }
	}

	#endregion // Property

	private static EquipTableManager LoadInstance() {
		if (_instance == null) {
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null)
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			if (_instance != null) {
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}

		return _instance;
	}
	
	/// <summary>
	/// Korean loads "equiptable"; any other language appends its enum name.
	/// </summary>
	private static EquipTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		string resourceName = (language == VALRITOLanguage.Korean) ? "equiptable" : "equiptable" + language.ToString();
		string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", resourceName, false);
		return ResourceManager.LoadResourceFromAssetBundle<EquipTableManager>(assetPath, resourceName, false, false);
	}

	/// <summary>
	/// Returns the first row with a matching equipId, or null.
	/// </summary>
	public static EquipTable GetData(int id) {
		foreach (EquipTable data in instance.data) {
			if (data.equipId == id) {
				return data;
			}
		}
		return null;
	}

	public static EquipTable GetDataAtIndex(int index) {
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	public static EquipTable GetDataWithValue(int fieldNo, object value) {
		foreach (EquipTable data in instance.data) {
			object tmpValue = data.GetValueAtIndex(fieldNo);
			if (tmpValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value) {
		for (int i = 0; i < instance.data.Length; i++) {
			EquipTable data = instance.data[i];
			if (data == null) continue;
			object tmpValue = data.GetValueAtIndex(fieldNo);
			if (tmpValue.ToString() == value.ToString()) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Detaches the handler, frees unused assets and reloads at once, so later lookups see the
	/// table for the new language.
	/// </summary>
	private void OnUnload()
	{
		if (_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;

			Resources.UnloadUnusedAssets();
		}

		LoadInstance();
	}

	
	#region DataCache


	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);
		string cacheFileName = GetCacheFileName();
		ES2.Save(json, cacheFileName);
	}

	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		
		if( !ES2.Exists( cacheFileName ) ) 
			return;

		string strJson = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<EquipTable[]>(strJson);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	private string GetCacheFileName()
	{
		string cacheName = "EquipTableJapan";
		return cacheName;
	}

	
	#endregion //DataCache =============================================================================
}
