/// <summary>
/// Byte-sized stage kinds from Normal at 0 to DefenseNormal at 9, with Max at 10 as their count.
/// </summary>
public enum GameStageType : byte
{
    Normal,
    Tutorial,
    DailyDungeon,
    InfinityDungeon,
    ChallengeIsland,
    PVP,
    DimensionBreak,
    GuildRaidDungeon,
    Defense,
    DefenseNormal,
    Max,

    // Names for ranges of the stage types above.
    None = Max,
    /// <summary>
    /// Aliases share their values, so a switch can't hold both Normal and Dungeon as cases.
    /// </summary>
    Adventure = Normal,
    Dungeon = Normal,
    MainCampaign = Normal,
    SupportCampaign = Normal,
    Mission00 = ChallengeIsland,
    Mission04 = ChallengeIsland,
    Res = PVP,
}
