/*
 * Drives the rebirth panel of a creature's info window. UpdateDisplay takes an
 * InventoryCreatureData and fills in the grade displays, the gold cost, the level requirement and
 * up to three ingredient icons, then turns the rebirth and instant-rebirth buttons on or off.
 * Pressing rebirth checks the game rule, the ingredients and the gold, stores the before and after
 * creature ids, and sends a network request; the instant button opens a ticket popup instead. A
 * successful rebirth inventory event sets isStartCompose and starts the compose direction with the
 * stored ids. The end-of-direction event clears the flag, redraws the panel, plays the rewards and
 * raises OnUpdateCreatureInventoryEvent. UpdateDisplay must run before any button handler, because
 * every handler reads invenCreatureData.
 */
using UnityEngine;


#region class HeroInfoRebirthGUI

public class HeroInfoRebirthGUI : WindowGUI
{

    #region UI : Inspector

    /// <summary>
    /// Current and next grade displays. UpdateDisplay gives them rebirthCount+1 and one more than
    /// that, each capped at 5.
    /// </summary>
    [SerializeField]
    private GradesGroupGUI uiCurPotentialGrades; 
    [SerializeField]
    private GradesGroupGUI uiNextPotentialGrades;

    [SerializeField]
    private SpriteOnOff uiCost; 
    [SerializeField]
    private SpriteOnOff uiRebirthButtonOnOff;
    [SerializeField]
    private UIButton uiRebirthDetailInfoButton;

	/// <summary>
	/// Parallel arrays indexed 0..2 by ingredient slot. Each parent holds the icon that CreateIcons
	/// instantiates into it, and the matching label shows the owned/needed count.
	/// </summary>
	[SerializeField]
	private GameObject[] uiIngredientParent;
	[SerializeField]
	private UILabel[] uiIngredientCount;

	[SerializeField]
	private UILabel uiRebirthCondition;

	[SerializeField]
	private HeroInfoRebirthDetailInfoPopup uiRebirthDetailInfoPopup;

	[SerializeField]
	private UIButton uiTipButton;

    [SerializeField]
    private UIButton uiRebirthMenuButton;

    [SerializeField]
	private UILabel uiComposeIngreTitle;

    [SerializeField]
    private SpriteOnOff uiInstantlyRebirthButton;

    /// <summary>
    /// Two anchor points. Index 0 is where the rebirth button moves when rebirthCount is 4 and the
    /// instant button is hidden; index 1 is used when both buttons show.
    /// </summary>
    [SerializeField]
    private Transform[] rebirthButtonPosition;

    /// <summary>
    /// Each sprite gets the atlas and image of the rebirth item for the creature's current
    /// rebirthCount; see UpdatInstantlyButtonImage.
    /// </summary>
    [SerializeField]
    private UISprite[] InstantlyRebirthSprite;

    #endregion

    #region 델리게이트

    /// <summary>
    /// Raised with the creature's instanceId after a rebirth direction ends, so a listener can
    /// refresh that creature.
    /// </summary>
    public delegate void OnUpdateCreatureInventoryHandler(long id);

    #endregion

    #region 변수

    public event OnUpdateCreatureInventoryHandler OnUpdateCreatureInventoryEvent;
	/// <summary>
	/// The creature last passed to UpdateDisplay. Every handler reads it, so it is null until the
	/// first UpdateDisplay.
	/// </summary>
	private InventoryCreatureData invenCreatureData;	

	/// <summary>
	/// Three ingredient icons, created lazily by CreateIcons and destroyed in OnDestroy; null until
	/// the first UpdateDisplay.
	/// </summary>
	private PortraitIconAsMonster[] _uiIngredientDisplays; 
	
	[HideInInspector]
	public GameObject uiRebirthOKButtonObj {
		get{ return uiRebirthButtonOnOff.gameObject; }
	}

	private PortraitIconAsMonster[] uiIngredientDisplays{
		get{ return _uiIngredientDisplays; }
	}

