/// <summary>
/// Screens that color attack team members; Max at 3 counts them.
/// </summary>
public enum AttackTeamMemeberColor : byte
{
    MainLobby,
    DungeonDetailInfo,
    DungeonResult,
    Max
}
