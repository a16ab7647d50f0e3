using UnityEngine;

/// <summary>
/// Battle window that shows the bonus of the guild raid map.
/// </summary>
public class GuildRaidMapBonusGUI : WindowGUI
{
}
