/*
 * Holds the player's owned heroes in one shared instance, and can swap in a per-lord list while
 * another lord is visited. `_items` points either at the own list or at one visited lord's cache,
 * and every lookup, add and remove goes through it, so the last `SetVisitMode` call decides which
 * list is touched. `AddItem` skips hidden heroes, attaches matching costumes, records the hero's
 * id in two saved comma lists of new heroes, and refreshes the hero window. `MakeNewOptainList`
 * later reads one of those saved lists back into memory for `IsContainNewOptain`. `Clear` returns
 * everything to the own list and default settings.
 */
using UnityEngine;

using System.Collections.Generic;

public class InventoryCreatureManager
{
	// singleton
	private static readonly InventoryCreatureManager _instance = new InventoryCreatureManager();
	
	private List<InventoryCreatureData> _creatureItems = new List<InventoryCreatureData>();	
	/// <summary>
	/// Points at `_creatureItems` or at one visited lord's cache list; the properties and methods
	/// below read and change whichever list it holds.
	/// </summary>
	private List<InventoryCreatureData> _items;

    /// <summary>
    /// Per-lord lists kept across visits and keyed by lord id; `SetVisitMode` empties the whole
    /// dictionary once it holds 50 lords.
    /// </summary>
    private Dictionary<long, List<InventoryCreatureData>> visitModeItems = new Dictionary<long, List<InventoryCreatureData>>();

	private bool _updateDynamicPotentialData;

	public InventoryCreatureSortType sortType = InventoryCreatureSortType.Level;	

    /// <summary>
    /// Save keys of two comma-separated lists of newly obtained hero ids, one for the sub-scene
    /// hero list and one for the hero inventory.
    /// </summary>
    private string SubSceneNewCreatureDataTag = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetSubSceneHero");
    private string HeroInventoryNewCreatureDataTag = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetHero");

    private List<long> listSelectedItems = new List<long>();

    /// <summary>
    /// -1 means no limit has been set; `isCaneSelect` then returns false, because a count of zero
    /// is not below -1.
    /// </summary>
    public int selectMaxCount = -1;

    /// <summary>
    /// Hero data ids parsed from one saved list by `MakeNewOptainList` and queried by
    /// `IsContainNewOptain`.
    /// </summary>
    private List<int> newOptainItems = new List<int>();


	private	InventoryCreatureManager()
	{
		_items = _creatureItems;
	}


	public List<InventoryCreatureData> creatureItems
	{
		get
		{
			return _creatureItems;
		}
	}


	public List<InventoryCreatureData> items
	{
		get
		{
			return _items;
		}
	}


	public int maxCount
	{
		get
		{
			return CreatureKindManager.instance.maxCount;
		}
	}


	public int count
	{
		get
		{
			return items.Count;
		}
	}


	public int selectCount
	{
		get
		{
			return listSelectedItems.Count;
		}
	}

    public bool isCaneSelect()
    {
        // Example: with `selectMaxCount` 3, two selected gives true and three gives false.
        return (selectCount < selectMaxCount) ? true : false;
    }


	public bool updateDynamicPotentialData
	{
		get
		{
			return _updateDynamicPotentialData;
		}
		set
		{
			_updateDynamicPotentialData = value;
		}
	}


	public static InventoryCreatureManager instance
	{
		get
		{
			return _instance;
		}
	}


    public bool currentIsVisitModeCreature
    {
        get;
        private set;
    }


	public void Clear()
	{
		// Resets to the own list, the Level sort and no selection limit; visit caches and
		// new-obtain ids are dropped, while the saved lists on disk are left as they are.
		_creatureItems.Clear();
        visitModeItems.Clear();

        newOptainItems.Clear();
        listSelectedItems.Clear();

		_items = _creatureItems;
		sortType = InventoryCreatureSortType.Level;
        selectMaxCount = -1;

		updateDynamicPotentialData = false;
	}


	/// <summary>
	/// Adds without the costume linking, saved new-hero entries or window refresh that `AddItem`
	/// does; heroes whose hide row has `herolist` 1 are skipped.
	/// </summary>
	public void AddOwnedCreature( InventoryCreatureData item)
	{
		if ( item == null)
			return;
		
		
		CreatureHideTable creautureHide = CreatureHideTableManager.GetDataWithValue( 0, item.dataId);
		if( creautureHide != null && creautureHide.herolist == 1) 
			return;

		items.Add( item);
	}


