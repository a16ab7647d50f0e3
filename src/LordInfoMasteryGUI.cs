/*
 * Shows a scrollable grid of lord mastery icons for one mastery category and keeps a detail panel
 * in step with the selected icon. Show sets the category on the upgrade controller and initialises
 * it. It then reads the controller's container once to count entries per category, builds a pool
 * of icons once, fills and places them for the current category, and selects the first. Pressing
 * an icon clears all selections, highlights that icon, remembers its data and hands it to the
 * detail panel. Mastery controller events re-run the icon fill and refresh the panel with the
 * remembered data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LordInfoMasteryGUI : MonoBehaviour
{
    [SerializeField]
    private UIScrollView uiIconParent;
    [SerializeField]
    private LordInfoMasteryInfoGUI uiSkillInfoGUI;

    [SerializeField]
    private Vector2 gapPosition = new Vector2(160.0f, 160.0f);

    /// <summary>
    /// Both counts are filled once by InitByDataTable, and every entry whose category is not
    /// BattleMastery is counted as support.
    /// </summary>
    private int maxCountBattleMastery;
    private int maxCountSupportMastery;

    private List<LordMasteryUpgrade> masterysItems = new List<LordMasteryUpgrade>();

    private List<LordMasteryIcon> icons = new List<LordMasteryIcon>();

    private LordMasteryType curMasteryType = LordMasteryType.None;

    /// <summary>
    /// Data of the last pressed icon; OnChangeInfo sends it to the detail panel again after each
    /// controller event.
    /// </summary>
    private LordMasteryUpgrade curMasteryData;

    private void Awake()
    {
    }


    void OnEnable()
    {
    }


    void OnDisable()
    {
    }

    private void Start()
    {
        EventGenerator.instance.OnUpdateMasteryController += OnUpdateMastery;
    }

    void OnDestroy()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnUpdateMasteryController -= OnUpdateMastery;
        }

        masterysItems.Clear();

        for (int i = 0; i < icons.Count; ++i)
        {
            if (icons[i] != null)
            {
                UnityEngine.Object.Destroy(icons[i].gameObject);
            }
        }
    }

    public void Show(LordMasteryType type)
    {
        uiIconParent.ResetPosition();
        uiIconParent.UpdateScrollbars();

        // The controller must know the category and be initialised before InitByDataTable and
        // ShowIcons read its container.
        LordMasteryUpgradeController.instance.currentMasteryType = type;
        LordMasteryUpgradeController.instance.Init();

        curMasteryType = type;

        InitByDataTable();
        CreateIcons();
        ShowIcons();
        ClearSelects();

        // Needs at least one icon in the pool; selecting it also fills the detail panel and sets
        // curMasteryData.
        OnSkillIconPressed(icons[0]);

        gameObject.SetActive(true);
    }

    public GameObject firstMasteryItemObj
    {
        get { return icons[0].gameObject; }
    }

    public GameObject leranMasteryButtonObj
    {
        get { return uiSkillInfoGUI.uiUpgradeButtonObj; }
    }

    public GameObject decideButtonObj
    {
        get { return uiSkillInfoGUI.uiDecideButtonObj; }
    }


    private void InitByDataTable()
    {
        // Runs its loop only on the first Show, so later calls keep the first counts even when the
        // category changes.
        if (masterysItems.Count > 0)
        {
            return;
        }

        foreach (LordMasteryUpgrade data in LordMasteryUpgradeController.instance.masteryUpContainer)
        {
            if (data != null && masterysItems.Contains(data) == false)
            {
                masterysItems.Add(data);

                if (data.originalMastery.masteryData.category == (int)LordMasteryType.BattleMastery)
                {
                    maxCountBattleMastery++;
                }
                else
                {
                    maxCountSupportMastery++;
                }
            }
        }
    }

    void CreateIcons()
    {
        if (icons.Count > 0)
        {
            return;
        }

        // One pool serves both categories, so it is sized to the larger count; for example, 12
        // battle and 9 support entries give 12 icons, and 3 stay hidden on the support tab.
        int iconNumber = maxCountBattleMastery;
        if (iconNumber < maxCountSupportMastery)
        {
            iconNumber = maxCountSupportMastery;
        }

        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        for (int i = 0; i < iconNumber; ++i)
        {
            LordMasteryIcon icon = UnityEngine.Object.Instantiate(widgetGUIPrefabs.lordMasteryIconPrefab) as LordMasteryIcon;
            UtilFunc.SetTransform(icon.gameObject, uiIconParent.transform, widgetGUIPrefabs.lordMasteryIconPrefab.transform);
            icon.GetComponent<UIDragScrollView>().scrollView = uiIconParent.GetComponent<UIScrollView>();
            icon.OnButtonPressedEvent += OnSkillIconPressed;

            // Icons start hidden; ShowIcons activates only as many as the current category fills.
            icon.gameObject.SetActive(false);

            icons.Add(icon);
        }
    }

    private void ShowIcons()
    {
        int index = 0;

        foreach (LordMasteryUpgrade data in LordMasteryUpgradeController.instance.masteryUpContainer)
        {
            // Entries fill icons in container order, so the nth matching entry lands in icons[n].
            if (data.originalMastery.masteryData.category != (int)curMasteryType)
            {
                continue;
            }
            icons[index].UpdateMastery(data);
            index++;
        }

        //icons update
        int iconNumber = index;

        Vector2 pos = Vector2.zero;

        for (int i = 0; i < iconNumber; ++i)
        {
            pos = Vector2.zero;
            // Row and column are 1-based: column 3 and row 2 with a 160 gap give (320, -160), so
            // rows grow downward from the parent's origin.
            pos.x += gapPosition.x * (icons[i].column - 1);
            pos.y -= gapPosition.y * (icons[i].row - 1);

            icons[i].transform.localPosition = pos;
            icons[i].name = string.Format("{0} {1}/{2}", icons[i].data.originalMastery.name, icons[i].row, icons[i].column);

            if (icons[i].gameObject.activeSelf == false)
            {
                icons[i].gameObject.SetActive(true);
            }
        }

        // Icons past the current category's count may still hold data from an earlier fill, but
        // they stay hidden.
        for (int i = iconNumber; i < icons.Count; ++i)
        {
            icons[i].gameObject.SetActive(false);
        }
    }

    protected void ClearSelects()
    {
        for (int i = 0; i < icons.Count; ++i)
        {
            icons[i].OnIconSelect(false);
        }
    }

    private void OnUpdateMastery(LordSkillMsteryEventType type)
    {
        if (type == LordSkillMsteryEventType.Upgrade)
        {
            // Upgrade, Cancel and Apply refresh at once with a made-up OK result, which
            // OnChangeInfo does not read.
            MessageBoxResult result = new MessageBoxResult() {resultType = MessageBoxResultType.OK};
            OnChangeInfo(result);
        }
        else if (type == LordSkillMsteryEventType.Cancel)
        {
            MessageBoxResult result = new MessageBoxResult() {resultType = MessageBoxResultType.OK};
            OnChangeInfo(result);
        }
        else if (type == LordSkillMsteryEventType.Apply)
        {
            MessageBoxResult result = new MessageBoxResult() {resultType = MessageBoxResultType.OK};
            OnChangeInfo(result);
        }
        else if (type == LordSkillMsteryEventType.Init)
        {
            // After Init, the refresh waits until the player closes the message box, because
            // OnChangeInfo is the box's result handler.
            string message = StringTableManager.GetString(ClientMessage.MasteryInitResultText);
            MessageBoxData data = new MessageBoxData();
            data.messageText = message;
            data.messageBoxButtonType = MessageBoxShowType.OK;
            data.OnResultHandler += OnChangeInfo;
            MessageBoxManager.instance.RequestOpen(ref data);
        }
    }

    private void OnChangeInfo(MessageBoxResult result)
    {
        ShowIcons();
        uiSkillInfoGUI.UpdateMasteryInfo(curMasteryData);
    }

    public void OnSkillIconPressed(LordMasteryIcon icon)
    {
        ClearSelects();
        icon.OnIconSelect(true);
        uiSkillInfoGUI.UpdateMasteryInfo(icon.data);
        curMasteryData = icon.data;
    }
}
