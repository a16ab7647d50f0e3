/*
 * HUD HP bar kinds stored as bytes, with fixed values 0 through 4.
 */
using UnityEngine;

public enum HUDHPType : byte
{
    Player      = 0,
    Monster     = 1,
    MonsterBoss = 2,
    MapObject   = 3,
    GuildRaidBoss = 4,
}
