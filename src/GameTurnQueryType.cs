/// <summary>
/// Turn query type.
/// </summary>
public enum GameTurnQueryType : byte
{
    // (0) ReadyGame
    ReadyGame,

    // (1) Round
    RoundStart,
    RoundEnd,
    
    // (2) Player Camp
    PlayerCampStart,
    PlayerCampEnd,

    // (3) Opponent Camp
    OpponentCampStart,
    OpponentCampEnd,

    // (4) NPC Camp
    NpcCampStart,
    NpcCampEnd,

    // (5) System Camp
    SystemCampStart,
    SystemCampEnd,
}
