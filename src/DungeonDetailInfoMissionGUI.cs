/*
 * Drives the mission panel of the dungeon detail screen: a row of mission buttons for the current
 * dungeon, its turn limit and mission text, a difficulty bar from team power against dungeon
 * power, and the remaining clear count. UpdateDisplay must run before the handlers are useful,
 * because it loads currentDungeonData from DungeonManager and every update step and click handler
 * reads that field. A button click is mapped back to a mission id and raised through
 * OnChangeChallengeQuestEvent for the owner to act on. Event subscriptions redraw parts of the
 * panel when the attack team, clear counts or daily data change.
 */
using System.Text;

public class DungeonDetailInfoMissionGUI : UnityEngine.MonoBehaviour {

    /// <summary>
    /// Slots are indexed by mission number: slot 0 is the main mission and slot n is mission n of
    /// the same dungeon, shown up to the dungeon's mission count.
    /// </summary>
    [UnityEngine.SerializeField] private DungeonDetailMissionButtonElement[] uiMissionButtons = new DungeonDetailMissionButtonElement[11];
    [UnityEngine.SerializeField] private DungeonDetailMissionButtonElement uiInfinityMissionButton;
    [UnityEngine.SerializeField] private UILabel uiDungonLimitTurn;
    [UnityEngine.SerializeField] private UILabel leftClearRegionTitle;
    [UnityEngine.SerializeField] private SpriteOnOff leftClearRegionCount;
    [UnityEngine.SerializeField] private UILabel uiDugeonLevelTitle;
    [UnityEngine.SerializeField] private UILabel uiDungeonLevelText;
    [UnityEngine.SerializeField] private UnityEngine.GameObject[] uiDungeonLevelDisplays;
    [UnityEngine.SerializeField] private UILabel uiMissionDesc;
    [UnityEngine.SerializeField] private UnityEngine.GameObject uiTipBoardButton;
    [UnityEngine.SerializeField] public UIButton uiMonsterDetailInfoButton;
    [UnityEngine.SerializeField] private UILabel uiDungonLimitTurnTitle;

    public delegate void OnChangeChallengeQuestHandler(int dungeonID);
    /// <summary>
    /// Raised with the chosen mission's dungeon id, and only when that mission exists as a
    /// sub-mission.
    /// </summary>
    public event OnChangeChallengeQuestHandler OnChangeChallengeQuestEvent;

    private DungeonData currentDungeonData;

    #region Unity Event
    /// <summary>
    /// Daily data is subscribed for the component's whole lifetime, unlike the team and dungeon
    /// events, which follow enable and disable; OnUpdateDailyData therefore checks activeSelf
    /// itself.
    /// </summary>
    private void Awake() {
        EventGenerator.instance.OnUpdateDailyData += OnUpdateDailyData;
    }

    private void OnEnable() {
        EventGenerator.instance.OnUpdateAttackTeamSave += OnEventAttackTeam;
        EventGenerator.instance.OnDungeonEvent += OnDungeonEvent;
    }

    private void OnDisable() {
        EventGenerator.instance.OnUpdateAttackTeamSave -= OnEventAttackTeam;
        EventGenerator.instance.OnDungeonEvent -= OnDungeonEvent;
    }

    private void Start() {
        // Click handlers are attached once here and removed in OnDestroy, which null-checks each
        // reference first.
        for (int loop = 0; loop < uiMissionButtons.Length; loop++)
            UIEventListener.Get(uiMissionButtons[loop].gameObject).onClick += OnSelectQuestButton;

        UIEventListener.Get(uiTipBoardButton.gameObject).onClick += OnTipBoardButtonPressed;
        UIEventListener.Get(uiMonsterDetailInfoButton.gameObject).onClick += OnMonsterDetailInfoButtonPressed;

        // The title labels are static text, so they are set once rather than on every
        // UpdateDisplay.
        uiDungonLimitTurnTitle.text = StringTableManager.GetString(UIText.CommonTurn);
        uiDugeonLevelTitle.text = StringTableManager.GetString(UIText.DungeonLevelTitle);
        leftClearRegionTitle.text = StringTableManager.GetString(UIText.DungeonClearCount);
    }

    private void OnDestroy() {
        if (uiMissionButtons != null) {
            for (int loop = 0; loop < uiMissionButtons.Length; loop++) {
                if (uiMissionButtons[loop] != null) {
                    UIEventListener.Get(uiMissionButtons[loop].gameObject).onClick -= OnSelectQuestButton;
                }
            }
        }

        if (uiTipBoardButton != null)
            UIEventListener.Get(uiTipBoardButton.gameObject).onClick -= OnTipBoardButtonPressed;

        if (uiMonsterDetailInfoButton != null)
            UIEventListener.Get(uiMonsterDetailInfoButton.gameObject).onClick -= OnMonsterDetailInfoButtonPressed;

        EventGenerator.instance.OnUpdateDailyData -= OnUpdateDailyData;
    }
    #endregion

