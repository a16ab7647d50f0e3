/*
 * Serves the skill unlock table from its asset bundle. It answers three questions: which row
 * applies to a creature of a given grade and level, which row unlocks a given skill slot, and
 * whether a friendly hero is available. The static instance loads on first access and is kept
 * afterwards. Field lookups compare string forms. A JSON copy of the rows can be saved to and
 * restored from local ES2 storage.
 */
using UnityEngine;

public class LearnSkillTableManager : ScriptableObject
{
	static LearnSkillTableManager _instance;

	[SerializeField] LearnSkillTable[] _data = new LearnSkillTable[0];

	/// <summary>
	/// Scans from the last row backwards and returns the first row whose grade and level are both
	/// at or below the creature's. The result therefore depends on later rows holding higher
	/// thresholds, and it is null when no row qualifies.
	/// </summary>
	public LearnSkillTable GetLearnSkillTable(int creatureGrade, int creatureLevel)
	{
		var learnSkillTables = instance.data;
		for (var i = learnSkillTables.Length - 1; i >= 0; --i)
		{
			var curTable = learnSkillTables[i];
			if (curTable.grade <= creatureGrade)
			{
				if (curTable.level <= creatureLevel)
					return curTable;
			}
		}
		return null;
	}

	//--- 크리처 스킬 인덱스와 매칭되는 언락 스킬 필드를 가진 데이터를 찾아 반환함.
	public LearnSkillTable GetLearnSkillbySkillIndex(int skillIndex)
	{
		// Skill indexes 1 to 3 map to the c2 to c4 flags, and the row is the first whose flag
		// prints as True. Any other index returns null.
		switch (skillIndex)
		{
			case 1:
				LearnSkillTable data1 = GetDataWithValue((int)LearnSkillTable.Index.c2, true);
				return data1;
			case 2:
				LearnSkillTable data2 = GetDataWithValue((int)LearnSkillTable.Index.c3, true);
				return data2;
			case 3:
				LearnSkillTable data3 = GetDataWithValue((int)LearnSkillTable.Index.c4, true);
				return data3;
			default:
				return null;
        }
    }

	// creatureGrade, creatureLevel 기준으로 캐릭터별 언락 여부를 반환함, 우정캐릭0은 항상true
	public bool IsEnableFriendlyHero(int friendlyHeroIndex, int creatureGrade, int creatureLevel)
	{
		if (friendlyHeroIndex == 0)
			return true;

		var table = GetLearnSkillTable(creatureGrade, creatureLevel);
		if (table == null)
			return false;

		// Heroes One and Three read loveC2 and loveC3 from the matching row. Any other nonzero
		// index counts as enabled once a row exists.
		if (friendlyHeroIndex == (int)FriendlyHeroIndex.One)
			return table.loveC2;
		else if (friendlyHeroIndex == (int)FriendlyHeroIndex.Three)
			return table.loveC3;

		return true;
	}

	public LearnSkillTable[] data { get { return _data; } }

	public static LearnSkillTableManager instance { get { return LoadInstance(); } }

	static LearnSkillTableManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "learnskilltable");
			_instance = ResourceManager.LoadResourceFromAssetBundle<LearnSkillTableManager>(bundlePath, "learnskilltable");
		}

		return _instance;
	}

	public static LearnSkillTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	public static LearnSkillTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (LearnSkillTable data in instance.data)
		{
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return data;
		}

		return null;
	}

	/// <summary>
	/// Skips null rows and returns the first matching position, or -1.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		foreach (LearnSkillTable data in instance.data)
		{
			if (data == null)
				continue;

			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return System.Array.IndexOf(instance.data, data);
		}

		return -1;
	}

	#region 캐시 컨트롤
	public void SaveDataCache()
	{
		string removeDataJson = UtilFunc.JsonSerialize(_data);
		string cacheFileName = GetCacheFileName();
		ES2.Save(removeDataJson, cacheFileName);
	}

	/// <summary>
	/// Keeps the bundle rows when no cache is stored.
	/// </summary>
	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		if (!ES2.Exists(cacheFileName))
			return;

		var jsonLoadData = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<LearnSkillTable[]>(jsonLoadData);
	}

    public bool IsHaveDataCache()
    {
        string cacheFileName = GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }

    string GetCacheFileName()
    {
        string managerName = "LearnSkillTableJapan";
        return (managerName);
    }
    #endregion
}
