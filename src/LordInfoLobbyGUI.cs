/*
 * Shows the lord's level, nickname, icon, experience bar and a row of currency slots on the lobby
 * bar, and routes taps on those slots and on the mail, chat, option and portrait buttons to other
 * windows or shop flows. Each slot's currency comes from GameRule.GetCostTypeInMenuAtIndex for
 * currentMenuType, and SetCostType reads the matching value from the lord, PVP, dimension or
 * inventory managers. UpdateLordInfo fills everything at once, Update redraws the stamina timers
 * every frame, and OnUpdateLordInfo redraws only the fields named by a LordFlag from
 * EventGenerator. Handlers attached in Awake, OnEnable and Start are detached in OnDestroy and
 * OnDisable.
 */
using UnityEngine;

public class LordInfoLobbyGUI : WindowGUI {
	#region param
	[SerializeField]
	private UILabel uiLordLevel = null;

	[SerializeField]
	private UISprite uiLordSprite = null;

	[SerializeField]
	private UILabel uiLordNickName = null;

	[SerializeField]
	private UILabel uiLordLevelLabel = null;

	[SerializeField]
	private UISlider uiLordExp = null;

	[SerializeField]
	protected GameObject uiLordGroup = null;

	[SerializeField]
	protected LordInfoElement[] uiCostElements = new LordInfoElement[4];

	[SerializeField]
	public MenuButton uiMailButton = null;

	[SerializeField]
	public MenuButton uiChattingButton = null;

	[SerializeField]
	private MenuButton uiOptionButton = null;

	[SerializeField]
	private GameObject	uiMiniChat = null;
	/// <summary>
	/// Menu whose cost layout is shown. GetIndexAsCostType and OnUpdateLordInfo look up slots with
	/// it, and the PVP timer is shown only while it is PVPMain. UpdateLordInfo sets it to Lobby.
	/// </summary>
	[HideInInspector]
	public MenuType currentMenuType = MenuType.None;

	/// <summary>
	/// Whole seconds left until the next stamina recovery, rounded up in UpdateaStaminaTime.
	/// </summary>
	int oldLeftTimeUpdateStamina = -1;

	/// <summary>
	/// Slot index showing lord stamina, or -1 from GetIndexAsCostType when the layout has none.
	/// Update checks it with Global.IsValidValue before using it.
	/// </summary>
	protected int staminaIndex = 0;
	/// <summary>
	/// Slot index for the PVP stamina timer. Start and UpdateLordInfo reset it to -1.
	/// </summary>
	protected int pvpStaminaIndex = 0;

	/// <summary>
	/// Reset to None every time OpenWindow runs.
	/// </summary>
	ShopUITabMenu shopButtonMenu = ShopUITabMenu.None;
	#endregion

	#region init
	/// <summary>
	/// Sets the static level caption and hooks every slot's buy event and the button clicks. All of
	/// these are removed again in OnDestroy.
	/// </summary>
	protected override void Awake() {
		if(uiLordLevelLabel != null) {
			uiLordLevelLabel.text = StringTableManager.GetString(UIText.Level);
		}

		for(int i = 0; i < uiCostElements.Length; i++) {
			uiCostElements[i].OnShopRewardBuyEvent += OnShopBuyButton;
		}

		UIEventListener.Get(uiMailButton.gameObject).onClick += OnMailButtonClick;
		UIEventListener.Get(uiChattingButton.gameObject).onClick += OnChattingButtonClick;
		// The mini chat area opens the same chat window as the chat button.
		UIEventListener.Get(uiMiniChat.gameObject).onClick += OnChattingButtonClick;
		UIEventListener.Get(uiOptionButton.gameObject).onClick += OnOptionButtonClick;
		UIEventListener.Get(uiLordSprite.gameObject).onClick += OnLordSpriteClick;
	}

	/// <summary>
	/// The guild chat alarm is hooked only while the object is enabled, so a disabled bar does not
	/// change the chat button state.
	/// </summary>
	protected override void OnEnable() {
		EventGenerator.instance.OnChattingGuildNewAlram += OnChattingGuildNewAlram;
	}

	protected override void OnDisable() {
		// Checked for null so unsubscribing is skipped when no EventGenerator instance exists.
		if (EventGenerator.instance != null) {
			EventGenerator.instance.OnChattingGuildNewAlram -= OnChattingGuildNewAlram;
		}
	}

