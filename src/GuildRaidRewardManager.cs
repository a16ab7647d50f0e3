/*
 * Holds guild raid reward rows for the configured language, falls back to the Korean asset, and
 * reloads them when a language update fires. Rows with reward type 0 form a score ladder that the
 * grade helpers walk in table order. Other rows are grouped by a GameRule check, so a caller can
 * count a tab's rows with GetMaxCount and fetch them one at a time with GetData. GetRewardAtIndex
 * flattens one row's reward columns into a list read by position.
 */
using UnityEngine;
using System;

[System.SerializableAttribute]
public class GuildRaidRewardManager: ScriptableObject {
	private static GuildRaidRewardManager _instance;
	
	public GuildRaidReward[] data { get { return this._data; } }
	[SerializeField]
	private GuildRaidReward[] _data = new GuildRaidReward[0];
	
	public static GuildRaidRewardManager instance { get { return LoadInstance(); } }
	
	#region Helper functions
	/// <summary>
	/// Counts type-0 rows in table order until the first whose valueMin is at or below score, then
	/// returns 11 minus that count. For example, with type-0 rows of valueMin 5000, 3000 and 1000,
	/// a score of 3500 passes the first row and stops at the second, giving 11 - 1 = 10. When no
	/// row qualifies, the count covers every type-0 row.
	/// </summary>
	public GuildRaidScoreGradeType GetGradeTypeAsGuildRaidScore(int score)
	{
		int gradeIndex = 0;		// 0 ~ 11

		for (int i = 0; i < instance.data.Length; ++i) {
			GuildRaidReward t = instance.data[i];
			if (t.raidrewardType != 0) {
				continue;
			}

			if (t.valueMin <= score) {
				break;
			}

			++gradeIndex;
		}

		return (GuildRaidScoreGradeType)(11 - gradeIndex);
	}

	/// <summary>
	/// Reverses the ladder walk: grade g selects the type-0 row at position 11 - g, so grade 10
	/// reads the second such row. None, or a position past the last type-0 row, gives 0 for both
	/// bounds.
	/// </summary>
	public void GetScoreMinMaxInGrade(GuildRaidScoreGradeType gradeType, out int min, out int max)
	{
		if (gradeType == GuildRaidScoreGradeType.None) {
			min = 0;
			max = 0;
			return;
		}

		int gradeIndex = 0;		// 0 ~ 11

		for (int i = 0; i < instance.data.Length; ++i) {
			GuildRaidReward t = instance.data[i];
			if (t.raidrewardType != 0) {
				continue;
			}

			if ((11 - (int)gradeType) == gradeIndex) {
				min = (int)t.valueMin;
				max = (int)t.valueMax;
				return;
			}

			++gradeIndex;
		}

		min = 0;
		max = 0;
		return;
	}

	/// <summary>
	/// Returns the index-th row, counting only rows for which the GameRule check accepts the tab
	/// and the row's reward type. It reads this object's data, not the singleton's.
	/// </summary>
	public GuildRaidReward GetData(GuildRaidRewardTabType type, int index)
	{
		int revIndex = 0;
		foreach(GuildRaidReward t in data)
		{
			if (GameRule.instance.IsRightGuildRaidRewardTabAndRewardType(type, (GuildRaidRewardType)t.raidrewardType)) {
				if (revIndex == index) {
					return t;
				}
				++revIndex;
			}
		}

		return null;
	}

	/// <summary>
	/// Counts the rows GetData can reach for the tab, so valid indexes run from 0 to this count
	/// minus one.
	/// </summary>
	public int GetMaxCount(GuildRaidRewardTabType type)
	{
		int revIndex = 0;
		foreach(GuildRaidReward t in data)
		{
			if (GameRule.instance.IsRightGuildRaidRewardTabAndRewardType(type, (GuildRaidRewardType)t.raidrewardType)) {
				++revIndex;
			}
		}
		return revIndex;
	}

	public GuildRaidReward GetRewardAtID(int rewardID)
	{
		foreach (GuildRaidReward t in data)
		{
			if (t.rewardId == rewardID) {
				return t;
			}
		}
		return null;
	}

