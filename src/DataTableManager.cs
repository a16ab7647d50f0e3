using UnityEngine;
using System;
using System.IO;
using Newtonsoft.Json;
using Protocols;

/// <summary>
/// ScriptableObject holding skill level rows. It is loaded once from an asset bundle and reached
/// through the static instance, and its rows can be replaced from a JSON cache stored with ES2.
/// </summary>
public class SkillLevelTableManager : ScriptableObject
{
	/// <summary>
	/// Cached singleton that stays null until instance is first read. A failed load leaves it null,
	/// so the next access tries again.
	/// </summary>
	private static SkillLevelTableManager _instance = null;

	/// <summary>
	/// Serialized so the rows stored in the asset come back when it is loaded. LoadDataCache
	/// assigns a new array here rather than editing the existing one.
	/// </summary>
	[SerializeField]
	private SkillLevelTable[] _data = new SkillLevelTable[]{};

	public SkillLevelTable[] data { get { return _data; } }

	/// <summary>
	/// Reads a per-level value from a fixed block of fields where field 26 holds level 1, so skill
	/// level 3 reads field 28. The result is 0 when no row has this skillId or when
	/// Global.IsValidValue rejects the value.
	/// </summary>
	public float GetSkillCastExtraCost(int skillId, byte skillLevel, SkillNeededPointType costType)
	{
		// Searches this object's own rows rather than the static instance, so it works on
		// whichever manager it is called on.
		var skData = Array.Find(data, e => e.skillId == skillId);
		if (skData == null)
			return 0.0f;
		
		// The value is cast to byte before the validity check, so the returned cost always lies
		// between 0 and 255.
		byte extraCost = (byte) skData.GetValueAtIndex(26 + (skillLevel - 1));
		return Global.IsValidValue(extraCost)? extraCost: 0.0f;
	}

	/// <summary>
	/// Only levels above maxLevel are rejected with a logged error. A level equal to maxLevel
	/// returns 0 without reading any field.
	/// </summary>
	public int GetNeedGeneCount(SkillLevelTable skillLevelTable, int skillLevel)
	{
		if(skillLevelTable.maxLevel < skillLevel)
		{
			Debug.LogError(string.Format("Invalid skill level : {0}", skillLevel.ToString()));
			return 0;
		}

		if(skillLevelTable.maxLevel == skillLevel)
			return 0;

		// The per-level counts start at field 2, so level 1 reads field 2 and level 4 reads field
		// 5.
		int count = (int) skillLevelTable.GetValueAtIndex(2 + (skillLevel - 1));
		return Global.IsValidValue(count)? count: 0;
	}

	/// <summary>
	/// Uses the same block as GetSkillCastExtraCost, starting at field 26 for level 1, but takes
	/// the row directly and returns an int. Unlike GetNeedGeneCount, the max level itself is still
	/// read here.
	/// </summary>
	public int GetExtraCostMP(SkillLevelTable skillLevelTable, int skillLevel)
	{
		if(skillLevelTable.maxLevel < skillLevel)
		{
			Debug.LogError(string.Format("Invalid skill level : {0}", skillLevel.ToString()));
			return 0;
		}

		// The value is cast to byte and then widened to int, so the result stays within 0-255.
		int count = (byte) skillLevelTable.GetValueAtIndex(26 + (skillLevel - 1));
		return Global.IsValidValue(count)? count: 0;
	}

	/// <summary>
	/// Every access goes through LoadInstance, which only touches the asset bundle while the cached
	/// instance is null.
	/// </summary>
	public static SkillLevelTableManager instance { get { return LoadInstance(); } }


	private static SkillLevelTableManager LoadInstance()
	{
		if(_instance == null)
		{
            // The bundle path and the asset name share the same lower-case table name. If no asset
            // of this type is returned, the cache stays null.
            string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "skillleveltable", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<SkillLevelTableManager>(path, "skillleveltable", false, false);
		}
		return _instance;
	}

