/// <summary>
/// Smelt compose kinds, mix or dismantle, and smelt material ids grouped by metal, all held in one
/// byte.
/// </summary>
public enum SmeltMaterialComposeType
{
    SmeltMaterialMix = 1,
    SmeltMaterialDismantle = 2,
    None = 3,
}

/// <summary>
/// The tens digit picks the metal, 1 orichalcon, 2 adamantium, 3 mithril, and the ones digit the
/// tier, 1 to 5; None is 36, just past the last.
/// </summary>
public enum SmeltMaterialType : byte
{
    //오리하르콘       
    RowOrichalcon = 11,
    MediumOrichalcon = 12,
    HighOrichaIcon = 13,
    BestHighOrichalcon = 14,
    SpecialHighOrichalcon = 15,

    //아다만티움
    RowAdamantium = 21,
    MediumAdamantium = 22,
    HighAdamantium = 23,
    BestHighAdamantium = 24,
    SpecialAdamantium = 25,

    //미스릴
    RowMithril = 31,
    MediumMithril = 32,
    HighMithril = 33,
    BestHighMithril = 34,
    SpecialMithril = 35,
    None = 36,
}
