/*
 * Loads the table asset from its asset bundle on the first use of instance and caches it in a
 * static field. The search methods walk the row array from the start and skip null rows, while
 * GetDataAtIndex reads one slot directly.
 */
using UnityEngine;

/// <summary>
/// Holds the Google Play product ids of the shop items from the "productcodegoogle" bundle asset.
/// </summary>
public class ProductCodeGoogleManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private ProductCodeGoogle[]	_data = new ProductCodeGoogle[0];

	public ProductCodeGoogle[] data
	{
		get { return _data; }
	}

	private static ProductCodeGoogleManager		_instance = null;

	public static ProductCodeGoogleManager instance
	{
		get { return LoadInstance(); }
	}
	#endregion // Property

	#region Function

	private static ProductCodeGoogleManager LoadInstance()
	{
		// Only a null cache triggers a load, so a load that returns null is tried again on the
		// next access.
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "productcodegoogle", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ProductCodeGoogleManager>(assetPath, "productcodegoogle");
		}
		return _instance;
	}

	public static ProductCodeGoogle GetData(int shopCode)
	{
		// The first row with a matching shopCode wins; later duplicates are never returned.
		foreach (ProductCodeGoogle row in instance.data)
		{
			if (row != null && row.shopCode == shopCode)
			{
				return row;
			}
		}
		return null;
	}

	public static ProductCodeGoogle GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// Compares the text forms of the field and the value; the first match or null.
	/// </summary>
	public static ProductCodeGoogle GetDataWithValue(int fieldNo, object value)
	{
		foreach (ProductCodeGoogle row in instance.data)
		{
			if (row == null)
			{
				continue;
			}
			object cmp = row.GetValueAtIndex(fieldNo);
			// Comparing text lets an int field match a value given as a string, for example field
			// value 5 and value "5".
			if (cmp != null && cmp.ToString() == value.ToString())
			{
				return row;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ProductCodeGoogle[] rows = instance.data;
		// The index counts null rows too, so it lines up with GetDataAtIndex; -1 means no match.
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
		return -1;
	}
	#endregion // Function
}
