/// <summary>
/// Selects the first, second or third attack team, or All as 3.
/// </summary>
public enum AttackTeamList : byte
{
    First,
    Second,
    Third,
    All
}
