/*
 * Holds the quest reward table as a ScriptableObject singleton loaded from the asset bundle on
 * first use. It offers lookups by index, by field value and by matching count, plus a JSON cache
 * under a fixed name. The static getters go through instance, so the first of them triggers the
 * load.
 */
using System;
using UnityEngine;

public class QuestRewardManager : ScriptableObject {
	[SerializeField] QuestReward[] _data = new QuestReward[0];
	public QuestReward[] data
	{
		get{ return _data; }
	}

    public QuestReward GetDataByMatchingCount(int matchingCount)
    {
        // Array.Find returns the first row in table order with that questMatchingNum, or null when
        // none matches.
        return Array.Find(data, e => { return e.questMatchingNum == matchingCount; });
    }

	//싱글톤
	static QuestRewardManager _instance;
	public static QuestRewardManager instance
	{
		get 
		{
			return LoadInstance ();
		}
	}
	
	/// <summary>
	/// A null load result is not cached, so the next access retries.
	/// </summary>
	private static QuestRewardManager LoadInstance()
	{
		if (_instance == null) 
		{
			string filePath = ResourceManager.GetAssetBundlePath ("/Resources/datatable", "questreward");
			_instance = ResourceManager.LoadResourceFromAssetBundle<QuestRewardManager> (filePath, "questreward");
		}
		return _instance;
	}

	public static QuestReward GetDataAtIndex(int index)
	{
		if (index >= 0 && index < QuestRewardManager.instance.data.Length) 
		{
			return QuestRewardManager.instance.data[index];
		}
		return null;
	}
	
	public static QuestReward GetDataWithValue(int fieldNo, object value)
	{
		foreach (QuestReward data in QuestRewardManager.instance.data) 
		{
			object fieldValue = data.GetValueAtIndex(fieldNo);
			// Matches on string forms, so 5 and "5" count as equal. A null value throws.
			if (fieldValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		QuestReward[] datas = QuestRewardManager.instance.data;
		for (int i=0; i<datas.Length; ++i)
		{
			var data = datas[i];
			if (data == null)
				continue;
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	public void SaveDataCache(){
		// JsonUtility로 리스트를 직렬화하면 안에 dictionary들은 serialize가 되지 않습니다.
		string json = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(json, fileName);
	}
	
	/// <summary>
	/// Without a cache file the table is left as it was loaded.
	/// </summary>
	public void LoadDataCache(){
		string fileName = GetCacheFileName();
		
		if (!ES2.Exists (fileName))
			return;
		
		// JsonUtility로 리스트를 직렬화하면 안에 dictionary들은 serialize가 되지 않습니다.
		string json = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<QuestReward[]>(json);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	private string GetCacheFileName(){
		string fileName = "QuestRewardJapan";
		
		return fileName;
	}
}
