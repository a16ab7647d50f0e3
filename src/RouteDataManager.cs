/*
 * Holds route rows that tie dungeons to regions, loaded once from the "routedata" asset bundle.
 * GetRoutesInRegion filters the routes of a region through DungeonDataManager, dropping hidden and
 * sub-stage dungeons by default. Two instance members cache single rows after their first
 * successful lookup. The rest are the shared lookup and JSON cache helpers.
 */
using UnityEngine;
using System.Collections.Generic;

public class RouteDataManager : ScriptableObject
{
    [SerializeField]
    private RouteData[] _data = new RouteData[0];

    /// <summary>
    /// This field is private without SerializeField, so Unity does not store it with the asset. It
    /// holds the result of GetFirstCooCooDungeonData once found.
    /// </summary>
    private RouteData firstCooCooDungeonData;

    public RouteData[] data { get { return _data; } }

    private static RouteDataManager _instance = null;
    public static RouteDataManager instance { get { return LoadInstance(); } }
    
    /// <summary>
    /// Filters apply in order: routes whose dungeon has no DungeonData row, then Hide dungeons,
    /// then SwitchSubStage dungeons, and finally the region check. The list keeps table order.
    /// </summary>
    public static List<RouteData> GetRoutesInRegion(int regionId, bool isSkipHidedDungeon = true, bool isSkipInfinitySubStage = true)
    {
        List<RouteData> list = new List<RouteData>();
        for (int i = 0; i < instance.data.Length; ++i)
        {
            RouteData routeData = instance.data[i];

            // Each route triggers a dungeon lookup, and this happens before the region check, so
            // routes outside the region are looked up too.
            DungeonData dugneonData = DungeonDataManager.GetData(routeData.dgId);
            if (dugneonData == null)
            {
                continue;
            }

            if (isSkipHidedDungeon && (DungeonType)dugneonData.dgType == DungeonType.Hide)
            {
                continue;
            }

            if (isSkipInfinitySubStage)
            {
                if ((DungeonType)dugneonData.dgType == DungeonType.SwitchSubStage)
                {
                    continue;
                }
            }

            if (regionId == routeData.regionId)
            {
                list.Add(routeData);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the first route whose dgId equals dungeonId, or null.
    /// </summary>
    public static RouteData GetRouteAtDungeonId(int dungeonId)
    {
        for (int i = 0; i < instance.data.Length; ++i)
        {
            RouteData routeData = instance.data[i];
            if (routeData.dgId == dungeonId)
            {
                return routeData;
            }
        }
        return null;
    }

    /// <summary>
    /// The scan reads the static singleton's rows but caches into this object's field. The target
    /// is the route with routeId 1 in GameDefs.CoocooRegionID[0]. If no such route exists, the
    /// field stays null and the scan repeats on every call.
    /// </summary>
    public RouteData GetFirstCooCooDungeonData()
    {
        if (firstCooCooDungeonData != null)
        {
            return firstCooCooDungeonData;
        }

        RouteData[] array = instance.data;
        for (int i = 0; i < array.Length; ++i)
        {
            RouteData routeData = array[i];
            if (routeData.regionId != GameDefs.CoocooRegionID[0])
            {
                continue;
            }

            if (routeData.routeId != 1)
            {
                continue;
            }

            firstCooCooDungeonData = routeData;
            break;
        }

        return firstCooCooDungeonData;
    }

    /// <summary>
    /// Cached row for dgId 1081696, found by text match. A null result is not cached, so the lookup
    /// repeats until a match exists.
    /// </summary>
    RouteData _preHideHighHumandRouteData;
    public RouteData preHideHighHumandRouteData
    {
        get
        {
            if (_preHideHighHumandRouteData == null)
            {
                _preHideHighHumandRouteData = GetDataWithValue((int)RouteField.dgId, 1081696);
            }
            return _preHideHighHumandRouteData;
        }
    }

    private static RouteDataManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "routedata");
            _instance = ResourceManager.LoadResourceFromAssetBundle<RouteDataManager>(assetBundlePath, "routedata");
        }
        return _instance;
    }

    /// <summary>
    /// Matches regionId, not a route id, so it returns the first route listed for that region.
    /// </summary>
    public static RouteData GetData(int id)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            RouteData data = instance.data[i];
            if (data.regionId == id)
            {
                return data;
            }
        }
        return null;
    }


    public static RouteData GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            RouteData data = instance.data[index];
            return data;
        }
        return null;
    }

    /// <summary>
    /// Compares the chosen field and the value as ToString text, and the first match wins.
    /// </summary>
    public static RouteData GetDataWithValue(int fieldNo, object value)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            RouteData data = instance.data[i];
            object data_value = data.GetValueAtIndex(fieldNo);
            if (data_value.ToString() == value.ToString())
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Null rows are skipped, and the result is -1 when nothing matches.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        RouteData[] array = instance.data;
        for (int i = 0; i < array.Length; i++)
        {
            RouteData data = array[i];
            if (data == null)
            {
                continue;
            }
            object data_value = data.GetValueAtIndex(fieldNo);
            if (data_value.ToString() == value.ToString())
            {
                return i;
            }
        }
        return -1;
    }

    public void SaveDataCache()
    {
        string jsonStr = UtilFunc.JsonSerialize(_data);

        string fileName = GetCacheFileName();

        ES2.Save(jsonStr, fileName);
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (!ES2.Exists(fileName))
        {
            return;
        }
        string jsonStr = ES2.Load<string>(fileName);
        // When the cache file exists, its contents replace the whole array.
        _data = UtilFunc.JsonDeserialize<RouteData[]>(jsonStr);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        // The cache name is fixed.
        string cacheName = "RouteDataJapan";

        return cacheName;
    }
}
