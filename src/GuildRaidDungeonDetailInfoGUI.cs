/*
 * Fills the detail panel for the current guild raid dungeon: its name, today's boss illustration,
 * the player's raid score with grade sprites, the attack team, and the enter button with its
 * remaining-count or cost display. UpdateDisplay is the entry point. It caches DungeonManager's
 * current dungeon in currentDungeonData, which UpdateEnterButton and OnEnterButtonPressed then
 * read. While enabled, the window listens for dungeon events and redraws the name and the enter
 * button when a region or dungeon clear count changes. Entering needs at least four attack team
 * members and a passing GameRule.CanPlayDungeon check.
 */
using UnityEngine;
using System;

public class GuildRaidDungeonDetailInfoGUI : WindowGUI
{
    [SerializeField]
    private UILabel uiDungeonName;
    [SerializeField]
    private UILabel uiStamina;
    [SerializeField]
    private UISprite uiOtherCostImage;

    [SerializeField]
    public SpriteOnOff uiEnterButton;

    // 공략단 정보
    [SerializeField]
    public DungeonDetailAttackTeamGUI uiAttackTeam;

    // 현재 지도 정보 팝업
    [SerializeField]
    private UIButton uiMapBuffButton;

    // 몬스터 상세정보
    [SerializeField]
    private UIButton uiMonsterDetailInfoButton;

    // 점수
    [SerializeField]
    private GuildRaidScoreGUI uiScoreUI;

    // 점수 이름
    [SerializeField]
    private UILabel uiScoreTitle;

    // 점수
    [SerializeField]
    private UILabel uiScore;

    // 보스
    [SerializeField]
    private UISprite uiBossSprite;

    [SerializeField]
    private UISprite uiScoreGrade;

    [SerializeField]
    private UISprite uiScoreGradePlus;

    /// <summary>
    /// Stays null until UpdateDisplay runs. UpdateEnterButton dereferences it, so a clear-count
    /// event that arrives before the first UpdateDisplay would reach a null dungeon.
    /// </summary>
    private DungeonData currentDungeonData = null;

