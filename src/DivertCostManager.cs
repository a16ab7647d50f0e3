/*
 * Loads the divert cost table asset on first use and looks its rows up by position or by a column
 * value. Value lookups compare the boxed column of each row with the given value through ToString.
 */
using UnityEngine;

/// <summary>
/// Holds the divert cost rows from the "divertcost" bundle asset.
/// </summary>
public class DivertCostManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private DivertCost[]	_data = new DivertCost[0];

	public DivertCost[] data {
		get {
			return _data;
		}
	}

	private static DivertCostManager		_instance = null;
	
	public static DivertCostManager instance {
		get {
			// Every access goes through LoadInstance, which loads once and caches the result in
			// _instance; a null load is tried again on the next access.
			return LoadInstance();
		}
	}

	#endregion // Property

	#region Function

	private static DivertCostManager LoadInstance()
	{
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "divertcost", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<DivertCostManager>(assetPath, "divertcost");
		}
		return _instance;
	}

	public static DivertCost GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
	                          
		return null;
	}

	public static DivertCost GetDataWithValue(int fieldNo, object value)
	{	
		foreach(DivertCost data in instance.data)
		{
			if(data == null)
				continue;

			object cmp = data.GetValueAtIndex(fieldNo);
			// Comparing text lets int 3 match "3" or a long 3; the first matching row wins.
			if(cmp != null && cmp.ToString() == value.ToString())
			{
				return data;
			}
		}
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		DivertCost[] dataArr = instance.data;
		for (int i = 0; i < dataArr.Length; ++i)
		{
			if(dataArr[i] == null)
				continue;
			
			object cmp = dataArr[i].GetValueAtIndex(fieldNo);
			if(cmp != null && cmp.ToString() == value.ToString())
			{
				// Index of the first matching row; -1 when none matches.
				return i;
			}
		}
		
		return -1;
	}

	#endregion // Function
}
