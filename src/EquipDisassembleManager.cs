/*
 * Lazily loads the equipment disassembly table from an asset bundle into a singleton and finds the
 * row for a given category, grade and quality. GetEquipDisassemble reads the static instance
 * rather than the object it is called on, as the generic lookups do, so the first call of either
 * kind loads the table. The rows can be saved to an ES2 cache as JSON and restored from it.
 */
using UnityEngine;

public class EquipDisassembleManager : ScriptableObject
{
	/// <summary>
	/// All three keys must match. The enum keys are compared through their int values, and the
	/// first matching row wins, or null is returned if none matches.
	/// </summary>
	public EquipDisassemble GetEquipDisassemble(EquipCategory equipCategory, byte equipGrade, EquipQuality equipQuality)
	{
		foreach(EquipDisassemble aData in instance.data)
		{
			if(aData.category != (int) equipCategory)	continue;
			if(aData.grade != equipGrade)				continue;
			if(aData.quality != (int) equipQuality)		continue;

			return aData;
		}
		return null;
	}

	private static EquipDisassembleManager _instance;

	[SerializeField]
	private EquipDisassemble[] _data = new EquipDisassemble[0];
		
	public EquipDisassemble[] data
	{
		get { return _data; }
	}
	public static EquipDisassembleManager instance
	{
		get { return LoadInstance(); }
	}
	
	private static EquipDisassembleManager LoadInstance()
	{
		if( _instance == null )
		{
			string pathAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable", "equipdisassemble");
			_instance = ResourceManager.LoadResourceFromAssetBundle<EquipDisassembleManager>(pathAsset, "equipdisassemble");
		}
		return _instance;
	}


	/// <summary>
	/// A negative or too large position yields null instead of throwing.
	/// </summary>
	public static EquipDisassemble GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		else
			return null;
	}

	/// <summary>
	/// Matching compares ToString results, so the types of value and field need not agree; for
	/// example, a byte 3 matches an int 3.
	/// </summary>
	public static EquipDisassemble GetDataWithValue(int fieldNo, object value)
	{
		foreach(EquipDisassemble aData in instance.data)
		{
			object itemValue = aData.GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return aData;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		EquipDisassemble[] array = instance.data;
		for(int i = 0; i < array.Length; ++i)
		{
			if(array[i] == null)	continue;
			object itemValue = array[i].GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return i;
		}

		return -1;
	}

	#region Save Data Cache
	public void SaveDataCache()
	{
		string dataString = UtilFunc.JsonSerialize(this._data);
		string filename = GetCacheFileName();
		ES2.Save(dataString, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		
		if (!ES2.Exists(filename))
			return;
		
		string dataString = ES2.Load<string>(filename);
		this._data = UtilFunc.JsonDeserialize<EquipDisassemble[]>(dataString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	private string GetCacheFileName()
	{
		string filename = "EquipDisassembleJapan";
		return filename;
	}
	#endregion
}
