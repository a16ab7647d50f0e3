/*
 * Holds the cooperation grade table as a ScriptableObject, read once from the datatable asset
 * bundle, and serves rows by index or by field value through static methods. The instance property
 * loads the table on first use and reuses the stored object afterwards. GetOffenseFactor turns a
 * grade into an attack coefficient and adds the caster's lord bonus when there is one. The table
 * can also be written to, and read back from, an ES2 JSON cache under a fixed key.
 */
using UnityEngine;

public class CooperationGradeManager : ScriptableObject {
	
	//-----------------------------------------------------------------------
    // Members
    //-----------------------------------------------------------------------
    [SerializeField]
    CooperationGrade[] _data = new CooperationGrade[0];

	/// <summary>
	/// Expects cooperativeGrade to index an existing row, because the row is used without a null
	/// check. Example: a grade attack of 1.1 plus a lord bonus of 0.05 gives 1.15; with no lord
	/// data the result stays 1.1.
	/// </summary>
	public static float GetOffenseFactor( Character caster, byte cooperativeGrade)
	{
		CooperationGrade data = CooperationGradeManager.GetDataAtIndex(cooperativeGrade);
		float coefficient = data.cooperationGradeAttack;
		LordData lordData = GameRule.instance.GetProperLordData(caster.data);
		if ( lordData != null ) {
			coefficient += lordData.lordMasteryPower.coOpGradeAttackLordBonus;
		}
		return coefficient;
	}
    //-----------------------------------------------------------------------
    // Properties
    //-----------------------------------------------------------------------
    public CooperationGrade[] data 
    {
        get 
        {
            return this._data;
        }
    }
	
	static CooperationGradeManager _instance = null;
    public static CooperationGradeManager instance
    {
        get
        {
            return CooperationGradeManager.LoadInstance();
        }
    }
    static CooperationGradeManager LoadInstance()
    {
        if (_instance == null)
        {
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "cooperationgrade", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<CooperationGradeManager>(assetPath, "cooperationgrade", false, false);
        }

        return _instance;
    }
    
    //-----------------------------------------------------------------------
    // Functions
    //-----------------------------------------------------------------------
    
    public static CooperationGrade GetDataAtIndex(int index)
    {
        // Out-of-range indices, negatives included, give null rather than throwing.
        if ((index >= 0) && (index < CooperationGradeManager.instance.data.Length))
            return CooperationGradeManager.instance.data[index];
        
        return null;
    }
    
    public static CooperationGrade GetDataWithValue(int fieldNo, object value)
    {
        foreach (CooperationGrade d in CooperationGradeManager.instance.data)
        {
            object target = d.GetValueAtIndex(fieldNo);
            
            // Values are compared by their string forms, so an int 3 matches a field holding the
            // string "3". The first matching row wins.
            if (target.ToString() == value.ToString())
                return d;
        }
        
        return null;
    }
    
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        CooperationGrade[] array = CooperationGradeManager.instance.data;
        
        for (int index = 0; index < array.Length; ++index)
        {
            // Empty slots are skipped here, and -1 means no row matched.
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
        
        // Replaces the table loaded from the asset bundle with the cached rows. Nothing changes
        // when no cache entry exists.
        this._data = UtilFunc.JsonDeserialize<CooperationGrade[]>(value);
    }
    
    public bool IsHaveDataCache()
    {
        string key = GetCacheFileName();
        
        return (ES2.Exists(key));
    }
    
    string GetCacheFileName()
    {
        string filename = "CooperationGradeJapan";
        
        return filename;
    }
}
