/*
 * Lazily loads the set bonus rows from the asset bundle on the first read of instance and caches
 * them statically, so every lookup loads the table first. A null load leaves the cache empty, and
 * the next access loads again. Rows are fetched by position, or by scanning for the first row
 * whose column text equals the value's text.
 */
using UnityEngine;

/// <summary>
/// Holds the set bonus rows from the "equipsetbonustable" bundle asset.
/// </summary>
public class EquipSetBonusTableManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private EquipSetBonusTable[]	_data = new EquipSetBonusTable[0];

	public EquipSetBonusTable[] data {
		get {
			return _data;
		}
	}

	private static EquipSetBonusTableManager		_instance = null;
	
	public static EquipSetBonusTableManager instance {
		get {
			return LoadInstance();
		}
	}

	#endregion // Property

	#region Function

	private static EquipSetBonusTableManager LoadInstance()
	{
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "equipsetbonustable", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<EquipSetBonusTableManager>(assetPath, "equipsetbonustable");
		}
		return _instance;
	}

	public static EquipSetBonusTable GetDataAtIndex(int index)
	{
		// Returns null for any index outside the array.
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
	                          
		return null;
	}

	public static EquipSetBonusTable GetDataWithValue(int fieldNo, object value)
	{	
		foreach(EquipSetBonusTable data in instance.data)
		{
			if(data == null)
				continue;

			object cmp = data.GetValueAtIndex(fieldNo);
			// For example, searching equipCount with the string "3" finds the first row whose
			// equipCount is the int 3. The value must not be null.
			if(cmp != null && cmp.ToString() == value.ToString())
			{
				return data;
			}
		}
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		EquipSetBonusTable[] dataArr = instance.data;
		for (int i = 0; i < dataArr.Length; ++i)
		{
			if(dataArr[i] == null)
				continue;
			
			object cmp = dataArr[i].GetValueAtIndex(fieldNo);
			if(cmp != null && cmp.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		// Returns -1 when no row matches.
		return -1;
	}

	/// <summary>
	/// The KeyName values equal the column numbers: equipCount is 0 and apBonus is 1, so the cast
	/// picks the same column.
	/// </summary>
	public static EquipSetBonusTable GetDataWithValue(EquipSetBonusTable.KeyName key, object value)
	{
		return GetDataWithValue((int)key, value);
	}

	#endregion // Function
}
