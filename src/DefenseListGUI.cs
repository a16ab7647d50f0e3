/*
 * Runs the defense screen: a scrolling list of defense regions and, for the selected region, a map
 * of dungeon markers. OpenWindow calls UpdateDisplay, which rebuilds regionDataes, sizes the
 * scroll list and selects DungeonManager's current region. OnSelectRegion records the choice in
 * saveLastSelectRegion, lays out pooled DefenseDungeonElement markers, sets each region item's
 * state and swaps the background. Region 1056 is kept out of the list and is reached only through
 * the firstDungeon button. While the screen is enabled, it handles the LordInfo window's close and
 * home events.
 */
using UnityEngine;
using System.Collections.Generic;

public class DefenseListGUI : WindowGUI
{
	[SerializeField]
	private UIScrollView2 uiRegionListParent;
	[SerializeField]
	private SpriteOnOff uiDungeonState;
	[SerializeField]
	private UILabel uiNPCComment;
	[SerializeField]
	private UISprite uiRegionListBackground;
	[SerializeField]
	private GameObject uiGoldShopButton;
	[SerializeField]
	private UILabel uiGoldShopButtonText;
	[SerializeField]
	private GameObject uiDugeonElementParent;
	[SerializeField]
	private MenuButton firstDungeon;
	[SerializeField] 
	private UIButton backMenuButton;
	[SerializeField]
	private UISprite uiNpcIllust;
	
	/// <summary>
	/// regionDataes backs the scroll list by index. regionItems holds each list element that has
	/// already subscribed to OnSelectRegionEvent, so each one is hooked only once.
	/// </summary>
	List<RegionData> regionDataes = new List<RegionData>();
	List<DefenseRegionElement> regionItems = new List<DefenseRegionElement>();
	
	/// <summary>
	/// The region whose map is shown. -1 is written as the no-selection value in Awake and when
	/// leaving through close or home.
	/// </summary>
	int saveLastSelectRegion = 0;
	
	/// <summary>
	/// Pool of dungeon markers reused across regions, grown by GetDungeonElementAtIndex and
	/// destroyed in OnDestroy.
	/// </summary>
	protected List<DefenseDungeonElement> dungeonElements = new List<DefenseDungeonElement>();
	
	/// <summary>
	/// 멤버 초기화
	/// </summary>
	protected override void Awake()
	{
		uiGoldShopButtonText.text = StringTableManager.GetString(MenuType.GoldShopTab1);
		firstDungeon.SetLabel(StringTableManager.GetString(UIText.ScenarioTitle));
		
		UIEventListener.Get(uiGoldShopButton).onClick += OnGoldShopButtonPressed;
		UIEventListener.Get(backMenuButton.gameObject).onClick += OnBackMenuButtonPressed;
		UIEventListener.Get(firstDungeon.gameObject).onClick += OnFirstScenarioButtonPressed;
		UIEventListener.Get(uiNpcIllust.gameObject).onClick += OnNpcButtonPressed;
		
		// Runs only once, when the window is created, so the new-mark on firstDungeon is not
		// refreshed on later openings.
		InitFirstRegion();
		
		saveLastSelectRegion = -1;
		uiDungeonState.state = ButtonState.None;
	}
	
	/// <summary>
	/// 활성화
	/// </summary>
	protected override void OnEnable()
	{
		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		// OnDisable removes these handlers, so each enable leaves exactly one pair subscribed.
		lordInfoGUI.OnCloseButtonInLordInfoEvent += OnCloseButtonPressed;
		lordInfoGUI.OnHomeButtonInLordInfoEvent += OnHomeButtonPressed;
		lordInfoGUI.InitAsMenu(MenuType.DefenseList);
		lordInfoGUI.OpenWindow();
	}
	
	/// <summary>
	/// 비활성화
	/// </summary>
	protected override void OnDisable()
	{
		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		if (lordInfoGUI != null)
		{
			lordInfoGUI.OnCloseButtonInLordInfoEvent -= OnCloseButtonPressed;
			lordInfoGUI.OnHomeButtonInLordInfoEvent -= OnHomeButtonPressed;
			lordInfoGUI.CloseWindow();
		}
	}
	
	/// <summary>
	/// 초기 데이터 표시.
	/// </summary>
	protected override void Start()
	{		
	}
	
