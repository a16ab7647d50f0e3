/*
 * Runs the popup that transcends one base equipment piece using either a second equipment piece or
 * a transcend item as the material. UpdateDisplay sets the base, clears any material, creates the
 * icons once, and refreshes the stat labels, material slot, transcend item icons and OK state. The
 * two AddMaterial overloads make the material kinds mutually exclusive: each one clears the other.
 * OK opens a confirmation window, and its result sends the matching network request. Completion
 * comes back through EventGenerator: a CompleteTranscend inventory event plays the compose effect,
 * and the end-of-direct event releases input. Handlers are added in OnEnable and removed in
 * OnDisable, so every enable must be paired with a disable.
 */
using LitJson;
using UnityEngine;

public class EquipmentTranscendPopupGUI : WindowGUI
{
    #region const

    [SerializeField]
    private UIButton uiInfoButton;   
    [SerializeField]
    private GameObject uiBaseEquipIconParent;
    [SerializeField] 
    private GameObject uiMaterialEquipIconParent;
    [SerializeField]
    private SpriteOnOff uiCancelButton;
    [SerializeField]
    private SpriteOnOff uiOKButton;
    [SerializeField] 
    private UILabel uiItemDesc;
    [SerializeField]
    private GameObject uiItemIconParent;
    [SerializeField]
    private EquipmentTranscendInfoPopup uiTranscendInfoPopup;
    [SerializeField]
    private UILabel uiEquipBefoeStat;
    [SerializeField]
    private UILabel uiEquipAfterStat;
    [SerializeField]
    private UILabel uiEquipBefoeStatTitle;
    [SerializeField]
    private UILabel uiEquipAfterStatTitle;
    [SerializeField]
    private ItemDetailPopup uiItemDetailPopup;
    [SerializeField]
    private GameObject equipDetailParent;
    [SerializeField]
    private SpriteOnOff uiNextMaxEffect;
    [SerializeField]
    private UIButton uiTipButton;
    #endregion

    #region member variables

    /// <summary>
    /// 초월 대상 재료 data
    /// </summary>
    [HideInInspector]
    public InventoryEquipmentData baseEquipData;
    /// <summary>
    /// 초웰 재료 데이터
    /// </summary>
    private InventoryEquipmentData materialEquipData;
    /// <summary>
    /// 초월 재료 아템 데이터
    /// </summary>
    private InventoryItemData materialItemData;
    /// <summary>
    /// All icon fields stay null until CreateIcon instantiates them from the shared prefabs, and
    /// OnDestroy destroys them.
    /// </summary>
    private PortraitIconAsEquip baseEquipIcon;
    private PortraitIconAsEquip materialEquipIcon;
    private PortraitIconAsItem materialItemcon;
    /// <summary>
    /// Only x is used, as the 119-unit offset of the second transcend item icon from the first.
    /// </summary>
    private Vector2 itemIconGapPosition = new Vector2(119f, 0f);
    /// <summary>
    /// Slot 0 shows the item for the base equipment's grade and slot 1 shows the grade-0 item;
    /// UpdateTranscendItem chooses the slot from the grade.
    /// </summary>
    private PortraitIconAsItem[] trasncendItemIcons = new PortraitIconAsItem[2];
    #endregion

    #region accessor

    /// <summary>
    /// Both the material equipment icon and the material item icon are parented under this
    /// transform.
    /// </summary>
    public Transform uiMaterialParentTrans
    {
        get
        {
            return uiMaterialEquipIconParent.transform;
        }
    }

    public Transform uiEquipParentTrans
    {
        get
        {
            return uiBaseEquipIconParent.transform;
        }
    }

    #endregion

    #region protected method

