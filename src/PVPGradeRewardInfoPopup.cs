/*
 * Lists every PvP grade guide in a recycled scroll view, one PVPGradeRewardListItem per row. The
 * close button is subscribed in Awake and unsubscribed in OnDestroy, so the subscription lasts
 * through repeated opens. OpenWindow registers the close handler with InputController and then
 * builds the list. CloseWindow removes that registration and sends a Destory event for this popup
 * type.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPGradeRewardInfoPopup : WindowGUI
{
    [SerializeField]
    UILabel uiPopupTitle;
    [SerializeField]
    UIScrollView2 uiListParent;
    [SerializeField]
    UIButton uiCloseButton;

    /// <summary>
    /// Row count, taken from the grade guide table length in UpdateDisplay before the scroll view
    /// is initialized.
    /// </summary>
    int currentDataMaxCount = 0;
    /// <summary>
    /// Every row component the scroll view has handed to the callback, each added once.
    /// </summary>
    List<PVPGradeRewardListItem> elements = new List<PVPGradeRewardListItem>();

    protected override void Awake()
    {
        uiPopupTitle.text = StringTableManager.GetString(UIText.PVPGradeInformation);
        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
    }

    protected override void OnEnable()
    {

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
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
        }
    }

    public override bool OpenWindow()
    {
        // The same close handler is registered as the input controller's popup action and removed
        // in CloseWindow, so both routes close the popup the same way.
        InputController.instance.PushPopup(OnCloseButtonPressed, false);

        bool returnValue = base.OpenWindow();

        UpdateDisplay();

        return returnValue;
    }

    /// <summary>
    /// Null-checked so that closing still works when InputController.instance is gone.
    /// </summary>
    public override bool CloseWindow()
    {
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
        }

        bool returnValue = base.CloseWindow();
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.PVPGradeRewardInfoPopup);

        return returnValue;
    }

    void UpdateDisplay()
    {
        WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        PVPGradeRewardListItem listItem = widgetPrefabs.pvpGradeRewardListItem;
        // The table length is read fresh on every open, so rows follow the current table.
        currentDataMaxCount = PvPGradeGuideManager.instance.data.Length;
        uiListParent.Init(currentDataMaxCount, UpdateItemsAsDraggable, listItem.gameObject);
        // When ResetPosition returns false, UpdateItemCallback is called directly so the rows are
        // still filled.
        bool isResetPosition = uiListParent.ResetPosition();
        if (!isResetPosition)
            uiListParent.UpdateItemCallback();
    }

    void UpdateItemsAsDraggable(UIListItem item, int index)
    {
        var target = item.Target.GetComponent<PVPGradeRewardListItem>();
        if (!elements.Contains(target))
        {
            elements.Add(target);
        }

        // Items at or past the row count are hidden instead of being filled.
        if (currentDataMaxCount <= index)
        {
            target.gameObject.SetActive(false);
            return;
        }

        // A null guide at an index in range also hides the item, so only non-null guides reach
        // UpdateReward.
        PvPGradeGuide gradeGuide = PvPGradeGuideManager.instance.GetDataByIndex(index);
        if (gradeGuide == null)
        {
            target.gameObject.SetActive(false);
            return;
        }

        target.UpdateReward(gradeGuide);
        target.gameObject.SetActive(true);
    }

    void OnCloseButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        CloseWindow();
    }
}