	/// <summary>
	/// Locates the lobby stamina slot and draws it once, then subscribes to lord data and costume
	/// events, which OnDestroy removes.
	/// </summary>
	protected override void Start() {
		// 스테미나 처리 관련
		// 찾아놓음.
		staminaIndex = GetIndexAsCostType(MenuType.Lobby, RewardType.Stamina);
		pvpStaminaIndex = -1;
		UpdateaStaminaTime(uiCostElements[staminaIndex]);

		// 네트워크, 상태 처리 관련
		EventGenerator.instance.OnLordInfo += OnUpdateLordInfo;
		EventGenerator.instance.OnCostume += OnCostumeEvent;
	}

	/// <summary>
	/// Runs every frame. While stamina recovers, the slot is redrawn so its timer counts down from
	/// leftTimeUpdateStamina; otherwise ShowLongOff is called on the slot. The PVP slot is redrawn
	/// each frame when its index is valid, showing its timer only in the PVP main menu.
	/// </summary>
	protected override void Update() {
		// 천천히 카운트 다운 -> 네트워크 응답에서 보정.
		if(Global.IsValidValue(staminaIndex)) {
			if(LordUserManager.instance.lordUser.isRecoveringStamina) {
				UpdateaStaminaTime(uiCostElements[staminaIndex]);
			} else {
				uiCostElements[staminaIndex].ShowLongOff();
			}
		}
		if(Global.IsValidValue(pvpStaminaIndex)) {
			UpdateaPVPStaminaTime(uiCostElements[pvpStaminaIndex], currentMenuType == MenuType.PVPMain);
		}
	}

	/// <summary>
	/// Mirrors the subscriptions from Awake and Start. Each slot, button and the event source is
	/// checked for null before its handler is detached.
	/// </summary>
	protected override void OnDestroy() {
		if(uiCostElements != null) {
			for(int i = 0; i < uiCostElements.Length; i++) {
				if(uiCostElements[i] != null) {
					uiCostElements[i].OnShopRewardBuyEvent -= OnShopBuyButton;
				}
			}
		}

		if(uiMailButton != null) UIEventListener.Get(uiMailButton.gameObject).onClick -= OnMailButtonClick;
		if(uiChattingButton != null) UIEventListener.Get(uiChattingButton.gameObject).onClick -= OnChattingButtonClick;
		if(uiOptionButton != null) UIEventListener.Get(uiOptionButton.gameObject).onClick -= OnOptionButtonClick;
		if(uiMiniChat != null) UIEventListener.Get(uiMiniChat.gameObject).onClick -= OnChattingButtonClick;
		if(uiLordSprite != null) UIEventListener.Get(uiLordSprite.gameObject).onClick -= OnLordSpriteClick;

		// 데이터 처리 이벤트 처리.
		if(EventGenerator.instance != null) {
			EventGenerator.instance.OnLordInfo -= OnUpdateLordInfo;
			EventGenerator.instance.OnCostume -= OnCostumeEvent;
		}
	}

	/// <summary>
	/// Clears the shop tab choice and sets the chat button state from the stored guild alarm flag
	/// before the base class opens the window.
	/// </summary>
	public override bool OpenWindow() {
		shopButtonMenu = ShopUITabMenu.None;

		if(uiChattingButton != null) {
			if(GameConfig.instance.chattingGuildAlarm == true) {
				uiChattingButton.state = ButtonState.On;
			} else {
				uiChattingButton.state = ButtonState.Off;
			}
		}

		return base.OpenWindow();
	}
	#endregion

	/// <summary>
	/// Full refresh that also switches the bar to the lobby layout. It relocates the stamina slot,
	/// clears the PVP slot index and assigns each slot its lobby currency by position through
	/// SetCostType. It then redraws the icon, EXP and stamina, all read from LordUserManager.
	/// </summary>
	public void UpdateLordInfo() {
		// 찾아놓음
		staminaIndex = GetIndexAsCostType(MenuType.Lobby, RewardType.Stamina);
		pvpStaminaIndex = -1;
		currentMenuType = MenuType.Lobby;

		// 로드의 데이터로 초기화 한다.	
		uiLordLevel.text = LordUserManager.instance.lordData.lordLevel.ToString();
		uiLordNickName.text = LordUserManager.instance.lordUser.nickName;

		// 메뉴 타입에 따른 금액 정보 초기화
		for(int i = 0; i < uiCostElements.Length; i++) {
			RewardType costType = GameRule.GetCostTypeInMenuAtIndex(currentMenuType, i);
			SetCostType(uiCostElements[i], costType);
		}

		// Lord Icon 변경.
		UpdateLordIcon();
		// EXP
		UpdateEXP();
		// Stamina
		UpdateaStaminaTime(uiCostElements[staminaIndex]);
	}

