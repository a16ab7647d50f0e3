/*
 * Shows the dungeon list for the current region by activating one of four list panels chosen from
 * the region's stage type. OpenWindow runs the base open, then Init, then picks background music
 * for the region. Init stores the chosen panel in uiDungeonList, and the disable, tutorial and
 * dimension-break handlers all act through that field. While enabled, the LordInfo window is
 * opened alongside and its close and home buttons are routed here. The arrow buttons move to the
 * neighbouring region, and coin-event changes refresh the region's event display.
 */
using System.Text;
using UnityEngine;

public class DungeonListMenuGUI : WindowGUI
{
	[SerializeField]
	private TypesOnOff uiDungeonListType;

	[SerializeField]
	private DungeonListGUI uiNormalDungeonList;

	[SerializeField]
	private DimensionDungeonListGUI uiDimensionDungeonList;

	[SerializeField]
	private DungeonInfinityListGUI uiInfinityDungeonList;

	[SerializeField]
	private DungeonGuildRaidListGUI uiGuildRaidDungeonList;

	[SerializeField]
	private TypesOnOff uiRgionInfoType;

	[SerializeField]
	public UILabel[] uiRegionName;

	[SerializeField]
	public UISlider[] uiPercent;

	[SerializeField]
	public UILabel[] uiPercentLabel;

	[SerializeField]
	private UIButton uiLeftArrowButton;

	[SerializeField]
	private UIButton uiRightArrowButton;

	[SerializeField]
	public EventRegionInfoUI uiEventInfo;

	[SerializeField]
	public UILabel uiCoinEventTitle;

	[SerializeField]
	public UISprite uiCoinEventSprite;

	[SerializeField]
	private UILabel[] uiPercentTitle;

	/// <summary>
	/// Panel picked by Init for the current stage type. It stays null until the first Init, which
	/// is why OnDisable checks it before deactivating.
	/// </summary>
	private DungeonListGUI uiDungeonList;

	/// <summary>
	/// Stays -1 until Init copies the current region's id. UpdateRegionEvent reads it, so it must
	/// be set before that call.
	/// </summary>
	private int regionID = -1;

	protected override void Awake()
	{
		// The arrow handlers are added once in Awake and removed in OnDestroy, so they last for
		// the object's lifetime, not for one enable cycle.
		UIEventListener.Get(this.uiLeftArrowButton.gameObject).onClick += this.OnLeftArrowButtonPressed;
		UIEventListener.Get(this.uiRightArrowButton.gameObject).onClick += this.OnRightArrowButtonPressed;
	}

	protected override void OnEnable()
	{
		// A funnel statistic is sent on every enable for as long as dungeon 1052688 is not
		// cleared.
		if (!DungeonManager.instance.isClearDungeon(1052688, false))
		{
			GameStatistics.instance.SendFunnel("콧수염섬", true, true);
		}
		EventGenerator.instance.OnDimensionBreakNetworkEvent += new EventGenerator.DelegateDimensionBreakNetwork(this.OnEventStartDimensionBreak);
		// The LordInfo handlers added here are removed in OnDisable, and that window is opened
		// here and closed there, so both windows are shown together.
		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfoGUI.OnCloseButtonInLordInfoEvent += new LordInfoGUI.OnCloseButtonInLordInfoHandler(this.OnCloseButtonPressed);
		lordInfoGUI.OnHomeButtonInLordInfoEvent += new LordInfoGUI.OnHomeButtonInLordInfoHandler(this.OnHomeButtonPressed);
		lordInfoGUI.OpenWindow();
		EventGenerator.instance.OnChangeEventCoin += new EventGenerator.DelegateCangeEventCoin(this.OnChangeEventCoin);
	}

