/*
 * Holds the shop contents table as ShopContentsData rows on a ScriptableObject asset chosen by the
 * game language and shared through the static instance property. LoadInstance loads the asset for
 * the configured language, falls back to the Korean asset, and hooks OnUnload to the
 * language-change event so the next change drops the asset and loads it again. SetShopContentsData
 * rebuilds the rows from a server list and keeps only the current language's name and description.
 * The cache methods write the rows as JSON and read them back, and the static lookups read the
 * shared instance's rows.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class ShopContentsDataManager : ScriptableObject
{
	/// <summary>
	/// Field numbers for GetDataWithValue. PREVIEW finds the contents row of a shop id.
	/// </summary>
	public static class TYPE
	{
		public const int PREVIEW = ShopContentsData.iShopId;
	}

	/// <summary>
	/// Rows in server order. SetShopContentsData and the cache loaders replace the whole array.
	/// </summary>
	[SerializeField]
	ShopContentsData[] _data = new ShopContentsData[0];
	/// <summary>
	/// Cached singleton; OnUnload clears it and reloads it when the language changes.
	/// </summary>
	static ShopContentsDataManager _instance;

	public void SetShopContentsData(List<ShopContentsInfo> shopContentsInfo){
		if(shopContentsInfo == null)
			return;
		
		// The language enum's int value is the index into shop_name and shop_desc, so those arrays
		// are read in that enum's order.
		int language = (int)GameConfig.instance.language;
		_data = new ShopContentsData[shopContentsInfo.Count];	
		
		for(int i = 0; i < shopContentsInfo.Count ; i++){
			ShopContentsInfo data = shopContentsInfo[i];
			
			_data[i] = new ShopContentsData();
			_data[i].shopId = DataFunc.ConvertHexU32(data.shop_code);
			_data[i].content = data.shop_content;
			// In the default unchecked context, byte casts keep only the low eight bits, so an
			// item_category of 300 would be stored as 44.
			_data[i].resourceType = (byte)data.item_category;
			_data[i].resourceId = DataFunc.ConvertHexU32(data.item_code);
			_data[i].resourceCount = data.item_count;
			_data[i].resourceCount2 = data.item_value;
			_data[i].gacha1 = data.gacha_weight_no;
			_data[i].gacha2 = data.gacha_weight_10;
			_data[i].purchaseType = DataFunc.ConvertHexU32(data.price_code);
			_data[i].purchaseNum = data.price_count;
			_data[i].tab = data.tab_pos;
			_data[i].eventCode = data.event_code;
			_data[i].display = data.display_image;
			_data[i].displayNum = data.display_order;
			_data[i].frame = (byte)data.frame;
			_data[i].purchaselimittype = (byte)data.limit_type;
			_data[i].purchasecountperlimit = (byte)data.limit_max;
			
				// Only the text for the current language is stored in the row.
				_data[i].name = data.shop_name[language];
				_data[i].desc = data.shop_desc[language];
		}
	}
	
	//***************************************** Static
	public ShopContentsData[] data { get { return _data; } }

	public static ShopContentsDataManager instance { get { return LoadInstance(); } }
	
	static ShopContentsDataManager LoadInstance()
	{
		if(_instance == null)
		{
			// Tries the asset for the configured language first; if that returns null, the Korean
			// asset is used.
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if(_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			}
			
			// The handler is added only after a load succeeds, and OnUnload removes it before
			// clearing _instance, so each loaded asset is subscribed once.
			if(_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
			}
		}
		return _instance;
	}
	
	static ShopContentsDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		string fileName;
		// Japanese uses the bare name. Any other language appends its lower-cased enum name, so
		// Korean gives "shopcontentsdatakorean".
		fileName  = language == VALRITOLanguage.Japanese ? "shopcontentsdata" : "shopcontentsdata" + language.ToString().ToLower();
		
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName);
		return ResourceManager.LoadResourceFromAssetBundle<ShopContentsDataManager>(path, fileName);
	}
	
	/// <summary>
	/// Returns the first row whose shopId equals id, or null; a repeated id after the first can't
	/// be found.
	/// </summary>
	public static ShopContentsData GetData(int id)
	{
		ShopContentsData[] data = instance.data;
		foreach(ShopContentsData tData in data)
		{
			if(tData.shopId == id)
				return tData;
		}
		return null;
	}
	
	/// <summary>
	/// Returns null for any index outside 0 to Length-1.
	/// </summary>
	public static ShopContentsData GetDataAtIndex(int index)
	{
		int len = instance.data.Length;
		if(index >= 0 && index < len)
		{
			return instance.data[index];
		}		
		return null;
	}
	
	/// <summary>
	/// Compares string forms, so an int value matches a field that prints as the same digits.
	/// Returns the first match or null; TYPE.PREVIEW is one fieldNo meant for this method.
	/// </summary>
	public static ShopContentsData GetDataWithValue(int fieldNo, object value)
	{
		ShopContentsData[] data = instance.data;
		foreach(ShopContentsData tData in data)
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
	/// Index form of GetDataWithValue: null rows are skipped, and -1 means no match.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ShopContentsData[] data = instance.data;
		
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
	/// Language-change handler. It removes the subscription, forgets the asset, calls
	/// Resources.UnloadUnusedAssets, then loads the asset for the new language. The newly built
	/// delegate removes the old one because delegates with the same target and method compare
	/// equal.
	/// </summary>
	void OnUnload()
	{
		if(_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		
		// This runs even when _instance was already null, so it also retries a load that failed
		// earlier.
		LoadInstance();
	}
	
	/// <summary>
	/// Writes the current rows as JSON under the key from GetCacheFileName.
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

		// When the cache entry is missing, the current rows are kept.
		if(!ES2.Exists(filename))
			return;
		
		string jsonString = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<ShopContentsData[]>(jsonString);
	}
	
	/// <summary>
	/// Hand-written token reader. Each pass of the innermost loop takes a property name and then
	/// its value token, matching names exactly; fields missing from the JSON keep the defaults of
	/// new ShopContentsData().
	/// </summary>
	public void LoadDataCacheFast()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename))
			return;

		string jsonString = ES2.Load<string>(filename);
		
		System.IO.StringReader tr = new System.IO.StringReader(jsonString);
		JsonTextReader reader = new JsonTextReader(tr);
		
		List<ShopContentsData> tempList = new List<ShopContentsData>();		
		string propertyName = string.Empty;
		
		while(reader.Read())
		{
			if(reader.TokenType == JsonToken.StartArray)
			{
				while(reader.Read())
				{
					if(reader.TokenType == JsonToken.StartObject)
					{
						ShopContentsData temp = new ShopContentsData();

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
							
							if(reader.Read())
							{							
								if(propertyName.Equals("shopId")){ temp.shopId = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("content")){ temp.content = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("tab")){ temp.tab = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("eventCode")){ temp.eventCode = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("name")){ temp.name = System.Convert.ToString(reader.Value); }
								else if(propertyName.Equals("desc")){ temp.desc = System.Convert.ToString(reader.Value); }
								else if(propertyName.Equals("purchaseType")){ temp.purchaseType = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("purchaseNum")){ temp.purchaseNum = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("purchaselimittype")){ temp.purchaselimittype = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("purchasecountperlimit")){ temp.purchasecountperlimit = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("resourceType")){ temp.resourceType = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("resourceId")){ temp.resourceId = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("resourceCount")){ temp.resourceCount = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("resourceCount2")){ temp.resourceCount2 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("gacha1")){ temp.gacha1 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("gacha2")){ temp.gacha2 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("displayNum")){ temp.displayNum = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("display")){ temp.display = System.Convert.ToString(reader.Value); }
								else if(propertyName.Equals("frame")){ temp.frame = System.Convert.ToByte(reader.Value); }
							}
						}
					}
				}
			}
		}

		// A cache that exists but holds no array yields an empty row array.
		_data = tempList.ToArray();
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	/// <summary>
	/// Fixed key "ShopContentsDataJapan" under Global.defaultDataPath, the same for every language.
	/// </summary>
	string GetCacheFileName()
	{
		string tKey = "ShopContentsDataJapan";
		tKey = string.Format("{0}/{1}",Global.defaultDataPath,tKey);
		return tKey;
	}
}
