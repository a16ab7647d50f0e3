/*
 * Runs the PVP lobby menu, whose PVP, Dimension Break and placeholder buttons lead on to other
 * screens. OpenWindow also opens the LordInfo window as this menu's header and hooks its close
 * button, and CloseWindow unhooks and closes it, so the two calls must stay paired. Button states
 * come from dungeon-clear rules each time the window opens. A press checks that state and a
 * creature count of at least 4 before moving on. Dimension Break is entered in two steps: the
 * button asks DimensionBreakManager, and the lobby closes only when the network result event
 * arrives while this object is enabled.
 */
using UnityEngine;

public class PVPLobbyGUI : WindowGUI
{
	#region Inspector name
	[SerializeField] public MenuButton uiPVPButton;
	[SerializeField] private MenuButton uiDimensionButton;
	[SerializeField] private MenuButton uiComingSoonButton;
	[SerializeField] private UILabel uiPVPDesc;
	[SerializeField] private UILabel uiDimensionDesc;
	[SerializeField] private UILabel uiComingSoonDesc;
	#endregion

#region Properties
	/// <summary>
	/// One-shot return target for the exit button: HeroInfo sends exit back to the hero info menu,
	/// and any other value sends it to the main lobby. It is reset to None after each exit and on
	/// each LordInfo home press.
	/// </summary>
	private WindowType _reservedReturnMenu;
	public WindowType reservedReturnMenu { get { return _reservedReturnMenu; } set { _reservedReturnMenu = value; } }
#endregion

	#region System
	// Init
	protected override void Awake()
	{
		// Labels are set once in Awake, not on each open.
		uiPVPButton.SetLabel(StringTableManager.GetString(UIText.CommonPVP));
		uiDimensionButton.SetLabel(StringTableManager.GetString(UIText.CommonDimension));
		uiComingSoonButton.SetLabel(string.Empty);
		uiPVPDesc.text = StringTableManager.GetString(UIText.PVPLobbyPVPDesc);
		uiDimensionDesc.text = StringTableManager.GetString(UIText.PVPLobbyDimensionDesc);
		uiComingSoonDesc.text = StringTableManager.GetString(UIText.PVPLobbyCominSoonDesc);

		// Click handlers are added once here and removed in OnDestroy.
		UIEventListener.Get(uiPVPButton.gameObject).onClick += OnPVPButtonPressed;
		UIEventListener.Get(uiDimensionButton.gameObject).onClick += OnDimensionButtonPressed;
		UIEventListener.Get(uiComingSoonButton.gameObject).onClick += OnComingSoonButtonPressed;
	}

	/// <summary>
	/// The dimension-break result listener is live only while the object is enabled, so a result
	/// that arrives while it is disabled is not handled here.
	/// </summary>
	protected override void OnEnable()
	{
		// Event
		EventGenerator.instance.OnDimensionBreakNetworkEvent += OnEventStartDimensionBreak;
	}

	protected override void OnDisable()
	{
		// Event
		if(EventGenerator.instance != null)
		{
			EventGenerator.instance.OnDimensionBreakNetworkEvent -= OnEventStartDimensionBreak;
		}
	}

	protected override void Start()
	{
		// LordInfo's home button clears the reserved return menu, so a later exit goes to the main
		// lobby.
		var lordInfoWindow = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfoWindow.OnHomeButtonInLordInfoEvent += OnHomeButtonPressed;
	}

	protected override void OnDestroy()
	{
		var lordInfoWindow = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		if (lordInfoWindow != null)
		{
			lordInfoWindow.OnHomeButtonInLordInfoEvent -= OnHomeButtonPressed;
		}

		if (uiPVPButton != null)
		{
			UIEventListener.Get(uiPVPButton.gameObject).onClick -= OnPVPButtonPressed;
		}

		if (uiDimensionButton != null)
		{
			UIEventListener.Get(uiDimensionButton.gameObject).onClick -= OnDimensionButtonPressed;
		}

		if (uiComingSoonButton != null)
		{
			UIEventListener.Get(uiComingSoonButton.gameObject).onClick -= OnComingSoonButtonPressed;
		}
	}