    /// <summary>
    /// Both buttons start On here, but UpdateOKButton overwrites the OK state on every display or
    /// material change.
    /// </summary>
    protected override void Awake()
    {
        uiOKButton.SetLabel(StringTableManager.GetString(UIText.OK));
        uiCancelButton.SetLabel(StringTableManager.GetString(UIText.Cancel));
        uiItemDesc.text = StringTableManager.GetString(UIText.EquipTranscendItemDesc);
        uiEquipBefoeStatTitle.text = StringTableManager.GetString(UIText.EquipTranscendBeforeTitle);
        uiEquipAfterStatTitle.text = StringTableManager.GetString(UIText.EquipTranscendAfterTitle);
        uiCancelButton.state = ButtonState.On;
        uiOKButton.state = ButtonState.On;
    }

    protected override void OnEnable()
    {
        UIEventListener.Get(uiOKButton.gameObject).onClick += OnOkButtonsPressed;
        UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonsPressed;
        UIEventListener.Get(uiInfoButton.gameObject).onClick += OnInfoButtonsPressed;
        UIEventListener.Get(uiTipButton.gameObject).onClick += OnTipButtonPressed;
        EventGenerator.instance.OnEndComposeDirect += OnCompleteResultPopup;
        EventGenerator.instance.OnEquipInventory += OnEquipInventory;
    }

