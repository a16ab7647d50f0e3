/// <summary>
/// Holds a level limit, a job type and a character id.
/// </summary>
public struct SubMissionClearInfo
{
    public int limitLevel;
    public JobType jobType;
    public int characterID;
}

/// <summary>
/// 성공/실패
/// </summary>
public enum SubMissionResultType : byte
{
    Success = 0, //성공
    Fail = 1     //실패
}

/// <summary>
/// None 0 means not yet judged, unlike SubMissionResultType where 0 means success.
/// </summary>
public enum SubMissionJudge: byte
{
    None = 0, //아직 결과 모름
    Succeed = 1, //성공
    Failed = 2  //실패
}
