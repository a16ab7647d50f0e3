/*
 * Runs the popup that upgrades, or enchants, one piece of equipment: it shows the before and after
 * stats, the gold cost and an optional event-coin add-on, and can repeat the upgrade up to ten
 * times in a row. UpdateDisplay loads the item and refreshes the view, and it has to be called
 * before any upgrade, since every later step reads invenBaseEquipData. A press runs
 * CanExcuteEquipUpgrade and then ExcuteEquipUpgrade, which sends the request. The server result
 * comes back through OnEquipInventory, which plays the result effect. OnCompleteResultPopup runs
 * when that effect ends: it refreshes the view and decides whether to send the next upgrade of the
 * ten-in-a-row run, all through shared fields for the run count, the checkbox and the coin flag.
 */
using UnityEngine;

/// <summary>
/// 장비 업그레이드 팝업입니다.
/// </summary>
public class EquipmentGradeUpPopup : WindowGUI
{
	/// <summary>
	/// 장비 업그레이드 이벤트 핸들러
	/// </summary>
	public delegate void OnGradeUPEquipmentHandler();

	/// <summary>
	/// 장비 선택 이벤트 핸들러
	/// </summary>
	public delegate void OnBaseEquipmentSelectHandler(long baseEquipID);

	/// <summary>
	/// 이팩트 완료 이벤트 핸들러
	/// </summary>
	public delegate void OnCompleteComposeEffectHandler(long equipID);

	/// <summary>
	/// 강제로 창을 닫을 때 발생하는 이벤트입니다.
	/// </summary>
	public delegate void OnForceBackHandler();
	
	[SerializeField]
	private GameObject uiEquipBaseIconParent = null;
	[SerializeField]
	private UILabel uiEquipBeforeStat = null;
	[SerializeField]
	private UILabel uiEquipAfterStat = null;
	
	[SerializeField]
	private SpriteOnOff uiCostOnOff = null;
	[SerializeField]
	private SpriteOnOff uiGradeUPButtonOnOff = null;
	[SerializeField]
	private GameObject uiComposeParent = null;

	[SerializeField]
	private UIButton uiCloseButton = null;

	[SerializeField]
	private GameObject uiShowMaxEnchant = null;
	[SerializeField]
	private SpriteOnOff uiShowMaxEnchantArrow = null;

	[SerializeField]
	private UITweener uiBaseIconTween = null;

	[SerializeField]
	private EquipmentCoinEventPopup uiCoinEventParent = null;
	[SerializeField]
	private UILabel uiCoinEventLabel = null;

	[SerializeField]
	private SpriteOnOff uiGradeUP10State = null;
	[SerializeField]
	private SpriteOnOff uiGradeUP10CheckBox = null;
	/// <summary>
	/// One image for each attempt left in the ten-in-a-row run. GradeUPContinueDiscount hides them
	/// from the end as attempts are used.
	/// </summary>
	[SerializeField]
	private GameObject[] uiGradeUP10CountImages = null;
	[SerializeField]
	private UILabel uiGradeUP10CountLabel = null;
	[SerializeField]
	private SpriteOnOff uiGradeUP10StopButton = null;

	[SerializeField]
	private UILabel uiGradeUPBeforeTitle = null;
	[SerializeField]
	private UILabel uiGradeUPAfterTitle = null;
	[SerializeField]
	private UILabel uiGradeUP10ContinueTitle = null;



	/// <summary>
	/// 장비 업그레이드 이벤트
	/// </summary>
	public event OnGradeUPEquipmentHandler OnGradeUPEquipmentEvent;

	/// <summary>
	/// 장비 선택 이벤트
	/// </summary>
	public event OnBaseEquipmentSelectHandler OnBaseEquipmentSelectEvent;

	/// <summary>
	/// 창 강제 종료 이벤트
	/// </summary>
	public event OnForceBackHandler OnForceBackEvent;

	/// <summary>
	/// 연출 끝나고 발생되는 이벤트
	/// </summary>
	public event OnCompleteComposeEffectHandler OnCompleteComposeEffectEvent;

	/// <summary>
	/// The item being upgraded, loaded by UpdateDisplay. The upgrade, coin and result steps all
	/// read it, so they need UpdateDisplay to have found an item first.
	/// </summary>
	private InventoryEquipmentData invenBaseEquipData = null;

