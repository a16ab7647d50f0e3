/*
 * Holds the guild skill description table, which has one asset per language: each GuildSkillInfo
 * row names a skill, links up to three effect ids with a target byte each, and carries a shader
 * flag, an icon name and description text. GuildSkillInfoManager loads the asset for the
 * configured language on the first read of instance, falls back to the Korean asset when that
 * fails, and subscribes to the language-change event. On a language change OnUnload drops the
 * loaded table and loads the one for the new language at once, so later static lookups read the
 * new text. Lookups scan rows by skill id, by position or by any column through GetValueAtIndex.
 * The cache methods save the rows as JSON under a fixed key, test for it, or replace the rows from
 * it.
 */
using UnityEngine;
using System;
using System.Security.Cryptography; 
using CsvHelper;

[Serializable]
public class GuildSkillInfo
{
	/// <summary>
	/// Column indexes 0 through 10; GetValueAtIndex's cases use the same numbers.
	/// </summary>
	public const Byte iGuildSkillId										= 0;
	public const Byte iSkillName										= 1;
	public const Byte iEffect01Id										= 2;
	public const Byte iEffect01Target									= 3;
	public const Byte iEffect02Id										= 4;
	public const Byte iEffect02Target									= 5;
	public const Byte iEffect03Id										= 6;
	public const Byte iEffect03Target									= 7;
	public const Byte iShaderOff										= 8;
	public const Byte iSkillIcon										= 9;
	public const Byte iSkillDesc										= 10;
	
	[SerializeField] private Int32 _guildSkillId;
	[SerializeField] private String _skillName;
	[SerializeField] private Int32 _effect01Id;
	[SerializeField] private Byte _effect01Target;
	[SerializeField] private Int32 _effect02Id;
	[SerializeField] private Byte _effect02Target;
	[SerializeField] private Int32 _effect03Id;
	[SerializeField] private Byte _effect03Target;
	[SerializeField] private Byte _shaderOff;
	[SerializeField] private String _skillIcon;
	[SerializeField] private String _skillDesc;
	
	public Int32              guildSkillId  	      {get {	return _guildSkillId;} 	        set {		_guildSkillId = value;}}
	public String             skillName	              {get {	return _skillName;} 	        set {		_skillName = value;}}
	public Int32              effect01Id	          {get {	return _effect01Id;} 	        set {		_effect01Id = value;}}
	public Byte               effect01Target	      {get {	return _effect01Target;} 	    set {		_effect01Target = value;}}
	public Int32              effect02Id	          {get {	return _effect02Id;} 	        set {		_effect02Id = value;}}
	public Byte               effect02Target	      {get {	return _effect02Target;} 	    set {		_effect02Target = value;}}
	public Int32              effect03Id	          {get {	return _effect03Id;} 	        set {		_effect03Id = value;}}
	public Byte               effect03Target	      {get {	return _effect03Target;} 	    set {		_effect03Target = value;}}
	public Byte               shaderOff	              {get {	return _shaderOff;} 	        set {		_shaderOff = value;}}
	public String             skillIcon	              {get {	return _skillIcon;} 	        set {		_skillIcon = value;}}
	public String             skillDesc	              {get {	return _skillDesc;} 	        set {		_skillDesc = value;}}
	
	public void ReadData   (CsvReader reader)
	{
		// With no reader or an empty record the row keeps its current values.
		if (reader == null || reader.IsRecordEmpty())
			return ;
		
		// Skill and effect ids are converted from raw text with DataFunc.ConvertHexU32; targets
		// and shaderOff are bytes, and name, icon and description are plain strings.
		guildSkillId       = DataFunc.ConvertHexU32                             (reader.GetField                          (iGuildSkillId));
		skillName          = reader.GetField<String>                            (iSkillName);
		effect01Id         = DataFunc.ConvertHexU32                             (reader.GetField                          (iEffect01Id));
		effect01Target     = reader.GetField<Byte>                              (iEffect01Target);
		effect02Id         = DataFunc.ConvertHexU32                             (reader.GetField                          (iEffect02Id));
		effect02Target     = reader.GetField<Byte>                              (iEffect02Target);
		effect03Id         = DataFunc.ConvertHexU32                             (reader.GetField                          (iEffect03Id));
		effect03Target     = reader.GetField<Byte>                              (iEffect03Target);
		shaderOff          = reader.GetField<Byte>                              (iShaderOff);
		skillIcon          = reader.GetField<String>                            (iSkillIcon);
		skillDesc          = reader.GetField<String>                            (iSkillDesc);
	}
	
