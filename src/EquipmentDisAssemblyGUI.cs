/*
 * Drives the equipment disassembly window. It keeps a list of selected inventory equipment ids and
 * mirrors each selection into the companion alchemy-expect window, then sends the whole list to
 * the server. The start button's On/Off state serves as the "something is selected" flag. When the
 * DisAssembly inventory event arrives, icons are laid out from the shared result container and the
 * expect window's effect starts. EndAssemblyDirection then opens one of two result popups, and
 * closing either popup resets the window and raises the cancel event. An input breaker window
 * stays open from the server result until a popup is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentDisAssemblyGUI : WindowGUI
{
	public delegate void OnDisAssemblySelectCanceltHandler();
	/// <summary>
	/// Raised when the close button discards a non-empty selection and again after a result popup
	/// closes, so listeners can treat it as "the selection is now empty".
	/// </summary>
	public event OnDisAssemblySelectCanceltHandler OnDisAssemblySelectCanceltEvent;

	[SerializeField] private SpriteOnOff						uiStartDisAmssembly;
	[SerializeField] private SpriteOnOff						uiStartBlockDisAmssembly;
	[SerializeField] private SpriteOnOff						uiCloseButton;	
	[SerializeField] private GameObject							uiRewardParent;
	[SerializeField] private GameObject							uiMaterialIconParent;
	[SerializeField] private GameObject							uiDirectParent;
	[SerializeField] private ScoreBallEmitter[]					uiMaterialScoreBalls;
	[SerializeField] private EquipmentDisAssemblyRewardResultPopup	uiRewardResultPoup;
	[SerializeField] private EquipmentDisAssemblyRewardResultPopup	uiRewardResultPoupWithEquipments;
	[SerializeField] private EquipmentDisassembleBlockCheckPopup	uiDisassembleBlockCheckPopup;
	[SerializeField] private UIButton			uiTipButton;
	[SerializeField] private UILabel			uiTitle;
	[SerializeField] private UILabel			uiDesc;

	/// <summary>
	/// Must be set before the window is enabled, because OnEnable passes it to the expect window
	/// and DoDisAssembly uses it to pick the alchemy item and set counts.
	/// </summary>
	private int _currentShowGrade;
	public int	currentShowGrade	{ get { return _currentShowGrade; }		set { _currentShowGrade = value; } }

	/// <summary>
	/// Instance ids in the order they were selected, with no duplicates thanks to the Contains
	/// check in AddSelectEquipment; sent to the server as-is.
	/// </summary>
	private List<long>				selectedEquipments = new List<long>();
	/// <summary>
	/// Pool of icon instances that CreateMaterialEquipIcon only grows; ClearUpdate hides them and
	/// OnDestroy destroys them.
	/// </summary>
	private List<PortraitIconAsEquip>	materialEquips = new List<PortraitIconAsEquip>();

	/// <summary>
	/// Used only for the fallback icon position in OnEquipInventory: (132*2, -132*6) = (264, -792).
	/// </summary>
	private Vector3 gapPosition = new Vector3(132f, 132f);

	/// <summary>
	/// These popup subscriptions are removed in OnDestroy rather than OnDisable, so they survive
	/// disable/enable cycles of this window.
	/// </summary>
	protected override void Awake()
	{
        uiStartDisAmssembly.SetLabel(StringTableManager.GetString(UIText.EquipDoDissemble));
        uiCloseButton.SetLabel(StringTableManager.GetString(UIText.Cancel));
        uiStartBlockDisAmssembly.SetLabel(StringTableManager.GetString(UIText.BlockDisassembleTitle));
		uiRewardResultPoup.OnCloseEvent += OnCloseResultPopup;
       	uiRewardResultPoupWithEquipments.OnCloseEvent += OnCloseResultPopup;

        uiTitle.text = StringTableManager.GetString(UIText.EquipDisassembleButtonTitle);
        uiDesc.text = StringTableManager.GetString(UIText.EquipDisassembleDesc);
    }

	protected override void OnEnable()
	{
        // The expect window opens with this one and OnDisable closes it, tying their lifetimes;
        // later methods fetch it with GetWindow and use it without a null check.
        EquipmentAlchemyExpectGUI expectGUI = GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmentAlchemyExpect) as EquipmentAlchemyExpectGUI;
        expectGUI.SetDefaultInfo(currentShowGrade);

        UIEventListener.Get(uiStartDisAmssembly.gameObject).onClick += OnDisAssemblyButtonPressed;
		UIEventListener.Get(uiStartBlockDisAmssembly.gameObject).onClick += OnBlockDisAssemblyButtonPressed;
        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
		UIEventListener.Get(uiTipButton.gameObject).onClick += OnTipButtonPressed;
		// The disassembly result reaches this window only through this inventory event; see
		// OnEquipInventory.
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;
	}

	/// <summary>
	/// The null checks let this run during teardown, when the manager singletons or the serialized
	/// buttons may already be destroyed.
	/// </summary>
	protected override void OnDisable()
	{
		if (GUIManager.instance != null)
            GUIManager.instance.CloseWindow(WindowType.EquipmentAlchemyExpect);

		if (uiStartDisAmssembly != null)
            UIEventListener.Get(uiStartDisAmssembly.gameObject).onClick	-= OnDisAssemblyButtonPressed;

		if (uiStartBlockDisAmssembly != null)
            UIEventListener.Get(uiStartBlockDisAmssembly.gameObject).onClick -= OnBlockDisAssemblyButtonPressed;

		if (uiCloseButton != null)
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;

		if (uiTipButton != null)
            UIEventListener.Get(uiTipButton.gameObject).onClick -= OnTipButtonPressed;

		if (EventGenerator.instance != null)
			EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
	}

	protected override void Start ()
	{
	}

	protected override void OnDestroy()
	{
		if (uiRewardResultPoup != null)
			uiRewardResultPoup.OnCloseEvent -= OnCloseResultPopup;

		if (uiRewardResultPoupWithEquipments != null)
          	uiRewardResultPoupWithEquipments.OnCloseEvent -= OnCloseResultPopup;

		for (int i=0; i<materialEquips.Count; i++)
		{
			if (materialEquips[i] != null)
				UtilFunc.Destroy(materialEquips[i].gameObject);
		}
	}

	public override bool OpenWindow()
	{
        LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        lordInfoGUI.InitAsMenu(MenuType.EquipmentDisAssemble);

        // Routes the back key to the same two-stage close as the close button; CloseWindow removes
        // this handler again.
        InputController.instance.PushPopup(OnCloseButtonPressed);
        ClearUpdate();
		return base.OpenWindow();
	}

	public override  bool CloseWindow()
	{
		if (InputController.instance != null)
					InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);

        ClearReward();
        return base.CloseWindow();
	}

	/// <summary>
	/// Restores the empty-selection state: start Off, close and block buttons On, and pooled icons
	/// hidden but kept for reuse. The expect window is not told to unselect anything here.
	/// </summary>
	public void ClearUpdate()
	{
		ClearReward();
		selectedEquipments.Clear();
        uiStartDisAmssembly.state = ButtonState.Off;
		uiCloseButton.state = ButtonState.On;
        uiStartBlockDisAmssembly.state = ButtonState.On;

      	uiMaterialIconParent.transform.parent.gameObject.SetActive(false);
		for (int i=0; i<materialEquips.Count; i++)
		{
			 materialEquips[i].gameObject.SetActive(false);
		}
       
	}

	/// <summary>
	/// Ignores ids that are already selected. If the expect window rejects the id,
	/// CancelAlchemyEquip is broadcast so other views can drop their selection mark, and the id is
	/// not stored.
	/// </summary>
	public void AddSelectEquipment(long id)
	{
		if (selectedEquipments.Contains(id))
			return;

        EquipmentAlchemyExpectGUI expectGUI = GUIManager.instance.GetWindow(WindowType.EquipmentAlchemyExpect) as EquipmentAlchemyExpectGUI;
        if (expectGUI.SelectAlchemyEquipMeterial(id) == false)
        {
            EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.CancelAlchemyEquip, id);
            return;
        }

        selectedEquipments.Add(id);
        uiStartDisAmssembly.state = ButtonState.On;
    }

	/// <summary>
	/// The id is forwarded to the expect window even if it was not in the list. The start button
	/// turns Off only once the list is empty.
	/// </summary>
	public void RemoveSelectEquipment(long id)
	{
		selectedEquipments.Remove(id);

        if (selectedEquipments.Count == 0)
		{
            uiStartDisAmssembly.state = ButtonState.Off;
		}

        EquipmentAlchemyExpectGUI expectGUI = GUIManager.instance.GetWindow(WindowType.EquipmentAlchemyExpect) as EquipmentAlchemyExpectGUI;
        expectGUI.UnselectAlchemyEquipMeterial(id);
    }

	void ClearReward()
	{
	}

	/// <summary>
	/// Grows the pool to at least max icons and never shrinks it; for example, with 3 pooled and
	/// max 5 it creates indices 3 and 4, parented under uiMaterialIconParent and inactive.
	/// </summary>
	void CreateMaterialEquipIcon(int max)
	{
		if (materialEquips.Count > max)
			return;

        WidgetGUIPrefabs widgetPoolGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        PortraitIconAsEquip prefab = widgetPoolGUI.equipIconPrefab;
 
		for (int i=materialEquips.Count;i<max; i++)
		{
			PortraitIconAsEquip smeltMaterial = GameObject.Instantiate(prefab) as PortraitIconAsEquip;

			UtilFunc.SetTransform(smeltMaterial.gameObject, uiMaterialIconParent.transform, prefab.transform);
			smeltMaterial.gameObject.SetActive(false);

			materialEquips.Add(smeltMaterial);
		}
	}

	/// <summary>
	/// Works in two stages: a press with a selection only clears it and notifies listeners and the
	/// expect window, and a press with nothing selected closes through LordInfoGUI. The back key
	/// reaches this method too.
	/// </summary>
	void OnCloseButtonPressed(GameObject go)
	{
		
        if (selectedEquipments.Count > 0)
        {
            selectedEquipments.Clear();
            uiStartDisAmssembly.state = ButtonState.Off;

            if (OnDisAssemblySelectCanceltEvent != null)
                OnDisAssemblySelectCanceltEvent();

            EquipmentAlchemyExpectGUI expectGUI = GUIManager.instance.GetWindow(WindowType.EquipmentAlchemyExpect) as EquipmentAlchemyExpectGUI;
            expectGUI.OnDisAssemblySelectCancel();
        }
        else
        {
            LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
            lordInfoGUI.OnCloseButtonPressed(go);
        }
	}

	/// <summary>
	/// Closes the equipment menu popup and shows the block-disassemble check popup; the current
	/// selection is left unchanged.
	/// </summary>
	void OnBlockDisAssemblyButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        EquipmentMenuGUI equipmentMenuGUI = GUIManager.instance.GetWindow<EquipmentMenuGUI>(WindowType.EquipmentMenu);
        equipmentMenuGUI.ClosePopupWindow();

        if (uiDisassembleBlockCheckPopup != null)
        {
            uiDisassembleBlockCheckPopup.gameObject.SetActive(true);
        }
      
    }
    
    /// <summary>
    /// Iterates a copy because RemoveSelectEquipment removes from selectedEquipments, and changing
    /// a List during foreach throws InvalidOperationException.
    /// </summary>
    public void ResetSelectedItem()
    {
        long[] copyArray = new long[selectedEquipments.Count];
        selectedEquipments.CopyTo(copyArray);

        foreach (long instanceID in copyArray)
        {
            RemoveSelectEquipment(instanceID);
        }

    }

	void OnDisAssemblyButtonPressed(GameObject go)
	{
		// Off means nothing is selected, so the player gets a message instead of a request.
		if (uiStartDisAmssembly.state == ButtonState.Off)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.NeedDisAssemblyMaterial);
			return;
		}

		InventoryEquipmentData equip = null;
		bool isMoreHaveHigherQuality = false;
		// Stops at the first Unique or Legend item or set item, since one is enough to require
		// confirmation; for [normal, legend, normal] it stops at index 1.
		for (int i=0; i<selectedEquipments.Count; i++)
		{
			equip = InventoryEquipmentManager.instance.GetItem(selectedEquipments[i]);

			EquipQuality quality = (EquipQuality)equip.data.quality;
			if ( quality == EquipQuality.Unique ||
			     quality == EquipQuality.Legend )
			{
				isMoreHaveHigherQuality = true;
				break;
			}
			else if (equip.isSetEquip())
			{
				isMoreHaveHigherQuality = true;
				break;
			}
		}

		if (isMoreHaveHigherQuality)
		{
            MessageBoxData messageBoxData  			= new MessageBoxData();
        	messageBoxData.messageText 				= StringTableManager.GetString(ClientMessage.ConfirmDIsAssembly);
			messageBoxData.warningMessage			= StringTableManager.GetString(ClientMessage.ConfirmDisAssemblyMaterialHigherQuality);
			messageBoxData.messageBoxButtonType		= MessageBoxShowType.OK_CANCEL;
			// The request goes out only if the player picks OK; see OnCofirmDisAssembly.
			messageBoxData.OnResultHandler			+= OnCofirmDisAssembly;

			MessageBoxManager.instance.RequestOpen(ref messageBoxData);

		}
		else
		{
			DoDisAssembly();
		}
	}

	void OnCofirmDisAssembly(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResult.ResultType.OK)
			return;

		DoDisAssembly();
	}

    /// <summary>
    /// Stores the grade and the "before" alchemy point and set counts in the shared result before
    /// sending, so the result views can compare them with later values. The selection is not
    /// cleared here; ClearUpdate does that after the result popup closes.
    /// </summary>
    public void DoDisAssembly()
    {
        EquipmentDisAssemblyResult result = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;

        AlchemyTable alchemyTable = AlchemyTableManager.GetDataWithValue(0, currentShowGrade);
        int itemID = ItemManager.instance.GetAlchemyItemID(currentShowGrade);

        result.equipGrade = currentShowGrade;
        result.beforAlchemyPoint = InventoryItemManager.instance.GetItemCount(itemID);
        result.beforAlchemyCount = LordUserManager.instance.lordUser.GetAlcemySetCount(currentShowGrade);

        EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.InitAlchemy, -1L);
        NetworkManager.instance.SendDisAssemblyEquipment(selectedEquipments);
    }

	void OnEquipInventory(EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID)
	{
		if (invenEvent != EquipInventoryEventType.DisAssembly)
			return;

		// Blocks input while icons and effects play; EndAssemblyDirection closes it.
		GUIManager.instance.OpenWindow(WindowType.InputBreaker);

      	// Both buttons go Off so the player cannot start another request or cancel during the
      	// direction.
      	uiStartDisAmssembly.state = ButtonState.Off;
		uiCloseButton.state	= ButtonState.Off;

		EquipmentDisAssemblyResult result = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;

		CreateMaterialEquipIcon(result.disassembles.Count);

		Vector3 defaultPosition = Vector3.zero;
		for (int i=0; i<result.disassembles.Count; i++)
		{
			DisassemblyRewardResult item = result.disassembles[i];
			// When the inventory x is invalid, only x and y are set to the fallback (264, -792),
			// so z keeps the previous item's value, or 0 for the first item.
			if (Global.IsInvalidValue(item.position_inventory.x))
			{
				defaultPosition.x = gapPosition.x* 2f;
				defaultPosition.y = -1f * gapPosition.y * 6f;
			}
			else
			{
				defaultPosition = item.position_inventory;
			}
			PortraitIconAsEquip equip = materialEquips[i];
			equip.transform.localPosition = defaultPosition;
			equip.gameObject.SetActive(true);
		}

        // A second pass over the same indices fills in each icon's equipment, grade with enchant
        // count, and quality with transcend flag.
        for (int i = 0; i < result.disassembles.Count; i++)
        {
            DisassemblyRewardResult disassemblyResult = result.disassembles[i];
            SmeltMaterialType smeltType = GameRule.instance.GetSmeltType(disassemblyResult.smelt_item_id);
            OptionChangeStoneType stoneType = GameRule.instance.GetOptionChangeStoneType(disassemblyResult.convert_item_id);
            PortraitIconAsEquip equip = materialEquips[i];

            EquipTable equipData = EquipTableManager.GetData(disassemblyResult.equip_id);
            equip.UpdateDisplay(equipData);
            equip.UpdateDisplayAtGradeWithEnchant(equipData.equipGrade, disassemblyResult.equip_enchant_count);
            equip.UpdateDisplayAtQuality((EquipQuality)equipData.quality, disassemblyResult.isTranscend);

        }

        StartAssemblyDirection();
    }

    public void StartAssemblyDirection()
    {
        EquipmentAlchemyExpectGUI expectGUI = GUIManager.instance.GetWindow(WindowType.EquipmentAlchemyExpect) as EquipmentAlchemyExpectGUI;
        expectGUI.StartNewAlchemyEffect();
    }

    /// <summary>
    /// Picks the popup by whether the result carries equipment instances, then closes the input
    /// breaker opened in OnEquipInventory.
    /// </summary>
    public void EndAssemblyDirection()
    {
        EquipmentDisAssemblyResult result = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;

        if (result.equipInstanceList.Count > 0)
        {
            uiRewardResultPoupWithEquipments.OpenWindow();
            uiRewardResultPoupWithEquipments.UpdateDisplay();
        }
        else
        {
            uiRewardResultPoup.OpenWindow();
            uiRewardResultPoup.UpdateDisplay();
        }

        GUIManager.instance.CloseWindow(WindowType.InputBreaker);
    }

    /// <summary>
    /// After 1.5 seconds it refreshes the plain popup if that one reports isOpened, otherwise the
    /// equipment popup, and then closes the input breaker.
    /// </summary>
    private IEnumerator OpenResultPopup()
	{
		yield return new WaitForSeconds(1.5f);

		if (uiRewardResultPoup.isOpened == true)
		{
			uiRewardResultPoup.UpdateDisplay();
		}
		else
		{
            uiRewardResultPoupWithEquipments.UpdateDisplay();
		}

		GUIManager.instance.CloseWindow(WindowType.InputBreaker);

	}

	void OnCloseResultPopup()
	{
		EndDisAssembly();
	}

	/// <summary>
	/// Runs after either result popup closes: it resets the window to an empty selection and
	/// notifies cancel listeners.
	/// </summary>
	void EndDisAssembly()
	{
		ClearUpdate();

		if (OnDisAssemblySelectCanceltEvent != null)
			OnDisAssemblySelectCanceltEvent();
	}

    void OnTipButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        string EquipmentDisAssemblyMessage = StringTableManager.GetString(TipMessage.EquipmentDisAssembly);

        AlarmManager.instance.AlarmTipMessage(EquipmentDisAssemblyMessage);
    }

    public GameObject	disassembleButtonGo	{ get { return uiStartDisAmssembly.gameObject; } }
	/// <summary>
	/// Returns null unless the plain result popup is open; the popup with equipment is never
	/// returned.
	/// </summary>
	public GameObject	popUpOkGo	{ get { return uiRewardResultPoup.isOpened == true ? uiRewardResultPoup.uiButtonOkGo : null; } }
}
