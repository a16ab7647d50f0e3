/*
 * Holds the line table for the current game language as a ScriptableObject and can regroup its
 * rows by stage and line bundle for lookup by stage number. The instance loads lazily from the
 * datatable asset bundle and falls back to the Korean file. On each language update event it drops
 * itself, unloads unused assets and loads the table for the new language. UpdateGroupLineData must
 * run before the stage methods, which read the grouped dictionary it builds. That dictionary
 * belongs to one instance, so a reloaded instance needs its own call. Row lookups by id, index or
 * field value scan the flat rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;


public class LineDataManager : ScriptableObject {
	
	//-----------------------------------------------------------------------
    // Members
    //-----------------------------------------------------------------------
    [SerializeField] Dictionary<string, LineData[][]> stageGroupDic;

	public string[] StageName()
	{
		// Keys come out in the dictionary's enumeration order, which findstageusingIdx also uses
		// to pick its idx-th key.
		string[] array = new string[stageGroupDic.Count];
		int count = 0;
		foreach( string key in stageGroupDic.Keys)
	    {
			array[count] = key;
			count++;
		}
		return array;
	}
	public string findstageusingIdx(int idx)
	{
		// Returns an empty string when idx is not below the stage count.
		int count = 0;
		foreach( string key in stageGroupDic.Keys)
	    {
	        if(count == idx)
		       	return key;

			count++;
		}
		return string.Empty;
	}

	public LineData[][] getGroupData(string stageno)
	{
		if(stageGroupDic.ContainsKey(stageno) )
		{
			var data = stageGroupDic[stageno];
			return data;
		}
		return null;
	}
	
	public LineData[] getlinedata( string stageno, int iGroup)
	{
		if(stageGroupDic.ContainsKey(stageno))
		{
			var data = stageGroupDic[stageno];
			LineData[] dest = null;
			// The loop ends holding data[iGroup] when iGroup is below the group count, and null
			// when it is not.
			for(int i=0; i< data.Length;++i)
			{
				if(i < iGroup) continue;
                dest =data[iGroup] ;
			}
			return dest;
		}

		return null;
	}
    //-----------------------------------------------------------------------
    // Properties
    //-----------------------------------------------------------------------
    [SerializeField]
    LineData[] _data = new LineData[0];

	/// <summary>
	/// Rebuilds only when there is no dictionary yet or isUpdateGroup is true, and returns whether
	/// it rebuilt. Rows are read from the shared instance, not from this object, and are grouped by
	/// runs: a change of stargeNo from the previous row starts a new stage, and a change of
	/// lineBundle starts a new group within it. Example: rows (A,1), (A,1), (A,2), (B,1) give stage
	/// A with groups [r0, r1] and [r2], and stage B with [r3].
	/// </summary>
	public bool UpdateGroupLineData(bool isUpdateGroup = false)
	{
		if( stageGroupDic == null || isUpdateGroup)
		{
			var keylist =new List<string>();
			var allBundleGroup = new List< List<List<LineData>> >();
			List<List<LineData>> stageGroup = null;
			List<LineData> groupOfLine = null;
			int lastbundle = -1;
			string lastStargeNo = String.Empty;
			for (int i = 0; i < _instance.data.Length; i ++)
			{				
				if(!lastStargeNo.Equals(_instance.data[i].stargeNo) )
				{
					lastStargeNo = _instance.data[i].stargeNo;
					stageGroup = new List<List<LineData>>();
					lastbundle = -1;
					allBundleGroup.Add(stageGroup);
					keylist.Add(lastStargeNo);
				}
				if (_instance.data[i].lineBundle != lastbundle)
				{
					lastbundle = _instance.data[i].lineBundle;
					groupOfLine = new List<LineData>();
					stageGroup.Add(groupOfLine);
				}

				groupOfLine.Add(_instance.data[i]);				
			}

			LineData[][][] lineset = new LineData[allBundleGroup.Count][][];

			if( stageGroupDic != null)
			{
				stageGroupDic.Clear();
			}

			stageGroupDic = new Dictionary<string, LineData[][]>();
			
			for( int i=0; i<allBundleGroup.Count; ++i)
			{
				lineset[i] = new LineData[ allBundleGroup[i].Count][];

				for(int j=0; j< allBundleGroup[i].Count; ++j)
				{
					lineset[i][j] = allBundleGroup[i][j].ToArray();
				}

				// A stage number whose rows are not contiguous produces a second run; only the
				// first run is kept.
				if(!stageGroupDic.ContainsKey( keylist[i] ) )
				{
					stageGroupDic.Add( keylist[i], lineset[i] );
				}
			}

			allBundleGroup.Clear();
			allBundleGroup = null;
			return true;
		}
		return false;
	}

    public LineData[] data 
    {
        get 
        {
            return this._data;
        }
    }
	

	static LineDataManager _instance = null;
    public static LineDataManager instance
    {
        get
        {
            return LineDataManager.LoadInstance();
        }
    }
    static LineDataManager LoadInstance()
    {
        if (_instance == null)
        {
			// If the load for the configured language returns null, it retries with the Korean
			// table, whose file name has no language suffix.
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if ( _instance == null ) _instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			// Subscribing here lets OnUnload reload the table when the language changes.
			if ( _instance != null ) EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
        }

        return _instance;
    }
	static LineDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		string fileName = language == VALRITOLanguage.Korean ? "linedata" : string.Format("{0}{1}", "linedata", language.ToString());
		string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName, false);
		return ResourceManager.LoadResourceFromAssetBundle<LineDataManager>(assetPath, fileName, false, false);
	}
    
    //-----------------------------------------------------------------------
    // Functions
    //-----------------------------------------------------------------------
    
    public static LineData GetData(int id)
    {
        foreach (LineData d in LineDataManager.instance.data)
        {
            // The first row with a matching lineId wins; null when none matches.
            if (d.lineId == id) return d;
        }

        return null;
    }

    public static LineData GetDataAtIndex(int index)
    {
        if ((index >= 0) && (index < LineDataManager.instance.data.Length))
            return LineDataManager.instance.data[index];

        return null;
    }
    
    public static LineData GetDataWithValue(int fieldNo, object value)
    {
        foreach (LineData d in LineDataManager.instance.data)
        {
            object target = d.GetValueAtIndex(fieldNo);
            
            if (target.ToString() == value.ToString())
                return d;
        }
        
        return null;
    }
    
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        LineData[] array = LineDataManager.instance.data;
        
        for (int index = 0; index < array.Length; ++index)
        {
            // Null slots are skipped; -1 means no row matched.
            if (array[index] == null) continue;

            object target = array[index].GetValueAtIndex(fieldNo);
            
            if (target.ToString() == value.ToString())
                return index;
        }

        return -1;
    }

	void OnUnload()
	{
        if (_instance != null) {
            // Unsubscribing before the instance is dropped stops the old object from handling
            // later events. LoadInstance then subscribes the new one.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
        }
		LoadInstance();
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
        
        this._data = UtilFunc.JsonDeserialize<LineData[]>(value);
    }
    
    public bool IsHaveDataCache()
    {
        string key = GetCacheFileName();
        
        return (ES2.Exists(key));
    }
    
    string GetCacheFileName()
    {
        string filename = "LineDataJapan";
        
        return filename;
    }
}
