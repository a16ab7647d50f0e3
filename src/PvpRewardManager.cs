/*
 * Holds the PvP reward table as a ScriptableObject singleton chosen by the configured language. If
 * that table cannot be loaded, it falls back to the Korean one. After loading, rows are grouped
 * into one list per reward type. The per-type getters read those lists, while the static getters
 * and GetDataIndexByValue read the flat data array. A language-change event drops the instance,
 * unloads unused assets and loads the table again. The JSON cache methods touch only the flat
 * array and do not regroup it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PvpRewardManager : ScriptableObject {

	/// <summary>
	/// pvpRewardDatasPerType has no SerializeField, so this constructor is its only allocation. It
	/// holds one slot for each type below Max, and CategorizeDataByType fills them.
	/// </summary>
	public PvpRewardManager(){
		_data = new PvpReward[0];
		pvpRewardDatasPerType = new List<PvpReward>[(int)PVPRewardType.Max];
	}

	List<PvpReward>[] pvpRewardDatasPerType;

	[SerializeField] PvpReward[] _data;
	public PvpReward[] data
	{
		get{ return _data; }
	}

	/// <summary>
	/// Runs when the table loads (LoadInstance), before GetDataCount, GetDataAtIndex(type, index)
	/// or GetDataList read the per-type lists. Rows whose rewardType is Max or higher are dropped.
	/// </summary>
	public void CategorizeDataByType(){
		for (int i = 0; i < (int)PVPRewardType.Max; ++i) {
			pvpRewardDatasPerType[i] = new List<PvpReward> ();
		}

		foreach (var pvpData in instance.data) {
			if (pvpData.rewardType >= (byte)PVPRewardType.Max)
				continue;
			pvpRewardDatasPerType [pvpData.rewardType].Add (pvpData);
		}

		// 랭킹 보상순서를 위해 pvp id 순으로 정렬(큰 숫자부터 시작)
		pvpRewardDatasPerType [(int)PVPRewardType.Ranking].Sort ((PvpReward e1, PvpReward e2) => {
			return e2.pvpId.CompareTo(e1.pvpId);
		});
	}

	public int GetDataCount(PVPRewardType type){
		// Reads the grouped list built at load. A type of Max or above is out of range and throws.
		return pvpRewardDatasPerType [(int)type].Count;
	}

	public PvpReward GetDataAtIndex(PVPRewardType type, int index){
		if (index < 0 || index >= instance.pvpRewardDatasPerType [(int)type].Count) {
			return null;
		}

		return pvpRewardDatasPerType [(int)type] [index];
	}

    /// <summary>
    /// Returns an index into the whole data array, not into the per-type list. The result is the
    /// first row of that type whose inclusive valueMin to valueMax range holds value.
    /// </summary>
    public int GetDataIndexByValue(PVPRewardType type, int value)
    {
        byte rewardType = (byte)type;
        for (int i = 0; i < data.Length; ++i)
        {
            if (data[i].rewardType == rewardType)
            {
                if (value >= data[i].valueMin && value <= data[i].valueMax)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    public int GetDataIndexByValue(PVPRewardType type, float value)
    {
        byte rewardType = (byte)type;
        for (int i = 0; i < data.Length; ++i)
        {
            if (data[i].rewardType == rewardType)
            {
                // Within a run of same-type rows, each row covers from its own valueMin up to, but
                // not including, the next row's valueMin, so values in gaps between ranges still
                // find a row. Only the last row of a run uses its valueMax. With mins 0, 10, 20
                // and a last max of 29, the value 9.5 gives the first row and 29 gives the third.
                // This relies on rows of one type sitting next to each other in ascending valueMin
                // order.
                int next = i + 1;
                if (next < this.data.Length &&
                    data[next].rewardType == rewardType)
                {
                    if (value >= data[i].valueMin && value < data[next].valueMin)
                        return i;
                }
                else
                {
                    if (value >= data[i].valueMin && value <= data[i].valueMax)
                        return i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the live list, so a caller that changes it also changes what GetDataCount and
    /// GetDataAtIndex see.
    /// </summary>
    public List<PvpReward> GetDataList(PVPRewardType type) {
		return pvpRewardDatasPerType [(int)type];
	}

	//싱글톤
	static PvpRewardManager _instance;
	public static PvpRewardManager instance
	{
		get 
		{
			return LoadInstance ();
		}
	}

	private static PvpRewardManager LoadInstance()
	{
		if (_instance == null) 
		{
			// If both loads fail, _instance stays null and the next access tries again.
			_instance = CreateInstanceWithLanguage (GameConfig.instance.language);
			if (_instance == null) {
				// 리소스가 없다면 기본 언어로 리소스를 가져온다.
				_instance = CreateInstanceWithLanguage (VALRITOLanguage.Korean);
			}

			if (_instance != null) {
				// Grouping and subscribing happen once per loaded instance, because later calls
				// skip this block while _instance is set.
				_instance.CategorizeDataByType ();
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}
		return _instance;
	}

	private static PvpRewardManager CreateInstanceWithLanguage(VALRITOLanguage language){
		// The Korean table uses the bare name, and any other language appends its enum name.
		string fileName = language == VALRITOLanguage.Korean ? "pvpreward" : "pvpreward" + language.ToString ();
		string filePath = ResourceManager.GetAssetBundlePath ("/Resources/datatable", fileName);
		return ResourceManager.LoadResourceFromAssetBundle<PvpRewardManager> (filePath, fileName);
	}

	public static PvpReward GetData(int id)
	{
		foreach (PvpReward data in PvpRewardManager.instance.data) 
		{
			if (data.pvpId == id)
				return data;
		}
		return null;
	}

	public static PvpReward GetDataAtIndex(int index)
	{
		if (index >= 0 && index < PvpRewardManager.instance.data.Length) 
		{
			return PvpRewardManager.instance.data[index];
		}
		return null;
	}

	public static PvpReward GetDataWithValue(int fieldNo, object value)
	{
		foreach (PvpReward data in PvpRewardManager.instance.data) 
		{
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		PvpReward[] datas = PvpRewardManager.instance.data;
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

	void OnUnload()  
	{
		if (_instance != null) {
			// Unsubscribing first keeps the reloaded instance as the only listener. Clearing
			// _instance makes the LoadInstance call below build a new table for the current
			// language instead of returning the old one.
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;

			_instance = null;
			Resources.UnloadUnusedAssets();
		}

		LoadInstance();
	}

	public void SaveDataCache(){
		// JsonUtility로 리스트를 직렬화하면 안에 dictionary들은 serialize가 되지 않습니다.
		string json = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(json, fileName);
	}

	public void LoadDataCache(){
		string fileName = GetCacheFileName();

		if (!ES2.Exists (fileName))
			return;

		// JsonUtility로 리스트를 직렬화하면 안에 dictionary들은 serialize가 되지 않습니다.
		string json = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<PvpReward[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName(){
		// The cache save, load and existence check all share this fixed name.
		string fileName = "PvpRewardJapan";

		return fileName;
	}
}
