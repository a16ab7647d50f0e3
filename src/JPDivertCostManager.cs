/*
 * Looks up divert cost rows by source id and divert cost item, from a singleton table loaded once
 * with no language variant. The overloads accept an equipment table row or an inventory item and
 * pass its equipGrade as sourceId and its secretegrade as divertCostItem. Rows can be cached as
 * JSON through ES2 under a name that includes the current language.
 */
using UnityEngine;

public class JPDivertCostManager : ScriptableObject
{
	private static JPDivertCostManager _instance = null;

	[SerializeField]
	private JPDivertCost[] _data = new JPDivertCost[0];

	public JPDivertCost[] data
	{
		get { return _data; }
	}

	public static JPDivertCostManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	/// <summary>
	/// Returns the first row matching both keys, or null.
	/// </summary>
	public JPDivertCost getCostInfo(int sourceId, int divertCostItem)
	{
		foreach (JPDivertCost cost in instance.data)
		{
			if (cost.sourceId == sourceId && cost.divertCostItem == divertCostItem)
				return cost;
		}
		return null;
	}

	public JPDivertCost getCostInfo(EquipTable equip)
	{
		return getCostInfo((int)equip.equipGrade, (int)equip.secretegrade);
	}

	/// <summary>
	/// Returns null unless isSetEquip reports true for the item.
	/// </summary>
	public JPDivertCost getCostInfo(InventoryEquipmentData equip)
	{
		if(equip.isSetEquip())
			return getCostInfo((int)equip.data.equipGrade, (int)equip.data.secretegrade);

		return null;
	}

	#region ScriptableObject Manager
	private static JPDivertCostManager LoadInstance()
	{
		if (_instance == null)
		{
			string assetBundleFilePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "jpdivertcost");
			_instance = (JPDivertCostManager)ResourceManager.LoadResourceFromAssetBundle<JPDivertCostManager>(assetBundleFilePath, "jpdivertcost", false, false);
		}
		return _instance;
	}
	
	public static JPDivertCost GetData(int id)
	{
		foreach (JPDivertCost data in instance.data)
		{
			if (data.sourceId == id)
				return data;
		}
		return null;
	}
	
	public static JPDivertCost GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	public static JPDivertCost GetDataWithValue(int fieldNo, object value)
	{
		foreach (JPDivertCost data in instance.data)
		{
			object index = data.GetValueAtIndex(fieldNo);
			if (index.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; i++)
		{
			if (instance.data[i] == null)
				continue;
			
			object index = instance.data[i].GetValueAtIndex(fieldNo);
			if (index.ToString() == value.ToString())
				return i;
		}
		return -1;
	}
	#endregion

	#region DataTable Cache
	public void SaveDataCache()
	{
		// json으로 변환하여 데이터 저장
		string serialized_Data = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save<string>(serialized_Data, fileName);
	}

	public void LoadDataCache()
	{
		string cachefileName = GetCacheFileName();
		if (ES2.Exists(cachefileName))
		{
			string serializedData = ES2.Load<string>(cachefileName);
			_data = UtilFunc.JsonDeserialize<JPDivertCost[]>(serializedData);
		}
	}

	public bool IsHaveDataCache()
	{
		string cachefileName = GetCacheFileName();
		return ES2.Exists(cachefileName);
	}

	private string GetCacheFileName()
	{
		// The current language name is appended, so a Korean setting gives "JPDivertCostKorean"
		// and each language keeps its own cache, even though loading ignores the language.
		string fileName = string.Format("JPDivertCost{0}", GameConfig.instance.language.ToString());
		return fileName;
	}
	#endregion
}