	/// <summary>
	/// Created once by CreateEquipIcon and reused on later refreshes. OnDestroy destroys it.
	/// </summary>
	private PortraitIconAsEquip uiEquipBaseIcon = null;
	/// <summary>
	/// Holds the combat power from before an upgrade, set in UpdateEquipInfo, so
	/// OnCompleteResultPopup can add the after value and play the rise.
	/// </summary>
	private StatRiseDirect statRiseDirect = null;

	/// <summary>
	/// 이벤트 코인이 추가되엇는지
	/// </summary>
	private bool isAddedEventCoin = false;

	/// <summary>
	/// 체크 되었는지
	/// </summary>
	private bool isCheckedGradeUp10 = false;

	/// <summary>
	/// Counts the results received while the checkbox is set, up to 10. The press that starts the
	/// run counts too, so a full run is ten attempts.
	/// </summary>
	private int gradeUpContinueCount = 0; //계속 업그레이드 횟수
	/// <summary>
	/// Written by OnEquipInventory from the server result and read when the effect ends to choose
	/// the continuation branch.
	/// </summary>
	private bool isGradeUPSuccess = false; //계속 업그레이드중 성공했는지?


	/// <summary>
	/// Gives other code the GameObject of the upgrade button, for example to place a tutorial
	/// pointer on it.
	/// </summary>
	public GameObject uiGradeUPButtonObj
	{
		get { return uiGradeUPButtonOnOff.gameObject; }
	}

	/// <summary>
	/// added, <see cref="WindowGUI"/>
	/// </summary>
	protected override void Awake()
	{
		//이벤트코인 관련
		uiCoinEventLabel.text = StringTableManager.GetString(UIText.EventCoinEquipmentGradeUPLabel);
		// The label's parent is what OnCoinEventAddedEvent and CloseWindow switch on and off, so
		// it starts hidden until a coin is added.
		uiCoinEventLabel.transform.parent.gameObject.SetActive(false);

		//계속하기
		uiGradeUP10ContinueTitle.text = StringTableManager.GetString(UIText.GradeUPContinueTitle);
		uiGradeUP10StopButton.SetLabel(StringTableManager.GetString(UIText.GradeUPContinueStop));
	}

	/// <summary>
	/// added, <see cref="WindowGUI"/>
	/// </summary>
	protected override void OnEnable()
	{
		// Each subscription made here has a matching removal in OnDisable. A new delegate built
		// from the same method compares equal, so -= removes the handler added here.
		EventGenerator.instance.OnEquipInventory += new EventGenerator.DelegateEquipInventory(OnEquipInventory);
		EventGenerator.instance.OnEndComposeDirect += new EventGenerator.DelegateEndComposeDirect(OnCompleteResultPopup);

		uiCoinEventParent.OnCoinEventAddedEvent += new EquipmentCoinEventPopup.OnCoinEventAddedHandler(OnCoinEventAddedEvent);

		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfoGUI.InitAsMenu(MenuType.EquipmentGradeUp);

		// Puts OnClosePressed on the input controller's popup stack, so the back action closes
		// this popup while it is shown. OnDisable removes it again.
		InputController.instance.PushPopup(OnClosePressed, false);
	}

	/// <summary>
	/// added, <see cref="WindowGUI"/>
	/// </summary>
	protected override void OnDisable()
	{
		// The singletons may already be gone when the scene is torn down, so each one is
		// null-checked before unsubscribing.
		if(EventGenerator.instance != null)
		{
			EventGenerator.instance.OnEquipInventory -= new EventGenerator.DelegateEquipInventory(OnEquipInventory);
			EventGenerator.instance.OnEndComposeDirect -= new EventGenerator.DelegateEndComposeDirect(OnCompleteResultPopup);
		}

		if(InputController.instance != null)
			InputController.instance.RemoveAtPopupAction(OnClosePressed);

		if(uiCoinEventParent != null)
			uiCoinEventParent.OnCoinEventAddedEvent -= new EquipmentCoinEventPopup.OnCoinEventAddedHandler(OnCoinEventAddedEvent);
	}

