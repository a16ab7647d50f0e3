/// <summary>
/// GUI elements as single bits from 0x0001 to 0x2000, so several of them combine into one int mask.
/// </summary>
public enum GameGUIType
{
    /// <summary>
    /// For example, TurnTable | MenuButton gives 0x0005.
    /// </summary>
    TurnTable       = 0x0001,
    ScoreTable      = 0x0002,
    MenuButton      = 0x0004,
    ActionButton    = 0x0008,
    LordSkillIcon   = 0x0010,
    SkillInfo       = 0x0020,
    BattleInfo      = 0x0040,
    StrategyInfo    = 0x0080,
    CoopPlay        = 0x0100,
    SkillTileOccupy = 0x0200,
    FriendTagIcon   = 0x0400,
    PVPInfo         = 0x0800,
    HelpLine        = 0x1000,
    SkillRangeAlpha = 0x2000,
}
