/*
 * Asks the player to confirm a mix or dismantle of smelt material, and sends the request on OK.
 * UpdateDisplay drives the popup: it creates the two item icons once, looks up the exchange row
 * for the base item and compose type, and fills the icons, gold cost and counts through
 * ChangeMaterial. It then sets the title and description and opens the window. The repeat count is
 * read from the SmeltMaterialChange window's excuteCount at each step, so every number shown is
 * that count times a per-exchange amount. OpenWindow and CloseWindow push and remove the cancel
 * action on InputController's popup stack.
 */
using UnityEngine;

public class SmeltMaterialConfirmPopup : WindowGUI
{
	#region define
	[SerializeField]
	private GameObject			uiBeforeIconParent;

	[SerializeField]
	private GameObject			uiAfterIconParent;

	[SerializeField]
	private UILabel				uiDesc;

	[SerializeField]
	private SpriteOnOff			uiCostGold;

	[SerializeField]
	private UILabel				uiBeforeCount;

	[SerializeField]
	private UILabel				uiAfterCount;

	[SerializeField]
	private UIButton			uiCancelButton;

	[SerializeField]
	private UIButton			uiOKButton;
	
	[SerializeField]
	private UILabel				uiConsume;

	[SerializeField]
	private UILabel				uiGain;

	[SerializeField]
	private UILabel				uiTitle;
	
	/// <summary>
	/// The two icons are created once by CreateIcon, reused afterwards and destroyed in OnDestroy.
	/// </summary>
	private PortraitIconAsItem	beforeIcon = null;
	private Item				beforeData = null;

	private PortraitIconAsItem	afterIcon  = null;
	private Item				afterData  = null;

	/// <summary>
	/// Exchange row for the current base item and type; it supplies the base and result counts, the
	/// result item and the gold per run.
	/// </summary>
	private SmeltExchangeTable  exchangeData    = null;
	/// <summary>
	/// Inventory entry of the base item as found by ChangeMaterial; the OK handler reads its count.
	/// </summary>
	private InventoryItemData	invenItem		= null;

	private SmeltMaterialComposeType currentComposeType = SmeltMaterialComposeType.None;
	#endregion

	#region  mono
	protected override void Awake()
	{
		UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;
		UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;

		uiCancelButton.titleText			= StringTableManager.GetString(UIText.Cancel);
		uiOKButton.titleText				= StringTableManager.GetString(UIText.OK);

		if(uiConsume != null)
		{
			uiConsume.text = StringTableManager.GetString(UIText.SmeltConsumeCount);
		}

		if(uiGain != null)
		{
			uiGain.text = StringTableManager.GetString(UIText.SmeltGainCount);
		}
	}

	protected override void OnEnable()
	{
	}

	protected override void OnDisable()
	{
		// Once this is cleared, pressing OK without a new UpdateDisplay counts the stock as 0, so
		// the handler reports too few items unless the required amount is 0.
		this.invenItem = null;
	}

	protected override void Start(){}

	protected override void OnDestroy()
	{
		if(uiCancelButton != null)
		{
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;
		}

		if(uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;
		}

		// The icons are instances this popup made, so it destroys them along with itself.
		if(this.beforeIcon != null)
		{
			UtilFunc.Destroy(this.beforeIcon);
		}

		if(this.afterIcon != null)
		{
			UtilFunc.Destroy(this.afterIcon);
		}
	}

	public override bool OpenWindow()
	{
		// Registers the cancel handler as the popup's back action before opening; CloseWindow
		// removes a delegate built from the same method, and delegates match by target and method.
		InputController.instance.PushPopup(new UIEventListener.VoidDelegate(OnCancelButtonPressed), false);
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		// Removal is skipped when InputController.instance is null.
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(new UIEventListener.VoidDelegate(OnCancelButtonPressed));
		}

