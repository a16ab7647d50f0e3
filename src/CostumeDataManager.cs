/*
 * Loads the costume table for the configured language from an asset bundle, falling back to the
 * Korean table, and keeps it as a lazily created singleton. Once a table has loaded, the instance
 * subscribes OnUnload to the language-change event, so a language switch discards it and loads the
 * table for the new language. The static lookups go through instance, while the instance-level
 * lookups read the array of the object they are called on. The cache methods save and restore the
 * row array as JSON through ES2.
 */
using UnityEngine;
using System;

public class CostumeDataManager : ScriptableObject
{
	/// <summary>
	/// Field numbers for GetDataWithValue, the same as CostumeDataFieldType.
	/// </summary>
	public static class TYPE
	{
		public const int NUMBER = CostumeDataFieldType.CostumeNumber;
	}

	private static CostumeDataManager _instance;

	[SerializeField]
	private CostumeData[] _data = new CostumeData[0];

	/// <summary>
	/// Formats shopID as uppercase hexadecimal and compares it with the text of costumeNumber. For
	/// example, shopID 16 gives "10" and matches a row whose costumeNumber prints as "10".
	/// </summary>
	public CostumeData GetCoustmeDataAtShopItemID(int shopID)
	{
		foreach (var item in data)
		{
			if (shopID.ToString("X").CompareTo(item.costumeNumber.ToString()) == 0)
			{
				return item;
			}
		}
		return null;
	}
	
	public CostumeData GetCostumeDataAtPrefabName(string prefabName)
	{
		foreach (var item in data)
		{
			if (item.costumePrefeb.Equals(prefabName))
			{
				return item;
			}
		}
		return null;
	}
	
	public CostumeData[] data
	{
		get { return _data; }
	}
	public static CostumeDataManager instance
	{
		get { return LoadInstance(); }
	}
	
	/// <summary>
	/// The handler is added only when a table actually loaded, so a failed load leaves no
	/// subscription behind.
	/// </summary>
	private static CostumeDataManager LoadInstance()
	{
		if( _instance == null )
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null)
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);

			if(_instance != null)
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
		}
		return _instance;
	}
	
	private static CostumeDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Korean maps to the bare name, and any other language appends its enum name to
		// "costumedata".
		string filename = language == VALRITOLanguage.Korean ? "costumedata" : "costumedata" + language.ToString();
		string pathAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable", filename);
		return ResourceManager.LoadResourceFromAssetBundle<CostumeDataManager>(pathAsset, filename);
	}

	public static CostumeData GetData(int id)
	{
		foreach(CostumeData aData in instance.data)
		{
			if(aData.creatureId == id)	return aData;
		}

		return null;
	}

	public static CostumeData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		else
			return null;
	}
	
	public static CostumeData GetDataWithValue(int fieldNo, object value)
	{
		foreach(CostumeData aData in instance.data)
		{
			object itemValue = aData.GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return aData;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		CostumeData[] array = instance.data;
		for(int i = 0; i < array.Length; ++i)
		{
			if(array[i] == null)	continue;
			object itemValue = array[i].GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return i;
		}

		return -1;
	}

	/// <summary>
	/// Unsubscribes before clearing _instance because the handler is reached through it. The
	/// trailing LoadInstance then loads the table for the current language and subscribes the new
	/// instance.
	/// </summary>
	private void OnUnload()
	{
		if (_instance != null)
		{		
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}

		LoadInstance();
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
		this._data = UtilFunc.JsonDeserialize<CostumeData[]>(dataString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	private string GetCacheFileName()
	{
		string filename = "CostumeDataJapan";
		return filename;
	}
	#endregion
}
