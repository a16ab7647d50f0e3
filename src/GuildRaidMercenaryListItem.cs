/*
 * Builds one day's column in the mercenary popup, showing the mercenary set for a guild raid day
 * next to that day's boss. Awake creates one player portrait and one monster portrait from the
 * WidgetGUIPrefabs templates; they start inactive, and OnDestroy destroys them. SetMercenaryInfo
 * stores the day, writes the day name, looks up the day's mercenary in the inventory and the boss
 * race info, then updates both icons and attaches their tap handlers. Tapping the boss opens the
 * character detail popup for that monster. Tapping the mercenary opens the small creature
 * inventory in mercenary-set mode for the stored day.
 */
using System;

using UnityEngine;

public class GuildRaidMercenaryListItem : WindowGUI
{
    [SerializeField]
    public UILabel uiDayOfWeek;

    private PortraitIconAsPlayer uiMercenaryIcon;

    [SerializeField]
    private Transform mercenaryPortraitParent;
    
    private PortraitIconAsMonster uiBossIcon;

    [SerializeField]
    private Transform bossPortraitParent;

    private long currentInstanceID = 0L;
    /// <summary>
    /// OnSelectMercenaryIcon needs this value to tell the inventory logic which day the chosen
    /// creature is assigned to.
    /// </summary>
    private GuildRaidDay guildRaidDay;
    
	private void Awake()
	{
        // 보스, 용병
        CreateIcon();
    }

    private void OnEnable()
    {
    }
    private void OnDisable()
    {
    }
    private void Start()
    {
    }

    private void OnDestroy()
    {
        if (uiMercenaryIcon != null)
        {
            UtilFunc.Destroy(uiMercenaryIcon.gameObject);
        }
        if (uiBossIcon != null)
        {
            UtilFunc.Destroy(uiBossIcon.gameObject);
        }
    }

    /// <summary>
    /// The null checks mean a second call reuses the existing icons instead of creating new ones;
    /// it only deactivates them again.
    /// </summary>
    private void CreateIcon()
    {
        WidgetGUIPrefabs window = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        // 용병
        if (uiMercenaryIcon == null)
        {
            PortraitIconAsPlayer orgItem = window.playerIconPrefab;
            uiMercenaryIcon = UnityEngine.MonoBehaviour.Instantiate(orgItem) as PortraitIconAsPlayer;
            UtilFunc.SetTransform(uiMercenaryIcon.gameObject, mercenaryPortraitParent, orgItem.transform);
            // The local position is zeroed after parenting so the icon sits at its parent's
            // origin.
            uiMercenaryIcon.transform.localPosition = Vector3.zero;
        }
        uiMercenaryIcon.gameObject.SetActive(false);

        // 보스 몬스터 정보
        if (uiBossIcon == null)
        {
            PortraitIconAsMonster orgItem = window.monsterIconPrefab;
            uiBossIcon = UnityEngine.MonoBehaviour.Instantiate(orgItem) as PortraitIconAsMonster;
            UtilFunc.SetTransform(uiBossIcon.gameObject, bossPortraitParent, orgItem.transform);
            uiBossIcon.transform.localPosition = Vector3.zero;
        }
        uiBossIcon.gameObject.SetActive(false);
    }

    public void SetMercenaryInfo(GuildRaidDay guildRaidDay)
    {
        this.guildRaidDay = guildRaidDay;
        // 요일
        if (uiDayOfWeek != null)
        {
            // The day is cast to DailyNameType for its name, so the two enums must share the same
            // numbering.
            uiDayOfWeek.text = StringTableManager.GetString((DailyNameType)guildRaidDay);
        }
        else
        {
            Debug.LogError("uiDayOfWeek != null");
        }

        if (GuildRaidManager.instance.guildRaidMercenaryInfo == null)
        {
            Debug.LogError("GuildRaidManager.instance.guildRaidMercenaryInfo == null");
        }
        else
        {
            // 수호 용병 아이디를 가져온다. 요일별로
            System.DayOfWeek day = GameRule.instance.GetDayOfWeek(guildRaidDay);
            long mercenaryId = GuildRaidManager.instance.guildRaidMercenaryInfo.GetGuildRaidMercenaryIDAtDay(day);

            // 셋팅한 아이디로 인벤에서 찾아서 있으면, 
            InventoryCreatureData inventoryCreatureData = InventoryCreatureManager.instance.GetItem(mercenaryId);
            // If the stored mercenary is no longer in the inventory, the icon is refreshed with no
            // creature and still gets a tap handler.
            if (uiMercenaryIcon != null)
            {
                uiMercenaryIcon.UpdateDisplayAtInvenMode(true);
                uiMercenaryIcon.UpdateDisplayAtNameGroup(true);
                uiMercenaryIcon.UpdateDisplay(inventoryCreatureData);

                // Removing the handler before adding it leaves exactly one subscription, however
                // often SetMercenaryInfo runs for this item.
                uiMercenaryIcon.OnSelectPortraitEvent -= OnSelectMercenaryIcon;
                uiMercenaryIcon.OnSelectPortraitEvent += OnSelectMercenaryIcon;
            }
        }


        // 몬스터 정보
        DungeonMonsterRaceInfo bossMonsterRaceInfo = GuildRaidManager.instance.GetBossRaceInfoAtDay(guildRaidDay);

        // With no boss info, the boss icon keeps its previous display and handler.
        if (bossMonsterRaceInfo != null)
        {
            uiBossIcon.UpdateDisplay(bossMonsterRaceInfo.monsterData);
            uiBossIcon.OnSelectPortraitEvent -= OnSelectBossIcon;
            uiBossIcon.OnSelectPortraitEvent += OnSelectBossIcon;
        }
    }

    private void OnSelectBossIcon(PortraitIconBase icon)
    {
        // The cast holds because this handler is attached only to uiBossIcon.
        PortraitIconAsMonster monsterPortraitIcon = (PortraitIconAsMonster)icon;
        if (monsterPortraitIcon.monsterData == null)
        {
            return;
        }

        // 캐릭터 상세정보
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.CharacterDetailPopupGUI);
        // win is used without a null check, so raising the Create event must leave this window
        // available to GetWindow.
        CharacterDetailPopupGUI win = GUIManager.instance.GetWindow(WindowType.CharacterDetailPopupGUI) as CharacterDetailPopupGUI;
        win.UpdatePopup(monsterPortraitIcon.monsterData.monsterId, CharacterType.Monster);

        // 배경 숨기기
        win.HideBackground(true);
    }

    private void OnSelectMercenaryIcon(PortraitIconBase portrait)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);

        // 인벤토리 SmallGUI 오픈
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryCreatureSmall);

        InventoryCreatureSmallGUI window = GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall) as InventoryCreatureSmallGUI;

        window.SetInventoryType(SmallInventoryType.SetMyGuildRaidMercenary);

        InventoryCreatureSmall_SetMyGuildRaidMercenary logic = window.GetComponent<InventoryCreatureSmall_SetMyGuildRaidMercenary>();

        // If the inventory window has no mercenary-set component, it still opens, but no day is
        // passed to it.
        if (logic != null)
        {
            logic.SetGuildRaidDay(guildRaidDay);
        }

        GUIManager.instance.OpenWindow(WindowType.InventoryCreatureSmall);
        
        // 인벤토리에 요일을 알고있고, 그 요일에 창조물을 선택만 해주면 된다
    }
}