	/// <summary>
	/// added, <see cref="WindowGUI"/>
	/// </summary>
	protected override void Start()
	{
		// Keeps the icon tween from playing on its own. It is turned on only when a success is
		// shown as Great.
		uiBaseIconTween.enabled = false;

		uiGradeUPButtonOnOff.SetLabel(StringTableManager.GetString(UIText.EquipUpgrade));

		uiGradeUPBeforeTitle.text = StringTableManager.GetString(UIText.GradeUPBefore);
		uiGradeUPAfterTitle.text = StringTableManager.GetString(UIText.GradeUPAfter);

		UIEventListener.Get(uiGradeUPButtonOnOff.gameObject).onClick += OnGradeUPButtonPressed;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClosePressed;
		UIEventListener.Get(uiGradeUP10CheckBox.gameObject).onClick += OnGrade10CheckBoxButtonPressed;
		UIEventListener.Get(uiGradeUP10StopButton.gameObject).onClick += OnGrade10StopButtonPressed;
	}

	/// <summary>
	/// added, <see cref="WindowGUI"/>
	/// </summary>
	protected override void OnDestroy()
	{
		if(uiGradeUPButtonOnOff != null)
		{
			UIEventListener.Get(uiGradeUPButtonOnOff.gameObject).onClick -= OnGradeUPButtonPressed;
		}

		if(uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnClosePressed;
		}

		if(uiGradeUP10CheckBox != null)
		{
			UIEventListener.Get(uiGradeUP10CheckBox.gameObject).onClick -= OnGrade10CheckBoxButtonPressed;
		}

		if(uiGradeUP10StopButton != null)
		{
			UIEventListener.Get(uiGradeUP10StopButton.gameObject).onClick -= OnGrade10StopButtonPressed;
		}

		// Both objects were built with Instantiate in CreateEquipIcon, so this window destroys
		// them itself.
		if(uiEquipBaseIcon != null)
			Destroy(uiEquipBaseIcon.gameObject);

		if(statRiseDirect != null)
			UtilFunc.Destroy(statRiseDirect.gameObject);
	}

	public override bool OpenWindow()
	{
		// Opening starts a fresh session: the last result is cleared, the checkbox is unchecked
		// and the run count goes back to 10/10.
		isGradeUPSuccess = false;

		InitGradeUpContinue(true);

		return base.OpenWindow();
	}
	public override bool CloseWindow()
	{
		//이벤트 코인 닫음
		uiCoinEventLabel.transform.parent.gameObject.SetActive(false);
		// Closing drops any event coin that was added, so a reopened popup never starts with the
		// coin applied.
		uiCoinEventParent.CloseWindow();
		isAddedEventCoin = false;

		return base.CloseWindow();
	}

	/// <summary>
	/// 데이터를 업데이트해 갱신합니다.
	/// </summary>
	/// <param name="instanceID">업데이트할 장비의 인스턴스 ID</param>
	public void UpdateDisplay(long instanceID)
	{
		uiBaseIconTween.enabled = false;
		
		// If the item no longer exists, for example after it was used up, the equipment menu goes
		// back to its previous menu and this popup is left as it was.
		invenBaseEquipData = InventoryEquipmentManager.instance.GetItem(instanceID);
		if(invenBaseEquipData == null)
		{
			EquipmentMenuGUI equipmentMenuGUI = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
			equipmentMenuGUI.UpdateDisplay(equipmentMenuGUI.backMenuType);
			return;
		}

		// Order matters: CreateEquipIcon has to run first, because UpdateEquipInfo calls methods
		// on statRiseDirect, which it creates.
		CreateEquipIcon();
		UpdateEquipInfo();
		UpdateEventCoinPopup();

		// A run that has used all ten attempts is reset here. Otherwise the run indicator is Off
		// while the checkbox is set and On when it is not.
		if(gradeUpContinueCount == 10)
		{
			InitGradeUpContinue(true);
		}
		else if(isCheckedGradeUp10 == true)
		{
			uiGradeUP10State.state = ButtonState.Off;
		}
		else
		{
			uiGradeUP10State.state = ButtonState.On;
		}
	}

