/*
 * Party-composition sub-missions whose conditions are a job type, a level cap and a special
 * character id. Loading reads these values from save data and substitutes them into placeholders
 * in the mission name. OnConfirmMissionClearInfo exports the values, turning a zero level or id
 * into -1. The companion struct uses -1 values and JobType.None to mean that no condition applies.
 * At game end the mission marks itself Succeeded directly, and failures are reported through
 * ClearSubMission.
 */
using UnityEngine;

//  최초 미션 및 미션 내용 정의를 위한 구조체 별도 기입
public struct completedMissonInfo
{
    public JobType jobType;
    public int level;
    public int characterID;
    public bool IsUsingLordSkill;

    public bool IsNotCompareMissionInfo
    {
        get 
        {
            // Only this exact combination means that nothing is compared. A default struct has
            // level 0 and characterID 0, so it does not qualify until those fields are set to -1.
            if( jobType == JobType.None && level == -1 && characterID == -1 && IsUsingLordSkill == false )
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}

public class SubSetOffensive : GameMissionEvent
{
    [SerializeField]
    int limitlevel;
    /// <summary>
    /// Not marked SerializeField, so its value comes only from OnLoadSubData.
    /// </summary>
    JobType jobtype;
    [SerializeField]
    int specialPlayerID;

    public SubSetOffensive()
    {
    }

    public int GetLimitLevel                        { get { return limitlevel; } }
    public JobType GetJobType                       { get { return jobtype; } }
    public int GetSpecialPlayerID                   { get { return specialPlayerID; } }

    public override void Setup()
    {
        base.Setup();

        // A mission that is no longer Ready does not subscribe.
        if( _missionStatus != MissionStatus.Ready ) return;

        GameStage.instance.OnEndGameEvent -= OnEndGame;
        GameStage.instance.OnEndGameEvent += OnEndGame;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// True as soon as any camp member's data id matches specialPlayerID according to
    /// GameRule.IsSameCreature. An empty camp yields false.
    /// </summary>
    bool IsEpicHasPlayer(Camp playerCamp)
    {
        foreach( Character curChr in playerCamp )
        {
            if( GameRule.IsSameCreature(curChr.data.id, specialPlayerID) ) 
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Every member must be at or below limitlevel. For example, with a cap of 20, levels 18 and 21
    /// give false. An empty camp gives true.
    /// </summary>
    bool IsLimitLevelPlayer(Camp playerCamp)
    {
        foreach( Character curChr in playerCamp )
        {
            if( curChr.stats.level > limitlevel ) 
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True if at least one member has the required job type.
    /// </summary>
    bool IsSameJobType(Camp playerCamp)
    {
        foreach( Character curChr in playerCamp )
        {
            if( curChr.data.jobType == jobtype ) 
            {
                return true;
            }
        }

        return false;
    }

    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {
    }

    /// <summary>
    /// Sets Succeeded directly instead of calling SuccessfulMission, so neither ClearSubMission nor
    /// RemoveEvent runs from this path.
    /// </summary>
    protected override void OnEndGame()
    {
        base.OnEndGame();

        _missionStatus = MissionStatus.Succeeded;
    }

    public override void StartGame()
    {
        
    }

    /// <summary>
    /// The Ready guard makes the outcome one-shot, and ClearSubMission(true) reports nothing.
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

    protected override void RemoveEvent()
    {
        base.RemoveEvent();
    }

    void OnOccurEvent(Character chr)
    {
    }
    
    /// <summary>
    /// Layout: index, type, job type as a byte, level cap, then character id, for example
    /// "2/SETOFFENSIVE_JOBTYPE/3/0/0". amenableTagName and maxLimitTurn are not written.
    /// </summary>
    public override void OnSaveData(ref string savedata)
    {
        savedata = string.Format("{0}/{1}/{2}/{3}/{4}", subContentsIdx, _subMissionType, (byte)jobtype, 
            limitlevel, specialPlayerID);
    }

    public override int OnLoadSubData(string[] splitedDatas, int slotIndex, bool isShort = false)
    {
        int idx = base.OnLoadSubData(splitedDatas, slotIndex, isShort);

        subContentsIdx = int.Parse(splitedDatas[idx++]);
        _subMissionType = GetMissionTypeOfString(splitedDatas[idx++]);
        // byte.Parse mirrors the byte cast used when saving. A value outside 0 to 255 throws.
        jobtype = (JobType)byte.Parse(splitedDatas[idx++]);
        limitlevel = int.Parse(splitedDatas[idx++]);
        specialPlayerID = int.Parse(splitedDatas[idx++]);

        InitSubContents();

        return idx;
    }

    /// <summary>
    /// Substitutes placeholders into the loaded name: "Tag" becomes amenableTagName, "Type" becomes
    /// the localized job name, and "@" becomes the level cap. For example, "Level @ or lower" with
    /// limitlevel 30 becomes "Level 30 or lower".
    /// </summary>
    protected override void InitSubContents()
    {
        base.InitSubContents();

        switch( _subMissionType )
        {
            case MISSIONTYPE.SETOFFENSIVE_EPICCHARACTER : missonName = missonName.Replace("Tag", amenableTagName); break;
            case MISSIONTYPE.SETOFFENSIVE_JOBTYPE : missonName = missonName.Replace("Type", StringTableManager.GetString(jobtype)); break;
            case MISSIONTYPE.SETOFFENSIVE_LIMITLEVEL : missonName = missonName.Replace("@", limitlevel.ToString()); break;
        }
    }

    public override int GetSubMissionLimitTurn()
    {
        return -1;
    }

    /// <summary>
    /// A zero level or id is exported as -1, the same value completedMissonInfo treats as not set.
    /// For example, limitlevel 25 stays 25.
    /// </summary>
    public override void OnConfirmMissionClearInfo(out SubMissionClearInfo missionInfo)
    {
        base.OnConfirmMissionClearInfo(out missionInfo);

        missionInfo.jobType = jobtype;
        missionInfo.limitLevel = (limitlevel == 0) ? -1 : limitlevel;
        missionInfo.characterID = (specialPlayerID == 0) ? -1 : specialPlayerID;
    }

    /// <summary>
    /// Only failures are reported, and they are reported immediately.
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