	/// <summary>
	/// True from a successful rebirth inventory event until OnOpenResultPopup. While it is set,
	/// both rebirth buttons ignore presses, so no second request is sent during the direction.
	/// </summary>
	private bool isStartCompose = false;

    private MonsterDetailPopup monsterDetailPoup;

    private HeroRebirthTicketPopupGUI uiRebirthTicketPopupGUI;

    /// <summary>
    /// Creature data ids captured when a rebirth or ticket is requested, then passed to the compose
    /// direction in OnGameInventory; -1 until the first request.
    /// </summary>
    private int beforeDataID=-1, afterDataID=-1;

    /// <summary>
    /// Owned count of each rebirth ticket, one per rebirthCount 0..4. InitailizeRebirthItemCount
    /// refills it at the start of each UpdateDisplay.
    /// </summary>
    private int[] rebirthGradeItemCount = new int[5];

	#endregion

    #region 프로퍼티



    #endregion

    #region Override : UI : WindowGUI

    /// <summary>
    /// Hooks the four button click handlers once. OnDestroy removes the same handlers behind the
    /// same null checks.
    /// </summary>
    protected override void Awake()
	{
		if(uiRebirthButtonOnOff != null){
			UIEventListener.Get(uiRebirthButtonOnOff.gameObject).onClick += OnRebirthButtonPressed;
		}		

		if(uiRebirthDetailInfoButton != null){
			UIEventListener.Get(uiRebirthDetailInfoButton.gameObject).onClick += OnRebirthDetailInfoButtonPressed;
		}

		if(uiTipButton != null){
			UIEventListener.Get(uiTipButton.gameObject).onClick += OnTipButtonPressed;
		}

        if(uiInstantlyRebirthButton != null)
        {
            UIEventListener.Get(uiInstantlyRebirthButton.gameObject).onClick += OnInstantlyRebirthButtonPressed;
        }
	}

	/// <summary>
	/// Subscribes to the global shop, inventory and compose-end events while the window is enabled.
	/// The detail popup is created through a GUI event and cached on the first enable, and its
	/// events are hooked on every enable. OnDisable undoes all of these subscriptions, so
	/// re-enabling does not subscribe twice.
	/// </summary>
	protected override void OnEnable()
	{
		EventGenerator.instance.OnShopBuyComplete += OnShopBuyComplete;
		EventGenerator.instance.OnInventoryCreature += OnGameInventory;
		EventGenerator.instance.OnEndComposeDirect += OnOpenResultPopup;

		if(monsterDetailPoup == null){
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MonsterDetailPopup);
			monsterDetailPoup = GUIManager.instance.GetWindow(WindowType.MonsterDetailPopup) as MonsterDetailPopup;
		}		
		
