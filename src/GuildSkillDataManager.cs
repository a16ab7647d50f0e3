/*
 * Holds the guild skill effect table: each GuildSkillData row pairs an effect id with two values
 * and their two factors, and GuildSkillDataManager is the ScriptableObject asset that keeps the
 * rows and answers lookups. The first read of instance loads the asset from the "guildskilldata"
 * bundle and keeps it in a static field, so all static lookups share one copy. GetData searches by
 * effect id, while GetDataWithValue and GetIndexWithValue search any column through
 * GetValueAtIndex. The cache methods write the row array as JSON under one fixed key, test for it,
 * or replace the rows from it.
 */
using UnityEngine;
using System;
using System.Security.Cryptography; 
using CsvHelper;

[Serializable]
public class GuildSkillData
{
	/// <summary>
	/// Column indexes 0 through 4; GetValueAtIndex uses the same numbers.
	/// </summary>
	public const Byte iGuildSkillEffectId								= 0;
	public const Byte iValue01											= 1;
	public const Byte iValue01Factor									= 2;
	public const Byte iValue02											= 3;
	public const Byte iValue02Factor									= 4;
	
	[SerializeField] private Int32 _guildSkillEffectId;
	[SerializeField] private Single _value01;
	[SerializeField] private Single _value01Factor;
	[SerializeField] private Single _value02;
	[SerializeField] private Single _value02Factor;
	
	public Int32              guildSkillEffectId  	  {get {	return _guildSkillEffectId;} 	    set {		_guildSkillEffectId = value;}}
	public Single             value01	              {get {	return _value01;} 	            set {		_value01 = value;}}
	public Single             value01Factor	          {get {	return _value01Factor;} 	        set {		_value01Factor = value;}}
	public Single             value02	              {get {	return _value02;} 	            set {		_value02 = value;}}
	public Single             value02Factor	          {get {	return _value02Factor;} 	        set {		_value02Factor = value;}}
	
	public void ReadData   (CsvReader reader)
	{
		// With no reader or an empty record the row keeps its current values.
		if (reader == null || reader.IsRecordEmpty())
			return ;
		
		// The effect id goes through DataFunc.ConvertHexU32 on the raw text; the four value
		// columns are read as Single.
		guildSkillEffectId = DataFunc.ConvertHexU32                             (reader.GetField                          (iGuildSkillEffectId));
		value01            = reader.GetField<Single>                            (iValue01);
		value01Factor      = reader.GetField<Single>                            (iValue01Factor);
		value02            = reader.GetField<Single>                            (iValue02);
		value02Factor      = reader.GetField<Single>                            (iValue02Factor);
	}
	
	/// <summary>
	/// Returns the field at index boxed, the id as Int32 and the rest as Single; any index outside
	/// 0..4 gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:						        return guildSkillEffectId;
		case 1:						        return value01;
		case 2:						        return value01Factor;
		case 3:						        return value02;
		case 4:						        return value02Factor;
		}
		
		return null;
	}
	public void CopyTo(GuildSkillData other)
	{
		other.guildSkillEffectId  =              guildSkillEffectId;
		other.value01             =              value01;
		other.value01Factor       =              value01Factor;
		other.value02             =              value02;
		other.value02Factor       =              value02Factor;
	}
}

public class GuildSkillDataManager : ScriptableObject
{
	static private GuildSkillDataManager _instance = null;
	
	[SerializeField]
	private GuildSkillData[] _data = new GuildSkillData[0];
	
	public GuildSkillData[]  data	{  get { return _data; } }
	
	public static GuildSkillDataManager instance
	{
		get {
			return LoadInstance ();
		}
	}
	
	static private GuildSkillDataManager LoadInstance()
	{
		// Loads only while nothing is held; if the load returns null, the next access tries again.
		if (_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "guildskilldata");
			_instance = ResourceManager.LoadResourceFromAssetBundle<GuildSkillDataManager>(path, "guildskilldata");
		}
		return _instance;
	}
	
	/// <summary>
	/// Linear scan returning the first row whose guildSkillEffectId equals id, or null; a later row
	/// with a duplicate id is never returned.
	/// </summary>
	public static GuildSkillData GetData(int id)
	{
		foreach (GuildSkillData data in instance.data)
		{
			if (data.guildSkillEffectId == id)
			{
				return data;
			}
		}
		
		return null;
	}
	
	public static GuildSkillData GetDataAtIndex(int index)
	{
		// Out-of-range indexes, including negatives, give null.
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	public static GuildSkillData GetDataWithValue(int fieldNo, object value)
	{
		foreach (GuildSkillData data in instance.data)
		{
			// Comparison is by text form, so searching field 0 with the string "7" matches a row
			// whose effect id is the int 7. value must not be null.
			if (data.GetValueAtIndex(fieldNo).ToString() == value.ToString())
			{
				return data;
			}
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		GuildSkillData[] allData = instance.data;
		for (int i=0; i<allData.Length; i++)
		{
			// Null entries are skipped; -1 means no row matched.
			if (allData[i] == null)
				continue;
			
			if (allData[i].GetValueAtIndex(fieldNo).ToString() == value.ToString())
			{
				return i;
			}
		}
		
		return -1;
	}

	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);
		string key = GetCacheFileName();
		// Writes the JSON text under the fixed key, replacing any earlier save.
		ES2.Save(data, key);
	}

	public void LoadDataCache()
	{
		string key = GetCacheFileName();
		// Without a saved entry the loaded rows stay as they are.
		if (!ES2.Exists(key)) return;
		string data = ES2.Load<string>(key);
		// Replaces the whole array on the shared instance, so every later static lookup reads the
		// cached rows.
		_data = UtilFunc.JsonDeserialize<GuildSkillData[]>(data); 
	}

	public bool IsHaveDataCache()
	{
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	// return file name as it is not the same as class name
	string GetCacheFileName()
	{
		// A constant key, so every save, load and check for this table uses the same entry.
		string fileName = "GuildSkillDataJapan";
		return fileName;
	}
}
