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
    /// <summary>
    /// Count sentinel; keep it last when adding stage types.
    /// </summary>
    Max,
}
