using UnityEngine;

/// <summary>
/// Versus screen of a PVP battle: both teams before the fight.
/// </summary>
public class PVPVSInfoGUI : WindowGUI
{
}
