/*
 * Lets the player pick one of six growth menus and jump to the matching screen. The six
 * SpriteOnOff buttons work as a radio group: each handler turns every button off, turns its own
 * button on, stores the choice in menuType and shows that menu's description. Start fills every
 * label from the string table, wires the click handlers and preselects the dungeon board entry.
 * OnDestroy removes the same handlers. The Go button reads menuType, checks the menu's
 * dungeon-clear unlock, and either shows a message or moves to the lobby screen or shop for that
 * menu. This popup is not closed by Go.
 */
using UnityEngine;

public class FosterPopup : WindowGUI
{
	[SerializeField] private SpriteOnOff uiDungeonBoardButton	= null;
	[SerializeField] private SpriteOnOff uiPotentialButton		= null;
	[SerializeField] private SpriteOnOff uiEXPComposeButton		= null;
	[SerializeField] private SpriteOnOff uiRebirthButton		= null;
	[SerializeField] private SpriteOnOff uiEquipSetButton		= null;
	[SerializeField] private SpriteOnOff uiEquipGradeUPButton	= null;
	[SerializeField] private UIButton uiGoButton				= null;
	[SerializeField] private UIButton uiCloseButton				= null;
	[SerializeField] private UILabel uiTitle					= null;
	[SerializeField] private UILabel uiDesc						= null;

	/// <summary>
	/// Current choice read by OnGoButtonPressed. It starts as None, and Start sets it to
	/// DungeonBoard.
	/// </summary>
	private ForsterMenuType menuType = ForsterMenuType.None;

	protected override void Awake()
	{
		
	}
	
	protected override void OnEnable()
	{

	}
	
	protected override void OnDisable()
	{

	}
	
	protected override void Start()
	{
		// Labels are set once here. Only uiDesc changes later, as the selection changes.
		uiDungeonBoardButton.SetLabel	( StringTableManager.GetString(UIText.ForsterDungeonBoardButtonText) );
		uiPotentialButton.SetLabel		( StringTableManager.GetString(UIText.ForsterPotentialButtonText) );
		uiEXPComposeButton.SetLabel		( StringTableManager.GetString(UIText.ForsterEXPComposeButtonText) );
		uiRebirthButton.SetLabel		( StringTableManager.GetString(UIText.ForsterRebirthButtonText) );
		uiEquipSetButton.SetLabel		( StringTableManager.GetString(UIText.ForsterEquipSetButtonText) );
		uiEquipGradeUPButton.SetLabel	( StringTableManager.GetString(UIText.ForsterEquipGradeUPButtonText) );
		uiGoButton.titleText			= ( StringTableManager.GetString(UIText.ForsterOKButtonText) );
		uiTitle.text					= ( StringTableManager.GetString(UIText.ForsterTitle) );
		uiDesc.text						= ( StringTableManager.GetString(UIText.ForsterNontSelectButtonDesc) );

		UIEventListener.Get(uiDungeonBoardButton.gameObject).onClick		+= OnDungeonBoardButtonPressed;
		UIEventListener.Get(uiPotentialButton.gameObject).onClick			+= OnPotentailButtonPressed;
		UIEventListener.Get(uiEXPComposeButton.gameObject).onClick			+= OnEXPComposeBoardButtonPressed;
		UIEventListener.Get(uiRebirthButton.gameObject).onClick				+= OnRebirthButtonPressed;
		UIEventListener.Get(uiEquipSetButton.gameObject).onClick			+= OnEquipSetButtonPressed;
		UIEventListener.Get(uiEquipGradeUPButton.gameObject).onClick		+= OnEquipGradeUPButtonPressed;
		UIEventListener.Get(uiGoButton.gameObject).onClick					+= OnGoButtonPressed;
		UIEventListener.Get(uiCloseButton.gameObject).onClick				+= OnCloseButtonPressed;

		// Passing null marks this as a code call, so the default selection plays no touch sound.
		OnDungeonBoardButtonPressed(null);
	}

