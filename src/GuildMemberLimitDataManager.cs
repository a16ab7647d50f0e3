/*
 * Holds the guild level to member limit table as a ScriptableObject asset and answers lookups on
 * it through static helpers. GuildMemberLimit is one row: ReadData fills it from a CSV record by
 * column position, and GetValueAtIndex returns the same columns by number so the manager can match
 * rows on any field. The first read of instance loads the asset and keeps it in a static field,
 * and every static lookup reads through that property. SaveDataCache, LoadDataCache and
 * IsHaveDataCache share one fixed key to write, replace or test a JSON copy of the rows.
 */
using UnityEngine;
using System;
using System.Security.Cryptography; 
using CsvHelper;

[Serializable]
public class GuildMemberLimit
{
	/// <summary>
	/// Column positions within each CSV record; GetValueAtIndex uses the same numbers, so
	/// reordering columns means changing both.
	/// </summary>
	public const Byte iGuildLv											= 0;
	public const Byte iMemberLimit										= 1;
	
	[SerializeField] private Byte _guildLv;
	[SerializeField] private Byte _memberLimit;
	
	public Byte               guildLv	              {get {	return _guildLv;} 	            set {		_guildLv = value;}}
	public Byte               memberLimit	          {get {	return _memberLimit;} 	        set {		_memberLimit = value;}}
	
	public void ReadData   (CsvReader reader)
	{
		// With no reader or an empty record nothing is read, and the row keeps the values it
		// already had.
		if (reader == null || reader.IsRecordEmpty())
			return ;
		
		guildLv            = reader.GetField<Byte>                              (iGuildLv);
		memberLimit        = reader.GetField<Byte>                              (iMemberLimit);
	}
	
	/// <summary>
	/// Returns the column at index as a boxed Byte; any index other than 0 or 1 gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:						        return guildLv;
		case 1:						        return memberLimit;
		}
		
		return null;
	}
	public void CopyTo(GuildMemberLimit other)
	{
		other.guildLv             =              guildLv;
		other.memberLimit         =              memberLimit;
	}
}

public class GuildMemberLimitManager : ScriptableObject
{
	static private GuildMemberLimitManager _instance = null;
	
	[SerializeField]
	private GuildMemberLimit[] _data = new GuildMemberLimit[0];
	
	public GuildMemberLimit[]  data	{  get { return _data; } }
	
	public static GuildMemberLimitManager instance
	{
		get {
			return LoadInstance ();
		}
	}
	
	static private GuildMemberLimitManager LoadInstance()
	{
		// Loads only while nothing is held, so a failed load leaves null and the next access tries
		// again.
		if (_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "guildmemberlimit");
			_instance = ResourceManager.LoadResourceFromAssetBundle<GuildMemberLimitManager>(path, "guildmemberlimit");
		}
		return _instance;
	}
	
	public static GuildMemberLimit GetDataAtIndex(int index)
	{
		// Negative or too-large indexes give null instead of throwing.
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	public static GuildMemberLimit GetDataWithValue(int fieldNo, object value)
	{
		// Fields are compared by their text form, so searching field 0 for the int 3 matches a row
		// whose guildLv byte is 3, because both print "3". The first match in array order is
		// returned, and value must not be null.
		foreach (GuildMemberLimit data in instance.data)
		{
			if (data.GetValueAtIndex(fieldNo).ToString() == value.ToString())
			{
				return data;
			}
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		GuildMemberLimit[] allData = instance.data;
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
		ES2.Save(data, key);
	}

	public void LoadDataCache()
	{
		string key = GetCacheFileName();
		// Without a saved entry the loaded rows stay as they are.
		if (!ES2.Exists(key)) return;
		string data = ES2.Load<string>(key);
		// Replaces the whole array, so every later static lookup on the shared instance sees the
		// cached rows.
		_data = UtilFunc.JsonDeserialize<GuildMemberLimit[]>(data); 
	}

	public bool IsHaveDataCache()
	{
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	// return file name as it is not the same as class name
	string GetCacheFileName()
	{
		// The key is a constant, so every save, load and existence check for this table uses the
		// same entry.
		string fileName = "GuildMemberLimitJapan";
		return fileName;
	}
}
