/*
 * Loads package group rows (an id, an icon file name and a title) into PackageGroupControlManager,
 * which picks the asset bundle entry by the game's current language. If that entry fails to load,
 * it falls back to Korean. It also subscribes to EventGenerator's OnUpdateLanguage, so a language
 * change drops the instance, unloads unused assets and loads the table for the new language.
 * Lookups scan the array in order, and the data can be saved to or restored from an ES2 JSON
 * cache.
 */
using UnityEngine;
using System;
using CsvHelper;
using NSFWraps;

[Serializable]
public class PackageGroupControl
{
	public const byte iGroupId = 0;
	public const byte iPackageGroupIcon = 1;
	public const byte iGroupTitle = 2;
	[SerializeField]
	private int	_groupId;	// @패키지 그룹화 id
	[SerializeField]
	private string	_packageGroupIcon;	// @패키지 아이콘 파일명
	[SerializeField]
	private string	_groupTitle;	// @패키지 타이틀


	public int		groupId { get {return _groupId; } set { _groupId = value; } }
	public string		packageGroupIcon { get {return _packageGroupIcon; } set { _packageGroupIcon = value; } }
	public string		groupTitle { get {return _groupTitle; } set { _groupTitle = value; } }


	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record leaves the fields unchanged.
		if(reader==null||reader.IsRecordEmpty())return;
		groupId	= reader.GetField<int>(0);
		packageGroupIcon	= reader.GetField<string>(1);
		groupTitle	= reader.GetField<string>(2);
	}

	/// <summary>
	/// Columns 0 to 2 match ReadData, and other numbers return null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:	return groupId;
			case 1:	return packageGroupIcon;
			case 2:	return groupTitle;
		}
		return null;
	}

	public void CopyTo(PackageGroupControl other)
	{
		other.groupId	= groupId;
		other.packageGroupIcon	= packageGroupIcon;
		other.groupTitle	= groupTitle;
	}
}

public class PackageGroupControlManager : ScriptableObject
{
	private static PackageGroupControlManager _instance = null;

	[SerializeField]
	private PackageGroupControl[] _data = new PackageGroupControl[0];
	public PackageGroupControl[]		data { get { return _data; } }

	public static PackageGroupControlManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static PackageGroupControlManager LoadInstance()
	{
		// Loads only when no instance exists, so repeated access reuses it. If both language
		// attempts fail, null is returned and the next access tries again.
		if(_instance==null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);

			// 실패시 한글로
			if(_instance==null)
			_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);

			// Subscribing only after a successful load ties one handler to the live instance, and
			// OnUnload removes it before loading again.
			if(_instance!=null)
			EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
		}
		return _instance;
	}

	private static PackageGroupControlManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// English uses the bare name, while other languages append the lowercased enum name; for
		// example, Korean gives "packagegroupcontrolkorean".
		string fileName = (language==VALRITOLanguage.English) ? "packagegroupcontrol" : "packagegroupcontrol"+language.ToString().ToLower();
		string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName);
		return ResourceManager.LoadResourceFromAssetBundle<PackageGroupControlManager>(assetBundlePath, fileName);
	}

	public static PackageGroupControl GetData(int id)
	{
		foreach(PackageGroupControl obj in instance.data)
		{
			// The first row whose groupId equals id wins, and no match gives null.
			if(obj.groupId==id)return obj;
		}
		return null;
	}

	public static PackageGroupControl GetDataAtIndex(int index)
	{
		return ((index>=0)&&(index<instance.data.Length)) ? instance.data[index] : null;
	}

	/// <summary>
	/// Compares by ToString. A fieldNo outside 0 to 2, or a null string field, makes val null, and
	/// its ToString call throws.
	/// </summary>
	public static PackageGroupControl GetDataWithValue(int fieldNo, object value)
	{
		foreach(PackageGroupControl obj in instance.data)
		{
			object val = obj.GetValueAtIndex(fieldNo);
			if(val.ToString()==value.ToString())return obj;
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		PackageGroupControl[] objs = instance.data;
		for(int i=0; i<objs.Length; ++i)
		{
			if(objs[i]==null)continue;
			object val = objs[i].GetValueAtIndex(fieldNo);
			if(val.ToString()==value.ToString())return i;
		}
		return -1;
	}

	/// <summary>
	/// Unsubscribes and clears the static before unloading, so the LoadInstance call below creates
	/// and subscribes a fresh instance for the new language.
	/// </summary>
	private void OnUnload()
	{
		if(_instance!=null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		LoadInstance();
	}

	public void SaveDataCache()
	{
		string binary = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(binary, fileName);
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if(!ES2.Exists(fileName))return;
		string binary = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<PackageGroupControl[]>(binary);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		// The cache name is the same constant whatever language the asset was loaded in.
		string fileName = "PackageGroupControlJapan";
		return fileName;
	}
}
