/// <summary>
/// Stage object kinds in a byte, numbered 0 to 11, with None at 255 outside that run.
/// </summary>
public enum StageObjectType : byte
{
    Player,
    Monster,
    Npc,
    MapObject,
    MapItem,
    SummondPlayer,
    LordCharacter,
    TutorialPlayer,
    NpcPlayer,
    NpcLordCharacter,
    PVPMonster,
    GuildLorder, //약간 LordCharacter에 가까움
    None = 255,
};
