/*
 * Runs the smelt material exchange window. A 3×5 grid of material icons picks the base material,
 * and a before/after pair shows what one exchange uses and what it gives. Plus and minus buttons
 * set how many exchanges run. UpdateDisplay builds the icons once and then runs ChangeComposeType.
 * That call, like every later selection, runs ChangeMaterial before UpdateMaterials, because the
 * grid reads the exchangeData that ChangeMaterial loads. Counts, cost and button states are
 * recomputed from inventory and gold on each change. The change button only opens a confirmation
 * popup, and the result popup appears when the matching equip inventory event arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SmeltMaterialChangeMenu : WindowGUI
{
	#region Property

	[SerializeField] private SpriteOnOff[] uiTabButtons = new SpriteOnOff[2];
	[SerializeField] private SpriteOnOff uiCostGold;
	[SerializeField] private SpriteOnOff uiChangeButton;
	[SerializeField] private GameObject uiBeforeIconParent;
	[SerializeField] private GameObject uiAfterIconParent;
	[SerializeField] private GameObject uiIconListParent;
	[SerializeField] private UILabel uiBeforeCount;
	[SerializeField] private UILabel uiAfterCount;
	[SerializeField] private SmeltMaterialConfirmPopup uiConfirmPopup;
	[SerializeField] private SmeltMaterialComposeResultPopup uiResultPopup;
	/// <summary>
	/// Column spacing in x and row spacing in y for the icon grid; rows go downward.
	/// </summary>
	[SerializeField] private Vector3 gapPosition;
	[SerializeField] private UIButton uiTipButton;

	[SerializeField] private UILabel uiConsume;
	[SerializeField] private UILabel uiGain;
	[SerializeField] private UILabel uiExcuteCount;
	[SerializeField] private SpriteOnOff uiPlusButton;
	[SerializeField] private SpriteOnOff uiMinusButton;

	private PortraitIconAsItem beforeIcon;
	private Item beforeData;
	private PortraitIconAsItem afterIcon;
	private Item afterData;

	private List<PortraitIconAsItem> iconList = new List<PortraitIconAsItem>();
	/// <summary>
	/// Operation of the current tab; None until UpdateDisplay selects mix.
	/// </summary>
	private SmeltMaterialComposeType currentComposeType = SmeltMaterialComposeType.None;
	/// <summary>
	/// Weapon grade given to UpdateDisplay, reused whenever the tab changes.
	/// </summary>
	private int currentGrade = -1;

	/// <summary>
	/// Exchange row for the selected material and compose type; null when that pair has no row,
	/// which turns every control off.
	/// </summary>
	private SmeltExchangeTable exchangeData;

	/// <summary>
	/// Backing value for excuteCount; -1 until a selection first sets it to 1.
	/// </summary>
	private int _excuteCount = -1;
	/// <summary>
	/// Setting the count also rewrites the execute-count label, formatting the number first and
	/// then placing it in the count template; reading has no side effect.
	/// </summary>
	public int excuteCount
	{
		set
		{
			_excuteCount = value;
			if (uiExcuteCount != null)
			{
				string countStr = string.Format(StringTableManager.GetString(UIText.StatInteger), _excuteCount);
				uiExcuteCount.text = string.Format(StringTableManager.GetString(UIText.ComposeCreatureGradeUpCount), countStr);
			}
		}

		get
		{
			return _excuteCount;
		}
	}


	/// <summary>
	/// Seconds a plus or minus button must be held before auto-repeat begins.
	/// </summary>
	private const float firstButtonPressTime = 1;
	/// <summary>
	/// Base auto-repeat interval in seconds, divided by accelPhase: 0.1 s at phase 1, 0.05 s at
	/// phase 2, about 0.033 s at phase 3.
	/// </summary>
	private const float continuosButtonPressTime = 0.1f;
	/// <summary>
	/// Set while a plus or minus button is down; a second press-down while set is ignored, so only
	/// one repeat coroutine starts.
	/// </summary>
	private bool isPressButton = false;
	/// <summary>
	/// UTC time the current hold began; DateTime.MinValue means no hold is in progress, and release
	/// resets it to that.
	/// </summary>
	private System.DateTime pressedTime = System.DateTime.MinValue;
	/// <summary>
	/// Repeat-speed divisor chosen from how long the hold has lasted; as a field it keeps its last
	/// value between holds.
	/// </summary>
	private int accelPhase;
	/// <summary>
	/// True once the current hold has outlasted firstButtonPressTime, so the click sent on release
	/// is not counted again.
	/// </summary>
	private bool isRepeated = false;

	#endregion

	#region Function

	#region Unity

	protected override void Awake()
	{
		for (int i = 0; i < uiTabButtons.Length; i++)
		{
			// Tab order matters: tab i stands for compose type value i+1, which ChangeComposeType
			// and OnChangeComposeType both rely on.
			UIEventListener.Get(uiTabButtons[i].gameObject).onClick += OnChangeComposeType;
		}

		UIEventListener.Get(uiChangeButton.gameObject).onClick += OnChangeButtonPressed;
		UIEventListener.Get(uiTipButton.gameObject).onClick += OnTipButtonPressed;

		uiTabButtons[0].SetLabel(StringTableManager.GetString(UIText.SmeltMaterialMix));
		uiTabButtons[1].SetLabel(StringTableManager.GetString(UIText.SmeltMaterialDismantle));

		if (uiConsume != null)
		{
			uiConsume.text = StringTableManager.GetString(UIText.SmeltConsumeCount);
		}

		if (uiGain != null)
		{
			uiGain.text = StringTableManager.GetString(UIText.SmeltGainCount);
		}

		if (uiPlusButton != null)
		{
			UIEventListener.Get(uiPlusButton.gameObject).onClick += OnClickPlusButton;
		}

		if (uiMinusButton != null)
		{
			UIEventListener.Get(uiMinusButton.gameObject).onClick += OnClickMinusButton;
		}

		// Press handlers drive hold-to-repeat, while the click handlers above give the single step
		// of a short tap.
		if (uiPlusButton != null)
		{
			UIEventListener.Get(uiPlusButton.gameObject).onPress += OnPressPlusButton;
		}

		if (uiMinusButton != null)
		{
			UIEventListener.Get(uiMinusButton.gameObject).onPress += OnPressMinusButton;
		}
	}

	protected override void OnEnable()
	{
		// Subscribed only while enabled, so inventory changes made while the window is hidden do
		// not refresh it.
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;
		EventGenerator.instance.OnItemInventory += OnItemInventory;

		// Clears a hold left over from before disabling, so an unreleased press cannot block the
		// next press-down.
		isPressButton = false;
	}

	protected override void OnDisable()
	{
		// The null check lets teardown proceed when the event source no longer exists.
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
			EventGenerator.instance.OnItemInventory -= OnItemInventory;
		}

		isPressButton = false;
	}

	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
		for (int i = 0; i < uiTabButtons.Length; i++)
		{
			if (uiTabButtons[i] != null)
			{
				UIEventListener.Get(uiTabButtons[i].gameObject).onClick -= OnChangeComposeType;
			}
		}

		if (uiChangeButton != null)
		{
			UIEventListener.Get(uiChangeButton.gameObject).onClick -= OnChangeButtonPressed;
		}

		if (uiTipButton != null)
		{
			UIEventListener.Get(uiTipButton.gameObject).onClick -= OnTipButtonPressed;
		}

		if (uiPlusButton != null)
		{
			UIEventListener.Get(uiPlusButton.gameObject).onClick -= OnClickPlusButton;
		}

		if (uiMinusButton != null)
		{
			UIEventListener.Get(uiMinusButton.gameObject).onClick -= OnClickMinusButton;
		}

		if (uiPlusButton != null)
		{
			UIEventListener.Get(uiPlusButton.gameObject).onPress -= OnPressPlusButton;
		}

		if (uiMinusButton != null)
		{
			UIEventListener.Get(uiMinusButton.gameObject).onPress -= OnPressMinusButton;
		}

		// Destroys the icons that CreateIcon instantiated for this window.
		if (beforeIcon != null)
		{
			UtilFunc.Destroy(beforeIcon);
		}

		if (afterIcon != null)
		{
			UtilFunc.Destroy(afterIcon);
		}

		for (int i = 0; i < iconList.Count; i++)
		{
			UtilFunc.Destroy(iconList[i]);
		}

		iconList.Clear();
	}

	#endregion

	#region Implement

	/// <summary>
	/// Opens the shared lord info bar in this menu's mode and routes its close and home buttons
	/// here; CloseWindow removes the same handlers, so the two must stay paired.
	/// </summary>
	public override bool OpenWindow()
	{
		LordInfoGUI gui = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		gui.OpenWindow();
		gui.InitAsMenu(MenuType.SmeltMaterialChange);
		gui.OnCloseButtonInLordInfoEvent += OnCloseButtonPressed;
		gui.OnHomeButtonInLordInfoEvent += OnHomeButtonPressed;

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		LordInfoGUI gui = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		gui.CloseWindow();
		gui.OnCloseButtonInLordInfoEvent -= OnCloseButtonPressed;
		gui.OnHomeButtonInLordInfoEvent -= OnHomeButtonPressed;

		return base.CloseWindow();
	}

	/// <summary>
	/// Stores the grade for later tab switches, makes sure the icons exist, and starts on the mix
	/// tab.
	/// </summary>
	public void UpdateDisplay(int grade = 1) // 1, 2, 3
	{
		currentGrade = grade;
		CreateIcon();

		ChangeComposeType(SmeltMaterialComposeType.SmeltMaterialMix, grade);
	}

	// 재료변환/해체시 옆에 큰 아이콘을 바꿈.
	private void ChangeComposeType(SmeltMaterialComposeType type, int grade)
	{
		currentComposeType = type;

		// Lights only the tab whose index plus one equals the type's value; any other value leaves
		// both tabs off.
		for (int i = 0; i < uiTabButtons.Length; i++)
		{
			if (i + 1 == (int)currentComposeType)
			{
				uiTabButtons[i].state = ButtonState.On;
			}
			else
			{
				uiTabButtons[i].state = ButtonState.Off;
			}
		}

		// 지금 선택되어 있는 하단의 무기 아이템이 변환이 불가능한 경우에는 초기화 해준다.
		Item item = ItemManager.GetSmeltItem(EquipCategory.Weapon, grade);
		// If the weapon of the requested grade cannot take this operation, mix falls back to
		// weapon grade 1 and dismantle to weapon grade 5.
		if (GameRule.CanSemltMaterialCompose(item.itemid, currentComposeType, false) == false)
		{
			if (currentComposeType == SmeltMaterialComposeType.SmeltMaterialMix)
			{
				item = ItemManager.GetSmeltItem(EquipCategory.Weapon, 1);
			}
			else
			{
				item = ItemManager.GetSmeltItem(EquipCategory.Weapon, 5);
			}
		}

		// Resets to one exchange before loading; ChangeMaterial must run before UpdateMaterials
		// because the grid's highlight uses the exchangeData it loads.
		excuteCount = 1;
		ChangeMaterial(item.itemid);
		UpdateMaterials(item.itemid);
	}

	/// <summary>
	/// Instantiates the before, after and grid icons from the shared item icon prefab, each only
	/// once, so repeated UpdateDisplay calls reuse them.
	/// </summary>
	private void CreateIcon()
	{
		WidgetGUIPrefabs window = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PortraitIconAsItem iconControllerOrigin = window.itemIconPrefab;
		if (beforeIcon == null)
		{
			beforeIcon = Instantiate(iconControllerOrigin);
			UtilFunc.SetTransform(beforeIcon.gameObject, uiBeforeIconParent.transform, iconControllerOrigin.transform);
			(beforeIcon as PortraitIconAsItem).transform.localPosition = Vector3.zero;
		}

		if (afterIcon == null)
		{
			afterIcon = Instantiate(iconControllerOrigin);
			UtilFunc.SetTransform(afterIcon.gameObject, uiAfterIconParent.transform, iconControllerOrigin.transform);
			(afterIcon as PortraitIconAsItem).transform.localPosition = Vector3.zero;
		}

		if (iconList.Count == 0)
		{
			// Fifteen icons match the 3 rows × 5 columns that UpdateMaterials fills.
			int maxSmeltItemCount = 15;

			Vector3 pos = Vector3.zero;
			for (int i = 0; i < maxSmeltItemCount; i++)
			{
				PortraitIconAsItem icon = Instantiate(iconControllerOrigin) as PortraitIconAsItem;

				UtilFunc.SetTransform(icon.gameObject, uiIconListParent.transform, iconControllerOrigin.transform);
				// Five icons per row, rows going down: i = 7 gives column 2, row 1, so x = 2 ×
				// gapPosition.x and y = −gapPosition.y.
				pos.x = ((i % 5) * gapPosition.x);
				pos.y = ((i / 5) * -gapPosition.y);
				icon.transform.localPosition = pos;

				// Clicking a grid icon selects its material through OnSelectSmeltItem.
				icon.OnSelectPortraitEvent += OnSelectSmeltItem;
				icon.BoxColliderOnOFF(true);

				iconList.Add(icon);
			}
		}
	}

	/// <summary>
	/// Refreshes all 15 grid icons with inventory counts and availability flags, and marks the one
	/// whose id equals selectDataID.
	/// </summary>
	private void UpdateMaterials(int selectDataID)
	{
		Item item = null;
		InventoryItemData invenData = null;

		int count = 0;
		int index = 0;

		for (int row = 0; row < 3; row++)
		{
			for (int col = 0; col < 5; col++)
			{
				// Row picks equip category row+1 and column picks grade col+1; index row*5+col
				// matches the order in which CreateIcon laid the icons out.
				item = ItemManager.GetSmeltItem((EquipCategory)(row + 1), col + 1);
				invenData = InventoryItemManager.instance.GetItem(item.itemid);
				// A material absent from inventory shows a count of 0.
				count = (invenData == null) ? 0 : invenData.count;

				index = row * 5 + col;

				iconList[index].UpdateDisplay(item, count, true);

				// 변환 가능한가?
				if (GameRule.CanSemltMaterialCompose(item.itemid, currentComposeType, false) == true)
				{
					iconList[index].UpdateDisplayAtImpossible(false);

					// 변환하기 위해 필요한 갯수보다 적은가?
					if (exchangeData != null && exchangeData.baseMetalCount <= count)
					{
						iconList[index].UpdateDisplayAtCan(true);
					}
					else
					{
						iconList[index].UpdateDisplayAtCan(false);
					}
				}
				else
				{
					iconList[index].UpdateDisplayAtCan(false);
					iconList[index].UpdateDisplayAtImpossible(true);
				}

				if (selectDataID == item.itemid)
				{
					iconList[index].UpdateDisplayAtSelect(true);
				}
				else
				{
					iconList[index].UpdateDisplayAtSelect(false);
				}
			}
		}
	}

	/// <summary>
	/// Loads the selected material and its exchange row for the current compose type, then fills
	/// the before/after icons, cost and count labels, and button states for excuteCount exchanges.
	/// </summary>
	private void ChangeMaterial(int baseSmeltID)
	{
		beforeData = ItemManager.GetItem(baseSmeltID);
		exchangeData = SmeltExchangeTableManager.GetItem(baseSmeltID, currentComposeType);
		
		SmeltMaterialType beforeSmeltType = GameRule.instance.GetSmeltType(baseSmeltID);

		// 만약 선택할 수 없는 아이템이면,
		// 거래 불가.
		if (exchangeData == null)
		{
			// With no exchange row every control goes off, and the icons and labels keep their
			// previous content.
			uiPlusButton.state = ButtonState.Off;
			uiMinusButton.state = ButtonState.Off;
			uiCostGold.state = ButtonState.Off;
			uiChangeButton.state = ButtonState.Off;

			if (GameRule.CanSemltMaterialCompose(baseSmeltID, currentComposeType, true) == true)
			{
				return;
			}

			return;
		}

		// Left
		beforeIcon.UpdateDisplay(beforeData, (int)exchangeData.baseMetalCount, false);

		// Right
		afterData = ItemManager.GetItem(exchangeData.resultMetal);
		afterIcon.UpdateDisplay(afterData, (int)exchangeData.resultMetalCount, false);

		// 현재 라벨.
		string stringValue = string.Format(StringTableManager.GetString(UIText.StatInteger), excuteCount * exchangeData.gold);
		uiCostGold.SetLabel(stringValue);
		// Cost and requirement scale with the count: 3 exchanges at 200 gold need 600 gold, and at
		// a baseMetalCount of 4 they need 12 of the material.
		bool noMoney = LordUserManager.instance.lordUser.gold < excuteCount * exchangeData.gold;
		

		InventoryItemData itemData = InventoryItemManager.instance.GetItem(baseSmeltID);
		int curCount = (itemData == null) ? 0 : itemData.count;
		bool noMaterial = (curCount < excuteCount * exchangeData.baseMetalCount);

		stringValue = string.Format(StringTableManager.GetString(UIText.StatInteger), excuteCount * exchangeData.baseMetalCount);
		stringValue = string.Format("{0}{1}", stringValue, StringTableManager.GetString(UIText.SmeltItemNationalCount));
		// A material shortfall turns the consumed-count label red with NGUI colour markup; a gold
		// shortfall shows only through the disabled buttons and the red execute count.
		if (noMaterial == true)
		{
			uiBeforeCount.text = string.Format("[ff0000]{0}[-]", stringValue);	// red
		}
		else
		{
			uiBeforeCount.text = stringValue;
		}

		stringValue = string.Format(StringTableManager.GetString(UIText.StatInteger), excuteCount * exchangeData.resultMetalCount);
		uiAfterCount.text = string.Format("{0}{1}", stringValue, StringTableManager.GetString(UIText.SmeltItemNationalCount));

		if (noMoney == true || noMaterial == true)
		{
			uiPlusButton.state = ButtonState.Off;
			uiMinusButton.state = ButtonState.Off;
			uiCostGold.state = ButtonState.Off;
			uiChangeButton.state = ButtonState.Off;

			// Wraps whatever text the excuteCount setter last wrote in red markup.
			uiExcuteCount.text = string.Format("[ff0000]{0}[-]", uiExcuteCount.text);
		}
		else
		{
			uiPlusButton.state = ButtonState.On;
			uiMinusButton.state = ButtonState.On;

			// Plus goes off at the affordable maximum and minus goes off at one, so the count
			// stays within 1..getMaxExcuteCount().
			if (this.excuteCount >= getMaxExcuteCount())
			{
				uiPlusButton.state = ButtonState.Off;
			}

			if (this.excuteCount <= 1)
			{
				uiMinusButton.state = ButtonState.Off;
			}

			uiCostGold.state = ButtonState.On;
			uiChangeButton.state = ButtonState.On;
		}

		// 변환인지, 해체인지에 따라서 텍스트가 다르게 보여준다.
		if (currentComposeType == SmeltMaterialComposeType.SmeltMaterialMix)
		{
			uiChangeButton.SetLabel(StringTableManager.GetString(UIText.SmeltMaterialDoMix));
		}
		else
		{
			uiChangeButton.SetLabel(StringTableManager.GetString(UIText.SmeltMaterialDoDismantle));
		}
	}

	/// <summary>
	/// Returns the largest count both material and gold allow, using integer division and relying
	/// on beforeData and exchangeData from ChangeMaterial. Example: 23 items at 5 per exchange give
	/// 4, and 1000 gold at 300 each gives 3, so the result is 3.
	/// </summary>
	private int getMaxExcuteCount()
	{
		// Inventory에 있는 갯수.
		InventoryItemData itemData = InventoryItemManager.instance.GetItem(beforeData.itemid);
		int curCount = (itemData == null) ? 0 : itemData.count;

		// Inventory에 있는 갯수.
		int count1 = curCount / exchangeData.baseMetalCount;

		// 보유 머니에 구매가능한 갯수.
		int count2 = LordUserManager.instance.lordUser.gold / exchangeData.gold;

		// 두 값 중 최소의 값.
		int result = Mathf.Min(count1, count2);

		// A result of 0 becomes 1, keeping the plus/minus range valid; ChangeMaterial then turns
		// the buttons off instead.
		return result == 0 ? 1 : result;
	}

	#endregion

	#region Call Back

	// Common
	private void OnCloseButtonPressed()
	{
		// Returns to the equipment menu, showing the menu type it stored for going back.
		CloseWindow();

		EquipmentMenuGUI gui = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
		gui.UpdateDisplay(gui.backMenuType);
	}

	private void OnHomeButtonPressed()
	{
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	// 재료교환/분해에 따른 분류.
	private void OnChangeComposeType(GameObject go)
	{


		// The count resets even when the clicked object matches no tab.
		excuteCount = 1;

		for (int i = 0; i < uiTabButtons.Length; i++)
		{
			if (uiTabButtons[i].gameObject == go)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				// Reuses the grade given to UpdateDisplay, so switching tabs drops the material
				// picked in the grid.
				ChangeComposeType((SmeltMaterialComposeType)(i + 1), currentGrade);
			}
		}
	}

	// 아래 쪽에 people 아이콘 목록에서 어떤 아이콘을 누르면 왼쪽 큰 아이콘이 바뀌는 것.
	private void OnSelectSmeltItem(PortraitIconBase item)
	{
		// A new selection starts back at one exchange.
		excuteCount = 1;
		ChangeMaterial(item.dataID);
		UpdateMaterials(item.dataID);
	}

	private void OnItemInventory(ItemInventoryEventType invenEvent, int dataID, InventoryItemData invenItem)
	{
		// Only additions or removals of material-type items matter, and only when they change the
		// material currently shown; beforeData must already be set by a selection.
		if ((invenEvent == ItemInventoryEventType.AddItem) || (invenEvent == ItemInventoryEventType.RemoveItem))
		{
			ItemType itemType = ItemTypeManager.GetDataWithValue(ItemTypeManager.InfoByType.ID, dataID);
			if (itemType.type != 4)	// 4 : 재료
			{
				return;
			}

			if (beforeData.itemid == dataID)
			{
				ChangeMaterial(beforeData.itemid);
				UpdateMaterials(beforeData.itemid);
			}
		}
	}

	// 재료교환/분해하기.
	private void OnChangeButtonPressed(GameObject go)
	{
		// The button's Off state, set by ChangeMaterial, also marks a missing exchange row or a
		// shortfall.
		if (uiChangeButton.state == ButtonState.Off)
		{
			return;
		}

		SmeltMaterialType beforeSmeltType = GameRule.instance.GetSmeltType(beforeData.itemid);

		// 재료를 보유한 개수가 몇 개인가?
		InventoryItemData itemData = InventoryItemManager.instance.GetItem(beforeData.itemid);
		int curCount = (itemData == null) ? 0 : itemData.count;
		// Loads the exchange row if ChangeMaterial left none.
		if (exchangeData == null)
		{
			exchangeData = SmeltExchangeTableManager.GetItem(beforeData.itemid, currentComposeType);
		}

		// If the gold check for one exchange's cost fails, only a cancel sound plays and no popup
		// opens.
		if (ShopManager.instance.CheckCostAndGuidanceShop(CostType.Gold, exchangeData.gold,ShopPopupMessage.None) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Only the confirmation popup opens here; the result comes back through OnEquipInventory.
		uiConfirmPopup.UpdateDisplay(beforeData.itemid, currentComposeType);
		
	}

	/// <summary>
	/// One increment step shared by tap and hold. It returns false when the button is off or the
	/// count is at its maximum, which also ends the repeat coroutine; otherwise it raises the count
	/// and redraws through ChangeMaterial.
	/// </summary>
	private bool TryPlus()
	{
		if (uiPlusButton.state == ButtonState.Off)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return false;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		int maxNumber = this.getMaxExcuteCount();
		if (this.excuteCount >= maxNumber)
		{
			return false;
		}
		++this.excuteCount;
		this.ChangeMaterial(this.beforeData.itemid);
		return true;
	}

	/// <summary>
	/// Mirror of TryPlus with a floor of 1.
	/// </summary>
	private bool TryMinus()
	{
		if (uiMinusButton.state == ButtonState.Off)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return false;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (this.excuteCount <= 1)
		{
			return false;
		}
		--this.excuteCount;
		this.ChangeMaterial(this.beforeData.itemid);
		return true;
	}

	public void OnClickPlusButton(GameObject go)
	{
		// A click arrives on release: stopping coroutines ends any hold repeat, and isRepeated
		// skips the extra step when the hold already repeated.
		StopAllCoroutines();

		if (isRepeated)
			return;

		TryPlus();
	}

	public void OnPressPlusButton(GameObject go, bool state)
	{
		// Ignores a second press-down while a hold is active, so at most one repeat coroutine
		// runs.
		if (isPressButton == true && state == true)
		{
			return;
		}

		isPressButton = state;
		// Keeps the start time of an ongoing hold; only a release resets it.
		if (pressedTime == System.DateTime.MinValue)
		{
			pressedTime = System.DateTime.UtcNow;
		}

		if (isPressButton == true)
		{
			isRepeated = false;
			StartCoroutine(OnPlusButton());
		}
		else
		{
			// Release stops every coroutine on this component, including one started by the other
			// button.
			StopAllCoroutines();
			pressedTime = System.DateTime.MinValue;
		}
	}

	/// <summary>
	/// Waits firstButtonPressTime, then steps repeatedly and shortens the interval as the hold
	/// grows: phase 1 after 1 s, phase 2 after 3 s, phase 3 after 5 s.
	/// </summary>
	private IEnumerator OnPlusButton()
	{
		yield return new WaitForSeconds(firstButtonPressTime);
		// From here on, the release click must not add another step.
		isRepeated = true;

		if (TryPlus() == false)
		{
			yield break;
		}

		while (true)
		{
			if ((System.DateTime.UtcNow - pressedTime).TotalSeconds > 5)
			{
				accelPhase = 3;
			}
			else if ((System.DateTime.UtcNow - pressedTime).TotalSeconds > 3)
			{
				accelPhase = 2;
			}
			else if ((System.DateTime.UtcNow - pressedTime).TotalSeconds > 1)
			{
				accelPhase = 1;
			}

			yield return new WaitForSeconds(continuosButtonPressTime / accelPhase);
			if (TryPlus() == false)
			{
				yield break;
			}
		}
	}

	/// <summary>
	/// Same tap handling as the plus button, calling TryMinus.
	/// </summary>
	public void OnClickMinusButton(GameObject go)
	{
		StopAllCoroutines();

		if (isRepeated)
			return;

		TryMinus();
	}

	/// <summary>
	/// Shares isPressButton and pressedTime with the plus button, so a hold on one blocks a
	/// press-down on the other until release.
	/// </summary>
	public void OnPressMinusButton(GameObject go, bool state)
	{
		if (isPressButton == true && state == true)
		{
			return;
		}

		isPressButton = state;
		if (pressedTime == System.DateTime.MinValue)
		{
			pressedTime = System.DateTime.UtcNow;
		}

		if (isPressButton == true)
		{
			isRepeated = false;
			StartCoroutine(OnMinusButton());
		}
		else
		{
			StopAllCoroutines();
			pressedTime = System.DateTime.MinValue;
		}
	}

	/// <summary>
	/// Same timing as OnPlusButton, stopping once TryMinus fails at a count of 1.
	/// </summary>
	private IEnumerator OnMinusButton()
	{
		yield return new WaitForSeconds(firstButtonPressTime);
		isRepeated = true;

		if (TryMinus() == false)
		{
			yield break;
		}

		while (true)
		{
			if ((System.DateTime.UtcNow - pressedTime).TotalSeconds > 5)
			{
				accelPhase = 3;
			}
			else if ((System.DateTime.UtcNow - pressedTime).TotalSeconds > 3)
			{
				accelPhase = 2;
			}
			else if ((System.DateTime.UtcNow - pressedTime).TotalSeconds > 1)
			{
				accelPhase = 1;
			}

			yield return new WaitForSeconds(continuosButtonPressTime / accelPhase);
			if (TryMinus() == false)
			{
				yield break;
			}
		}
	}

	private void OnTipButtonPressed(GameObject go)
	{
		string tipString = StringTableManager.GetString(TipMessage.RebirthMaterial);
		AlarmManager.instance.AlarmTipMessage(tipString);
	}

	/// <summary>
	/// Handles only mix and dismantle completions. The result popup is filled before the count
	/// resets, because its amount is excuteCount times resultMetalCount.
	/// </summary>
	private void OnEquipInventory(EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID)
	{
		if ((invenEvent != EquipInventoryEventType.SmeltMaterialMix) && (invenEvent != EquipInventoryEventType.SmeltMaterialDismantle))
		{
			return;
		}

		// 1. Popup 확인창 닫기
		uiConfirmPopup.CloseWindow();

		// 2. 팝업 띄우기
		uiResultPopup.UpdateDisplay(afterData.itemid, excuteCount * exchangeData.resultMetalCount, invenEvent);

		excuteCount = 1;
		// Redraws for the new inventory and gold, with ChangeMaterial first so the grid uses the
		// fresh exchange row.
		ChangeMaterial(beforeData.itemid);

		UpdateMaterials(beforeData.itemid);
	}

	#endregion

	#endregion
}
