/*
 * Turn-survival sub-missions. Both types count registered monsters in regCount and succeed when
 * all of them have died, when Opponent0 ends a turn at the limit, or when the game ends.
 * OVER_TURN_ALIVE_ALL also hooks player deaths, and any player death fails it.
 * OVER_TURN_ALIVE_OVER_ONE tracks monsters only. Success is reported to the mission manager only
 * in InfinityDungeon stages, while failure is always reported at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubOverTurn : GameMissionEvent
{  
    //  등록된 플레이어 리스트
    List<Character> regPlayerlist = new List<Character>();

    public SubOverTurn()
    {

    }

    public override void Setup()
    {
        base.Setup();
        
        // A mission that is no longer Ready subscribes to nothing.
        if( _missionStatus != MissionStatus.Ready ) return;

        // Both types subscribe the same registration handler. Any other type skips registration
        // but still receives the end-turn hook below.
        switch( _subMissionType )
        {
            case MISSIONTYPE.OVER_TURN_ALIVE_ALL :
                {
                    GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
                    GameStage.instance.OnRegisterSpawnMemberEvent += OnRegOfMember;
                }
                break;
            case MISSIONTYPE.OVER_TURN_ALIVE_OVER_ONE :
                {
                    GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
                    GameStage.instance.OnRegisterSpawnMemberEvent += OnRegOfMember;
                }
                break;            
        }
        
        GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
        GameStage.instance.OnCampEndTurnEvent += OnCampEndTurn;

        // The main kill event is removed only in InfinityDungeon, which is the same stage type in
        // which ClearSubMission reports a success.
        GameStageType gameStageType = GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curRegionId);
        if( gameStageType == GameStageType.InfinityDungeon )
        {
            missionMgr.RemoveMainMissionKillEvent();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// When Opponent0 ends a turn and IsLimitTurn reports the limit, turn control waits for this
    /// event and a message is shown. OVER_TURN_ALIVE_ALL gets its own message and every other type
    /// gets the one-alive message. Reaching the limit counts as success here, unlike in
    /// SubOccupyTiles.
    /// </summary>
    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {
        if( campType == GameCampType.Opponent0 && IsLimitTurn(turnNo, (int)maxLimitTurn) )
        {
            GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
            switch( _subMissionType )
            {
                case MISSIONTYPE.OVER_TURN_ALIVE_ALL :
                    {
                        missionMgr.SetMissionMessage(StringTableManager.GetString(BattleString.TurnOverMissionAllAlive));
                    }
                    break;
                default :
                    {
                        missionMgr.SetMissionMessage(StringTableManager.GetString(BattleString.TurnOverMissionOneAlive));
                    }
                    break;
            }

            SuccessfulMission();
        }
    }

    /// <summary>
    /// The game ending while still Ready counts as success for both types.
    /// </summary>
    protected override void OnEndGame()
    {
        base.OnEndGame();
        
        switch( _subMissionType )
        {
            case MISSIONTYPE.OVER_TURN_ALIVE_ALL : SuccessfulMission(); break;
            case MISSIONTYPE.OVER_TURN_ALIVE_OVER_ONE : SuccessfulMission(); break;
        }

    }

    public override void StartGame()
    {

    }

    /// <summary>
    /// The Ready guard makes the outcome one-shot, so later deaths or turn ends change nothing.
    /// </summary>
    protected override void SuccessfulMission()
    {
        if( missionStatus != MissionStatus.Ready ) return;

        _missionStatus = MissionStatus.Succeeded;

        ClearSubMission(true);

        RemoveEvent();
    }

    protected override void UnSuccessfulMission()
    {
        if( missionStatus != MissionStatus.Ready ) return;

        _missionStatus = MissionStatus.Failed;

        ClearSubMission(false);

        RemoveEvent();
    }

    /// <summary>
    /// Only Monsters raise regCount and join regChrList. For example, three monsters registered
    /// gives regCount 3. Under OVER_TURN_ALIVE_ALL a Player gets the death hook but is neither
    /// counted nor listed. Under OVER_TURN_ALIVE_OVER_ONE, non-monsters are ignored entirely.
    /// </summary>
    void OnRegOfMember(StageObjectType objetype, Character chr)
    {
        if( chr == null ) return;

        switch( _subMissionType )
        {
            case MISSIONTYPE.OVER_TURN_ALIVE_ALL :
                {
                    if( chr as Monster != null )
                    {
                        chr.OnDieEvent -= OnDieEvent;
                        chr.OnDieEvent += OnDieEvent;
                        regCount++;

                        if( regChrList == null ) regChrList = new List<Character>();
                        regChrList.Add( chr );
                    }
                    else if( chr as Player != null )
                    {
                        chr.OnDieEvent -= OnDieEvent;
                        chr.OnDieEvent += OnDieEvent;
                    }
                }
                break;
            case MISSIONTYPE.OVER_TURN_ALIVE_OVER_ONE :
                {
                    if( chr as Monster == null )
                    {
                        return;
                    }
                   
                    chr.OnDieEvent -= OnDieEvent;
                    chr.OnDieEvent += OnDieEvent;
                    regCount++;

                    if( regChrList == null ) regChrList = new List<Character>();
                    regChrList.Add( chr );
                }
                break;
        }
    }

    /// <summary>
    /// Handles both kinds of death: a player death under OVER_TURN_ALIVE_ALL fails the mission, and
    /// a counted monster death moves the count toward success.
    /// </summary>
    void OnDieEvent(Character chr)
    {
        switch( _subMissionType )
        {
            case MISSIONTYPE.OVER_TURN_ALIVE_ALL :
                {
                    if( chr.characterType == CharacterType.Player )
                    {
                        // Players are not in regChrList, so their death hooks are removed here by
                        // walking the current player camp before failing.
                        Camp playerCamp = GameStage.instance.playerCamp;
                        foreach( Character curChr in playerCamp )
                        {
                            if( curChr != null )
                                curChr.OnDieEvent -= OnDieEvent;
                        }

                        UnSuccessfulMission();

                        return;
                    }
                    else
                    {
                        // Each counted monster death lowers regCount, raises amenableCount and
                        // unhooks that monster. Starting from 3, the counts go 2, 1, 0, and the
                        // third death succeeds. Deaths beyond the count are ignored by the
                        // regCount > 0 guard.
                        if( regCount > 0 )
                        {
                            regCount--;
                            amenableCount++;
                            chr.OnDieEvent -= OnDieEvent;
                            if( regCount <= 0 ) SuccessfulMission();
                        }
                    }
                }
                break;
            case MISSIONTYPE.OVER_TURN_ALIVE_OVER_ONE :
                {
                    if( regCount > 0 )
                    {
                        regCount--;
                        amenableCount++;
                        chr.OnDieEvent -= OnDieEvent;
                        if( regCount <= 0 ) SuccessfulMission();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Removes the registration handler and the monster death hooks, empties the list, and then
    /// calls the base.
    /// </summary>
    protected override void RemoveEvent()
    {
        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;

        if( regChrList != null )
        {
            for( int i=0 ; i<regChrList.Count ; i++ )
            {
                if( regChrList[i] != null ) regChrList[i].OnDieEvent -= OnDieEvent;
            }

            regChrList.Clear();
        }

        base.RemoveEvent();
    }

    /// <summary>
    /// Four slash-separated fields: index, type, tag and turn limit.
    /// </summary>
    public override void OnSaveData(ref string savedata)
    {
        savedata = string.Format("{0}/{1}/{2}/{3}", subContentsIdx, _subMissionType, amenableTagName, maxLimitTurn);
    }

    /// <summary>
    /// Reads the four fields in save order after the base's fields. It returns the next index, so
    /// the status can be read next.
    /// </summary>
    public override int OnLoadSubData(string[] splitedDatas, int slotIndex, bool isShort = false)
    {
        int idx = base.OnLoadSubData(splitedDatas, slotIndex, isShort);

        subContentsIdx = int.Parse(splitedDatas[idx++]);
        _subMissionType = GetMissionTypeOfString(splitedDatas[idx++]);
        amenableTagName = splitedDatas[idx++];
        maxLimitTurn = GetChangedMaxTurn(int.Parse(splitedDatas[idx++]));

        InitSubContents();

        return idx;
    }

    /// <summary>
    /// The mission name reuses the same localized string as that type's turn-over message.
    /// </summary>
    protected override void InitSubContents()
    {
        base.InitSubContents();

        switch( _subMissionType )
        {
            case MISSIONTYPE.OVER_TURN_ALIVE_ALL :
                {
                    missonName = StringTableManager.GetString(BattleString.TurnOverMissionAllAlive);
                }
                break;
            case MISSIONTYPE.OVER_TURN_ALIVE_OVER_ONE :
                {
                    missonName = StringTableManager.GetString(BattleString.TurnOverMissionOneAlive);
                }
                break;
        }
    }

    /// <summary>
    /// Reports the loaded turn limit, whereas the other offensive sub-missions report -1.
    /// </summary>
    public override int GetSubMissionLimitTurn()
    {
        return (int)maxLimitTurn;
    }

    /// <summary>
    /// A success is reported as MAINTYPE with NONE, and only in InfinityDungeon stages; in other
    /// stages it is silent. A failure is always reported immediately.
    /// </summary>
    protected override void ClearSubMission(bool isSuccess)
    {
        
        if( isSuccess )
        {
            GameStageType gameStageType = GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curRegionId);
            if( gameStageType == GameStageType.InfinityDungeon )
            {
                missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, isSuccess, missonName);
            }
        }
        else
        {
            missionMgr.CheckInstantlyFailSubMission(mainSubType, subMissionType, isSuccess, missonName);
        }
    }

    public override string SerializeAsCsv()
    {
        string serializedData = string.Empty;
        OnSaveData(ref serializedData);

        //  missionStatus
        serializedData += string.Format("/{0}", _missionStatus);    //  5. stauts
        
        return serializedData;
    }

    public override void DeserializeAsCsv(string[] serializedDatas, int slotIndex)
    {
        int idx = OnLoadSubData(serializedDatas, slotIndex);
        // The status name is parsed case-insensitively. A missing or unknown value throws.
        _missionStatus = (MissionStatus)System.Enum.Parse(typeof(MissionStatus), serializedDatas[idx++], true);
    }
}