	public void AddItem( InventoryCreatureData item)
	{
		if ( item == null)
			return;

		CreatureHideTable creautureHide = CreatureHideTableManager.GetDataWithValue( 0, item.dataId);
		if( creautureHide != null && creautureHide.herolist == 1) 
			return;

		// Every held costume whose `creatureId` equals the hero's data id is attached before the
		// hero enters the list.
		foreach(InventoryCostumeData costumeTempData in InventoryCostumeManager.instance.items)
		{
			if (item.dataId == costumeTempData.data.creatureId)
			{
				item.AddRetentionCostumes(costumeTempData);	
			}
		}		
		items.Add( item);

        SaveNewCreatureOptain(item.dataId);

        // 영웅 인벤토리에 업데이트
        {
            InventoryCreatureGUI obj = GUIManager.instance.GetWindow(WindowType.InventoryCreature) as InventoryCreatureGUI;
            if (obj != null)
            {
                obj.InitForceByDataTable();
            }
        }

		InventoryCostumeManager.instance.UpdateGUIList();
	}


	public void UpdateItem( long instancId, CreatureInfo info)
	{
		// Expects the id to be in the current list; `GetItem` returns null otherwise.
		InventoryCreatureData inventoryCreature = GetItem( instancId);
		inventoryCreature.CopyData( info);
	}


	public InventoryCreatureData GetItem( long instanceId)
	{
		// Invalid ids return null without scanning.
		if ( Global.IsInvalidValue( instanceId))
			return null;


		for ( int i = 0; i < items.Count; i++)
		{
			if ( items[ i].instanceId == instanceId)
				return items[ i];
		}

		return null;
	}


	public InventoryCreatureData GetItem( int index)
	{
		// An index at or past the end gives null.
		if ( index < items.Count)
			return items[ index];

		return null;
	}


	public InventoryCreatureData GetItemAsSameCreature( int id)
	{
		foreach ( InventoryCreatureData item in items)
		{
			if ( GameRule.IsSameCreature( id, item.id))
				return item;
		}


		return null;
	}


	public InventoryCreatureData GetItemAsSameCreature( List<int> idList)
	{
		// Tries the ids in list order and returns the first owned match, so earlier ids take
		// priority.
		for ( int i = 0; i < idList.Count; i++)
		{
			int id = idList[ i];

			InventoryCreatureData item = GetItemAsSameCreature( id);
			if ( item != null)
				return item;
		}


		return null;
	}


	public void GetItemAsJopType( JobType jopType, List<InventoryCreatureData> creatureList, bool listClear = true)
	{
		if ( creatureList == null)
		{
			Debug.LogError( "InventoryCreatureManager.GetItemAsJopType() ERROR! creatureList == null");
			return;
		}


		// With `listClear` false, matches are appended to what the list already holds, so several
		// job types can be gathered into one list.
		if ( listClear)
			creatureList.Clear();


		foreach ( InventoryCreatureData item in items)
		{
			if ( item.jobType == jopType)
				creatureList.Add( item);
		}
	}


	public int GetIndex( long instanceId)
	{
		// Only -1 is rejected up front; other ids not in the list also end with
		// `Global.INVALID_VALUE` after the scan.
		if ( instanceId == -1L)
			return Global.INVALID_VALUE;

		for ( int i = 0; i < items.Count; i++)
		{
			if ( items[ i].instanceId == instanceId)
				return i;
		}

		return Global.INVALID_VALUE;
	}

    public bool HasItem( long instanceId)
	{
		return GetItem( instanceId) == null ? false : true;
	}


	public void RemoveItemAt( int index)
	{
		if ( index < 0 || index >= items.Count)
			return;

		items.RemoveAt( index);
	}


	public InventoryCreatureData RemoveItem( long instanceId)
	{
		InventoryCreatureData item = GetItem( instanceId);

		if ( item == null )
			return item;

		// Equipment slots 0 to 14 of the hero are removed from the equipment inventory before the
		// hero itself is removed.
		for ( int i = 0; i < 15; i++)
		{
			InventoryEquipmentManager.instance.RemoveItem( item.GetEquipment( i));
		}

		items.Remove( item);

		return item;
	}


	// 사도 영웅 변신 모드일때 변경해 줘야 하는 정보가 있어서 변경 하는 함수
	public void SetVisitMode(bool visitMode, long lordID = -1) 
	{
        currentIsVisitModeCreature = visitMode;

		if ( visitMode)
		{
            List<InventoryCreatureData> cache = GetVisitCache(lordID);
            if (cache == null)
            {
                // Once 50 lords are cached, every cache is dropped before the new one is added.
                if (visitModeItems.Count >= 50 )
                    visitModeItems.Clear();

                cache = new List<InventoryCreatureData>();
                visitModeItems.Add(lordID, cache);
            }
			// A new list starts empty; heroes added while visit mode is on land in it through
			// `items`.
			_items = cache;
		}
		else
		{
			_items = _creatureItems;
		}
	}


