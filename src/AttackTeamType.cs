/// <summary>
/// None is last (3), so default(AttackTeamType) is Normal; adding a type before None changes None's
/// value.
/// </summary>
public enum AttackTeamType : byte
{
    Normal,
    PVP,
    Dimension,
    None,
    // Count of the real team types, for loops over them.
    MAX = None,
}
