/*
 * Serves the potential upgrade table from its asset bundle. Its main use is turning a potential
 * phase into a manastone cost. The static instance loads on first access and is kept afterwards.
 * Rows can be read by position or by comparing any field's string form with a value. A JSON copy
 * of the rows can be saved to and restored from local ES2 storage under a fixed key.
 */
using UnityEngine;

public class PotentialUpgradeTableManager : ScriptableObject
{
	static PotentialUpgradeTableManager _instance;

	[SerializeField] PotentialUpgradeTable[] _data = new PotentialUpgradeTable[0];


	//--- 잠재력 강화비용 계산
	public static int GetSlotUpgradeCost(int potentialPhase)
	{
		// Matches the phase by string form, so the int argument finds the row whose potentialPhase
		// prints the same. That row's manastone is the cost, and a phase with no row costs 0.
		var gradeData = GetDataWithValue((int)PotentialUpgradeTable.Index.potentialPhase, potentialPhase);
		if (gradeData != null)
			return gradeData.manastone;

		return 0;
	}

	public PotentialUpgradeTable[] data { get { return _data; } }

	public static PotentialUpgradeTableManager instance { get { return LoadInstance(); } }

	static PotentialUpgradeTableManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "potentialupgradetable");
			_instance = ResourceManager.LoadResourceFromAssetBundle<PotentialUpgradeTableManager>(bundlePath, "potentialupgradetable");
		}

		return _instance;
	}

	public static PotentialUpgradeTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	/// <summary>
	/// The first row whose field prints the same as the value is returned, or null.
	/// </summary>
	public static PotentialUpgradeTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (PotentialUpgradeTable data in instance.data)
		{
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return data;
		}

		return null;
	}

	/// <summary>
	/// Null rows are skipped. Returns the first matching position, or -1.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		foreach (PotentialUpgradeTable data in instance.data)
		{
			if (data == null)
				continue;

			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return System.Array.IndexOf(instance.data, data);
		}

		return -1;
	}

	#region 캐시 컨트롤
	public void SaveDataCache()
	{
		string removeDataJson = UtilFunc.JsonSerialize(_data);
		string cacheFileName = GetCacheFileName();
		ES2.Save(removeDataJson, cacheFileName);
	}

	/// <summary>
	/// Leaves the bundle rows in place when no cache is stored.
	/// </summary>
	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		if (!ES2.Exists(cacheFileName))
			return;

		var jsonLoadData = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<PotentialUpgradeTable[]>(jsonLoadData);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	string GetCacheFileName()
	{
		string managerName = "PotentialUpgradeTableJapan";
		return (managerName);
	}
	#endregion
}