	private void UpdateEquipInfo()
	{
		// Clears both sides of the rise effect so that an earlier upgrade's values are not mixed
		// into this one.
		statRiseDirect.InitBefore();
		statRiseDirect.InitAfter();

		//전투력은 직업에따라 변경수치확인해줘야됨
		InventoryCreatureData invenCreatureData = InventoryCreatureManager.instance.GetItem(invenBaseEquipData.creatureInstanceID);
		// The combat power is recorded only when the lookup finds a creature that owns the item.
		// Otherwise the rise effect is skipped when the upgrade ends.
		if(invenCreatureData != null)
		{
			int beforeCombatPower = GameRule.GetCombatPower(invenCreatureData);
			statRiseDirect.AddBeforeStat(HeroStatType.CombatPower, beforeCombatPower);
		}

		UpdateDisplayAtBefore();
		// The after column previews the stats one enchant level ahead of the current level.
		UpdateDisplayAtAfter(1);

		// At enchant 9 the next upgrade reaches 10, so the max-enchant marker is shown. At 10 the
		// arrow state is None, and below 9 it is On.
		if(invenBaseEquipData.enchantCount == 9)
		{
			uiShowMaxEnchant.SetActive(true);
			uiShowMaxEnchantArrow.state = ButtonState.Off;
		}
		else if(invenBaseEquipData.enchantCount == 10)
		{
			uiShowMaxEnchant.SetActive(false);
			uiShowMaxEnchantArrow.state = ButtonState.None;
		}
		else
		{
			uiShowMaxEnchant.SetActive(false);
			uiShowMaxEnchantArrow.state = ButtonState.On;
		}
	}

	private void UpdateEventCoinPopup()
	{
		EventCoinEventInfo eventCoinEventInfo = EventManager.instance.GetCoinEventInfo(CoinEventUseType.CoinEventUseEquipGrade);
		if(eventCoinEventInfo != null)
		{
			// The coin popup is given the current enchant count and grade, so its coin cost
			// matches the next upgrade.
			uiCoinEventParent.UpdateDisplay(invenBaseEquipData.enchantCount, invenBaseEquipData.data.equipGrade);
		}
		else
		{
			uiCoinEventParent.CloseWindow();
		}
	}

	/// <summary>
	/// Resets the run: the upgrade button is shown, the stop button is hidden and the count goes
	/// back to 10/10. Passing false keeps the checkbox and its flag, so the player can start
	/// another run without checking it again.
	/// </summary>
	private void InitGradeUpContinue(bool isInitCheckd = true)
	{
		uiGradeUPButtonOnOff.gameObject.SetActive(true);
		uiGradeUP10StopButton.gameObject.SetActive(false);
		uiGradeUP10State.state = ButtonState.On;

		if(isInitCheckd)
		{
			uiGradeUP10CheckBox.state = ButtonState.Off;
			isCheckedGradeUp10 = false;
		}

		gradeUpContinueCount = 0;
		for(int i = 0; i < uiGradeUP10CountImages.Length; ++i)
		{
			uiGradeUP10CountImages[i].gameObject.SetActive(true);
		}

		// Always shows the full count again, matching every count image being made active above.
		uiGradeUP10CountLabel.text = string.Format("{0}/{1}", 10, 10);
	}

	private void CreateEquipIcon()
	{
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PortraitIconAsEquip origin = widgetGUIPrefabs.equipIconPrefab;

		// Both objects are created only once, under the same parent. Later calls skip creation and
		// only refresh their contents.
		if(uiEquipBaseIcon == null)
		{
			uiEquipBaseIcon = Instantiate(origin) as PortraitIconAsEquip;

			UtilFunc.SetTransform(uiEquipBaseIcon.gameObject, uiEquipBaseIconParent.transform, widgetGUIPrefabs.equipIconPrefab.transform);
			uiEquipBaseIcon.transform.localPosition = Vector3.zero;
			// Drawn slightly larger than the prefab on x and y, with z left at 1.
			uiEquipBaseIcon.transform.localScale = new Vector3(1.1f, 1.1f, 1f);

			uiEquipBaseIcon.OnSelectPortraitEvent += OnSelectBaseIcon;

			uiEquipBaseIcon.gameObject.SetActive(true);
		}

		if(statRiseDirect == null)
		{
			//상승 연출
			StatRiseDirect statRiseDirect = widgetGUIPrefabs.statRiseDirect;
			this.statRiseDirect = Instantiate(statRiseDirect) as StatRiseDirect;
			UtilFunc.SetTransform(this.statRiseDirect.gameObject, uiEquipBaseIconParent.transform, statRiseDirect.transform);
			this.statRiseDirect.transform.localPosition = Vector3.zero;
		}
	}

