/// <summary>
/// Chat entry kinds counted from 0; Normal aliases Message at 0.
/// </summary>
public enum ChatType : int
{
    Message,
    Equipment,
    Rebirth,
    DungeonClear,
    CreatureLevelUP,
    GuildEvent,
    SoulGear,
    LordLevelUP,
    GuildHistory,

    // A plain chat message.
    Normal = Message,
}
