/*
 * Confirmation popup that shows the equipment to be consumed and the equipment it turns into, then
 * reports OK or Cancel to subscribers of OnResultHanlder. Awake fills the fixed texts, OnEnable
 * hooks both buttons and registers Cancel as the popup back action, and SetDivertInfo builds one
 * icon per base item plus a result icon. Tapping any icon opens an info popup one panel depth
 * above this one. OnDisable clears the subscribers, unhooks every handler and destroys the built
 * icons, so SetDivertInfo has to be called again after each enable.
 */
using UnityEngine;

public class EquipmentJPDivertCheckPopupGUI : WindowGUI {
    [SerializeField]
    public UILabel titleLabel;
    [SerializeField]
    public UILabel explainLabel;
    [SerializeField]
    public UILabel checkLabel;
    [SerializeField]
    public UILabel meterialLabel;
    [SerializeField]
    public UILabel resultLabel;
    [SerializeField]
    public GameObject resultParents;
    [SerializeField]
    public GameObject[] iconParents = new GameObject[3];
    [SerializeField]
    public UIButton cancelButton;
    [SerializeField]
    public UIButton OKButton;
    /// <summary>
    /// Stays null until SetDivertInfo passes its checks. OnDisable relies on the null to skip icon
    /// cleanup.
    /// </summary>
    private PortraitIconAsEquip[] baseEquipIcon = null;
    private PortraitIconAsEquip resultEquipIcon = null;

    public delegate void DelegateResultHanlder(bool isOK);

    /// <summary>
    /// Raised with true from OK and false from Cancel, before the window closes.
    /// </summary>
    public event DelegateResultHanlder OnResultHanlder = null;

    protected override void Awake()
    {
		titleLabel.text = StringTableManager.GetString(ClientMessage.EquipDivertConfirmTitle);
        explainLabel.text = StringTableManager.GetString(UIText.EquipDivertExplain);
        checkLabel.text = StringTableManager.GetString(UIText.EquipDivertCheck);
        cancelButton.titleText = StringTableManager.GetString(UIText.Cancel);
        OKButton.titleText = StringTableManager.GetString(UIText.OK);
        meterialLabel.text = StringTableManager.GetString(UIText.EquipDivertMeterial);
		resultLabel.text = StringTableManager.GetString(UIText.EquipDivertResult);
    }

    protected override void OnEnable()
    {
        // Back input while this popup is open is routed to the same handler as the Cancel button.
        // OnDisable removes it again.
        InputController.instance.PushPopup(OnClickCancelButton, false);
        UIEventListener.Get(this.cancelButton.gameObject).onClick += OnClickCancelButton;
        UIEventListener.Get(this.OKButton.gameObject).onClick += OnClickOKButton;
    }

