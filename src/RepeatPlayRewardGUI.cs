using UnityEngine;

/// <summary>
/// Rewards gathered over a run of repeated plays.
/// </summary>
public class RepeatPlayRewardGUI : WindowGUI
{
}