	/// <summary>
	/// Each button is checked before unhooking, because a serialized reference may be unassigned or
	/// already destroyed when teardown runs.
	/// </summary>
	protected override void OnDestroy()
	{
		if (uiDungeonBoardButton != null)
		{
			UIEventListener.Get(uiDungeonBoardButton.gameObject).onClick	-= OnDungeonBoardButtonPressed;
		}
		
		if (uiPotentialButton != null)
		{
			UIEventListener.Get(uiPotentialButton.gameObject).onClick		-= OnPotentailButtonPressed;
		}

		if (uiEXPComposeButton != null)
		{
			UIEventListener.Get(uiEXPComposeButton.gameObject).onClick		-= OnEXPComposeBoardButtonPressed;
		}

		if (uiRebirthButton != null)
		{
			UIEventListener.Get(uiRebirthButton.gameObject).onClick			-= OnRebirthButtonPressed;
		}

		if (uiEquipSetButton != null)
		{
			UIEventListener.Get(uiEquipSetButton.gameObject).onClick		-= OnEquipSetButtonPressed;
		}

		if (uiEquipGradeUPButton != null)
		{
			UIEventListener.Get(uiEquipGradeUPButton.gameObject).onClick		-= OnEquipGradeUPButtonPressed;
		}

		if (uiGoButton != null)
		{
			UIEventListener.Get(uiGoButton.gameObject).onClick				-= OnGoButtonPressed;
		}

		if (uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick				-= OnCloseButtonPressed;
		}
	}

	public override bool OpenWindow()
	{
		// Clears every highlight on open. menuType and the description text are left as they were,
		// so Go still acts on the last choice until another button is pressed.
		AllButtonStateOff();

		return base.OpenWindow();
	}

    /// <summary>
    /// Every selection handler calls this before turning its own button on, so exactly one button
    /// shows On after any press.
    /// </summary>
    private void AllButtonStateOff()
	{
		uiDungeonBoardButton.state = ButtonState.Off;
		uiPotentialButton.state = ButtonState.Off;
		uiEXPComposeButton.state = ButtonState.Off;
		uiRebirthButton.state = ButtonState.Off;
		uiEquipSetButton.state = ButtonState.Off;
		uiEquipGradeUPButton.state = ButtonState.Off;
	}

	private void OnDungeonBoardButtonPressed(GameObject go)
	{
		// This is the only handler that checks go for null, because Start calls it directly.
		if (go != null)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		}

		AllButtonStateOff();

		uiDungeonBoardButton.state = ButtonState.On;

		menuType = ForsterMenuType.DungeonBoard;

