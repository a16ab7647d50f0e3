/*
 * A tile-occupation sub-mission driven by GameStage events. Setup subscribes to game end, spawn
 * registration and camp end-turn. Each registered Player or Monster then gets a hook that depends
 * on the sub-mission type. For OCCUPY_ALL_PLACETILE, a character ending its turn on an occupiable
 * tile claims it, and the mission succeeds once GameStage.currentMap.IsWholeOccupyTilePlayers()
 * returns true. For OCCUPY_TILE_ENEMY_PLAYERWIN, it succeeds when an opponent carrying
 * amenableTagName stands on a "place" tile, and it fails if that tagged character dies. Reaching
 * the turn limit fails either type.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubOccupyTiles : GameMissionEvent
{
    public SubOccupyTiles()
    {

    }

    public override void Setup()
    {
        base.Setup();
        
        // A mission whose status is already Succeeded or Failed subscribes to nothing and stays
        // inert.
        if( _missionStatus != MissionStatus.Ready ) return;

        // Removing before adding keeps exactly one subscription even if Setup runs again.
        GameStage.instance.OnEndGameEvent -= OnEndGame;
        GameStage.instance.OnEndGameEvent += OnEndGame;

        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
        GameStage.instance.OnRegisterSpawnMemberEvent += OnRegOfMember;

        GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
        GameStage.instance.OnCampEndTurnEvent += OnCampEndTurn;

        missionMgr.RemoveMainMissionKillEvent();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void OnEndGame()
    {
        base.OnEndGame();

    }

    public override void StartGame()
    {

    }

    /// <summary>
    /// The Ready guard makes success and failure one-shot and mutually exclusive. The result is
    /// reported under MAINTYPE with NONE and the mission name, and then every handler is detached.
    /// </summary>
    protected override void SuccessfulMission()
    {
        if( _missionStatus != MissionStatus.Ready ) return;

        _missionStatus = MissionStatus.Succeeded;

        missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, missonName);
        RemoveEvent();
    }

    protected override void UnSuccessfulMission()
    {
        if( _missionStatus != MissionStatus.Ready ) return;

        _missionStatus = MissionStatus.Failed;

        missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, false, missonName);
        RemoveEvent();
    }

    /// <summary>
    /// Characters other than Player and Monster are ignored. For OCCUPY_ALL_PLACETILE, each tracked
    /// character gets the tile end-turn hook. For OCCUPY_TILE_ENEMY_PLAYERWIN, each gets the
    /// end-turn hook, and only characters tagged with amenableTagName also get the death hook.
    /// Every tracked character is added to regChrList.
    /// </summary>
    void OnRegOfMember(StageObjectType objetype, Character chr)
    {
        if( chr == null ) return;

        switch( _subMissionType )
        {
            case MISSIONTYPE.OCCUPY_ALL_PLACETILE:
                {
                    if( chr.characterType == CharacterType.Player || chr.characterType == CharacterType.Monster )
                    {
                        chr.OnTileTriggerEndTurnEvent -= OnAscertainOnSpot;
                        chr.OnTileTriggerEndTurnEvent += OnAscertainOnSpot;

                        if( regChrList == null ) regChrList = new List<Character>();
                        regChrList.Add( chr );
                    }
                }
                break;
            case MISSIONTYPE.OCCUPY_TILE_ENEMY_PLAYERWIN:
                {
                    if( chr.characterType == CharacterType.Player || chr.characterType == CharacterType.Monster )
                    {
                        chr.OnEndTurnEvent -= OnEndTurnCharacter;
                        chr.OnEndTurnEvent += OnEndTurnCharacter;

                        if( chr.gametag.IsEqualTagName(amenableTagName) )
                        {
                            chr.OnDieEvent -= OnDieChracter;
                            chr.OnDieEvent += OnDieChracter;
                        }

                        if( regChrList == null ) regChrList = new List<Character>();
                        regChrList.Add( chr );
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Stage-level handlers are removed first. Next, the tile end-turn hook is removed from each
    /// non-null tracked character, and the list is emptied so that later registrations start from
    /// an empty list.
    /// </summary>
    protected override void RemoveEvent()
    {
        GameStage.instance.OnEndGameEvent -= OnEndGame;
        GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;

        if( regChrList != null )
        {
            for( int i=0 ; i<regChrList.Count ; i++ )
            {
                if( regChrList[i] != null )
                {
                    regChrList[i].OnTileTriggerEndTurnEvent -= OnAscertainOnSpot;
                }
            }

            regChrList.Clear();
        }

        base.RemoveEvent();
    }

    /// <summary>
    /// Only the end of Opponent0's turn is checked. When IsLimitTurn reports that the limit is
    /// reached, the turn controller is set to wait for this event, the turn-over message is shown,
    /// and the mission fails.
    /// </summary>
    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {
        if( campType == GameCampType.Opponent0 && IsLimitTurn(turnNo, (int)maxLimitTurn) )
        {
            GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
            missionMgr.SetMissionMessage(StringTableManager.GetString(BattleString.TurnOverMissionFail));
            UnSuccessfulMission();
        }
    }

    /// <summary>
    /// Hooked only on characters carrying amenableTagName, so losing that character fails the
    /// mission.
    /// </summary>
    void OnDieChracter(Character diedCharacter)
    {
        UnSuccessfulMission();
    }

    /// <summary>
    /// Runs after any tracked character ends its turn. It scans the opponent camp and stops at the
    /// first character that carries the tag and stands on a tile whose gameTag is "place", which
    /// counts as success.
    /// </summary>
    void OnEndTurnCharacter()
    {
        switch( _subMissionType )
        {
            case MISSIONTYPE.OCCUPY_TILE_ENEMY_PLAYERWIN: 
                foreach( Character curCharacter in GameStage.instance.opponentCamp )
                {
                    if( curCharacter.gametag.IsEqualTagName(amenableTagName) && 
                        string.Equals(curCharacter.assets.tile.gameTag, "place") )
                    {
                        SuccessfulMission();
                        break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Claims the tile the character is standing on.
    /// </summary>
    void OnAscertainOnSpot(Character character)
    {
        if( character == null ) return;

        //  현재 서 있는 타일을 점령하자!
        GameMapTile curTile = character.assets.tile;
        CharacterType curType = character.characterType;

        switch( _subMissionType )
        {
            case MISSIONTYPE.OCCUPY_ALL_PLACETILE: 
                {
                    // An occupiable tile goes to Player0 under a Player and to Opponent0 under any
                    // other tracked type. SetOccupyType is skipped when the tile already has that
                    // owner.
                    if( curTile.forOccupation )
                    {
                        if( curType == CharacterType.Player )
                        {
                            if( curTile.occupyType != GameCampType.Player0 )
                                curTile.SetOccupyType(GameCampType.Player0);
                        }
                        else if( curTile.occupyType != GameCampType.Opponent0 )
                        {
                            curTile.SetOccupyType(GameCampType.Opponent0);
                        }
                    }

                    // The whole-map check runs after every tile trigger, even when the current
                    // tile was not occupiable.
                    if( GameStage.currentMap.IsWholeOccupyTilePlayers() )
                    {
                        SuccessfulMission();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// For OCCUPY_ALL_PLACETILE the tag field is overwritten with "place" before saving. The four
    /// fields are index, type, tag and turn limit, for example "3/OCCUPY_ALL_PLACETILE/place/10".
    /// </summary>
    public override void OnSaveData(ref string savedata)
    {
        switch( _subMissionType )
        {
            case MISSIONTYPE.OCCUPY_ALL_PLACETILE: amenableTagName = "place"; break;
            case MISSIONTYPE.OCCUPY_TILE_ENEMY_PLAYERWIN: break;
        }

        savedata = string.Format("{0}/{1}/{2}/{3}", subContentsIdx, _subMissionType, amenableTagName, maxLimitTurn);
    }

    /// <summary>
    /// Reads the four fields in save order, starting where the base stopped. It returns the next
    /// index so that DeserializeAsCsv can read the status field after them.
    /// </summary>
    public override int OnLoadSubData(string[] splitedDatas, int slotIndex, bool isShort = false)
    {
        int idx = base.OnLoadSubData(splitedDatas, slotIndex, isShort);

        subContentsIdx = int.Parse(splitedDatas[idx++]);
        _subMissionType = GetMissionTypeOfString(splitedDatas[idx++]);
        amenableTagName = splitedDatas[idx++];
        // The stored limit is whatever GetChangedMaxTurn returns for the saved number, not the raw
        // saved value.
        maxLimitTurn = GetChangedMaxTurn(int.Parse(splitedDatas[idx++]));

        InitSubContents();

        return idx;
    }

    /// <summary>
    /// A placeholder name is filled in only when no mission name was loaded, and both types use the
    /// same placeholder.
    /// </summary>
    protected override void InitSubContents()
    {
        base.InitSubContents();

        //  기본 미션명 저장되었는지 확인하고 안되어있으면 저장해주자.
        if( string.IsNullOrEmpty(missonName) )
        {
            switch( _subMissionType )
            {
                case MISSIONTYPE.OCCUPY_ALL_PLACETILE: missonName = "No String Data"; break;
                case MISSIONTYPE.OCCUPY_TILE_ENEMY_PLAYERWIN: missonName = "No String Data"; break;
            }
        }
    }

    protected override void ClearSubMission(bool isSuccess)
    {
        base.ClearSubMission(isSuccess);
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
