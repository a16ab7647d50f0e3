/*
 * Serves item rows for the current language and maps equipment categories and grades to specific
 * items. GetSmeltItem and GetOptionChagenStoneItem scan every item, ask GameRule to classify its
 * itemid, and return the first item whose classification equals the wanted code. The three grade
 * switches return fixed item ids. The instance loads lazily from a language bundle with a Korean
 * fallback and reloads itself through OnUnload when the language changes. The cache methods save
 * _data to ES2 as JSON and restore it from there.
 */
using UnityEngine;

public class ItemManager : ScriptableObject
{
	[SerializeField] Item[] _data = new Item[0];

	public static Item GetSmeltItem(EquipCategory equipCategory, int grade)
	{
		// The smelt code packs category and grade as category*10+grade, so category 2 with grade 3
		// gives 23.
		int type = (int)equipCategory * 10 + grade;
		foreach (Item table in instance.data) {
			SmeltMaterialType data = GameRule.instance.GetSmeltType(table.itemid);
			// The smelt type is compared through its byte value, so codes above 255 cannot match
			// any item.
			if ((byte)data == type)
				return table;
		}
		return null;
	}
    
	public static Item GetOptionChagenStoneItem(int grade)
	{
		foreach (Item table in instance.data) {
			OptionChangeStoneType data = GameRule.instance.GetOptionChangeStoneType(table.itemid);
			// Returns the first item whose stone-type value equals grade.
			if ((byte)data == grade)
				return table;
		}
		return null;
	}
    
	public static Item GetItem(int itemID)
	{
		foreach (Item table in instance.data) {
			if (table.itemid == itemID)
				return table;
		}
		return null;
	}
    
	public int GetDivertItemID(int equipGrade)
	{
		// Grades 1 to 5 map to fixed item ids; any other grade, including 0, returns -1.
		switch (equipGrade) {
		case 1:
			return 1179649;
		case 2:
			return 1179650;
		case 3:
			return 1179651;
		case 4:
			return 1179652;
		case 5:
			return 1179653;
		}
		return -1;
	}
    
	public int GetAlchemyItemID(int equipGrade)
	{
		switch (equipGrade) {
		case 1:
			return 1114113;
		case 2:
			return 1114114;
		case 3:
			return 1114115;
		case 4:
			return 1114116;
		case 5:
			return 1114117;
		}
		return -1;
	}
    
	public int GetTranscendItemID(int equipGrade)
	{
		// Unlike the divert and alchemy maps, this one gives grade 0 its own id; grades outside 0
		// to 5 return -1.
		switch (equipGrade) {
		case 0:
			return 1245184;
		case 1:
			return 1245185;
		case 2:
			return 1245186;
		case 3:
			return 1245187;
		case 4:
			return 1245188;
		case 5:
			return 1245189;
		}
		return -1;
	}
    
	public Item[] data
	{
		get
		{
			return _data;
		}
	}

	#region Singleton
	static ItemManager _instance;

	public static ItemManager instance
	{
		get
		{
            return LoadInstance();
		}
	}

	static ItemManager LoadInstance()
	{
        if (_instance == null)
        {
            // The configured language is tried first; if that load returns null, the Korean table
            // is loaded instead.
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if(_instance == null)
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
        
            if (_instance != null)
			    EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
        }
		return _instance;
	}
    
    
    static ItemManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
        // Korean uses the bare name "item"; other languages append the enum name unchanged.
        string fileName = language == VALRITOLanguage.Korean ? "item" : "item" + language.ToString();
        string fullPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName, false);
        return ResourceManager.LoadResourceFromAssetBundle<ItemManager>(fullPath, fileName, false, false);
	}
	#endregion

	#region Singleton Load Method
    public static Item GetDataAtIndex(int index)
	{
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
	}

	public static Item GetDataWithValue(int fieldNo, object value)
	{
		foreach (Item a in instance.data) {
			object reValue = a.GetValueAtIndex(fieldNo);
			if (reValue.ToString() == value.ToString())
				return a;
		}
		
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
        Item[] orgTables = instance.data;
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

	void OnUnload()
	{
		if (_instance != null)
		{
			// Unsubscribing before the reload keeps the handler from being registered twice once
			// LoadInstance subscribes the new instance.
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		// Reloads at once with the new language setting.
		LoadInstance();
	}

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

        string jsonText = ES2.Load<string>(filename);
        // 로드
        _data = UtilFunc.JsonDeserialize<Item[]>(jsonText);
    }

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}

	string GetCacheFileName()
	{
        string filename = "ItemJapan";
        return filename;
	}
	#endregion
}
