/*
 * Holds the effect table as a ScriptableObject, loaded once from the datatable asset bundle, and
 * maps effect ids to prefab names and resource paths. An EffectId's numeric value is used directly
 * as the row index, so the table order must follow the enum. Static lookups by index or field
 * value read through the lazily loaded instance. The rows can also be saved to, and restored from,
 * an ES2 JSON cache.
 */
using UnityEngine;

public class ETCFXManager : ScriptableObject {
	
	//-----------------------------------------------------------------------
    // Members
    //-----------------------------------------------------------------------
    [SerializeField]
    ETCFX[] _data = new ETCFX[0];

    //-----------------------------------------------------------------------
    // Properties
    //-----------------------------------------------------------------------

	public static string GetEffectPrefabName(EffectId effectId) {
		// Null when the id's value falls outside the table.
		ETCFX data = ETCFXManager.GetDataAtIndex((int)effectId);
		return data != null ? data.prefab : null;
	}
	public static string GetEffectPrefabNameWithPath(EffectId effectId) {		
		string prefabName = GetEffectPrefabName(effectId);
		// A missing row and an empty prefab name both yield null instead of a path ending in a
		// slash. Example: with an EffectPath of "FX" and a prefab of "Hit", the result is
		// "FX/Hit".
		if (string.IsNullOrEmpty(prefabName)) return null;
		return string.Format("{0}/{1}", EffectManager.EffectPath, prefabName); 
	}

    public ETCFX[] data 
    {
        get 
        {
            return this._data;
        }
    }
	
	static ETCFXManager _instance = null;
    public static ETCFXManager instance
    {
        get
        {
            return ETCFXManager.LoadInstance();
        }
    }
    static ETCFXManager LoadInstance()
    {
        if (_instance == null)
        {
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "etcfx", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ETCFXManager>(assetPath, "etcfx", false, false);
        }

        return _instance;
    }
    
    //-----------------------------------------------------------------------
    // Functions
    //-----------------------------------------------------------------------
    
    public static ETCFX GetDataAtIndex(int index)
    {
        // Negative or too-large indices give null.
        if ((index >= 0) && (index < ETCFXManager.instance.data.Length))
            return ETCFXManager.instance.data[index];
        
        return null;
    }
    
    public static ETCFX GetDataWithValue(int fieldNo, object value)
    {
        foreach (ETCFX d in ETCFXManager.instance.data)
        {
            object target = d.GetValueAtIndex(fieldNo);
            
            // Matching uses ToString output, and the first matching row is returned.
            if (target.ToString() == value.ToString())
                return d;
        }
        
        return null;
    }
    
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        ETCFX[] array = ETCFXManager.instance.data;
        
        for (int index = 0; index < array.Length; ++index)
        {
            // Null slots are skipped; -1 signals no match.
            if (array[index] == null) continue;

            object target = array[index].GetValueAtIndex(fieldNo);
            
            if (target.ToString() == value.ToString())
                return index;
        }
        
        return -1;
    }
    
    public void SaveDataCache()
    {
        string value = UtilFunc.JsonSerialize(this._data);
        string key = GetCacheFileName();
        
        ES2.Save(value, key);
    }
    
    public void LoadDataCache()
    {
        string key = GetCacheFileName();
        
        if (!ES2.Exists(key))
            return;
        
        string value = ES2.Load<string>(key);
        
        // Overwrites the bundle-loaded rows only when the cache key exists.
        this._data = UtilFunc.JsonDeserialize<ETCFX[]>(value);
    }
    
    public bool IsHaveDataCache()
    {
        string key = GetCacheFileName();
        
        return (ES2.Exists(key));
    }
    
    string GetCacheFileName()
    {
        string filename = "ETCFXJapan";
        
        return filename;
    }
}
