using UnityEngine;

/// <summary>
/// One set entry of the equipment set list (widget prefab).
/// </summary>
public class EquipmentSetElement : MonoBehaviour
{
}
