using UnityEngine;

/// <summary>
/// Window that lists what the player owns (currencies and items).
/// </summary>
public class OwnPropertyGUI : WindowGUI
{
}