	/// <summary>
	/// Scans the rows in array order, so the first row with a given skillId wins. Returns null when
	/// nothing matches.
	/// </summary>
	public static SkillLevelTable GetData(int id)
	{
		foreach(var data in instance.data)
		{
			if(data.skillId == id)
				return data;
		}
		return null;
	}

	/// <summary>
	/// Bounds-checked access: a negative or too-large index returns null instead of throwing.
	/// </summary>
	public static SkillLevelTable GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	/// <summary>
	/// Compares the string forms of both values, so an int 5 and a string "5" count as equal. Both
	/// value and each row's field must be non-null because ToString is called on them, and null
	/// rows are not skipped here.
	/// </summary>
	public static SkillLevelTable GetDataWithValue(int fieldNo, object value)
	{
		foreach(var data in instance.data)
		{
			object dataValue = data.GetValueAtIndex(fieldNo);
			if(dataValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	/// <summary>
	/// Uses the same string comparison as GetDataWithValue, but skips null rows. Returns the row's
	/// position, or -1 when no row matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		SkillLevelTable[] dataArray = instance.data;
		for(int i=0; i<dataArray.Length; ++i)
		{
			if(dataArray[i] == null)
				continue;

			object dataValue = dataArray[i].GetValueAtIndex(fieldNo);
			if(dataValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Serializes the whole row array to JSON and stores it with ES2 under the fixed name from
	/// GetCacheFileName. LoadDataCache reads it back under the same name.
	/// </summary>
	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(data, filename);
	}

	/// <summary>
	/// A missing cache leaves the current rows untouched. Otherwise the deserialized array replaces
	/// them outright.
	/// </summary>
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename))
			return;

		string data = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<SkillLevelTable[]>(data);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	/// <summary>
	/// A fixed key with no folder prefix, unlike the two package tables below, which place theirs
	/// under Global.defaultDataPath.
	/// </summary>
	private string GetCacheFileName()
	{
		string filename = "SkillLevelTableJapan";
		return filename;
	}
}
/// <summary>
/// Holds popup rows selected by a tag and a condition value. It is loaded lazily from the openpopup
/// asset bundle and can be cached through ES2 like the other tables.
/// </summary>
public class OpenPopupManager : ScriptableObject
{
	private static OpenPopupManager _instance = null;

	[SerializeField]
	private OpenPopup[] _data = new OpenPopup[]{};

	public OpenPopup[] data { get { return _data; } }

	/// <summary>
	/// Returns the first row whose popupTag equals type and whose popupCondition equals dungeonID.
	/// For type 0 and a dungeon that GameRule reports as a guild raid dungeon, rows with condition
	/// 400010 also match. For example, dungeon 5 then matches rows with condition 5 or 400010,
	/// whichever comes first in the array.
	/// </summary>
	public OpenPopup GetDataDungeonIndex(int dungeonID, int type)
	{
		// Stays -1 unless the guild raid case below applies.
		int changeDungeonID = -1;
		// type is tested first, so GameRule is only consulted when type is 0.
		if(type == 0 && GameRule.instance.IsGuildRaidDungeon(dungeonID))
			changeDungeonID = 400010;

		foreach(var popupData in data)
		{
			if(popupData.popupTag == type)
			{
				if(popupData.popupCondition == dungeonID || popupData.popupCondition == changeDungeonID)
					return popupData;
			}
		}
		return null;
	}

	public static OpenPopupManager instance { get { return LoadInstance(); } }


	private static OpenPopupManager LoadInstance()
	{
		if(_instance == null)
		{
            string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "openpopup", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<OpenPopupManager>(path, "openpopup", false, false);
		}
		return _instance;
	}
	public static OpenPopup GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	/// <summary>
	/// Compares the string forms of the values, so value must be non-null.
	/// </summary>
	public static OpenPopup GetDataWithValue(int fieldNo, object value)
	{
		foreach(var data in instance.data)
		{
			object dataValue = data.GetValueAtIndex(fieldNo);
			if(dataValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		OpenPopup[] dataArray = instance.data;
		for(int i=0; i<dataArray.Length; ++i)
		{
			if(dataArray[i] == null)
				continue;

			object dataValue = dataArray[i].GetValueAtIndex(fieldNo);
			if(dataValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(data, filename);
	}

	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename))
			return;

		string data = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<OpenPopup[]>(data);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	private string GetCacheFileName()
	{
		string filename = "OpenPopupJapan";
		return filename;
	}
}
/// <summary>
/// Table of dungeons that have a first-turn row. It is loaded from the monsterfirstturn asset
/// bundle and can be cached through ES2.
/// </summary>
public class MonsterFirstTurnManager : ScriptableObject
{
	private static MonsterFirstTurnManager _instance = null;

	[SerializeField]
	private MonsterFirstTurn[] _data = new MonsterFirstTurn[]{};

	/// <summary>
	/// Only the presence of a row for dungeonID matters: with a row the result is Opponent0,
	/// without one it is Player0. No other field of the row is read.
	/// </summary>
	public GameCampType GetFirstTurnCamp(int dungeonID)
	{
		var mfTurnTable = Array.Find(data, e => e.dgId == dungeonID);
		return mfTurnTable == null? GameCampType.Player0: GameCampType.Opponent0;
	}

	public MonsterFirstTurn[] data { get { return _data; } }

	public static MonsterFirstTurnManager instance { get { return LoadInstance (); } }


	private static MonsterFirstTurnManager LoadInstance()
	{
		if(_instance == null)
		{
            string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "monsterfirstturn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<MonsterFirstTurnManager>(path, "monsterfirstturn", false, false);
		}
		return _instance;
	}

	/// <summary>
	/// Looks rows up by dgId, the same field GetFirstTurnCamp checks, and returns the first match
	/// or null.
	/// </summary>
	public static MonsterFirstTurn GetData(int id)
	{
		foreach(var data in instance.data)
		{
			if(data.dgId == id)
				return data;
		}
		return null;
	}

	public static MonsterFirstTurn GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	public static MonsterFirstTurn GetDataWithValue(int fieldNo, object value)
	{
		foreach(var data in instance.data)
		{
			object dataValue = data.GetValueAtIndex(fieldNo);
			if(dataValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		MonsterFirstTurn[] dataArray = instance.data;
		for(int i=0; i<dataArray.Length; ++i)
		{
			if(dataArray[i] == null)
				continue;

			object dataValue = dataArray[i].GetValueAtIndex(fieldNo);
			if(dataValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(data, filename);
	}

	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename))
			return;

		string data = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<MonsterFirstTurn[]>(data);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	private string GetCacheFileName()
	{
		string filename = "MonsterFirstTurnJapan";
		return filename;
	}
}
/// <summary>
/// Rows that decide when package popups are shown. They come from the asset bundle, from a list of
/// ShopPackageControl messages, or from an ES2 JSON cache. A hand-written token reader offers a
/// second way to load that cache.
/// </summary>
public class PackageEventControlManager : ScriptableObject
{
	private static PackageEventControlManager _instance = null;

	[SerializeField]
	private PackageEventControl[] _data = new PackageEventControl[]{};

	/// <summary>
	/// Rebuilds the table with one row per list entry, in list order. A null list leaves the
	/// current rows in place, and an empty list clears them.
	/// </summary>
	public void SetPackageEventControlData(System.Collections.Generic.List<ShopPackageControl> packageEventControlDatas)
	{
		if(packageEventControlDatas == null)
			return;

		_data = new PackageEventControl[packageEventControlDatas.Count];

		for(int i=0; i<_data.Length; ++i)
		{
			ShopPackageControl packageEventControlData = packageEventControlDatas[i];
			_data[i] = new PackageEventControl();
			_data[i].targetpopupId = packageEventControlData.target_popup_id;
			// These int-to-byte casts run unchecked unless the build enables overflow checking, so
			// an out-of-range integer wraps rather than throwing; for example, 300 becomes 44.
			_data[i].showType = (byte)packageEventControlData.show_type;
			_data[i].showNum = packageEventControlData.show_num;
			_data[i].showDays = packageEventControlData.show_days;
			_data[i].showReshowrate = packageEventControlData.show_reshowrate;
			_data[i].conditionArea = (byte)packageEventControlData.condition_area;
			_data[i].conditionDungeonchecktype = (byte)packageEventControlData.codition_dungeon_check_type;
			// The dungeon and creature ids are passed through DataFunc.ConvertHexU32 rather than
			// copied, so these two fields depend on that helper's handling of the incoming value.
			_data[i].conditionDungeonId = DataFunc.ConvertHexU32(packageEventControlData.condition_dungeion_id); ;
			_data[i].conditionTotalcash = packageEventControlData.condition_totalcash;
			_data[i].conditionTotalcashMonth = packageEventControlData.condition_totalcash_month;
			_data[i].conditionLordLvOver = packageEventControlData.condition_lord_level_over;
			_data[i].conditionLordLvBelow = packageEventControlData.condition_lord_level_below;
			_data[i].conditionCreatureId = DataFunc.ConvertHexU32(packageEventControlData.condition_creature_id);
			_data[i].conditionCreatureLv = packageEventControlData.condition_creature_lv;
			_data[i].conditionCreatureRank = (byte)packageEventControlData.condition_creature_rank;
			_data[i].conditionEquipType = (byte)packageEventControlData.condition_equip_type;
			_data[i].conditionEquipQuality = (byte)packageEventControlData.condition_equip_quality;
			_data[i].conditionCountry = packageEventControlData.condition_country;
			_data[i].conditionPurchasecheckType = (byte)packageEventControlData.condition_purchasecheck_type;
			_data[i].conditionPurchasecheckId = (byte)packageEventControlData.condition_purchasecheck_id;
			_data[i].conditionMonthlydelivery = (byte)packageEventControlData.condition_monthly_delivery;
		}
	}

	/// <summary>
	/// Casts the scene type to byte and returns every row whose conditionArea equals it, in table
	/// order. Array.FindAll gives an empty array, not null, when none match, and this works on the
	/// object's own rows rather than the static instance.
	/// </summary>
	public PackageEventControl[] GetAllPackageEventControlBySceneType(PackageShopPopupSceneType sceneType)
	{
		byte conditionArea = (byte)sceneType;
		return Array.FindAll(data, e => e.conditionArea == conditionArea);
	}

	public PackageEventControl[] data { get { return _data; } }

	public static PackageEventControlManager instance { get { return LoadInstance (); } }


	private static PackageEventControlManager LoadInstance()
	{
		if(_instance == null)
		{
            string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "packageeventcontrol", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<PackageEventControlManager>(path, "packageeventcontrol", false, false);
		}
		return _instance;
	}

	/// <summary>
	/// Looks rows up by targetpopupId, and the first row for a popup id wins.
	/// </summary>
	public static PackageEventControl GetData(int id)
	{
		foreach(var data in instance.data)
		{
			if(data.targetpopupId == id)
				return data;
		}
		return null;
	}

	public static PackageEventControl GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	public static PackageEventControl GetDataWithValue(int fieldNo, object value)
	{
		foreach(var data in instance.data)
		{
			object dataValue = data.GetValueAtIndex(fieldNo);
			if(dataValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		PackageEventControl[] dataArray = instance.data;
		for(int i=0; i<dataArray.Length; ++i)
		{
			if(dataArray[i] == null)
				continue;

			object dataValue = dataArray[i].GetValueAtIndex(fieldNo);
			if(dataValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(data, filename);
	}

	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename))
			return;

		string data = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<PackageEventControl[]>(data);
	}

	/// <summary>
	/// Reads the same cache as LoadDataCache but walks the JSON tokens by hand instead of
	/// deserializing. It expects an array of flat objects whose property values are single scalar
	/// tokens. A nested array or object used as a value would break the pairing of names with
	/// values.
	/// </summary>
	public void LoadDataCacheFast()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename))
			return;

		string data = ES2.Load<string>(filename);
		var stringReader = new System.IO.StringReader(data);
		var jsonReader = new Newtonsoft.Json.JsonTextReader(stringReader);
		
		var dataList = new System.Collections.Generic.List<PackageEventControl>();
		var memberName = string.Empty;
		// The outer loop skips tokens until an array starts. Each StartObject inside that array
		// begins a new row.
		while(jsonReader.Read())
		{
			if(jsonReader.TokenType == JsonToken.StartArray)
			{
				while(jsonReader.Read())
				{
					if(jsonReader.TokenType == JsonToken.StartObject)
					{
						PackageEventControl newData = new PackageEventControl();
						
						// Each pass handles one property: the PropertyName token sets memberName,
						// the next Read moves onto its value, and the assignments below use that
						// value. EndObject finishes the row.
						while(jsonReader.Read())
						{
							if(jsonReader.TokenType == JsonToken.EndObject)
							{
								// A row is added only when its closing brace is reached, so an
								// object cut off at the end of the text is dropped.
								dataList.Add(newData);
								break;
							}
							
							// memberName is shared across all rows and never cleared, so it always
							// holds the last property name read.
							if(jsonReader.TokenType == JsonToken.PropertyName)
								memberName = jsonReader.Value.ToString();

							if(jsonReader.Read())
							{
                                // Each name must match a property name in the cached JSON; an
                                // unknown name is ignored and that field keeps its default.
                                // Integer tokens arrive as Int64 and Convert narrows them.
                                // Convert.ToByte throws OverflowException above 255, unlike the
                                // wrapping casts in SetPackageEventControlData.
                                if (memberName.Equals("targetpopupId")) newData.targetpopupId = Convert.ToInt32(jsonReader.Value);
                                else if (memberName.Equals("showType")) newData.showType = Convert.ToByte(jsonReader.Value);
                                else if (memberName.Equals("showNum")) newData.showNum = Convert.ToInt32(jsonReader.Value);
                                else if (memberName.Equals("showDays")) newData.showDays = Convert.ToInt32(jsonReader.Value);
                                else if (memberName.Equals("showReshowrate")) newData.showReshowrate = Convert.ToInt32(jsonReader.Value);
                                else if (memberName.Equals("conditionArea")) newData.conditionArea = Convert.ToByte(jsonReader.Value);
                                else if (memberName.Equals("conditionDungeonchecktype")) newData.conditionDungeonchecktype = Convert.ToByte(jsonReader.Value);
                                else if (memberName.Equals("conditionDungeonId")) newData.conditionDungeonId = Convert.ToInt32(jsonReader.Value);
                                else if (memberName.Equals("conditionTotalcash")) newData.conditionTotalcash = Convert.ToInt32(jsonReader.Value);
                                else if (memberName.Equals("conditionTotalcashMonth")) newData.conditionTotalcashMonth = Convert.ToInt32(jsonReader.Value);
                                else if (memberName.Equals("conditionLordLvOver")) newData.conditionLordLvOver = Convert.ToInt32(jsonReader.Value);
                                else if (memberName.Equals("conditionLordLvBelow")) newData.conditionLordLvBelow = Convert.ToInt32(jsonReader.Value);
                                else if (memberName.Equals("conditionCreatureId")) newData.conditionCreatureId = Convert.ToInt32(jsonReader.Value);
                                else if (memberName.Equals("conditionCreatureLv")) newData.conditionCreatureLv = Convert.ToInt32(jsonReader.Value);
                                else if (memberName.Equals("conditionCreatureRank")) newData.conditionCreatureRank = Convert.ToByte(jsonReader.Value);
                                else if (memberName.Equals("conditionEquipType")) newData.conditionEquipType = Convert.ToByte(jsonReader.Value);
                                else if (memberName.Equals("conditionEquipQuality")) newData.conditionEquipQuality = Convert.ToByte(jsonReader.Value);
                                else if (memberName.Equals("conditionCountry")) newData.conditionCountry = Convert.ToInt32(jsonReader.Value);
                                else if (memberName.Equals("conditionPurchasecheckType")) newData.conditionPurchasecheckType = Convert.ToByte(jsonReader.Value);
                                else if (memberName.Equals("conditionPurchasecheckId")) newData.conditionPurchasecheckId = Convert.ToByte(jsonReader.Value);
                                else if (memberName.Equals("conditionMonthlydelivery")) newData.conditionMonthlydelivery = Convert.ToByte(jsonReader.Value);
							}
						}
					}
				}
			}
		}
		
		// Replaces the rows even when no objects were found, so a cache without an array leaves
		// the table empty.
		_data = dataList.ToArray();
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	/// <summary>
	/// This name is joined under Global.defaultDataPath as
	/// defaultDataPath/PackageEventControlJapan, unlike the bare names of the other tables.
	/// </summary>
	private string GetCacheFileName()
	{
		string filename = "PackageEventControlJapan";
		filename = string.Format("{0}/{1}", Global.defaultDataPath, filename);
		return filename;
	}
}

/// <summary>
/// Package popup rows whose texts are in a single language. The asset is chosen by language and
/// reloaded when the language changes. Rows can also come from ShopPackagePopup messages or from
/// the ES2 cache.
/// </summary>
public class PackagePopUpTableManager : ScriptableObject
{
	private static PackagePopUpTableManager _instance = null;

	[SerializeField]
	private PackagePopUpTable[] _data = new PackagePopUpTable[]{};

	/// <summary>
	/// Builds one row per message, picking the title, three descriptions and the button title at
	/// the current language's index. Each message's popup_desc entry for that language needs at
	/// least three items, or indexing throws. Because _data is replaced before the loop, a throw
	/// leaves the later rows null.
	/// </summary>
	public void SetPackagePopupData(System.Collections.Generic.List<ShopPackagePopup> packagePopupDatas)
	{
		if(packagePopupDatas == null)
			return;

		// The language enum is narrowed to byte and used as the index into every per-language
		// array below.
		int languageIndex = (byte) GameConfig.instance.language;
		_data = new PackagePopUpTable[packagePopupDatas.Count];
		for(int i=0; i<_data.Length; ++i)
		{
			ShopPackagePopup packagePopupData = packagePopupDatas[i];
			_data[i] = new PackagePopUpTable();
			_data[i].popupId = packagePopupData.popup_id;
			_data[i].packagegroupId = packagePopupData.package_group_id;
			_data[i].popupType = (byte)packagePopupData.popup_type;
			_data[i].packagegroupPurchaselimit = (byte)packagePopupData.group_purchase_limit;
			_data[i].packageproductPurchaselimit = (byte)packagePopupData.package_purchase_limit;
			_data[i].eventButton = (byte)packagePopupData.event_button;
			_data[i].eventButtonIcon = packagePopupData.event_button_icon;
			_data[i].banner = packagePopupData.banner;

			_data[i].popupTite = packagePopupData.popup_title[languageIndex];
			_data[i].popupDes01 = packagePopupData.popup_desc[languageIndex][0];
			_data[i].popupDes02 = packagePopupData.popup_desc[languageIndex][1];
			_data[i].popupDes03 = packagePopupData.popup_desc[languageIndex][2];
			_data[i].eventButtonTitle = packagePopupData.button_title[languageIndex];

			_data[i].packagegroupColor = packagePopupData.group_color;
			_data[i].packagegroupImage = packagePopupData.group_img;
			_data[i].nameon = (byte)packagePopupData.name_on;
			_data[i].descon = (byte)packagePopupData.desc_on;
			// package_order arrives as a string, so byte.Parse throws unless it is a whole number
			// from 0 to 255.
			_data[i].packageOrder = byte.Parse(packagePopupData.package_order);
		}
	}


	public PackagePopUpTable[] data { get { return _data; } }

	public static PackagePopUpTableManager instance { get { return LoadInstance (); } }
	
	
	/// <summary>
	/// Tries the asset for the configured language first and falls back to the Korean asset when
	/// that one does not load. Once an instance is loaded, its OnUnload is subscribed to language
	/// changes so the next change rebuilds it.
	/// </summary>
	private static PackagePopUpTableManager LoadInstance()
	{
		if(_instance == null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			
			if(_instance == null)
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);

			// Subscribing only after a successful load leaves nothing registered when loading
			// fails, and the next access retries.
			if(_instance != null)
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
		}
		return _instance;
	}
	
	private static PackagePopUpTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// The Korean asset uses the bare table name, and any other language appends its
		// lower-cased enum name. For example, a member named Japanese would load
		// packagepopuptablejapanese.
		string filename = ((byte)language) == (byte)VALRITOLanguage.Korean? "packagepopuptable": "packagepopuptable" + language.ToString().ToLower();
		string resourcePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", filename, false);
		return ResourceManager.LoadResourceFromAssetBundle<PackagePopUpTableManager>(resourcePath, filename, false, false);
	}

	public static PackagePopUpTable GetData(int id)
	{
		foreach(var data in instance.data)
		{
			if(data.popupId == id)
				return data;
		}
		return null;
	}
	
	public static PackagePopUpTable GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	public static PackagePopUpTable GetDataWithValue(int fieldNo, object value)
	{
		foreach(var data in instance.data)
		{
			object dataValue = data.GetValueAtIndex(fieldNo);
			if(dataValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		PackagePopUpTable[] dataArray = instance.data;
		for(int i=0; i<dataArray.Length; ++i)
		{
			if(dataArray[i] == null)
				continue;
			
			object dataValue = dataArray[i].GetValueAtIndex(fieldNo);
			if(dataValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Runs on a language change: it drops the handler and the cached instance, frees unused
	/// assets, and then loads the asset for the new language, which subscribes again. Rows set on
	/// the old instance through SetPackagePopupData or a cache load do not carry over.
	/// </summary>
	private void OnUnload()
	{
		if (_instance != null)
		{
			// Removing the handler before reloading keeps the event from calling both the old and
			// the new instance.
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}

		LoadInstance();
	}
	
	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(data, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename))
			return;
		
		string data = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<PackagePopUpTable[]>(data);
	}

	/// <summary>
	/// Walks the tokens the same way as PackageEventControlManager.LoadDataCacheFast, with the same
	/// rules for names, flat objects and unclosed rows. String fields use Convert.ToString, which
	/// yields an empty string for a JSON null.
	/// </summary>
	public void LoadDataCacheFast()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename))
			return;
		
		string data = ES2.Load<string>(filename);
		var stringReader = new System.IO.StringReader(data);
		var jsonReader = new Newtonsoft.Json.JsonTextReader(stringReader);
		
		var dataList = new System.Collections.Generic.List<PackagePopUpTable>();
		var memberName = string.Empty;
		while(jsonReader.Read())
		{
			if(jsonReader.TokenType == JsonToken.StartArray)
			{
				while(jsonReader.Read())
				{
					if(jsonReader.TokenType == JsonToken.StartObject)
					{
						PackagePopUpTable newData = new PackagePopUpTable();
						
						while(jsonReader.Read())
						{
							if(jsonReader.TokenType == JsonToken.EndObject)
							{
								dataList.Add(newData);
								break;
							}
							
							if(jsonReader.TokenType == JsonToken.PropertyName)
								memberName = jsonReader.Value.ToString();

							if(jsonReader.Read())
							{
								if (memberName.Equals("popupId")) newData.popupId = Convert.ToInt32(jsonReader.Value);
								else if (memberName.Equals("packagegroupId")) newData.packagegroupId = Convert.ToInt32(jsonReader.Value);
								else if (memberName.Equals("packageOrder")) newData.packageOrder = Convert.ToByte(jsonReader.Value);
								else if (memberName.Equals("popupType")) newData.popupType = Convert.ToByte(jsonReader.Value);
								else if (memberName.Equals("purchaselimitCheck")) newData.purchaselimitCheck = Convert.ToByte(jsonReader.Value);
								else if (memberName.Equals("packagegroupPurchaselimit")) newData.packagegroupPurchaselimit = Convert.ToByte(jsonReader.Value);
								else if (memberName.Equals("packageproductPurchaselimit")) newData.packageproductPurchaselimit = Convert.ToByte(jsonReader.Value);
								else if (memberName.Equals("eventButton")) newData.eventButton = Convert.ToByte(jsonReader.Value);
								else if (memberName.Equals("eventButtonIcon")) newData.eventButtonIcon = Convert.ToString(jsonReader.Value);
								else if (memberName.Equals("banner")) newData.banner = Convert.ToString(jsonReader.Value);
								else if (memberName.Equals("packagegroupColor")) newData.packagegroupColor = Convert.ToString(jsonReader.Value);
								else if (memberName.Equals("packagegroupImage")) newData.packagegroupImage = Convert.ToString(jsonReader.Value);
								else if (memberName.Equals("nameon")) newData.nameon = Convert.ToByte(jsonReader.Value);
								else if (memberName.Equals("descon")) newData.descon = Convert.ToByte(jsonReader.Value);
								else if (memberName.Equals("popupTite")) newData.popupTite = Convert.ToString(jsonReader.Value);
								else if (memberName.Equals("popupDes01")) newData.popupDes01 = Convert.ToString(jsonReader.Value);
								else if (memberName.Equals("popupDes02")) newData.popupDes02 = Convert.ToString(jsonReader.Value);
								else if (memberName.Equals("popupDes03")) newData.popupDes03 = Convert.ToString(jsonReader.Value);
								else if (memberName.Equals("eventButtonTitle")) newData.eventButtonTitle = Convert.ToString(jsonReader.Value);
							}
						}
					}
				}
			}
		}
		
		_data = dataList.ToArray();
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	/// <summary>
	/// Joined under Global.defaultDataPath like the package event control cache.
	/// </summary>
	private string GetCacheFileName()
	{
		string filename = "PackagePopUpTableJapan";
		filename = string.Format("{0}/{1}", Global.defaultDataPath, filename);
		return filename;
	}
}
/// <summary>
/// Lookup of time-string definitions by id and define byte. Unlike the tables above, it loads from
/// a Resources folder rather than an asset bundle.
/// </summary>
public class TimeStringListDefineManager : ScriptableObject
{
	private static TimeStringListDefineManager _instance = null;

	[SerializeField]
	private TimeStringListDefine[] _data = new TimeStringListDefine[]{};

	public TimeStringListDefine[] data { get { return _data; } }

	/// <summary>
	/// True only when a single row matches both stringId and define; a matching id with another
	/// define does not count.
	/// </summary>
	public static bool HasData(int id, byte define)
	{
		foreach(var data in instance.data)
		{
			if(data.stringId == id && data.define == define)
				return true;
		}
		return false;
	}

	public static TimeStringListDefineManager instance { get { return LoadInstance ();} }


	private static TimeStringListDefineManager LoadInstance()
	{
		if(_instance == null)
		{
			// The path is relative to a Resources folder and has no extension. The as-cast gives
			// null if the asset there is of another type, which leaves the cache null.
			string path = "DefineResources/DataTable/TimeStringListDefine";
			_instance = Resources.Load(path, typeof(TimeStringListDefineManager)) as TimeStringListDefineManager;
		}
		return _instance;
	}

	/// <summary>
	/// Matches on stringId alone, so when several rows share an id with different define values,
	/// the first one in the array is returned.
	/// </summary>
	public static TimeStringListDefine GetData(int id)
	{
		foreach(var data in instance.data)
		{
			if(data.stringId == id)
				return data;
		}
		return null;
	}

	public static TimeStringListDefine GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	public static TimeStringListDefine GetDataWithValue(int fieldNo, object value)
	{
		foreach(var data in instance.data)
		{
			object dataValue = data.GetValueAtIndex(fieldNo);
			if(dataValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		TimeStringListDefine[] dataArray = instance.data;
		for(int i=0; i<dataArray.Length; ++i)
		{
			if(dataArray[i] == null)
				continue;

			object dataValue = dataArray[i].GetValueAtIndex(fieldNo);
			if(dataValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}


	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(data, filename);
	}

	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename))
			return;

		string data = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<TimeStringListDefine[]>(data);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	private string GetCacheFileName()
	{
		string filename = "TimeStringListDefineJapan";
		return filename;
	}
}