	/// <summary>
	/// The atlas is chosen from the icon name before spriteName is set, so the name is looked up in
	/// that atlas. The group is then made visible.
	/// </summary>
	protected void UpdateLordIcon() {
		// 의상 생각.
		string lordIconName = LordUserManager.instance.lordData.iconName;
		uiLordSprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, lordIconName);
		uiLordSprite.spriteName = lordIconName;
		uiLordGroup.SetActive(true);
	}

	/// <summary>
	/// Fills the EXP bar for the current level. When no level table row is found, the bar is shown
	/// full and nothing else is computed.
	/// </summary>
	private void UpdateEXP() {
		LordLevelTable lordTable = LordLevelTableManager.GetDataWithValue(0, LordUserManager.instance.lordData.lordLevel);
		if (lordTable == null) {
			uiLordExp.value = 1.0f;
			return;
		}

		// GameRule.GetEXPPercent turns the level's total exp, the lord's exp and the exp needed
		// into the slider value.
		float targetValue = GameRule.GetEXPPercent(lordTable.totalExp, LordUserManager.instance.lordData.exp, lordTable.needExp);
		uiLordExp.value = targetValue;
	}

	/// <summary>
	/// Builds "current/max" text and a mm:ss recovery timer for the stamina slot.
	/// </summary>
	private void UpdateaStaminaTime(LordInfoElement element) {
		int stamina = LordUserManager.instance.lordUser.stamina;
		int maxStamina = LordUserManager.instance.lordUser.maxStamina;

		string stringStamina = string.Empty;
		// Over-cap stamina is colored with NGUI color tags: stamina 120 with max 100 gives
		// "[FF0000]120[ffffff]/100".
		if(stamina > maxStamina) {
			stringStamina = string.Format("[FF0000]{0}[ffffff]/{1}", stamina, maxStamina);
		} else {
			stringStamina = string.Format("{0}/{1}", stamina, maxStamina);
		}

		string stringTime = string.Empty;
		// A timer is only built while stamina is below max. Rounding up means 0.3 s left still
		// shows "00:01"; for example, 125.3 s becomes 126, which is 2 minutes 6 seconds, shown as
		// "02:06".
		if(stamina < maxStamina) {
			oldLeftTimeUpdateStamina = Mathf.CeilToInt(LordUserManager.instance.lordUser.leftTimeUpdateStamina);
			int haveMinute = oldLeftTimeUpdateStamina / 60;
			int haveSecond = oldLeftTimeUpdateStamina % 60;
			stringTime = string.Format("{0:00}:{1:00}", haveMinute, haveSecond);
		} else {
			// At or above max, the time string is "-1", which is passed to SetCost in place of a
			// timer.
			stringTime = "-1";
		}

		element.SetCost(RewardType.Stamina, stringStamina, stringTime);
	}

	/// <summary>
	/// Shows friendship points against a fixed cap of 10000, each number formatted through the
	/// StatInteger string template.
	/// </summary>
	private void UpdateFriendPoint(LordInfoElement element) {
		// 친밀도 7번 RewardType를 받아 처리 한다.
		int currentPoint = LordUserManager.instance.lordUser.friendShipPoint;
		string stringPoint = string.Format(StringTableManager.GetString(UIText.StatInteger), currentPoint);

		int maxPoint = 10000;
		string stringMax = string.Format(StringTableManager.GetString(UIText.StatInteger), maxPoint);

		string stringCost = string.Empty;
		// Above 10000 the current value is red. The [-] tag ends that color so the slash and cap
		// keep the label's own color.
		if(currentPoint > maxPoint) {
			stringCost = string.Format("[ff0000]{0}[-]/{1}", stringPoint, stringMax);
		} else {
			stringCost = string.Format("{0}/{1}", stringPoint, stringMax);
		}

		element.SetCost(RewardType.FriendshipPoint, stringCost, string.Empty);
	}

	/// <summary>
	/// Same "current/max" text as lord stamina, but read from PVPManager. The timer is only
	/// computed when isShowRemainTime is true.
	/// </summary>
	private void UpdateaPVPStaminaTime(LordInfoElement element, bool isShowRemainTime) {
		int stamina = PVPManager.instance.myPVPStaminaInfo.curValue;
		int maxStamina = PVPManager.instance.myPVPStaminaInfo.maxValue;

		string stringStamina = string.Empty;
		if(stamina > maxStamina) {
			stringStamina = string.Format("[FF0000]{0}[ffffff]/{1}", stamina, maxStamina);
		} else {
			stringStamina = string.Format("{0}/{1}", stamina, maxStamina);
		}

		string stringTime = string.Empty;
		if(isShowRemainTime == true) {
			int leftTime = (int)PVPManager.instance.myPVPStaminaInfo.GetUpdateRemainTime();
			// Timer is hh:mm:ss. For 3725 seconds left, min is 62, giving "01:02:05". Zero or
			// negative time leaves the string empty.
			if (leftTime > 0) {
				int min = leftTime / 60;
				stringTime = string.Format("{0:00}:{1:00}:{2:00}", min / 60, min % 60, leftTime % 60);
			}
		}

		element.SetCost(RewardType.PVPStaminaPotion, stringStamina, stringTime);
		// An empty timer string, either not requested or with no time remaining, switches the slot
		// to its ShowLongOff state after SetCost.
		if( string.IsNullOrEmpty(stringTime) == true ) {
			element.ShowLongOff();
		}
	}

	/// <summary>
	/// 로드의 정보로 Cost를 업데이트 한다.
	/// </summary>
	/// <param name="type"></param>
	protected void SetCostType(LordInfoElement element, RewardType type) {
		int cost = -1;
		switch(type) {
		case RewardType.RedRuby:
			cost = LordUserManager.instance.lordUser.cash;
			break;
		case RewardType.Gold:
			cost = LordUserManager.instance.lordUser.gold;
			break;
		case RewardType.ManaStone:
			cost = LordUserManager.instance.lordUser.manaStone;
			break;
		case RewardType.Coin:
			cost = LordUserManager.instance.lordUser.coin;
			break;
		case RewardType.HonorCoin:
			cost = LordUserManager.instance.lordUser.honorCoin;
			break;
		case RewardType.CoinEvent:
			cost = LordUserManager.instance.lordUser.eventCoin;
			break;
		// PVP stamina, friendship points and stamina build their own strings and call SetCost
		// themselves. These cases therefore return instead of reaching the numeric SetCost at the
		// end.
		case RewardType.PVPStaminaPotion:
			UpdateaPVPStaminaTime(element, currentMenuType == MenuType.PVPMain);
			return;
		case RewardType.DimensionStaminaPoint:
			cost = DimensionBreakManager.instance.myDimensionStaminaInfo.curValue;
			break;
		case RewardType.FriendshipPoint:
			UpdateFriendPoint(element);
			return;
		case RewardType.Stamina:
			UpdateaStaminaTime(element);
			return;
		case RewardType.PerpectGene:
			// Item-backed currencies show how many of the matching item the inventory holds.
			cost = InventoryItemManager.instance.GetItemCount(ItemFunctionType.PerpectGene);
			break;
		case RewardType.Diamond:
			cost = InventoryItemManager.instance.GetItemCount((int)ItemFunctionType.Diamond);
			break;
		case RewardType.PerpectDivert:
			cost = InventoryItemManager.instance.GetItemCount((int)ItemFunctionType.PerpectDivert);
			break;
		case RewardType.Divert1Grade:
			cost = InventoryItemManager.instance.GetItemCount((int)ItemFunctionType.Divert1Grade);
			break;
		case RewardType.Divert2Grade:
			cost = InventoryItemManager.instance.GetItemCount((int)ItemFunctionType.Divert2Grade);
			break;
		case RewardType.Divert3Grade:
			cost = InventoryItemManager.instance.GetItemCount((int)ItemFunctionType.Divert3Grade);
			break;
		case RewardType.Divert4Grade:
			cost = InventoryItemManager.instance.GetItemCount((int)ItemFunctionType.Divert4Grade);
			break;
		case RewardType.Divert5Grade:
			cost = InventoryItemManager.instance.GetItemCount((int)ItemFunctionType.Divert5Grade);
			break;
		case RewardType.SoulStone:
			cost = InventoryItemManager.instance.GetItemCount((int)ItemFunctionType.SoulStone);
			break;
		case RewardType.SoulGearChangePiece:
			cost = InventoryItemManager.instance.GetItemCount((int)ItemFunctionType.SoulGearChangePiece);
			break;
		case RewardType.SoulGearChange:
			cost = InventoryItemManager.instance.GetItemCount((int)ItemFunctionType.SoulGearChange);
			break;
		case RewardType.DefenseCoin1:
			cost = InventoryItemManager.instance.GetItemCount((int)ItemFunctionType.DefenseCoin1);
			break;
		case RewardType.DefenseCoin2:
			cost = InventoryItemManager.instance.GetItemCount((int)ItemFunctionType.DefenseCoin2);
			break;
		case RewardType.DefenseCoin3:
			cost = InventoryItemManager.instance.GetItemCount((int)ItemFunctionType.DefenseCoin3);
			break;

		}
		element.SetCost(type, cost, string.Empty);
	}

	/// <summary>
	/// Scans slot positions from 0 and returns the first whose menu mapping equals rewardType, or
	/// -1 if none do. For example, if the lobby maps slot 2 to Stamina, the result is 2. Only
	/// positions below uiCostElements.Length are checked.
	/// </summary>
	protected int GetIndexAsCostType(MenuType menuType, RewardType rewardType) {
		for(int i = 0; i < uiCostElements.Length; i++) {
			RewardType costType = GameRule.GetCostTypeInMenuAtIndex(menuType, i);
			if(costType == rewardType) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Plays the OK touch sound, raises the create event for the mail window, then opens it.
	/// </summary>
	private void OnMailButtonClick(GameObject go) {
		// 사운드 알림.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Mail);
		GUIManager.instance.OpenWindow(WindowType.Mail);
	}

	private void OnChattingButtonClick(GameObject go) {
		// 사운드 알림.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		GUIManager.instance.OpenWindow(WindowType.Chatting);
	}

	/// <summary>
	/// Tapping the portrait requests the option window through the create event, then fetches it
	/// and opens it on its Misc tab.
	/// </summary>
	private void OnLordSpriteClick(GameObject go) {
		// 사운드 알림.
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.OptionJP);
		OptionJPGUI uiOptionMainWindow = GUIManager.instance.GetWindow(WindowType.OptionJP) as OptionJPGUI;
		uiOptionMainWindow.OpenWindow(OptionTabPageType.Misc);
	}

	/// <summary>
	/// Opens the same option window as the portrait, but through GUIManager and without choosing a
	/// tab.
	/// </summary>
	private void OnOptionButtonClick(GameObject go) {
		// 사운드 알림.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.OptionJP);
		GUIManager.instance.OpenWindow(WindowType.OptionJP);
	}

	#region network
	/// <summary>
	/// Handles a LordFlag bit set from EventGenerator. Several bits can be set at once, and each is
	/// handled independently. Level and EXP update the header; each currency flag is looked up in
	/// the current menu layout and redrawn only if that menu has a slot for it.
	/// </summary>
	protected void OnUpdateLordInfo(LordFlag flag, LordFlagParameter parameter) {
		if(flag.HasFlag(LordFlag.Level)) {
			uiLordLevel.text = LordUserManager.instance.lordData.lordLevel.ToString();
		}
		if(flag.HasFlag(LordFlag.EXP)) {
			UpdateEXP();
		}

		// index and type are shared by the blocks below; each block overwrites both before use.
		int index = -1;
		RewardType type = RewardType.None;
		if(flag.HasFlag(LordFlag.Cash)) {
			type = RewardType.RedRuby;
			index = GetIndexAsCostType(currentMenuType, type);
			if(Global.IsValidValue(index)) {
				SetCostType(uiCostElements[index], type);
			}
		}
		if(flag.HasFlag(LordFlag.Gold)) {
			type = RewardType.Gold;
			index = GetIndexAsCostType(currentMenuType, type);
			if(Global.IsValidValue(index)) {
				SetCostType(uiCostElements[index], type);
			}
		}

		if(flag.HasFlag(LordFlag.FriendshipPoint)) {
			type = RewardType.FriendshipPoint;
			index = GetIndexAsCostType(currentMenuType, type);
			if(Global.IsValidValue(index)) {
				SetCostType(uiCostElements[index], type);
			}
		}

		if(flag.HasFlag(LordFlag.ManaStone)) {
			type = RewardType.ManaStone;
			index = GetIndexAsCostType(currentMenuType, type);
			if(Global.IsValidValue(index)) {
				SetCostType(uiCostElements[index], type);
			}
		}
		if(flag.HasFlag(LordFlag.Stamina)) {
			type = RewardType.Stamina;
			index = GetIndexAsCostType(currentMenuType, type);
			if(Global.IsValidValue(index)) {
				SetCostType(uiCostElements[index], type);
			}
		}
		// The HonorStamina flag drives the PVPStaminaPotion slot.
		if(flag.HasFlag(LordFlag.HonorStamina)) {
			type = RewardType.PVPStaminaPotion;
			index = GetIndexAsCostType(currentMenuType, type);
			if(Global.IsValidValue(index)) {
				SetCostType(uiCostElements[index], type);
			}
		}
		if(flag.HasFlag(LordFlag.DimensionStamina)) {
			type = RewardType.DimensionStaminaPoint;
			index = GetIndexAsCostType(currentMenuType, type);
			if(Global.IsValidValue(index)) {
				SetCostType(uiCostElements[index], type);
			}
		}
		if(flag.HasFlag(LordFlag.Coin)) {
			type = RewardType.Coin;
			index = GetIndexAsCostType(currentMenuType, type);
			if(Global.IsValidValue(index)) {
				SetCostType(uiCostElements[index], type);
			}
		}
		if(flag.HasFlag(LordFlag.HonorCoin)) {
			type = RewardType.HonorCoin;
			index = GetIndexAsCostType(currentMenuType, type);
			if(Global.IsValidValue(index)) {
				SetCostType(uiCostElements[index], type);
			}
		}
		if(flag.HasFlag(LordFlag.EventCoin)) {
			type = RewardType.CoinEvent;
			index = GetIndexAsCostType(currentMenuType, type);
			if(Global.IsValidValue(index)) {
				SetCostType(uiCostElements[index], type);
			}
		}
	}

	/// <summary>
	/// Redraws PerpectGene slots after an item is created, updated or removed; other item IDs and
	/// events are ignored. Unlike GetIndexAsCostType, this loop refreshes every matching slot, not
	/// just the first.
	/// </summary>
	protected void OnItemInventory(ItemInventoryEventType invenEvent, int dataID, InventoryItemData invenItem) {
		if((invenEvent == ItemInventoryEventType.CreateUpdateItem) ||
			(invenEvent == ItemInventoryEventType.RemoveItem)) {
			// 사용하고 싶은 아이템의 Type이 들어 온다.
			if(dataID == (int)ItemFunctionType.PerpectGene) {
				for(int i = 0; i < uiCostElements.Length; i++) {
					RewardType costType = GameRule.GetCostTypeInMenuAtIndex(currentMenuType, i);
					if(costType != RewardType.PerpectGene) continue;

					SetCostType(uiCostElements[i], costType);
				}
			}
		}
	}

	/// <summary>
	/// Refreshes the lord icon when a costume is put on or taken off on the server and the creature
	/// instance ID is 0L. Other costume events are ignored.
	/// </summary>
	void OnCostumeEvent(CostumeEvent costumeEvent, int costumeID, long costumeInstanceID, long creatureInstanceID) {
		if((costumeEvent == CostumeEvent.PutCostumeOnServer) || (costumeEvent == CostumeEvent.PutCostumeOffServer)) {
			if(creatureInstanceID == 0L) {
				UpdateLordIcon();
			}
		}
	}
	#endregion

	// 자원을 구매할때 타는 함수
	#region shopButton
	protected void OnShopBuyButton(RewardType type) {
		switch(type) {
			case RewardType.Stamina: ShopBuyStamina(); break;
			case RewardType.Gold: ShopBuyGold(); break;
			case RewardType.RedRuby: ShopBuyJewelry(); break;
			case RewardType.FriendshipPoint: BuyFriendshipPoint(); break;
			case RewardType.ManaStone: ShopBuyManastone(); break;
			case RewardType.PVPStaminaPotion: ShopBuyHonorStaminaPoint(); break;
			case RewardType.Coin: BuyCoin(); break;
		}
	}

	/// <summary>
	/// Stops if the shop is still locked. At full stamina it shows a message box; otherwise, when
	/// stamina is 999 or more, it raises a client alarm. In all other cases it starts the stamina
	/// purchase.
	/// </summary>
	private void ShopBuyStamina() {
		if(IsCheckOpenShop() == false) return;

		// 이때 스테미너 관련 정보를 처리 한다.
		LordUser lordUser = LordUserManager.instance.lordUser;		
		if (lordUser.stamina >= lordUser.maxStamina) {
			SetFullStaminaMessageBox(ItemFunctionType.StaminaPotion);
		}
		// 친밀도가 999면 더받을수 없습니다. 
		else if (999 <= LordUserManager.instance.lordUser.stamina)
		{            
			AlarmManager.instance.AlarmClientMessage(ClientMessage.LordNoticeMaxFriendPointInGet);
		}else {
			ShopManager.instance.ProcessPurchaseStamina(StringTableManager.GetString(UIText.Use));
		}
	}

	/// <summary>
	/// Requires a valid PVP attack team first. Full PVP stamina then shows a message box; otherwise
	/// ChargePVPStamina offers a refill.
	/// </summary>
	private void ShopBuyHonorStaminaPoint() {
		if(IsCheckOpenShop() == false) return;
		if (PVPManager.instance.myPVPTeam.isValidTeamComposition == false) {
			AlarmManager.instance.AlarmClientMessage(ClientMessage.NeedSetAttackTeamInPVP);
		} else {
			PVPStaminaInfo staminaInfo = PVPManager.instance.myPVPStaminaInfo;

			if (staminaInfo.curValue >= staminaInfo.maxValue) {
				SetFullStaminaMessageBox(ItemFunctionType.PVPStaminaPotion);
			} else {
				ChargePVPStamina();
			}
		}
	}

	/// <summary>
	/// Requests, fetches and shows the completion message box with an OK-only full-stamina message.
	/// PVP potions get the PVP text, and any other item type gets the general one.
	/// </summary>
	void SetFullStaminaMessageBox(ItemFunctionType itemType) {
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUIComplete);
		MessageBoxGUIComplete messageBox = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIComplete) as MessageBoxGUIComplete;
		MessageBoxData messageData = new MessageBoxData();

		switch (itemType) {
		case ItemFunctionType.PVPStaminaPotion:
			messageData.SetMessageBoxData(StringTableManager.GetString(MessageBoxType.FullPVPStamina), null, MessageBoxShowType.OK);
			break;

		default:
			messageData.SetMessageBoxData(StringTableManager.GetString(MessageBoxType.FullStamina), null, MessageBoxShowType.OK);
			break;
		}
		messageBox.Show(messageData);
	}

	/// <summary>
	/// Offers one of two confirmations. With potions in the inventory, it offers to use one;
	/// without, it offers to buy a refill for rubies at the price GameRule gives for that shop
	/// product.
	/// </summary>
	private void ChargePVPStamina() {
		int itemCount = InventoryItemManager.instance.ItemStackCount(ItemFunctionType.PVPStaminaPotion);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUIIcon);
		MessageBoxGUIIcon messageBox = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon) as MessageBoxGUIIcon;
		MessageBoxIconData messageData = new MessageBoxIconData();
		
		if(itemCount > 0) 		// 기본적으로 충전 버튼이 없함 결과도 어차피 없기 때문에 무시해도 됨.
		{
			int charge = 1;
			// The message gets the current count and the count after using one; with 3 potions it
			// is formatted with 3 and 2.
			string messageBoxContent = string.Format(StringTableManager.GetString(MessageBoxType.UsePVPStaminaPotion) , itemCount, itemCount-charge);
			
			messageData.SetMessageBoxData(string.Empty, messageBoxContent, charge.ToString(), string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.PVPStaminaPotion), OnUsePVPStaminaPotionMessageResult);
			messageBox.Show(messageData);
		}	
		else
		{
			int price = GameRule.GetShopProductPrice(1376257);
			string msg = string.Format(StringTableManager.GetString(MessageBoxType.ReChargePVPStaminaInTopMenu), price);
			messageData.SetMessageBoxData(string.Empty, msg, price.ToString(), string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RedRuby), OnChargePVPStaminaMessageResult);
			messageBox.Show(messageData);
		}
	}	

	/// <summary>
	/// Each shop shortcut plays the menu sound, chooses the tab the shop should open on, then
	/// requests the shop list from the server.
	/// </summary>
	private void ShopBuyGold() {
		if(IsCheckOpenShop() == false) return;

		SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);

		ShopManager.instance.SetOpenUITab(ShopUITabMenu.Gold);

		// 상점 아이템들을 얻는 패킷을 날린다.
		NetworkManager.instance.SendShopDataList();
	}

	private void ShopBuyJewelry() {
		if(IsCheckOpenShop() == false) return;

		SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);

		ShopManager.instance.SetOpenUITab(ShopUITabMenu.Jewel);

		NetworkManager.instance.SendShopDataList();
	}

	private void BuyFriendshipPoint() {
		if(IsCheckOpenShop() == false) return;

		SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);

		// The friendship point shortcut opens the Equip tab.
		ShopManager.instance.SetOpenUITab(ShopUITabMenu.Equip);

		NetworkManager.instance.SendShopDataList();
	}

	private void BuyCoin() {
		if(IsCheckOpenShop() == false) return;

		SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);

		ShopManager.instance.SetOpenUITab(ShopUITabMenu.Coin);

		NetworkManager.instance.SendShopDataList();
	}

	/// <summary>
	/// Only checks whether the laboratory is unlocked, showing the lock alarm if not.
	/// </summary>
	private void ShopBuyManastone() {
		if(IsCheckOpenLaboratory() == false)
			return;
	}

	/// <summary>
	/// Returns true when GameRule reports the laboratory unlocked by dungeon progress; otherwise
	/// shows the lock message and returns false.
	/// </summary>
	private bool IsCheckOpenLaboratory() {
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Laboratory) == false) {
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.NotLaboratoryOpen));
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Same check as IsCheckOpenLaboratory, but for the shop menu and its lock message.
	/// </summary>
	private bool IsCheckOpenShop() {
		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Shop) == false) {
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.NotShopOpen));
			return false;
		}
		return true;
	}

	/// <summary>
	/// Opens the shop on the Jewel tab with the same sound and list request as the ruby shortcut.
	/// </summary>
	private void OnShopNotEnoughStamina() {
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
		ShopManager.instance.SetOpenUITab(ShopUITabMenu.Jewel);

		NetworkManager.instance.SendShopDataList();
	}

	/// <summary>
	/// Sends the use request only on OK, with the potion's data ID written as uppercase
	/// hexadecimal; for example, 255 becomes "FF".
	/// </summary>
	private void OnUsePVPStaminaPotionMessageResult(MessageBoxResult result) {
		if (result.resultType != MessageBoxResult.ResultType.OK) return;

		InventoryItemData itemData = InventoryItemManager.instance.GetItem(ItemFunctionType.PVPStaminaPotion);
		NetworkManager.instance.SendUseInvenItem(itemData.dataId.ToString("X"));
	}

	/// <summary>
	/// On OK, rechecks the ruby price against current cash. If cash is short, ShopManager guides
	/// the user to buying cash; otherwise the charge request is sent.
	/// </summary>
	private void OnChargePVPStaminaMessageResult(MessageBoxResult result) {
		if (result.resultType != MessageBoxResult.ResultType.OK) return;

		int price = GameRule.GetShopProductPrice(1376257);
		if(price > LordUserManager.instance.lordUser.cash) {
			ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, price, ShopPopupMessage.None);
			return;
		}

		NetworkManager.instance.SendShopChargePVPStamina();
	}
	#endregion

	/// <summary>
	/// Guild chat alarm events light or dim the chat button while the window is enabled.
	/// </summary>
	private void OnChattingGuildNewAlram(bool isNew) {
		if(uiChattingButton != null) {
			if(isNew == true) {
				uiChattingButton.state = ButtonState.On;
			} else {
				uiChattingButton.state = ButtonState.Off;
			}
		}
	}

	/// <summary>
	/// Public entry that opens the shop on its Functionality tab, with the same sound and shop list
	/// request as the slot shortcuts.
	/// </summary>
	public void OpenShopFuntion() {
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);

		ShopManager.instance.SetOpenUITab(ShopUITabMenu.Functionality);

		NetworkManager.instance.SendShopDataList();
	}
}
