/*
 * Drives a popup with two recycling scroll lists: one lists the regions of a single region group
 * (daily dungeons, lost island or defense), the other lists the dungeons of the selected region.
 * UpdateDisplay rebuilds the region data in InitDataTable, opens the window, picks a region and
 * calls UpdateDungeonList. UpdateDungeonList sets DungeonManager's current region, and the dungeon
 * item callback reads its routes from there. Each item's events are hooked once, and choices
 * return through OnSelectRegion and OnSelectDungeon. While the popup is enabled, daily data and
 * clear count events from EventGenerator trigger refreshes.
 */
using UnityEngine;
using System.Collections.Generic;


public class DailyDungeonPopupGUI : WindowGUI
{
	[SerializeField]
	UIScrollView2 uiRegionListParent;
	[SerializeField]
	UIScrollView2 uiDungeonListParent;
	[SerializeField]
	UIButton uiInfoButton;
	[SerializeField]
	UIButton uiCloseButton;
	[SerializeField]
	UILabel uiPopupTitle;

	/// <summary>
	/// Created on the first info button press for daily dungeons; UpdateDisplay and OnDisable close
	/// it again.
	/// </summary>
	DailyDungeonInfoPopup infoPopup;

	RegionType		currentRegionType;
	/// <summary>
	/// Rebuilt by InitDataTable; the region scroll list's item index is an index into this list.
	/// </summary>
	List<RegionData> dailyRegionDataes = new List<RegionData>();

	/// <summary>
	/// Holds the largest dungeon count across regions, so the dungeon list pool fits any region.
	/// InitDataTable only raises it, and ClearDaily resets it to 0.
	/// </summary>
	int maxDungeonCount = -1;
	int maxRegionCount = -1;

	/// <summary>
	/// Items whose events are already hooked; checking membership keeps a recycled item from being
	/// subscribed twice.
	/// </summary>
	List<DailyDungeonRegionItem> dailyRegionItems = new List<DailyDungeonRegionItem>();
	List<DailyDungeonListItem> dailyListItems = new List<DailyDungeonListItem>();

	/// <summary>
	/// The selected and highlighted region; it survives reopening so the popup returns to the same
	/// region, and -1 means none yet.
	/// </summary>
	int openRegionID = -1;
	/// <summary>
	/// The last dungeon opened from this popup, used as the scroll focus the next time
	/// UpdateDisplay runs.
	/// </summary>
	int recentlyDungeon = -1;


