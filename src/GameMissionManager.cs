/*
 * Decides how a dungeon run ends and reports the result. It holds the main mission component and a
 * list of challenge sub-missions. Mission components report back through CheckCompletedMission or
 * CheckInstantlyFailSubMission, and two flags make those entry points act only once per game. A
 * main-mission win waits in IEStanbySubmissionCompleted until the battle state ends and every
 * sub-mission has completed; CompleteChallengeQuest then grades the sub-missions. SendGameResult
 * records trace logs, scores and rewards and sends them to the manager for the stage type, or to
 * NetworkManager. IESucessMission or IEFaildMission then cleans up the stage and shows the end
 * screen after 0.8 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameMissionManager : GameBehaviour
{
    [SerializeField]
    int                     missionIdx;
    /// <summary>
    /// Collects sub-mission names, one per line, in CompleteChallengeQuest. It becomes the lose
    /// reason when no main-mission reason was chosen.
    /// </summary>
    string _resultSubMisson = string.Empty;
    [SerializeField]
    string mainMissionTitle;
    string                      missionMessage;
    /// <summary>
    /// Created on the first RegisterChallengeMission call and set back to null by
    /// DestroySubMission, so every reader checks it for null first.
    /// </summary>
    BetterList<GameMissionEvent> _subMissionList;
    /// <summary>
    /// Created together with the sub-mission list and released with it.
    /// RegisterSubMissionLimitPlayerActionData caps it at three entries.
    /// </summary>
    BetterList<SubMissionLimitPlayreActionInfo> subMissionLimitPlayerActionIinfo;
    /// <summary>
    /// Set by CheckInstantlyFailSubMission. While it is set, a later main-mission report returns
    /// early in CheckCompletedMission. SetMissionToMissionGUI clears it.
    /// </summary>
    bool                isCheckAllSubMissionCompleted = false;
    /// <summary>
    /// Latch that lets CheckCompletedMission run once per game. It also blocks
    /// CheckInstantlyFailSubMission after a main-mission report.
    /// </summary>
    bool                _isCheckMssionCompleted = false;
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _maxLimitTurn;

    PauseInGameGUI          pauseInGameGUI = null;

    public void SetMissionMessage(string message) { missionMessage = message; }
    
    public BetterList<GameMissionEvent> subMissionList { get { return _subMissionList; } }
    public bool isCheckMssionCompleted { get { return _isCheckMssionCompleted; } }
    /// <summary>
    /// The value is cast to byte, so a limit above 255 wraps: 300 becomes 44.
    /// </summary>
    public byte maxLimitTurn { get { return (byte)_maxLimitTurn; } }
    public string resultSubMissonText { get { return _resultSubMisson; } }

    //! for spawn condition
    public GameMissionEvent mainMission { get; private set; }

    /// <summary>
    /// Only stores the title and index. The mainMission property is set by AddMissionComponent, not
    /// here.
    /// </summary>
    public void RegisterMainMission (string strMissionTitle, int midx) {
        missionIdx      = midx;
        mainMissionTitle =  strMissionTitle;
    }

    /// <summary>
    /// Needs mainMission to be set. A "scenario" type in AddMissionComponent leaves it unset.
    /// </summary>
    public void StartGame () {
        mainMission.StartGame();
    }

    //! for check complete game
    public void RegisterChallengeMission (GameMissionEvent missionEvent) {
        // Both lists are created together, so after any registration both exist until
        // DestroySubMission runs.
        if (null == _subMissionList) _subMissionList = new BetterList<GameMissionEvent>();
        if (subMissionLimitPlayerActionIinfo == null) subMissionLimitPlayerActionIinfo = new BetterList<SubMissionLimitPlayreActionInfo>();

        // The sub-mission takes the limit turn in force when it registers. A later
        // ChangeLimitTurnForSubMission call updates only the GameMissionEvent on this object.
        missionEvent.SetLimitTurn(maxLimitTurn);
        subMissionList.Add(missionEvent);
    }

    /// <summary>
    /// Tells the pause GUI how many mission rows to show: 1 for a Killall dungeon, 0 with no
    /// sub-missions, and otherwise the sub-mission count (three registered gives InitMission(3)).
    /// </summary>
    public void SetMissionToMissionGUI () {
        isCheckAllSubMissionCompleted = false;
        pauseInGameGUI = GUIManager.instance.GetWindow(WindowType.PauseInGameGUI) as PauseInGameGUI;

        if (DungeonManager.instance.curDungeonMission == DungeonMission.Killall) {            
            pauseInGameGUI.InitMission(1);
            return;
        }

        //! 서브미션 이벤트가 지정되지 않은 경우
        if (subMissionList == null || subMissionList.size == 0) {
            pauseInGameGUI.InitMission(0);
            return;
        }

        int _step = subMissionList.size;
        pauseInGameGUI.InitMission(_step);
    }

    public void CheckCompletedMission (MAINSUBTYPE type, MISSIONTYPE submissionType, bool isSuccess, string maindesc) {
        if (isCheckMssionCompleted) return;
        _isCheckMssionCompleted = true;

        // Runs before any branch, so the pause event is gone even when the MAINTYPE case returns
        // early.
        InputController.instance.RemovePauseEvent();

        if (!GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType)) {
            // Scenario dungeons keep their current reason here. The assignment at the end of the
            // method overwrites it unless the early return is taken.
            GameStage.instance.loseReason = string.Empty;
        }

        GameLoseType loseType;
        string strLoseReason = string.Empty;
        switch (type) {
                // ! if MAINTYPE mission was successful
            case MAINSUBTYPE.MAINTYPE:
                //! 서브 미션이 순간 실패했다면 여기로는 가지 않음
                if (GameStage.instance.IsBattleExitState || isCheckAllSubMissionCompleted) {
                    // The battle is already exiting, or an instant sub-mission failure has already
                    // claimed the result. _isCheckMssionCompleted stays set, so later reports are
                    // ignored too.
                    return;
                }

                GameConfig.instance.timeScale = 1.0f;

                if (isSuccess) {

                    //! Defence dungeon과 같은 타겟팅이 Camp인 경우 원래 캐릭터들이 사라지기 전까지 흐름이 막히나봄.
                    // 아무튼 막는 방법으로 이 라인을 처리
                    GameStage.instance.MissionEndGameEvent();

                    // Holds the turn flow while the coroutine waits for the battle state and the
                    // sub-missions to finish.
                    GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitCampEndTurn);

                    StartCoroutine(IEStanbySubmissionCompleted(type));
                }
                // ! if player lost the battle
                else {
                    // An empty player camp means everyone died. Otherwise the loss counts as a
                    // turn-over; two surviving players, for example, give TurnOver.
                    if (GameStage.instance.playerCamp.Count <= 0) {
                        strLoseReason = StringTableManager.GetString(UIText.AllDiedInMainMission);
                        loseType = GameLoseType.AllDie;
                    }
                    else {
                        strLoseReason = StringTableManager.GetString(UIText.TurnOverInMainMission);
                        loseType = GameLoseType.TurnOver;
                    }
                    // Stored on the reward object before SendGameResult calls FinalReward on that
                    // same object.
                    LordUserManager.instance.dungeonClientReward.loseType = loseType;
                    SendGameResult(false);
                    StartCoroutine(IEFaildMission(MAINSUBTYPE.MAINTYPE));
                }
                break;

                // ! At battle without player exit
            case MAINSUBTYPE.MENUEXIT:
                // A menu exit from a guild raid or defense stage still goes through the standby
                // coroutine. Every other stage sends a loss at once.
                if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon) {
                    LordUserManager.instance.dungeonClientReward.giveUp = true;
                    StartCoroutine(IEStanbySubmissionCompleted(MAINSUBTYPE.MENUEXIT));
                } else if (GameStage.instance.stageType == GameStageType.Defense) {
                    // MainMissionDefense.OnDestroyObject reads this flag and stops wave
                    // processing. The sub-missions are then destroyed, so the coroutine finds a
                    // null list: it passes the completion wait at once, CompleteChallengeQuest
                    // returns NONE rather than FAIL, and the success branch runs.
                    DungeonDefenseManager.instance.isExitFromMenu = true;
                    DestroySubMission();
                    LordUserManager.instance.dungeonClientReward.giveUp = true;           
                    
                    StartCoroutine(IEStanbySubmissionCompleted(MAINSUBTYPE.MENUEXIT));
                } else {
                    LordUserManager.instance.dungeonClientReward.giveUp = true;
                    SendGameResult(false);
                    StartCoroutine(IEFaildMission(MAINSUBTYPE.MENUEXIT));
                }
                break;
        }

        // A reason chosen in the MAINTYPE branch wins; otherwise the collected sub-mission names
        // are used.
        if (!string.IsNullOrEmpty(strLoseReason))
            GameStage.instance.loseReason = strLoseReason;
        else
            GameStage.instance.loseReason = resultSubMissonText;
    }

    public void OnVerifySubjectMission () {
        if (null == _subMissionList) return;
    }

    /// <summary>
    /// Each sub-mission builds its success contents and adds its name to _resultSubMisson. One
    /// unsucceeded entry makes the result FAIL; with entries A and B where B failed, the result is
    /// FAIL with text "A\nB\n". The list is destroyed afterwards, so a second call returns NONE.
    /// </summary>
    private CHALLENGEQUEST CompleteChallengeQuest () {
        if (null == subMissionList) {
            return CHALLENGEQUEST.NONE;
        }

        bool isMissionFail = false;
        for (int i = 0; i < subMissionList.size; i++) {
            subMissionList[i].CreateContentsSuccess();

            if (!string.IsNullOrEmpty(subMissionList[i].subMissionName))
                _resultSubMisson = _resultSubMisson + subMissionList[i].subMissionName + "\n";

            if (!subMissionList[i].isSucceeded) {
                isMissionFail = true;
            }
        }
        DestroySubMission();

        if (isMissionFail) return CHALLENGEQUEST.FAIL;
        return CHALLENGEQUEST.SUCCESS;
    }

    /// <summary>
    /// Calls ExternalDestroy on each sub-mission but keeps the list and its size.
    /// </summary>
    public void SetFailSubMission()
    {
        if(subMissionList != null) {
            for(int i=0; i < subMissionList.size; i++) {
                subMissionList[i].ExternalDestroy();
            }
        }
    }

    /// <summary>
    /// First reloads the limit from the component's sub-mission limit turn. An invalid new value or
    /// int.MaxValue keeps that reloaded limit; any other value overrides both the stored limit and
    /// the component's limit.
    /// </summary>
    public void ChangeLimitTurnForSubMission(int newlimitturn) {
        var defenceMission = base.gameObject.GetComponent<GameMissionEvent>();
        if (defenceMission == null) return;

        _maxLimitTurn = defenceMission.GetSubMissionLimitTurn();
        //	새로운 값이 비정상적인 경우 예외처리
        if (Global.IsInvalidValue(newlimitturn) || newlimitturn == int.MaxValue) return;

        _maxLimitTurn = newlimitturn;
        defenceMission.SetLimitTurn(newlimitturn);
    }

    /// <summary>
    /// For an infinity-dungeon region, the limit turn comes from the current dungeon's endTurn.
    /// Other regions leave the limit unchanged.
    /// </summary>
    public void ChangeLimitTurnForInfinityDungeon()
    {
        var dungeonData = DungeonManager.instance.curDungeon;

        if (GameRule.instance.IsInfinityDungeon(DungeonManager.instance.curDungeon.regionId)) {
            var defenceMission = base.gameObject.GetComponent<GameMissionEvent>();
            if (defenceMission == null) return;

            _maxLimitTurn = (int)dungeonData.endTurn;
            defenceMission.SetLimitTurn(_maxLimitTurn);
        }
    }

    IEnumerator IEStanbySubmissionCompleted(MAINSUBTYPE type)
    {
        // Waits for BattleManager's coroutine so that no battle action is still running when the
        // result is decided.
        yield return StartCoroutine(BattleManager.instance.CoWaitUntilBattleStateEnds());

        GameConfig.instance.timeScale = 1.0f;
        
        // Polls once per frame until every sub-mission reports completion. A null or empty list
        // passes at once.
        while (true) {
            if (IsSubMissionCompleted()) break;
            yield return null;
        }

        CHALLENGEQUEST nextRule = CompleteChallengeQuest();
        if (nextRule == CHALLENGEQUEST.FAIL) {
            SendGameResult(false);
            // Replaces any earlier reason with the sub-mission names, because the loss comes from
            // the sub-missions.
            GameStage.instance.loseReason = _resultSubMisson;
            StartCoroutine(IEFaildMission(MAINSUBTYPE.MAINTYPE));
        } else {
            SendGameResult(true);
            StartCoroutine(IESucessMission());
        }
    }

    /// <summary>
    /// Ends the game as a loss at once, without waiting for the battle or the other sub-missions,
    /// and uses maindesc as the lose reason. It does not set _isCheckMssionCompleted, so
    /// CheckCompletedMission can still run afterwards, but its MAINTYPE branch returns early.
    /// </summary>
    public void CheckInstantlyFailSubMission(MAINSUBTYPE type, MISSIONTYPE submissionType, bool isSuccess, string maindesc)
    {
        if (isCheckAllSubMissionCompleted || isCheckMssionCompleted) return;
        isCheckAllSubMissionCompleted = true;
        SendGameResult(false);
        GameConfig.instance.timeScale = 1.0f;
        GameStage.instance.loseReason = maindesc;
        StartCoroutine(IEFaildMission(MAINSUBTYPE.MAINTYPE));
        
    }

    private void SendGameResult(bool isWin, bool isCheat = false)
    {
        // GameStage events are removed first, so nothing in the stage reacts while the result is
        // being built.
        GameStage.instance.RemoveEvent();

        //! 살아있는 모든 캐릭터의 나머지 체력/마나을 기록한다 - 승리시 전부 서버에서 기록되게 변경됨.
        if (isWin) {
            // Only on a win, a trace log is recorded for each living player, each living map
            // object on Defense stages, and each living opponent. Null entries and entries without
            // stats are skipped.
            foreach(var p in GameStage.instance.playerCamp) {
                if (null == p || p.stats == null) continue;
                if (p.stats.IsDead()) continue;
                StatChangeTraceLogManager.instance.AddCreatureTraceLog(p, true);
            }
            if (GameStage.instance.stageType == GameStageType.Defense) {
                foreach(var mapobj in GameStage.instance.mapobjCamp) {
                    if (null == mapobj || mapobj.stats == null) continue;
                    if (mapobj.stats.IsDead()) continue;
                    StatChangeTraceLogManager.instance.AddCreatureTraceLog(mapobj, true);
                }
            }

            foreach(var p in GameStage.instance.opponentCamp) {
                if (null == p || p.stats == null) continue;
                if (p.stats.IsDead()) continue;
                StatChangeTraceLogManager.instance.AddCreatureTraceLog(p, true);
            }
        }

        if (isWin == false) {
            // A loss switches auto-play off.
            GameConfig.instance.SetAutoPlay(false);
        }

        //! 시나리오 던전이 아닐 경우.
        if (!GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType)) {

            // Only non-scenario dungeons disable the exit button and move the game GUI to its end
            // state.
            MenuButtonGUI menuBtnGUI = GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI);
            menuBtnGUI.IsDisableExitBattle = true;
            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GameGUI);
            GUIManager.instance.uiGameGUI.EndGame();
        }

        //! 최종 점수와 등급을 계산
        ScoreManager.instance.CalculateFinalScore();
        // The final score is calculated before the grade, which depends on the outcome.
        ScoreManager.instance.CalculateScoreGrade(isWin);

        //! 클리어 이후 획득하는 기는 여기서 계산한다. 반드시 시간 계산보다 먼저 해야 한다.
        DungeonClientReward dungeonClientReward = LordUserManager.instance.dungeonClientReward;
        dungeonClientReward.FinalReward(isWin);

        // The end time is set only after FinalReward has run.
        StatChangeTraceLogManager.instance.SetGameEndTime();
        StatChangeTraceLogManager.instance.CheckSendReplayCause();

        // The stage type picks who receives the result. Only the last branch posts the grade,
        // score, lord gauge, kill count and compressed trace log through NetworkManager.
        if (GameStage.instance.stageType == GameStageType.PVP) {
            PVPManager.instance.SendGameResult(isWin);
        }
        else if (GameStage.instance.stageType == GameStageType.DimensionBreak) {
            DimensionBreakManager.instance.SendGameResult(isWin, dungeonClientReward.giveUp);
        }
        else if (GameStage.instance.stageType == GameStageType.InfinityDungeon) {
            DungeonInfinityManager.instance.SendGameResult(isWin, dungeonClientReward.killedMonstersID.Count);
        }
        else if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon) {
            GuildRaidManager.instance.SendGameResult();
        }
        else if(GameStage.instance.stageType == GameStageType.Defense) {
            DungeonDefenseManager.instance.SendGameResult(DungeonDefenseManager.instance.lastClearedWaveCount);
        }
        else {
            int dngId = DungeonManager.instance.curDungeonId;

            //! 플레이집계
            int newSkillId = LordActiveSkillManager.instance.GetTakeLordSkillWithDungeonID(dngId);
            int amountLordGauge = LordUserManager.instance.lordData.lordGauge;
            // On a win in a dungeon that grants a lord skill the player lacks, 15 is sent instead
            // of the current gauge. A gauge of 40 with an unowned new skill sends 15.
            if (isWin == true && Global.IsValidValue(newSkillId) && LordActiveSkillManager.instance.GetActiveSkillValue(newSkillId) == null) {
                amountLordGauge = 15;
            }

            //! 결과서버에 전송
            //! LordUserManager.instance.dungeonClientReward를 사용하고 싶으면 로직상 반드시 이전에 사용해야 한다
            if (isWin == false) RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.DungeonFail);


            // The dungeon key comes from the lord user, and the grade is cast to byte.
            NetworkManager.instance.SendGameResult(
               LordUserManager.instance.lordUser.dungeonKey,
               isWin,
               amountLordGauge,
               dngId,
               (byte)ScoreManager.instance.curGrade,
               ScoreManager.instance.totalScore,
                dungeonClientReward.killedMonstersID.Count,
                AbusingScoreManager.instance.abusingScore,
               StatChangeTraceLogManager.instance.CompressedTraceLog());
        }
    }

    /// <summary>
    /// Runs GameStage's success cleanup, waits 0.8 seconds, then shows the win.
    /// </summary>
    IEnumerator IESucessMission()
    {
        GameStage.instance.PostCleningSuccessMission();
        yield return new WaitForSeconds(0.8f);

        GameStage.instance.GameMissionWin();
    }

    /// <summary>
    /// MENUEXIT goes to the menu-exit fail screen; every other type goes to the normal fail screen.
    /// </summary>
    IEnumerator IEFaildMission(MAINSUBTYPE type = MAINSUBTYPE.MAINTYPE)
    {
        GameStage.instance.PostCleaningFailMission();

        yield return new WaitForSeconds(0.8f);

        if (type == MAINSUBTYPE.MENUEXIT)
            GameStage.instance.GameMissionFailForMenuExit();
        else
            GameStage.instance.GameMissionFail();
    }

    /// <summary>
    /// Linear scan for any sub-mission of the given type. Returns false when the list is null.
    /// </summary>
    public bool HasSubMissionType(MISSIONTYPE missionType)
    {
        if(null == subMissionList) {
            return false;
        }

        for(int i=0; i < subMissionList.size; i++) {
            if(subMissionList[i].subMissionType == missionType) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the handle turn of the first sub-mission of that type, or -1 when there is none or
    /// the list is null.
    /// </summary>
    public int GetHandleTurn(MISSIONTYPE missionType) {
        if (null == subMissionList) return -1;

        for (int i = 0; i < subMissionList.size; i++) {
            if (subMissionList[i].subMissionType == missionType) {
                return subMissionList[i].missionHandleTurn;
            }
        }
        return -1;
    }

    /// <summary>
    /// Checks substrings in order, so a type containing both "kill" and "scenario" gets
    /// MainMissionKill. A scenario component is returned but not stored in mainMission. Any other
    /// string returns null.
    /// </summary>
    public GameMissionEvent AddMissionComponent(GameObject go, string mtype) {
        if(mtype.Contains("kill")) {
            mainMission = go.AddComponent<MainMissionKill>();
            return mainMission;
        }
        else if(mtype.Contains("scenario")) {
            return go.AddComponent<MissionScenario>();
        }
        else if (mtype.Contains("guildraid")) {
            mainMission = go.AddComponent<MainMissionGuildRaid>();
            return mainMission;
        }
        else if (mtype.Contains("defense")) {
            mainMission = go.AddComponent<MainMissionDefense>();
            return mainMission;
        }
        return null;
    }

    /// <summary>
    /// Both lists are released and set to null together, which sends every null-check path to its
    /// empty case.
    /// </summary>
    private void DestroySubMission() {
        if (null != subMissionList) subMissionList.Release();
        if (null != subMissionLimitPlayerActionIinfo) subMissionLimitPlayerActionIinfo.Release();

        _subMissionList = null;
        subMissionLimitPlayerActionIinfo = null;
    }

    /// <summary>
    /// Counts down from the list size for each completed entry: three sub-missions with two
    /// completed leave 1, so the result is false.
    /// </summary>
    private bool IsSubMissionCompleted () {
        if (null == subMissionList) return true;
        if (subMissionList.size <= 0) return true;

        int checkMission = subMissionList.size;
        for (int i = 0; i < subMissionList.size; i++) {
            //! 한가지라도 종료되지 않았다면 넘어감
            if (subMissionList[i].isMissionCompleted) {
                checkMission--;
            }
        }

        //! 모든 서브미션이 종료되었다면 넘어감
        if (checkMission <= 0) return true;

        return false;
    }

    /// <summary>
    /// Returns None when there is no list, Failed at the first unsucceeded entry, and Succeed
    /// otherwise, including for an empty list.
    /// </summary>
    public SubMissionJudge CompletedSucceedSubMission
    {
        get {
            if (null == subMissionList) return SubMissionJudge.None;

            for (int i = 0; i < subMissionList.size; i++) {
                //! 한가지라도 실패했다면 리턴
                if (!subMissionList[i].isSucceeded) return SubMissionJudge.Failed;
            }
            return SubMissionJudge.Succeed;
        }
    }

    /// <summary>
    /// The list must exist, so this needs RegisterChallengeMission to have run first. Entries after
    /// the third are dropped.
    /// </summary>
    public void RegisterSubMissionLimitPlayerActionData(SubMissionLimitPlayreActionInfo info) {
        if (subMissionLimitPlayerActionIinfo.size >= 3) return;

        subMissionLimitPlayerActionIinfo.Add(info);
    }
    /// <summary>
    /// Returns the first entry whose mission type matches, or null.
    /// </summary>
    public SubMissionLimitPlayreActionInfo GetLmitPlayerActionInfoData(MISSIONTYPE missionType) {
        if (subMissionLimitPlayerActionIinfo == null || subMissionLimitPlayerActionIinfo.size <= 0)
            return null;

        for(int i=0; i<subMissionLimitPlayerActionIinfo.size; i++) {
            if (subMissionLimitPlayerActionIinfo[i].missionType == missionType)
                return subMissionLimitPlayerActionIinfo[i];
        }
        return null;
    }

    /// <summary>
    /// Needs mainMission to be set by AddMissionComponent.
    /// </summary>
    public void RemoveMainMissionKillEvent() {
        mainMission.RemoveAllEvent();
    }
}