	/// <summary>
	/// 클래스 인스턴스가 소멸 될때 마지막으로 호출 된다.
	/// </summary>
	protected override void OnDestroy()
	{
		if (uiGoldShopButton != null)
			UIEventListener.Get(uiGoldShopButton).onClick -= OnGoldShopButtonPressed;
		
		if (firstDungeon != null)
			UIEventListener.Get(firstDungeon.gameObject).onClick -= OnFirstScenarioButtonPressed;

		if (backMenuButton != null)
			UIEventListener.Get(backMenuButton.gameObject).onClick -= OnBackMenuButtonPressed;

		if (uiNpcIllust != null)
			UIEventListener.Get(uiNpcIllust.gameObject).onClick -= OnNpcButtonPressed;

		for (int index = 0; index < dungeonElements.Count; index++)
		{
			if (dungeonElements[index] != null)
				UtilFunc.Destroy(dungeonElements[index].gameObject);
		}
	}
	
	/// <summary>
	/// 윈도을 연다.
	/// </summary>
	public override bool OpenWindow()
	{
		bool isSuccess = base.OpenWindow();

		SoundManager.PlayBGM(SoundSceneType.Defense);
		UpdateDisplay();
		
		return isSuccess;
	}
	
	/// <summary>
	/// 윈도을 닫는다.
	/// </summary>
	public override bool CloseWindow()
	{
		if (InputController.instance != null)
			InputController.instance.RemoveAtPopupAction(OnBackMenuButtonPressed);
		
		return base.CloseWindow();
	}
	
	/// <summary>
	/// 화면에 이벤트 정보를 출력한다.
	/// </summary>
	void UpdateDisplay()
	{
		InitDataTable();
		
		if (regionDataes.Count == 0)
		{
			string message = StringTableManager.GetString(ClientMessage.NonePossibleDungeonDefense); 
			AlarmManager.instance.AlarmClientMessage(message);
			return;
		}
		
		// When ResetPosition returns false, the visible items are refreshed explicitly through
		// UpdateItemCallback.
		bool isResetPosition = uiRegionListParent.ResetPosition();
		if (isResetPosition == false)
			uiRegionListParent.UpdateItemCallback();
		
		int currentSelectRegionId = DungeonManager.instance.curRegionId;
		// Close and home reset saveLastSelectRegion to -1, so reopening reselects curRegionId
		// instead of hitting OnSelectRegion's early return.
		OnSelectRegion(currentSelectRegionId);
		
		UpdateNpcComment(true);
	}
	
	void InitFirstRegion()
	{
		List<RouteData> _list = RouteDataManager.GetRoutesInRegion(1056);
		// With no routes in region 1056 the button is hidden. Otherwise it stays marked new until
		// the dungeon of its first route is cleared.
		if (_list == null || _list.Count == 0)
		{
			firstDungeon.gameObject.SetActive(false);
			return;
		}
		
		firstDungeon.gameObject.SetActive(true);
		
		if (DungeonManager.instance.isClearDungeon(_list[0].dgId, false))
			firstDungeon.SetNew(false);
		else
			firstDungeon.SetNew(true);
	}
	