	#region mono

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(OnCloseButtonPressed);
		UIEventListener.Get(uiInfoButton.gameObject).onClick += new UIEventListener.VoidDelegate(OnInfoButtonPressed);
	}

	protected override void OnEnable()
	{
		// Hooked on enable and unhooked on disable, so only an active popup reacts to data
		// changes.
		EventGenerator.instance.OnUpdateDailyData += new EventGenerator.DelegateUpdateDailyData(OnUpdateDailyData);
		EventGenerator.instance.OnDungeonEvent += new EventGenerator.DelegateDungeonEvent(OnDungeonEvent);
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnUpdateDailyData -= new EventGenerator.DelegateUpdateDailyData(OnUpdateDailyData);
			EventGenerator.instance.OnDungeonEvent -= new EventGenerator.DelegateDungeonEvent(OnDungeonEvent);
		}

		if (infoPopup != null)
		{
			infoPopup.CloseWindow();
		}
	}

	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
		if (uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= new UIEventListener.VoidDelegate(OnCloseButtonPressed);
		}

		if (uiInfoButton != null)
		{
			UIEventListener.Get(uiInfoButton.gameObject).onClick -= new UIEventListener.VoidDelegate(OnInfoButtonPressed);
		}
	}

	public override bool OpenWindow()
	{
		// The close handler is pushed onto the input controller's popup stack so that back input
		// closes the popup; CloseWindow removes it again.
		InputController.instance.PushPopup(OnCloseButtonPressed, false);
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		if (InputController.instance != null) {
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		}
		return base.CloseWindow();
	}
	#endregion

	public void UpdateDisplay(RegionType type,int forceOpenRegion = -1 )
	{
		if( infoPopup != null )
			infoPopup.CloseWindow();

		currentRegionType = type;
		// Other region types return here, but only after the info popup has been closed and
		// currentRegionType has already changed.
		if (currentRegionType != RegionType.DailyDungeon && currentRegionType != RegionType.LostIsland && currentRegionType != RegionType.Defense)
			return;

		switch (type)
		{
		case RegionType.DailyDungeon:
			uiPopupTitle.text = StringTableManager.GetString(MenuType.DailyDungeon);
			break;
		case RegionType.LostIsland:
			uiPopupTitle.text = StringTableManager.GetString(UIText.LostIslandTitle);
			break;
		case RegionType.InfinityDungeon:
			uiPopupTitle.text = StringTableManager.GetString(MenuType.InfinityDungeon);
			break;
		case RegionType.Defense:
			uiPopupTitle.text = StringTableManager.GetString(UIText.DefenseMode);
			break;
		}

		InitDataTable();

		// With no regions the window stays unopened, and for lost island the player gets a lock
		// message instead.
		if (dailyRegionDataes.Count == 0)
		{
			if (type == RegionType.LostIsland)
			{
				string messageText = StringTableManager.GetString(MenuLockType.LostIsland);
				AlarmManager.instance.AlarmClientMessage(messageText, null, false);
			}
			return;
		}
		

		this.OpenWindow();

		int selectRegionIndex = 0;
		// A valid forceOpenRegion replaces the remembered region before the search below.
		if( forceOpenRegion.IsValidValue() )
		{
			openRegionID = forceOpenRegion;
		}
		for(int i=0; i< dailyRegionDataes.Count; i++)
		{
			if( openRegionID == dailyRegionDataes[i].regionId )
			{
				selectRegionIndex = i;
				break;
			}
		}
		// If the remembered region is not found, the index stays 0 and the first region becomes
		// the open one. For example, openRegionID -1 with regions 101 and 102 gives index 0 and
		// openRegionID 101.
		if( selectRegionIndex == 0 )
		{
			openRegionID = dailyRegionDataes[selectRegionIndex].regionId;
		}
		
		// When ResetPosition returns false, the items are refreshed explicitly so they show the
		// freshly loaded data.
		bool isResetPosition = uiRegionListParent.ResetPosition();
		if( isResetPosition == false )
		{
			uiRegionListParent.UpdateItemCallback();		
		}
		uiRegionListParent.ScrollMoveFirstAtIndex( selectRegionIndex );
		UpdateDungeonList( dailyRegionDataes[selectRegionIndex].regionId, recentlyDungeon );
		
}

	void InitDataTable()
	{
        dailyRegionDataes.Clear();
		List<RegionData> dailyRegions = DungeonManager.instance.GetRegionAsRegionGroup(currentRegionType, true);

		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		uiRegionListParent.Init( dailyRegions.Count, UpdateRegionItemsAsDraggable, prefabs.dailyRegionItem.gameObject);
		// The scrollbar is shown only for more than three regions: four regions show it, three
		// hide it.
		if( dailyRegions.Count > 3 )
		{
			uiRegionListParent.verticalScrollBar.gameObject.SetActive(true);
		}
		else
		{
			uiRegionListParent.verticalScrollBar.gameObject.SetActive(false);
		}

		for(int i=0; i< dailyRegions.Count; i++)
		{
			dailyRegionDataes.Add( dailyRegions[i] );
			List<DungeonData> dungeons = DungeonManager.instance.GetDungeonsInRegion(dailyRegions[i].regionId);
			if( dungeons.Count > maxDungeonCount )
			{
				maxDungeonCount =  dungeons.Count;
			}
			dungeons.Clear();
		}
		dailyRegions.Clear();
		if( dailyRegionDataes.Count > maxRegionCount )
		{
			maxRegionCount = dailyRegionDataes.Count;
		}

		uiDungeonListParent.Init(maxDungeonCount, UpdateDungeonItemsAsDraggable, prefabs.dailyDungeonItem.gameObject);

	}

	/// <summary>
	/// Called by the region scroll list for each item it binds; an index past the end of the data
	/// hides the item.
	/// </summary>
	void UpdateRegionItemsAsDraggable( UIListItem item, int index )
	{
		if(item == null) return;
		DailyDungeonRegionItem element = item.Target.GetComponent<DailyDungeonRegionItem>();
		if( element == null) return;		

		if( dailyRegionDataes.Count <= index )
		{
			element.gameObject.SetActive(false);
			return;
		}

		RegionData data = dailyRegionDataes[index];
		UpdateRegionItemAtData( element, data );

		if( dailyRegionItems.Contains(element) == false )
		{
			element.OnSelectRegionEvent += new DailyDungeonRegionItem.OnSelectRegionHandler( OnSelectRegion);
			element.OnRegionCountRefillEvent += new DailyDungeonRegionItem.OnRegionCountRefillHandler( OnRegionCountRefill);
			dailyRegionItems.Add( element );
		}
	}

	/// <summary>
	/// Called for each dungeon item. Routes come from DungeonManager's current region, so
	/// SetCurrentRegion in UpdateDungeonList must run before the list refresh. Locked dungeons are
	/// shown Off and never marked new, and each dungeon is removed from the new-open list once it
	/// has been displayed.
	/// </summary>
	void UpdateDungeonItemsAsDraggable( UIListItem item, int index)
	{
		if(item == null) return;
		DailyDungeonListItem element = item.Target.GetComponent<DailyDungeonListItem>();
		if( element == null) return;

		RegionData region = DungeonManager.instance.curRegion;

		List<RouteData> routes = DungeonManager.instance.routeDatas;

		if( index.IsInvalidValue() || routes.Count <= index )
		{
			element.gameObject.SetActive(false);
			return;
		}

		DungeonData dungeon = DungeonDataManager.GetData(routes[index].dgId);
		if(dungeon == null)
		{
			element.gameObject.SetActive(false);
			return;
		}

		bool isEnable = GameRule.CheckDungeonClearOrRoute( dungeon.dgId );
		if( isEnable )
		{
			element.UpdateDisplay( dungeon, ButtonState.On );
			if( GameRule.isNewDungeon( (RegionType)region.regionType, dungeon.dgId ) )
			{
				element.ShowNew(true);
			}
			else
			{
				element.ShowNew(false);
			}
		}
		else
		{
			element.UpdateDisplay( dungeon, ButtonState.Off );
			element.ShowNew(false);
		}
		element.gameObject.SetActive(true);
		DungeonManager.instance.RemoveNewOpenDungeonList( dungeon.dgId );

		if( dailyListItems.Contains(element) == false )
		{
			element.OnSelectDungeonEvent += new DailyDungeonListItem.OnSelectDungeonHandler( OnSelectDungeon );
			dailyListItems.Add(element);
		}
	}

	/// <summary>
	/// The highlight follows openRegionID, so calling this again after a selection change moves it.
	/// </summary>
	void  UpdateRegionItemAtData( DailyDungeonRegionItem element, RegionData data )
	{
		if(element == null || data == null) return;
		element.UpdateDisplay( data );
		element.gameObject.SetActive(true);
		if(element.regionID == openRegionID )
		{
			element.Select(true);
		}
		else
		{
			element.Select(false);
		}

		if( GameRule.isNewRegion((RegionType)data.regionType, data.regionId)  )
		{
			element.ShowNew(true);
		}
		else
		{
			element.ShowNew(false);
		}
	}	

		
	/// <summary>
	/// Rebinds every hooked item using the data index it currently holds. This moves the selection
	/// highlight and refreshes counts without resetting the list.
	/// </summary>
	void UpdateRegionList()
	{
		for(int i=0; i<dailyRegionItems.Count; ++i)
		{
			int index = dailyRegionItems[i].ListItem.Index;

			if( dailyRegionDataes.Count <= index )
				continue;

			RegionData data = dailyRegionDataes[index];
			UpdateRegionItemAtData( dailyRegionItems[i], data );
		}
	}

	/// <summary>
	/// openRegionID and the current region are set before the region is checked. An unknown ID
	/// therefore still changes both but leaves the dungeon list untouched.
	/// </summary>
	void UpdateDungeonList(int regionID, int focusDungeonID = -1)
	{
		bool isValidRegion	= false;
		openRegionID = regionID;
		DungeonManager.instance.SetCurrentRegion(regionID);
		
		foreach(RegionData data in dailyRegionDataes)
		{
			if(data.regionId == regionID)
				isValidRegion = true;
		}

		if(isValidRegion == false)
			return;

		List<DungeonData> dungeons = DungeonManager.instance.GetDungeonsInRegion(regionID);
		int totalCount = dungeons.Count;
		
		uiDungeonListParent.UpdateTotalCount( totalCount );
		bool isResetPosition = uiDungeonListParent.ResetPosition();
		if( isResetPosition == false )
		{
			uiDungeonListParent.UpdateItemCallback();
		}

		List<RouteData> routes = DungeonManager.instance.routeDatas;
		int jumpIndex = -1;
		// The last route whose dungeon matches focusDungeonID becomes the scroll target.
		if(focusDungeonID.IsValidValue())
		{
			for(int i = 0; i < routes.Count; ++i)
			{
				DungeonData dungeon = DungeonDataManager.GetData(routes[i].dgId);
				if(dungeon == null)
					continue;
				
				if( dungeon.dgId == focusDungeonID)
				{
					jumpIndex = i;
				}
			}
		}

		// Without a focus match, daily dungeons scroll to the last cleared route. For routes A
		// cleared, B cleared and C not cleared, jumpIndex is 1.
		if( jumpIndex.IsInvalidValue() && currentRegionType == RegionType.DailyDungeon )
		{
			for(int i = 0; i < routes.Count; ++i)
			{
				DungeonData dungeon = DungeonDataManager.GetData(routes[i].dgId);
				if(dungeon == null)
					continue;

				if( DungeonManager.instance.isClearDungeon(dungeon.dgId, false ) )
				{
					jumpIndex = i;
				}
			}
		}

		if( jumpIndex.IsValidValue() )
		{
			uiDungeonListParent.ScrollMoveFirstAtIndex( jumpIndex );
		}		

		DungeonManager.instance.SaveNewDungeonCurrent();

	}

	/// <summary>
	/// Hides all hooked items and resets maxDungeonCount, so the next InitDataTable sizes the
	/// dungeon list from scratch.
	/// </summary>
	void ClearDaily()
	{
		maxDungeonCount = 0;
		dailyRegionDataes.Clear();

		for(int i=0; i < dailyRegionItems.Count; i++)
		{
			dailyRegionItems[i].gameObject.SetActive(false);
		}

		for(int i=0; i < dailyListItems.Count; i++)
		{
			dailyListItems[i].gameObject.SetActive(false);
		}
	}

	void ClearAndUpdate()
	{
		ClearDaily();		
		UpdateDisplay(currentRegionType);
	}

	void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
		// The current region is reset to -1 before closing, undoing the SetCurrentRegion call made
		// when a region's dungeons were listed.
		DungeonManager.instance.SetCurrentRegion(-1);
		CloseWindow();
	}

	void OnInfoButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
		if ( currentRegionType == RegionType.DailyDungeon ) 
		{
			if( infoPopup == null )
			{
				// The popup is created through a GUI event, then fetched from GUIManager and kept
				// for reuse.
				EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DailyDungeoninfoPopup);
				infoPopup = GUIManager.instance.GetWindow(WindowType.DailyDungeoninfoPopup) as DailyDungeonInfoPopup;
			}
			infoPopup.OpenWindow();
		}
		else if (currentRegionType == RegionType.LostIsland)
		{
			string message = StringTableManager.GetString(TipMessage.LostIsland);
			AlarmManager.instance.AlarmTipMessage(message);
		}
			
	}

	void OnSelectRegion(int regionId)
	{
		
		UpdateDungeonList(regionId);
		UpdateRegionList();
	}

	void OnRegionCountRefill(int regionId)
	{
		GameRule.instance.IsEnableEnterDungeonWithRegionClearCount(regionId,true);		
	}

	void OnSelectDungeon(int dungeonID)
	{
		// recentlyDungeon is remembered so that reopening the popup scrolls back to this dungeon.
		this.isOpened = false;		
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail( dungeonID );
		recentlyDungeon  = dungeonID;
	}
	
	void OnUpdateDailyData()
	{
		ClearAndUpdate();
	}

	void OnDungeonEvent( DungeonEvent deungeonEvent )
	{
		// Only clear count changes cause a refresh; other dungeon events are ignored.
		if(deungeonEvent != DungeonEvent.UpdateRegionClearCount)
			return;

		UpdateRegionList();
		UpdateDungeonList( openRegionID );
	}

	/// <summary>
	/// Points the tutorial at the first hooked region or dungeon item, and only when that item is
	/// active. That item is the first one bound, not a fixed data index.
	/// </summary>
	public void OnRegisterEventButton( TutorialEventButton evnetbtn , Transform tutorialPanelTrans , TutorialUIBtnPhase uiType)
	{
		GameObject obj = null;
		switch(uiType)
		{
		case TutorialUIBtnPhase.NeptisRegionInMenuButton:
			if (dailyRegionItems != null && dailyRegionItems.Count > 0)
			{
				obj = dailyRegionItems[0].gameObject;
			}
			break;
		case TutorialUIBtnPhase.NeptisDungeonInMenuButton:
			if (dailyListItems != null && dailyListItems.Count > 0)
			{
				obj = dailyListItems[0].gameObject;
			}
			break;
		}

		if (obj != null && obj.activeSelf)
		{
			evnetbtn.SetEventGameObject(obj, obj.transform.parent, -1, true, true);
		}
	}
}