	public override bool OpenWindow()
	{
		// LordInfo is opened and set up as the PVPLobby header, and its close button becomes this
		// window's exit; CloseWindow removes that handler again.
		var lordInfoWindow = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfoWindow.OpenWindow();
		lordInfoWindow.InitAsMenu(MenuType.PVPLobby);
		lordInfoWindow.OnCloseButtonInLordInfoEvent += OnExitButtonPressed;

		// A button set Off here still receives clicks; its press handler shows the lock message
		// instead of proceeding.
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.PVP))
		{
			uiPVPButton.state = ButtonState.On;
		}
		else
		{
			uiPVPButton.state = ButtonState.Off;
		}
		uiPVPButton.SetNew(false);

		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.DimensionBreak))
		{
			uiDimensionButton.state = ButtonState.On;
		}
		else
		{
			uiDimensionButton.state = ButtonState.Off;
		}
		uiDimensionButton.SetNew(false);

		// The placeholder button is always Off.
		uiComingSoonButton.state = ButtonState.Off;
		uiComingSoonButton.SetNew(false);

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		// Undoes the LordInfo hookup made in OpenWindow before this window closes.
		var lordInfoWindow = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfoWindow.OnCloseButtonInLordInfoEvent -= OnExitButtonPressed;
		lordInfoWindow.CloseWindow();

		return base.CloseWindow();
	}

	private void OnExitButtonPressed()
	{
		// Closing first also closes LordInfo before the target window opens.
		CloseWindow();

		// Example: with reservedReturnMenu set to HeroInfo, hero info opens with its back target
		// set to the creature-inventory transfer, and the field then returns to None.
		if(_reservedReturnMenu == WindowType.HeroInfo)
		{
			var window = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI;
			window.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToCretureInventory);
			window.OpenWindow();
			window.OpenMenu();
		}
		else
		{
			GUIManager.instance.OpenWindow(WindowType.MainLobby);
		}

		_reservedReturnMenu = WindowType.None;
	}

	private void OnHomeButtonPressed()
	{
		_reservedReturnMenu = WindowType.None;
	}

	// PVP
	private void OnPVPButtonPressed(GameObject go)
	{
		// Checks run in order: a locked button gives the lock message, and fewer than 4 creatures
		// (e.g. 3) gives the team message. Only when both pass does the lobby close and the PVP
		// window open.
		if(uiPVPButton.state == ButtonState.Off)
		{
			// click sound
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(
				StringTableManager.GetString(MenuLockType.PVP),
				null,
				false
				);
		}
		else if(InventoryCreatureManager.instance.count < 4)
		{
			// click sound
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MessageBoxType.PVPTeam), null, false);
		}
		else
		{
			// click sound
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);

			CloseWindow();
			GUIManager.instance.OpenWindow(WindowType.PVP);
		}
	}

	// Dimension Break
	private void OnDimensionButtonPressed(GameObject go)
	{
		if (uiDimensionButton.state == ButtonState.Off)
		{
			// click sound
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(
				StringTableManager.GetString(MenuLockType.DimensionBreak),
				null,
				false
				);
		}
		else if (InventoryCreatureManager.instance.count < 4)
		{
			// click sound
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MessageBoxType.PVPTeam), null, false);
		}
		else
		{
			// click sound
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);

			// The lobby is not closed here; OnEventStartDimensionBreak closes it once the start
			// request succeeds.
			DimensionBreakManager.instance.OnEnterDungeonList(1280);
		}
	}

	// Coming soon
	private void OnComingSoonButtonPressed(GameObject go)
	{
		// click sound
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
	}

	// DimensionBreak
	private void OnEventStartDimensionBreak(DimensionBreakNetworkEventType eventType, ErrorCodes errorCode)
	{
		// Success closes this lobby and opens the dungeon list. Failure shows a server message
		// with the returned error code and keeps the lobby open. Other event types are ignored.
		switch (eventType)
		{
		case DimensionBreakNetworkEventType.StartDimensionBreakSucceed:
			CloseWindow();
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(1280);
			break;
		case DimensionBreakNetworkEventType.StartDimensionBreakFailed:
			AlarmManager.instance.AlarmServerMessage("REQ_STAGE_MATCHING", errorCode, string.Empty, null, false);
			break;
		}
	}

	// Tutorial
	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		// Maps a tutorial phase to its button. Other phases leave this null, and nothing is
		// registered; nothing is registered for an inactive button either.
		GameObject srcBtnObject = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.DimensionIconButton:
				srcBtnObject = uiDimensionButton.gameObject;
				break;

			case TutorialUIBtnPhase.HonorIconButton:
				srcBtnObject = uiPVPButton.gameObject;
				break;
		}


		if (srcBtnObject != null && srcBtnObject.activeSelf == true)
		{
			evnetbtn.SetEventGameObject(srcBtnObject, srcBtnObject.transform.parent, -1, true, true);
		}
	}
#endregion
}
