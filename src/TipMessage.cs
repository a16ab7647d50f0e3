/// <summary>
/// Tip topics with explicit values 0 through 21, one per topic, with no gaps and no shared values,
/// giving 22 topics in all.
/// </summary>
public enum TipMessage
{
    CombatPower = 0,
    HeroEquipment = 1,
    EquipmentMenu = 2,
    EquipmentDisAssembly = 3,
    EquipmentDivert = 4,
    RebirthMaterial = 5,
    Potential = 6,
    EXPCompose = 7,
    Rebirth = 8,
    PVP = 9,
    Dimension = 10,
    LostIsland = 11,
    Expedition = 12,
    StrategyType = 13,
    StrategyDirection = 14,
    StrategyTile = 15,
    StrategyCoop = 16,
    SkillLevelUp = 17,
    InfinityDungeon = 18,
    GuildRaidDungeon = 19,
    EquipmentTranscend = 20,
    Defense = 21,
}
