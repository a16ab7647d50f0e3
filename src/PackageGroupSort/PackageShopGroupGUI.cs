/*
 * Builds the lobby window that lists package popups currently eligible for display. On open,
 * InitDataTable gathers the lobby-scene package event controls and keeps those whose popup
 * condition passes and whose popup id has a table row. It sorts them with PackageGroupType and
 * hands the count to a recycling scroll view, whose callback fills PackageShopGroupListItem rows
 * by index. Each row gets OnClosePackageShopPopupButton as its close handler, so closing a package
 * popup refreshes the lobby buttons and rebuilds this list, or closes the window once nothing
 * qualifies. The exit handler is pushed to the InputController popup stack on open and removed on
 * close.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class PackageShopGroupGUI : WindowGUI
{
    [SerializeField]
    private UILabel uiTitleLabel;
    [SerializeField]
    private UILabel uiDescLabel;
    [SerializeField]
    private UIButton uiExitButton;
    [SerializeField]
    private UIScrollView2 uiScrollParent;

    /// <summary>
    /// Filtered, sorted entries that the scroll callback reads by index; it is replaced only after
    /// a rebuild finds at least one entry.
    /// </summary>
    List<PackagePopUpTable> popupTableList;

    void Awake()
    {
        // Subscribed in Awake, so the exit handler is added once per instance no matter how often
        // the window opens.
        UIEventListener.Get(uiExitButton.gameObject).onClick += OnExitButtonClick;

        if (uiTitleLabel != null)
        {
            uiTitleLabel.text = StringTableManager.GetString(UIText.PackageGroupTitle);
        }

        if (uiDescLabel != null)
        {
            uiDescLabel.text = StringTableManager.GetString(UIText.PackageGroupDesc);
        }
    }

    void OnDestroy()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    public override bool OpenWindow()
    {
        InputController.instance.PushPopup(OnExitButtonClick, false);
        // When no entry qualifies, OpenWindow returns false and base.OpenWindow is never reached,
        // so the window does not open.
        if (false == InitDataTable())
            return false;

        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        // The instance can be null here, and then the popup action removal is skipped while the
        // window still closes.
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(this.OnExitButtonClick);
        }
        return base.CloseWindow();
    }

    /// <summary>
    /// Returns false, leaving popupTableList and the scroll view untouched, when there are no lobby
    /// controls or none survive filtering. It is called both on open and after a package popup
    /// closes.
    /// </summary>
    public bool InitDataTable()
    {
        PackageEventControl[] packageEventControls = PackageEventControlManager.instance.GetAllPackageEventControlBySceneType(PackageShopPopupSceneType.Lobby);

        if (packageEventControls.Length == 0)
            return false;

        PackageShopManager.PopupShowData popupshowData = null;
        List<PackagePopUpTable> tmpPopupTableList = new List<PackagePopUpTable>();
        PackagePopUpTable popupTable = null;

        for (int i = 0; i < packageEventControls.Length; i++)
        {
            // The show data is fetched for each control and then checked against that same
            // control, so a failing control is skipped before its popup table is looked up.
            popupshowData = PackageShopManager.instance.GetPopupShowDataWithReset(packageEventControls[i]);

            if (!PackageShopManager.instance.IsPassedPopupEventCondition(popupshowData, packageEventControls[i]))
                continue;

            // Entries whose popup id has no table row are dropped without error.
            popupTable = PackagePopUpTableManager.GetData(popupshowData.popupId);
            if (popupTable != null)
            {
                tmpPopupTableList.Add(popupTable);
            }
        }

        if (tmpPopupTableList.Count == 0)
            return false;

        // Assigned only after filtering succeeds, so a failed rebuild keeps the previously shown
        // list.
        popupTableList = tmpPopupTableList;
        SortPopupTable();

        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        // The row template is the group list item held by the WidgetGUIPrefabs window, and each
        // visible row is filled through UpdateItemsAsDraggable.
        uiScrollParent.Init(popupTableList.Count, UpdateItemsAsDraggable, widgetGUIPrefabs.packageShopGroupListItem.gameObject, -1);
        uiScrollParent.ResetPosition();
        uiScrollParent.UpdateItemCallback();

        return true;
    }

    private void SortPopupTable()
    {
        // Entries are ordered by packageOrder first, with popupId breaking ties. For example,
        // orders 2 and 1 are decided without looking at ids, while two entries of order 3 with ids
        // 10 and 12 are decided by id.
        popupTableList.Sort(new PackageGroupSort.PackageGroupType());
    }

    void UpdateItemsAsDraggable(UIListItem item, int index)
    {
        PackageShopGroupListItem packageShopGroupListItem = item.Target.GetComponent<PackageShopGroupListItem>();
        if (packageShopGroupListItem == null)
            return;

        // The scroll view can ask for an index past the list, and such rows are hidden rather than
        // filled.
        if (index >= popupTableList.Count)
        {
            packageShopGroupListItem.gameObject.SetActive(false);
            return;
        }

        PackagePopUpTable popupTable = popupTableList[index];

        packageShopGroupListItem.UpdateDisplay(popupTable);
        // Passing this window's handler means closing the opened package popup triggers a rebuild
        // of this list.
        packageShopGroupListItem.SetData(popupTable.popupId, OnClosePackageShopPopupButton);
        packageShopGroupListItem.gameObject.SetActive(true);
    }

    void OnExitButtonClick(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        CloseWindow();
    }

    /// <summary>
    /// Lobby buttons are refreshed only if the lobby is open. If the rebuild then finds no entry,
    /// the window closes, because InitDataTable has left the old list in place.
    /// </summary>
    public void OnClosePackageShopPopupButton()
    {
        MainLobbyGUI mainLobbyGUI = GUIManager.instance.GetWindow<MainLobbyGUI>(WindowType.MainLobby);
        if (mainLobbyGUI.isOpened)
        {
            mainLobbyGUI.UpdatePackageShopPopupButtons();
        }

        if (false == InitDataTable())
        {
            CloseWindow();
        }
    }
}

namespace PackageGroupSort
{
    /// <summary>
    /// Compare forwards to CompareOhter, which builds a fresh PackageGroupType and returns its
    /// CompareValue. Both branches return curType, and curType is overwritten on every comparison.
    /// </summary>
    public class PackageSortCompare : IComparer<PackagePopUpTable>
    {
        public int curType = 0;

        public virtual int Compare(PackagePopUpTable lhs, PackagePopUpTable rhs)
        {
            return CompareOhter(lhs, rhs);
        }

        public virtual int CompareValue(PackagePopUpTable lhs, PackagePopUpTable rhs)
        {
            return 0;
        }

        public int CompareOhter(PackagePopUpTable lhs, PackagePopUpTable rhs)
        {
            curType = (new PackageGroupType()).CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return curType;
            }

            return curType;

        }
    }

    /// <summary>
    /// Compare tries CompareValue first. On a tie, base.Compare reruns the same packageOrder and
    /// popupId test on a new instance, so entries equal in both fields compare as 0.
    /// </summary>
    public class PackageGroupType : PackageSortCompare
    {
        public override int Compare(PackagePopUpTable lhs, PackagePopUpTable rhs)
        {
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return curType;
            }

            return base.Compare(lhs, rhs);
        }

        public override int CompareValue(PackagePopUpTable lhs, PackagePopUpTable rhs)
        {
            // packageOrder is cast to int and compared first. popupId is only consulted when the
            // orders are equal.
            curType = CompareType.CompareValue((int)lhs.packageOrder, (int)rhs.packageOrder);
            if (curType != 0)
            {
                return curType;
            }

            if (curType == 0)
            {
                curType = CompareType.CompareValue(lhs.popupId, rhs.popupId);
                if (curType != 0)
                {
                    return curType;
                }
            }

            // The base CompareValue always returns 0, so a full tie ends here.
            return base.CompareValue(lhs, rhs);
        }

    }
}
