/*
 * Holds the shop table as ShopData rows on a ScriptableObject asset chosen by the game language.
 * It uses the same language-based loading, reload on language change, JSON cache and lookups as
 * ShopContentsDataManager. SetShopData rebuilds the rows from a server list, parses several
 * numeric fields from strings, and passes each promotion row to ShopManager as it goes. A set of
 * helpers turns a count, grade, delivery type or goods type into one fixed shop id or value and
 * fetches that row through the static lookups, so they read the shared instance's rows.
 * GetAllShopDatasByPackageGroupId instead filters the rows of the object it is called on.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class ShopDataManager : ScriptableObject
{
	/// <summary>
	/// Rows in server order. SetShopData and the cache loaders replace the whole array.
	/// </summary>
	[SerializeField]
	ShopData[] _data = new ShopData[0];
	/// <summary>
	/// Singleton that stays cached until OnUnload clears it on a language change.
	/// </summary>
	static ShopDataManager _instance;

	public void SetShopData(List<ShopInfo> shoplistdata)
	{
		// A null list keeps the existing rows and passes no promotions on.
		if(shoplistdata == null)
			return;
		
		int language = (int)GameConfig.instance.language;
		// The sell value that marks a promotion row. Such rows are passed to
		// ShopManager.instance.AddPromotionShopData during the build, so each call of SetShopData
		// passes them again.
		byte ShopStatus_Promotion = 2;
		
		_data = new ShopData[shoplistdata.Count];
		for(int i=0; i<_data.Length; i++)
		{
			ShopInfo shopInfo = shoplistdata[i];
			_data[i] = new ShopData();
			_data[i].shopId				= DataFunc.ConvertHexU32(shopInfo.shop_code);
			_data[i].category			= shopInfo.shop_kind;			
			_data[i].count				= shopInfo.item_count;			
			_data[i].countBonus			= shopInfo.item_count_bonus;			
			_data[i].packageId			= DataFunc.ConvertHexU32(shopInfo.package_code);			

			// packageGroupid is set only when package_group_code parses as an int; otherwise the
			// row keeps the default from new ShopData().
			int package_group_id;
			if(int.TryParse(shopInfo.package_group_code,out package_group_id)){
				_data[i].packageGroupid = package_group_id;
			}
			
			_data[i].itemCategory		= (byte)shopInfo.item_category;				
			_data[i].itemId				= DataFunc.ConvertHexU32(shopInfo.item_code);		
			_data[i].firstBonus			= shopInfo.first_bonus;				
			_data[i].equiptable			= shopInfo.gacha_weight_no;				
			_data[i].equiptable2		= shopInfo.gacha_weight_10;				
			_data[i].cashPrice			= shopInfo.price_cash;				
			_data[i].cashPriceSale			= shopInfo.price_cash_sale;	
			
			_data[i].gamecashPrice			= shopInfo.price_jewelry;				
			_data[i].friendPrice			= shopInfo.price_friendship_point;				
			_data[i].coinPrice			= shopInfo.price_coin;				
			_data[i].goldPrice			= shopInfo.price_gold;				
			
			// tab_pos, display_order and shop_open follow one pattern. A string that doesn't parse
			// leaves the field at its default; a parsed value is cast to byte and kept if
			// Global.IsValidValue accepts it, and 255 is stored otherwise.
			int tab_pos;
			if(int.TryParse(shopInfo.tab_pos,out tab_pos)){
				if(Global.IsValidValue((byte)tab_pos)){ 
					_data[i].tap = (byte)tab_pos;
				}else{
					_data[i].tap = 255;
				}
			}

			_data[i].display			= shopInfo.display_image;		
			
			int display_order;
			if(int.TryParse(shopInfo.display_order,out display_order)){
				if(Global.IsValidValue((byte)display_order)){
					_data[i].displayNum	= (byte)display_order;	
				}else{
					_data[i].displayNum = 255;
				}
			}
			
			// sell is set here, before the promotion check below that reads it.
			int shop_open;
			if(int.TryParse(shopInfo.shop_open,out shop_open)){
				if(Global.IsValidValue((byte)shop_open)){ 
					_data[i].sell = (byte)shop_open;
				}else{
					_data[i].sell = 255;
				}
			}
			
			_data[i].sale				= shopInfo.discount_rate;		
			_data[i].frame				= (byte)shopInfo.frame;	
			_data[i].iconTag			= (byte)shopInfo.icon_tag;
			_data[i].sellCountry		= shopInfo.sell_country;
			_data[i].purchaselimittype	= (byte)shopInfo.limit_type;
			_data[i].purchasecountperlimit = (byte)shopInfo.limit_max;
			_data[i].purchaselimithide		= (byte)shopInfo.limit_hide;

				// Stores text for the current language only, indexed by the language enum's int
				// value.
				_data[i].name = shopInfo.shop_name[language];
				_data[i].desc = shopInfo.shop_desc[language];
			
			// For example, shop_open "2" parses to 2; if IsValidValue accepts it, sell becomes 2
			// and the row is passed to AddPromotionShopData.
			if(_data[i].sell == ShopStatus_Promotion){
				ShopManager.instance.AddPromotionShopData(_data[i]);		
			}
		}
	}
	
	
	/// <summary>
	/// Counts 0 to 3 each pick their own shop id. 4 and every other value, negatives included, fall
	/// into the shared default and case 4 label and get the last id. GetData is static, so the
	/// lookup uses the shared instance's rows rather than this object's.
	/// </summary>
	public ShopData GetDataWithEquipUnSetCount(int count){
		switch(count){
			case 0:
				return GetData(2162689);
			case 1:
				return GetData(2162690);
			case 2:
				return GetData(2162691);
			case 3:
				return GetData(2162692);
			default:
			case 4:
				return GetData(2162693);
		}
	}
	
	/// <summary>
	/// Grades 1 to 5 map to fixed ids; any other grade returns null without a lookup.
	/// </summary>
	public ShopData GetDataWithEquipOptionChange(int grade){
		switch(grade){
			case 1:
				return GetData(2424833);
			case 2:
				return GetData(2424834);
			case 3:
				return GetData(2424835);
			case 4:
				return GetData(2424836);
			case 5:
				return GetData(2424837);
		}
		return null;
	}
	
	/// <summary>
	/// Counts 0 to 4 map to fixed ids; any other count returns null.
	/// </summary>
	public ShopData GetDataWithDailyInit(int count){
		switch(count){
			case 0:
				return GetData(2621441);
			case 1:
				return GetData(2621442);
			case 2:
				return GetData(2621443);
			case 3:
				return GetData(2621444);
			case 4:
				return GetData(2621445);
		}
		return null;
	}
	
	/// <summary>
	/// Normal and Renew each have a fixed id; any other enum value returns null.
	/// </summary>
	public ShopData GetShopDataForMonthlyDelivery(MonthlyDeliveryType type) {
		switch(type) {
		case MonthlyDeliveryType.Normal :
			return GetData(3211265);
		case MonthlyDeliveryType.Renew :
			return GetData(3211266);
		}
		return null;
	}
	
	/// <summary>
	/// Collection maps to 23, DrawCuts to 24, GeneCulture to 32 and every other type to 27. The row
	/// is then found by field number 1, compared in string form.
	/// </summary>
	public static ShopData GetLaboratoryShopData(GoodsContentsType type)
	{
		int shopId =  type == GoodsContentsType.Collection ? 23 : 
			type == GoodsContentsType.DrawCuts ? 24 : 
				type == GoodsContentsType.GeneCulture ? 32 : 
					27;

		return GetDataWithValue(1, shopId);
	}

	/// <summary>
	/// Uses the same type-to-value mapping as GetLaboratoryShopData. Returns the row's
	/// gamecashPrice, or -1 when no row matches.
	/// </summary>
	public static int GetAmountOfMoneyForGoodsContents(GoodsContentsType type)
	{
		int shopId =  type == GoodsContentsType.Collection ? 23 : 
			type == GoodsContentsType.DrawCuts ? 24 : 
				type == GoodsContentsType.GeneCulture ? 32 : 
					27;
		
		ShopData data = GetDataWithValue(1, shopId);
		return data != null ? data.gamecashPrice : -1;
	}
	
	/// <summary>
	/// Uses this object's data rather than instance.data and returns a new array of every matching
	/// row, which is empty when none match.
	/// </summary>
	public ShopData[] GetAllShopDatasByPackageGroupId( int packageGroupId) {

		return System.Array.FindAll(data, e=>e.packageGroupid == packageGroupId);		
		
	}
	
	//***************************************** Static
	public ShopData[] data { get { return _data; } }

	public static ShopDataManager instance { get { return LoadInstance(); } }
	
	/// <summary>
	/// Loads the configured language's asset, falls back to Korean, and subscribes OnUnload once an
	/// asset is loaded. A null result is retried on the next access.
	/// </summary>
	static ShopDataManager LoadInstance()
	{
		if(_instance == null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if(_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			}
			
			if(_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
			}
		}
		return _instance;
	}
	
	static ShopDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		string fileName;
		// Japanese loads "shopdata"; other languages append the lower-cased enum name, as in
		// "shopdatakorean".
		fileName  = language == VALRITOLanguage.Japanese ? "shopdata" : "shopdata" + language.ToString().ToLower();
		
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName);
		return ResourceManager.LoadResourceFromAssetBundle<ShopDataManager>(path, fileName);
	}
	
	/// <summary>
	/// Linear scan for the first row with this shopId, or null when there is none. The fixed-id
	/// helpers above depend on it.
	/// </summary>
	public static ShopData GetData(int id)
	{
		ShopData[] data = instance.data;
		foreach(ShopData tData in data)
		{
			if(tData.shopId == id)
				return tData;
		}
		return null;
	}
	
	/// <summary>
	/// Returns null for an out-of-range index instead of throwing.
	/// </summary>
	public static ShopData GetDataAtIndex(int index)
	{
		int len = instance.data.Length;
		if(index >= 0 && index < len)
		{
			return instance.data[index];
		}		
		return null;
	}
	
	/// <summary>
	/// Compares ToString results, so passing the int 23 matches a field that prints as "23".
	/// Returns the first match or null.
	/// </summary>
	public static ShopData GetDataWithValue(int fieldNo, object value)
	{
		ShopData[] data = instance.data;
		foreach(ShopData tData in data)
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
	/// Returns the index of the first non-null row that matches in string form, or -1.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ShopData[] data = instance.data;
		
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
	/// Unsubscribes, drops the cached asset, calls Resources.UnloadUnusedAssets and loads again for
	/// the new language. The reload runs even if nothing was cached.
	/// </summary>
	void OnUnload()
	{
		if(_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		
		LoadInstance();
	}
	
	/// <summary>
	/// Writes the JSON of the current rows under the fixed cache key.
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

		// When there is no cache entry, the current rows are kept.
		if(!ES2.Exists(filename))
			return;
		
		string jsonString = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<ShopData[]>(jsonString);
	}
	
	/// <summary>
	/// Streams the cached JSON: each pass of the innermost loop reads a property name and then its
	/// value token, matching by exact name. itemCodePrice and itemPrice are read here although
	/// SetShopData does not set them. sale is read as a float, and fields absent from the JSON keep
	/// the ShopData defaults.
	/// </summary>
	public void LoadDataCacheFast()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename))
			return;

		string jsonString = ES2.Load<string>(filename);
		
		System.IO.StringReader tr = new System.IO.StringReader(jsonString);
		JsonTextReader reader = new JsonTextReader(tr);
		
		List<ShopData> tempList = new List<ShopData>();		
		string propertyName = string.Empty;
		
		while(reader.Read())
		{
			if(reader.TokenType == JsonToken.StartArray)
			{
				while(reader.Read())
				{
					if(reader.TokenType == JsonToken.StartObject)
					{
						ShopData temp = new ShopData();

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
								else if(propertyName.Equals("category")){ temp.category = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("count")){ temp.count = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("countBonus")){ temp.countBonus = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("packageId")){ temp.packageId = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("packageGroupid")){ temp.packageGroupid = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("itemCategory")){ temp.itemCategory = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("itemId")){ temp.itemId = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("firstBonus")){ temp.firstBonus = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("equiptable")){ temp.equiptable = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("equiptable2")){ temp.equiptable2 = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("cashPrice")){ temp.cashPrice = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("cashPriceSale")){ temp.cashPriceSale = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("gamecashPrice")){ temp.gamecashPrice = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("friendPrice")){ temp.friendPrice = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("coinPrice")){ temp.coinPrice = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("goldPrice")){ temp.goldPrice = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("itemCodePrice")){ temp.itemCodePrice = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("itemPrice")){ temp.itemPrice = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("tap")){ temp.tap = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("display")){ temp.display = System.Convert.ToString(reader.Value); }
								else if(propertyName.Equals("displayNum")){ temp.displayNum = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("sell")){ temp.sell = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("sale")){ temp.sale = System.Convert.ToSingle(reader.Value); }
								else if(propertyName.Equals("frame")){ temp.frame = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("iconTag")){ temp.iconTag = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("sellCountry")){ temp.sellCountry = System.Convert.ToInt32(reader.Value); }
								else if(propertyName.Equals("purchaselimittype")){ temp.purchaselimittype = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("purchasecountperlimit")){ temp.purchasecountperlimit = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("purchaselimithide")){ temp.purchaselimithide = System.Convert.ToByte(reader.Value); }
								else if(propertyName.Equals("name")){ temp.name = System.Convert.ToString(reader.Value); }
								else if(propertyName.Equals("desc")){ temp.desc = System.Convert.ToString(reader.Value); }
							}
						}
					}
				}
			}
		}

		// Replaces the rows even when no objects were read, which leaves an empty array.
		_data = tempList.ToArray();
	}
	
	/// <summary>
	/// Reports whether ES2.Exists finds the cache key, the same check both loaders make before
	/// reading.
	/// </summary>
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	/// <summary>
	/// Fixed key "ShopDataJapan" under Global.defaultDataPath. Saving, loading and the existence
	/// check all use it, whatever the language.
	/// </summary>
	string GetCacheFileName()
	{
		string tKey = "ShopDataJapan";
		tKey = string.Format("{0}/{1}",Global.defaultDataPath,tKey);
		return tKey;
	}
}