    /// <summary>
    /// Each removal is null-guarded because OnDisable can run during teardown, after the referenced
    /// objects or the EventGenerator singleton are already gone.
    /// </summary>
    protected override void OnDisable()
    {
        if (uiOKButton != null)
        {
            UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOkButtonsPressed;
        }

        if (uiCancelButton != null)
        {
            UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonsPressed;
        }

        if (uiInfoButton != null)
        {
            UIEventListener.Get(uiInfoButton.gameObject).onClick -= OnInfoButtonsPressed;
        }

        if (uiTipButton != null)
        {
            UIEventListener.Get(uiTipButton.gameObject).onClick -= OnTipButtonPressed;
        }

        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnEndComposeDirect -= OnCompleteResultPopup;
            EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
        }
    }

    #endregion

    #region public method

    protected override void Start()
    {

    }

    /// <summary>
    /// The icons are separate instances created by CreateIcon, so they are destroyed here
    /// explicitly.
    /// </summary>
    protected override void OnDestroy()
    {
        if (baseEquipIcon != null)
        {
            UtilFunc.Destroy(baseEquipIcon.gameObject);
        }

        if (materialEquipIcon != null)
        {
            UtilFunc.Destroy(materialEquipIcon.gameObject);
        }

        if (materialItemcon != null)
        {
            UtilFunc.Destroy(materialItemcon.gameObject);
        }

        for (int i = 0; i < trasncendItemIcons.Length; i++)
        {
            if (trasncendItemIcons[i] != null)
            {
                UtilFunc.Destroy(trasncendItemIcons[i].gameObject);
            }
        }
    }

    public override bool OpenWindow()
    {
        // Registers the cancel handler for the back input; CloseWindow removes it, so each open
        // must be matched by a close.
        InputController.instance.PushPopup(OnCancelButtonsPressed);
        return base.OpenWindow();
    }

    /// <summary>
    /// Also closes the side windows this popup opens (equipment info, item detail, transcend info)
    /// so none outlive it.
    /// </summary>
    public override bool CloseWindow()
    {
        if (GUIManager.instance != null)
        {
            GUIManager.instance.CloseWindow(WindowType.EquipmenInfoPopup);
        }

        if (uiItemDetailPopup != null)
        {
            uiItemDetailPopup.CloseWindow();
        }

        if (uiTranscendInfoPopup != null)
        {
            uiTranscendInfoPopup.CloseWindow();
        }

        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnCancelButtonsPressed);
        }

        return base.CloseWindow();
    }

    /// <summary>
    /// baseEquipData must be non-null here because UpdateTranscendItem reads baseEquipData.data;
    /// CreateIcon must run first since the updates below dereference the icons.
    /// </summary>
    public void UpdateDisplay(InventoryEquipmentData _baseEquipData)
    {
        baseEquipData = _baseEquipData;
        materialEquipData = null;
        materialItemData = null;
        CreateIcon();
        UpdateBaseEquipIcon();
        UpdateMaterialEquipIcon();
        UpdateTranscendItem();
        UpdateOKButton();
    }

    /// <summary>
    /// Passing null clears the material: the info window is closed, both material icons are hidden,
    /// and the OK button goes Off.
    /// </summary>
    public void AddMaterial(InventoryEquipmentData _materialEquipData)
    {
        materialEquipData = _materialEquipData;
        materialItemData = null;
        uiItemDetailPopup.CloseWindow();
        EquipmentInfoPopupGUI infoWindow = (EquipmentInfoPopupGUI)GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmenInfoPopup);
        if (infoWindow != null && materialEquipData != null)
        {
            // Places the shared equipment info window at equipDetailParent's local position so it
            // shows beside this popup.
            infoWindow.transform.localPosition = equipDetailParent.transform.localPosition;
            infoWindow.UpdateDisplay(materialEquipData);
            infoWindow.HideBackground(true);
        }
        else if (infoWindow != null)
        {
            infoWindow.CloseWindow();
        }

        UpdateMaterialEquipIcon();
        UpdateOKButton();
    }

    #endregion

    #region private method

    /// <summary>
    /// Item counterpart of AddMaterial: it closes the equipment info window and shows the item in
    /// uiItemDetailPopup instead.
    /// </summary>
    private void AddMaterial(InventoryItemData _materialItemData)
    {
        materialEquipData = null;
        materialItemData = _materialItemData;
        GUIManager.instance.CloseWindow(WindowType.EquipmenInfoPopup);
        uiItemDetailPopup.UpdateDisplay(materialItemData.dataId);
        UpdateMaterialEquipIcon();
        UpdateOKButton();
    }

    private void UpdateBaseEquipIcon()
    {
        // Without an icon or a base, the icon is only reset through its parameterless
        // UpdateDisplay, and the stat labels keep their old text.
        if (baseEquipIcon == null || baseEquipData == null)
        {
            if (baseEquipIcon != null)
            {
                baseEquipIcon.UpdateDisplay();
            }
            return;
        }

        baseEquipIcon.UpdateDisplay(baseEquipData);
        baseEquipIcon.gameObject.SetActive(true);
        uiEquipBefoeStat.text = EquipmentStringManager.EquipmentAllStatString(baseEquipData);
        // Already at max: the after column shows the max-grade message and the next-max marker is
        // hidden.
        if(baseEquipData.IsEnchantWithTrasncedMax())
        {
            uiEquipAfterStat.text = StringTableManager.GetString(ClientMessage.EquipmentTranscendMaxGrade);
            uiNextMaxEffect.state = ButtonState.None;
        }
        else
        {
            uiEquipAfterStat.text = EquipmentStringManager.EquipmentAllStatStringWithNextEnchant(baseEquipData);
            int maxTrasncend = TranscendTableManager.instance.GetTranscendMax((EquipType)baseEquipData.data.equipType, baseEquipData.data.secretegrade);
            // The next transcend is the final one when enchantCount + 1 equals the table max plus
            // 10. For example, with a max of 5 and an enchantCount of 14, 14 + 1 = 15 = 5 + 10, so
            // the marker turns On; at 13 it stays Off.
            if (maxTrasncend + 10 == baseEquipData.enchantCount + 1)
            {
                uiNextMaxEffect.state = ButtonState.On;
            }
            else
            {
                uiNextMaxEffect.state = ButtonState.Off;
            }
        }

    }

    /// <summary>
    /// At most one material icon is visible: the equipment icon takes priority, and with no
    /// material both are hidden.
    /// </summary>
    private void UpdateMaterialEquipIcon()
    {
        if (materialEquipData != null)
        {
            materialEquipIcon.UpdateDisplay(materialEquipData);
            materialEquipIcon.gameObject.SetActive(true);
            materialItemcon.gameObject.SetActive(false);
        }
        else if (materialItemData != null)
        {
            materialItemcon.UpdateDisplay(materialItemData, false);
            materialItemcon.gameObject.SetActive(true);
            materialEquipIcon.gameObject.SetActive(false);
        }
        else
        {
            materialEquipIcon.gameObject.SetActive(false);
            materialItemcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// OK is On only when a material is set and GameRule accepts it for the base; the equipment and
    /// item checks are separate GameRule methods.
    /// </summary>
    private void UpdateOKButton()
    {
        if (materialEquipData != null)
        {
            if (GameRule.CanEquipmentTranscendMaterial(baseEquipData, materialEquipData) == false)
            {
                uiOKButton.state = ButtonState.Off;
            }
            else
            {
                uiOKButton.state = ButtonState.On;
            }
        }
        else if (materialItemData != null)
        {
            if (GameRule.CanEquipmentTrasncendMaterial(baseEquipData, materialItemData) == false)
            {
                uiOKButton.state = ButtonState.Off;
            }
            else
            {
                uiOKButton.state = ButtonState.On;
            }
        }
        else
        {
            uiOKButton.state = ButtonState.Off;
        }

    }

    /// <summary>
    /// When equipGrade is 0, both calls write slot 1 and slot 0 is left as it was.
    /// </summary>
    private void UpdateTranscendItem()
    {
        //항상 irena레벨은 들어감.
        UpdateTranscendItem(0);
        UpdateTranscendItem((int)baseEquipData.data.equipGrade);
    }

    /// <summary>
    /// Looks up the transcend item ID for the grade and takes the owned count from the inventory,
    /// using 0 when none is held.
    /// </summary>
    private void UpdateTranscendItem(int grade)
    {
        int itemID = ItemManager.instance.GetTranscendItemID(grade);
        int count = 0;
        InventoryItemData item = InventoryItemManager.instance.GetItem(itemID);
        if (item != null)
        {
            count = item.count;
        }
        else
        {
            count = 0;
        }

        // Grade 0 maps to slot 1 and any other grade to slot 0, matching the layout created in
        // CreateIcon.
        int index = grade == 0 ? 1 : 0;
        if (item == null)
        {
            // The item is not in the inventory, so the icon is built from the item table entry
            // with an explicit count of 0.
            Item rawItem = ItemManager.GetItem(itemID);
            trasncendItemIcons[index].UpdateDisplay(rawItem, count, true);
        }
        else
        {
            trasncendItemIcons[index].UpdateDisplay(item, true); //아이템에 대한 수량이 인벤토리에 갯수가 저장되어 있으므로 그대로 넘겨주면 된다                
        }

        trasncendItemIcons[index].gameObject.SetActive(true);
        // A count of 0 shows the icon in its impossible state.
        trasncendItemIcons[index].UpdateDisplayAtImpossible(count == 0);
    }

    private void CreateIcon()
    {
        // baseEquipIcon acts as the created-once marker: every icon is built together on the first
        // UpdateDisplay, and later calls reuse them.
        if (baseEquipIcon != null)
        {
            return;
        }
        WidgetGUIPrefabs wdPrefabGui = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        PortraitIconAsEquip equipTemplate = wdPrefabGui.equipIconPrefab;
        baseEquipIcon = Instantiate(equipTemplate) as PortraitIconAsEquip;
        UtilFunc.SetTransform(baseEquipIcon.gameObject, uiBaseEquipIconParent.transform, equipTemplate.transform);
        baseEquipIcon.transform.localPosition = Vector3.zero;

        materialEquipIcon = Instantiate(equipTemplate) as PortraitIconAsEquip;
        UtilFunc.SetTransform(materialEquipIcon.gameObject, uiMaterialEquipIconParent.transform, equipTemplate.transform);
        materialEquipIcon.transform.localPosition = Vector3.zero;
        // Tapping the material equipment icon reopens its info window through
        // OnSelectMaterialIcon.
        materialEquipIcon.OnSelectPortraitEvent += OnSelectMaterialIcon;

        PortraitIconAsItem itemTemplate = wdPrefabGui.itemIconPrefab;
        materialItemcon = Instantiate(itemTemplate) as PortraitIconAsItem;
        UtilFunc.SetTransform(materialItemcon.gameObject, uiMaterialEquipIconParent.transform, itemTemplate.transform);
        // Scales the item icon by 1.25 in x and y so it fills the same slot as the equipment icon.
        materialItemcon.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
        materialItemcon.transform.localPosition = Vector3.zero;
        // The material item icon is not tappable, while both transcend item icons below keep their
        // colliders on so they can be selected.
        materialItemcon.BoxColliderOnOFF(false);

        trasncendItemIcons[0] = Instantiate(itemTemplate) as PortraitIconAsItem;
        UtilFunc.SetTransform(trasncendItemIcons[0].gameObject, uiItemIconParent.transform, itemTemplate.transform);
        trasncendItemIcons[0].transform.localPosition = Vector3.zero;
        trasncendItemIcons[0].OnSelectPortraitEvent += OnSelectTranscendItem;
        trasncendItemIcons[0].BoxColliderOnOFF(true);

        trasncendItemIcons[1] = Instantiate(itemTemplate) as PortraitIconAsItem;
        UtilFunc.SetTransform(trasncendItemIcons[1].gameObject, uiItemIconParent.transform, itemTemplate.transform);
        // Places the second transcend icon 119 units to the right of the first, which sits at the
        // parent's origin.
        Vector3 position = new Vector3(itemIconGapPosition.x, 0f);
        trasncendItemIcons[1].transform.localPosition = position;
        trasncendItemIcons[1].OnSelectPortraitEvent += OnSelectTranscendItem;
        trasncendItemIcons[1].BoxColliderOnOFF(true);
    }

    private void OnOkButtonsPressed(GameObject go)
    {
        uiItemDetailPopup.CloseWindow();
        // An Off OK button still receives taps; it plays the cancel sound and shows an alarm
        // instead of proceeding.
        if (uiOKButton.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipmentTranscendLegendAndSame);
            return;
        }
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Opens the shared confirmation window with whichever material is set; the actual request
        // is sent only from OnResultHanlder.
        EquipmentComposeCheckPopupGUI orw = GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmentDivertCheck) as EquipmentComposeCheckPopupGUI;
        if (materialEquipData != null)
        {
            orw.SetEquipMaterial(baseEquipData, materialEquipData, EquipComposeCheckLogicType.Transcend);
        }
        else if (materialItemData != null)
        {
            orw.SetItemMaterial(baseEquipData, materialItemData, EquipComposeCheckLogicType.Transcend);
        }
        orw.OnResultHanlder += OnResultHanlder;
    }

    /// <summary>
    /// Runs only on confirmation: an equipment material is sent by its instance ID, an item
    /// material by its data ID.
    /// </summary>
    private void OnResultHanlder(bool isOK)
    {
        if (isOK)
        {
            if (materialEquipData != null)
            {
                NetworkManager.instance.SendTranscendEquipmentByEquipment(baseEquipData.instanceId, materialEquipData.instanceId);
            }
            else if (materialItemData != null)
            {
                NetworkManager.instance.SendTranscendEquipmentByItem(baseEquipData.instanceId, materialItemData.dataId);
            }
        }
    }

    private void OnCancelButtonsPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        CloseWindow();
        // Notifies inventory listeners that the popup closed, with -1 standing in for the base's
        // instance ID.
        EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.CloseTranscendPopup, -1);
    }

    private void OnInfoButtonsPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        uiTranscendInfoPopup.OpenWindow();
    }

    /// <summary>
    /// Taps are ignored when the icon's curItem is not an InventoryItemData; otherwise the item
    /// becomes the material and listeners receive the base's instance ID.
    /// </summary>
    private void OnSelectTranscendItem(PortraitIconBase icon)
    {
        InventoryItemData item = icon.curItem as InventoryItemData;
        if (item != null)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
            AddMaterial(item);
            EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.ChoiceTranscendItem, baseEquipData.instanceId);
        }
    }

    private void OnEquipInventory(EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID)
    {
        // Only a completed transcend matters here; every other inventory event passes through
        // untouched.
        if (invenEvent != EquipInventoryEventType.CompleteTranscend)
            return;

        // Opens the input breaker to block input until OnCompleteResultPopup closes it after the
        // effect.
        GUIManager.instance.OpenWindow(WindowType.InputBreaker);
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        // Subscribes just before playing so OnEffectBeforeComplete fires once for this effect;
        // that handler unsubscribes itself.
        GUIManager.instance.composeDirectManager.OnComposeEffectBeforeDestroyEvent += OnEffectBeforeComplete;
        GUIManager.instance.composeDirectManager.PlayComposeEquipTransend(panel);
        // Hides the base and material icons during the effect; the base icon reappears in
        // OnEffectBeforeComplete.
        baseEquipIcon.gameObject.SetActive(false);
        materialEquipIcon.gameObject.SetActive(false);
        materialItemcon.gameObject.SetActive(false);
        // Fetches the equipment info window only to close it, so it does not overlay the effect.
        EquipmentInfoPopupGUI infoWindow = GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI;
        infoWindow.CloseWindow();
    }

    private void OnEffectBeforeComplete()
    {
        GUIManager.instance.composeDirectManager.OnComposeEffectBeforeDestroyEvent -= OnEffectBeforeComplete;
        // Plays the reward effect on the base slot, shows the icon again, and raises
        // OpenTranscendPopup with the base's instance ID.
        EffectManager.PlayUIEffect(EffectId.RewardIconEffectBig, uiBaseEquipIconParent, true, true);
        baseEquipIcon.gameObject.SetActive(true);
        EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.OpenTranscendPopup, baseEquipData.instanceId);

    }

    /// <summary>
    /// Only the equipment transcend direct is handled: it releases input, ends the compose, and
    /// warns when the base has reached max grade.
    /// </summary>
    private void OnCompleteResultPopup(ComposeTypes type)
    {
        if (type != ComposeTypes.EquipTranscend)
            return;

        GUIManager.instance.CloseWindow(WindowType.InputBreaker);
        GUIManager.instance.composeDirectManager.EndCompose();

        if (baseEquipData.IsEnchantWithTrasncedMax())
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipmentTranscendMaxGrade);           
        }
    }

    private void OnSelectMaterialIcon(PortraitIconBase icon)
    {
        // The info window is opened first and closed again if the tapped icon is not an equipment
        // icon; otherwise it shows the current material equipment.
        EquipmentInfoPopupGUI infoWindow = (EquipmentInfoPopupGUI)GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmenInfoPopup);
        PortraitIconAsEquip equipIcon = icon as PortraitIconAsEquip;
        if (equipIcon == null)
        {
            if (infoWindow != null)
            {
                infoWindow.CloseWindow();
            }

            return;
        }

        if (infoWindow != null && materialEquipData != null)
        {
            infoWindow.transform.localPosition = equipDetailParent.transform.localPosition;
            infoWindow.UpdateDisplay(materialEquipData);
            infoWindow.HideBackground(true);
        }
    }
    private void OnTipButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Shows the localized equipment transcend tip through the alarm manager.
        string message = StringTableManager.GetString(TipMessage.EquipmentTranscend);
        AlarmManager.instance.AlarmTipMessage(message);
    }

    #endregion

}
