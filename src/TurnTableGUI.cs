using UnityEngine;

/// <summary>
/// Battle window with the order of turns.
/// </summary>
public class TurnTableGUI : WindowGUI
{
}
