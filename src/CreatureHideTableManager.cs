/*
 * Loads the creature hide rows from the datatable bundle the first time instance is read and keeps
 * them. The static lookups then search those rows by position or by a field's value. Every lookup
 * goes through instance, so a lookup can start the load.
 */
using UnityEngine;

/// <summary>
/// Holds the creature hide rows from the "creaturehidetable" bundle asset.
/// </summary>
public class CreatureHideTableManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private CreatureHideTable[]	_data = new CreatureHideTable[0];

	public CreatureHideTable[] data {
		get {
			return _data;
		}
	}

	private static CreatureHideTableManager		_instance = null;
	
	public static CreatureHideTableManager instance {
		get {
			return LoadInstance();
		}
	}

	#endregion // Property

	#region Function

	private static CreatureHideTableManager LoadInstance()
	{
		// A failed load leaves _instance null, so the next read of instance tries the bundle
		// again.
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "creaturehidetable", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<CreatureHideTableManager>(assetPath, "creaturehidetable");
		}
		return _instance;
	}

	public static CreatureHideTable GetDataAtIndex(int index)
	{
		// A null instance or an index outside the rows gives null rather than an exception.
		if(instance != null && index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// The first row whose field, compared as text, equals the value; null when none does.
	/// </summary>
	public static CreatureHideTable GetDataWithValue(int fieldNo, object value)
	{
		if(instance == null || value == null)
			return null;

		foreach(CreatureHideTable data in instance.data)
		{
			if(data == null)
				continue;

			object cmp = data.GetValueAtIndex(fieldNo);
			// Compared as text, so a herolist of 1 matches both the int 1 and the string "1". A
			// field number past 2 gives a null cmp, so no row matches.
			if(cmp != null && cmp.ToString() == value.ToString())
			{
				return data;
			}
		}
		return null;
	}

	#endregion // Function
}
