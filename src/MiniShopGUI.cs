using UnityEngine;

/// <summary>
/// Small shop opened from the battle.
/// </summary>
public class MiniShopGUI : WindowGUI
{
}
