/*
 * Holds the honor reward table: each HonorReward row maps a result type to a reward item with a
 * count plus energy, cash, gold and manastone amounts. HonorRewardManager loads the "honorreward"
 * asset once on the first read of instance and keeps it in a static field that all static lookups
 * share. GetData finds a row by its reward item id, and the generic lookups compare any column by
 * its text form through GetValueAtIndex. The cache methods save the rows as JSON under a fixed
 * key, test for it, or replace the rows from it.
 */
using UnityEngine;
using System;
using System.Security.Cryptography; 
using CsvHelper;

[Serializable]
public class HonorReward
{
	/// <summary>
	/// Column indexes 0 through 6; GetValueAtIndex uses the same numbers.
	/// </summary>
	public const Byte iResultType										= 0;
	public const Byte iRewardItemId										= 1;
	public const Byte iRewardItemCount									= 2;
	public const Byte iRewardEnegy										= 3;
	public const Byte iRewardCash										= 4;
	public const Byte iRewardGold										= 5;
	public const Byte iRewardManastone									= 6;
	
	[SerializeField] private Byte _resultType;
	[SerializeField] private Int32 _rewardItemId;
	[SerializeField] private Int32 _rewardItemCount;
	[SerializeField] private Int32 _rewardEnegy;
	[SerializeField] private Int32 _rewardCash;
	[SerializeField] private Int32 _rewardGold;
	[SerializeField] private Int32 _rewardManastone;
	
	public Byte               resultType	          {get {	return _resultType;} 	        set {		_resultType = value;}}
	public Int32              rewardItemId	          {get {	return _rewardItemId;} 	        set {		_rewardItemId = value;}}
	public Int32              rewardItemCount	      {get {	return _rewardItemCount;} 	    set {		_rewardItemCount = value;}}
	public Int32              rewardEnegy	          {get {	return _rewardEnegy;} 	        set {		_rewardEnegy = value;}}
	public Int32              rewardCash	          {get {	return _rewardCash;} 	        set {		_rewardCash = value;}}
	public Int32              rewardGold	          {get {	return _rewardGold;} 	        set {		_rewardGold = value;}}
	public Int32              rewardManastone	      {get {	return _rewardManastone;} 	    set {		_rewardManastone = value;}}
	
	public void ReadData   (CsvReader reader)
	{
		// With no reader or an empty record nothing is read, and the row keeps its previous
		// values.
		if (reader == null || reader.IsRecordEmpty())
			return ;
		
		resultType         = reader.GetField<Byte>                              (iResultType);
		// Only the item id goes through DataFunc.ConvertHexU32; the result type is a byte and the
		// amounts are Int32 from CsvReader's typed reads.
		rewardItemId       = DataFunc.ConvertHexU32                             (reader.GetField                          (iRewardItemId));
		rewardItemCount    = reader.GetField<Int32>                             (iRewardItemCount);
		rewardEnegy        = reader.GetField<Int32>                             (iRewardEnegy);
		rewardCash         = reader.GetField<Int32>                             (iRewardCash);
		rewardGold         = reader.GetField<Int32>                             (iRewardGold);
		rewardManastone    = reader.GetField<Int32>                             (iRewardManastone);
	}
	
	/// <summary>
	/// Returns the field at index boxed; any index outside 0..6 gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:						        return resultType;
		case 1:						        return rewardItemId;
		case 2:						        return rewardItemCount;
		case 3:						        return rewardEnegy;
		case 4:						        return rewardCash;
		case 5:						        return rewardGold;
		case 6:						        return rewardManastone;
		}
		
		return null;
	}
	public void CopyTo(HonorReward other)
	{
		other.resultType          =              resultType;
		other.rewardItemId        =              rewardItemId;
		other.rewardItemCount     =              rewardItemCount;
		other.rewardEnegy         =              rewardEnegy;
		other.rewardCash          =              rewardCash;
		other.rewardGold          =              rewardGold;
		other.rewardManastone     =              rewardManastone;
	}
}

public class HonorRewardManager : ScriptableObject
{
	static private HonorRewardManager _instance = null;
	
	[SerializeField]
	private HonorReward[] _data = new HonorReward[0];
	
	public HonorReward[]  data	{  get { return _data; } }
	
	public static HonorRewardManager instance
	{
		get {
			return LoadInstance ();
		}
	}
	
	static private HonorRewardManager LoadInstance()
	{
		// Loads only while nothing is held; a null result makes the next access try again.
		if (_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "honorreward");
			_instance = ResourceManager.LoadResourceFromAssetBundle<HonorRewardManager>(path, "honorreward");
		}
		return _instance;
	}
	
	/// <summary>
	/// Matches on rewardItemId, not on resultType; when several rows share an item id, the first in
	/// array order is returned, and no match gives null.
	/// </summary>
	public static HonorReward GetData(int id)
	{
		foreach (HonorReward data in instance.data)
		{
			if (data.rewardItemId == id)
			{
				return data;
			}
		}
		
		return null;
	}
	
	public static HonorReward GetDataAtIndex(int index)
	{
		// Negative or too-large indexes give null.
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	public static HonorReward GetDataWithValue(int fieldNo, object value)
	{
		foreach (HonorReward data in instance.data)
		{
			// Comparison is by text form, so searching field 0 with the int 2 matches a row whose
			// resultType byte is 2, since both print "2". value must not be null.
			if (data.GetValueAtIndex(fieldNo).ToString() == value.ToString())
			{
				return data;
			}
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		HonorReward[] allData = instance.data;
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

	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);
		string key = GetCacheFileName();
		// Writes the JSON text under the fixed key, replacing any earlier save.
		ES2.Save(data, key);
	}

	public void LoadDataCache()
	{
		string key = GetCacheFileName();
		// Without a saved entry the loaded rows stay as they are.
		if (!ES2.Exists(key)) return;
		string data = ES2.Load<string>(key);
		// Replaces the whole array on the shared instance, so every later static lookup reads the
		// cached rows.
		_data = UtilFunc.JsonDeserialize<HonorReward[]>(data); 
	}

	public bool IsHaveDataCache()
	{
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	// return file name as it is not the same as class name
	string GetCacheFileName()
	{
		// A constant key, so every save, load and check for this table uses the same entry.
		string fileName = "HonorRewardJapan";
		return fileName;
	}
}