	protected override void OnDisable()
	{
		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		if (lordInfoGUI != null)
		{
			lordInfoGUI.OnCloseButtonInLordInfoEvent -= new LordInfoGUI.OnCloseButtonInLordInfoHandler(this.OnCloseButtonPressed);
			lordInfoGUI.OnHomeButtonInLordInfoEvent -= new LordInfoGUI.OnHomeButtonInLordInfoHandler(this.OnHomeButtonPressed);
			lordInfoGUI.CloseWindow();
		}
		if (this.uiDungeonList != null)
		{
			this.uiDungeonList.Deactivate();
		}
		// Both EventGenerator handlers added in OnEnable are removed only when an EventGenerator
		// instance still exists.
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnChangeEventCoin -= new EventGenerator.DelegateCangeEventCoin(this.OnChangeEventCoin);
			EventGenerator.instance.OnDimensionBreakNetworkEvent -= new EventGenerator.DelegateDimensionBreakNetwork(this.OnEventStartDimensionBreak);
		}
	}

	protected override void Start()
	{
		// Every percent title label gets the same localized string.
		for (int i = 0; i < this.uiPercentTitle.Length; i++)
		{
			this.uiPercentTitle[i].text = StringTableManager.GetString(UIText.CommonAchievePercentTitle);
		}
	}

	protected override void OnDestroy()
	{
		if (this.uiLeftArrowButton != null)
		{
			UIEventListener.Get(this.uiLeftArrowButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnLeftArrowButtonPressed);
		}
		if (this.uiRightArrowButton != null)
		{
			UIEventListener.Get(this.uiRightArrowButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnRightArrowButtonPressed);
		}
	}

	public override bool OpenWindow()
	{
		// The base open runs before Init so the window is open when the panels are activated. The
		// infinity test comes before the region 1024 test, then the defense test, and any other
		// region gets the world map music.
		bool result = base.OpenWindow();
		this.Init();
		int curRegionId = DungeonManager.instance.curRegionId;
		if (GameRule.instance.IsInfinityDungeon(curRegionId))
		{
			SoundManager.PlayBGM(SoundSceneType.WorldMapInfinity);
		}
		else if (curRegionId == 1024)
		{
			SoundManager.PlayBGM(SoundSceneType.GuildRaid);
		}
		else if (GameRule.instance.IsDefenseDungeon(curRegionId))
		{
			SoundManager.PlayBGM(SoundSceneType.Defense);
		}
		else
		{
			SoundManager.PlayBGM(SoundSceneType.WorldMap);
		}
		return result;
	}

	private void Init()
	{
		// All panels are hidden first so that only the one chosen below gets activated. The guild
		// raid panel is optional and is skipped when it is not assigned.
		this.uiNormalDungeonList.gameObject.SetActive(false);
		this.uiDimensionDungeonList.gameObject.SetActive(false);
		this.uiInfinityDungeonList.gameObject.SetActive(false);
		if (this.uiGuildRaidDungeonList != null)
		{
			this.uiGuildRaidDungeonList.gameObject.SetActive(false);
		}
		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		GameStageType gameStageTypeFromRegionId = GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curRegionId);
		// The region info toggle index is the stage type's numeric value. For example, an enum
		// value of 2 turns on index 2 only.
		this.uiRgionInfoType.OnOnlyAtIndex((byte)gameStageTypeFromRegionId);
		// Each stage type selects a panel, a list-type toggle index from 0 to 3 and a LordInfo
		// menu. Guild raid also asks the server for the raid list. Any other type falls back to
		// the normal list at index 0.
		if (gameStageTypeFromRegionId == GameStageType.DimensionBreak)
		{
			this.uiDungeonList = this.uiDimensionDungeonList;
			this.uiDungeonListType.OnOnlyAtIndex(1);
			lordInfoGUI.InitAsMenu(MenuType.DimensionList);
		}
		else if (gameStageTypeFromRegionId == GameStageType.InfinityDungeon)
		{
			this.uiDungeonList = this.uiInfinityDungeonList;
			this.uiDungeonListType.OnOnlyAtIndex(2);
			lordInfoGUI.InitAsMenu(MenuType.InfinityDungeon);
		}
		else if (gameStageTypeFromRegionId == GameStageType.GuildRaidDungeon)
		{
			this.uiDungeonList = this.uiGuildRaidDungeonList;
			this.uiDungeonListType.OnOnlyAtIndex(3);
			lordInfoGUI.InitAsMenu(MenuType.GuildRaid);
			NetworkManager.instance.SendGuildRaidList();
		}
		else
		{
			this.uiDungeonList = this.uiNormalDungeonList;
			this.uiDungeonListType.OnOnlyAtIndex(0);
			lordInfoGUI.InitAsMenu(MenuType.DungeonList);
		}
		// regionID is set before UpdateRegionEvent reads it, and the panel's region info is filled
		// before the panel is activated.
		RegionData curRegion = DungeonManager.instance.curRegion;
		this.regionID = curRegion.regionId;
		this.uiDungeonList.UpdateRegionInfo();
		this.UpdateRegionEvent();
		this.uiDungeonList.Activate();
		GUIManager.instance.dungeonGUIManager.DoRegionClearDirection(false);
		// The route direction is refreshed only when the dimension panel is the active one.
		if (this.uiDungeonList == this.uiDimensionDungeonList)
		{
			EventGenerator.instance.UpdateDimensionBreakRouteDirection();
		}
	}

	private void UpdateRegionEvent()
	{
		this.uiEventInfo.SetEventRegion(this.regionID);
		// Looks up an in-dungeon coin reward event for this region. When there is none, the title
		// is hidden. Otherwise the title shows the shared coin tooltip, and the sprite's atlas and
		// name come from the event's coinSpriteName.
		EventCoinEventInfo coinEventInfo = EventManager.instance.GetCoinEventInfo(CoinEventGetType.CoinRewardInDungeon, this.regionID, -1);
		if (coinEventInfo == null)
		{
			this.uiCoinEventTitle.gameObject.SetActive(false);
		}
		else
		{
			this.uiCoinEventTitle.gameObject.SetActive(true);
			this.uiCoinEventTitle.text = string.Format(StringTableManager.GetString(UIText.EventCoinDescInDungeonList), EventManager.instance.coinEventTooltip);
			this.uiCoinEventSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(coinEventInfo.coinSpriteName, string.Empty);
			this.uiCoinEventSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(coinEventInfo.coinSpriteName, string.Empty);
		}
	}

	private void OnCloseButtonPressed()
	{
		// Both the close and home handlers clear the material dungeon target to -1 before
		// navigating.
		DungeonManager.instance.targetMaterialDungeonID = -1;
		// Region 1280 closes the list and opens the PVP lobby, region 1024 opens the guild lobby,
		// and any other region returns to the world map.
		if (DungeonManager.instance.curRegionId == 1280)
		{
			GUIManager.instance.CloseWindow(WindowType.DungeonList);
			GUIManager.instance.OpenWindow(WindowType.PVPLobby);
		}
		else if (DungeonManager.instance.curRegionId == 1024)
		{
			GUIManager.instance.CloseWindow(WindowType.DungeonList);
			GUIManager.instance.OpenWindow(WindowType.GuildLobbyGUI);
		}
		else
		{
			GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
		}
	}

	private void OnHomeButtonPressed()
	{
		DungeonManager.instance.targetMaterialDungeonID = -1;
		GUIManager.instance.dungeonGUIManager.ReturnMainLobby();
	}

	private void OnLeftArrowButtonPressed(GameObject go)
	{
		// The neighbouring region is entered only if GameRule allows it, and then the list is
		// reopened for that region through dungeonGUIManager. Otherwise a cancel sound plays and
		// the current list stays.
		int num = DungeonManager.instance.PreviousRegionAtRegionID(DungeonManager.instance.curRegionId);
		if (GameRule.PossibleEnterRegion(num, false))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(num);
		}
		else
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		}
	}

	private void OnRightArrowButtonPressed(GameObject go)
	{
		// Same flow as the left arrow, but uses the next region id.
		int num = DungeonManager.instance.NextRegionAtRegionID(DungeonManager.instance.curRegionId);
		if (GameRule.PossibleEnterRegion(num, false))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(num);
		}
		else
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		}
	}

	private void OnEventStartDimensionBreak(DimensionBreakNetworkEventType eventType, ErrorCodes errorCode)
	{
		// Only the start and start-failed results are handled; all other dimension-break events
		// are ignored.
		if (eventType != DimensionBreakNetworkEventType.StartDimensionBreak && eventType != DimensionBreakNetworkEventType.StartDimensionBreakFailed)
		{
			return;
		}
		if (eventType == DimensionBreakNetworkEventType.StartDimensionBreak)
		{
			// A restart is shown only when the dimension panel is active. The completion handler
			// is subscribed before the popup opens so that its finish is not missed.
			if (this.uiDungeonList == this.uiDimensionDungeonList)
			{
				this.uiDimensionDungeonList.Deactivate();
				this.uiDimensionDungeonList.ActivateForRestart();
				this.uiDungeonList.UpdateRegionInfo();
				EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DimensionBreakDirectionPopup);
				DimensionBreakDirectionPopup dimensionBreakDirectionPopup = GUIManager.instance.GetWindow(WindowType.DimensionBreakDirectionPopup) as DimensionBreakDirectionPopup;
				EventGenerator.instance.OnDimensionBreakDirectionPopupCompletedEvent += new EventGenerator.DelegateDimensionBreakDirectionPopupCompleted(this.OnRestartDirectionPopupCompleted);
				dimensionBreakDirectionPopup.OpenWindowForRestart();
			}
		}
		else
		{
			// On failure, a server alarm is shown with the returned error code.
			AlarmManager.instance.AlarmServerMessage("REQ_STAGE_MATCHING", errorCode, string.Empty, null, false);
		}
	}

	private void OnRestartDirectionPopupCompleted()
	{
		// The handler unsubscribes itself, so it runs once per restart. It then refreshes the
		// route and enables the restart button after 0.6 seconds.
		EventGenerator.instance.OnDimensionBreakDirectionPopupCompletedEvent -= new EventGenerator.DelegateDimensionBreakDirectionPopupCompleted(this.OnRestartDirectionPopupCompleted);
		EventGenerator.instance.UpdateDimensionBreakRouteDirection();
		this.uiDimensionDungeonList.ActivateRestartButtonWithDelay(0.6f);
	}

	private void OnChangeEventCoin(CoinEventStateType stateType)
	{
		// Any coin state change rebuilds the whole coin event display; stateType is not used.
		this.UpdateRegionEvent();
	}

	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int dataID)
	{
		// Maps a tutorial phase to a button object. Unhandled phases leave it null, and only an
		// object that is active is passed on together with its parent.
		GameObject eventGameObject = null;
		switch (uiType)
		{
		case TutorialUIBtnPhase.RegionMapBackButton:
		{
			LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
			eventGameObject = lordInfoGUI.uiCloseButton.gameObject;
			break;
		}
		case TutorialUIBtnPhase.Dungeon0001:
		case TutorialUIBtnPhase.Dungeon0003:
			// These two phases read from whichever panel is active, while the dimension island
			// phases always read from the dimension panel.
			eventGameObject = this.uiDungeonList.GetDungeonIconGo(uiType);
			break;
		case TutorialUIBtnPhase.DimensionIslandEntryButton:
		case TutorialUIBtnPhase.LostIslandEntryRegionButton:
			eventGameObject = this.uiDimensionDungeonList.GetDungeonIconGo(uiType);
			break;
		}
		if (eventGameObject != null && eventGameObject.activeSelf)
		{
			evnetbtn.SetEventGameObject(eventGameObject, eventGameObject.transform.parent, -1, true, true);
		}
	}
}
