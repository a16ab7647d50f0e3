/*
 * Holds the tutorial table. TutorialData is one CSV row with a single number column, and
 * TutorialDataManager is a ScriptableObject loaded once from the datatable asset bundle and kept
 * in a static field. Lookups go by row index or by matching a column's string form, and the row
 * array can be saved to and reloaded from an ES2 JSON cache named from the class name and a store
 * suffix.
 */
using UnityEngine;

[System.Serializable]
public class TutorialData
{
	public const byte iTutorialNo = (byte)0;

	[SerializeField]
	private int	_tutorialNo;
	public int tutorialNo
	{
		get { return _tutorialNo; }
		set { _tutorialNo = value; }
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		tutorialNo = (int)reader.GetField<int>(0);
	}

	public object GetValueAtIndex(int index)
	{
		switch ((int)index)
		{
			case 0: return tutorialNo;
			default: return null;
		}
	}

	public void CopyTo(TutorialData other)
	{
		other.tutorialNo = this.tutorialNo;
	}
}

public class TutorialDataManager : ScriptableObject
{
    private static TutorialDataManager _instance = null;

	[SerializeField]
	private TutorialData[]	_data = new TutorialData[0];
	public TutorialData[] data
	{
		get { return _data; }
	}

	public static TutorialDataManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	/// <summary>
	/// Loads only while the static is null, so a failed load is retried on the next access.
	/// </summary>
	private static TutorialDataManager LoadInstance()
	{
		if (_instance == null)
		{
			string assetName = ResourceManager.GetAssetBundlePath("/Resources/datatable", "tutorialdata");
			_instance = (TutorialDataManager)ResourceManager.LoadResourceFromAssetBundle<TutorialDataManager>(assetName, "tutorialdata", false, false);
		}
		return _instance;
	}

	/// <summary>
	/// Out-of-range indexes, including negatives, return null.
	/// </summary>
	public static TutorialData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	/// <summary>
	/// Compares string forms, so both the int 3 and the string "3" match a tutorialNo of 3; the
	/// first match is returned, or null.
	/// </summary>
	public static TutorialData GetDataWithValue(int fieldNo, object value)
	{
		foreach (TutorialData data in instance.data)
		{
			object v = data.GetValueAtIndex(fieldNo);
			if (v.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	/// <summary>
	/// Like GetDataWithValue but returns the row position, skipping null rows, and -1 when nothing
	/// matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		TutorialData[] table = instance.data;
		for (int index = 0; index < table.Length; index++)
		{
			TutorialData data = table[index];
			if (data == null)
			{
				continue;
			}

			object v = data.GetValueAtIndex(fieldNo);
			if (v.ToString() == value.ToString())
				return index;
		}
		return -1;
	}

	public void SaveDataCache()
	{
		string jsonText = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();

		ES2.Save(jsonText, fileName);
	}

	/// <summary>
	/// Replaces the loaded rows only when a cache file exists; otherwise the bundle data is kept.
	/// </summary>
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (ES2.Exists(fileName) == false)
			return;

		string jsonText = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<TutorialData[]>(jsonText);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	string GetCacheFileName()
	{
		// 서버(국가)별로 달라질 수 있는 데이터는 그 구분자를 이름에 추가해 준다.
		string storeType = "Japan";
		string className = "TutorialData" + storeType;
		return className;
	}
}
