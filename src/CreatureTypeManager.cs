using UnityEngine;

/// <summary>
/// Holds the job factor rows from the "creaturetype" bundle asset, one per job in job order.
/// </summary>
public class CreatureTypeManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private CreatureType[]	_data = new CreatureType[0];

	public CreatureType[] data {
		get {
			return _data;
		}
	}

	private static CreatureTypeManager		_instance = null;
	
	public static CreatureTypeManager instance {
		get {
			return LoadInstance();
		}
	}

	#endregion // Property

	#region Function

	private static CreatureTypeManager LoadInstance()
	{
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "creaturetype", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<CreatureTypeManager>(assetPath, "creaturetype");
		}
		return _instance;
	}

	public static CreatureType GetDataAtIndex(int index)
	{
		if(instance != null && index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// The first row whose field, compared as text, equals the value; null when none does.
	/// </summary>
	public static CreatureType GetDataWithValue(int fieldNo, object value)
	{
		if(instance == null || value == null)
			return null;

		foreach(CreatureType data in instance.data)
		{
			if(data == null)
				continue;

			object cmp = data.GetValueAtIndex(fieldNo);
			if(cmp != null && cmp.ToString() == value.ToString())
			{
				return data;
			}
		}
		return null;
	}

	#endregion // Function
}
