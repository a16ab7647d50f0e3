/*
 * Shows a scrolling window of event gacha sets. InitDataTable stores the list and starts
 * UIScrollView2 with a fixed cell height, the row prefab and UpdateItemsAsDraggable as the
 * callback that fills each row. Each row is filled from its entry's setNo, has its rate-up display
 * turned off, and is recorded in displayItems. UpdateDisplay records an index that OnEnable
 * scrolls to the middle, and CloseWindow clears it. OpenWindow and CloseWindow add and remove the
 * back-key action.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopEquipPopupEventGUI : WindowGUI
{
    [SerializeField]
    private UIScrollView2 uiScrollParent;
    [SerializeField]
    private UIButton uiCloseButton;
    [SerializeField]
    private UILabel uiPopupTitle;
    [SerializeField]
    private UILabel uiPopupDesc;

    /// <summary>
    /// Zero means no scroll target. UpdateDisplay sets it and CloseWindow resets it.
    /// </summary>
    int equipmentSetCount;
    
    List<ShopEquipPopupRainbowListItemJP> displayItems = new List<ShopEquipPopupRainbowListItemJP>();

    List<SpecialGachaList> eventGachaList = new List<SpecialGachaList>();

    protected override void Awake()
    {
        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
        // SetEventString may replace this default title later.
        uiPopupTitle.text = StringTableManager.GetString(UIText.EquipmentEquipBonus);
    }

    protected override void OnEnable()
    {
        // When ResetPosition returns false, the rows are refreshed through UpdateItemCallback
        // instead.
        bool isReset = uiScrollParent.ResetPosition();
        if (isReset == false)
        {
            uiScrollParent.UpdateItemCallback();
        }

        // OnEnable reads this value, so UpdateDisplay must run before the window is enabled for
        // the scroll to happen.
        if (equipmentSetCount != 0)
            uiScrollParent.ScrollMoveMiddleAtIndex(equipmentSetCount);
    }

    protected override void OnDisable()
    {

    }

    protected override void Start()
    {
        
    }

    protected override void OnDestroy()
    {
        if (uiCloseButton != null)
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
    }

    public override bool OpenWindow()
    {
        InputController.instance.PushPopup(OnCloseButtonPressed, false);
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
        }

        equipmentSetCount = 0;

        return base.CloseWindow();
    }

    public void UpdateDisplay(int setEquipCount)
    {
        equipmentSetCount = setEquipCount;
    }

    public void InitDataTable(List<SpecialGachaList> eventList)
    {
        // The fill callback reads rows from this same list object, so later changes to it show on
        // the next refresh.
        eventGachaList = eventList;
        int listMax = eventList.Count;
        WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        BoxCollider equipmentListItemBox = widgetPrefabs.shopEquipPopupRainbowListItemJP.GetComponent<BoxCollider>();
        uiScrollParent.cellHeight = 146.8f;
        uiScrollParent.Init(listMax, UpdateItemsAsDraggable, widgetPrefabs.shopEquipPopupRainbowListItemJP.gameObject);
        uiScrollParent.UpdateItemCallback();
    }

    private void UpdateItemsAsDraggable(UIListItem item, int index)
    {
        ShopEquipPopupRainbowListItemJP listItem = item.Target.GetComponent<ShopEquipPopupRainbowListItemJP>();

        // Rows without the component, or with an index past the list end, are left unchanged.
        if (listItem == null)
        {
            return;
        }

        if (index >= eventGachaList.Count)
            return;

        listItem.SetEquipmentInfo(eventGachaList[index].setNo, uiScrollParent.gameObject);
        listItem.rateUpDisplay(false);
        listItem.gameObject.SetActive(true);

        // Rows are reused by the scroll view, so each row object is recorded once.
        if (!displayItems.Contains(listItem))
        {
            displayItems.Add(listItem);
        }
    }

    public void SetEventString(int title, int desc)
    {
        // Both arguments are string table values, not literal text.
        uiPopupTitle.text = StringTableManager.GetStringAtValue(title);
        uiPopupDesc.text = StringTableManager.GetStringAtValue(desc);
    }

    void OnCloseButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        
        CloseWindow();
    }
}