		uiDesc.text					= ( StringTableManager.GetString(UIText.ForsterDungeonBoardDesc) );
    }

	private void OnPotentailButtonPressed(GameObject go)
	{	
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		AllButtonStateOff();
		
        uiPotentialButton.state = ButtonState.On;

		menuType = ForsterMenuType.Potentail;

		uiDesc.text					= ( StringTableManager.GetString(UIText.ForsterPotentialDesc) );
    }

	private void OnEXPComposeBoardButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		AllButtonStateOff();

		uiEXPComposeButton.state = ButtonState.On;

		menuType = ForsterMenuType.EXPCompose;
		uiDesc.text					= ( StringTableManager.GetString(UIText.ForsterEXPComposeDesc) );
	}

	private void OnRebirthButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		AllButtonStateOff();

		uiRebirthButton.state = ButtonState.On;

		menuType = ForsterMenuType.Rebirth;
		uiDesc.text					= ( StringTableManager.GetString(UIText.ForsterRebirthDesc) );
	}

	private void OnEquipSetButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		AllButtonStateOff();

		uiEquipSetButton.state = ButtonState.On;

		menuType = ForsterMenuType.EquipSet;
		uiDesc.text					= ( StringTableManager.GetString(UIText.ForsterEquipSetDesc) );
	}

	private void OnEquipGradeUPButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		AllButtonStateOff();

		uiEquipGradeUPButton.state = ButtonState.On;

		menuType = ForsterMenuType.EquipGradeUP;
		uiDesc.text					= ( StringTableManager.GetString(UIText.ForsterEquipGradeUPDesc) );
	}

	private void OnGoButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Finds the player's creature: the first valid member in slots 0 to 4 of the played team,
		// or -1 if none is valid. For example, if slot 0 is empty and slot 1 holds 42, the result
		// is 42.
		long playerCreatureID = -1;  // 플레이어 소환수
		for (int slot = 0; slot < 5; slot++)
		{
			long memberID = AttackTeamManager.instance.GetMember(AttackTeamManager.instance.playedTeamIndex, slot);
			if (Global.IsValidValue(memberID))
			{
				playerCreatureID = memberID;
				break;
			}
		}

		// Looked up once before the switch, and used only by the three hero menu cases.
		InventoryCreatureData playerCreature = InventoryCreatureManager.instance.GetItem(playerCreatureID);
		// A menu of None matches no case, so pressing Go then only plays the sound.
		switch(menuType)
		{
		case ForsterMenuType.DungeonBoard:
			// The dungeon board entry is not usable from here, so it only shows a message.
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ClientMessage.NoUseTheMenu));
			break;
		case ForsterMenuType.Potentail:
			// Potential, EXPCompose and Rebirth follow the same steps. If the menu is still
			// locked, show its lock message and stop. Otherwise switch to the lobby, create and
			// open HeroInfo with the creature inventory as its back target, and select the
			// player's creature with the matching hero menu.
			if(false == GameRule.CanOpenMenuByDungeonClear(MenuLockType.PotentailGradeUP))
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.PotentailGradeUP));
				return;
			}

			EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.DungeonToLobby);

			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfo);

			HeroInfoMenuGUI hero = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI;
			// The back menu is set before OpenWindow, and the creature is selected after the
			// window is open.
			hero.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToCretureInventory);	
			hero.OpenWindow();	

		
			hero.OnSelectItemAtInvenData(playerCreature, HeroMenuType.Potential);
			break;

		case ForsterMenuType.EXPCompose:
			if(false == GameRule.CanOpenMenuByDungeonClear(MenuLockType.EXPCompose))
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.EXPCompose));
				return;
			}

			EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.DungeonToLobby);

			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfo);

			HeroInfoMenuGUI hero2 = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI;
			hero2.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToCretureInventory);	
			hero2.OpenWindow();
	
	
			hero2.OnSelectItemAtInvenData(playerCreature, HeroMenuType.LevelUP);
			break;

		case ForsterMenuType.Rebirth:
			if(false == GameRule.CanOpenMenuByDungeonClear(MenuLockType.Rebirth))
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Rebirth));
				return;
			}

			EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.DungeonToLobby);

			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfo);

			HeroInfoMenuGUI hero3 = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI;
			hero3.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToCretureInventory);	
			hero3.OpenWindow();
	
	
			hero3.OnSelectItemAtInvenData(playerCreature, HeroMenuType.Rebirth);
			break;

		case ForsterMenuType.EquipSet:
			// The EquipSet entry is gated by the Shop unlock. It picks the shop's Equip tab and
			// requests the shop list from the server without creating a window here.
			if(false == GameRule.CanOpenMenuByDungeonClear(MenuLockType.Shop))
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Shop));
				return;
			}

			// The tab is chosen before the request, so the shop opens on Equip once the server's
			// list comes back.
			ShopManager.instance.SetOpenUITab(ShopUITabMenu.Equip);
			NetworkManager.instance.SendShopDataList();
			break;

		case ForsterMenuType.EquipGradeUP:
			// The EquipGradeUP entry is gated by the EquipSet unlock. It switches to the lobby and
			// opens the equipment menu.
			if(false == GameRule.CanOpenMenuByDungeonClear(MenuLockType.EquipSet))
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.EquipSet));
				return;
			}

			EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.DungeonToLobby);

			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentMenu);

			EquipmentMenuGUI equipSet = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
			equipSet.OpenWindow();
			break;
		}
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		// Plays the cancel sound and closes; the selection is kept for the next open.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		CloseWindow();
    }
}
