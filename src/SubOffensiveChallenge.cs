/*
 * Offensive sub-missions that fail as soon as their condition is broken. OFFENSIVE_NODIED fails
 * when a tracked player dies. OFFENSIVE_ATTACKDEFAULT fails when a tracked player raises
 * OnSkillUseEvent. OFFENSIVE_NODAMAGE fails at a camp's end of turn if a tracked player is below
 * max HP. Setup subscribes to spawn registration and game end, and adds camp end-turn only for
 * NODAMAGE. NODIED and ATTACKDEFAULT succeed if the game ends while they are still Ready. Only
 * failures are reported to the mission manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubOffensiveChallenge : GameMissionEvent
{
    public SubOffensiveChallenge()
    {

    }

    public override void Setup()
    {
        base.Setup();
        
        // A mission that is no longer Ready subscribes to nothing.
        if( _missionStatus != MissionStatus.Ready ) return;

        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
        GameStage.instance.OnRegisterSpawnMemberEvent += OnRegOfMember;

        GameStage.instance.OnEndGameEvent -= OnEndGame;
        GameStage.instance.OnEndGameEvent += OnEndGame;
        
        switch( _subMissionType )
        {
            case MISSIONTYPE.OFFENSIVE_NODAMAGE :
                {
                    GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
                    GameStage.instance.OnCampEndTurnEvent += OnCampEndTurn;
                }
                break;
            case MISSIONTYPE.OFFENSIVE_NODIED : break;
            case MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT : break;
        }        
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Runs at the end of every camp's turn, not only the player camp's. A null tracked entry, or
    /// one with hp below maxHp, fails the mission and stops the scan. For example, hp 99 of 100
    /// fails.
    /// </summary>
    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {
        for( int i=0 ; i<regChrList.Count ; i++ )
        {
            if( regChrList[i] == null )
            {
                UnSuccessfulMission();
                break;
            }
            else if( regChrList[i].stats.hp < regChrList[i].stats.maxHp )
            {
                UnSuccessfulMission();
                break;
            }
        }
    }

    /// <summary>
    /// NODAMAGE has no success path at game end, so it only ever leaves Ready by failing.
    /// </summary>
    protected override void OnEndGame()
    {
        base.OnEndGame();

        switch( _subMissionType )
        {
            case MISSIONTYPE.OFFENSIVE_NODIED : SuccessfulMission(); break;
            case MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT : SuccessfulMission(); break;
        }
    }

    public override void StartGame()
    {

    }

    /// <summary>
    /// The Ready guard makes the outcome one-shot. ClearSubMission(true) reports nothing for this
    /// class.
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
    /// Only Players are tracked, and Players tagged "MercenaryTag" are excluded. NODIED hooks
    /// deaths and ATTACKDEFAULT hooks skill use. NODAMAGE adds no hook but still tracks each player
    /// for the HP scan in OnCampEndTurn.
    /// </summary>
    void OnRegOfMember(StageObjectType objetype, Character chr)
    {
        if( chr == null ) return;
        if( chr as Player == null ) return;

        if( IsMercenary(chr) ) return;

        if( _subMissionType == MISSIONTYPE.OFFENSIVE_NODIED )
        {
            chr.OnDieEvent -= OnDieEvent;
            chr.OnDieEvent += OnDieEvent;
        }
        else if( _subMissionType == MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT )
        {
            Player pl = chr as Player;
            pl.OnSkillUseEvent -= OnNotDefaultSkill;
            pl.OnSkillUseEvent += OnNotDefaultSkill;
        }

        if( regChrList == null ) regChrList = new List<Character>();
        regChrList.Add( chr );
    }

    bool IsMercenary(Character player)
    {
        // IsEqualTagName upper-cases the argument to "MERCENARYTAG", so the character's stored tag
        // must already be in that form to match.
        return player.gametag.IsEqualTagName("MercenaryTag");
    }

    void OnNotDefaultSkill()
    {
        UnSuccessfulMission();
    }

    void OnDieEvent(Character chr)
    {
        UnSuccessfulMission();
    }

    /// <summary>
    /// Removes the registration and end-turn stage handlers, removes death hooks from tracked
    /// players, empties the list, and then calls the base.
    /// </summary>
    protected override void RemoveEvent()
    {             
        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
                
        GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;

        if( regChrList != null )
        {
            for( int i=0 ; i<regChrList.Count ; i++ )
            {
                if( regChrList[i] != null )
                {
                    regChrList[i].OnDieEvent -= OnDieEvent;
                }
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
    /// Reads the four fields in save order after the base's fields. It returns the index of the
    /// next field, which is the status.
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

    protected override void InitSubContents()
    {
        base.InitSubContents();

        switch( _subMissionType )
        {
            case MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT : break;
            case MISSIONTYPE.OFFENSIVE_NODAMAGE : break;
            case MISSIONTYPE.OFFENSIVE_NODIED : break;
        }
    }

    /// <summary>
    /// Reports -1 whatever maxLimitTurn was loaded.
    /// </summary>
    public override int GetSubMissionLimitTurn()
    {
        return -1;
    }

    /// <summary>
    /// Successes are not reported here. A failure is reported immediately through
    /// CheckInstantlyFailSubMission.
    /// </summary>
    protected override void ClearSubMission(bool isSuccess)
    {
        if( isSuccess ) return;

        missionMgr.CheckInstantlyFailSubMission(mainSubType, subMissionType, isSuccess, missonName);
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