    public List<InventoryCreatureData> GetVisitCache( long lordID)
    {
        List<InventoryCreatureData> inven = null;
        visitModeItems.TryGetValue( lordID, out inven);

        return inven;
    }


    public void ClearVisitCache( long lordID)
    {
        visitModeItems.Remove( lordID);
    }


    public void ClearAllVisitCache()
    {
        visitModeItems.Clear();
    }


    /// 모든 캐릭터중 전직할수 있는 제일높은등급
    public int GetHieghestGradeOfAllCharacter() 
    {
        // Scans the current list, own or visited; grade 5 returns at once, and an empty list
        // returns -1.
        if (instance.items == null)
            return -1;

        int maxGrade = -1;

        foreach (InventoryCreatureData item in instance.items)
        {
            if (item.grade >= maxGrade)
            {
                maxGrade = item.grade;
                if (maxGrade == 5)
                    return maxGrade;
            }
        }

        return maxGrade;
    }


    public void SaveNewCreatureOptain( int dataID)
    {
        // The id is stored as uppercase hex without a prefix, so 6699 becomes "1A2B".
        string appendData = dataID.ToString("X");

        string oldData = ES2.Exists(SubSceneNewCreatureDataTag) ? ES2.Load<string>(SubSceneNewCreatureDataTag) : string.Empty;
        string saveData = string.Empty;
        if (string.IsNullOrEmpty(oldData))
        {
            saveData = appendData;
        }
        else
        {
            // The new id goes first and the old entries follow in order, so "FF,10" becomes
            // "1A2B,FF,10"; an id already present is written again.
            string[] arr = oldData.Split(',');
            saveData = appendData;
            for( int i = 0; i < arr.Length; ++i )
            {
                saveData = string.Format( "{0},{1}", saveData, arr[i] );
            }
        }

        ES2.Save( saveData, SubSceneNewCreatureDataTag);


        // The hero-inventory list is built the same way but kept under its own key, so each view
        // reads its own copy.
        string oldDataH = ES2.Exists( HeroInventoryNewCreatureDataTag ) ? ES2.Load< string >( HeroInventoryNewCreatureDataTag ) : string.Empty;
        string saveDataH = string.Empty;
        if ( string.IsNullOrEmpty( oldDataH  ) )
        {
            saveDataH = appendData;
        }
        else
        {
            string[] arrH = oldDataH.Split( ',' );
            saveDataH = appendData;
            for ( int i = 0 ; i < arrH.Length ; ++i )
            {
                saveDataH = string.Format( "{0},{1}", saveDataH, arrH[i] );
            }
        }

        ES2.Save( saveDataH, HeroInventoryNewCreatureDataTag );

        EventGenerator.instance.UpdateMenuNotify( MenuNotifyType.ShowNewHero, true);
    }

    public void MakeNewOptainList(NewOptainCreatureTypes type)
    {
        string dataTag = string.Empty;

        if (type == NewOptainCreatureTypes.SubSceneHeroList)
        {
            dataTag = SubSceneNewCreatureDataTag;
        }
        else if (type == NewOptainCreatureTypes.HeroInventory)
        {
            dataTag = HeroInventoryNewCreatureDataTag;
        }

        // A type matching neither list returns before clearing, leaving the previous ids in place.
        if (string.IsNullOrEmpty(dataTag))
            return;

        newOptainItems.Clear();

        char[] splitSymbol = new char[]{','};

        string storedString = ES2.Exists(dataTag) ? ES2.Load<string>(dataTag) : string.Empty;
        // Empty entries are dropped, so a missing key yields an empty list.
        string[] stringArray = storedString.Split(splitSymbol,System.StringSplitOptions.RemoveEmptyEntries);

        for (int count = 0; count < stringArray.Length; ++count)
        {
            newOptainItems.Add ( DataFunc.ConvertHexU32( stringArray[count] ) );
        }
    }

    public bool IsContainNewOptain(int dataID)
    {
        return newOptainItems.Contains( dataID);
    }

    public int[] GetTeamCreatureIDs(TeamManager currentTeam)
    {
        int teamIndex = 0;
        // Filling follows inventory order, not team slot order, and stops when the array is full;
        // slots beyond the members found stay 0.
        int[] teamIDArray = new int[currentTeam.maxTeamMemberCount];
        for (int i = 0; i < items.Count; i++)
        {
            int idx = currentTeam.GetMemberIndex(currentTeam.playedTeamIndex, items[i].instanceId);
            if (Global.IsValidValue(idx))
            {
                teamIDArray[teamIndex++] = items[i].dataId;
                if (teamIDArray.Length == teamIndex)
                    break;
            }
        }
        return teamIDArray;
    }
}
