/*
 * Looks up the success-probability row for using one piece of equipment as material on another,
 * keyed by the grade and quality differences between the two. GetTable turns the base equipment's
 * enchant count into a quality through EquipEnchantQualityManager, computes both differences, then
 * scans the rows for a match. The table loads lazily from a single asset bundle the first time
 * instance is read. The cache methods save _data to ES2 as JSON and replace it from there.
 */
using UnityEngine;

public class MaterialEquipSuccessProbabilityManager : ScriptableObject
{
	[SerializeField] MaterialEquipSuccessProbability[] _data = new MaterialEquipSuccessProbability[0];

	public MaterialEquipSuccessProbability GetTable(int baseEquipGrade, int baseEquipEnchantCount,
		int materialEquipGrade, int materialEquipQuality)
	{
		// Field 0 of the enchant-quality table is compared with the enchant count by string form,
		// and the first matching row supplies the base quality.
		EquipEnchantQuality data = EquipEnchantQualityManager.GetDataWithValue(0, baseEquipEnchantCount);
		// Differences are material minus base: a grade-4 material on a grade-3 base gives 1, and a
		// material quality of 2 against a base quality of 3 gives -1.
		int materialGradeDiff = materialEquipGrade - baseEquipGrade;
		int materialQualityDiff = materialEquipQuality - data.quality;
		// Searches the singleton's rows rather than this object's own _data.
		foreach (MaterialEquipSuccessProbability table in instance.data) {
			if (materialGradeDiff != table.materialEquipGrade)
				continue;

			if (materialQualityDiff != table.materialEquipQuality)
				continue;

			// The first row matching both differences wins; the method returns null when no row
			// matches both.
			return table;
		}
		return null;
	}
    
	public MaterialEquipSuccessProbability[] data
	{
		get
		{
			return _data;
		}
	}

	#region Singleton
	static MaterialEquipSuccessProbabilityManager _instance;

	public static MaterialEquipSuccessProbabilityManager instance
	{
		get
		{
            return LoadInstance();
		}
	}

	static MaterialEquipSuccessProbabilityManager LoadInstance()
	{
        // The bundle is loaded on first access only; if the load returns null, the next access
        // tries again.
        if (_instance == null)
        {
			string fullPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "materialequipsuccessprobability", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<MaterialEquipSuccessProbabilityManager>(fullPath, "materialequipsuccessprobability", false, false);
        }
		return _instance;
	}
	#endregion

	#region Singleton Load Method
    public static MaterialEquipSuccessProbability GetDataAtIndex(int index)
	{
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
	}

	public static MaterialEquipSuccessProbability GetDataWithValue(int fieldNo, object value)
	{
		foreach (MaterialEquipSuccessProbability a in instance.data) {
			object reValue = a.GetValueAtIndex(fieldNo);
			// Values are compared as text, so numeric and string forms of the same value match.
			if (reValue.ToString() == value.ToString())
				return a;
		}
		
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
        MaterialEquipSuccessProbability[] orgTables = instance.data;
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
        _data = UtilFunc.JsonDeserialize<MaterialEquipSuccessProbability[]>(jsonText);
    }

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName()
	{
        string filename = "MaterialEquipSuccessProbabilityJapan";
        return filename;
	}
	#endregion
}