    protected override void Awake()
    {
        UIEventListener.Get(uiMapBuffButton.gameObject).onClick += OnMapBuffButtonPressed;
        UIEventListener.Get(uiMonsterDetailInfoButton.gameObject).onClick += OnMonsterDetailInfoButtonPressed;
        UIEventListener.Get(uiEnterButton.gameObject).onClick += OnEnterButtonPressed;

        uiScoreTitle.text = StringTableManager.GetString(UIText.GuildRaidDungeonDetailMyScore);
    }
    protected override void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable means only a visible window
        // reacts to clear-count changes.
        EventGenerator.instance.OnDungeonEvent += OnDungeonEvent;
    }
    protected override void OnDisable()
    {
        EventGenerator.instance.OnDungeonEvent -= OnDungeonEvent;
    }
    protected override void Start()
    {
    }
    protected override void OnDestroy()
    {
        if (uiMapBuffButton != null)
        {
            UIEventListener.Get(uiMapBuffButton.gameObject).onClick -= OnMapBuffButtonPressed;
        }

        if (uiMonsterDetailInfoButton != null)
        {
            UIEventListener.Get(uiMonsterDetailInfoButton.gameObject).onClick -= OnMonsterDetailInfoButtonPressed;
        }

        if (uiEnterButton != null)
        {
            UIEventListener.Get(uiEnterButton.gameObject).onClick -= OnEnterButtonPressed;
        }
    }
    public override bool OpenWindow()
    {
        return base.OpenWindow();
    }
    public override bool CloseWindow()
    {
        return base.CloseWindow();
    }

    public void UpdateDisplay(DungeonData dungeonData)
    {
        // Everything below reads this cached dungeon.
        currentDungeonData = DungeonManager.instance.curDungeon;

        // 공략단
        uiAttackTeam.UpdateDisplay(AttackTeamManager.instance);

        UpdateDungeonInfo();

        // 레이드 관련 활동
        UpdateRaidInfo();

        // 진입 버튼
        UpdateEnterButton();
    }

    private void UpdateDungeonInfo()
    {
        // 던전 명
        RegionData regionData = DungeonManager.instance.curRegion;
        uiDungeonName.text = GameRule.instance.GetDungeonName(currentDungeonData, regionData);

        // The raid day comes from the current day of the week, taken from UtilFunc's
        // game-start-based universal time. The same returned string is used both as the atlas name
        // and as the sprite name.
        GuildRaidDay guildRaidDay = GameRule.instance.GetGuildRaidDay(UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart().DayOfWeek);
        string atlasName = SpriteManager.GetSpriteAsGuildRaidBossIllust(guildRaidDay);

        uiBossSprite.atlas = AtlasManager.GetAtlasSelfInIcon(atlasName);
        uiBossSprite.spriteName = SpriteManager.GetSpriteAsGuildRaidBossIllust(guildRaidDay);

    }
    private void UpdateRaidInfo()
    {
        int score = GuildRaidManager.instance.myScore;
        if(Global.IsInvalidValue(score))
        {
            // 정수 오버플로워 방지 처리
            score = 0;
        }
        uiScore.text = string.Format(StringTableManager.GetString(UIText.StatInteger), score);
        // The text label, the score widget and the grade lookup all use the same possibly zeroed
        // score, so they stay consistent.
        uiScoreUI.UpdateScore(score, false, false);

        GuildRaidScoreGradeType scoreGradeType = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(score);
        uiScoreGrade.spriteName = SpriteManager.GetSpriteAsGuildRaidScoreGrade(scoreGradeType);
        uiScoreGradePlus.spriteName = SpriteManager.GetSpriteAsGuildRaideScoreGradePlus(scoreGradeType);
    }

    /// <summary>
    /// Example: with maxClearCount 3 and clearCount 1, a playable dungeon shows "2/3" and the cost
    /// image is hidden.
    /// </summary>
    private void UpdateEnterButton()
    {
        // 진입 버튼 활성화
        RegionClear regionClear = DungeonManager.instance.GetRegionClear(currentDungeonData.regionId);
        int maxClearCount = 0;
        int clearCount = 0;

        if (regionClear != null)
        {
            maxClearCount = regionClear.maxClearCount;
            clearCount = regionClear.clearCount;
        }
        else
        {
            // Without a clear record, the region's useNo is the maximum and nothing counts as
            // used. For example, useNo 3 shows "3/3".
            RegionData regionData = RegionDataManager.GetData(currentDungeonData.regionId);
            maxClearCount = regionData.useNo;
            clearCount = 0;
        }

        if (GameRule.CanPlayDungeon(currentDungeonData.dgId))
        {
            uiEnterButton.state = ButtonState.On;

            uiStamina.text = string.Format("{0}/{1}", maxClearCount - clearCount, maxClearCount);

            uiOtherCostImage.gameObject.SetActive(false);
        }
        else
        {
            uiEnterButton.state = ButtonState.Off;

            LimitCountInfo info = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.GuildRaidExtraJoin);

            // A key or ruby cost replaces the count only when every entry is used up and the
            // extra-join limit is absent or not yet reached. Any other non-playable case falls
            // through to the "remaining/max" text, for example "0/3" once the limit is hit.
            if (clearCount == maxClearCount)
            {
                // A missing LimitCountInfo is treated the same as a limit that is not reached.
                if (info == null || (info != null && !info.IsLimit()))
                {
                    // 레이드 열쇠가 있으면 레이드 열쇠를,
                    InventoryItemData raidKeyItem = InventoryItemManager.instance.GetItem(ItemFunctionType.GuildRaidKey);

                    // A raid key takes priority over ruby. In this branch uiOtherCostImage is
                    // switched on to show the key symbol.
                    if (raidKeyItem != null && raidKeyItem.count > 0)
                    {
                        uiStamina.text = string.Format(StringTableManager.GetString(UIText.StatInteger), raidKeyItem.count);
                        uiOtherCostImage.spriteName = SpriteManager.GetRewardType(RewardType.GuildRaidKey);
                        uiOtherCostImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        uiOtherCostImage.spriteName = SpriteManager.GetRewardType(RewardType.RedRuby);

                        // 레이드.csv 에서 가격 불러오기
                        int cost = 0;
                        int nextGroupNo = 0;

                        // The price row is the next extra join. With no info, row 1 is used; with
                        // usedCount 2, row 3 is used. If no row is found, the cost shows 0.
                        if (info == null)
                        {
                            nextGroupNo = 1;
                        }
                        else
                        {
                            nextGroupNo = info.usedCount + 1;
                        }

                        Raidcost raidCost = RaidcostManager.GetCost(nextGroupNo);

                        if (raidCost != null)
                        {
                            cost = raidCost.cashCost;
                        }

                        uiStamina.text = string.Format(StringTableManager.GetString(UIText.StatInteger), cost);

                        uiOtherCostImage.gameObject.SetActive(true);
                    }

                    // Returning here skips the "remaining/max" text below, so the cost display is
                    // kept.
                    return;
                }
            }

            uiStamina.text = string.Format("{0}/{1}", maxClearCount - clearCount, maxClearCount);

            uiOtherCostImage.gameObject.SetActive(false);
        }
    }
    #region Event Handler

    private void OnMapBuffButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);

        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildRaidMapBonusPopupGUI);
        GUIManager.instance.OpenWindow(WindowType.GuildRaidMapBonusPopupGUI);
    }

    private void OnMonsterDetailInfoButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);

        // 몬스터 상세 정보
        GUIManager.instance.OpenWindow(WindowType.DungeonMissionInfoPopup);
    }

    private void OnEnterButtonPressed(GameObject go)
    {
        // 공략단 4인 미만이면 진입하지 못합니다.
        int currentIndex = AttackTeamManager.instance.playedTeamIndex;
        int memberCount = AttackTeamManager.instance.GetMemberCount(currentIndex);

        // The team is checked before the dungeon rule, so a short team always gets the member
        // message and a cancel sound, even if the dungeon could not be played anyway.
        if (memberCount < 4)
        {
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ClientMessage.GuildRadAttackTeamMinMemeber));
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        if (GameRule.CanPlayDungeon(currentDungeonData.dgId, true))
        {
            // 던전 모드 상태로 전환하고 서버에 현재 던전 전송
            DungeonManager.instance.StartGuildRaid(ServerResourceType.None);
        }
        else
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }
    }

    private void OnDungeonEvent(DungeonEvent deungeonEvent)
    {
        // Only region and dungeon clear-count changes trigger a redraw. All other dungeon events
        // are ignored.
        if(deungeonEvent != DungeonEvent.UpdateRegionClearCount && deungeonEvent != DungeonEvent.UpdateDungeonClearCount)
        {
            return;
        }

        UpdateDungeonInfo();
        UpdateEnterButton();
    }
    #endregion
}
