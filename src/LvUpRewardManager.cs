using UnityEngine;

/// <summary>
/// Holds the level-up package steps from the "lvupreward" bundle asset, lowest level first.
/// </summary>
public class LvUpRewardManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private LvUpReward[]	_data = new LvUpReward[0];

	public LvUpReward[] data {
		get {
			return _data;
		}
	}

	private static LvUpRewardManager		_instance = null;
	
	public static LvUpRewardManager instance {
		get {
			return LoadInstance();
		}
	}

	#endregion // Property

	#region Function

	private static LvUpRewardManager LoadInstance()
	{
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "lvupreward", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<LvUpRewardManager>(assetPath, "lvupreward");
		}
		return _instance;
	}

	public static LvUpReward GetDataAtIndex(int index)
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
	public static LvUpReward GetDataWithValue(int fieldNo, object value)
	{
		if(instance == null || value == null)
			return null;

		foreach(LvUpReward data in instance.data)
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
