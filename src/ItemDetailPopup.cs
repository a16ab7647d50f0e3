/*
 * Shows one item's icon, name and description. UpdateDisplay looks up the item by id, builds the
 * icon on first use and reuses it, fills the labels, then opens the window. The close and OK
 * buttons both close it. Two InputController popup actions are pushed on enable and removed on
 * disable. While EquipmentDivert is open, enabling and disabling send OpenMessageBox and
 * CloseMessageBox equip-inventory events.
 */
using UnityEngine;

public class ItemDetailPopup : WindowGUI 
{
#region Unity Variables

    public delegate void OnDungeonSearchHandler();
    public event OnDungeonSearchHandler OnDungeonSearchEvent;

    [SerializeField]
    private GameObject iconParent = null;
    [SerializeField]
    private UILabel itemNameLabel = null;
    [SerializeField]
    private UILabel descriptionLabel = null;
    [SerializeField]
    private UIButton closeButton = null;
    [SerializeField]
    private UIButton OkButton = null;
    
#endregion

    

    /// <summary>
    /// Created on the first UpdateDisplay under iconParent and kept for every later call.
    /// </summary>
    private PortraitIconAsItem  itemIcon            = null;
    private Item                curItemData         = null;

    private int                 materialDungeonID   = -1;

    protected override void Awake()
    {
        if(OkButton != null)
        {
            OkButton.titleText = StringTableManager.GetString(UIText.OK);
        }
    }

    protected override void OnEnable()
    {
        if(GUIManager.instance != null && GUIManager.instance.IsOpen(WindowType.EquipmentDivert))
        {
            EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.OpenMessageBox, -1);
        }

        // OnClickOKButton is pushed first and OnClickClose last. OnDisable removes both.
        InputController.instance.PushPopup(this.OnClickOKButton, false);

        if(this.closeButton != null)
        {
            UIEventListener.Get(closeButton.gameObject).onClick += this.OnClickClose;
        }

        if(OkButton != null)
        {
            UIEventListener.Get(OkButton.gameObject).onClick += this.OnClickOKButton;
        }

        InputController.instance.PushPopup(this.OnClickClose, false);
    }

    protected override void OnDisable()
    {
        if(GUIManager.instance != null && GUIManager.instance.IsOpen(WindowType.EquipmentDivert))
        {
            EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.CloseMessageBox, -1);
        }

        if(InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(this.OnClickOKButton);
        }

        if(this.closeButton != null)
        {
            UIEventListener.Get(closeButton.gameObject).onClick -= this.OnClickClose;
        }

        if(OkButton != null)
        {
            UIEventListener.Get(OkButton.gameObject).onClick -= this.OnClickOKButton;
        }

        if(InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(this.OnClickClose);
        }
    }
    
    /// <summary>
    /// Order matters: CreateIcon must run before UpdateInfo, which calls into itemIcon. OpenWindow
    /// comes last so the window opens already filled. If GetItem yields null, the window still
    /// opens with a reset icon and empty labels.
    /// </summary>
    public void UpdateDisplay(int itemDataID)
    {
        this.curItemData = ItemManager.GetItem(itemDataID);
        
        this.CreateIcon();

        this.UpdateInfo();

        this.OpenWindow();
    }

    /**
    @brief	UI을 파괴하지 않고 재활용 할수 있ㅇ므로 
            기존 UI가 null일 경우만 생성 해준다.
    */
    private void CreateIcon()
    {
        if(itemIcon != null)
        {
            return;
        }


        // The prefab comes from the WidgetGUIPrefabs window, which GUIManager must provide.
        // UtilFunc.SetTransform receives the new icon, the parent and the prefab's transform, and
        // the local position is then forced to zero.
        WidgetGUIPrefabs widgetGUIPrefab    = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        PortraitIconAsItem itemIconPrefab   = widgetGUIPrefab.itemIconPrefab;

        this.itemIcon  = Instantiate(itemIconPrefab) as PortraitIconAsItem;
        UtilFunc.SetTransform(this.itemIcon.gameObject,
                              this.iconParent.transform,
                              itemIconPrefab.transform);
        this.itemIcon.transform.localPosition   = Vector3.zero;
    }

    private void UpdateInfo()
    {
        if(this.curItemData == null)
        {
            // The icon's parameterless UpdateDisplay is used for the no-item case.
            this.itemIcon.UpdateDisplay();
            this.descriptionLabel.text = string.Empty;
            this.itemNameLabel.text = string.Empty;
            return;
        }

        this.itemIcon.UpdateDisplay(this.curItemData, 1, false);
        this.itemNameLabel.text = this.curItemData.name;
        this.descriptionLabel.text = this.curItemData.desc;
    }
    
    private void OnClickClose(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        this.CloseWindow();
    }

    /// <summary>
    /// The OK and close handlers differ only in the sound they play.
    /// </summary>
    private void OnClickOKButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        this.CloseWindow();
    }
}
