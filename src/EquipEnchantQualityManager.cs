/*
 * Loads the rows from the asset bundle the first time instance is read and keeps them in a static
 * field, so every lookup below loads the table first. If the load gives null, the next access
 * tries again. Rows are found by position, or by the first row whose column, picked by
 * GetValueAtIndex field number, matches a value.
 */
using UnityEngine;

/// <summary>
/// Holds the enchant quality rows from the "equipenchantquality" bundle asset.
/// </summary>
public class EquipEnchantQualityManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private EquipEnchantQuality[]	_data = new EquipEnchantQuality[0];

	public EquipEnchantQuality[] data
	{
		get { return _data; }
	}

	private static EquipEnchantQualityManager		_instance = null;

	public static EquipEnchantQualityManager instance
	{
		get { return LoadInstance(); }
	}
	#endregion // Property

	#region Function

	private static EquipEnchantQualityManager LoadInstance()
	{
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "equipenchantquality", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<EquipEnchantQualityManager>(assetPath, "equipenchantquality");
		}
		return _instance;
	}

	public static EquipEnchantQuality GetDataAtIndex(int index)
	{
		// An index outside the table returns null instead of throwing.
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// Compares the text forms of the field and the value; the first match or null.
	/// </summary>
	public static EquipEnchantQuality GetDataWithValue(int fieldNo, object value)
	{
		foreach (EquipEnchantQuality row in instance.data)
		{
			if (row == null)
			{
				continue;
			}
			object cmp = row.GetValueAtIndex(fieldNo);
			// The values are compared as text, so an int 5 and a string "5" match. The value must
			// not be null, because its ToString is called.
			if (cmp != null && cmp.ToString() == value.ToString())
			{
				return row;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		EquipEnchantQuality[] rows = instance.data;
		for (int i = 0; i < rows.Length; ++i)
		{
			if (rows[i] == null)
			{
				continue;
			}
			object cmp = rows[i].GetValueAtIndex(fieldNo);
			if (cmp != null && cmp.ToString() == value.ToString())
			{
				return i;
			}
		}
		// Returns -1 when no row matches or the field number is out of range.
		return -1;
	}
	#endregion // Function
}
