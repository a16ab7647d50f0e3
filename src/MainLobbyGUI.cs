/*
 * Runs the main lobby window. Awake sets the localized button labels, attaches the click handlers
 * and adds the EventGenerator subscriptions that last for the object's whole life. OnEnable and
 * OnDisable add and remove the subscriptions that matter only while the lobby is visible.
 * OpenWindow rebuilds the menu states, the package-shop rows and the scroll layout, then starts a
 * coroutine that runs two frames later. That coroutine chains attendance requests through
 * OnPostAttendanceEvent, then the package popup, potential restore, game snapshot restore, guide
 * quest and account-connect prompt, and each step that shows something ends the chain. Most menu
 * buttons close the lobby before opening their own window, and in visit modes a panel shows the
 * visited player instead of the owner's lord info.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainLobbyGUI : WindowGUI
{
	/// <summary>
	/// UpdateLobbyBackground replaces the atlas from lord data on every Init, and the sprite name
	/// is then copied from the atlas name.
	/// </summary>
	[UnityEngine.SerializeField] public UISprite					uiBackground;
														
	[UnityEngine.SerializeField] public LordInfoLobbyGUI			uiLordInfo;
	[UnityEngine.SerializeField] public MenuButton					uiButtonStory;
	[UnityEngine.SerializeField] public MenuButton					uiButtonCreatureInfo;
	[UnityEngine.SerializeField] public MenuButton					uiButtonEquipMenu;
	[UnityEngine.SerializeField] public MenuButton					uiButtonMonsterMenu;
	[UnityEngine.SerializeField] public MenuButton					uiExpeditionButton;
	/// <summary>
	/// Indexed by expedition level minus one. UpdateExpeditionLevel activates only the matching
	/// entry, and SetExpeditionImageAnimation plays that entry's AnimationSwith while any
	/// expedition is working.
	/// </summary>
	[UnityEngine.SerializeField] private UISprite[]				uiExpeditionLevelImage;								// 원정 탐색대 레벨에 따른 이미지
	[UnityEngine.SerializeField] public MenuButton					uiButtonShop;
	/// <summary>
	/// While the shop's set-equip event is running, this shows that event's icon. Otherwise
	/// InitAtMenus puts back the fixed normal icon name.
	/// </summary>
	[UnityEngine.SerializeField] public UISprite					shopButtonImage;
	[UnityEngine.SerializeField] public MenuButton					uiButtonPVP;
	
	[UnityEngine.SerializeField] public MenuButton					uiButtonWorldMap;
	[UnityEngine.SerializeField] public MenuButton					uiButtonFriend;
	[UnityEngine.SerializeField] public MenuButton					uiButtonCollection;
	[UnityEngine.SerializeField] public MenuButton					uiButtonLaboratory;
	[UnityEngine.SerializeField] public MenuButton					uiButtonLordMenu;
	[UnityEngine.SerializeField] public MenuButton					uiButtonEvent;
	[UnityEngine.SerializeField] public MenuButton					uiButtonAttend;
	[UnityEngine.SerializeField] public MenuButton					uiButtonShortTermAttend;
	[UnityEngine.SerializeField] public MenuButton					uiButtonEquipmentDictionary;

	[UnityEngine.SerializeField] public ChattingMiniPopupGUI		uiMiniChatting;
	/// <summary>
	/// The first row of package popup buttons. InitAtPackageShopPopupButtonsWithMDButton fills it
	/// with every passing popup whose packageOrder is not 2, in table order, and positions it after
	/// the monthly delivery slot when that button is visible.
	/// </summary>
	[UnityEngine.SerializeField] public PackageShopPopupButton[]	uiPackageShopPopupButtons;
	/// <summary>
	/// The second row, filled only with popups whose packageOrder is 2. Both rows share
	/// OnPackagePopupButtonPressed, which reads the popup id from the pressed button.
	/// </summary>
	[UnityEngine.SerializeField] public PackageShopPopupButton[]	uiPackageShopPopupButtons2;

	[UnityEngine.SerializeField] public MenuButton					uiButtonGameCenter;
	[UnityEngine.SerializeField] public MenuButton					uiButtonGoogleService;
	[UnityEngine.SerializeField] public MenuButton					uiButtonGoggleLeaderBoard;	//하트기여도 LeaderBoard
	[UnityEngine.SerializeField] public MenuButton					uiButtonGoggleAchievement;
	[UnityEngine.SerializeField] public MenuButton					uiButtonGoogleRecording;
	[UnityEngine.SerializeField] public UISprite					uiTableForRecording;
	[UnityEngine.SerializeField] public AttackTeamInMainLobbyGUI	uiAttackTeam;
	/// <summary>
	/// ChangeModelMode sets this On when the attack team shows 3D models. While visiting,
	/// OnClickFriendLeave treats Off as a request to switch back to models rather than to leave.
	/// </summary>
	[UnityEngine.SerializeField] public SpriteOnOff					uiMyButtonMode;
	[UnityEngine.SerializeField] public MenuButton					uiButtonMonthlyDelivery;
	/// <summary>
	/// Shows the raw remaining monthly delivery count. OnUpdateMonthlyDeliveryRemainCount writes it
	/// together with the lobby label below.
	/// </summary>
	[UnityEngine.SerializeField] public UILabel						uiLabelMonthlyDeliveryRemainDay;
	[UnityEngine.SerializeField] public UILabel						uiLabelLobbyMonthlyDeliveryRemainDay;
	[UnityEngine.SerializeField] public UnityEngine.GameObject uiMonthlyDeliveryDayObject;
	/// <summary>
	/// Shown only when deliveries remain and the first packages group panel is closed, so the count
	/// is not drawn under the open panel.
	/// </summary>
	[UnityEngine.SerializeField] public UnityEngine.GameObject uiLobbyMonthlyDeliveryDayObject;

	[UnityEngine.SerializeField] public UIScrollView				uiButtonScrollView;
	/// <summary>
	/// Two arrow hints. Index 1 shows near the start of the scroll or when the first laid-out
	/// button is below the screen; index 0 shows only near the end. Both entries are indexed
	/// directly, so the array needs at least two.
	/// </summary>
	[UnityEngine.SerializeField] public UnityEngine.GameObject[]    uiButtonScrollArrows;
	/// <summary>
	/// Buttons stacked vertically by RePositionButtonsInScrollView in array order. Inactive entries
	/// are skipped, so they leave no gap.
	/// </summary>
	[UnityEngine.SerializeField] public ButtonRePosition[]			uiRePositionGapsInScroll;
	[UnityEngine.SerializeField] public UnityEngine.GameObject[]	uiRePositionButtonsInScrollView;
	/// <summary>
	/// Only x is read here. InitAtMenus takes x off the contents group background width for each
	/// hidden attendance button.
	/// </summary>
	[UnityEngine.SerializeField] public Vector3						gapForRePositionInScrollView = new Vector3(135f, 115f);
	
	[UnityEngine.SerializeField] public MenuButton					uiButtonStronger;
	[UnityEngine.SerializeField] public MenuButton					uiButtonGuild;
	[UnityEngine.SerializeField] public MenuButton					uiButtonEventCoin;
	[UnityEngine.SerializeField] public UILabel						uiEventCoinCount;
	[UnityEngine.SerializeField] public UILabel						uiEventCoinTime;
	[UnityEngine.SerializeField] public UISprite					uiEventCoinImage;

	[UnityEngine.SerializeField] public UnityEngine.GameObject     uiEventShopGO;
	[UnityEngine.SerializeField] public UnityEngine.GameObject     uiEventBingoGO;

	[UnityEngine.SerializeField] public MenuButton					uiButtonContentsGroup;
	[UnityEngine.SerializeField] public UnityEngine.GameObject		uiContentsGroupClose;
	[UnityEngine.SerializeField] public UnityEngine.GameObject		uiContentsGroup;
    [UnityEngine.SerializeField] public MenuButton  uiButtonPackagesGroup;
    [UnityEngine.SerializeField]    private  UISprite       uiButtonPackagesGroupIcon;
    [UnityEngine.SerializeField] public UnityEngine.GameObject		uiPackagesGroupClose;
	[UnityEngine.SerializeField] public UnityEngine.GameObject		uiPackagesGroup;
	[UnityEngine.SerializeField] public UISprite					uiPackagesGroupBg;
    [UnityEngine.SerializeField] public MenuButton uiButtonPackagesGroup2;
    [UnityEngine.SerializeField]    private UISprite       uiButtonPackagesGroup2Icon;
    [UnityEngine.SerializeField] public UnityEngine.GameObject		uiPackagesGroupClose2;
    [UnityEngine.SerializeField] public UnityEngine.GameObject uiPackagesGroup2;
    [UnityEngine.SerializeField] public UISprite uiPackagesGroupBg2;
    /// <summary>
    /// The width of one slot in the package rows. It sets each button's x position, the background
    /// widths and, through SetColliderSize, the collider widths.
    /// </summary>
    [UnityEngine.SerializeField] public float gapForRePositionPackageItems = 135f;
	/// <summary>
	/// InitAtMenus resets this to 668 on every open and then narrows it for each hidden attendance
	/// button.
	/// </summary>
	[UnityEngine.SerializeField] public UISprite uiContentsGroupBg;
	
	[UnityEngine.SerializeField] private MenuButton					uiButtonCrossPromotion;

    [UnityEngine.SerializeField] public MenuButton                  uiButtonGuideQuest;
    /// <summary>
    /// The x position used when the guide quest button is the first visible entry in
    /// RePositionGuidServiceButtons. Other first entries go to x = 0.
    /// </summary>
    [UnityEngine.SerializeField]    private Vector3                 uiButtonGuideQuestLocalPosition;
    [UnityEngine.SerializeField] public UILabel                     uiLabelGuideQuestTitle;
    [UnityEngine.SerializeField] public UILabel                     uiLabelGuideQuestSubTitle;
    [UnityEngine.SerializeField] public UILabel                     uiLabelGuideQuestTitle2;
    [UnityEngine.SerializeField] public UILabel                     uiLabelGuideQuestSubTitle2;

    [UnityEngine.SerializeField] public UnityEngine.GameObject      uiGuideQuestNotClear;
    [UnityEngine.SerializeField] public UnityEngine.GameObject      uiGuideQuestClear;

    /// <summary>
    /// Laid out right to left by RePositionGuidServiceButtons. Only the first two active entries
    /// stay visible.
    /// </summary>
    [UnityEngine.SerializeField] public ButtonRePosition[]			uiRePositionButtonsWithGuideQuestButton;

    [UnityEngine.SerializeField] public MenuButton                  uiButtonEventMenu;

	/// <summary>
	/// On in the owner's own lobby and Off in any visit mode, as set by LordInfoDataInit.
	/// </summary>
	[UnityEngine.SerializeField] private SpriteOnOff			    uiOwnerButtonMenuOnOff;
	[UnityEngine.SerializeField] private UISprite					uiFriendLordIcon;
	[UnityEngine.SerializeField] private UILabel					uiFriendNickName;
	[UnityEngine.SerializeField] private UILabel					uiFriendLordLevel;
	[UnityEngine.SerializeField] private UILabel					uiFriendBattlePoint;
	[UnityEngine.SerializeField] private UIButton					uiButtonFriendCreatureInfo;
	[UnityEngine.SerializeField] private UIButton					uiButtonFriendAdd;
	[UnityEngine.SerializeField] private UIButton					uiButtonFriendLeave;
	[UnityEngine.SerializeField] private UIButton					uiButtonFriendGuild;

	/// <summary>
	/// Holds whichever inventory window was opened last, creature or monster, so both are driven
	/// through the InventoryBaseGUI calls Init and OpenInventory.
	/// </summary>
	private InventoryBaseGUI								    uiInventory;
	private VisitMode reserveGuildVisitMode = VisitMode.None;
	private float													elapsedCoocooDungeonInfo;
	private const float												coocooDungeonInfoUpdateTime = 10f;
	/// <summary>
	/// Cleared only in Awake and set after the first attendance chain. Later openings of the same
	/// instance skip attendance and go straight to the package popup and restore checks.
	/// </summary>
	private bool isAttendanceChecked = false;
	/// <summary>
	/// Static, so it is shared by every instance and survives OnDestroy. The stat-error response
	/// log is therefore sent at most once while the app runs.
	/// </summary>
	private static bool sended = false;
	/// <summary>
	/// Set once the account-connect box has been opened. Nothing in this class clears it, so the
	/// box opens at most once per lobby instance.
	/// </summary>
	private bool isOpendAccountMessageBox = false;

	/// <summary>
	/// Runs once per instance. Everything subscribed or attached here is undone in OnDestroy, not
	/// in OnDisable, so these handlers keep working while the lobby is hidden.
	/// </summary>
	protected override void Awake()
	{
		// Translate Korean
		uiButtonCreatureInfo.SetLabel(StringTableManager.GetString(UIText.Hero));
		uiButtonEquipMenu.SetLabel(StringTableManager.GetString(UIText.CommonEquip));
		uiButtonMonsterMenu.SetLabel(StringTableManager.GetString(InventoryKind.Monster));
		uiButtonShop.SetLabel(StringTableManager.GetString(UIText.CommonShop));
		uiButtonPVP.SetLabel(StringTableManager.GetString(MenuType.PVPLobby));
		
		uiButtonWorldMap.SetLabel(StringTableManager.GetString(UIText.CommonEnterDungeon));
		uiButtonLordMenu.SetLabel(StringTableManager.GetString(MenuType.LordMenu));
		uiButtonLaboratory.SetLabel(StringTableManager.GetString(MenuType.Laboratory));
		uiButtonStory.SetLabel(StringTableManager.GetString(MenuType.SubScenarioMenu));
		uiButtonFriend.SetLabel(StringTableManager.GetString(MenuType.FriendMenu));
		uiButtonCollection.SetLabel(StringTableManager.GetString(MenuType.AchievementMenu));
		
		uiButtonEvent.SetLabel( StringTableManager.GetString(UIText.EventMenu) );

		uiButtonFriendAdd.titleText = StringTableManager.GetString(UIText.FriendAddButton);
		uiButtonFriendCreatureInfo.titleText = StringTableManager.GetString(UIText.Hero);
		uiButtonMonthlyDelivery.SetLabel(StringTableManager.GetString(UIText.MonthlyDeliveryCoocooPresent));
		
		uiButtonEquipmentDictionary.SetLabel(StringTableManager.GetString(MenuType.EquipmentDictionary));

        uiButtonStronger.SetLabel(StringTableManager.GetString(MenuType.GrowStrongWayMenu));
        uiButtonGuild.SetLabel(StringTableManager.GetString(MenuType.GuildManager));

        // OnUpdateMonthlyDeliveryRemainCount overwrites this with the real count in OnEnable and
        // OpenWindow.
        uiLabelMonthlyDeliveryRemainDay.text = "-1";

		uiButtonAttend.SetLabel(StringTableManager.GetString(UIText.AttendanceTitleInLobby));

		uiButtonContentsGroup.SetLabel(StringTableManager.GetString(MenuType.ContentsGroup));

        uiButtonPackagesGroup.SetLabel(StringTableManager.GetString(MenuType.PackagesGroup));
        uiButtonPackagesGroup2.SetLabel(StringTableManager.GetString(MenuType.PackagesGroup2));
        
        uiButtonEventMenu.SetLabel( StringTableManager.GetString(MenuType.NewbieEventMenu) );

		// These stay subscribed while the lobby is disabled. That lets OnEventFriendBack and
		// OnMonsterInventoryBack reopen the lobby when the friend or monster menu returns to it.
		EventGenerator.instance.OnFriendBackEvent += OnEventFriendBack;
		EventGenerator.instance.OnFriend += UpdateFriend;
		EventGenerator.instance.OnMonsterInventoryBackEvent += OnMonsterInventoryBack;

		EventGenerator.instance.OnShopBuyComplete += OnUpdateShopBuyComplete;
		EventGenerator.instance.OnPotentialRestore += OnPotentialRestore;
		EventGenerator.instance.OnEquipExtractPopup += OnEquipExtractPopup;

		// Awake runs once, so each handler is attached once. OnDestroy removes them one by one
		// with matching null checks.
		UIEventListener.Get(uiButtonCreatureInfo.gameObject).onClick			+= OnShowCreatureInfo;
		UIEventListener.Get(uiButtonFriend.gameObject).onClick					+= OnShowFriend;
		UIEventListener.Get(uiButtonStory.gameObject).onClick					+= OnShowSubscenario;
		UIEventListener.Get(uiButtonMonsterMenu.gameObject).onClick				+= OnShowMonsterMenu;
		UIEventListener.Get(uiButtonWorldMap.gameObject).onClick				+= OnShowWorldMap;
		UIEventListener.Get(uiButtonEvent.gameObject).onClick					+= OnClickEventButton;
		UIEventListener.Get(uiButtonEquipmentDictionary.gameObject).onClick += OnClickDictionaryButton;

		UIEventListener.Get(uiButtonStronger.gameObject).onClick += OnClickStrongerButton;
		UIEventListener.Get(uiButtonGuild.gameObject).onClick += OnClickGuildButton;
		UIEventListener.Get(uiButtonEventCoin.gameObject).onClick += OnClickCoinEventButton;
		UIEventListener.Get(uiButtonAttend.gameObject).onClick += OnClickAttendButton;
		UIEventListener.Get(uiButtonShortTermAttend.gameObject).onClick += OnClickShortTermAttendButton;
		// Null slots in the serialized arrays are skipped. The same loop shape is used for the
		// second row and again in OnDestroy.
		if( uiPackageShopPopupButtons != null )
		{
			for( int inx = 0; inx < uiPackageShopPopupButtons.Length; inx++ )
			{
				if( uiPackageShopPopupButtons[inx] != null )
					UIEventListener.Get(uiPackageShopPopupButtons[inx].gameObject).onClick	+= OnPackagePopupButtonPressed;
			}
		}

        if (uiPackageShopPopupButtons2 != null) {
            for (int inx = 0; inx < uiPackageShopPopupButtons2.Length; inx++) {
                if (uiPackageShopPopupButtons2[inx] != null)
                    UIEventListener.Get(uiPackageShopPopupButtons2[inx].gameObject).onClick += OnPackagePopupButtonPressed;
            }
        }

        UIEventListener.Get(uiButtonShop.gameObject).onClick += OnShopMenu;
		UIEventListener.Get(uiButtonLaboratory.gameObject).onClick				+= OnLaboratoryMenuButtonClick;
		UIEventListener.Get(uiExpeditionButton.gameObject).onClick				+= OnExpeditionButtonPressed;
		UIEventListener.Get(uiButtonLordMenu.gameObject).onClick +=					OnLordMenuButtonPressed;
 

        UIEventListener.Get(uiButtonGuideQuest.gameObject).onClick += OnButtonGuideQuestPressed;
		UIEventListener.Get(uiButtonEventMenu.gameObject).onClick += OnClickNewbieEvent;

		UIEventListener.Get(uiButtonCollection.gameObject).onClick				+= OnShowCollection;
		UIEventListener.Get(uiButtonGameCenter.gameObject).onClick				+= OnGameCenterPressed;
		UIEventListener.Get(uiButtonGoogleService.gameObject).onClick			+= OnGoogleServicePressed;
		UIEventListener.Get(uiButtonGoggleLeaderBoard.gameObject).onClick		+= OnShowGoogleLeaderBoard;
		UIEventListener.Get(uiButtonGoggleAchievement.gameObject).onClick		+= OnShowGoogleAchievement;
		UIEventListener.Get(uiButtonGoogleRecording.gameObject).onClick			+= OnShowGoogleRecording;

		UIEventListener.Get(uiButtonEquipMenu.gameObject).onClick				+= OnShowEquipInventory;

		UIEventListener.Get(uiButtonFriendCreatureInfo.gameObject).onClick += OnShowMenuFriendHero;
		UIEventListener.Get(uiButtonFriendAdd.gameObject).onClick				+= OnClickFriendAdd;
		UIEventListener.Get(uiButtonFriendLeave.gameObject).onClick				+= OnClickFriendLeave;
		UIEventListener.Get(uiButtonFriendGuild.gameObject).onClick				+= OnClickFriendGuildEvent;
		
		UIEventListener.Get(uiButtonPVP.gameObject).onClick						+= OnOpenPVPLobby;

		UIEventListener.Get(uiButtonMonthlyDelivery.gameObject).onClick			+= OnMonthlyDeliveryButtonPressed;
		uiButtonScrollView.OnScrollDragEvent += OnButtonScrollMove; 

        uiAttackTeam.OnChangeModelModeEvent += ChangeModelMode;

		isAttendanceChecked = false;


		// The group button and its close object are forced active, and they are wired only when
		// both references exist. The panel itself is hidden again in OnEnable.
		if (uiButtonContentsGroup != null && uiContentsGroupClose != null) {
			if (!uiButtonContentsGroup.gameObject.activeSelf) {
				uiButtonContentsGroup.gameObject.SetActive(true);
			}
			
			if (!uiContentsGroupClose.gameObject.activeSelf) {
				uiContentsGroupClose.gameObject.SetActive(true);
			}

			UIEventListener.Get(uiButtonContentsGroup.gameObject).onClick += OnContentsGroupButton;
			UIEventListener.Get(uiContentsGroupClose.gameObject).onClick += OnContentsGroupCloseButton;
		}

        if (uiButtonPackagesGroup != null && uiPackagesGroupClose != null) {
            if (!uiButtonPackagesGroup.gameObject.activeSelf) {
                uiButtonPackagesGroup.gameObject.SetActive(true);
            }

            if (!uiPackagesGroupClose.gameObject.activeSelf) {
                uiPackagesGroupClose.gameObject.SetActive(true);
            }

            UIEventListener.Get(uiButtonPackagesGroup.gameObject).onClick += OnPackagesGroupButton;
            UIEventListener.Get(uiPackagesGroupClose.gameObject).onClick += OnPackagesGroupCloseButton;
        }

        if (uiButtonPackagesGroup2 != null && uiPackagesGroupClose2 != null) {
            if (!uiButtonPackagesGroup2.gameObject.activeSelf) {
                uiButtonPackagesGroup2.gameObject.SetActive(true);
            }

            if (!uiPackagesGroupClose2.gameObject.activeSelf) {
                uiPackagesGroupClose2.gameObject.SetActive(true);
            }

            UIEventListener.Get(uiButtonPackagesGroup2.gameObject).onClick += OnPackagesGroupButton2;
            UIEventListener.Get(uiPackagesGroupClose2.gameObject).onClick += OnPackagesGroupCloseButton2;
        }

        // The cross promotion button starts hidden, and OnChangePromotionProgress shows it later.
        // Realigning right away closes the gap it leaves in the event row.
        if( uiButtonCrossPromotion != null && uiButtonCrossPromotion.gameObject != null )
		{
			uiButtonCrossPromotion.gameObject.SetActive(false);
			UIEventListener.Get(uiButtonCrossPromotion.gameObject).onClick += OnCrossPromotionButton;
			AlignEventMenuButtons();
		}

        //콘텐츠메뉴의 가이드퀘스트 버튼 오브젝트 임시 숨김
        if(uiButtonGuideQuest!=null)
        {
            uiButtonGuideQuest.gameObject.SetActive(false);
        }

		// Only the active flag changes here. CoLateCheckProcess later sets the button's On or Off
		// state but never activates it.
		uiButtonStronger.gameObject.SetActive(false);
	}
	/// <summary>
	/// Every subscription added here has a matching removal in OnDisable, so these handlers fire
	/// only while the lobby is active. After subscribing, it lays out the scroll column, closes all
	/// three group panels and refreshes the monthly delivery display.
	/// </summary>
	protected override void OnEnable()
	{
		GameStatistics.instance.SendFunnel("로비", false, true);

		EventGenerator.instance.OnUpdateExpedition += OnUpdateExpedition;
		EventGenerator.instance.OnCloseMainLobbyEnterGuildMenu += OnCloseMainLobbyEnterGuildEvent;

		EventGenerator.instance.OnChangeEventCoin += OnChangeEventCoin;
		EventGenerator.instance.OnLordInfo += OnUpdateLordInfo;
		EventGenerator.instance.OnChangePromotionProgress += OnChangePromotionProgress;
        EventGenerator.instance.OnGUIEvent += OnGUIEvent;

        RePositionButtonsInScrollView();

        uiPackagesGroup.SetActive(false);
		uiContentsGroup.SetActive(false);
        uiPackagesGroup2.SetActive(false);
        OnUpdateMonthlyDeliveryRemainCount();



		// GUIManager.packagePopupID holds one queued popup request. It is shown once and then set
		// to -1, so a later enable does not show it again.
		if (Global.IsValidValue(GUIManager.instance.packagePopupID)) {
			PackageShopManager.instance.ShowPopup (GUIManager.instance.packagePopupID, UpdatePackageShopPopupButtons);
			GUIManager.instance.packagePopupID = -1;
		}
		
		// The sub-clear subscription is added only when the button is shown. OnDisable removes it
		// in any case, and removing a delegate that was never added does nothing.
		if (SetGuideQuestButton())
			EventGenerator.instance.OnGuideQuestSubClearEvent += OnEventShowGuideQuestSubClear;

        // This has to run after SetGuideQuestButton, because that call changes the guide quest
        // button's active state and the layout reads it.
        RePositionGuidServiceButtons();

		EventGenerator.instance.OnHideGuideQuestUIEvent += OnEventHideGuideQuestUI;
	}



    /// <summary>
    /// Places active entries from right to left. The first one goes to x = 0, or to
    /// uiButtonGuideQuestLocalPosition.x if it is the guide quest button. Each next one goes to the
    /// previous x minus (the previous left gap + its own right gap). For example, with the previous
    /// entry at 0, a left gap of 60 and a right gap of 50, the next lands at -110. Only x changes.
    /// </summary>
    private void RePositionGuidServiceButtons() {
        if (uiRePositionButtonsWithGuideQuestButton == null)
            return;


        int inx = 0;
        Vector3 localPos = Vector3.zero;
        int prevButtonRePosIndex = -1;
        for (int i = 0; i < uiRePositionButtonsWithGuideQuestButton.Length; ++i) {
            ButtonRePosition next = uiRePositionButtonsWithGuideQuestButton[i];

            if (next == null || !next.gameObject.activeSelf)
                continue;

            // Any active entry after the first two is deactivated. Later calls skip it because it
            // is inactive, so it stays hidden until other code turns it on.
            if (inx >= 2) {
                next.gameObject.SetActive(false);
                continue;
            }

            localPos = next.transform.localPosition;

            if (prevButtonRePosIndex >= 0) {
                var prevButtonRePos = uiRePositionButtonsWithGuideQuestButton[prevButtonRePosIndex];
                float gap = prevButtonRePos.gapRectForRePosition.left + next.gapRectForRePosition.right;
                localPos.x = prevButtonRePos.transform.localPosition.x - gap;
            }
            else {
                if (next.gameObject.Equals(uiButtonGuideQuest.gameObject)) {
                    localPos.x = uiButtonGuideQuestLocalPosition.x;
                }
                else {
                    localPos.x = 0;
                }
            }

            next.transform.localPosition = localPos;

            prevButtonRePosIndex = i;
            inx++;
        }
    }




    /// <summary>
    /// Events for sub quests other than the current one are ignored. The layout is recomputed only
    /// if the button ended up shown.
    /// </summary>
    private void OnEventShowGuideQuestSubClear(int guideQuestSubId) {
		if (guideQuestSubId != GuideQuestManager.instance.CurruntQuestSub.questSubId) {
			return;
		}

		if (SetGuideQuestButton()) {
			RePositionGuidServiceButtons();
		}
	}



	/// <summary>
	/// SetGuideQuestButton hides the button first and may show it again, so the layout is
	/// recomputed in either case to fill or restore its slot.
	/// </summary>
	private void OnEventHideGuideQuestUI() {
		SetGuideQuestButton();
		RePositionGuidServiceButtons();
	}



	/// <summary>
	/// Reverses OnEnable. The null check lets this run when the EventGenerator singleton no longer
	/// exists.
	/// </summary>
	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnUpdateExpedition -= OnUpdateExpedition;
			EventGenerator.instance.OnCloseMainLobbyEnterGuildMenu -= OnCloseMainLobbyEnterGuildEvent;
			EventGenerator.instance.OnChangeEventCoin -= OnChangeEventCoin;
			EventGenerator.instance.OnLordInfo -= OnUpdateLordInfo;
			EventGenerator.instance.OnChangePromotionProgress -= OnChangePromotionProgress;
            EventGenerator.instance.OnGUIEvent -= OnGUIEvent;

			EventGenerator.instance.OnGuideQuestSubClearEvent -= OnEventShowGuideQuestSubClear;
			EventGenerator.instance.OnHideGuideQuestUIEvent -= OnEventHideGuideQuestUI;

		}
		// Closing the box here does not clear isOpendAccountMessageBox, so the box is not offered
		// again when the lobby is re-enabled.
		CloseAccountMessageBox();
	}

	/// <summary>
	/// Reverses everything Awake attached. Each serialized reference is null-checked before its
	/// handler is removed.
	/// </summary>
	protected override void OnDestroy()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnFriendBackEvent -= OnEventFriendBack;
			EventGenerator.instance.OnFriend -= UpdateFriend;
			EventGenerator.instance.OnMonsterInventoryBackEvent -= OnMonsterInventoryBack;
			EventGenerator.instance.OnShopBuyComplete -= OnUpdateShopBuyComplete;
			EventGenerator.instance.OnPotentialRestore -= OnPotentialRestore;
			EventGenerator.instance.OnEquipExtractPopup -= OnEquipExtractPopup;
		}

		if (uiButtonCreatureInfo != null)
		{
			UIEventListener.Get(uiButtonCreatureInfo.gameObject).onClick			-= OnShowCreatureInfo;
		}

		if (uiButtonFriend != null)
		{
			UIEventListener.Get(uiButtonFriend.gameObject).onClick					-= OnShowFriend;
		}

		if (uiButtonStory != null)
		{
			UIEventListener.Get(uiButtonStory.gameObject).onClick					-= OnShowSubscenario;
		}

		if (uiButtonMonsterMenu != null)
		{
			UIEventListener.Get(uiButtonMonsterMenu.gameObject).onClick				-= OnShowMonsterMenu;
		}

		if (uiButtonWorldMap != null)
		{
			UIEventListener.Get(uiButtonWorldMap.gameObject).onClick				-= OnShowWorldMap;
		}

		if (uiButtonEvent != null)
		{
			UIEventListener.Get(uiButtonEvent.gameObject).onClick					-= OnClickEventButton;
		}
		if (uiButtonEquipmentDictionary != null)
		{
			UIEventListener.Get(uiButtonEquipmentDictionary.gameObject).onClick -= OnClickDictionaryButton;
		}
		if (uiButtonStronger != null) {
			UIEventListener.Get(uiButtonStronger.gameObject).onClick -= OnClickStrongerButton;
		}
		if (uiButtonGuild != null) {
			UIEventListener.Get(uiButtonGuild.gameObject).onClick -= OnClickGuildButton;
		}
		if (uiButtonEventCoin != null) {
			UIEventListener.Get(uiButtonEventCoin.gameObject).onClick -= OnClickCoinEventButton;
		}
		if (uiButtonAttend != null) {
			UIEventListener.Get(uiButtonAttend.gameObject).onClick -= OnClickAttendButton;
		}
		if (uiButtonShortTermAttend != null) {
			UIEventListener.Get(uiButtonShortTermAttend.gameObject).onClick -= OnClickShortTermAttendButton;
		}
		if (uiPackageShopPopupButtons != null)
		{
			for( int inx = 0; inx < uiPackageShopPopupButtons.Length; inx++ )
			{
				if( uiPackageShopPopupButtons[inx] != null )
					UIEventListener.Get(uiPackageShopPopupButtons[inx].gameObject).onClick	-= OnPackagePopupButtonPressed;
			}
		}

        if (uiPackageShopPopupButtons2 != null) {
            for (int inx = 0; inx < uiPackageShopPopupButtons2.Length; inx++) {
                if (uiPackageShopPopupButtons2[inx] != null)
                    UIEventListener.Get(uiPackageShopPopupButtons2[inx].gameObject).onClick -= OnPackagePopupButtonPressed;
            }
        }

        if (uiButtonShop != null)
		{
			UIEventListener.Get(uiButtonShop.gameObject).onClick					-= OnShopMenu;
		}

		if (uiButtonLaboratory != null)
		{
			UIEventListener.Get(uiButtonLaboratory.gameObject).onClick				-= OnLaboratoryMenuButtonClick;
		}

		if (uiExpeditionButton != null)
		{
			UIEventListener.Get(uiExpeditionButton.gameObject).onClick				-= OnExpeditionButtonPressed;
		}

		if (uiButtonLordMenu != null)
		{
			UIEventListener.Get(uiButtonLordMenu.gameObject).onClick				-= OnLordMenuButtonPressed;
		}

		if( uiButtonCollection != null )
		{
			UIEventListener.Get(uiButtonCollection.gameObject).onClick				-= OnShowCollection;
		}

		if( uiButtonGameCenter != null )
		{
			UIEventListener.Get(uiButtonGameCenter.gameObject).onClick				-= OnGameCenterPressed;
		}

		if( uiButtonGoogleService != null )
		{
			UIEventListener.Get(uiButtonGoogleService.gameObject).onClick			-= OnGoogleServicePressed;
		}
		
		if( uiButtonGoggleLeaderBoard != null )
		{
			UIEventListener.Get(uiButtonGoggleLeaderBoard.gameObject).onClick		-= OnShowGoogleLeaderBoard;
		}
		
		if( uiButtonGoggleAchievement != null )
		{
			UIEventListener.Get(uiButtonGoggleAchievement.gameObject).onClick		-= OnShowGoogleAchievement;
		}
		
		if( uiButtonGoogleRecording != null )
		{
			UIEventListener.Get(uiButtonGoogleRecording.gameObject).onClick			-= OnShowGoogleRecording;
		}

		if (uiButtonEquipMenu != null)
		{
			UIEventListener.Get(uiButtonEquipMenu.gameObject).onClick				-= OnShowEquipInventory;
		}

		if (uiButtonFriendCreatureInfo != null)
		{
			UIEventListener.Get(uiButtonFriendCreatureInfo.gameObject).onClick		-= OnShowMenuFriendHero;
		}

		if (uiButtonFriendAdd != null)
		{
			UIEventListener.Get(uiButtonFriendAdd.gameObject).onClick				-= OnClickFriendAdd;			
		}

		if (uiButtonFriendLeave != null)
		{
			UIEventListener.Get(uiButtonFriendLeave.gameObject).onClick				-= OnClickFriendLeave;
		}
		
		if (uiButtonFriendGuild != null)
		{
			UIEventListener.Get(uiButtonFriendGuild.gameObject).onClick				-= OnClickFriendGuildEvent;
		}
		
		if( uiButtonPVP != null )
		{
			UIEventListener.Get(uiButtonPVP.gameObject).onClick						-= OnOpenPVPLobby;
		}

		if (uiButtonMonthlyDelivery != null)
		{
			UIEventListener.Get(uiButtonMonthlyDelivery.gameObject).onClick -= OnMonthlyDeliveryButtonPressed;
		}

		if (uiButtonScrollView != null)
		{
			uiButtonScrollView.OnScrollDragEvent -= OnButtonScrollMove;
		}
        
        if (uiAttackTeam != null)
        {
            uiAttackTeam.OnChangeModelModeEvent -= ChangeModelMode;
        }

		//contents group//
		if( uiButtonContentsGroup != null )
		{
			UIEventListener.Get(uiButtonContentsGroup.gameObject).onClick -= OnContentsGroupButton;
		}
		if( uiContentsGroupClose != null )
		{
			UIEventListener.Get(uiContentsGroupClose.gameObject).onClick -= OnContentsGroupCloseButton;
		}
        //packages group//
        if( uiButtonPackagesGroup != null )
        {
            UIEventListener.Get(uiButtonPackagesGroup.gameObject).onClick -= OnPackagesGroupButton;
        }
        if( uiPackagesGroupClose != null )
        {
            UIEventListener.Get(uiPackagesGroupClose.gameObject).onClick -= OnPackagesGroupCloseButton;
        }

        //packages group 2//
        if (uiButtonPackagesGroup2 != null) {
            UIEventListener.Get(uiButtonPackagesGroup2.gameObject).onClick -= OnPackagesGroupButton2;
        }
        if (uiPackagesGroupClose2 != null) {
            UIEventListener.Get(uiPackagesGroupClose2.gameObject).onClick -= OnPackagesGroupCloseButton2;
        }


        if (uiButtonCrossPromotion != null && uiButtonCrossPromotion.gameObject != null) {
			UIEventListener.Get(uiButtonCrossPromotion.gameObject).onClick -= OnCrossPromotionButton;
		}

        if( uiButtonGuideQuest != null ) {
            UIEventListener.Get(uiButtonGuideQuest.gameObject).onClick -= OnButtonGuideQuestPressed;
        }


        if (uiButtonEventMenu != null) {
            UIEventListener.Get(uiButtonEventMenu.gameObject).onClick -= OnClickNewbieEvent;
        }
	}

	/// <summary>
	/// Rewrites the coin event timer label every frame from EventManager, whether or not the coin
	/// button is visible.
	/// </summary>
	protected override void Update() {
		uiEventCoinTime.text = EventManager.instance.GetCoinEventFuncTime();
	}



	/// <summary>
	/// Init rebuilds every menu state before base.OpenWindow runs. The coroutine started afterwards
	/// runs the attendance and restore chain two frames later.
	/// </summary>
	public override bool OpenWindow()
	{
		Init();

		EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewInMainLobby, true);

		// In a visit, OnClickFriendLeave is pushed as the popup back action, so back input leaves
		// the visit. CloseWindow removes the same delegate.
		if (GUIManager.instance.visitMode != VisitMode.None)
		{
			InputController.instance.PushPopup(OnClickFriendLeave, false);
			uiMiniChatting.gameObject.SetActive(false);
		}
		else
		{
			uiMiniChatting.gameObject.SetActive(true);
		}
		// The guild button unlocks on a dungeon-clear rule. Its new mark follows hasGuildNewInfo
		// as read right after SendAttedanceNewMark is called.
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Guild))
		{
			uiButtonGuild.state = ButtonState.On;
			GuildSystemManager.instance.SendAttedanceNewMark();
			if (GuildSystemManager.instance.hasGuildNewInfo)
			{
				uiButtonGuild.SetNew(true);
			}
			else
			{
				uiButtonGuild.SetNew(false);
			}
		}
		else
		{
			uiButtonGuild.state = ButtonState.Off;
		}



		OnUpdateMonthlyDeliveryRemainCount();
		GameScheduler.instance.UpdateDataMidnightInULT(GameRule.totalSecond);

		// This runs after Init, so during a tutorial it hides package, monthly delivery, guide
		// quest and newbie buttons that Init may have just shown.
		ScrollButtonOffTutorialState();


		UtilFunc.ClearCache( false, false );

		bool result = base.OpenWindow();

		StartCoroutine(CoLateCheckProcess());

		PlayServiceManager.instance.LoadPlayServiceData(PlayServiceDefines.ServiceType.Default);

		GUIManager.instance.OpenWindow(WindowType.Blind);
		
		// Resets the promotion progress on every opening.
		PromotionManager.instance.promotionProgress = PromotionProgress.None;


		return result;
	}

	/// <summary>
	/// Yields twice, so these checks run two frames after OpenWindow. The attendance-then-restore
	/// chain starts only in the owner's own lobby, with no tutorial running and no UI page move
	/// pending.
	/// </summary>
	private IEnumerator CoLateCheckProcess()
	{
		yield return null;
		yield return null;

		if (TutorialManager.instance.curTutorialState == TutorialNumbering.StartTutorial) {
			SystemNotificationManager.instance.Clear();
		}

		// The stronger button's On or Off state depends on whether one fixed main-mission region
		// has been cleared.
		if (DungeonManager.instance.IsClearRegion(256, DungeonMissionType.Main)) {
			uiButtonStronger.state = ButtonState.On;
		} else {
			uiButtonStronger.state = ButtonState.Off;
		}

		SystemNotificationManager.instance.Notify();

		LordUser lordUser = LordUserManager.instance.lordUser;
		// The first opening of this instance runs the attendance chain, which ends in
		// PostProcessAttendanceCheck. Every later opening goes straight to the package popup
		// check.
		if (GUIManager.instance.visitMode == VisitMode.None && TutorialManager.instance.curTutorialState == TutorialNumbering.None && !TutorialManager.instance.isMoveUIPage) {

			if( isAttendanceChecked == false )
			{
				// The saved short-term count is compared with the server's current count. When
				// they match, short-term attendance is still requested if the count is positive,
				// otherwise the first pending other kind is requested. When they differ, the else-if
				// chain below runs and only the first pending kind is requested.
				string shorttermnowcountpath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "shorttermnowcount");
				// Example: a saved count of 2 equal to the server count of 2 requests short-term
				// attendance. A saved 0 equal to 0 falls through to the new-user, dormant and
				// regular checks. When the counts differ, the same checks run in the same order.
				if (ES2.Exists(shorttermnowcountpath) && ES2.Load<int>(shorttermnowcountpath) == lordUser.shortTermAttendanceCheckCount) {
					if (lordUser.shortTermAttendanceCheckCount > 0) {
						RequestShortTermAttendance();
					} else if (lordUser.isNeedShowNewUserAttendance && lordUser.newUserAttendanceData != null) {
						RequestNewUserAttendance();
					} else if (lordUser.shortTermTargetAttendanceCheckCount > 0) {
						RequestShortTermDormantAttendance();
					} else if (lordUser.attendanceCheckCount > 0) {
						RequestAttendance();
					} else {
						PostProcessAttendanceCheck();
					}
				} else if (lordUser.shortTermAttendanceCheckCount > 0) {
					RequestShortTermAttendance();
				} else if (lordUser.isNeedShowNewUserAttendance && lordUser.newUserAttendanceData != null) {
					RequestNewUserAttendance();
				} else if (lordUser.shortTermTargetAttendanceCheckCount > 0) {
					RequestShortTermDormantAttendance();
				} else if (lordUser.attendanceCheckCount > 0) {
					RequestAttendance();
				} else {
					PostProcessAttendanceCheck();
				}
				isAttendanceChecked = true;
			}
            else if(!PackageShopManager.instance.CheckAndShowPopup( PackageShopPopupSceneType.Lobby, UpdatePackageShopPopupButtonsWithCheckGameSnapShot ))
			{
				CheckAndApplyRestores(true);
			}
            // IsInvenChracterStatState runs and may send its own logs before the LogReporter
            // checks. The stored response is decrypted and sent only when that response is
            // non-empty.
            if(!sended && IsInvenChracterStatState() && LogReporter.instance != null && LogReporter.responseString != string.Empty) {
                string responseStringDecrypt = UtilFunc.DecryptString(LogReporter.responseString, SecureDataManager.GetCryptKey(), SecureDataManager.GetCryptIV());
                LogReporter.instance.SendLogToServerLess4Kb("Lobby_InvenChracterStatError_responseStringPiece", responseStringDecrypt, LogType.Exception);
                sended = true;
            }
		} else if (GUIManager.instance.visitMode == VisitMode.None && TutorialManager.instance.curTutorialState == TutorialNumbering.None && TutorialManager.instance.isMoveUIPage
		           && GuideQuestManager.instance.CurruntQuestSub.state == GuideQuestSubState.CLEAR_AND_NEED_REWARD
		           && GuideQuestManager.instance.CurruntQuestSub.currentQuestSubTable.clearType == 13)
		{
			GUIManager.instance.OpenWindow(WindowType.GuideQuestPopupGUI);
		}
	}


	/// <summary>
	/// Each Request method removes its handler before adding it, so repeated requests never
	/// subscribe it twice. The handler removes itself on its first call and then picks the next
	/// pending kind. This handler's order is dormant, then short-term, then regular.
	/// </summary>
	private void RequestNewUserAttendance() {
		EventGenerator.instance.OnPostAttendanceEvent -= OnStartNewUserAttendanceEvent;
		EventGenerator.instance.OnPostAttendanceEvent += OnStartNewUserAttendanceEvent;
		// The version of the locally loaded popup data is sent with the request.
		int dataVersion = ShortAttendPopupManager.LoadData();
		NetworkManager.instance.SendRequstNewUserAttendance(dataVersion, true);
	}



	/// <summary>
	/// Its handler, OnStartShortTermAttendanceEvent, continues with short-term and then regular
	/// attendance.
	/// </summary>
	private void RequestShortTermDormantAttendance() {
		EventGenerator.instance.OnPostAttendanceEvent -= OnStartShortTermAttendanceEvent;
		EventGenerator.instance.OnPostAttendanceEvent += OnStartShortTermAttendanceEvent;
		int dataVersion = ShortAttendPopupManager.LoadData();
		NetworkManager.instance.SendRequestShortTermDormantAttendanceEvent(dataVersion);
	}

	/// <summary>
	/// Its handler, OnAttendanceEvent, continues only with regular attendance. For example, with a
	/// short-term count of 2 and a regular count of 1, the chain is RequestShortTermAttendance,
	/// then OnAttendanceEvent, then RequestAttendance, then OnPostProcessAttendanceCheckCompleted,
	/// then PostProcessAttendanceCheck.
	/// </summary>
	private void RequestShortTermAttendance() {
		EventGenerator.instance.OnPostAttendanceEvent -= OnAttendanceEvent;
		EventGenerator.instance.OnPostAttendanceEvent += OnAttendanceEvent;
		int dataVersion = ShortAttendPopupManager.LoadData();
		NetworkManager.instance.SendRequestShortTermAttendanceEvent(dataVersion);
	}

	/// <summary>
	/// The last request in every chain. It uses AttendanceDataManager's stored data version instead
	/// of the short-term popup data.
	/// </summary>
	private void RequestAttendance() {
		EventGenerator.instance.OnPostAttendanceEvent -= OnPostProcessAttendanceCheckCompleted;
		EventGenerator.instance.OnPostAttendanceEvent += OnPostProcessAttendanceCheckCompleted;
		int dataVersion = AttendanceDataManager.LoadData();
		NetworkManager.instance.SendRequestAttendanceList(dataVersion);
	}

	/// <summary>
	/// Here dormant attendance is checked before short-term attendance, which is the reverse of the
	/// first choice made in CoLateCheckProcess.
	/// </summary>
	private void OnStartNewUserAttendanceEvent() {
		EventGenerator.instance.OnPostAttendanceEvent -= OnStartNewUserAttendanceEvent;

		LordUser lordUser = LordUserManager.instance.lordUser;
		if (lordUser.shortTermTargetAttendanceCheckCount > 0) {
			RequestShortTermDormantAttendance();
		} else if (lordUser.shortTermAttendanceCheckCount > 0) {
			RequestShortTermAttendance();
		} else if (lordUser.attendanceCheckCount > 0) {
			RequestAttendance();
		} else {
			PostProcessAttendanceCheck();
		}
	}

	private void OnStartShortTermAttendanceEvent() {
		EventGenerator.instance.OnPostAttendanceEvent -= OnStartShortTermAttendanceEvent;
		LordUser lordUser = LordUserManager.instance.lordUser;
		if (lordUser.shortTermAttendanceCheckCount > 0) {
			RequestShortTermAttendance();
		} else if (lordUser.attendanceCheckCount > 0) {
			RequestAttendance();
		} else {
			PostProcessAttendanceCheck();
		}
	}

	/// <summary>
	/// Public, but it follows the same rule as the other handlers: it unsubscribes itself before
	/// choosing the next step.
	/// </summary>
	public void OnAttendanceEvent() {
		EventGenerator.instance.OnPostAttendanceEvent -= OnAttendanceEvent;
		LordUser lordUser = LordUserManager.instance.lordUser;
		if (lordUser.attendanceCheckCount > 0) {
			RequestAttendance();
		} else {
			PostProcessAttendanceCheck();
		}
	}

	private void OnPostProcessAttendanceCheckCompleted() {
		EventGenerator.instance.OnPostAttendanceEvent -= OnPostProcessAttendanceCheckCompleted;
		PostProcessAttendanceCheck();
	}


	/// <summary>
	/// The end of every attendance chain. It uses the same package-popup-then-restore step that
	/// later openings run.
	/// </summary>
	private void PostProcessAttendanceCheck() {
        if (!PackageShopManager.instance.CheckAndShowPopup(PackageShopPopupSceneType.Lobby, UpdatePackageShopPopupButtonsWithCheckGameSnapShot))
        {
            CheckAndApplyRestores(true);
        }

    }

	/// <summary>
	/// Closes the package popups, moves member models back to their parent, closes the lord info
	/// panel and removes the visit back action before the base close. Most menu handlers call this
	/// before opening their own window.
	/// </summary>
	public override bool CloseWindow()
	{
		if( PackageShopManager.instance != null )
		{
			PackageShopManager.instance.CloseAllPopupedGUI();
		}

		if( GUIManager.instance != null )
		{
			GUIManager.instance.AllMoveParentMemberModel();
		}

		uiLordInfo.CloseWindow();
		
		if( InputController.instance != null )
		{
			InputController.instance.RemoveAtPopupAction(OnClickFriendLeave);
		}
		bool result =  base.CloseWindow();
		return result;
	}

	/// <summary>
	/// A priority chain: potential restore, then game snapshot restore, then guide quest, then the
	/// account-connect box. A step that returns true ends the chain, and that step's dialog
	/// handlers resume it later.
	/// </summary>
	private void CheckAndApplyRestores(bool isCheckPotential = true)
	{
		// CheckPotentail returns true in every case, so the first call while the app runs stops
		// here. OnPotentialRestore then resumes the chain with isCheckPotential false.
		if( isCheckPotential == true && GameApp.instance.isReqPotential == false && CheckPotentail() == true ) return;
		if( CheckGameSnapShop() == true ) return;
		if( CheckAndShowGuideQuest() == true ) return;
		OpenAccountConnectMessageBox();
	}

	/// <summary>
	/// Checks at most the first five creatures. For example, 3 creatures check 3 and 12 creatures
	/// check 5. A MaxHP of int.MaxValue or int.MinValue counts as a bad stat: the creature's JSON
	/// and the stat log are sent and the method returns true at the first such creature.
	/// </summary>
	private bool IsInvenChracterStatState() {
        if (InventoryCreatureManager.instance.creatureItems == null)
            return false;
        int count = InventoryCreatureManager.instance.creatureItems.Count;
        for ( int i=0, iCount = count > 5 ? 5 : count; i < iCount; i++ )
        {
			InventoryCreatureData creatureData = InventoryCreatureManager.instance.creatureItems[i];
			GameLogObject log_obj = new GameLogObject();
			int hp = StatStringManager.MaxHP(creatureData, log_obj);
			if (hp == int.MaxValue || hp == int.MinValue) {
				if (LogReporter.instance  != null) {
					var json = UtilFunc.JsonSerialize(creatureData);
					LogReporter.instance.SendLogToServerLess4Kb("Lobby_InvenChracterStatError_statString", json, LogType.Exception);
					LogReporter.instance.SendLogToServerLess4Kb("Lobby_InvenChracterStatError_logString", log_obj.ToString(), LogType.Exception);
				}
				return true;
			}
        } 
        return false;
	}

	/// <summary>
	/// Sets isReqPotential so later chains skip this step, then requests the restore list. The
	/// reply arrives through OnPotentialRestore.
	/// </summary>
	private bool CheckPotentail()
	{
		GameApp.instance.isReqPotential = true;
		NetworkManager.instance.SendGetPotentialMultiListForRestore();
		return true;
	}


	/// <summary>
	/// The equipment extract tutorial's reply (no limit count event): its equipment joins the
	/// inventory and the first piece is shown.
	/// </summary>
	private void OnEquipExtractPopup( LimitCountEvent? limitEvent, long param )
	{
		Result_CLEAR_TUTORIAL serverReward = TutorialManager.instance.serverReward;
		// Returns when an event value is present or when the tutorial reward has no equipment
		// list.
		if( limitEvent != null || serverReward == null || serverReward.equipments == null )
			return;

		// Every reward piece is added to the inventory before the lookup below, so GetItem can
		// find the first one by its equip_idx.
		foreach( EquipmentInfo equipmentInfo in serverReward.equipments )
			InventoryEquipmentManager.instance.AddItem( new InventoryEquipmentData( equipmentInfo ) );

		EquipmentInfoPopupGUI infoPopup = GUIManager.instance.OpenAndReturnWindow( WindowType.EquipmenInfoPopup ) as EquipmentInfoPopupGUI;
		infoPopup.UpdateDisplay( InventoryEquipmentManager.instance.GetItem( serverReward.equipments[0].equip_idx ), true );
	}

	/// <summary>
	/// Any result other than RestoreExist continues the restore chain without the potential step.
	/// RestoreExist asks the player with an OK/cancel box.
	/// </summary>
	private void OnPotentialRestore( PotentialRestoreResultType resultType )
	{
		if(resultType != PotentialRestoreResultType.RestoreExist)
		{
			CheckAndApplyRestores(false);
			return;
		}

		MessageBoxData messageBoxData = new MessageBoxData();
		messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
		messageBoxData.messageText = StringTableManager.GetString(MessageBoxType.PotentialRestore);
		messageBoxData.OnResultHandler += OnConfirmApplyPotentialRestore;
		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
	}

	/// <summary>
	/// On cancel, it sends the potential selection for the stored upgrade result and continues the
	/// chain. On OK, it opens hero info on the potential tab for the stored creature and potential,
	/// then fires the ready event and then the show event, in that order.
	/// </summary>
	private void OnConfirmApplyPotentialRestore(MessageBoxResult result)
	{
		if( result.resultType != MessageBoxResultType.OK )
		{
			CreatureUpgradeResult creatureUpgradeResult = ItemTransfromResultContainer.instance.creatureUpgradeResult;
			NetworkManager.instance.SendSelectPotentialGradeUP10Creature(creatureUpgradeResult.baseCreature.instanceId, creatureUpgradeResult.beforePotential.instanceID, creatureUpgradeResult.potentialMulitiID, -1);
			CheckAndApplyRestores(false);
			return;
		}

		// Any stored game snapshot is destroyed before the lobby closes and the hero info window
		// takes over.
		if (GameSnapShotSystem.instance.isExistSnapShot == true)
		{
			GameSnapShotSystem.instance.DestroySnapShot();
		}

		CloseWindow();

		CreatureUpgradeResult upResult = ItemTransfromResultContainer.instance.creatureUpgradeResult;

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfo);
		HeroInfoMenuGUI heroInfo = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI;
		heroInfo.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToLobby);

		heroInfo.OpenWindow();

		heroInfo.OnSelectItemAtInvenData(upResult.baseCreature, HeroMenuType.Potential);
		heroInfo.uiMenuPotentailUP.OnPotentialSelect(upResult.beforePotential.instanceID);

		EventGenerator.instance.UpdatePotentailPopupEvent(PotentialPopupEventType.ResultGrade10Ready);
		EventGenerator.instance.UpdatePotentailPopupEvent(PotentialPopupEventType.ResultGrade10Show);
	}

	/// <summary>
	/// Requests the promotion whose type PromotionManager currently holds.
	/// </summary>
	private void OnCrossPromotionButton( GameObject go )
	{
		NetworkManager.instance.SendRequestPromotion(PromotionManager.instance.promotionType);
	}

    /// <summary>
    /// The button is hidden when the promotion condition fails or the progress is not Ongoing, and
    /// shown with the promotion title otherwise. Every path that changes visibility realigns the
    /// event row.
    /// </summary>
    private void OnChangePromotionProgress(PromotionProgress progress)
	{
        if (uiButtonCrossPromotion == null || uiButtonCrossPromotion.gameObject == null)
        {
            return;
        }

        if (PromotionManager.instance.IsSatisfiedPromotionCondition() == false)
        {
            uiButtonCrossPromotion.gameObject.SetActive(false);
            AlignEventMenuButtons();
            return;
        }

		if( progress == PromotionProgress.Ongoing )
		{
			uiButtonCrossPromotion.SetLabel(PromotionManager.instance.title);
			uiButtonCrossPromotion.gameObject.SetActive(true);
			uiButtonCrossPromotion.state = ButtonState.On;
		}
		else
		{
			uiButtonCrossPromotion.gameObject.SetActive(false);
		}
		
		AlignEventMenuButtons();
	}


	/// <summary>
	/// Lets other windows request a scroll layout refresh. All other GUI events are ignored.
	/// </summary>
	private void OnGUIEvent(GUIEventType guiEvent, WindowType windowType) {
		if (guiEvent == GUIEventType.MainLobbyScrollButtonReposition) {
			RePositionButtonsInScrollView();
		}
	}


	/// <summary>
	/// Packs the active event, cross promotion and coin buttons from left to right, starting at x =
	/// -1339 and 172 apart, keeping each button's y and setting z to 0. For example, with the event
	/// button hidden, cross promotion lands at -1339 and coin at -1167.
	/// </summary>
	private void AlignEventMenuButtons()
	{
		float posx = -1339;
		float posy = 645;
		float gap = 172;

		if( uiButtonEvent != null && uiButtonEvent.gameObject != null && uiButtonEvent.gameObject.activeSelf == true )
		{
			uiButtonEvent.transform.localPosition = new Vector3(posx, uiButtonEvent.transform.localPosition.y, 0);
			posx = posx + gap;
		}

		if( uiButtonCrossPromotion != null && uiButtonCrossPromotion.gameObject != null && uiButtonCrossPromotion.gameObject.activeSelf == true )
		{
			uiButtonCrossPromotion.transform.localPosition = new Vector3(posx, uiButtonCrossPromotion.transform.localPosition.y, 0);
			posx = posx + gap;
		}

		if( uiButtonEventCoin != null && uiButtonEventCoin.gameObject != null && uiButtonEventCoin.gameObject.activeSelf == true)
		{
			uiButtonEventCoin.transform.localPosition = new Vector3(posx, uiButtonEventCoin.transform.localPosition.y, 0);
			posx = posx + gap;
		}
	}

	/// <summary>
	/// Returns false, leaving the chain to continue, when there is no snapshot, loading or
	/// verifying fails, or the stored dungeon key is negative. Otherwise it opens an OK/cancel box
	/// whose text and handler depend on the snapshot's stage type, and returns true.
	/// </summary>
	private bool CheckGameSnapShop()
	{
		if (GameSnapShotSystem.instance.isExistSnapShot == false) {
			return false;
		}

		if (GameSnapShotSystem.instance.LoadSnapShot() == false || GameSnapShotSystem.instance.VerifySnapShot() == false) {
			return false;
		} else {
			// A negative key returns false without destroying the snapshot.
			if (GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey < 0) {
				return false;
			}

			MessageBoxData data = new MessageBoxData();
			data.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;

			GameStageType snapShotType = GameSnapShotSystem.instance.verifyInfo.snapShotType;

			if (snapShotType == GameStageType.PVP) {
				data.messageText = StringTableManager.GetString(MessageBoxType.ConfirmApplyGameSnapShotForPVP);
				data.OnResultHandler += OnConfirmApplyGameSnapShotForPVPMessageResult;
			} else if (snapShotType == GameStageType.Defense) {
				// A defense snapshot whose dungeon is not in the data table is destroyed and
				// skipped. A known dungeon gets the scenario text or the defense text, and the
				// defense handler in both cases.
				int dungeonID = GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID;
				DungeonData dungeonData = DungeonDataManager.GetData(dungeonID);

				if (dungeonData != null) {
					if (GameRule.instance.IsScenarioDungeonType((DungeonType)dungeonData.dgType)) {
						data.messageText = StringTableManager.GetString(MessageBoxType.ConfirmApplyGameSnapShot);
					} else {
						data.messageText = StringTableManager.GetString(MessageBoxType.ConfirmApplyGameSnapShotForDefense);
					}
					data.OnResultHandler += OnConfirmApplyGameSnapShotForDefenseMessageResult;
				} else {
					GameSnapShotSystem.instance.DestroySnapShot();
					return false;
				}
			} else {
				// Infinity, guild raid and every other stage type share the general text but get
				// their own handlers.
				data.messageText = StringTableManager.GetString(MessageBoxType.ConfirmApplyGameSnapShot);
				if (snapShotType == GameStageType.InfinityDungeon) {
					data.OnResultHandler += OnConfirmApplyGameSnapShotForInfinityMessageResult;
				} else if (snapShotType == GameStageType.GuildRaidDungeon) {
					data.OnResultHandler += OnConfirmApplyGameSnapShopForGuildRaidMessageResult;
				} else {
					data.OnResultHandler += OnConfirmApplyGameSnapShotMessageResult;
				}
			}

			MessageBoxManager.instance.RequestOpen(ref data);
			return true;
		}
	}


	/// <summary>
	/// OK asks the server to check the stored dungeon key. Cancel discards the snapshot and goes on
	/// to the account-connect box, the last step of the chain.
	/// </summary>
	private void OnConfirmApplyGameSnapShotMessageResult(MessageBoxResult result)
	{
		if (result.resultType == MessageBoxResultType.OK) {
			NetworkManager.instance.SendCheckDungeonKey(GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID, GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey);
		} else {
			GameSnapShotSystem.instance.DestroySnapShot();

			OpenAccountConnectMessageBox();
		}
	}

	/// <summary>
	/// OK also sends the stored wave count. On cancel, a scenario dungeon only discards the
	/// snapshot, while other dungeons restore the current dungeon and last cleared wave from the
	/// snapshot and send a cancellation result instead.
	/// </summary>
	private void OnConfirmApplyGameSnapShotForDefenseMessageResult(MessageBoxResult result)
	{
		if (result.resultType == MessageBoxResultType.OK) {
			NetworkManager.instance.SendCheckDefenseDungeonKey(GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID, GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey, GameSnapShotSystem.instance.basisSnapInfo.defenseBasis.defenseData.waveCount);
		} else {
			int dungeonID = GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID;
			DungeonData dungeonData = DungeonDataManager.GetData(dungeonID);			
			if (dungeonData != null) {
				if (GameRule.instance.IsScenarioDungeonType((DungeonType)dungeonData.dgType)) {
					GameSnapShotSystem.instance.DestroySnapShot();
				} else {
					DungeonManager.instance.SetCurrentDungeon(GameSnapShotSystem.instance.gameSnapInfo.basisSnapInfo.lordUser_dungeonID);
					DungeonDefenseManager.instance.lastClearedWaveCount = GameSnapShotSystem.instance.gameSnapInfo.basisSnapInfo.defenseBasis.defenseData.lastClearedWaveCount;
					NetworkManager.instance.SendDefenseGameResultForCancellation();
				}
			} else {
				GameSnapShotSystem.instance.DestroySnapShot();
			}
			OpenAccountConnectMessageBox();
		}
	}

	/// <summary>
	/// On cancel, the server is told that the restore was cancelled, using the stored dungeon id
	/// and key. The snapshot is not destroyed in this method.
	/// </summary>
	private void OnConfirmApplyGameSnapShotForPVPMessageResult(MessageBoxResult result)
	{
		if (result.resultType == MessageBoxResultType.OK) {
			NetworkManager.instance.SendCheckDungeonKey(GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID, GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey);
		} else {
			NetworkManager.instance.SendReqPVPResultForCancelledRestoration(GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID, GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey);
			OpenAccountConnectMessageBox();
		}
	}

	private void OnConfirmApplyGameSnapShotForInfinityMessageResult(MessageBoxResult result)
	{
		if (result.resultType == MessageBoxResultType.OK) {
			NetworkManager.instance.SendCheckInfinityDungeonKey(GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID, GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey);
		} else {
			GameSnapShotSystem.instance.DestroySnapShot();
			OpenAccountConnectMessageBox();
		}
	}

	private void OnConfirmApplyGameSnapShopForGuildRaidMessageResult(MessageBoxResult result) {
		if (result.resultType == MessageBoxResultType.OK) {
			NetworkManager.instance.SendCheckGuildRaidKey(GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID,
				GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey);
		} else {
			GameSnapShotSystem.instance.DestroySnapShot();
			OpenAccountConnectMessageBox();
		}
	}

	/// <summary>
	/// The order is: lobby music, menu states (which also lay out the package rows and the scroll),
	/// the lord or visit panel, the expedition image, the attack team and then the background.
	/// </summary>
	private void Init()
	{
		SoundManager.PlayBGM( SoundSceneType.Lobby );


		InitAtMenus();		
		LordInfoDataInit();
		UpdateExpeditionLevel();
		AttackTeamInfoInit();
		UpdateLobbyBackground();
	}

	/// <summary>
	/// If the lord data gives no atlas, the sprite name is left as it was.
	/// </summary>
	private void UpdateLobbyBackground()
	{
		uiBackground.atlas = LordUserManager.instance.lordData.GetLobbyBackgroundAtlasType();
		if(uiBackground.atlas != null)
		{
			uiBackground.spriteName = uiBackground.atlas.name;
		}
	}

	private void AttackTeamInfoInit()
	{
		uiAttackTeam.UpdateAttackTeam();
	}

	/// <summary>
	/// In the owner's own lobby, it opens the lord info panel and tells the LordInfo window it is
	/// on the Lobby menu. In a visit, it fills the visit panel with the visited player's name,
	/// level, guild button and team combat power, and closes the lord info panel.
	/// </summary>
	private void LordInfoDataInit()
	{
		VisitMode	mode = GUIManager.instance.visitMode;
		
		if(mode == VisitMode.None)
		{
			uiLordInfo.UpdateLordInfo();
			uiLordInfo.OpenWindow();
			
			LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
			lordInfoGUI.currentMenuType = MenuType.Lobby;
			uiOwnerButtonMenuOnOff.state = ButtonState.On;
		}
		else
		{
			// visitingLordID is read as a friend id, a rank user id or a guild member id,
			// depending on the mode.
			long					guildIdx	= GUIManager.instance.visitingLordID;
			GameUserInfo			info		= null;
			
			uiOwnerButtonMenuOnOff.state		= ButtonState.Off;
			uiButtonFriendGuild.gameObject.SetActive(true);
			
			if( mode == VisitMode.Friend ) 
			{
				info = FriendManager.instance.GetFriend(FriendType.Game, guildIdx);
			}
			else if( mode == VisitMode.PVP ) 
			{
				info = PVPUserRankManager.instance.GetUserRankInfo(guildIdx);
			}
			else if( mode == VisitMode.PVPResult )
			{
				// In every visit branch the icon comes from the owner's own lordData.iconName.
				// Only the nickname and level come from the visited player's data.
				string iconName = LordUserManager.instance.lordData.iconName;
				uiFriendLordIcon.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, iconName);
				uiFriendLordIcon.spriteName = iconName;
				uiFriendNickName.text = PVPManager.instance.oppPVPTeam.nickName;
				uiFriendLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), PVPManager.instance.oppPVPTeam.lordLevel);
			}
			else if( mode == VisitMode.ChattingFriend )
			{
				string iconName = LordUserManager.instance.lordData.iconName;
				uiFriendLordIcon.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, iconName);
				uiFriendLordIcon.spriteName = iconName;
				
				FriendRequestPopupGUI popup = GUIManager.instance.GetWindow(WindowType.FriendRequestPopup) as FriendRequestPopupGUI;
				if ( popup != null && popup.isOpened )
				{
					uiFriendNickName.text = popup.friendNick;
					uiFriendLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), popup.friendLevel);
				}
			}
			else if( mode == VisitMode.InfinityRanking )
			{
				string iconName = LordUserManager.instance.lordData.iconName;
				uiFriendLordIcon.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, iconName);
				uiFriendLordIcon.spriteName = iconName;
				
				DungeonInfinityRankInfo rankInfo = DungeonInfinityRankingManager.instance.GetUserRankInfo(DungeonInfinityManager.instance.currentInfinityLevelType, DungeonInfinityRankingManager.instance.currentVisitLordID);
				if( rankInfo != null )
				{
					uiFriendNickName.text = rankInfo.nickName;
					uiFriendLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), rankInfo.lordLevel);
				}
			}
			else if( mode == VisitMode.VisitGuildMember )
			{
				string iconName = LordUserManager.instance.lordData.iconName;
				uiFriendLordIcon.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, iconName);
				uiFriendLordIcon.spriteName = iconName;

				GuildCustomMember rankInfo = GuildSystemManager.instance.GetFindMemberInMenu(guildIdx);
				if( rankInfo != null )
				{
					uiFriendNickName.text = rankInfo.guild_member_nick;
					uiFriendLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), rankInfo.lord_level);
				}
			}
			OpenFriendGuildInfo(mode);

			// The Friend and PVP branches only look up info, and the panel is filled from it here.
			// When the lookup finds nothing, the fields keep their earlier text.
			if(info != null)
			{
				string iconName1		= LordUserManager.instance.lordData.iconName;
				uiFriendLordIcon.atlas	= AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, iconName1);
				uiFriendLordIcon.spriteName		= iconName1;

				uiFriendNickName.text	= info.nickName;
				uiFriendLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), info.lordLevel);
			}
			
			TeamManager guildTeamInfo = null;
			// PVP visits use the visitee's PVP team and other modes use AttackTeamManager. Members
			// missing from the inventory add nothing. For example, five slots with three found
			// creatures of 1000, 1200 and 800 give 3000.
			if (mode == VisitMode.PVP || mode == VisitMode.PVPResult) {
				guildTeamInfo = PVPManager.instance.visiteePVPTeam;
			} else {
				guildTeamInfo = AttackTeamManager.instance;
			}
			int totalPower = 0;
			for (int inx2 = 0; inx2 < guildTeamInfo.maxTeamMemberCount; inx2++)
			{
				long instanceID = guildTeamInfo.GetMember( guildTeamInfo.playedTeamIndex, inx2);							
				InventoryCreatureData invenCreatureData = InventoryCreatureManager.instance.GetItem(instanceID);			
				if (invenCreatureData != null) {
					totalPower += GameRule.GetCombatPower(invenCreatureData);
				}
			}
			
			string point = GameRule.instance.GetCombatString(HeroStatType.CombatPower, totalPower);
			uiFriendBattlePoint.text = point;
			UpdateAddFriendButton();
			uiLordInfo.CloseWindow();
		}
	}



	/// <summary>
	/// The game center button is always hidden. Both branches show the same three buttons and
	/// choose recording and table width the same way. The only difference is that the first branch
	/// also sets the service button Off.
	/// </summary>
	private void InitPlayServiceButtons()
	{
		uiButtonGameCenter.gameObject.SetActive(false);

		if( NPA.NPAccount.Instance.GetLoginType() == NPA.NPLoginType.NPLoginTypeGooglePlus )
		{

			uiButtonGoogleService.gameObject.SetActive(true);
			uiButtonGoggleLeaderBoard.gameObject.SetActive(true);
			uiButtonGoggleAchievement.gameObject.SetActive(true);
			
			// This reads the major version from the third space-separated word of the OS string. For
			// example, "Android OS 5.1.1 / API-22" gives 5, so recording is shown. It throws if
			// there are fewer than three words; a non-numeric version hides recording.
			string[] osInfoArr = SystemInfo.operatingSystem.Split(' ');
			int osMajor;
			if(int.TryParse(osInfoArr[2].Split('.')[0], out osMajor) && osMajor >= 5)
			{
				uiButtonGoogleRecording.gameObject.SetActive(true);
				uiTableForRecording.width = 300;
			}
			else
			{
				uiButtonGoogleRecording.gameObject.SetActive(false);
				uiTableForRecording.width = 200;
			}
			

			uiButtonGoogleService.state = ButtonState.Off;
		}
		else
		{
			uiButtonGoogleService.gameObject.SetActive(true);
			uiButtonGoggleLeaderBoard.gameObject.SetActive(true);
			uiButtonGoggleAchievement.gameObject.SetActive(true);
			
			// The same OS version rule as the first branch.
			string[] osInfoArr = SystemInfo.operatingSystem.Split(' ');
			int osMajor;
			if(int.TryParse(osInfoArr[2].Split('.')[0], out osMajor) && osMajor >= 5)
			{
				uiButtonGoogleRecording.gameObject.SetActive(true);
				uiTableForRecording.width = 300;
			}
			else
			{
				uiButtonGoogleRecording.gameObject.SetActive(false);
				uiTableForRecording.width = 200;
			}
		}
	}

	/// <summary>
	/// Each locked menu gets On or Off from its dungeon-clear rule, while PVP, world map and
	/// collection are always On. Package rows, play service buttons and the scroll layout are
	/// rebuilt in that order, so the layout sees their final active states.
	/// </summary>
	private void InitAtMenus()
	{
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Friend))
		{
			uiButtonFriend.state = ButtonState.On;
		}
		else
		{
			uiButtonFriend.state = ButtonState.Off;
		}
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.SubScenario))
		{
			uiButtonStory.state = ButtonState.On;
		}
		else
		{
			uiButtonStory.state = ButtonState.Off;
		}
		
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Shop))
		{

			uiButtonShop.state = ButtonState.On;
			ShopManager.instance.ProcessEventOpen();

			// During the set-equip shop event, the shop button shows the event's icon when there
			// is a current event entry.
			if (ShopManager.instance.isEnableCoocooEvent) {
				ShopEventSetEquip shopEventSetEquip = ShopManager.instance.currentShopEventSetEquip;
				if (shopEventSetEquip != null) {
					shopButtonImage.spriteName = shopEventSetEquip.iconName;
				}					
			} else {
				shopButtonImage.spriteName = "UI_Icon_02_12"; 	// normal icon
			}
		}
		else
		{
			uiButtonShop.state = ButtonState.Off;
		}
		
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Laboratory))
		{
			uiButtonLaboratory.state = ButtonState.On;
		}
		else
		{
			uiButtonLaboratory.state = ButtonState.Off;
		}
		
		
		if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.Expedition) )
		{
			uiExpeditionButton.state = ButtonState.On;
		}
		else
		{
			uiExpeditionButton.state = ButtonState.Off;
		}
		
		uiButtonPVP.state = ButtonState.On;

		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.LordMenu))
		{
			uiButtonLordMenu.state = ButtonState.On;
		}
		else
		{
			uiButtonLordMenu.state = ButtonState.Off;
		}		
	
		uiButtonWorldMap.state = ButtonState.On;

		uiButtonCollection.state = ButtonState.On;

		// With the default x of 135, hiding both attendance buttons narrows 668 to 533 and then to
		// 398.
		uiContentsGroupBg.width = 668;
		if (uiButtonAttend != null) {
			// The regular attendance button shows only when the attendance table has data for day
			// 1 of the login month.
			AttendanceData attendData = AttendanceDataManager.GetDataWithDay(UtilFunc.userLoginLocalTime.Year, UtilFunc.userLoginLocalTime.Month, 1);
			if (attendData != null) {
				uiButtonAttend.gameObject.SetActive(true);
				uiButtonAttend.state = ButtonState.On;
				uiButtonAttend.SetNew(false);
			} else {
				uiButtonAttend.gameObject.SetActive(false);
				uiContentsGroupBg.width = uiContentsGroupBg.width - (int)gapForRePositionInScrollView.x;
			}
		}

		if (uiButtonShortTermAttend != null) {
			uiButtonShortTermAttend.SetNew(false);
			LordUser lord = LordUserManager.instance.lordUser;
			if (lord.shortTermAttendaceData == null) {
				uiButtonShortTermAttend.gameObject.SetActive(false);
				uiContentsGroupBg.width = uiContentsGroupBg.width - (int)gapForRePositionInScrollView.x;
			} else {
				uiButtonShortTermAttend.gameObject.SetActive(true);
				if (uiButtonAttend == null || !uiButtonAttend.gameObject.activeSelf) {
					uiButtonShortTermAttend.transform.localPosition = uiButtonAttend.transform.localPosition;
				} else {
					// When regular attendance is visible, short-term attendance takes this fixed
					// slot next to it.
					uiButtonShortTermAttend.transform.localPosition = new Vector3(584f, -8f, 0);
				}
			}
		}
		InitAtPackageShopPopupButtonsWithMDButton();
		InitPlayServiceButtons();
		RePositionButtonsInScrollView();
		

		if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.EquipSet))
		{
			uiButtonEquipMenu.state = ButtonState.Off;
			uiButtonMonsterMenu.state = ButtonState.Off;
		}
		else
		{
			uiButtonEquipMenu.state = ButtonState.On;
			uiButtonMonsterMenu.state = ButtonState.On;
		}


		uiButtonStronger.state = ButtonState.Off;


		bool ivc = EventManager.instance.IsValidCoinUseEvent( CoinEventUseType.CoinEventUseShop );
        bool iecg = EventManager.instance.IsValidCoinUseEvent(CoinEventUseType.CoinEventUseEquipGrade);
        bool ibg = EventManager.instance.IsValidCoinUseEvent(CoinEventUseType.CoinEventUseBingo);

		bool irik = EventManager.instance.IsValidCoinGetEvent( CoinEventGetType.CoinRewardInExpedition );
		bool irid = EventManager.instance.IsValidCoinGetEvent( CoinEventGetType.CoinRewardInDungeon );

		UpdateEventCoin();

        // The coin button is hidden when none of the shop, equip-grade or bingo use events is
        // valid, even if UpdateEventCoin just activated it.
        if (!ivc && !iecg && !ibg)
		{
			uiButtonEventCoin.gameObject.SetActive( false );
			AlignEventMenuButtons();
		}

		// Locked equipment and expedition buttons lose any event badge that UpdateEventCoin set.
		if( uiButtonEquipMenu.state == ButtonState.Off )
		{
			uiButtonEquipMenu.SetEvent( false, string.Empty );
		}

		if( uiExpeditionButton.state == ButtonState.Off )
		{
			uiExpeditionButton.SetEvent( false, string.Empty );
		}
	}

    /// <summary>
    /// Clears the three event badges first. If the coin event has no sprite, it returns with them
    /// cleared. Otherwise it shows the coin button with a bingo or event title, the coin icon and
    /// the count, switches between the bingo and shop objects, and sets the expedition, equipment
    /// and world map badges.
    /// </summary>
    private void UpdateEventCoin()
	{
		uiExpeditionButton.SetEvent( false, string.Empty );
		uiButtonEquipMenu.SetEvent( false, string.Empty );
        uiButtonWorldMap.SetEvent(false, string.Empty);

        if (EventManager.instance.coinEventSprite == string.Empty)
        {
            return;
        }

        uiButtonEventCoin.gameObject.SetActive(true);

        if (EventManager.instance.IsValidCoinUseEvent(CoinEventUseType.CoinEventUseBingo))
		{
			uiButtonEventCoin.SetLabel( "BINGO" );
                // The first bingo event while isFirst is set copies the event code into
                // BingoEventManager and requests the bingo data.
                if (BingoEventManager.instance.isFirst)
                {
                    EventCoinEventInfo eventCoinEventInfo = EventManager.instance.GetCoinEventInfo(CoinEventUseType.CoinEventUseBingo);
                    BingoEventManager.instance.eventCode =eventCoinEventInfo.eventCode;
                    NetworkManager.instance.SendBingoEvent();
                }
        }
		else
		{
			uiButtonEventCoin.SetLabel( StringTableManager.GetString(UIText.WorldMapEventTitle) );
		}			

		uiEventCoinImage.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(EventManager.instance.coinEventSprite, string.Empty);
		uiEventCoinImage.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(EventManager.instance.coinEventSprite, string.Empty);

		string count = string.Format( StringTableManager.GetString(UIText.StatInteger),  LordUserManager.instance.lordUser.eventCoin );
		// The coin count uses the StatInteger format, followed by the count-unit string.
		uiEventCoinCount.text = string.Format( "{0}{1}", count, StringTableManager.GetString( ShopPopupMessage.ItemNationalCount ) );
		if (EventManager.instance.IsValidCoinUseEvent(CoinEventUseType.CoinEventUseBingo))
		{
			uiEventBingoGO.gameObject.SetActive(true);
			uiEventShopGO.gameObject.SetActive(false);
		}
		else {
			uiEventBingoGO.gameObject.SetActive(false);
			uiEventShopGO.gameObject.SetActive(true);
		}

        bool iecg = EventManager.instance.IsValidCoinUseEvent(CoinEventUseType.CoinEventUseEquipGrade);
        bool irik = EventManager.instance.IsValidCoinGetEvent(CoinEventGetType.CoinRewardInExpedition);
        bool irid = EventManager.instance.IsValidCoinGetEvent(CoinEventGetType.CoinRewardInDungeon);

		uiExpeditionButton.SetEvent( irik, StringTableManager.GetString(UIText.WorldMapEventTitle) );
		uiButtonEquipMenu.SetEvent( iecg, StringTableManager.GetString(UIText.WorldMapEventTitle) );
	
		// The world map is badged when dungeons give coin rewards or any event region exists.
		bool finj = EventManager.instance.IsHaveAnyEventRegion(true);
		if (irid)
		{
			uiButtonWorldMap.SetEvent(true, StringTableManager.GetString(UIText.WorldMapEventTitle));
		}
		else if (finj)
		{
			uiButtonWorldMap.SetEvent(true, StringTableManager.GetString(UIText.WorldMapEventTitle));
		}
		else
		{
			uiButtonWorldMap.SetEvent(false, string.Empty);
		}
	}

	/// <summary>
	/// Hides the button first, then returns false with it hidden when the button or a label is
	/// missing, the equipment tutorial is not cleared, or there is no current sub quest. Otherwise
	/// it fills the labels and returns true. It can hide the button again when a table is missing
	/// but still returns true, and callers use the result to decide on layout and subscriptions.
	/// </summary>
	private bool SetGuideQuestButton() {
        if (uiButtonGuideQuest == null) {
            return false;
        }
        uiButtonGuideQuest.gameObject.SetActive(false);
        if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.Equipment)) {
            return false;
        }
        if (uiLabelGuideQuestTitle == null) {
            return false;
        }
        if (uiLabelGuideQuestSubTitle == null) {
            return false;
        }
        if (uiLabelGuideQuestTitle2 == null) {
            return false;
        }
        if (uiLabelGuideQuestSubTitle2 == null) {
            return false;
        }
        if (GuideQuestManager.instance.CurruntQuestSub == null) {
            return false;
        }

        uiButtonGuideQuest.gameObject.SetActive(true);
		LobbyQuest quest = GuideQuestManager.instance.CurruntQuestSub.currentQuestTable;
		LobbyQuestSub questSub = GuideQuestManager.instance.CurruntQuestSub.currentQuestSubTable;

		if (quest != null && questSub != null) {
			// The title needs both tables because it reads questSub.questFlow.
			uiLabelGuideQuestTitle.text = string.Format("{0} {1}", StringTableManager.GetStringAtValue(quest.questName), questSub.questFlow);
			uiLabelGuideQuestTitle2.text = string.Format("{0} {1}", StringTableManager.GetStringAtValue(quest.questName), questSub.questFlow);
		} else {
			uiButtonGuideQuest.gameObject.SetActive(false);
		}

		// The subtitle needs only the sub quest table. A missing table hides the button even if
		// the title was filled.
		if (questSub != null) {
            uiLabelGuideQuestSubTitle.text = StringTableManager.GetStringAtValue(questSub.questTitle);
            uiLabelGuideQuestSubTitle2.text = StringTableManager.GetStringAtValue(questSub.questTitle);
        } else {
			uiButtonGuideQuest.gameObject.SetActive(false);
		}



		var curruntGuideQuestSub = GuideQuestManager.instance.CurruntQuestSub;
		if (curruntGuideQuestSub.state != GuideQuestSubState.COMPLETED) {
            uiGuideQuestClear.gameObject.SetActive(true);
            uiGuideQuestNotClear.gameObject.SetActive(false);
        }
        else {
            uiGuideQuestClear.gameObject.SetActive(false);
            uiGuideQuestNotClear.gameObject.SetActive(true);
        }

        return true;
	}

	/// <summary>
	/// Collects the popups whose event condition passes into two lists by packageOrder, fills both
	/// button rows in list order and hides the unused buttons. It decides the monthly delivery
	/// button and the group buttons, positions the buttons in fixed-width slots, and sizes each
	/// background and collider to match.
	/// </summary>
	private void InitAtPackageShopPopupButtonsWithMDButton()
	{
        bool bHavePopupUncheckedByLimit =false;
		List<PackagePopUpTable> popupList = new List<PackagePopUpTable>();
		uiButtonPackagesGroup.gameObject.SetActive(true);
		List<PackagePopUpTable> popupList2 = new List<PackagePopUpTable>();
		uiButtonPackagesGroup2.gameObject.SetActive(true);
		
		uiButtonPackagesGroup2.SetNew(false);

        // Group buttons take their icon and title from group control rows 1 and 2. Without a row
        // they keep their current look.
        SetPackageGroupButtonUI(uiButtonPackagesGroupIcon, uiButtonPackagesGroup, 1);
        SetPackageGroupButtonUI(uiButtonPackagesGroup2Icon, uiButtonPackagesGroup2, 2);

		if (uiPackageShopPopupButtons != null && uiPackageShopPopupButtons2 != null)
		{
			PackagePopUpTable[] data = PackagePopUpTableManager.instance.data;
			PackageEventControl dataEventCon = null;
			PackagePopUpTable dataPopUp = null;			
			foreach (var popupControlTable in data) {
				dataEventCon = PackageEventControlManager.GetData(popupControlTable.popupId);
				if (dataEventCon != null)
				{					
					PackageShopManager.PopupShowData checkLimitData = PackageShopManager.instance.GetPopupShowDataWithReset(dataEventCon);

					if( PackageShopManager.instance.IsPassedPopupEventCondition(checkLimitData, dataEventCon) )
					{
						dataPopUp = PackagePopUpTableManager.GetData(popupControlTable.popupId);
						if (dataPopUp != null)
						{
							// A popup with type 3 sets bHavePopupUncheckedByLimit. That keeps the
							// monthly delivery button hidden unless deliveries remain.
							if(dataPopUp.popupType == 3)
							{
								bHavePopupUncheckedByLimit = true;
							}
							if (dataPopUp.packageOrder == 2) {
								popupList2.Add(dataPopUp);
							}
							else {
								popupList.Add(dataPopUp);
							}
						}
					}
				}
			}
			
			for( int inx = 0; inx < uiPackageShopPopupButtons.Length; inx++ )
			{
				if( uiPackageShopPopupButtons[inx] != null )
				{
					if( inx < popupList.Count )
					{
						uiPackageShopPopupButtons[inx].gameObject.SetActive(true);
						uiPackageShopPopupButtons[inx].SetPackagePopupData(popupList[inx]);
					}
					else
					{
						uiPackageShopPopupButtons[inx].SetPackagePopupData(null);
						uiPackageShopPopupButtons[inx].gameObject.SetActive(false);
					}
				}
			}

            for (int inx = 0; inx < uiPackageShopPopupButtons2.Length; inx++)
            {
                if (uiPackageShopPopupButtons2[inx] != null)
                {
                    if (inx < popupList2.Count)
                    {
                        uiPackageShopPopupButtons2[inx].gameObject.SetActive(true);
                        uiPackageShopPopupButtons2[inx].SetPackagePopupData(popupList2[inx]);
                    }
                    else
                    {
                        uiPackageShopPopupButtons2[inx].SetPackagePopupData(null);
                        uiPackageShopPopupButtons2[inx].gameObject.SetActive(false);
                    }
                }
            }
        }
		
		// Stays true when uiButtonMonthlyDelivery is null, so the first row still reserves a slot
		// for it.
		bool bActiveMDButton = true;
		
		if (uiButtonMonthlyDelivery != null)
		{
			int remainCount = LordUserManager.instance.lordUser.monthlyDeliveryRemainCount;
			ShopData normalMDData = ShopDataManager.instance.GetShopDataForMonthlyDelivery(MonthlyDeliveryType.Normal);
			
			if(normalMDData == null)
			{
				normalMDData = ShopDataManager.instance.GetShopDataForMonthlyDelivery(MonthlyDeliveryType.Renew);
			}			

			// The button shows when deliveries remain, or when a normal or renew delivery shop
			// item exists, a fixed dungeon has been played and no type-3 popup is present.
			if (remainCount > 0 || (normalMDData != null && DungeonManager.instance.IsPlayedDungeon(1052736) && !bHavePopupUncheckedByLimit ))
			{
				if(uiButtonMonthlyDelivery.gameObject != null)
				{
					uiButtonMonthlyDelivery.gameObject.SetActive(true);
				}
				
				uiButtonMonthlyDelivery.state = ButtonState.On;
			}
			else
			{
				if(uiButtonMonthlyDelivery.gameObject != null)
				{
					uiButtonMonthlyDelivery.gameObject.SetActive(false);
				}
				
                // The first group button is hidden only when both the monthly delivery button and
                // every first-row popup are hidden.
                if(popupList.Count == 0)
                {
                    uiButtonPackagesGroup.gameObject.SetActive(false);
                }

				bActiveMDButton = false;
			}

            if (popupList2.Count == 0) {
                uiButtonPackagesGroup2.gameObject.SetActive(false);
            }

		}
		
		Vector3		nextPos = Vector3.zero;
		
		int count = popupList.Count;
		
		// The count is clamped to the number of buttons, so extra popups get no slot and do not
		// widen the background.
		if( count > uiPackageShopPopupButtons.Length )
		{
			count = uiPackageShopPopupButtons.Length;
		}
		
		for( int inx = 0; inx < count; inx++ )
		{
			nextPos = uiPackageShopPopupButtons[inx].transform.localPosition;
			
			// A slot center is gap/2 + gap × index, moved one slot right when the monthly delivery
			// button holds the first slot. For example, with a gap of 135, two popups and the
			// button visible, the buttons land at 337.5 and 472.5, and the background width
			// becomes 270 + 135 = 405.
			nextPos.x = gapForRePositionPackageItems / 2 + gapForRePositionPackageItems * inx;
			
			if( bActiveMDButton == true )
			{
				nextPos.x += gapForRePositionPackageItems;
			}
			
			uiPackageShopPopupButtons[inx].transform.localPosition = nextPos;
		}
		
		uiPackagesGroupBg.width = count * (int)gapForRePositionPackageItems;

		int count2 = popupList2.Count;

		if (count2 > uiPackageShopPopupButtons2.Length) {
			count2 = uiPackageShopPopupButtons2.Length;
		}
        for (int inx = 0; inx < count2; inx++) {
            nextPos = uiPackageShopPopupButtons2[inx].transform.localPosition;

            // The second row has no monthly delivery slot, so its first button sits at gap/2.
            nextPos.x = gapForRePositionPackageItems / 2 + gapForRePositionPackageItems * inx;
            
            uiPackageShopPopupButtons2[inx].transform.localPosition = nextPos;
        }

        // button adaptation//
        if (count2 > 0) {
            uiPackagesGroupBg2.width = count2 * (int)gapForRePositionPackageItems;
        }
        else {
            uiPackagesGroup2.SetActive(false);
        }

        if (bActiveMDButton == true) {
            uiPackagesGroupBg.width += (int)gapForRePositionPackageItems;
        }

        SetColliderSize(uiPackagesGroupBg);
        SetColliderSize(uiPackagesGroupBg2);
    }

    /// <summary>
    /// Looks up the group control row whose value matches groupId and applies its icon and title.
    /// Null widgets are skipped.
    /// </summary>
    private void SetPackageGroupButtonUI(UISprite iUiButtonPackagesGroupIcon, MenuButton iUiButtonPackagesGroup, int groupId) {
        PackageGroupControl dataPackageGroup = PackageGroupControlManager.GetDataWithValue(0, groupId);
        if (dataPackageGroup != null) {
            if (iUiButtonPackagesGroupIcon != null) {
                iUiButtonPackagesGroupIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(dataPackageGroup.packageGroupIcon, string.Empty);
                iUiButtonPackagesGroupIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(dataPackageGroup.packageGroupIcon, string.Empty);
            }
            if (iUiButtonPackagesGroup != null) {
                iUiButtonPackagesGroup.SetLabel(dataPackageGroup.groupTitle);
            }
        }
    }

    /// <summary>
    /// Matches a BoxCollider on the background to its width, centered at half the width and keeping
    /// y and z. For example, a width of 405 gives a size of 405 and a center x of 202, because the
    /// int division drops the half.
    /// </summary>
    private void SetColliderSize(UISprite bg) {
        BoxCollider bc = bg.GetComponent<BoxCollider>();
        if (bc != null) {
            Vector3 center = bc.center;
            bc.center = new Vector3(bg.width / 2, 0, 0);
            Vector3 colliderSize = bc.size;
            bc.size = new Vector3(bg.width, colliderSize.y, colliderSize.z);
        }
    }

    /// <summary>
    /// Shows the newbie event button according to the game rule, then stacks the active scroll
    /// buttons upward from y = 0. Each button sits at the previous y + the previous top gap + its
    /// own bottom gap, so 0 with gaps of 60 and 55 gives 115. It then resets the scroll view and
    /// decides the lower arrow.
    /// </summary>
    private void RePositionButtonsInScrollView()
	{
		if (GameRule.instance.IsShowNewbieIcon()) {
			uiButtonEventMenu.gameObject.SetActive(true);
			uiButtonEventMenu.SetNew(GameRule.instance.IsShowNewbieSpecialShopTab());
		}
		else {
			uiButtonEventMenu.gameObject.SetActive(false);
		}

		int count = 0;
		uiButtonScrollArrows[0].gameObject.SetActive(false);
		uiButtonScrollArrows[1].gameObject.SetActive(false);

		// Keeps the contents group panel level with its button in world y after the buttons may
		// have moved.
		uiContentsGroup.transform.position = new Vector3(uiContentsGroup.transform.position.x, uiButtonContentsGroup.transform.position.y, uiContentsGroup.transform.position.z);

		int prevButtonRePosIndex = -1;
		if( uiRePositionGapsInScroll != null )
		{
			count = 0;

			Vector3 localPos = Vector3.zero;
			
			for(int inx = 0; inx < uiRePositionGapsInScroll.Length; inx++ )
			{
				if( uiRePositionGapsInScroll[inx] != null && uiRePositionGapsInScroll[inx].gameObject.activeSelf == true )
				{
					localPos = uiRePositionGapsInScroll[inx].transform.localPosition;

					if( prevButtonRePosIndex >= 0 )
					{	
						ButtonRePosition prevButtonRePos = uiRePositionGapsInScroll[prevButtonRePosIndex];
						float gap = prevButtonRePos.gapRectForRePosition.top + uiRePositionGapsInScroll[inx].gapRectForRePosition.bottom;
						
						localPos.y = prevButtonRePos.transform.localPosition.y + gap;
					}
					else
					{
						localPos.y = 0;
					}
					
					uiRePositionGapsInScroll[inx].transform.localPosition = localPos;
					
					prevButtonRePosIndex = inx;
					
					count++;
				}
			}
		}

		// Resets the scroll view after its children move, so it starts from a fresh position over
		// the new layout.
		uiButtonScrollView.ResetPosition();

		uiButtonScrollArrows[0].gameObject.SetActive(false);
		if( prevButtonRePosIndex >= 0 && prevButtonRePosIndex < uiRePositionGapsInScroll.Length )
		{					
			// Shows the lower arrow when the first entry's screen y is below zero, meaning that
			// entry is under the bottom edge of the screen.
			if( GUIManager.uiCamera.camera.WorldToScreenPoint(uiRePositionGapsInScroll[0].transform.position).y < 0 )
			{
				uiButtonScrollArrows[1].gameObject.SetActive(true);
			}
			else
			{
				uiButtonScrollArrows[1].gameObject.SetActive(false);
			}
		}
		else
		{
			uiButtonScrollArrows[1].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The callback used when a package popup is shown from the lobby check. It rebuilds the rows
	/// and then continues the restore chain.
	/// </summary>
	private void UpdatePackageShopPopupButtonsWithCheckGameSnapShot()
	{
		InitAtPackageShopPopupButtonsWithMDButton();
		
		RePositionButtonsInScrollView();

		CheckAndApplyRestores(true);
	}

	/// <summary>
	/// The same refresh without continuing the restore chain. It is used after popups opened from
	/// buttons or by the queued popup id.
	/// </summary>
	public void UpdatePackageShopPopupButtons()
	{
		InitAtPackageShopPopupButtonsWithMDButton();
		
		RePositionButtonsInScrollView();
	}

	/// <summary>
	/// The add-friend button shows only in PVP, PVP result and infinity ranking visits. Even then
	/// it stays hidden when the visited lord is already a game friend or a friend request to them
	/// is already pending.
	/// </summary>
	private void UpdateAddFriendButton()
	{
		VisitMode mode = GUIManager.instance.visitMode;
		
		if( mode != VisitMode.PVP && mode != VisitMode.PVPResult && mode != VisitMode.InfinityRanking )
		{
			uiButtonFriendAdd.gameObject.SetActive(false);
			return;
		}
		
		long        guildIdx    = GUIManager.instance.visitingLordID;
		FriendInfo  friendInfo  = FriendManager.instance.GetFriend(FriendType.Game, guildIdx);
		
		if( friendInfo != null )
		{
			uiButtonFriendAdd.gameObject.SetActive(false);
		}
		else
		{
			if( FriendManager.instance.IsHaveAskBeFriendUser(guildIdx) == true )
			{
				uiButtonFriendAdd.gameObject.SetActive(false);
			}
			else
			{
				uiButtonFriendAdd.gameObject.SetActive(true);
			}
		}		
	}

	private void UpdateExpeditionLevel()
	{
		uiExpeditionButton.SetLabel( string.Format("{0}", StringTableManager.GetString(UIText.Expedition) ) );

		// Level 1 maps to index 0. A level outside the array leaves every image inactive.
		int level = ExpeditionManager.instance.expeditionLevel - 1;
		for (int i = 0; i < uiExpeditionLevelImage.Length; ++i) {
			if (i == level) {
				uiExpeditionLevelImage[i].gameObject.SetActive(true);
			} else {
				uiExpeditionLevelImage[i].gameObject.SetActive(false);
			}
		}
		SetExpeditionImageAnimation();
	}

	/// <summary>
	/// Plays the current level image's animation while any expedition is Working or ArtifactWorking
	/// and stops it otherwise. It does nothing when the level index is outside the array.
	/// </summary>
	private void SetExpeditionImageAnimation() {
		bool isWorking = false;
		foreach (ExpeditionInfo info in ExpeditionManager.instance.expeditionContainer) {			
			if (info.status == ExpeditionStatus.Working || info.status == ExpeditionStatus.ArtifactWorking) {
				isWorking = true;
				break;
			}
		}
		int level = ExpeditionManager.instance.expeditionLevel - 1;
		if (uiExpeditionLevelImage.Length > level && level >= 0) {
			AnimationSwith anim = uiExpeditionLevelImage[level].gameObject.GetComponent<AnimationSwith>();
			if (isWorking) {
				anim.Play();
			} else {
				anim.Stop();
			}
		}
	}

	/// <summary>
	/// Closes the lobby, creates the creature inventory window and opens it as the player
	/// inventory.
	/// </summary>
	private void OnShowCreatureInfo(GameObject go)
	{
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
		CloseWindow();
		
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryCreature);
		uiInventory = GUIManager.instance.GetWindow(WindowType.InventoryCreature) as InventoryCreatureGUI;
		uiInventory.Init(InventoryKind.Player, 1);
		uiInventory.OpenInventory();
	}

	/// <summary>
	/// A locked menu plays the cancel sound and shows the lock message without closing the lobby.
	/// The back-menu type set here is what OnEventFriendBack checks when it reopens the lobby.
	/// </summary>
	private void OnShowFriend(GameObject go)
	{
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Friend) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Friend));
			return;
		}
		
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
		CloseWindow();
		
        uiContentsGroup.SetActive(false);


        FriendGUI friendInfoGUI = (FriendGUI)GUIManager.instance.OpenAndReturnWindow(WindowType.FriendInfo);
		friendInfoGUI.SetBackMenu(FriendMenuTransferType.FriendMenuToLobby);
	}

	/// <summary>
	/// Uses the same lock check as the friend menu. The window is created through a Create event
	/// before it is fetched and updated.
	/// </summary>
	private void OnShowSubscenario(GameObject go)
	{
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.SubScenario) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.SubScenario));
			return;
		}
		
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
		CloseWindow();
		
        uiContentsGroup.SetActive(false);


        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.SubScenario);
		SubScenarioMenuGUI subScenarioGUI = GUIManager.instance.GetWindow(WindowType.SubScenario) as SubScenarioMenuGUI;
		subScenarioGUI.UpdateDisplay();
	}

	private void OnShowWorldMap(GameObject go)
	{
		SoundManager.PlaySFX(UISoundType.Button_GoDungeon, this.gameObject);
		CloseWindow();
		
		GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
	}


	/// <summary>
	/// Gated by the EquipSet lock. The back-menu type lets OnMonsterInventoryBack reopen the lobby.
	/// </summary>
	private void OnShowMonsterMenu(GameObject go)
	{
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.EquipSet) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.EquipSet));
			return;
		}
		
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
		CloseWindow();
		
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryMonster);
		uiInventory = GUIManager.instance.GetWindow(WindowType.InventoryMonster) as InventoryMonsterGUI;
		uiInventory.Init(InventoryKind.Monster, 1);
		((InventoryMonsterGUI)uiInventory).SetBackMenu (MonsterInventoryTransferMenuType.MonsterInventoryToLobby);
		uiInventory.OpenInventory();
	}

	/// <summary>
	/// Unlike most menu handlers, this does not close the lobby. It selects the Equip tab and
	/// requests the shop data list.
	/// </summary>
	private void OnShopMenu(GameObject go)
	{
		if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.Shop) == false )
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Shop));
			return;
		}
		
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);

		ShopManager.instance.SetOpenUITab(ShopUITabMenu.Equip, -1);
		NetworkManager.instance.SendShopDataList();
	}

	/// <summary>
	/// For callers outside the button. The GameObject argument is not read by OnShopMenu.
	/// </summary>
	public void OpenShopMenu() {
		OnShopMenu(null);
	}
	
	private void OnShowCollection(GameObject go)
	{
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
		CloseWindow();

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Achievement);
		GUIManager.instance.OpenWindow(WindowType.Achievement);
	}

	private void OnGameCenterPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}
	
	/// <summary>
	/// Only toggles the button's state and plays a sound.
	/// </summary>
	private void OnGoogleServicePressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		if (uiButtonGoogleService != null)
		{
			if( uiButtonGoogleService.state == ButtonState.On )
			{
				uiButtonGoogleService.state = ButtonState.Off;
			}
			else
			{
				uiButtonGoogleService.state = ButtonState.On;
			}
		}
	}
	private void OnShowGoogleLeaderBoard(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		NetworkManager.instance.ShowLeaderBoards();
	}
	
	private void OnShowGoogleAchievement(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		NetworkManager.instance.ShowAchievement();
	}
	
	private void OnShowGoogleRecording(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		NetworkManager.instance.ShowGoogleRecording();
	}
	
	/// <summary>
	/// A null go means the call came from code. The cancel sound is then skipped but the lock
	/// message is still shown.
	/// </summary>
	public void OnShowEquipInventory(GameObject go)
	{
		if( uiButtonEquipMenu.state == ButtonState.Off )
		{
			if (go != null)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			}
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.EquipSet));
        }
		else
		{
			CloseWindow();
			
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentMenu);
			EquipmentMenuGUI equipmentMenuGUI = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
			equipmentMenuGUI.UpdateDisplay(EquipmentMenuTransferType.FromLobbyToEquipMenu);
		}
	}

	/// <summary>
	/// An Off state plays the cancel sound and stops. Otherwise it opens a fixed web page through
	/// ShowWeb, and the lobby stays open.
	/// </summary>
	private void OnClickEventButton(GameObject go)
	{
		if(uiButtonEvent.state == ButtonState.Off)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		string url = "https://m.publisher.example/today?client_id=YOUR_CLIENT_ID";
		
		NPA.NPAccount.Instance.ShowWeb(string.Empty, url);
	}
	/// <summary>
	/// Works only in the owner's own lobby. It closes the contents group and opens the attendance
	/// popup on demand, with the lobby left open.
	/// </summary>
	private void OnClickAttendButton(GameObject go)
	{
		if (uiButtonAttend.state == ButtonState.Off) {
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		if (GUIManager.instance.visitMode == VisitMode.None) {
			SoundManager.PlayTouchSound(UITouchSoundType.Popup);
			uiContentsGroup.SetActive(false);

			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.AttendanceCheckPopupJPGUI);
			AttendanceCheckPopupJPGUI attendanceCheckPopupJPGUI = GUIManager.instance.GetWindow(WindowType.AttendanceCheckPopupJPGUI) as AttendanceCheckPopupJPGUI;
			attendanceCheckPopupJPGUI.SetOnDemand(true);
			attendanceCheckPopupJPGUI.OpenWindow();
		} else {
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
	}

	/// <summary>
	/// Opens the short-term attendance popup in the same way as the regular one, only in the
	/// owner's own lobby.
	/// </summary>
	private void OnClickShortTermAttendButton(GameObject go) {
		if (uiButtonAttend.state == ButtonState.Off) {
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		if (GUIManager.instance.visitMode == VisitMode.None) {
			SoundManager.PlayTouchSound(UITouchSoundType.Popup);
			uiContentsGroup.SetActive(false);

			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.ShorTermAttendancePopupJPGUI);
			ShortTermAttendaceCheckPopupJPGUI shortTermAttendaceCheckPopupGUI = GUIManager.instance.GetWindow(WindowType.ShorTermAttendancePopupJPGUI) as ShortTermAttendaceCheckPopupJPGUI;
			shortTermAttendaceCheckPopupGUI.OpenWindow(true);
		} else {
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
	}	

	private void OnClickDictionaryButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        CloseWindow();
        uiContentsGroup.SetActive(false);

        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentDictionaryJP);
		GUIManager.instance.OpenWindow(WindowType.EquipmentDictionaryJP);
	}

	/// <summary>
	/// The OK sound plays before the lock check, so a locked click plays it and then shows a fixed
	/// string-table message.
	/// </summary>
	private void OnClickStrongerButton(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (uiButtonStronger.state == ButtonState.Off)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.instance.GetDataId(37513));
			return;
		}

		CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GrowStrongPopupGUI);
		GrowStrongHelpTipGUI growStrongHelpTip = GUIManager.instance.GetWindow(WindowType.GrowStrongPopupGUI) as GrowStrongHelpTipGUI;
		growStrongHelpTip.OpenWindow();
	}

	/// <summary>
	/// The close handler is removed and then added, so repeated clicks keep one subscription. It
	/// closes the lobby when the guild menu signals and then unsubscribes itself.
	/// </summary>
	private void OnClickGuildButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (uiButtonGuild.state == ButtonState.Off)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Guild));
			return;
		}
		
		EventGenerator.instance.OnMainLobbyCloseGuildButtonEvent -= OnCloseMainLobbyGuildButtonEvent;
		EventGenerator.instance.OnMainLobbyCloseGuildButtonEvent += OnCloseMainLobbyGuildButtonEvent;

		GuildSystemManager.instance.OpenGuildMenu(GuildMenuOpenType.GuildOpen);
	}

	private void OnCloseMainLobbyGuildButtonEvent()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnMainLobbyCloseGuildButtonEvent -= OnCloseMainLobbyGuildButtonEvent;
		}
		
		CloseWindow();
	}

	/// <summary>
	/// Bingo takes precedence over the coin shop. When neither event is valid, the click only plays
	/// its sound.
	/// </summary>
	private void OnClickCoinEventButton(GameObject go)
	{
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Shop) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Shop));
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		bool validBingo = EventManager.instance.IsValidCoinUseEvent(CoinEventUseType.CoinEventUseBingo);
		if (validBingo)
		{
			EventCoinEventInfo eventCoinEventInfo = EventManager.instance.GetCoinEventInfo(CoinEventUseType.CoinEventUseBingo);
            BingoEventManager.instance.eventCode = eventCoinEventInfo.eventCode;
            NetworkManager.instance.SendBingoEvent();
            return;
		}

		bool valid = EventManager.instance.IsValidCoinUseEvent( CoinEventUseType.CoinEventUseShop );
        if (valid)
        {
            ContentsShopManager.instance.SetOpenUITab(ShopContentMenuType.CoinEvent, 0);
            NetworkManager.instance.SendShopDataList();
        }

    }

	/// <summary>
	/// Ignores objects without a PackageShopPopupButton. It passes UpdatePackageShopPopupButtons as
	/// the callback so both rows are rebuilt.
	/// </summary>
	public void OnPackagePopupButtonPressed(GameObject go)
	{
        PackageShopPopupButton button = go.GetComponent<PackageShopPopupButton>();

        if (button == null)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (button.packagePopupId == 16) {
			PackageShopManager.instance.ShowPopup (16, UpdatePackageShopPopupButtons);
		} else {
			PackageShopManager.instance.ShowPopup (button.packagePopupId, UpdatePackageShopPopupButtons);
		}
    }
	
	/// <summary>
	/// Opens the same player creature inventory as OnShowCreatureInfo.
	/// </summary>
	private void OnShowMenuFriendHero(GameObject go)
	{
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
		CloseWindow();
		
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryCreature);
		uiInventory = GUIManager.instance.GetWindow(WindowType.InventoryCreature) as InventoryCreatureGUI;
		uiInventory.Init(InventoryKind.Player, 1);
		uiInventory.OpenInventory();
	}

	/// <summary>
	/// Sends the request with the visited lord's id and the nickname shown on the visit panel.
	/// </summary>
	private void OnClickFriendAdd(GameObject go)
	{
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
		
		FriendManager.instance.RequestAddFriend(GUIManager.instance.visitingLordID, uiFriendNickName.text);
	}
	
	
	/// <summary>
	/// Also the back action in a visit, and does nothing in the owner's own lobby. If model mode is
	/// off, the first press turns it back on. Otherwise it closes the lobby and returns to no
	/// visit, with -1 as the lord id.
	/// </summary>
	private void OnClickFriendLeave(GameObject go)
	{
		if( GUIManager.instance.visitMode == VisitMode.None )
		{
			return;
		}
		
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		if( uiMyButtonMode.state == ButtonState.Off )
		{
			uiAttackTeam.ChangeModelMode(ButtonState.On);
		}
		else
		{
			CloseWindow();
			GUIManager.instance.SetVisitMode(VisitMode.None, -1);
		}
	}

	/// <summary>
	/// Shows the closed-guild message when the guild state is invalid. Otherwise it sends a visit
	/// request for the guild index.
	/// </summary>
	private void OnClickFriendGuildEvent(GameObject go) {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (Global.IsInvalidValue(GuildSystemManager.instance.guilduserinfo.guildInfo.guild_state)) {
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetGuildText(GuildText.GuildClosedMessage));
			return;
		}

		long guildIndex = GuildSystemManager.instance.guilduserinfo.guildInfo.guild_idx;
        NetworkManager.instance.SendUnknownUserGuildVisit(guildIndex);

    }

	/// <summary>
	/// Closes the lobby, records MainLobby as the window to return to, and opens the guild menu. It
	/// returns true in every case.
	/// </summary>
	private bool OnCloseMainLobbyEnterGuildEvent()
	{
		CloseWindow();
		GuildSystemManager.instance.PushVisitMode(WindowType.MainLobby);

		GuildSystemManager.instance.OpenGuildMenuType();
		return true;
	}

    #region GuideQuest
    /// <summary>
    /// The first press opens the guide quest info popup and sets the once flag, and later presses
    /// open the quest popup. A null go skips the sounds for calls from code.
    /// </summary>
    public void OnButtonGuideQuestPressed(GameObject go) {
        if (uiButtonGuideQuest.state == ButtonState.Off) {
            if (go != null) {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            }

            return;
        }

        if (go != null) {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        }

		if (GuideQuestManager.instance.OpenGuideQuestWindowOnce == false) {
			var guideQuestInfo = GUIManager.instance.OpenAndReturnWindow(WindowType.GuideQuestInfoPopupGUI) as GuideQuestInfoGUI;

			GuideQuestManager.instance.SetOpenGuideQuestWindowOnce(true);
		}
		else {
			var guideQuest = GUIManager.instance.OpenAndReturnWindow(WindowType.GuideQuestPopupGUI) as GuideQuestGUI;
		}
    }

	public void OnClickNewbieEvent(GameObject go) { 
		GUIManager.instance.OpenWindow(WindowType.NewbieEvent);
	}

	/// <summary>
	/// Sends the quest clear check, then opens the quest popup only when the current sub quest
	/// needs its reward and automatic display is on. A true result ends the restore chain.
	/// </summary>
	private bool CheckAndShowGuideQuest() {
		bool isShow = false;

		GuideQuestManager.instance.ChecekQuestClearAndSend();

		if (GuideQuestManager.instance.CurruntQuestSub != null && GuideQuestManager.instance.CurruntQuestSub.state == GuideQuestSubState.CLEAR_AND_NEED_REWARD) {
			isShow = true;
		}

		if (GuideQuestManager.instance.ShowClearedQuestAutomatically == false)
			isShow = false;

		if (isShow) {
			var guideQuest = GUIManager.instance.OpenAndReturnWindow(WindowType.GuideQuestPopupGUI) as GuideQuestGUI;
		}

		return isShow;
	}
    #endregion

	/// <summary>
	/// Closes the lobby before opening the expedition window. The lock check uses the button's
	/// state instead of the dungeon-clear rule.
	/// </summary>
	public void OnExpeditionButtonPressed(GameObject go)
	{
		if( uiExpeditionButton.state == ButtonState.Off )
		{
			if (go != null)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			}
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Expedition));
			return;
		}

		if (go != null)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		}

		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.Expedetion);
	}
	
	/// <summary>
	/// The lock check uses the dungeon-clear rule directly, so it holds even when the button's
	/// state was not refreshed.
	/// </summary>
	public void OnLaboratoryMenuButtonClick(GameObject go)
	{
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Laboratory) == false)
		{
			if (go != null)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			}
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Laboratory));
			return;
		}
		
		if (go != null)
		{
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
		}

		CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LaboratoryGUI);
		GUIManager.instance.OpenWindow(WindowType.LaboratoryGUI);
	}
	
	/// <summary>
	/// The lobby is closed through GUIManager by window type instead of through this instance's
	/// CloseWindow.
	/// </summary>
	public void OnLordMenuButtonPressed(GameObject go)
	{
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.LordMenu) == false)
		{
			if (go != null)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			}
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.LordMenu));
			return;
		}
		
		if (go != null)
		{
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
		}
		
		GUIManager.instance.CloseWindow( WindowType.MainLobby );
		
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LordMenu);
		GUIManager.instance.OpenWindow(WindowType.LordMenu);
	}

	/// <summary>
	/// Writes the count to both labels and recomputes the new marks and the day objects. For
	/// example, 2 remaining marks both buttons new, 5 clears the marks, and 0 hides both day
	/// objects. The lobby day object appears only while the first packages group panel is closed.
	/// </summary>
	public void OnUpdateMonthlyDeliveryRemainCount()
	{
        int remainCount = LordUserManager.instance.lordUser.monthlyDeliveryRemainCount;
        
        uiLabelMonthlyDeliveryRemainDay.text = remainCount.ToString();
        uiLabelLobbyMonthlyDeliveryRemainDay.text = remainCount.ToString();

        uiButtonPackagesGroup.SetNew(false);
		if (remainCount == 0) {
			uiLobbyMonthlyDeliveryDayObject.SetActive (false);
		} else {
			uiLobbyMonthlyDeliveryDayObject.SetActive(!uiPackagesGroup.activeSelf);
		}
		if (remainCount == 0)
		{
			uiMonthlyDeliveryDayObject.SetActive(false);
			uiButtonMonthlyDelivery.SetNew(false);
		}
		else
        {
            uiMonthlyDeliveryDayObject.SetActive(true);
            
            if(remainCount < 4)
            {
                uiButtonMonthlyDelivery.SetNew(true);
            }
            else
            {
                uiButtonMonthlyDelivery.SetNew(false);
            }

			if (remainCount < 4) {
				uiButtonPackagesGroup.SetNew(true);
			} else {
				uiButtonPackagesGroup.SetNew(false);
			}
        }
	}
	
	/// <summary>
	/// Creates the monthly delivery popup, fetches it and opens it in buy-result mode for the given
	/// type.
	/// </summary>
	public void ShowMonthlyDeliveryBuyResultPopup(MonthlyDeliveryType buyType)
	{
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MonthlyDeliveryPopupGUI);
		MonthlyDeliveryPopupGUI gui = GUIManager.instance.GetWindow<MonthlyDeliveryPopupGUI>(WindowType.MonthlyDeliveryPopupGUI);
		
		if(gui)
		{
			gui.SetBuyResultPopup(true, buyType);
			gui.OpenWindow();
		}
	}
	
	/// <summary>
	/// The request flag is cleared before the check, so each request shows the toast at most once.
	/// One to three remaining gives the Renew toast and four or more gives Normal.
	/// </summary>
	public void OnRequestMonthlyDeliveryToastMessage()
	{
		LordUser lord = LordUserManager.instance.lordUser;
		
		bool shouldShow = lord.monthlyDeliveryToastRequested;
		int remainCount = lord.monthlyDeliveryRemainCount;
		
		lord.monthlyDeliveryToastRequested = false;
		
		if(shouldShow && remainCount > 0)
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MonthlyDeliveryToastGUI);
			NewMonthlyDeliveryToastGUI gui = GUIManager.instance.GetWindow(WindowType.NewMonthlyDeliveryToastGUI) as NewMonthlyDeliveryToastGUI;
				
			if(gui != null)
			{
				if (remainCount < 4)
				{
						gui.SetToastType(MonthlyDeliveryType.Renew);
				}
				else if (remainCount > 3)
				{
					gui.SetToastType(MonthlyDeliveryType.Normal);
				}
										
				gui.OpenWindow();
			}
		}
	}
	
	/// <summary>
	/// Runs the automatic purchase restoration first. With deliveries left it opens the status
	/// popup, and otherwise the buy window.
	/// </summary>
	public void OnMonthlyDeliveryButtonPressed(GameObject go)
	{
        InAppPurchaseManager.instance.RestorationConsume(RestorationPurchaseType.Auto);
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);

        int remainCount = LordUserManager.instance.lordUser.monthlyDeliveryRemainCount;
		
		if (remainCount > 0)
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MonthlyDeliveryPopupGUI);
			MonthlyDeliveryPopupGUI gui = GUIManager.instance.GetWindow<MonthlyDeliveryPopupGUI>(WindowType.MonthlyDeliveryPopupGUI);
			
			if(gui)
			{
				gui.SetBuyResultPopup(false);
				gui.OpenWindow();
			}
		}
		else
		{
			GUIManager.instance.OpenWindow(WindowType.MonthlyDeliveryBuyGUI);
		}
	}
	
	/// <summary>
	/// Acts only on cash-buy results of that type for one fixed shop category. It stores the new
	/// remaining count, the start time and the toast request, then updates the registered MainLobby
	/// window. The buy-result popup and row rebuild happen only while that window is open.
	/// </summary>
	public void OnUpdateShopBuyComplete(int shopID, Result_SHOP_BUY result)
	{
		Result_SHOP_BUY_CASH_GOOGLE googleResult = result as Result_SHOP_BUY_CASH_GOOGLE;
		
		if(googleResult != null)
		{
			ShopData data = ShopDataManager.GetDataWithValue(0, shopID);
			
			if(data.category == 31)
			{
				LordUser lord = LordUserManager.instance.lordUser;
				
				lord.monthlyDeliveryRemainCount = googleResult.remain_count;                
				lord.monthlyDeliveryStartDate = System.DateTime.Now;
				lord.monthlyDeliveryToastRequested = true;

                MainLobbyGUI lobby = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
				
				if(lobby != null)
                {
                    MonthlyDeliveryType monthlyDeliveryType =  MonthlyDeliveryType.Normal;

					// The type stays Normal unless the bought item is the renew delivery item.
					if(shopID == ShopDataManager.instance.GetShopDataForMonthlyDelivery(MonthlyDeliveryType.Renew).shopId)
                    {
                        monthlyDeliveryType = MonthlyDeliveryType.Renew;
					}
					
					lobby.OnUpdateMonthlyDeliveryRemainCount();

					if(lobby.isOpened == true)
					{
						lobby.ShowMonthlyDeliveryBuyResultPopup(monthlyDeliveryType);
						lobby.UpdatePackageShopPopupButtons();
					}
				}
			}
		}
	}

	/// <summary>
	/// In model mode, the lord info panel reopens only in the owner's own lobby. In both modes the
	/// service button is reset to Off, and it is shown only in model mode.
	/// </summary>
	private void ChangeModelMode(bool is3DModel)
	{
		if( is3DModel == true )
		{
			uiMyButtonMode.state = ButtonState.On;

			if (GUIManager.instance.visitMode == VisitMode.None)
			{
				uiLordInfo.OpenWindow();
			}

			uiButtonGoogleService.state = ButtonState.Off;
			uiButtonGoogleService.gameObject.SetActive(true);
		}
		else
		{
			uiMyButtonMode.state = ButtonState.Off;
			uiLordInfo.CloseWindow();

			uiButtonGoogleService.state = ButtonState.Off;
			uiButtonGoogleService.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Moves the panel to the pressed button's world y before showing it.
    /// </summary>
    private void OnContentsGroupButton(GameObject go)
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );

		uiContentsGroup.transform.position = new Vector3(uiContentsGroup.transform.position.x, go.transform.position.y, uiContentsGroup.transform.position.z);
		uiContentsGroup.SetActive(true);
	}

    private void OnContentsGroupCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonCancel );

        uiContentsGroup.SetActive(false);
	}

    /// <summary>
    /// The refresh after opening hides the lobby day object, because the group panel is now active.
    /// </summary>
    private void OnPackagesGroupButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        uiPackagesGroup.transform.position = new Vector3(uiPackagesGroup.transform.position.x, go.transform.position.y, uiPackagesGroup.transform.position.z);
        uiPackagesGroup.SetActive(true);
        OnUpdateMonthlyDeliveryRemainCount();
    }

    private void OnPackagesGroupButton2(GameObject go) {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        uiPackagesGroup2.transform.position = new Vector3(uiPackagesGroup2.transform.position.x, go.transform.position.y, uiPackagesGroup2.transform.position.z);
        uiPackagesGroup2.SetActive(true);
        OnUpdateMonthlyDeliveryRemainCount();
    }
    
    /// <summary>
    /// Plays the day object's tween, then refreshes so the object shows again when deliveries
    /// remain.
    /// </summary>
    private void OnPackagesGroupCloseButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

        uiPackagesGroup.SetActive(false);
		AnimationUtil.PlayTween( uiLobbyMonthlyDeliveryDayObject, true, 0, true );
		OnUpdateMonthlyDeliveryRemainCount();
	}

    private void OnPackagesGroupCloseButton2(GameObject go) {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

        uiPackagesGroup2.SetActive(false);
    }

    /// <summary>
    /// If the quest's dungeon cannot be entered, it falls back to the last dungeon and opens its
    /// detail view.
    /// </summary>
    public void GoToQuestDungeon(int questDungeonId)
	{
		SoundManager.PlaySFX(UISoundType.Button_GoDungeon, this.gameObject);
		CloseWindow();
		
		if(GameRule.PossibleEnterDungeon(questDungeonId) == false)
		{
			questDungeonId = DungeonManager.instance.lastDungeonId;
		}
		
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(questDungeonId);
	}

	/// <summary>
	/// Uses the first region in the array that can be entered.
	/// </summary>
	public void GoToQuestNefDungeon(int[] nefRegionIdArray) {
		SoundManager.PlaySFX(UISoundType.Button_GoDungeon, this.gameObject);
		CloseWindow();

		int regionId = -1;
		foreach (int nefRegionId in nefRegionIdArray) {
			if (GameRule.PossibleEnterRegion(nefRegionId)) {
				regionId = nefRegionId;
				break;
			}
		}
		if (Global.IsInvalidValue(regionId)) return;

		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(regionId);
	}

	internal void GoToLaboratoryForGeneCulture() {
		CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LaboratoryGUI);
		LaboratoryGUI labGUI = GUIManager.instance.GetWindow(WindowType.LaboratoryGUI) as LaboratoryGUI;
		labGUI.OpenWindow();
		labGUI.OpenGeneCulturePopup(GeneCultureType.Gene);
	}

	public void GoToSmelt()
	{
		GoToEquipment ();
	}

	/// <summary>
	/// Updates the equipment window before closing the lobby. If the window is not found, it
	/// returns and the lobby stays open.
	/// </summary>
	public void GoToEquipment()
	{
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentMenu);
		EquipmentMenuGUI menuGUI = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
		if (menuGUI == null)
		{
			return;
		}
		menuGUI.UpdateDisplay(EquipmentMenuTransferType.FromLobbyToEquipMenu);
		CloseWindow();
	}
						
	/// <summary>
	/// A null creature or a missing hero window returns before the lobby is closed.
	/// </summary>
	public void GoToHeroInfo(InventoryCreatureData invenCreatureData, HeroMenuType type)
	{
		if (invenCreatureData == null) return;
		
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfo);
        HeroInfoMenuGUI heroGui = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI;
		if (heroGui == null) return;

		heroGui.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToCretureInventory);
		heroGui.OpenWindow ();
		heroGui.OnSelectItemAtInvenData(invenCreatureData, type);
		CloseWindow();
	}
	
	/// <summary>
	/// Only a level-up changes the expedition image.
	/// </summary>
	private void OnUpdateExpedition(ExpeditionEvent expeditionEvent, long param)
	{
		if (expeditionEvent == ExpeditionEvent.LevelUp)
		{
			UpdateExpeditionLevel();
		}
	}

	private void OnOpenPVPLobby(GameObject go)
	{
		if( uiButtonPVP.state == ButtonState.Off )
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
		CloseWindow();
		
		GUIManager.instance.OpenWindow(WindowType.PVPLobby);
	}

	/// <summary>
	/// Reopens the lobby only when the monster inventory was set to return to it.
	/// </summary>
	private void OnMonsterInventoryBack(MonsterInventoryTransferMenuType type)
	{
		if (type != MonsterInventoryTransferMenuType.MonsterInventoryToLobby)
		{
			return;
		}

		OpenWindow();
	}

	private void OnEventFriendBack(FriendMenuTransferType type)
	{
		if (type != FriendMenuTransferType.FriendMenuToLobby)
		{
			return;
		}

		OpenWindow();
	}

	/// <summary>
	/// Refreshes the add-friend button only while the lobby is open, and only on game-list updates
	/// or friend requests.
	/// </summary>
	private void UpdateFriend(FriendEventType friendEventType, long instanceID = -1)
	{
		if( isOpened == false )
		{
			return;
		}
		
		if(	friendEventType != FriendEventType.UpdateGameList && friendEventType != FriendEventType.RequestBeFriend )
		{
			return;
		}
		
		UpdateAddFriendButton();
	}

	/// <summary>
	/// Skipped once the box has been opened in this instance, when the account is already
	/// registered, or before a fixed dungeon has been cleared.
	/// </summary>
	private void OpenAccountConnectMessageBox() {
		if (isOpendAccountMessageBox) return;

		if (GameConfig.isAccountRegistered) return;


		if (DungeonManager.instance.isClearDungeon(1052704) == false)
			return;

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.AccountSyncBoxGUI);
		AccountSyncBoxGUI accountSyncGUI = GUIManager.instance.GetWindow(WindowType.AccountSyncBoxGUI) as AccountSyncBoxGUI;

		if (accountSyncGUI != null) {
			accountSyncGUI.getUIDesc.text = StringTableManager.GetString(UIText.AccountConnectMessageBox);
			accountSyncGUI.OpenWindow();
			isOpendAccountMessageBox = true;
		}
	}

	/// <summary>
	/// Fetches the box through OpenAndReturnWindow only after IsOpen reports it open, then closes
	/// it.
	/// </summary>
	private void CloseAccountMessageBox() {
		if (GUIManager.instance == null)
			return;

		if (GUIManager.instance.IsOpen(WindowType.AccountSyncBoxGUI)) {
			var syncGui = GUIManager.instance.OpenAndReturnWindow(WindowType.AccountSyncBoxGUI) as AccountSyncBoxGUI;
			if (syncGui != null) {
				syncGui.CloseWindow();
			}
		}
	}

	/// <summary>
	/// The scroll value runs from 0 at the start to 1 at the end. For example, 0.02 shows the lower
	/// arrow, 0.97 shows the upper one, and 0.5 shows neither.
	/// </summary>
	private void OnButtonScrollMove(float value)
	{
		uiButtonScrollArrows[0].gameObject.SetActive(false);
		uiButtonScrollArrows[1].gameObject.SetActive(false);
		
		if( 0 <= value && 0.05f > value )
		{
			uiButtonScrollArrows[1].gameObject.SetActive(true);
		}
		else if( 1 >= value && 0.95f <= value )
		{
			uiButtonScrollArrows[0].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Guild member visits set the title but hide the button. Visiting-member users see the button
	/// with their guild mark, or without a mark when there is no guild info. Everyone else gets the
	/// button hidden.
	/// </summary>
	private void OpenFriendGuildInfo(VisitMode visitMode)
	{
		if (visitMode == VisitMode.VisitGuildMember) {
			uiButtonFriendGuild.titleText = GuildSystemManager.instance.guilduserinfo.guildName;
			uiButtonFriendGuild.gameObject.SetActive(false);
		}
		else
		    if (GuildSystemManager.instance.guilduserinfo.userType == GuildUserType.VisitMember)
		{
			ParentGuildButton buttonIcon = uiButtonFriendGuild.gameObject.GetComponent<ParentGuildButton>();
				if (GuildSystemManager.instance.guilduserinfo.guildInfo != null) {
				buttonIcon.UpdateGuildMark(GuildSystemManager.instance.guilduserinfo.guildInfo.ParsingGuildMarkData());
			}
			else
			{
				buttonIcon.OffButtonMark();
			}

		    uiButtonFriendGuild.titleText = GuildSystemManager.instance.guilduserinfo.guildName;
		    uiButtonFriendGuild.gameObject.SetActive(true);
        }
		else
		{
			uiButtonFriendGuild.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// When no coin event exists, it clears the equipment and expedition badges, hides the coin
	/// button and badges the world map only for event regions. A running event rebuilds everything
	/// through UpdateEventCoin. Other states only realign the row.
	/// </summary>
	private void OnChangeEventCoin(CoinEventStateType stateType)
	{
		if(stateType == CoinEventStateType.NotExistEvent)
		{
            bool finj = EventManager.instance.IsHaveAnyEventRegion(true);
            uiButtonWorldMap.SetEvent(finj, string.Empty);

            uiButtonEquipMenu.SetEvent( false, string.Empty );
			uiExpeditionButton.SetEvent( false, string.Empty );

			uiButtonEventCoin.gameObject.SetActive( false );
		}
		else if( stateType == CoinEventStateType.Running )
		{
			UpdateEventCoin();
		}

		AlignEventMenuButtons();
	}

	/// <summary>
	/// Only the event coin flag refreshes the count label, in the same format as UpdateEventCoin.
	/// </summary>
	private void OnUpdateLordInfo( LordFlag flag, LordFlagParameter parameter )
	{
		if ( UtilFunc.HasFlag( flag, LordFlag.EventCoin ) )
		{
			string count = string.Format( StringTableManager.GetString(UIText.StatInteger),  LordUserManager.instance.lordUser.eventCoin );
			uiEventCoinCount.text = string.Format( "{0}{1}", count, StringTableManager.GetString( ShopPopupMessage.ItemNationalCount ) );
		}
	}

	/// <summary>
	/// Any level above 0 turns outlines on for the lord model and every member model. Level 0 turns
	/// them off.
	/// </summary>
	public void ChangeAsGraphicsOption( int level )
	{
		if ( LordUserManager.instance != null )
		{
			GameRule.CharacterOutlineOnOff( LordUserManager.instance.lordModel, (level > 0), ResourceTemplate.MaterialMode.GUI );
		}

		if ( GUIManager.instance != null )
		{
			foreach ( GameObject model in GUIManager.instance.memberModels.Values )
			{
				GameRule.CharacterOutlineOnOff( model, (level > 0), ResourceTemplate.MaterialMode.GUI );
			}
		}
	}

	public void OpenShopFunctionMenu()
	{
        uiLordInfo.OpenShopFuntion();
	}

	/// <summary>
	/// Creates the LordMenu window first, because several tutorial phases point at its objects. An
	/// object is registered only when it exists and is active, and unmatched phases register
	/// nothing.
	/// </summary>
	public void OnRegisterEventButton( TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType )
	{
		GameObject obj = null;
        
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LordMenu);
        LordMenuGUI lordGUI = GUIManager.instance.GetWindow(WindowType.LordMenu) as LordMenuGUI;
		switch ( uiType )
		{
		case TutorialUIBtnPhase.HeroButton:
			obj = uiButtonCreatureInfo.gameObject;
			break;
				
		case TutorialUIBtnPhase.LordButton:
			obj = uiButtonLordMenu.gameObject;
			break;
				
		case TutorialUIBtnPhase.SubStoryGroupButton:
			obj = uiButtonContentsGroup.gameObject;
			break;
				
		case TutorialUIBtnPhase.SubStroyCollection:
			obj = uiButtonStory.gameObject;
			break;
				
		case TutorialUIBtnPhase.WorldMapEnter:
			obj = uiButtonWorldMap.gameObject;
			break;

		case TutorialUIBtnPhase.LordBattleMastery:
			obj = lordGUI.uiBattleMasteryGo;
			break;

		case TutorialUIBtnPhase.LordBattleMasteryItem:
			obj = lordGUI.firstBattleMasteryIconGo;
			break;

		case TutorialUIBtnPhase.LordBattleLearnButton:
			obj = lordGUI.learnButtonGo;
			break;

		case TutorialUIBtnPhase.LordBattleConfirm:
			obj = lordGUI.decideButtonGo;
			break;

		case TutorialUIBtnPhase.LobbyInLordMasterMenu:
			obj = lordGUI.homeButtonGo;
			break;

		case TutorialUIBtnPhase.ExpeditionEnterButton:
			obj = uiExpeditionButton.gameObject;
			break;

		case TutorialUIBtnPhase.PvpModeButton:
			obj = uiButtonPVP.gameObject;
			break;

		case TutorialUIBtnPhase.LaboratoryButton:
			obj = uiButtonLaboratory.gameObject;
			break;

		case TutorialUIBtnPhase.ShopMarketButton:
			obj = uiButtonShop.gameObject;
			break;

		case TutorialUIBtnPhase.EquipMenuInLobboyButton:
			obj = uiButtonEquipMenu.gameObject;
			break;
		}
		
		if ( obj != null && obj.activeSelf )
		{
			evnetbtn.SetEventGameObject( obj, obj.transform.parent, -1, true, true );
		}
	}

	/// <summary>
	/// When the given tutorial is cleared, it closes every tutorial GUI and returns true.
	/// </summary>
	private bool IsTutorialClear(TutorialNumbering curState)
	{
		if ( TutorialManager.instance.IsGetTutorialClear(curState) )
		{
			GUIManager.instance.tutorialGUIManager.CloseAllTutorialGUI();
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Does nothing when no tutorial is running. Otherwise it hides both package rows, the monthly
	/// delivery, guide quest and newbie event buttons, and logs an error when either of the last
	/// two is missing.
	/// </summary>
	private void ScrollButtonOffTutorialState()
	{
		if (TutorialManager.instance.curTutorialState == TutorialNumbering.None)
		    return;
        if (uiPackageShopPopupButtons != null) {
            for (int inx = 0; inx < uiPackageShopPopupButtons.Length; inx++)
            {
                uiPackageShopPopupButtons[inx].gameObject.SetActive(false);
            }
        }

        if (uiPackageShopPopupButtons2 != null) {
            for (int inx = 0; inx < uiPackageShopPopupButtons2.Length; inx++) {
                uiPackageShopPopupButtons2[inx].gameObject.SetActive(false);
            }
        }

        if (uiButtonMonthlyDelivery != null) {
			uiButtonMonthlyDelivery.gameObject.SetActive(false);
		}

        if (uiButtonGuideQuest != null) {
            uiButtonGuideQuest.gameObject.SetActive(false);
        } else {
            Debug.LogError("ScrollButtonOffTutorialState() ERROR! uiButtonGuideQuest is null!");
        }

        if (uiButtonEventMenu != null) {
            uiButtonEventMenu.gameObject.SetActive(false);
        } else {
            Debug.LogError("ScrollButtonOffTutorialState() ERROR! uiButtonEventMenu is null!");
        }
    }
}