		monsterDetailPoup.OnDungeonSearchEvent += OnDungeonSearch;
		monsterDetailPoup.OnCloseEvent += OnMonsterInfoClose;
	}

	protected override void OnDisable()
	{
		// The null check lets OnDisable run even when no EventGenerator instance exists.
		if(EventGenerator.instance != null){
			EventGenerator.instance.OnShopBuyComplete -= OnShopBuyComplete;
			EventGenerator.instance.OnInventoryCreature -= OnGameInventory;
			EventGenerator.instance.OnEndComposeDirect -= OnOpenResultPopup;
		}

		if(monsterDetailPoup != null){
			monsterDetailPoup.OnDungeonSearchEvent -= OnDungeonSearch;
			monsterDetailPoup.OnCloseEvent -= OnMonsterInfoClose;
		}
	}	

	// Use this for initialization
	protected override void Start () 
	{
        // These localized labels are set once, since none of them depends on the displayed
        // creature.
        uiRebirthButtonOnOff.SetLabel(StringTableManager.GetString(UIText.CommonRebirth));
        uiRebirthDetailInfoButton.titleText = StringTableManager.GetString(UIText.CommonDetailInfo);

        uiRebirthMenuButton.titleText = StringTableManager.GetString(UIText.CommonRebirth);

        uiComposeIngreTitle.text = string.Format("{0} {1}", StringTableManager.GetString(UIText.CommonRebirth), StringTableManager.GetString(UIText.CommonIngredient));
	}

	protected override void OnDestroy()
	{
		if(uiRebirthButtonOnOff != null){
			UIEventListener.Get(uiRebirthButtonOnOff.gameObject).onClick -= OnRebirthButtonPressed;
		}		
		
		if(uiRebirthDetailInfoButton != null){
			UIEventListener.Get(uiRebirthDetailInfoButton.gameObject).onClick -= OnRebirthDetailInfoButtonPressed;
		}

		if(uiTipButton != null){
			UIEventListener.Get(uiTipButton.gameObject).onClick -= OnTipButtonPressed;
		}

        if(uiInstantlyRebirthButton)
        {
            UIEventListener.Get(uiInstantlyRebirthButton.gameObject).onClick -= OnInstantlyRebirthButtonPressed;
        }

		// The icons were instantiated by this window rather than placed in the scene, so they are
		// destroyed along with it.
		if(uiIngredientDisplays != null){
			for(int i=0; i<uiIngredientDisplays.Length; i++){
				if(uiIngredientDisplays[i] != null){
                    UtilFunc.Destroy( uiIngredientDisplays[i].gameObject );
				}
			}
		}
	}

	#endregion

	#region method : UI

	/// <summary>
	/// Refreshes the whole panel for data. Ticket counts and icons are prepared first, because
	/// UpdateDisplayAtCondition reads rebirthGradeItemCount and UpdateDisplayAtIngredients reads
	/// the icons. Example: rebirthCount 2 shows current grade 3 and next grade 4, while
	/// rebirthCount 4 shows 5 and 5 because both values are capped.
	/// </summary>
	public void UpdateDisplay(InventoryCreatureData data)
	{
        InitailizeRebirthItemCount();

		CreateIcons();
		// Hides the detail popup on every refresh.
		uiRebirthDetailInfoPopup.gameObject.SetActive(false);
		invenCreatureData = data;
		UpdateDisplayAtCondition();

		int curRedebirthCount = Mathf.Min(data.rebirthCount+1, 5);
		uiCurPotentialGrades.UpdateDisplay(curRedebirthCount);
		int nextRedebirthCount = Mathf.Min(curRedebirthCount+1, 5);
		uiNextPotentialGrades.UpdateDisplay(nextRedebirthCount);
		
		// Null when there is no rebirth entry for this count and creature. In that case the
		// ingredient slots are hidden and the cost stays 0.
		CreatureRebirth rebirthData = CreatureRebirthManager.GetRebirthData(invenCreatureData.rebirthCount, invenCreatureData.dataId);
		UpdateDisplayAtIngredients(rebirthData);
		
		int needGold = 0;

		if (rebirthData != null)
        {
            needGold = rebirthData.gold; 
            // The mastery discount is rounded up before it is subtracted. Example: gold 10000 at
            // rate 0.15 takes 1500 off, giving 8500; gold 999 at rate 0.1 takes ceil(99.9)=100
            // off, giving 899.
            needGold -= Mathf.CeilToInt(needGold * LordUserManager.instance.lordData.lordMasteryPower.needGoldReduceRateInComposeCreature);
		}

		uiCost.SetLabel(string.Format(StringTableManager.GetString(UIText.StatInteger), needGold));
		uiCost.state = ButtonState.On;

		string alrimString = string.Empty;
		// The button is On only if the rule check passes and the player's gold is at least the
		// discounted cost. The press handler repeats the rule check with true and shows its
		// message in a box.
		if (GameRule.CanRebirthCreature(invenCreatureData.instanceId, false, out alrimString) == false){
			uiRebirthButtonOnOff.state = ButtonState.Off;			
		}
		else if(needGold > LordUserManager.instance.lordUser.gold){
			uiRebirthButtonOnOff.state = ButtonState.Off;
		}
		else{
			uiRebirthButtonOnOff.state = ButtonState.On;
		}
	}

	/// <summary>
	/// Builds the three icons from the shared monster icon prefab once and reuses them on later
	/// calls. Each icon is parented under its uiIngredientParent slot and reports clicks to
	/// OnSelectIngredient.
	/// </summary>
	private void CreateIcons()
	{
		if(_uiIngredientDisplays == null)
		{
			WidgetGUIPrefabs wprefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			PortraitIconAsMonster monsterIcon = wprefabs.monsterIconPrefab;
			
			_uiIngredientDisplays = new PortraitIconAsMonster[3];
			for(int i=0; i<3; ++i){
				_uiIngredientDisplays[i] = Instantiate(monsterIcon) as PortraitIconAsMonster;				
				UtilFunc.SetTransform(_uiIngredientDisplays[i].gameObject, uiIngredientParent[i].transform, monsterIcon.transform);
				_uiIngredientDisplays[i].OnSelectPortraitEvent += OnSelectIngredient;
			}
		}
	}

	/// <summary>
	/// Sets the level requirement text, the button layout and the instant button state. At
	/// rebirthCount 4 the max-count alert replaces the level text and the instant button is hidden.
	/// The requirement label is hidden when the creature's level equals the max level for its
	/// rebirthCount.
	/// </summary>
	private void UpdateDisplayAtCondition()
	{
		string needConditionString = string.Empty;
		int maxLevel = GameRule.GetMaxLevelAsRebirth(invenCreatureData.rebirthCount);
        //재생산 Max일때 몇개의 문구 처리 하느냐
		if(invenCreatureData.rebirthCount == 4){
			needConditionString = StringTableManager.GetString(UIText.RebirthMaxCountAlert);
		}
		else{
			needConditionString = string.Format("{0} : {1}{2}", StringTableManager.GetString(UIText.CommonNeedCondition), maxLevel, StringTableManager.GetString(UIText.CommonLevel));
		}
        
		uiRebirthCondition.text = needConditionString;
		if(maxLevel == invenCreatureData.level){
			uiRebirthCondition.gameObject.SetActive(false);
		}
		else{
			uiRebirthCondition.gameObject.SetActive(true);
		}

        if(invenCreatureData.rebirthCount == 4)
        {
            uiRebirthButtonOnOff.transform.position = rebirthButtonPosition[0].transform.position;
            uiInstantlyRebirthButton.gameObject.SetActive(false);
        }
        else
        {
            uiRebirthButtonOnOff.transform.position = rebirthButtonPosition[1].transform.position;
            uiInstantlyRebirthButton.gameObject.SetActive(true);
            // Ticket count for the current rebirthCount, read from the array filled at the start
            // of UpdateDisplay; the button is On only when it is above zero.
            int rebirthCoupon = GetRebirthCouponCount(invenCreatureData.rebirthCount);

            UpdatInstantlyButtonImage();

            if(rebirthCoupon > 0 )
            {
                uiInstantlyRebirthButton.state = ButtonState.On;
            }
            else
            {
                uiInstantlyRebirthButton.state = ButtonState.Off;
            }

            uiInstantlyRebirthButton.SetLabel(StringTableManager.GetStringAtValue(90916));
        }
	}

    /// <summary>
    /// Shows the ticket item for the current rebirthCount on every sprite. The atlas comes from the
    /// item type entry looked up by the item's id.
    /// </summary>
    private void UpdatInstantlyButtonImage()
    {
        Item rebirthItem = GetRebirthItem();
        ItemType type = ItemTypeManager.GetDataWithValue(0, rebirthItem.itemid);
        UIAtlas atlas = AtlasManager.GetAtlasItemFunctionType((ItemFunctionType)type.type);
        string imagename = rebirthItem.itemImage;

        for(int i = 0; i < InstantlyRebirthSprite.Length; i++)
        {
            InstantlyRebirthSprite[i].atlas = atlas;
            InstantlyRebirthSprite[i].spriteName = imagename;
        }
    }

	/// <summary>
	/// With no rebirth data, all three slots are hidden. Otherwise each icon is reset, marked as
	/// existing and shown before the slots are filled in the order 0, 1, 2.
	/// </summary>
	private void UpdateDisplayAtIngredients(CreatureRebirth rebirthData)
	{
		if(rebirthData == null){
			for(int i=0; i<uiIngredientDisplays.Length; ++i){
				uiIngredientParent[i].gameObject.SetActive(false);
			}
			return;
		}		
		
		for(int i=0; i<uiIngredientDisplays.Length; ++i){
			uiIngredientDisplays[i].UpdateDisplay();
			//상시 존재하는 개체로 변경됨 
			uiIngredientDisplays[i].UpdateDisplayAtExist(true);
			uiIngredientDisplays[i].gameObject.SetActive(true);
		}
		
		// Slots are filled one by one, so each call sees which inventory monsters the
		// already-added icons hold.
		UpdateIngredientAtIndexAndDataID(0, rebirthData.monsterId1, rebirthData.monsterCount1);
		UpdateIngredientAtIndexAndDataID(1, rebirthData.monsterId2, rebirthData.monsterCount2);
		UpdateIngredientAtIndexAndDataID(2, rebirthData.monsterId3, rebirthData.monsterCount3);
	}
	
	/// <summary>
	/// Counts inventory monsters of dataID that no icon flagged isAdded already holds. It shows the
	/// first such monster, or the plain creature data if there is none, and writes the owned/needed
	/// count; an invalid dataID hides the slot. Example: needCount 2 with three matching monsters,
	/// one of them held by an added icon, gives 2/2 in normal color; with only one left it gives
	/// 1/2 in color.
	/// </summary>
	private void UpdateIngredientAtIndexAndDataID(int index, int dataID, int needCount)
	{
		if(index >= 3 || Global.IsInvalidValue(dataID)){
			uiIngredientParent[index].SetActive(false);
			return;
		}
		
		uiIngredientParent[index].SetActive(true);

        int invenCount = 0;
        InventoryMonsterData invenData = null;

        foreach (InventoryMonsterData invMonsterData in InventoryMonsterManager.instance.items)
        {
            if (invMonsterData.dataId != dataID) continue;

			//intance id에서 겹침 확인 :: start 
			bool isCheckCount = false;
			for(int i=0; i<uiIngredientDisplays.Length; i++)
			{
                if (uiIngredientDisplays[i].isAdded == false) continue;
					
                if (uiIngredientDisplays[i].curItem.instanceId == invMonsterData.instanceId)
				{
                    isCheckCount = true;
					break;
				}
			}
			
			if(isCheckCount) 
			{
				continue;
			}
			//intance id에서 겹침 확인 :: end 
			

			if(invenData == null) 
			{
				invenData = invMonsterData;
			}

            invenCount++;
		}

        if(invenData != null)
        {
            uiIngredientDisplays[index].UpdateDisplay(invenData);
        }
        else
        {
            CreatureData mdata = CreatureDataManager.GetData(dataID);
			uiIngredientDisplays[index].UpdateDisplay(mdata, 1);
        }

		uiIngredientDisplays[index].UpdateDisplayAtExist(true);

		// A shortfall, or a count of zero, is wrapped in an NGUI color tag.
		if(invenCount > 0 && invenCount >= needCount) {
			uiIngredientCount[index].text = string.Format("{0}/{1}", invenCount, needCount);
		}
		else if(invenCount >= 0) {
			uiIngredientCount[index].text = string.Format("[ee4343]{0}/{1}[-]", invenCount, needCount);
		}
	}
	
	#endregion

	#region event
	/// <summary>
	/// Guards run in this order: direction running, rule check with a message box, every ingredient
	/// icon existing, then the gold check through ShopManager. Only when all of them pass are the
	/// before/after ids stored and the request sent; the reply comes back through OnGameInventory.
	/// </summary>
	private void OnRebirthButtonPressed(GameObject go)
	{
        if (true == isStartCompose) return;
		
		string alrimString = string.Empty;

		if (GameRule.CanRebirthCreature(invenCreatureData.instanceId, true, out alrimString) == false)
		{
			MessageBoxData msgBoxData = new MessageBoxData();
			msgBoxData.messageText = alrimString;
			msgBoxData.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen(ref msgBoxData);
			return;
		}		
		
		// Any icon with isExist false stops the request and shows a client alarm.
		foreach(PortraitIconAsMonster iconItem in _uiIngredientDisplays)
		{
			if(iconItem.isExist == false){
				AlarmManager.instance.AlarmClientMessage(ClientMessage.NeedRebirtIngredient, null);
				return;
			}
		}
		
		CreatureRebirth rebirthData = CreatureRebirthManager.GetRebirthData(invenCreatureData.rebirthCount, invenCreatureData.dataId);
        int needGold = rebirthData.gold;
		needGold -= Mathf.CeilToInt(needGold * LordUserManager.instance.lordData.lordMasteryPower.needGoldReduceRateInComposeCreature);
		// Checks the same discounted gold amount that the cost label shows.
		if ( ShopManager.instance.CheckCostAndGuidanceShop(CostType.Gold, needGold) == true ) {            
            beforeDataID = rebirthData.creatureId;
            afterDataID = rebirthData.creatureId2;

            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			NetworkManager.instance.SendRebirthCreature(invenCreatureData.instanceId);
		}
		else
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		}
	}

    /// <summary>
    /// Indexes the array by rebirthCount, so the value must be 0..4 to fit the five slots.
    /// </summary>
    private int GetRebirthCouponCount(int currentRebirthCount)
    {
        return rebirthGradeItemCount[currentRebirthCount];
    }

    /// <summary>
    /// Reads five consecutive item ids from 1638401, one per rebirthCount. GetRebirthItem uses the
    /// same base, so the counted and the displayed items line up.
    /// </summary>
    void InitailizeRebirthItemCount()
    {
        for(int i = 0; i < rebirthGradeItemCount.Length; i++)
        {
            rebirthGradeItemCount[i] = InventoryItemManager.instance.GetItemCount(1638401 + i);
        }
    }

    /// <summary>
    /// An Off button still reacts, showing a client alarm instead of opening the popup. Otherwise
    /// the handler stores the before/after ids, so that OnGameInventory can later start the
    /// direction, and opens the ticket popup with the current ticket count.
    /// </summary>
    private void OnInstantlyRebirthButtonPressed(GameObject go)
    {
        if(uiInstantlyRebirthButton.state == ButtonState.Off)
        {
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetStringAtValue(90933));
            return;
        }
        if (true == isStartCompose) return;

        CreatureRebirth rebirthData = CreatureRebirthManager.GetRebirthData(invenCreatureData.rebirthCount, invenCreatureData.dataId);

        beforeDataID = rebirthData.creatureId;
        afterDataID = rebirthData.creatureId2;

        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroRebirthTicketPopupGUI);
        uiRebirthTicketPopupGUI = GUIManager.instance.GetWindow(WindowType.HeroRebirthTicketPopupGUI) as HeroRebirthTicketPopupGUI;
        uiRebirthTicketPopupGUI.UpdateDisplay(invenCreatureData, GetRebirthCouponCount(invenCreatureData.rebirthCount));
        uiRebirthTicketPopupGUI.OpenWindow();
    }

    /// <summary>
    /// Returns the item for the current rebirthCount, using the same id scheme as
    /// InitailizeRebirthItemCount.
    /// </summary>
    private Item GetRebirthItem()
    {
        int findItemID = 1638401 + invenCreatureData.rebirthCount;
        return ItemManager.GetItem(findItemID);
    }

    /// <summary>
    /// Message-box callback. Unless the box was cancelled, and only if the shop menu is unlocked,
    /// it selects the functionality tab and requests the shop data.
    /// </summary>
    private void OnMoveShop(MessageBoxResult result)
    {
        if ( result.resultType == MessageBoxResultType.Cancel ) return;

        if (!IsCheckOpenShop()) return;
        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
        ShopManager.instance.SetOpenUITab(ShopUITabMenu.Functionality, -1);
        NetworkManager.instance.SendShopDataList();
    }

    private bool IsCheckOpenShop()
    {
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Shop) == false)
        {
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.NotShopOpen));
            return false;
        }
        return true;
    }

	private void OnRebirthDetailInfoButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		uiRebirthDetailInfoPopup.UpdateDisplay(invenCreatureData);
	}

	/// <summary>
	/// Runs whenever any compose direction ends, but acts only for creature rebirth. It clears
	/// isStartCompose, closes the ticket popup if one was opened, and redraws the panel with the
	/// stored creature. It then blocks input with InputBreaker until the reward direction
	/// completes, ends the compose direction, restores the gacha background and notifies listeners.
	/// </summary>
	private void OnOpenResultPopup(ComposeTypes type)
	{
		if(type != ComposeTypes.CreatureRebirth) {
			return;
		}

		isStartCompose = false;

		if(uiRebirthTicketPopupGUI != null) {
			uiRebirthTicketPopupGUI.CloseWindow();
		}

		UpdateDisplay(invenCreatureData);
		
		GUIManager.instance.OpenWindow(WindowType.InputBreaker);
				
		// OnCompleteRewardDirection unsubscribes itself, so it fires once per reward direction.
		GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent += OnCompleteRewardDirection;
		GUIManager.instance.rewardManager.PlayDirection(false);	
		
		GUIManager.instance.composeDirectManager.EndCompose();
		EventGenerator.instance.UpdateGUI(GUIEventType.EnableGameBackground, WindowType.Gacha);	
		
		if(OnUpdateCreatureInventoryEvent != null){
			OnUpdateCreatureInventoryEvent.Invoke(invenCreatureData.instanceId);
		}
	}
	
	private void OnCompleteRewardDirection()
	{
		GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent -= OnCompleteRewardDirection;
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);
	}

	/// <summary>
	/// Clicking an ingredient icon opens creature details for that icon's data id; icons with an
	/// invalid id do nothing.
	/// </summary>
	private void OnSelectIngredient(PortraitIconBase item)
	{
        int dataID = item.dataID;

        if (Global.IsInvalidValue(dataID))
        {
			return;
		}
		
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		monsterDetailPoup.UpdateDisplayAsCreatureDataID( InventorySelectModeType.DetailInfo, item.dataID, 1 );
	}

	/// <summary>
	/// Closes the hero info window when the detail popup starts a dungeon search.
	/// </summary>
	private void OnDungeonSearch()
	{
		GUIManager.instance.CloseWindow(WindowType.HeroInfo);
	}

	private void OnMonsterInfoClose()
	{
	}

	/// <summary>
	/// Only a successful rebirth reply starts the direction. It hides the gacha background and uses
	/// the ids stored when the request was made.
	/// </summary>
	private void OnGameInventory(CreatureInventoryEventType invenEvent, long instanceID, bool isSuccess)
	{
        if ( invenEvent != CreatureInventoryEventType.Rebirth || isSuccess == false ) return;

		isStartCompose = true;
		EventGenerator.instance.UpdateGUI(GUIEventType.DisableGameBackground, WindowType.Gacha);		        

        GUIManager.instance.composeDirectManager.PlayComposeDirectRebirth(instanceID, beforeDataID, afterDataID);
	}

	/// <summary>
	/// A purchase may change the gold or ticket counts, so the panel is redrawn for the current
	/// creature.
	/// </summary>
	private void OnShopBuyComplete(int shopID, Result_SHOP_BUY buyResult)
	{		
		UpdateDisplay(invenCreatureData);
	}

	private void OnTipButtonPressed(GameObject go)
	{
		string resultString = StringTableManager.GetString(TipMessage.Rebirth);
		AlarmManager.instance.AlarmTipMessage(resultString);
	}

	#endregion
}

#endregion
