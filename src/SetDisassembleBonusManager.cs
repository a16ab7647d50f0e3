/*
 * Lazily loads the set disassembly bonus table from an asset bundle into a singleton and finds the
 * bonus row for a secret grade, equipment grade and quality. GetEquipDisassemble is an instance
 * method but scans the static instance, so it loads the table on first use. Unlike most of the
 * table managers, its ES2 cache key depends on the configured language.
 */
using UnityEngine;

public class SetDisassembleBonusManager : ScriptableObject
{
	/// <summary>
	/// The secret grade is compared as an int, and quality through its enum int value. The first
	/// row matching all three keys is returned, otherwise null.
	/// </summary>
	public SetDisassembleBonus GetEquipDisassemble(int secretGrade, byte equipGrade, EquipQuality equipQuality)
	{
		foreach(SetDisassembleBonus aData in instance.data)
		{
			if(aData.secretgrade != secretGrade)	continue;
			if(aData.grade != equipGrade)			continue;
			if(aData.quality != (int) equipQuality)	continue;
			
			return aData;
		}
		return null;
	}

	private static SetDisassembleBonusManager _instance;

	[SerializeField]
	private SetDisassembleBonus[] _data = new SetDisassembleBonus[0];
		
	public SetDisassembleBonus[] data
	{
		get { return _data; }
	}
	public static SetDisassembleBonusManager instance
	{
		get { return LoadInstance(); }
	}
	
	private static SetDisassembleBonusManager LoadInstance()
	{
		if( _instance == null )
		{
			string pathAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable", "setdisassemblebonus");
			_instance = ResourceManager.LoadResourceFromAssetBundle<SetDisassembleBonusManager>(pathAsset, "setdisassemblebonus");
		}
		return _instance;
	}


	public static SetDisassembleBonus GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		else
			return null;
	}

	/// <summary>
	/// String forms are compared, so value can be of any type whose ToString text matches the
	/// field's.
	/// </summary>
	public static SetDisassembleBonus GetDataWithValue(int fieldNo, object value)
	{
		foreach(SetDisassembleBonus aData in instance.data)
		{
			object itemValue = aData.GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return aData;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		SetDisassembleBonus[] array = instance.data;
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
		this._data = UtilFunc.JsonDeserialize<SetDisassembleBonus[]>(dataString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	/// <summary>
	/// The language is read on each call, so with VALRITOLanguage.Korean the key becomes
	/// "SetDisassembleBonusKorean", and switching language selects a different cache entry.
	/// </summary>
	private string GetCacheFileName()
	{
		string filename = string.Format("SetDisassembleBonus{0}", GameConfig.instance.language.ToString());
		return filename;
	}
	#endregion
}
