/// <summary>
/// Buff and debuff kinds, container selections that include combined groups, and affect or remove
/// events.
/// </summary>
public enum StatusEffectType : byte
{
    Buff = 0,
    Debuff = 1,
}

public enum StatusEffectContainerType : int
{
    Buff = 0,
    Debuff = 1,
    Passive = 2,
    ByTile = 3,
    BuffAndDebuff = 4,
    All = 5,
}
public enum StatusEffectEventType : int
{
    Affect = 0,
    Remove = 1,
}
