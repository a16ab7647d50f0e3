/*
 * Serves ConsecutiveBuff rows from one asset bundle through a lazily loaded static instance, and
 * maps a buff type and streak number to a skill id. GetSkillId clamps the requested number to the
 * highest one defined for that type, then returns the matching row's skillId. Every static lookup
 * reads instance.data, so the first call to any of them triggers the bundle load. The cache
 * methods write _data to ES2 as JSON, and when an entry exists they replace _data with it.
 */
using UnityEngine;

public class ConsecutiveBuffManager : ScriptableObject
{
	[SerializeField] ConsecutiveBuff[] _data = new ConsecutiveBuff[0];

	public int GetSkillId(ConsecutiveBuffType buffType, int consecutiveNo)
	{
		// The first pass finds the highest consecutiveNo defined for this buff type; it stays 0
		// when the type has no rows.
		int maxNo = 0;
		for (int i = 0; i < data.Length; ++i)
		{
			if (data[i].buffType == (byte)buffType && data[i].consecutiveNo > maxNo)
				maxNo = data[i].consecutiveNo;
		}

		// Clamping makes streaks past the end of the table reuse the last row: with rows 1 to 3
		// defined, a request for 5 looks up 3.
		if (consecutiveNo > maxNo)
			consecutiveNo = maxNo;

		for (int i = 0; i < data.Length; ++i)
		{
			if (data[i].buffType == (byte)buffType && data[i].consecutiveNo == consecutiveNo)
				return data[i].skillId;
		}
		// Reached when no row of this type has the clamped number, which includes a type absent
		// from the table.
		return -1;
	}

	public ConsecutiveBuff[] data
	{
		get
		{
			return _data;
		}
	}

	#region Singleton
	static ConsecutiveBuffManager _instance;

	public static ConsecutiveBuffManager instance
	{
		get
		{
            return LoadInstance();
		}
	}

	static ConsecutiveBuffManager LoadInstance()
	{
        // The bundle is loaded only on first access; if the load returns null, _instance stays
        // null and the next access tries again.
        if (_instance == null)
        {
			string fullPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "consecutivebuff", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<ConsecutiveBuffManager>(fullPath, "consecutivebuff", false, false);
        }
		return _instance;
	}
	#endregion

	#region Singleton Load Method
    public static ConsecutiveBuff GetData(int id)  
	{
        foreach (ConsecutiveBuff a in instance.data)
        {
            // Matches on skillId, and the first matching row wins.
            if (a.skillId == id)
            {
                return a;
            }
        }
        return null;
	}
    public static ConsecutiveBuff GetDataAtIndex(int index)
	{
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
	}

	public static ConsecutiveBuff GetDataWithValue(int fieldNo, object value)
	{
		foreach (ConsecutiveBuff a in instance.data) {
			// Values are compared by their ToString text, so an int 5 and a string "5" count as
			// equal.
			object reValue = a.GetValueAtIndex(fieldNo);
			if (reValue.ToString() == value.ToString())
				return a;
		}
		
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
        ConsecutiveBuff[] orgTables = instance.data;
        for (int i = 0; i < orgTables.Length; ++i)
        {
            if (orgTables[i] == null)
                continue;

			object reValue = orgTables[i].GetValueAtIndex(fieldNo);
			if (reValue.ToString() == value.ToString())
				return i;
        }
        
        return -1;
	}
	#endregion

	#region cache
	public void SaveDataCache()
	{
		string jsonText = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(jsonText, filename);
	}

	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		// With no saved entry, _data keeps the rows loaded from the bundle.
		if (ES2.Exists(filename) == false)
			return;

        string jsonText = ES2.Load<string>(filename);
        // 로드
        _data = UtilFunc.JsonDeserialize<ConsecutiveBuff[]>(jsonText);
    }

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName()
	{
        string filename = "ConsecutiveBuffJapan";
        return filename;
	}
	#endregion
}
