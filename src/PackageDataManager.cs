/*
 * Holds the package table as PackageData rows on a ScriptableObject asset that is loaded from an
 * asset bundle and shared through the static instance property. SetPackageData rebuilds the rows
 * from a server list and pads each row's shop codes to twenty. SaveDataCache writes the rows as
 * JSON, and LoadDataCache or LoadDataCacheFast read them back and replace the rows. The static
 * lookups read the shared instance's rows, so they see whatever the last build or cache load left
 * there.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class PackageDataManager : ScriptableObject{
	/// <summary>
	/// Rows in server order. SetPackageData and the cache loaders replace the whole array; nothing
	/// here edits a row in place.
	/// </summary>
	[SerializeField]
	PackageData[] _data = new PackageData[0];
	/// <summary>
	/// Cached singleton. It stays null until an asset load returns an object, so a failed load is
	/// tried again on the next access.
	/// </summary>
	static PackageDataManager _instance;
	
	/// <summary>
	/// A null list returns at once and keeps the current rows. Otherwise each entry becomes one row
	/// at the same index.
	/// </summary>
	public void SetPackageData(List<ShopPackageInfo> packlistdata){
		if(packlistdata == null)
			return;
		
		_data = new PackageData[packlistdata.Count];
		for(int i = 0; i < _data.Length; i++){
			ShopPackageInfo packInfo = packlistdata[i];
			
			_data[i] = new PackageData();
			_data[i].packageId = DataFunc.ConvertHexU32(packInfo.package_code);
			_data[i].mainNum = packInfo.main_num;
			_data[i].subNum = packInfo.sub_num;
			_data[i].packageImage = packInfo.package_img;
			// Exactly twenty slots, one per shopId field, and missing codes become "-1". With
			// three codes, shopId1 to shopId3 come from them and shopId4 to shopId20 come from
			// "-1"; any codes past the twentieth are dropped.
			string[] shopCode = new string[20];
			if(packInfo.shop_code == null){
				for(int ii=0; ii<shopCode.Length; ii++){
					shopCode[ii] = (-1).ToString();
				}
			}else{
				for(int ii=0; ii<shopCode.Length; ii++){
					if(ii<packInfo.shop_code.Length){
						shopCode[ii] = packInfo.shop_code[ii];
					}else{
						shopCode[ii] = (-1).ToString();
					}
				}
			}
			
			// Each padded code goes through DataFunc.ConvertHexU32, the same conversion used for
			// packageId above.
			_data[i].shopId1 = DataFunc.ConvertHexU32(shopCode[0]);
			_data[i].shopId2 = DataFunc.ConvertHexU32(shopCode[1]);
			_data[i].shopId3 = DataFunc.ConvertHexU32(shopCode[2]);
			_data[i].shopId4 = DataFunc.ConvertHexU32(shopCode[3]);
			_data[i].shopId5 = DataFunc.ConvertHexU32(shopCode[4]);
			
			_data[i].shopId6 = DataFunc.ConvertHexU32(shopCode[5]);
			_data[i].shopId7 = DataFunc.ConvertHexU32(shopCode[6]);
			_data[i].shopId8 = DataFunc.ConvertHexU32(shopCode[7]);
			_data[i].shopId9 = DataFunc.ConvertHexU32(shopCode[8]);
			_data[i].shopId10 = DataFunc.ConvertHexU32(shopCode[9]);
			
			_data[i].shopId11 = DataFunc.ConvertHexU32(shopCode[10]);
			_data[i].shopId12 = DataFunc.ConvertHexU32(shopCode[11]);
			_data[i].shopId13 = DataFunc.ConvertHexU32(shopCode[12]);
			_data[i].shopId14 = DataFunc.ConvertHexU32(shopCode[13]);
			_data[i].shopId15 = DataFunc.ConvertHexU32(shopCode[14]);
			
			_data[i].shopId16 = DataFunc.ConvertHexU32(shopCode[15]);
			_data[i].shopId17 = DataFunc.ConvertHexU32(shopCode[16]);
			_data[i].shopId18 = DataFunc.ConvertHexU32(shopCode[17]);
			_data[i].shopId19 = DataFunc.ConvertHexU32(shopCode[18]);
			_data[i].shopId20 = DataFunc.ConvertHexU32(shopCode[19]);
		}
	}
	
	//***************************************** Static
	public PackageData[] data { get { return _data; } }
	
	/// <summary>
	/// Every read goes through LoadInstance, which touches the asset bundle only while the cached
	/// reference is null.
	/// </summary>
	public static PackageDataManager instance { get { return LoadInstance(); } }
	
	static PackageDataManager LoadInstance(){
		if(_instance == null){
			// The bundle path and the asset name both use "packagedata", and the result of
			// LoadResourceFromAssetBundle is cached as it comes back.
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "packagedata");
			_instance = ResourceManager.LoadResourceFromAssetBundle<PackageDataManager>(path, "packagedata");
		}
		return _instance;
	}
	
	/// <summary>
	/// Linear scan that returns the first row whose packageId equals id, or null. When ids repeat,
	/// only the first of them can be found.
	/// </summary>
	public static PackageData GetData(int id)
	{
		PackageData[] data = instance.data;
		foreach(PackageData tData in data)
		{
			if(tData.packageId == id)
				return tData;
		}
		return null;
	}
	
	/// <summary>
	/// Bounds-checked access: a negative or too-large index gives null instead of throwing.
	/// </summary>
	public static PackageData GetDataAtIndex(int index)
	{
		int len = instance.data.Length;
		if(index >= 0 && index < len)
		{
			return instance.data[index];
		}		
		return null;
	}
	
	/// <summary>
	/// Matches by string form, because both the GetValueAtIndex result and value go through
	/// ToString. The int 5 therefore matches a field holding the string "5". Returns the first
	/// match or null.
	/// </summary>
	public static PackageData GetDataWithValue(int fieldNo, object value)
	{
		PackageData[] data = instance.data;
		foreach(PackageData tData in data)
		{
			object fieldData = tData.GetValueAtIndex( fieldNo );
			if(fieldData.ToString() == value.ToString())
			{
				return tData;
			}
		}		
		return null;
	}
	
	/// <summary>
	/// Uses the same string comparison as GetDataWithValue but returns the row's index. Null rows
	/// are skipped, and -1 means no match.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		PackageData[] data = instance.data;
		
		for(int i=0; i< data.Length; i++)
		{
			if(data[i] == null)
				continue;
			
			object fieldData = data[i].GetValueAtIndex( fieldNo );			
			if(fieldData.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Pairs with LoadDataCache and LoadDataCacheFast, which read back the same key; the JSON holds
	/// every row as it stands at the moment of the call.
	/// </summary>
	public void SaveDataCache()
	{
		string jsonString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save<string>(jsonString, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();

		// When there is no cache entry, the current rows stay untouched.
		if(!ES2.Exists(filename))
			return;
		
		string jsonString = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<PackageData[]>(jsonString);
	}
	
	/// <summary>
	/// Reads the cached JSON token by token instead of through UtilFunc.JsonDeserialize, and fills
	/// only the properties whose names it knows.
	/// </summary>
	public void LoadDataCacheFast()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename))
			return;

		string jsonString = ES2.Load<string>(filename);
		
		System.IO.StringReader tr = new System.IO.StringReader(jsonString);
		JsonTextReader reader = new JsonTextReader(tr);
		
		List<PackageData> tempList = new List<PackageData>();		
		string propertyName = string.Empty;
		
		// The outer loop skips ahead to the array start and the next loop to each object start.
		// The innermost loop takes one property per pass: it records a PropertyName token, then
		// reads the token after it as that property's value.
		while(reader.Read())
		{
			if(reader.TokenType == JsonToken.StartArray)
			{
				while(reader.Read())
				{
					if(reader.TokenType == JsonToken.StartObject)
					{
						PackageData temp = new PackageData();

						while(reader.Read())
						{
							if(reader.TokenType == JsonToken.EndObject)
							{
								tempList.Add(temp);
								break;
							}
							else if(reader.TokenType == JsonToken.PropertyName)
							{
								propertyName = reader.Value.ToString();
							}
							
							// Names are compared exactly. An unknown name leaves its value unused,
							// and a property missing from the object keeps whatever new
							// PackageData() gave it.
							if(reader.Read())
							{						
								if(propertyName.Equals("packageId")){ temp.packageId = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("mainNum")){ temp.mainNum = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("subNum")){ temp.subNum = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId1")){ temp.shopId1 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId2")){ temp.shopId2 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId3")){ temp.shopId3 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId4")){ temp.shopId4 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId5")){ temp.shopId5 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId6")){ temp.shopId6 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId7")){ temp.shopId7 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId8")){ temp.shopId8 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId9")){ temp.shopId9 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId10")){ temp.shopId10 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId11")){ temp.shopId11 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId12")){ temp.shopId12 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId13")){ temp.shopId13 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId14")){ temp.shopId14 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId15")){ temp.shopId15 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId16")){ temp.shopId16 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId17")){ temp.shopId17 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId18")){ temp.shopId18 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId19")){ temp.shopId19 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("shopId20")){ temp.shopId20 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("packageImage")){ temp.packageImage = System.Convert.ToString(reader.Value); }
							}
						}
					}
				}
			}
		}

		// This runs whenever the cache entry exists, so JSON with no array or no objects leaves an
		// empty row array.
		_data = tempList.ToArray();
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	/// <summary>
	/// The key is the fixed name "PackageDataJapan" under Global.defaultDataPath. SaveDataCache,
	/// both loaders and IsHaveDataCache all use it.
	/// </summary>
	string GetCacheFileName()
	{
		string tKey = "PackageDataJapan";
		tKey = string.Format("{0}/{1}",Global.defaultDataPath,tKey);
		return tKey;
	}
}
