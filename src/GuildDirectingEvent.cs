/*
 * Guild directing events stored as bytes, with None at 0 and Attend at 10.
 */
using UnityEngine;

public enum GuildDirectingEvent : byte
{
    None = 0,
    TakeOver,
    GuildDisband,
    CloseGuildManagerGUI,
    GuildBuild,
    OutGuildMember,
    JoinGuildMember,
    EnterGuildLobby,
    EliminatedMember,
    GetAttendanceReward,
    Attend,
}