	/// <summary>
	/// Walks the reward columns in a fixed order (item, first gacha, second gacha, gold, mana
	/// stone) and skips any whose amount is not positive. For example, with itemNum 0, gacha01Num 2
	/// and gold 100, index 0 is the first gacha with count 2, index 1 is gold with dataID -1, and
	/// index 2 is None with -1 for both dataID and count.
	/// </summary>
	public void GetRewardAtIndex(GuildRaidReward table, int index, out RewardType rewardType, out int dataID, out int count)
	{
		int revIndex = 0;

		//item
		if (table.itemNum > 0) {
			if (revIndex == index) {
				rewardType = RewardType.Item;
				dataID = table.itemCode;
				count = (int)table.itemNum;
				return;
			}
			++revIndex;
		}

		//gacha 1
		if (table.gacha01Num > 0) {
			if (revIndex == index) {
				rewardType = RewardType.Gacha;
				dataID = table.gacha01;
				count = (int)table.gacha01Num;
				return;
			}
			++revIndex;
		}

		//gacha 2
		if (table.gacha02Num > 0) {
			if (revIndex == index) {
				rewardType = RewardType.Gacha;
				dataID = table.gacha02;
				count = (int)table.gacha02Num;
				return;
			}
			++revIndex;
		}

		//gold
		if (table.gold > 0) {
			if (revIndex == index) {
				rewardType = RewardType.Gold;
				dataID = -1;
				count = (int)table.gold;
				return;
			}
			++revIndex;
		}

		//manastone
		if (table.manastone > 0) {
			if (revIndex == index) {
				rewardType = RewardType.ManaStone;
				dataID = -1;
				count = (int)table.manastone;
				return;
			}
			++revIndex;
		}

		rewardType = RewardType.None;
		dataID = -1;
		count = -1;
	}
	#endregion
	
	#region Create/Load

	/// <summary>
	/// Subscribes the loaded object to language updates so OnUnload can bring in the table for the
	/// new language. Nothing is subscribed when both loads return null.
	/// </summary>
	private static GuildRaidRewardManager LoadInstance() {
		if(_instance == null) {
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null) {
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			}
			if (_instance != null) {
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}
		return _instance;
	}

	/// <summary>
	/// Korean uses the bare file name, and any other language appends its enum name unchanged.
	/// </summary>
	private static GuildRaidRewardManager CreateInstanceWithLanguage(VALRITOLanguage language) {
		string fileName = language == VALRITOLanguage.Korean ? "guildraidreward" : "guildraidreward" + language.ToString();
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName);
		return ResourceManager.LoadResourceFromAssetBundle<GuildRaidRewardManager>(path, fileName);
	}
	
	public static GuildRaidReward GetData(int id) {
		foreach(GuildRaidReward t in instance.data) {
			if(t.rewardId == id)
				return t;
		}
		
		return null;
	}
	
	public static GuildRaidReward GetDataAtIndex(int index) {
		if(index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		
		return null;
	}
	
	public static GuildRaidReward GetDataWithValue(int fieldNo, object value) {

		foreach(GuildRaidReward t in instance.data) {
			object fieldValue = t.GetValueAtIndex(fieldNo);
			if( fieldValue.ToString() == value.ToString() ) {
				return t;
			}
		}
		
		return null;
	}
		
	public static int GetIndexWithValue(int fieldNo, object value) {
		for(int i = 0; i < instance.data.Length; ++i) {
			if(instance.data[i] == null)
				continue;
			object fieldValue = instance.data[i].GetValueAtIndex(fieldNo);
			if( fieldValue.ToString() == value.ToString() ) {
				return i;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Unsubscribes before clearing the field, so the discarded object stops getting language
	/// events. It then frees unused assets and loads again for the current language.
	/// </summary>
	void OnUnload() {
		if (_instance != null) {
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		LoadInstance();
	}

	#region Cache
	public void SaveDataCache() {
		string jsonString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();

		ES2.Save(jsonString, filename);
	}

	public void LoadDataCache() {
		string filename = GetCacheFileName();

		if ( ES2.Exists(filename) == false ) {
			return;
		}

		string jsonString = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<GuildRaidReward[]>(jsonString);
	}

	public bool IsHaveDataCache() {
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName() {
		string filename = "GuildRaidRewardJapan";
		return filename;
	}
	#endregion
#endregion
}