	/// <summary>
	/// Returns the field at index boxed; any index outside 0..10 gives null, as does a text field
	/// holding null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:						        return guildSkillId;
		case 1:						        return skillName;
		case 2:						        return effect01Id;
		case 3:						        return effect01Target;
		case 4:						        return effect02Id;
		case 5:						        return effect02Target;
		case 6:						        return effect03Id;
		case 7:						        return effect03Target;
		case 8:						        return shaderOff;
		case 9:						        return skillIcon;
		case 10:						        return skillDesc;
		}
		
		return null;
	}
	public void CopyTo(GuildSkillInfo other)
	{
		other.guildSkillId        =              guildSkillId;
		other.skillName           =              skillName;
		other.effect01Id          =              effect01Id;
		other.effect01Target      =              effect01Target;
		other.effect02Id          =              effect02Id;
		other.effect02Target      =              effect02Target;
		other.effect03Id          =              effect03Id;
		other.effect03Target      =              effect03Target;
		other.shaderOff           =              shaderOff;
		other.skillIcon           =              skillIcon;
		other.skillDesc           =              skillDesc;
	}
}

public class GuildSkillInfoManager : ScriptableObject
{
	static private GuildSkillInfoManager _instance = null;
	
	[SerializeField]
	private GuildSkillInfo[] _data = new GuildSkillInfo[0];
	
	public GuildSkillInfo[]  data	{  get { return _data; } }
	
	public static GuildSkillInfoManager instance
	{
		get {
			return LoadInstance ();
		}
	}
	
	static private GuildSkillInfoManager LoadInstance()
	{
		// All the loading below runs only while no table is held.
		if (_instance == null) {
			// The first attempt uses the language from GameConfig.
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);

			// default 한국어
			if (_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			}

			// The handler is attached only when some table loaded; if both attempts fail, nothing
			// is subscribed and _instance stays null, so the next access retries the whole
			// sequence.
			if (_instance != null)
			{
				// for change language
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}
		return _instance;
	}

	static private GuildSkillInfoManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Korean maps to the base name "guildskillinfo"; any other language appends its enum name,
		// so a member named Foo would load asset "guildskillinfoFoo" from the bundle of the same
		// name.
		string name = (language == VALRITOLanguage.Korean) ? "guildskillinfo" : "guildskillinfo" + language.ToString();
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", name );			
		return ResourceManager.LoadResourceFromAssetBundle<GuildSkillInfoManager>(path, name);
	}

	/// <summary>
	/// Returns the first row whose guildSkillId equals id, or null; duplicates after it are never
	/// reached.
	/// </summary>
	public static GuildSkillInfo GetData(int id)
	{
		foreach (GuildSkillInfo data in instance.data)
		{
			if (data.guildSkillId == id)
			{
				return data;
			}
		}
		
		return null;
	}
	
	public static GuildSkillInfo GetDataAtIndex(int index)
	{
		// Out-of-range indexes give null.
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	public static GuildSkillInfo GetDataWithValue(int fieldNo, object value)
	{
		foreach (GuildSkillInfo data in instance.data)
		{
			// Comparison is by text form, so the int 12 matches a stored skill id of 12. value
			// must not be null.
			if (data.GetValueAtIndex(fieldNo).ToString() == value.ToString())
			{
				return data;
			}
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		GuildSkillInfo[] allData = instance.data;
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

	/// <summary>
	/// Runs on the language-change event. The handler is detached while _instance still points at
	/// the subscribed table; if _instance were cleared first, the old handler could not be removed
	/// and would stay attached alongside the new one.
	/// </summary>
	void OnUnload()
	{
		if (_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			// Releases assets nothing references any more, which lets the dropped table be freed.
			Resources.UnloadUnusedAssets();
		}

		// Loads the table for the now-current language and attaches the handler again; this also
		// runs when _instance was already null.
		LoadInstance ();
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
		// Replaces the whole array on the shared instance, so later lookups read the cached rows.
		_data = UtilFunc.JsonDeserialize<GuildSkillInfo[]>(data); 
	}

	public bool IsHaveDataCache()
	{
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	// return file name as it is not the same as class name
	string GetCacheFileName()
	{
		// The key does not depend on the language, so whatever rows were last saved are loaded
		// back whatever language is set.
		string fileName = "GuildSkillInfoJapan";
		return fileName;
	}
}
