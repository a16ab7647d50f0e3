/*
 * Shows a popup that marks each guild raid day icon On or Off depending on whether that day's
 * dungeon is cleared. When every day is cleared, it turns the scenario icon on and runs a slider
 * tween; when the slider finishes, the scenario icon's tween plays. Awake fills the fixed labels
 * and the creature icon once. OpenWindow passes the close handler to InputController.PushPopup,
 * opens the base window and then refreshes. CloseWindow removes that handler again. The close
 * button and the pushed popup action both end in OnCloseButtonPressed.
 */
using System;
using UnityEngine;

// 길드 레이드 전체 완료 정보 팝업
public class GuildRaidAllClearInfoPopupGUI : WindowGUI
{
    [SerializeField]
    private UILabel uiPopupTitle;
    [SerializeField]
    private UILabel uiPopupDesc;
    [SerializeField]
    private UIButton uiCloseButton;

    [SerializeField]
    private SpriteOnOff[] uiDaysIcons;

    [SerializeField]
    private SpriteOnOff uiScenarioIcon;

    [SerializeField]
    private TweenSlider uiTweenSlider;

    [SerializeField]
    private UISprite uiCreatureIcon;

    private int currentDataMaxCount = 0;

    protected override void Awake()
    {
        uiPopupTitle.text = StringTableManager.GetString(UIText.GuildRaidAllClearPopupTtitle);
        uiPopupDesc.text = StringTableManager.GetString(UIText.GuildRiadAllClearPopupDesc);
        uiCloseButton.titleText = StringTableManager.GetString(UIText.OK);

        // Day of Week
        for (int i = 0; i < uiDaysIcons.Length; ++i)
        {
            uiDaysIcons[i].SetOffLabel(StringTableManager.GetString((GuildRaidDay)i));
            uiDaysIcons[i].SetOnLabel(StringTableManager.GetString(UIText.GuildRaidAllClearDungeonClear));
        }

        uiScenarioIcon.SetOffLabel(StringTableManager.GetString(UIText.CommonStory));
        uiScenarioIcon.SetOnLabel(StringTableManager.GetString(UIText.GuildRaidAllClearScenarioOpen));


        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;

        // 캐릭터
        CreatureData creatureData = CreatureDataManager.GetData(1246724);
        if(creatureData == null)
        {
            uiCreatureIcon.gameObject.SetActive(false);
        }
        else
        {
            uiCreatureIcon.gameObject.SetActive(true);
            string iconName = creatureData.creatureIcon;

            UIAtlas atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, iconName);
            uiCreatureIcon.atlas = atlas;
            uiCreatureIcon.spriteName = iconName;
        }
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
        // The handler is pushed before base.OpenWindow. UpdateDisplay runs after the base window
        // opens, so the states are set on a window that is already open.
        InputController.instance.PushPopup(OnCloseButtonPressed);

        bool isOpened = base.OpenWindow();
        UpdateDisplay();

        return isOpened;
    }

    public override bool CloseWindow()
    {
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
        }
        
        return base.CloseWindow();
    }

    private void UpdateDisplay()
    {
        // Example: with 7 day icons and 5 cleared dungeons, completeCount ends at 5, which is not
        // equal to 7, so the scenario icon stays Off and no slider tween starts.
        int completeCount = 0;

        // Day of Week
        for (int i = 0; i < uiDaysIcons.Length; ++i)
        {
            GuildRaidDay guildRaidDay = (GuildRaidDay)i;

            // 던전 데이터
            System.DayOfWeek day = GameRule.instance.GetDayOfWeek(guildRaidDay);
            int dungeonID = GameRule.instance.GetGuildRaidDungeonIDAtDay(day);

            if (DungeonManager.instance.isClearDungeon(dungeonID))
            {
                uiDaysIcons[i].state = ButtonState.On;
                ++completeCount;
            }
            else
            {
                uiDaysIcons[i].state = ButtonState.Off;
            }
        }

        // The slider and the scenario tween are reset on every refresh, so reopening the popup
        // starts again from the empty state.
        uiTweenSlider.value = 0;

        AnimationUtil.PlayTweenWithChild(uiScenarioIcon.gameObject, false);

        // 7일 다 완료시 시나리오온
        if (completeCount == uiDaysIcons.Length)
        {
            uiScenarioIcon.state = ButtonState.On;
            uiTweenSlider.ResetToBeginning();
            uiTweenSlider.UpdateSlider(0f, 1f);

            // CompleteSlider removes itself when it runs, so each subscription made here plays the
            // scenario tween once.
            uiTweenSlider.OnCompleteEvent += CompleteSlider;
        }
        else
        {
            uiScenarioIcon.state = ButtonState.Off;
        }
    }
    private void CompleteSlider()
    {
        uiTweenSlider.OnCompleteEvent -= CompleteSlider;

        AnimationUtil.PlayTweenWithChild(uiScenarioIcon.gameObject);
    }

    private void OnCloseButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // The close notification is raised before the window closes, whether the close came from
        // the button or from the popup action.
        EventGenerator.instance.UpdateOnCloseGuildRaidAllClearInfoPopupWindow();
        CloseWindow();
    }
}
