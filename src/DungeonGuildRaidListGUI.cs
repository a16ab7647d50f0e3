/*
 * Builds and runs the guild raid dungeon list: day and scenario entries made from the current
 * region's routes, the ranking and reset-time panel, and today's mercenary portrait. Activate
 * shows the screen and, when no mercenary is set, requests a default one. A Correct guild raid
 * event rebuilds the entries, refreshes the ranking and checks for a new season before running the
 * reward check. That check is deferred while the all-clear or new-season popup is open, and
 * OnCloseMainLobbyEnterGuildEvent runs it once the popup closes. Entries are pooled in lists that
 * grow on demand and are destroyed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonGuildRaidListGUI : DungeonListGUI
{
	#region SERIALIZED FIELDS
	/// <summary>
	/// Slot i receives the i-th day entry, and uiScenarioElementParents does the same for other
	/// routes, so each array needs one slot per route of its kind.
	/// </summary>
	[SerializeField] private GameObject[] uiGuildRaidDungeonElementParents	= null;
	[SerializeField] private GameObject[] uiScenarioElementParents = null;
	[SerializeField] private UILabel uiDungeonName = null;
	[SerializeField] private UILabel uiDungeonDay = null;
	[SerializeField] private UILabel uiInitTitle = null;
	[SerializeField] private UILabel uiInitTime = null;
	[SerializeField] private UILabel uiRankTitle = null;
	[SerializeField] private UILabel uiRank = null;
	[SerializeField] private UILabel uiRankPercentage = null;
	[SerializeField] private SpriteOnOff uiRankingInfoButton = null;
	[SerializeField] private SpriteOnOff uiRewardInfoButton = null;
	[SerializeField] private SpriteOnOff uiReceiveRewardButton = null;	
	[SerializeField] private SpriteOnOff uiServerOnOff = null;	
	[SerializeField] private UIButton uiTipButton = null;
	[SerializeField] private UILabel uiGuildMercenaryLabel = null;
	[SerializeField] private SpriteOnOff uiShowGuildMercenaryButton = null;
	[SerializeField] private Transform portraitParent = null;
	/// <summary>
	/// Created in Awake under portraitParent, refreshed by UpdateMyToDayMercenary and destroyed in
	/// OnDestroy.
	/// </summary>
	PortraitIconAsPlayer uiGuildMercenaryCreatureIcon = null;
	#endregion // SERIALIZED FIELDS
	
	#region MEMBER VARIABLES
	/// <summary>
	/// Reused by position across rebuilds, so InitDungeonElements only instantiates entries beyond
	/// the current count.
	/// </summary>
	private List<DungeonGuildRaidElement> guildRaidElements = new List<DungeonGuildRaidElement>();
	private List<DungeonGuildRaidElement> scenarioElements = new List<DungeonGuildRaidElement>();
	#endregion // MEMBER VARIABLES
	#region MONOBEHAVIOUR METHODS
	
	/// <summary>
	/// Static labels are set once; the dungeon name and day labels stay empty until
	/// InitDungeonElements meets today's route.
	/// </summary>
	void Awake()
	{
		uiDungeonName.text = string.Empty;
		uiDungeonDay.text = string.Empty;
		uiInitTitle.text = StringTableManager.GetString(UIText.GuildRaidInitTitle);
		uiRankTitle.text = StringTableManager.GetString(UIText.GuildRaidRinkingTitle);
		uiGuildMercenaryLabel.text = StringTableManager.GetString(UIText.GuildRaidMercenary);
		uiShowGuildMercenaryButton.SetLabel(StringTableManager.GetString(UIText.EquipChange));		
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiGuildMercenaryCreatureIcon = GameObject.Instantiate(widgetGUIPrefabs.playerIconPrefab) as PortraitIconAsPlayer;
		UtilFunc.SetTransform(uiGuildMercenaryCreatureIcon.gameObject, portraitParent, widgetGUIPrefabs.playerIconPrefab.transform);
		uiGuildMercenaryCreatureIcon.transform.localPosition = Vector3.zero;
		
		uiRankingInfoButton.SetLabel(StringTableManager.GetString(UIText.GuildRaidRankingInfo));
		uiRewardInfoButton.SetLabel(StringTableManager.GetString(UIText.GuildRaidRewardInfo));
	}
	
	/// <summary>
	/// Each subscription here is removed in OnDisable, so repeated enable and disable cycles do not
	/// stack handlers.
	/// </summary>
	void OnEnable()
	{
		// NOTE : Listeners
		UIEventListener.Get(uiRankingInfoButton.gameObject).onClick += OnRankingInfoButtonPressed;
		UIEventListener.Get(uiRewardInfoButton.gameObject).onClick += OnRewardInfoButtonPressed;		
		UIEventListener.Get(uiTipButton.gameObject).onClick += OnTipButtonPressed;
		UIEventListener.Get(uiShowGuildMercenaryButton.gameObject).onClick += OnShowGuildMercenaryButtonPressed;
		
		// NOTE : Event
		EventGenerator.instance.OnUpdateSetGuildRaidMercenary += OnUpdateGuildRaidMercenary;
		EventGenerator.instance.OnUpdateGuildRaidEvent += OnUpdateGuildRaidEvent;
	}
	
	/// <summary>
	/// Also drops the popup-close handlers that UpdateRegionClearInfo and CheckNewSeason may have
	/// added, and closes the popups this screen opens.
	/// </summary>
	void OnDisable()
	{
		if (uiRankingInfoButton != null)
		{
			UIEventListener.Get(uiRankingInfoButton.gameObject).onClick -= OnRankingInfoButtonPressed;
		}
		if (uiRewardInfoButton != null)
		{
			UIEventListener.Get(uiRewardInfoButton.gameObject).onClick -= OnRewardInfoButtonPressed;
		}
		if (uiShowGuildMercenaryButton != null)
		{
			UIEventListener.Get(uiShowGuildMercenaryButton.gameObject).onClick -= OnShowGuildMercenaryButtonPressed;
		}
		if (uiTipButton != null)
		{
			UIEventListener.Get(uiTipButton.gameObject).onClick -= OnTipButtonPressed;
		}
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnUpdateSetGuildRaidMercenary -= OnUpdateGuildRaidMercenary;
			EventGenerator.instance.OnUpdateGuildRaidEvent -= OnUpdateGuildRaidEvent;
			EventGenerator.instance.OnCloseGuildRaidAllClearInfoPopupWindow -= OnCloseMainLobbyEnterGuildEvent;
			EventGenerator.instance.OnCloseGuildRaidNewSeasonPopup -= OnCloseMainLobbyEnterGuildEvent;
		}
			
		GUIManager.instance.CloseWindow(WindowType.GuildRaidRankingPopupGUI);
		GUIManager.instance.CloseWindow(WindowType.GuildRaidRewardInfoPopupGUI);		
		GUIManager.instance.CloseWindow(WindowType.GuildRaidMercenaryPopupGUI);
	}
	
	void Start()
	{
		// Nothing to do.
	}
	
	void OnDestroy()
	{
		for (int i = 0; i < dungeonElements.Count; i++)
		{
			if (dungeonElements[i] != null)
			{
				UtilFunc.Destroy(dungeonElements[i].gameObject);
			}
		}
		for (int i = 0; i < guildRaidElements.Count; i++)
		{
			if (guildRaidElements[i] != null)
			{
				UtilFunc.Destroy(guildRaidElements[i].gameObject);
			}
		}
		for (int i = 0; i < scenarioElements.Count; i++)
		{
			if (scenarioElements[i] != null)
			{
				UtilFunc.Destroy(scenarioElements[i].gameObject);
			}
		}
		if (uiGuildMercenaryCreatureIcon != null)
		{
			UtilFunc.Destroy (uiGuildMercenaryCreatureIcon.gameObject);
		}
	}
	#endregion // MONOBEHAVIOUR METHODS
	#region PUBLIC METHODS
	
	/// <summary>
	/// The server indicator stays Off until a Correct guild raid event turns it On.
	/// </summary>
	public override void Activate()
	{
		SetBackground();
		uiServerOnOff.state = ButtonState.Off;
		
		CheckMyToDayMercenary(true);
		
		gameObject.SetActive(true);
	}
	#endregion // PUBLIC METHODS
	
	/// <summary>
	/// With a stored mercenary the portrait is refreshed. Without one and with setDefault, the
	/// default mercenary is requested after its reply handler is subscribed. That handler calls
	/// back with false, so a still-empty result does not send again.
	/// </summary>
	void CheckMyToDayMercenary(bool setDefault)
	{
		InventoryCreatureData creatureData = GuildRaidManager.instance.GetMyTodayMercenaryCreature();
		if(creatureData != null)
		{
			UpdateMyToDayMercenary(creatureData);
		}
		else if(setDefault)
		{
			GuildRaidHiredSoldierInfo raidCreature = GuildRaidManager.instance.GetDefaultGuildRaidMercenaryInfo();
			EventGenerator.instance.OnUpdateSetGuildRaidMercenary += OnUpdateRGuildRaidMercenary;
			NetworkManager.instance.SendSetGuildRaidMercenary(raidCreature);
			return;
		}
	}
	
	void UpdateMyToDayMercenary(InventoryCreatureData creatureData)
	{
		if(creatureData == null)
			return;		
		
		if (uiGuildMercenaryCreatureIcon != null)
		{
			uiGuildMercenaryCreatureIcon.UpdateDisplay(creatureData);
		}
	}
	
	public override void Deactivate()
	{
		gameObject.SetActive(false);
		uiBackground.atlas = null;
	}
	
	/// <summary>
	/// Walks the routes in order, giving raid routes consecutive day slots and every other route
	/// consecutive scenario slots. For routes raid, raid, scenario, raid, the days are 0, 1 and 2
	/// and the scenario slot is 0.
	/// </summary>
	protected override void InitDungeonElements()
	{
		int count = DungeonManager.instance.routeDatas.Count;
		
		RegionData region = DungeonManager.instance.curRegion;
		GameStageType gameStageType = GameRule.GetGameStageTypeFromRegionId(region.regionId);
		
		int day = 0;
		int scenario = 0;
		RouteData route = null;
		DungeonData dungeonData = null;
		DungeonType type = DungeonType.None;
		DungeonGuildRaidElement element = null;
		
		int todayDungeonID = GameRule.instance.GetGuildRaidTodayDungeonID ();
		
		for (int i = 0; i < count; i++)
		{
			route = DungeonManager.instance.routeDatas[i];
			dungeonData = DungeonDataManager.GetData(route.dgId);
			type = (DungeonType)dungeonData.dgType;
			
			if (type == DungeonType.GuildRaid)
			{
				element = GetDungeonGuildRaidElementAtIndex(day);
				
				// Ids above today's count as future and ids below as past days. Until dungeon
				// 4194448 is cleared these are replaced below with false and true, locking every
				// day.
				bool isToday = todayDungeonID == dungeonData.dgId;
				bool isFuture = todayDungeonID < dungeonData.dgId;
				
				if (isToday)
				{
					uiDungeonName.text = dungeonData.dgName;
					uiDungeonDay.text = StringTableManager.GetString((GuildRaidDay)day);
				}
				
				// Check Clear
				if (DungeonManager.instance.isClearDungeon (4194448, false) == true)
				{
					element.UpdateDungeonElement (dungeonData, day, isToday, isFuture);
				}
				else 
				{
					element.UpdateDungeonElement (dungeonData, day, false, true);
				}				
				// Fills the entry with that day's top guild; it must follow UpdateDungeonElement,
				// which creates the flag icon.
				element.UpdateGuildInfo (GuildRaidManager.instance.GetGuildNameInDayTop ((GuildRaidDay)day));
				
				day++;
			}
			else
			{
				element = GetDungeonScenarioElementAtIndex(scenario);	
				
				// dgId 4194560 unlocks only after every guild raid day is cleared, and stays
				// marked current until it is cleared itself.
				if(dungeonData.dgId == 4194560)
				{
					if(GameRule.instance.IsAllClearGuildRaid () == true)
					{
						if(DungeonManager.instance.isClearDungeon(dungeonData.dgId, false) == true)
						{
							element.UpdateDungeonElement(dungeonData, gameStageType, route.routeId, ButtonState.On);
							element.SetCurrentDungeon(false);
						}
						else
						{
							element.UpdateDungeonElement(dungeonData, gameStageType, route.routeId, ButtonState.On);
							element.SetCurrentDungeon(true);
						}
						
					}
					else
					{
						element.UpdateDungeonElement(dungeonData, gameStageType, route.routeId, ButtonState.Off);
						element.SetCurrentDungeon(false);
					}
				}
				else
				{
					// A cleared route gives On and not current, a route passing
					// CheckDungeonClearOrRoute gives On and current, and anything else gives Off.
					if(DungeonManager.instance.isClearDungeon(dungeonData.dgId, false) == true)
					{
						element.UpdateDungeonElement(dungeonData, gameStageType, route.routeId, ButtonState.On);
						element.SetCurrentDungeon(false);
					}
					else if (GameRule.CheckDungeonClearOrRoute(dungeonData.dgId))
					{
						element.UpdateDungeonElement(dungeonData, gameStageType, route.routeId, ButtonState.On);
						element.SetCurrentDungeon(true);
					}
					else
					{
						element.UpdateDungeonElement(dungeonData, gameStageType, route.routeId, ButtonState.Off);
						element.SetCurrentDungeon(false);
					}
				}
				scenario++;
			}
			
			// Naming each object by dgNo and dgName lets entries be told apart in the scene
			// hierarchy.
			element.name = string.Format("{0} : {1}", dungeonData.dgNo, dungeonData.dgName);
			element.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Reuses or creates a base-type entry under the scenario slot of the same index.
	/// </summary>
	protected override DungeonElement GetDungeonElementAtIndex(int index)
	{		
		DungeonElement element = null;
		
		if (dungeonElements.Count > index)
		{
			element = dungeonElements[index];
		}
		else
		{
			WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			element = GameObject.Instantiate (widget.dungeonElementPrefab) as DungeonElement;
			
			UtilFunc.SetTransform(element.gameObject, uiScenarioElementParents[index].transform, widget.dungeonElementPrefab.transform);
			element.transform.localPosition = Vector3.zero;
			
			dungeonElements.Add(element);
		}
		
		return element;
	}
	
	/// <summary>
	/// Returns the pooled entry at index or instantiates one under day slot index. The sequential
	/// day counter never passes an index above the count, so Add places the new entry at that
	/// index.
	/// </summary>
	private DungeonGuildRaidElement GetDungeonGuildRaidElementAtIndex(int index)
	{		
		DungeonGuildRaidElement element = null;
		
		if (guildRaidElements.Count > index)
		{
			element = guildRaidElements[index];
		}
		else
		{
			WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			element = GameObject.Instantiate (widget.dungeonGuildRaidElementPrefab) as DungeonGuildRaidElement;
			
			UtilFunc.SetTransform(element.gameObject, uiGuildRaidDungeonElementParents[index].transform, widget.dungeonElementPrefab.transform);
			element.transform.localPosition = Vector3.zero;
			element.transform.localScale = Vector3.one;
			
			guildRaidElements.Add(element);
		}
		
		return element;
	}
	
	private DungeonGuildRaidElement GetDungeonScenarioElementAtIndex(int index)
	{		
		DungeonGuildRaidElement element = null;
		
		if (scenarioElements.Count > index)
		{
			element = scenarioElements[index];
		}
		else
		{
			WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			element = GameObject.Instantiate (widget.dungeonGuildRaidElementPrefab) as DungeonGuildRaidElement;
			
			UtilFunc.SetTransform(element.gameObject, uiScenarioElementParents[index].transform, widget.dungeonElementPrefab.transform);
			element.transform.localPosition = Vector3.zero;
			element.transform.localScale = Vector3.one;
			scenarioElements.Add(element);
		}
		
		return element;
	}
	
	/// <summary>
	/// The reset time is a fixed moment shifted by the UTC offset in minutes. An offset of 540
	/// gives 9 hours 0 minutes; -330 gives -5 and -30, since integer division and remainder keep
	/// the sign.
	/// </summary>
	protected override void UpdateSpecific ()
	{
		// 초기화 시간
		System.DateTime initTime = new System.DateTime(2016, 5, 24, 0, 0, 0);
		
		int utcOffset = UtilFunc.GetUtcOffset();
		int hour = utcOffset / 60;
		int min = utcOffset % 60;
		
		initTime = initTime.AddHours (hour).AddMinutes (min);
		
		uiInitTime.text = UtilFunc.GetGuildRaidGMTTimeString (initTime);
		
		// 순위
		// Ranking
		int ranking = GuildRaidManager.instance.myGuildInfo.guild_rank;
		int totalRanking = GuildRaidManager.instance.myGuildInfo.guild_all;
		// An invalid rank becomes 0, which shows "-" for both rank and percentage.
		if (Global.IsInvalidValue(ranking))
			ranking = 0;
		
		uiRank.text = (ranking == 0)? "-" : GameRule.instance.GetRankingString(ranking);
		
		// The percentage also shows "-" for an invalid or zero total and for rank 1 of 1.
		// Otherwise rank over total goes to the format, so rank 3 of 12 passes 0.25.
		if (Global.IsInvalidValue(totalRanking) || totalRanking == 0 || ranking == 0)
		{
			uiRankPercentage.text = "-";
		}
		else if (totalRanking == 1 && ranking == 1)
		{
			uiRankPercentage.text = "-";
		}
		else
		{
			uiRankPercentage.text = string.Format (StringTableManager.GetString(UIText.StatPercent), (float)ranking / (float)totalRanking);
		}
		
	}
	/// <summary>
	/// Once every raid day is cleared but dgId 4194560 is not, opens the all-clear popup and runs
	/// the reward check when it closes.
	/// </summary>
	protected override void UpdateRegionClearInfo()
	{
		if (GameRule.instance.IsAllClearGuildRaid() == true && DungeonManager.instance.isClearDungeon(4194560, false) == false)
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidAllClearInfoPopupGUI);
			GUIManager.instance.OpenWindow(WindowType.GuildRaidAllClearInfoPopupGUI);
			EventGenerator.instance.OnCloseGuildRaidAllClearInfoPopupWindow += OnCloseMainLobbyEnterGuildEvent;
		}
	}
	
	/// <summary>
	/// Acts only on YES, clearing the material target with -1 before opening the detail of dungeon
	/// 4194560.
	/// </summary>
	void OnConfirmMoveScenario(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.YES)
		{
			return;
		}
		
		DungeonManager.instance.targetMaterialDungeonID = -1;
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(4194560);
	}
	
	void CheckReceiveButton()
	{
		// Set after both a successful and a failed reward receive.
		GameConfig.instance.guildRaidRewardReceiveButton = true;		
	}
	
	/// <summary>
	/// Saves the current weekCount before comparing, so the popup shows only when weekCount rises
	/// above the stored value. With nothing saved the old value is -1, so week 0 still counts as
	/// new. The reward check then waits for the popup to close.
	/// </summary>
	void CheckNewSeason()
	{
		int oldSeasonIdx = ES2.Exists(Global.tagGuildRaidNewSeason) ? ES2.Load<int>(Global.tagGuildRaidNewSeason) : -1;
		ES2.Save<int>(GuildRaidManager.instance.weekCount, Global.tagGuildRaidNewSeason);
		if(GuildRaidManager.instance.weekCount > oldSeasonIdx)
		{
			EventGenerator.instance.OnCloseGuildRaidNewSeasonPopup += OnCloseMainLobbyEnterGuildEvent;
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidNewSeasonPopup);
			GUIManager.instance.OpenWindow(WindowType.GuildRaidNewSeasonPopup);
		}
	}
	
	#region EVENT HANDLERS
	private void OnRankingInfoButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidRankingPopupGUI);
		GUIManager.instance.OpenWindow(WindowType.GuildRaidRankingPopupGUI);
	}
	private void OnRewardInfoButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidRewardInfoPopupGUI);
		GUIManager.instance.OpenWindow(WindowType.GuildRaidRewardInfoPopupGUI);
	}
	
	private void OnUpdateGuildRaidEvent(GuildRaidEventType eventType)
	{
		// Leaves the list and the all-clear popup for the guild lobby with an alert.
		if(eventType == GuildRaidEventType.WhildCheckTime)
		{
			AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_GUILD_CHECK_TIME, null, false);
			GUIManager.instance.CloseWindow(WindowType.DungeonList);
			GUIManager.instance.CloseWindow(WindowType.GuildRaidAllClearInfoPopupGUI);
			GUIManager.instance.OpenWindow(WindowType.GuildLobbyGUI);
		}
		else if(eventType == GuildRaidEventType.Correct)
		{
			uiServerOnOff.state = ButtonState.On;
			InitDungeonElements();
			UpdateSpecific();			
			CheckNewSeason();
			// If either popup is open, the reward check is left to OnCloseMainLobbyEnterGuildEvent
			// when it closes.
			if(GUIManager.instance.IsOpen(WindowType.GuildRaidAllClearInfoPopupGUI) == false 
				&& GUIManager.instance.IsOpen(WindowType.GuildRaidNewSeasonPopup) == false)
			{
				GuildRaidManager.instance.CheckGuildRaidRewardEvent();
			}
		}
		else if(eventType == GuildRaidEventType.ReceiveRewardToday || eventType == GuildRaidEventType.ReceiveRewardWeek)
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidRewrdResultPopupGUI);
			GUIManager.instance.OpenWindow (WindowType.GuildRaidRewrdResultPopupGUI);
			EffectManager.PlayUIEffect(EffectId.GuildRaidRewardPopup, gameObject, true, true);
			CheckReceiveButton();
		}
		else if(eventType == GuildRaidEventType.ReceiveRewardFail)
		{
			CheckReceiveButton();
		}
	}
	
	/// <summary>
	/// Refreshes the portrait without requesting a default, then closes the small creature
	/// inventory window.
	/// </summary>
	private void OnUpdateGuildRaidMercenary(long param)
	{
		CheckMyToDayMercenary(false);
		GUIManager.instance.CloseWindow(WindowType.InventoryCreatureSmall);
	}
	
	void OnTipButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		string str = StringTableManager.GetString(TipMessage.GuildRaidDungeon);
		AlarmManager.instance.AlarmTipMessage (str);
	}
	
	void OnShowGuildMercenaryButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidMercenaryPopupGUI);
		GUIManager.instance.OpenWindow(WindowType.GuildRaidMercenaryPopupGUI);
	}
	
	void OnUpdateRGuildRaidMercenary(long param)
	{
		CheckMyToDayMercenary(false);
	}
		
	/// <summary>
	/// Unsubscribes from both close events whichever one fired, so a single popup close runs the
	/// reward check once.
	/// </summary>
	void OnCloseMainLobbyEnterGuildEvent()
	{		
		EventGenerator.instance.OnCloseGuildRaidAllClearInfoPopupWindow -= OnCloseMainLobbyEnterGuildEvent;
		EventGenerator.instance.OnCloseGuildRaidNewSeasonPopup -= OnCloseMainLobbyEnterGuildEvent;
		
		GuildRaidManager.instance.CheckGuildRaidRewardEvent();		
	}
	#endregion // EVENT HANDLERS
}