	private void UpdateDisplayAtBefore()
	{
		uiEquipBeforeStat.text = EquipmentStringManager.EquipmentAllStatString(invenBaseEquipData);
		uiEquipBaseIcon.UpdateDisplay(invenBaseEquipData);
		uiEquipBaseIcon.gameObject.SetActive(true);

		int cost = 0;
		float successRate = 0.0f;
		// Only cost is used from this call. It is 0 when no item is loaded.
		UpdateSuccessRate(out cost, out successRate);

		uiCostOnOff.SetLabel(string.Format(StringTableManager.GetString(UIText.StatInteger), cost));
		
		string failReason;
		// During the equipment tutorial the button is forced On even when the rule or the gold
		// check would turn it Off.
		if(TutorialManager.instance.curTutorialState == TutorialNumbering.Equipment)
		{
			uiGradeUPButtonOnOff.state = ButtonState.On;
			uiCostOnOff.state = ButtonState.On;
		}
		else if(GameRule.CanEquipmentEnchantUP(invenBaseEquipData.instanceId, out failReason) == false)
		{
			uiGradeUPButtonOnOff.state = ButtonState.Off;
			uiCostOnOff.state = ButtonState.Off;
		}
		else if(cost > LordUserManager.instance.lordUser.gold)
		{
			uiGradeUPButtonOnOff.state = ButtonState.Off;
			uiCostOnOff.state = ButtonState.Off;
		}
		else
		{
			uiGradeUPButtonOnOff.state = ButtonState.On;
			uiCostOnOff.state = ButtonState.On;
		}
	}

	private void UpdateDisplayAtAfter(int additionalEnchantCount = 0)
	{
		uiEquipAfterStat.text = EquipmentStringManager.EquipmentAllStatStringWithNextEnchant(invenBaseEquipData, additionalEnchantCount);
	}
	
	private void UpdateSuccessRate(out int cost, out float successRate)
	{
		// Both outputs have to be set before any return, and successRate is never filled later in
		// this method.
		cost = 0;
		successRate = 0.0f;
		if(invenBaseEquipData == null)
			return;

		EquipSuccessProbability probabilityTable = EquipSuccessProbabilityManager.instance.GetEquipUpradeTable(invenBaseEquipData.enchantCount, invenBaseEquipData.data.equipGrade, out cost);
	}


	private void GradeUPContinueDiscount()
	{
		// Example: after the third result the count is 3, so leftCountImage is 7. Images 0 to 6
		// stay active, the rest are hidden, and the label reads "7/10". At a count of 10 every
		// image is hidden and the label reads "0/10".
		gradeUpContinueCount++;
		int leftCountImage = 10 - gradeUpContinueCount;
		for(int i = 0; i < leftCountImage; ++i)
		{
			// The first loop is capped by the array length, in case there are fewer than ten
			// images.
			if(uiGradeUP10CountImages.Length <= i)
				break;

			uiGradeUP10CountImages[i].gameObject.SetActive(true);
		}
		
		for(int i = leftCountImage; i < uiGradeUP10CountImages.Length; ++i)
		{
			uiGradeUP10CountImages[i].gameObject.SetActive(false);
		}

		uiGradeUP10CountLabel.text = string.Format("{0}/{1}", leftCountImage, 10);
	}

	private void OnSelectBaseIcon(PortraitIconBase item)
	{
	}

	public void OnClosePressed(GameObject go)
	{
		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		// Closing goes through the lord info window, so this popup closes the same way as with
		// that window's own close button.
		lordInfoGUI.OnCloseButtonPressed(go);
	}

	private void OnGrade10CheckBoxButtonPressed(GameObject go)
	{
		// The checkbox cannot be toggled while the upgrade button is Off, so a run cannot be set
		// up for an item that cannot be upgraded.
		if(uiGradeUPButtonOnOff.state == ButtonState.Off)
			return;

		//사운드
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		isCheckedGradeUp10 = !isCheckedGradeUp10;
		if(isCheckedGradeUp10)
		{
			uiGradeUP10CheckBox.state = ButtonState.On;
		}
		else
		{
			uiGradeUP10CheckBox.state = ButtonState.Off;
		}
	}

