/*
 * Lazily loads the laboratory culture table from an asset bundle into a singleton and answers
 * lookups by required item, by work index, by position or by any numbered field. Each static
 * lookup touches instance, which loads the table on first use and retries the load while the
 * result is null. The cache region stores the row array as JSON in ES2 and restores it.
 */
using UnityEngine;

public class LaboratoryCultureManager : ScriptableObject
{
	private static LaboratoryCultureManager _instance;

	[SerializeField]
	private LaboratoryCulture[] _data = new LaboratoryCulture[0];


	/// <summary>
	/// Returns the type of the first row whose needItemid equals itemId, cast to
	/// GeneCultureSelectType, or None when no row needs that item. This static overload takes an
	/// int, so it does not replace object.GetType().
	/// </summary>
	public static GeneCultureSelectType GetType(int itemId)
	{
		for (int i = 0; i < instance.data.Length; ++i)
		{
			if (instance.data[i].needItemid == itemId)
			{
				return (GeneCultureSelectType) instance.data[i].type;
			}
		}
		return GeneCultureSelectType.None;
	}
		
	public LaboratoryCulture[] data
	{
		get { return _data; }
	}
	public static LaboratoryCultureManager instance
	{
		get { return LoadInstance(); }
	}
	
	private static LaboratoryCultureManager LoadInstance()
	{
		if( _instance == null )
		{
			string pathAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable", "laboratoryculture");
			_instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryCultureManager>(pathAsset, "laboratoryculture");
		}
		return _instance;
	}
	
	/// <summary>
	/// Matches on workIdx, and the first match wins.
	/// </summary>
	public static LaboratoryCulture GetData(int id)
	{
		foreach(LaboratoryCulture aData in instance.data)
		{
			if(aData.workIdx == id)	return aData;
		}

		return null;
	}
	
	public static LaboratoryCulture GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		else
			return null;
	}
	
	public static LaboratoryCulture GetDataWithValue(int fieldNo, object value)
	{
		foreach(LaboratoryCulture aData in instance.data)
		{
			object itemValue = aData.GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return aData;
		}
		
		return null;
	}
	
	/// <summary>
	/// The result is an array position usable with GetDataAtIndex, and -1 means no match.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		LaboratoryCulture[] array = instance.data;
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
	
	/// <summary>
	/// Does nothing when the cache is absent.
	/// </summary>
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		
		if (!ES2.Exists(filename))
			return;
		
		string dataString = ES2.Load<string>(filename);
		this._data = UtilFunc.JsonDeserialize<LaboratoryCulture[]>(dataString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	private string GetCacheFileName()
	{
		string filename = "LaboratoryCultureJapan";
		return filename;
	}
	#endregion
}
