/*
 * Turns a total turn count into score-grade turn thresholds, using per-grade fractions from a
 * table loaded lazily from one asset bundle. GetScoreGrades scales each row's per by the total,
 * then raises later thresholds so that each one is above the one before. The static lookups read
 * instance.data, and the ES2 cache methods save _data as JSON and replace it from there.
 */
using UnityEngine;

public class ScoreTurnTableManager : ScriptableObject
{
	[SerializeField] ScoreTurnTable[] _data = new ScoreTurnTable[0];

	// 1턴 이상 떨어지도록 처리한다.
	public int[] GetScoreGrades(int totalTurn)
	{
		// An empty table gives an empty array.
		int count = data.Length;
		int[] turns = new int[count];
		
		// Thresholds follow row order. A per of 0.5 with 10 total turns gives 5, and
		// Mathf.RoundToInt rounds halves to even, so 0.25 with 10 turns (2.5) gives 2.
		for (int i = 0; i < count; ++i)
			turns[i] = Mathf.RoundToInt(data[i].per * totalTurn);

		// A single left-to-right pass raises each threshold that is not above its predecessor to
		// predecessor+1. With 10 turns and fractions 0.3, 0.3, 0.32, the values 3, 3, 3 become 3,
		// 4, 5, and later values can exceed totalTurn.
		for (int i = 0; i < turns.Length - 1; ++i)
		{
			if (turns[i] >= turns[i + 1])
				turns[i+1] = turns[i] + 1;
		}
		return turns;
	}
    
	public ScoreTurnTable[] data
	{
		get
		{
			return _data;
		}
	}

	#region Singleton
	static ScoreTurnTableManager _instance;

	public static ScoreTurnTableManager instance
	{
		get
		{
            return LoadInstance();
		}
	}

	static ScoreTurnTableManager LoadInstance()
	{
        if (_instance == null)
        {
			// The bundle is loaded on first access only.
			string fullPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "scoreturntable", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<ScoreTurnTableManager>(fullPath, "scoreturntable", false, false);
        }
		return _instance;
	}
	#endregion

	#region Singleton Load Method
    public static ScoreTurnTable GetDataAtIndex(int index)
	{
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
	}

	public static ScoreTurnTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (ScoreTurnTable a in instance.data) {
			object reValue = a.GetValueAtIndex(fieldNo);
			if (reValue.ToString() == value.ToString())
				return a;
		}
		
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
        ScoreTurnTable[] orgTables = instance.data;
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
		if (ES2.Exists(filename) == false)
			return;

        // The cached JSON replaces the rows that came from the bundle.
        string jsonText = ES2.Load<string>(filename);
        // 로드
        _data = UtilFunc.JsonDeserialize<ScoreTurnTable[]>(jsonText);
    }

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName()
	{
        string filename = "ScoreTurnTableJapan";
        return filename;
	}
	#endregion
}
