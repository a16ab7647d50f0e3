/*
 * Runs the main mission for guild raid stages. It tracks the player characters and ends the
 * mission when the last of them dies or when the opponent camp reaches the turn limit. Setup
 * subscribes only to GameStage's end-turn event, so StartGame registers the characters already in
 * playerCamp. Both outcomes go to GameMissionManager.CheckCompletedMission as MAINTYPE, and the
 * missionStatus check lets only the first one through.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMissionGuildRaid : GameMissionEvent
{
    public override void Setup()
    {
        currentTurn = 0;
        amenableCount = 0;
        missionMgr = gameObject.GetComponent<GameMissionManager>();

        // The handler is removed before it is added, so calling Setup again keeps a single
        // subscription.
        GameStage.instance.OnCampEndTurnEvent -= new GameStage.OnEndTurnHandler(OnCampEndTurn);

        GameStage.instance.OnCampEndTurnEvent += new GameStage.OnEndTurnHandler(OnCampEndTurn);

        switch (mainMisisonType) {
            case MAINMISSONTYPE.GUILD_RAID:
                break;

            default:
                break;
        }
    }

    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {
        // Only the end of the Opponent0 camp's turn counts toward the limit.
        if (campType != GameCampType.Opponent0)
            return;

        // Once IsLimitTurn reports the limit for turnNo and maxLimitTurn, the turn flow is held
        // for the event before the mission ends.
        if (IsLimitTurn(turnNo, maxLimitTurn)) {
            GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
            UnSuccessfulMission();
        }
    }

    private void OnRegOfMember(StageObjectType objetype, Character chr)
    {
        Player p = chr as Player;

        // Only Player characters are tracked.
        if (p == null) return;

        if (regChrList == null) {
            regChrList = new List<Character>();
        }
        // The handler is removed before it is added, so a character registered twice has only one
        // handler.
        chr.OnDieEvent -= OnDestroyObject;
        chr.OnDieEvent += OnDestroyObject;
        regCount++;
        regChrList.Add(chr);
    }

    /// <summary>
    /// Removes the dead character from the list. Once the list is empty the mission ends: with four
    /// players, the fourth death leaves a count of 0.
    /// </summary>
    private void OnDestroyObject(Character chr)
    {
        regCount--;
        chr.OnDieEvent -= OnDestroyObject;
        regChrList.Remove(chr);

        if (regChrList.Count <= 0) {
            SuccessfulMission();
        }
    }

    protected override void OnEndGame()
    {
        base.OnEndGame();
    }

    public override void StartGame()
    {
        // With no player camp, or an empty one, nothing is registered.
        if (GameStage.instance.playerCamp == null || GameStage.instance.playerCamp.Count <= 0) {
            return;
        }

        for (int i = 0; i < GameStage.instance.playerCamp.Count; i++) {
            Character chr = GameStage.instance.playerCamp[i];
            OnRegOfMember(StageObjectType.Player, chr);
        }
    }

    protected override void SuccessfulMission()
    {
        // Acts only while the status is None.
        if (missionStatus != MissionStatus.None) return;

        _missionStatus = MissionStatus.Succeeded;
        missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, StringTableManager.GetString(UIText.AllDiedInMainMission));
        RemoveEvent();
    }

    protected override void UnSuccessfulMission()
    {
        // Shares the None check with SuccessfulMission, so only the first outcome is passed on.
        if (missionStatus != MissionStatus.None) return;

        _missionStatus = MissionStatus.Succeeded;
        missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, StringTableManager.GetString(UIText.TurnOverInMainMission));
        RemoveEvent();
    }

    protected override void RemoveEvent()
    {
        GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;

        // regCount is reset and every die handler is detached before the list is cleared.
        if (regChrList != null) {
            regCount = 0;
            for (int i = 0; i < regChrList.Count; ++i) {
                if (regChrList[i] != null)
                    regChrList[i].OnDieEvent -= OnDestroyObject;
            }
            regChrList.Clear();
        }

        base.RemoveEvent();
    }
    
    public override void SetupMissionData(MissionData missionData, MAINSUBTYPE mainType, byte chllangeId)
    {
        base.SetupMissionData(missionData, mainType, chllangeId);
        mainMisisonType = MAINMISSONTYPE.GUILD_RAID;
    }

    public override void RemoveAllEvent()
    {
        base.RemoveAllEvent();
    }
}
