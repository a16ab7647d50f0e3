using UnityEngine;

/// <summary>
/// Turn message banner shown over the battle map; a widget prefab that is instanced on demand.
/// </summary>
public class TurnMessageGUI : WindowGUI
{
}