    protected override void OnDisable()
    {
        // Dropping the handlers here keeps a caller from one showing from receiving the result of
        // the next.
        this.OnResultHanlder = null;
        // The singleton and the buttons are null-checked because OnDisable can run during
        // teardown.
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnClickCancelButton);
        }
        if (this.cancelButton != null)
        {
            UIEventListener.Get(this.cancelButton.gameObject).onClick -= OnClickCancelButton;
        }
        if (this.OKButton != null)
        {
            UIEventListener.Get(this.OKButton.gameObject).onClick -= OnClickOKButton;
        }
        if (this.baseEquipIcon != null)
        {
            for (int i = 0; i < this.baseEquipIcon.Length; ++i)
            {
                if (this.baseEquipIcon[i] != null)
                {
                    this.baseEquipIcon[i].OnSelectPortraitEvent -= OnSelectBaseIcon;
                }
            }
            // Events are unhooked in a separate pass before any icon is destroyed.
            for (int i = 0; i < this.baseEquipIcon.Length; ++i)
            {
                UtilFunc.Destroy(this.baseEquipIcon[i].gameObject);
            }
        }
        if (this.resultEquipIcon != null)
        {
            this.resultEquipIcon.OnSelectPortraitEvent -= OnSelectResultIcon;
            UtilFunc.Destroy(this.resultEquipIcon.gameObject);
        }
    }

    protected override void Start()
    {
    }

    protected override void OnDestroy()
    {
    }

    public override bool OpenWindow()
    {
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        return base.CloseWindow();
    }

    public void SetDivertInfo(InventoryEquipmentData[] baseEquip, int resultEquipTableID)
    {
        EquipTable table = EquipTableManager.GetData(resultEquipTableID);
        JPDivertCost cost = JPDivertCostManager.instance.getCostInfo(table);
        // The number of base items must equal the divert cost of the target equipment, and none
        // may be null. On a mismatch nothing is built. For example, a cost of 3 with only 2 items
        // returns here and leaves the texts set in Awake.
        if (baseEquip.Length != cost.divertCost)
        {
            return;
        }
        for (int i = 0; i < cost.divertCost; ++i)
        {
            if (baseEquip[i] == null)
            {
                return;
            }
        }
        this.baseEquipIcon = new PortraitIconAsEquip[cost.divertCost];
        WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        // Base and result icons are all instantiated from the one shared equip icon prefab.
        PortraitIconAsEquip prefab = widget.equipIconPrefab;
        for (int i = 0; i < cost.divertCost; ++i)
        {
            this.baseEquipIcon[i] = Instantiate(prefab) as PortraitIconAsEquip;
            UtilFunc.SetTransform(this.baseEquipIcon[i].gameObject, this.iconParents[i].transform, prefab.transform);
            // After reparenting under its slot, the icon is moved to the slot's origin.
            this.baseEquipIcon[i].transform.localPosition = Vector3.zero;
            this.baseEquipIcon[i].UpdateDisplay(baseEquip[i]);
            this.baseEquipIcon[i].gameObject.SetActive(true);
            this.baseEquipIcon[i].OnSelectPortraitEvent += OnSelectBaseIcon;
        }

        // The result icon is built from table data rather than inventory data, because the result
        // item does not exist yet.
        this.resultEquipIcon = Instantiate(prefab) as PortraitIconAsEquip;
        UtilFunc.SetTransform(this.resultEquipIcon.gameObject, this.resultParents.transform, prefab.transform);
        this.resultEquipIcon.transform.localPosition = Vector3.zero;
        this.resultEquipIcon.UpdateDisplay(table);
        this.resultEquipIcon.gameObject.SetActive(true);
        this.resultEquipIcon.OnSelectPortraitEvent += OnSelectResultIcon;

        // Finds the lowest quality among the base items by comparing the integer values. For
        // example, qualities 3, 1 and 2 leave 1.
        EquipQuality baseMinQuality = (EquipQuality)baseEquip[0].data.quality;
        for(int i = 0;i < baseEquip.Length;++i)
        {
            if (baseEquip[i].data.quality < (int)baseMinQuality)
            {
                baseMinQuality = (EquipQuality)baseEquip[i].data.quality;
            }
        }

        string qualityName = StringTableManager.GetString(baseMinQuality);
        // Replaces the plain explanation from Awake with one formatted around that lowest
        // quality's display name, passed as the first format argument.
        this.explainLabel.text = string.Format(StringTableManager.GetString(UIText.EquipDivertExplain), qualityName);
    }

    private void OnSelectBaseIcon(PortraitIconBase icon)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        PortraitIconAsEquip e = (PortraitIconAsEquip)icon;
        // A base icon carries the actual inventory item, so the info popup shows that instance.
        InventoryEquipmentData d = e.equipInvenData;
        //情報Popup
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmenInfoPopup);
        EquipmentInfoPopupGUI gui = GUIManager.instance.GetWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI;

        // Only z is reset. The x and y placement of the info popup stays as it was.
        gui.transform.localPosition = new Vector3(gui.transform.localPosition.x, gui.transform.localPosition.y, 0f);
        gui.UpdateDisplay(d, false, false);
        // One depth above this popup keeps the info popup drawn on top of it.
        gui.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth + 1;
    }

    private void OnSelectResultIcon(PortraitIconBase icon)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        PortraitIconAsEquip e = (PortraitIconAsEquip)icon;
        // The result icon has no inventory item, so its info is looked up from the equip table
        // through the icon's data ID.
        int equipTableID = e.dataID;
        EquipTable d = EquipTableManager.GetData(equipTableID);
        //情報Popup
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmenInfoPopup);
        EquipmentInfoPopupGUI gui = GUIManager.instance.GetWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI;

        gui.transform.localPosition = new Vector3(gui.transform.localPosition.x, gui.transform.localPosition.y, 0f);
        gui.UpdateDisplay(d, false);
        gui.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth + 1;
    }

    private void OnClickCancelButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        // Subscribers run before CloseWindow is called.
        if (this.OnResultHanlder != null)
        {
            this.OnResultHanlder(false);
        }
        CloseWindow();
    }

    private void OnClickOKButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Passes true so subscribers know the divert was confirmed.
        if (this.OnResultHanlder != null)
        {
            this.OnResultHanlder(true);
        }
        CloseWindow();
    }
}
