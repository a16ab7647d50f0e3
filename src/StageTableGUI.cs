using UnityEngine;

/// <summary>
/// Battle window with the table of the stage (waves and goals).
/// </summary>
public class StageTableGUI : WindowGUI
{
}
