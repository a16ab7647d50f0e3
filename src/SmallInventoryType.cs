/// <summary>
/// Small inventory kinds, plus the choice types for soul gear.
/// </summary>
public enum SmallInventoryType
{
    Mercenary,
    ExpeditionCreature,
    FriendExpeditionMercenary,
    DungeonMercenary,
    GuildRaidMercenary,
    SetMyGuildRaidMercenary,
    Count,
    /// <summary>
    /// Count is 6, so Default is 7, one past every real kind, and MyMercenary shares 0 with
    /// Mercenary.
    /// </summary>
    Default = Count + 1,
    MyMercenary = Mercenary,
}

public enum SoulGearChoiceType
{
    EnableSummon = 1,
    Tutorial,
    ReservedUpdate,
    Purchase,
    NotPurchase,
}
