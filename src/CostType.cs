/// <summary>
/// Byte cost currencies from Gold at 0; None follows at 6.
/// </summary>
public enum CostType : byte
{
    Gold = 0,
    ManaStone,
    Cash,
    Stamina,
    PVPStamina,
    FriendPoint,
    None,
}