	/// <summary>
	/// 데이터 테이블의 데이터를 기반으로 이벤트 정보를 초기화한다.
	/// </summary>
	void InitDataTable()
	{
		regionDataes.Clear();
		
		List<RegionData> datas = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.Defense, true);
		List<RegionData> datas2 = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.DefenseNormal, true);
		foreach (RegionData data in datas2)
		{
			datas.Add(data);
		}
		
		// Defense and DefenseNormal regions are merged and sorted by regionId ascending; for
		// example, ids 12, 3, 7 become 3, 7, 12.
		datas.Sort(delegate(RegionData e1, RegionData e2) {
			return e1.regionId.CompareTo(e2.regionId);
		});
		
		WidgetGUIPrefabs widgetprefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		// The scroll list is sized from the merged list before region 1056 is filtered out. When
		// 1056 is present there is one more slot than regionDataes entries, and
		// UpdateRegionItemsAsDraggable hides that slot.
		uiRegionListParent.Init(datas.Count, UpdateRegionItemsAsDraggable, widgetprefabs.defenseRegionElement.gameObject);
		
		for (int index = 0; index < datas.Count; index++)
		{
			if (datas[index].regionId == 1056)
				continue;
			
			regionDataes.Add(datas[index]);
		}
		
		datas.Clear();
	}
	
	void UpdateRegionItemsAsDraggable(UIListItem item, int index)
	{
		if (item == null)
			return;
		
		DefenseRegionElement element = item.Target.GetComponent<DefenseRegionElement>();
		if (element == null)
			return;
		
		// Slots past the data are set to None and hidden.
		if (index >= regionDataes.Count)
		{
			element.SetState(ButtonState.None);
			element.gameObject.SetActive(false);
			return;
		}
		
		element.gameObject.SetActive(true);
		UpdateRegionItemAtData(element, regionDataes[index]);
		
		// The scroll list recycles elements, so this check keeps a reused element from subscribing
		// twice.
		if (regionItems.Contains(element) == false)
		{
			element.OnSelectRegionEvent += OnSelectRegion;
			regionItems.Add(element);
		}
	}
	
	private void UpdateRegionItemAtData(DefenseRegionElement element, RegionData data)
	{
		bool selected = false;
		// An element is drawn as selected only when its region id equals the remembered selection.
		if (data != null && Global.IsValidValue(saveLastSelectRegion) == true && saveLastSelectRegion == data.regionId)
		{
			selected = true;
		}
		
		element.UpdateDisplay(data, selected);
	}
	
	void UpdateRegionList()
	{
		for (int index = 0; index < regionItems.Count; index++)
		{
			// Items are matched to data by their scroll index, not by their position in
			// regionItems. Items whose index is past the data are skipped.
			int itemIndex = regionItems[index].ListItem.Index;
			
			if (regionDataes.Count <= itemIndex)
				continue;
			
			RegionData data = regionDataes[itemIndex];
			UpdateRegionItemAtData(regionItems[index], data);
		}
	}
	
	// 던전 리스트를 초기화한다.
	void InitDungeonElements(int regionID)
	{
		List<RouteData> lst = RouteDataManager.GetRoutesInRegion(regionID);
		RegionData regionData = RegionDataManager.GetData(regionID);
		GameStageType gameStageType = GameRule.GetGameStageTypeFromRegionId(regionData.regionId);
		
		for (int index = 0; index < lst.Count; index++)
		{
			RouteData route = lst[index];
			DungeonData dungeonData = DungeonDataManager.GetData(route.dgId);
			DefenseDungeonElement item = GetDungeonElementAtIndex(index);
			
			item.name = string.Format("{0} : {1}", dungeonData.dgNo, dungeonData.dgName);
			
			item.transform.localPosition = new Vector3(route.dgX, route.dgY, 0);
			item.gameObject.SetActive(true);
			
			// Cleared dungeons are On and not highlighted. Uncleared ones that
			// CheckDungeonClearOrRoute accepts are On and marked as current. The rest are Off,
			// which makes their go button play the cancel sound.
			if (DungeonManager.instance.isClearDungeon(dungeonData.dgId, false))
			{
				item.UpdateDungeonElement(dungeonData, gameStageType, route.routeId, ButtonState.On);
				item.SetCurrentDungeon(false);
			}
			else
			{
				bool result = GameRule.CheckDungeonClearOrRoute(dungeonData.dgId);
				
				// result : 클리어 된 던전이거나, 길이 연결돼 있으면 true, 아니면 false
				if (result == true)
				{
					item.UpdateDungeonElement(dungeonData, gameStageType, route.routeId, ButtonState.On);
					item.SetCurrentDungeon(true);
				}
				else
				{
					item.UpdateDungeonElement(dungeonData, gameStageType, route.routeId, ButtonState.Off);
					item.SetCurrentDungeon(false);
				}
			}
		}
		
		// Markers beyond this region's route count stay in the pool but are hidden; for example, 8
		// pooled markers and 5 routes hides indexes 5 to 7.
		for (int index = lst.Count; index < dungeonElements.Count; index++)
			dungeonElements[index].gameObject.SetActive(false);
		
		lst.Clear();
	}
	
	DefenseDungeonElement GetDungeonElementAtIndex(int index)
	{
		DefenseDungeonElement element = null;
		// Markers are created lazily. InitDungeonElements asks for indexes 0, 1, 2 in order, so
		// the pool grows by one whenever the index reaches Count.
		if (dungeonElements.Count > index)
		{
			element = dungeonElements[index];
		}
		else
		{
			WidgetGUIPrefabs widgetprefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			
			DefenseDungeonElement dungeonElementPrefab = widgetprefabs.defenseDungeonElement;
			element = Instantiate(dungeonElementPrefab) as DefenseDungeonElement;
			UtilFunc.SetTransform(element.gameObject, uiDugeonElementParent.transform, dungeonElementPrefab.transform);
			
			dungeonElements.Add(element);
		}
		
		return element;
	}
	
	void UpdateNpcComment(bool isFirst)
	{
		UIText showText = UIText.DefenseListComment;
		
		// The first showing uses the default comment; taps on the NPC pick a variant through
		// UtilFunc.RandomRange.
		if (isFirst == false)
		{
			int select = UtilFunc.RandomRange(0, 2);
			switch (select)
			{
			case 0:
				showText = UIText.DefenseListComment;
				break;
			case 1:
				showText = UIText.DefenseListComment2;
				break;
			case 2:
				showText = UIText.DefenseListComment3;
				break;
			default:
				showText = UIText.DefenseListComment;
				break;
			}
		}
		
		uiNPCComment.text = StringTableManager.GetString(showText);
	}
	
	private void OnSelectRegion(int regionId)
	{
		// Reselecting the region already shown does nothing, which also skips the marker rebuild.
		if (Global.IsInvalidValue(saveLastSelectRegion) == false && saveLastSelectRegion == regionId)
			return;
		
		saveLastSelectRegion = regionId;
		
		// All items are reset before the region is checked, so an excluded region leaves no item
		// shown as selected.
		for (int index = 0; index < regionItems.Count; index++)
		{
			if (regionItems[index].currentRegionData != null && regionItems[index].currentRegionData.possibleEnter != 1)
				regionItems[index].SetState(ButtonState.None);	// possibleEnter가 1이 아니면 표시만하고 클릭안되게 가야함.
			else
				regionItems[index].SetState(ButtonState.Off);
		}
		
		GameStageType type = GameRule.GetGameStageTypeFromRegionId(regionId);		
		
		// Invalid ids, region 1056 and regions of any other stage type close the dungeon map by
		// switching uiDungeonState Off, without rebuilding markers.
		if (Global.IsInvalidValue(regionId) || regionId == 1056
		    || (type != GameStageType.Defense && type != GameStageType.DefenseNormal ))
		{
			// State를 바꿔준다.
			uiDungeonState.state = ButtonState.Off;
			AnimationUtil.PlayTweenWithChild(uiDungeonState.gameObject, true, 1);
			return;
		}
		
		// The back action is removed before being pushed so repeated selections keep a single
		// entry; CloseWindow removes it too.
		InputController.instance.RemoveAtPopupAction(OnBackMenuButtonPressed);
		InputController.instance.PushPopup(OnBackMenuButtonPressed, false);
		
		// State를 바꿔준다.
		uiDungeonState.state = ButtonState.On;
		AnimationUtil.PlayTweenWithChild(uiDungeonState.gameObject, true, 1);
		InitDungeonElements(regionId);
		
		// Runs after saveLastSelectRegion changes, so the visible items redraw with the new
		// selection.
		UpdateRegionList();
		
		for (int index = 0; index < regionItems.Count; index++)
		{
			if (regionItems[index].regionID == regionId)
				regionItems[index].SetState(ButtonState.On);
			else
			{
				if(regionItems[index].currentRegionData != null && regionItems[index].currentRegionData.possibleEnter != 1)
					regionItems[index].SetState(ButtonState.None);	// possibleEnter가 1이 아니면 표시만하고 클릭안되게 가야함.
				else
					regionItems[index].SetState(ButtonState.Off);
			}
		}
		
		RegionData regionData = RegionDataManager.GetData(regionId);
		uiRegionListBackground.atlas = AtlasManager.GetAtlasSelfInIcon(regionData.regionSprite);
		
		// The background sprite key is the last underscore-separated part of regionSprite; for
		// example, "bg_def_03" gives "03".
		string[] temp = regionData.regionSprite.Split('_');
		if (temp.Length > 0)
		{
			uiRegionListBackground.spriteName = SpriteManager.GetDefenseRegionSpriteName(false, temp[temp.Length-1]);
		}
		else
		{
			uiRegionListBackground.spriteName = string.Empty;
		}
	}
	
	private void OnCloseButtonPressed()
	{
		saveLastSelectRegion = -1;
		GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
	}
	
	private void OnHomeButtonPressed()
	{
		saveLastSelectRegion = -1;
		GUIManager.instance.dungeonGUIManager.ReturnMainLobby();
	}
	
	private void OnGoldShopButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// This window closes before the gold tab is chosen and the shop opens.
		GUIManager.instance.CloseWindow(WindowType.DefenseList);
		ContentsShopManager.instance.SetOpenUITab(ShopContentMenuType.Gold, 0);
		GUIManager.instance.OpenWindow(WindowType.GoldShop);
	}
	
	private void OnFirstScenarioButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		List<RouteData> _list = RouteDataManager.GetRoutesInRegion(1056);
		if (_list == null || _list.Count == 0)
		{
			return;
		}
		
		// Opens the detail of the same first-route dungeon whose clear state drives the new-mark
		// in InitFirstRegion.
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(_list[0].dgId);
	}
	
	private void OnBackMenuButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		OnSelectRegion(-1);
	}
	
	private void OnNpcButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		UpdateNpcComment(false);
	}
}
