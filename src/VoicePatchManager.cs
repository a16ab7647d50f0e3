/*
 * Loads the voicepatch table asset once from the datatable bundle and serves VoicePatch rows by
 * index or by the string form of a column value, with an ES2 JSON cache that can replace the rows.
 */
using UnityEngine;

public class VoicePatchManager : ScriptableObject
{
    private static VoicePatchManager _instance = null;

	[SerializeField]
	private VoicePatch[]	_data = new VoicePatch[0];
	public VoicePatch[] data
	{
		get { return _data; }
	}

	public static VoicePatchManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	/// <summary>
	/// The static is filled only after a load succeeds; until then each access tries the bundle
	/// again.
	/// </summary>
	private static VoicePatchManager LoadInstance()
	{
		if (_instance == null)
		{
			string assetName = ResourceManager.GetAssetBundlePath("/Resources/datatable", "voicepatch");
			_instance = (VoicePatchManager)ResourceManager.LoadResourceFromAssetBundle<VoicePatchManager>(assetName, "voicepatch", false, false);
		}
		return _instance;
	}

	/// <summary>
	/// Out-of-range indexes, including negatives, return null.
	/// </summary>
	public static VoicePatch GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	public static VoicePatch GetDataWithValue(int fieldNo, object value)
	{
		foreach (VoicePatch data in instance.data)
		{
			object v = data.GetValueAtIndex(fieldNo);
			if (v.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	/// <summary>
	/// Returns the first index whose column's string form equals the value's, skipping null rows,
	/// or -1.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		VoicePatch[] table = instance.data;
		for (int index = 0; index < table.Length; index++)
		{
			VoicePatch data = table[index];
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

	/// <summary>
	/// Writes the current rows as JSON under the store-suffixed cache name that LoadDataCache reads
	/// back.
	/// </summary>
	public void SaveDataCache()
	{
		string jsonText = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();

		ES2.Save(jsonText, fileName);
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (ES2.Exists(fileName) == false)
			return;

		string jsonText = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<VoicePatch[]>(jsonText);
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
		string className = "VoicePatch" + storeType;
		return className;
	}
}
