using UnityEngine;

/// <summary>
/// Equipment detail popup for platinum equipment, opened from the equipment menu (widget prefab).
/// </summary>
public class EquipmentDetailWithPlatinumPopup : WindowGUI
{
}
