using UnityEngine;

/// <summary>
/// Detail popup of a hero in the guild raid battle.
/// </summary>
public class GuildRaidCharacterDetailPopupGUI : WindowGUI
{
}