		return base.CloseWindow();
	}
	#endregion

	#region public method
	public void UpdateDisplay(int baseItemID, SmeltMaterialComposeType type)
	{
		// The icons must exist before ChangeMaterial updates them, so creation comes first.
		CreateIcon();
		this.currentComposeType = type;
		this.exchangeData       = SmeltExchangeTableManager.GetItem(baseItemID, this.currentComposeType);
		this.beforeData         = ItemManager.GetItem(baseItemID);
		// The after item is the exchange row's result, not chosen by the caller.
		this.afterData  		= ItemManager.GetItem(this.exchangeData.resultMetal);
		this.ChangeMaterial(baseItemID);

		SmeltMaterialType beforeSmeltType = GameRule.instance.GetSmeltType(this.beforeData.itemid);
		SmeltMaterialType afterSmeltType  = GameRule.instance.GetSmeltType(this.afterData.itemid);

		if(type == SmeltMaterialComposeType.SmeltMaterialMix)
		{
			this.uiTitle.text = StringTableManager.GetString(UIText.SmeltMaterialMix);
		}
		else
		{
			this.uiTitle.text = StringTableManager.GetString(UIText.SmeltMaterialDismantle);
		}

		SmeltMaterialChangeMenu parent = GUIManager.instance.GetWindow(WindowType.SmeltMaterialChange) as SmeltMaterialChangeMenu; 
		// With excuteCount 3, baseMetalCount 10 and resultMetalCount 2, the text receives 30, 6
		// and 3 itself.
		int excuteCount = parent.excuteCount;
		
		if(type == SmeltMaterialComposeType.SmeltMaterialMix)
		{
			this.uiDesc.text = string.Format(StringTableManager.GetString(UIText.SmeltMaterialMixDesc),
			                                 StringTableManager.GetString(beforeSmeltType),
			                                 excuteCount * exchangeData.baseMetalCount,
			                                 StringTableManager.GetString(afterSmeltType),
			                                 excuteCount * exchangeData.resultMetalCount,
			                                 excuteCount);
		}
		else
		{
			this.uiDesc.text = string.Format(StringTableManager.GetString(UIText.SmeltMaterialDismantleDesc),
			                                 StringTableManager.GetString(beforeSmeltType),
			                                 excuteCount * exchangeData.baseMetalCount,
			                                 StringTableManager.GetString(afterSmeltType),
			                                 excuteCount * exchangeData.resultMetalCount,
			                                 excuteCount);
		}

		// Opening comes last, so the window shows only after every label is filled.
		OpenWindow();
	}
	#endregion

	#region private method
	private void CreateIcon()
	{
		WidgetGUIPrefabs widget = (GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs);
		
		PortraitIconAsItem orgIcon = widget.itemIconPrefab;
		
		// Created only on the first call; later calls reuse the icons.
		if(this.beforeIcon == null)
		{
			this.beforeIcon			                = Object.Instantiate(orgIcon) as PortraitIconAsItem;
			UtilFunc.SetTransform(this.beforeIcon.gameObject, this.uiBeforeIconParent.transform, orgIcon.transform);
			// Placed at the parent's origin after SetTransform attaches it.
			this.beforeIcon.transform.localPosition = Vector3.zero;
		}
		
		if(this.afterIcon == null)
		{
			this.afterIcon			                = Object.Instantiate(orgIcon) as PortraitIconAsItem;
			UtilFunc.SetTransform(this.afterIcon.gameObject, this.uiAfterIconParent.transform, orgIcon.transform);
			this.afterIcon.transform.localPosition = Vector3.zero;
		}
	}

	private void ChangeMaterial(int baseSmeltID)
	{
		this.beforeIcon.UpdateDisplay(this.beforeData, (int)this.exchangeData.baseMetalCount, false);
		this.afterIcon.UpdateDisplay (this.afterData, (int)this.exchangeData.resultMetalCount, false);

		SmeltMaterialChangeMenu parent = GUIManager.instance.GetWindow(WindowType.SmeltMaterialChange) as SmeltMaterialChangeMenu;
		int excuteCount = parent.excuteCount;

		// The gold cost is per-run gold times the count; 500 gold and 3 runs shows 1500.
		string str = string.Format(StringTableManager.GetString(UIText.StatInteger), (excuteCount * this.exchangeData.gold));
		this.uiCostGold.SetLabel(str);

		// The gold marker is On when the player can pay and Off otherwise; with 1200 gold and a
		// cost of 1500 it is Off.
		bool isOk = LordUserManager.instance.lordUser.gold >= excuteCount * this.exchangeData.gold;
		if(isOk)
		{
			this.uiCostGold.state = ButtonState.On;
		}
		else
		{
			this.uiCostGold.state = ButtonState.Off;
		}

		this.invenItem = InventoryItemManager.instance.GetItem(baseSmeltID);
		int count = invenItem == null ? 0 : invenItem.count;

		// True when the stock is below the total needed; 25 held against 3*10=30 needed shows the
		// amount wrapped in a red colour tag.
		bool isCountOk = count < excuteCount * this.exchangeData.baseMetalCount;
		str = string.Format(StringTableManager.GetString(UIText.StatInteger), (excuteCount * this.exchangeData.baseMetalCount));
		str = string.Format(StringTableManager.GetString(UIText.ItemCount), str);

		if(isCountOk)
		{
			this.uiBeforeCount.text = string.Format("[ff0000]{0}[-]", str);
		}
		else
		{
			this.uiBeforeCount.text = str;
		}

		str = string.Format(StringTableManager.GetString(UIText.StatInteger), (excuteCount * this.exchangeData.resultMetalCount));
		this.uiAfterCount.text = string.Format(StringTableManager.GetString(UIText.ItemCount), str);
	}
	#endregion

	#region event listner
	private void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}

	private void OnOKButtonPressed(GameObject go)
	{
		// The shared rule check comes first; when it fails the handler returns without sound or
		// request.
		if(GameRule.CanSemltMaterialCompose(this.beforeData.itemid, this.currentComposeType, true) == false)
		{
			return;
		}

		SmeltMaterialChangeMenu parent = GUIManager.instance.GetWindow(WindowType.SmeltMaterialChange) as SmeltMaterialChangeMenu;
		int excuteCount = parent.excuteCount;
		// Uses the entry found by ChangeMaterial; null counts as 0.
		int count       = invenItem == null ? 0 : invenItem.count;

		// Uses the same thresholds as the display: first too few base items, then too little gold,
		// each reported by an alarm before any request.
		if(count < excuteCount * this.exchangeData.baseMetalCount)
		{
			AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_NOT_ENOUGH_ITEM_COUNT);
			return;
		}

		if(excuteCount * this.exchangeData.gold > LordUserManager.instance.lordUser.gold)
		{
			AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_NOT_ENOUGH_GOLD);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The sound plays only after all checks pass; the server receives the base item, compose
		// type and run count.
		NetworkManager.instance.SendSmeltMaterialCompose(this.beforeData.itemid, this.currentComposeType, excuteCount);
	}
	#endregion
}
