using UnityEngine;

/// <summary>
/// Popup that explains the bonus of a guild raid map.
/// </summary>
public class GuildRaidMapBonusPopupUI : WindowGUI
{
}
