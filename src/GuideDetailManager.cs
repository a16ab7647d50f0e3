using UnityEngine;
using System.Collections.Generic;
using CsvHelper;

public class GuideDetailManager : ScriptableObject 
{
    private static GuideDetailManager _instance;

    [SerializeField]
    private GuideDetail[] _data = new GuideDetail[0];        // Do not edit! This is updated automatically by CSVScriptableObjectGanerator

    public void GetDataList(int elementId, List<GuideDetail> listItem)
    {
        for ( int ii = 0; ii < data.Length; ii++ )
        {
            if ( data[ii].titleId == elementId )
                listItem.Add( data[ii] );
        }
    }

    public GuideDetail[] data { get { return _data; } }
    public static GuideDetailManager instance { get { return LoadInstance(); } }

    static GuideDetailManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "guidedetail");
            _instance = ResourceManager.LoadResourceFromAssetBundle<GuideDetailManager>(assetPath, "guidedetail");
        }
        return _instance;
    }

    /// <summary>
    /// Returns a GuideDetail data exists in game. Returns null if element does not exist.
    /// </summary>
    /// <param name="id">data id</param>
    /// <returns></returns>
    public static GuideDetail GetData(int id)
    {
        foreach (GuideDetail data in instance.data)
        {
            if (data.titleId == id)
                return data;
        }
        return null;
    }

    public static GuideDetail GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }

    public static GuideDetail GetDataWithValue(int fieldNo, object value)
    {
        foreach (GuideDetail element in instance.data)
        {
            object fieldValue = element.GetValueAtIndex(fieldNo);
            if (fieldValue.ToString() == value.ToString())
            {
                return element;
            }
        }
        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        GuideDetail[] data = instance.data;
        for (int i = 0; i < data.Length; ++i)
        {
            if (data[i] == null) continue;
            object fieldValue = data[i].GetValueAtIndex(fieldNo);
            if (fieldValue.ToString() == value.ToString())
            {
                return i;
            }
        }
        return -1;
    }

    public void SaveDataCache()
    {
        string serializedObjectStr = UtilFunc.JsonSerialize(_data);
        string cacheFileName = GetCacheFileName();

        // save with ES2
        ES2.Save<string>(serializedObjectStr, cacheFileName);
    }

    public void LoadDataCache()
    {
        string cacheFileName = GetCacheFileName();

        if (!ES2.Exists(cacheFileName))
            return;

        string serializedObjectStr = ES2.Load<string>(cacheFileName);

        _data = UtilFunc.JsonDeserialize<GuideDetail[]>(serializedObjectStr);
    }

    public bool IsHaveDataCache()
    {
        string cacheFileName = GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }

    string GetCacheFileName()
    {
        string cacheFileName = "GuideDetailJapan";
        return cacheFileName;
    }
}
