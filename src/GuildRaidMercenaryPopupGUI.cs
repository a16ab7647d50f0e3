/*
 * Shows a popup with seven GuildRaidMercenaryListItem columns, one per GuildRaidDay index, each
 * showing that day's boss and mercenary. Awake fills the labels, subscribes to EventGenerator's
 * OnUpdateSetGuildRaidMercenary and the buttons, then builds the columns. OnEnable and every
 * mercenary update event refresh all columns, and the update event also closes the small creature
 * inventory. The auto-setting button sends GuildRaidManager's default mercenary info to the
 * server. It also subscribes a handler that shows a message on the next update event and then
 * unsubscribes itself. The close button, the OK button and the pushed popup action all close the
 * window.
 */
using System.Collections.Generic;

using UnityEngine;

public class GuildRaidMercenaryPopupGUI : WindowGUI
{
    /// <summary>
    /// This is the column count. Indexes 0 to 6 are later cast to GuildRaidDay.
    /// </summary>
    private const int MaxMyMercenaryCount = 7;
    [SerializeField]
    private UIButton uiCloseButton;

    // 상단 타이틀 : 길드 레이드 용병 설정
    [SerializeField]
    private UILabel uiPopupTitle;

    // 좌측 : 길드 보스
    [SerializeField]
    private UILabel uiGuildBoss;

    // 우측 : 나의 용병
    [SerializeField]
    private UILabel uiMyMercenary;

    // 좌 하단 : 자동 설정 버튼
    [SerializeField]
    private SpriteOnOff uiAutoSettingButton;

    // 우 하단 : 확인
    [SerializeField]
    private SpriteOnOff uiOkButton;

    // 월수목금토일월 아이템
    [SerializeField]
    private Transform dailyItemParent;
    private List<GuildRaidMercenaryListItem> listItem = new List<GuildRaidMercenaryListItem>();
    /// <summary>
    /// This is the horizontal step between columns. For example, column 3 is placed at x = 3 × 177
    /// = 531.
    /// </summary>
    private Vector2 gapPosition = new Vector2(177.0f, 0.0f);
    protected override void Awake()
    {
        // 상단 타이틀 : 길드 레이드 용병 설정
        if (uiPopupTitle != null)
        {
            uiPopupTitle.text = StringTableManager.GetString(UIText.GuildRaidMercenaryPopupGUITitle);
        }

        if (uiOkButton != null)
        {
            uiOkButton.SetLabel(StringTableManager.GetString(UIText.OK));
        }

        if (uiAutoSettingButton != null)
        {
            uiAutoSettingButton.SetLabel(StringTableManager.GetString(UIText.GuildRaidMercenaryPopupAutoSetting));
        }
        
        if (uiGuildBoss != null)
        {
            uiGuildBoss.text = StringTableManager.GetString(UIText.GuildRaidBossInfo);
        }

        if(uiMyMercenary != null)
        {
            uiMyMercenary.text = StringTableManager.GetString(UIText.GuildRaidMercenarySetting);
        }

        EventGenerator.instance.OnUpdateSetGuildRaidMercenary += OnUpdateGuildRaidMercenary;

        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
        UIEventListener.Get(uiOkButton.gameObject).onClick += OnCloseButtonPressed;
        UIEventListener.Get(uiAutoSettingButton.gameObject).onClick += OnAutoSettingButtonPressed;

        CreateItem();
    }
    protected override void OnEnable()
    {
        UpdateList();
    }

    private void CreateItem()
    {
        // This guard means the columns are built only once per popup instance.
        if (listItem.Count > 0)
        {
            return;
        }

        WidgetGUIPrefabs window = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        GuildRaidMercenaryListItem orgItem = window.guildRaidMyMercenaryListItem;
        // If the template is missing, no columns exist and UpdateList does nothing.
        if (orgItem == null)
        {
            return;
        }

        Vector3 pos = Vector3.zero;

        for (int i = 0; i < MaxMyMercenaryCount; ++i)
        {
            GuildRaidMercenaryListItem item = MonoBehaviour.Instantiate(orgItem) as GuildRaidMercenaryListItem;
            UtilFunc.SetTransform(item.gameObject, dailyItemParent, orgItem.transform);
            item.transform.localPosition = pos;
            item.gameObject.SetActive(true);
            pos.x += gapPosition.x;

            listItem.Add(item);
        }
    }
    protected override void OnDestroy()
    {
        if (uiCloseButton != null)
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;

        if(EventGenerator.instance !=null)
        {
            EventGenerator.instance.OnUpdateSetGuildRaidMercenary -= OnUpdateGuildRaidMercenary;
        }
    }
    public override bool OpenWindow()
    {
        InputController.instance.PushPopup(OnCloseButtonPressed);
        
        bool isOpened = base.OpenWindow();

        return isOpened;
    }

    private void UpdateList()
    {
        // The refresh is skipped unless the window's isOpened flag is already set, so the call
        // from OnEnable only redraws when that flag is true at that moment.
        if(isOpened ==false)
        {
            return;
        }

        for (int i = 0; i < listItem.Count; ++i)
        {
            listItem[i].SetMercenaryInfo((GuildRaidDay)i);
        }
    }

    public override bool CloseWindow()
    {
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
        }

        return base.CloseWindow();
    }

    private void OnCloseButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        CloseWindow();
    }
    private void OnAutoSettingButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // 매인 씬에서 등록한 크리처외에, 레벨의 오름차순으로 등록한다.
        // 등록할 크리처가 없으면, 임시 크리처 아이디 값으로 등록한다.

        EventGenerator.instance.OnUpdateSetGuildRaidMercenary += OnUpdateGuildRaidMercenaryAuto;

        GuildRaidHiredSoldierInfo guildRaidHiredSoldierInfo = GuildRaidManager.instance.GetDefaultGuildRaidMercenaryInfo();

        NetworkManager.instance.SendSetGuildRaidMercenary(guildRaidHiredSoldierInfo);
    }

    private void OnUpdateGuildRaidMercenary(long param)
    {
        UpdateList();

        // Closing the small inventory returns the player to this popup once a day's mercenary has
        // been saved.
        GUIManager.instance.CloseWindow(WindowType.InventoryCreatureSmall);
    }
    private void OnUpdateGuildRaidMercenaryAuto(long param)
    {
        string title = StringTableManager.GetString(UIText.GuildRaidMercenaryPopupAutoSetting);
        string message = StringTableManager.GetString(UIText.GuildRaidMercenaryAutoSetDesc);

        AlarmManager.instance.AlarmClientMessage(title, message);

        EventGenerator.instance.OnUpdateSetGuildRaidMercenary -= OnUpdateGuildRaidMercenaryAuto;
    }
}