    #region UpdateDisplay
    public void UpdateDisplay() {
        // currentDungeonData must be assigned before the update steps below, since each of them
        // reads it.
        currentDungeonData = DungeonManager.instance.curDungeon;
        UpdateAsMainQuest();
        UpdateMissionButton();
        UpdateQuestInfo();
        UpdateDungeonLevel();
        UpdateClearLimitCount();

        RegionType enumRegion = (RegionType)DungeonManager.instance.curRegion.regionType;
        // The tip board button is hidden for tutorial and infinity regions and shown for every
        // other region.
        if (enumRegion == RegionType.Tutorial) {
            uiTipBoardButton.SetActive(false);
        }
        else if (enumRegion == RegionType.InfinityDungeon) {
            uiTipBoardButton.SetActive(false);
        }
        else {
            uiTipBoardButton.SetActive(true);
        }
    }

    /// <summary>
    /// Infinity dungeons hide all numbered slots and show one fixed main-mission button, always
    /// selected. Otherwise slot n shows mission n while n is below the mission count, and the slot
    /// whose mission id equals the current dungeon id is selected. Example: a dungeon with 3
    /// missions where mission 2 is open shows slots 0 to 2, selects slot 2 and hides slots 3 to 10.
    /// </summary>
    private void UpdateAsMainQuest() {
        int currentDungeonID = currentDungeonData.dgId;
        int mainMissionID = GameRule.GetDungeonIDAsMissionNo(currentDungeonID, 0);
        // The mission count is looked up by the main mission's id, so every mission of one dungeon
        // shows the same row.
        int displayMissionCount = DungeonManager.instance.GetDungeonMissionCount(mainMissionID);
        RegionData regionData = RegionDataManager.GetData(currentDungeonData.regionId);
        RegionType enumRegion = (RegionType)regionData.regionType;

        uiInfinityMissionButton.gameObject.SetActive(false);

        if (enumRegion == RegionType.InfinityDungeon) {
            for (int loop = 0; loop < uiMissionButtons.Length; loop++) {
                uiMissionButtons[loop].gameObject.SetActive(false);
            }

            uiInfinityMissionButton.gameObject.SetActive(true);
            uiInfinityMissionButton.InitMission(currentDungeonID, DungeonMissionType.Main);
            uiInfinityMissionButton.SelectMissionButton(ButtonState.On);
        }
        else {
            for (int loop = 0; loop < uiMissionButtons.Length; loop++) {
                int missionID = GameRule.GetDungeonIDAsMissionNo(currentDungeonID, loop);
                if (displayMissionCount <= loop)
                    uiMissionButtons[loop].gameObject.SetActive(false);
                else {
                    uiMissionButtons[loop].InitMission(missionID, (DungeonMissionType)loop);
                    uiMissionButtons[loop].gameObject.SetActive(true);

                    if (missionID == currentDungeonID) {
                        uiMissionButtons[loop].SelectMissionButton(ButtonState.On);
                    } else {
                        uiMissionButtons[loop].SelectMissionButton(ButtonState.Off);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only toggles locks: a slot below the count shows a lock when CanPlayDungeon returns false
    /// for its mission. Infinity dungeons return early, since their numbered slots are hidden.
    /// </summary>
    private void UpdateMissionButton() {
        int currentDungeonID = currentDungeonData.dgId;
        int mainMissionID = GameRule.GetDungeonIDAsMissionNo(currentDungeonID, 0);
        int displayMissionCount = DungeonManager.instance.GetDungeonMissionCount(mainMissionID);

        if (GameRule.instance.IsInfinityDungeon(currentDungeonData.regionId))
            return;

        for (int loop = 0; loop < uiMissionButtons.Length; loop++) {
            if (displayMissionCount <= loop)
                uiMissionButtons[loop].gameObject.SetActive(false);
            else {
                int missionID = GameRule.GetDungeonIDAsMissionNo(currentDungeonID, loop);
                if (GameRule.CanPlayDungeon(missionID, false) == true)
                    uiMissionButtons[loop].HideLock(false);
                else
                    uiMissionButtons[loop].HideLock(true);
            }
        }
    }

    /// <summary>
    /// Uses one of three text sources. Daily dungeons use the challenge quest text, with the
    /// dungeon's endTurn as the turn limit. Main missions join up to three valid MissionData
    /// descriptions, one per line, and show its turnlimit. Other missions use the challenge quest
    /// text with -1 for turns and show DungeonManager's curMissionTurn. Empty text falls back to
    /// the short main-mission description.
    /// </summary>
    private void UpdateQuestInfo() {
        int currentDungeonID = currentDungeonData.dgId;
        DungeonMissionType missionType = GameRule.GetDungeonMissionType(currentDungeonID);
        string questcmd = string.Empty;
        StringBuilder sb = new StringBuilder();
        // The daily check uses DungeonManager's current region, while the monster button check
        // below uses the dungeon's own regionId.
        if ((RegionType)DungeonManager.instance.curRegion.regionType == RegionType.DailyDungeon) {
            // Challenge 던젼 경우(턴은 데이터를 사용한다)
            int turnCount = DungeonManager.instance.curDungeon.endTurn;
            string questInfo = DungeonManager.instance.GetChallengeQuestInfo(currentDungeonData.mapPrefeb, missionType, turnCount);
            if (string.IsNullOrEmpty(questInfo) == true) {
                questcmd = StringTableManager.GetString(UIText.MainMissionShortDesc);
            }
            else {
                questcmd = questInfo;
            }

            uiDungonLimitTurn.text = turnCount.ToString();
        }
        else if (missionType == DungeonMissionType.Main) {
            // 주임무 경우
            MissionData mission = MissionDataManager.GetData(currentDungeonID);
            uiDungonLimitTurn.text = mission.turnlimit.ToString();

            if (mission.missionDisc1.IsValidValue() == true) {
                // Each valid entry is converted from hex to a decimal string id before lookup. The
                // trailing newline means the joined text is never empty once any one entry is
                // valid.
                sb.AppendFormat("{0}\n", StringTableManager.GetStringAtValue(mission.missionDisc1.ConverHexToDec()));
            }
            if (mission.missionDisc2.IsValidValue() == true) {
                sb.AppendFormat("{0}\n", StringTableManager.GetStringAtValue(mission.missionDisc2.ConverHexToDec()));
            }
            if (mission.missionDisc3.IsValidValue() == true) {
                sb.AppendFormat("{0}\n", StringTableManager.GetStringAtValue(mission.missionDisc3.ConverHexToDec()));
            }

            questcmd = sb.ToString();
            if (string.IsNullOrEmpty(questcmd) == true) {
                questcmd = StringTableManager.GetString(UIText.MainMissionShortDesc);
            }
        }
        else {
            // 도전임무 경우
            string questInfo = DungeonManager.instance.GetChallengeQuestInfo(currentDungeonData.mapPrefeb, missionType, -1);
            if (string.IsNullOrEmpty(questInfo) == true) {
                questcmd = StringTableManager.GetString(UIText.MainMissionShortDesc);
            }
            else {
                questcmd = questInfo;
            }
            uiDungonLimitTurn.text = DungeonManager.instance.curMissionTurn.ToString();
        }
        uiMissionDesc.text = questcmd;

        RegionData regionData = RegionDataManager.GetData(currentDungeonData.regionId);
        // The monster detail button is hidden only for daily dungeons.
        if (regionData.regionType != (byte)RegionType.DailyDungeon) {
            uiMonsterDetailInfoButton.gameObject.SetActive(true);
        }
        else {
            uiMonsterDetailInfoButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sums combat power over the played team's slots, reading index = team index times slot count
    /// plus slot. Example: with 5 slots and played team 2, members 10 through 14 are read. Empty
    /// slots or unknown creatures add nothing. GameRule then turns team power and dungeon power
    /// into a level, which lights that many level markers, and a mission level, which sets the
    /// label.
    /// </summary>
    private void UpdateDungeonLevel() {
        var lordTeamPower = 0;
        for (int loop = 0, count = AttackTeamManager.instance.maxTeamMemberCount; loop < count; ++loop) {
            var teamNum = AttackTeamManager.instance.playedTeamIndex * count + loop;
            var creatureID = AttackTeamManager.instance.members[teamNum];
            InventoryCreatureData creatureInven = InventoryCreatureManager.instance.GetItem(creatureID);
            if (creatureInven != null)
                lordTeamPower += GameRule.GetCombatPower(creatureInven);
        }

        int dungeonLv = 0;
        MissionLevel missionType;
        GameRule.instance.GetMissionCombat(lordTeamPower, currentDungeonData.combatpower, out dungeonLv, out missionType);
        for (int loop = 0; loop < uiDungeonLevelDisplays.Length; loop++) {
            if (loop < dungeonLv)
                uiDungeonLevelDisplays[loop].SetActive(true);
            else
                uiDungeonLevelDisplays[loop].SetActive(false);
        }

        uiDungeonLevelText.text = StringTableManager.GetString(missionType);
    }

    /// <summary>
    /// With no clear record, the counter shows the dungeon's joinLimit as On if that value is
    /// valid, and is hidden otherwise. With a record, limited dungeons show maxClearCount minus
    /// clearCount, On while above zero and Off at zero or below; unlimited dungeons hide the
    /// counter. Example: a max of 3 with 1 clear shows 2, set to On.
    /// </summary>
    private void UpdateClearLimitCount() {
        int curDungeonID = currentDungeonData.dgId;
        DungeonClear dclear = DungeonManager.instance.GetDungeonClear(curDungeonID);
        if (dclear == null) {
            DungeonData dungeonData = DungeonDataManager.GetData(curDungeonID);
            if (dungeonData.joinLimit.IsValidValue() == true) {
                leftClearRegionCount.SetLabel(dungeonData.joinLimit.ToString());
                leftClearRegionCount.gameObject.SetActive(true);
                leftClearRegionCount.state = ButtonState.On;
            }
            else
                leftClearRegionCount.gameObject.SetActive(false);

            return;
        }

        if (dclear.IsLimitedClearCountDungeon() == true) {
            int clearCount = dclear.maxClearCount - dclear.clearCount;
            leftClearRegionCount.SetLabel(clearCount.ToString());
            leftClearRegionCount.gameObject.SetActive(true);

            if (clearCount > 0)
                leftClearRegionCount.state = ButtonState.On;
            else
                leftClearRegionCount.state = ButtonState.Off;
        }
        else
            leftClearRegionCount.gameObject.SetActive(false);
    }
    #endregion

    #region Local
    /// <summary>
    /// Finds the clicked slot's index and turns it into that mission's id for the current dungeon.
    /// </summary>
    private void OnSelectQuestButton(UnityEngine.GameObject go) {
        if (GameRule.instance.IsInfinityDungeon(currentDungeonData.regionId))
            return;

        int buttonIndex = -1;
        for (int loop = 0; loop < uiMissionButtons.Length; loop++) {
            if (uiMissionButtons[loop].gameObject == go) {
                buttonIndex = loop;
            }
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        int missionID = GameRule.GetDungeonIDAsMissionNo(DungeonManager.instance.curDungeonId, buttonIndex);
        OnSelectChallengeQuest(missionID);
    }

    private void OnSelectChallengeQuest(int id) {
        if (GameRule.instance.IsInfinityDungeon(currentDungeonData.regionId))
            return;

        DungeonData data = DungeonDataManager.GetData(id);
        // Missions that DungeonManager does not list as sub-missions of the dungeon's map are
        // ignored, so no event is raised for them.
        if (DungeonManager.instance.IsExsitSubMission(data.mapPrefeb, GameRule.GetDungeonMissionType(data.dgId)) == false)
            return;

        if (OnChangeChallengeQuestEvent != null)
            OnChangeChallengeQuestEvent(id);
    }

    private void OnTipBoardButtonPressed(UnityEngine.GameObject go) {
        if (GameRule.instance.IsInfinityDungeon(currentDungeonData.regionId))
            return;

        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        // Closes the DungeonInfo window before creating the board and opening it with the current
        // region and dungeon.
        GUIManager.instance.CloseWindow(WindowType.DungeonInfo);
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonBoard);
        DungeonBoardGUI dboard = GUIManager.instance.GetWindow(WindowType.DungeonBoard) as DungeonBoardGUI;
        dboard.SetDungeonBoardData(DungeonManager.instance.curRegion, DungeonManager.instance.curDungeon);
        dboard.OpenWindow();
    }

    private void OnMonsterDetailInfoButtonPressed(UnityEngine.GameObject go) {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        GUIManager.instance.OpenWindow(WindowType.DungeonMissionInfoPopup);
    }

    private void OnDungeonEvent(DungeonEvent deungeonEvent) {
        switch (deungeonEvent) {
            // A change in a region or dungeon clear count can change both the remaining count and
            // which missions are unlocked.
            case DungeonEvent.UpdateRegionClearCount:
            case DungeonEvent.UpdateDungeonClearCount:
                UpdateClearLimitCount();
                UpdateMissionButton();
                break;
        }
    }

    private void OnUpdateDailyData() {
        // Daily updates arrive even while the panel is inactive, so an inactive panel skips the
        // redraw.
        if (gameObject.activeSelf == false)
            return;

        UpdateClearLimitCount();
    }

    /// <summary>
    /// Used by the tutorial as the first challenge mission, which sits in slot 1 because slot 0 is
    /// the main mission.
    /// </summary>
    public UnityEngine.GameObject GetChallengeMissionFirstButton() {
        if (uiMissionButtons != null && uiMissionButtons.Length > 1) {
            return uiMissionButtons[1].gameObject;
        }
        return null;
    }

    void OnEventAttackTeam(AttackTeamSaveKind kind) {
        // Only a change of the played team index alters team power, so the other save kinds are
        // ignored.
        if (kind != AttackTeamSaveKind.AttackTeamIndexChange)
            return;

        UpdateDungeonLevel();
    }
    #endregion
}
