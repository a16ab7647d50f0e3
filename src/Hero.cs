public enum TagDirType
{
    PlayerToMercenary = 0,//Player으로 Mercenary 이동
    MercenaryToPlayer = 1,//Mercenary ==> Player
}
/// <summary>
/// Die is the last value, 3.
/// </summary>
public enum TagExecutionType
{
    Manual = 0, //수동 
    Reserved = 1, //예약
    TurnOver = 2,//턴 넘기기로 인한
    Die = 3//죽어서 자동
}

public enum TagEventType
{
    MercenaryCharacterTagIn = 0,//Mercenary 등록
    MercenaryCharacterTagOut = 1,//Mercenary가 턴이 끝난 경우
    MercenaryCharacterEndTurn = 2,//Mercenary가 교체되는 경우
    Dropped = 3,//Mercenary가 빠진 경우
}
/// <summary>
/// Values are sparse; 5 and 10 are fixed explicitly.
/// </summary>
public enum SupportType : byte
{
    None = 0,
    RecoveryMp = 1,
    RemoveDebuff = 5,
    Heal = 10,
    Other = 11
}

public enum SupportPrioritySelect : byte
{
    Boss = 0,
    Near = 1,
}