	private void OnGrade10StopButtonPressed(GameObject go)
	{
		if(uiGradeUP10StopButton.state == ButtonState.Off)
		{
			//사운드
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		//사운드
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Stopping only clears the checkbox. The upgrade already sent still completes. When its
		// effect ends, OnCompleteResultPopup finds the box unchecked, does not continue and resets
		// the run.
		isCheckedGradeUp10 = false;
		uiGradeUP10CheckBox.state = ButtonState.Off;
		uiGradeUP10StopButton.state = ButtonState.Off;
	}

	private void OnGradeUPButtonPressed(GameObject go)
	{
		bool isExcute = CanExcuteEquipUpgrade();
		if(isExcute)
		{
			//사운드
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

			ExcuteEquipUpgrade();
		}
		else
		{
			//사운드
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		}

		// Once a run has started, the upgrade button is swapped for the stop button. A refused
		// press, or one without the checkbox, keeps the normal button.
		if(isExcute == true && isCheckedGradeUp10 == true)
		{
			uiGradeUPButtonOnOff.gameObject.SetActive(false);
			uiGradeUP10StopButton.gameObject.SetActive(true);
			uiGradeUP10StopButton.state = ButtonState.On;
		}
		else
		{
			uiGradeUPButtonOnOff.gameObject.SetActive(true);
			uiGradeUP10StopButton.gameObject.SetActive(false);
		}
	}

	private bool CanExcuteEquipUpgrade()
	{
		// The button state from UpdateDisplayAtBefore is the first gate, so the rule and gold
		// checks there are applied here as well.
		if(uiGradeUPButtonOnOff.state != ButtonState.On)
		{
			return false;
		}

		if(TutorialManager.instance.serverReward != null) // 튜토리얼에서는 항상 업그레이드 진행가능
			return true;

		string failReason = string.Empty;
		if(!GameRule.CanEquipmentEnchantUP(invenBaseEquipData.instanceId, out failReason))
		{
			AlarmManager.instance.AlarmClientMessage(failReason);
			return false;
		}

		int cost;
		EquipSuccessProbability probabilityTable = EquipSuccessProbabilityManager.instance.GetEquipUpradeTable(invenBaseEquipData.enchantCount, invenBaseEquipData.data.equipGrade, out cost);
		// The gold check uses the cost read fresh from the table for the current enchant level,
		// not the label shown in the view.
		if(!ShopManager.instance.CheckCostAndGuidanceShop(CostType.Gold, cost))
		{
			return false;	// 보석이 없으면 중복,중첩으로 가이던스창이 출력될수 있다. 
							// 그래서 여기에서 quit처리..
		}

		return true;
	}

	private void ExcuteEquipUpgrade()
	{
		//장비와 재료 정렬해 달라진 장비 구분해주어야된다
		if(OnGradeUPEquipmentEvent != null)
			OnGradeUPEquipmentEvent();

		if(TutorialManager.instance.serverReward == null)
		{
			// 이벤트 코인을 사용해도 되는지?
			if (isAddedEventCoin == true)
			{
				// 이벤트 으니 아이템 수량하고 다시 확인 필요함.
				var needCoin = EventManager.instance.GetCoinEquipGradeNeedCost(invenBaseEquipData.enchantCount, invenBaseEquipData.data.equipGrade);
				var haveCoin = LordUserManager.instance.lordUser.eventCoin;
				// The coin flag is dropped for this request when the player has fewer coins than
				// the next upgrade needs. The upgrade then goes ahead without the coin.
				if (haveCoin < needCoin)
					isAddedEventCoin = false;
			}

			NetworkManager.instance.SendGradeUpEquipment(invenBaseEquipData.instanceId, isAddedEventCoin);
		}
		else
		{
			// In the tutorial no request is sent. The tutorial manager runs the upgrade effect
			// instead.
			TutorialManager.instance.DirectionEquipmentGradeUP();
		}
	}

	private void OnEquipInventory(EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID)
	{
		if(invenEvent == EquipInventoryEventType.Enchant)
		{
			// The input breaker blocks other input until OnCompleteResultPopup closes it at the
			// end of the effect.
			GUIManager.instance.OpenWindow(WindowType.InputBreaker);

			// Only results received while the checkbox is set count toward the run, including the
			// result of the press that started it.
			if(isCheckedGradeUp10 == true)
			{
				uiGradeUP10State.state = ButtonState.Off;
				GradeUPContinueDiscount();
			}
			this.isGradeUPSuccess = isSuccess;

			//강화연출
			ResultType resultType = ResultType.None;
			if(!isSuccess)
			{
				resultType = ResultType.Fail;
			}
			else if(invenBaseEquipData.enchantCount == 10)
			{
				resultType = ResultType.Great;

				uiBaseIconTween.enabled = true;
				uiBaseIconTween.ResetToBeginning();
			}
			else
			{
				resultType = ResultType.Good;
			}

			//연출 시작
			GUIManager.instance.composeDirectManager.PlayComposeDirect(ComposeTypes.EquipmentGradeUP, uiComposeParent, resultType, PotentialGrade.None, false);
		}
	}

	private void OnCompleteResultPopup(ComposeTypes type)
	{
		// The effect-end event also fires for other compose effects, so only the equipment upgrade
		// effect is handled here.
		if(type != ComposeTypes.EquipmentGradeUP)
			return;

		GUIManager.instance.CloseWindow(WindowType.InputBreaker);

		//외형 변경 이펙트 출력
		if(OnCompleteComposeEffectEvent != null)
			OnCompleteComposeEffectEvent(invenBaseEquipData.instanceId);

		//상승 연출
		InventoryCreatureData invenCreatureData = InventoryCreatureManager.instance.GetItem(invenBaseEquipData.creatureInstanceID);

		if(invenCreatureData != null)
		{
			int afterCombatPower = GameRule.GetCombatPower(invenCreatureData);
			statRiseDirect.AddAfterStat(HeroStatType.CombatPower, afterCombatPower);

			statRiseDirect.Play(StatRiseType.CombatPowerPlus);
		}

		//엔드
		GUIManager.instance.composeDirectManager.EndCompose();

		bool isFinished = true;
		//강화완료
		if(!invenBaseEquipData.isGradeUP())
		{
			if(invenBaseEquipData.isMagicEquip() == true)
			{
				//오브는 축복 최대임
				AlarmManager.instance.AlarmClientMessage(ClientMessage.CannotUprageEquipment);
			}
			else if(invenBaseEquipData.data.quality == 5)
			{
				//전설장비는 더이상 강화할일이 없다는 메시지 팝업으로
				AlarmManager.instance.AlarmClientMessage(ClientMessage.MaxEnchantEquipmentLegend);
			}
			else
			{
				//새장비 재료화하면서 강화재료화할꺼냐고 묻기
				MessageBoxData messageBoxData = new MessageBoxData();
				messageBoxData.messageText = StringTableManager.GetString(ClientMessage.MaxEnchantBeSmeltCondition);
				messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
				messageBoxData.OnResultHandler += OnCofirmMoveSmelt;
				MessageBoxManager.instance.RequestOpen(ref messageBoxData);
			}
			isFinished = false;
		}

		//강화 끝난후 튜토리얼퀘스트 꼬리가 안따라 붙게 하기위한 딜레이 작업
		GuideQuestManager.instance.defferedResult = true;
		GuideQuestManager.instance.EquipmentForceQuest();
		UpdateEquipInfo();
		UpdateEventCoinPopup();


		//연속 강화 검사
		bool nextUpgrade = false;
		bool needCheckGradeUp10 = isCheckedGradeUp10; //체크상태를 업그레이드 시도하기전에 미리 저장해두어 체크가 풀리고 실행하는걸 방지
		// After a success, the run continues only while attempts are left and the next upgrade is
		// allowed. After a failure with the box checked, it continues unless ten attempts are used
		// or the next upgrade is not allowed.
		if(!isFinished)
		{
			InitGradeUpContinue(true); //강화 완료되서 연속강화 취소
		}
		else if (isGradeUPSuccess) //이번 강화를 성공했나
		{
			bool isPossibleUpgrade = CanExcuteEquipUpgrade();//다음강화 가능한지
			if(isPossibleUpgrade && isCheckedGradeUp10 && gradeUpContinueCount != 10)
			{
				nextUpgrade = true;
			}
			else
			{
				InitGradeUpContinue(false);//다음강화 불가능해서 연속강화 취소
			}
		}
		else if(isCheckedGradeUp10 && gradeUpContinueCount == 10) //강화 실패했지만 1차로 연속강화에서 실행한거
		{
			InitGradeUpContinue(false);
		}
		else if(isCheckedGradeUp10)//연속강화 체크 하고 눌러서 강화한거(1차)
		{
			bool isPossibleUpgrade = CanExcuteEquipUpgrade();
			if(!isPossibleUpgrade)//다음강화 불가능해서 연속강화 취소
			{
				InitGradeUpContinue(true);
			}
			else //연속강화 OK
			{
				nextUpgrade = true;
			}
		}
		else
		{
			InitGradeUpContinue(true);
		}

		//이벤트코인 연속 체크
		if(uiCoinEventParent.isOpened && isAddedEventCoin)
		{
			if(uiCoinEventParent.CanUseEventCoin() == false)
			{
				//코인 없음으로 닫음
				uiCoinEventParent.UseEventCoinContinue(false, false);
				InitGradeUpContinue(false); //연속강화도 강제종료
				AlarmManager.instance.AlarmClientMessage(ClientMessage.EventCoinShortageForEquipGradeUP);
				nextUpgrade = false; //코인이 없으니 강화 실패
			}
			else
			{
				if(needCheckGradeUp10 && nextUpgrade == true) //강화 연속으로 nextUpgrade가 true일 경우만
				{
					uiCoinEventParent.UseEventCoinContinue(true, needCheckGradeUp10);
				}
				else if(needCheckGradeUp10 == false && isFinished)
				{
					uiCoinEventParent.UseEventCoinContinue(true, needCheckGradeUp10);
				}
				else if(isFinished == false)// 강화 끝나서 코인 끝에 X강화를완료했습니다 출력되는거 강제삭제
				{
					uiCoinEventParent.DoNotUseEventCoin();
				}
				else
				{
					uiCoinEventParent.UseEventCoinContinue(true, false);
				}
			}
		}

		// Sending the next request here starts a loop through OnEquipInventory and back to this
		// method, until a branch above leaves nextUpgrade false.
		if(nextUpgrade)
		{
			ExcuteEquipUpgrade();
		}
		else
		{
			GuideQuestSubDataNoTable guideSub = GuideQuestManager.instance.CurruntQuestSub;
			if(guideSub != null && guideSub.state == GuideQuestSubState.CLEAR_AND_NEED_REWARD)
			{
				if(guideSub.currentQuestSubTable != null && guideSub.currentQuestSubTable.clearType == 11)
				{
					//강제로 추천퀘스트 창 팝업
					GUIManager.instance.OpenWindow(WindowType.GuideQuestPopupGUI);
				}
			}
			else if(guideSub != null && guideSub.state == GuideQuestSubState.CAN_PROCEED_QUEST)
			{	
				GuideQuestManager.instance.defferedResult = false;
			}
		}
	}

	private void OnCofirmMoveSmelt(MessageBoxResult result)
	{
		// Only OK leads to the smelt popup for this item. Cancel leaves the popup as it is.
		if(result.resultType != MessageBoxResultType.OK)
			return;

		EquipmentMenuGUI equipmentMenu =  GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
		equipmentMenu.OpenSmeltPopup(invenBaseEquipData.instanceId);
	}

	private void OnCoinEventAddedEvent(bool isAdded)
	{
		isAddedEventCoin = isAdded;

		//사용하지 않을 때 끄는 것은 OpenCoinEvent 내부로 들어갔습니다.
		//OnEquipInventory 에서 isAddedEventCoin 값을 체크하기 때문에 OpenCoinEvent 비동기 실행보다 OnEquipInventory 가 먼저 오면 버그가 생길 수 있기 때문에
		//OpenCoinEvent 를 비동기 처리 시에는 OpenCoinEvent에서 isAddedEventCoin을 체크해 disable 시켜줘야 합니다.
		if(isAdded == true && uiCoinEventLabel.transform.parent.gameObject.activeSelf == false)
		{
			//버투 Tween 0.33초 간격으로 Open , Close 됨으로 OpenCoinEvent 도 0.33초후 Open 되어야함
			StartCoroutine(OpenCoinEvent());
		}
		else if(isAdded == true)
		{
			uiCoinEventLabel.transform.parent.gameObject.SetActive(isAdded);
		}
		else
		{
			uiCoinEventLabel.transform.parent.gameObject.SetActive(isAdded);
		}
	}

	private System.Collections.IEnumerator OpenCoinEvent()
	{
		yield return new WaitForSeconds(0.3f);
		// The flag is checked again after the wait, so a coin removed during the 0.3-second delay
		// does not bring the label back.
		if(isAddedEventCoin == true)
		{
			uiCoinEventLabel.transform.parent.gameObject.SetActive(true);
		}
	}
}
